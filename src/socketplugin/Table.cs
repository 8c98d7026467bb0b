/*
 * Holds client-side state for one four-seat game table: seat occupants, turn and shot flags, card
 * ownership and a queue of game events. Card ownership is kept per card in localCardPosition,
 * where 1-4 mark a seat's remaining cards, 9-12 a seat's open cards and 127 the table, and
 * setCardPositionToLocal regroups it into count-prefixed lists. addeventgame updates seat players
 * and queues events, and removeeventgame returns them in arrival order. inittable clears per-game
 * state; resettable clears less, keeping queued events, turns, penalties and winnings.
 */
using System.Collections.Generic;
using socketplugin;
using gameplaysources;
using UnityEngine;

namespace socketplugin
{
public class Table{
	
	//end game
	public static int OPEN_WAIT;
	public static int CLOSE_IN_GAME = 1;
	public static int CLOSE_FINISH_GAME = 2;
	//
	public int tableid;
	public int bigroomid;
	public int roomid;
	public int tablestatus;
	//
	public long tienthang = 0;
	public long pretienthang = 0;
	public int icompleterecon = 0;
	public int dealcard;
	public bool iscountdown;
	public int timeremaincountdown = -1;// countdown time
	public int time5delay;
	public int timeactiondelay;
	public int usermasterid;
	public long mcuocla = 1000;
	public int soseo = 3;
	public int mcuoclo;
	public bool isduongdan = true;
  	public bool isMiddleHole;



	public byte numTotalMaxCard = 52;
	public byte numMaxCard = 7;
	public byte numMaxPlayer = 4;
	public byte numMaxPenalty = 3;
	public byte numCardEachPenalty = 2;
	public byte[]  localCards = new byte[52]; //52 byte

	public byte[] localCardPosition = new byte[52]; //52 byte
	public byte[] localSortBall = new byte[15];
	
	public byte[] listPlayer = new byte[4]; //4 byte index playing table
	public byte[] listPenalty = new byte[4]; //4 byte index penalty table
	public bool[] nhbihPlayer = new bool[4];
	public byte[] localCardForFirstShot = new byte[4];
	public byte cardPointer;
	public int[] ballinholeinturn = new int[19];
    public int preturn;
	public int curturn;
	public byte cardOpenEndTurn;
	public byte cardCloseEndTurn;
	public byte cardOpenStartTurn;
	public byte cardOpenExist;
	public byte[] dataCardOpenEndTurn;
	public byte[] dataCardCloseEndTurn;
	public byte[] dataCardOpenStartTurn;
	public byte[] dataCardOpenExist;
	public int ballinupmiddle;
	public int ballindownmiddle;
	
	public bool cueballinhole;
	public int cueballpenaltyposx;
	public int cueballpenaltyposy;
	public int numballpenaltypos;
	public int[] ballpenaltyposx = new int[19];
	public int[] ballpenaltyposy = new int[19];

	public bool[] isuserroiban = new bool[4];
	/* user data */
	public int[] suserids = new int[4];
	
	public List<CardObject>[] licardobject = new List<CardObject>[4];

	public PosonTableInfo[] playerontable;
	public int posofcurplayer = -1;
	//	
	public bool guigoitin5roi = false;
	public bool joinfromnewgame = false;
	public bool joinfromoutside = false;
	public bool updatefrominside = false;
	public int startgamenum = -1; // la thu tu cua premanhthu
	private bool isstartfornewgame = false; // 10s new start
	//
	public Table(int tableid){
		this.tableid = tableid;
		//
		playerontable = new PosonTableInfo[4];
		for(int i = 0 ; i < 4; i++){
			playerontable[i] = new PosonTableInfo();	
			licardobject[i] = new List<CardObject>();
		}
		inittable ();
	}
	
