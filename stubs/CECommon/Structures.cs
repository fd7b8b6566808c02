// Stand-in for the host application's common library (CECommon): the data objects of a batch
// (documents, media, import and extension info) as plain classes.
using System.Text.RegularExpressions;
using CECommon.Interfaces;
using RenroRex;

namespace CECommon.Structures
{
    /// <summary>One document of a batch: its media, types, state, fields and mail data.</summary>
    public class WorkflowDocument
    {
        /// <summary>Starts with one medium for the stored file.</summary>
        public WorkflowDocument(string name, string storedFullName)
        {
            OriginalFileName = name;
            UserFileName = Path.GetFileNameWithoutExtension(name);
            StoredFullName = storedFullName;
            OriginalStoredFileName = storedFullName;
            Media.Add(new Medium(storedFullName));
        }

        public Guid DocumentId { get; set; } = Guid.NewGuid();
        public string OriginalFileName { get; set; }
        public string OriginalStoredFileName { get; set; }
        public string OriginalObjectFileName { get; set; }
        public string StoredFullName { get; set; }
        public string StoredName => Path.GetFileName(StoredFullName);
        public string UserFileName { get; set; }
        public List<Medium> Media { get; set; } = new();
        public List<DocumentType> DocumentTypes { get; set; } = new();
        public List<ILocator> ExecutedLocators { get; set; } = new();
        public List<ImportField> ImportFields { get; set; } = new();
        public ExtractionResults ExtractionResults { get; set; } = new();
        public List<KeyValuePair<string, string>> DynamicFields { get; set; } = new();
        public SCDocument.OriginTypes OriginType { get; set; }
        public DocumentState DocumentState { get; set; } = new();
        public List<string> DocumentTags { get; set; } = new();
        public AnnotationOutputData AnnotationOutputData { get; set; } = new();
        public List<WorkflowDocument> Children { get; set; } = new();
        public WorkflowDocument Parent { get; set; }
        public SeparationData SeparationData { get; set; } = new();
        public bool IsExternalProcessValid { get; set; }
        public List<ArchivedMedium> ArchivedMedia { get; set; } = new();
        public SCDocument.MailAttachmentTypes MailAttachmentType { get; set; }
        public DateTime ExtInfoDateReceived { get; set; }
        public string MessageID { get; set; }
        public DateTime? MessageDateReceived { get; set; }
        public string Subject { get; set; }
        public IMailAddress MessageFrom { get; set; }
        public List<IMailAddress> MessageTo { get; set; }
        public List<IMailAddress> MessageCC { get; set; }
        public List<OcrLine> RemovedZones { get; set; } = new();
    }

    /// <summary>A document type; pages of an excluded type are not counted.</summary>
    public class DocumentType
    {
        public DocumentType(string name) => Name = name;
        public string Name { get; set; }
        public bool IsExcluded { get; set; }
    }

    public class DocumentState
    {
        public enum DocumentStates { None, Error, Excluded }
        public DocumentStates State { get; set; }
        public string ActivityName { get; set; }
        public string Note { get; set; }
    }

    /// <summary>One file of a document, with its validation images and recognition results.</summary>
    public class Medium
    {
        /// <summary>The page count of a PDF is read from its page objects; other files count one page.</summary>
        public Medium(string fileName)
        {
            FileName = fileName;
            PageCount = 1;
            if (File.Exists(fileName) && Path.GetExtension(fileName).Equals(".pdf", StringComparison.OrdinalIgnoreCase))
                PageCount = Math.Max(1, Regex.Matches(File.ReadAllText(fileName, System.Text.Encoding.Latin1), @"/Type\s*/Page(?![a-zA-Z])").Count);
        }

        public string FileName { get; set; }
        public bool IsGenerated { get; set; }
        public int PageCount { get; set; }
        public bool IsPreventPdfGeneration { get; set; }
        public bool? IsForceStandardTextExtraction { get; set; }
        public bool IsForceHighQualityValidationImages { get; set; }
        public List<ValidationPage> ValidationPages { get; set; } = new();
        public List<OcrResult> OcrResults { get; set; } = new();
        public List<int> RemovedPages { get; set; }
        public string OcrResultsExportFile { get; set; }
    }

    public class ValidationPage
    {
        public ValidationPage(string fileName, int index)
        {
            FileName = fileName;
            Index = index;
        }

        public string FileName { get; set; }
        public int Index { get; set; }
    }

    public class ArchivedMedium
    {
        public string ArchivedDoc { get; set; }
    }

    public class ExtractionResults
    {
        public List<IExtractionResult> Results { get; set; } = new();
    }

    public class ImportField
    {
        public ImportField(string name, string value)
        {
            Name = name;
            Value = value;
        }

        public string Name { get; set; }
        public string Value { get; set; }
    }

