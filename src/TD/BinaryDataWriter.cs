/*
 * Encodes a Schema and its Rows into the byte layout BinaryDataReader decodes, in the order
 * Table.Write drives: WriteSchema once, WriteRow for each row, then Close. WriteSchema keeps the
 * schema. Each WriteRow walks the schema's column types to choose how every value is encoded, so a
 * row's Fields are read through the getter of the column's type, whatever they were built with.
 */
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace TD
{
    /// <summary>
    /// Writes a table in the layout BinaryDataReader reads. Each row must hold one Field per
    /// schema column, filled through the constructor that matches the column's FIELD_TYPE; a null
    /// string is written as "" and a null array or dictionary as empty.
    /// </summary>
    public class BinaryDataWriter : IDataWriter
    {
        /// <summary>
        /// Both constructors use UTF-8, the encoding BinaryReader uses by default, so names and
        /// strings decode the same on read.
        /// </summary>
        private BinaryWriter m_Writer;
        private Schema m_Schema;

        public BinaryDataWriter(string path)
        {
            // File.Create replaces any existing file at the path; the writer owns that stream and
            // Close disposes it.
            m_Writer = new BinaryWriter(File.Create(path), Encoding.UTF8);
        }

        /// <summary>
        /// Close leaves this stream open, so a MemoryStream can be read afterwards.
        /// </summary>
        public BinaryDataWriter(Stream stream)
        {
            m_Writer = new BinaryWriter(stream, Encoding.UTF8, true);
        }

        public void WriteSchema(Schema schema)
        {
            // Kept for WriteRow, which therefore must not be called before WriteSchema.
            m_Schema = schema;
            m_Writer.Write(schema.Count);
            for (int i = 0; i < schema.Count; i++)
            {
                FieldDefine define = schema.GetDefine(i);
                // A null name is written as an empty string and is read back as one.
                m_Writer.Write(define.FieldName ?? string.Empty);
                m_Writer.Write((byte)define.FieldType);
            }
        }

        public void WriteRow(Row row)
        {
            for (int i = 0; i < m_Schema.Count; i++)
            {
                // The column's type decides the encoding: an INT column writes the four bytes of
                // GetInt.
                WriteField(m_Schema.GetDefine(i).FieldType, row.GetField(i));
            }
        }

        public void Close()
        {
            m_Writer.Dispose();
        }

        private void WriteField(FIELD_TYPE type, Field field)
        {
            switch (type)
            {
                case FIELD_TYPE.INT:
                    m_Writer.Write(field.GetInt());
                    break;
                case FIELD_TYPE.SHORT:
                    m_Writer.Write(field.GetShort());
                    break;
                case FIELD_TYPE.STRING:
                    m_Writer.Write(field.GetString() ?? string.Empty);
                    break;
                case FIELD_TYPE.BOOL:
                    m_Writer.Write(field.GetBool());
                    break;
                case FIELD_TYPE.FLOAT:
                    m_Writer.Write(field.GetFloat());
                    break;
                case FIELD_TYPE.INT_ARR:
                    int[] ints = field.GetIntArr() ?? new int[0];
                    m_Writer.Write(ints.Length);
                    foreach (int v in ints)
                    {
                        m_Writer.Write(v);
                    }
                    break;
                case FIELD_TYPE.FLOAT_ARR:
                    float[] floats = field.GetFloatArr() ?? new float[0];
                    m_Writer.Write(floats.Length);
                    foreach (float v in floats)
                    {
                        m_Writer.Write(v);
                    }
                    break;
                case FIELD_TYPE.INT_INT_DICT:
                    // Pairs are written in the dictionary's enumeration order; the reader rebuilds
                    // a dictionary from them, so the order carries no meaning.
                    Dictionary<int, int> dict = field.GetIntIntArr() ?? new Dictionary<int, int>();
                    m_Writer.Write(dict.Count);
                    foreach (KeyValuePair<int, int> pair in dict)
                    {
                        m_Writer.Write(pair.Key);
                        m_Writer.Write(pair.Value);
                    }
                    break;
                default:
                    throw new InvalidDataException("unknown field type " + type);
            }
        }
    }
}
