/// <summary>
/// Guide groups named in code, cast to the GuideGroup id.
/// </summary>
public enum GuideType
{
    /// <summary>
    /// The guide of the first PvE battle. The code does not give its id; 1 is chosen as the first
    /// group, below the groups 3, 4 and 5 that other panels name.
    /// </summary>
    STARTPVE = 1,
}
