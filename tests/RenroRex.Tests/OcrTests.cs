/*
 * Tests the script wrappers over OCR structures built with the Host helpers. BatchWithOcr attaches
 * two results to the first medium of a new batch: an OCR result with one page of two lines, where
 * only the header carries per-character data, and an empty barcode result. It also returns the raw
 * header and total lines, so tests can check that edits made through the wrappers reach the
 * underlying objects. The tests read pages, lines, blocks, words and chars, edit words and chars,
 * and remove zones and results.
 */
using CECommon.Structures;
using Xunit;

namespace RenroRex.Tests;

public class OcrTests
{
    private static (SCProcess Batch, OcrLine Header, OcrLine Total) BatchWithOcr()
    {
        var (process, batch) = Host.NewBatch("a.pdf");
        var invoice = Host.Word("Invoice", 0.1, 0.1);
        // The second char is flagged suspicious with confidence 40, so it is the one
        // FirstUnconfidentChar returns later.
        invoice.Chars = new() { new OcrChar { Text = "I", Confidence = 98 }, new OcrChar { Text = "n", Confidence = 40, IsSuspicious = true } };
        var header = Host.Line(0, invoice, Host.Word("42", 0.3, 0.1));
        var total = Host.Line(0, Host.Word("Total", 0.1, 0.8), Host.Word("10", 0.3, 0.8));
        // Page words are a new list combining both lines, while the single block holds only the
        // header's words.
        var page = new OcrPage { Lines = { header, total }, Words = header.Words.Concat(total.Words).ToList(), Blocks = { new OcrBlock { Words = header.Words.ToList() } } };
        var medium = process.Attachments[0].Media[0];
        medium.OcrResults.Add(new OcrResult { ResultType = SCOcrResult.RecogResultTypes.Ocr, MediaFileName = medium.FileName, Pages = { page } });
        // The barcode result sits at index 1, so OcrResults.First() is the OCR result and
        // RemoveRecognitionResult(1) removes the barcode one.
        medium.OcrResults.Add(new OcrResult { ResultType = SCOcrResult.RecogResultTypes.Barcode });
        return (batch, header, total);
    }

    [Fact]
    public void ReadPagesLinesBlocksWordsAndChars()
    {
        var (batch, _, _) = BatchWithOcr();
        var ocr = batch.Doc("a.pdf").Media.Single().OcrResults.First();
        Assert.Equal(SCOcrResult.RecogResultTypes.Ocr, ocr.ResultType);
        var page = ocr.Pages.Single();
        // Page text joins line texts with Environment.NewLine, and line text joins words with
        // spaces.
        Assert.Equal("Invoice 42" + Environment.NewLine + "Total 10", page.Text);
        Assert.Equal(new[] { "Invoice 42", "Total 10" }, ocr.Lines.Select(p => p.Text));
        Assert.Equal("Invoice 42", page.Blocks.Single().Text);
        Assert.Equal(4, page.Words.Count);
        var line = page.Lines.First();
        // Left is the leftmost word's Left, and Right is the furthest word end: "42" starts at
        // 0.3, so a Right of 0.4 means its width is 0.1.
        Assert.Equal((0.1, 0.4), (line.Left, line.Right));
        Assert.Equal("n", line.FirstUnconfidentChar.Text);
        Assert.Equal(new[] { 98, 40 }, line.Words.First().Chars.Select(p => p.Confidence));
        // A word without char data exposes Chars as null, not as an empty list.
        Assert.Null(page.Lines.Last().Words.First().Chars);
    }

    [Fact]
    public void WordAndCharEditingTakesPercentagesOverOne()
    {
        // Values above 1 are read as percentages and divided by 100 (45 becomes 0.45, 10 becomes
        // 0.1). Values of 1 or less, such as 0.5 and 1, are kept as given.
        var word = new SCOcrWord { Left = 45, Top = 0.5, Width = 10, Height = 1, Text = "Due" };
        Assert.Equal((0.45, 0.5, 0.1, 1.0), (word.Left, word.Top, word.Width, word.Height));
        Assert.Null(word.Chars);
        word.AddChar(new SCOcrChar { Text = "D", Left = 45 });
        word.InsertChar(0, new SCOcrChar { Text = "x", IsSuspicious = true });
        Assert.Equal(new[] { "x", "D" }, word.Chars.Select(p => p.Text));
        // Unlike the word's setters, the char keeps Left at 45.
        Assert.Equal(45, word.Chars.Last().Left);
        Assert.Equal("x", word.FirstUnconfidentChar.Text);
        word.RemoveChar(0);
        // Removing from a word that has no chars throws ArgumentOutOfRangeException.
        Assert.Throws<ArgumentOutOfRangeException>(() => new SCOcrWord().RemoveChar(0));

        var (batch, header, _) = BatchWithOcr();
        var line = batch.Doc("a.pdf").Media.Single().OcrResults.First().Lines.First();
        // Edits go through the wrapper but land on the raw header line: Due is appended, Nr is
        // inserted, and Invoice (now at index 1) is removed, leaving "Nr 42 Due".
        line.AddWord(word);
        line.InsertWord(0, new SCOcrWord { Text = "Nr" });
        line.RemoveWord(1);
        Assert.Equal("Nr 42 Due", header.Text);
        // Right now comes from Due: 0.45 + 0.1 = 0.55. The value is rounded to absorb
        // floating-point noise.
        Assert.Equal(0.55, Math.Round(line.Right, 6));
    }

    [Fact]
    public void ZonesAndRemovingRecognitionResults()
    {
        // A standalone zone joins its words in list order. After the empty word is removed, Left
        // and Top come from the remaining words (0.1, 0.8).
        var edited = new SCZone();
        edited.AddWord(new SCOcrWord { Text = "EUR", Left = 0.5, Top = 0.8 });
        edited.InsertWord(0, new SCOcrWord { Text = "Sum", Left = 0.1, Top = 0.8 });
        edited.AddWord(new SCOcrWord { Text = "x" });
        edited.RemoveWord(2);
        Assert.Equal(("Sum EUR", 0.1, 0.8), (edited.Text, edited.Left, edited.Top));

        var (batch, header, total) = BatchWithOcr();
        // The zone holds copies of the total line's words, so removal matches words by value
        // rather than by reference.
        var zone = new SCAlternative(new Alternative { Line = Host.Line(0, total.Words.Select(w => new OcrWord { Text = w.Text, Left = w.Left, Top = w.Top, Width = w.Width, Height = w.Height }).ToArray()) }).Zone;
        var medium = batch.Doc("a.pdf").Media.Single();
        // Removes the matching words from both the page's lines and its word list, leaving only
        // the header.
        medium.RemoveRecognitionZones(new List<SCZone> { zone });
        var page = medium.OcrResults.First().Pages.Single();
        Assert.Equal("Invoice 42", page.Text);
        Assert.Equal(new[] { "Invoice", "42" }, page.Words.Select(p => p.Text));
        // A null zone list does not throw.
        medium.RemoveRecognitionZones(null);
        // Removes the barcode result at index 1, leaving the OCR result.
        medium.RemoveRecognitionResult(1);
        Assert.Single(medium.OcrResults);
        medium.ClearRecognitionResults();
        Assert.Empty(medium.OcrResults);
    }
}
