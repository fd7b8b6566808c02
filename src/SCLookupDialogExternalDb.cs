/*
 * Runs a lookup against a SQL Server, Oracle or ODBC database, or against a delimited text file,
 * as chosen by DatabaseType, and turns each matching record into an SCResultRow. Search keys name
 * columns and are checked against the ColumnHeaders binding names, or the file's headers, before
 * they go into a query. Search values are bound as parameters or matched in memory, with *
 * accepted as a wildcard. Each result row holds one string per ColumnHeaders entry, in that order.
 * The connection, table and delimiter properties are read at call time, so they must be set before
 * ExecuteLookup runs.
 */
using CECommon;
using CECommon.Structures;
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using System.Text.Json;
using System.Threading;

namespace RenroRex
{
    /// <summary>
    /// #Extension: Adds lookup support for accessing an external database
    /// #NotSupported: Silverlight - Not Supported
    /// #Version: 4.0 Initial Release
    /// The following databases are supported
    /// Sqlserver
    /// Oracle
    /// ODBC
    /// Delimited file
    /// Extension methods are:
    /// NextRow - Moves the cursor to the next lookup row in the collection 
    /// PreviousRow - Moves the cursor to the previous lookup row in the collection 
    /// IsEOF - Retrieves True if the current cursor position is past the end of the lookup collection
    /// IsBOF - Retrieves True if the current cursor position is before the start of the lookup collection
    /// GetResult() - Retrieves the value of a given column on the current row.
    /// </summary>
    public class SCLookupDialogExternalDb : SCLookupDialog
    {
      /// <summary>
      /// LookupFile uses only the first character of this string, while LookupFileDataTable splits
      /// lines on the whole string.
      /// </summary>
      public String Delimiter { get; set; } = ";";


      public SCLookupDialogExternalDb() : base() { }
      public SCLookupDialogExternalDb(SCDocument document, string name, ValidationScriptBase parent) : base(document, name, parent) { }

      /// <summary>
      /// The connection string to connect to the database
      /// </summary>
      public string ConnectionString { get; set; }

      /// <summary>
      /// The name of the table or view to query for results
      /// </summary>
      public string TableName { get; set; }

      /// <summary>
      /// Adds double quotes around the table name when sending an Oracle request.
      /// </summary>
      public Boolean UseTableNameQuotes { get; set;}

      /// <summary>
      /// The table prefix to apply to the table name if required
      /// </summary>
      public string TablePrefix { get; set; }

      /// <summary>
      /// Path of the delimited file; when both this and TableName are blank, the file lookups copy
      /// ConnectionString into it and use that as the path.
      /// </summary>
      public string FileName { get; set; }

      /// <summary>
      /// the database type to connect to
      /// </summary>
      public LookupDatabaseTypes DatabaseType { get; set; }

      /// <summary>
      /// Picks the lookup from DatabaseType and returns its rows as they are. Any DatabaseType
      /// value without a branch throws instead of returning an empty list.
      /// </summary>
      public override List<SCResultRow> ExecuteLookup(Dictionary<string,string> searches)
      {
        switch (DatabaseType)
        {
          case LookupDatabaseTypes.File:
            return LookupFile(searches);

          case LookupDatabaseTypes.Odbc:
            return LookupOdbc(searches);

          case LookupDatabaseTypes.Oracle:
            return LookupOracle(searches);

          case LookupDatabaseTypes.SqlServer:
            return LookupSqlServer(searches);

          default:
            throw new Exception("Unknown database type: " + DatabaseType.ToString()); 

        }
      }


