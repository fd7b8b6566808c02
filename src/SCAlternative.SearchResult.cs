using CECommon;
using CECommon.Interfaces;
using System.Collections.Generic;

namespace RenroRex
{
    /// <summary>
    /// Script-facing view of a single extraction alternative. The position, value and table members
    /// cast Alternative to ISearchResult, so Alternative must implement that interface as well as
    /// IAlternative.
    /// </summary>
    public partial class SCAlternative
    {
        /// <summary>
        /// Document name
        /// </summary>
        public string DocumentName
        {
            get
            {
                return Alternative.DocumentName;
            }
            set
            {
                Alternative.DocumentName = value;
            }
        }

        /// <summary>
        /// Document path
        /// </summary>
        public string DocumentPath
        {
            get
            {
                return Alternative.DocumentPath;
            }
            set
            {
                Alternative.DocumentPath = value;
            }
        }

        /// <summary>
        /// The ID for the alternative in the Alternative table (only used from extrapolation
        /// and extraction using OCR data).
        /// Otherwise, this value is set to 0.
        /// </summary>
        public int AlternativeId
        {
            get
            {
                return Alternative.AlternativeID;
            }
            set
            {
                Alternative.AlternativeID = value;
            }
        }

        /// <summary>
        /// A list of words that describes the position of the extracted data.
        /// </summary>
        public List<SCCharacter> WordList => SCCharacter.GetCharacterList(Alternative.WordList);

        /// <summary>
        /// The confidence level of the alternative in percentage.
        /// </summary>
        public decimal ConfidenceProbability
        {
            get
            {
                return Alternative.ConfidenceProbability;
            }
            set
            {
                Alternative.ConfidenceProbability = value;
            }
        }

        /// <summary>
        /// In the case of ocr using OCR data, this member will indicate the type of data for the
        /// locator. This member is only valid when the locator is OCR.
        /// </summary>
        /// <see cref="SCOCRLevel"/>
        /// <seealso cref="SCRowValue"/>
        public OCRLevel RowValue
        {
            get
            {
                // Converts between the stored int and OCRLevel without a range check. An int with
                // no matching enum member still converts to an OCRLevel value.
                return (OCRLevel)Alternative.RowValue;
            }
            set
            {
                Alternative.RowValue = (int)value;
            }
        }

        /// <summary>
        /// Indicates whether the alternative is confirmed.
        /// </summary>
        public bool IsConfirmed
        {
            get
            {
                return Alternative.IsConfirmed;
            }
            set { Alternative.IsConfirmed = value; }
        }

        /// <summary>
        /// Indicates whether the value is modified.
        /// </summary>
        public bool IsModified
        {
            get
            {
                return Alternative.IsModified;
            }
            set { Alternative.IsModified = value; }
        }

        /// <summary>
        /// Indicates whether the value is user deleted.
        /// </summary>
        public bool IsUserDeleted
        {
            get
            {
                return Alternative.IsUserDeleted;
            }
            set
            {
                Alternative.IsUserDeleted = value;
            }
        }

        /// <summary>
        /// Indicates whether the alternative result comes from plugin
        /// </summary>
        public bool IsFromPlugin
        {
            get
            {
                return Alternative.IsFromPlugin;
            }
        }

        /// <summary>
        /// Indicates whether the alternative result is a new value
        /// </summary>
        public bool IsNew
        {
            get
            {
                return Alternative.IsNew;
            }
        }

        /// <summary>
        /// Gets the left position of the extracted data.
        /// </summary>
        public int Left
        {
            get
            {
                return ((ISearchResult)Alternative).Left;
            }

            set
            {
                ((ISearchResult)Alternative).Left = value;
            }
        }

        /// <summary>
        /// Gets the top position of the extracted data.
        /// </summary>
        public int Top
        {
            get
            {
                return ((ISearchResult)Alternative).Top;
            }

            set
            {
                ((ISearchResult)Alternative).Top = value;
            }
        }

