/*
 * Tracks the left side's linghuo, clamped between 0 and BattleConsts.LINGHUO_MAX. Every change
 * goes through ChangeLinghuo(int), which clamps the value and pushes it to the UI, while actions
 * by right-side actors are ignored. OnTurnOver counts left-side turns and grants a growing amount
 * at each LINGHUO_RECOVER_TURNS-th turn.
 */
using UnityEngine;

namespace Battle {
/// <summary>灵火系统</summary>
class BattleLinghControl : Singleton<BattleLinghControl>
{
    /// <summary>
    /// Number of left-side turns counted since Reset.
    /// </summary>
    int leftPassTurns;

    /// <summary>
    /// The amount gained per recovery, indexed by how many recovery points have passed. Index 0 is
    /// never granted, because a gain happens only when leftPassTurns reaches a positive multiple.
    /// </summary>
    static readonly int[] lingHuoRecoverTurn = { 0, 3, 4, 5 };

    public int Linghuo
    {
        get; private set;
    }

    /// <summary>重置</summary>
    public void Reset()
    {
        leftPassTurns = 0;
        // Zeroed first so that LINGHUO_INIT is added from 0 and still goes through the clamp and
        // the UI update.
        Linghuo = 0;
        ChangeLinghuo(BattleConsts.LINGHUO_INIT);
    }

    /// <summary>改变灵火</summary>
	public void ChangeLinghuo(IBattleActor BattleActor, int v)
    {
        if (BattleActor.VOBattleActor.side == BattleSideType.Right)
        {
            return;
        }
        ChangeLinghuo(v);
    }

    public void ChangeLinghuo(IBattleActor releaser, VOSkill voSkill, int NotReduceLinghuoSkillId = - 1)
    {
        // When the skill id matches this argument the cost is skipped, which lets one chosen skill
        // be free. The default of -1 means every skill pays unless a skill's id is -1.
        if (NotReduceLinghuoSkillId == voSkill.id)
        {
            return;
        }
        else
        {
            if (releaser.VOBattleActor.side == BattleSideType.Left)
            {
                ChangeLinghuo(-voSkill.cfgSkill.Energy);
            }
        }
    }

    public void ChangeLinghuo(int v)
    {
        Debug.LogWarningFormat("Player:{0} Linghuo Changed:{1}~n",Proxy<PlayerProxy>.Instance.PlayerInfo.id, v);
        Linghuo += v;
        if (Linghuo > BattleConsts.LINGHUO_MAX)
        {
            Linghuo = BattleConsts.LINGHUO_MAX;
        }
        else if (Linghuo < 0)
        {
            Linghuo = 0;
        }
        UpdateUILinghuo();
    }

    public void OnTurnOver(IBattleActor releaser)
    {
        if (releaser.VOBattleActor.side == BattleSideType.Right)
        {
            return;
        }
        leftPassTurns++;
        // With N as LINGHUO_RECOVER_TURNS, turn N gives arrIndex 1 and a gain of 3, and turn 2N
        // gives 4. Turn 3N and every later multiple give 5, because the index is clamped to the
        // last entry.
        int arrIndex = leftPassTurns / BattleConsts.LINGHUO_RECOVER_TURNS;
        // The UI receives the progress within the current cycle as the remainder, and the amount
        // the next recovery will grant, read one index ahead and clamped the same way.
        GlobalFunction.SendNotification(ENotificationIDs.ui_battlemain_set_energy_tip, new int[] { (leftPassTurns % BattleConsts.LINGHUO_RECOVER_TURNS), lingHuoRecoverTurn[Mathf.Min(arrIndex+1, lingHuoRecoverTurn.Length - 1)] });
        if (leftPassTurns % BattleConsts.LINGHUO_RECOVER_TURNS != 0)
        {
            return;
        }
        ChangeLinghuo(lingHuoRecoverTurn[Mathf.Min(arrIndex, lingHuoRecoverTurn.Length - 1)]);
    }

    public void UpdateUILinghuo()
    {
        GlobalFunction.SendNotification(ENotificationIDs.ui_battlemain_set_energy, Linghuo);
    }

    public void Print()
    {
        Debug.LogWarningFormat("Player:{0} Linghuo:{1}", Proxy<PlayerProxy>.Instance.PlayerInfo.id, this.Linghuo);
    }
}
}
