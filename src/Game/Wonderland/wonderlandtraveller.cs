/*
 * A chapter character that adds one settable float, ActionDuration, stored in a protected field
 * that subclasses can also use.
 */
using Game.Graph;
using Game.PVE;

namespace Game.Wonderland
{
    public class WonderlandTraveller : ChapterCharacter
    {
        protected float m_cur_action_duration;

        #region ----------构造 & 析构----------

        public WonderlandTraveller(IGraphManager p_graph_manager)
            : base(p_graph_manager)
        {
            
        }

        #endregion

        public float ActionDuration { get { return m_cur_action_duration; } set { m_cur_action_duration = value; } }
    }
}