	/// <summary>
	/// The last matching seat wins; with no match it returns 0, the same as seat 0.
	/// </summary>
	public int getindexplayerme ()
	{
		int index = 0;
		for (int i = 0; i < playerontable.Length; i++) {
			if (ShareNetWork.player.userid == playerontable [i].getuserid ()) {
				index = i;
			}
		}
		return index;
	}
	
	public bool isshootable;
	public bool isnewshot;
	public bool iscueballat1pos;
	public int ranint;
	
	/// <summary>
	/// Sets isnewshot true, while resettable sets it false.
	/// </summary>
	public void inittable(){
		guigoitin5roi = false;
		joinfromoutside = false; //khi doi sang ban phai set lai false
		updatefrominside = false; // khi xuat hien tro lai tieu de bi den
		joinfromnewgame = false;
		//
		startgamenum = -1;
		// turn
		preturn = -1;
		curturn = -1;
		hitnum = 0; turnnum = 0;
		timeremain = -10;
		//luu event game
		lsteventgame.Clear();
		//
		for (int i = 0; i < 4; i++) {
			isuserroiban[i] = false;
			listPenalty[i] = 0;
		}
		isnewshot = true;
		isshootable = false;
		iscueballat1pos = false;
		isroiban = false;
		isroiban2 = false;
		tienthang = 0; // tien for win
		pretienthang = 0;
		iscountdown = false;
		timeremaincountdown = -1; // khong count down
		ranint = -1;
		for (int t = 0; t < 15; t++) {
			localSortBall[t] = 0;
		}
	}
	public void resettable(){
		joinfromnewgame = false;
		isnewshot = false;
		isshootable = false;
		iscueballat1pos = false;
		guigoitin5roi = false;
		joinfromoutside = false; //khi doi sang ban phai set lai false
		updatefrominside = false; // khi xuat hien tro lai tieu de bi den
		//
		startgamenum = -1;
		// turn
		timeremain = -10;
		
		// tienthang stays: the game-end winnings panel shows it; inittable clears it for the next game.
		iscountdown = false;
		timeremaincountdown = -1; // khong count down
		ranint = -1;
	}
	
	public float timeremain = 0;
	// luu event game
	public void addeventgame(EventGame eg){
		UnityEngine.Debug.Log ("Su kien:type=" + eg.getType () + "|unit=" + eg.getUnit ());
		bool iscoadd = false;
		//
		if(eg.getUnit() == EventGame.CHANGE_MONEY){
			iscoadd = true;
			for(int i = 0; i < 4 ;i++){ // update cho cac doi tuong trong ban
				if (eg.getStatus(i) != EventGame.USER_NOT_EFFECT) {
					UnityEngine.Debug.Log("-------------Update:"+ eg.getAmount(i)+":thanhtien:"+eg.getTotal(i));
					playerontable[i].player.money = eg.getTotal(i);
				}
			}
		}else if(eg.getUnit() == EventGame.CHANGE_LEVEL){
			for(int i = 0; i < 4 ;i++){ // update cho cac doi tuong trong ban
				if (eg.getStatus(i) != EventGame.USER_NOT_EFFECT) {
					UnityEngine.Debug.Log("-------------Update:"+ eg.getAmount(i)+":Level:"+eg.getTotal(i));
					if(ShareNetWork.player.table.posofcurplayer == i){
						iscoadd = true;
					}
				}
			}
		}else if(eg.getUnit() == EventGame.CHANGE_XP){
			for(int i = 0; i < 4 ;i++){ // update cho cac doi tuong trong ban
				if (eg.getStatus(i) != EventGame.USER_NOT_EFFECT) {
					UnityEngine.Debug.Log("-------------Update:"+ eg.getAmount(i)+":xp:"+eg.getTotal(i));
					playerontable[i].player.xp = eg.getTotal(i);
				}
			}
			iscoadd = true;
		}else if(eg.getUnit() == EventGame.CHANGE_DIAMOND){
			if(eg.getType() == EventGame.UP_LEVEL){
				for(int i = 0; i < 4 ;i++){ // update cho cac doi tuong trong ban
					if (eg.getStatus(i) != EventGame.USER_NOT_EFFECT) {
						UnityEngine.Debug.Log("-------------Update:"+ eg.getAmount(i)+":jewel:"+eg.getTotal(i));
						playerontable[i].player.jewel = eg.getTotal(i);
					}
				}
			}
		}else {
			if(eg.getUnit() == EventGame.CHANGE_SEO){
				UnityEngine.Debug.Log("DDDDDDDDDDDDDDDDDDDDDDDDDDDDDDDDDDDDDĐ");
			}
			iscoadd = true;
		}
		if (iscoadd) {
			lsteventgame.Add (eg);
		}
	}
	// remove
	public EventGame removeeventgame(){
		EventGame eg = null;
		if (lsteventgame.Count>0) {
			eg = lsteventgame[0];
			lsteventgame.RemoveAt(0);
		}
		return eg;
	}	
	
	
	public bool iscallamthanhjoinvaoban = false;
	public bool[] isupdateveplayer = new bool[4];
	//gui bi
	public int snbih;
	public int[] slocalbih;
	public int slocalballfirsttouch;
	public bool localfirstcontactinwall = false;
	public bool localnewballinhole = false;
	public bool localball0inhole = false;
	public int localnumberballinwall = 0;
	public int localballindownmiddlehole;
	public int localballinupmiddlehole;
	public double cuex;
	public double cuey;
	public double[] newarc;
	public double[] reconnewarc;
	public int[] newpos;
	public int[] reconnewpos;
	
	
	public int turnnum = 0;
	public int hitnum = 0;
	
