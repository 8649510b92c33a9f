/*
 * Declares the contract for a platform SDK bridge and a set of game-wide enums. APIInterface
 * groups SDK lifecycle calls (init, login, logout, entering a game, paying), four status flags,
 * signing helpers that build request strings or a post body from channel and client values, app
 * lifecycle hooks, and callbacks that each receive one string. The enums label battle end rules,
 * battle kinds, dungeon kinds, audio kinds and sources, mask sprite shapes and the common top UI
 * variant.
 */
using System.Text;
using System.Collections.Generic;
using UnityEngine;
public interface APIInterface
{
    void Init();
    void Login();
    void Logout();
    void EnterGame(string RoleName, string RoleId, string ServerId, string RoleLevel);
    void Pay(string Amount,
            string Serverid,
            string Rolename,
            string Rolelevel,
            string Google_skuiD,
            string Product_name,
            string Ordernumber,
            string Pay_extinfo);
    /// <summary>
    /// The two success flags are read-only while the two in-progress flags also have setters, so
    /// code holding an APIInterface can mark a call as underway but cannot set its success.
    /// </summary>
    bool IsInitSucess { get; }
    bool IsInitining { get; set; }
    bool IsLoginSucess { get; }
    bool IsLogining { get; set; }

    string signLogin(string channel, string clientType, string clientUUID);
    string signLastLogin(string channel, string clientType, string userUid);
    string signWeb(string channel);
    string signLoginWeb(string channel, string clientType, string token);
    string signSetServer(string channel, string clientType, string serverID, string token);
    string signGetServer(string channel, string clientType, string serverID);
    /// <summary>
    /// Unlike the other sign methods, signReg returns a StringBuilder and hands back its post
    /// parameters through lstPost, which every implementation must assign before returning.
    /// </summary>
    StringBuilder signReg(out List<System.Platform.PostParam> lstPost, string channel, string clientType, string deviceId, string reUserId, string reUserName, string reToken, string reAuthCode, string reTimestamp);
    void onResume();
    void onPause();
    void onDestroy();
    void OnInit(string hh);
    void OnLogin(string hh);
    void OnPay(string hh);
    void OnLogout(string hh);
    void OnError(string hh);
}

/// <summary>
/// The non-zero values 1, 2, 4 and 8 each use a separate bit, so rules can be combined with |, e.g.
/// LEFT_OR_RIGHT_DIE | NPC_DIE gives 6.
/// </summary>
public enum BattleOverRule
{
    NONE = 0,
    MAX_TURNS = 1,
    LEFT_OR_RIGHT_DIE = 2,
    NPC_DIE = 4,
    BOSS_DIE = 8,
}

/// <summary>
/// 战斗类型
/// </summary>
public enum BattleType
{
    //pve战斗
    PVE_Battle = 1,

    //试练战斗
    Trial_Battle = 2,

    //幻域战斗
    Wonderland_Battle = 3,

    //pvp测试
    PVP_Test = 4,

    //副本
    Dungeon_Battle = 5,

    //pvp3v3
    PVP_Offline = 6,

    //pvp5v5
    PVP_Online = 7,

    //战斗回放
    Record = 8,
    //对决战斗回放
    PVP_Trial = 10,

    //支线任务
    PVE_BranchTask = 9,

    //重铸测试
    PVP_Recast = 100,

    //挑战赛特殊测试
    PVP_Cover_Test = 102,
}
/// <summary>
/// Numbering starts at 1, so the default value 0 matches no named member.
/// </summary>
public enum DungeonType
{
    /// <summary>
    /// 静言池经验副本(废弃)
    /// </summary>
    e_jing_yan = 1,

    /// <summary>
    /// 灵界副本
    /// </summary>
    e_ling_jie = 2,

    /// <summary>
    /// 元素帝（土）
    /// </summary>
    e_yuan_shu_di = 3,

    /// <summary>
    /// 元素火
    /// </summary>
    e_yuan_shu_huo = 4,

    /// <summary>
    /// 元素水
    /// </summary>
    e_yuan_shu_shui = 5,

    ///<summary>
    /// 元素风
    ///</summary>
    e_yuan_shu_feng = 6,

    ///<summary>
    ///法宝秘境
    ///</summary>
    e_fa_bao = 7,
}

enum EAudioType
{
    E_ui_click = 0,//按钮点击

    /// <summary>
    /// E_end follows the last real member, so its value equals the number of real members, here 1,
    /// and works as a count or array size.
    /// </summary>
    E_end,
}

enum EAudioSourceType
{
    E_scene_bg = 0,//场景背景音效
    E_effect = 1,//特效，ui音效
    E_talk = 2,//对话声音

    /// <summary>
    /// E_end is 3 here, one past E_talk, matching the three source kinds above it.
    /// </summary>
    E_end,
}

enum EMaskSpriteShape
{
    E_Square = 0,  //正方形
    E_Circle = 1,  //圆形

    /// <summary>
    /// E_end is 2, the number of shapes declared before it.
    /// </summary>
    E_end,
}

public enum CommonTopUIType
{
    E_None = 0,

    E_Common_1 = 1,
}
