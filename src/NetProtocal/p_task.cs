/*
 * Wraps the protobuf-serialized task record (id and state) with client-side helpers that read the
 * task's config row and turn its accept and finish columns into Condition lists. Both lists are
 * built on first read from Cfg and cached until SetInfo clears them; assigning task_id directly
 * leaves the cached lists in place. GetAcceptLevelLimit reads the cached accept list to find a
 * level requirement.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using NetProtocal;
namespace NetProtocal
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"p_task")]
    public class p_task : global::ProtoBuf.IExtensible
    {
        private List<Condition> _acceptCondList;
        private List<Condition> _finishCondList;
        /// <summary>
        /// Looked up from TaskConfig by task_id on every read, so it follows the current id;
        /// nothing is cached here.
        /// </summary>
        public TDStruct.Task Cfg
        {
            get
            {
                return TaskConfig.instance.Get(task_id);
            }
        }
        public List<Condition> acceptCondList
        {
            get
            {
                // Built once per cache lifetime: type i pairs with the i-th comma-separated entry
                // of Accept_value, so Accept_value needs at least as many entries as Accept_type
                // has elements. Example: types trigger and playerLevel with values "3,10" give
                // conditions whose intValue is 3 and 10.
                if (_acceptCondList == null)
                {
                    TDStruct.Task taskCfg = Cfg;
                    _acceptCondList = new List<Condition>();
                    string[] accV = taskCfg.Accept_value.Split(',');
                    for (int i = 0; i < taskCfg.Accept_type.Length; i++)
                    {
                        _acceptCondList.Add(CreateCondition((TaskConditionType)taskCfg.Accept_type[i], accV[i]));
                    }
                }
                return _acceptCondList;
            }
        }
        /// <summary>
        /// Returns the intValue of the first playerLevel accept condition, or 0 when there is none;
        /// accept conditions [trigger 3, playerLevel 10] give 10.
        /// </summary>
        public int GetAcceptLevelLimit()
        {
            List<Condition> condList = acceptCondList;
            for (int i = 0; i < condList.Count; i++)
            {
                if (condList[i].type == TaskConditionType.playerLevel)
                {
                    return condList[i].intValue;
                }
            }
            return 0;
        }
        public List<Condition> finishCondList
        {
            get
            {
                // Same lazy pattern as acceptCondList, pairing Finish_type[i] with the i-th
                // comma-separated entry of Finish_value.
                if (_finishCondList == null)
                {
                    TDStruct.Task taskCfg = Cfg;
                    _finishCondList = new List<Condition>();
                    string[] finV = taskCfg.Finish_value.Split(',');
                    for (int i = 0; i < taskCfg.Finish_type.Length; i++)
                    {
                        _finishCondList.Add(CreateCondition((TaskConditionType)taskCfg.Finish_type[i], finV[i]));
                    }
                }
                return _finishCondList;
            }
        }
        public bool isLast;
        /// <summary>
        /// Sets id and state together and drops both cached condition lists, so the next read
        /// rebuilds them from the new config row.
        /// </summary>
        public void SetInfo(int id, e_task_state state)
        {
            task_id = id;
            task_state = state;
            _acceptCondList = null;
            _finishCondList = null;
        }
        /// <summary>
        /// Only trigger and playerLevel parse val, through Convert.ToInt32, which throws on
        /// non-numeric text; every other type, killMonster included, keeps intValue at 0 and
        /// ignores val.
        /// </summary>
        private Condition CreateCondition(TaskConditionType type, string val)
        {
            Condition cond = new Condition();
            cond.type = type;
            switch (type)
            {
                case TaskConditionType.trigger:
                    cond.intValue = Convert.ToInt32(val);
                    break;
                // 玩家要不低于某个等级才能接这个任务
                case TaskConditionType.playerLevel:
                    cond.intValue = Convert.ToInt32(val);
                    break;
                case TaskConditionType.killMonster:
                    break;
                default:
                    break;
            }
            return cond;
        }
        public class Condition
        {
            public TaskConditionType type;
            public int intValue;
            public bool boolValue;
            public string StringValue;
            public int[] intarr;
        }
        private int _task_id;
        /// <summary>
        /// Wire field 1, required, encoded as a varint; task_state below is field 2 with the same
        /// settings.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"task_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int task_id
        {
            get { return _task_id; }
            set { _task_id = value; }
        }
        private e_task_state _task_state;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"task_state", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public e_task_state task_state
        {
            get { return _task_state; }
            set { _task_state = value; }
        }
        /// <summary>
        /// Holds fields protobuf-net reads but this contract does not declare, so they are kept
        /// when the object is written out again.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
