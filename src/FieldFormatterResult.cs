using System.IO.Compression;

namespace RenroRex
{
  /// <summary>
  /// #Extension: A result for field formatting
  /// *NotSupported: Silverlight
  /// </summary>
  public class FieldFormatterResult
  {
    /// <summary>
    /// The value formatted by the field customisation
    /// </summary>
    public string FormattedValue { get; set; }
    /// <summary>
    /// If False a error is shown
    /// </summary>
    public bool IsValid { get; set; }

    /// <summary>
    /// A field, not a property, unlike the other members.
    /// </summary>
    public string ErrorDescription;

    /// <summary>
    /// Set to False if the field is invalid on execution
    /// </summary>
    public FieldFormatterResult()
    {
      // Results count as valid unless the script sets IsValid to false.
      this.IsValid = true;
    }
  }  //FieldFormatterResult
} //Namespace
