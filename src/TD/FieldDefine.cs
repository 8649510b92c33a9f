/*
 * Describes one column of a schema: its name, value type and position.
 */
namespace TD
{
    public class FieldDefine
    {
        public string FieldName;
        public FIELD_TYPE FieldType;
        public int Index;
    }
}
