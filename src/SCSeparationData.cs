/*
 * Exposes a separation record's flags, page range, medium and value read-only, forwarding each
 * property to the internal Data object.
 */
using CECommon.Structures;

namespace RenroRex;

public class SCSeparationData
{
  internal SeparationData Data { get; set; }

  public bool FirstPageRemoved => this.Data.FirstPageRemoved;
  public bool DocNoSeparator => this.Data.DocNoSeparator;
  public int Start => this.Data.Start;
  public int End => this.Data.End;
  /// <summary>
  /// Builds a new wrapper on every read.
  /// </summary>
  public SCMedium Medium => new SCMedium { Medium = this.Data.Medium };
  public string SeparationValue => this.Data.SeparationValue;
}
