/*
 * Mini-game ids, as the slot config and logs number them (request id minus 40).
 */
public enum GAMEID
{
	THUY_CUNG = 4
}
