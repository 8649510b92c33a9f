/*
 * Runs the formation step before a battle on the left side. Reset switches off left-side actor
 * colliders, routes selection events from the embattle UI into this class, places one Pillar and
 * one hidden Xiazhe object on each left-side slot, subscribes to partner-list notifications,
 * creates two spotlights and sends the partner cards and Lihui to the UI. The player picks a card,
 * hovers a pillar for a hint light and clicks it to load the partner and then add, move or swap
 * it. Clicking a visible Xiazhe removes the actor on that slot. Clear undoes all of this and turns
 * the colliders back on.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

using NetProtocal;
using UnityEngine.Events;

namespace Battle
{
    /// <summary>
    /// A singleton, so pillars, lights and the selected card carry over between calls until Clear
    /// empties them.
    /// </summary>
    internal class BattleEmbatControl : Singleton<BattleEmbatControl>
    {
        /// <summary>
        /// Selection handlers and the index parsing depend on objects being named prefix plus slot
        /// index, such as Pillar2.
        /// </summary>
        static readonly string PILLAR_NAME_PREFIX = "Pillar";
        static readonly string XIAZHE_NAME_PREFIX = "Xiazhe";

        /// <summary>
        /// Both lists are indexed by slot, and slot 0 holds the major actor.
        /// </summary>
        List<GameObject> pillars = new List<GameObject>();
        List<GameObject> xiazhes = new List<GameObject>();
        GraphicRaycaster graphicRaycaster;

        /// <summary>
        /// Null means no card is picked; hover hints and pillar clicks then do nothing.
        /// </summary>
        VOActorCard currentSelectPartnerCard;
        /// <summary>
        /// The list last sent to the UI, either full or filtered, which UpdatePartnerListInbattle
        /// reuses for the in-battle flags.
        /// </summary>
        List<BattleActorInfo> partnerListCurrent;

        /// <summary>
        /// The hint light follows the hovered pillar; the selected light marks where the picked
        /// partner stands.
        /// </summary>
        GameObject spotLightHint;
        GameObject spotLightSelected;

        /// <summary>
        /// True from the start of an actor load until its callback runs, so only one load can be
        /// pending.
        /// </summary>
        bool isLoading = false;

        private void InitPillarsXiazhens()
        {
            // Each returned position gets a pillar and a Xiazhe at the same spot, named with the
            // loop index so click handlers can parse the slot back out.
            List<float[]> poses = Singleton<BattleSceneControl>.instance.GetPoses(6, BattleSideType.Left);
            for (int i = 0; i< poses.Count; i++)
            {
                Vector3 v3 = BattleHelper.PosToVector3(poses[i]);
                // Only slot 0 gets the major prefab.
                GameObject pillar = CreatePillar(i == 0);
                pillar.transform.position = v3;
                pillar.name = PILLAR_NAME_PREFIX + i;
                pillars.Add(pillar);
                BattleHelper.SetTargetTag(pillar, BattleConsts.TAG_SELECT_PILLAR);

                GameObject xiazhen = CreateXiazhe(i == 0);
                xiazhen.transform.position = v3;
                xiazhen.name = XIAZHE_NAME_PREFIX + i;
                // Hidden until UpdateXiazhen finds an actor on the slot.
                xiazhen.SetActive(false);
                xiazhes.Add(xiazhen);
                BattleHelper.SetTargetTag(xiazhen, BattleConsts.TAG_SELECT_PILLAR);
            }
        }

        private void UpdateXiazhen()
        {
            List<float[]> poses = Singleton<BattleSceneControl>.instance.GetPoses(6, BattleSideType.Left);
            // Starts at 1, so the slot 0 Xiazhe stays hidden and the major actor cannot be removed
            // through it.
            for (int i = 1; i < xiazhes.Count; i++)
            {
                GameObject xiazhen = xiazhes[i];
                Vector3 v3 = BattleHelper.PosToVector3(poses[i]);

                // The slot is matched to an actor by its position.
                IBattleActor actor = Singleton<BattleActorControl>.instance.GetBattleActorByPos(v3);
                if (actor != null)
                {
                    xiazhen.SetActive(true);
                    // Moved up to the actor's HP bind point, so from here on its position no
                    // longer equals the slot position.
                    xiazhen.transform.position = BattleHelper.GetBindPointPos(actor.gameobject, BindPointType.HP);

                    // Sent for every occupied slot on each call, not only for slots that just
                    // changed.
                    GlobalFunction.SendNotification(ENotificationIDs.guide_sub_battle_array_up, i);
                }
                else
                {
                    xiazhen.SetActive(false);
                }
            }
        }

        /// <summary>
        /// The List indexer throws when index is outside the six slots.
        /// </summary>
        public Vector3 GetPillorPosByIndex(int index)
        {
            GameObject pillor = pillars[index];
            return pillor.gameObject.transform.position;
        }
        public Vector3 GetXiaZhenPosByIndex(int index)
        {
            GameObject pillor = xiazhes[index];
            return pillor.gameObject.transform.position;
        }

        public GameObject GetXiaZhenObj(int index) {
            GameObject pillor = xiazhes[index];
            return pillor.gameObject;
        }

        /// <summary>
        /// Compares with Unity's Vector3 equality, which allows a tiny tolerance; returns -1 when
        /// no pillar stands at pos.
        /// </summary>
        public int GetPillorIndexByPos(Vector3 pos)
        {
            for (int i = 0; i< pillars.Count; i++)
            {
                GameObject pillar = pillars[i];
                if(pillar.gameObject.transform.position == pos)
                {
                    return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// 清除布阵用的临时立柱
        /// </summary>
        private void ClearEmbattlePillars()
        {
            // The list is cleared after destroying its objects so the next Reset starts from an
            // empty list.
            foreach(GameObject pillar in pillars)
            {
                BattleHelper.Destroy(pillar);
            }
            pillars.Clear();
        }

        private void ClearEmbattleXiazhen()
        {
            for (int i = 0; i < xiazhes.Count; i++) {
                GameObject pillar = xiazhes[i];
                BattleHelper.Destroy(pillar);
            }
            xiazhes.Clear();
        }

        private GameObject CreateXiazhe(bool isMajor)
        {
            GameObject pillar = BattleHelper.InstantiateGO(BattleConsts.OBJ_BATTLE_BUZHEN_XIAZHEN);
            return pillar;
        }

        private GameObject CreatePillar(bool isMajor)
        {
            if (isMajor)
            {
                return BattleHelper.InstantiateGO(BattleConsts.OBJ_BATTLE_BUZHEN_ZHUJUE);
            }
            else
            {
                return BattleHelper.InstantiateGO(BattleConsts.OBJ_BATTLE_BUZHEN_PILLAR);
            }
        }

        private Vector3 GetPosByPillar(GameObject pillar)
        {
            return pillar.transform.position;
        }

        /// <summary>
        /// Both lights come from the same prefab and start hidden.
        /// </summary>
        private void InitSpotLight()
        {
            spotLightHint = BattleHelper.InstantiateGO(BattleConsts.OBJ_BATTLE_BUZHEN_SLIGHT);
            spotLightHint.SetActive(false);
            spotLightSelected = BattleHelper.InstantiateGO(BattleConsts.OBJ_BATTLE_BUZHEN_SLIGHT);
            spotLightSelected.SetActive(false);
        }
        public bool IsLoading {
            get { return isLoading; }
        }

        /// <summary>
        /// Stores the list for later in-battle refreshes, then turns each info into a card whose
        /// isFighting flag is true when an actor for that info is already on the field.
        /// </summary>
        private void UpdatePartnerList(List<BattleActorInfo> partnerList)
        {
            this.partnerListCurrent = partnerList;

            List<VOActorCard> voActorList = new List<VOActorCard>();
            for (int i = 0; i < partnerList.Count; i++)
            {
                BattleActorInfo partnerInfo = partnerList[i];

                voActorList.Add(new VOActorCard() {
                    id = partnerInfo.id,
                    level = (int)partnerInfo.attribInfo.Level,
                    isFighting = IsPartnerInbattle(partnerInfo),
                    stars = partnerInfo.star,
                    isWake = isPartnerWake(partnerInfo.id),
                    quality = partnerInfo.quality,
                    currHp = (int)partnerInfo.attribInfo.curHp,
                    icon = partnerInfo.icon,
                    actorInfo = partnerInfo,
                });
            }
            // Cards are ordered by current HP, highest first, so HPs 120, 0 and 50 show as 120,
            // 50, 0.
            voActorList.Sort(SortDeadPartnerToLast);

            GlobalFunction.SendNotification(ENotificationIDs.ui_battle_embattle_partnerlist_show, voActorList);
        }

        /// <summary>
        /// Sends only an id-to-flag map, so the UI updates existing cards instead of rebuilding
        /// them.
        /// </summary>
        private void UpdatePartnerListInbattle()
        {
            Dictionary<long, bool> dictInbattleStatus = new Dictionary<long, bool>();
            List<BattleActorInfo> partnerList = this.partnerListCurrent;
            for(int i = 0; i < partnerList.Count; i++)
            {
                dictInbattleStatus[partnerList[i].id] = IsPartnerInbattle(partnerList[i]);
            }

            GlobalFunction.SendNotification(ENotificationIDs.ui_battle_embattle_partnerlist_update, dictInbattleStatus);
        }

        private bool IsPartnerInbattle(BattleActorInfo partnerInfo)
        {
            IBattleActor actorExist = Singleton<BattleActorControl>.instance.GetActorByActorInfo(partnerInfo);
            return (null != actorExist);
        }

        /// <summary>
        /// Returns false when the player proxy has no record for the id.
        /// </summary>
        private bool isPartnerWake(long p_partner_id)
        {
            var info = Proxy<PlayerProxy>.Instance.GetPartnerInfo(p_partner_id);
            if (info != null)
            {
                return info.isAwake;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// The steps run in this order because UpdatePartnerList must set partnerListCurrent before
        /// any refresh, and UpdateXiazhen needs the Xiazhe objects from InitPillarsXiazhens.
        /// </summary>
        public void Reset()
        {
            //关闭所有碰撞体，防止阴影被点中
            Singleton<BattleActorControl>.instance.EnableCollideActors(false, BattleSideType.Left);

            StartHandlers();

            InitPillarsXiazhens();

            RegistNotis();

            InitSpotLight();

            UpdatePartnerList(BattleManager.instance.BattleInfo.partnerList);

            UpdateXiazhen();

            UpdateLihui();

        }

        /// <summary>
        /// Expects a major actor on the left side and sends its config id to the UI.
        /// </summary>
        private void UpdateLihui(){
            var actor = Singleton<BattleActorControl>.instance.GetSideMajorActor(BattleSideType.Left);
            var cfgId = actor.VOBattleActor.battleActorInfo.cfgId;
            GlobalFunction.SendNotification(ENotificationIDs.ui_battle_embattle_change_lihui, cfgId);
        }

        /// <summary>
        /// Needs the embattle UI instance to be open already, since its GraphicRaycaster is handed
        /// to the selection control along with the pillar tag.
        /// </summary>
        private void StartHandlers()
        {
            //屏蔽普通操作
            GameObject go = GameObject.Find("ui_battle_embattle(Clone)");
            ui_battle_embattle ui = go.GetComponent<ui_battle_embattle>();
            graphicRaycaster = ui.GetComponent<GraphicRaycaster>();
            Singleton<BattleSelecControl>.instance.Begin(graphicRaycaster, BattleConsts.TAG_SELECT_PILLAR);
            Singleton<BattleSelecControl>.instance.targetSelectEvent += OnBattleSelect;
            Singleton<BattleSelecControl>.instance.targetSelectedEvent += OnBattleSelected;
        }

        /// <summary>
        /// Hides the selected light and drops the card, which turns off hover hints and pillar
        /// clicks again.
        /// </summary>
        private void OnUIPartnerListCancelClicked(INotification noti)
        {
            ShowSpotLightSelected(false, Vector3.zero);
            currentSelectPartnerCard = null;
        }

        private void OnUIPartnerListClicked(INotification noti)
        {
            currentSelectPartnerCard = (VOActorCard)noti.Body;
            ShowPartnerSpotLightSelected(currentSelectPartnerCard);
        }

        /// <summary>
        /// The selected light is shown only if that partner already stands on the field.
        /// </summary>
        private void ShowPartnerSpotLightSelected(VOActorCard voActorCard)
        {
            IBattleActor existActor = Singleton<BattleActorControl>.instance.GetActorByActorInfo(voActorCard.actorInfo);
            if (existActor != null)
            {
                ShowSpotLightSelected(true, existActor.gameobject.transform.position);
            }
            else
            {
                ShowSpotLightSelected(false, Vector3.zero);
            }
        }

        /// <summary>
        /// A null hover hides the hint; a hovered Xiazhe leaves the hint unchanged; a pillar shows
        /// it only while a card is picked.
        /// </summary>
        public void OnBattleSelect(GameObject go)
        {
            if(null == go)
            {
                ShowSpotLightHint(false, Vector3.zero);
            }
            else if (go.name.IndexOf(PILLAR_NAME_PREFIX) >= 0)
            {
                if (currentSelectPartnerCard == null)
                    return;
                ShowSpotLightHint(true, go.transform.position);
            }
        }

        /// <summary>
        /// Anything whose name lacks the Xiazhe prefix is handled as a pillar.
        /// </summary>
        public void OnBattleSelected(GameObject go)
        {
            if (go.name.IndexOf(XIAZHE_NAME_PREFIX) >= 0) {
                OnXiazhenSelected(go);
            } else {
                OnPillarSelected(go);
            }
        }

        private void OnXiazhenSelected(GameObject go)
        {
            // The name is parsed for the slot, so Xiazhe3 gives 3. The actor is removed first,
            // then the in-battle flags and Xiazhe positions are refreshed.
            int posIndex = int.Parse(go.name.Replace(XIAZHE_NAME_PREFIX, string.Empty));
            Vector3 pos = RemoveActor(posIndex);
            GlobalFunction.SendNotification(ENotificationIDs.guide_sub_battle_array_down, posIndex);
            UpdatePartnerListInbattle();
            UpdateXiazhen();
            //如果下阵的单位，是当前小伙伴列表选中的单位，则选中取消
            if (pos == spotLightSelected.transform.position)
            {
                ShowSpotLightSelected(false, pos);
            }
        }

        /// <summary>
        /// Placement needs a picked card; without one the click is ignored.
        /// </summary>
        private void OnPillarSelected(GameObject go)
        {
            if (currentSelectPartnerCard == null)
                return;

            ShowSpotLightHint(false, Vector3.zero);

            Debug.Log("On Pillar Selected");
            Vector3 pos = go.transform.position;
            // posIndex comes from the name and pillorIndex from the position. Slot 0 only plays
            // the major actor's Win animation, so a partner is never placed there.
            int posIndex = int.Parse(go.name.Replace(PILLAR_NAME_PREFIX, string.Empty));
            int pillorIndex = GetPillorIndexByPos(pos);
            if (pillorIndex == 0)
            {
                OnNormalClick(go);
            }
            else
            {
                // Stops a second placement while an actor load is still pending.
                if (IsLoading) return;

                // Looks up the full partner list, not the filtered one, so a filtered card still
                // resolves.
                BattleActorInfo info = GetPartnerInfoById(currentSelectPartnerCard.id);

                //人数上限
                if (!CheckMaxActor(pos, info))
                    return;

                ReplaceOrAddActor(pos, posIndex, info);
                // The selected light moves at once, before the load finishes.
                ShowSpotLightSelected(true, pos);
            }
        }

        /// <summary>
        /// Returns true without a count check when the slot is taken (a swap) or the partner is
        /// already on the field (a move), since neither adds an actor. Only a new actor is checked
        /// against actorMaxLeft, and a refusal shows a message box.
        /// </summary>
        private bool CheckMaxActor(Vector3 pos, BattleActorInfo info) {
            IBattleActor cltActor = Singleton<BattleActorControl>.instance.GetBattleActorByPos(pos);
            if (cltActor != null) {
                return true;
            }

            IBattleActor svrActor = Singleton<BattleActorControl>.instance.GetActorByActorInfo(info);
            if (svrActor != null) {
                return true;
            }

            int len = Singleton<BattleActorControl>.instance.GetSideActors(BattleSideType.Left).Count;
            if (len >= BattleManager.instance.BattleInfo.actorMaxLeft) {
                GlobalFunction.ShowBox1(Singleton<CommonMsgConfig>.instance.GetString(1069), 1);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Expects an actor on the slot; visible Xiazhe objects exist only for occupied slots. Both
        /// the actor and its info are removed.
        /// </summary>
        private Vector3 RemoveActor(int posIndex)
        {
            Vector3 pos = Singleton<BattleSceneControl>.instance.GetPosVec(6, posIndex, BattleSideType.Left);

            IBattleActor cltActor = Singleton<BattleActorControl>.instance.GetBattleActorByPos(pos);
            BattleActorInfo info = cltActor.VOBattleActor.battleActorInfo;
            Singleton<BattleActorControl>.instance.RemoveActor(cltActor.BattleID);
            Singleton<BattleActorControl>.instance.RemoveBattleActorInfo(info);

            return pos;
        }

        /// <summary>
        /// Sets isLoading and clears it in the load callback. The callback places the captured
        /// info, and a major actor also refreshes the Lihui.
        /// </summary>
        private void ReplaceOrAddActor(Vector3 pos, int posIndex, BattleActorInfo info)
        {
            if (isLoading == true) return;
            isLoading = true;
            Singleton<BattleLoadControl>.instance.Load(info, (BattleActorInfo loadInfo) => {
                DoReplaceOrAddActor(pos, posIndex, info);
                this.UpdatePartnerListInbattle();
                isLoading = false;

                if (info.actorType == BattleActorType.Major)
                    UpdateLihui();
            });
        }

        /// <summary>
        /// Five cases: the same info already here means no change. An occupant plus the partner on
        /// another slot means a swap. An occupant alone means the partner replaces it. An empty
        /// slot with the partner elsewhere means a move. Otherwise a new actor is added.
        /// </summary>
        private void DoReplaceOrAddActor(Vector3 pos, int posIndex, BattleActorInfo info)
        {
            IBattleActor cltActor = Singleton<BattleActorControl>.instance.GetBattleActorByPos(pos);
            IBattleActor svrActor = Singleton<BattleActorControl>.instance.GetActorByActorInfo(info);
            IBattleActor placed;
            if (cltActor != null)
            {
                if (cltActor.VOBattleActor.battleActorInfo == info)
                {
                    return;
                }

                int cltBattleId = cltActor.BattleID;
                BattleActorInfo cltActorInfo = cltActor.VOBattleActor.battleActorInfo;
                if (svrActor != null)
                {
                    BattleActorInfo svrActorInfo = svrActor.VOBattleActor.battleActorInfo;

                    // In a swap the occupant's info is placed into the partner's old battle id
                    // first, with its join effect and Win animation.
                    placed = Singleton<BattleActorControl>.instance.ReplaceActor(cltActor.VOBattleActor.battleActorInfo,
                        svrActor.BattleID);
                    Singleton<BattleActorControl>.instance.ReplaceBattleActorInfo(cltActorInfo, svrActorInfo);
                    VOBattleActor actorPlacedSide = placed.VOBattleActor;
                    Singleton<BattleEffecControl>.instance.AddEffectToSceneAuto(actorPlacedSide.cfgBattleActor.Join_effect, placed.gameobject, BindPointType.GOPos, 1500, BattleSideType.Left);
                    placed.Win();
                }
                // The partner then takes over the occupant's battle id on this slot.
                placed = Singleton<BattleActorControl>.instance.ReplaceActor(info, cltBattleId);
                Singleton<BattleActorControl>.instance.ReplaceBattleActorInfo(info, cltActorInfo);
            }
            else
            {
                if (svrActor != null)
                {
                    BattleActorInfo svrActorInfo = svrActor.VOBattleActor.battleActorInfo;
                    // The partner is removed from its old slot before being added here, so it
                    // never stands on two slots.
                    Singleton<BattleActorControl>.instance.RemoveActor(svrActor.BattleID);
                    Singleton<BattleActorControl>.instance.RemoveBattleActorInfo(svrActorInfo);
                }
                placed = Singleton<BattleActorControl>.instance.AddActorPVE(info, pos, posIndex);
            }
            // Every placed actor plays Win and its join effect, and the scene lights are switched
            // for the current scene.
            placed.Win();
            VOBattleActor actorPlaced = placed.VOBattleActor;
            Singleton<BattleEffecControl>.instance.AddEffectToSceneAuto(actorPlaced.cfgBattleActor.Join_effect, placed.gameobject, BindPointType.GOPos, 1500, BattleSideType.Left);
            Singleton<BattleLightControl>.instance.SwitchLights(Singleton<BattleSceneControl>.instance.SceneGOCurre);

            //关闭所有碰撞体，防止阴影被点中
            Singleton<BattleActorControl>.instance.EnableCollideActors(false, BattleSideType.Left);

            // Xiazhe objects are moved to match the new layout.
            UpdateXiazhen();
        }

        /// <summary>
        /// Places the major whose cfgId matches at slot 0 through ReplaceOrAddActor, skipping
        /// CheckMaxActor; an unknown cfgId changes nothing.
        /// </summary>
        private void OnMajorListClicked(int cfgId)
        {
            GlobalFunction.ClosePanel(PanelName.ui_role_change);
            List<BattleActorInfo> majorList = BattleManager.instance.BattleInfo.majorList;
            for (int i = 0; i < majorList.Count; i++)
            {
                BattleActorInfo partnerInfo = majorList[i];
                if (cfgId == partnerInfo.cfgId) {
                    Vector3 pos = GetPillorPosByIndex(0);
                    ReplaceOrAddActor(pos, 0, partnerInfo);
                    break;
                }
            }
        }

        /// <summary>
        /// actorInfosLeft[0] is treated as the current major, and _choose_id is set only if it is
        /// in majorList.
        /// </summary>
        private void OnShowMajorList(INotification noti) {
            ui_role_change.CRoleList openParams = new ui_role_change.CRoleList();
            openParams._ids = new List<int>();

            var battleInfo = BattleManager.instance.BattleInfo;
            var majorList = battleInfo.majorList;
            var currentMajor = battleInfo.actorInfosLeft[0];
            for (int i = 0; i < majorList.Count; i++) {
                BattleActorInfo partnerInfo = majorList[i];
                openParams._ids.Add(partnerInfo.cfgId);
                if (currentMajor.cfgId == partnerInfo.cfgId) {
                    openParams._choose_id = currentMajor.cfgId;
                }
            }

            // The role-change panel calls this back with the chosen config id.
            openParams._call_back = delegate (int cfgId) {
                Debug.LogWarning("MajorSelected:" + cfgId);
                OnMajorListClicked(cfgId);
            };

            GlobalFunction.SendNotification(ENotificationIDs.OPEN_PANEL,
                new OpenPanelMsg(PanelName.ui_role_change, true, null, openParams));
        }

        private void ShowSpotLightSelected(bool isShow, Vector3 pos)
        {
            spotLightSelected.SetActive(isShow);
            spotLightSelected.transform.position = pos;
        }

        private void ShowSpotLightHint(bool isShow, Vector3 pos)
        {
            spotLightHint.SetActive(isShow);
            spotLightHint.transform.position = pos;
        }

        private void OnUIPartnerListFilter(INotification noti)
        {
            ActorQualityType filterType = (ActorQualityType)noti.Body;
            List<BattleActorInfo> partnerList = FilterPartnerList(filterType);
            UpdatePartnerList(partnerList);
        }

        /// <summary>
        /// Any filter other than All keeps partners whose quality equals the filter's integer
        /// value.
        /// </summary>
        private List<BattleActorInfo> FilterPartnerList(ActorQualityType filterType)
        {
            List<BattleActorInfo> partnerList = BattleManager.instance.BattleInfo.partnerList;
            // All returns the shared list itself, not a copy, and UpdatePartnerList then
            // keeps that reference.
            if(filterType == ActorQualityType.All)
            {
                return partnerList;
            }

            int partnerQuality = (int)filterType;
            List<BattleActorInfo> result = new List<BattleActorInfo>();
            for (int i = 0; i < partnerList.Count; i++)
            {
                BattleActorInfo partnerInfo = partnerList[i];
                if(partnerInfo.quality == partnerQuality)
                {
                    result.Add(partnerInfo);
                }
            }
            return result;
        }

        /// <summary>
        /// Only plays Win on the actor at the clicked spot; nothing is moved.
        /// </summary>
        private void OnNormalClick(GameObject go)
        {
            IBattleActor actor = Singleton<BattleActorControl>.instance.GetBattleActorByPos(go.transform.position);
            if (actor != null)
            {
                actor.Win();
            }
        }

        /// <summary>
        /// Each observer added here is removed by UnRegistNotis during Clear.
        /// </summary>
        private void RegistNotis()
        {
            Singleton<NotificationCenter>.instance.AddObserver(this, ENotificationIDs.ui_battle_embattle_partnerlist_touch, OnUIPartnerListClicked);
            Singleton<NotificationCenter>.instance.AddObserver(this, ENotificationIDs.ui_battle_embattle_partnerlist_cancel, OnUIPartnerListCancelClicked);
            Singleton<NotificationCenter>.instance.AddObserver(this, ENotificationIDs.ui_battle_embattle_partnerfilter, OnUIPartnerListFilter);
            Singleton<NotificationCenter>.instance.AddObserver(this, ENotificationIDs.ui_battle_embattle_show_majorlist, OnShowMajorList);
        }

        private void UnRegistNotis()
        {
            Singleton<NotificationCenter>.instance.RemoveObserver(this, ENotificationIDs.ui_battle_embattle_partnerlist_touch);
            Singleton<NotificationCenter>.instance.RemoveObserver(this, ENotificationIDs.ui_battle_embattle_partnerlist_cancel);
            Singleton<NotificationCenter>.instance.RemoveObserver(this, ENotificationIDs.ui_battle_embattle_partnerfilter);
            Singleton<NotificationCenter>.instance.RemoveObserver(this, ENotificationIDs.ui_battle_embattle_show_majorlist);
        }

        /// <summary>
        /// List.Find returns null when no partner has the id.
        /// </summary>
        private BattleActorInfo GetPartnerInfoById(long id)
        {
            return BattleManager.instance.BattleInfo.partnerList.Find((BattleActorInfo partnerInfo) => {
                return partnerInfo.id == id;
            });
        }

        /// <summary>
        /// Opens the partner role panel and sends the partner id once the panel reports it has
        /// opened.
        /// </summary>
        private void ShowPartnerInfoDetail(long partner_id)
        {
            ui_role.OpenPanel(delegate (GameObject a, object b) {
                GlobalFunction.SendNotification(ENotificationIDs.role_partner_info, partner_id);
            }, RolePanelType.E_Partner);
        }

        /// <summary>
        /// Sorts by descending currHp; equal HP returns 0, and List.Sort does not keep their
        /// original order.
        /// </summary>
        private int SortDeadPartnerToLast(VOActorCard voCard1, VOActorCard voCard2)
        {
            if(voCard1.currHp  == voCard2.currHp)
            {
                return 0;
            }
            else
            {
                return voCard1.currHp > voCard2.currHp ? -1 : 1;
            }
        }

        private void ClearSpotLights()
        {
            BattleHelper.Destroy(spotLightHint);
            BattleHelper.Destroy(spotLightSelected);
        }

        /// <summary>
        /// Unsubscribes before End so no selection event reaches this class after teardown.
        /// </summary>
        private void ClearHandlers()
        {
            Singleton<BattleSelecControl>.instance.targetSelectedEvent -= OnNormalClick;
            Singleton<BattleSelecControl>.instance.targetSelectEvent -= OnBattleSelect;
            Singleton<BattleSelecControl>.instance.targetSelectedEvent -= OnBattleSelected;
            Singleton<BattleSelecControl>.instance.End();
        }

        /// <summary>
        /// Resets isLoading and removes every object, observer and handler that Reset created, then
        /// turns the left-side colliders back on.
        /// </summary>
        public void Clear()
        {
            isLoading = false;
            ClearEmbattlePillars();
            UnRegistNotis();
            ClearHandlers();
            ClearSpotLights();
            ClearEmbattleXiazhen();
            //重新打开所有碰撞体
            Singleton<BattleActorControl>.instance.EnableCollideActors(true, BattleSideType.Left);
        }
    }
}
