/*
 * Static logging switch. Log, LogWing and LogError all pass their text to LogToFile, which writes
 * it to the Unity console as an error. Open and Close gate every one of these calls, and logging
 * starts open.
 */
using System;
using System.IO;
using UnityEngine;

class DebugLog
{
    public DebugLog()
    {

    }
    public static void SetOpenTimeLog(bool flag)
    {
        m_btimelog = flag;
    }
    public static void SetFileLog(bool flag)
    {
        m_bfilelog = flag;
    }
    public static void Open()
    {
        m_bopen = true;
    }
    public static void Close()
    {
        m_bopen = false;
    }

    public static void LogError(string o)
    {
        if (!m_bopen)
        {
            return;
        }

        LogToFile(o);
    }

    public static void LogWing(string o)
    {
        if (!m_bopen)
        {
            return;
        }

        LogToFile(o);
    }

    public static void Log(string o)
    {
        if (!m_bopen)
        {
            return;
        }

        LogToFile(o);
    }

    public static string CurrTime()
    {
        return string.Empty;
    }

    public static void LogErrorWithTime(string o)
    {
    }

    public static void LogWringWithTime(string o)
    {
    }

    private static void LogWithTime(string o)
    {
    }

    public static void LogToFile(string o)
    {
        // Writes to the Unity console only, always at error level, whichever method called it.
        Debug.LogError(o);
    }

    /// <summary>
    /// Flushes and closes each writer before its underlying stream and nulls every field, so a
    /// repeated call does nothing further.
    /// </summary>
    public static void Destory()
    {
        if (null != m_sw)
        {
            m_sw.Flush();
            m_sw.Close();
            m_sw = null;
        }

        if (null != m_fs)
        {
            m_fs.Close();
            m_fs = null;
        }

        if (null != m_bsw)
        {
            m_bsw.Close();
            m_bsw = null;
        }

        if (null != m_bfs)
        {
            m_bfs.Close();
            m_bfs = null;
        }

    }
    private static bool m_btimelog = false;
    private static bool m_bfilelog = false;

    /// <summary>
    /// Defaults to true, so messages appear until Close is called.
    /// </summary>
    private static bool m_bopen = true;

    private static FileStream m_fs = null;
    private static StreamWriter m_sw = null;
    private static FileStream m_bfs = null;
    private static BinaryWriter m_bsw = null;

    static DateTime startime = DateTime.Now;
}
