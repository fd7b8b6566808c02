using System;
using System.Collections.Generic;

namespace RenroRex
{
    /// <summary>
    /// Base class for scripting type classifications.
    /// By overriding the method the script will be used inside the Type classification.
    /// </summary>
    public abstract class ClassificationScriptBase : ScriptBase
    {
        /// <summary>
        /// Method is called when identifying type for an imported document.
        /// </summary>
        /// <param name="document">The document to classify.</param>
        /// <param name="documentTypes">The list of document types to classify against.</param>
        /// <returns>A list containing the name of valid types for the given document.</returns>
        public virtual List<string> Classify(SCDocument document, List<string> documentTypes)
        {
            // Returns null rather than an empty list when not overridden, so callers must treat
            // null as "no classification result".
            return null;
        }
    }
}
