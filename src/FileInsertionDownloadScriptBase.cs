using System.Linq;

namespace RenroRex
{
    /// <summary>
    /// Base class for scripting File insertion download.
    /// </summary>  
    public abstract class FileInsertionDownloadScriptBase : ScriptBase
    {
        /// <summary>
        /// Method called for each document when inserting a document from a specific source into the Batch Input folder.
        /// </summary>
        /// <param name="uri"> The uri.</param>
        /// <returns>Return a the full path of the local document.</returns>
        public abstract string DownloadFile(string uri, string internalPath);
    }
}
