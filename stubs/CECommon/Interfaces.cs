// Stand-in for the host application's common library (CECommon): the interfaces of the host
// objects that the scripting API wraps. Each has one plain implementation in this folder.
using CECommon.Settings;
using CECommon.Structures;
using RenroRex;

namespace CECommon.Interfaces
{
    public interface IDocumentProcess
    {
        string Version { get; }
        Guid ConfigId { get; }
        IAccount Account { get; }
        string ProcessTag1 { get; set; }
        string ProcessTag2 { get; set; }
        string ProcessTag3 { get; set; }
        string ProcessTag4 { get; set; }
        string ProcessTag5 { get; set; }
        string ProcessTagDescription { get; set; }
        bool PartialValidationPrevention { get; set; }
        int DocLicenseCount { get; }
        int AnoPageLicenseCount { get; }
        int AdvLicenseCount { get; }
        int PageCount { get; }
        List<DocumentType> AssignableDocumentTypes { get; }
        List<DocumentType> CurrentDocumentTypes { get; }
        List<WorkflowDocument> Attachments { get; }
        List<WorkflowDocument> OriginalImportedFiles { get; }
        List<WorkflowDocument> AllExportDocumentsAll { get; }
        List<WorkflowDocument> AllExportDocuments { get; }
        List<WorkflowDocument> AllExportDocumentsError { get; }
        List<WorkflowDocument> AllExportDocumentsExcluded { get; }
        List<WorkflowDocument> AllDocumentsAllLevels { get; }
        List<WorkflowDocument> CurrentExportDocuments { get; }
        List<WorkflowDocument> CurrentExportDocumentsAll { get; }
        Workflow ISelectedWorkflow { get; }
        Guid CurrentActivityId { get; }
        int[] InsertedFilesCount { get; }
        string CurrentMainObjectPath { get; }
        int ProcessId { get; }
        int Priority { get; set; }
        string AttachmentWorkingFolder { get; }
        string InsertedFilesFolder { get; }
        WorkflowDocument SelectedDocument { get; set; }
        string ArchivedImportObjectFileName { get; }
        ImportInfo Info { get; }
        string UniqueUri { get; set; }
        FinalizeLogic? OverrideFinalizationLogic { get; set; }
        string OverrideMailTargetFolderProcessedPath { get; set; }
        string OverrideMailTargetFolderErrorPath { get; set; }
        string MailTargetFolderProcessingPath { get; }
        List<ImportField> ImportBatchFields { get; }
        ExtractionResults ExtractionResults { get; }
        void ReclassifyDoc(WorkflowDocument document, string docTypeName, bool removeExistingTypes, object activity);
        void RemoveDocument(WorkflowDocument document, bool removeEmptyParent);
        List<int> RemoveDocumentPages(WorkflowDocument document, List<int> pageIndices);
        IExtractionResult GenerateDocumentFieldResult(WorkflowDocument document, string name);
        IExtractionResult GenerateBatchFieldResult(string name);
        void UpdateExtInfoDb(List<string> typesToIgnore, object connection, int processId);
        void UpdateExtInfoDbPageCountInit();
        List<ExtInfo> GetExtInfoList(bool orderByDateReceived, object connection);
        IExtractionPattern GenerateExtractionPattern();
        string GetDocInheritedMessageId(WorkflowDocument document);
        DateTime? GetDocInheritedMessageDateReceived(WorkflowDocument document);
        string GetDocInheritedMessageSubject(WorkflowDocument document);
        IMailAddress GetDocInheritedMessageFrom(WorkflowDocument document);
        List<IMailAddress> GetDocInheritedMessageTo(WorkflowDocument document);
        List<IMailAddress> GetDocInheritedMessageCC(WorkflowDocument document);
    }

    public interface IAccount
    {
        string Name { get; }
        Guid Id { get; }
        string Description { get; }
        string HostName { get; }
    }

    public interface IMailAddress
    {
        string DisplayName { get; }
        string Address { get; }
        string User { get; }
    }

