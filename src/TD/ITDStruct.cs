namespace TD
{
    /// <summary>
    /// A table row class. Table.GetStructList calls Create on a template for each row and then Init
    /// with that row.
    /// </summary>
    public interface ITDStruct
    {
        void Init(Row row);

        ITDStruct Create();
    }
}
