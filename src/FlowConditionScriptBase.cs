using System.Linq;

namespace RenroRex
{
    /// <summary>
    /// Sets activity pre-execute conditions from script.
    /// </summary>  
    public abstract class FlowConditionScriptBase : ScriptBase
    {
        /// <summary>
        /// The name of the flow condition
        /// </summary>
        public string ConditionName { get; set; }
        /// <summary>
        /// The name of the route name if applicapble
        /// </summary>
        public string RouteName { get; set; }

        /// <summary>
        /// Called for every document before execution of the route or after a step.
        /// </summary>
        public abstract bool CanExecuteActivity(SCProcess batch);
    }
}
