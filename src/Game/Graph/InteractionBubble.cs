/*
 * Holds one map interaction bubble: the attached element id, the prefab path, two parameters, and
 * whether a click removes it outright. The constructor copies its arguments, so the -1 field
 * defaults are always replaced.
 */
using UnityEngine;

namespace Game.Graph
{
	public class InteractionBubble
	{
		// 绑定的地图元素id
		public int m_attachment_id = -1;
		//Bubble的路径
		public string m_bubble_prefab_path = string.Empty;
		//指定的参数
		public int m_bubble_param = -1;
		//指定的参数2
		public object m_bubble_param_extend = null;
		//点击后直接是remove，而不是弯曲回去
		public bool m_is_click_to_clear = false;

		public InteractionBubble(int p_attachment_id, string p_bubble_prefab_path,  int p_bubble_param, object p_bubble_param_extend=null, bool p_is_click_to_clear=false)
		{
			m_attachment_id = p_attachment_id;
			m_bubble_prefab_path = p_bubble_prefab_path;
			m_bubble_param = p_bubble_param;
			m_bubble_param_extend = p_bubble_param_extend;
			m_is_click_to_clear = p_is_click_to_clear;
		}
	}
}
