// An example host: builds the stand-in's process from the files of a folder, sets what the host
// sets on a plugin, and starts a sample plugin through the host's call, IActivity.Execute.
using CECommon.Interfaces;
using CECommon.Settings;
using CECommon.Structures;
using RenroRex;

// Exits with code 1 unless there is exactly one argument naming an existing folder that holds at
// least one file; EnumerateFiles looks only at the folder's top level, so a folder with only
// subfolders is refused.
if (args.Length != 1 || !Directory.Exists(args[0]) || !Directory.EnumerateFiles(args[0]).Any())
{
    Console.Error.WriteLine("Usage: RenroRex.Example <folder with the files of a batch> (the folder must exist and hold files)");
    return 1;
}

// Ordinal sorting fixes the document order from run to run; DocumentProcess numbers the stored
// copies in this order (0.pdf, 1.tif, ...).
var process = new DocumentProcess(Directory.GetFiles(args[0]).OrderBy(p => p, StringComparer.Ordinal));
// ReclassifyDoc looks a type name up here, ignoring case, and creates a new DocumentType for any
// name it does not find.
process.AssignableDocumentTypes.AddRange(new[] { new DocumentType("Invoice"), new DocumentType("Letter") });
// The field must be defined before the plugin asks for its result: NewResult throws a
// ScriptException for an undefined name.
process.ExtractionFields.Add(new ExtractionField { Name = "DocumentCount", FieldType = SCExtractionField.FieldTypes.Batch });

using var plugin = new SamplePlugin
{
    CurrentUser = Environment.UserName,
    SourceApplication = SourceApplications.Other,
    LogMsg = message => Console.WriteLine($"[log] {message}"),
    LogInfo = message => Console.WriteLine($"[info] {message}"),
    GetValueAsPath = value => value.Replace(':', '-').Replace('/', '_').Replace('\\', '_'),
    GetValueAsText = value => value.Replace("\r\n", " ").Replace('\n', ' ').Replace('\r', ' ').Replace('\t', ' '),
};
var succeeded = ((IActivity)plugin).Execute(process, new SettingsProfile(), null);

Console.WriteLine($"Plugin returned {succeeded}");
foreach (var doc in process.Attachments)
    Console.WriteLine($"  {doc.OriginalFileName}: {string.Join(", ", doc.DocumentTypes.Select(p => p.Name).DefaultIfEmpty("(no type)"))}");
// Single throws unless the batch holds exactly one result, so the plugin must generate
// DocumentCount exactly once.
Console.WriteLine($"  Batch field DocumentCount = {process.ExtractionResults.Results.Single().Value}");
// 0 means success, 1 a usage error and 2 that the plugin returned false.
return succeeded ? 0 : 2;

/// <summary>A short plugin of the kind a customer writes.</summary>
internal class SamplePlugin : ActivityPluginBase
{
    public override bool Execute(SCProcess batch, SettingsProfile settings)
    {
        LogInfo($"{CurrentUser} runs the sample plugin on {batch.Documents.Count} document(s), {batch.PageCount} page(s)");
        foreach (var doc in batch.Documents)
            LogInfo($"{GetValueAsText(doc.OriginalFileName)}: {doc.Media.Sum(p => p.PageCount)} page(s)");

        // First throws InvalidOperationException on a batch without documents.
        var first = batch.Documents.First();
        batch.ReclassifyDocument(first, "Invoice");
        // GetValueAsPath as set above turns '/' into '_' and ':' into '-', so "a/b:c" becomes
        // "a_b-c".
        LogMsg($"Reclassified {first.OriginalFileName} as {string.Join(", ", first.DocumentTypes)}; export name {GetValueAsPath($"{first.DocumentTypes.First()}/{first.UserFileNameNoExtension}")}");

        batch.GenerateBatchFieldResult("DocumentCount").SetValue(batch.Documents.Count.ToString());
        return true;
    }
}
