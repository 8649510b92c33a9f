/*
 * Spawns falling items for the gold and stone drop modes of the mini-game. OnGenerate returns
 * early while paused or outside battle. Otherwise it picks a drop template by weighted random from
 * the mode's DropConfig and takes the next slot from DropQueue. It turns that slot into a world
 * position above the camera view, then builds the item hierarchy with its FSM variables and a
 * DropItemMono. DropQueue refills itself from a randomly chosen drop sequence whenever it runs
 * dry, so slots come out one whole sequence at a time. GetGenerateRate reports the DropRate
 * configured for the current mode.
 */
using HutongGames.PlayMaker;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using TDStruct;
using UnityEngine;

namespace Game.MiniGame
{
    public class MiniGameDropItemGenerator
    {
        /// <summary>
        /// 掉落左边位置
        /// </summary>
        public static Vector3 GENERATOR_LEFT_POS = new Vector3(0.05f, 1.1f, 0.0f);
        /// <summary>
        /// 掉落右边位置
        /// </summary>
        public static Vector3 GENERATOR_RIGHT_POS = new Vector3(0.95f, 1.1f, 0.0f);
        /// <summary>
        /// 掉落分段
        /// </summary>
        public static int DROP_SLOT_COUNT = 20;
        /// <summary>
        /// 掉落槽序列
        /// </summary>
        protected Queue<int> m_drop_slot_queue = new Queue<int>();

        /// <summary>
        /// 掉落列队
        /// </summary>
        protected Queue<int> DropQueue
        {
            get
            {
                // The queue is refilled only when empty. A sequence string is chosen for the game
                // mode and its slot numbers are copied in order, so one whole sequence is used up
                // before the next is drawn. An unknown mode logs an error and supplies the single
                // slot 1.
                if (m_drop_slot_queue.Count <= 0)
                {
                    Queue<int> sequenceQueue = new Queue<int>();
                    switch (MiniGameManager.GetInstance.GameMode)
                    {
                        case GameMode.DropGold:
                            string cgold = MiniGameManager.GetInstance.DropGoldLevelCfg.DropSequenceArray;
                            sequenceQueue = this.RecruitDropSlots(cgold);
                            break;
                        case GameMode.DropStone:
                            string cstone = MiniGameManager.GetInstance.DropStoneLevelCfg.DropSequenceArray;
                            sequenceQueue = this.RecruitDropSlots(cstone);
                            break;
                        default:
                            LogHelper.LogError("GameMode Error: " + MiniGameManager.GetInstance.GameMode);
                            sequenceQueue.Enqueue(1);
                            break;
                    }
                    // Copying one element at a time keeps the config order, because both queues
                    // are FIFO.
                    while (sequenceQueue.Count > 0)
                    {
                        int curSlot = sequenceQueue.Dequeue();
                        m_drop_slot_queue.Enqueue(curSlot);
                    }
                }
                if (m_drop_slot_queue.Count <= 0)
                {
                    LogHelper.LogError("Queue error, no data found.");

                }
                return m_drop_slot_queue;
            }
        }

