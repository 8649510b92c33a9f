/*
 * Answers world-map area questions from area and scene config, trigger progress and the player's
 * wonderland records. An area's transfer and activation states come from TriggerProxy.IsTriggered,
 * and its wonderland count comes from pass_reward. The player's area is derived from the chapter
 * of the saved node id.
 */
using System.Collections.Generic;

public class WorldMapProxy : Proxy<WorldMapProxy>
{

    private int mCurAreaID = 0;
    /// <summary>
    /// 获取冒险来归区域是否激活
    /// </summary>
    /// <returns></returns>
    public bool IsAreaTransferActivite(int areaID)
    {
        var result = false;
        // A trigger id of 0, or one outside every thread range, yields false.
        int trrigerID = AreaConfig.instance.GetAreaTransferTriggerID(areaID);
        result = TriggerProxy.Instance.IsTriggered(trrigerID);
        return result;
    }

    /// <summary>
    /// 判断区域是否需要激活
    /// </summary>
    public bool IsAreaActivate(int areaID)
    {
        // The area is active when any listed trigger has fired; a null or empty list gives false.
        List<int> triggerIds = AreaConfig.instance.GetAreaActivateTriggerID(areaID);

        if (triggerIds != null)
        {
            for (int i = 0; i < triggerIds.Count; i++)
            {
                bool isActive = TriggerProxy.Instance.IsTriggered(triggerIds[i]);
                //A||B
                if (isActive)
                    return true;
            }
        }
        return false;
    }

    /// <summary>
    /// 获取区域内奇幻之地通关数量
    /// </summary>
    /// <param name="areaID"></param>
    /// <returns></returns>
    public int GetAreaWonderlandOverNum(int areaID)
    {
        var num = 0;
        var areaCfg = AreaConfig.instance.GetAreaCfgById(areaID);
        if (areaCfg != null)
        {
            for (int i = 0, length = areaCfg.AreaWonderlandIDList.Length; i < length; i++)
            {
                // Uses Find, so unlike the WonderlandProxy queries, no empty record is added for
                // unvisited wonderlands.
                var item = PlayerProxy.Instance.PlayerInfo.wonderlandList.Find(itm => itm.wonderland_id == areaCfg.AreaWonderlandIDList[i]);
                if (item != null && item.pass_reward == 1)
                {
                    num++;
                }
            }
        }
        return num;
    }

    /// <summary>
    /// 获取场景所属区域ID
    /// </summary>
    /// <returns></returns>
    public int GetSceneAreaID(int chapterID)
    {
        return SceneConfig.instance.GetSceneAreaID(chapterID);
    }

    /// <summary>
    /// 获取玩家当前所在区域ID
    /// </summary>
    /// <returns></returns>

    public int GetPlayerAreaID()
    {
        // The result is also cached in mCurAreaID, which Clear resets to 0.
        int nodeID = Game.PVE.PVEProxy.LoadPlayerNodeId();
        int chapterId = Game.PVE.PVEManager.DecomposeChapterId(nodeID);
        mCurAreaID = GetSceneAreaID(chapterId);
        return mCurAreaID;
    }


    public override void Clear()
    {
        mCurAreaID = 0;
    }
}
