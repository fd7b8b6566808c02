namespace RenroRex
{
    /// <summary>
    /// Base class for scripting conversion.
    /// </summary>  
    public abstract class ConversionScriptBase : ScriptBase
    {

        /// <summary>
        /// Method being called when the document is going to be converted. 
        /// </summary>
        /// <param name="fileName">The current file name.</param>
        /// <param name="newFileName">A suggested new path and file name for the converted document.</param>
        /// <returns>Returns the path and file name of the converted document.</returns>
        public abstract string ConvertFile(string fileName, string newFileName);
    }
}
