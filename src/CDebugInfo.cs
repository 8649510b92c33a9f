/*
 * Drives a debug overlay. Start writes fixed version and server labels. Update counts frames and,
 * about every 0.1 s of real time, recomputes the frame rate and refreshes the FPS, server time,
 * network and memory texts. Each optional label is rewritten only while its text component is
 * enabled.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Profiling;

/// <summary>
/// 显示debug界面上的各种信息
/// </summary>
public class CDebugInfo : MonoBehaviour {

    public Text m_Version;              ///<版本号
    public Text m_FPS;                  ///<FPS
    public Text m_ServerSign;           ///<服务器标识
    public TMPro.TextMeshProUGUI m_ServerTime;         ///<服务器时间

    public Text m_Network;              ///<网络信息
    public Text m_Memory;               ///<内存信息

    int m_iFramecount = 0;              ///<帧率次数
    /// <summary>
    /// Sampling window in seconds: a refresh happens on the first frame after more than this much
    /// real time has passed since m_dLasttime.
    /// </summary>
    double m_iInteraltime = 0.1f;       ///<显示帧率较新时间
    double m_dLasttime = 0;             ///<最近帧率计算时间
    int m_iFps = 0;                     ///<帧率

    /// <summary>
    /// 初始化
    /// </summary>
    void Start()
    {
        m_Version.text = "Version : Alpha 3.3";
        m_ServerSign.text = "Server Sign : Server_Internet";
    }

    /// <summary>
    /// 每帧计算
    /// </summary>
    void Update()
    {
        m_iFramecount++;

        float dTimenow = Time.realtimeSinceStartup;
        if (dTimenow > m_dLasttime + m_iInteraltime)
        {
            // Averages over the elapsed window and truncates: 7 frames in 0.115 s gives 60.8,
            // shown as 60. The first window starts from zero, so the first reading averages over
            // all the time since startup.
            m_iFps = (int)(m_iFramecount / (dTimenow - m_dLasttime));
            m_iFramecount = 0;

            m_dLasttime = dTimenow;
            m_FPS.text = string.Format("FPS : {0}", m_iFps);

            if (m_ServerTime.enabled)
            {
                m_ServerTime.text = string.Format("Server Time : {0}", GetDataTimeFrom1970Ticks(Singleton<TimerManager>.instance.GetServerTime()).ToString());
            }

            if (m_Network.enabled)
            {
                m_Network.text = string.Format("send:{0}-{1}k, rec:{2}-{3}k",
                    NSocket.m_sendlen, NSocket.m_sendlen / 1024,
                    NSocket.m_receivelen, NSocket.m_receivelen / 1024);
            }

            if (m_Memory.enabled)
            {
                m_Memory.text = string.Format("TotalAllocMemory : {0}, TotalUnusedReservedMemory : {1}",
                    (Profiler.GetTotalAllocatedMemoryLong() / 1000000),
                    (Profiler.GetTotalUnusedReservedMemoryLong() / 1000000));
            }
        }
    }


    static DateTime GetDataTimeFrom1970Ticks(int iCurSeconds)
    {
        // Converts the 1970 epoch with the current time zone, then adds the seconds, so 86400
        // gives one day after that converted epoch.
        return TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1)).AddSeconds(iCurSeconds);
    }
}
