/*
 * Holds a player's mutable state as plain public fields: profile values, currency and experience,
 * VIP data, and lists of rooms, advertisements, friends and card tables. Each constructor and
 * setter fills a different subset of these fields. Any field it skips keeps its default, such as
 * -1 for the room and card ids or null for liroom.
 */
using System;
using System.Collections.Generic;

namespace socketplugin
{
	public class Player
	{
		public int userid;
		public string avatar;
		public string email;
		public string sdt;
		public int idstick;
		public Table table;
		public int roomid = -1;
		public int bigroomid = -1;
		/// <summary>
		/// Stays null until setPlayer runs, and each call to setPlayer replaces it with a new empty
		/// list.
		/// </summary>
		public List<room> liroom;
		public List<quangcao> liquangcao = new List<quangcao>();
		public List<friends> lifriend = new List<friends>();
		public string nick;
		public string name;
		public long money;
		public long xp;
		public long xpcard;
		public long jewel;
		public int numspin;
		public int vip;
		public long timeremainingvip;
		public string liststick;
		
		public int ilogin;
		public double timelogin;
		public int gamecardid = -1; 
		public int tablecardid = -1;
		public List<TableCard> litablecard = new List<TableCard>();
		public int titiday;
		public int titiweek;
		public TableCard tablecard;
		public int ingamecardrecon;
		public int startcardgamerecon;

		public Player(int userid, string nick, string name, long xp, long money, int idstick,int vip, int login,string ava)
		{
			this.userid = userid;
			this.name = name;
			this.nick = nick;
			this.xp = xp;
			this.money = money;
			this.idstick = idstick;
			this.vip = vip;
			ilogin = login;
			avatar = ava;
		}
		
		public Player(string nick, string name, long xp, int ilogin,string avatar , int u)
		{
			this.userid = u;
			this.nick = nick;
			this.name = name;
			this.xp = xp;
			this.ilogin = ilogin;
			this.avatar = avatar;
		}

		public Player(){}

		/// <summary>
		/// This overload stores the card XP in the public xpcard, as the internal setPlayerInfo
		/// with the same parameters does.
		/// </summary>
		public Player(int uId, string uNick, string uName, long uXpCard, long uMoney, int uVip, int uILogin, string avatar)
		{
			userid = uId;
			nick = uNick;
			name = uName;
			this.xpcard = uXpCard;
			this.money = uMoney;
			this.vip = uVip;
			this.ilogin = uILogin;
			this.avatar = avatar;
		}

		public List<TableCard> litablecardlieng = new List<TableCard>();
		public TableCard tablecardlieng;
		private long uXpCard;
		/// <summary>
		/// Overwrites the full profile; unlike setPlayerInfo, it also sets jewel, numspin, email,
		/// sdt, timeremainingvip and liststick.
		/// </summary>
		public void setPlayer(int userID, string nick, string name, long money, long jewel, long xp, int numspin, string ava, int vip,long timevip,string stick,int login,string em,string sd)
		{
			userid = userID;
			this.nick = nick;
			this.name = name;
			this.money = money;
			this.jewel = jewel;
			this.xp = xp;
			this.numspin = numspin;
			this.avatar = ava;
			this.email = em;
			this.sdt = sd;
			this.vip = vip;
			this.timeremainingvip = timevip;
			this.liststick = stick;
			this.ilogin = login;
			liroom = new List<room>();
			// Records the login moment as a double: the milliseconds on the local clock since a
			// fixed reference moment.
			this.timelogin = (DateTime.Now - new DateTime(1990,10,20)).TotalMilliseconds;
		}

		public void setPlayerInfo(int userid, string nick, string name,long xp ,long money, int idstick,int vip, int login,string ava)
		{
			this.userid = userid;
			this.name = name;
			this.nick = nick;
			this.xp = xp;
			this.money = money;
			this.idstick = idstick;
			this.vip = vip;
			ilogin = login;
			this.avatar = ava;
		}

		/// <summary>
		/// The compiler picks this overload over the public one by its eight-parameter list; it
		/// takes no idstick and sets xpcard rather than xp.
		/// </summary>
		internal void setPlayerInfo(int uId, string uNick, string uName, long uXpCard, long uMoney, int uVip, int uILogin, string avatar)
		{
			userid = uId;
			name = uName;
			nick = uNick;
			xpcard = uXpCard;
			money = uMoney;
			vip = uVip;
			ilogin = uILogin;
			this.avatar = avatar;
		}

		internal void setXpcard(long ixpcard)
		{
			xpcard = ixpcard;
		}
	}
}