	public int[] sinroll;
	// send ball
	public double[] sposx;
	public double[] sposy;
	//
	public int[] singame;
	public bool hasshoted = false;
	
	//backup
	public int[] sballinroll;
	//after shoot
	public int isaftershot = 0; // 0:beforeshot; 1:aftershot(wait sever data); 2: get server data(ball move)
	
	// roi ban
	public bool isroiban = false;
	public bool isroiban2 = false;
	public bool siscueball1pos = false;
	public bool shasshoted = false;
	// nhung cai nguoc lai
	public int[] sac;
	public int sdec;
	public int stn;
	public int stablestatus;
	public int scurturn;
	public int snextturn;
	public byte scardOpenEndTurn;
	public byte scardCloseEndTurn;
	public byte scardOpenStartTurn;
	public byte scardOpenExist;
	public byte[] sdataCardOpenEndTurn;
	public byte[] sdataCardCloseEndTurn;
	public byte[] sdataCardOpenStartTurn;
	public byte[] sdataCardOpenExist;
	public byte[] slistplayer;
	public byte[] slistpenalty;
	public bool[] snhbihplayer;
	// end send
	public byte[,] localListCardofPlayerRemain = new byte[4,19];
	public byte[,] localListCardofPlayerOpen = new byte[4,19];
	public byte[] localListCardofOpen = new byte[53];
	public byte scardpointer;
	public int sballinupmiddle;
	public int sballindownmiddle;
	//info
	public int suid;
	public int supos;
	public int sustatus;
	public long stienthang = 0;
	public List<EventGame> slsteventgame;
	
