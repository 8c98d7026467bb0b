/*
 * Slot ids of the jackpot pools whose leaderboards ThuyCungXHScrollView shows; a game's slot id is
 * its request id minus 40.
 */
public static class PoolEnum
{
	public const int PoolThanThu = 4;
	public const int PoolXucXac = 8;
}
