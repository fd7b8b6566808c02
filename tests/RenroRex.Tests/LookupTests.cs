/*
 * Tests the lookup dialogs. A private subclass exposes the protected location helpers. FileDialog
 * builds a file-based external lookup with Name and City headers. Rows flattens result rows into
 * one string so a whole result set can be compared as a single value. The first test covers
 * showing a dialog, the static DialogLocations store and reading lookup results. The others run
 * ExecuteLookup against a semicolon-delimited Latin-1 file, an SQLite database reached through
 * ODBC, and server database types. Global.ExecutingAssembly is process-wide state, so the test
 * that changes it restores it in a finally block.
 */
using System.Data.Odbc;
using System.Text;
using CECommon;
using Xunit;

namespace RenroRex.Tests;

public class LookupTests
{
    /// <summary>
    /// Republishes the protected GetLocationByName and AddLocationByName so the test can call them
    /// directly.
    /// </summary>
    private class LocatingDialog : SCLookupDialogCustom
    {
        public LocatingDialog(SCDocument document, string name) : base(document, name, null) { }
        public string[] Location(string name) => GetLocationByName(name);
        public void Save(string name, string location) => AddLocationByName(name, location);
    }

    /// <summary>
    /// Results come back in header order, Name then City, and the file's Id column is never
    /// returned because no header names it.
    /// </summary>
    private static SCLookupDialogExternalDb FileDialog(string path) => new()
    {
        DatabaseType = LookupDatabaseTypes.File,
        FileName = path,
        ColumnHeaders = { new SCGridHeader("Name"), new SCGridHeader("City", "Town") },
    };

    /// <summary>
    /// Joins each row's Results with commas and the rows with pipes, so rows [Meier, Bonn] and
    /// [Mayer, Bremen] give "Meier,Bonn|Mayer,Bremen". An empty list gives an empty string.
    /// </summary>
    private static string Rows(List<SCResultRow> rows) => string.Join("|", rows.Select(r => string.Join(",", r.Results)));

    [Fact]
    public void ShowDialogLocationsAndResults()
    {
        var document = new SCDocument();
        var dialog = new LocatingDialog(document, "Vendors");
        try
        {
            // Outside the Web assembly, ShowDialog leaves ActiveDialog unset. After switching to
            // Web, the same call registers the dialog on its document.
            dialog.ShowDialog();
            Assert.Null(document.ActiveDialog);
            Global.ExecutingAssembly = ExecutingAssembly.Web;
            dialog.ShowDialog();
            Assert.Same(dialog, document.ActiveDialog);
            // A default external dialog and a dialog whose name is only whitespace both make
            // ShowDialog throw ScriptException.
            Assert.Throws<ScriptException>(() => new SCLookupDialogExternalDb().ShowDialog());
            Assert.Throws<ScriptException>(() => new LocatingDialog(document, " ").ShowDialog());
        }
        finally
        {
            // ExecutingAssembly is global, so it is restored even when an assertion fails, which
            // keeps the Web setting out of other tests.
            Global.ExecutingAssembly = ExecutingAssembly.Other;
        }

        // DialogLocations is static and shared by every dialog, so it is cleared first. A null
        // store yields a null location, and the first save creates the store.
        SCLookupDialog.DialogLocations = null;
        Assert.Null(dialog.Location("Vendors"));
        // A second save under Vendors replaces the entry instead of adding one, so the count ends
        // at 2. The stored string is split on semicolons into the returned array.
        dialog.Save("Vendors", "Vendors;10;20");
        dialog.Save("Items", "Items;1;2");
        dialog.Save("Vendors", "Vendors;30;40");
        Assert.Equal(new[] { "Vendors", "30", "40" }, dialog.Location("Vendors"));
        Assert.Equal(2, SCLookupDialog.DialogLocations.Count);
        // Names match case-sensitively, so "vendors" finds nothing.
        Assert.Null(dialog.Location("vendors"));

        // GetValue ignores the case of the key, and a missing key throws Exception.
        var result = new SCLookupResult(new Dictionary<string, string> { ["VendorName"] = "ACME" });
        Assert.Equal("ACME", result.GetValue("vendorname"));
        Assert.Throws<Exception>(() => result.GetValue("City"));
    }

