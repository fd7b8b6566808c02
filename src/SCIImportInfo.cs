/*
 * Declares the read-only members through which a script reads an import source: the mail message
 * fields, the folder and message totals, the document properties, the file's dates and names, and
 * the import fields, files and rule matches behind it.
 */
using System.Collections.Generic;

namespace RenroRex
{
    /// <summary>
    /// Read-only view of an import source, as SCImportInfo gives it; rule-pattern scripts receive
    /// the import info through this interface.
    /// </summary>
    public interface SCIImportInfo
    {
        SCImportObjectTypes ImportObjectType { get; }
        System.DateTime DateReceived { get; }
        object MailMessageObject { get; }
        SCMailPriority Priority { get; }
        string Subject { get; }
        string Body { get; }
        string BodyHtml { get; }
        string From { get; }
        string To { get; }
        string Cc { get; }
        bool IsRead { get; }
        string MessageID { get; }
        string ParentMailFolder { get; }
        long Size { get; }
        string FolderName { get; }
        string PstFileName { get; }
        int TotalFolderCount { get; }
        int TotalMessageCount { get; }
        int TotalMessageErrorCount { get; }
        int TotalAttachmentCount { get; }
        /// <summary>
        /// These two dates are nullable, so a script must handle a missing value, unlike
        /// DateCreated and DateModified below.
        /// </summary>
        System.DateTime? PropDateCreated { get; }
        System.DateTime? PropDateLastSaved { get; }
        string PropAuthor { get; }
        string PropLastSavedBy { get; }
        string PropTitle { get; }
        System.DateTime DateCreated { get; }
        System.DateTime DateModified { get; }
        string FileName { get; }
        string ParentFolder { get; }
        IReadOnlyCollection<SCImportField> ImportFields { get; }
        IReadOnlyCollection<SCDocument> Files { get; }
        /// <summary>
        /// A plain List is returned here, not a read-only collection as for the two members above,
        /// so a caller can change its contents.
        /// </summary>
        List<KeyValuePair<string, string>> RuleLocatorPatternMatches { get; }
        string RulesString { get; }
    }
}