      /// <summary>
      /// Executes a lookup for an ODBC database
      /// </summary>
      /// <param name="searches"></param>
      /// <returns></returns>
      private List<SCResultRow> LookupOdbc(Dictionary<string, string> searches)
      {
        List<SCResultRow> results = new List<SCResultRow>();

        // With an empty searches dictionary no WHERE is added and every row in the table is
        // returned, since this statement has no row cap.
        string sql = "Select * FROM " + TablePrefix + TableName;
        for (int i = 0; i < searches.Count; i++)
        {
          if (i > 0)
            sql += " AND";
          else
            sql += " WHERE";
          // Keys are spliced into the SQL text as column names, so each must equal a ColumnHeaders
          // BindingName exactly, including case; otherwise the lookup throws before any connection
          // is opened.
          if (!ColumnHeaders.Any(p => p.BindingName.Equals(searches.ElementAt(i).Key)))
            throw new Exception("Invalid column name: " + searches.ElementAt(i).Key);
          // ODBC binds parameters by position, so each value gets a "?" marker in search order.
          sql += " " + searches.ElementAt(i).Key + " LIKE ?";
        }

        using (var sc = new System.Data.Odbc.OdbcConnection(this.ConnectionString))
        {
          try
          {
            sc.Open();
            // A failed Open normally throws on its own; this state check turns a connection that
            // still is not open into an explicit error.
            if( sc.State == System.Data.ConnectionState.Open )
            {
              using (System.Data.Odbc.OdbcCommand cmd = new System.Data.Odbc.OdbcCommand(sql, sc))
              {
                // Values only have * turned into %, with no % added around them, so a value
                // without wildcards matches exactly; for example ab* becomes ab%.
                for (int i = 0; i < searches.Count; i++)
                  cmd.Parameters.Add(new System.Data.Odbc.OdbcParameter() { ParameterName = "@" + searches.ElementAt(i).Key, Value = searches.ElementAt(i).Value?.Replace("*", "%") });

                using (var rdr = cmd.ExecuteReader())
                {
                  while (rdr.Read())
                  {
                    SCResultRow row = new SCResultRow();
                    foreach (var header in ColumnHeaders)
                    {
                      // Each ColumnHeaders binding name must be a column in the returned record; a
                      // database null becomes an empty string through ToString.
                      row.Results.Add(rdr[header.BindingName].ToString());
                    }
                    results.Add(row);
                  }
                  rdr.Close();
                }
              }
            }
            else
              throw new Exception("Invalid connection string: Connection failed"); 
            
          }
          catch (Microsoft.Data.SqlClient.SqlException) { throw; }
          finally
          {
            if (sc != null)
              sc.Close();
          }
        }
        return results;
      }

      /// <summary>
      /// Executes a lookup for a Sql Server database
      /// </summary>
      /// <param name="searches"></param>
      /// <returns></returns>
      private List<SCResultRow> LookupSqlServer(Dictionary<string, string> searches)
      {
        List<SCResultRow> results = new List<SCResultRow>();

        // TOP(MaxResults) makes the server cap the number of rows returned.
        string sql = $"Select TOP({MaxResults}) * FROM {TablePrefix}{TableName}";
        bool hasWhere = false;
        for (int i = 0; i < searches.Count; i++)
        {
          // A value of exactly * or % means any value, so that search is left out of the WHERE
          // clause altogether; hasWhere records whether the first kept condition has been written
          // yet.
          if (searches.ElementAt(i).Value.Equals("*") || searches.ElementAt(i).Value.Equals("%"))
            continue;
          if (hasWhere)
            sql += " AND";
          else
          {
            sql += " WHERE";
            hasWhere = true;
          }
          if (!ColumnHeaders.Any(p => p.BindingName.Equals(searches.ElementAt(i).Key)))
            throw new Exception("Invalid column name: " + searches.ElementAt(i).Key);
          // Each condition binds to a parameter named after its column, so a column used twice
          // would repeat the same parameter name.
          sql += " " + searches.ElementAt(i).Key + " LIKE @" + searches.ElementAt(i).Key;
        }

        using (var sc = new Microsoft.Data.SqlClient.SqlConnection(this.ConnectionString))
        {
          try
          {
            sc.Open();
            if( sc.State == System.Data.ConnectionState.Open )
            {
              using (Microsoft.Data.SqlClient.SqlCommand cmd = new Microsoft.Data.SqlClient.SqlCommand(sql, sc))
              {
                for (int i = 0; i < searches.Count; i++)
                {
                  // Skipped with the same test used to build the SQL, which keeps exactly one
                  // parameter for each @ marker in the statement.
                  if (searches.ElementAt(i).Value.Equals("*") || searches.ElementAt(i).Value.Equals("%"))
                    continue;
                  // Unless RequireWildCard is set, the value is wrapped in %, so ab*c becomes
                  // %ab%c% and matches anywhere in the column; with it set, ab* stays ab% and must
                  // match from the start.
                  cmd.Parameters.Add(new Microsoft.Data.SqlClient.SqlParameter() { ParameterName = "@" + searches.ElementAt(i).Key, Value = (RequireWildCard ? "" : "%") + searches.ElementAt(i).Value?.Replace("*", "%") + (RequireWildCard ? "" : "%") });
                }

                using (var rdr = cmd.ExecuteReader())
                {
                  while (rdr.Read())
                  {
                    SCResultRow row = new SCResultRow();
                    foreach (var header in ColumnHeaders)
                    {
                      row.Results.Add(rdr[header.BindingName].ToString());
                    }
                    results.Add(row);
                  }
                  rdr.Close();
                }
              }
            }
            else
              throw new Exception("Invalid connection string: Connection failed");
          }
          catch (Microsoft.Data.SqlClient.SqlException) { throw; }
          finally
          {
            if( sc!= null )
              sc.Close();
          }
        }
        return results;
      }

