/*
 * Runs the fight itself through a BattleTurn created once in Init. Enter shows the battle UI,
 * applies the skills and buffs that must exist before the first turn, and records the left
 * formation by position. It then initialises the turn order, starts the turn machine and applies
 * the saved speed and auto setting. Flags guard the pre-battle additions, so re-entering the state
 * in the same battle adds nothing twice. Clear closes the panels, clears the turn and resets the
 * flags for the next battle.
 */
using System.Collections.Generic;
using TDStruct;
using UnityEngine;

namespace Battle
{
  /// 战斗开始
  internal class BattleStatePlay : AbsBattleState
  {
    /// <summary>
    /// Created once in Init and reused; Exit and Clear only clear it.
    /// </summary>
    protected BattleTurn battleTurn;
    /// <summary>
    /// These flags are set on first use and reset only in Clear.
    /// </summary>
    protected bool IsMajorSkillAdd = false;
    protected bool IsBuffAdded = false;
    protected bool IsPassBuffAdded = false;

    public BattleStatePlay()
    {
    }

    public override void Init()
    {
      battleTurn = new BattleTurn();
    }

    public override void Enter()
    {
      ShowUI();
      AddBuffsBeforePlay();
      SetLeftActorsFormation();
      BattleOrderControl.instance.InitActors();
      battleTurn.SwitchState(BattleTurnStateType.Start);
      SetSpeedAndAuto();
    }

    public override void Exit()
    {
      battleTurn.Clear();
    }

    public override void SwitchAutoBattle(bool autoBattle)
    {
      battleTurn.SwitchToAuto(autoBattle);
    }

    protected void SetSpeedAndAuto()
    {
      BattleUIControl.instance.SetBattleSpeed(BattleManager.instance.SpedBattle);
      BattleUIControl.instance.SetAutoBattle(BattleManager.instance.AutoBattle, BattleManager.instance.AutoBattle);
    }

    protected void SetLeftActorsFormation()
    {
      BattleInfo battleInfo = BattleManager.instance.BattleInfo;
      List<IBattleActor> actors_left = BattleActorControl.instance.GetSideActors(BattleSideType.Left);
      List<BattleActorInfo> leftFormationList = new List<BattleActorInfo>();
      // One entry per slot from 0 to POS_TOTAL_LEFT - 1, with null where no actor stands. Example:
      // actors at 0 and 2 with three slots give [a, null, b]. If two actors share a slot the first
      // one in the list wins, and positions outside the range are left out.
      for (int i = 0; i < BattleConsts.POS_TOTAL_LEFT; i++)
      {
        bool isFound = false;
        foreach (IBattleActor actor in actors_left)
        {
          if (actor.VOBattleActor.posIndex == i)
          {
            leftFormationList.Add(actor.VOBattleActor.battleActorInfo);
            isFound = true;
            break;
          }
        }
        if (!isFound)
        {
          leftFormationList.Add(null);
        }
      }
      battleInfo.actorInfosLeftFormation = leftFormationList;
    }

    protected virtual void AddBuffsBeforePlay()
    {
      if (IsBuffAdded) return;
      IsBuffAdded = true;
      // Major skills are added before passive buffs, so the passive buffs of those extra skills
      // are applied too.
      AddMajorSkill();
      AddPassiveBuffs();
      AddCertainBuffs();
      AddAllBuffs();
      AddRandomBuffs();
    }

    #region 只会子执行一
    /// <summary>
    /// 主角技能列表
    /// </summary>
    protected void AddMajorSkill()
    {
      if (IsMajorSkillAdd) return;
      IsMajorSkillAdd = true;
      BattleInfo battleInfo = BattleManager.instance.BattleInfo;
      List<int> skillList = battleInfo.majorOtherSkillList;
      if (skillList == null)
        return;
      IBattleActor actor_major = BattleActorControl.instance.GetSideMajorActor(BattleSideType.Left);
      for (int i = 0; i < skillList.Count; i++)
      {
        int skillId = skillList[i];
        VOSkill voSkill = BattleSkillControl.instance.GetVOSkill(skillId);
        // Appends to the left major actor's skill list; each id in the list is added with no
        // duplicate check.
        actor_major.VOBattleActor.skills.Add(voSkill);
      }
    }

