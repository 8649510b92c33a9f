/*
 * Positions and refreshes the battle's overhead UI: blood bars, floating damage numbers, special
 * effects, skill speech bubbles and boss status. Reset must run once the ui_battlemain and
 * ui_battleblood clones exist. It caches their components, matches the UI camera's viewport to the
 * battle camera, computes the screen offset, rebuilds the bars and starts the Update coroutine.
 * That coroutine converts each actor's world position to blood-canvas coordinates every frame and
 * refreshes the scale factors that GetScreenPoint also uses. Bosses get no bar and are reported to
 * the main panel by notification. Clear stops the coroutine and drops the cached references.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Battle;
using UnityEngine.UI;

namespace Battle
{    
    internal partial class BattleUIControl: Singleton<BattleUIControl>
    {
        private static readonly int BAR_Y_OFFSET = 10;
        
        private ui_battleblood ui_battleblood;
        private ui_battlemain ui_battlemain;
        private Camera battleCamera;
        /// <summary>
        /// At most one speech-bubble coroutine per actor, keyed by BattleID; a new talk for the
        /// same actor replaces the running one.
        /// </summary>
        private Dictionary<int, Coroutine> SkillTalkCorotineDic = new Dictionary<int, Coroutine>();

        /// <summary>
        /// Added to every screen point before scaling to the blood canvas; recomputed by
        /// UpdateOffset.
        /// </summary>
        private Vector3 offset;
        /// <summary>
        /// Ratios of the blood canvas size to the battle viewport's pixel size. Update refreshes
        /// them every frame while the blood canvas is active, and GetScreenPoint reuses the latest
        /// values.
        /// </summary>
        private float offsetScaleX;
        private float offsetScaleY;

        private Coroutine updateCoroutine;

        private float screenRealHeight;
        private float screenRealWidth;

        public GraphicRaycaster BattleMainRayCaster
        {
            get;
            private set;
        }

        public void Reset()
        {
            // GameObject.Find only returns active objects, so both clones must be instantiated and
            // active when Reset runs; if one is missing, the following GetComponent call throws.
            GameObject ui_battlemain_go = GameObject.Find("ui_battlemain(Clone)");    
            ui_battlemain =  ui_battlemain_go.GetComponent<ui_battlemain>();
            BattleMainRayCaster = ui_battlemain.GetComponent<GraphicRaycaster>();

            battleCamera = Singleton<BattleCamerControl>.instance.MainCamera;

            // Gives the UI camera the same viewport rect as the battle camera.
            Main.UIRootCamera().rect = battleCamera.rect;

            GameObject ui_battleblood_go = GameObject.Find("ui_battleblood(Clone)");
            ui_battleblood = ui_battleblood_go.GetComponent<ui_battleblood>();

            // The offset is computed before the coroutine starts, since every position conversion
            // depends on it.
            UpdateOffset();
            ResetBloodbars();      
            // The handle is kept so Clear can stop the coroutine; Clear also uses it to tell
            // whether Reset has run.
            updateCoroutine = Singleton<BattleCoroutControl>.instance.Start(Update());

            // Clear removes this registration.
            Singleton<NotificationCenter>.instance.AddObserver(this, ENotificationIDs.ui_setting_resolution_change, OnUIRatioChange);
        }
        

        /// <summary>
        /// Re-reads the camera and blood canvas after a resolution change and recomputes the
        /// offset; the scale factors follow on the coroutine's next active frame.
        /// </summary>
        private void OnUIRatioChange(INotification noti)
        {
            Debug.LogWarning("UI Resolution Changed");
            battleCamera = Singleton<BattleCamerControl>.instance.MainCamera;
            Main.UIRootCamera().rect = battleCamera.rect;

            GameObject ui_battleblood_go = GameObject.Find("ui_battleblood(Clone)");
            ui_battleblood = ui_battleblood_go.GetComponent<ui_battleblood>();

            UpdateOffset();

            Update();
        }

        private void UpdateOffset()
        {
            // Pixel size of the battle viewport: the settings resolution times the camera rect's
            // normalized size.
            screenRealHeight = SettingProxy.mHeight * battleCamera.rect.height;

            screenRealWidth = SettingProxy.mWidth * battleCamera.rect.width;

            // Example: mWidth 1920, mHeight 1080 and a full rect (x 0, width 1) give an offset of
            // (-960, -540), so screen point (960, 540) maps to (0, 0). The vertical part uses the
            // full mHeight rather than screenRealHeight.
            offset = new Vector3(screenRealWidth * -0.5f - screenRealWidth * battleCamera.rect.x, SettingProxy.mHeight * -0.5f);
        }

        public void ResetBloodbars()
        {
            ui_battleblood.ClearBloodbars();
            // Clearing first means the bars shown match exactly the actor list returned now.
            ui_battleblood.ShowBloodbars(Singleton<BattleActorControl>.instance.GetAllActors());
        }

        public void SetBattleSpeed(int speed)
        {
            ui_battlemain.SetBattleSpeed(speed);
        }
        

        public void SetAutoBattle(bool isAuto, bool isSend = true)
        {
            ui_battlemain.SetAutoBtnState(isAuto, isSend);
        }


        public void ShowAllUI(bool isShow)
        {
            ShowBattleMain(isShow);
            ShowBloodUI(isShow);
        }
        public void ShowBattleMain(bool isShow)
        {
            if (ui_battlemain == null)
                return;

            ui_battlemain.gameObject.SetActive(isShow);
        }

        public void ShowBloodUI(bool isShow)
        {
            if (ui_battleblood == null)
                return;

            ui_battleblood.gameObject.SetActive(isShow);
            // Hiding also drops floating numbers still on screen; showing again does not bring
            // them back.
            if(!isShow)
                ui_battleblood.ClearFontBloods();
        }

        // 只设置： 血条出现
        public void ShowUIBattleBlood(bool isShow)
        {
            if(ui_battleblood!=null)
                ui_battleblood.gameObject.SetActive(isShow);
        }

        private IEnumerator Update()
        {
            while (true)
            {
                // While a load is in progress the loop waits one frame at a time without touching
                // any UI.
                if (BattleManager.instance.IsLoading())
                {
                    yield return null;
                    continue;
                }
                // All work, including boss HP and buff notifications, happens only while the blood
                // canvas is active.
                if (ui_battleblood && ui_battleblood.gameObject.activeSelf)
                {
                    screenRealHeight = SettingProxy.mHeight * Singleton<BattleCamerControl>.instance.MainCamera.rect.height;

                    screenRealWidth = SettingProxy.mWidth * Singleton<BattleCamerControl>.instance.MainCamera.rect.width;

                    Rect bloodUIRect = ui_battleblood.GetComponent<RectTransform>().rect;
                    // Example: a canvas 1280 units wide over a 1920-pixel viewport gives an
                    // offsetScaleX of about 0.667, so an offset x of 960 becomes 640.
                    offsetScaleX = bloodUIRect.width / screenRealWidth;
                    offsetScaleY = bloodUIRect.height / screenRealHeight;
                    List<IBattleActor> allActors = Singleton<BattleActorControl>.instance.GetAllActors();
                    // A new list is built each frame and passed on as an array, so the view
                    // receives a full snapshot of the non-boss actors.
                    List<bloodbar_info> allInfos = new List<bloodbar_info>();
                    var camera = Singleton<BattleCamerControl>.instance.MainCamera;
                    for (int i = 0; i < allActors.Count; i++)
                    {
                        IBattleActor _actor = allActors[i];
                        // Bosses get no overhead bar; their HP and buffs are sent to the main
                        // panel instead.
                        if (_actor.VOBattleActor.battleActorInfo.monsterType != BattleMonsterType.Boss)
                        {
                            bloodbar_info _barInfo = new bloodbar_info();
                            var allBindPoint = _actor.gameobject.GetComponent<BindPoint>();
                            // The HP anchor is the bind point's m_HPPos, scaled by the actor's
                            // configured Scale and added to the bind point's position.
                            Vector3 bindPointHppos = allBindPoint.gameObject.transform.position + allBindPoint.m_HPPos * _actor.VOBattleActor.cfgBattleActor.Scale;
                            // Screen conversion, then offset, then scale: the same mapping
                            // GetScreenPoint applies. The z value stays the depth from
                            // WorldToScreenPoint.
                            _barInfo.pos = camera.WorldToScreenPoint(bindPointHppos);
                            _barInfo.pos += offset;
                            _barInfo.pos = new Vector3(_barInfo.pos.x * offsetScaleX, _barInfo.pos.y * offsetScaleY , _barInfo.pos.z);
                            _barInfo.name = _actor.VOBattleActor.cfgBattleActor.Name;
                            // The casts truncate HP and level to int.
                            _barInfo.hpNow = (int)_actor.VOBattleActor.hpShow;
                            _barInfo.hpMax = (int)_actor.VOBattleActor.hpMax;
                            _barInfo.level = (int)_actor.VOBattleActor.level;
                            _barInfo.battleId = _actor.BattleID;
                            _barInfo.skills = _actor.VOBattleActor.SpecialSkills;
                            _barInfo.isHidden = _actor.VOBattleActor.isHidden;
                            _barInfo.buff_infos = GetBuffInfos(_actor);
                            allInfos.Add(_barInfo);
                        }
                        else
                        {
                            ShowBossHP(_actor);
                            ShowBossBuff(_actor);
                        }
                    }
                    // Called even when allInfos is empty, for example when only bosses remain.
                    ui_battleblood.UpdateBloodbars(allInfos.ToArray());
                }
                yield return null;
            }
        }

        private List<bloodbar_buff_info> GetBuffInfos(IBattleActor battleActor)
        {
            List<IBattleBuff> allBuffs = Singleton<BattleBuffsControl>.instance.GetAllBuffs(battleActor.BattleID);
            // Null is returned when the buff control has no list for the actor, and callers pass
            // it on as is. An actor whose buffs are all destroyed or have no icon gets an empty
            // list instead.
            if (allBuffs == null)
                return null;
            List<bloodbar_buff_info> buff_infos = new List<bloodbar_buff_info>();
            for (int i = 0; i < allBuffs.Count; i++)
            {
                IBattleBuff buff = allBuffs[i];
                if (buff.Destroyed || buff.CfgBattleBuff.Show_icon == 0)           //已删除 或者 不需要显示icon的不处理
                    continue;

                bloodbar_buff_info buff_info = new bloodbar_buff_info();

                buff_info.icon = buff.CfgBattleBuff.Icon;
                buff_info.turns = buff.ShowTurns;
                buff_info.buffId = buff.ID;
                buff_info.buffCfgId = buff.CfgBattleBuff.Id;
                buff_infos.Add(buff_info);
            }
            return buff_infos;
        }
        
        public void NextRightRound()
        {
            // The blood canvas then stays hidden until ShowBloodUI, ShowAllUI or ShowUIBattleBlood
            // is called with true.
            ShowBloodUI(false);
        }

        public void ShowFontBlood(int value, IBattleActor target, bool isCrit)
        {
            if (BattleManager.instance.IsLoading())
                return;
            var bindPoint = target.gameobject.GetComponent<BindPoint>();
            // Floating numbers anchor at the BloodFont bind point and use GetScreenPoint, so they
            // share the bars' scale factors from the latest frame.
            Vector3 point = BattleHelper.GetBindPointPos(bindPoint, BindPointType.BloodFont);
            GetScreenPoint(ref point);
            // The fixed order value 1200 is passed to the blood canvas unchanged.
            int order = 1200;
            if (ui_battleblood != null)
            {
                ui_battleblood.ShowFontBlood(
                    value,
                    point,
                    order,
                    isCrit
                    );
            }
        }
        

        public void ShowFontEffect(SkillUIEffect effect, IBattleActor target)
        {
            if (BattleManager.instance.IsLoading())
                return;

            var bindPoint = target.gameobject.GetComponent<BindPoint>();
            Vector3 point = BattleHelper.GetBindPointPos(bindPoint, BindPointType.BloodFont);
            GetScreenPoint(ref point);

            if (ui_battleblood != null)
            {
                ui_battleblood.ShowSpecialEffect(
                    point,
                    effect
                    );
            }
        }

        public void SkillTalk(string txt, int delay, int duration,  IBattleActor target)
        {
            if (BattleManager.instance.IsLoading())
                return;
            // The text "null" is treated the same as a null reference: no bubble is shown.
            if (txt == "null" || txt == null)
                return;
            if (ui_battleblood == null)
                return;
            Coroutine corout;
            // A talk already running for this BattleID is stopped and its bubble removed before
            // the new one starts.
            SkillTalkCorotineDic.TryGetValue(target.BattleID, out corout);
            if (corout != null)
            {
                Singleton<BattleCoroutControl>.instance.Stop(corout);
                RemoveSkillTalk(target);
            }
            // ShowSkillTalk removes this entry itself when the bubble expires.
            SkillTalkCorotineDic[target.BattleID] = Singleton<BattleCoroutControl>.instance.Start(ShowSkillTalk(txt, delay, duration, target));
        }

        private IEnumerator ShowSkillTalk(string txt, int delay, int duration, IBattleActor target)
        {
            if (txt == "null" || txt == null)
                yield break;
            if (ui_battleblood == null)
                yield break;
            // ui_battleblood is checked again after the wait, because Clear may have set it to
            // null in the meantime.
            yield return new BattleWait(delay);
            if (ui_battleblood == null)
                yield break;
            var bindPoint = target.gameobject.GetComponent<BindPoint>();
            var pos = BattleHelper.GetBindPointPos(bindPoint, BindPointType.HP);
            // duration is in milliseconds, so 1500 gives 1.5 seconds. It counts down by
            // Time.deltaTime and so follows the game's time scale.
            var time = duration * 0.001f;

            GetScreenPoint(ref pos);
            ui_battleblood.ShowSkillTalk(txt, pos, target.VOBattleActor.side, target.BattleID);
            while (true)
            {
                yield return null;
                time -= Time.deltaTime;
                if (time <= 0)
                {
                    if (ui_battleblood == null)
                        yield break;
                    ui_battleblood.RemoveSkillTalk(target.BattleID);
                    SkillTalkCorotineDic.Remove(target.BattleID);
                    yield break;
                }
                else if (ui_battleblood == null)
                    yield break;
                // Until it expires, the bubble follows the actor's HP bind point every frame.
                pos = BattleHelper.GetBindPointPos(bindPoint, BindPointType.HP);
                GetScreenPoint(ref pos);
                ui_battleblood.UpdateSkillTalkPos(target.BattleID, pos);
            }
        }

        /// <summary>
        /// A world position to the blood canvas's local position, the conversion the blood bars use.
        /// </summary>
        private void GetScreenPoint(ref Vector3 point)
        {
            // offsetScaleX and offsetScaleY keep the values from the last frame in which the blood
            // canvas was active.
            point = Singleton<BattleCamerControl>.instance.MainCamera.WorldToScreenPoint(point) + offset;
            point = new Vector3(point.x * offsetScaleX, point.y * offsetScaleY, point.z);
        }

        private void RemoveSkillTalk(IBattleActor target)
        {
            if (ui_battleblood == null)
                return;
            ui_battleblood.RemoveSkillTalk(target.BattleID);
        }

        private void ShowBossBuff(IBattleActor boss)
        {
            // Non-boss actors return here without sending anything.
            if (boss.VOBattleActor.battleActorInfo.monsterType != BattleMonsterType.Boss)
                return;
            List<bloodbar_buff_info> buff_infos = GetBuffInfos(boss);
            GlobalFunction.SendNotification(ENotificationIDs.ui_battlemain_set_boss_buff, buff_infos);
        }

        private void ShowBossHP(IBattleActor boss)
        {
            if (boss.VOBattleActor.battleActorInfo.monsterType != BattleMonsterType.Boss)
                return;
            // Sent as a two-element array: [0] is the shown HP and [1] the max HP, both truncated
            // to int.
            int[] bossHP = new int[2];
            bossHP[0] = (int)boss.VOBattleActor.hpShow;
            bossHP[1] = (int)boss.VOBattleActor.hpMax;
            GlobalFunction.SendNotification(ENotificationIDs.ui_battlemain_set_boss_hp, bossHP);
        }

        public void ShowWave()
        {
            BattleInfo battleInfo = BattleManager.instance.BattleInfo;
            int all_wave = battleInfo.actorInfosRightList.Count;
            // A wave counter is shown only when there is more than one wave. The total is the
            // number of right-side actor lists, and the current index is sent as
            // BattleActorControl reports it.
            if (all_wave <= 1)
                return;
            int current_wave = Singleton<BattleActorControl>.instance.currentBattleRoundIndex;
            int[] wave = new int[2];
            wave[0] = current_wave;
            wave[1] = all_wave;
            GlobalFunction.SendNotification(ENotificationIDs.ui_battlemain_show_wave, wave);
        }
        
        public void ShowBossUI(IBattleActor boss)
        {
            GlobalFunction.SendNotification(ENotificationIDs.ui_battlemain_show_boss, boss.VOBattleActor);
        }

        public void HideBossUI()
        {
            GlobalFunction.SendNotification(ENotificationIDs.ui_battlemain_hide_boss, null);
        }
 
        public void Clear()
        {
            // With no update coroutine there is nothing to tear down, so calling Clear again, or
            // before Reset, returns at once.
            if (updateCoroutine == null)
                return;

            Singleton<NotificationCenter>.instance.RemoveObserver(this, ENotificationIDs.ui_setting_resolution_change, OnUIRatioChange);

            Singleton<BattleCoroutControl>.instance.Stop(updateCoroutine);
            ui_battleblood.ClearBloodbars();
            // Skill-talk coroutines still running end on their own once they see ui_battleblood as
            // null; Clear only empties the dictionary.
            ui_battleblood = null;
            battleCamera = null;
            updateCoroutine = null;
            SkillTalkCorotineDic.Clear();
        }
    }
}