      /// <summary>
      /// Executes a lookup for an Oracle database
      /// </summary>
      /// <param name="searches"></param>
      /// <returns></returns>
      private List<SCResultRow> LookupOracle(Dictionary<string, string> searches)
      {
        List<SCResultRow> results = new List<SCResultRow>();

        // When UseTableNameQuotes is set, only TableName sits inside the double quotes, not
        // TablePrefix.
        string sql = $"Select * FROM {TablePrefix}{ (UseTableNameQuotes ? "\"" : "") }{ TableName }{ (UseTableNameQuotes ? "\"" : "") }";
        for (int i = 0; i < searches.Count; i++)
        {
          if (i > 0)
            sql += " AND";
          else
            sql += " WHERE";
          if (!ColumnHeaders.Any(p => p.BindingName.Equals(searches.ElementAt(i).Key)))
            throw new Exception("Invalid column name: " + searches.ElementAt(i).Key);
          // The column is upper-cased here and the value is upper-cased below, so the match
          // ignores case; Oracle bind markers use the : prefix.
          sql += " UPPER(" + searches.ElementAt(i).Key + ") LIKE :" + searches.ElementAt(i).Key;
        }
        // Caps the result at a fixed 100 rows through ROWNUM, added as one more AND condition or
        // as the only WHERE condition.
        if (sql.Contains("WHERE"))
          sql += " AND ROWNUM <= 100";
        else
          sql += " WHERE ROWNUM <= 100";

