/*
 * Contract for a buff on a battle actor. It links a config record, the IBasicEffect that carries
 * its behaviour, and the target and releaser actors. It tracks Turns and ShowTurns and exposes
 * Apply and DisApply, turn start and turn-over hooks, status checks, and freezing for a given
 * number of turns.
 */
using NetProtocal;

namespace Battle
{
    internal interface IBattleBuff
    {
        int ID
        {
            get;
        }

        /// <summary>
        /// 是否已被销毁
        /// </summary>
        bool Destroyed { get; }

        TDStruct.BattleSkillBuff CfgBattleBuff
        {
            get;
        }

        IBasicEffect BasicEffect
        {
            get;
        }

        IBattleActor Target
        {
            get;
        }
        IBattleActor Releaser
        {
            get;
        }

        int ShowTurns
        {
            get;
        }

        int Turns { get; }
        void Apply();
        void DisApply();
        void OnTurnOver();

        void OnTurnStart();

        bool IsBlockSkill();

        bool IsSeal();

        bool IsSupper();
        bool IsInvincible();

        bool IsAffect();

        /// <summary>
        /// 冻结若干回合，恢复后变化
        /// </summary>
        /// <param name="Times"></param>
        void Freeze(int Times);
        bool IsFreezing();
    }
}
