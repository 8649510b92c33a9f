/// <summary>
/// Unity layer indices; the battle layers are 15 to 17, and Unity layer numbers stay within 0 to
/// 31.
/// </summary>
public enum LayerType
{
    Default = 0,

    BattleBg = 15,
    BattleShadow = 16,
    BattleRoles = 17,
}
