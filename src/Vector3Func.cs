/*
 * Moves a point by distance along a radian heading, where 0 points to +y and π/2 to +x.
 */
using UnityEngine;

public static class Vector3Func
{
		public static Vector2 FindPosition (Vector2 position, float rotation, float distance) {
				return new Vector2 (
					position.x + distance * Mathf.Sin (rotation),
					position.y + distance * Mathf.Cos (rotation)
				);
		}   
}
