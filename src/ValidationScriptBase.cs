using CECommon;
using System;
using System.Collections.Generic;
using System.Linq;

namespace RenroRex
{
    /// <summary>
    /// This class is the base class for creating validation scripts.
    /// The methods inside this class are called at specific times during validation.
    /// </summary>
    public abstract class ValidationScriptBase : ScriptBase
    {
        #region event methods
        /// <summary>
        /// This method can be overridden to perform action when an ActionButton_Clicked event occurs.
        /// ActionButtons are created using scripting when the Edit_CreateActionButtons method is called. The button is removed if the window is closed or when the Edit_DeleteActionButtons method is called.
        /// </summary>
        /// <param name="batch">The batch to which the script should apply.</param>
        /// <param name="document">The current selected document in the form being modified or zoomed.</param>
        /// <param name="buttonName">The name of the clicked ActionButton.</param>
        public virtual void ActionButton_Clicked(SCProcess batch, SCDocument document, string buttonName)
        {
        }

        /// <summary>
        /// This method is called before a combobox is opened and will populate the list of items.
        /// </summary>
        /// <param name="document">The zoomed document.</param>
        /// <param name="comboboxName">The name of the combobox.</param>
        /// <param name="comboboxItems">List of items to populate the combobox with.</param>
        public virtual void ComboBox_BeforeDropDown(SCDocument document, string comboboxName, List<SCValidationListItem> comboboxItems)
        {
        }

        /// <summary>
        /// This method is called just when the user clicks OK button.
        /// </summary>
        /// <param name="document">The zoomed document.</param>
        /// <param name="buttonName">The name of the zoomed button.</param>
        public virtual void Button_Clicked(SCDocument document, string buttonName)
        {
        }

        /// <summary>
        /// This method is called just after a batch has been loaded for validation, but before any documents are loaded into the validation module.
        /// This method is called even if there are no documents in the batch.
        /// </summary>
        public virtual void Document_Loaded(SCDocument document)
        {
        }

        /// <summary>
        /// This method is called just before a document has been saved. It can be used to warn the user of possible errors in the document.
        /// </summary>
        /// <param name="document">The document about to be saved.</param>
        /// <returns>Return true if the document has validation errors, return false if ok.</returns>
        public virtual bool Document_Validated(SCDocument document)
        {
            // Returning false means the document has no validation errors, so an unoverridden
            // script never blocks a save.
            return false; // default when override is not used
        }

        /// <summary>
        /// This method is called after one or several fields were modified or after zoomed/extrapolated fields are confirmed or cleared.
        /// </summary>
        /// <param name="document">The current selected document in the form being modified or zoomed.</param>
        /// <param name="field">The clicked extraction result.</param>
        public virtual void Field_AfterChanged(SCDocument document, SCExtractionResult field)
        {
        }

        /// <summary>
        /// This script is called after a user has made a change to a field (not including alternative selection) in a tablerow.
        /// </summary>
        /// <param name="document">The current selected document in the form being modified or zoomed.</param>
        /// <param name="field">The changed field</param>
        /// <param name="rowIndex">The set index of the changed row. SC.NumberOfTableRows returns how many rows are in a table.</param>
        public virtual void TableCell_AfterChanged(SCDocument document, SCExtractionResult field, int rowIndex)
        {
        }

        /// <summary>
        /// This method is called just after a lookup dialog window is closed.
        /// </summary>
        /// <param name="document">The zoomed document.</param>
        /// <param name="dialogName">The name of the lookup dialog.</param>
        /// <param name="result">The lookup result object containing the value the user selected.</param>
        public virtual void LookupDialog_Closed(SCDocument document, string dialogName, SCLookupResult result)
        {
        }

        /// <summary>
        /// This method is called right after a batch has been loaded into the form.
        /// </summary>
        /// <param name="batch">The batch which has been loaded.</param>
        public virtual void Batch_Loaded(SCProcess batch)
        {
        }

        /// <summary>
        /// This method is called before a document has been reclassified. Type and field extraction results have not been updated yet.
        /// </summary>
        /// <param name="document">The document that is going to be modified.</param>
        /// <param name="newType">The new document type. </param>
        /// <param name="cancel">Cancel the re classification of the document.</param>
        public virtual void Document_BeforeReclassified(SCDocument document, string newType, ref bool cancel)
        {
        }

