/*
 * Interpolates two vectors one component at a time with Mathf.Lerp, which clamps percent to 0..1.
 */
using UnityEngine;

public class BrateNo
{
	public static Vector3 Lerp(Vector3 start, Vector3 end, float percent)
	{
		return new Vector3(Mathf.Lerp(start.x, end.x, percent), 
			Mathf.Lerp(start.y, end.y, percent), 
			Mathf.Lerp(start.z, end.z, percent));
	}
}
