/*
 * Creates one instance of each listed PlayMaker mini-game action class under the HutongGames
 * MiniGame namespace, with the constructor as the only code.
 */
using HutongGames.PlayMaker.Actions.Behavior.MiniGame;

namespace Assets.Game.MiniGame.PlayMakerMiniGame
{
    class MiniGameDefine
    {
        /// <summary>
        /// Every instance is held only in a local and dropped when the constructor returns. Each
        /// action's constructor writes a construction line to the Unity log, and that log output is
        /// the only lasting effect of building this object.
        /// </summary>
        public MiniGameDefine()
        {
            DropGoldContactGold col = new DropGoldContactGold();
            DropGoldContactStone cos = new DropGoldContactStone();
            DropItemDestroy did = new DropItemDestroy();
            DropItemInit dii = new DropItemInit();
            DropItemReachFloor drf = new DropItemReachFloor();
            DropItemUpdatePos dup = new DropItemUpdatePos();
            DropItemUpdateSpeed dus = new DropItemUpdateSpeed();
            DropStoneContactStone dsc = new DropStoneContactStone();
            EnterMiniGame emg = new EnterMiniGame();
            ExitMiniGame exg = new ExitMiniGame();
            HideMiniGameTarget hmt = new HideMiniGameTarget();
            MiniGameGenerateDropItem mgg = new MiniGameGenerateDropItem();
            MiniGameInBattle mib = new MiniGameInBattle();
            MiniGamePause mp = new MiniGamePause();
            MiniGamePlayerMoveLeft pml = new MiniGamePlayerMoveLeft();
            MiniGamePlayerMoveRight pmr = new MiniGamePlayerMoveRight();
            MiniGameShowFail msf = new MiniGameShowFail();
            MiniGameShowWin msw = new MiniGameShowWin();
            MiniGameStart mgs = new MiniGameStart();
            ShowMiniGameTarget smt = new ShowMiniGameTarget();
            PlayerUpdate pu = new PlayerUpdate();
        }
    }
}
