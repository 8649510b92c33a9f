namespace TD
{
    /// <summary>
    /// Reads one table: first its schema, then its rows in order.
    /// </summary>
    public interface IDataReader
    {
        /// <summary>
        /// Returns null when there is no data. Calling it again returns the same schema.
        /// </summary>
        Schema ReadSchema();

        /// <summary>
        /// The next row, with one typed Field per column, or null after the last row.
        /// </summary>
        Row ReadRow();
    }
}
