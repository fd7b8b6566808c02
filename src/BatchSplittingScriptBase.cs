using System.Collections.Generic;

namespace RenroRex
{
    /// <summary>
    /// Base class for scripting batch splitting.
    /// </summary>
    public abstract class BatchSplittingScriptBase : ScriptBase
    {
        /// <summary>
        /// This method is called as one of the first actions of Batch Import after mediums have been imported, but prior to image enhancement and OCR. 
        /// Only functions that operates directly on mediums can be used, like ScanRow or JoinMediums.
        /// </summary>
        public abstract List<List<SCDocument>> SplitBatch(SCProcess batch);
    }
}
