/*
 * Wraps a database object from the internal Database field and exposes its name, id, description
 * and type as read-only values. Only the connection string can be changed, and every member fails
 * until that field is assigned.
 */
using CECommon.Interfaces;
using CECommon.Structures;
using System;

namespace RenroRex;

/// <summary>
/// Contains reference to a database
/// </summary>
public class SCDatabase
{
    internal IDatabase Database;

    public string Name 
    { 
        get => Database.Name;
    }

    public Guid Id 
    { 
        get => Database.Id;
    }
    public string Description 
    { 
        get => Database.Description; 
    }
    public DatabaseTypes ValidationRuleType 
    { 
        get => Database.DatabaseType;
    }
    public string ConnectionString 
    { 
        get => Database.ConnectionString;
        // The value is assigned straight onto the wrapped database object; nothing is kept in this
        // wrapper.
        set => Database.ConnectionString = value;
    }
}
