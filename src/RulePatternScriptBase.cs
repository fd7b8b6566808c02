namespace RenroRex
{
    /// <summary>
    /// Base class for scripting type rule patterns.
    /// </summary>
    public abstract class RulePatternScriptBase : ScriptBase
    {
        /// <summary>
        /// Method is called when identifying type for an imported document.
        /// </summary>
        /// <param name="info">The info to match.</param>
        public abstract bool IsMatch(SCIImportInfo info);
    }

}
