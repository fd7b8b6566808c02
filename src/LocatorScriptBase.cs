using System.Collections.Generic;
using System.Linq;

namespace RenroRex
{
    /// <summary>
    /// Base class for scripting locators.
    /// </summary>
    public abstract class LocatorScriptBase : ScriptBase
    {
        /// <summary>
        /// Executes locator from the locator search path. 
        /// </summary>
        /// <param name="targetText">Up to 5 strings to search for.</param>
        /// <param name="files">A list of documents to search in.</param>
        /// <param name="ignorePageRestrictions">If true, the locator will search in all pages in the list of SCDocuments.</param>
        /// <param name="fileCriteria">Only valid if the list of files is empty. Specifies the criteria for why the files are not included.</param>
        public abstract List<SCAlternative> Execute(List<string> targetText, List<SCDocument> files, bool ignorePageRestrictions, string fileCriteria);
    }
}
