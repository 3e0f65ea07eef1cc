using UnityEngine;

public static class Extensions
{
	/// <summary>
	/// The same vector with x replaced.
	/// </summary>
	public static Vector3 GetWithX(this Vector3 vector, float x)
	{
		return new Vector3(x, vector.y, vector.z);
	}

	/// <summary>
	/// The same vector with y replaced.
	/// </summary>
	public static Vector3 GetWithY(this Vector3 vector, float y)
	{
		return new Vector3(vector.x, y, vector.z);
	}

	/// <summary>
	/// The same colour with alpha replaced.
	/// </summary>
	public static Color GetWithAlpha(this Color color, float alpha)
	{
		return new Color(color.r, color.g, color.b, alpha);
	}
}