        #region 生成掉落物
        /// <summary>
        /// 产生
        /// </summary>
        public void OnGenerate()
        {
            // Nothing spawns while paused or outside MiniGameState.InBattle.
            if (MiniGameManager.GetInstance.IsPaused())
            {
                return;
            }
            if (MiniGameManager.GetInstance.GameState != MiniGameState.InBattle)
            {
                return;
            }
            string dropCfg = string.Empty;
            switch (MiniGameManager.GetInstance.GameMode)
            {
                case GameMode.DropGold:
                    dropCfg = MiniGameManager.GetInstance.DropGoldLevelCfg.DropConfig;
                    break;
                case GameMode.DropStone:
                    dropCfg = MiniGameManager.GetInstance.DropStoneLevelCfg.DropConfig;
                    break;
                default:
                    LogHelper.LogError("GameMode error: " + MiniGameManager.GetInstance.GameMode);
                    return;
            }
            //随机掉落Template。
            int targetTemplateId = this.GetDropItemTemplateId(dropCfg);
            // The weighted pick returns a template id. MiniGameDropTemplateConfig resolves it to a
            // template, which is then mapped to an item type.
            MiniGameDropTemplate targetTemplate = Singleton<MiniGameDropTemplateConfig>.instance.GetInstanceCfg(targetTemplateId);
            DropItemType targetItemType = this.GetDropItemType(targetTemplate);
            // Gold mode must not receive pure-stone items, and stone mode must not receive
            // pure-gold items. Such templates are logged and skipped before any slot is used.
            // DropGold_Stone is accepted in both modes.
            if (MiniGameManager.GetInstance.GameMode == GameMode.DropGold && targetItemType == DropItemType.DropStone_Stone)
            {
                LogHelper.LogError("Should never happen, designer.");
                return;
            }
            if (MiniGameManager.GetInstance.GameMode == GameMode.DropStone && targetItemType == DropItemType.DropGold_Gold)
            {
                LogHelper.LogError("Should never happen, designer.");
                return;
            }
            // GetDropSlot dequeues, so the slot is used up even when the item turns out to be
            // empty.
            int curSlot = GetDropSlot();
            // Slot indices are clamped to 0..DROP_SLOT_COUNT-1. A config value of 0 gives -1,
            // which becomes 0; a config value of 25 gives 24, which becomes 19.
            if (curSlot < 0)
            {
                LogHelper.LogError("Slot error: " + curSlot);
                curSlot = 0;
            }
            else if (curSlot > DROP_SLOT_COUNT - 1)
            {
                LogHelper.LogError("Slot error: " + curSlot);
                curSlot = DROP_SLOT_COUNT - 1;
            }
            Vector3 generatePos = this.GetDropSlotPosition(curSlot);
            // Empty drops still use up their slot, which leaves a gap in the sequence.
            if (targetItemType == DropItemType.Drop_Empty)
            {
                LogHelper.Log("Generate Empty, Skip.");
                return;
            }
            //掉落物
            GameObject targetBubbleTemplate = this.GetDropGoTemplate(targetTemplate);
            if (targetBubbleTemplate == null)
            {
                LogHelper.LogError("Generated Go is null: " + targetItemType);
                return;
            }
            GameObject goInst = GameObject.Instantiate(targetBubbleTemplate);
            TransformHelper.ResetLocalTransform(goInst);
            goInst.SetActive(true);
            //掉落物碰撞体
            GameObject drop_clllider_go_template = this.GetDropColliderGoTemplate(targetTemplate);
            GameObject drop_collider_go_inst = GameObject.Instantiate(drop_clllider_go_template);
            // The collider is parented to the item visual first and then reset, so it sits at the
            // visual's local origin.
            drop_collider_go_inst.transform.parent = goInst.transform;
            TransformHelper.ResetLocalTransform(drop_collider_go_inst);
            drop_collider_go_inst.SetActive(true);
            //生成掉落物预设
            GameObject playmakerDoodadGo = GameObject.Instantiate(MiniGameManager.GetInstance.MiniGameView.PlayMakerDropItemGo);
            MiniGameManager.GetInstance.MiniGameView.PlayMakerDropItemGoList.Add(playmakerDoodadGo);
            goInst.transform.parent = playmakerDoodadGo.transform;
            playmakerDoodadGo.transform.position = generatePos;
            playmakerDoodadGo.transform.localScale = new Vector3(targetTemplate.Scale, targetTemplate.Scale, targetTemplate.Scale);
            playmakerDoodadGo.SetActive(true);
            PlayMakerFSM dropItemPM = PlayMakerHelper.GetPlayMakerFsm(playmakerDoodadGo);//掉落物fsm
            // The FSM takes its setup from these variables: the template id, two type flags, the
            // slot index, and the start, acceleration and maximum speeds from the template.
            FsmInt dropTemplateId = dropItemPM.FsmVariables.GetFsmInt("DropTemplateId");
            dropTemplateId.Value = (int)targetTemplate.DropTemplateId;
            FsmBool is_target_bubble_hp = dropItemPM.FsmVariables.GetFsmBool("IsDropGold_Gold");
            // At most one of the two flags can be true; both stay false for DropGold_Stone items.
            if (targetItemType == DropItemType.DropGold_Gold)
            {
                is_target_bubble_hp.Value = true;
            }
            else
            {
                is_target_bubble_hp.Value = false;
            }
            FsmBool is_target_bubble_fatigue = dropItemPM.FsmVariables.GetFsmBool("IsDropStone_Stone");
            if (targetItemType == DropItemType.DropStone_Stone)
            {
                is_target_bubble_fatigue.Value = true;
            }
            else
            {
                is_target_bubble_fatigue.Value = false;
            }
            FsmInt drop_slot_index = dropItemPM.FsmVariables.GetFsmInt("SlotIndex");
            drop_slot_index.Value = curSlot;
            FsmFloat fsm_cur_speed = dropItemPM.FsmVariables.GetFsmFloat("CurSpeed");
            fsm_cur_speed.Value = targetTemplate.StartSpeed;
            FsmFloat fsm_acc_speed = dropItemPM.FsmVariables.GetFsmFloat("AccSpeed");
            fsm_acc_speed.Value = targetTemplate.AccSpeed;
            FsmFloat fsm_max_speed = dropItemPM.FsmVariables.GetFsmFloat("MaxSpeed");
            fsm_max_speed.Value = targetTemplate.MaxSpeed;
            //关联脚本
            Collider goCollider = goInst.GetComponentInChildren<Collider>();
            if (goCollider == null)
            {
                LogHelper.LogError("Collider not found: " + targetItemType);
                return;
            }
            DropItemMono curBubbleMono = goCollider.gameObject.AddComponent<DropItemMono>();
            curBubbleMono.DropItemFSM = dropItemPM;
        }

