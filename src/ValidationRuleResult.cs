using System.IO.Compression;

namespace RenroRex
{
  /// <summary>
  /// #Extension: Gets the result of a rule
  /// *NotSupported: Silverlight
  /// </summary>
  public class ValidationRuleResult
  {
    /// <summary>
    /// Set to False to indicate that the validation failed
    /// </summary>
    public ValidationRuleResult()
    {
      // A rule passes by default; only setting IsValid to false reports a failure.
      IsValid = true;
    }
    /// <summary>
    /// If False a error is shown
    /// </summary>
    public bool IsValid { get; set; }

    /// <summary>
    /// A description to show when the validation fails
    /// </summary>
    public string ErrorDescription { get; set; }
  }
} //Namespace