        /// <summary>
        /// This method is called after a document has been reclassified. Type and field extraction results have been updated.
        /// </summary>
        /// <param name="document">The document that has been modified.</param>
        /// <param name="oldType">The old document type.</param>
        public virtual void Document_AfterReclassified(SCDocument document, string oldType)
        {
        }

        /// <summary>
        /// This method is called after a document has been split. Type and field extraction results have not been updated yet. The original objectname for the split document can be found in SCDocument.SourceName
        /// </summary>
        /// <param name="newDocument">The new split document.</param>
        /// <param name="oldDocument">The document that was modified during the split.</param>
        /// <param name="isClear">True if the documents were split due to the AClear method in SCScript</param>
        public virtual void Document_AfterSplit(SCDocument newDocument, SCDocument oldDocument, bool isClear)
        {
        }

        /// <summary>
        /// This method is called after the batch has been closed and all documents have been saved. The batch is now being sent to the next layer in the batch flow.
        /// </summary>
        /// <param name="batch">The batch which is closed.</param>
        /// <param name="state">The state is the state the batch will have in the next layer.</param>
        public virtual void Batch_Closed(SCProcess batch, SCProcessStates state)
        {
        }

        /// <summary>
        /// The script is called after alternatives have been assigned using Field_Extraction.
        /// </summary>
        /// <param name="document">The zoomed document.</param>
        /// <param name="assignedAlternatives">The alternatives that have been assigned using the Field_Extraction method, prior to the OnAfterAssigned call.</param>
        /// <param name="result">The result before the alternative was assigned.</param>
        public virtual void Field_AfterAssigned(SCDocument document, List<SCAlternative> assignedAlternatives, SCExtractionResult result)
        {
        }

        /// <summary>
        /// The script is called after an alternative has been extrapolated to a table cell using Field_Extrapolate.
        /// </summary>
        /// <param name="document">The zoomed document.</param>
        /// <param name="addedAlternatives">The added alternatives identified using the Field_Extrapolate method, prior to the OnAfterExtrapolate call.</param>
        /// <param name="result">The result after the alternative was added.</param>
        public virtual void Field_AfterExtrapolate(SCDocument document, List<SCAlternative> addedAlternatives, SCExtractionResult result)
        {
        }

        /// <summary>
        /// This method is called after one or several fields were modified with either method from the list Field_Delete, Field_Clear or Field_DeleteAll.
        /// </summary>
        /// <param name="document">The current selected document in the form being modified or zoomed.</param>
        /// <param name="removedAlternatives">The removed alternatives identified using the Field_Delete and Field_DeleteAll methods, prior to the OnAfterFieldsDeleted call.</param>
        /// <param name="result">The extraction result containing the remaining alternatives and the extracted value.</param>
        public virtual void Fields_AfterDeleted(SCDocument document, List<SCAlternative> removedAlternatives, SCExtractionResult result)
        {
        }

        /// <summary>
        /// This method is called after one or several fields in a document are confirmed using Edit_Confirm method.
        /// </summary>
        /// <param name="document">The current selected document in the form being modified or zoomed.</param>
        /// <param name="confirmedAlternatives">The confirmed alternatives using the Edit_Confirm method, prior to the OnAfterFieldsConfirmed call.</param>
        /// <param name="result">The extraction result containing the remaining alternatives and the confirmed value.</param>
        public virtual void Fields_AfterConfirmed(SCDocument document, List<SCAlternative> confirmedAlternatives, SCExtractionResult result)
        {
        }

        /// <summary>
        /// This method is called before alternatives are about to be merged using Field_MergeResult method.
        /// </summary>
        /// <param name="document">The current selected document in the form being modified or zoomed.</param>
        /// <param name="alternativesToMerge">The identified alternatives to merge with the extraction value, prior to the OnBeforeFieldsMerge call.</param>
        public virtual void Fields_BeforeMerge(SCDocument document, List<KeyValuePair<SCAlternative, string>> alternativesToMerge)
        {
        }

        /// <summary>
        /// This method is called after alternatives have been merged using Field_MergeResult method.
        /// </summary>
        /// <param name="document">The current selected document in the form being modified or zoomed.</param>
        /// <param name="mergedAlternatives">The merged alternatives using the Field_MergeResult method, prior to the OnAfterFieldsMerge call.</param>
        /// <param name="mergeResult">The extraction result containing the remaining alternatives and the merged value.</param>
        public virtual void Fields_AfterMerge(SCDocument document, List<SCAlternative> mergedAlternatives, SCAlternative mergeResult)
        {
        }
        #endregion event methods
    }
}
