using CECommon.Structures;
using System.Collections.Generic;
using System.Linq;

namespace RenroRex
{
    /// <summary>
    /// Read-only script view of one import source: a mail message, a mail store folder, or a file
    /// with its properties.
    /// </summary>
    public class SCImportInfo : SCIImportInfo {

		internal ImportInfo Info {
			get;
			set;
		}

		public void Initialize(object o) {
			// A soft cast: an object of another type leaves Info null, and every property then
			// throws.
			Info = o as ImportInfo;
		}

		/// <summary>
		/// The type of the import object.
		/// </summary>
		public SCImportObjectTypes ImportObjectType {
			get {
				return Info.ObjectType;
			}
		}

		/// <summary>
		/// The date the import info was received.
		/// </summary>
		public System.DateTime DateReceived {
			get {
				return Info.DateReceived;
			}
		}

		/// <summary>
		/// The MailMessage object if the import objevt is a mail message.
		/// </summary>
		public object MailMessageObject {
			get {
				// Returned as object, so scripts must cast it to the mail type before using it.
				return Info.CurrentMailMessage;
			}
		}

		/// <summary>
		/// The mail priority if the import object is a mail message.
		/// </summary>
		public SCMailPriority Priority {
			get {
				return Info.Priority;
			}
		}

		/// <summary>
		/// The subject of the mail message if the import object is a mail message.
		/// </summary>
		public string Subject {
			get {
				return Info.Subject;
			}
		}

		/// <summary>
		/// The plain text body of the mail message if the import object is a mail message.
		/// </summary>
		public string Body {
			get {
				return Info.Body;
			}
		}

		/// <summary>
		/// The HTML body of the mail message if the import object is a mail message.
		/// </summary>
		public string BodyHtml {
			get {
				return Info.BodyHtml;
			}
		}

		/// <summary>
		/// The sender address of the mail message if the import object is a mail message.
		/// </summary>
		public string From {
			get {
				return Info.From;
			}
		}

		/// <summary>
		/// The list of receivers of the mail message if the import object is a mail message.
		/// </summary>
		public string To {
			get {
				return Info.To;
			}
		}

		/// <summary>
		/// The CC list of the mail message if the import object is a mail message.
		/// </summary>
		public string Cc {
			get {
				return Info.Cc;
			}
		}

		/// <summary>
		/// Determines whether the mail has been read.
		/// </summary>
		public bool IsRead {
			get {
				return Info.IsRead;
			}
		}

		/// <summary>
		/// The MessageID of the message.
		/// </summary>
		public string MessageID {
			get {
				return Info.MessageID;
			}
		}

		/// <summary>
		/// The parent mail folder in outlook.
		/// </summary>
		public string ParentMailFolder {
			get {
				return Info.ParentMailFolder;
			}
		}

		/// <summary>
		/// The size of the mail message in bytes.
		/// </summary>
		public long Size {
			get {
				return Info.Size;
			}
		}

		/// <summary>
		/// Private, so scripts cannot see it. A fresh copy is made on each read.
		/// </summary>
		private IReadOnlyCollection<string> OriginalAttachmentNames {
			get {
				return Info.RootAttachmentNames.ToList().AsReadOnly();
			}
		}

		/// <summary>
		/// The name of the imported folder.
		/// </summary>
		public string FolderName {
			get {
				return Info.FolderNameFull;
			}
		}

		/// <summary>
		/// The name of the imported pst file.
		/// </summary>
		public string PstFileName {
			get {
				return Info.PstFileNameFull;
			}
		}

		/// <summary>
		/// The total number of folders processed.
		/// </summary>
		public int TotalFolderCount {
			get {
				return Info.TotalFolderCount;
			}
		}

		/// <summary>
		/// The total number of messages processed.
		/// </summary>
		public int TotalMessageCount {
			get {
				return Info.TotalMessageCount;
			}
		}

		/// <summary>
		/// The total number of messages encountering errors during import.
		/// </summary>
		public int TotalMessageErrorCount {
			get {
				return Info.TotalMessageErrorCount;
			}
		}

		/// <summary>
		/// The total number of attachments processed.
		/// </summary>
		public int TotalAttachmentCount {
			get {
				return Info.TotalAttachmentCount;
			}
		}

		/// <summary>
		/// If importing an MS Office file, the date the document was created.
		/// </summary>
		public System.DateTime? PropDateCreated {
			get {
				return Info.PropDateCreated;
			}
		}

		/// <summary>
		/// If importing an MS Office file, the date the document was last saved.
		/// </summary>
		public System.DateTime? PropDateLastSaved {
			get {
				return Info.PropDateLastSaved;
			}
		}

		/// <summary>
		/// If importing an MS Office file, the author of the document.
		/// </summary>
		public string PropAuthor {
			get {
				return Info.PropAuthor;
			}
		}

		/// <summary>
		/// If importing an MS Office file, the author who last saved the document.
		/// </summary>
		public string PropLastSavedBy {
			get {
				return Info.PropLastSavedBy;
			}
		}

		/// <summary>
		/// If importing an MS Office file, the title of the document.
		/// </summary>
		public string PropTitle {
			get {
				return Info.PropTitle;
			}
		}

		/// <summary>
		/// If importing a file/attachment, the date it was originally created.
		/// </summary>
		public System.DateTime DateCreated {
			get {
				return Info.DateCreated;
			}
		}

		/// <summary>
		/// If importing a file/attachment, the date it was originally modified.
		/// </summary>
		public System.DateTime DateModified {
			get {
				return Info.DateModified;
			}
		}

		/// <summary>
		/// If importing a file, the name of the file in the local file system.
		/// </summary>
		public string FileName {
			get {
				return Info.FileNameFull;
			}
		}

		/// <summary>
		/// If importing a file, the name of the parent folder in the local file system.
		/// </summary>
		public string ParentFolder {
			get {
				return Info.ParentFolder;
			}
		}

		/// <summary>
		/// The import fields defined to be added to the profile.
		/// </summary>
		public IReadOnlyCollection<SCImportField> ImportFields {
			get {
				// New wrappers are made on each read. They share the underlying import fields.
				return Info.ImportFields.Select(p => new SCImportField() { Field = p }).ToList().AsReadOnly();
			}
		}

		/// <summary>
		/// The list of files (documents).
		/// </summary>
		public IReadOnlyCollection<SCDocument> Files {
			get {
				// Every child becomes a new SCDocument on each read, so identity checks between
				// two reads fail.
				return Info.Children.Select(p => new SCDocument(p)).ToList().AsReadOnly();
			}
		}

		public List<KeyValuePair<string, string>> RuleLocatorPatternMatches {
			get {
				// The live list is returned, so changes made by a script reach the import info.
				return Info.RuleLocatorPatternMatches;
			}
		}

		public string RulesString {
			get {
				return Info.RulesString;
			}
		}
	}
}