        /// <summary>
        /// 掉落物生成速率
        /// </summary>
        public float GetGenerateRate()
        {
            switch (MiniGameManager.GetInstance.GameMode)
            {
                case GameMode.DropGold:
                    return MiniGameManager.GetInstance.DropGoldLevelCfg.DropRate;
                case GameMode.DropStone:
                    return MiniGameManager.GetInstance.DropStoneLevelCfg.DropRate;
                default:
                    LogHelper.LogError("Mode not setted.");
                    // This fallback rate is used only when the mode is unknown.
                    return 0.03333f;
            }
        }
        #endregion

        #region protected
        /// <summary>
        /// 获得掉落物体类型
        /// </summary>
        protected DropItemType GetDropItemType(MiniGameDropTemplate p_drop_template)
        {
            // Config types 1 to 4 map to empty, gold, gold-mode stone and stone-mode stone. Any
            // other value is logged and treated as empty, so it spawns nothing.
            int drop_type = p_drop_template.Type;
            switch (drop_type)
            {
                case 1:
                    return DropItemType.Drop_Empty;
                case 2:
                    return DropItemType.DropGold_Gold;
                case 3:
                    return DropItemType.DropGold_Stone;
                case 4:
                    return DropItemType.DropStone_Stone;
                default:
                    LogHelper.LogError("type not defined: " + drop_type);
                    return DropItemType.Drop_Empty;
            }
        }

        /// <summary>
        /// 获得掉落槽位置
        /// </summary>
        protected int GetDropSlot()
        {
            // Config slots count from 1, so slot 1 maps to index 0 and slot 20 maps to index 19.
            int targetSlot = this.DropQueue.Dequeue() - 1; //Cfg的Index是从1开始。
            return targetSlot;
        }

        /// <summary>
        /// 获得掉落物Id
        /// </summary>
        protected int GetDropItemTemplateId(string p_drop_cfg)
        {
            // The format is id,rate pairs separated by ';'. For "101,30;102,70" the total is 100.
            // A random fraction of 0.45 gives 45, and the running sum goes 30 then 100. 102 is
            // returned because 45 ≤ 100.
            string[] cfg_pair = p_drop_cfg.Split(';');
            Queue<int> dropIds = new Queue<int>();
            Queue<int> dropRates = new Queue<int>();
            float totalRate = 0.0f;
            for (int i = 0; i < cfg_pair.Length; i++)
            {
                string curPair = cfg_pair[i];
                string[] curPairArray = curPair.Split(',');
                int curId = int.Parse(curPairArray[0]);
                dropIds.Enqueue(curId);
                int curRate = int.Parse(curPairArray[1]);
                dropRates.Enqueue(curRate);
                totalRate += curRate;
            }
            // Scaling the fraction by the total lets rates be any integers instead of percentages
            // that must add to 100.
            float randomed = (float)MathHelper.RandomFloat(0.0f, 1.0f) * totalRate;
            int rateSum = 0;
            for (int i = 0; i < dropRates.Count; i++)
            {
                int curRate = dropRates.ElementAt(i);
                rateSum = rateSum + curRate;
                if (randomed <= rateSum)
                {
                    return dropIds.ElementAt(i);
                }
            }
            // If no running sum reaches the drawn value, the miss is logged and the first id is
            // used.
            LogHelper.LogError("Target Id not found: " + randomed);
            return dropIds.ElementAt(0);
        }

