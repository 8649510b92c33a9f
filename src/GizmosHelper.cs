/*
 * Draws a non-negative integer as one gizmo icon per digit, stacked vertically, and holds a static
 * flag for whether gizmos are being drawn.
 */
using UnityEngine;

public class GizmosHelper
{
    public GizmosHelper()
    {
    }

    public static bool IsDrawingGizmos
    {
        get { return m_is_drawing_gizmos; }
        set { m_is_drawing_gizmos = value; }
    }
    static bool m_is_drawing_gizmos = false;

    public static void DrawNumber(int p_number, Vector3 p_pos)
    {
        if (p_number < 0)
        {
            LogHelper.LogWarnning("GizmosHelper.DrawNumber, minus found: " + p_number);
            return;
        }

        Vector3 size = new Vector3(0f, -0.8f, 0);
        p_pos += (MathHelper.GetNumberCount(p_number)) * size;
        // The ones digit is drawn first, at the lowest spot, and each further digit 0.8 higher.
        // For 305, 5 is drawn, then 0, then 3 above it. Zero still draws a single 0 because the
        // loop body runs once.
        do
        {
            var digit = p_number % 10;
            Gizmos.DrawIcon(p_pos, "PVE/Number/" + digit + ".png");
            p_number /= 10;
            p_pos -= size;
        } while (p_number > 0);
    }
}
