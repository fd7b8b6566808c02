using System;
using System.Collections.Generic;

namespace RenroRex
{
    /// <summary>
    /// Base class for scripting an error activity.
    /// </summary>  
    public abstract class ActivityErrorScriptBase : ScriptBase
    {
        /// <summary>
        /// Function for formatting the text as a path (automatically replacing : / and \ with - or _).
        /// </summary>
        public Func<string, string> GetValueAsPath = null;
        /// <summary>
        /// Function for formatting the text as regular text (replacing newlines and tabs with space).
        /// </summary>
        public Func<string, string> GetValueAsText = null;

        /// <summary>
        /// The method is called when an error occurs during the execution of any activity.
        /// </summary>
        /// <param name="batch">The active process being executed in.</param>
        /// <param name="properties">The script function specific properties.</param>
        /// <param name="srcActivityName">The name of the activity where the error occurred.</param>
        /// <param name="srcProfileName">The profile name of the activity where the error occurred.</param>
        /// <param name="ex">The exception raised.</param>
        /// <param name="isGlobalError">Is the error considered a global error, like database or script error?</param>
        /// <returns>Return true if the error has been handled, false if not.</returns>
        public abstract bool ExecuteOnError(SCProcess batch, Dictionary<string, string> properties, string srcActivityName, string srcProfileName, Exception ex, bool isGlobalError);
    }
}