    public class AnnotationOutputData
    {
        public string TextAnnotationCntr { get; set; }
        public string TextAnnotationValue { get; set; }
        public string BarcodeAnnotationCntr { get; set; }
        public string BarcodeAnnotationValue { get; set; }
    }

    public class SeparationData
    {
        public bool FirstPageRemoved { get; set; }
        public bool DocNoSeparator { get; set; }
        public int Start { get; set; }
        public int End { get; set; }
        public Medium Medium { get; set; }
        public string SeparationValue { get; set; }
    }

    /// <summary>The extension-info record the host keeps for each document.</summary>
    public class ExtInfo
    {
        public Guid DocumentId { get; set; }
        public int DocIndex { get; set; }
        public int ProcessId { get; set; }
        public DateTime DateReceived { get; set; }
        public string Hash { get; set; }
        public string ParentId { get; set; }
        public string FileName { get; set; }
        public int? DuplicatesCount { get; set; }
        public Guid? OrgDocumentId { get; set; }
        public bool? Clean { get; set; }
        public bool? SpecificDesc { get; set; }
        public bool? Ignored { get; set; }
        public bool? Deleted { get; set; }
        public string UserFileName { get; set; }
        public string Note { get; set; }
        public int? PageCount1 { get; set; }
        public int? PageCount2 { get; set; }
        public string RemovalGrounds { get; set; }
        public string ValUsers { get; set; }
    }

    /// <summary>What the host knows of the imported source: a mail, a mail store folder or a file.</summary>
    public class ImportInfo
    {
        public SCImportObjectTypes ObjectType { get; set; }
        public DateTime DateReceived { get; set; }
        public object CurrentMailMessage { get; set; }
        public SCMailPriority Priority { get; set; }
        public string Subject { get; set; }
        public string Body { get; set; }
        public string BodyHtml { get; set; }
        public string From { get; set; }
        public string To { get; set; }
        public string Cc { get; set; }
        public bool IsRead { get; set; }
        public string MessageID { get; set; }
        public string ParentMailFolder { get; set; }
        public long Size { get; set; }
        public List<string> RootAttachmentNames { get; set; } = new();
        public string FolderNameFull { get; set; }
        public string PstFileNameFull { get; set; }
        public int TotalFolderCount { get; set; }
        public int TotalMessageCount { get; set; }
        public int TotalMessageErrorCount { get; set; }
        public int TotalAttachmentCount { get; set; }
        public DateTime? PropDateCreated { get; set; }
        public DateTime? PropDateLastSaved { get; set; }
        public string PropAuthor { get; set; }
        public string PropLastSavedBy { get; set; }
        public string PropTitle { get; set; }
        public DateTime DateCreated { get; set; }
        public DateTime DateModified { get; set; }
        public string FileNameFull { get; set; }
        public string ParentFolder { get; set; }
        public List<ImportField> ImportFields { get; set; } = new();
        public List<WorkflowDocument> Children { get; set; } = new();
        public List<KeyValuePair<string, string>> RuleLocatorPatternMatches { get; set; } = new();
        public string RulesString { get; set; }
    }

    public enum FinalizeLogic { }

    /// <summary>The activities of the selected workflow.</summary>
    public class Workflow
    {
        public List<Activity> IndependantActivities { get; set; } = new();
    }

    public class Activity
    {
        public Guid Id { get; set; } = Guid.NewGuid();
    }

    public class ProgressMessage
    {
    }

    /// <summary>An area of a page.</summary>
    public class Region
    {
        public double LocX { get; set; }
        public double LocY { get; set; }
        public double Width { get; set; }
        public double Height { get; set; }
        public string SearchablePages { get; set; }
    }

    /// <summary>One record found by a database locator, one entry per locator field.</summary>
    public class LocalDbData
    {
        public double Confidence { get; set; }
        public List<LocalDbField> Fields { get; set; } = new();
    }

    public class LocalDbField
    {
        public string ResultValue { get; set; }
        public List<IAlternative> Alternatives { get; set; }
    }

    public class ValidationListItem
    {
        public ValidationListItem(string value) : this(value, value) { }

        public ValidationListItem(string displayValue, string value)
        {
            DisplayValue = displayValue;
            Value = value;
        }

        public string DisplayValue { get; set; }
        public string Value { get; set; }
    }

    public class MailAddress : IMailAddress
    {
        public string DisplayName { get; set; }
        public string Address { get; set; }
        public string User => Address?.Split('@')[0];
    }

    public class Account : IAccount
    {
        public string Name { get; set; }
        public Guid Id { get; set; } = Guid.NewGuid();
        public string Description { get; set; }
        public string HostName { get; set; }
    }

    public class ClassificationResult : IClassificationResult
    {
        public string BayesScore { get; set; }
        public decimal BayesScorePercentage { get; set; }
        public string BayesTypeName { get; set; }
        public int Score { get; set; }
        public int Score2 { get; set; }
        public string TypeName { get; set; }
    }
}
