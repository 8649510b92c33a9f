namespace TD
{
    /// <summary>
    /// The kinds of table file. TDFactory reads and writes only binary, whose suffix is "bytes".
    /// </summary>
    public enum E_DataFile_Type
    {
        xls,
        binary,
    }
}
