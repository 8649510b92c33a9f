/*
 * Hands out increasing ids per category from a static dictionary: the first call for a category
 * returns 0, each later call one more.
 */
using System.Collections.Generic;

public class IdHelper
{
    protected static Dictionary<string, int> m_id_dict = new Dictionary<string, int>();

    public static int NewId(string p_category_name)
    {
        int _next_id = -1;

        if (!m_id_dict.TryGetValue(p_category_name, out _next_id))
        {
            m_id_dict[p_category_name] = _next_id;
        }

        m_id_dict[p_category_name] = _next_id + 1;

        return _next_id + 1;
    }
}
