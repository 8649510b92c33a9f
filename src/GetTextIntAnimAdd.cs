/*
 * Counts a number in a UI Text up frame by frame to a target, writing it through a format string
 * built from the text's current content. doAnimPlay sets the start, target and step, and Update
 * advances the count. Setting isPlay to false jumps straight to the final number.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Text.RegularExpressions;
public class GetTextIntAnimAdd : MonoBehaviour {
    public static GetTextIntAnimAdd GetComponent(Text text)
    {
        GetTextIntAnimAdd anim = text.GetComponent<GetTextIntAnimAdd>();
        if (!anim)
        {
            anim = text.gameObject.AddComponent<GetTextIntAnimAdd>();
        }
        return anim;
    }
    public int fixedValue;
    public int value;
    public float time = 2f;

    private Text text;

    private int m_currnum;
    private int m_pernum;
    
    private bool play;

    private string fixedStr = "{0}";

    public bool isPlay
    {
        get
        {
            return play;
        }
        set
        {
            play = value;
            if(!value && this.value>0 && text)
            {
                text.text = string.Format(fixedStr, this.value + fixedValue);
                this.value = 0;
                fixedValue = 0;
            }
        }
    }



    public void doAnimPlay(bool play , int animValue = 0 , int fixedV = 0,int playTime = 2)
    {
        text = GetComponent<Text>();
        if (!text) { return; }
        if (isPlay) { isPlay = false; }
        fixedValue = 0;
        if(fixedV == 0)
        {
            // Removing each non-digit together with the digits after it keeps only the leading
            // digit run. For example, "120/300" yields 120, and fixedStr becomes "{0}/300".
            string findValue = Regex.Replace(text.text, @"[^\d]\d*", string.Empty);
            if(findValue.Length >0)
            value = int.Parse(findValue);
            Regex rg = new Regex(@"\d+", RegexOptions.Multiline);
            findValue = rg.Replace(text.text, @"{0}", 1);
            if(findValue.Length>0)
            fixedStr = findValue;
        }
        time = playTime;
        if (animValue != 0) { fixedValue = fixedV; }
        // With fixedV 0 and animValue 30 on "120/300", counting starts at 120 and ends at 150.
        // With animValue 0 it runs from 0 up to 120.
        if(fixedV == 0 && animValue > 0) { fixedValue = value; }
        if (animValue > 0) { value = animValue; }
        m_currnum = fixedValue;
        // Steps are capped at one per 0.03 s of play time. Time 2 at 60 fps gives 119 frames,
        // capped to 66; 30/66 rounds down to 0 and is raised to 1, so a value of 30 steps by 1.
        int count = (int)(time / Time.deltaTime);
        int maxCount = (int)(time / 0.03f);
        if(count <= 0) { count = 1; }
        if(count > maxCount) { count = maxCount; }
        m_pernum = value / count;
        if (m_pernum <= 0) { m_pernum = 1; }
        this.play = play;
    }

    void Update()
    {
        if(isPlay && text)
        {
            if(m_currnum >= value+fixedValue)
            {
                play = false;
                value = 0;
                m_currnum = 0;
                return;
            }
            m_currnum += m_pernum;
            if (m_currnum >= value + fixedValue) { m_currnum = value + fixedValue; }
            text.text = string.Format(fixedStr,m_currnum);
        }
    }

   
}
