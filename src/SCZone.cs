/*
 * Presents a wrapped OcrLine as a zone. Position, edges, page and text are read straight from the
 * line. Words builds new wrappers on each read, while AddWord, InsertWord and RemoveWord change
 * the line's own word list by index or by appending.
 */
using CECommon.Structures;

namespace RenroRex;

public sealed class SCZone
{
    internal OcrLine OcrLine;
    public SCZone()
    {
        OcrLine = new OcrLine();
    }
    public double Top => OcrLine.Top;
    public double Left => OcrLine.Left;
    public double Width => OcrLine.Width;
    public double Height => OcrLine.Height;

    public double Right => OcrLine.Right;
    public double Bottom => OcrLine.Bottom;
    public int PageIndex => OcrLine.PageIndex;
    public IReadOnlyCollection<SCOcrWord> Words => OcrLine.Words.Select(p => new SCOcrWord() { OcrWord = p }).ToList().AsReadOnly();
    public void RemoveWord(int index)
    {
        OcrLine.Words.RemoveAt(index);
    }
    public void AddWord(SCOcrWord word)
    {
        // Stores the wrapped OcrWord, so the added word carries any coordinates already scaled by
        // SCOcrWord's setters.
        OcrLine.Words.Add(word.OcrWord);
    }
    public void InsertWord(int index, SCOcrWord word)
    {
        OcrLine.Words.Insert(index, word.OcrWord);
    }
    public string Text => OcrLine.Text;
    public SCOcrChar FirstUnconfidentChar => new SCOcrChar() { OcrChar = OcrLine.FirstUnconfidentChar };
}
