/*
 * Adds extra horizontal spacing between the characters of a Text. ModifyMesh reads the stream of
 * two triangles per character and splits the text into lines using the Text's cached generator.
 * Line maps each line to a vertex span. Each character then moves right by _textSpacing times its
 * position in its line, and the result is written back to the quad vertices.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace TextSpacing
{
    [AddComponentMenu("UI/Effects/TextSpacing")]
    public class TextSpacing : BaseMeshEffect
    {
        /// <summary>
        /// Extra distance added for each character step within a line.
        /// </summary>
        public float _textSpacing = 1;

        /// <summary>
        /// 扩展 Text 组件的显示效果
        /// </summary>
        /// <param name="vh">The VertexHelper to modify.</param>
        public override void ModifyMesh(VertexHelper vh)
        {
            if (!this.IsActive() || vh.currentVertCount == 0)
                return;

            Text _text = base.GetComponent<Text>();

            if (_text == null)
            {
                Debug.LogError("Missing Text component");
                return;
            }

            List<UIVertex> verts = new List<UIVertex>();
            //获取现有网格顶点信息
            vh.GetUIVertexStream(verts);

            int vertIndex = vh.currentIndexCount;

#region get all Lines
            //创建一个字符串数组，用来保存每一行的内容
            string[] lines = new string[_text.cachedTextGenerator.lineCount];
            //原始的行信息数组
            UILineInfo[] lineInfos = _text.cachedTextGenerator.GetLinesArray();

            //遍历行信息数组，取出每一行在整段文本中的位置
            int startIndex = 0;
            int length = 0;

            for (int i = 0; i < lineInfos.Length; i++)
            {
                // Line i runs from its start character up to the next line's start, or to the end
                // of the text for the last line.
                startIndex = lineInfos[i].startCharIdx;

                //计算每一行的长度
                if (i == lineInfos.Length - 1)
                {
                    length = _text.text.Length;
                }
                else
                {
                    length = lineInfos[i + 1].startCharIdx;
                }

                //各别行信息
                lines[i] = _text.text.Substring(startIndex, length - startIndex);
            }
#endregion

            Line[] line = new Line[lines.Length];

            for (int i = 0; i < line.Length; i++)
            {

                if (i == 0)
                {
                    // The first line starts at vertex 0. The later loop begins six vertices in, so
                    // each line's first character stays in place.
                    line[i] = new Line(0, lines[i].Length); //用第一行的信息创建 Line 对象
                }
                else
                {
                    // Spans follow each other with no gap, assuming every character of the text
                    // yields six stream vertices.
                    line[i] = new Line(line[i - 1].EndVertexIndex + 1, lines[i].Length);//后续行数的信息创建 Line 对象
                }

            }

            //利用行数信息，循环所有 Line 对象            
            for (int i = 0; i < line.Length; i++)
            {
                //对每一行进行处理，第一行文本应该从第7个顶点，也就是第2个字符开始的，每6个顶点是一个字符
                for (int j = line[i].StartVertexIndex + 6; j <= line[i].EndVertexIndex; j++)
                {
                    //防止越界
                    if (j < 0 || j >= verts.Count)
                        continue;

                    // Stream offsets 0, 1, 2 and 4 of a character are its quad vertices 0 to 3,
                    // since offsets 3 and 5 repeat 2 and 0. They are written to j / 6 * 4 plus 0
                    // to 3. (j - start) / 6 is the character's index in its line: j = 13 in a line
                    // starting at 0 is character 2 and moves 2 * _textSpacing.
                    UIVertex v = verts[j];

                    //原始文本的相关顶点信息都做一个扩展处理，按字符序号偏移
                    v.position += new Vector3(_textSpacing * ((j - line[i].StartVertexIndex) / 6), 0, 0);

                    //赋值
                    verts[j] = v;

                    //扩展的字符，顶点都赋值偏移后的顶点信息，后面的字符也按照这个规则偏移
                    if (j % 6 <= 2)
                        vh.SetUIVertex(v, j / 6 * 4 + j % 6);

                    //一个字符又 6 个顶点组成，包括重复的顶点，实际上是 4 个顶点构成一个字符
                    if (j % 6 == 4)
                        vh.SetUIVertex(v, j / 6 * 4 + j % 6 - 1);
                }
            }
        }
    }
}
