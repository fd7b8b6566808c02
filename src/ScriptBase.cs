using CECommon.Interfaces;
using System;
using System.Linq;
using System.Threading;

namespace RenroRex
{
    /// <summary>
    /// Base class for scripting, contains common members used in all scripting base classes.
    /// This class should not be inherited from, use the more specific base classes.
    /// </summary>
    public abstract class ScriptBase
    {
        /// <summary>
        /// This property contains the cancellationtoken when available.
        /// The property should be controlled by all scripts that support cancellationtoken.
        /// </summary>
        public CancellationToken CancellationToken { get; set; }

        /// <summary>
        /// The source application that is executing the script
        /// </summary>
        public SourceApplications SourceApplication { get; set; }

        /// <summary>
        /// The current batch process. Warning, this property is null in some instances, if null call SCApplication.BatchProcess
        /// </summary>
        public SCProcess Batch { get; set; }

        /// <summary>
        /// Create message in the Batch log
        /// </summary>
        public Action<string> LogMsg = null;

        /// <summary>
        /// Create message in the Batch log
        /// </summary>
        public Action<string> LogInfo = null;

        /// <summary>
        /// Returns True or false if the user has the specified claim.
        /// </summary>
        public Func<SCClaimTypesGeneral, bool> HasGeneralClaim = null;

        /// <summary>
        /// Like the other members here, this is set by the host before the script runs and is not
        /// filled in by this class.
        /// </summary>
        public string CurrentUser { get; set; }
    }
}
