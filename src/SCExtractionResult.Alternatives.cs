using CECommon.Interfaces;
using System.Collections.Generic;
using System.Linq;

namespace RenroRex {
	/// <summary>
	/// Wraps one extraction result for scripts. Every member reads or writes the wrapped result
	/// directly, so changes made here change the live result.
	/// </summary>
	public partial class SCExtractionResult {

		/// <summary>
		/// The wrapped alternative, read as the extraction result it holds.
		/// </summary>
		internal IExtractionResult ExtractionResult { get => Alternative as IExtractionResult; set => Alternative = value; }

		public void Initialize(object o) {
			// A soft cast: an object that is not an IExtractionResult leaves the wrapper null, and
			// members then throw on first use.
			ExtractionResult = (o as IExtractionResult);
		}

		#region Public members

		/// <summary>
		/// Field alternatives or candidates.
		/// </summary>
		public IReadOnlyCollection<SCAlternative> Alternatives {
			get {
				// Each read builds new wrappers over the same alternatives. The list itself is a
				// copy, but changes to an alternative reach the result.
				return ExtractionResult.Alternatives.Select(p => new SCAlternative() { Alternative = p }).ToList().AsReadOnly();
			}
		}

		/// <summary>
		/// Adds an alternative to the field.
		/// </summary>
		/// <param name="alternative">The alternative to add.</param>
		public void AddAlternative(SCAlternative alternative) {
			if (alternative != null) {
				ExtractionResult.Alternatives.Add(alternative.Alternative);
				// Inheriting after the add lets the new alternative take its properties from the
				// result it now belongs to.
				alternative.Alternative.InheritPropertiesFromResult(ExtractionResult);
			}
		}

		/// <summary>
		/// Adds an alternative at a defined position in the alternatives collection.
		/// </summary>
		/// <param name="alternative">The alternative to add.</param>
		/// <param name="index">The position in the collection.</param>
		public void InsertAlternative(SCAlternative alternative, int index) {
			if (alternative != null) {
				// Insert follows List rules: index may equal Count to append, and anything outside
				// 0..Count throws.
				ExtractionResult.Alternatives.Insert(index, alternative.Alternative);
				alternative.Alternative.InheritPropertiesFromResult(ExtractionResult);
			}
		}

		/// <summary>
		/// Removes an alternative from the alternatives and adds a dummy if needed.
		/// </summary>
		/// <param name="index">The position in the collection.</param>
		public void RemoveAlternative(int index) {
			ExtractionResult.Alternatives.RemoveAt(index);
			// The result is kept with at least one alternative, so removing the last one puts an
			// empty one back.
			if (!ExtractionResult.Alternatives.Any()) {
				ExtractionResult.Alternatives.Add(new CECommon.Structures.Alternative());
			}
		}

		/// <summary>
		/// Clears all alternatives and adds a dummy if needed.
		/// </summary>
		/// <param name="addDummy">Determines whether to add a dummy alternative after clearing.</param>
		public void ClearAlternatives(bool addDummy = true) {
			if (addDummy) {
				CECommon.Structures.Alternative alt = new CECommon.Structures.Alternative();
				// Properties are copied before Clear, so the replacement alternative keeps the
				// result's settings.
				alt.InheritPropertiesFromResult(ExtractionResult);
				ExtractionResult.Alternatives.Clear();
				ExtractionResult.Alternatives.Add(alt);
			} else {
				ExtractionResult.Alternatives.Clear();
			}
		}

		/// <summary>
		/// The error description for a field if it has valiation errors.
		/// </summary>
		public string ErrDescription {
			get {
				return ExtractionResult.ErrDescription;
			}
		}

		/// <summary>
		/// The extraction field of a result.
		/// </summary>
		public SCExtractionField ExtractionField {
			get {
				return new SCExtractionField() {
					ExtractionField = ExtractionResult.ExtractionField
				};
			}
		}

		/// <summary>
		/// Determines whether an extraction error occured.
		/// </summary>
		public bool IsExtractionError {
			get {
				return ExtractionResult.IsExtractionError;
			}
		}

		/// <summary>
		/// Determines whether to confirm the validation result.
		/// </summary>
		public bool IsValidationConfirmed {
			get {
				return ExtractionResult.IsValidationConfirmed;
			}
			set {
				ExtractionResult.IsValidationConfirmed = value;
			}
		}

		/// <summary>
		/// Determines whether a result can be automatically assigned if alternatives exists.
		/// </summary>
		public bool IsValidationAssignable {
			get {
				return ExtractionResult.IsValidationAssignable;
			}
			set {
				ExtractionResult.IsValidationAssignable = value;
			}
		}

		/// <summary>
		/// Determines whether the value is forced during validation and set to a single valid alternative.
		/// </summary>
		public bool IsValidationForced {
			get {
				return ExtractionResult.IsValidationForced;
			}
		}

		/// <summary>
		/// Determines whether the value was not manipulated during validation.
		/// </summary>
		public bool IsValidationAlwaysValid {
			get {
				return ExtractionResult.IsValidationAlwaysValid;
			}
		}

