using CECommon.Interfaces;
using System;
using System.Collections.Generic;

namespace RenroRex
{
    /// <summary>
    /// Adds table and source-image data on top of SCAlternative. The inherited Alternative field is
    /// cast to IExtractionResult on each access, so it must actually hold an IExtractionResult.
    /// </summary>
    public partial class SCExtractionResult : SCAlternative
    {
        #region constructors
        public SCExtractionResult() { }
        /// <summary>
        /// If o is not an IExtractionResult, Alternative ends up null, and every property then throws
        /// on access.
        /// </summary>
        public SCExtractionResult(object o)
        {
            Alternative = o as IExtractionResult;
        }
        #endregion

        #region properties

        /// <summary>
        /// Horizontal pixel size of the original image.
        /// This value can be used to calculate the size of the extraction result relative to the original image.
        /// </summary>
        public int OriginalImageWidth
        {
            get
            {
                // The original image size lets a caller scale coordinates. For example, Left 400
                // on an image 2000 wide is 20% across the page.
                return ((IExtractionResult)Alternative).OriginalImageWidth;
            }
            set
            {
                ((IExtractionResult)Alternative).OriginalImageWidth = value;
            }
        }

        /// <summary>
        /// Vertical pixel size of the original image.
        /// This value can be used to calculate the size of the extraction result relative to the original image.
        /// </summary>
        public int OriginalImageHeight
        {
            get
            {
                return ((IExtractionResult)Alternative).OriginalImageHeight;
            }
            set
            {
                ((IExtractionResult)Alternative).OriginalImageHeight = value;
            }
        }

        /// <summary>
        /// Document name
        /// </summary>
        public string DocumentName
        {
            get
            {
                return ((IExtractionResult)Alternative).DocumentName;
            }
            set
            {
                ((IExtractionResult)Alternative).DocumentName = value;
            }
        }

        /// <summary>
        /// Document full path
        /// </summary>
        public string DocumentPath
        {
            get
            {
                return ((IExtractionResult)Alternative).DocumentPath;
            }
            set
            {
                ((IExtractionResult)Alternative).DocumentPath = value;
            }
        }

        /// <summary>
        /// The original value of the field when the document was imported.
        /// </summary>
        public string OriginalValue
        {
            get
            {
                return ((IExtractionResult)Alternative).OriginalValue;
            }
            set
            {
                ((IExtractionResult)Alternative).OriginalValue = value;
            }
        }
        /// <summary>
        /// The table index of the field. Will always return 0 if the result is not part of a table.
        /// </summary>
        public int TableIndex
        {
            get
            {
                return ((IExtractionResult)Alternative).TableIndex;
            }
            set
            {
                ((IExtractionResult)Alternative).TableIndex = value;
            }
        }
        /// <summary>
        /// The table row index of the field. Will always return -1 if the result is not part of a table.
        /// </summary>
        public int TableRowIndex
        {
            get
            {
                return ((IExtractionResult)Alternative).TableRowIndex;
            }
            set
            {
                ((IExtractionResult)Alternative).TableRowIndex = value;
            }
        }

        /// <summary>
        /// A list of alternative results. 
        /// </summary>
        public List<SCAlternative> ExtractionAlternatives
        {
            get
            {
                // Builds a new wrapper list on every read. Adding items to or removing items from
                // the returned list does not change the result, but setting properties on an
                // element writes through to the host.
                return SCAlternative.GetAlternativeList(((IExtractionResult)Alternative).ExtractionAlternatives);
            }
        }

        #endregion properties

        #region methods

        /// <summary>
        /// Inserts an alternative result at specified index.
        /// </summary>
        /// <param name="index">Index of the alternative where the new alternative should be inserted.</param>
        public void InsertAlternativeResult(int index, SCAlternative newResult)
        {
            ((IExtractionResult)Alternative).InsertAlternativeResult(index, newResult.Alternative);
        }

        /// <summary>
        /// Updates the value in the active alternative and sets the alternative as modified.
        /// </summary>
        /// <param name="newValue">The new value.</param>
        public void Modify(string newValue)
        {
            ((IExtractionResult)Alternative).Modify(newValue);
        }

        /// <summary>
        /// This method is called when confirming a document in the Capture Navigator Documents window.
        /// Confirming a result will delete all other alternatives and mark the result as confirmed.
        /// </summary>
        public void Confirm()
        {
            ((IExtractionResult)Alternative).Confirm();
        }
        /// <summary>
        /// This method is called when an alternative is modified. Modify sets the Extracted value to the result and sets the result as modified.
        /// </summary>
        /// <param name="newValue">The new value.</param>
        /// <param name="isConfirmed">Set false if result has not been reviewed (ex. after Field_UpdateResult)</param>
        public void Modify(string newValue, bool isConfirmed)
        {
            ((IExtractionResult)Alternative).Modify(newValue, isConfirmed);
        }

        #endregion methods

        #region static methods
        /// <summary>
        /// Wraps each interface item in order. A null list throws, and an empty list gives an empty
        /// result.
        /// </summary>
        public static List<SCExtractionResult> GetExtractionList(List<IExtractionResult> list)
        {
            List<SCExtractionResult> scList = new List<SCExtractionResult>();
            foreach (var item in list)
            {
                scList.Add(new SCExtractionResult(item));
            }
            return scList;
        }

        /// <summary>
        /// Unwraps each item through a cast. An item whose Alternative is not an IExtractionResult
        /// throws InvalidCastException.
        /// </summary>
        public static List<IExtractionResult> GetExtractionIList(List<SCExtractionResult> list)
        {
            List<IExtractionResult> iList = new List<IExtractionResult>();
            foreach (var item in list)
            {
                iList.Add((IExtractionResult)item.Alternative);
            }
            return iList;
        }
        #endregion
    }
}
