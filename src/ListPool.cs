using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

/// <summary>
/// A generic object pool.
/// </summary>
internal static class ListPool<T>
{
	// Object pool to avoid allocations.
	private static readonly ObjectPool<List<T>> s_ListPool = new ObjectPool<List<T>>(null, l => l.Clear());

	/// <summary>
	/// Returned lists are always empty because release clears them.
	/// </summary>
	public static List<T> Get()
	{
		return s_ListPool.Get();
	}

	/// <summary>
	/// Do not keep using the list after this; the next Get may return it.
	/// </summary>
	public static void Release(List<T> toRelease)
	{
		s_ListPool.Release(toRelease);
	}
}
