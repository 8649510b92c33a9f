// The start: makes config.bytes, the container BaseConfig reads, from the table texts under assets/config.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using TD;

public static class ConfigMaker
{
    // Writes <assetsDir>/config.bytes from <assetsDir>/config/<Table>.txt, one record per table:
    // string "<Table>.bytes", int32 length, the table as TD.BinaryDataWriter writes it. A table text
    // is tab-separated: a header line of "name:FIELD_TYPE" columns, then one row a line; arrays are
    // comma lists, dictionaries "k:v" comma lists, and "\n", "\t", "\\" stand for themselves in
    // strings. Nothing is done when config.bytes is newer than every text.
    public static void Make(string assetsDir)
    {
        // Ordinal sorting fixes the order of tables in config.bytes, whatever order the file
        // system lists them in.
        string[] files = Directory.GetFiles(Path.Combine(assetsDir, "config"), "*.txt");
        Array.Sort(files, StringComparer.Ordinal);
        string target = Path.Combine(assetsDir, "config.bytes");
        if (File.Exists(target))
        {
            DateTime made = File.GetLastWriteTimeUtc(target);
            bool stale = false;
            foreach (string file in files)
            {
                // A text with the same write time as config.bytes also counts as changed, so equal
                // times rebuild. With no texts at all, an existing config.bytes is kept as it is.
                stale |= File.GetLastWriteTimeUtc(file) >= made;
            }
            if (!stale)
            {
                return;
            }
        }

        // Written beside the target and moved over it, so a reader never sees half a file.
        string temp = target + "." + Guid.NewGuid().ToString("N") + ".tmp";
        try
        {
            using (BinaryWriter output = new BinaryWriter(File.Create(temp), Encoding.UTF8))
            {
                foreach (string file in files)
                {
                    byte[] table = MakeTable(file);
                    // BinaryWriter writes the name as a length-prefixed UTF-8 string and the
                    // length as a little-endian int32, so a reader can skip any table by its
                    // length.
                    output.Write(Path.GetFileNameWithoutExtension(file) + ".bytes");
                    output.Write(table.Length);
                    output.Write(table);
                }
            }
            File.Move(temp, target, true);
        }
        finally
        {
            // After a successful move the temp file is gone and File.Delete does nothing; after a
            // failure it removes the partial file.
            File.Delete(temp);
        }
    }

    private static byte[] MakeTable(string file)
    {
        string[] lines = File.ReadAllLines(file, Encoding.UTF8);
        Schema schema = new Schema();
        schema.ClassName = Path.GetFileNameWithoutExtension(file);
        // Every header must be "name:TYPE", where TYPE is a FIELD_TYPE member name in exact case,
        // for example "hp:INT".
        string[] headers = lines[0].Split('\t');
        for (int i = 0; i < headers.Length; i++)
        {
            string[] parts = headers[i].Split(':');
            FieldDefine define = new FieldDefine();
            define.FieldName = parts[0];
            define.FieldType = (FIELD_TYPE)Enum.Parse(typeof(FIELD_TYPE), parts[1]);
            define.Index = i;
            schema.AddDefine(define);
        }

        MemoryStream stream = new MemoryStream();
        BinaryDataWriter writer = new BinaryDataWriter(stream);
        writer.WriteSchema(schema);
        for (int n = 1; n < lines.Length; n++)
        {
            // A blank line is skipped, but n still counts it, so n + 1 in the messages below is
            // the 1-based line number in the text file.
            if (lines[n].Length == 0)
            {
                continue;
            }
            string[] cells = lines[n].Split('\t');
            // Trailing tabs make extra empty cells, so a row with one tab too many fails here.
            if (cells.Length != schema.Count)
            {
                throw new InvalidDataException(file + ":" + (n + 1) + ": " + cells.Length + " cells, "
                    + schema.Count + " columns");
            }
            Row row = new Row(schema, schema.Count);
            for (int i = 0; i < cells.Length; i++)
            {
                try
                {
                    // Fields are added in column order, so field i matches define i.
                    row.m_Fields.Add(MakeField(schema.GetDefine(i).FieldType, cells[i]));
                }
                catch (FormatException e)
                {
                    throw new InvalidDataException(file + ":" + (n + 1) + ": column "
                        + schema.GetDefine(i).FieldName + ": " + e.Message);
                }
            }
            writer.WriteRow(row);
        }
        // MemoryStream.ToArray still returns the bytes after the stream is closed.
        writer.Close();
        return stream.ToArray();
    }

    private static Field MakeField(FIELD_TYPE type, string cell)
    {
        switch (type)
        {
            case FIELD_TYPE.INT:
                return new Field(ParseInt(cell));
            case FIELD_TYPE.SHORT:
                // The checked cast throws OverflowException outside -32768..32767; for example
                // "40000" fails instead of wrapping.
                return new Field(checked((short)ParseInt(cell)));
            case FIELD_TYPE.STRING:
                return new Field(Unescape(cell));
            case FIELD_TYPE.BOOL:
                // Only "1" or "true" in any case is true; "0", "yes" and an empty cell are false.
                return new Field(cell == "1" || cell.Equals("true", StringComparison.OrdinalIgnoreCase));
            case FIELD_TYPE.FLOAT:
                return new Field(ParseFloat(cell));
            case FIELD_TYPE.INT_ARR:
                return new Field(Array.ConvertAll(SplitList(cell), ParseInt));
            case FIELD_TYPE.FLOAT_ARR:
                return new Field(Array.ConvertAll(SplitList(cell), ParseFloat));
            // Every other type is read as an int-to-int dictionary. For example, "1:10,2:20" gives
            // {1→10, 2→20}. A repeated key keeps its last value, and an empty cell gives an empty
            // dictionary.
            default:
                Dictionary<int, int> dict = new Dictionary<int, int>();
                foreach (string pair in SplitList(cell))
                {
                    string[] kv = pair.Split(':');
                    dict[ParseInt(kv[0])] = ParseInt(kv[1]);
                }
                return new Field(dict);
        }
    }

    private static string[] SplitList(string cell)
    {
        // An empty cell yields no elements rather than one empty element. An empty element inside
        // a list, as in "1,,2", becomes 0 through ParseInt, giving [1,0,2].
        return cell.Length == 0 ? new string[0] : cell.Split(',');
    }

    private static int ParseInt(string text)
    {
        // The invariant culture makes "1.5" and "-3" parse the same on every machine locale.
        return text.Length == 0 ? 0 : int.Parse(text, CultureInfo.InvariantCulture);
    }

    private static float ParseFloat(string text)
    {
        return text.Length == 0 ? 0f : float.Parse(text, CultureInfo.InvariantCulture);
    }

    private static string Unescape(string text)
    {
        if (text.IndexOf('\\') < 0)
        {
            return text;
        }
        StringBuilder sb = new StringBuilder(text.Length);
        for (int i = 0; i < text.Length; i++)
        {
            char c = text[i];
            // A backslash at the very end of the text has no next character and is kept. Any other
            // escaped character stands for itself, so backslash-t becomes a tab and two
            // backslashes become one.
            if (c == '\\' && i + 1 < text.Length)
            {
                char next = text[++i];
                c = next == 'n' ? '\n' : next == 't' ? '\t' : next;
            }
            sb.Append(c);
        }
        return sb.ToString();
    }
}
