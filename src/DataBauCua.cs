/*
 * The shared model of the six-symbol dice round (Bo, Ca, Tom, Bau, Ga, Cua). GameControlBauCua
 * fills it from the server and posts it with every event; UIControlBauCua and ItemCauBauCua draw
 * from it. Stakes for the three tiers sit in 18-slot arrays, slot = tier * 6 + symbol.
 */

public class DataBauCua
{
	public long id;
	/// <summary>
	/// 2 betting, 0 result, 1 reset.
	/// </summary>
	public int status;
	public int time;
	/// <summary>
	/// Length of the server's result phase: the time left when a result phase starts.
	/// </summary>
	public int timeFinis = 10;
	/// <summary>
	/// The stake tier, 0 to 2.
	/// </summary>
	public byte modeMoney;
	/// <summary>
	/// The chip, 0 to 4 (1, 5, 10, 50, 100 times the tier unit).
	/// </summary>
	public int modeMoneyPut;
	public long gold;
	public long moneyWin;
	/// <summary>
	/// Money still unplaced, per tier.
	/// </summary>
	public long[] goldTMP = new long[3];
	/// <summary>
	/// The unit stake of each tier.
	/// </summary>
	public long[] modeLabel = new long[3];
	public long[] totalMoney = new long[6];
	public int[] userOnline = new int[6];
	/// <summary>
	/// Unconfirmed stakes.
	/// </summary>
	public long[] ListMoneyGold = new long[18];
	/// <summary>
	/// Stakes the server has taken this round.
	/// </summary>
	public long[] ListMoneyGoldPut = new long[18];
	/// <summary>
	/// Confirmed stakes plus those sent and not yet answered.
	/// </summary>
	public long[] ListMoneyGoldPutCheck = new long[18];
	/// <summary>
	/// The last confirmed stakes, the source of a repeat.
	/// </summary>
	public long[] ListMoneyGoldPutTMP = new long[18];
	/// <summary>
	/// How many of the three dice show each symbol.
	/// </summary>
	public int[] ListResult = new int[6];
	/// <summary>
	/// Multiplier of each symbol, 1 when none.
	/// </summary>
	public int[] ListX = new int[6];
	/// <summary>
	/// Rounds kept in the history road; the server sends 20.
	/// </summary>
	public int numberHis = 20;
	public byte[] his;
	public byte[] xHis;
	public byte[] posHis;
	public int[] hisProgress = new int[6];
	public byte resultOfXucXac;
	/// <summary>
	/// The dice table: a result or history byte is a row, and its three columns are the 1-based
	/// symbols of the three dice. Row = (d1 - 1) * 36 + (d2 - 1) * 6 + (d3 - 1), all 216 rolls.
	/// </summary>
	public int[,] mangXucSac = new int[216, 3];

	public DataBauCua()
	{
		his = new byte[numberHis];
		xHis = new byte[numberHis];
		posHis = new byte[numberHis];
		for (int i = 0; i < 216; i++) {
			mangXucSac[i, 0] = i / 36 + 1;
			mangXucSac[i, 1] = i / 6 % 6 + 1;
			mangXucSac[i, 2] = i % 6 + 1;
		}
		ResetListResult();
		for (int i = 0; i < 6; i++) {
			ListX[i] = 1;
		}
	}

	/// <summary>
	/// Every tier's unplaced money starts again from the gold.
	/// </summary>
	public void SetMoney()
	{
		for (int t = 0; t < 3; t++) {
			goldTMP[t] = gold;
		}
	}

	/// <summary>
	/// Clears the unconfirmed stakes.
	/// </summary>
	public void ResetMoney()
	{
		for (int i = 0; i < 18; i++) {
			ListMoneyGold[i] = 0;
		}
		SetMoney();
	}

	/// <summary>
	/// Clears the stakes of the round that ended; the repeat source is kept.
	/// </summary>
	public void ResetMoneyPut()
	{
		for (int i = 0; i < 18; i++) {
			ListMoneyGoldPut[i] = 0;
			ListMoneyGoldPutCheck[i] = 0;
		}
	}

	public void ResetListResult()
	{
		for (int i = 0; i < 6; i++) {
			ListResult[i] = 0;
		}
	}
}