	// list event
	public List<EventGame> lsteventgame = new List<EventGame>();
	// convert danh sach card
	public void setCardPositionToLocal(){
		int pos1 = 0;
		int upos = 0;
		for (pos1 = 0; pos1 < 53; pos1++) {
			localListCardofOpen[pos1] = 0;
		}
		for(pos1 = 0 ; pos1 < 4;pos1++){
			upos = 0;
			// Only indexes 0 to 15 of each 19-wide row are cleared.
			for(int i = 0; i < 16; i++){
				localListCardofPlayerOpen[pos1,i] = 0;
				localListCardofPlayerRemain[pos1,i] = 0;
			}
			
		}
		//
		for (pos1 = 0; pos1 < 52; pos1++) {
			if (localCardPosition [pos1] == 1) {
				upos = 0;
			} else if (localCardPosition [pos1] == 2) {
				upos = 1;
			} else if (localCardPosition [pos1] == 3) {
				upos = 2;
			} else if (localCardPosition [pos1] == 4) {
				upos = 3;
			}
			
			// upos carries over from the previous card for other values, but it is only used for
			// values 1-4 and 9-12.
			if(localCardPosition [pos1] == 9){
				upos = 0;
			}else if(localCardPosition [pos1] == 10){
				upos = 1;
			}else if(localCardPosition [pos1] == 11){
				upos = 2;
			}else if(localCardPosition [pos1] == 12){
				upos = 3;
			}
			//
			
			if(localCardPosition [pos1] == 127){ // ban
				localListCardofOpen [0] ++;
				localListCardofOpen [localListCardofOpen [0]] = localCards [pos1];
			}
			if(localCardPosition [pos1] >=1 && localCardPosition [pos1] <= 4){
				localListCardofPlayerRemain [upos,0] ++;
				localListCardofPlayerRemain [upos,localListCardofPlayerRemain [upos,0]] = localCards [pos1];
			}else if(localCardPosition [pos1] >=9 && localCardPosition [pos1] <= 12){
				localListCardofPlayerOpen [upos,0] ++;
				localListCardofPlayerOpen [upos,localListCardofPlayerOpen [upos,0]] = localCards [pos1];
			}
		}
	}
	
	/// <summary>
	/// Counts cards whose position is pos+1; a seat outside 0-3 gives 0.
	/// </summary>
	public int getNumCardRemain(int pos){
		int num = 0;
		if (pos < 0 || pos > 3) {
			return num;
		}
		for (int i=0;i<52;i++) {
			if(localCardPosition[i] == pos+1){
				num ++;
			}
		}
		return num;
	}
	// tra ve co open quan bai pos
	public int getNumCardOpen(int pos){
		int num = 0;
		if (pos < 0 || pos > 3) {
			return num;
		}
		for (int i=0;i<52;i++) {
			if(localCardPosition[i] == pos+9){
				num ++;
			}
		}
		return num;
	}
	// lay bi tu card
	public byte getBallFromCard(byte card){
		byte ball = 0;
		// Four cards map to each ball: cards 0-3 give ball 1, card 13 gives ball 4.
		ball = (byte)(card / 4 + 1);
		return ball;
	}
	/// <summary>
	/// Returns the last index holding userid, or -1 when there is none or userid is not positive.
	/// </summary>
	public int setposbynickontable (int[] listUserids, int userid)
	{
		int rs = -1;
		for (int i = 0; i < listUserids.Length; i++) {
			if (listUserids [i] == userid && userid > 0) {
				rs = i;
			}
		}
		return rs;
	}
	public void RemovePlayerOnTable (int uPos, int uStatus, int uId)
	{
		// The local player's seat is never cleared here.
		if (uId != ShareNetWork.player.userid) {
			playerontable [uPos].player.setPlayerInfo (0, string.Empty, string.Empty, 0, 0,0, 0, 0, "ava_1");
			playerontable [uPos].setStatus (uStatus);
		}
	}
	public void SetXinRoiBan(int pos, bool value)
	{
		isuserroiban[pos] = value;
	}
	/// <summary>
	/// HAS_USER counts every seat with status above EMPTY_POS; any other type counts only exact
	/// status matches.
	/// </summary>
	public int getNumPlayerOnTable (int type)
	{
		int ret = 0;
		if (type != PosonTableInfo.HAS_USER) {
			for (int i = 0; i < playerontable.Length; i++) {
				if (playerontable [i].status == type)
					ret++;
			}
		} else {
			for (int i = 0; i < playerontable.Length; i++) {
				if (playerontable [i].status > PosonTableInfo.EMPTY_POS)
					ret++;
			}
		}
		return ret;
	}
}
}
