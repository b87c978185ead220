// Stand-in for the dBASE.NET package (not served here), written from the calls in Datenaustausch
// (DoExportBigKey): reads a dBASE III .dbf table into records whose values are typed by the
// field type (C text, N/F number, D date, L logical); an empty value reads as null.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace dBASE.NET
{
    public class DbfRecord
    {
        public DbfRecord(List<object> data)
        {
            Data = data;
        }

        public List<object> Data { get; }

        public object this[int index] => Data[index];
    }

    public class Dbf
    {
        private readonly Encoding encoding;

        public Dbf(Encoding encoding)
        {
            this.encoding = encoding;
        }

        public List<DbfRecord> Records { get; } = new List<DbfRecord>();

        public void Read(string path)
        {
            Records.Clear();
            using (var reader = new BinaryReader(File.OpenRead(path)))
            {
                reader.ReadBytes(4);
                var count = reader.ReadInt32();
                var headerLength = reader.ReadInt16();
                var recordLength = reader.ReadInt16();
                reader.ReadBytes(20);
                // This stub keeps only each field's type and length and offers no field list,
                // unlike dBASE.NET, whose Dbf exposes every field with its name as a DbfField in
                // its Fields property.
                var fields = new List<Tuple<char, int>>();
                while (reader.BaseStream.Position + 32 <= headerLength)
                {
                    var descriptor = reader.ReadBytes(32);
                    if (descriptor[0] == 0x0D)
                    {
                        break;
                    }
                    fields.Add(Tuple.Create((char)descriptor[11], (int)descriptor[16]));
                }
                reader.BaseStream.Position = headerLength;
                for (var r = 0; r < count; r++)
                {
                    var bytes = reader.ReadBytes(recordLength);
                    if (bytes.Length < recordLength)
                    {
                        break;
                    }
                    if (bytes[0] == '*')
                    {
                        continue;
                    }
                    var data = new List<object>();
                    var offset = 1;
                    foreach (var field in fields)
                    {
                        data.Add(Value(field.Item1, encoding.GetString(bytes, offset, field.Item2).Trim()));
                        offset += field.Item2;
                    }
                    Records.Add(new DbfRecord(data));
                }
            }
        }

        private static object Value(char type, string text)
        {
            if (text.Length == 0)
            {
                return null;
            }
            switch (type)
            {
                case 'N':
                case 'F':
                    return double.Parse(text, CultureInfo.InvariantCulture);
                case 'D':
                    return DateTime.ParseExact(text, "yyyyMMdd", CultureInfo.InvariantCulture);
                case 'L':
                    return text == "?" ? (object)null : "TtYy".IndexOf(text[0]) >= 0;
                default:
                    return text;
            }
        }
    }
}
