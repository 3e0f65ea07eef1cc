/*
 * Part of SpriteHelper: sizes a single GameObject by wrapping it in a one-item list for the list
 * overload. The other helpers read the edges of a SpriteRenderer's world-space bounds.
 */
using System.Collections.Generic;
using UnityEngine;

public partial class SpriteHelper
{
	public static void GetCompoundSize(GameObject go, out Vector3 center, out Vector3 size)
	{
		List<GameObject> lst = new List<GameObject>();
		lst.Add(go);
		GetCompoundSize(lst, out center, out size);
	}

	private static float GetMaxX(SpriteRenderer rend)
	{
		return rend.bounds.max.x;
	}

	private static float GetMinX(SpriteRenderer rend)
	{
		return rend.bounds.min.x;
	}

	private static float GetMaxY(SpriteRenderer rend)
	{
		return rend.bounds.max.y;
	}

	private static float GetMinY(SpriteRenderer rend)
	{
		return rend.bounds.min.y;
	}
}
