using CECommon.Interfaces;
using CECommon.Structures;
using System;
using System.Threading;

namespace RenroRex {
	/// <summary>
	/// Script access to a formatter taken from the style settings. The internal Formatter must be
	/// set before any member is used.
	/// </summary>
	public class SCFormatter {

		/// <summary>
		/// The active formatter from the style settings.
		/// </summary>
		internal IFieldFormatter Formatter;

		/// <summary>
		/// The name of the formatter.
		/// </summary>
		public string Name {
			get {
				return Formatter.Name;
			}
		}

		/// <summary>
		/// The Id of the formatter.
		/// </summary>
		public Guid Id {
			get {
				return Formatter.Id;
			}
		}

		/// <summary>
		/// The description of the formatter.
		/// </summary>
		public string Description {
			get {
				return Formatter.Description;
			}
		}

		/// <summary>
		/// Gets the type of the formatter.
		/// </summary>
		public FormatterTypes FieldFormatterType {
			get {
				return Formatter.FieldFormatterType;
			}
		}

		/// <summary>
		/// Execute the formatter on a document and extration field.
		/// Either for formatting during extraction or formatting during styling.
		/// </summary>
		/// <param name="doc">The document with all the applicationated fields.</param>
		/// <param name="field">The extraction field to format.</param>
		/// <returns>The resulting value.</returns>
		public string Execute(SCDocument doc, SCExtractionResult field) {
			// This always runs as Server, with index 0, a progress object nobody reads and a token
			// that never cancels, so a script cannot stop a slow formatter.
			return Formatter.Execute(doc.Document, field.ExtractionResult, 0, new Progress<ProgressMessage>(), new CancellationToken(), CECommon.SrcApplications.Server);
		}

		/// <summary>
		/// Formats a string value.
		/// </summary>
		/// <param name="value">The value to format.</param>
		/// <returns>The resulting value.</returns>
		public string FormatValue(string value) {
			// Progress and message callbacks are discarded, and the token can never be cancelled.
			return Formatter.FormatValue(value, p => { }, p => { }, new CancellationToken(), CECommon.SrcApplications.Server);
		}

	}
}
