using CECommon.Structures;
using System.Collections.Generic;

namespace RenroRex {
	/// <summary>
	/// A batch that a script puts together for file import, made of documents plus batch-level
	/// import fields.
	/// </summary>
	public class SCFileImportBatch {

		/// <summary>
		/// Empty constructor.
		/// </summary>
		public SCFileImportBatch() {
		}

		/// <summary>
		/// The documents that make up the batch.
		/// </summary>
		public List<SCFileImportDocument> Documents { get; set; } = new List<SCFileImportDocument>();

		/// <summary>
		/// The import fields to be added to the profile for the batch.
		/// </summary>
		public List<SCImportField> ImportFields { get; set; } = new List<SCImportField>();

		/// <summary>
		/// The description to be used when adding the batch (instead of individual file names).
		/// </summary>
		public string Description { get; set; }
		
	}
}
