/*
 * A two-way gradient orientation, marked Serializable so Unity can store it in serialized data.
 */
using System;
using UnityEngine;

[Serializable]
public enum GradientDirection
{
    horizontal = 0,
    vertical = 1,
}
