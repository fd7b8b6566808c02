/*
 * Checks the batch wrapper SCProcess that Host.NewBatch builds over a DocumentProcess. The areas
 * covered are document lists filtered by state and type, batch properties that write through to
 * the process, adding, inserting, duplicating and removing documents, validation images and page
 * removal, extension info, and mail data looked up through parent documents. Each test starts from
 * a new batch of fresh temp files, changes either the process or the batch, and asserts what the
 * other side reports. Page counts rest on Host writing three pages for each ".pdf" name; every
 * other file counts as one page.
 */
using CECommon;
using CECommon.Interfaces;
using CECommon.Structures;
using Xunit;

namespace RenroRex.Tests;

public class BatchTests
{
    [Fact]
    public void DocumentListsAndBatchProperties()
    {
        // Three files give three top-level documents, all Unclassified until reclassified below.
        var (process, batch) = Host.NewBatch("a.pdf", "b.tif", "c.txt");
        process.CurrentDocumentTypes.Add(new DocumentType("Invoice"));
        // ReclassifyDocument accepts only names in AssignableDocumentTypes, as
        // ReclassifyTakesAssignableTypesOnly shows, so Invoice must be listed before the two calls
        // below.
        process.AssignableDocumentTypes.Add(new DocumentType("Invoice"));
        process.Account = new Account { Name = "scanner" };
        process.ImportBatchFields.Add(new ImportField("Source", "mail"));
        batch.ReclassifyDocument(batch.Doc("a.pdf"), "Invoice");
        batch.ReclassifyDocument(batch.Doc("b.tif"), "Invoice");
        batch.Doc("b.tif").IsErrorState = true;
        batch.Doc("c.txt").IsExcludedState = true;

        string Names(IEnumerable<SCDocument> docs) => string.Join(",", docs.Select(p => p.OriginalFileName));
        // Documents leaves out both the error document b.tif and the excluded c.txt, whereas
        // DocumentsAll and ParentDocuments keep every top-level document whatever its state.
        Assert.Equal("a.pdf", Names(batch.Documents));
        Assert.Equal("a.pdf,b.tif,c.txt", Names(batch.DocumentsAll));
        Assert.Equal("b.tif", Names(batch.DocumentsError));
        Assert.Equal("c.txt", Names(batch.DocumentsExcluded));
        Assert.Equal("a.pdf,b.tif,c.txt", Names(batch.ParentDocuments));
        // With no child documents, AllDocumentsAllLevels shows the same filtered set as Documents.
        Assert.Equal("a.pdf", Names(batch.AllDocumentsAllLevels));
        // DocumentsAssigned keeps b.tif although it is in error, because it has a type, and drops
        // c.txt, which is still Unclassified; DocumentsAssignedAll also drops the error document.
        Assert.Equal("a.pdf,b.tif", Names(batch.DocumentsAssigned));
        Assert.Equal("a.pdf", Names(batch.DocumentsAssignedAll));
        Assert.Equal(3, batch.OriginalImportedFiles.Count);
        // 3 pages of a.pdf plus 1 each for b.tif and c.txt gives 5.
        Assert.Equal(5, batch.PageCount);
        process.AssignableDocumentTypes[0].IsExcluded = true;
        // Excluding the Invoice type drops a.pdf and b.tif from the count, so only c.txt's single
        // page is left.
        Assert.Equal(1, batch.PageCount);

        batch.ProcessTag1 = "t1";
        batch.ProcessTag5 = "t5";
        batch.Priority = 7;
        batch.SelectedDocument = batch.Doc("b.tif");
        // ProcessTag1 and Priority are read back from the process, so the batch setters write
        // straight to it.
        Assert.Equal(("t1", "t5", 7), (process.ProcessTag1, batch.ProcessTag5, process.Priority));
        Assert.Equal("b.tif", batch.SelectedDocument.OriginalFileName);
        Assert.Equal("scanner", batch.Account.Name);
        Assert.Equal("mail", batch.ImportBatchFields.Single().Value);
        Assert.True(Directory.Exists(batch.InsertedFilesFolder) && Directory.Exists(batch.AttachmentWorkingFolder));
        // No field results exist until a field is generated.
        Assert.Empty(batch.ExtractionResults);
    }

