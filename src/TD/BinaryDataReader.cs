/*
 * Turns the bytes of one table file into a Schema and then into Rows of typed Fields, one row for
 * each ReadRow call. ReadSchema consumes the header once and caches it. ReadRow calls ReadSchema
 * first, so the stream is past the header before any value is read, and the cached column types
 * then decide how many bytes each value takes. Table calls ReadSchema and then calls ReadRow until
 * it returns null.
 */
using System.Collections.Generic;
using System.IO;

namespace TD
{
    /// <summary>
    /// Reads a table file written by BinaryDataWriter. All numbers are little-endian:
    /// int32 column count; per column a string name (7-bit length, UTF-8) and a FIELD_TYPE byte;
    /// then rows to the end of the data, each holding every column's value in column order.
    /// </summary>
    public class BinaryDataReader : IDataReader
    {
        /// <summary>
        /// Null when the data was null; every read then gives no schema and no rows.
        /// </summary>
        private BinaryReader m_Reader;
        private string m_ClassName;
        /// <summary>
        /// Null until the header has been read; once set, it also marks that the stream is past the
        /// header.
        /// </summary>
        private Schema m_Schema;

        /// <summary>
        /// A missing file passes null data instead of throwing, so it reads as no table; the path
        /// also serves as the class name in the schema and in error messages.
        /// </summary>
        public BinaryDataReader(string path)
            : this(File.Exists(path) ? File.ReadAllBytes(path) : null, path)
        {
        }

        /// <summary>
        /// Null data, as BaseConfig gives for a name it lacks, reads as no table.
        /// </summary>
        public BinaryDataReader(byte[] data, string classname)
        {
            m_ClassName = classname;
            if (data != null)
            {
                m_Reader = new BinaryReader(new MemoryStream(data));
            }
        }

        public Schema ReadSchema()
        {
            if (m_Schema != null || m_Reader == null)
            {
                return m_Schema;
            }
            m_Schema = new Schema();
            m_Schema.ClassName = m_ClassName;
            int count = m_Reader.ReadInt32();
            for (int i = 0; i < count; i++)
            {
                FieldDefine define = new FieldDefine();
                define.FieldName = m_Reader.ReadString();
                define.FieldType = (FIELD_TYPE)m_Reader.ReadByte();
                // Index records the column's position in file order, the same order every row's
                // values follow.
                define.Index = i;
                m_Schema.AddDefine(define);
            }
            return m_Schema;
        }

        public Row ReadRow()
        {
            // Rows have no count and no end marker: the data ends exactly where the last row ends,
            // so a stream at its end means no more rows. A row cut short partway throws
            // EndOfStreamException from BinaryReader instead of returning null.
            if (ReadSchema() == null || m_Reader.BaseStream.Position >= m_Reader.BaseStream.Length)
            {
                return null;
            }
            Row row = new Row(m_Schema, m_Schema.Count);
            for (int i = 0; i < m_Schema.Count; i++)
            {
                row.m_Fields.Add(ReadField(m_Schema.GetDefine(i).FieldType));
            }
            return row;
        }

        private Field ReadField(FIELD_TYPE type)
        {
            switch (type)
            {
                case FIELD_TYPE.INT:
                    return new Field(m_Reader.ReadInt32());
                case FIELD_TYPE.SHORT:
                    return new Field(m_Reader.ReadInt16());
                case FIELD_TYPE.STRING:
                    return new Field(m_Reader.ReadString());
                case FIELD_TYPE.BOOL:
                    return new Field(m_Reader.ReadBoolean());
                case FIELD_TYPE.FLOAT:
                    return new Field(m_Reader.ReadSingle());
                case FIELD_TYPE.INT_ARR:
                    // Arrays carry an int32 length before their elements, so [3, 5] takes 12
                    // bytes: 2, then 3, then 5.
                    int[] ints = new int[m_Reader.ReadInt32()];
                    for (int i = 0; i < ints.Length; i++)
                    {
                        ints[i] = m_Reader.ReadInt32();
                    }
                    return new Field(ints);
                case FIELD_TYPE.FLOAT_ARR:
                    float[] floats = new float[m_Reader.ReadInt32()];
                    for (int i = 0; i < floats.Length; i++)
                    {
                        floats[i] = m_Reader.ReadSingle();
                    }
                    return new Field(floats);
                case FIELD_TYPE.INT_INT_DICT:
                    int count = m_Reader.ReadInt32();
                    Dictionary<int, int> dict = new Dictionary<int, int>(count);
                    for (int i = 0; i < count; i++)
                    {
                        int key = m_Reader.ReadInt32();
                        // A key that appears twice keeps its later value.
                        dict[key] = m_Reader.ReadInt32();
                    }
                    return new Field(dict);
                default:
                    // Each value's size depends on its type, so nothing after an unknown type byte
                    // could be decoded.
                    throw new InvalidDataException(m_ClassName + ": unknown field type " + type);
            }
        }
    }
}
