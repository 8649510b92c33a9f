/*
 * Keeps the PVE save state in static fields shared by every instance: the player's node id, a list
 * of attachment records and a short history of saved player positions. The save and load methods
 * read and write these fields. On download, the network half compares local trigger progress with
 * the server's. It then either pushes local state up or overwrites the SQLite store and the fields
 * with the server's. Init must run so server replies reach their handlers, and the state reply
 * acts on the flag set by the download reply.
 */
using Game.Graph;
using NetProtocal;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Game.PVE
{
    /// <summary>
    /// PVE关卡信息
    /// </summary>
    public class PVEProxy : Proxy<PVEProxy>
    {
        /// <summary>
        /// 玩家默认id
        /// </summary>
        protected const int PLAYER_DEFAULT_NODE_ID = 1001;
        /// <summary>
        /// 玩家之前位置cache的大小（用于退出战斗后返回原位置）
        /// </summary>
        protected const int CACHE_PLAYER_POS_MAX_LEN = 10;

        /// <summary>
        /// True once anything was saved or a nonzero player node id was processed; Clear resets it.
        /// </summary>
        protected static bool m_db_have_record = false;
        protected static int m_db_archive_player_node_id = 0;
        protected static List<AttachmentArchiveData> m_db_archive_data = new List<AttachmentArchiveData>();
        /// <summary>
        /// Distinct recent player node ids, oldest first, capped at CACHE_PLAYER_POS_MAX_LEN; used
        /// to step back to an earlier spot.
        /// </summary>
        protected static List<int> m_cache_player_pos = new List<int>();


        public PVEProxy() { }

        /// <summary>
        /// 游戏初始化
        /// </summary>
        public override void Init()
        {
            // Maps each server reply to its handler; the two upload replies retry on error.
            RegisterNetMsg<NetProtocal.s2c_download_pve>(NetProtocal.serviceNo.s2c_download_pve, s2c_download_pve);
            RegisterNetMsg<NetProtocal.s2c_download_pve_state>(NetProtocal.serviceNo.s2c_download_pve_state, s2c_download_pve_state);

            RegisterNetMsg<NetProtocal.s2c_upload_pve_player_pos>(NetProtocal.serviceNo.s2c_upload_pve_player_pos, s2c_upload_pve_player_pos);
            RegisterNetMsg<NetProtocal.s2c_upload_pve_object_state>(NetProtocal.serviceNo.s2c_upload_pve_object_state, s2c_upload_pve_object_state);
        }

        #region SaveLoad Method
        public static void DB_SetPlayerNodeId(int p_node_id)
        {
            LogHelper.Log("DB_SetPlayerNodeId: " + p_node_id);
            p_node_id = DB_ProcessNoPlayerNodeId(p_node_id);
            LogHelper.Log("DB Have Record: " + m_db_have_record);

            // 场景存储
            m_db_archive_player_node_id = p_node_id;
        }

        /// <summary>
        /// Zero means no stored position. Example: 0 becomes 1001 with m_db_have_record false, and
        /// 2005 stays 2005 with the flag true.
        /// </summary>
        protected static int DB_ProcessNoPlayerNodeId(int p_node_id)
        {
            // PVE
            if (p_node_id == 0)
            {
                p_node_id = PLAYER_DEFAULT_NODE_ID;
                m_db_have_record = false;
            }
            else
            {
                m_db_have_record = true;
            }
            return p_node_id;
        }

        public static void DB_SetAttachmentList(List<AttachmentArchiveData> list)
        {
            LogHelper.Log("DB_SetAttachmentList: " + list.Count);
            // Stores the caller's list itself, so later SaveAttachment calls change that same
            // list.
            m_db_archive_data = list;
        }

        public static bool HaveArchive()
        {
            return m_db_have_record;
        }

        public static int LoadPlayerNodeId()
        {
            LogHelper.Log("LoadPlayerNodeId: " + m_db_archive_player_node_id);
            // Running the stored id through the zero check means a fresh or cleared proxy reports
            // 1001 and no archive.
            m_db_archive_player_node_id = DB_ProcessNoPlayerNodeId(m_db_archive_player_node_id);
            return m_db_archive_player_node_id;
        }

        public static void SavePlayerNodeId(int p_player_node_id)
        {
            LogHelper.Log("SavePlayerNodeId: " + p_player_node_id);
            if (PVEManager.GetInstance == null)
            {
                LogHelper.LogError("Not In PVE.");
                return;
            }

            // The portal check looks at the player traveller's current node, not at the id passed
            // in.
            var player_node_id = PVEManager.Instance.PlayerTraveller.NodeId;
            var player_node = PVEManager.Instance.GetNode(player_node_id);
            if (player_node.NodeType == NodeType.Portal)
            {
                // 站在Portal类型的Dot时，不存档
                LogHelper.LogWarnning("Skip Save PortalNode: " + p_player_node_id);
                return;
            }

            m_db_have_record = true;
            m_db_archive_player_node_id = p_player_node_id;

            // cache player pos
            if (m_cache_player_pos.IndexOf(p_player_node_id) < 0)
                m_cache_player_pos.Add(p_player_node_id);
            while (m_cache_player_pos.Count > CACHE_PLAYER_POS_MAX_LEN)
                m_cache_player_pos.RemoveAt(0);
        }

        public static void RevertPlayerBattleNodeId()
        {
            if (PVEManager.GetInstance == null)
            {
                LogHelper.LogError("PVEManager not exist.");
                return;
            }
            var player_node_id = PVEManager.Instance.PlayerTraveller.NodeId;
            // Drops the current node from the history, then saves the newest one left. Example:
            // cache [3,8,12] while standing on 12 becomes [3,8] and saves 8.
            if (m_cache_player_pos.IndexOf(player_node_id) >= 0)
                m_cache_player_pos.RemoveAt(m_cache_player_pos.IndexOf(player_node_id));
            if (m_cache_player_pos.Count > 0)
                SavePlayerNodeId(m_cache_player_pos[m_cache_player_pos.Count - 1]);
            else
                LogHelper.LogWarnning("BattleNodeId can't be reverted.");
        }

        public static void TransferPlayerToPVE(int p_node_id)
        {
            // Inside PVE the player is portaled at once; otherwise only the saved id changes.
            if (PVEManager.Instance != null)
                PVEManager.Instance.PortalToPVE(p_node_id);
            else
                SavePlayerNodeId(p_node_id);
        }

        public static void SaveAttachment(IAttachment p_attachment, bool p_exist_in_scene)
        {
            if (p_attachment.AttachmentId == 19)
                LogHelper.LogWarnning("Village Master Found.");

            m_db_have_record = true;
            AttachmentArchiveData p = new AttachmentArchiveData();
            p.AttachmentId = p_attachment.AttachmentId;
            p.NodeId = p_attachment.NodeId;
            // The current or initial angle is truncated to an int.
            if (p_attachment.AttachmentView != null)
            // if has attachment view, store current angle
                p.Angle = (int)p_attachment.AttachmentView.RotAngle;
            else
            // else store initial angle
                p.Angle = (int)(p_attachment as Attachment).m_init__rot;
            p.ExistInScene = p_exist_in_scene;
            p.HaveRecord = true;

            // 清除旧属性
            RemoveAttachmentData(p_attachment.AttachmentId);

            // Appended at the end, so list order follows save order.
            m_db_archive_data.Add(p);
        }

        protected static void RemoveAttachmentData(int p_attachment_id)
        {
            // Searches from the end and removes at most one record, the last match.
            for (int i = m_db_archive_data.Count - 1; i >= 0; --i)
            {
                if (m_db_archive_data[i].AttachmentId == p_attachment_id)
                {
                    m_db_archive_data.RemoveAt(i);
                    return;
                }
            }
        }

        public static AttachmentArchiveData LoadAttachment(int p_attachment_id)
        {
            for (int i = 0; i < m_db_archive_data.Count; ++i)
            {
                var data = m_db_archive_data[i];
                if (data.AttachmentId == p_attachment_id)
                {
                    data.HaveRecord = true;
                    return data;
                }
            }
            // Unknown ids get a new record with HaveRecord false instead of null, so callers test
            // HaveRecord.
            return new AttachmentArchiveData() { HaveRecord = false };
        }

        public static List<AttachmentArchiveData> LoadAttachmentList()
        {
            // Returns the stored list itself, not a copy.
            return m_db_archive_data;
        }
        #endregion

        #region network
        public void c2s_download_pve()
        {
            // Both requests go out together; their replies reach the two download handlers
            // registered in Init.
            NSocket.GetInstance().SendData(serviceNo.c2s_download_pve);
            NSocket.GetInstance().SendData(serviceNo.c2s_download_pve_state);            
        }

        /// <summary>
        /// Set by CheckPveProgress from the download reply and read by the state reply handler.
        /// </summary>
        bool needLoadPveStateFormServer;

        void s2c_download_pve(s2c_download_pve s2c)
        {
            // The comparison must run before the server progress is applied, or local and server
            // values would already match.
            CheckPveProgress(s2c);
            s2c_download_pve(s2c, false);
        }
        public void s2c_download_pve(NetProtocal.s2c_download_pve s2c, bool isLocal)
        {
            // Sets each trigger thread's progress from the message; only a server reply, with
            // isLocal false, is also written to the SQLite store.
            Proxy<TriggerProxy>.Instance.GetTriggerThread(TriggerThreadType.main).SetCurProgress(s2c.main);

            Proxy<TriggerProxy>.Instance.GetTriggerThread(TriggerThreadType.branch1).SetCurProgress(s2c.branch1);
            Proxy<TriggerProxy>.Instance.GetTriggerThread(TriggerThreadType.branch2).SetCurProgress(s2c.branch2);
            Proxy<TriggerProxy>.Instance.GetTriggerThread(TriggerThreadType.branch3).SetCurProgress(s2c.branch3);
            Proxy<TriggerProxy>.Instance.GetTriggerThread(TriggerThreadType.branch4).SetCurProgress(s2c.branch4);

            Proxy<TriggerProxy>.Instance.GetTriggerThread(TriggerThreadType.global).SetCurProgress(s2c.global);

            if (!isLocal)
            {
                Proxy<SqliteProxy>.Instance.s2c_download_pve(s2c);
            }
           
        }

        private void CheckPveProgress(s2c_download_pve s2c)
        {
            var main = Proxy<TriggerProxy>.Instance.GetCurrentProgress(TriggerThreadType.main);
            var branch1 = Proxy<TriggerProxy>.Instance.GetCurrentProgress(TriggerThreadType.branch1);
            var branch2 = Proxy<TriggerProxy>.Instance.GetCurrentProgress(TriggerThreadType.branch2);
            var branch3 = Proxy<TriggerProxy>.Instance.GetCurrentProgress(TriggerThreadType.branch3);
            var branch4 = Proxy<TriggerProxy>.Instance.GetCurrentProgress(TriggerThreadType.branch4);

            // The flag turns on if the server is ahead on any thread; the global thread is not
            // compared. It is reset on every check, so each download is judged on its own.
            needLoadPveStateFormServer = false;
            // Example: local main 5 and server main 7 sets the flag and stops checking; local 7
            // and server 5 leaves it false and moves to branch1.
            if (main < s2c.main)
            {
                needLoadPveStateFormServer = true;
                return;
            }
            if (branch1 < s2c.branch1)
            {
                needLoadPveStateFormServer = true;
                return;
            }
            if (branch2 < s2c.branch2)
            {
                needLoadPveStateFormServer = true;
                return;
            }
            if (branch3 < s2c.branch3)
            {
                needLoadPveStateFormServer = true;
                return;
            }
            if (branch4 < s2c.branch4)
            {
                needLoadPveStateFormServer = true;
                return;
            }
        }

        public void c2s_upload_pve_player_pos(int playerPos)
        {
            c2s_upload_pve_player_pos c2s = new NetProtocal.c2s_upload_pve_player_pos();
            c2s.pos = playerPos;
            NSocket.GetInstance().SendData(serviceNo.c2s_upload_pve_player_pos, c2s);            
        }

        void s2c_upload_pve_player_pos(s2c_upload_pve_player_pos s2c)
        {
            // On any error code the message is shown, and after three seconds the upload is
            // retried with the stored node id, which may have changed by then. Each failed retry
            // schedules another.
            if (s2c.code != e_code.ok)
            {
                ErrorMsg.ShowErrMsg(s2c.code);
                Singleton<TimerManager>.instance.AddTimerAction(3.0f, (obj) =>
                {
                    c2s_upload_pve_player_pos(LoadPlayerNodeId());
                }, null, false);
            }
        }

        public void c2s_upload_pve_object_state(List<AttachmentArchiveData> data)
        {
            // Null or empty lists send nothing.
            if (data == null || data.Count == 0)
                return;
                       
            var list = new List<p_pve_object_state>();
            for (int i = 0; i < data.Count; i++)
            {
                var pveData = new p_pve_object_state()
                {
                    id = data[i].AttachmentId,
                    pos = data[i].NodeId,
                    dir = data[i].Angle,
                    create_or_destroy = data[i].ExistInScene?1:0,
                };
                list.Add(pveData);
            }
            c2s_upload_pve_object_state c2s = new c2s_upload_pve_object_state()
            {
                list = list
            };
            NSocket.GetInstance().SendData(serviceNo.c2s_upload_pve_object_state, c2s);            
            
        }

        private void s2c_upload_pve_object_state(s2c_upload_pve_object_state s2c)
        {
            if(s2c.code != e_code.ok)
            {
                ErrorMsg.ShowErrMsg(s2c.code);
                // The retry resends the current stored list, not the one that failed.
                Singleton<TimerManager>.instance.AddTimerAction(3.0f, (obj)=>
                {
                    c2s_upload_pve_object_state(LoadAttachmentList());
                }, null, false);                
            }
        }
        #endregion

        private void s2c_download_pve_state(NetProtocal.s2c_download_pve_state s2c)
        {
            // The server's state list is ignored here. The stored position and objects are
            // uploaded, and the position is written to SQLite.
            if (!needLoadPveStateFormServer)
            {
                // 以本地为准，向服务器更新数据
                c2s_upload_pve_player_pos(LoadPlayerNodeId());
                c2s_upload_pve_object_state(LoadAttachmentList());
                Proxy<SqliteProxy>.Instance.SavePvePlayerStatement(LoadPlayerNodeId());
                return;
            }
            

            // The server's state replaces local state. It is written to SQLite first and then to
            // the static fields, where a position of 0 becomes 1001 through DB_SetPlayerNodeId.
            var list = new List<AttachmentArchiveData>();
            for (int i = 0; i < s2c.list.Count; i++)
            {
                var pveData = s2c.list[i];
                var data = new AttachmentArchiveData()
                {
                    AttachmentId = pveData.id,
                    NodeId = pveData.pos,
                    Angle = pveData.dir,
                    ExistInScene = pveData.create_or_destroy == 1,
                };
                list.Add(data);
            }
            //更新本地数据
            Proxy<SqliteProxy>.Instance.SavePvePlayerStatement(s2c.pos);
            Proxy<SqliteProxy>.Instance.SavePveAttachment(list);
            DB_SetPlayerNodeId(s2c.pos);
            DB_SetAttachmentList(list);
        }

        public void SavePveSceneInfo()
        {
            // Writes the current position and objects both to SQLite and to the server.
            int playerPos = LoadPlayerNodeId();
            Proxy<SqliteProxy>.Instance.SavePvePlayerStatement(playerPos);
            c2s_upload_pve_player_pos(playerPos);

            var list = LoadAttachmentList();            
            c2s_upload_pve_object_state(list);
            Proxy<SqliteProxy>.Instance.SavePveAttachment(list);
        }

        public override void Clear()
        {
            // Resets the static fields shared by every instance, along with this instance's flag.
            m_db_have_record = false;
            m_db_archive_player_node_id = 0;
            m_db_archive_data = new List<AttachmentArchiveData>();
            m_cache_player_pos = new List<int>();
            needLoadPveStateFormServer = false;
        }
    }
}
