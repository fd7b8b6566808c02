// Stand-in for the host application's common library (CECommon): the process (batch) that the
// host hands to scripts. It does the host's part plainly, on its own state: the documents are
// files in a work folder, the lists are computed from them.
using System.Text.RegularExpressions;
using CECommon.Structures;
using RenroRex;

namespace CECommon.Interfaces
{
    public class DocumentProcess : IDocumentProcess
    {
        private readonly List<ExtInfo> extInfos = new();

        /// <summary>One document per file; each file is stored in the process's work folder.</summary>
        public DocumentProcess(IEnumerable<string> files, string workFolder = null)
        {
            WorkFolder = workFolder ?? Path.Combine(Path.GetTempPath(), "renrorex-" + Guid.NewGuid().ToString("N"));
            InsertedFilesFolder = Path.Combine(WorkFolder, "Inserted");
            AttachmentWorkingFolder = Path.Combine(WorkFolder, "Attachments");
            Directory.CreateDirectory(InsertedFilesFolder);
            Directory.CreateDirectory(AttachmentWorkingFolder);
            foreach (var file in files)
            {
                var stored = Path.Combine(WorkFolder, $"{Attachments.Count}{Path.GetExtension(file)}");
                File.Copy(file, stored);
                Attachments.Add(new WorkflowDocument(Path.GetFileName(file), stored) { ExtInfoDateReceived = File.GetLastWriteTime(file) });
            }
            OriginalImportedFiles = Attachments.ToList();
        }

        public string WorkFolder { get; }
        public string Version { get; set; }
        public Guid ConfigId { get; set; }
        public IAccount Account { get; set; }
        public string ProcessTag1 { get; set; }
        public string ProcessTag2 { get; set; }
        public string ProcessTag3 { get; set; }
        public string ProcessTag4 { get; set; }
        public string ProcessTag5 { get; set; }
        public string ProcessTagDescription { get; set; }
        public bool PartialValidationPrevention { get; set; }
        public int DocLicenseCount { get; set; }
        public int AnoPageLicenseCount { get; set; }
        public int AdvLicenseCount { get; set; }
        public List<DocumentType> AssignableDocumentTypes { get; set; } = new();
        public List<DocumentType> CurrentDocumentTypes { get; set; } = new();
        public List<WorkflowDocument> Attachments { get; } = new();
        public List<WorkflowDocument> OriginalImportedFiles { get; }
        public Workflow ISelectedWorkflow { get; set; } = new();
        public Guid CurrentActivityId { get; set; }
        private int[] insertedFilesCount = Array.Empty<int>();
        /// <summary>One counter per activity of the selected workflow, in the same order.</summary>
        public int[] InsertedFilesCount
        {
            get
            {
                if (insertedFilesCount.Length != ISelectedWorkflow.IndependantActivities.Count) Array.Resize(ref insertedFilesCount, ISelectedWorkflow.IndependantActivities.Count);
                return insertedFilesCount;
            }
        }
        public string CurrentMainObjectPath { get; set; }
        public int ProcessId { get; set; }
        public int Priority { get; set; }
        public string AttachmentWorkingFolder { get; }
        public string InsertedFilesFolder { get; }
        public WorkflowDocument SelectedDocument { get; set; }
        public string ArchivedImportObjectFileName { get; set; }
        public ImportInfo Info { get; set; } = new();
        public string UniqueUri { get; set; }
        public FinalizeLogic? OverrideFinalizationLogic { get; set; }
        public string OverrideMailTargetFolderProcessedPath { get; set; }
        public string OverrideMailTargetFolderErrorPath { get; set; }
        public string MailTargetFolderProcessingPath { get; set; }
        public List<ImportField> ImportBatchFields { get; set; } = new();
        public ExtractionResults ExtractionResults { get; set; } = new();
        /// <summary>The fields the project defines; results are generated for these only.</summary>
        public List<ExtractionField> ExtractionFields { get; set; } = new();
        /// <summary>The text zones the user drew on the selected document.</summary>
        public List<OcrLine> RubberBands { get; set; } = new();

