using CECommon.Structures;
using System.Collections.Generic;
using System.Linq;

namespace RenroRex {

	/// <summary>
	/// Represents an internal image generated from a file.
	/// </summary>
	public sealed class SCMedium {

		internal Medium Medium {
			get;
			set;
		}

		#region Public members

		/// <summary>
		/// The internal filename of the generated image.
		/// </summary>
		public string FileName {
			get {
				return Medium.FileName;
			}
		}

		/// <summary>
		/// Determines whether the image is generated or an original input file.
		/// </summary>
		public bool IsGenerated {
			get {
				return Medium.IsGenerated;
			}
			set {
				Medium.IsGenerated = value;
			}
		}

		/// <summary>
		/// The number of pages of the image.
		/// </summary>
		public int PageCount {
			get {
				return Medium.PageCount;
			}
			set {
				Medium.PageCount = value;
			}
		}

		/// <summary>
		/// Prevents the UAF7 module from generating a PDF from the current file during batch processing.
		/// </summary>
		public bool IsPreventPdfGeneration {
			get {
				return Medium.IsPreventPdfGeneration;
			}
			set {
				Medium.IsPreventPdfGeneration = value;
			}
		}

		/// <summary>
		/// Forces subsequent extractions to make use of the standard PDF layout analysis even if a premium text extraction profile is used.
		/// </summary>
		public bool IsForceStandardTextExtraction {
			get {
				// When no value has been set, this reads false. Once written, the value is stored
				// explicitly.
				return Medium.IsForceStandardTextExtraction ?? false;
			}
			set {
				Medium.IsForceStandardTextExtraction = value;
			}
		}

		/// <summary>
		/// Forces subsequent image previews to ignore the standard DPI settings and use the maximum line resolution.
		/// </summary>
		public bool IsForceHighQualityValidationImages {
			get {
				return Medium.IsForceHighQualityValidationImages;
			}
			set {
				Medium.IsForceHighQualityValidationImages = value;
			}
		}

		/// <summary>
		/// Gets all the filenames of the validation pages for the current image.
		/// </summary>
		public List<string> ValidationFileNames {
			get {
				// A copy of the names, so changing the list does not change the validation pages.
				return Medium.ValidationPages.Select(p => p.FileName).ToList();
			}
		}

		/// <summary>
		/// Clears the validation image previews.
		/// </summary>
		public void ClearValidationImages() {
			Medium.ValidationPages.Clear();
		}

		/// <summary>
		/// Gets the collection of results (OCR, barcode, etc.).
		/// </summary>
		public IReadOnlyCollection<SCOcrResult> OcrResults {
			get {
				return Medium.OcrResults.Select(p => new SCOcrResult() { OcrResult = p }).ToList().AsReadOnly();
			}
		}

		/// <summary>
		/// Gets a list of page indices which were removed during OCR result filtering.
		/// </summary>
		public List<int> RemovedPages {
			get {
				// A missing list reads as empty. Adding to that empty list is not saved to the
				// medium.
				return Medium.RemovedPages ?? new List<int>();
			}
		}

		/// <summary>
		/// Removes given zones from all results of this medium.
		/// </summary>
		/// <param name="zonesToRemove">The zones to be removed.</param>
		public void RemoveRecognitionZones(List<SCZone> zonesToRemove) {
			// Null or empty input returns early, before any result is touched.
			if (zonesToRemove == null || !zonesToRemove.Any()) {
				return;
			}
			foreach (OcrResult ocr in Medium.OcrResults) {
				foreach (OcrPage page in ocr.Pages) {
					// The zone list is rebuilt for each page. Every page of every result is asked
					// to remove the same lines.
					page.RemoveZones(zonesToRemove.Select(p => p.OcrLine).ToList());
				}
			}
		}

		/// <summary>
		/// Clears all recognition results.
		/// </summary>
		public void ClearRecognitionResults() {
			Medium.OcrResults.Clear();
		}

		/// <summary>
		/// Removes the recognition result at the position.
		/// </summary>
		/// <param name="index">The position of the recognition result.</param>
		public void RemoveRecognitionResult(int index) {
			// Index must lie in 0..Count-1, as for List.RemoveAt.
			Medium.OcrResults.RemoveAt(index);
		}

		#endregion
	}
}
