// Stand-in for the host application's common library (CECommon): field results, their
// alternatives and the field and pattern definitions, as plain classes.
using CECommon.Interfaces;
using RenroRex;

namespace CECommon.Structures
{
    /// <summary>One candidate value of a field, with where it was found.</summary>
    public class Alternative : IAlternative, ISearchResult
    {
        public string DocumentName { get; set; }
        public string DocumentPath { get; set; }
        public int AlternativeID { get; set; }
        public List<ICharacter> WordList { get; set; } = new();
        public double Confidence { get; set; }
        public decimal ConfidenceProbability { get; set; }
        public int RowValue { get; set; }
        public bool IsConfirmed { get; set; }
        public bool IsModified { get; set; }
        public bool IsUserDeleted { get; set; }
        public bool IsFromPlugin { get; set; }
        public bool IsNew { get; set; }
        public int TableIndex { get; set; }
        public int TableRowIndex { get; set; } = -1;
        public int MediaIndex { get; set; }
        public int PageIndex { get; set; }
        public OcrLine Line { get; set; }
        public string FileNameFull { get; set; }
        public string FileName => Path.GetFileName(FileNameFull);
        public virtual string Value { get; set; }
        public virtual string DisplayValue { get; set; }
        public string DescriptionValue { get; set; }
        public string ErrDescription { get; set; }
        public bool IsValidationValid { get; set; } = true;
        public bool? IsValidationRuleValid { get; set; }
        public bool IsValidationZoneInvalid { get; set; }
        public bool IsValidationConfirmed { get; set; }
        public bool IsValidationModified { get; set; }
        public bool IsValidationForced { get; set; }
        public bool IsValidationAlwaysValid { get; set; }
        public bool IsValidationFieldRequired { get; set; }
        public double OmrFillPerc { get; set; }
        public int OffsetX { get; set; }
        public int OffsetY { get; set; }
        public string RecordIndex { get; set; }
        public Guid RecordDatabaseId { get; set; }
        public bool ForcePreventZoneRemovalShrink { get; set; }
        public int Left { get; set; }
        public int Top { get; set; }
        public int Right { get; set; }
        public int Bottom { get; set; }
        public int Height => Bottom - Top;
        public int Width => Right - Left;
        public int SearchRow { get; set; }
        public string Extracted { get; set; }
        public int ValuePropertyID { get; set; }
        public ICharacter Word { get; set; }

        /// <summary>Takes over the validation settings of the result the alternative belongs to.</summary>
        public void InheritPropertiesFromResult(IExtractionResult result)
        {
            IsValidationForced = result.IsValidationForced;
            IsValidationAlwaysValid = result.IsValidationAlwaysValid;
            IsValidationFieldRequired = result.IsValidationFieldRequired;
        }
    }

    /// <summary>
    /// The result of one field. Its value is the value of its first (active) alternative; setting
    /// the value replaces all alternatives with one holding it.
    /// </summary>
    public class ExtractionResult : Alternative, IExtractionResult
    {
        public ExtractionResult() { }

        public ExtractionResult(IExtractionField field)
        {
            ExtractionField = field;
            IsValidationFieldRequired = field.IsRequired;
            InsertAlternativeResult(0, new Alternative { Value = field.DefaultValue });
        }

        public int OriginalImageWidth { get; set; }
        public int OriginalImageHeight { get; set; }
        public string OriginalValue { get; set; }
        public List<IAlternative> Alternatives { get; set; } = new();
        public List<IAlternative> ExtractionAlternatives => Alternatives;
        public IExtractionField ExtractionField { get; set; }
        public bool IsExtractionError { get; set; }
        public bool IsValidationAssignable { get; set; }
        public bool IsValidationFieldIgnored { get; set; }
        public bool IsValidationFieldRefreshRequired { get; set; }
        public int ValidationMinConfidenceUpper { get; set; }
        public int ValidationMinConfidenceLower { get; set; }

        public override string Value
        {
            get => Alternatives.FirstOrDefault()?.Value;
            set
            {
                Alternatives.Clear();
                InsertAlternativeResult(0, new Alternative { Value = value });
            }
        }

        public override string DisplayValue
        {
            get => Alternatives.FirstOrDefault()?.DisplayValue;
            set { if (Alternatives.Any()) Alternatives[0].DisplayValue = value; }
        }

        public void InsertAlternativeResult(int index, IAlternative alternative)
        {
            Alternatives.Insert(index, alternative);
            alternative.InheritPropertiesFromResult(this);
        }

        /// <summary>Puts the value into the active alternative (made if there is none) and marks it modified.</summary>
        public void Modify(string newValue)
        {
            if (!Alternatives.Any()) InsertAlternativeResult(0, new Alternative());
            var active = Alternatives[0];
            active.Value = newValue;
            active.IsModified = true;
            if (active is ISearchResult searchResult) searchResult.Extracted = newValue;
            IsModified = true;
        }

        public void Modify(string newValue, bool isConfirmed)
        {
            Modify(newValue);
            Alternatives[0].IsConfirmed = isConfirmed;
            IsConfirmed = isConfirmed;
        }

        /// <summary>Keeps only the active alternative and marks it and the result confirmed.</summary>
        public void Confirm()
        {
            if (Alternatives.Count > 1) Alternatives.RemoveRange(1, Alternatives.Count - 1);
            if (Alternatives.Any()) Alternatives[0].IsConfirmed = true;
            IsConfirmed = true;
        }
    }

    public class Character : ICharacter
    {
        public bool IsAdded { get; set; }
        public int CharacterConfidence { get; set; }
        public int Left { get; set; }
        public int Top { get; set; }
        public int Right { get; set; }
        public int Bottom { get; set; }
        public int Width { get; set; }
        public int Height { get; set; }
        public int WordConfidence { get; set; }
        public int BaseLine { get; set; }
        public int HandPrintProbability { get; set; }
        public int ExtractionPropertyId { get; set; }
    }

    /// <summary>A field that the project defines, for documents or for the batch.</summary>
    public class ExtractionField : IExtractionField
    {
        public string DefaultValue { get; set; }
        public string Description { get; set; }
        public bool DistinctValues { get; set; }
        public SCExtractionField.FieldTypes FieldType { get; set; }
        public string FixedValue { get; set; }
        public Guid Id { get; set; } = Guid.NewGuid();
        public bool IsRequired { get; set; }
        public ILocator Locator { get; set; }
        public LocatorField LocatorField { get; set; }
        public Guid LocatorId => Locator?.Id ?? Guid.Empty;
        public int MaxAlternatives { get; set; }
        public string Name { get; set; }
        public SCExtractionField.SearchTypes SearchType { get; set; }
        public SCExtractionField.TargetTypes TargetType { get; set; }
        public int AlternativeIndex { get; set; }
        public bool MergeAlternatives { get; set; }
    }

    /// <summary>A field of a multi-field locator with the results of its last run.</summary>
    public class LocatorField
    {
        public string Name { get; set; }
        public List<IAlternative> Results { get; set; } = new();
    }

    public class ExtractionPattern : IExtractionPattern
    {
        public string Description { get; set; }
        public bool Enabled { get; set; } = true;
        public bool IgnoreCase { get; set; }
        public string IgnoreChars { get; set; }
        public bool IgnoreSpaces { get; set; }
        public string SearchPattern { get; set; }
        public bool WholeWord { get; set; }
        public int Weight { get; set; }
        public List<KeyValuePair<string, string>> Substitutions { get; set; } = new();
        public Guid DictionaryId { get; set; }
    }
}
