using System.Linq;

namespace RenroRex
{
    /// <summary>
    /// Sets activity pre-execute conditions from script.
    /// </summary>  
    public abstract class ActivityConditionScriptBase : ScriptBase
    {
        /// <summary>
        /// The name of the activity is immutable. It is set
        /// before calling CanExecuteDocument(SCDocument document)
        /// </summary>
        public string ActivityName { get; set; }

        /// <summary>
        /// The name of the profile is immutable. It is set
        /// before calling CanExecuteDocument(SCDocument document)
        /// </summary>
        public string ProfileName { get; set; }

        /// <summary>
        /// Called for every document before execution of the activity.
        /// </summary>
        public virtual bool CanExecuteDocument(SCDocument document)
        {
            // Returning true lets every document run. Overrides return false to skip the activity
            // for a given document.
            return true;
        }
    }
}
