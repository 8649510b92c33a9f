/// <summary>
/// Empty class with only a parameterless constructor; it holds no state.
/// </summary>
class TaskNewsSectionInfo
{
    public TaskNewsSectionInfo()
    {
    }
}
