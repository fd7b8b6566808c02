using CECommon;
using CECommon.Structures;
using System;
using System.Collections.Generic;
using System.Linq;

namespace RenroRex;

/// <summary>
/// Main object that holds information about the current document and its process
/// This can be a workflow document or script validation document
/// </summary>
/// <exception cref="ScriptException"></exception>
public sealed class SCDocument
{
    public enum OriginTypes
    {
        Other = 0,
        Body = 1,
        BodyReply = 2,
        Msg = 3,
        MsgReply = 4,
        Folder = 5,
        InsertedFile = 6,
        DuplicatedFile = 7,
        PackagedFile = 8,
        GeneratedExportFile = 9,
        EmbeddedMsg = 10,
        Archive = 11
    }

    public enum MailAttachmentTypes
    {
        Regular = 0,
        Inline = 1
    }

    internal WorkflowDocument Document{ get; set; }
    public object Object => Document;
    /// <summary>
    /// Create a new document object linking to the interface object
    /// </summary>
    /// <param name="doc"></param>
    public SCDocument(object doc)
	{
        // The cast yields null for anything other than a workflow document, and members that read
        // the document then throw.
        Document = doc as WorkflowDocument;
	}

    /// <summary>
    /// Create a new document object with the expectation to add pages and set fields
    /// Can be used for evaluating Validation expectations
    /// </summary>
    public SCDocument()
    {
        // Starts with no pages, so a script can add exactly the pages it needs for validation.
        Document = new WorkflowDocument(null, "");
        Document.Media.Clear();
    }

    /// <summary>
    /// Summary object of the active dialog
    /// Exposes enough information for a script to do some actions on the current dialog. 
    /// E.g. for remembering list items or pre-filling a field with a special value
    /// </summary>
    public SCLookupDialog ActiveDialog { get; set; }
    /// <summary>
    /// Each read returns a new read-only copy of the names, so editing types goes through the
    /// remove method instead.
    /// </summary>
    public IReadOnlyCollection<string> DocumentTypes
    {
        get => Document.DocumentTypes.Select(p=> p.Name).ToList().AsReadOnly();
    }
    public void RemoveDocumentType(string docTypeName)
    {
        // Removes every type whose name matches, ignoring case. If none are left, "Unclassified"
        // is added, so the list is never empty after this call.
        Document.DocumentTypes.RemoveAll(p => p.Name.Equals(docTypeName, StringComparison.InvariantCultureIgnoreCase));
        if (!(Document.DocumentTypes.Any()))
        {
            Document.DocumentTypes.Add(new DocumentType("Unclassified"));
        }
    }
    public IReadOnlyCollection<SCMedium> Media
    {
        get => Document.Media.Select(p => new SCMedium() { Medium = p }).ToList().AsReadOnly();
    }
    public IReadOnlyCollection<SCLocator> ExecutedLocators
    {
        get => Document.ExecutedLocators.Select(p => new SCLocator() { Locator = p }).ToList().AsReadOnly();
    }
    /// <summary>
    /// Remove a page at a given index
    /// </summary>
    /// <param name="index"></param>
    public void RemoveMedium(int index)
    {
        // The index is zero-based, and an index outside the range throws.
        Document.Media.RemoveAt(index);
    }
    public IReadOnlyCollection<SCImportField> ImportFields
    {
        // Returns an empty collection rather than null when the document has no import fields.
        get => (Document.ImportFields ?? new List<ImportField>()).Select(p => new SCImportField() { Field = p }).ToList().AsReadOnly();
    }
    public IReadOnlyCollection<SCExtractionResult> ExtractionResults
    {
        get => (Document.ExtractionResults != null
            ? Document.ExtractionResults.Results.Select(p => new SCExtractionResult() { ExtractionResult = p })
            : new List<SCExtractionResult>()).ToList().AsReadOnly();
    }
    public IReadOnlyCollection<KeyValuePair<string, string>> DynamicFields
    {
        // Returns an empty collection rather than null when the document has no dynamic fields.
        get => Document.DynamicFields?.AsReadOnly() ?? new List<KeyValuePair<string, string>>().AsReadOnly();
    }
    /// <summary>
    /// Mailbody, mail or (root) folder: these have extracted files beneath, while files are taken in directly
    /// </summary>
    public OriginTypes OriginType 
    { 
        get => Document.OriginType; 
        set => Document.OriginType = value; 
    }
    public bool IsErrorState 
    { 
        get => Document.DocumentState.State == DocumentState.DocumentStates.Error;
        // Setting false clears any state back to None, including Excluded.
        set => Document.DocumentState.State = value ? DocumentState.DocumentStates.Error : DocumentState.DocumentStates.None;
    }
    public bool IsExcludedState
    {
        get => Document.DocumentState.State == DocumentState.DocumentStates.Excluded;
        // Setting false clears any state back to None, including Error.
        set => Document.DocumentState.State = value ? DocumentState.DocumentStates.Excluded : DocumentState.DocumentStates.None;
    }
    public string ErrorStateDescription 
    { 
        // The getter combines activity, file name and note. The setter writes only the note and
        // blanks the activity, so a read afterwards shows an empty activity.
        get => $"Activity: {Document.DocumentState.ActivityName} - Filename: {Document.OriginalFileName} - Message: {Document.DocumentState.Note}";
        set
        {
            Document.DocumentState.Note = value;
            Document.DocumentState.ActivityName = "";
        }
    }

