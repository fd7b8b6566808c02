using CECommon;
using CECommon.Interfaces;
using System.Collections.Generic;

namespace RenroRex
{
    /// <summary>
    /// Script-facing view of a single extraction alternative. The position, value and table members
    /// cast Result to ISearchResult, so Result must implement that interface as well as
    /// IAlternative.
    /// </summary>
    public partial class SCAlternative
    {
        /// <summary>
        /// The same object as Alternative, under the name this part reads it by.
        /// </summary>
        internal IAlternative Result { get => Alternative; set => Alternative = value; }

        /// <summary>
        /// Document name
        /// </summary>
        public string DocumentName
        {
            get
            {
                return Result.DocumentName;
            }
            set
            {
                Result.DocumentName = value;
            }
        }

        /// <summary>
        /// Document path
        /// </summary>
        public string DocumentPath
        {
            get
            {
                return Result.DocumentPath;
            }
            set
            {
                Result.DocumentPath = value;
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
                return Result.AlternativeID;
            }
            set
            {
                Result.AlternativeID = value;
            }
        }

        /// <summary>
        /// A list of words that describes the position of the extracted data.
        /// </summary>
        public List<SCCharacter> WordList => SCCharacter.GetCharacterList(Result.WordList);

        /// <summary>
        /// The confidence level of the alternative in percentage.
        /// </summary>
        public decimal ConfidenceProbability
        {
            get
            {
                return Result.ConfidenceProbability;
            }
            set
            {
                Result.ConfidenceProbability = value;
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
                return (OCRLevel)Result.RowValue;
            }
            set
            {
                Result.RowValue = (int)value;
            }
        }

        /// <summary>
        /// Indicates whether the alternative is confirmed.
        /// </summary>
        public bool IsConfirmed
        {
            get
            {
                return Result.IsConfirmed;
            }
            set { Result.IsConfirmed = value; }
        }

        /// <summary>
        /// Indicates whether the value is modified.
        /// </summary>
        public bool IsModified
        {
            get
            {
                return Result.IsModified;
            }
            set { Result.IsModified = value; }
        }

        /// <summary>
        /// Indicates whether the value is user deleted.
        /// </summary>
        public bool IsUserDeleted
        {
            get
            {
                return Result.IsUserDeleted;
            }
            set
            {
                Result.IsUserDeleted = value;
            }
        }

        /// <summary>
        /// Indicates whether the alternative result comes from plugin
        /// </summary>
        public bool IsFromPlugin
        {
            get
            {
                return Result.IsFromPlugin;
            }
        }

        /// <summary>
        /// Indicates whether the alternative result is a new value
        /// </summary>
        public bool IsNew
        {
            get
            {
                return Result.IsNew;
            }
        }

        /// <summary>
        /// Gets the left position of the extracted data.
        /// </summary>
        public int Left
        {
            get
            {
                return ((ISearchResult)Result).Left;
            }

            set
            {
                ((ISearchResult)Result).Left = value;
            }
        }

        /// <summary>
        /// Gets the top position of the extracted data.
        /// </summary>
        public int Top
        {
            get
            {
                return ((ISearchResult)Result).Top;
            }

            set
            {
                ((ISearchResult)Result).Top = value;
            }
        }

        /// <summary>
        /// Gets the right position of the extracted data.
        /// </summary>
        public int Right
        {
            get
            {
                return ((ISearchResult)Result).Right;
            }

            set
            {
                ((ISearchResult)Result).Right = value;
            }
        }
        /// <summary>
        /// Gets the bottom position of the extracted data.
        /// </summary>
        public int Bottom
        {
            get
            {
                return ((ISearchResult)Result).Bottom;
            }
            set
            {
                ((ISearchResult)Result).Bottom = value;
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
                return ((ISearchResult)Result).Height;
            }
        }

        /// <summary>
        /// Gets the width of the extracted data.
        /// </summary>
        public int Width
        {
            get
            {
                return ((ISearchResult)Result).Width;
            }
        }

        /// <summary>
        /// When reading OCR files, this member holds the key to find the row in the OCR file.
        /// </summary>
        public int SearchRow
        {
            get
            {
                return ((ISearchResult)Result).SearchRow;
            }
            set
            {
                ((ISearchResult)Result).SearchRow = value;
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
                return ((ISearchResult)Result).Extracted;
            }
            set
            {
                ((ISearchResult)Result).Extracted = value;
            }
        }

        /// <summary>
        /// Sets the id property of the extracted word by calling the SCProcess.SetValuePropertyID method.
        /// </summary>
        public int ValuePropertyID
        {
            get
            {
                return ((ISearchResult)Result).ValuePropertyID;
            }
            set
            {
                ((ISearchResult)Result).ValuePropertyID = value;
            }
        }

        /// <summary>
        /// The table index of the alternative result
        /// </summary>
        public int TableIndex
        {
            get
            {
                return ((ISearchResult)Result).TableIndex;
            }
            // The getter reads through ISearchResult but the setter writes through IAlternative,
            // so both interfaces must expose TableIndex.
            set
            {
                ((IAlternative)Result).TableIndex = value;
            }
        }

        /// <summary>
        /// The table row index of the alternative result
        /// </summary>
        public int TableRowIndex
        {
            get
            {
                return ((ISearchResult)Result).TableRowIndex;
            }
            // The getter reads through ISearchResult but the setter writes through IAlternative,
            // so both interfaces must expose TableRowIndex.
            set
            {
                ((IAlternative)Result).TableRowIndex = value;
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
                return new SCCharacter(((ISearchResult)Result).Word);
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
        /// Unwraps items without checking them. A wrapper whose Result is null adds a null entry to
        /// the returned list.
        /// </summary>
        public static List<IAlternative> GetAlternativeIList(List<SCAlternative> list)
        {
            List<IAlternative> iList = new List<IAlternative>();
            foreach (var item in list)
            {
                iList.Add(item.Result);
            }
            return iList;
        }
    }
}