    [Fact]
    public void DocumentStateTypesTagsAndRelations()
    {
        // mail.msg is process.Attachments[0] and a.pdf is Attachments[1]; later lines rely on that
        // order.
        var (process, batch) = Host.NewBatch("mail.msg", "a.pdf");
        var mail = batch.Doc("mail.msg");
        var child = batch.AddDocumentWithFileToParent(Host.WriteFile(Host.NewFolder(), "att.txt"), mail);
        process.AssignableDocumentTypes.Add(new DocumentType("Letter"));
        // Fields added to the mail's underlying document show up on the mail wrapper below.
        process.Attachments[0].DynamicFields.Add(new("Key", "Value"));
        process.Attachments[0].ImportFields.Add(new ImportField("From", "x"));

        mail.IsErrorState = true;
        mail.ErrorStateDescription = "broken";
        Assert.True(mail.IsErrorState);
        // The stored message gets the activity and file name in front of it; the activity part is
        // empty here, which leaves the double space after the colon.
        Assert.Equal("Activity:  - Filename: mail.msg - Message: broken", mail.ErrorStateDescription);
        mail.IsExcludedState = true;
        // Marking a document excluded clears its error state, so the two states do not hold at the
        // same time.
        Assert.False(mail.IsErrorState);
        mail.IsExcludedState = false;
        Assert.False(mail.IsExcludedState || mail.IsErrorState);

        // Passing false adds Letter next to Unclassified instead of replacing it;
        // RemoveDocumentType then matches "LETTER" regardless of case and leaves only
        // Unclassified.
        batch.ReclassifyDocument(mail, "Letter", false);
        mail.RemoveDocumentType("LETTER");
        Assert.Equal(new[] { "Unclassified" }, mail.DocumentTypes);
        mail.DocumentTags.Add("urgent");
        // A new wrapper from ParentDocuments sees the tag, so tags live on the shared underlying
        // document.
        Assert.Equal("urgent", batch.ParentDocuments.First().DocumentTags.Single());

        Assert.Equal(child.DocumentId, mail.Children.Single().DocumentId);
        // The child reports its parent's original file name rather than att.txt, which is why
        // Host.Doc looks at top-level documents first.
        Assert.Equal("mail.msg", child.OriginalFileName);
        Assert.Equal(mail.DocumentId, child.Parent.DocumentId);
        Assert.Equal(SCDocument.OriginTypes.InsertedFile, child.OriginType);
        Assert.Equal("Value", mail.DynamicFields.Single().Value);
        Assert.Equal("From", mail.ImportFields.Single().Name);
        Assert.Equal("a", batch.Doc("a.pdf").UserFileNameNoExtension);
        var sibling = batch.AddDocumentWithFileToParent(Host.WriteFile(Host.NewFolder(), "att2.txt"), mail);
        batch.ReclassifyDocument(child, "Letter");
        // Types are kept per document: reclassifying the child changes neither its parent nor its
        // sibling.
        Assert.Equal(new[] { "Unclassified", "Unclassified", "Letter" }, new[] { mail, sibling, child }.Select(p => string.Join(",", p.DocumentTypes)));

        // A wrapper made without an underlying document gives empty Media and ExtractionResults
        // rather than failing.
        var standalone = new SCDocument();
        Assert.Empty(standalone.Media);
        Assert.Empty(standalone.ExtractionResults);
        // a.pdf is top-level, so its Parent wrapper exists but holds a null Object.
        Assert.Null(new SCDocument(process.Attachments[1]).Parent.Object);
    }

    [Fact]
    public void ReclassifyTakesAssignableTypesOnly()
    {
        var (process, batch) = Host.NewBatch("a.pdf");
        process.AssignableDocumentTypes.AddRange(new[] { new DocumentType("Invoice"), new DocumentType("Order") });
        var doc = batch.Doc("a.pdf");
        // The name is matched regardless of case and stored with the assignable spelling,
        // "Invoice".
        batch.ReclassifyDocument(doc, "invoice");
        batch.ReclassifyDocument(doc, "Order", false);
        Assert.Equal(new[] { "Invoice", "Order" }, doc.DocumentTypes);
        // With the default third argument the type list is replaced, so only Order remains.
        batch.ReclassifyDocument(doc, "Order");
        Assert.Equal(new[] { "Order" }, doc.DocumentTypes);
        Assert.Equal(new[] { "Invoice", "Order" }, batch.AssignableDocumentTypes);
        // An unknown type throws a ScriptException that names it in quotes and leaves the
        // document's types as they were.
        var error = Assert.Throws<ScriptException>(() => batch.ReclassifyDocument(doc, "Contract"));
        Assert.Contains("'Contract'", error.Message);
        Assert.Equal(new[] { "Order" }, doc.DocumentTypes);
    }

