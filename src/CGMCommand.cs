/*
 * Runs GM debug commands typed as text. Init fills a table of client-side handlers keyed by the
 * hash of each command word. Execute splits the input on ';' and each instruction on spaces. The
 * first word is looked up: if found, its handler runs locally with the remaining words as
 * parameters; otherwise the instruction goes to the server as a world chat message. Init must run
 * before Execute, or every command is forwarded; running Init twice throws, because Dictionary.Add
 * rejects keys already present.
 */
using System;
using System.Collections.Generic;

using UnityEngine;
using Game.MiniGame;
using Game.PVE;
using System.Platform;

/// <summary>
/// GM命令工具
/// </summary>
public class CGMCommand : Singleton<CGMCommand> {
    
    /// <summary>
    /// Pairs a command word with its handler; the handler receives the word and the parameters that
    /// followed it.
    /// </summary>
    private class CCommand
    {
        public string sCommandString;
        public Action<string, string[]> callbackExecute;

        public CCommand(string s, Action<string, string[]> callback)
        {
            sCommandString = s;
            callbackExecute = callback;
        }
    }

    /// <summary>
    /// Keyed by string.GetHashCode of the command word, so a lookup must use exactly the same text,
    /// including the leading '-' and any brackets.
    /// </summary>
    Dictionary<int, CCommand> m_dicCommands = new Dictionary<int, CCommand>();

    public CGMCommand()
    {

    }

    /// <summary>
    /// 初始化
    /// </summary>
    public void Init()
    {
        List<CCommand> lsCommands = new List<CCommand>();

        lsCommands.Add(new CCommand("-进入试炼", ExecuteEntryTrial));
        lsCommands.Add(new CCommand("-进入秘境", ExecuteEntryWonder));
        lsCommands.Add(new CCommand("-传送", ExecutePVEPortal));
        lsCommands.Add(new CCommand("-设触发器进度", ExecuteTrigger));
        lsCommands.Add(new CCommand("-小游戏", ExecuteMiniGame));
        lsCommands.Add(new CCommand("-清空支线剧情[client]", ExecuteBranchTask));
        lsCommands.Add(new CCommand("-清空本地帐号", ExecuteClearLocalDB));
        lsCommands.Add(new CCommand("-执行指定引导组", SetGuideProgress));
        lsCommands.Add(new CCommand("-完成所有非线性引导", FinishNonLinearGuide));
        lsCommands.Add(new CCommand("-激活所有系统", ActiveAllSystem));
        lsCommands.Add(new CCommand("-跳过指定引导组", SkipGuideGroup));
        lsCommands.Add(new CCommand("-设置小游戏时长", SetMiniGameTime));
        lsCommands.Add(new CCommand("-小游戏无敌", SetMiniGameInvincible));
        lsCommands.Add(new CCommand("-战无敌", BattleSelf));
        for (int i = 0; i < lsCommands.Count; i++)
        {
            m_dicCommands.Add(lsCommands[i].sCommandString.GetHashCode(), lsCommands[i]);
        }

        lsCommands.Clear();
        lsCommands = null;
    }
    /// <summary>
    /// Both output helpers write the same text to the Unity console and to an on-screen tip; this
    /// one marks commands forwarded to the server.
    /// </summary>
    private void OutputDebugLogServer(string s)
    {
        Debug.Log(string.Format("[向服务器发送GM命令]:{0}", s));
        GlobalFunction.ShowTipsWords(string.Format("[向服务器发送GM命令]:{0}", s));
    }
    private void OutputDebugLogClient(string s)
    {
        Debug.Log(string.Format("[本地执行GM命令]:{0}", s));
        GlobalFunction.ShowTipsWords(string.Format("[本地执行GM命令]:{0}", s));
    }

