namespace TD
{
    /// <summary>
    /// Writes one table: the schema once, then each row, then Close.
    /// </summary>
    public interface IDataWriter
    {
        void WriteSchema(Schema schema);

        void WriteRow(Row row);

        void Close();
    }
}
