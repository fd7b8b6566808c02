using CECommon.Interfaces;

namespace RenroRex
{
    /// <summary>
    /// Read-only view of one function file result. Result must be set before any property is read.
    /// </summary>
    public class SCLocatorFunctionFileResult
    {
        internal IFunctionFileLocatorResult Result;

        /// <summary>
        /// The type of the extraction result in the function file
        /// </summary>
        public string Type => Result.Type;

        /// <summary>
        /// The subtype of the extraction result in the function file
        /// </summary>
        public string SubType => Result.SubType;

        /// <summary>
        /// The conditions of the extraction result in the function file
        /// </summary>
        public string ConditionString => Result.ConditionString;

        /// <summary>
        /// The actionset of the extraction result in the function file
        /// </summary>
        public string ActionSet => Result.ActionSet;
    }
}
