/*
 * Decides, one call at a time, whether a random mine battle triggers in the current chapter.
 * OnMineEvent adds one step for each call in a chapter whose mine config has HaveMine == 1. Below
 * MinStep nothing can trigger; from there the chance is steps / MaxStep, and a hit resets the
 * count to zero. The step count lives on this instance and is reset only by a hit.
 */
using UnityEngine;
using Game.PVE;
using Game.Graph;

namespace Game.Wonderland
{
    public class MineManager
    {
        protected IWonderlandManager m_wonderland_manager;

        // Data
        protected int m_mine_step_count;

        public MineManager(IWonderlandManager p_wonderland_manager)
        {
            m_wonderland_manager = p_wonderland_manager;

        }

        public void Dispose()
        {
            m_wonderland_manager = null;
            
        }

        public IWonderlandManager WonderlandManager
        {
            get
            {
                return m_wonderland_manager;
            }
        }

        protected int MineStepCount
        {
            get
            {
                return m_mine_step_count;
            }
            set
            {
                m_mine_step_count = value;
            }
        }

        /// <summary>
        /// Reads the current chapter's mine config on every access.
        /// </summary>
        public int BattleId
        {
            get
            {
                int t_chapter_id = WonderlandManager.DefaultSectionManager.ChapterId;
                TDStruct.WonderlandMineCfg t_mine_cfg = Singleton<WonderlandMineConfig>.instance.GetMineCfg(t_chapter_id);
                return t_mine_cfg.BattleId;
            }
        }

        public bool OnMineEvent()
        {
            int t_chapter_id = WonderlandManager.DefaultSectionManager.ChapterId;
            TDStruct.WonderlandMineCfg t_mine_cfg = Singleton<WonderlandMineConfig>.instance.GetMineCfg(t_chapter_id);
            if (t_mine_cfg == null)
            {
                return false;
            }

            if (t_mine_cfg.HaveMine != 1)
            {
                return false;
            }
            // The count rises before the minimum check, so steps keep adding up while still under
            // MinStep.
            MineStepCount += 1;
            LogHelper.Log("MineManager.TryTriggerMine, Turn: " + WonderlandManager.TurnCount + ", MineStep: " + MineStepCount);

            int t_min_step = t_mine_cfg.MinStep;
            int t_max_step = t_mine_cfg.MaxStep;

            if (MineStepCount < t_min_step)
            {
                LogHelper.Log("Under.Min.Step, skip mine: " + MineStepCount + " / " + t_min_step + " / " + t_max_step);
                return false;
            }

            LogHelper.Log("Mine Status: " + MineStepCount + " / " + t_min_step + " / " + t_max_step);
            // A visible-monster battle in this same turn blocks the mine, but the step just
            // counted is kept.
            if (WonderlandManager.BattleInfo.BattleTurnCount == WonderlandManager.TurnCount)
            {
                LogHelper.Log("VisibleMonster.Battle Finish, Now Never Enter.Mine.Monster.");
                return false;
            }

            // With MinStep 3 and MaxStep 10, steps 1 and 2 return early, step 3 rolls against 0.3,
            // and step 10 rolls against 1.0.
            float t_mine_prob = (MineStepCount * 1.0f) / t_max_step;
            float t_rand = MathHelper.RandomFloat(0, 1);
            LogHelper.Log("Roll: " + t_rand + " / " + t_mine_prob);
            if (t_rand <= t_mine_prob)
            {
                MineStepCount = 0;
                return true;
            }

            return false;
        }


    }
}