    [Fact]
    public void DelimitedFileLookup()
    {
        var path = Path.Combine(Host.NewFolder(), "vendors.csv");
        // Row 4 has only two fields and is absent from every result below. The quoted field keeps
        // its embedded semicolon, and the Latin-1 ü reads back intact.
        File.WriteAllText(path, "Id;Name;City\n1;Müller;Berlin\n2;Meier;Bonn\n3;\"Smith; Jr\";Boston\n4;Broken\n5;Mayer;Bremen\n", Encoding.Latin1);
        var dialog = FileDialog(path);

        // An empty filter value matches every well-formed row.
        Assert.Equal("Müller,Berlin|Meier,Bonn|Smith; Jr,Boston|Mayer,Bremen", Rows(dialog.ExecuteLookup(new() { ["Name"] = "" })));
        // Column keys ignore case, and ? matches exactly one character: M??er matches Meier and
        // Mayer but not the six-letter Müller.
        Assert.Equal("Meier,Bonn|Mayer,Bremen", Rows(dialog.ExecuteLookup(new() { ["name"] = "M??er" })));
        // Filters combine with AND. % acts as a wildcard, and the match ignores case, so m?i still
        // selects Meier even though the pattern is shorter than the value.
        Assert.Equal("Meier,Bonn", Rows(dialog.ExecuteLookup(new() { ["City"] = "B%n", ["Name"] = "m?i" })));
        // With RequireWildCard set, a plain "e" no longer matches part of a value and finds
        // nothing, while m*er matches Müller, Meier and Mayer.
        dialog.RequireWildCard = true;
        Assert.Empty(dialog.ExecuteLookup(new() { ["Name"] = "e" }));
        Assert.Equal("Müller,Berlin|Meier,Bonn|Mayer,Bremen", Rows(dialog.ExecuteLookup(new() { ["Name"] = "m*er" })));
        // MaxResults caps the rows even when no filter is given.
        dialog.MaxResults = 2;
        Assert.Equal(2, dialog.ExecuteLookup(new()).Count);

        // With FileName null, ConnectionString is read as the file path, and "boston" matches
        // Boston regardless of case.
        var byConnectionString = FileDialog(null);
        byConnectionString.ConnectionString = path;
        Assert.Equal("Smith; Jr,Boston", Rows(byConnectionString.ExecuteLookup(new() { ["City"] = "boston" })));
        // An unknown filter column throws Exception with this message. A header naming a column
        // the file lacks throws the same error even with no filters.
        Assert.Equal("Invalid column name: Street", Assert.Throws<Exception>(() => dialog.ExecuteLookup(new() { ["Street"] = "x" })).Message);
        dialog.ColumnHeaders.Add(new SCGridHeader("Zip"));
        Assert.Equal("Invalid column name: Zip", Assert.Throws<Exception>(() => dialog.ExecuteLookup(new())).Message);
    }

    [Fact]
    public void OdbcLookupReadsTheTableThroughTheDriver()
    {
        // Needs the SQLite3 ODBC driver. The database file lives in a fresh folder, and the
        // connection is closed before the dialog opens its own.
        var connectionString = $"Driver=SQLite3;Database={Path.Combine(Host.NewFolder(), "lookup.db")}";
        using (var connection = new OdbcConnection(connectionString))
        {
            connection.Open();
            foreach (var sql in new[] { "CREATE TABLE Vendors (Name TEXT, City TEXT)", "INSERT INTO Vendors VALUES ('Meier', 'Bonn')", "INSERT INTO Vendors VALUES ('Mayer', 'Bremen')" })
                new OdbcCommand(sql, connection).ExecuteNonQuery();
        }
        var dialog = new SCLookupDialogExternalDb
        {
            DatabaseType = LookupDatabaseTypes.Odbc,
            ConnectionString = connectionString,
            TableName = "Vendors",
            ColumnHeaders = { new SCGridHeader("City"), new SCGridHeader("Name") },
        };
        // Values follow ColumnHeaders order (City first), not the table's column order.
        Assert.Equal("Bonn,Meier|Bremen,Mayer", Rows(dialog.ExecuteLookup(new())));
        // * is the wildcard here as well, and both filters must match.
        Assert.Equal("Bremen,Mayer", Rows(dialog.ExecuteLookup(new() { ["City"] = "B*n", ["Name"] = "Ma*" })));

        // Column names are checked before connecting: an unknown column gives this message even
        // with a bad driver, and only a query with valid columns reaches the driver and throws
        // OdbcException.
        dialog.ConnectionString = "Driver=NoSuchDriver";
        Assert.Equal("Invalid column name: Street", Assert.Throws<Exception>(() => dialog.ExecuteLookup(new() { ["Street"] = "x" })).Message);
        Assert.Throws<OdbcException>(() => dialog.ExecuteLookup(new()));
    }

    [Theory]
    [InlineData(LookupDatabaseTypes.SqlServer)]
    [InlineData(LookupDatabaseTypes.Oracle)]
    public void ServerLookupsCheckColumnsBeforeConnecting(LookupDatabaseTypes type)
    {
        // Nothing is expected to answer at this data source. The test relies on the Street check
        // throwing before any connection is attempted.
        var dialog = new SCLookupDialogExternalDb { DatabaseType = type, ConnectionString = "Data Source=localhost;User Id=none", TableName = "Vendors", ColumnHeaders = { new SCGridHeader("Name") } };
        Assert.Equal("Invalid column name: Street", Assert.Throws<Exception>(() => dialog.ExecuteLookup(new() { ["Name"] = "x", ["Street"] = "y" })).Message);
    }
}
