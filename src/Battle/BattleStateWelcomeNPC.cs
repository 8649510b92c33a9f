/*
 * Adds NPC actors once per battle and plays their entrance before moving to Play. When NPCs exist
 * and have not been added yet, it adds them, sets the background layer, plays Welcome on each,
 * shows the blood bars and waits 2000 before Play. Otherwise it only shows the blood bars and goes
 * to Play at once. Clear stops the coroutine and resets the flag for the next battle.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Battle
{
  /// <summary>
  /// 战斗场景的角色出来动画
  /// </summary>
  internal class BattleStateWelcomeNPC : AbsBattleState
  {
    private Coroutine WelcomeCorotine;
    /// <summary>
    /// Set on the first entry that adds NPCs; only Clear resets it.
    /// </summary>
    private bool NpcAdded;

    public BattleStateWelcomeNPC()
    {

    }

    public override void Enter()
    {
      if (!NpcAdded && BattleActorControl.instance.hasNPC())
      {
        NpcAdded = true;
        AddNPCs();
        ShowUI();
        WelcomeCorotine = BattleCoroutControl.instance.Start(ActorsWelcome());
      }
      else
      {
        ShowUI();
        GotoNextState();
      }
    }

    private void AddNPCs()
    {
      BattleActorControl.instance.AddNPCs();
      SetBattleLayers();
      List<IBattleActor> npcs = BattleActorControl.instance.GetNPCs();
      for (int i = 0; i < npcs.Count; i++)
      {
        IBattleActor actor = npcs[i];
        actor.Welcome();
      }
    }

    protected virtual IEnumerator ActorsWelcome()
    {
      yield return new BattleWait(2000);
      GotoNextState();
    }

    protected void SetBattleLayers()
    {
      BattleSceneControl.instance.SetOrginLayer(LayerType.BattleBg);
    }

    protected virtual void GotoNextState()
    {
      BattleManager.instance.SwitchState(BattleStateTypes.Play);
    }

    protected void ShowUI()
    {
      BattleUIControl.instance.ResetBloodbars();
      BattleUIControl.instance.ShowBloodUI(true);
    }

    public override void Exit()
    {
      BattleCoroutControl.instance.Stop(WelcomeCorotine);
      WelcomeCorotine = null;
    }

    public override void Clear()
    {
      Exit();
      NpcAdded = false;
    }
  }
}
