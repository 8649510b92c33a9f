/*
 * A settable battle instruction: an Index plus the integer ids of the attacker, the target and the
 * skill.
 */
namespace Battle
{
    /// <summary>
    /// 战斗指令
    /// </summary>
    public interface IBattleCommand
    {
        int Index
        {
            get;
            set;
        }

        int IDTarget
        {
            get;
            set;
        }

        int IDSkill
        {
            get;
            set;
        }

        int IDAttcker
        {
            get;
            set;
        }
    }
}