    [Fact]
    public void InsertAndRemoveDocumentsCountedPerActivity()
    {
        var (process, batch) = Host.NewBatch("a.pdf", "b.tif");
        var import = new Activity();
        var script = new Activity();
        process.ISelectedWorkflow.IndependantActivities.AddRange(new[] { import, script });
        // Making the second activity current means insert counts go to index 1 of
        // InsertedFilesCount.
        process.CurrentActivityId = script.Id;
        var source = Host.NewFolder();

        batch.AddDocumentWithFile(Host.WriteFile(source, "new.txt"));
        // Index 0 places first.txt ahead of the imported files.
        batch.InsertDocumentWithFile(Host.WriteFile(source, "first.txt"), 0);
        var parent = batch.Doc("b.tif");
        var child = batch.AddDocumentWithFileToParent(Host.WriteFile(source, "child.txt"), parent);
        var copy = batch.DuplicateDocument(batch.Doc("a.pdf"));
        copy.DocumentTags.Add("copy");
        copy.UserFileNameNoExtension = "a-copy";
        batch.AddDocument(copy);

        // The copy keeps the original name a.pdf and is appended at the end; the child of b.tif is
        // not top-level and is left out.
        Assert.Equal("first.txt,a.pdf,b.tif,new.txt,a.pdf", string.Join(",", batch.ParentDocuments.Select(p => p.OriginalFileName)));
        // new.txt, first.txt, child.txt and the copy make 4 inserts, all counted under the current
        // activity.
        Assert.Equal(new[] { 0, 4 }, process.InsertedFilesCount);
        // Only the three written files are copied into the inserted-files folder; the duplicate
        // adds no file of its own.
        Assert.Equal(3, Directory.GetFiles(batch.InsertedFilesFolder).Length);
        Assert.Equal("new.txt", File.ReadAllText(batch.Doc("new.txt").StoredFullName));
        // Tags and name changes on the copy leave the original untouched.
        Assert.Empty(batch.Doc("a.pdf").DocumentTags);
        Assert.Equal("a", batch.Doc("a.pdf").UserFileNameNoExtension);
        Assert.NotEqual(batch.Doc("a.pdf").DocumentId, copy.DocumentId);
        var childCopy = batch.DuplicateDocument(child);
        batch.AddDocument(childCopy);
        batch.RemoveDocument(childCopy);
        // Adding and then removing the child copy leaves the five top-level documents unchanged.
        Assert.Equal(5, batch.ParentDocuments.Count);

        // By default removing a child also removes its parent, so b.tif goes and the count drops
        // from 5 to 4, then to 3 after first.txt.
        batch.RemoveDocument(child);
        Assert.DoesNotContain(batch.ParentDocuments, p => p.OriginalFileName == "b.tif");
        batch.RemoveDocument(batch.Doc("first.txt"));
        Assert.Equal(3, batch.ParentDocuments.Count);

        var missing = Path.Combine(source, "missing.txt");
        Assert.Throws<ScriptException>(() => batch.AddDocumentWithFile(missing));
        Assert.Throws<ScriptException>(() => batch.InsertDocumentWithFile(missing, 0));
        Assert.Throws<ScriptException>(() => batch.AddDocumentWithFileToParent(missing, copy));
        // Adding the child copy raised the count from 4 to 5; the three failed calls on a missing
        // file add nothing.
        Assert.Equal(new[] { 0, 5 }, process.InsertedFilesCount);
    }

    [Fact]
    public void RemoveDocumentKeepsTheParentWhenAskedTo()
    {
        var (_, batch) = Host.NewBatch("mail.msg");
        var mail = batch.Doc("mail.msg");
        var child = batch.AddDocumentWithFileToParent(Host.WriteFile(Host.NewFolder(), "att.txt"), mail);
        // Passing false removes only the child and keeps the mail as the single top-level
        // document.
        batch.RemoveDocument(child, false);
        Assert.Empty(batch.Doc("mail.msg").Children);
        Assert.Single(batch.ParentDocuments);
    }

