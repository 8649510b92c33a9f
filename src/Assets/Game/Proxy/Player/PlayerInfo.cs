/*
 * Holds the account-level player state: currencies, experience and level, the current actor and
 * soul pet ids, and the lists of actors, partners, soul pets and scores. Most setters broadcast
 * notifications so top-bar, shop or main-menu views update. Changing level, the current actor or
 * the current soul pet reruns RefreshActorsAttrib for every actor, which copies the player's
 * level, id and random id into each one. Partners are not refreshed by these setters and need
 * RefreshPartnersAttrib. Two guide flags are kept in PlayerPrefs, so they persist on the device
 * rather than in this object.
 */
using UnityEngine;
using System.Collections.Generic;
using Assets.Game.Proxy.Player;

namespace Assets.Game.Proxy.Player
{
    // 次类主要用于保存角色数据，查找等
    public class PlayerExpInfo
    {
        public int curLevelExp = 0;
        public int nextLevelExp = 0;
    }

    public class PlayerInfo : BasePlayerInfo
    {
        #region 属性

        public List<ActorInfo> actorList = new List<ActorInfo>();
        public List<PartnerInfo> partnerList = new List<PartnerInfo>();
        public List<SoulPetInfo> soulPetList = new List<SoulPetInfo>();

        public List<NetProtocal.p_wonderland> wonderlandList = new List<NetProtocal.p_wonderland>();

        public int randomId;

        private int _gold;
        private int _totalExp;
        private int _curActorId;  // 主角Id
        private long _curSoulPetId;
        private int _energy;
        private int _lingshi;
        private int _spell;
        private int _super_spell;

        private List<int> _partnerHistory;  // 存储目前所有的信息，按位

        public List<NetProtocal.p_score> score_list;
        #endregion
        public PlayerInfo()
        {
        }

        /// <summary>
        /// Returns the first entry with the given type, or 0 when no entry matches.
        /// </summary>
        public int GetScore(int score_type)
        {
            NetProtocal.p_score score = score_list.Find((info) =>
            {
                return info.score_type == score_type;
            });

            if (score == null)
                return 0;
            else
                return score.score;
        }

        public int Energy
        {
            get
            {
                return _energy;
            }

            set
            {
                _energy = value;
                GlobalFunction.SendNotification(ENotificationIDs.top_update, null);
            }
        }

        #region PROPERTY

        /// <summary>
        /// Gold and Lingshi changes refresh both the top bar and the shop header; Energy only the
        /// top bar.
        /// </summary>
        public int Gold
        {
            get
            {
                return _gold;
            }

            set
            {
                _gold = value;
                GlobalFunction.SendNotification(ENotificationIDs.top_update, null);
                GlobalFunction.SendNotification(ENotificationIDs.shop_top_refresh, null);
            }
        }

        public int CurActorId
        {
            get
            {
                return _curActorId;
            }

            // Refreshes every actor, not only the newly selected one.
            set
            {
                _curActorId = value;
                RefreshActorsAttrib();
            }
        }

        public long CurSoulPetId
        {
            get
            {
                return _curSoulPetId;
            }

            set
            {
                _curSoulPetId = value;
                RefreshActorsAttrib();
            }
        }

        public ActorInfo CurActorInfo
        {
            get
            {
                // Resolved through the proxy on each read, so it reflects whatever actor the proxy
                // holds for the stored id.
                return Proxy<PlayerProxy>.Instance.GetActorInfo(_curActorId);
            }
        }

        public SoulPetInfo CurSoulPetInfo
        {
            get
            {
                return Proxy<PlayerProxy>.Instance.GetSoulPetInfo(_curSoulPetId);
            }
        }

        public int TotalExp
        {
            get
            {
                return _totalExp;
            }

            // The main-menu notification fires on every write, while Level's setter fires its own
            // work only when the derived level differs.
            set
            {
                _totalExp = value;
                Level = Singleton<PlayerExpConfig>.instance.GetLevelByExp(_totalExp);
                GlobalFunction.SendNotification(ENotificationIDs.ui_main_menu_update, null);
            }
        }

        public override int Level
        {
            get
            {
                return _level;
            }

            set
            {
                // Guarded so actor refresh and the level-change notification run only on a real
                // change; writing the same level does nothing.
                if (_level != value)
                {
                    _level = value;
                    RefreshActorsAttrib();
                    GlobalFunction.SendNotification(ENotificationIDs.player_lv_change, null);
                }
            }
        }

        public int Lingshi
        {
            get
            {
                return _lingshi;
            }

            set
            {
                _lingshi = value;
                GlobalFunction.SendNotification(ENotificationIDs.top_update, null);
                GlobalFunction.SendNotification(ENotificationIDs.shop_top_refresh, null);

            }
        }

        public int Spell
        {
            get
            {
                return _spell;
            }

            // Spell and SupperSpell send no notification, so views showing them must refresh
            // themselves.
            set
            {
                _spell = value;
            }
        }

        public int SupperSpell
        {
            get
            {
                return _super_spell;
            }

            set
            {
                _super_spell = value;
            }
        }

        public List<int> PartnerHistory
        {
            get
            {
                return _partnerHistory;
            }

            set
            {
                _partnerHistory = value;
            }
        }

        public bool IsWatchStartMovie
        {
            get
            {
                // True only when trigger 0's progress is exactly 1.
                int flag = Proxy<TriggerProxy>.Instance.GetCurrentProgress(0);
                return flag == 1;
            }
        }

        public int IsWatchTrialGuide
        {
            get
            {
                // PlayerPrefs.GetInt returns 0 for a missing key, so an unset flag reads as 0.
                return PlayerPrefs.GetInt("IsWatchTrialGuide");
            }
            set
            {
                PlayerPrefs.SetInt("IsWatchTrialGuide", value);
            }
        }

        public int IsWatchWonderLandGuide
        {
            get
            {
                return PlayerPrefs.GetInt("IsWatchWonderLandGuide");
            }
            set
            {
                PlayerPrefs.SetInt("IsWatchWonderLandGuide", value);
            }
        }

        #endregion

        public void RefreshActorsAttrib()
        {
            for (int i = 0; i < actorList.Count; i++)
            {
                // Random id and player id are filled only while still 0, so values an actor
                // already has are kept.
                if (actorList[i].randomId == 0)
                {
                    actorList[i].randomId = randomId;
                }

                if (actorList[i].playerId == 0)
                {
                    actorList[i].playerId = id;
                }
                // Actors always take the player's level before their attributes and skills are
                // rebuilt.
                actorList[i].Level = _level;
                actorList[i].RefreshAttrib();
                actorList[i].RefreshSkills();  // 主角色的技能也是替换的
            }
        }

        public void RefreshPartnersAttrib()
        {
            // Only recomputes each partner's own totals; equipment and suits are read again from
            // the bag proxy.
            for (int i = 0; i < partnerList.Count; i ++)
            {
                partnerList[i].RefreshAttrib();
            }
        }
    }
}
