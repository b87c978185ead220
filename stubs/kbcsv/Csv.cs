// Stand-in for the KBCsv package (not served here), written from the calls in Datenaustausch:
// CsvReader and CsvWriter over a TextReader/TextWriter, a settable value separator, values in
// double quotes (a quote inside doubled), a header record and data records read by index or by
// header name.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace KBCsv
{
    public class HeaderRecord : List<string>
    {
        public HeaderRecord(IEnumerable<string> values) : base(values)
        {
        }
    }

    public class DataRecord : List<string>
    {
        private readonly HeaderRecord header;

        public DataRecord(HeaderRecord header, IEnumerable<string> values) : base(values)
        {
            this.header = header;
        }

        public string this[string column]
        {
            get
            {
                var index = header == null ? -1 : header.IndexOf(column);
                if (index < 0)
                {
                    throw new ArgumentException("No header column " + column);
                }
                return this[index];
            }
        }
    }

    public sealed class CsvReader : IDisposable
    {
        private readonly TextReader reader;

        public CsvReader(TextReader reader)
        {
            this.reader = reader;
            ValueSeparator = ',';
        }

        public static CsvReader FromCsvString(string csv)
        {
            return new CsvReader(new StringReader(csv));
        }

        public char ValueSeparator { get; set; }

        public HeaderRecord HeaderRecord { get; private set; }

        public bool HasMoreRecords => reader.Peek() >= 0;

        public HeaderRecord ReadHeaderRecord()
        {
            var values = ReadValues();
            HeaderRecord = values == null ? null : new HeaderRecord(values);
            return HeaderRecord;
        }

        public DataRecord ReadDataRecord()
        {
            var values = ReadValues();
            return values == null ? null : new DataRecord(HeaderRecord, values);
        }

        // One record: up to a line break outside quotes or the end of the input.
        private List<string> ReadValues()
        {
            if (!HasMoreRecords)
            {
                return null;
            }
            var values = new List<string>();
            var value = new StringBuilder();
            var quoted = false;
            int c;
            while ((c = reader.Read()) >= 0)
            {
                var ch = (char)c;
                if (quoted)
                {
                    if (ch != '"')
                    {
                        value.Append(ch);
                    }
                    else if (reader.Peek() == '"')
                    {
                        value.Append((char)reader.Read());
                    }
                    else
                    {
                        quoted = false;
                    }
                }
                else if (ch == '"')
                {
                    quoted = true;
                }
                else if (ch == ValueSeparator)
                {
                    values.Add(value.ToString());
                    value.Clear();
                }
                else if (ch == '\r' || ch == '\n')
                {
                    if (ch == '\r' && reader.Peek() == '\n')
                    {
                        reader.Read();
                    }
                    break;
                }
                else
                {
                    // Unquoted spaces and tabs stay in the value here, whereas KBCsv's reader by
                    // default trims leading and trailing white space from a value.
                    value.Append(ch);
                }
            }
            values.Add(value.ToString());
            return values;
        }

        public void Dispose()
        {
            reader.Dispose();
        }
    }

    public sealed class CsvWriter : IDisposable
    {
        private readonly TextWriter writer;

        public CsvWriter(TextWriter writer)
        {
            this.writer = writer;
            ValueSeparator = ',';
        }

        public bool ForceDelimit { get; set; }

        public char ValueSeparator { get; set; }

        public void WriteRecord(params string[] values)
        {
            for (var i = 0; i < values.Length; i++)
            {
                if (i > 0)
                {
                    writer.Write(ValueSeparator);
                }
                var value = values[i] ?? string.Empty;
                if (ForceDelimit || value.IndexOfAny(new[] { ValueSeparator, '"', '\r', '\n' }) >= 0)
                {
                    value = "\"" + value.Replace("\"", "\"\"") + "\"";
                }
                writer.Write(value);
            }
            writer.WriteLine();
        }

        public void Dispose()
        {
            writer.Dispose();
        }
    }
}
