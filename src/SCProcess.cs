using CECommon;
using CECommon.Interfaces;
using CECommon.Settings;
using CECommon.Structures;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace RenroRex
{
	/// <summary>
	/// The current process object providing access to ALL info and tools to manipulate this process
	/// </summary>
	public class SCProcess
	{
		internal IDocumentProcess DocProcess { get; set; }

		/// <summary>
		/// Gets called right after instantiating the silent call ineteraction
		/// </summary>
		/// <param name="o">The encapsulated IDocumentProcess</param>
		public void Initialize(object o) => DocProcess = o as IDocumentProcess;

		/// <summary>
		/// Adds one to the inserted-file counter of the activity that is currently running. The
		/// counter array is indexed by the position of that activity in IndependantActivities.
		/// </summary>
		private void RegisterInsertedDocument()
		{
			var activities = DocProcess?.ISelectedWorkflow?.IndependantActivities;
			var counts = DocProcess?.InsertedFilesCount;
			// If either the activity list or the counter array is not available, nothing is
			// counted. This also covers an uninitialized DocProcess, because the null-conditional
			// chain yields null.
			if (activities == null || counts == null) return;

			var index = activities.FindIndex(p => p.Id == DocProcess.CurrentActivityId);
			// If the current activity is not in the list, FindIndex returns -1. That value, or any
			// index past the end of the counter array, is ignored instead of throwing.
			if (index >= 0 && index < counts.Length) counts[index]++;
		}

		/// <summary>
		/// Version of the current Captiva.Net Launcher/Convolut
		/// </summary>
		public string Version => DocProcess.Version;

		/// <summary>
		/// Id of the configuration of the Captiva.Net Launcher/Convolut
		/// </summary>
		public Guid ConfigId => DocProcess.ConfigId;

		/// <summary>
		/// Account that launched this process
		/// </summary>
		public SCAccount Account => DocProcess.Account == null ? null : new SCAccount { Account = DocProcess.Account };

		/// <summary>
		/// Active service Id giving info about in which runtime environment the launcher was executed
		/// </summary>
		public int ActiveServiceId => Global.ActiveServiceId;

		/// <summary>
		/// Process Tag 1 is also exported in the .ini file for downstream applications
		/// </summary>
		public string ProcessTag1 { get => DocProcess.ProcessTag1; set => DocProcess.ProcessTag1 = value; }
		/// <summary>
		/// Process Tag 2 is also exported in the .ini file for downstream applications
		/// </summary>
		public string ProcessTag2 { get => DocProcess.ProcessTag2; set => DocProcess.ProcessTag2 = value; }
		/// <summary>
		/// Process Tag 3 is also exported in the .ini file for downstream applications
		/// </summary>
		public string ProcessTag3 { get => DocProcess.ProcessTag3; set => DocProcess.ProcessTag3 = value; }
		/// <summary>
		/// Process Tag 4 is also exported in the .ini file for downstream applications
		/// </summary>
		public string ProcessTag4 { get => DocProcess.ProcessTag4; set => DocProcess.ProcessTag4 = value; }
		/// <summary>
		/// Process Tag 5 is also exported in the .ini file for downstream applications
		/// </summary>
		public string ProcessTag5 { get => DocProcess.ProcessTag5; set => DocProcess.ProcessTag5 = value; }

		/// <summary>
		/// Process Tag description is exported in the .ini file for downstream applications (language independant)
		/// </summary>
		public string ProcessTagDescription { get => DocProcess.ProcessTagDescription; set => DocProcess.ProcessTagDescription = value; }

		/// <summary>
		/// If PartialValidationPrevention is enabled, unvalidated documents will also prevent export
		/// if outcoming process routing uses documents as criteria.
		/// Otherwise unvalidated documents will neither affect export nor appear in the exported data
		/// </summary>
		public bool PreventPartialRelease { get => DocProcess.PartialValidationPrevention; set => DocProcess.PartialValidationPrevention = value; }

		/// <summary>
		/// Total count of the licensed documents of this process
		/// </summary>
		public int LicenseCount => DocProcess.DocLicenseCount;

		/// <summary>
		/// Total count of the licensed pages of this process
		/// </summary>
		public int LicenseCountPages => DocProcess.AnoPageLicenseCount;

		/// <summary>
		/// Total count of the advanced licenses of this process
		/// </summary>
		public int LicenseCountAdvanced => DocProcess.AdvLicenseCount;

		/// <summary>
		/// Total count of all pages in the batch (not counting pages of document tyoes set to excluded)
		/// </summary>
		public int PageCount => DocProcess.PageCount;

		/// <summary>
		/// List of assignable document type names that were configured for the current batch clas and the activity
		/// </summary>
		public IReadOnlyCollection<string> AssignableDocumentTypes => DocProcess.AssignableDocumentTypes.Select(p => p.Name).ToList().AsReadOnly();

		/// <summary>
		/// Updates the classification related info of a document
		/// </summary>
		/// <param name="document">The document that gets reclassified</param>
		/// <param name="docTypeName">Name of the document type</param>
		/// <param name="removeExistingTypes">If false, classifications will be added if they were already set</param>
		public void ReclassifyDocument(SCDocument document, string docTypeName, bool removeExistingTypes = true)
		{
			// The type name must be one of the assignable types for this batch class and activity,
			// compared case-insensitively. Any other name throws a ScriptException.
			var docType = DocProcess.AssignableDocumentTypes.FirstOrDefault(p => p.Name.Equals(docTypeName, StringComparison.InvariantCultureIgnoreCase));
			if (docType != null)
			{
				DocProcess.ReclassifyDoc(document.Document, docTypeName, removeExistingTypes, null);
			}
			else throw new ScriptException($"Document reclassification failed: Document type '{docTypeName}' is not available for this document");
		}

		/// <summary>
		/// Adds a new document with one file at the end of the documents list
		/// </summary>
		/// <param name="filePath">Path of existing temporary file that should be added as document medium</param>
		public void AddDocumentWithFile(string filePath)
		{
			if (string.IsNullOrWhiteSpace(filePath) || !File.Exists(filePath))
			{
				throw new ScriptException($"Adding file to document failed: File '{filePath}' does not exist");
			}

			var count = new DirectoryInfo(InsertedFilesFolder).GetFileSystemInfos().Count();
			var fileName = Path.Combine(InsertedFilesFolder, $"{count}{Path.GetExtension(filePath)}");
			// File.Copy without overwrite throws if the numbered target already exists. The
			// document is added only after the copy succeeds, so a failed copy leaves the document
			// list and the activity counters unchanged.
			File.Copy(filePath, fileName);
			// The visible name stays the source file name, while the stored file is the numbered
			// copy in InsertedFilesFolder.
			DocProcess.Attachments.Add(new WorkflowDocument(Path.GetFileName(filePath), fileName)
			{
				OriginType = SCDocument.OriginTypes.InsertedFile,
				ExtractionResults = new ExtractionResults()
			});

			// Counting happens after the document has been added. The same order applies in
			// InsertDocumentWithFile, AddDocumentWithFileToParent and AddDocument.
			RegisterInsertedDocument();
		}

		/// <summary>
		/// Inserts a document with one file at the given position of the document list
		/// </summary>
		/// <param name="filePath">Path of existing temporary file that should be added as document medium</param>
		/// <param name="index">Position of the new document in the process documents</param>
		public void InsertDocumentWithFile(string filePath, int index)
		{
			if (string.IsNullOrWhiteSpace(filePath) || !File.Exists(filePath))
			{
				throw new ScriptException($"Adding file to document failed: File '{filePath}' does not exist");
			}

			// Uses the same count-based naming as AddDocumentWithFile. The copy happens before the
			// insert, so an out-of-range index throws only after the file has already been copied
			// into the folder.
			var count = new DirectoryInfo(InsertedFilesFolder).GetFileSystemInfos().Count();
			var fileName = Path.Combine(InsertedFilesFolder, $"{count}{Path.GetExtension(filePath)}");
			File.Copy(filePath, fileName);
			DocProcess.Attachments.Insert(index, new WorkflowDocument(Path.GetFileName(filePath), fileName)
			{
				OriginType = SCDocument.OriginTypes.InsertedFile,
				ExtractionResults = new ExtractionResults()
			});

			RegisterInsertedDocument();
		}

		/// <summary>
		/// Removes an existing document
		/// </summary>
		/// <param name="doc">The document that gets removed</param>
		/// <param name="removeEmptyParent">If true, the parent gets removed if it doesn't have more children</param>
		public void RemoveDocument(SCDocument doc, bool removeEmptyParent = true)
		{
			DocProcess.RemoveDocument(doc.Document, removeEmptyParent);
		}

		/// <summary>
		/// Adds a document with file to the specified parent document (i.e. as a child)
		/// </summary>
		/// <param name="filePath">Path of existing temporary file that should be added as document medium</param>
		/// <param name="parent">The parent document the child document will be assigned to</param>
		/// <returns></returns>
		public SCDocument AddDocumentWithFileToParent(string filePath, SCDocument parent)
		{
			if (string.IsNullOrWhiteSpace(filePath) || !File.Exists(filePath))
			{
				throw new ScriptException($"Generating document failed: File '{filePath}' does not exist");
			}

			// Uses the same count-based naming as AddDocumentWithFile. The new document becomes a
			// child of parent and is not added to the top-level Attachments list.
			var count = new DirectoryInfo(InsertedFilesFolder).GetFileSystemInfos().Count();
			var fileName = Path.Combine(InsertedFilesFolder, $"{count}{Path.GetExtension(filePath)}");
			File.Copy(filePath, fileName);

			// Classification, field, annotation and mail metadata are taken from the parent. The
			// document types are copied; other reference-type values are the instances the parent
			// holds.
			var doc = new WorkflowDocument(Path.GetFileName(filePath), fileName)
			{
				OriginType = SCDocument.OriginTypes.InsertedFile,
				ExtractionResults = new ExtractionResults(),
				Parent = parent.Document,

				DocumentTypes = parent.Document.DocumentTypes.ToList(),
				AnnotationOutputData = parent.Document.AnnotationOutputData,
				DynamicFields = parent.Document.DynamicFields,
				ImportFields = parent.Document.ImportFields,
				MailAttachmentType = parent.Document.MailAttachmentType,
				MessageCC = parent.Document.MessageCC,
				MessageFrom = parent.Document.MessageFrom,
				MessageDateReceived = parent.Document.MessageDateReceived,
				MessageID = parent.Document.MessageID,
				MessageTo = parent.Document.MessageTo,
				OriginalFileName = parent.OriginalFileName,
				OriginalObjectFileName = string.IsNullOrWhiteSpace(parent.Document.OriginalObjectFileName) ? parent.Document.StoredFullName : parent.Document.OriginalObjectFileName,
				RemovedZones = parent.Document.RemovedZones,
				SeparationData = parent.Document.SeparationData,
				Subject = parent.Document.Subject,
			};

			parent.Document.Children.Add(doc);

			RegisterInsertedDocument();

			return new SCDocument(doc);
		}

		/// <summary>
		/// Adds a validation image to the medium of a document to temporarily be shown in validation
		/// </summary>
		/// <param name="filePath">Path of existing temporary file that should be added as validation image</param>
		/// <param name="index">Position of the validation image to the other images</param>
		/// <param name="medium">The medium this image is assigned to. NOTE: This can be a virtual medium, too</param>
		public void AddValidationImage(string filePath, int index, SCMedium medium)
		{
			if (string.IsNullOrWhiteSpace(filePath) || !File.Exists(filePath))
			{
				throw new ScriptException($"Adding validation image failed: File '{filePath}' does not exist");
			}

			// The count still comes from InsertedFilesFolder, but the image is written next to the
			// medium file. The GUID keeps names unique, and the count is only a zero-padded
			// suffix, for example 7 gives "00007".
			var count = new DirectoryInfo(InsertedFilesFolder).GetFileSystemInfos().Count();
			var fileName = Path.Combine(
				Path.GetDirectoryName(medium.FileName),
				$"{Path.GetFileNameWithoutExtension(medium.FileName)}_vc_{Guid.NewGuid().ToString()}_{count.ToString().PadLeft(5, '0')}.jpg"
			);
			File.Copy(filePath, fileName);
			medium.Medium.ValidationPages.Add(new ValidationPage(fileName, index));
		}

		/// <summary>
		/// List of document type names that were chosen in this batch class
		/// </summary>
		public IReadOnlyCollection<string> CurrentDocumentTypes => DocProcess.CurrentDocumentTypes.Select(p => p.Name).ToList().AsReadOnly();

		/// <summary>
		/// The original document list that was imported for this process
		/// </summary>
		public IReadOnlyCollection<SCDocument> OriginalImportedFiles => DocProcess.OriginalImportedFiles.Select(p => new SCDocument { Document = p }).ToList().AsReadOnly();

		/// <summary>
		/// List of all documents (including excluded documents)
		/// </summary>
		public IReadOnlyCollection<SCDocument> DocumentsAll => DocProcess.AllExportDocumentsAll.Select(p => new SCDocument { Document = p }).ToList().AsReadOnly();

		/// <summary>
		/// List of all valid documents
		/// </summary>
		public IReadOnlyCollection<SCDocument> Documents => DocProcess.AllExportDocuments.Select(p => new SCDocument { Document = p }).ToList().AsReadOnly();

		/// <summary>
		/// List of all documents (including erroneous documents)
		/// </summary>
		public IReadOnlyCollection<SCDocument> DocumentsError => DocProcess.AllExportDocumentsError.Select(p => new SCDocument { Document = p }).ToList().AsReadOnly();

		/// <summary>
		/// List of all documents (including documents with an excluded type)
		/// </summary>
		public IReadOnlyCollection<SCDocument> DocumentsExcluded => DocProcess.AllExportDocumentsExcluded.Select(p => new SCDocument { Document = p }).ToList().AsReadOnly();

		/// <summary>
		/// List of all documents containing all children documents (valid only)
		/// </summary>
		public IReadOnlyCollection<SCDocument> AllDocumentsAllLevels => DocProcess.AllDocumentsAllLevels.Select(p => new SCDocument { Document = p }).ToList().AsReadOnly();

		/// <summary>
		/// List of all currently valid parent documents (i.e. not the children of other documents)
		/// </summary>
		public IReadOnlyCollection<SCDocument> ParentDocuments => DocProcess.Attachments.Select(p => new SCDocument { Document = p }).ToList().AsReadOnly();

		/// <summary>
		/// Assigned documents including all (also erroneous) documents that are available as export optionsin application settings
		/// </summary>
		public IReadOnlyCollection<SCDocument> DocumentsAssigned => DocProcess.CurrentExportDocuments.Select(p => new SCDocument { Document = p }).ToList().AsReadOnly();

		/// <summary>
		/// Assigned documents (valid only)
		/// </summary>
		public IReadOnlyCollection<SCDocument> DocumentsAssignedAll => DocProcess.CurrentExportDocumentsAll.Select(p => new SCDocument { Document = p }).ToList().AsReadOnly();

		/// <summary>
		/// Full path of the assigned 'main' media (the output of 'Merge documents into own Medium file(s)').
		/// Scripts running before this i.e. analysis scripts might receive 'null' being the result of no actions being executed yet
		/// </summary>
		public string CurrentMainObjectPath => DocProcess.CurrentMainObjectPath;

		/// <summary>
		/// Process ID of the current display
		/// </summary>
		public int ProcessId => DocProcess.ProcessId;

		/// <summary>
		/// Priority of the current display (this is exchanged between different Captiva modules)
		/// </summary>
		public int Priority { get => DocProcess.Priority; set => DocProcess.Priority = value; }

		/// <summary>
		/// The working folder where attachments can be stored that were generated before insertion to this process
		/// </summary>
		public string AttachmentWorkingFolder => DocProcess.AttachmentWorkingFolder;
		/// <summary>
		/// The folder containing files inserted to this process (previously attached via <see cref="AddDocumentWithFile(string)"/> )
		/// </summary>
		public string InsertedFilesFolder => DocProcess.InsertedFilesFolder;

		/// <summary>
		/// The document that was selected in Captiva
		/// </summary>
		public SCDocument SelectedDocument { get => DocProcess.SelectedDocument == null ? null : new SCDocument { Document = DocProcess.SelectedDocument }; set => DocProcess.SelectedDocument = value?.Document; }

		/// <summary>
		/// The archived import object path
		/// </summary>
		public string ArchivedImportObjectFileName => DocProcess.ArchivedImportObjectFileName;

		/// <summary>
		/// Information of the imported source
		/// </summary>
		public SCImportInfo ImportInfo => new SCImportInfo { Info = DocProcess.Info };

		/// <summary>
		/// The unique ID string of the current object (i.e. message ID or file name)
		/// </summary>
		public string MessageUniqueUri { get => DocProcess.UniqueUri; set => DocProcess.UniqueUri = value; }

		/// <summary>
		/// The finalization logic that was applied (can be null if no logic was applied)
		/// </summary>
		public SCFinalizeLogic? FinalizationLogic { get => DocProcess.OverrideFinalizationLogic == null ? null : (SCFinalizeLogic)DocProcess.OverrideFinalizationLogic; set => DocProcess.OverrideFinalizationLogic = (FinalizeLogic?)value; }
		/// <summary>
		/// Override mail target archive folder (only used if FinalizationLogic is set to FinalizeLogic.MoveToTargetFolder)
		/// </summary>
		public string MailFolderProcessedOverride { get => DocProcess.OverrideMailTargetFolderProcessedPath; set => DocProcess.OverrideMailTargetFolderProcessedPath = value; }
		/// <summary>
		/// Override mail target error folder (only used if FinalizationLogic is set to FinalizeLogic.MoveToTargetFolder)
		/// </summary>
		public string MailFolderErrorOverride { get => DocProcess.OverrideMailTargetFolderErrorPath; set => DocProcess.OverrideMailTargetFolderErrorPath = value; }

		/// <summary>
		/// Target folder used for mail source if the source folder is configured as 'interception folder'
		/// </summary>
		public string MailFolderProcessing => DocProcess.MailTargetFolderProcessingPath;

		/// <summary>
		/// Global import fields on class level
		/// </summary>
		public IReadOnlyCollection<SCImportField> ImportBatchFields => DocProcess.ImportBatchFields.Select(p => new SCImportField { Field = p }).ToList().AsReadOnly();

		/// <summary>
		/// Extraction results of global field extraction (batchfields)
		/// </summary>
		public IReadOnlyCollection<SCExtractionResult> ExtractionResults => DocProcess.ExtractionResults.Results.Select(p => new SCExtractionResult { ExtractionResult = p }).ToList().AsReadOnly();

		/// <summary>
		/// Duplicates the given document, leaving child structure unchanged, but changing the unique ID
		/// </summary>
		/// <param name="document">The document that should be duplicated</param>
		/// <returns></returns>
		public SCDocument DuplicateDocument(SCDocument document)
		{
			// The clone gets a new DocumentId. It is not added to any list here, so call
			// AddDocument to make it part of the process.
			var doc = ObjectCopier.Clone(document.Document);
			doc.DocumentId = Guid.NewGuid();
			return new SCDocument(doc);
		}

		/// <summary>
		/// Adds a single document to the collection of attachments
		/// </summary>
		/// <param name="document">The document that should be added</param>
		public void AddDocument(SCDocument document)
		{
			// The document is appended as given, and it counts as an inserted file for the current
			// activity.
			DocProcess.Attachments.Add(document.Document);
			RegisterInsertedDocument();
		}

		/// <summary>
		/// Gets an extraction result of a global field inside the batch by its name
		/// </summary>
		/// <param name="name">Name of the batch field</param>
		/// <returns></returns>
		public SCExtractionResult GetFieldResultByName(string name)
		{
			// If there are no extraction results, an empty list is searched, so the method behaves
			// as if no field matched. Field names are compared case-insensitively.
			var result = (DocProcess.ExtractionResults == null ? new List<IExtractionResult>() : DocProcess.ExtractionResults.Results).FirstOrDefault(p => p.ExtractionField.Name.Equals(name, StringComparison.InvariantCultureIgnoreCase));
			if (result != null)
			{
				return new SCExtractionResult() { ExtractionResult = result };
			}
			else if (Global.ExecutingAssembly == ExecutingAssembly.CaptivaApp)
			{
				// Inside the Captiva application a missing batch field returns null. In every
				// other host it throws.
				return null;
			}
			else throw new ScriptException($"Batchfield '{name}' does not exist");
		}

		/// <summary>
		/// Removes pages from a document (This requires media that is TIF or PDF from Captiva perspective!)
		/// </summary>
		/// <param name="document">The document getting modified</param>
		/// <param name="pageIndices">The indices of the pages to be removed</param>
		public List<int> RemoveDocumentPages(SCDocument document, List<int> pageIndices)
		{
			// A null or empty index list returns an empty list before the media is checked.
			if (pageIndices == null || !pageIndices.Any()) return new();
			// The document must have exactly one medium file, and its extension must be .pdf, .tif
			// or .tiff, checked case-insensitively.
			if (document.Media.Count != 1) throw new Exception("Page removal requires 1 file as media");
			var format = Path.GetExtension(document.Media.First().FileName.ToLower());
			if (format == ".pdf" || format == ".tiff" || format == ".tif")
			{
				return DocProcess.RemoveDocumentPages(document.Document, pageIndices);
			}
			else throw new Exception("Page removal requires document media to be TIF or PDF");
		}

		/// <summary>
		/// Creates an extraction result of a document field, where the extraction field is readily available (in SelectField/Script/FlowSelectField collections)
		/// </summary>
		/// <param name="document">The document for which this extraction result is generated</param>
		/// <param name="name">Field name</param>
		/// <returns></returns>
		public SCExtractionResult GenerateDocumentFieldResult(SCDocument document, string name)
		{
			// Returns an existing result when one matches the name case-insensitively. Only when
			// none matches is a new one generated through DocProcess.
			var result = (document.Document.ExtractionResults == null ? new List<IExtractionResult>() : document.Document.ExtractionResults.Results).FirstOrDefault(p => p.ExtractionField.Name.Equals(name, StringComparison.InvariantCultureIgnoreCase));
			if (result != null)
			{
				return new SCExtractionResult() { ExtractionResult = result };
			}

			return new SCExtractionResult() { ExtractionResult = DocProcess.GenerateDocumentFieldResult(document.Document, name) };
		}

		/// <summary>
		/// Creates an extraction result of a global field, where the extraction field is readily available (in SelectField/Script collections)
		/// </summary>
		/// <param name="name">Field name</param>
		/// <returns></returns>
		public SCExtractionResult GenerateBatchFieldResult(string name)
		{
			// Same lookup-then-generate order as GenerateDocumentFieldResult, but on the
			// batch-level results.
			var result = (DocProcess.ExtractionResults == null ? new List<IExtractionResult>() : DocProcess.ExtractionResults.Results).FirstOrDefault(p => p.ExtractionField.Name.Equals(name, StringComparison.InvariantCultureIgnoreCase));
			if (result != null)
			{
				return new SCExtractionResult() { ExtractionResult = result };
			}

			return new SCExtractionResult() { ExtractionResult = DocProcess.GenerateBatchFieldResult(name) };
		}

		/// <summary>
		/// Merges several alternatives (that are on the same page) into one single alternative
		/// </summary>
		/// <param name="alternatives">List of alternatives that should be merged to a single alternative</param>
		/// <returns></returns>
		public SCAlternative MergeAlternatives(List<SCAlternative> alternatives)
		{
			//Empty ones won't be merged but discarded
			var alts = alternatives.Where(p => p.Alternative.Line != null).Select(p => p.Alternative).ToList();
			// Alternatives without a Line are dropped. If exactly one remains, that original
			// wrapper is returned unchanged. If none remain, alts[0] in the next check throws.
			if (alts.Count == 1) return alternatives.First(p => p.Alternative == alts[0]);

			// All alternatives must have the same MediaIndex and PageIndex as the first one.
			if (alts.Any(p => p.MediaIndex != alts[0].MediaIndex || p.PageIndex != alts[0].PageIndex))
			{
				throw new Exception("MergeAlternatives requires all alternatives to belong to the same medium and page");
			}

			// The merged box is the union of all the line rectangles. For example, lines spanning
			// 10–50 and 40–90 horizontally give Left 10 and Width 80.
			var left = alts.Min(p => p.Line.Left);
			var top = alts.Min(p => p.Line.Top);
			var right = alts.Max(p => p.Line.Right);
			var bottom = alts.Max(p => p.Line.Bottom);

			// The first alternative is changed in place and becomes the result. The other
			// alternatives are left as they are.
			var mergedAlt = alts.First();

			// If the line heights differ, shrinking the merged zone is prevented. Otherwise the
			// merged box could be cut back to one of the smaller lines.
			if (alts.Any(p => p.Line.Top != top || p.Line.Bottom != bottom))
			{
				mergedAlt.ForcePreventZoneRemovalShrink = true;
			}

			//Get all words that are on the combined line (make them unique if coincidentially the same words are twice on the line)
			//Note: this will not look exactly like Captiva (deciding what to use for overlapping alternatives)
			var alreadyAdded = new List<OcrWord>();
			foreach (var alt in alts)
			{
				foreach (var word in alt.Line.Words)
				{
					// A word is skipped if it is the same instance as one already added, or if it
					// has the same Left, Right and Top as one already added. This removes
					// duplicates where alternatives overlap.
					if (!alreadyAdded.Contains(word) && !alreadyAdded.Any(p => p.Left == word.Left && p.Right == word.Right && p.Top == word.Top))
					{
						alreadyAdded.Add(word);
					}
				}
			}
			// Words are ordered top to bottom, then left to right, before they are joined with
			// single spaces.
			alreadyAdded = alreadyAdded.OrderBy(p => p.Top).ThenBy(p => p.Left).ToList();
			var newText = string.Join(" ", alreadyAdded.Select(p => p.Text));

			// All words are replaced by a single word covering the union box, with confidence set
			// to 100.
			var singleWord = new OcrWord
			{
				Top = top,
				Left = left,
				Width = right - left,
				Height = bottom - top,
				Confidence = 100,
				PageIndex = mergedAlt.PageIndex,
				Text = newText,
			};
			mergedAlt.Line.Words.Clear();
			mergedAlt.Line.Words.Add(singleWord);

			mergedAlt.Value = newText;

			return alternatives.First(p => p.Alternative == mergedAlt);
		}
		/// <summary>
		/// Updates the batchfield TotalNumberPages before gets called (optional before working in the batch)
		/// </summary>
		public void UpdateExtInfoDb(List<string> typesToIgnore)
		{
			// Passes null and -1 for the parameters that this wrapper does not expose to scripts.
			DocProcess.UpdateExtInfoDb(typesToIgnore, null, -1);
		}
		/// <summary>
		/// For possible ExtractionInfos this updates the batchfield TotalNumberPages before gets called (optional before working in the batch)
		/// </summary>
		public void UpdateExtInfoDbPageCountInit()
		{
			DocProcess.UpdateExtInfoDbPageCountInit();
		}
		/// <summary>
		/// Gets a list of possible extInfo in given namespace. NOTE: To call this function a script has to be assigned outside the database region
		/// </summary>
		/// <param name="orderByDateReceived">True if documents inside the returned instances should be ordered by ascending order ReceivedDate</param>
		/// <returns></returns>
		public List<SCExtInfo> GetExtInfoList(bool orderByDateReceived)
		{
			return DocProcess.GetExtInfoList(orderByDateReceived, null).Select(p => new SCExtInfo() { Info = p }).ToList();
		}

		/// <summary>
		/// Generates an extraction pattern based on the current document and rubber bands
		/// </summary>
		/// <returns></returns>
		public SCExtractionPattern GenerateExtractionPattern()
		{
			return new SCExtractionPattern(DocProcess.GenerateExtractionPattern());
		}

		/// <summary>
		/// Gets the (inherited) Id of a mail instance
		/// </summary>
		/// <param name="doc">The document to get the information from</param>
		/// <returns></returns>
		public string GetDocInheritedMessageId(SCDocument doc)
		{
			return DocProcess.GetDocInheritedMessageId(doc.Document);
		}

		/// <summary>
		/// Gets the (inherited) received date of a mail instance
		/// </summary>
		/// <param name="doc">The document to get the information from</param>
		/// <returns></returns>
		public DateTime? GetDocInheritedMessageDateReceived(SCDocument doc)
		{
			return DocProcess.GetDocInheritedMessageDateReceived(doc.Document);
		}

		/// <summary>
		/// Gets the (inherited) subject of a mail instance
		/// </summary>
		/// <param name="doc">The document to get the information from</param>
		/// <returns></returns>
		public string GetDocInheritedMessageSubject(SCDocument doc)
		{
			return DocProcess.GetDocInheritedMessageSubject(doc.Document);
		}

		/// <summary>
		/// Gets the (inherited) sender of a mail instance
		/// </summary>
		/// <param name="doc">The document to get the information from</param>
		/// <returns></returns>
		public SCMailAddress GetDocInheritedMessageFrom(SCDocument doc)
		{
			var result = DocProcess.GetDocInheritedMessageFrom(doc.Document);
			// A null result from the process is returned as null, not as an empty value.
			// GetDocInheritedMessageTo and GetDocInheritedMessageCC also return null, not an empty
			// list.
			if (result == null) return null;
			return new SCMailAddress(result);
		}

		/// <summary>
		/// Gets the (inherited) recipients of a mail instance
		/// </summary>
		/// <param name="doc">The document to get the information from</param>
		/// <returns></returns>
		public List<SCMailAddress> GetDocInheritedMessageTo(SCDocument doc)
		{
			var result = DocProcess.GetDocInheritedMessageTo(doc.Document);
			if (result == null) return null;
			return result.Select(p => new SCMailAddress(p)).ToList();
		}

		/// <summary>
		/// Gets the (inherited) CC'ed recipients of a mail instance
		/// </summary>
		/// <param name="doc">The document to get the information from</param>
		/// <returns></returns>
		public List<SCMailAddress> GetDocInheritedMessageCC(SCDocument doc)
		{
			var result = DocProcess.GetDocInheritedMessageCC(doc.Document);
			if (result == null) return null;
			return result.Select(p => new SCMailAddress(p)).ToList();
		}
	}
}
