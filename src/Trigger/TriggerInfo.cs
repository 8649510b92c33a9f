using System;
using System.Collections.Generic;

namespace Trigger
{
    /// <summary>
    /// 触发信息 Trigger information
    /// </summary>
    public class TriggerInfo
    { // TriggerInfo
        public int id;                  // 触发Id         
        public List<Condition> triggerConditions;//触发条件 

        /// 执行条件 //这一个是完成触发的条件 。可以是 战斗胜利， 有时候只是完成触发，后面会有 ，另外两个状态 。
        public string expression;       //Expression
        public MessageType msg;         // Message Type 介绍这个触发的种类的 （输出类型的） 包括阻塞 还有 其他方式的 。
        public string param;            // Parameter 参数
        public NetProtocal.serviceNo serviceNo;     // Service No 此触发请求服务网号的. // Service No requested by this trigger.
        public ProtoBuf.IExtensible socketParam;    // Socket Parameter  请求的网络消息的参数 // Parameter of this network msg request
        public Action callback;         // 触发消息的回调 // callback of this trigger
        public List<Condition> completeConditions;  // Condition for complete 完成触发的 完成条件


        /// <summary>
        /// When false, a trigger on the global thread is not written to local storage or uploaded
        /// on completion.
        /// </summary>
        public bool isSave;             // 有些触发不需要保存 比如获得 新的内容 这个触发 。 我们可能不需要进行保存 。否则它会有一个bug是什么呢？  就是该动画 奖励的动画占中间 ，但是你点击动画空白区域 却无法继续 点击 我们暂时没有找到好的解决办法 。
        public int scene_monster_id;    // Scene or monster  

        public int next;                // Next
        public int rewardId;            // Reward Id
        public int last
        {
            get
            {
                // Id 0 means no trigger, so no range lookup is done for it.
                if (id == 0)
                { 
                    return 0;
                }
                // Resolves the thread owning this id and passes its range start, so the lookup
                // stays inside that thread's id range.
                return TriggerConfig.instance.GetLastId(id, TriggerProxy.Instance.GetTriggerThreadById(id).rangeStart);
            }
        }
    }
}
