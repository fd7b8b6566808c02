namespace RenroRex
{
    /// <summary>
    /// Base class for scripting field formatters.
    /// </summary>
    public abstract class FieldFormatterScriptBase : ScriptBase
    {
        /// <summary>
        /// Format the field value when the field is extracted.
        /// </summary>
        /// <param name="value">The field value.</param>
        public abstract FieldFormatterResult FormatField(string value);
    }
}