    /// <summary>
    /// 执行命令
    /// </summary>
    public bool Execute(string sCommands)
    {
        if (string.IsNullOrEmpty(sCommands))
        {
            return false;
        }

        bool bRet = true;
        // Each ';'-separated part is one instruction, so "-小游戏 3;-战无敌" runs two. An empty part, as
        // from a trailing ';', is not in the table and is forwarded as an empty message.
        string[] InstructionList = sCommands.Split(new char[] { ';' });
        for (int i = 0; i < InstructionList.Length; ++i)
        {
            bool b = ExecuteByOneInstruction(InstructionList[i]);
            if (!b)
            {
                bRet = b;
            }
        }

        // ExecuteByOneInstruction returns true on every path, so any non-empty input yields true;
        // false comes only from the empty check above.
        return bRet;
    }
    /// <summary>
    /// 执行一条命令
    /// </summary>
    bool ExecuteByOneInstruction(string sCommand)
    {
        // Splits on single spaces: "-传送 10 3" gives the word "-传送" and the parameters "10" and
        // "3". Two spaces in a row produce an empty parameter.
        string[] aCommands = sCommand.Split(new char[] { ' ' });

        List<string> lsParameter = new List<string>();
        for (int i = 1; i < aCommands.Length; i++)
        {
            lsParameter.Add(aCommands[i]);
        }

        CCommand command = null;
        if (m_dicCommands.TryGetValue(aCommands[0].GetHashCode(), out command))
        {
            // The handler runs before the log line. A handler that throws, for example on a
            // missing or non-numeric parameter, leaves no log, and the exception leaves Execute,
            // so later instructions do not run.
            command.callbackExecute(aCommands[0], lsParameter.ToArray());

            OutputDebugLogClient(aCommands[0]);
        }
        else
        {
            ExecuteServer(aCommands[0], lsParameter.ToArray());

            OutputDebugLogServer(aCommands[0]);
        }

        lsParameter.Clear();
        lsParameter = null;

        return true;
    }


    /// <summary>
    /// 执行服务器GM命令
    /// </summary>
    private void ExecuteServer(string sCommand, string[] aParameter)
    {
        // Rejoins the word and parameters with single spaces; empty parameters keep their gaps, so
        // the server receives the instruction exactly as typed.
        string sMessage = sCommand;
        for (int i = 0; i < aParameter.Length; i++)
        {
            sMessage += " " + aParameter[i];
        }
        NetProtocal.c2s_world_chat chat = new NetProtocal.c2s_world_chat() { content = sMessage };
        NSocket.GetInstance().SendData(NetProtocal.serviceNo.c2s_world_chat, chat, true);
    }

    // 进入试炼
    private void ExecuteEntryTrial(string sCommand, string[] aParameter)
    {
        // Each numeric handler reads aParameter[0] with Convert.ToInt32. With no parameter the
        // index throws, and non-numeric text throws FormatException.
        int trialID = Convert.ToInt32(aParameter[0]);
        ui_trial_entry.OpenPanel(null, trialID);
    }

    // 进入秘境
    private void ExecuteEntryWonder(string sCommand, string[] aParameter)
    {
        int trialID = Convert.ToInt32(aParameter[0]);
        ui_wonder_entry.OpenPanel(null, trialID);
    }

    // 进入小游戏
    private void ExecuteMiniGame(string sCommand, string[] aParameter)
    {
        int gameId = Convert.ToInt32(aParameter[0]);
        LogHelper.Log("EnterMiniGame: " + gameId);
        MiniGameLoader ldMiniGame = new MiniGameLoader(gameId);
        // The loader is handed to the loading flow through a notification rather than started
        // here.
        GlobalFunction.SendNotification(ENotificationIDs.loading, ldMiniGame);
    }

