/*
 * Static math helpers: sine and cosine tables indexed by whole degree, filled once by the static
 * constructor, and random ints and floats in a range. There are also a decimal digit counter,
 * guards that turn NaN or infinite values into zero, angle wrapping, and snapping an angle to the
 * nearest of N evenly spaced directions. ClampAngle passes its result through CheckFloat, and
 * AngleToAxis calls ClampAngle, so an invalid angle ends up as 0.
 */
using UnityEngine;
using System;

internal class MathHelper
{
    public static float[] m_cos;
    public static float[] m_sin;
    /// <summary>
    /// Table index i holds the value for i degrees, 0 to 359.
    /// </summary>
    static MathHelper()
    {
        int _cs_sn_max = 360;
        m_cos = new float[_cs_sn_max];
        m_sin = new float[_cs_sn_max];

        for (int i = 0; i < _cs_sn_max; i++)
        {
            m_cos[i] = Mathf.Cos((float)i * Mathf.Deg2Rad);
            m_sin[i] = Mathf.Sin((float)i * Mathf.Deg2Rad);
        }
    }

    /// <summary>
    /// Scales Random.value across the range and floors it. A result that lands on the exclusive top
    /// is folded back to the minimum; e.g. with 0 and 4, a value of 1 gives 4, which returns 0.
    /// </summary>
    public static int RandomInt(int p_min_inclusive, int p_max_exclusive)
    {
        int _value = (int)Mathf.Floor((p_max_exclusive - p_min_inclusive) * UnityEngine.Random.value + p_min_inclusive);

        if (_value == p_max_exclusive)
        {
            return p_min_inclusive;
        }

        return _value;
    }

    /// <summary>
    /// The do-while counts at least one digit, so 0 gives 1 and 1234 gives 4. Negative input is
    /// warned about and gives 0.
    /// </summary>
    public static int GetNumberCount(int p_number)
    {

        if (p_number < 0)
        {
            LogHelper.LogWarnning("Minus Not supported: " + p_number);
            return 0;
        }

        int _number_count = 0;
        do
        {
            p_number /= 10;
            _number_count++;
        } while (p_number != 0);

        return _number_count;
    }

    public static float RandomFloat(float p_min_inclusive, float p_max_exclusive)
    {
        float _value = (p_max_exclusive - p_min_inclusive) * UnityEngine.Random.value + p_min_inclusive;

        if (_value == p_max_exclusive)
        {
            return p_min_inclusive;
        }

        return _value;
    }

    /// <summary>
    /// NaN and either infinity are logged as errors and replaced by 0; finite values pass through
    /// unchanged.
    /// </summary>
    public static float CheckFloat(float p_float)
    {
        //NOTE: 1.#INF, -1.#INF
        if (float.IsNaN(p_float))
        {
            LogHelper.LogError("CheckFloat is NaN.");
            return 0f;
        }

        if (float.IsPositiveInfinity(p_float))
        {
            LogHelper.LogError("CheckFloat is PosotiveInfinity.");
            return 0f;
        }

        if (float.IsNegativeInfinity(p_float))
        {
            LogHelper.LogError("CheckFloat isNegativeInfinity.");
            return 0f;
        }

        if (float.IsInfinity(p_float))
        {
            LogHelper.LogError("CheckFloat is Infinity.");
            return 0f;
        }

        return p_float;
    }

    /// <summary>
    /// Any NaN component gives Vector3.zero with a warning; other components are returned
    /// untouched.
    /// </summary>
    public static Vector3 CheckVector3(Vector3 p_vector3)
    {
        if (float.IsNaN(p_vector3.x))
        {
            LogHelper.LogWarnning("NaN caught: " + p_vector3);
            return Vector3.zero;
        }

        if (float.IsNaN(p_vector3.y))
        {
            LogHelper.LogWarnning("NaN caught: " + p_vector3);
            return Vector3.zero;
        }

        if (float.IsNaN(p_vector3.z))
        {
            LogHelper.LogWarnning("NaN caught: " + p_vector3);
            return Vector3.zero;
        }

        return p_vector3;
    }

    #region CS_SN
    /// <summary>
    /// Takes whole degrees and wraps them into 0..359 before the table lookup; e.g. -30 becomes 330
    /// and 725 becomes 5.
    /// </summary>
    public static float Sin(int p_angle)
    {
        if (p_angle >= 360 || p_angle < 0)
        {
            p_angle %= 360;
            if (p_angle < 0)
            {
                p_angle = 360 + p_angle;
            }
        }
        return m_sin[p_angle];
    }

    public static float Cos(int p_angle)
    {
        if (p_angle >= 360 || p_angle < 0)
        {
            p_angle %= 360;
            if (p_angle < 0)
            {
                p_angle = 360 + p_angle;
            }
        }
        return m_cos[p_angle];
    }
    #endregion CS_SN


    /// <summary>
    /// Wraps into [0, p_max_angle) by taking the remainder, then adding or subtracting to bring a
    /// negative or edge result into range.
    /// </summary>
    public static float ClampAngle(float p_angle, float p_max_angle = 360f)
    {
        // E.g. -30 stays -30 after %, then +360 gives 330. A p_max_angle of 0 makes the remainder
        // NaN, both loops skip it, and CheckFloat returns 0.
        p_angle %= p_max_angle;
        while (p_angle < 0)
        {
            p_angle += p_max_angle;
        }
        while (p_angle >= p_max_angle)
        {
            p_angle -= p_max_angle;
        }

        return CheckFloat(p_angle);
    }

    #region Axis & Angle

    /// <summary>
    /// Adds half a step before flooring, so an angle snaps to the nearest axis. E.g. 8 axes give a
    /// 45° step, and 100° becomes (100 + 22.5) / 45 = 2.72, index 2. Angles within half a step
    /// below 360 give index p_axis_count itself. A count of 0 throws DivideByZeroException in the
    /// integer division.
    /// </summary>
    public static int AngleToAxis(float p_angle, int p_axis_count)
    {
        p_angle = ClampAngle(p_angle);

        float _axis_angle = 360 / p_axis_count;
        int _index = (int)Math.Floor((p_angle + _axis_angle / 2f) / _axis_angle);

        return _index;
    }

    /// <summary>
    /// The step is 360 / p_axis_count in integer arithmetic, e.g. 8 axes give 45 and 7 give 51;
    /// index 3 of 8 gives 135.
    /// </summary>
    public static float AxisToAngle(float p_axis_index, int p_axis_count)
    {
        float _axis_angle = 360 / p_axis_count;
        float _angle = _axis_angle * p_axis_index;

        return _angle;
    }

    public static float AngleToAxisAngle(float p_origin_angle, int p_axis_count)
    {
        int _index = AngleToAxis(p_origin_angle, p_axis_count);
        float _new_angle = AxisToAngle(_index, p_axis_count);

        return _new_angle;
    }
    #endregion Axis & Angle
}
