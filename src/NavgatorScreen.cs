/*
 * The back-navigation history: a stack of screen ids shared by all scenes. A scene pushes the
 * screen it leaves and the one it opens; the scene that opens reads the top to pick its panel.
 * Ids: 1/2 menu pages, 3 settings, 4 guide, 6 account, 7 friends, 8 match history, 9 shop,
 * 10 gold, 11 diamond, 12 cues, 16 shop history, 17 mail notices, 18 lucky box, 19 login,
 * 22 login form, 25 spins, 26 ranking, 27 VIP, 28 room select, 29 mail rewards, 30 feedback,
 * 31 help, 32 change awards, 33 big no hu than tai, 37 bets, 38 tournament.
 */
using System.Collections.Generic;

public static class NavgatorScreen
{
	public enum Scence
	{
		Menu,
		Friend,
		SelectRoom,
		InfoAcc,
		LuckyBox,
		Shop,
		ChangeAdwards,
		NHTTLarge,
		XucXacL,
		DatCuoc,
		GiaiDau
	}

	// The ids MenuGame shows itself.
	public static int[] groupScreenMenu = { 1, 2, 3, 4 };

	private static List<int> screens = new List<int>();

	public static void AddScreen(int id)
	{
		screens.Add(id);
	}

	/// <summary>
	/// Pops the top id and returns it, or -1 when the stack is empty.
	/// </summary>
	public static int BackScreen()
	{
		int id = PeekScreen();
		if (screens.Count > 0)
		{
			screens.RemoveAt(screens.Count - 1);
		}
		return id;
	}

	public static int PeekScreen()
	{
		return screens.Count > 0 ? screens[screens.Count - 1] : -1;
	}

	public static void ClearScreen()
	{
		screens.Clear();
	}

	public static bool CheckHaveScreen(int id)
	{
		return screens.Contains(id);
	}

	public static bool CheckContain(int[] group, int id)
	{
		return System.Array.IndexOf(group, id) >= 0;
	}

	/// <summary>
	/// The scene a screen id belongs to; ids of no listed scene count as the menu.
	/// </summary>
	public static Scence CheckIdAndSwitchScene(int id)
	{
		switch (id)
		{
			case 6:
				return Scence.InfoAcc;
			case 7:
			case 8:
				return Scence.Friend;
			case 9:
			case 10:
			case 11:
			case 12:
			case 16:
			case 25:
			case 27:
				return Scence.Shop;
			case 18:
				return Scence.LuckyBox;
			case 28:
				return Scence.SelectRoom;
			case 32:
				return Scence.ChangeAdwards;
			case GlobalVariable.TypeScreen.MiniGameNoHuThanTai:
				return Scence.NHTTLarge;
			case 37:
				return Scence.DatCuoc;
			case 38:
				return Scence.GiaiDau;
			default:
				return Scence.Menu;
		}
	}
}
