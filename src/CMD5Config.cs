/*
 * Loads the "md5" text resource into a table of file-name and MD5 pairs and answers lookups by
 * name. Init must run first; before it, or when the resource is missing, every lookup returns
 * string.Empty.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// md5 config
/// </summary>
public class CMD5Config : Singleton<CMD5Config>
{
    struct SFileInfo
    {
        public string sName;
        public string sMD5;
    }

    Dictionary<int, SFileInfo> m_dicFileInfo = new Dictionary<int, SFileInfo>();

    public CMD5Config()
    {

    }

    public void Init()
    {
        TextAsset ta = UnityEngine.Resources.Load("md5") as TextAsset;
        if (ta == null)
        {
            Debug.LogError("md5 file load fail");
            return;
        }
        // Tokens alternate name then hash. CRLF line endings leave empty tokens, which the loop
        // skips, so "a h1\r\nb h2" yields a→h1 and b→h2. A repeated name makes Add throw.
        string[] lines = ta.text.Split(new char[] { ' ', '\r', '\n' });

        for (int i = 0; i < lines.Length; )
        {
            string value = lines[i++];

            value = value.Trim();
            if (value.Length == 0)
            {
                continue;
            }

            SFileInfo fileinfo;
            fileinfo.sName = value;
            value = lines[i++];
            value = value.Trim();
            fileinfo.sMD5 = value;

            m_dicFileInfo.Add(fileinfo.sName.GetHashCode(), fileinfo);
        }

        ta = null;
    }

    /// <summary>
    /// 获取文件对应的MD5值，名称不要带扩展名
    /// </summary>
    public string GetFileMD5(string sFileName)
    {
        SFileInfo sfileinfo;
        if (m_dicFileInfo.TryGetValue(sFileName.GetHashCode(), out sfileinfo))
        {
            return sfileinfo.sMD5;
        }

        return string.Empty;
    }
}
