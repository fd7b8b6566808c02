using System;
using System.Collections.Generic;
using System.Linq;

namespace RenroRex
{
    /// <summary>
    /// Base class for scripting an activity form CaptureExpressFlow. 
    /// </summary>
    public abstract class ActivityScriptBase : ScriptBase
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
        /// Method being called when the activity is executed. 
        /// The method have access to methods from the ScriptBase class.
        /// </summary>
        /// <param name="batch">The active process being executed in.</param>
        /// <param name="properties">The properties of the activity script method.</param>
        public abstract bool Execute(SCProcess batch, Dictionary<string, string> properties);
    }
}
