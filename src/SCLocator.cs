/*
 * Wraps an ILocator held in an internal field and exposes its name, id, type, region and results
 * as script-friendly SC objects. The Alternatives getter turns the locator's stored results into
 * SCAlternative objects. Single-result types give one entry per stored alternative, while
 * multi-field types give one entry per result row, with SubFields holding one named alternative
 * per field. ExecuteOnText and ExecuteOnDocuments run the locator and wrap the list Execute
 * returns; when Execute returns null, they fall back on Alternatives for the multi-field types and
 * throw for the rest. ExecuteOnDocuments loads OCR from export files before the run and clears it
 * afterwards. Every member reads through the Locator field, so it must be set before use.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using CECommon;
using CECommon.Interfaces;
using CECommon.Structures;
using static CECommon.ObjectCopier;
using WorkflowDocument = CECommon.Structures.WorkflowDocument;

namespace RenroRex
{
    public class SCLocator
    {
        /// <summary>
        /// The wrapped locator; it is internal, so only code in this assembly can attach it, and
        /// each property and method here dereferences it.
        /// </summary>
        internal ILocator Locator;
        public string Name => Locator.Name;

        public Guid Id => Locator.Id;

        public LocatorTypes LocatorType => Locator.LocatorType;

        /// <summary>
        /// Each access builds a new SCRegion around the locator's current Region rather than
        /// caching one.
        /// </summary>
        public SCRegion Region => new() { Region = Locator.Region };

        /// <summary>
        /// A collection of Alternatives, when the locator type has more than 1 field, each Alternative will contain a SubFields collection instead, 
        /// each SubField will have a collection of Alternatives itself (and so on and so forth for Alternatives with SubFields, or cast back to a locator class)
        /// </summary>
        public List<SCAlternative> Alternatives
        {
            get
            {
                // A new list is built on every get, so adding to or removing from the returned
                // list does not change the locator.
                List<SCAlternative> alternatives = [];
                switch (Locator.LocatorType)
                {
                    case LocatorTypes.List:
                    case LocatorTypes.Oriented:
                    case LocatorTypes.LineItem:
                    case LocatorTypes.Barcode2D:
                    case LocatorTypes.Generic:
                        // These types have no sub-fields: each stored alternative becomes one
                        // entry, passed through Clone and flagged as validation confirmed.
                        foreach (IAlternative alt in Locator.StoredAlternatives)
                            alternatives.Add(new SCAlternative() {
                                Alternative = Clone(alt as Alternative), IsValidationConfirmed = true
                            });
                        break;
                    case LocatorTypes.Database:
                        IDatabaseLocator database = Locator as IDatabaseLocator;
                        // Each database result row becomes one entry, and the row's confidence is
                        // placed on the parent Alternative.
                        foreach (LocalDbData alt in database!.Results)
                        {
                            SCAlternative result = new() { SubFields = [], Alternative = new Alternative() { Confidence = alt.Confidence }};
                            for (int i = 0; i < alt.Fields.Count; i++)
                            {
                                // The field's first alternative is used; if it has none, one is
                                // built from ResultValue with the row's confidence. For example, a
                                // row with Confidence 80 and a field with no alternatives and
                                // ResultValue "A1" gives a sub-alternative with Value "A1" and
                                // Confidence 80.
                                IAlternative subAlt = alt.Fields[i].Alternatives?.FirstOrDefault() ?? new Alternative() { Value = alt.Fields[i].ResultValue, Confidence = alt.Confidence};
                                // The sub-field name comes from the locator's field list at the
                                // same index, so row fields and locator fields are paired by
                                // position.
                                result.SubFields.Add(new SCAlternativeSubField() {Alternative = new SCAlternative() { Alternative = subAlt }, FieldName = database.Fields[i].Name});

                            }

                            alternatives.Add(result);
                        }
                        break;
                    case LocatorTypes.Table:
                        ITableLocator table = Locator as ITableLocator;
                        // The number of rows is taken from the first field's result count, and
                        // every field is then read at altIndex, so each field needs at least that
                        // many results. For example, two columns with three results each give
                        // three entries of two sub-fields.
                        for (int altIndex = 0; altIndex < table.TableLocatorFields.First().Results.Count; altIndex++)
                        {
                            SCAlternative result = new() {SubFields = []};
                            for (int i = 0; i < table.TableLocatorFields.Count; i++)
                            {
                                result.SubFields.Add(new SCAlternativeSubField() {Alternative = new SCAlternative() { Alternative = Clone(table.TableLocatorFields[i].Results[altIndex] as Alternative) }, FieldName = table.TableLocatorFields[i].Name});
                            }
                            alternatives.Add(result);
                        }

                        break;
                    case LocatorTypes.Zone:
                        IZoneLocator zone = Locator as IZoneLocator;
                        // Same row-by-index layout as Table, except each field's result at
                        // altIndex is itself a collection, and only its first item is taken.
                        for (int altIndex = 0; altIndex < zone.Fields.First().Results.Count; altIndex++)
                        {
                            SCAlternative result = new() { SubFields = [] };
                            for (int i = 0; i < zone.Fields.Count; i++)
                            {
                                result.SubFields.Add(new SCAlternativeSubField() { Alternative = new SCAlternative() { Alternative = Clone(zone.Fields[i].Results[altIndex].FirstOrDefault() as Alternative) }, FieldName = zone.Fields[i].Name });
                            }
                            alternatives.Add(result);
                        }

                        break;
                    case LocatorTypes.Trainable:
                        ITrainableLocator trainable = Locator as ITrainableLocator;
                        // Same layout as Table: the row count comes from the first field, and one
                        // sub-field per field is read at the row index.
                        for (int altIndex = 0; altIndex < trainable.Fields.First().Results.Count; altIndex++)
                        {
                            SCAlternative result = new() { SubFields = [] };
                            for (int i = 0; i < trainable.Fields.Count; i++)
                            {
                                result.SubFields.Add(new SCAlternativeSubField() { Alternative = new SCAlternative() { Alternative = Clone(trainable.Fields[i].Results[altIndex] as Alternative) }, FieldName = trainable.Fields[i].Name });
                            }
                            alternatives.Add(result);
                        }

                        break;
                    case LocatorTypes.Invoice:
                        IInvoiceLocator invoice = Locator as IInvoiceLocator;
                        // Same row-by-index layout as Table, applied to the invoice locator's
                        // fields.
                        for (int altIndex = 0; altIndex < invoice.Fields.First().Results.Count; altIndex++)
                        {
                            SCAlternative result = new() { SubFields = [] };
                            for (int i = 0; i < invoice.Fields.Count; i++)
                            {
                                result.SubFields.Add(new SCAlternativeSubField() { Alternative = new SCAlternative() { Alternative = Clone(invoice.Fields[i].Results[altIndex] as Alternative) }, FieldName = invoice.Fields[i].Name });
                            }
                            alternatives.Add(result);
                        }
                        break;
                    case LocatorTypes.FunctionFile:
                        IFunctionFileLocator functionFile = Locator as IFunctionFileLocator;
                        // Each function file result becomes one entry with four fixed sub-fields,
                        // Type, SubType, ActionSet and ConditionString, each holding the raw
                        // string as its Value.
                        for (int resIndex = 0; resIndex < functionFile!.Results.Count; resIndex++)
                        {
                            SCAlternative result = new() { SubFields = [] };
                            result.SubFields.Add(new SCAlternativeSubField() { Alternative = new SCAlternative() { Alternative = new Alternative() { Value = functionFile.Results[resIndex].Type } }, FieldName = "Type" });
                            result.SubFields.Add(new SCAlternativeSubField() { Alternative = new SCAlternative() { Alternative = new Alternative() { Value = functionFile.Results[resIndex].SubType } }, FieldName = "SubType" });
                            result.SubFields.Add(new SCAlternativeSubField() { Alternative = new SCAlternative() { Alternative = new Alternative() { Value = functionFile.Results[resIndex].ActionSet } }, FieldName = "ActionSet" });
                            result.SubFields.Add(new SCAlternativeSubField() { Alternative = new SCAlternative() { Alternative = new Alternative() { Value = functionFile.Results[resIndex].ConditionString } }, FieldName = "ConditionString" });
                            alternatives.Add(result);
                        }
                        break;
                    case LocatorTypes.Classification:
                    case LocatorTypes.ClassificationCaseInsensitive:
                        IClassificationLocator classification = (IClassificationLocator)Locator;
                        // OfType skips any result that does not implement
                        // IClassLocatorFieldResult. Each kept result gets one sub-field per
                        // locator field, valued by GetValue with that field's name.
                        foreach (IClassLocatorFieldResult result in classification.Results.OfType<IClassLocatorFieldResult>())
                        {
                            alternatives.Add(new SCAlternative() { SubFields = classification.Fields.Select(field => new SCAlternativeSubField() {FieldName = field.Name, Alternative = new SCAlternative() { Alternative = new Alternative() { Value = result.GetValue(field.Name) } } }).ToList() });
                        }
                        break;
                    case LocatorTypes.Fingerprint:
                    case LocatorTypes.UnsupervisedFingerprint:
                        IClassificationLocator fingerprint = Locator as IClassificationLocator;
                        // Each fingerprint result gives two sub-fields: Type, and Confidence
                        // converted to text with ToString.
                        for (int i = 0; i < fingerprint.Results.Count; i++)
                        {
                            SCAlternative resSet = new() { SubFields = new List<SCAlternativeSubField>() };
                            resSet.SubFields.Add(new SCAlternativeSubField() { Alternative = new SCAlternative() { Alternative = new Alternative() { Value = fingerprint.Results[i].Type } }, FieldName = "Type" });
                            resSet.SubFields.Add(new SCAlternativeSubField() { Alternative = new SCAlternative() { Alternative = new Alternative() { Value = fingerprint.Results[i].Confidence.ToString() } }, FieldName = "Confidence" });
                            alternatives.Add(resSet);
                        }

                        break;
                    case LocatorTypes.Nlp:
                        INlpLocator nlp = Locator as INlpLocator;
                        for (int altIndex = 0; altIndex < nlp.Fields.First().Results.Count; altIndex++)
                        {
                            SCAlternative result = new() {SubFields = []};
                            for (int i = 0; i < nlp.Fields.Count; i++)
                            {
                                result.SubFields.Add(new SCAlternativeSubField() {Alternative = new SCAlternative() { Alternative =Clone(nlp.Fields[i].Results[altIndex] as Alternative)}, FieldName = nlp.Fields[i].Name});
                            }
                            alternatives.Add(result);
                        }

                        break;
                    // Any LocatorTypes value not listed above throws instead of returning an empty
                    // list.
                    default:
                        throw new Exception("Alternatives collections does not exist for this locator type. Please use SubFields collection instead");
                }

                return alternatives;
            }
        }

        /// <summary>
        /// Execute a locator directly from text.
        /// </summary>
        /// <param name="targetText">The text to search. If a line break is needed use Environment.NewLine</param>
        /// <returns>A sorted list of the extraction results</returns>
        public virtual List<SCAlternative> ExecuteOnText(List<string> targetText)
        {
            // Runs on the given text only, with no documents and no process. It uses a fresh
            // Progress, a token that cannot be cancelled, and ".*" as the file criteria.
            List<IAlternative> result = Locator.Execute(targetText, null, 0, new Progress<ProgressMessage>(), new CancellationToken(), false, ".*", null, false);
            // A non-null result is wrapped one SCAlternative per item with no sub-fields. A null
            // result falls through to the switch below.
            if (result != null)
            {
                return result.Select(p => new SCAlternative() {Alternative = Clone(p as Alternative)}).ToList();
            }

            // Only the multi-field types fall back on Alternatives. The List, Oriented, LineItem,
            // Barcode2D and Generic types are absent here, so a null result for them throws.
            switch (Locator.LocatorType)
            {
                case LocatorTypes.Table:
                case LocatorTypes.Zone:
                case LocatorTypes.Database:
                case LocatorTypes.Invoice:
                case LocatorTypes.Trainable:
                case LocatorTypes.FunctionFile:
                case LocatorTypes.Nlp:
                case LocatorTypes.Classification:
                case LocatorTypes.ClassificationCaseInsensitive:
                case LocatorTypes.Fingerprint:
                case LocatorTypes.UnsupervisedFingerprint:
                    return Alternatives;
                default:
                    throw new Exception("Alternatives collection does not exist for this locator type. Please use SubFields collection instead or cast to specific locator type");
            }
        }

        /// <summary>
        /// Execute a locator on a list of SCDocuments
        /// </summary>
        /// <param name="documents">A List of SCDocuments</param>
        /// <param name="batch">The current SCProcess</param>
        /// <returns>A sorted list of the extraction results</returns>
        public virtual List<SCAlternative> ExecuteOnDocuments(List<SCDocument> documents, SCProcess batch, string fileCriteria = ".*")
        {
            //use this list to track the documents that will have OCR added to it
            List<WorkflowDocument> documentsToTackle = new List<WorkflowDocument>();
            // The finally block clears the OCR this method loaded even when Execute, Alternatives
            // or the throw below leaves early.
            try
            {
                //ensure that the documents have OCR available if there is an export path to point to
                foreach (var document in documents)
                {
                    // Only documents that have media and whose first medium has no OCR results are
                    // loaded. Documents that already carry OCR are left untouched and are not
                    // cleared afterwards.
                    if (document.Media.Any() && document.Document.Media[0].OcrResults == null)
                    {
                        // Media without an export file path are skipped and keep whatever
                        // OcrResults they had.
                        foreach (var medium in document.Document.Media.Where(p => !string.IsNullOrWhiteSpace(p.OcrResultsExportFile)))
                        {
                            medium.OcrResults = Crypto.DeserializeOcrResults(medium.OcrResultsExportFile);
                        }

                        // The document is recorded even if none of its media had an export file.
                        // The finally loop only touches media with an export path, so nothing else
                        // is cleared.
                        documentsToTackle.Add(document.Document);
                    }
                }

                // Runs on the wrapped WorkflowDocuments with no text, filtered by fileCriteria. It
                // reads batch.DocProcess, so batch must not be null.
                var result = Locator.Execute(null, documents.Select(p => p.Document).ToList(), 0, new Progress<ProgressMessage>(), new CancellationToken(), false, fileCriteria, batch.DocProcess, false);
                //emulate CE Script Engine returning a list of alternatives for all locators other than table and zones
                if (result != null)
                {
                    return result.Select(p => new SCAlternative() { Alternative = Clone(p as Alternative) }).ToList();
                }

                // The fallback for a null result mirrors ExecuteOnText: multi-field types return
                // Alternatives, and every other type throws.
                switch (Locator.LocatorType)
                {
                    //return the fieldsets for table and zones where this method is a bit pointless but still should work for alternativeTables and inputZones :)
                    case LocatorTypes.Table:
                    case LocatorTypes.Zone:
                    case LocatorTypes.Database:
                    case LocatorTypes.Invoice:
                    case LocatorTypes.Trainable:
                    case LocatorTypes.FunctionFile:
                    case LocatorTypes.Nlp:
                    case LocatorTypes.Classification:
                    case LocatorTypes.ClassificationCaseInsensitive:
                    case LocatorTypes.Fingerprint:
                    case LocatorTypes.UnsupervisedFingerprint:
                        return Alternatives;
                    default:
                        throw new Exception("Alternatives collection does not exist for this locator type. Please use SubFields collection instead or case to specific locator type");
                }
            }
            finally
            {
                //clear out any available OCR to save memory if we added it
                foreach (var doc in documentsToTackle)
                {
                    // Only media with an export path are cleared, which matches the media that the
                    // loading loop could have filled.
                    foreach (var medium in doc.Media.Where(p => !string.IsNullOrWhiteSpace(p.OcrResultsExportFile)))
                    {
                        // The null-conditional Clear handles media whose export file yielded no
                        // results before the reference is dropped.
                        medium.OcrResults?.Clear();
                        medium.OcrResults = null;
                    }
                }
            }
        }
    }
}
