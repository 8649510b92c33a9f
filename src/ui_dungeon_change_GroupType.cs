/// <summary>
/// Dungeon-change group kinds valued 1 to 4; zero names no group.
/// </summary>
public enum ui_dungeon_change_GroupType
{
    e_dungeon = 1,
    e_arena = 2,
    e_realtime_pvp = 3,
    e_trial = 4,
}
