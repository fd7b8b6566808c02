/*
 * Wraps an extraction field from the internal ExtractionField field and exposes its settings
 * read-only. Three nested enums type the field's scope, its search method and the part of a mail
 * it targets. Every property reads through the wrapped field when accessed, so changes to that
 * field show up in later reads.
 */
using CECommon.Interfaces;
using System;

namespace RenroRex;

/// <summary>
/// Object containing information about the (interpreted) value of an extraction field
/// </summary>
public class SCExtractionField
{
    public enum FieldTypes
    {
        Document = 0,
        Batch = 1
    }
    /// <summary>
    /// ImportField and FixedValue use negative values, while the locator-named members run from 0
    /// to 4.
    /// </summary>
    public enum SearchTypes
    {
        ImportField = -2,
        FixedValue = -1,
        BarcodeLocator = 0,
        FormatLocator = 1,
        TableLocator = 2,
        ZoneLocator = 3,
        DatabaseLocator = 4
    }
    /// <summary>
    /// All uses -1, so it is not one of the zero-based single targets.
    /// </summary>
    public enum TargetTypes
    {
        All = -1,
        Documents = 0,
        Body = 1,
        Subject = 2,
        BodyAndSubject = 3
    }

    /// <summary>
    /// Every property reads this field, so it must be assigned before any of them is used.
    /// </summary>
    internal IExtractionField ExtractionField;

    public string DefaultValue 
    { 
        get => ExtractionField.DefaultValue;
    }
    public string Description 
    { 
        get => ExtractionField.Description;
    }
    public bool DistinctValues 
    { 
        get => ExtractionField.DistinctValues;
    }
    /// <summary>
    /// The value is returned without a cast, so the wrapped field already uses this nested enum
    /// type.
    /// </summary>
    public FieldTypes FieldType 
    { 
        get => ExtractionField.FieldType;
    }
    public string FixedValue 
    { 
        get => ExtractionField.FixedValue;
    }
    public Guid Id 
    { 
        get => ExtractionField.Id;
    }
    public bool IsRequired 
    { 
        get => ExtractionField.IsRequired;
    }
    /// <summary>
    /// Each read builds a new SCLocator around the same locator, so two reads give distinct objects
    /// that are not reference-equal.
    /// </summary>
    public SCLocator Locator 
    { 
        get => new SCLocator() { Locator = ExtractionField.Locator }; 
    }
    public string LocatorFieldName 
    { 
        // This dereferences LocatorField directly and throws a NullReferenceException when the
        // field has no locator field set.
        get => ExtractionField.LocatorField.Name; 
    }
    public Guid LocatorId 
    { 
        get => ExtractionField.LocatorId; 
    }
    public int MaxAlternatives 
    { 
        get => ExtractionField.MaxAlternatives;
    }
    public string Name 
    { 
        get => ExtractionField.Name; 
    }
    public SearchTypes SearchType 
    { 
        get => ExtractionField.SearchType; 
    }
    public TargetTypes TargetType 
    { 
        get => ExtractionField.TargetType; 
    }
    public int AlternativeIndex 
    { 
        get => ExtractionField.AlternativeIndex; 
    }
    public bool MergeAlternatives
    {
        get => ExtractionField.MergeAlternatives;
    }
}
