using UnityEngine;

/// <summary>
/// Shot type codes. Unless set elsewhere, FIRST_SHOT is 0.
/// </summary>
public class EightBallShotType
{
	public static readonly int SHOT_BALL_NOT_SPEC = 1;//là trúng bóng nào cũng được
	public static readonly int SHOT_BALL_HAS_SPEC = 2;//là trúng bóng chỉ định
	public static readonly int FIRST_SHOT;
}
