/*
 * Ends a battle: it marks BattleInfo as over, writes results into it, clears the battle manager,
 * restores the network status and sends battle_end with BattleInfo.
 */
using System.Collections.Generic;

namespace Battle
{
  /// <summary>
  /// 战斗结束
  /// </summary>
  internal class BattleStateOver : AbsBattleState
  {
    public BattleStateOver()
    {

    }

    public override void Enter()
    {
      BattleManager.instance.BattleInfo.isBattleOver = true;
      UpdateHPToResult();
      UpdateAntiqueResult();
      // Both result updates above read the actor and buff controls and run before this clear.
      BattleManager.instance.Clear();
      BattleManager.instance.SetNetorkStatusBack();
      GotoNext();
    }

    protected virtual void GotoNext()
    {
      GlobalFunction.SendNotification(ENotificationIDs.battle_end, BattleManager.instance.BattleInfo);
    }

    private void UpdateHPToResult()
    {
      BattleInfo battleInfo = BattleManager.instance.BattleInfo;
      List<IBattleActor> actors_left = BattleActorControl.instance.GetSideActors(BattleSideType.Left);
      for (int i = 0; i < actors_left.Count; i++)
      {
        IBattleActor actor = actors_left[i];
        // Live hp is copied into attribInfo before GetSideActorInfos snapshots the left side, so
        // the result carries each actor's remaining health.
        actor.VOBattleActor.attribInfo.curHp = actor.VOBattleActor.hp;
      }
      battleInfo.actorInfosLeft = BattleActorControl.instance.GetSideActorInfos(BattleSideType.Left);
    }

    /// <summary>
    /// 战斗发放的物品
    /// </summary>
    private void UpdateAntiqueResult()
    {
      // Buff config ids of type Antique still held in the battle become the result's
      // resultBuffIds.
      List<int> filterOutBuffs = BattleBuffsControl.instance.FilterOutAllBuffCfgIdByType(BasicEffectType.Antique);
      BattleInfo battleInfo = BattleManager.instance.BattleInfo;
      battleInfo.result.resultBuffIds = filterOutBuffs;
    }
  }
}