    [Fact]
    public void ValidationImagesAndMediumFlags()
    {
        var (_, batch) = Host.NewBatch("a.pdf");
        var medium = batch.Doc("a.pdf").Media.Single();
        // The image is copied beside the medium's file; for index 0 the copy's name ends in
        // _00000.jpg.
        batch.AddValidationImage(Host.WriteFile(Host.NewFolder(), "page.jpg"), 0, medium);
        var image = Assert.Single(medium.ValidationFileNames);
        Assert.True(File.Exists(image));
        Assert.Equal(Path.GetDirectoryName(medium.FileName), Path.GetDirectoryName(image));
        Assert.EndsWith("_00000.jpg", image);
        medium.ClearValidationImages();
        Assert.Empty(medium.ValidationFileNames);
        // A source file that does not exist throws a ScriptException.
        Assert.Throws<ScriptException>(() => batch.AddValidationImage("nothing.jpg", 0, medium));

        Assert.False(medium.IsForceStandardTextExtraction);
        medium.IsForceStandardTextExtraction = true;
        medium.IsPreventPdfGeneration = true;
        medium.IsForceHighQualityValidationImages = true;
        medium.IsGenerated = true;
        // A fresh wrapper still sees every flag, so the flags are stored on the underlying medium.
        var again = batch.Doc("a.pdf").Media.Single();
        Assert.True(again.IsForceStandardTextExtraction && again.IsPreventPdfGeneration && again.IsForceHighQualityValidationImages && again.IsGenerated);
        Assert.Empty(again.RemovedPages);
    }

    [Fact]
    public void RemoveDocumentPagesFromOnePdfOrTif()
    {
        var (_, batch) = Host.NewBatch("a.pdf", "b.txt");
        var pdf = batch.Doc("a.pdf");
        // Host writes three page objects into every ".pdf" file.
        Assert.Equal(3, pdf.Media.Single().PageCount);
        Assert.Empty(batch.RemoveDocumentPages(pdf, new List<int>()));
        // The list {2, 0, 5} comes back as {0, 2}: index 5 is out of range for three pages and is
        // dropped, and the rest come back in ascending order, leaving 1 page.
        Assert.Equal(new[] { 0, 2 }, batch.RemoveDocumentPages(pdf, new List<int> { 2, 0, 5 }));
        Assert.Equal(1, pdf.Media.Single().PageCount);
        Assert.Equal(new[] { 0, 2 }, pdf.Media.Single().RemovedPages);
        // Non-PDF/TIF media and documents without exactly one medium fail with a plain Exception,
        // not a ScriptException.
        Assert.Equal("Page removal requires document media to be TIF or PDF", Assert.Throws<Exception>(() => batch.RemoveDocumentPages(batch.Doc("b.txt"), new List<int> { 0 })).Message);
        Assert.Equal("Page removal requires 1 file as media", Assert.Throws<Exception>(() => batch.RemoveDocumentPages(new SCDocument(), new List<int> { 0 })).Message);
    }

    [Fact]
    public void ExtensionInfo()
    {
        var (process, batch) = Host.NewBatch("a.pdf", "b.tif", "c.txt");
        process.ProcessId = 42;
        process.ExtractionFields.Add(new ExtractionField { Name = "TotalNumberPages", FieldType = SCExtractionField.FieldTypes.Batch });
        process.AssignableDocumentTypes.Add(new DocumentType("Cover"));
        batch.ReclassifyDocument(batch.Doc("b.tif"), "Cover");
        batch.Doc("a.pdf").ExtInfoDateReceived = new DateTime(2026, 3, 1);
        batch.Doc("c.txt").ExtInfoDateReceived = new DateTime(2026, 1, 1);

        // The initial total counts every page: 3 + 1 + 1 = 5.
        batch.UpdateExtInfoDbPageCountInit();
        Assert.Equal("5", batch.GetFieldResultByName("TotalNumberPages").Value);

        // The excluded type name "cover" matches Cover regardless of case, so b.tif's page is
        // dropped: 5 − 1 = 4.
        batch.UpdateExtInfoDb(new List<string> { "cover" });
        Assert.Equal("4", batch.GetFieldResultByName("TotalNumberPages").Value);
        var infos = batch.GetExtInfoList(false);
        // The list without sorting follows batch order and leaves out the Cover document.
        Assert.Equal(new[] { "a.pdf", "c.txt" }, infos.Select(p => p.FileName));
        Assert.Equal((42, 3, "a"), (infos[0].ProcessId, infos[0].PageCount1, infos[0].UserFileName));
        Assert.Equal(batch.Doc("a.pdf").DocumentId, infos[0].DocumentId);
        // With true the list is ordered by ExtInfoDateReceived, and c.txt's earlier date puts it
        // first.
        Assert.Equal(new[] { "c.txt", "a.pdf" }, batch.GetExtInfoList(true).Select(p => p.FileName));
    }

