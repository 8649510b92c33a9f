/*
 * Runs delayed and repeating callbacks, counted either in seconds or in frames, and keeps an
 * estimate of server time. TimerManager is reached through its Singleton instance and only
 * advances when something calls its Update, which adds scaled Time.deltaTime to m_usetime and then
 * lets each TimerInfo test its due point, run its callback with its stored object, count down its
 * loops and re-arm itself. Timers are identified by the int id the Add methods return; RemoveTimer
 * only flags an entry, and the next Update drops it. Server time is a millisecond stamp from
 * UpdateServerTime extrapolated with unscaled real time.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

class TimerInfo
{
    public enum ETimerType
    {
        E_time,
        E_frame,
    }

    /// <summary>
    /// The due point is a frame number for E_frame timers and an m_usetime value for E_time ones.
    /// </summary>
    float m_acttime; //动作执行的时间
    float m_starttime;

    float m_interval;
    int m_id;

    /// <summary>
    /// A loop count of -1 arrives here as uint.MaxValue, so such a timer repeats 4294967295 times
    /// unless it is removed.
    /// </summary>
    uint m_loopcnt;

    bool m_ignoregamestop;

    Action<object> m_act;

    bool m_isdeleting;
    object m_obj;

    bool m_isstop;

    ETimerType m_type;
    public int ID
    {
        get { return m_id; }
    }
    public TimerInfo(int id, float actime, Action<object> act, object obj, uint count, ETimerType t,bool ignoregamestop)
    {
        m_id = id;
        m_act = act;
        m_obj = obj;
        m_loopcnt = count;
        m_isstop = false;
        m_type = t;
        m_starttime = TimerManager.instance.m_usetime;
        m_interval = actime;
        m_ignoregamestop = ignoregamestop;
        Reset();
    }
    /// <summary>
    /// Re-arms from the current moment, so lateness carries over: interval 2 firing at m_usetime
    /// 2.03 next falls due at 4.03.
    /// </summary>
    private void Reset()
    {
        if (m_type == ETimerType.E_frame)
        {
            m_acttime = Time.frameCount + m_interval;
        }
        else
        {
            m_acttime = TimerManager.instance.m_usetime + m_interval;
        }
    }
    private void UpdateTimerinfo()
    {
        if (m_isstop)
        {
            IgnoreThisDeltaTime();
        }
    }
    public void Stop()
    {
        m_isstop = true;
    }
    public void Start()
    {
        m_isstop = false;
    }
    public bool Isdeleting
    {
        get { return m_isdeleting; }
        set { m_isdeleting = value; }
    }
    public System.Action<object> Act
    {
        get { return m_act; }
    }
    public object Obj
    {
        get { return m_obj; }
    }
	public ETimerType EType
	{
		get{ return m_type; }
	}
    public bool Update(bool gameisstop)
    {
        // A non-exempt timer has its due point pushed back while the game is stopped, so stopped
        // time isn't counted toward it.
        if (gameisstop && !m_ignoregamestop)
        {
            IgnoreThisDeltaTime();
            return false;
        }

        UpdateTimerinfo();
        if (m_isstop)
        {
            return false;
        }

        if (IsInTime())
        {
            Execute();

            m_loopcnt--;
            if (m_loopcnt <= 0)
            {
                return true;
            }

            Reset();
        }

        return false;
    }

    private void IgnoreThisDeltaTime()
    {
        if (m_type == ETimerType.E_frame)
        {
            m_acttime += 1;
        }
        else
        {
            m_acttime += Time.deltaTime;
        }
    }

    /// <summary>
    /// Frame timers fire once frameCount reaches the due point; time timers need m_usetime strictly
    /// above it, so 0.5 added at 3.0 fires on the first Update past 3.5.
    /// </summary>
    private bool IsInTime()
    {
        if (m_type == ETimerType.E_frame)
        {
            if (Time.frameCount >= m_acttime)
            {
                return true;
            }
        }
        else
        {
            if (TimerManager.instance.m_usetime > m_acttime)
            {
                return true;
            }
        }

        return false;
    }

    private void Execute()
    {
        if (m_act != null)
        {
            m_act(m_obj);
        }
    }
}

class TimerManager : Singleton<TimerManager>
{
    List<TimerInfo> m_listtimer = new List<TimerInfo>();
    /// <summary>
    /// The id counter is static and starts at 1000, so ids keep rising even after Destory.
    /// </summary>
    static int m_timeid = 1000;
    long m_servertime;
    float m_clienttime;

    bool m_isstop;
    public float m_usetime;

    public TimerManager()
    {

    }

    public int NewTimerID()
    {
        return m_timeid++;
    }

    /// <summary>
    /// Changes the global Time.timeScale; at 0, deltaTime is 0, so m_usetime stops growing while
    /// stopped.
    /// </summary>
    public void Stop()
    {
        Time.timeScale = 0;
        m_isstop = true;
    }
    public void Start()
    {
        Time.timeScale = 1;
        m_isstop = false;
    }
    public void Update()
    {
        m_usetime += Time.deltaTime;
        // Walks backwards so RemoveAt doesn't shift unvisited entries; timers added by callbacks
        // land past the start index and first run on the next Update.
        for (int i = m_listtimer.Count - 1; i >= 0; i--)
        {
            // Flagged entries are dropped without running, and a timer whose Update reports its
            // last loop is dropped at once.
            if (m_listtimer[i].Isdeleting == false && m_listtimer[i].Update(m_isstop))
            {
                m_listtimer.RemoveAt(i);
            }
            else
            {
                if (m_listtimer[i].Isdeleting)
                {
                    m_listtimer.RemoveAt(i);
                }
            }
        }
    }



    public int AddTimerActionWithActTime(float acttime, Action<object> act, object obj, bool ignoregamestop = true)
    {

        // Converts an absolute time in seconds into a delay; the long division drops milliseconds,
        // so a server time of 995500 and acttime 1000 give 5.
        float nowactime = acttime - m_servertime / 1000;
        return AddTimerAction(nowactime, act, obj, ignoregamestop);
    }

    public int AddTimerAction(float ftime, Action<object> act, object obj = null, bool ignoregamestop = false)
    {
        return AddLoopTimerAction(ftime, act, obj, 1, ignoregamestop);
    }

    public int AddLoopTimerAction(float intervaltime, Action<object> act, object obj = null, int loopcnt = -1, bool ignoregamestop = false)
    {
        return AddTimer(intervaltime, act, obj, loopcnt, TimerInfo.ETimerType.E_time, ignoregamestop);
    }
    public int AddFrameTimerAction(int frame, Action<object> act, object obj = null, bool ignoregamestop = false)
    {
        return AddLoopFrameTimerAction(frame, act, obj, 1, ignoregamestop);
    }
    public int AddLoopFrameTimerAction(int frame, Action<object> act, object obj = null, int loopcnt = -1, bool ignoregamestop = false)
    {
        return AddTimer(frame, act, obj, loopcnt, TimerInfo.ETimerType.E_frame, ignoregamestop);
    }
    private int AddTimer(float t, Action<object> act, object obj, int loopcnt, TimerInfo.ETimerType etype, bool ignoregamestop)
    {
        int id = NewTimerID();
        TimerInfo data = new TimerInfo(id, t, act, obj, (uint)loopcnt, etype,ignoregamestop);
        m_listtimer.Add(data);
        return id;
    }

    TimerInfo GetTimer(int timerid)
    {
		for (int i = 0; i < m_listtimer.Count; i++)
        {
            if (m_listtimer[i].ID == timerid)
            {
                return m_listtimer[i];
            }
        }
        return null;
    }

    public void StopTimer(int timerid)
    {
        TimerInfo t = GetTimer(timerid);
        if (t != null)
        {
            t.Stop();
        }
    }
    public void StartTimer(int timerid)
    {
        TimerInfo t = GetTimer(timerid);
        if (t != null)
        {
            t.Start();
        }
    }
    /// <summary>
    /// Only flags the timer; it stays findable by StopTimer and StartTimer until the next Update
    /// removes it.
    /// </summary>
    public void RemoveTimer(int timerid)
    {
		for (int i = 0; i < m_listtimer.Count; i++)
        {
            if (m_listtimer[i].ID == timerid)
            {
                m_listtimer[i].Isdeleting = true;

                break;
            }
        }
    }

    public int GetServerTime()
    {
        // Truncates both parts separately: 10999 ms and 0.9 s elapsed give 10, while
        // GetServerFTime gives 11.899.
        return (int)(m_servertime / 1000) + (int)(Time.realtimeSinceStartup - m_clienttime);
    }

    public long GetServerTimeLong()
    {
        return m_servertime + (long)((Time.realtimeSinceStartup - m_clienttime) * 1000);
    }

    public double GetServerFTime()
    {
        return m_servertime / 1000.0 + (Time.realtimeSinceStartup - m_clienttime);
    }

    public void UpdateServerTime(long t)
    {
        // Pairs the server stamp in milliseconds with the local real time, which the getters use
        // to add the unscaled time elapsed since.
        m_servertime = t;
        m_clienttime = Time.realtimeSinceStartup;
    }
}
