/// <summary>
/// One key of GlobalFunction.CustomSort: the name of an int, long or bool field, and its
/// direction.
/// </summary>
public class SortFieldData
{
    public string name;
    public SortType sortType;
}
