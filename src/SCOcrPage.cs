/*
 * Wraps one page of a recognition result, giving its index, its text and new read-only lists of
 * wrapped lines, blocks and words.
 */
using CECommon.Structures;
using System.Collections.Generic;
using System.Linq;

namespace RenroRex {
	public sealed class SCOcrPage {

		internal OcrPage OcrPage {
			get;
			set;
		}

		public int PageIndex {
			get {
				return OcrPage.PageIndex;
			}
		}

		public string Text {
			get {
				return OcrPage.Ocr;
			}
		}

		/// <summary>
		/// Each of these lists is rebuilt from the page on every read, so keep one copy when
		/// looping.
		/// </summary>
		public IReadOnlyCollection<SCOcrLine> Lines {
			get {
				return OcrPage.Lines.Select(p => new SCOcrLine() { OcrLine = p }).ToList().AsReadOnly();
			}
		}

		public IReadOnlyCollection<SCOcrBlock> Blocks {
			get {
				return OcrPage.Blocks.Select(p => new SCOcrBlock() { OcrBlock = p }).ToList().AsReadOnly();
			}
		}

		public IReadOnlyCollection<SCOcrWord> Words {
			get {
				return OcrPage.Words.Select(p => new SCOcrWord() { OcrWord = p }).ToList().AsReadOnly();
			}
		}
	}
}