    [Fact]
    public void MailDataIsInheritedFromTheNearestDocumentUp()
    {
        var (process, batch) = Host.NewBatch("mail.msg");
        var mailDoc = process.Attachments[0];
        mailDoc.MessageID = "<id@host>";
        mailDoc.Subject = "Offer";
        mailDoc.MessageDateReceived = new DateTime(2026, 5, 4);
        mailDoc.MessageFrom = new MailAddress { DisplayName = "Ann", Address = "ann@example.org" };
        mailDoc.MessageTo = new List<IMailAddress> { new MailAddress { Address = "bob@example.org" } };
        var mail = batch.Doc("mail.msg");
        var attachment = batch.AddDocumentWithFileToParent(Host.WriteFile(Host.NewFolder(), "att.txt"), mail);
        // This builds the chain nested → attachment → mail, each added under the document before
        // it.
        var nested = batch.AddDocumentWithFileToParent(Host.WriteFile(Host.NewFolder(), "inner.txt"), attachment);
        ((WorkflowDocument)attachment.Object).Subject = "Fwd: Offer";
        ((WorkflowDocument)nested.Object).MessageID = null;
        ((WorkflowDocument)nested.Object).Subject = null;

        // nested has no message id of its own, so the lookup walks up the chain to an ancestor
        // that has one.
        Assert.Equal("<id@host>", batch.GetDocInheritedMessageId(nested));
        // The nearest value wins: attachment's subject is used, not the mail's.
        Assert.Equal("Fwd: Offer", batch.GetDocInheritedMessageSubject(nested));
        Assert.Equal(new DateTime(2026, 5, 4), batch.GetDocInheritedMessageDateReceived(nested));
        var from = batch.GetDocInheritedMessageFrom(nested);
        // User is the part of the address before the at sign.
        Assert.Equal(("Ann", "ann@example.org", "ann"), (from.DisplayName, from.Address, from.User));
        Assert.Equal("bob", batch.GetDocInheritedMessageTo(nested).Single().User);
        // No document in the chain has CC, so the result is null; a document without a parent
        // chain also gives null.
        Assert.Null(batch.GetDocInheritedMessageCC(nested));
        Assert.Null(batch.GetDocInheritedMessageFrom(new SCDocument()));

        batch.MessageUniqueUri = "imap://inbox/1";
        batch.FinalizationLogic = SCFinalizeLogic.MoveToMailFolder;
        batch.MailFolderProcessedOverride = "Done";
        batch.MailFolderErrorOverride = "Failed";
        // MessageUniqueUri and MailFolderProcessedOverride are read back from UniqueUri and
        // OverrideMailTargetFolderProcessedPath on the process.
        Assert.Equal(("imap://inbox/1", SCFinalizeLogic.MoveToMailFolder, "Done", "Failed"), (process.UniqueUri, batch.FinalizationLogic, process.OverrideMailTargetFolderProcessedPath, batch.MailFolderErrorOverride));
        // FinalizationLogic is nullable and can be reset to no value.
        batch.FinalizationLogic = null;
        Assert.Null(batch.FinalizationLogic);

        process.Info = new ImportInfo { Subject = "Offer", From = "ann@example.org", ObjectType = SCImportObjectTypes.Ews };
        process.Info.Children.Add(mailDoc);
        // ImportInfo wraps process.Info, and its Files come from Info.Children.
        Assert.Equal(("Offer", SCImportObjectTypes.Ews, "mail.msg"), (batch.ImportInfo.Subject, batch.ImportInfo.ImportObjectType, batch.ImportInfo.Files.Single().OriginalFileName));
    }
}
