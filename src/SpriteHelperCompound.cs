/*
 * Finds the smallest axis-aligned 2D box that holds every SpriteRenderer under the given objects,
 * hidden ones included.
 */
using System.Collections.Generic;
using UnityEngine;

public partial class SpriteHelper
{
	/// <summary>
	/// The box around every SpriteRenderer in the listed objects and their children.
	/// </summary>
	public static void GetCompoundSize(List<GameObject> objects, out Vector3 center, out Vector3 size)
	{
		// The seeds start at the extremes, so the first renderer sets all four bounds.
		float minX = float.MaxValue;
		float minY = float.MaxValue;
		float maxX = float.MinValue;
		float maxY = float.MinValue;
		foreach (GameObject go in objects)
		{
			foreach (SpriteRenderer rend in go.GetComponentsInChildren<SpriteRenderer>(true))
			{
				minX = Mathf.Min(minX, GetMinX(rend));
				minY = Mathf.Min(minY, GetMinY(rend));
				maxX = Mathf.Max(maxX, GetMaxX(rend));
				maxY = Mathf.Max(maxY, GetMaxY(rend));
			}
		}
		// z is 0 on both corners, so the centre and the size both have z 0.
		Vector3 min = new Vector3(minX, minY, 0);
		Vector3 max = new Vector3(maxX, maxY, 0);
		center = (min + max) / 2;
		size = max - min;
	}
}
