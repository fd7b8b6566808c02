using System.Collections.Generic;

namespace RenroRex
{
  /// <summary>
  /// #Extension: A row result for field formatting
  /// *NotSupported: Silverlight
  /// </summary>
  public class SCResultRow
  {
    /// <summary>
    /// Starts with an empty list so values can be added at once.
    /// </summary>
    public SCResultRow() {
      Results = new List<string>();
    }

    /// <summary>
    /// The given list is stored as is, not copied.
    /// </summary>
    public SCResultRow(string recordId, List<string> results) {
      RecordId = recordId;
      Results = results;
    }

    /// <summary>
    /// The results returned for the row by the script
    /// </summary>
    public List<string> Results { get; set; }

    /// <summary>
    /// The result RecordId. Note if a value exists here the script will not be called again.
    /// </summary>
    public string RecordId { get; set; }
  }
}
