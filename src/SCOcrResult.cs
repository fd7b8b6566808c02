/*
 * Wraps one recognition result of a medium, such as OCR or barcode output, giving its type,
 * profile, source file name, and its pages and lines as new read-only wrapper lists.
 */
using CECommon.Structures;
using System;
using System.Collections.Generic;
using System.Linq;

namespace RenroRex {
	public sealed class SCOcrResult {

		internal OcrResult OcrResult {
			get;
			set;
		}

		public enum RecogResultTypes {
			/// <summary>
			/// Character based OCR result.
			/// </summary>
			Ocr,
			/// <summary>
			/// Barcode recognition result.
			/// </summary>
			Barcode,
		}

		public RecogResultTypes ResultType {
			get {
				return OcrResult.ResultType;
			}
		}

		public Guid ProfileId {
			get {
				return OcrResult.ProfileId;
			}
		}

		public string MediaFileName {
			get {
				return OcrResult.MediaFileName;
			}
		}

		public IReadOnlyCollection<SCOcrPage> Pages {
			get {
				return OcrResult.Pages.Select(p => new SCOcrPage() { OcrPage = p }).ToList().AsReadOnly();
			}
		}

		/// <summary>
		/// Lines are read from the result itself rather than gathered from Pages here, and are
		/// rebuilt on every read.
		/// </summary>
		public IReadOnlyCollection<SCOcrLine> Lines {
			get {
				return OcrResult.Lines.Select(p => new SCOcrLine() { OcrLine = p }).ToList().AsReadOnly();
			}
		}
	}
}
