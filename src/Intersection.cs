using UnityEngine;

/// <summary>
/// Overlap tests for battle collisions. Only x and y count: z holds the line depth.
/// </summary>
public static class Intersection
{
	/// <summary>
	/// True when the box at center with the given half sizes overlaps the unit's bounds; touching
	/// edges count as a hit.
	/// </summary>
	public static bool HitSquareBound(Vector3 center, float halfW, float halfH, Bounds unitBound)
	{
		Vector3 unitCenter = unitBound.center;
		Vector3 unitExtents = unitBound.extents;

		if (Mathf.Abs(center.x - unitCenter.x) > halfW + unitExtents.x)
			return false;

		if (Mathf.Abs(center.y - unitCenter.y) > halfH + unitExtents.y)
			return false;

		return true;
	}
}
