using CECommon;

namespace RenroRex;
/// <summary>
/// Subfields are values that are added to alternatives for some record locators. This is how a alternative
/// can contain multiple values.
/// 
/// If an alternative contains multiple values it is safer to use subfields rather than indexing by integer.
/// this class contains a field name and a link to its containing alternative.
/// </summary>
public class SCAlternativeSubField
{
    public string FieldName 
    { 
        get; 
        set; 
    }
    
    public SCAlternative Alternative 
    { 
        get;
        set;
    }
}