		/// <summary>
		/// Determines whether the value was changed during validation.
		/// </summary>
		public bool IsValidationModified {
			get {
				return ExtractionResult.IsValidationModified;
			}
			set {
				ExtractionResult.IsValidationModified = value;
			}
		}

		/// <summary>
		/// Determines whether the value is valid during validation.
		/// </summary>
		public bool IsValidationValid {
			get {
				return ExtractionResult.IsValidationValid;
			}
		}

		/// <summary>
		/// Determines whether the validation of the field might prevent automatic extraction from
		/// overwriting the value of the field during validation.
		/// </summary>
		public bool IsValidationFieldRequired {
			get {
				return ExtractionResult.IsValidationFieldRequired;
			}
		}

		/// <summary>
		/// Determines whether the content of the field is not required and might be ignored during validation.
		/// </summary>
		public bool IsValidationFieldIgnored {
			get {
				return ExtractionResult.IsValidationFieldIgnored;
			}
			set {
				ExtractionResult.IsValidationFieldIgnored = value;
			}
		}

		/// <summary>
		/// Determines whether the content of the field requires a refresh during validation.
		/// </summary>
		public bool IsValidationFieldRefreshRequired {
			get {
				return ExtractionResult.IsValidationFieldRefreshRequired;
			}
			set {
				ExtractionResult.IsValidationFieldRefreshRequired = value;
			}
		}

		/// <summary>
		/// The minimum required upper confidence.
		/// </summary>
		public int ValidationMinConfidenceUpper {
			get {
				return ExtractionResult.ValidationMinConfidenceUpper;
			}
			set {
				ExtractionResult.ValidationMinConfidenceUpper = value;
			}
		}

		/// <summary>
		/// The minimum required lower confidenc.
		/// </summary>
		public int ValidationMinConfidenceLower {
			get {
				return ExtractionResult.ValidationMinConfidenceLower;
			}
			set {
				ExtractionResult.ValidationMinConfidenceLower = value;
			}
		}

		/// <summary>
		/// The value of the result.
		/// </summary>
		public string Value {
			get {
				return ExtractionResult.Value;
			}
		}

		/// <summary>
		/// The display value of the result.
		/// </summary>
		public string DisplayValue {
			get {
				return ExtractionResult.DisplayValue;
			}
		}

		/// <summary>
		/// Gets the value of the field as boolean.
		/// </summary>
		public bool BoolValue {
			get {
				// Null, blank, "0" and "False" in any case give false; any other text gives true.
				if (
					!string.IsNullOrWhiteSpace(ExtractionResult.Value) &&
					!ExtractionResult.Value.Equals("0") &&
					!ExtractionResult.Value.Equals(bool.FalseString, StringComparison.OrdinalIgnoreCase)) {
					return true;
				} else {
					return false;
				}
			}
		}

		/// <summary>
		/// Set a result value.
		/// </summary>
		/// <param name="value">The new value.</param>
		/// <param name="resetAlternatives">Determines whether to reset and clear all alternatives for this result.</param>
		/// <param name="clearZones">Determines whether to clear zones for this result (Do not use full for partly updates).</param>
		/// <param name="isModified">Determines whether to set the modification flag on the result.</param>
		/// <param name="isValid">Determines whether to set the validation flag on the result.</param>
		/// <param name="displayValue">The display value to set on the first alternative.</param>
		public void SetValue(string value, bool resetAlternatives = false, bool clearZones = false, bool isModified = false, bool isValid = true, string displayValue = "") {
			if (resetAlternatives) {
				// With resetAlternatives, the value goes to the result itself and the display
				// value to the first alternative. First() throws when there are no alternatives.
				ExtractionResult.Value = value;
				ExtractionResult.Alternatives.First().DisplayValue = displayValue;
			} else {
				// Without a reset, a single alternative is overwritten, so a result with several
				// candidates is refused rather than losing all but one.
				if (ExtractionResult.Alternatives.Count > 1) {
					throw new CECommon.ScriptException("SetValue cannot be used when field contains multiple alternatives.");
				}
				if (!ExtractionResult.Alternatives.Any()) {
					CECommon.Structures.Alternative alt = new CECommon.Structures.Alternative();
					alt.InheritPropertiesFromResult(ExtractionResult);
					ExtractionResult.Alternatives.Add(alt);
				}
				ExtractionResult.Alternatives.First().Value = value;
				ExtractionResult.Alternatives.First().DisplayValue = displayValue;
			}
			if (clearZones) {
				// Clearing the line removes the zone and position that tied the value to
				// recognised text.
				ExtractionResult.Alternatives.First().Line = null;
			}
			// isValid false marks every alternative invalid. isValid true sets only those that
			// already carry a rule result, so unchecked ones stay null.
			foreach (IAlternative alt in ExtractionResult.Alternatives.Where(p => !isValid || p.IsValidationRuleValid != null)) {
				alt.IsValidationRuleValid = isValid;
			}
			foreach (IAlternative alt in ExtractionResult.Alternatives) {
				alt.IsValidationModified = isModified;
			}
		}

