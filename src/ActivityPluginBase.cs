using CECommon.Interfaces;
using CECommon.Settings;
using System;
using System.Linq;

namespace RenroRex
{
    /// <summary>
    /// Base class for scripting a Capture Express activity. 
    /// </summary>
    public abstract class ActivityPluginBase : ScriptBase, IActivity, IDisposable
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
        /// <param name="settings">The current settings being executed in.</param>
        public abstract bool Execute(SCProcess batch, SettingsProfile settings);

        /// <summary>
        /// The host's call: wraps the host's process in an SCProcess, sets it as Batch and runs
        /// the abstract overload that derived plugins implement.
        /// </summary>
        public bool Execute(IDocumentProcess docProcess, SettingsProfile settings, IFieldPopulator pop)
        {
            var batch = new SCProcess();
            batch.Initialize(docProcess);
            Batch = batch;
            return Execute(batch, settings);
        }
        /// <summary>
        /// The plugin holds nothing to release.
        /// </summary>
        public void Dispose()
        {
        }
    }
}
