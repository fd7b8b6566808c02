using CECommon.Structures;
using System.Collections.Generic;

namespace RenroRex
{
    /// <summary>
    /// One imported document. Several entries in Files are merged into this one document.
    /// </summary>
    public class SCFileImportDocument {

		/// <summary>
		/// Empty constructor.
		/// </summary>
		public SCFileImportDocument() {
		}

		/// <summary>
		/// Default constructor initializing a new document from a file.
		/// </summary>
		/// <param name="fileName">The file to add to the new document.</param>
		public SCFileImportDocument(string fileName) {
			// Files is set by its initializer before the constructor body runs, so it is never
			// null here.
			Files.Add(fileName);
		}

		/// <summary>
		/// A list of file names to add to the document if mergings the files is needed.
		/// </summary>
		public List<string> Files { get; set; } = new List<string>();
		/// <summary>
		/// A list of imort fields to add to the imported document.
		/// </summary>
		public List<SCImportField> ImportFields { get; set; } = new List<SCImportField>();
	}
}
