/*
 * Builds the list of asset bundle names a battle needs, hands it to the loader, then resets the
 * battle controls and moves to the Welcome state. Enter fills the loadArr stack in a fixed order:
 * common effects, UI panels, the scene model, every actor with its skills and summons, and preset
 * buffs. Server battles leave out the waiting and formation panels and the formation scene.
 * StartLoad removes duplicates and passes the stack to the loader, which calls OnLoadCompleteList
 * when done. Exit sends battle_inited and drops battleInfo and the list, so the state can be
 * entered again for the next battle.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TDStruct;
using UnityEngine;

namespace Battle
{
  /// <summary>
  /// 清除之前战斗资源
  /// 加载npc准备战斗
  /// 加载战斗公用ui
  /// 加载战斗场景文件
  /// 加载战斗的角色
  /// 加载预设的buff效果
  /// </summary>
  internal class BattleStateInit : AbsBattleState
  {
    //预加载背景数据
    protected BattleInfo battleInfo;
    /// <summary>
    /// Count of unique bundle names after de-duplication, set in StartLoad.
    /// </summary>
    protected int totalLoadSize;
    /// <summary>
    /// Pending bundle names; AddToLoadList pushes onto it and FilterOutSameLoad replaces it with a
    /// de-duplicated stack.
    /// </summary>
    protected Stack<string> loadArr = new Stack<string>();
    /// <summary>
    /// Monster ids already expanded by AddBasicEffect while this list is built; it stops a summon
    /// from being walked twice or from recursing through its own monster's skills.
    /// </summary>
    private HashSet<int> addedMonsterIds = new HashSet<int>();

    public BattleStateInit()
    {

    }

    public override void Enter()
    {
      battleInfo = BattleManager.instance.BattleInfo;

      AddNormalLoadList();
      AddUILoadList();
      AddBattleSceneLoadList();
      AddBattleActorLoadList();
      AddPreBuffs();
      // UI is closed after the list is built and before loading starts; battleInfo.isReconnecting
      // is passed through.
      ViewControl.instance.CloseStackAndSubUI(battleInfo.isReconnecting);
      StartLoad();
    }

    public override void Exit()
    {
      GlobalFunction.SendNotification(ENotificationIDs.battle_inited, battleInfo.battleType);
      ViewControl.instance.HideAllUI();
      battleInfo = null;
      loadArr.Clear();
    }

    protected void StartLoad()
    {
      // The summoned-monster ids only guard the list just built; the subclasses' Exit does not
      // run this one, so they are dropped here.
      addedMonsterIds.Clear();
      FilterOutSameLoad();
      totalLoadSize = loadArr.Count;
      DoLoad();
    }

    private void FilterOutSameLoad()
    {
      // Distinct keeps the first time each name appears, and a Stack enumerates from top to
      // bottom, so rebuilding the stack from that list reverses the pop order. Example: pushes A,
      // B, A enumerate as A, B, A, which gives [A, B], and the new stack pops B then A.
      IEnumerable<string> set = loadArr.Distinct();
      loadArr = new Stack<string>(set.ToList());
    }

    protected virtual void DoLoad(bool NeedNetwork = false)
    {
      var loader = BattleManager.instance.battleLoadWinLoseUI.GetLoadLoader(loadArr, OnLoadCompleteList);
      // Stored so the Offline state can destroy this loader.
      BattleManager.instance.LoaderCurrent = loader;
      GlobalFunction.SendNotification(ENotificationIDs.loading, loader);
    }

    protected void OnLoadCompleteList()
    {
      UnityEngine.Debug.Log("Battle Preload Complete");

      // The controls are reset from battleInfo only after every bundle in the list has loaded.
      BattleSceneControl.instance.Reset(battleInfo);
      BattleActorControl.instance.Reset(battleInfo);
      BattleCamerControl.instance.Reset();
      BattleLightControl.instance.Reset();
      BattleBloodControl.instance.Reset();
      BattleLinghControl.instance.Reset();

      if (battleInfo.onLoadingComplete != null)
      {
        battleInfo.onLoadingComplete(battleInfo);
      }

      GotoNextState();
    }

    protected virtual void GotoNextState()
    {
      // The random list is generated before Welcome; the Play state later draws from BattleRandom
      // to hand out random buffs.
      BattleRandom.instance.GenerateBattleRandomList();
      BattleManager.instance.SwitchState(BattleStateTypes.Welcome);
    }

    protected void AddUILoadList()
    {
      AddToLoadList(BattleConsts.UI_BATTLE_MAIN);
      AddToLoadList(BattleConsts.UI_BATTLE_WIN);
      AddToLoadList(BattleConsts.UI_BATTLE_LOSE);
      AddToLoadList(BattleConsts.UI_BATTLE_BLOOD);
      // Server battles stop here and never load the waiting and formation panels.
      if (BattleManager.instance.IsServerBattle()) return;
      AddToLoadList(BattleConsts.UI_BATTLE_WAIT);
      AddToLoadList(BattleConsts.UI_BATTLE_EMBATTLE);
    }

    protected void AddNormalLoadList()
    {
      AddToLoadList(BattleConsts.EFFECT_BATTLE_HINT);
      AddToLoadList(BattleConsts.EFFECT_BATTLE_SELE);
      AddToLoadList(BattleConsts.EFFECT_BATTLE_SELEABLE);
      AddToLoadList(BattleConsts.EFFECT_BATTLE_SELED);
      AddToLoadList(BattleConsts.EFFECT_BATTLE_SHADOW);
      // The formation scene and its objects are needed only outside server battles; the Embattle
      // state unloads the scene on exit.
      if (BattleManager.instance.IsServerBattle()) return;
      AddToLoadList(BattleConsts.SCENE_BATTLE_BUZHEN);
      AddToLoadList(BattleConsts.OBJ_BATTLE_BUZHEN_PILLAR);
      AddToLoadList(BattleConsts.OBJ_BATTLE_BUZHEN_SLIGHT);
      AddToLoadList(BattleConsts.OBJ_BATTLE_BUZHEN_ZHUJUE);
      AddToLoadList(BattleConsts.OBJ_BATTLE_BUZHEN_XIAZHEN);
    }

    protected void AddBattleSceneLoadList()
    {
      AddToLoadList(battleInfo.battleSceneCfg.Model);
    }

    protected virtual void AddBattleActorLoadList()
    {
      AddActorLoadList(battleInfo.actorInfosNPC);
      AddActorLoadList(battleInfo.actorInfosLeft);
      AddActorLoadList(battleInfo.actorInfosRightList);
      AddActorLoadList(battleInfo.majorList);
      AddActorLoadList(battleInfo.partnerList);
    }

    protected void AddActorLoadList(List<List<BattleActorInfo>> actorInfoss)
    {
      foreach (List<BattleActorInfo> actorInfos in actorInfoss)
      {
        // A null or empty group is logged but not skipped; the overload below returns on null and
        // does nothing for an empty list.
        if (actorInfos == null || actorInfos.Count <= 0)
        {
          UnityEngine.Debug.LogError(CommonMsgConfig.instance.GetString(1062));
        }
        AddActorLoadList(actorInfos);
      }
    }

    protected void AddActorLoadList(List<BattleActorInfo> actorInfos)
    {
      if (actorInfos == null) return;
      foreach (BattleActorInfo actorInfo in actorInfos)
      {
        // Null entries are skipped; each actor adds its own bundles and then those of all its
        // skills.
        if (actorInfo == null) continue;
        TDStruct.BattleActor actorcfg = BattleActorConfig.instance.Get(actorInfo.battleCfgId);
        AddActorLoad(actorInfo, actorcfg);
        AddSkillsLoad(actorInfo);
      }
    }

    protected void AddActorLoad(BattleActorInfo actorInfo, TDStruct.BattleActor battleActorCfg)
    {
      AddToLoadList(actorInfo.AB);
      AddToLoadList(battleActorCfg.Join_effect);
      AddToLoadList(battleActorCfg.Die_effect);
    }

    protected void AddPreBuffs()
    {
      AddBuffEffectList(battleInfo.leftAllBuffs);
      AddBuffEffectList(battleInfo.leftRandomBuffs);
      AddBeginBuffs();
    }

    private void AddBeginBuffs()
    {
      if (battleInfo.beginBuffs == null) return;
      foreach (KeyValuePair<long, List<int>> kvp in battleInfo.beginBuffs)
      {
        AddBuffEffectList(kvp.Value);
      }
    }

    private void AddSkillsLoad(BattleActorInfo battleActorInfo)
    {
      for (int i = 0; i < battleActorInfo.skillIds.Count; i++)
      {
        // Each skill is guarded on its own, so a failing config lookup is logged and the remaining
        // skills are still added.
        try
        {
          AddSkillEffectList(battleActorInfo.skillIds[i]);
        }
        catch (Exception e)
        {
          UnityEngine.Debug.LogError(CommonMsgConfig.instance.GetString(1063) + battleActorInfo + CommonMsgConfig.instance.GetString(1064) + e);
        }
      }
    }

    private void AddSkillEffectList(int skillId)
    {
      TDStruct.BattleSkill battleSkill = BattleSkillConfig.instance.Get(skillId);
      BattleSkillEx skillEx = BattleSkillExConfig.instance.Get(battleSkill.Skillex_id);
      BattleSuperSkillEx superEx = BattleSuperSkillExConfig.instance.Get(battleSkill.Super_skillex_id);
      // Super skill scenes, skill effects and bullet effects are each pushed only when their
      // config exists.
      if (superEx != null)
        AddToLoadList(superEx.Scene1);
      if (superEx != null)
        AddToLoadList(superEx.Scene2);
      AddBuffEffectList(battleSkill.Skillbuff_id);
      // This may add summoned monsters with their skills, which leads back into this method.
      AddBasicEffect(battleSkill.Skilleffect_id);
      if (skillEx != null)
        AddToLoadList(skillEx.Skill_effect_ab);
      if (skillEx != null)
        AddToLoadList(skillEx.Hurt_effect_ab);
      if (skillEx != null)
        AddToLoadList(skillEx.Move_f_effect_ab);
      if (skillEx != null)
        AddToLoadList(skillEx.Move_b_effect_ab);
      if (skillEx != null)
      {
        BattleSkillBulletEx bulletEx = BattleSkillBulletExConfig.instance.Get(skillEx.Bullet_id);
        if (bulletEx != null)
          AddToLoadList(bulletEx.Fly_ab);
        if (bulletEx != null)
          AddToLoadList(bulletEx.Fly_explore_ab);
      }
    }


    //特殊逻辑下，skillEffectIds[0]会召换其他角色上场
    //会加载其他角色
    /// <summary>
    /// SkillEffectType.Type_Call_Monster
    /// </summary>
    /// <param name="skillEffectIds"></param>
    private void AddBasicEffect(int[] skillEffectIds)
    {
      for (int i = 0; i < skillEffectIds.Length; i++)
      {
        BattleSkillEffect battleSkillEffect = BattleSkillEffectConfig.instance.Get(skillEffectIds[i]);
        if (battleSkillEffect == null) continue;
        //召唤怪物的特殊逻辑，从1开始是max_num
        if (battleSkillEffect.Basic_effect == 70)
        {
          for (int j = 1; j < battleSkillEffect.Effect_num.Length; j++)
          {
            int monsterId = battleSkillEffect.Effect_num[j];
            if (!addedMonsterIds.Add(monsterId)) continue;
            Monster monsterCfg = MonsterConfig.instance.Get(monsterId);
            // The monster is loaded like a placed actor: its bundle, its join and die effects, and
            // its skills.
            BattleActorInfo actorInfo = new BattleActorInfo(monsterCfg);
            TDStruct.BattleActor actorcfg = BattleActorConfig.instance.Get(actorInfo.battleCfgId);
            AddActorLoad(actorInfo, actorcfg);
            AddSkillsLoad(actorInfo);
          }
        }
        else
        {
          // Other effects add only the bundles of their extra buffs.
          AddBuffEffectList(battleSkillEffect.Buff_extra_ids);
        }
      }
    }

    private void AddBuffEffectList(List<int> buffIds)
    {
      if (buffIds == null)
        return;
      // Delegates to the array overload, which does the work.
      AddBuffEffectList(buffIds.ToArray());
    }

    private void AddBuffEffectList(int[] buffIds)
    {
      if (buffIds == null)
        return;
      for (int i = 0; i < buffIds.Length; i++)
      {
        int buffId = buffIds[i];
        BattleSkillBuff skillBuff = BattleSkillBuffConfig.instance.Get(buffId);
        // Each buff found adds its two bundles; ids with no config add nothing.
        if (skillBuff != null)
          AddToLoadList(skillBuff.Ex_ab);
        if (skillBuff != null)
          AddToLoadList(skillBuff.Affect_ab);
        if (skillBuff != null)
        {
          BasicEffect basicEffect = BasicEffectConfig.instance.Get(skillBuff.Basic_effect);
          // Extra buffs are followed recursively only when the buff's basic effect has a config.
          if (basicEffect != null)
          {
            AddBuffEffectList(skillBuff.Buff_extra_ids);
          }
        }
      }
    }

    protected void AddToLoadList(string ab)
    {
      // Skips null and the literal text "null"; every other name is pushed, duplicates included,
      // and FilterOutSameLoad removes them later.
      if (ab != null && "null" != ab)
      {
        loadArr.Push(ab);
      }
    }

  }
}
