/*
 * Wraps OcrWord and OcrChar in public classes whose properties forward to the wrapped object.
 * Setting a word's Top, Left, Width or Height treats any value above 1.0 as a percentage and
 * divides it by 100, while a character stores its geometry unchanged. Chars builds new wrappers on
 * each read. The Add, Insert and Remove methods change the wrapped word's character list in place,
 * creating it first when it is null.
 */
using CECommon.Structures;

namespace RenroRex;

[Serializable]
public class SCOcrWord
{
    /// <summary>
    /// Created in the constructor and replaced by wrappers that set it through an object
    /// initializer.
    /// </summary>
    internal OcrWord OcrWord;
    public SCOcrWord()
    {
        OcrWord = new OcrWord();
    }
    public int BlockIndex
    {
        get => OcrWord.BlockIndex;
        set => OcrWord.BlockIndex = value;
    }
    public double Top
    {
        get => OcrWord.Top;
        // For example, 45 is stored as 0.45, and 0.8 or exactly 1.0 is kept as given. A value of
        // 150 becomes 1.5, because it is divided only once.
        set
        {
            if (value > 1.0)
                value /= 100.0;
            OcrWord.Top = value;
        }
    }
    public double Left
    {
        get => OcrWord.Left;
        set
        {
            if (value > 1.0)
                value /= 100.0;
            OcrWord.Left = value;
        }
    }
    public double Width
    {
        get => OcrWord.Width;
        set
        {
            if (value > 1.0)
                value /= 100.0;
            OcrWord.Width = value;
        }
    }
    public double Height
    {
        get => OcrWord.Height;
        set
        {
            if (value > 1.0)
                value /= 100.0;
            OcrWord.Height = value;
        }
    }
    public int PageIndex
    {
        get => OcrWord.PageIndex;
        set => OcrWord.PageIndex = value;
    }
    public string Text
    {
        get => OcrWord.Text;
        set => OcrWord.Text = value;
    }
    public int Orientation
    {
        get => OcrWord.Orientation;
        set => OcrWord.Orientation = value;
    }

    public float Confidence
    {
        // The word exposes confidence as a float, while a character's confidence is an int.
        get => (float)OcrWord.Confidence;
        set => OcrWord.Confidence = value;
    }

    /// <summary>
    /// Returns null, not an empty collection, when the word has no character list. Because the
    /// wrappers are new, adding to or removing from this collection does not change the word; use
    /// the methods below.
    /// </summary>
    public IReadOnlyCollection<SCOcrChar> Chars => OcrWord.Chars?.Select(p => new SCOcrChar() { OcrChar = p }).ToList().AsReadOnly();
    public void RemoveChar(int index)
    {
        // Only creates the list when it is missing, so an existing list keeps its characters.
        if (this.OcrWord.Chars is null)
            this.OcrWord.Chars = [];
        this.OcrWord.Chars.RemoveAt(index);
    }
    public void AddChar(SCOcrChar c)
    {
        if (this.OcrWord.Chars is null)
            this.OcrWord.Chars = [];
        this.OcrWord.Chars.Add(c.OcrChar);
    }
    public void InsertChar(int index, SCOcrChar c)
    {
        if (this.OcrWord.Chars is null)
            this.OcrWord.Chars = [];
        this.OcrWord.Chars.Insert(index, c.OcrChar);
    }
    public string Type => OcrWord.Type;
    /// <summary>
    /// Builds a new wrapper on every read around whatever the wrapped word reports.
    /// </summary>
    public SCOcrChar FirstUnconfidentChar => new SCOcrChar() { OcrChar = OcrWord.FirstUnconfidentChar };
}

/// <summary>
/// A character has no percentage handling: its geometry setters pass values through as given.
/// </summary>
public class SCOcrChar
{
    internal OcrChar OcrChar;
    public SCOcrChar()
    {
        this.OcrChar = new OcrChar();
    }
    public int BlockIndex
    {
        get => OcrChar.BlockIndex;
        set => OcrChar.BlockIndex = value;
    }
    public double Top
    {
        get => OcrChar.Top;
        set => OcrChar.Top = value;
    }
    public double Left
    {
        get => OcrChar.Left;
        set => OcrChar.Left = value;
    }
    public double Width
    {
        get => OcrChar.Width;
        set => OcrChar.Width = value;
    }
    public double Height
    {
        get => OcrChar.Height;
        set => OcrChar.Height = value;
    }
    public int PageIndex
    {
        get => OcrChar.PageIndex;
        set => OcrChar.PageIndex = value;
    }
    public string Text
    {
        get => OcrChar.Text;
        set => OcrChar.Text = value;
    }
    public int Confidence
    {
        get => OcrChar.Confidence;
        set => OcrChar.Confidence = value;
    }
    public bool IsSuspicious
    {
        get => OcrChar.IsSuspicious;
        set => OcrChar.IsSuspicious = value;
    }
    public int CharIndex
    {
        get => OcrChar.CharIndex;
        set => OcrChar.CharIndex = value;
    }
}