    public List<string> DocumentTags 
    { 
        // Returns the document's own list, so changes a script makes to it apply to the document.
        get => Document.DocumentTags;
        set => Document.DocumentTags = value;
    }
   public string StoredName 
   { 
        get => Document.StoredName;
   }
    public string StoredFullName
    {
        get => Document.StoredFullName;
    }
    public string OriginalFileName 
    { 
        get => Document.OriginalFileName;
    }
    public string OriginalStoredFileName 
    {
        get => Document.OriginalStoredFileName;
    }
    public string UserFileNameNoExtension 
    { 
        get => Document.UserFileName;
        set => Document.UserFileName = value;
    }
    public SCAnnotationOutputData AnnotationOutputData 
    {
        get => new SCAnnotationOutputData { Data = Document.AnnotationOutputData };
    }
    /// <summary>
    /// Child documents could for instance be the extracted attachments of an e-mail
    /// Note: use object index to get a unique index, or store the stored name
    /// </summary>
    public IReadOnlyCollection<SCDocument> Children 
    { 
        // Each read wraps the children again, so the wrappers are not the same objects between
        // reads. Compare by stored name instead.
        get => Document.Children.Select(p => new SCDocument(p)).ToList().AsReadOnly(); 
    }
    /// <summary>
    /// The parent of document could for instance be the e-mail of an attachment
    /// </summary>
    public SCDocument Parent 
    { 
        // Always returns a wrapper, even when the document has no parent, so the result is never
        // null.
        get => new SCDocument(Document.Parent); 
    }
    public SCSeparationData SeparationData
    {
        get => new SCSeparationData { Data = Document.SeparationData };
    }
    public bool IsExternalProcessValid 
    { 
        get => Document.IsExternalProcessValid; 
    }
    public IReadOnlyCollection<SCDocument> ExportDocuments
    {
        // Built from the same children as Children.
        get => Document.Children.Select(p => new SCDocument(p)).ToList().AsReadOnly();
    }
    /// <summary>
    /// Stored file names of files archived for this document
    /// </summary>
    public IReadOnlyCollection<string> ArchivedMedia
    {
        get => Document.ArchivedMedia.Select(p => p.ArchivedDoc).ToList().AsReadOnly();
    }
    public MailAttachmentTypes AttachmentType
    {
        get => Document.MailAttachmentType;
    }
    public Guid DocumentId
    {
        get => Document.DocumentId;
    }
    public DateTime ExtInfoDateReceived 
    { 
        get => Document.ExtInfoDateReceived;
        set => Document.ExtInfoDateReceived = value;
    }
    /// <summary>
    /// Get field result by name. Use this function carefully because it will return null if field is not found.
    /// If document is created using the option upload e-mail then only import fields are set. 
    /// </summary>
    /// <param name="name"></param>
    /// <returns></returns>
    public SCExtractionResult GetFieldResultByNameOptional(string name)
    {
        // A missing result set counts as empty, so this returns null instead of throwing. The name
        // match ignores case.
        var f = (Document.ExtractionResults == null ?
            new List<CECommon.Interfaces.IExtractionResult>() :
            Document.ExtractionResults.Results)
            .FirstOrDefault(p => p.ExtractionField.Name.Equals(name, StringComparison.InvariantCultureIgnoreCase));
        if (f != null)
        {
            return new SCExtractionResult() { ExtractionResult = f };
        }
        return null;
    }
    /// <summary>
    /// Get field result by name, throws an error if the result is not found
    /// If document is created using the option upload e-mail then only import fields are set.
    /// </summary>
    /// <param name="name"></param>
    /// <returns></returns>
    /// <exception cref="ScriptException"></exception>
    public SCExtractionResult GetFieldResultByName(string name)
    {
        var f = (Document.ExtractionResults == null ? 
            new List<CECommon.Interfaces.IExtractionResult>() : 
            Document.ExtractionResults.Results)
            .FirstOrDefault(p => p.ExtractionField.Name.Equals(name, StringComparison.InvariantCultureIgnoreCase));
        if (f != null)
        {
            return new SCExtractionResult() { ExtractionResult = f };
        }
        else
        {
            // In this assembly a missing field returns null as the optional lookup does. Elsewhere
            // it throws.
            if (Global.ExecutingAssembly == ExecutingAssembly.CapturaPro)
            {
                return null;
            }
            else
            {
                throw new ScriptException($"Field '{name}' does not exist in this document");
            }
        }
    }
}
