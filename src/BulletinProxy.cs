/*
 * Collects server broadcast messages into one FIFO list per bulletin type and shows them one at a
 * time through the "ui_bulletin" panel. A loop timer set up in Init polls every half second. When
 * mIsPlaying is false, it takes the oldest message of the highest-valued type that has one and
 * opens the panel with that message's Content. It then sets mIsPlaying, and nothing more is shown
 * until the flag is false again. Broadcasts with id 10000 whose first parameter string equals the
 * player's name go to CardProxy's queue instead of being listed here.
 */
using NetProtocal;
using System.Collections.Generic;
using UnityEngine;

public class BulletinProxy : Proxy<BulletinProxy>
{
    public enum BulletinType
    {
        eSystem = 1,
        eCommon = 2,
        eActivity = 3,
        ePlatform = 4,
        eMax = 5
    }

    /// <summary>
    /// Gate for the poll loop: true while a bulletin panel is open. Only Clear resets it here.
    /// </summary>
    public bool mIsPlaying = false;
    private Dictionary<BulletinType, List<s2c_broadcast>> mBulletinDict = new Dictionary<BulletinType, List<s2c_broadcast>>();
    public BulletinProxy()
    {
    }

    public override void Init()
    {
        Singleton<TimerManager>.instance.AddLoopTimerAction(0.5f, UpdateBulletin, null, -1, false);

        RegisterNetMsg<s2c_broadcast>(serviceNo.s2c_broadcast, s2c_broadcast);
    }

    public void s2c_broadcast(s2c_broadcast s2c)
    {
        // The null and Count checks must come first so that param[0] cannot throw on an empty
        // list.
        if (s2c.param != null && s2c.param.Count > 0 && s2c.param[0].str == Proxy<PlayerProxy>.Instance.PlayerInfo.name && s2c.id == 10000)
        {
            Proxy<CardProxy>.Instance.PushCardMsg(s2c);
        }
        else
        {
            s2c_broadcast_local(s2c);
        }

    }

    public void s2c_broadcast_local(s2c_broadcast s2c)
    {
        Debug.Log("### s2c_broadcast receive !!!");
        // The raw int is cast without validation. A value outside 1..4 still gets a list, but
        // UpdateBulletin never scans it.
        BulletinType type = (BulletinType)s2c.type;
        if(!mBulletinDict.ContainsKey(type))
        {
            mBulletinDict[type] = new List<s2c_broadcast>();
        }

        mBulletinDict[type].Add(s2c);
    }

    public s2c_broadcast GetBulletin(BulletinType type)
    {
        if(mBulletinDict.ContainsKey(type) && mBulletinDict[type].Count > 0)
        {
            // Oldest first: index 0 is taken and removed, so messages of one type come out in
            // arrival order.
            s2c_broadcast s2c = mBulletinDict[type][0];
            mBulletinDict[type].RemoveAt(0);
            return s2c;
        }

        return null;
    }

    public void UpdateBulletin(object obj)
    {
        if(mIsPlaying == false)
        {
            // Scans type values 4, 3, 2, 1 (ePlatform down to eSystem), so a platform message
            // waiting beside a system one is shown first.
            for(int i=(int)BulletinType.eMax - 1; i>0 ; i--)
            {
                s2c_broadcast s2c = GetBulletin((BulletinType)i);
                if (s2c != null)
                {
                    // The flag is set before the panel opens, and the return limits each tick to a
                    // single bulletin.
                    mIsPlaying = true;
                    GlobalFunction.OpenPanel("ui_bulletin", s2c.Content);
                    return;
                }
            }
        }
    }

    public override void Clear()
    {
        mBulletinDict.Clear();
        mIsPlaying = false;
    }
}