    public interface IAlternative
    {
        string DocumentName { get; set; }
        string DocumentPath { get; set; }
        int AlternativeID { get; set; }
        List<ICharacter> WordList { get; }
        double Confidence { get; set; }
        decimal ConfidenceProbability { get; set; }
        int RowValue { get; set; }
        bool IsConfirmed { get; set; }
        bool IsModified { get; set; }
        bool IsUserDeleted { get; set; }
        bool IsFromPlugin { get; }
        bool IsNew { get; }
        int TableIndex { get; set; }
        int TableRowIndex { get; set; }
        int MediaIndex { get; }
        int PageIndex { get; }
        OcrLine Line { get; set; }
        string FileNameFull { get; }
        string FileName { get; }
        string Value { get; set; }
        string DisplayValue { get; set; }
        string DescriptionValue { get; set; }
        string ErrDescription { get; set; }
        bool IsValidationValid { get; }
        bool? IsValidationRuleValid { get; set; }
        bool IsValidationZoneInvalid { get; set; }
        bool IsValidationConfirmed { get; set; }
        bool IsValidationModified { get; set; }
        bool IsValidationForced { get; }
        bool IsValidationAlwaysValid { get; }
        bool IsValidationFieldRequired { get; }
        double OmrFillPerc { get; }
        int OffsetX { get; }
        int OffsetY { get; }
        string RecordIndex { get; }
        Guid RecordDatabaseId { get; }
        bool ForcePreventZoneRemovalShrink { get; set; }
        void InheritPropertiesFromResult(IExtractionResult result);
    }

    public interface ISearchResult
    {
        int Left { get; set; }
        int Top { get; set; }
        int Right { get; set; }
        int Bottom { get; set; }
        int Height { get; }
        int Width { get; }
        int SearchRow { get; set; }
        string Value { get; set; }
        string Extracted { get; set; }
        int ValuePropertyID { get; set; }
        int TableIndex { get; }
        int TableRowIndex { get; }
        ICharacter Word { get; }
    }

    public interface IExtractionResult : IAlternative
    {
        int OriginalImageWidth { get; set; }
        int OriginalImageHeight { get; set; }
        string OriginalValue { get; set; }
        List<IAlternative> Alternatives { get; }
        List<IAlternative> ExtractionAlternatives { get; }
        IExtractionField ExtractionField { get; }
        bool IsExtractionError { get; }
        bool IsValidationAssignable { get; set; }
        bool IsValidationFieldIgnored { get; set; }
        bool IsValidationFieldRefreshRequired { get; set; }
        int ValidationMinConfidenceUpper { get; set; }
        int ValidationMinConfidenceLower { get; set; }
        void InsertAlternativeResult(int index, IAlternative alternative);
        void Modify(string newValue);
        void Modify(string newValue, bool isConfirmed);
        void Confirm();
    }

    public interface ICharacter
    {
        bool IsAdded { get; set; }
        int CharacterConfidence { get; set; }
        int Left { get; set; }
        int Top { get; set; }
        int Right { get; set; }
        int Bottom { get; set; }
        int Width { get; set; }
        int Height { get; set; }
        int WordConfidence { get; set; }
        int BaseLine { get; set; }
        int HandPrintProbability { get; set; }
        int ExtractionPropertyId { get; set; }
    }

    public interface IExtractionField
    {
        string DefaultValue { get; }
        string Description { get; }
        bool DistinctValues { get; }
        SCExtractionField.FieldTypes FieldType { get; }
        string FixedValue { get; }
        Guid Id { get; }
        bool IsRequired { get; }
        ILocator Locator { get; }
        LocatorField LocatorField { get; }
        Guid LocatorId { get; }
        int MaxAlternatives { get; }
        string Name { get; }
        SCExtractionField.SearchTypes SearchType { get; }
        SCExtractionField.TargetTypes TargetType { get; }
        int AlternativeIndex { get; }
        bool MergeAlternatives { get; }
    }

