namespace TD
{
    /// <summary>
    /// The type of one column. The number is the byte written for the column in a table file, so
    /// the values must not change.
    /// </summary>
    public enum FIELD_TYPE
    {
        INT = 0,
        SHORT = 1,
        STRING = 2,
        BOOL = 3,
        FLOAT = 4,
        INT_ARR = 5,
        FLOAT_ARR = 6,
        INT_INT_DICT = 7,
    }
}
