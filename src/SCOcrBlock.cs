/*
 * Gives read-only access to a wrapped OcrBlock's position, page, text and words, passing each
 * value straight through from the block.
 */
using CECommon.Structures;

namespace RenroRex;

public sealed class SCOcrBlock
{
    internal OcrBlock OcrBlock;
    public double Top => OcrBlock.Top;
    public double Left => OcrBlock.Left;
    public double Width => OcrBlock.Width;
    public double Height => OcrBlock.Height;
    public int PageIndex => OcrBlock.PageIndex;
    /// <summary>
    /// Each read builds a new list of new SCOcrWord wrappers, one per word of the block.
    /// </summary>
    public IReadOnlyCollection<SCOcrWord> Words => OcrBlock.Words.Select(p => new SCOcrWord() { OcrWord = p }).ToList().AsReadOnly();
    public string Text => OcrBlock.Text;
}
