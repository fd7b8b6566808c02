using System.Linq;

namespace RenroRex
{
    /// <summary>
    /// Base class for scripting CESelectionlist.
    /// Methods inside this class are called at specific times during CESelectionList extraction and used in case CESelectionList is configured to execute Script for extraction.
    /// Note that ScriptError activities are not called from within this script, as raising an exception from Selectionlist will cause it to interrupt without returning results.
    /// Instead it's recommended to implement any interaction with remote databases from a separate Script Database object and this class should only contain methods 
    /// for post-processing data that have been retrieved beforehand. Ex. a Script Activity• queries a remote database before the scanning begins and puts the retrieved data into the properties dictionary to share it,
    /// • and this script uses that information for identifying company names in the document, such as finding "AA Accounting Incorporated" but not "Accounting Incorporated" with an internal list of known names.
    /// This would of course only work for batch classes that are used for one supplier, else the properties could just be used for finding a company name.
    /// </summary>
    public abstract class SelectionListScriptBase : ScriptBase
    {
        /// <summary>
        /// This method is called whenever a CESelectionlist extraction method is completed.
        /// </summary>
        /// <param name="document">The document in which the search is executed.</param>
        /// <param name="result">The search result.</param>
        public virtual void Document_AfterClassify(SCDocument document, SCSelectionListResult result)
        {
        }
    }
}
