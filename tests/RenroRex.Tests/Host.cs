/*
 * Builds test batches on disk. Each batch gets a new uniquely named temp folder, named files are
 * written into it and wrapped in a DocumentProcess, and an SCProcess is initialized over that
 * process.
 */
using CECommon.Interfaces;
using CECommon.Structures;

namespace RenroRex.Tests;

/// <summary>Plays the host: builds a batch of the stand-in's process from files it writes.</summary>
internal static class Host
{
    public static string NewFolder()
    {
        var folder = Path.Combine(Path.GetTempPath(), "renrorex-test-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(folder);
        return folder;
    }

    /// <summary>A ".pdf" name gets a file with three page objects; other names get plain text.</summary>
    public static string WriteFile(string folder, string name)
    {
        var path = Path.Combine(folder, name);
        File.WriteAllText(path, name.EndsWith(".pdf") ? "%PDF-1.4\n<< /Type /Pages /Count 3 >>\n<< /Type /Page >>\n<< /Type /Page >>\n<< /Type /Page >>\n%%EOF" : name);
        return path;
    }

    public static (DocumentProcess Process, SCProcess Batch) NewBatch(params string[] names)
    {
        var source = NewFolder();
        var process = new DocumentProcess(names.Select(n => WriteFile(source, n)).ToList());
        var batch = new SCProcess();
        batch.Initialize(process);
        return (process, batch);
    }

    /// <summary>
    /// Top-level documents are searched first, so a child reporting its parent's name never hides
    /// the parent; First throws when nothing matches.
    /// </summary>
    public static SCDocument Doc(this SCProcess batch, string originalName) => batch.DocumentsAll.Concat(batch.AllDocumentsAllLevels).First(p => p.OriginalFileName == originalName);

    /// <summary>
    /// Every word is 0.1 wide and 0.02 high; the zone arithmetic in the merge tests depends on
    /// these sizes.
    /// </summary>
    public static OcrWord Word(string text, double left, double top, int page = 0) => new() { Text = text, Left = left, Top = top, Width = 0.1, Height = 0.02, PageIndex = page };

    public static OcrLine Line(int page, params OcrWord[] words) => new() { PageIndex = page, Words = words.ToList() };
}
