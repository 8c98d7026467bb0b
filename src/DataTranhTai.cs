/*
 * Holds the state of one high/low round: pot and per-choice totals, the player's stake and win,
 * result values, a play flag and the round history.
 */
using UnityEngine;
using System.Collections.Generic;

public class DataTranhTai {

	long fund;
	public long moneyWin;
	public long moneyPlayer;
	
	long moneyHight;
	long moneyLow;
	long moneyCenter;

	public string strresult = null;

	public int result = 0;
	public int numberA = 0;
	public int numberPlay = 0;
	
	long id;

	public string[] history;

    public string notice;
    public long[] modeLabel = new long[5];
    public List<int> his_int = new List<int>();

	bool play;

    /// <summary>
    /// The constructor zeroes every scalar field and clears strresult. modeLabel and his_int keep
    /// their field initializers of five zeros and an empty list.
    /// </summary>
    public DataTranhTai() { moneyWin = 0; strresult = null; moneyPlayer = 0; result = 0; numberA = 0; numberPlay = 0; play = false;
    fund = moneyCenter = moneyHight = moneyLow = id = 0;}
    public long Fund
    {
        get { return fund; }
        set { fund = value; }
    }
    public long MoneyHight
    {
        get { return moneyHight; }
        set { moneyHight = value; }
    }
    public long MoneyLow
    {
        get { return moneyLow; }
        set { moneyLow = value; }
    }
    public long MoneyCenter
    {
        get { return moneyCenter; }
        set { moneyCenter = value; }
    }
    public long ID
    {
        get { return id; }
        set { id = value; }
    }
    public bool Play
    {
        get { return play; }
        set { play = value; }
    }

	/// <summary>
	/// Splits a comma-separated string into history; for example, "3,1,2" gives three entries. A
	/// null argument throws.
	/// </summary>
	public void ConvertToList(string s)
	{
		history = s.Split(new char[] { ',' }, System.StringSplitOptions.RemoveEmptyEntries);
	}
    
}