        /// <summary>
        /// Gets the right position of the extracted data.
        /// </summary>
        public int Right
        {
            get
            {
                return ((ISearchResult)Alternative).Right;
            }

            set
            {
                ((ISearchResult)Alternative).Right = value;
            }
        }
        /// <summary>
        /// Gets the bottom position of the extracted data.
        /// </summary>
        public int Bottom
        {
            get
            {
                return ((ISearchResult)Alternative).Bottom;
            }
            set
            {
                ((ISearchResult)Alternative).Bottom = value;
            }
        }
        /// <summary>
        /// Gets the height of the extracted data.
        /// </summary>
        public int Height
        {
            // Height is read-only here and is taken from the host. Use Top and Bottom to change
            // the area.
            get
            {
                return ((ISearchResult)Alternative).Height;
            }
        }

        /// <summary>
        /// Gets the width of the extracted data.
        /// </summary>
        public int Width
        {
            get
            {
                return ((ISearchResult)Alternative).Width;
            }
        }

        /// <summary>
        /// When reading OCR files, this member holds the key to find the row in the OCR file.
        /// </summary>
        public int SearchRow
        {
            get
            {
                return ((ISearchResult)Alternative).SearchRow;
            }
            set
            {
                ((ISearchResult)Alternative).SearchRow = value;
            }
        }

        /// <summary>
        /// The extracted value.
        /// The value is returned trimmed and without any suffixes according to the extraction pattern.
        /// The Extracted property is used to set the Extracted value, but also updates the SCRowValue to OCRLevel.Old.
        /// The Extracted property should only be used if no suffix is set in the extraction pattern.
        /// </summary>
        public string Extracted
        {
            get
            {
                return ((ISearchResult)Alternative).Extracted;
            }
            set
            {
                ((ISearchResult)Alternative).Extracted = value;
            }
        }

        /// <summary>
        /// Sets the id property of the extracted word by calling the SCProcess.SetValuePropertyID method.
        /// </summary>
        public int ValuePropertyID
        {
            get
            {
                return ((ISearchResult)Alternative).ValuePropertyID;
            }
            set
            {
                ((ISearchResult)Alternative).ValuePropertyID = value;
            }
        }

        /// <summary>
        /// The table index of the alternative result
        /// </summary>
        public int TableIndex
        {
            get
            {
                return ((ISearchResult)Alternative).TableIndex;
            }
            // The getter reads through ISearchResult but the setter writes through IAlternative,
            // so both interfaces must expose TableIndex.
            set
            {
                Alternative.TableIndex = value;
            }
        }

        /// <summary>
        /// The table row index of the alternative result
        /// </summary>
        public int TableRowIndex
        {
            get
            {
                return ((ISearchResult)Alternative).TableRowIndex;
            }
            // The getter reads through ISearchResult but the setter writes through IAlternative,
            // so both interfaces must expose TableRowIndex.
            set
            {
                Alternative.TableRowIndex = value;
            }
        }

        /// <summary>
        /// The extracted word object that describes the position of the extracted data.
        /// </summary>
        public SCCharacter Word
        {
            get
            {
                // Returns a new SCCharacter wrapper on every read, so two reads never give the
                // same instance.
                return new SCCharacter(((ISearchResult)Alternative).Word);
            }
        }
        /// <summary>
        /// Wraps each interface item in order. A null list throws, and an empty list gives an empty
        /// result.
        /// </summary>
        public static List<SCAlternative> GetAlternativeList(List<IAlternative> list)
        {
            List<SCAlternative> scList = new List<SCAlternative>();
            foreach (var item in list)
            {
                scList.Add(new SCAlternative(item));
            }
            return scList;
        }

        /// <summary>
        /// Unwraps items without checking them. A wrapper whose Alternative is null adds a null entry
        /// to the returned list.
        /// </summary>
        public static List<IAlternative> GetAlternativeIList(List<SCAlternative> list)
        {
            List<IAlternative> iList = new List<IAlternative>();
            foreach (var item in list)
            {
                iList.Add(item.Alternative);
            }
            return iList;
        }
    }
}
