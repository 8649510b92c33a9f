/*
 * Loads trigger rows and turns them into TriggerInfo objects made of start and completion
 * conditions. LoadData fills three views of the same rows: a map by Id, an array of Ids in file
 * order for stepping to a neighbouring trigger, and a list of rows whose Id is at least 1000000.
 * Results are built by CfgToInfo, which uses CreateCondition for each type and argument pair.
 * LoadData must run before GetNextInfo or GetLastId, because idArr stays null until then.
 */
using UnityEngine;
using System.Collections.Generic;
using TD;

namespace Trigger
{
    public class TriggerConfig : Singleton<TriggerConfig>, IConfig
    {
        Dictionary<int, TDStruct.TriggerCfg> m_datas;
        /// <summary>
        /// Holds Ids in the order the rows came from the table, not sorted, so next and previous
        /// mean neighbouring rows.
        /// </summary>
        int[] idArr;
        List<TDStruct.TriggerCfg> globalList = new List<TDStruct.TriggerCfg>();

        public void LoadData(System.Action<bool, string> LoadComplete)
        {
            string mDataSource = "TriggerCfg";

            TDRoot.Instance.Open(mDataSource + ".bytes");

            TDStruct.TriggerCfg[] _array = TDRoot.Instance.getTable(mDataSource).GetStructList<TDStruct.TriggerCfg>(new TDStruct.TriggerCfg());

            TDRoot.Instance.DeleteTable(mDataSource);
            m_datas = new Dictionary<int, TDStruct.TriggerCfg>(_array.Length);

            idArr = new int[_array.Length];
            for (int i = 0; i < _array.Length; i++)
            {
                m_datas.Add(_array[i].Id, _array[i]);
                idArr[i] = _array[i].Id;
                if (_array[i].Id >= 1000000)
                {
                    globalList.Add(_array[i]);
                }
            }

            if (LoadComplete != null)
            {
                LoadComplete.Invoke(true, mDataSource);
            }
        }

        TDStruct.TriggerCfg Get(int id)
        {
            TDStruct.TriggerCfg target = null;
            // Before LoadData has run the map is null, and every id gives null.
            if (m_datas == null)
            {
                return null;
            }
            m_datas.TryGetValue(id, out target);
            return target;
        }


        /// <summary>
        /// 获取信息
        /// </summary>
        /// <returns>The info.</returns>
        /// <param name="id">Identifier.</param>
        public TriggerInfo GetInfo(int id)
        {
            TDStruct.TriggerCfg cfg = Get(id);
            // A missing id still yields an empty TriggerInfo with id 0, never null.
            return CfgToInfo(cfg);
        }

        public TriggerInfo GetNextInfo(int id, int endId)
        {
            int index = System.Array.IndexOf(idArr, id);
            if (index == -1)
            {
                Debug.LogError("触发器找不到起点的触发ID id =" + id);
                return null;
            }

            // Example: idArr [101, 102, 105] with id 102 gives nextId 105. With endId 104 the
            // result is null, and with endId 110 it is GetInfo(105). The last Id in the array also
            // gives null.
            index += 1;
            if (index >= idArr.Length)
            {
                return null;
            }

            int nextId = idArr[index];
            if (nextId > endId)
            {
                return null;
            }

            return GetInfo(nextId);
        }


        public int GetLastId(int id, int startId)
        {
            int index = System.Array.IndexOf(idArr, id);
            if (index == -1)
            {
                Debug.LogError("触发器找不到起点的触发ID id =" + id);
                return 0;
            }

            // Example: idArr [101, 102, 105] with id 105 and startId 100 gives 102. Id 101 has no
            // earlier entry and gives 0, which stands for none.
            index -= 1;
            if (index < 0)
            {
                return 0;
            }

            int nextId = idArr[index];
            if (nextId < startId)
            {
                return 0;
            }

            return nextId;
        }

        public TriggerInfo CfgToInfo(TDStruct.TriggerCfg cfg)
        {
            TriggerInfo info;
            // A null row becomes an info with id 0, no conditions and empty strings, so callers
            // can use the result without a null check.
            if (cfg == null)
            {
                info = new TriggerInfo()
                {
                    id = 0,
                    triggerConditions = new List<Condition>(),
                    expression = string.Empty,
                    msg = MessageType.none,
                    param = string.Empty,
                    isSave = false,
                    next = 0,
                    scene_monster_id = 0,
                    completeConditions = new List<Condition>()
                };
                return info;
            }

            // IsSave counts only the value 1 as true. Msg is cast straight to MessageType, so an
            // undefined number passes through as it is.
            info = new TriggerInfo()
            {
                id = cfg.Id,
                triggerConditions = new List<Condition>(),
                expression = cfg.Expression,
                msg = (MessageType)cfg.Msg,
                param = cfg.Params,
                isSave = cfg.IsSave == 1,
                next = cfg.Next,
                 scene_monster_id = cfg.Scene_monster_id,
                completeConditions = new List<Condition>()
            };

            TDStruct.TriggerType[] tdTypeList =
                new TDStruct.TriggerType[] { cfg.Type1, cfg.Type2, cfg.Type3, cfg.Type4, cfg.Type5 };
            string[] strList = new string[] { cfg.A1, cfg.A2, cfg.A3, cfg.A4, cfg.A5 };
            // Type1..Type5 pair with A1..A5 by position. The loop stops at the first zero type, so
            // a nonzero Type4 after a zero Type3 is ignored.
            for (int i = 0; i < tdTypeList.Length; i++)
            {
                if ((int)tdTypeList[i] == 0)
                {
                    break;
                }
                info.triggerConditions.Add(CreateCondition(tdTypeList[i], strList[i]));
            }

            // There is at most one completion condition, built from Ctype and C1 only when Ctype
            // is nonzero.
            if ((int)cfg.Ctype != 0)
            {
                info.completeConditions.Add(CreateCondition(cfg.Ctype, cfg.C1));
            }

            return info;
        }

        Condition CreateCondition(TDStruct.TriggerType ct, string a)
        {

            Condition c = new Condition();
            c.type = ct;
            switch (ct)
            {
                case TDStruct.TriggerType.Node:
                    {
                        // Node uses int.Parse, so a non-numeric argument throws FormatException.
                        // Story and Battle use TryParse and fall back to 0.
                        c.int_1 = int.Parse(a);
                        break;
                    }
                case TDStruct.TriggerType.Story:
                    {
                        int num;
                        int.TryParse(a, out num);
                        c.int_1 = num;
                        break;
                    }
                case TDStruct.TriggerType.Battle:
                    {
                        int num;
                        int.TryParse(a, out num);
                        c.int_1 = num;
                        break;
                    }
                case TDStruct.TriggerType.Killed:
                case TDStruct.TriggerType.ReceiveSocketMSG:
                case TDStruct.TriggerType.MainThreadProgress:
                case TDStruct.TriggerType.TaskState:
                case TDStruct.TriggerType.TrialState:
                case TDStruct.TriggerType.WonderlandState:
                    {
                        // Example: "3,7,12" gives intarr [3, 7, 12]. An empty piece, as in "3,,7",
                        // makes int.Parse throw.
                        string[] arr = a.Split(new char[] { ',' });
                        c.intarr = new int[arr.Length];
                        for (int i = 0; i < arr.Length; i++)
                        {
                            c.intarr[i] = int.Parse(arr[i]);
                        }
                        break;
                    }
            }
            // For types not listed above only c.type is set, and the other fields stay as
            // Condition's constructor left them.
            return c;
        }

        public List<TDStruct.TriggerCfg> GetGlobalList()
        {
            return globalList;
        }
    }
}
