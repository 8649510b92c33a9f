/*
 * Converts between Unity's Vector2/3/4 and the serializable MyVector2/3/4 structs, and compares
 * Vector3 values axis by axis.
 */
using UnityEngine;
using System;

public struct MyVector
{
	public static Vector2 V2(MyVector2 v)
	{
		return new Vector2(v.x, v.y);
	}

	public static Vector3 V3(MyVector3 v)
	{
		return new Vector3(v.x, v.y, v.z);
	}

	public static Vector4 V4(MyVector4 v)
	{
		return new Vector4(v.x, v.y, v.z, v.w);
	}

	/// <summary>
	/// These overloads share their names with the reverse conversions and are picked by argument
	/// type, so V2 on a Vector2 yields a MyVector2.
	/// </summary>
	public static MyVector2 V2(Vector2 v)
	{
		return new MyVector2(v.x, v.y);
	}

	public static MyVector3 V3(Vector3 v)
	{
		return new MyVector3(v.x, v.y, v.z);
	}

	public static MyVector4 V4(Vector4 v)
	{
		return new MyVector4(v.x, v.y, v.z, v.w);
	}

	/// <summary>
	/// Uses exact float equality, so values reached by different arithmetic can compare false.
	/// </summary>
	public static bool Compare(Vector3 v1, Vector3 v2)
	{
		return v1.x == v2.x && v1.y == v2.y && v1.z == v2.z;
	}

	/// <summary>
	/// True only when every axis of v1 is at least the matching axis of v2; (1,2,3) against (1,2,4)
	/// is false.
	/// </summary>
	public static bool CompareRange(Vector3 v1, Vector3 v2)
	{
		return v1.x >= v2.x && v1.y >= v2.y && v1.z >= v2.z;
	}

	/// <summary>
	/// Inclusive per-axis tolerance: (1,2,3) against (1.4,2,2.6) is true with range 0.5 and false
	/// with 0.3.
	/// </summary>
	public static bool CompareRange(Vector3 v1, Vector3 v2, float range)
	{
		return Mathf.Abs(v1.x - v2.x) <= range && Mathf.Abs(v1.y - v2.y) <= range && Mathf.Abs(v1.z - v2.z) <= range;
	}

	public static bool CompareRange(Vector3 v1, Vector3 v2, Vector3 range)
	{
		return Mathf.Abs(v1.x - v2.x) <= range.x && Mathf.Abs(v1.y - v2.y) <= range.y && Mathf.Abs(v1.z - v2.z) <= range.z;
	}

	/// <summary>
	/// Each absolute axis difference must equal v3 exactly, so (3,0,1) and (1,0,2) match only v3 =
	/// (2,0,1).
	/// </summary>
	public static bool Compare(Vector3 v1, Vector3 v2, Vector3 v3)
	{
		return Mathf.Abs(v1.x - v2.x) == v3.x && Mathf.Abs(v1.y - v2.y) == v3.y && Mathf.Abs(v1.z - v2.z) == v3.z;
	}
}

[Serializable]
public struct MyVector2
{
	public float x;
	public float y;

	public MyVector2(float x, float y)
	{
		this.x = x;
		this.y = y;
	}
}

[Serializable]
public struct MyVector3
{
	public float x;
	public float y;
	public float z;

	/// <summary>
	/// An omitted z is set to 0, and MyVector4's shorter constructors likewise zero z and w.
	/// </summary>
	public MyVector3(float x, float y)
	{
		this.x = x;
		this.y = y;
		this.z = 0;
	}

	public MyVector3(float x, float y, float z)
	{
		this.x = x;
		this.y = y;
		this.z = z;
	}
}

[Serializable]
public struct MyVector4
{
	public float x;
	public float y;
	public float z;
	public float w;

	public MyVector4(float x, float y)
	{
		this.x = x;
		this.y = y;
		this.z = 0;
		this.w = 0;
	}

	public MyVector4(float x, float y, float z)
	{
		this.x = x;
		this.y = y;
		this.z = z;
		this.w = 0;
	}

	public MyVector4(float x, float y, float z, float w)
	{
		this.x = x;
		this.y = y;
		this.z = z;
		this.w = w;
	}
}
