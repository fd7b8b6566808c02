using System.Linq;
using CECommon.Interfaces;

namespace RenroRex
{
    /// <summary>
    /// Casts with "as", so using this on a locator that is not a function file locator throws
    /// NullReferenceException rather than InvalidCastException.
    /// </summary>
    public class SCLocatorFunctionFile : SCLocator
    {
        /// <summary>
        /// The path of the root function file, can be a full path or within the Admin helper folder
        /// </summary>
        public string RootFolder
        {
            get => (Locator as IFunctionFileLocator).RootFolder;
            set => (Locator as IFunctionFileLocator).RootFolder = value;
        }

        /// <summary>
        /// A collection of results of the function file found in the extraction
        /// </summary>
        public System.Collections.Generic.IReadOnlyCollection<SCLocatorFunctionFileResult> Results => ((Locator as IFunctionFileLocator).Results.Select(p => new SCLocatorFunctionFileResult() { Result = p})).ToList().AsReadOnly();
    }
}
