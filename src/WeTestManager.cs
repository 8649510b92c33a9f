/*
 * Exposes game state and actions through one string callback that is registered with an assembly
 * found at runtime. Start finds that assembly, adds its behaviour component to this object and
 * registers CallFromAutoTest under the key "AutoTest". Each request is an '&'-separated string
 * whose first part names a public method of this class, and CallFromAutoTest invokes that method
 * by reflection, passing every part as an argument. Query methods read proxy singletons, or any
 * type by reflection, and return text built by FormatResult, mostly as JSON. SendServerMsg and
 * MonitorBattleMsg fill the two public lists of service codes instead.
 */
using Assets.Game.Proxy.Player;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class WeTestManager : MonoBehaviour
{
    /// <summary>
    /// Flat record that GetBagData fills from both items and equipment; Json.NET writes its fields
    /// in declaration order, so each entry serializes as {"id","num","name","tid"}.
    /// </summary>
    public class BagData
    {
        public int id;
        public int num;
        public string name;
        public int tid;
    }

    /// <summary>
    /// Numeric service codes of messages sent through SendServerMsg; this class only appends to it.
    /// </summary>
    public List<int> mSendServerMsgList = new List<int>();

    /// <summary>
    /// Battle service codes selected by MonitorBattleMsg; it is rebuilt on every call.
    /// </summary>
    public List<int> mBattleMsgList = new List<int>();

    private static WeTestManager mInstance;

    public static WeTestManager Instance
    {
        get
        {
            // Unity's overloaded == also treats a destroyed component as null, so a destroyed
            // instance is replaced by a new GameObject carrying a fresh component.
            if (mInstance == null)
            {
                GameObject g = new GameObject();
                g.name = "WeTestManager";
                mInstance = g.AddComponent<WeTestManager>() as WeTestManager;
            }
            return mInstance;
        }
    }

    public void Init()
    {

    }

    void Start()
    {
        System.Reflection.Assembly[] assemblys = System.AppDomain.CurrentDomain.GetAssemblies();
        Assembly tempAssembly = null;
        // The first loaded assembly whose full name contains the search text wins; if none does,
        // Start returns and nothing is registered.
        foreach (Assembly assembly in assemblys)
        {
            if (assembly.FullName.Contains("U3DAutomation"))
            {
                tempAssembly = assembly;
                break;
            }
        }
        if (tempAssembly == null)
        {
            return;
        }
        Type U3DAutomationBehaviour = tempAssembly.GetType("WeTest.U3DAutomation.U3DAutomationBehaviour");
        if (U3DAutomationBehaviour == null)
        {
            return;
        }
        // The behaviour component is added before the handler lookups, so it stays attached even
        // if a later step returns early.
        this.gameObject.AddComponent(U3DAutomationBehaviour);
        Type CustomHandlerType = tempAssembly.GetType("WeTest.U3DAutomation.CustomHandler");
        if (CustomHandlerType == null)
        {
            return;
        }
        MethodInfo RegisterCallBackMethod = CustomHandlerType.GetMethod("RegisterCallBack");
        if (RegisterCallBackMethod == null)
        {
            return;
        }
        Type HandleCustomType = CustomHandlerType.GetNestedType("HandleCustom");
        if (HandleCustomType == null)
        {
            return;
        }
        // Binds the nested delegate type to this instance's CallFromAutoTest, so that delegate
        // type must have the same string-in, string-out signature or CreateDelegate throws.
        Delegate dele = Delegate.CreateDelegate(HandleCustomType, this, "CallFromAutoTest");
        if (dele == null)
        {
            return;
        }
        // RegisterCallBack is invoked as a static method (null target) with the key and the bound
        // delegate.
        RegisterCallBackMethod.Invoke(null, new object[] { "AutoTest", dele as System.Object });
    }

    public string CallFromAutoTest(string args)
    {
        string result = string.Empty;
        if (string.IsNullOrEmpty(args))
        {
            result = FormatResult(false, "args is empty");
            return result;
        }
        // Example: "GetPartnerInfo&1001" splits into ["GetPartnerInfo", "1001"].
        string[] argList = args.Split('&');
        if (argList == null || argList.Length == 0)
        {
            result = FormatResult(false, "args is empty");
            return result;
        }
        string functionName = argList[0];
        if (string.IsNullOrEmpty(functionName))
        {
            result = FormatResult(false, "functionName is empty");
            return result;
        }
        // GetMethod finds only public methods by exact, case-sensitive name, and throws
        // AmbiguousMatchException if the name is overloaded.
        MethodInfo method = this.GetType().GetMethod(functionName);
        if (method == null)
        {
            result = FormatResult(false, "function is not exist");
            return result;
        }
        // The whole split array is passed, including the function name, which is why every target
        // takes functionName as its first parameter; the part count must equal the parameter count
        // or Invoke throws TargetParameterCountException. A void target such as SendServerMsg
        // makes res null, so the returned string is null.
        object res = method.Invoke(this, argList);
        result = res as string;
        return result;
    }

    public string FormatResult(bool bSuccess, string result)
    {
        // Example: FormatResult(false, "id not found") returns "Error:id not found";
        // FormatResult(true, "[]") returns "Success:[]".
        return (bSuccess ? "Success:" : "Error:") + result;
    }

    //获取玩家在游戏对象里的某个属性值
    public string GetPlayerInfo(string functionName, string attrName)
    {
        string result = string.Empty;
        Type type = Proxy<PlayerProxy>.Instance.PlayerInfo.GetType();
        // Looks up fields only, not properties, on the runtime type of PlayerInfo; private fields
        // declared in base classes are not found with these flags.
        FieldInfo fieldInfo = type.GetField(attrName, System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
        if (fieldInfo == null)
        {
            result = FormatResult(false, "attrName is not exist");
        }
        else
        {
            object val = fieldInfo.GetValue(Proxy<PlayerProxy>.Instance.PlayerInfo);
            // The value is returned as its ToString text, not as JSON.
            result = FormatResult(true, val.ToString());
        }
        return result;
    }

    //执行背包里物品的列表
    public string GetBagData(string functionName)
    {
        string result = string.Empty;
        List<BagData> bagList = new List<BagData>();

        // Items are added first and equipment second, so the JSON array keeps that order.
        List<Assets.Game.Proxy.Bag.ItemInfo> itemList = Proxy<BagProxy>.Instance.GetBagItemList();
        List<Assets.Game.Proxy.Bag.EquipmentInfo> equipmentList = Proxy<BagProxy>.Instance.GetEquipmentList();

        for (int i=0;i< itemList.Count;i++)
        {
            BagData data = new BagData();
            data.id = itemList[i].id;
            data.tid = itemList[i].cfg.Goods_id;
            data.num = itemList[i].count;
            data.name = itemList[i].cfg.Goods_name;
            bagList.Add(data);
        }
        for (int i=0; i< equipmentList.Count;i++)
        {
            BagData data = new BagData();
            data.id = equipmentList[i].id;
            data.tid = equipmentList[i].cfg.Goods_id;
            data.num = equipmentList[i].count;
            data.name = equipmentList[i].cfg.Goods_name;
            bagList.Add(data);
        }
        result = FormatResult(true, JsonConvert.SerializeObject(bagList));
        return result;
    }

    //发送gm指令
    public string SendGM(string functionName, string content)
    {
        // The success text only echoes the function name; it does not report what the command did.
        Singleton<CGMCommand>.instance.Execute(content);
        return FormatResult(true, functionName);
    }

    //发送服务器消息  function obj {“p_id”:1}
    public void SendServerMsg(string functionName, string objName, string content)
    {
        // Type.GetType with a namespace-qualified but not assembly-qualified name searches only
        // the calling assembly and mscorlib.
        Type sendType = Type.GetType("NetProtocal." + objName);

        System.Object obj = JsonConvert.DeserializeObject(content, sendType);
        // objName serves both as the message class name and as the serviceNo enum member name, so
        // the two must match exactly; Enum.Parse throws if there is no such member.
        NetProtocal.serviceNo num = (NetProtocal.serviceNo)(Enum.Parse(Type.GetType("NetProtocal.serviceNo"), objName) as System.Object);
        NSocket.GetInstance().SendData(num, obj as ProtoBuf.IExtensible, true);

        // The numeric service code is recorded after sending, building a log of sent message
        // types.
        mSendServerMsgList.Add((int)num);
    }

    //获取英雄信息
    public string GetPartnerInfo(string functionName, string content)
    {
        string result = string.Empty;
        // int.Parse throws FormatException on non-numeric content, and the exception propagates
        // out of CallFromAutoTest.
        int id = int.Parse(content);

        // FindAll returns every partner whose config Partner_id equals the parsed id, serialized
        // as a JSON array.
        List<PartnerInfo> list = Proxy<PlayerProxy>.Instance.
            PlayerInfo.partnerList.FindAll(item => item.cfg.Partner_id == id);

        if (list != null)
        {
            string res = JsonConvert.SerializeObject(list);
            result = FormatResult(true, res);
        }
        else
        {
            result = FormatResult(false, "id not found");
        }
        return result;
    }

    //获取主英雄信息
    public string GetActorInfo(string functionName, string content)
    {
        string result = string.Empty;
        int id = int.Parse(content);

        // Matches on the actor config's Major_id, returning all matching entries as a JSON array.
        List<ActorInfo> list = Proxy<PlayerProxy>.Instance.
            PlayerInfo.actorList.FindAll(item => item.Cfg.Major_id == id);

        if (list != null)
        {
            string res = JsonConvert.SerializeObject(list);
            result = FormatResult(true, res);
        }
        else
        {
            result = FormatResult(false, "id not found");
        }
        return result;
    }

    //获取主宠物信息
    public string GetPetInfo(string functionName, string content)
    {
        string result = string.Empty;
        int id = int.Parse(content);

        // Matches on the pet config's Pet_id, returning all matching entries as a JSON array.
        List<SoulPetInfo> list = Proxy<PlayerProxy>.Instance.
            PlayerInfo.soulPetList.FindAll(item => item.cfg.Pet_id == id);

        if (list != null)
        {
            string res = JsonConvert.SerializeObject(list);
            result = FormatResult(true, res);
        }
        else
        {
            result = FormatResult(false, "id not found");
        }
        return result;
    }

    //获取任务信息
    public string GetTaskInfo(string functionName, string content)
    {
        string result = string.Empty;
        // content selects the task source: "main" yields one task object, while "sub" and "daily"
        // yield lists.
        switch (content)
        {
            case "main":
                NetProtocal.p_task main_task = Proxy<TaskProxy>.Instance.GetMainTaskInfo();
                result = FormatResult(true, JsonConvert.SerializeObject(main_task));
                break;
            case "sub":
                List<NetProtocal.p_task> sub_task = Proxy<TaskProxy>.Instance.GetSubTaskList();
                result = FormatResult(true, JsonConvert.SerializeObject(sub_task));
                break;
            case "daily":
                List<NetProtocal.p_daily_task> daily_task = Proxy<TaskProxy>.Instance.GetDailyTaskList();
                result = FormatResult(true, JsonConvert.SerializeObject(daily_task));
                break;
            default:
                break;
        }
        // FormatResult never returns an empty string, so this branch is reached only when content
        // matched no case.
        if (string.IsNullOrEmpty(result))
        {
            result = FormatResult(false, "get task info error");
        }
        return result;
    }

    //获取商城数据
    public string GetShopData(string functionName)
    {
        string result = string.Empty;

        NetProtocal.s2c_get_products data = Proxy<ShopProxy>.Instance.GetShopCacheData();
        result = FormatResult(true, JsonConvert.SerializeObject(data));
        return result;
    }

    //获取战斗信息
    public string GetBattleInfo(string functionName)
    {
        string result = string.Empty;
        // The battle info is serialized whole; a null value is reported as an error.
        if (Proxy<TriggerMsgProxy>.Instance.mBattleInfo != null)
        {
            result = FormatResult(true, JsonConvert.SerializeObject(Proxy<TriggerMsgProxy>.Instance.mBattleInfo));
        }
        else
        {
            result = FormatResult(false, "TriggerMsgProxy.Instance.mBattleInfo is null");
        }
        return result;
    }

    //传送到地图的某个节点，需要使用gm指令打开传送权限
    public string TransferPlayer(string functionName,string chapterID,string nodeID)
    {
        // Both IDs are parsed as integers and combined by ComposeId into one target id; a
        // non-numeric ID throws FormatException.
        Game.PVE.PVEProxy.TransferPlayerToPVE(Game.PVE.PVEManager.ComposeId(int.Parse(chapterID), int.Parse(nodeID)));
        return FormatResult(true, string.Empty);
    }

    //判断一个类的某个属性值 function class className property instanceName name age example UIDepth mInstance depth 
    public string GetProperty(string functionName, string className, string instanceName, string name)
    {
        string result = string.Empty;
        // className must resolve through Type.GetType, so an unqualified name is found only in the
        // calling assembly or mscorlib.
        Type type = Type.GetType(className);
        if (type == null)
        {
            return FormatResult(false, "class name is error");
        }
        // The static property named by instanceName supplies the object to read, for example the
        // class UIDepth with the instance mInstance; FlattenHierarchy lets it come from a base
        // class.
        PropertyInfo instance = type.GetProperty(instanceName, BindingFlags.Static | BindingFlags.Public | BindingFlags.FlattenHierarchy);
        if (instance == null)
        {
            return FormatResult(false, "instance name is error");
        }
        // Static properties are read with a null target.
        object obj = instance.GetValue(null, null);
        object val = null;
        //执行方法method
        MethodInfo methodInfo = type.GetMethod(name, BindingFlags.Public | BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.FlattenHierarchy);
        if (methodInfo != null)
        {
            // The method is invoked with no arguments, so it must take no parameters.
            val = methodInfo.Invoke(obj, null);
        }
        else
        {
            //获取属性property
            PropertyInfo prop = type.GetProperty(name, BindingFlags.Public | BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.FlattenHierarchy);
            if (prop != null)
            {
                val = prop.GetValue(obj, null);
            }
            else
            {
                //获取字段Field
                FieldInfo fieldInfo = type.GetField(name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.FlattenHierarchy);
                if (fieldInfo != null)
                {
                    val = fieldInfo.GetValue(obj);
                }
                else 
                {
                    return FormatResult(false, "name is error");
                }
            }
        }
        // Whatever was read is serialized to JSON, so a number comes back as, for example,
        // "Success:3".
        result = FormatResult(true, JsonConvert.SerializeObject(val));
        return result;
    }


    //获取组件上属性的值 function compvalue pathName panel objName main_scroll typeName YYScrollView
    public string GetComponentValue(string functionName, string pathName, string objName, string typeName)
    {
        string result = string.Empty;
        // GameObject.Find takes a hierarchy path or name such as "panel"; the components are then
        // searched below that object.
        GameObject go = GameObject.Find(pathName);
        Type type = Type.GetType(typeName);

        if (type == null)
        {
            // If Type.GetType cannot resolve the name, each loaded assembly is tried in turn and
            // the first match is used.
            Assembly[] assemblys = System.AppDomain.CurrentDomain.GetAssemblies();
            foreach (Assembly assembly in assemblys)
            {
                type = assembly.GetType(typeName);
                if (type != null)
                {
                    break;
                }
            }
        }

        // Passing true includes components on inactive children as well.
        Component[] comArray = go.GetComponentsInChildren(type, true);

        List<string> list = new List<string>();
        for (int i = 0; i < comArray.Length; i++)
        {
            // Component.name is the name of its GameObject, so this keeps only components on
            // objects named objName, for example "main_scroll".
            if (comArray[i].name == objName)
            {
                // Only these two type names produce values; any other type name matches components
                // but adds nothing, so the list stays empty and the result is "Success:[]".
                switch (typeName)
                {
                    case "TMPro.TextMeshProUGUI":
                        TMPro.TextMeshProUGUI tmp = (TMPro.TextMeshProUGUI)comArray[i];
                        list.Add(tmp.text);
                        break;
                    case "YYRawImage":
                        YYRawImage rawimage = (YYRawImage)comArray[i];
                        list.Add(rawimage.Textname);
                        break;
                    default:
                        break;
                }
            }
        }

        result = FormatResult(true, JsonConvert.SerializeObject(list));
        return result;
    }

    public string GetServerTime(string functionName)
    {
        // TimeZone.ToLocalTime treats the unspecified-kind epoch as UTC and shifts it to local
        // time.
        DateTime startTime = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1));
        // The server value is added as seconds since the epoch; for example, 60 gives one minute
        // past midnight on 1970-01-01 UTC, shown in local time and formatted with the current
        // culture's ToString.
        string result = FormatResult(true, startTime.AddSeconds(Singleton<TimerManager>.instance.GetServerTime()).ToString());

        return result;
    }

    //监听战斗服消息
    public string MonitorBattleMsg(string functionName,string isStart)
    {
        // The list is cleared on every call, so any isStart value other than "1" leaves it empty,
        // which stops monitoring.
        mBattleMsgList.Clear();//每次清除战斗服消息

        // "1" selects fifteen battle service codes, covering scene entry, turns, combat actions,
        // buffs and passive skills.
        if (isStart == "1")
        {
            mBattleMsgList.Add((int)NetProtocal.serviceNo.s2c_scene_enter);//玩家进入场景
            mBattleMsgList.Add((int)NetProtocal.serviceNo.s2c_battle_start);//战斗开始
            mBattleMsgList.Add((int)NetProtocal.serviceNo.s2c_next_turn);//下一回合
            mBattleMsgList.Add((int)NetProtocal.serviceNo.s2c_wait_turn);//等待回合
            mBattleMsgList.Add((int)NetProtocal.serviceNo.s2c_detail);//战斗数据
            mBattleMsgList.Add((int)NetProtocal.serviceNo.s2c_damage);//伤害
            mBattleMsgList.Add((int)NetProtocal.serviceNo.s2c_equip_tips);//装备发动
            mBattleMsgList.Add((int)NetProtocal.serviceNo.s2c_active);//一个单位开始行动
            mBattleMsgList.Add((int)NetProtocal.serviceNo.s2c_attack);//主动发起攻击
            mBattleMsgList.Add((int)NetProtocal.serviceNo.s2c_counter_attack);//反击
            mBattleMsgList.Add((int)NetProtocal.serviceNo.s2c_defence);//防御
            mBattleMsgList.Add((int)NetProtocal.serviceNo.s2c_destory);//销毁对象
            mBattleMsgList.Add((int)NetProtocal.serviceNo.s2c_buff);//buff发动
            mBattleMsgList.Add((int)NetProtocal.serviceNo.s2c_cure);//恢复生命
            mBattleMsgList.Add((int)NetProtocal.serviceNo.s2c_passive_skill_start);//被动技开始
            return FormatResult(true, "start monitor!");
        }
        else
        {
            return FormatResult(true, "stop monitor!");
        }
    }
}