        private static bool IsExcluded(WorkflowDocument doc) => doc.DocumentState.State == DocumentState.DocumentStates.Excluded || doc.DocumentTypes.Any(p => p.IsExcluded);
        private static bool IsValid(WorkflowDocument doc) => doc.DocumentState.State == DocumentState.DocumentStates.None && !IsExcluded(doc);
        private static IEnumerable<WorkflowDocument> Leaves(IEnumerable<WorkflowDocument> docs) => docs.SelectMany(p => p.Children.Any() ? Leaves(p.Children) : new[] { p });
        private static IEnumerable<WorkflowDocument> AllLevels(IEnumerable<WorkflowDocument> docs) => docs.SelectMany(p => new[] { p }.Concat(AllLevels(p.Children)));
        private bool IsAssigned(WorkflowDocument doc) => doc.DocumentTypes.Any(t => CurrentDocumentTypes.Any(c => c.Name.Equals(t.Name, StringComparison.InvariantCultureIgnoreCase)));

        /// <summary>The documents that are exported: each top document, or the documents beneath it.</summary>
        public List<WorkflowDocument> AllExportDocumentsAll => Leaves(Attachments).ToList();
        public List<WorkflowDocument> AllExportDocuments => Leaves(Attachments).Where(IsValid).ToList();
        public List<WorkflowDocument> AllExportDocumentsError => Leaves(Attachments).Where(p => p.DocumentState.State == DocumentState.DocumentStates.Error).ToList();
        public List<WorkflowDocument> AllExportDocumentsExcluded => Leaves(Attachments).Where(IsExcluded).ToList();
        public List<WorkflowDocument> AllDocumentsAllLevels => AllLevels(Attachments).Where(IsValid).ToList();
        public List<WorkflowDocument> CurrentExportDocuments => Leaves(Attachments).Where(p => IsAssigned(p) && !IsExcluded(p)).ToList();
        public List<WorkflowDocument> CurrentExportDocumentsAll => Leaves(Attachments).Where(p => IsAssigned(p) && IsValid(p)).ToList();
        public int PageCount => Leaves(Attachments).Where(p => !p.DocumentTypes.Any(t => t.IsExcluded)).Sum(p => p.Media.Sum(m => m.PageCount));

        public void ReclassifyDoc(WorkflowDocument document, string docTypeName, bool removeExistingTypes, object activity)
        {
            var type = AssignableDocumentTypes.FirstOrDefault(p => p.Name.Equals(docTypeName, StringComparison.InvariantCultureIgnoreCase)) ?? new DocumentType(docTypeName);
            if (removeExistingTypes) document.DocumentTypes.Clear();
            if (!document.DocumentTypes.Any(p => p.Name.Equals(type.Name, StringComparison.InvariantCultureIgnoreCase))) document.DocumentTypes.Add(type);
        }

        public void RemoveDocument(WorkflowDocument document, bool removeEmptyParent)
        {
            var parent = document.Parent;
            if (Attachments.Remove(document) || parent == null || !parent.Children.Remove(document)) return;
            if (removeEmptyParent && !parent.Children.Any()) RemoveDocument(parent, removeEmptyParent);
        }

        /// <summary>Removes the pages from the document's medium; the file itself is left to the host's imaging.</summary>
        public List<int> RemoveDocumentPages(WorkflowDocument document, List<int> pageIndices)
        {
            var medium = document.Media[0];
            var removed = pageIndices.Distinct().Where(p => p >= 0 && p < medium.PageCount).OrderBy(p => p).ToList();
            medium.PageCount -= removed.Count;
            medium.RemovedPages ??= new List<int>();
            medium.RemovedPages.AddRange(removed);
            return removed;
        }

        private ExtractionResult NewResult(string name, SCExtractionField.FieldTypes type)
        {
            var field = ExtractionFields.FirstOrDefault(p => p.FieldType == type && p.Name.Equals(name, StringComparison.InvariantCultureIgnoreCase))
                ?? throw new ScriptException($"{(type == SCExtractionField.FieldTypes.Batch ? "Batchfield" : "Field")} '{name}' is not defined in this project");
            return new ExtractionResult(field);
        }

