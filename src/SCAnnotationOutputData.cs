using CECommon.Structures;

namespace RenroRex;

/// <summary>
/// Identifiers for annotations created in final output
/// </summary>
public class SCAnnotationOutputData
{
    /// <summary>
    /// Placeholder for text annotation
    /// </summary>
    public string TextAnnotationCntr 
    {
        get => Data.TextAnnotationCntr;
    }
    /// <summary>
    /// Replace value for text annotation
    /// </summary>
    public string TextAnnotationValue
    {
        get => Data.TextAnnotationValue;
    }
    /// <summary>
    /// Placeholder for barcode annotation
    /// </summary>
    public string BarcodeAnnotationCntr
    {
        get => Data.BarcodeAnnotationCntr;
    }
    /// <summary>
    /// Replace value for barcode annotation
    /// </summary>
    public string BarcodeAnnotationValue
    {
        get => Data.BarcodeAnnotationValue;
    }

    internal AnnotationOutputData Data;
}