    // 世界传送门
    private void ExecutePVEPortal(string sCommand, string[] aParameter)
    {
        LogHelper.Log("ExecutePVEPortal: " + sCommand);
        for (int i = 0; i < aParameter.Length; ++i )
        {
            string s = aParameter[i];
            LogHelper.Log( i + ": " + s );
        }

        // The portal needs a live PVE manager; without one the command only logs an error.
        if (PVEManager.GetInstance == null)
        {
            LogHelper.LogError("Portal Command could only be used in PVEScene.");
            return;
        }

        // Needs two integers, a mission id and a link id, which ComposeId combines into the portal
        // target.
        int missionID = int.Parse(aParameter[0]);
        int linkID = int.Parse(aParameter[1]);
        PVEManager.GetInstance.PortalToPVE(PVEManager.ComposeId(missionID, linkID));
    }
    // 设置触发器进度
    private void ExecuteTrigger(string sCommand, string[] aParameter)
    {
        LogHelper.Log("ExecutePVEPortal: " + sCommand);
        int triggerId = Convert.ToInt32(aParameter[0]);
        // The same id selects the trigger thread and is passed as its progress value.
        Proxy<TriggerProxy>.Instance.GetTriggerThreadById(triggerId).SetCurProgress(triggerId);
    }
    
    // 清空支线剧情(仅本地)
    private void ExecuteBranchTask(string sCommand, string[] aParameter)
    {
        Proxy<BranchTaskProxy>.Instance.ResetBranchTaskData();
    }

    // 清空本地数据
    private void ExecuteClearLocalDB(string sCommand, string[] aParameter)
    {
        // Inside a local game the player quits and logs in again; otherwise a Logout event goes to
        // the platform layer.
        if (Proxy<LoginProxy>.Instance.IsLocalGameEntered)
        {
            Proxy<LoginProxy>.Instance.QuitGameAndRelogin();
        }
        else
        {
           PlatformAPI.Instance.PostEvent(APIEvent.Logout, null);
        }
    }

    private void SetGuideProgress(string sCommand, string[] aParameter)
    {
        LogHelper.Log("SetGuideProgress: " + sCommand);
        int ExecuteId = Convert.ToInt32(aParameter[0]);
        Proxy<GuideProxy>.Instance.GMSetGuide(ExecuteId);
    }

    private void FinishNonLinearGuide(string sCommand, string[] aParameter)
    {
        LogHelper.Log("FinishNonLinearGuide: " + sCommand);
        Proxy<GuideProxy>.Instance.FinishNonLinearGuide();
    }

    private void ActiveAllSystem(string sCommand, string[] aParameter)
    {
        LogHelper.Log("ActiveAllSystem: " + sCommand);
        Proxy<SystemActiveProxy>.Instance.ActiveAllSystem();
    }

    private void SkipGuideGroup(string sCommand, string[] aParameter)
    {
        LogHelper.Log("ActiveAllSystem: " + sCommand);
        int groupId = Convert.ToInt32(aParameter[0]);
        // Zero or negative group ids are ignored.
        if (groupId > 0)
        {
            Proxy<SystemActiveProxy>.Instance.GMSkipGuide(groupId);
        }
    }

    private void SetMiniGameTime(string sCommand, string[] aParameter)
    {
        LogHelper.Log("SetMiniGameTime: " + sCommand);
        int seconds = Convert.ToInt32(aParameter[0]);
        // Non-positive durations leave the remaining time unchanged.
        if(seconds > 0)
        {
            MiniGameManager.GetInstance.TimeRemainSec = seconds;
        }
    }

    private void SetMiniGameInvincible(string sCommand, string[] aParameter)
    {
        LogHelper.Log("SetMiniGameInvincible: " + sCommand);
        // Each call flips the flag, so sending the command twice restores the previous state.
        MiniGameManager.GetInstance.GMInvincible = !MiniGameManager.GetInstance.GMInvincible;
    }


    private void BattleSelf(string sCommand, string[] aParameter)
    {
        LogHelper.Log("BattleSelf: " + sCommand);
        // Also a toggle, on a static flag of the battle attack effect.
        Battle.BasicEffectAttack.isDebugSelf = !Battle.BasicEffectAttack.isDebugSelf;
    }
}
