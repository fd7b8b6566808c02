/*
 * Wraps a host IAlternative so scripts can read and change one extraction alternative. Every
 * property reads or writes straight through to the wrapped object, so changes made here reach the
 * host without a copy step. A wrapper is built either around an existing host object or from
 * scratch with a fresh Alternative that starts validation-confirmed. Zone converts between the
 * host's OCR line and an SCZone. GetSubFieldByName searches the SubFields list, which lives only
 * on the wrapper.
 */
using CECommon;
using CECommon.Interfaces;
using CECommon.Structures;
using System;
using System.Collections.Generic;
using System.Linq;

namespace RenroRex;
public partial class SCAlternative
{

    /// <summary>
    /// Host object every member delegates to. It is null when the constructor's argument is not an
    /// IAlternative, and then each delegating member throws NullReferenceException.
    /// </summary>
    internal IAlternative Alternative;

    /// <summary>
    /// Returns the wrapped host object itself, for code that needs the IAlternative rather than the
    /// wrapper.
    /// </summary>
    public object BaseObject => Alternative;

    public SCAlternative()
    {
        // A script-built alternative starts with IsValidationConfirmed set to true; other flags
        // keep the Alternative defaults.
        Alternative = new Alternative { IsValidationConfirmed = true };
    }

    public SCAlternative(object alt)
    {
        Alternative = alt as IAlternative;
    }

    /// <summary>
    /// Held on the wrapper only, not on Alternative, so a new wrapper around the same host object
    /// starts with SubFields null until it is set.
    /// </summary>
    public List<SCAlternativeSubField> SubFields { get; set; }
    public int MediaIndex 
    {
        get
        {
            return Alternative.MediaIndex;
        }
    }
    public int PageIndex 
    {
        get
        {
            return Alternative.PageIndex;
        }
    }
    public SCZone Zone
    {
        get
        {
            // A new SCZone is built on each read, so two reads give different SCZone instances
            // over the same OCR line.
            if (Alternative.Line != null)
            {
                return new SCZone()
                {
                    OcrLine = Alternative.Line
                };
            }
            else
            {
                return null;
            }
        }
        set
        {
            // Assigning null clears the host's Line, after which Zone reads back as null.
            Alternative.Line = value != null ? value.OcrLine : null;
        }
    }
    public string FileNameFull 
    {
        get
        {
            return Alternative.FileNameFull;
        }
    }
    public string FileName 
    {
        get
        {
            return Alternative.FileName;
        }
    }
    public string Value
    {
        get
        {
            return Alternative.Value;
        }
        set
        {
            Alternative.Value = value;
        }
    }
    public string DisplayValue
    {
        get
        {
            return Alternative.DisplayValue;
        }
        set
        {
            Alternative.DisplayValue = value;
        }
    }
    public string DescriptionValue 
    {
        get
        {
            return Alternative.DescriptionValue;
        }
        set
        {
            Alternative.DescriptionValue = value;
        }
    }
    public string ErrDescription
    {
        get
        {
            return Alternative.ErrDescription;
        }
        set
        {
            Alternative.ErrDescription = value;
        }
    }
    public bool IsValidationValid 
    {
        get
        {
            return Alternative.IsValidationValid;
        }
    }
    public bool? IsValidationRuleValid
    {
        get
        {
            return Alternative.IsValidationRuleValid;
        }
        set
        {
            Alternative.IsValidationRuleValid = value;
        }
    }
    public bool IsValidationZoneInvalid
    {
        get
        {
            return Alternative.IsValidationZoneInvalid;
        }
        set
        {
            Alternative.IsValidationZoneInvalid = value;
        }
    }
    public bool IsValidationConfirmed
    {
        get
        {
            return Alternative.IsValidationConfirmed;
        }
        set
        {
            Alternative.IsValidationConfirmed = value;
        }
    }
    public bool IsValidationModified
    {
        get
        {
            return Alternative.IsValidationModified;
        }
        set
        {
            Alternative.IsValidationModified = value;
        }
    }
    public bool IsValidationForced 
    {
        get
        {
            return Alternative.IsValidationForced;
        }
    }
    public bool IsValidationAlwaysValid
    {
        get
        {
            return Alternative.IsValidationAlwaysValid;
        }
    }
    public bool IsValidationFieldRequired 
    {
        get
        {
            return Alternative.IsValidationFieldRequired;
        }
    }
    public double Confidence
    {
        get
        {
            return Alternative.Confidence;
        }
        set
        {
            Alternative.Confidence = value;
        }
    }
    public double OmrFillPerc 
    {
        get
        {
            // Scaled by 100 on read only: if the host stores 0.42, this returns 42.
            return Alternative.OmrFillPerc * 100;
        }
    }
    public int OffsetX
    {
        get => Alternative.OffsetX;
    }
    public int OffsetY
    {
        get => Alternative.OffsetY;
    }
    public string RecordIndex 
    {
        get
        {
            return Alternative.RecordIndex;
        }
    }
    public Guid RecordDatabaseId 
    {
        get
        {
            return Alternative.RecordDatabaseId;
        }
    }

    /// <summary>
    /// get subfield defined for the alternative value by its name
    /// </summary>
    /// <param name="name"></param>
    /// <returns></returns>
    /// <exception cref="ScriptException"></exception>
    public SCAlternativeSubField GetSubFieldByName(string name)
    {
        if (SubFields != null)
        {
            // Takes the first entry whose FieldName matches ignoring case under invariant culture,
            // so "Total" finds "TOTAL". With duplicate names, the earlier one in the list wins.
            var sf = SubFields.FirstOrDefault(p => p.FieldName.Equals(name, StringComparison.InvariantCultureIgnoreCase));
            if (sf != null)
            {
                return sf;
            }
            else
            {
                // Never returns null: a missing name throws ScriptException, as does a null
                // SubFields list below.
                throw new ScriptException("A subfield with name '" + name + "' does not exist for this alternative");
            }

        }
        else
        {
            throw new ScriptException("Subfields do not exist for this locator type");
        }
    }
}