    protected void AddPassiveBuffs()
    {
      if (IsPassBuffAdded) return;
      IsPassBuffAdded = true;
      List<IBattleActor> allActors = BattleActorControl.instance.GetAllActors();
      for (int i = 0; i < allActors.Count; i++)
      {
        IBattleActor actor = allActors[i];
        List<VOSkill> allSkill = actor.VOBattleActor.skills;
        for (int k = 0; k < allSkill.Count; k++)
        {
          TDStruct.BattleSkill cfgSkill = allSkill[k].cfgSkill;
          // Every skill whose Skill_type is not 1 applies its buff ids to its own actor, which is
          // both source and target.
          if (cfgSkill.Skill_type != 1)
          {
            BattleBuffsControl.instance.AddBuffs(
              cfgSkill.Skillbuff_id,
              actor,
              actor,
              false
            );
          }
        }
      }
    }

    protected void AddCertainBuffs()
    {
      BattleInfo battleInfo = BattleManager.instance.BattleInfo;
      if (battleInfo.beginBuffs == null) return;
      //add certain buffs to certain actor
      List<IBattleActor> allActors = BattleActorControl.instance.GetAllActors();
      for (int i = 0; i < allActors.Count; i++)
      {
        IBattleActor actor = allActors[i];
        List<int> buffs;
        // beginBuffs is keyed by the actor's serverHeroID; actors without an entry get nothing.
        battleInfo.beginBuffs.TryGetValue(actor.VOBattleActor.battleActorInfo.serverHeroID, out buffs);
        if (buffs == null) continue;

        for (int j = 0; j < buffs.Count; j++)
        {
          BattleBuffsControl.instance.AddBuff(
            buffs[j],
            actor,
            actor,
            false
          );
        }
      }
    }

    /// <summary>
    /// 添加上阵者的全局buff
    /// </summary>
    protected void AddAllBuffs()
    {
      BattleInfo battleInfo = BattleManager.instance.BattleInfo;
      if (battleInfo.leftAllBuffs == null) return;
      List<IBattleActor> actors_left = BattleActorControl.instance.GetSideActors(BattleSideType.Left);
      // Every left actor gets the whole leftAllBuffs list.
      int[] buffs = battleInfo.leftAllBuffs.ToArray();
      for (int i = 0; i < actors_left.Count; i++)
      {
        IBattleActor actor = actors_left[i];
        BattleBuffsControl.instance.AddBuffs(
          buffs,
          actor,
          actor,
          false
        );
      }
    }

    protected void AddRandomBuffs()
    {
      BattleInfo battleInfo = BattleManager.instance.BattleInfo;
      if (battleInfo.leftRandomBuffs == null) return;
      // Each buff id goes to one left actor drawn from BattleRandom, so an id listed twice may
      // land on two different actors.
      for (int i = 0; i < battleInfo.leftRandomBuffs.Count; i++)
      {
        int buffId = battleInfo.leftRandomBuffs[i];
        BattleSkillBuff skillBuffCfg = BattleSkillBuffConfig.instance.Get(buffId);
        BasicEffect basicEffectCfg = BasicEffectConfig.instance.Get(skillBuffCfg.Basic_effect);
        List<IBattleActor> actors_left = BattleActorControl.instance.GetSideActors(BattleSideType.Left);
        IBattleActor target;
        // For effect type 1001, actors already holding a NearDeath buff are removed from the
        // candidates before the draw.
        if (basicEffectCfg.Type == 1001)
        {
          FilterOutNearDeathActor(actors_left);
          target = BattleRandom.instance.GetRandomList<IBattleActor>(actors_left);
        }
        else
        {
          target = BattleRandom.instance.GetRandomList<IBattleActor>(actors_left);
        }
        BattleBuffsControl.instance.AddBuff(
          buffId,
          target,
          target,
          false
        );
      }
    }

    protected void FilterOutNearDeathActor(List<IBattleActor> actors)
    {
      // Iterates a copy, so removing from the list inside the loop does not disturb the
      // enumeration.
      IBattleActor[] actorArr = actors.ToArray();
      foreach (IBattleActor actor in actorArr)
      {
        IBattleBuff hasNearDeath = BattleBuffsControl.instance.GetOneBuffByBasicEffectType(actor.BattleID, BasicEffectType.NearDeath);
        if (hasNearDeath != null)
          actors.Remove(actor);
      }
    }
    #endregion

    protected virtual void ShowUI()
    {
      BattleUIControl.instance.ShowBattleMain(true);
      BattleLinghControl.instance.UpdateUILinghuo();
    }

    public override void Clear()
    {
      GlobalFunction.ClosePanel(BattleConsts.UI_BATTLE_BLOOD);
      GlobalFunction.ClosePanel(BattleConsts.UI_BATTLE_MAIN);
      battleTurn.Clear();
      // Resetting the flags lets the next battle add major skills and buffs again.
      IsPassBuffAdded = false;
      IsMajorSkillAdd = false;
      IsBuffAdded = false;
    }
  }
}
