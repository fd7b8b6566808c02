using System;
using System.Collections.Generic;
using CECommon.Structures;
using System.IO.Compression;

namespace RenroRex
{
  /// <summary>
  /// #Extension: Adds lookup support for accessing a local LiteDb database
  /// #NotSupported: Silverlight - Not Supported
  /// #Version: 4.2.6a Initial Release
  /// Extension methods are:
  /// NextRow - Moves the cursor to the next lookup row in the collection 
  /// PreviousRow - Moves the cursor to the previous lookup row in the collection 
  /// IsEOF - Retrieves True if the current cursor position is past the end of the lookup collection
  /// IsBOF - Retrieves True if the current cursor position is before the start of the lookup collection
  /// GetResult() - Retrieves the value of a given column on the current row.
  /// </summary>

  public class SCLookupDialogLocalDb : SCLookupDialog
  {

    /// <summary>
    /// Shares SCLookupDialog setup; this type has no settings of its own.
    /// </summary>
    public SCLookupDialogLocalDb(SCDocument document, string name, ValidationScriptBase parent) : base(document, name, parent)
    {
    }



    /// <summary>
    /// Executes the lookup
    /// </summary>
    /// <param name="searches"></param>
    /// <returns></returns>
    public override List<SCResultRow> ExecuteLookup(Dictionary<string, string> searches)
    {
      // Always returns an empty list, so any search yields no rows.
      return new List<SCResultRow>();
    }


  }
}
