/// <summary>
/// Panel names, each equal to its prefab and panel class name.
/// </summary>
public static class PanelName
{
    public const string ui_role_change = "ui_role_change";
}