        using (var sc = new Oracle.ManagedDataAccess.Client.OracleConnection(this.ConnectionString))
        {
          try
          {
            sc.Open();
            if( sc.State == System.Data.ConnectionState.Open )
            {
              using (Oracle.ManagedDataAccess.Client.OracleCommand cmd = new Oracle.ManagedDataAccess.Client.OracleCommand(sql, sc))
              {
                // Parameter names carry no : prefix. The value is wrapped the same way as for SQL
                // Server, so xy becomes %XY% unless RequireWildCard is set.
                for (int i = 0; i < searches.Count; i++)
                  cmd.Parameters.Add(new Oracle.ManagedDataAccess.Client.OracleParameter() { ParameterName = searches.ElementAt(i).Key, Value = (RequireWildCard ? "" : "%") + searches.ElementAt(i).Value?.ToUpper().Replace("*", "%") + (RequireWildCard ? "" : "%") });

                using (var rdr = cmd.ExecuteReader())
                {
                  while (rdr.Read())
                  {
                    SCResultRow row = new SCResultRow();
                    foreach (var header in ColumnHeaders)
                    {
                      row.Results.Add(rdr[header.BindingName].ToString());
                    }
                    results.Add(row);
                  }
                  rdr.Close();
                }
              }
            }
            else
              throw new Exception("Invalid connection string: Connection failed");
          }
          catch (Oracle.ManagedDataAccess.Client.OracleException) { throw; }
          finally { sc.Close(); }
        }
        return results;
      }

      /// <summary>
      /// Executes a lookup for a standard delimited file
      /// </summary>
      /// <param name="searches"></param>
      /// <returns></returns>
      private List<SCResultRow> LookupFile(Dictionary<string, string> searches)
      {
        var results = new List<SCResultRow>();

        // Lets a file lookup be configured by ConnectionString alone.
        if (string.IsNullOrWhiteSpace(FileName) && string.IsNullOrWhiteSpace(TableName))
          FileName = this.ConnectionString;

        // The file is read as ISO-8859-1, with its first line taken as the field headers used
        // below.
        using (var csv = new CsvReader(new StreamReader(FileName, Encoding.GetEncoding("iso-8859-1")), true, this.Delimiter.ToCharArray()[0]))
        {
          int resultCount = 0;
          // Malformed lines are skipped so one bad line does not end the whole read.
          csv.DefaultParseErrorAction = ParseErrorAction.AdvanceToNextLine; // Change the default behavior.
          var headers = csv.GetFieldHeaders().ToList();
          var searchList = new List<int>();
          var columnList = new List<int>();
          for (int i = 0; i < searches.Count; i++)
          {
            // % is turned into * so that the pattern suits the * style matcher below. This writes
            // back into the caller's dictionary.
            searches[searches.ElementAt(i).Key] = searches.ElementAt(i).Value.Replace("%", "*");
            // Search keys are matched to file headers without regard to case, unlike the database
            // lookups, which compare exactly against ColumnHeaders.
            var index = headers.FindIndex(p => p.Equals(searches.ElementAt(i).Key, StringComparison.InvariantCultureIgnoreCase));
            if (index < 0)
              throw new Exception("Invalid column name: " + searches.ElementAt(i).Key);
            else
              searchList.Add(index);
          }
          // columnList maps each ColumnHeaders entry, in order, to its position in the file, so
          // result values come out in header order and not in file order.
          for (int i = 0; i < ColumnHeaders.Count; i++)
          {
            var index = headers.FindIndex(p => p.Equals(ColumnHeaders.ElementAt(i).BindingName, StringComparison.InvariantCultureIgnoreCase));
            if (index < 0)
              throw new Exception("Invalid column name: " + ColumnHeaders.ElementAt(i).BindingName);
            else
              columnList.Add(index);
          }
          // Only records that pass the filter count toward MaxResults.
          while (csv.ReadNextRecord() && (resultCount < MaxResults))
          {
            bool exists = true;
            for (var j = 0; j < searchList.Count; j++)
            {
              // A blank or whitespace search value puts no limit on its column.
              if (!string.IsNullOrWhiteSpace(searches.ElementAt(j).Value))
              {
                // Search j pairs with searchList[j] because both follow the dictionary's order.
                // Without RequireWildCard the pattern is wrapped in *, so ab becomes *ab* and
                // matches anywhere in the field.
                if( !CECommon.WildcardMatch.EqualsWildcard(csv[searchList[j]], (!RequireWildCard ? "*" : "") + searches.ElementAt(j).Value + (!RequireWildCard ? "*" : ""), true) )
                {
                  exists = false;
                  break;
                }
              }
            }
            if (!exists)
              continue;

            // The counter goes up here, after the filter, so skipped records never use up the
            // MaxResults allowance.
            resultCount++;
            var row = new SCResultRow();
            string currentFieldName = "";
            try
            {
              for (int i = 0; i < columnList.Count; i++)
              {
                row.Results.Add(csv[columnList[i]]);
              }
            }
            catch (IndexOutOfRangeException)
            {
              throw new Exception($"Column name '{currentFieldName}' does not exist");
            }
            results.Add(row);
          }
        }

        return results;
      }


      /// <summary>
      /// Executes a lookup for a standard delimited file utilzing the internal DataTable facility to read the data.
      /// Retries reading the file while it is in use by another process.
      /// Currently unused; kept as an alternative to LookupFile.
      /// </summary>
      /// <param name="searches"></param>
      /// <returns></returns>
      private List<SCResultRow> LookupFileDataTable(Dictionary<string, string> searches)
      {
        List<SCResultRow> results = new List<SCResultRow>();

        // The same path fallback as LookupFile.
        if (string.IsNullOrWhiteSpace(FileName) && string.IsNullOrWhiteSpace(TableName))
          FileName = this.ConnectionString;


        var dt = new System.Data.DataTable();
        string[]? data = null;
        int i = 0;
        // Tries the read up to five times with a one-second pause between tries, but only for the
        // error code tested below; any other exception, or a fifth failure, is rethrown.
        while (i < 5)
        {
          try
          {
            data = System.IO.File.ReadAllLines(FileName, Encoding.GetEncoding("iso-8859-1"));
            break; //success!
          }
          catch (Exception e)
          {
            if (e.HResult != -2147024864) // this is the error code that corresponds to another proccess using the file.
              throw;
            i++;
            if (i < 5)
              Thread.Sleep(1000);
            else
              throw;


          }
        }

        if ((data != null) && (data.Any()))
        {
          var colSize = 0;

          // The whole Delimiter string is used as the separator, so a delimiter of more than one
          // character works here.
          var sep = new string[] { Delimiter };

          for (int j = 0; j < data.Length; j++)
          {
            var vals = data[j].Split(sep, StringSplitOptions.None);

            // The first line names the DataTable columns and fixes the field count that later
            // lines must have.
            if (j == 0) //header row
            {
              for (int k = 0; k < vals.Length; k++)
              {
                var c = new System.Data.DataColumn(vals[k]);
                c.AllowDBNull = true;
                dt.Columns.Add(c);
              }
              if (colSize == 0)
                colSize = vals.Length;

            }
            else
            {
              // Lines whose field count differs from the header line are dropped; empty fields are
              // stored as null so they can act as database nulls.
              if (colSize == vals.Length)
              {
                for (var k = 0; k < vals.Length; k++)
                {
                  if (vals[k] == "") vals[k] = null;
                }
                dt.Rows.Add(vals);
              }
            }
          }
        }

        // With no searches the filter stays empty, and dt.Select("") returns every row.
        var dtQuery = "";
        for (i = 0; i < searches.Count; i++)
        {
          if (i > 0)
            dtQuery += " AND";
          if (!ColumnHeaders.Any(p => p.BindingName.Equals(searches.ElementAt(i).Key)))
            throw new Exception("Invalid column name: " + searches.ElementAt(i).Key);
          // Single quotes are doubled to keep the value inside the string literal, * becomes %,
          // and % is added around the value unless RequireWildCard is set; for example O'B*
          // becomes '%O''B%%'.
          dtQuery = dtQuery + $" {searches.ElementAt(i).Key} LIKE '{(RequireWildCard ? "" : "%")}{searches.ElementAt(i).Value?.Replace("'", "''").Replace("*", "%") + (RequireWildCard ? "" : "%")}'";
        }
        var rows = dt.Select(dtQuery);
        var resultCount = 0;
        foreach (var resultRow in rows)
        {
          // MaxResults is applied after filtering, because Select has no limit of its own.
          if (resultCount >= MaxResults)
            break;
          var row = new SCResultRow();
          var currentFieldName = "";
          try
          {
            foreach (var header in this.ColumnHeaders)
            {
              // Keeps the current column name so that the error below can say which binding name
              // is missing from the file.
              currentFieldName = header.BindingName;
              row.Results.Add(resultRow[header.BindingName].ToString());
            }
          }
          catch (IndexOutOfRangeException)
          {
            throw new Exception($"Column name '{currentFieldName}' does not exist");
          }
          results.Add(row);
          resultCount++;
        }


        return results;
      }



    }
}
