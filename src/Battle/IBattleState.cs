/*
 * Battle phase contract: PVP server callbacks plus Init, Enter and Exit, per-frame Update,
 * auto-battle switching and Clear.
 */
namespace Battle
{

    internal interface IBattleState: IBattleStatePVP
    {
        void Init();

        void Enter();
        void Exit();
        void Update();

        void SwitchAutoBattle(bool autoBattle);

        /// <summary>
        /// 清空显示
        /// </summary>
        void Clear();
    }
}
