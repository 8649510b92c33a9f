/// <summary>
/// Role panel kinds (1 and 2) and their child pages (1 to 8); zero names none.
/// </summary>
public enum RolePanelType
{
    E_Role=1,
    E_Partner =2,
}

public enum RolePanelChildType
{
    E_Info =1,
    E_Skill=2,
    E_Pet =3,
    E_Skin=4,
    E_Magic_Weapon =5, //法宝
    E_Awake=6,
    E_LvUp =7,
    E_Star=8,
}
