/*
 * Wraps a recognized text line for script code, exposing its position, page, text and words, and
 * letting callers add, insert or remove words in the line itself.
 */
using CECommon.Structures;
using System.Collections.Generic;
using System.Linq;

namespace RenroRex {
	public sealed class SCOcrLine {

		internal OcrLine OcrLine;

		/// <summary>
		/// Starts with an empty line; SCOcrPage and SCOcrResult replace it at once through the
		/// OcrLine initializer.
		/// </summary>
		public SCOcrLine() {
			OcrLine = new OcrLine();
		}

		public double Top {
			get {
				return OcrLine.Top;
			}
		}

		public double Left {
			get {
				return OcrLine.Left;
			}
		}

		public double Width {
			get {
				return OcrLine.Width;
			}
		}

		public double Height {
			get {
				return OcrLine.Height;
			}
		}

		public double Right {
			get {
				return OcrLine.Right;
			}
		}

		public double Bottom {
			get {
				return OcrLine.Bottom;
			}
		}

		public int PageIndex {
			get {
				return OcrLine.PageIndex;
			}
		}

		/// <summary>
		/// Built anew on each read, so change the line through the word methods below, whose
		/// indexes follow this same order.
		/// </summary>
		public IReadOnlyCollection<SCOcrWord> Words {
			get {
				return OcrLine.Words.Select(p => new SCOcrWord() { OcrWord = p }).ToList().AsReadOnly();
			}
		}

		public void RemoveWord(int index) {
			OcrLine.Words.RemoveAt(index);
		}

		public void AddWord(SCOcrWord word) {
			OcrLine.Words.Add(word.OcrWord);
		}

		public void InsertWord(int index, SCOcrWord word) {
			OcrLine.Words.Insert(index, word.OcrWord);
		}

		public string Text {
			get {
				return OcrLine.Text;
			}
		}

		public SCOcrChar FirstUnconfidentChar {
			get {
				return new SCOcrChar() { OcrChar = OcrLine.FirstUnconfidentChar };
			}
		}
	}
}
