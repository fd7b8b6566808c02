/*
 * Holds one lookup result as a key/value dictionary and returns a value by key.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace RenroRex
{
  /// <summary>
  /// #Extension: A lookup result
  /// *NotSupported: Silverlight
  /// </summary>
  public class SCLookupResult
  {
    public SCLookupResult(Dictionary<string, string> results)
    {
      this.Results = results;
    }

    public Dictionary<string, string> Results { get; set; }

    public string GetValue(string key)
    {
      // Keys are compared without regard to case, so if two keys differ only in case, the first in
      // dictionary order wins; a missing key throws.
      if (this.Results.Any(p => p.Key.Equals(key, StringComparison.InvariantCultureIgnoreCase)))
        return this.Results.First(p => p.Key.Equals(key, StringComparison.InvariantCultureIgnoreCase)).Value;
      else
        throw new Exception($"Lookup result key '{key}' does not exist");
    }
  }
}