        /// <summary>
        /// 获得掉落槽位置坐标
        /// </summary>
        protected Vector3 GetDropSlotPosition(int p_index)
        {
            Camera main_cam = MiniGameManager.GetInstance.MiniGameView.Camera;
            // Each call overwrites the z of the shared static vectors with the generator distance.
            // ViewportToWorldPoint reads z as the distance from the camera, and a viewport y of
            // 1.1 lies just above the top edge.
            GENERATOR_LEFT_POS.z = MiniGameManager.GetInstance.MiniGameView.PlayerMono.m_generator_z;
            Vector3 left_vpt = main_cam.ViewportToWorldPoint(GENERATOR_LEFT_POS);
            GENERATOR_RIGHT_POS.z = MiniGameManager.GetInstance.MiniGameView.PlayerMono.m_generator_z;
            Vector3 right_vpt = main_cam.ViewportToWorldPoint(GENERATOR_RIGHT_POS);
            // t = index/19 spreads the 20 slots evenly from 5% to 95% of the width. Index 0 is the
            // left point, 19 is the right point, and 10 is about 0.53 of the way across.
            Vector3 result_pos = Vector3.Lerp(left_vpt, right_vpt, p_index * 1.0f / (DROP_SLOT_COUNT - 1));
            return result_pos;
        }
        protected GameObject GetDropColliderGoTemplate(MiniGameDropTemplate p_template)
        {
            return MiniGameManager.GetInstance.MiniGameView.PreLoader.PreloadedPrefabDict[p_template.ColliderName];
        }

        /// <summary>
        /// 获得掉落Go模板
        /// </summary>
        protected GameObject GetDropGoTemplate(MiniGameDropTemplate p_template)
        {
            if (MiniGameManager.GetInstance == null)
            {
                LogHelper.LogError("Instance is null.");
                return null;
            }
            if (MiniGameManager.GetInstance.MiniGameView == null)
            {
                LogHelper.LogError("View is null.");
                return null;
            }
            // A template with no prefab name yields null, which OnGenerate logs and skips.
            if (string.IsNullOrEmpty(p_template.PrefabName))
            {
                LogHelper.LogError("Should not generate null template: " + p_template.DropTemplateId);
                return null;
            }
            return MiniGameManager.GetInstance.MiniGameView.PreLoader.PreloadedPrefabDict[p_template.PrefabName];
        }

        /// <summary>
        /// 选取掉落槽序列
        /// </summary>
        protected Queue<int> RecruitDropSlots(string t_sequence_array)
        {
            Queue<int> result = new Queue<int>();
            char splitChar = ',';
            // A null or empty sequence list is logged and replaced by the single slot 1.
            if (string.IsNullOrEmpty(t_sequence_array))
            {
                LogHelper.LogError("SequenceArray is null: " + t_sequence_array);
                result.Enqueue(1);
            }
            else
            {
                int sequenceId = -1;
                // A comma means several sequence ids, and one is picked at random; otherwise the
                // single id is parsed directly.
                if (t_sequence_array.IndexOf(splitChar) >= 0)
                {
                    string[] allSequence = t_sequence_array.Split(splitChar);
                    int randomed = MathHelper.RandomInt(0, allSequence.Length);
                    sequenceId = int.Parse(allSequence[randomed]);
                }
                else
                {
                    sequenceId = int.Parse(t_sequence_array);
                }
                LogHelper.Log("Recuit DropSequence Template: " + sequenceId);
                // The chosen sequence's DropSequence is itself a comma-separated list of 1-based
                // slots; for example, "3,7,12" queues 3, 7 and 12.
                string sequenceStr = Singleton<MiniGameDropSequenceConfig>.instance.GetInstanceCfg(sequenceId).DropSequence;
                string[] splitedArray = sequenceStr.Split(splitChar);
                for (int i = 0; i < splitedArray.Length; i++)
                {
                    int curSlot = int.Parse(splitedArray[i]);
                    result.Enqueue(curSlot);
                }
            }
            return result;
        }
        #endregion
    }
}
