namespace RenroRex
{
    /// <summary>
    /// Extraction base class.
    /// Methods inside this class are called at specific times during batch extraction. Documents in the batch are processed first, then batches.
    /// </summary>
    public abstract class ExtractionScriptBase : ScriptBase
    {
        /// <summary>
        /// This method is called after extraction/zoneselection of a document is completed.
        /// </summary>
        /// <param name="document">The extracted document.</param>
        public virtual void Document_AfterExtract(SCDocument document)
        {
        }

        /// <summary>
        /// This method is called before extraction/zoneselection of a document starts.
        /// </summary>
        /// <param name="document">The document about to be extracted.</param>
        public virtual void Document_BeforeExtract(SCDocument document)
        {
        }

        /// <summary>
        /// This method is called when an extraction or zoneselection of a batch is loaded, before extraction/zoneselection of any documents begins (loading a batch in the Extraction user interface will not execute this method).
        /// </summary>
        /// <param name="batch">The batch being loaded.</param>
        public virtual void Batch_Loaded(SCProcess batch)
        {
        }

        /// <summary>
        /// This method is called after extraction/zoneselection of a batch is completed.
        /// </summary>
        /// <param name="batch">The batch which extraction/zoneselection has been completed.</param>
        public virtual void Batch_Closed(SCProcess batch)
        {
        }
        
        /// <summary>
        /// This method is called whenever a field extraction/zoneselection is completed.
        /// </summary>
        /// <param name="document">The document in which the field is extracted/selected.</param>
        /// <param name="result">The extraction/zoneselection result.</param>
        public virtual void Field_AfterExtract(SCDocument document, SCExtractionResult result)
        {
        }
    }
}
