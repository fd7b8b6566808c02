// Stand-in for the host application's common library (CECommon): recognition results. Positions
// are fractions of the page; the boxes and texts of lines and blocks are derived from their words.
using System.Text.Json.Serialization;
using RenroRex;

namespace CECommon.Structures
{
    public class OcrResult
    {
        public SCOcrResult.RecogResultTypes ResultType { get; set; }
        public Guid ProfileId { get; set; }
        public string MediaFileName { get; set; }
        public List<OcrPage> Pages { get; set; } = new();
        [JsonIgnore] public List<OcrLine> Lines => Pages.SelectMany(p => p.Lines).ToList();
    }

    public class OcrPage
    {
        public int PageIndex { get; set; }
        public List<OcrLine> Lines { get; set; } = new();
        public List<OcrBlock> Blocks { get; set; } = new();
        public List<OcrWord> Words { get; set; } = new();
        [JsonIgnore] public string Ocr => string.Join(Environment.NewLine, Lines.Select(p => p.Text));

        /// <summary>Removes the given lines (same place on the page), and their words, from the page.</summary>
        public void RemoveZones(List<OcrLine> lines)
        {
            var removed = Lines.Where(p => lines.Any(z => z == p || z.SamePlace(p))).ToList();
            var words = removed.SelectMany(p => p.Words).ToList();
            Lines.RemoveAll(removed.Contains);
            Words.RemoveAll(w => words.Any(r => r == w || r.SamePlace(w)));
            foreach (var block in Blocks) block.Words.RemoveAll(w => words.Any(r => r == w || r.SamePlace(w)));
        }
    }

    /// <summary>Lines and blocks: their box is the box of their words.</summary>
    public abstract class OcrWordGroup
    {
        public int PageIndex { get; set; }
        public List<OcrWord> Words { get; set; } = new();
        [JsonIgnore] public double Left => Words.Count == 0 ? 0 : Words.Min(p => p.Left);
        [JsonIgnore] public double Top => Words.Count == 0 ? 0 : Words.Min(p => p.Top);
        [JsonIgnore] public double Right => Words.Count == 0 ? 0 : Words.Max(p => p.Right);
        [JsonIgnore] public double Bottom => Words.Count == 0 ? 0 : Words.Max(p => p.Bottom);
        [JsonIgnore] public double Width => Right - Left;
        [JsonIgnore] public double Height => Bottom - Top;
        [JsonIgnore] public string Text => string.Join(" ", Words.Select(p => p.Text));

        internal bool SamePlace(OcrWordGroup other) => other.PageIndex == PageIndex && other.Left == Left && other.Top == Top && other.Right == Right && other.Bottom == Bottom;
    }

    public class OcrLine : OcrWordGroup
    {
        [JsonIgnore] public OcrChar FirstUnconfidentChar => Words.Select(p => p.FirstUnconfidentChar).FirstOrDefault(p => p != null);
    }

    public class OcrBlock : OcrWordGroup
    {
    }

    /// <summary>A recognised word; positions are fractions of the page.</summary>
    public class OcrWord
    {
        public double Top { get; set; }
        public double Left { get; set; }
        public double Width { get; set; }
        public double Height { get; set; }
        [JsonIgnore] public double Right => Left + Width;
        [JsonIgnore] public double Bottom => Top + Height;
        public int PageIndex { get; set; }
        public int BlockIndex { get; set; }
        public string Text { get; set; }
        public int Orientation { get; set; }
        public double Confidence { get; set; }
        public string Type { get; set; }
        public List<OcrChar> Chars { get; set; }
        /// <summary>The first char the recognition marked as suspicious.</summary>
        [JsonIgnore] public OcrChar FirstUnconfidentChar => Chars?.FirstOrDefault(p => p.IsSuspicious);

        internal bool SamePlace(OcrWord other) => other.PageIndex == PageIndex && other.Left == Left && other.Top == Top && other.Width == Width && other.Height == Height;
    }

    public class OcrChar
    {
        public int BlockIndex { get; set; }
        public double Top { get; set; }
        public double Left { get; set; }
        public double Width { get; set; }
        public double Height { get; set; }
        public int PageIndex { get; set; }
        public string Text { get; set; }
        public int Confidence { get; set; }
        public bool IsSuspicious { get; set; }
        public int CharIndex { get; set; }
    }
}
