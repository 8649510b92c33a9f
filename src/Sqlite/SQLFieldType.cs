namespace Sqlite
{
    /// <summary>
    /// Column types: INT and INT64 become INT columns, TEXT a TEXT column.
    /// </summary>
    public enum SQLFieldType
    {
        INT,
        INT64,
        TEXT,
    }
}