        public IExtractionResult GenerateDocumentFieldResult(WorkflowDocument document, string name)
        {
            var result = NewResult(name, SCExtractionField.FieldTypes.Document);
            (document.ExtractionResults ??= new ExtractionResults()).Results.Add(result);
            return result;
        }

        public IExtractionResult GenerateBatchFieldResult(string name)
        {
            var result = NewResult(name, SCExtractionField.FieldTypes.Batch);
            (ExtractionResults ??= new ExtractionResults()).Results.Add(result);
            return result;
        }

        private void SetTotalNumberPages(int pages)
        {
            var result = ExtractionResults?.Results.FirstOrDefault(p => p.ExtractionField.Name.Equals("TotalNumberPages", StringComparison.InvariantCultureIgnoreCase)) ?? GenerateBatchFieldResult("TotalNumberPages");
            result.Value = pages.ToString();
        }

        /// <summary>One record per document not of an ignored type; TotalNumberPages is their page total.</summary>
        public void UpdateExtInfoDb(List<string> typesToIgnore, object connection, int processId)
        {
            var docs = AllExportDocumentsAll.Where(d => !d.DocumentTypes.Any(t => typesToIgnore?.Contains(t.Name, StringComparer.InvariantCultureIgnoreCase) == true)).ToList();
            extInfos.Clear();
            extInfos.AddRange(docs.Select((d, i) => new ExtInfo
            {
                DocumentId = d.DocumentId,
                DocIndex = i,
                ProcessId = processId < 0 ? ProcessId : processId,
                ParentId = d.Parent?.DocumentId.ToString(),
                FileName = d.OriginalFileName,
                UserFileName = d.UserFileName,
                DateReceived = d.ExtInfoDateReceived,
                PageCount1 = d.Media.Sum(m => m.PageCount),
                PageCount2 = d.Media.Sum(m => m.PageCount + (m.RemovedPages?.Count ?? 0)),
            }));
            SetTotalNumberPages(extInfos.Sum(p => p.PageCount1 ?? 0));
        }

        public void UpdateExtInfoDbPageCountInit() => SetTotalNumberPages(AllExportDocumentsAll.Sum(d => d.Media.Sum(m => m.PageCount)));

        public List<ExtInfo> GetExtInfoList(bool orderByDateReceived, object connection) => orderByDateReceived ? extInfos.OrderBy(p => p.DateReceived).ToList() : extInfos.ToList();

        /// <summary>A literal pattern of the text the user drew on the selected document.</summary>
        public IExtractionPattern GenerateExtractionPattern()
        {
            var text = string.Join(" ", RubberBands.Select(p => p.Text).Where(p => !string.IsNullOrWhiteSpace(p)));
            if (text.Length == 0) throw new ScriptException("No text is selected to generate an extraction pattern from");
            return new ExtractionPattern { SearchPattern = Regex.Escape(text), Description = $"{text} ({SelectedDocument?.OriginalFileName})", Enabled = true };
        }

        private static T Inherited<T>(WorkflowDocument document, Func<WorkflowDocument, T> read)
        {
            for (var doc = document; doc != null; doc = doc.Parent)
            {
                var value = read(doc);
                if (value != null && !(value is string s && s.Length == 0) && !(value is System.Collections.ICollection c && c.Count == 0)) return value;
            }
            return default;
        }

        public string GetDocInheritedMessageId(WorkflowDocument document) => Inherited(document, p => p.MessageID);
        public DateTime? GetDocInheritedMessageDateReceived(WorkflowDocument document) => Inherited(document, p => p.MessageDateReceived);
        public string GetDocInheritedMessageSubject(WorkflowDocument document) => Inherited(document, p => p.Subject);
        public IMailAddress GetDocInheritedMessageFrom(WorkflowDocument document) => Inherited(document, p => p.MessageFrom);
        public List<IMailAddress> GetDocInheritedMessageTo(WorkflowDocument document) => Inherited(document, p => p.MessageTo);
        public List<IMailAddress> GetDocInheritedMessageCC(WorkflowDocument document) => Inherited(document, p => p.MessageCC);
    }
}
