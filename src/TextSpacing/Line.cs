/*
 * Records where one text line sits in a vertex stream of six vertices per character, for use by
 * TextSpacing.
 */
namespace TextSpacing
{
    public class Line
    {
        private int _startVertexIndex;
        private int _endVertexIndex;
        private int _vertexCount;

        /// <summary>
        /// 创建一行文本包含的顶点信息
        /// </summary>
        /// <param name="startVertexIndex"></param>
        /// <param name="length"></param>
        public Line(int startVertexIndex, int length)
        {
            _startVertexIndex = startVertexIndex;
            // The end is inclusive: a 3-character line starting at 0 ends at 17 and holds 18
            // vertices.
            _endVertexIndex = length * 6 - 1 + startVertexIndex;
            _vertexCount = length * 6;
        }

        public int StartVertexIndex
        {
            get { return _startVertexIndex; }
        }

        public int EndVertexIndex
        {
            get { return _endVertexIndex; }
        }

        /// <summary>
        /// 一行包含的顶点数
        /// </summary>
        public int VertexCount
        {
            get { return _vertexCount; }
        }


    }
}
