using System.Collections.Generic;

namespace RenroRex
{
    /// <summary>
    /// Base class for scripting file import
    /// </summary>
    public abstract class FileImportScriptBase : ScriptBase
    {
        /// <summary>
        /// Called by File Import 2 when it needs a list of folders and files to import. import.
        /// </summary>
        /// <param name="folder">The folder to parse.</param>
        /// <returns>Return a list of SCFileImportBatch to import.</returns>
        public abstract List<SCFileImportBatch> ImportFiles(string folder);
    }
}