		/// <summary>
		/// Sets an alternative.
		/// </summary>
		/// <param name="alternative">The alternative to set.</param>
		/// <param name="resetAlternatives">Determines whether to reset all alternatives.</param>
		/// <param name="clearZones">Determines whether to clear zones for the alternative (Do not use full for partly updates).</param>
		/// <param name="isModified">Determines whether to set the modification flag on the alternative.</param>
		/// <param name="isValid">Determines whether to set the validation flag on the alternative.</param>
		public void SetAlternative(SCAlternative alternative, bool resetAlternatives = false, bool clearZones = false, bool isModified = false, bool isValid = true) {
			if (alternative == null) {
				throw new CECommon.ScriptException("SetAlternative : alternative cannot be null");
			}
			// Properties are inherited before the alternative is placed, so it matches the result
			// in both branches.
			alternative.Alternative.InheritPropertiesFromResult(ExtractionResult);
			if (resetAlternatives) {
				ExtractionResult.Alternatives.Clear();
				ExtractionResult.Alternatives.Add(alternative.Alternative);
			} else {
				if (ExtractionResult.Alternatives.Count > 1) {
					throw new CECommon.ScriptException("SetAlternative cannot be used when field contains multiple alternatives.");
				}
				if (!ExtractionResult.Alternatives.Any()) {
					// On an empty list this adds the alternative, and the next line then assigns
					// it again to the same slot.
					ExtractionResult.Alternatives.Add(alternative.Alternative);
				}
				ExtractionResult.Alternatives[0] = alternative.Alternative;
			}
			if (clearZones) {
				ExtractionResult.Alternatives.First().Line = null;
			}
			// As in SetValue, isValid false marks every alternative invalid.
			foreach (IAlternative alt in ExtractionResult.Alternatives.Where(p => !isValid || p.IsValidationRuleValid != null)) {
				alt.IsValidationRuleValid = isValid;
			}
			foreach (IAlternative alt in ExtractionResult.Alternatives) {
				alt.IsValidationModified = isModified;
			}
		}

		/// <summary>
		/// Merges multiple alternatives into one alternative.
		/// </summary>
		/// <param name="alternatives">The alternatives to merge.</param>
		/// <returns>The merged alternative.</returns>
		public SCAlternative MergeAlternatives(List<SCAlternative> alternatives) {
			// Alternatives without a line are skipped. If none is left, the Min call below throws.
			List<IAlternative> alts = alternatives.Where(p => p.Alternative.Line != null).Select(p => p.Alternative).ToList();

			// The bounding box below is computed only for alternatives on the same medium and
			// page.
			if (alts.Any(p => p.MediaIndex != alts[0].MediaIndex || p.PageIndex != alts[0].PageIndex)) {
				throw new System.Exception("MergeAlternatives requires all alternatives to belong to the same medium and page");
			}

			// Build the new alternative
			double left = alts.Min(p => p.Line.Left);
			double top = alts.Min(p => p.Line.Top);
			double right = alts.Max(p => p.Line.Right);
			double bottom = alts.Max(p => p.Line.Bottom);

			// The first alternative with a line is changed in place and becomes the merge result,
			// so its old words are lost.
			IAlternative mergedAlt = alts.First();
			if (alts.Any(p => p.Line.Top != top || p.Line.Bottom != bottom)) {
				// Prevent zone inspector from shrinking zones in mixed Y alternatives
				mergedAlt.ForcePreventZoneRemovalShrink = true;
			}

			// Get all words in the alternatives
			List<CECommon.Structures.OcrWord> words = new List<CECommon.Structures.OcrWord>();
			foreach (IAlternative alt in alts) {
				foreach (CECommon.Structures.OcrWord word in alt.Line.Words) {
					if (!words.Contains(word)) {
						// A word is also skipped when another word has the same left, right and
						// top, so overlapping duplicates count once.
						if (!words.Any(p => p.Left == word.Left && p.Right == word.Right && p.Top == word.Top)) {
							words.Add(word);
						}
					}
				}
			}

			// Add the invented word.
			words = words.OrderBy(p => p.Top).ThenBy(p => p.Left).ToList();
			string newText = string.Join(" ", words.Select(p => p.Text));
			// The single new word covers the union box. Example: lines 10–50 and 60–90 wide give
			// Left 10 and Width 80.
			CECommon.Structures.OcrWord newWord = new CECommon.Structures.OcrWord() {
				Top = top,
				Left = left,
				Width = right - left,
				Height = bottom - top,
				Confidence = 100,
				PageIndex = mergedAlt.PageIndex,
				Text = newText
			};

			mergedAlt.Line.Words.Clear();
			mergedAlt.Line.Words.Add(newWord);
			mergedAlt.Value = newText;

			// This returns the caller's wrapper that holds the merged alternative, not a new
			// wrapper.
			return alternatives.First(p => p.Alternative == mergedAlt);
		}

		#endregion

	}
}
