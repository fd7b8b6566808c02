namespace RenroRex
{
    /// <summary>
    /// Base class for scripting custom validations.
    /// </summary>
    public abstract class ValidationRuleScriptBase : ScriptBase
    {
        /// <summary>
        /// Method is called when the field is assigned (Zoomed in Capture Navigator, CaptureExpressBasic or ChooseExpress) or during batch validate on old batches.
        /// </summary>
        /// <param name="document">The current document.</param>
        /// <param name="result">The current field extraction result.</param>
        public abstract ValidationRuleResult Validate(SCDocument document, SCExtractionResult result);
    }
}
