/*
 * Reveals text in a TextMeshProUGUI one character per m_time_per_words seconds, driven by Update
 * while m_is_active is set. SetWords starts a run and picks one of two paths. Plain text is shown
 * as a growing prefix. Text with <...> tags gets all its tags placed at once, and then each plain
 * segment's characters are inserted at their original offsets. DoEnd ends either path, or runs
 * when StopWriting is called; it shows the full text and fires the end callback. The start
 * callback fires at the end of SetWords.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using TMPro;
using UnityEngine;

namespace GameStory
{
    public class TypeWriter : MonoBehaviour
    {
        private TextMeshProUGUI m_text;
        private Action m_type_start;
        private Action m_type_end;
        private readonly float m_defult_time = 0.2f;

        private int m_index;
        private float m_time_per_words = 0.2f;
        private string m_words = string.Empty;
        private bool m_is_active;
        private float m_time;

        List<WordsPos> m_list_words;
        private bool m_match;

        private string pattern = "<.*?>";

        private int m_show_count;
        void Start()
        {
            m_text = transform.GetComponent<TextMeshProUGUI>();
        }

        void Update()
        {
            if (m_is_active)
            {
                m_time += Time.deltaTime;
                if (m_time >= m_time_per_words)
                {
                    // Reset to zero rather than reduced by the interval, so at most one character
                    // appears per frame even after a long frame.
                    m_time = 0;
                    if (!m_match)
                    {
                        // With empty text, DoEnd runs here once and the tick returns, so the end
                        // callback fires once.
                        if (m_words.Length == 0)
                        {
                            DoEnd();
                            return;
                        }

                        m_index++;
                        // Example "abc": ticks show "a", then "ab"; on the third tick m_index is
                        // 3, so DoEnd shows all of "abc".
                        if (m_index >= m_words.Length)
                        {
                            DoEnd();
                        }
                        else
                        {
                            m_text.text = m_words.Substring(0, m_index);
                        }
                    }
                    else
                    {
                        DoMatchLogic();
                    }
                }
            }
        }

        public void SetWords(string p_words)
        {
            if (m_text == null)
            {
                m_text = transform.GetComponent<TextMeshProUGUI>();
            }

            // The speed resets to the default here, so SetSpeed must be called after SetWords to
            // take effect.
            m_time_per_words = m_defult_time;
            m_is_active = false;
            m_index = 0;
            // Shows the previous m_words until the first tick; after ReSetText this shows blank.
            m_text.text = m_words;
            if (Regex.IsMatch(p_words, pattern))
            {
                m_match = true;
                p_words = Regex.Unescape(p_words);
                m_words = p_words;
                m_text.text = string.Empty;
                MatchCollection mc = Regex.Matches(p_words, pattern);
                for (int i = 0; i < mc.Count; i++)
                {
                    // The text starts as all tags joined in order, with no visible characters;
                    // DoMatchLogic then fills the segments in between.
                    m_text.text += mc[i];
                }
                string[] matchResult = Regex.Split(p_words, pattern);

                if (m_list_words == null)
                {
                    m_list_words = new List<WordsPos>();
                }
                else
                {
                    m_list_words.Clear();
                }

                int temp_index = 0;
                for (int i = 0; i < matchResult.Length; ++i)
                {
                    if (matchResult[i] == string.Empty)
                    {
                        continue;
                    }
                    WordsPos words = new WordsPos();
                    words._str = matchResult[i];
                    // Searching from the end of the previous segment finds each segment at its
                    // true offset. For "<b>hi</b>ok", "hi" is at 3 and "ok" at 9.
                    words._index = p_words.IndexOf(matchResult[i], temp_index);
                    temp_index = words._index + matchResult[i].Length;
                    m_list_words.Add(words);
                }
            }
            else
            {
                m_match = false;
                m_words = p_words;
            }
            m_is_active = true;
            if (m_type_start != null)
            {
                m_type_start();
            }
        }

        public void SetSpeed(float p_speed)
        {
            m_time_per_words = m_defult_time;
            // Multiplies the 0.2 s default: a speed of 0.5 gives 0.1 s per character, so smaller
            // values type faster.
            m_time_per_words *= p_speed;
        }

        private void DoMatchLogic()
        {
            // Finishes segments in order, one character per tick, and returns at the first
            // unfinished one. Each insert lands at its final offset because every earlier segment
            // is already complete. For "<b>hi</b>ok": "<b>h</b>", then "<b>hi</b>", then
            // "<b>hi</b>o".
            for (int i = 0; i < m_list_words.Count; ++i)
            {
                if (m_list_words[i]._read_pos >= m_list_words[i]._str.Length)
                {
                    m_show_count++;
                    continue;
                }

                m_text.text = m_text.text.Insert(m_list_words[i]._index + m_list_words[i]._read_pos, m_list_words[i]._str[m_list_words[i]._read_pos].ToString());
                m_list_words[i]._read_pos++;
                return;
            }

            // Reached only on a tick where the loop found no unfinished segment.
            if (m_show_count >= m_list_words.Count)
            {
                DoEnd();
            }
        }

        private void DoEnd()
        {
            m_is_active = false;
            m_index = 0;
            // Replaces any partial reveal with the full text, so stopping early still leaves the
            // whole line visible.
            m_text.text = m_words;
            if (m_type_end != null)
            {
                m_type_end();
            }
        }

        public void StopWriting()
        {
            DoEnd();
        }

        public bool GetIsWriting()
        {
            return m_is_active;
        }

        public void SetTypeCallBack(Action p_start, Action p_end)
        {
            m_type_start = p_start;
            m_type_end = p_end;
        }

        public void ReSetText()
        {
            m_words = string.Empty;
        }
    }
}
