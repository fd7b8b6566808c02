/*
 * Gives a read-only view of the meta-data held in the internal Info field. Each property forwards
 * to the matching member at the moment it is read, so results follow later changes to that object.
 * The nullable properties hand back null unchanged when the wrapped value has none.
 */
using CECommon.Structures;
using System;

namespace RenroRex;
/// <summary>
/// Object that holds meta-data about a file
/// Every document has an ext-info that can be altered by the application.
/// </summary>
public class SCExtInfo
{
    /// <summary>
    /// Assigned from within the assembly; while it is null, reading any property throws a
    /// NullReferenceException.
    /// </summary>
    internal ExtInfo Info;

    public Guid DocumentId 
    { 
        get => Info.DocumentId; 
    }
    public int DocIndex 
    { 
        get => Info.DocIndex; 
    }
    public int ProcessId 
    { 
        get => Info.ProcessId; 
    }
    public DateTime DateReceived 
    { 
        get => Info.DateReceived; 
    }
    public string Hash 
    { 
        get => Info.Hash; 
    }
    /// <summary>
    /// ParentId is exposed as text, unlike the Guid-typed DocumentId, so comparing them needs a
    /// conversion.
    /// </summary>
    public string ParentId 
    { 
        get => Info.ParentId; 
    }
    public string FileName 
    { 
        get => Info.FileName; 
    }

    /// <summary>
    /// From here on most values are nullable, and callers must check HasValue before using them.
    /// </summary>
    public int? DuplicatesCount
    {
        get => Info.DuplicatesCount;
    }
    public Guid? OrgDocumentId 
    { 
        get => Info.OrgDocumentId; 
    }
    public bool? Clean 
    { 
        get => Info.Clean; 
    }
    public bool? SpecificDesc 
    { 
        get => Info.SpecificDesc;
    }
    public bool? Ignored 
    { 
        get => Info.Ignored; 
    }
    public bool? Deleted 
    { 
        get => Info.Deleted;
    }
    public string UserFileName 
    { 
        get => Info.UserFileName; 
    }
    public string Note 
    { 
        get => Info.Note;
    }
    public int? PageCount1 
    { 
        get => Info.PageCount1;
    }
    public int? PageCount2 
    { 
        get => Info.PageCount2;
    }
    public string RemovalGrounds 
    { 
        get => Info.RemovalGrounds;
    }
    public string ValUsers 
    { 
        get => Info.ValUsers; 
    }
}
