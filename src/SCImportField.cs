using CECommon.Structures;

namespace RenroRex {
	/// <summary>
	/// A name and value pair for import. The parameterless constructor leaves Field null, so Name
	/// and Value throw until Field is set.
	/// </summary>
	public class SCImportField {
		internal ImportField Field;

		/// <summary>
		/// Empty constructor.
		/// </summary>
		public SCImportField() {
		}

		/// <summary>
		/// Field and value constructor.
		/// </summary>
		/// <param name="name">The name of the field.</param>
		/// <param name="value">The value of the field.</param>
		public SCImportField(string name, string value) {
			Field = new ImportField(name, value);
		}

		/// <summary>
		/// The name of the field.
		/// </summary>
		public string Name {
			get {
				return Field.Name;
			}
		}

		/// <summary>
		/// The value of the field.
		/// </summary>
		public string Value {
			get {
				return Field.Value;
			}
		}
	}
}