    public interface IExtractionPattern
    {
        string Description { get; set; }
        bool Enabled { get; set; }
        bool IgnoreCase { get; set; }
        string IgnoreChars { get; set; }
        bool IgnoreSpaces { get; set; }
        string SearchPattern { get; set; }
        bool WholeWord { get; set; }
        int Weight { get; set; }
        List<KeyValuePair<string, string>> Substitutions { get; set; }
        Guid DictionaryId { get; set; }
    }

    public interface ILocator
    {
        string Name { get; }
        Guid Id { get; }
        LocatorTypes LocatorType { get; }
        Region Region { get; }
        List<IAlternative> StoredAlternatives { get; }
        List<IExtractionPattern> Patterns { get; }
        List<IAlternative> Execute(List<string> targetText, List<WorkflowDocument> documents, int index, IProgress<ProgressMessage> progress, CancellationToken token, bool ignorePageRestrictions, string fileCriteria, IDocumentProcess process, bool isTest);
    }

    public interface IDatabaseLocator : ILocator
    {
        List<LocatorField> Fields { get; }
        List<LocalDbData> Results { get; }
    }

    public interface ITableLocator : ILocator
    {
        List<LocatorField> TableLocatorFields { get; }
    }

    public interface IZoneLocator : ILocator
    {
        List<IZoneLocatorItem> Fields { get; }
    }

    public interface IZoneLocatorItem
    {
        string Name { get; }
        Region Region { get; }
        List<List<IAlternative>> Results { get; }
    }

    public interface ITrainableLocator : ILocator
    {
        List<LocatorField> Fields { get; }
    }

    public interface IInvoiceLocator : ILocator
    {
        List<LocatorField> Fields { get; }
    }

    public interface INlpLocator : ILocator
    {
        List<LocatorField> Fields { get; }
    }

    public interface IFunctionFileLocator : ILocator
    {
        string RootFolder { get; set; }
        List<IFunctionFileLocatorResult> Results { get; }
    }

    public interface IFunctionFileLocatorResult
    {
        string Type { get; }
        string SubType { get; }
        string ActionSet { get; }
        string ConditionString { get; }
    }

    public interface IClassificationLocator : ILocator
    {
        List<LocatorField> Fields { get; }
        List<IClassificationLocatorResult> Results { get; }
    }

    public interface IClassificationLocatorResult
    {
        string Type { get; }
        double Confidence { get; }
    }

    public interface IClassLocatorFieldResult : IClassificationLocatorResult
    {
        string GetValue(string fieldName);
    }

    public interface IClassificationResult
    {
        string BayesScore { get; set; }
        decimal BayesScorePercentage { get; set; }
        string BayesTypeName { get; set; }
        int Score { get; set; }
        int Score2 { get; set; }
        string TypeName { get; set; }
    }

    public interface IDatabase
    {
        string Name { get; }
        Guid Id { get; }
        string Description { get; }
        DatabaseTypes DatabaseType { get; }
        string ConnectionString { get; set; }
    }

    public interface IDatabaseLocal
    {
    }

    public interface IFieldFormatter
    {
        string Name { get; }
        Guid Id { get; }
        string Description { get; }
        FormatterTypes FieldFormatterType { get; }
        string Execute(WorkflowDocument document, IExtractionResult result, int index, IProgress<ProgressMessage> progress, CancellationToken token, SrcApplications source);
        string FormatValue(string value, Action<ProgressMessage> progress, Action<string> message, CancellationToken token, SrcApplications source);
    }

    public interface IValidationRule
    {
        string Name { get; }
        Guid Id { get; }
        string Description { get; }
        ValidationRuleTypes ValidationRuleType { get; }
        IValidationRuleResult Execute(WorkflowDocument document, IExtractionResult result, int index, IProgress<ProgressMessage> progress, CancellationToken token, SrcApplications source, IDocumentProcess process, object connection);
    }

    public interface IValidationRuleResult
    {
        bool IsValid { get; }
        string ErrorDescription { get; }
    }

    public interface IActivity
    {
        bool Execute(IDocumentProcess docProcess, SettingsProfile settings, IFieldPopulator pop);
    }

    public interface IFieldPopulator
    {
    }
}
