// Stand-in for the host application's common library (CECommon): the delimited-file reader that
// the external database lookup uses, handing the parsing to CsvHelper.
using System.Globalization;
using CsvHelper.Configuration;

namespace CECommon
{
    /// <summary>What the reader does with a row it cannot read.</summary>
    public enum ParseErrorAction { ThrowException, AdvanceToNextLine }

    /// <summary>Reads a delimited file record by record; the header row names the fields.</summary>
    public sealed class CsvReader : IDisposable
    {
        private readonly CsvHelper.CsvReader reader;
        private readonly string[] headers;
        private string[] record;
        private bool badData;

        public CsvReader(TextReader textReader, bool hasHeaders, char delimiter)
        {
            var configuration = new CsvConfiguration(CultureInfo.InvariantCulture)
            {
                HasHeaderRecord = hasHeaders,
                Delimiter = delimiter.ToString(),
                BadDataFound = _ => badData = true,
                MissingFieldFound = null,
            };
            reader = new CsvHelper.CsvReader(textReader, configuration);
            if (hasHeaders && reader.Read() && reader.ReadHeader()) headers = reader.HeaderRecord;
        }

        public ParseErrorAction DefaultParseErrorAction { get; set; } = ParseErrorAction.ThrowException;

        public string[] GetFieldHeaders() => headers ?? Array.Empty<string>();

        /// <summary>A row whose field count differs from the header's, or that is badly quoted, is malformed.</summary>
        public bool ReadNextRecord()
        {
            while (true)
            {
                badData = false;
                if (!reader.Read()) return false;
                record = reader.Parser.Record;
                if (!badData && (headers == null || record.Length == headers.Length)) return true;
                if (DefaultParseErrorAction != ParseErrorAction.AdvanceToNextLine)
                    throw new InvalidDataException($"Malformed row at line {reader.Parser.RawRow}");
            }
        }

        public string this[int index] => record[index];

        public void Dispose() => reader.Dispose();
    }
}
