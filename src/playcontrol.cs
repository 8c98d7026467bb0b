/*
 * Drives the table screen of a card-and-ball game. It draws the four seats, animates dealing,
 * drawing, laying down and sending cards, shows per-event effects and money changes, and runs the
 * pre-game countdown. Most of the public methods near the bottom do not touch the scene
 * themselves: they append to private queues or raise flags, and Update drains those queues and
 * flags once per frame, starting coroutines for anything that must wait. Per-seat card state lives
 * on ShareNetWork.player.table, whose licardobject lists pair each card value with the GameObject
 * that shows it. Start and OnEnable size the cameras and draw the seats, and initvariable resets
 * per-game state; when the table reports a non-zero dealcard, Update rebuilds hands, open cards
 * and the draw pile from the table's snapshot arrays instead of animating a deal.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using socketplugin;
using gameplaysources;
using System;

/// <summary>
/// Implements four listener interfaces; its public methods are the entry points it receives game
/// and table updates on. Seat index 0..3 is used throughout to choose between the four numbered
/// copies of each grid, pivot and prefab.
/// </summary>
public class playcontrol : MonoBehaviour,guiListener,updatemoneyshopgameplayListener,xinroibancloseListener,doithudoigaytrongbanchoiListener
{
	/// <summary>
	/// Shown at most once per device: gettutorialhelpscreenshoot checks and then sets the
	/// PlayerPrefs key "tutorialhelpscreenshoot" before activating it.
	/// </summary>
	public UnityEngine.GameObject stutorialhelpscreenshoot;
	/// <summary>
	/// Shown from Start at most once per device, guarded by the PlayerPrefs key "tutorialhelpmenu".
	/// </summary>
	public UnityEngine.GameObject stutorialhelpmenu;
	/// <summary>
	/// The four cameras get orthographic sizes in Start that are divided by the NGUI root's x
	/// scale, so they keep their proportions to the UI when that scale changes.
	/// </summary>
	public UnityEngine.Camera cmerabongtrenban;
	public UnityEngine.Camera cmerabongduoiban;
	public UnityEngine.Camera cmerahitpoint;
	public UnityEngine.Camera cmerastick;

	public UnityEngine.GameObject rootngui;

	public UnityEngine.GameObject dialoghettienchoi;

	/// <summary>
	/// Each shadow sprite is resized to a square in Start from the same scale factor as the
	/// cameras.
	/// </summary>
	public UISprite[] shadowball;

	/// <summary>
	/// Batdau holds the countdown label and a start button that only the table master sees;
	/// Doinguoichoi is shown when exactly one user sits at the table; Trangthaidoitrongban is shown
	/// in OnEnable when the table status is CLOSE_FINISH_GAME and hidden as soon as a countdown
	/// tick runs.
	/// </summary>
	public UnityEngine.GameObject Batdau;
	public UnityEngine.GameObject Doinguoichoi;
	public UnityEngine.GameObject Trangthaidoitrongban;


	/// <summary>
	/// Activated when isbatdauxepbong is handled and the table's mcuoclo is above zero.
	/// </summary>
	public UnityEngine.GameObject starmuccuoclo;

	/// <summary>
	/// Shows the ball number held in ishowball by using it directly as the sprite name.
	/// </summary>
	public UnityEngine.GameObject sballmenu;
	public UnityEngine.GameObject sframelevelup;
	/// <summary>
	/// infotable is opened and closed only through callcloseinfotable, which toggles
	/// isopeninfotable; shopbaitable switches between a dealing layout (origin, 84x152) and a play
	/// layout (526,170, 48x87).
	/// </summary>
	public UnityEngine.GameObject infotable;
	public UnityEngine.GameObject shopbaitable;
	public UnityEngine.GameObject framecarobject;
	public UnityEngine.GameObject scardworld;
	public UILabel lbinfotable;
	public UILabel lbcuocla;
	public UILabel lbcuoclo;
	public UILabel lbtienthang;
	public UILabel lbtitlecountdownbatdau;

	/// <summary>
	/// spritable's sprite is chosen from spritesTable by bigroomid in drawtable; the array needs at
	/// least bigroomid+1 entries.
	/// </summary>
	public UI2DSprite spritable;
	public UISprite sinfotable;
	public UIAtlas atltable01;
	public UIAtlas atltable02;
	public UIAtlas atltable03;
	public UIAtlas atltable04;	
	public Sprite[] spritesTable;
	/// <summary>
	/// Four seat roots. Their children are looked up by path, e.g. "scoins/lbcoins",
	/// "sseo/sseo2/sstatusseo2" and "eventgameplayer0N/..." where N is seat+1, so renaming a child
	/// in the scene breaks those lookups.
	/// </summary>
	public UnityEngine.GameObject[] arrplayer;
	/// <summary>
	/// Prefabs for one digit, separator or sign sprite; a row of them is built in the per-seat
	/// money and XP grids below.
	/// </summary>
	public UnityEngine.GameObject seatenmoney;
	public UnityEngine.GameObject seatenxp;
	public UnityEngine.GameObject grideatenmoneyplayer01;
	public UnityEngine.GameObject grideatenmoneyplayer02;
	public UnityEngine.GameObject grideatenmoneyplayer03;
	public UnityEngine.GameObject grideatenmoneyplayer04;
	
	public UnityEngine.GameObject grideatenxpplayer01;
	public UnityEngine.GameObject grideatenxpplayer02;
	public UnityEngine.GameObject grideatenxpplayer03;
	public UnityEngine.GameObject grideatenxpplayer04;
	/// <summary>
	/// World-space targets for the four first-shot cards flown in when a game starts with dealcard
	/// equal to zero.
	/// </summary>
	public UnityEngine.GameObject pivotcardworldturn1;
	public UnityEngine.GameObject pivotcardworldturn2;
	public UnityEngine.GameObject pivotcardworldturn3;
	public UnityEngine.GameObject pivotcardworldturn4;

	/// <summary>
	/// Hand anchors. Cards dealt or drawn to a seat fly to this x plus 0.06 per card already
	/// counted for that seat; seats 0 and 3 add the offset, seats 1 and 2 subtract it.
	/// </summary>
	public UnityEngine.GameObject pivotcardworldchiabaip1;
	public UnityEngine.GameObject pivotcardworldchiabaip2;
	public UnityEngine.GameObject pivotcardworldchiabaip3;
	public UnityEngine.GameObject pivotcardworldchiabaip4;
	/// <summary>
	/// Anchors for cards moved into a seat's open area; here seats 0 and 3 subtract 0.06 per card
	/// and seats 1 and 2 add it.
	/// </summary>
	public UnityEngine.GameObject pivotcardhap1;
	public UnityEngine.GameObject pivotcardhap2;
	public UnityEngine.GameObject pivotcardhap3;
	public UnityEngine.GameObject pivotcardhap4;
	public UnityEngine.GameObject pivotcardbocdaco;
	/// <summary>
	/// Per-seat hand grids and the prefab instantiated into each; callsortcard and the dealing
	/// coroutines replace flying cards with instances of these.
	/// </summary>
	public UnityEngine.GameObject gridconlaiplayer01;
	public UnityEngine.GameObject gridconlaiplayer02;
	public UnityEngine.GameObject gridconlaiplayer03;
	public UnityEngine.GameObject gridconlaiplayer04;
	public UnityEngine.GameObject cardconlaiplayer01;
	public UnityEngine.GameObject cardconlaiplayer02;
	public UnityEngine.GameObject cardconlaiplayer03;
	public UnityEngine.GameObject cardconlaiplayer04;
	/// <summary>
	/// Per-seat grids for cards moved out of the hand; callsortcardhabai empties and refills them.
	/// </summary>
	public UnityEngine.GameObject gridcardhaplayer01;
	public UnityEngine.GameObject gridcardhaplayer02;
	public UnityEngine.GameObject gridcardhaplayer03;
	public UnityEngine.GameObject gridcardhaplayer04;
	public UnityEngine.GameObject cardhaplayer01;
	public UnityEngine.GameObject cardhaplayer02;
	public UnityEngine.GameObject cardhaplayer03;
	public UnityEngine.GameObject cardhaplayer04;
	
	/// <summary>
	/// Grid for cards shown by bobaibocdaco, and the prefab for each entry; resettrangthaiban
	/// empties it.
	/// </summary>
	public UnityEngine.GameObject gridcardbocdaco;
	public UnityEngine.GameObject cardbocdaco;

	/// <summary>
	/// Hint hands: Update shows the stick hint 5 s and the guideline hint 8 s after they are armed.
	/// </summary>
	public UnityEngine.GameObject sHandHelpGuideline;
	public UnityEngine.GameObject sHandHelpStickbar;

	/// <summary>
	/// Queue filled by habai and drained in order by Update; each entry names cards and the seat
	/// that owns each one. initvariable replaces it with a new list rather than clearing it.
	/// </summary>
	private List<BaiHaGiaoDien> libaiha=new List<BaiHaGiaoDien>();
	/// <summary>
	/// Queue filled by guibai; Update drains it with exactly the same card search and motion as
	/// libaiha.
	/// </summary>
	private List<BaiHaGiaoDien> libaigui=new List<BaiHaGiaoDien>();
	/// <summary>
	/// Queue filled by bocbai; each entry's cards are created at the shared spawn point and flown
	/// to the owning seat's hand.
	/// </summary>
	private List<BaiHaGiaoDien>  libaiboc=new List<BaiHaGiaoDien>();
	/// <summary>
	/// Queue filled by bobaibocdaco; each entry is just the card-value array, and every value in it
	/// becomes one flying card.
	/// </summary>
	private List<int[]>  libobaibocdaco=new List<int[]>();
	/// <summary>
	/// Four first-shot cards, one slot per seat; a slot stays null when that seat's
	/// localCardForFirstShot value is 127 or more.
	/// </summary>
	private UnityEngine.GameObject[] arrlabaixemaidanhtruoc;
	
	/// <summary>
	/// Per-seat count of hand cards sent so far, read when a dealt card's target x is computed and
	/// decremented (never below 0) when a card leaves the hand in callhabai.
	/// </summary>
	private int[] numsobaichiachotungnguoiplayer=new int[4];
	/// <summary>
	/// Per-seat count of cards moved to the open area; raised in callhabai and zeroed in
	/// initvariable.
	/// </summary>
	private int[] numsobaihaplayer=new int[4];
	/// <summary>
	/// 0 until the first countdown tick of a game shows the Batdau panel, 1 afterwards; reset to 0
	/// when the countdown has ended.
	/// </summary>
	private int icountdowntimestartgame=0;
	/// <summary>
	/// Ball value to show on sballmenu; -1 after initvariable.
	/// </summary>
	private int ishowball=-1;
	/// <summary>
	/// Time of the last countdown tick; the countdown advances only when more than one second has
	/// passed since it.
	/// </summary>
	private float timestartcountdown;
	/// <summary>
	/// Seat indexes queued by seo; Update refreshes each seat's penalty markers.
	/// </summary>
	private List<int> livitringuoibiseo=new List<int>();
	/// <summary>
	/// Values queued by xulymyball; -1 lowers every raised card, any other value also raises the
	/// matching cards in the local player's hand when it is their turn.
	/// </summary>
	private List<int> liballmovestick=new List<int>();
	/// <summary>
	/// Animators of hand cards currently raised; their GameObject tag holds the seat as "0".."3"
	/// and selects which lowering animation to play.
	/// </summary>
	private List<Animator> libainhoconlainhocao=new List<Animator>();
	/// <summary>
	/// Dealing coroutines started in Update, kept so the reconnect branch can stop them before
	/// rebuilding the hands.
	/// </summary>
	private List<IEnumerator> lienumerator=new List<IEnumerator>();
	/// <summary>
	/// Running start delay for the animated deal: 0.2 s more per dealt card.
	/// </summary>
	private float timedelaychiabaichonguoichhoi=0;
	/// <summary>
	/// Raised by calldisableeffecteventgame when its overlay is hidden; Update then redraws every
	/// seat whose status has become EMPTY_POS.
	/// </summary>
	private bool isfisnisheffectroiban=false;
	/// <summary>
	/// Public static flag set from outside; Update refreshes only the local player's coin label and
	/// clears it.
	/// </summary>
	public static bool isupdatemoneyme=false;
	/// <summary>
	/// Latch so the start-of-game handling for guigoitin5roi runs once per game; initvariable
	/// clears it and the animated deal in Update requires it.
	/// </summary>
	private bool isnhangoi5roi=false;
	/// <summary>
	/// Static hint flags are shared by every instance and can be set from other classes; Update
	/// turns the request flags into timestamps and the close flags into hiding the hint objects.
	/// </summary>
	public static bool ishelphandguideline=false;
	private bool isresetdulieuchuyensangvanmoi=false;
	private bool isxulyeventgame=false;
	/// <summary>
	/// Deal state: 0 idle, 1 set by calllatbaisaukhichiaxongxemaiditruoc to ask Update for the
	/// animated deal, 2 set by the reconnect rebuild so a later first-shot sequence cannot restart
	/// the deal.
	/// </summary>
	private int ischiabaichocacnguoichoi=0;
	/// <summary>
	/// Latch so the post-countdown hiding runs once per ended countdown.
	/// </summary>
	private bool isdungcountdown=false;
	private bool isbatdauxepbong=false;
	private bool isopeninfotable=false;
	private bool isxulyshowball=false;
	private bool isthieutienchoivantientheo=false;
	public static bool isclosehelphandguideline=false;
	public static bool ishelphandstickbar=false;
	public static bool isclosehelphandstickbar=false;
	public static bool iscancallhelpstickbar=true;
	private static bool iscallhelpguideline=false;
	private static bool iscallhelpstickbar=false;
	public static bool isupdatemoneyshop=false;
	/// <summary>
	/// Running delay shared by the events started in one Update pass; each xulyeventgame adds its
	/// own duration to it before its first yield.
	/// </summary>
	private float timewaitevent;
	private float last_timehelpguideline;
	private float last_timehelpsticbar;

	/// <summary>
	/// Number of dealt cards still in flight; raised at the start of each dealing coroutine and
	/// lowered, never below 0, when the card lands or its animation fails.
	/// </summary>
	private int numberchiabaichotungnguoi=0;
	private bool isdangchibaichocacnguoichoi=false;

	private object objlockresetbanvagoi5ve=new object();
	/// <summary>
	/// Held by the dealing coroutine around its whole run and by the reconnect rebuild in Update.
	/// </summary>
	private object objlockchiabairecon=new object();



	private void Start()
	{

		// The help menu tutorial appears only when the player is not joining mid-game, has never
		// seen it on this device, and ShareNetWork.isshowtutorialhelp is off; the key is written
		// before the overlay is shown.
		if(ShareNetWork.player.table.tablestatus!=Table.CLOSE_IN_GAME && PlayerPrefs.GetInt("tutorialhelpmenu",0) == 0  && !ShareNetWork.isshowtutorialhelp)
		{
			PlayerPrefs.SetInt("tutorialhelpmenu",1);
			stutorialhelpmenu.SetActive(true);
		}
		// The same factor divided by the root's x scale feeds every size below, so the hit-point
		// and ball cameras always get 8/1.8 (about 4.4) times the stick camera's size, and the
		// shadows are that factor times 48, truncated to int.
		float scale=rootngui.transform.localScale.x;

		float heightscreentoworld=0.002777778f;
		cmerahitpoint.orthographicSize = heightscreentoworld*8/scale;
		cmerabongduoiban.orthographicSize = cmerabongtrenban.orthographicSize = heightscreentoworld*8/scale;
		cmerastick.orthographicSize = heightscreentoworld * 1.8f/scale;
		int sA=(int)(heightscreentoworld * 48/scale);
		for (int i=0; i<shadowball.Length; i++)
		{
			shadowball[i].SetDimensions(sA, sA);
		}

		// Starts loading cached data through the scene's PoolAPI; OnDoneLoadDataCacheSkinny
		// receives the result later.
		PoolAPI pool = FindObjectOfType<PoolAPI>();
		pool.ExecuteSkinny( OnDoneLoadDataCacheSkinny , null);

		// The info panel is treated as open here, so the first callcloseinfotable closes it.
		isopeninfotable=true;	
		isdangchibaichocacnguoichoi=false;

		// initvariable must run before drawtable and before the first Update so the flags and
		// queues start empty.
		initvariable();
		drawtable();
	}

	/// <summary>
	/// Picks the table art for bigroomid 0 to 3; any other id leaves the sprite unchanged, and any
	/// exception (for example a spritesTable too short for the id) is swallowed.
	/// </summary>
	private void drawtable()
	{
		try {
			if (ShareNetWork.player.bigroomid==0){
				spritable.sprite2D = spritesTable[0];

				
				
			}else if (ShareNetWork.player.bigroomid==1){

				spritable.sprite2D = spritesTable[1];


			}else if (ShareNetWork.player.bigroomid==2){

				spritable.sprite2D = spritesTable[2];

			}else if (ShareNetWork.player.bigroomid==3){
				
				spritable.sprite2D = spritesTable[3];
				
			}
		}catch(Exception e)
		{
			
		}

	}
	/// <summary>
	/// Resets flags, counters and queues for a new game; it destroys no scene objects, which
	/// resettrangthaiban does. Called from Start, from the reconnect branch of Update and from
	/// xulyketthucvandau.
	/// </summary>
	public void initvariable()
	{
		iscancallhelpstickbar=true;
		isclosehelphandguideline=false;
		isclosehelphandstickbar=false;
		ishelphandguideline=false;
		iscallhelpguideline=false;
		iscallhelpstickbar=false;
		ishelphandstickbar=false;
		isfisnisheffectroiban=false;
		isthieutienchoivantientheo=false;
		isnhangoi5roi=false;
		isnhangoi5roi=false;
		isxulyshowball=false;
		ischiabaichocacnguoichoi=0;
		isxulyeventgame=false;
		isupdatemoneyshop=false;
		icountdowntimestartgame = 0;
		// Restarting the tick clock here makes the next countdown tick wait a full second.
		timestartcountdown = Time.time;
		isresetdulieuchuyensangvanmoi = false;
		isdungcountdown = false;
		isbatdauxepbong=false;
		
		
		numsobaichiachotungnguoiplayer[0]=0;
		numsobaichiachotungnguoiplayer[1]=0;
		numsobaichiachotungnguoiplayer[2]=0;
		numsobaichiachotungnguoiplayer[3]=0;
		
		numsobaihaplayer[0]=0;
		numsobaihaplayer[1]=0;
		numsobaihaplayer[2]=0;
		numsobaihaplayer[3]=0;

		numberchiabaichotungnguoi=0;
		
		ishowball=-1;
		
		libainhoconlainhocao.Clear();
		libaiha=new List<BaiHaGiaoDien>();
		libaigui.Clear();
		libaiboc.Clear();
		libobaibocdaco.Clear();
		livitringuoibiseo.Clear();
		liballmovestick.Clear();
		
	}
	/// <summary>
	/// Registers this component with the GUI and messenger listeners on every enable, then draws
	/// the table labels and all seats from the current table state.
	/// </summary>
	private void OnEnable() 
	{ 
		// Keeps the screen awake while the table is shown.
		Screen.sleepTimeout=SleepTimeout.NeverSleep; 		
		ShareGamesources.callgui.callsetGuiListener(this);
		ShareNetWork.session.itsMessenger.setXinRoiBanCloseListener(this);
		ShareNetWork.session.itsMessenger.setUpdateMoneygameplayListener(this);
		ShareNetWork.session.itsMessenger.setDoithuDoigayListener(this);

		// Room badge per table bigroomid; other values keep the badge's current sprite.
		if(ShareNetWork.player.table.bigroomid==0)
		{
			sinfotable.spriteName="run_0009_Layer-2";
		}else if(ShareNetWork.player.table.bigroomid==1)
		{
			sinfotable.spriteName="run_0006_star-student";
		}else if(ShareNetWork.player.table.bigroomid==2)
		{
			sinfotable.spriteName="run_0007_ALC-crown";
		}else if(ShareNetWork.player.table.bigroomid==3)
		{
			sinfotable.spriteName="run_0008_VIP";
		}
		// Room and table numbers are shown one-based. The second stake label multiplies mcuoclo by
		// mcuocla, e.g. mcuocla 500 and mcuoclo 3 show Provider.toShortString(1500).
		lbinfotable.text="P."+(ShareNetWork.player.roomid + 1)+" B\u00e0n "+(ShareNetWork.player.table.tableid + 1);
		lbcuocla.text="L\u00e1: "+Provider.toShortString(ShareNetWork.player.table.mcuocla);
		lbcuoclo.text="L\u1ed7: "+Provider.toShortString(ShareNetWork.player.table.mcuoclo*ShareNetWork.player.table.mcuocla);
		lbtienthang.text="Ti\u1ec1n th\u1eafng: "+Provider.toShortString(ShareNetWork.player.table.tienthang);
		// Seats are drawn under ObjectLock.objlockplayer, the same lock Update takes around every
		// drawplayer call.
		lock(ObjectLock.objlockplayer)
		{
			for (int i=0; i<ShareNetWork.player.table.playerontable.Length; i++)
			{
				drawplayer(i);
			}
		}
		// At CLOSE_FINISH_GAME the waiting panel is shown and the start and wait-for-players
		// panels are hidden; in other states only the waiting panel is hidden.
		if(ShareNetWork.player.table.tablestatus==Table.CLOSE_FINISH_GAME)
		{
			Trangthaidoitrongban.SetActive(true);	
			Batdau.SetActive(false);
			Doinguoichoi.SetActive(false);
		}else
		{
			Trangthaidoitrongban.SetActive(false);	
		}
	}
	/// <summary>
	/// On pause the session is flagged and its UDP link is dropped; on resume only the flag is
	/// cleared, so the link is not reopened here.
	/// </summary>
	private void OnApplicationPause(bool pauseStatus)
	{
		if(pauseStatus){
			if(ShareNetWork.session!=null){
				ShareNetWork.session.ispause=true;
				ShareNetWork.session.disconnectUDP();
			}
		}else
		{
			if(ShareNetWork.session!=null){
				ShareNetWork.session.ispause=false;
			}
		}
	}
	/// <summary>
	/// Refreshes only the winnings label from the table's tienthang.
	/// </summary>
	public void drawupdatetienthang()
	{
		lbtienthang.text="Ti\u1ec1n th\u1eafng: "+Provider.toShortString(ShareNetWork.player.table.tienthang);
	}

	/// <summary>
	/// Replaces ShareGamesources.skinnyData with every element of the JSON node in the first result
	/// slot.
	/// </summary>
	private void OnDoneLoadDataCacheSkinny(System.Collections.ArrayList result) {
		ShareGamesources.skinnyData.Clear ();

		SimpleJSON.JSONNode java = result [0] as SimpleJSON.JSONNode;
		for (int i = 0; i < java.Count; i++) {
			ShareGamesources.skinnyData.Add(java[i]);
		}
	}

	/// <summary>
	/// Loads an avatar through CacheAvataFriend with the nick and no avatar string, waits for it,
	/// and wraps the texture in a sprite covering the whole texture with its pivot at the
	/// bottom-left corner.
	/// </summary>
	private IEnumerator LoadAvataFB(int userid,string nick,UI2DSprite spriteAvata) { 
		CoroutineWithData cd =new CoroutineWithData (this,CacheAvataFriend.GetAvata(userid,nick,string.Empty));
		yield return cd.coroutine;
		Texture2D result = cd.result as Texture2D;	
		spriteAvata.sprite2D=Sprite.Create(result,new Rect(0f,0f, result.width,result.height),Vector2.zero);
	}
	/// <summary>
	/// Same as LoadAvataFB but passes the avatar string and an empty nick.
	/// </summary>
	private IEnumerator LoadAvataGuestAndAcc(int userid,string nick,string avatar,UI2DSprite spriteAvata ) {
		CoroutineWithData cd =new CoroutineWithData (this,CacheAvataFriend.GetAvata(userid,string.Empty,avatar));
		yield return cd.coroutine;
		Texture2D result = cd.result as Texture2D;	
		spriteAvata.sprite2D=Sprite.Create(result,new Rect(0f,0f, result.width,result.height),Vector2.zero);
	}
	/// <summary>
	/// Redraws one seat from the table state: clears its open-card grid, destroys its hand card
	/// objects, resets its markers and overlays, reloads the avatar and fills name, coins and
	/// penalty slots.
	/// </summary>
	private void drawplayer(int i)
	{
		// The open-card grid is emptied even when the seat is then hidden.
		if(i==0)
		{
			foreach (Transform n in gridcardhaplayer01.transform)
			{
				Destroy(n.gameObject);
			}	
		}else if(i==1)
		{
			foreach (Transform n in gridcardhaplayer02.transform)
			{
				Destroy(n.gameObject);
			}	
		} else if(i==2)
		{
			foreach (Transform n in gridcardhaplayer03.transform)
			{
				Destroy(n.gameObject);
			}	
		} else if(i==3)
		{
			foreach (Transform n in gridcardhaplayer04.transform)
			{
				Destroy(n.gameObject);
			}	
		}
		
		// A seat is drawn only when it has a positive user id and a status other than EMPTY_POS;
		// otherwise it is hidden.
		if((ShareNetWork.player.table.playerontable[i].player.userid>0)&&ShareNetWork.player.table.playerontable[i].status!=PosonTableInfo.EMPTY_POS)
		{
			// Greyed when the game is in progress and the seat is waiting or has lost, or when the
			// seat's money is below 20 times mcuocla: with mcuocla 500 the limit is 10000, so 9999
			// is grey and 10000 is white.
			if((ShareNetWork.player.table.tablestatus==Table.CLOSE_IN_GAME && (ShareNetWork.player.table.playerontable[i].status==PosonTableInfo.HAS_USER_WAIT || ShareNetWork.player.table.playerontable[i].status==PosonTableInfo.HAS_USER_LOSEN))
			   || ShareNetWork.player.table.playerontable[i].player.money<ShareNetWork.player.table.mcuocla*20)
			{
				arrplayer[i].transform.Find("savatar").gameObject.GetComponent<UI2DSprite>().color=Color.gray;
				arrplayer[i].transform.Find("sbgname").gameObject.GetComponent<UISprite>().color=Color.gray;
				arrplayer[i].transform.Find("sbgname/lbname").gameObject.GetComponent<UILabel>().color=Color.gray;
				arrplayer[i].transform.Find("scoins").gameObject.GetComponent<UISprite>().color=Color.gray;
				arrplayer[i].transform.Find("scoins/lbcoins").gameObject.GetComponent<UILabel>().color=Color.gray;
			}else
			{
				arrplayer[i].transform.Find("savatar").gameObject.GetComponent<UI2DSprite>().color=Color.white;
				arrplayer[i].transform.Find("sbgname").gameObject.GetComponent<UISprite>().color=Color.white;
				arrplayer[i].transform.Find("sbgname/lbname").gameObject.GetComponent<UILabel>().color=Color.white;
				arrplayer[i].transform.Find("scoins").gameObject.GetComponent<UISprite>().color=Color.white;
				arrplayer[i].transform.Find("scoins/lbcoins").gameObject.GetComponent<UILabel>().color=Color.white;

			}
			arrplayer[i].SetActive(true);
			// Destroys the seat's hand card objects and empties its licardobject list, so
			// redrawing a seat mid-game removes its hand from the screen.
			for(int j=0;j<ShareNetWork.player.table.licardobject[i].Count;j++)
			{
				if( ShareNetWork.player.table.licardobject[i][j].scard!=null)
				{
					Destroy(ShareNetWork.player.table.licardobject[i][j].scard);
				}
			}
			ShareNetWork.player.table.licardobject[i].Clear();
			// Clears the penalty markers and hides the end-of-game overlays before showing the
			// seat.
			updatesoseonguoichoi(i);
			updatetrangthaiketthucvandau(i);

			// ilogin equal to 2 loads the avatar by nick; any other value loads it by the avatar
			// string.
			if (ShareNetWork.player.table.playerontable[i].player.ilogin==2)
			{
				StartCoroutine( LoadAvataFB(ShareNetWork.player.table.playerontable[i].player.userid,ShareNetWork.player.table.playerontable[i].player.nick, arrplayer[i].transform.Find("savatar").gameObject.GetComponent<UI2DSprite>()  ) ); 

			}else
			{
				StartCoroutine( LoadAvataGuestAndAcc(ShareNetWork.player.table.playerontable[i].player.userid,ShareNetWork.player.table.playerontable[i].player.nick,ShareNetWork.player.table.playerontable[i].player.avatar, arrplayer[i].transform.Find("savatar").gameObject.GetComponent<UI2DSprite>() )); 
			}

	
			// The local player's name plate gets the "nut xanh" sprite and every other seat "nut
			// do".
			if(ShareNetWork.player.table.playerontable[i].player.userid==ShareNetWork.player.userid)
			{
				arrplayer[i].transform.Find("sbgname").GetComponent<UISprite>().spriteName= "nut xanh";	
			}else
			{
				arrplayer[i].transform.Find("sbgname").GetComponent<UISprite>().spriteName= "nut do";	
			}
			// The name is passed through Provider.xulyten with 8 and the coins through
			// Provider.toShortString.
			arrplayer[i].transform.Find("sbgname/lbname").GetComponent<UILabel>().text=Provider.xulyten(ShareNetWork.player.table.playerontable[i].player.name,8);
			arrplayer[i].transform.Find("scoins/lbcoins").GetComponent<UILabel>().text=Provider.toShortString(ShareNetWork.player.table.playerontable[i].player.money);


			// Penalty slots are shown only for seats with status HAS_USER_PLAYING. soseo 2 enables
			// the second slot and 3 the second and third; listPenalty 1, 2 or 3 marks that many
			// slots from the first; other values mark none.
			if(ShareNetWork.player.table.playerontable[i].status==PosonTableInfo.HAS_USER_PLAYING)
			{
				arrplayer[i].transform.Find("sseo").gameObject.SetActive(true);
				
				if(ShareNetWork.player.table.soseo==2)
				{
					arrplayer[i].transform.Find("sseo/sseo2").gameObject.SetActive(true);
				}else if(ShareNetWork.player.table.soseo==3)
				{
					arrplayer[i].transform.Find("sseo/sseo2").gameObject.SetActive(true);	
					arrplayer[i].transform.Find("sseo/sseo3").gameObject.SetActive(true);	
				}
				
				if(ShareNetWork.player.table.listPenalty[i]==1)
				{
					arrplayer[i].transform.Find("sseo/sstatusseo").gameObject.SetActive(true);
				}else if(ShareNetWork.player.table.listPenalty[i]==2)
				{
					arrplayer[i].transform.Find("sseo/sstatusseo").gameObject.SetActive(true);	
					arrplayer[i].transform.Find("sseo/sseo2/sstatusseo2").gameObject.SetActive(true);		
					
				}else if(ShareNetWork.player.table.listPenalty[i]==3)
				{
					arrplayer[i].transform.Find("sseo/sstatusseo").gameObject.SetActive(true);	
					arrplayer[i].transform.Find("sseo/sseo2/sstatusseo2").gameObject.SetActive(true);		
					arrplayer[i].transform.Find("sseo/sseo3/sstatusseo3").gameObject.SetActive(true);		
				}
			}else
			{
				arrplayer[i].transform.Find("sseo").gameObject.SetActive(false);
			}
		}else
		{
			// Empty or unowned seats are hidden; the log line only records ids and the seat
			// status.
			Debug.Log(ShareNetWork.player.userid+" "+ShareNetWork.player.table.playerontable[i].player.userid+"sssssssssssssssssssssssssssssssssssssssssssssssss = "+ShareNetWork.player.table.playerontable[i].status);
			arrplayer[i].SetActive(false);
		}
	}
	
	/// <summary>
	/// The penalty slot block of drawplayer on its own; used for every seat when the first-shot
	/// cards are laid out so the slots match the new game's soseo.
	/// </summary>
	private void drawseoplayer(int i)
	{
		if(ShareNetWork.player.table.playerontable[i].status==PosonTableInfo.HAS_USER_PLAYING)
		{
			arrplayer[i].transform.Find("sseo").gameObject.SetActive(true);
			
			if(ShareNetWork.player.table.soseo==2)
			{
				arrplayer[i].transform.Find("sseo/sseo2").gameObject.SetActive(true);
			}else if(ShareNetWork.player.table.soseo==3)
			{
				arrplayer[i].transform.Find("sseo/sseo2").gameObject.SetActive(true);	
				arrplayer[i].transform.Find("sseo/sseo3").gameObject.SetActive(true);	
			}
			
			if(ShareNetWork.player.table.listPenalty[i]==1)
			{
				arrplayer[i].transform.Find("sseo/sstatusseo").gameObject.SetActive(true);
			}else if(ShareNetWork.player.table.listPenalty[i]==2)
			{
				arrplayer[i].transform.Find("sseo/sstatusseo").gameObject.SetActive(true);	
				arrplayer[i].transform.Find("sseo/sseo2/sstatusseo2").gameObject.SetActive(true);		
				
			}else if(ShareNetWork.player.table.listPenalty[i]==3)
			{
				arrplayer[i].transform.Find("sseo/sstatusseo").gameObject.SetActive(true);	
				arrplayer[i].transform.Find("sseo/sseo2/sstatusseo2").gameObject.SetActive(true);		
				arrplayer[i].transform.Find("sseo/sseo3/sstatusseo3").gameObject.SetActive(true);		
			}
		}else
		{
			arrplayer[i].transform.Find("sseo").gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// A toggle despite its name: it plays the close animation when the panel is open and the open
	/// animation when it is closed, and flips isopeninfotable; it also queues sound 10 each time.
	/// </summary>
	public void callcloseinfotable()
	{
		MainListAudio.numsound.Add(10);
		if(isopeninfotable)
		{
			isopeninfotable=false;
			infotable.GetComponent<Animator>().Play("anicloseinfotable");							
		}else
		{
			isopeninfotable=true;
			infotable.GetComponent<Animator>().Play("aniopeninfotable");			
		}
	}



	private IEnumerator callchiabaixemaiditruoc(GameObject labaixemaidanhtruoc,Vector3 position,float timewait)
	{
		yield return new WaitForSeconds(timewait);
		iTween.MoveTo(labaixemaidanhtruoc,position,0.75f);
		yield return new WaitForSeconds(0.5f);
	}
	/// <summary>
	/// Runs after the first-shot cards have been flown out: waits for them, flips each to its
	/// value, names the seat with the highest value, then removes the cards and asks Update to
	/// start the deal.
	/// </summary>
	private IEnumerator calllatbaisaukhichiaxongxemaiditruoc(int numberplayer)
	{
		// The wait is 0.9 s for two cards, 1.4 s for three and 1.9 s for any other count; with
		// four cards the last flight ends at 1.6 s, so the flip starts 0.3 s after it.
		if(numberplayer==2)
		{
			yield return new WaitForSeconds(0.9f);	
		}else if(numberplayer==3)
		{
			yield return new WaitForSeconds(1.4f);	
		}else
		{
			yield return new WaitForSeconds(1.9f);	
		}

		// Each present card's sprite animation is refilled with the face for its seat's
		// localCardForFirstShot value and played.
		for(int i=0;i<arrlabaixemaidanhtruoc.Length;i++)
		{
			if(arrlabaixemaidanhtruoc[i]!=null)
			{
				UISpriteAnimation animation = arrlabaixemaidanhtruoc[i].GetComponent<UISpriteAnimation>();
				animation.mSpriteNames.Clear();
				ShareGamesources.addanimationcard(animation,ShareGamesources.getnametexturecard(ShareNetWork.player.table.localCardForFirstShot[i]));
				animation.Play();  
				MainListAudio.numsound.Add(22);
			}
		}
		yield return new WaitForSeconds(0.5f);
		// Seat with the largest value below 127 wins; ties keep the lower seat because the
		// comparison is strict. For values [40, 130, 12, 51] seat 1 is skipped and seat 3 wins
		// with 51; when no value qualifies, numturn stays 0.
		int numturn=0;
		int maxcard=0;
		for(int i=0;i<ShareNetWork.player.table.localCardForFirstShot.Length;i++)
		{
			if(ShareNetWork.player.table.localCardForFirstShot[i]<127 && maxcard<ShareNetWork.player.table.localCardForFirstShot[i])
			{
				maxcard=ShareNetWork.player.table.localCardForFirstShot[i];
				numturn=i;
			}
		}
		// The message and its open flag are picked up by MessageGameplayControl; the cards stay on
		// screen two more seconds.
		MessageGameplayControl.messagetext=LanguageGameplay.nguoichoidanhluotdau(ShareNetWork.gamelanguage,Provider.xulyten(ShareNetWork.player.table.playerontable[numturn].player.name,8));
		MessageGameplayControl.iscallopenmessage=true;
		
		yield return new WaitForSeconds(2);
		for(int i=0;i<arrlabaixemaidanhtruoc.Length;i++)
		{
			if(arrlabaixemaidanhtruoc[i]!=null)
			{
				Destroy(arrlabaixemaidanhtruoc[i]);
			}
		}
		// Only moves the deal state from 0 to 1; a reconnect rebuild that already set 2 keeps
		// Update from dealing again.
		if(ischiabaichocacnguoichoi==0)
		{
			ischiabaichocacnguoichoi=1;
		}

	}
	/// <summary>
	/// Queues the dealing sound after a delay, so sounds can be staggered to match the first-shot
	/// flights.
	/// </summary>
	private IEnumerator callamthanhchiabai(float time)
	{
		yield return new WaitForSeconds(time);
		MainListAudio.numsound.Add(14);
	}
	/// <summary>
	/// Final step of the animated deal: puts the shoe sprite into play layout, flips every card in
	/// the local player's hand, then one second later sorts it and clears
	/// isdangchibaichocacnguoichoi.
	/// </summary>
	private IEnumerator callketthucchiabai(float timewait)
	{
		yield return new WaitForSeconds(timewait);	

		shopbaitable.transform.localPosition=new Vector3(526,170,0);
		shopbaitable.GetComponent<UISprite>().SetDimensions(48, 87);
		// Only the local player's cards are flipped; getindexplayerme is expected to return a
		// valid seat here.
		int index=ShareNetWork.player.table.getindexplayerme();
		for(int i=0;i<ShareNetWork.player.table.licardobject[index].Count;i++)
		{	
			UISpriteAnimation animation = ShareNetWork.player.table.licardobject[index][i].scard.transform.Find("scardngua").GetComponent<UISpriteAnimation>();
			animation.mSpriteNames.Clear();
			ShareGamesources.addanimationcard(animation,ShareGamesources.getnametexturecard(ShareNetWork.player.table.licardobject[index][i].icard));
			animation.Play(); 
			MainListAudio.numsound.Add(22);
		}
		yield return new WaitForSeconds(1f);
		callsortcard(index);
		isdangchibaichocacnguoichoi=false;
	}

	/// <summary>
	/// Sorts a seat's CardObject list by icard ascending and rebuilds its hand grid with face-up
	/// instances in that order.
	/// </summary>
	private void callsortcard(int index)
	{
		// Pairwise exchange sort: for [7,3,5], j=0 swaps 3 in ([3,7,5]); j=1 swaps 5 and 7 giving
		// [3,5,7]. Equal values keep their relative order only when no later smaller value forces
		// a swap.
		for (int j = 0; j <ShareNetWork.player.table.licardobject[index].Count; j++)
		{
			for (int x = j + 1; x < ShareNetWork.player.table.licardobject[index].Count; x++)
			{
				if (ShareNetWork.player.table.licardobject[index][x].icard < ShareNetWork.player.table.licardobject[index][j].icard)
				{
					CardObject tg = ShareNetWork.player.table.licardobject[index][j];
					ShareNetWork.player.table.licardobject[index][j] = ShareNetWork.player.table.licardobject[index][x];
					ShareNetWork.player.table.licardobject[index][x] = tg;
				}
			}
		}
		
		// Old card objects are destroyed here but remain readable until the end of the frame,
		// which the next loop relies on when it reads their Animator.
		for (int i=0; i<ShareNetWork.player.table.licardobject[index].Count; i++)
		{
			if(ShareNetWork.player.table.licardobject[index][i].scard!=null)
			{
				Destroy(ShareNetWork.player.table.licardobject[index][i].scard);
			}
		}
		
		if(index==0)
		{
			gridconlaiplayer01.GetComponent<UIGrid>().Reposition();
		}else if(index==1)
		{
			gridconlaiplayer02.GetComponent<UIGrid>().Reposition();
		}else if(index==2)
		{
			gridconlaiplayer03.GetComponent<UIGrid>().Reposition();
		}else if(index==3)
		{
			gridconlaiplayer04.GetComponent<UIGrid>().Reposition();
		}
		
		GameObject card=null;
		for (int i=0; i<ShareNetWork.player.table.licardobject[index].Count; i++)
		{
			// Tags the old card's GameObject with the seat; the new card created just below
			// replaces it in the CardObject.
			Animator animation = ShareNetWork.player.table.licardobject[index][i].scard.transform.Find("scardngua").GetComponent<Animator>();
			animation.tag=""+index;
			if(index==0)
			{
				card = Instantiate(cardconlaiplayer01) as GameObject;	
				card.transform.parent=gridconlaiplayer01.transform;
				card.transform.localScale = new Vector3(1f,1f,1f);	
				card.transform.localPosition = new Vector3(0f,0f,0f);
				ShareNetWork.player.table.licardobject[index][i].scard=card;
			}else if(index==1)
			{
				card = Instantiate(cardconlaiplayer02) as GameObject;	
				card.transform.parent=gridconlaiplayer02.transform;
				card.transform.localScale = new Vector3(1f,1f,1f);	
				card.transform.localPosition = new Vector3(0f,0f,0f);
				ShareNetWork.player.table.licardobject[index][i].scard=card;
			}else if(index==2)
			{
				card = Instantiate(cardconlaiplayer03) as GameObject;	
				card.transform.parent=gridconlaiplayer03.transform;
				card.transform.localScale = new Vector3(1f,1f,1f);	
				card.transform.localPosition = new Vector3(0f,0f,0f);
				ShareNetWork.player.table.licardobject[index][i].scard=card;
			}else if(index==3)
			{
				card = Instantiate(cardconlaiplayer04) as GameObject;	
				card.transform.parent=gridconlaiplayer04.transform;
				card.transform.localScale = new Vector3(1f,1f,1f);	
				card.transform.localPosition = new Vector3(0f,0f,0f);
				ShareNetWork.player.table.licardobject[index][i].scard=card;
			}
		}
		
		
		// Face sprites are set for every card of the given seat, so passing another player's seat
		// would reveal that hand.
		for (int i=0; i<ShareNetWork.player.table.licardobject[index].Count; i++)
		{
			ShareNetWork.player.table.licardobject[index][i].scard.transform.Find("scardngua").GetComponent<UISprite>().spriteName= ShareGamesources.getnametexturecard(ShareNetWork.player.table.licardobject[index][i].icard);
		}
		if(index==0)
		{
			gridconlaiplayer01.GetComponent<UIGrid>().repositionNow=true;
			gridconlaiplayer01.GetComponent<UIGrid>().Reposition();
		}else if(index==1)
		{
			gridconlaiplayer02.GetComponent<UIGrid>().repositionNow=true;
			gridconlaiplayer02.GetComponent<UIGrid>().Reposition();
		}else if(index==2)
		{
			gridconlaiplayer03.GetComponent<UIGrid>().repositionNow=true;
			gridconlaiplayer03.GetComponent<UIGrid>().Reposition();
		}else if(index==3)
		{
			gridconlaiplayer04.GetComponent<UIGrid>().repositionNow=true;
			gridconlaiplayer04.GetComponent<UIGrid>().Reposition();
		}
	}


	/// <summary>
	/// Deals one card: counts it, waits its staggered delay, scales and flies it to the seat's hand
	/// anchor over 0.5 s, then swaps the flying object for an instance in that seat's hand grid and
	/// uncounts it.
	/// </summary>
	private IEnumerator callchiabaichotungnguoi(CardObject card,Vector3 position,float timewait,int i)
	{
		lock (objlockchiabairecon)
		{
			// Both counters rise before the first yield, which StartCoroutine runs at once, so
			// Update computes the next card's target offset with the already raised count: a
			// seat's cards land at +0, +0.06, +0.12 and so on.
			numsobaichiachotungnguoiplayer [i]++;
			numberchiabaichotungnguoi++;
			yield return new WaitForSeconds(timewait);
			
			MainListAudio.numsound.Add(14);
			
			
			bool isrun=true;
			// If the flying object can no longer be animated (for example it was destroyed by the
			// reconnect rebuild), the card is dropped and the in-flight count corrected instead of
			// landing it.
			try {
				card.scard.GetComponent<Animator>().Play("aniscalecardworld");
				iTween.MoveTo(card.scard, position, 0.5f);
			} catch (Exception e) {
				Debug.Log("e = "+e);
				isrun=false;
				Destroy (card.scard);	
				numberchiabaichotungnguoi-=1;
				if(numberchiabaichotungnguoi<0)
				{
					numberchiabaichotungnguoi=0;
				}
			}
			
			// The 0.5 s wait matches the 0.5 s flight so the grid instance appears where the
			// flying card ended.
			if(isrun)
			{
				yield return new WaitForSeconds(0.5f);
				
				Destroy (card.scard);	
				
				GameObject card01=null;
				if(i==0)
				{
					card01 = Instantiate(cardconlaiplayer01) as GameObject;	
					card01.transform.parent=gridconlaiplayer01.transform;
					card01.transform.localScale = new Vector3(1f,1f,1f);
					card01.transform.localPosition = new Vector3(0f,0f,0f);		
					gridconlaiplayer01.GetComponent<UIGrid>().Reposition();	
				}else if(i==1)
				{
					card01 = Instantiate(cardconlaiplayer02) as GameObject;	
					card01.transform.parent=gridconlaiplayer02.transform;
					card01.transform.localScale = new Vector3(1f,1f,1f);
					card01.transform.localPosition = new Vector3(0f,0f,0f);	
					gridconlaiplayer02.GetComponent<UIGrid>().Reposition();	
				}else if(i==2)
				{
					card01 = Instantiate(cardconlaiplayer03) as GameObject;	
					card01.transform.parent=gridconlaiplayer03.transform;
					card01.transform.localScale = new Vector3(1f,1f,1f);
					card01.transform.localPosition = new Vector3(0f,0f,0f);		
					gridconlaiplayer03.GetComponent<UIGrid>().Reposition();	
				}else if(i==3)
				{
					card01 = Instantiate(cardconlaiplayer04) as GameObject;	
					card01.transform.parent=gridconlaiplayer04.transform;
					card01.transform.localScale = new Vector3(1f,1f,1f);
					card01.transform.localPosition = new Vector3(0f,0f,0f);		
					gridconlaiplayer04.GetComponent<UIGrid>().Reposition();	
				}
				
				
				card.scard=card01;	
				
				numberchiabaichotungnguoi-=1;
				if(numberchiabaichotungnguoi<0)
				{
					numberchiabaichotungnguoi=0;
				}
			}
		}
	}

	/// <summary>
	/// Moves one hand card to a seat's open area: updates the counts, flies the card over 1.8 s,
	/// replaces it with an instance in the seat's open grid, shows its face, re-sorts that grid and
	/// finally drops it from the seat's hand list.
	/// </summary>
	private IEnumerator callhabai(CardObject card,Vector3 position,int i)
	{
		// The hand count is clamped at 0 so a card the deal never counted cannot drive it
		// negative.
		numsobaihaplayer[i]++;
		numsobaichiachotungnguoiplayer [i]--;
		if(numsobaichiachotungnguoiplayer [i]<0)
		{
			numsobaichiachotungnguoiplayer [i]=0;
		}
		// Raised depth keeps the moving card drawn above the hand cards it passes.
		card.scard.transform.Find("scardngua").GetComponent<UISprite>().depth=23;
		iTween.MoveTo(card.scard, position, 1.8f);
		yield return new WaitForSeconds(1.85f);
		
		Destroy (card.scard);	
		
		
		GameObject card01=null;
		if(i==0)
		{
			gridconlaiplayer01.GetComponent<UIGrid>().repositionNow=true;
			gridconlaiplayer01.GetComponent<UIGrid>().Reposition();
			card01 = Instantiate(cardhaplayer01) as GameObject;	
			card01.transform.parent=gridcardhaplayer01.transform;
			card01.transform.localScale = new Vector3(1f,1f,1f);	
			card01.transform.localPosition = new Vector3(0f,0f,0f);		
			gridcardhaplayer01.GetComponent<UIGrid>().Reposition();	
			
		}else if(i==1)
		{
			gridconlaiplayer02.GetComponent<UIGrid>().repositionNow=true;
			gridconlaiplayer02.GetComponent<UIGrid>().Reposition();
			card01 = Instantiate(cardhaplayer02) as GameObject;	
			card01.transform.parent=gridcardhaplayer02.transform;
			card01.transform.localScale = new Vector3(1f,1f,1f);	
			card01.transform.localPosition = new Vector3(0f,0f,0f);		
			gridcardhaplayer02.GetComponent<UIGrid>().Reposition();	
			
		}else if(i==2)
		{
			gridconlaiplayer03.GetComponent<UIGrid>().repositionNow=true;
			gridconlaiplayer03.GetComponent<UIGrid>().Reposition();
			card01 = Instantiate(cardhaplayer03) as GameObject;	
			card01.transform.parent=gridcardhaplayer03.transform;
			card01.transform.localScale = new Vector3(1f,1f,1f);	
			card01.transform.localPosition = new Vector3(0f,0f,0f);		
			gridcardhaplayer03.GetComponent<UIGrid>().Reposition();	
			
		}else if(i==3)
		{
			gridconlaiplayer04.GetComponent<UIGrid>().repositionNow=true;
			gridconlaiplayer04.GetComponent<UIGrid>().Reposition();
			card01 = Instantiate(cardhaplayer04) as GameObject;	
			card01.transform.parent=gridcardhaplayer04.transform;
			card01.transform.localScale = new Vector3(1f,1f,1f);	
			card01.transform.localPosition = new Vector3(0f,0f,0f);		
			gridcardhaplayer04.GetComponent<UIGrid>().Reposition();	
			
		}
		
		
		// Other seats' cards get a flip animation and a 0.5 s pause before the open grid is
		// rebuilt; the local player's card is already known, so its face is set at once.
		if(card01!=null)
		{
			if(ShareNetWork.player.table.getindexplayerme()!=i)
			{
				UISpriteAnimation animation = card01.transform.Find("scardngua").GetComponent<UISpriteAnimation>();
				animation.mSpriteNames.Clear();
				ShareGamesources.addanimationcard(animation,ShareGamesources.getnametexturecard(card.icard));
				animation.Play();  
				MainListAudio.numsound.Add(22);
				yield return new WaitForSeconds(0.5f);
				callsortcardhabai(i);
			}else
			{
				card01.transform.Find("scardngua").GetComponent<UISprite>().spriteName= ShareGamesources.getnametexturecard(card.icard);
				callsortcardhabai(i);
			}
		}
		// Removal happens last, after every wait, so the CardObject stays in the hand list while
		// the card is in flight.
		ShareNetWork.player.table.licardobject[i].Remove(card);
	}

	/// <summary>
	/// Rebuilds a seat's open grid from table.localListCardofPlayerOpen, ordered by
	/// table.localSortBall; nothing happens unless that seat's status is HAS_USER_PLAYING.
	/// </summary>
	private void callsortcardhabai(int i)
	{
		
		if(i==0 && ShareNetWork.player.table.playerontable[i].status==PosonTableInfo.HAS_USER_PLAYING)
		{
			foreach (Transform n in gridcardhaplayer01.transform)
			{
				Destroy(n.gameObject);
			}
			// Row i of localListCardofPlayerOpen holds the count at column 0 and the cards at
			// 1..count. A card is shown for each positive localSortBall entry whose value equals
			// icard/4+1: with localSortBall [5, 2] and open cards 17, 6, 19, the grid gets 17 and
			// 19 (both give 5), then 6 (gives 2). Cards whose value matches no entry are not
			// shown, and a repeated entry shows its cards twice.
			for(int j=0;j<ShareNetWork.player.table.localSortBall.Length;j++)
			{
				for(int x=1;x<=ShareNetWork.player.table.localListCardofPlayerOpen[i,0];x++)
				{
					if( ShareNetWork.player.table.localSortBall[j]>0&& ShareNetWork.player.table.localSortBall[j]==(ShareNetWork.player.table.localListCardofPlayerOpen[i,x]/4+1))
					{
						gridcardhaplayer01.GetComponent<UIGrid>().Reposition();
						gridcardhaplayer01.GetComponent<UIGrid>().repositionNow=true;
						GameObject cardview = Instantiate(cardhaplayer01) as GameObject;	
						cardview.transform.parent=gridcardhaplayer01.transform;
						cardview.transform.localScale = new Vector3(1f,1f,1f);	
						cardview.transform.localPosition = new Vector3(0f,0f,0f);
						cardview.transform.Find("scardngua").GetComponent<UISprite>().spriteName=ShareGamesources.getnametexturecard(ShareNetWork.player.table.localListCardofPlayerOpen[i,x]);
						gridcardhaplayer01.GetComponent<UIGrid>().Reposition();	
					}
				}
			}
			
		}else if(i==1 && ShareNetWork.player.table.playerontable[i].status==PosonTableInfo.HAS_USER_PLAYING)
		{
			foreach (Transform n in gridcardhaplayer02.transform)
			{
				Destroy(n.gameObject);
			}
			for(int j=0;j<ShareNetWork.player.table.localSortBall.Length;j++)
			{
				for(int x=1;x<=ShareNetWork.player.table.localListCardofPlayerOpen[i,0];x++)
				{
					if( ShareNetWork.player.table.localSortBall[j]>0&& ShareNetWork.player.table.localSortBall[j]==(ShareNetWork.player.table.localListCardofPlayerOpen[i,x]/4+1))
					{
						gridcardhaplayer02.GetComponent<UIGrid>().Reposition();
						gridcardhaplayer02.GetComponent<UIGrid>().repositionNow=true;
						GameObject cardview = Instantiate(cardhaplayer02) as GameObject;	
						cardview.transform.parent=gridcardhaplayer02.transform;
						cardview.transform.localScale = new Vector3(1f,1f,1f);	
						cardview.transform.localPosition = new Vector3(0f,0f,0f);
						cardview.transform.Find("scardngua").GetComponent<UISprite>().spriteName=ShareGamesources.getnametexturecard(ShareNetWork.player.table.localListCardofPlayerOpen[i,x]);
						gridcardhaplayer02.GetComponent<UIGrid>().Reposition();	
					}
				}
			}
			
		}else if(i==2 && ShareNetWork.player.table.playerontable[i].status==PosonTableInfo.HAS_USER_PLAYING)
		{
			foreach (Transform n in gridcardhaplayer03.transform)
			{
				Destroy(n.gameObject);
			}
			for(int j=0;j<ShareNetWork.player.table.localSortBall.Length;j++)
			{
				for(int x=1;x<=ShareNetWork.player.table.localListCardofPlayerOpen[i,0];x++)
				{
					if( ShareNetWork.player.table.localSortBall[j]>0&& ShareNetWork.player.table.localSortBall[j]==(ShareNetWork.player.table.localListCardofPlayerOpen[i,x]/4+1))
					{
						gridcardhaplayer03.GetComponent<UIGrid>().Reposition();
						gridcardhaplayer03.GetComponent<UIGrid>().repositionNow=true;
						GameObject cardview = Instantiate(cardhaplayer03) as GameObject;	
						cardview.transform.parent=gridcardhaplayer03.transform;
						cardview.transform.localScale = new Vector3(1f,1f,1f);	
						cardview.transform.localPosition = new Vector3(0f,0f,0f);
						cardview.transform.Find("scardngua").GetComponent<UISprite>().spriteName=ShareGamesources.getnametexturecard(ShareNetWork.player.table.localListCardofPlayerOpen[i,x]);
						gridcardhaplayer03.GetComponent<UIGrid>().Reposition();	
					}
				}
			}
			
		}else if(i==3 && ShareNetWork.player.table.playerontable[i].status==PosonTableInfo.HAS_USER_PLAYING)
		{
			foreach (Transform n in gridcardhaplayer04.transform)
			{
				Destroy(n.gameObject);
			}
			for(int j=0;j<ShareNetWork.player.table.localSortBall.Length;j++)
			{
				for(int x=1;x<=ShareNetWork.player.table.localListCardofPlayerOpen[i,0];x++)
				{
					if( ShareNetWork.player.table.localSortBall[j]>0&& ShareNetWork.player.table.localSortBall[j]==(ShareNetWork.player.table.localListCardofPlayerOpen[i,x]/4+1))
					{
						gridcardhaplayer04.GetComponent<UIGrid>().Reposition();
						gridcardhaplayer04.GetComponent<UIGrid>().repositionNow=true;
						GameObject cardview = Instantiate(cardhaplayer04) as GameObject;	
						cardview.transform.parent=gridcardhaplayer04.transform;
						cardview.transform.localScale = new Vector3(1f,1f,1f);	
						cardview.transform.localPosition = new Vector3(0f,0f,0f);
						cardview.transform.Find("scardngua").GetComponent<UISprite>().spriteName=ShareGamesources.getnametexturecard(ShareNetWork.player.table.localListCardofPlayerOpen[i,x]);
						gridcardhaplayer04.GetComponent<UIGrid>().Reposition();	
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Animates one drawn card: counts it, waits its delay, flies it to the hand anchor over 2 s,
	/// replaces it with a hand-grid instance and, for the local player, flips it and re-sorts the
	/// hand one second later.
	/// </summary>
	private IEnumerator callhieuungbocbai(CardObject card,Vector3 position,float timewait,int i)
	{
		// Counted before the first yield so the next card queued in the same Update pass targets
		// the next offset.
		numsobaichiachotungnguoiplayer [i]++;
		
		yield return new WaitForSeconds(timewait);
		
		iTween.MoveTo(card.scard, position, 2f);
		yield return new WaitForSeconds(2.05f);
		
		Destroy (card.scard);	
		
		
		GameObject card01=null;
		if(i==0)
		{
			card01 = Instantiate(cardconlaiplayer01) as GameObject;	
			card01.transform.parent=gridconlaiplayer01.transform;
			card01.transform.localScale = new Vector3(1f,1f,1f);
			card01.transform.localPosition = new Vector3(0f,0f,0f);		
			gridconlaiplayer01.GetComponent<UIGrid>().repositionNow=true;
			gridconlaiplayer01.GetComponent<UIGrid>().Reposition();	
		}else if(i==1)
		{
			card01 = Instantiate(cardconlaiplayer02) as GameObject;	
			card01.transform.parent=gridconlaiplayer02.transform;
			card01.transform.localScale = new Vector3(1f,1f,1f);
			card01.transform.localPosition = new Vector3(0f,0f,0f);	
			gridconlaiplayer02.GetComponent<UIGrid>().repositionNow=true;
			gridconlaiplayer02.GetComponent<UIGrid>().Reposition();	
		}else if(i==2)
		{
			card01 = Instantiate(cardconlaiplayer03) as GameObject;	
			card01.transform.parent=gridconlaiplayer03.transform;
			card01.transform.localScale = new Vector3(1f,1f,1f);
			card01.transform.localPosition = new Vector3(0f,0f,0f);		
			gridconlaiplayer03.GetComponent<UIGrid>().repositionNow=true;
			gridconlaiplayer03.GetComponent<UIGrid>().Reposition();	
		}else if(i==3)
		{
			card01 = Instantiate(cardconlaiplayer04) as GameObject;	
			card01.transform.parent=gridconlaiplayer04.transform;
			card01.transform.localScale = new Vector3(1f,1f,1f);
			card01.transform.localPosition = new Vector3(0f,0f,0f);		
			gridconlaiplayer04.GetComponent<UIGrid>().repositionNow=true;
			gridconlaiplayer04.GetComponent<UIGrid>().Reposition();	
		}
		if(card01!=null)
		{
			card.scard=card01;	
			if(ShareNetWork.player.table.getindexplayerme()==i)
			{
				UISpriteAnimation animation = card01.transform.Find("scardngua").GetComponent<UISpriteAnimation>();
				animation.mSpriteNames.Clear();
				ShareGamesources.addanimationcard(animation,ShareGamesources.getnametexturecard(card.icard));
				animation.Play();  
				MainListAudio.numsound.Add(22);
			}
		}
		
		// Only the local player's hand is re-sorted, since callsortcard reveals every face it lays
		// out.
		if(ShareNetWork.player.table.getindexplayerme()==i)
		{
			yield return new WaitForSeconds(1f);
			callsortcard(i);
		}
	}
	
	
	/// <summary>
	/// Returns the sprite names for the absolute XP value, lowest digit first, then "cong" whatever
	/// the sign: 250 gives "0","5","2","cong", which callers lay out in reverse as
	/// "cong","2","5","0". Zero gives only "cong"; Math.Abs throws OverflowException for
	/// long.MinValue.
	/// </summary>
	private List<string> getnumbereatenxp(long xp)
	{
		List<string>list = new List<string>();
		long check = System.Math.Abs(xp);
		for(; check >= 10;check = check / 10)list.Add(check%10 + "");
		if( check > 0)list.Add(check + "");
		list.Add("cong");
		return list;	
	}
	/// <summary>
	/// Like getnumbereatenxp but inserts a separator after every third digit counted from the right
	/// and uses the grey names plus "sub_grey" for amounts that are not positive. 12345 gives
	/// 5,4,3,"dot",2,1,"cong", shown reversed as +12.345 in sprites; -1000 gives "0_grey" three
	/// times, "dot_grey", "1_grey", "sub_grey". 999 gets no separator because the loop stops at the
	/// leading digit.
	/// </summary>
	private List<string> getnumbereatenmoney(long money)
	{
		List<string>list = new List<string>();
		long check = System.Math.Abs(money);
		int dem=0;
		for(; check >= 10;check = check / 10)
		{
			if(money>0)
			{
				list.Add(check%10 + "");
			}else
			{
				list.Add(check%10 + "_grey");
			}
			dem++;
			if(dem%3==0)
			{
				if(money>0)
				{
					list.Add("dot");
				}else
				{
					list.Add("dot_grey");
				}
			}
		}
		if( check > 0)
		{
			if(money>0)
			{
				list.Add(check + "");
			}else
			{
				list.Add(check + "_grey");
			}		
		} 
		if(money>0)
		{
			list.Add("cong");
	}else
	{
		list.Add("sub_grey");
	}
		return list;
	}
	
	/// <summary>
	/// Hides the given effect object after two seconds.
	/// </summary>
	private IEnumerator calldisableeffectmoneychange(GameObject card)
	{
		yield return new WaitForSeconds(2);
		card.SetActive(false);	
		
	}
	/// <summary>
	/// For CHANGE_XP events, fills each seat's XP grid with its non-zero amount followed by an "xp"
	/// sprite, shows the seat's XP overlay and hides it again after two seconds.
	/// </summary>
	private void calleatenxp(EventGame eventgame)
	{
		if(eventgame.getUnit() == EventGame.CHANGE_XP)
		{
			for(int i = 0;i<4;i++)
			{
				
				if(eventgame.getAmount(i)!=0)
				{
					List<string> eatenlist = getnumbereatenxp(eventgame.getAmount(i));
					if(eatenlist.Count>0)
					{
						arrplayer[i].transform.Find("eventgameplayer0"+(i+1)+"/xpup0"+(i+1)).gameObject.SetActive(true);
						GameObject gridcontain = null;
						if(i==0)
						{
							gridcontain = grideatenxpplayer01;
						}else if(i==1)
						{
							gridcontain = grideatenxpplayer02;
						}else if(i==2)
						{
							gridcontain = grideatenxpplayer03;
						}else if(i==3)
						{
							gridcontain = grideatenxpplayer04;
							
						}
						foreach (Transform n in gridcontain.transform)
						{
							Destroy(n.gameObject);
						}
						
						// Walking the list from its end lays the sprites out sign first, most
						// significant digit next.
						for(int j = eatenlist.Count -1;j>=0;j--)
						{
							GameObject apple = Instantiate(seatenxp) as GameObject;
							apple.transform.parent=gridcontain.transform;
							apple.transform.localScale = new Vector3(1f,1f,1f);	
							apple.transform.localPosition = new Vector3(0f,0f,0f);
							apple.GetComponent<UISprite>().spriteName = eatenlist[j];
							eatenlist.RemoveAt(j);
						}
						// The "xp" sprite is appended after the digits and given its own 60x40
						// size.
						GameObject xp = Instantiate(seatenxp) as GameObject;
						xp.transform.parent=gridcontain.transform;
						xp.transform.localScale = new Vector3(1f,1f,1f);	
						xp.transform.localPosition = new Vector3(0f,0f,0f);
						xp.GetComponent<UISprite>().spriteName = "xp";
						xp.GetComponent<UISprite>().SetDimensions(60, 40);
						gridcontain.GetComponent<UIGrid>().repositionNow=true;
						gridcontain.GetComponent<UIGrid>().Reposition();
					}
					StartCoroutine(calldisableeffectmoneychange(arrplayer[i].transform.Find("eventgameplayer0"+(i+1)+"/xpup0"+(i+1)).gameObject));
				}
			}
		}
	}
	
	/// <summary>
	/// After the delay, hides an event overlay and marks it finished so Update redraws seats that
	/// became empty; for CHANGE_MONEY events it then shows each seat's money change, refreshes coin
	/// labels two seconds later and shows the winnings panel if tienthang changed.
	/// </summary>
	private IEnumerator calldisableeffecteventgame(EventGame eventgame,GameObject card,float timewait)
	{
		yield return new WaitForSeconds(timewait);
		
		// Set for every event routed here, not only for leaving the table, so Update redraws any
		// seat whose status is EMPTY_POS.
		isfisnisheffectroiban=true;
		card.SetActive(false);
		if(eventgame.getUnit() == EventGame.CHANGE_MONEY)
		{
			for(int i = 0;i<4;i++)
			{
				
				if(eventgame.getAmount(i)!=0)
				{
					List<string> eatenlist = getnumbereatenmoney(eventgame.getAmount(i));
					if(eatenlist.Count>0)
					{
						StopCoroutine("calldisableeffectmoneychange");
						GameObject labelview=arrplayer[i].transform.Find("eventgameplayer0"+(i+1)+"/moneyeatenplayer0"+(i+1)).gameObject;
						labelview.SetActive(true);
						labelview.GetComponent<Animator>().Rebind();
						GameObject gridcontain = null;
						if(i==0)
						{
							gridcontain = grideatenmoneyplayer01;
						}else if(i==1)
						{
							gridcontain = grideatenmoneyplayer02;
						}else if(i==2)
						{
							gridcontain = grideatenmoneyplayer03;
						}else if(i==3)
						{
							gridcontain = grideatenmoneyplayer04;
							
						}
						foreach (Transform n in gridcontain.transform)
						{
							Destroy(n.gameObject);
						}
						
						for(int j = eatenlist.Count -1;j>=0;j--)
						{
							GameObject apple = Instantiate(seatenmoney) as GameObject;
							if(gridcontain!=null)
							{
								apple.transform.parent=gridcontain.transform;
								apple.transform.localScale = new Vector3(1f,1f,1f);	
								apple.transform.localPosition = new Vector3(0f,0f,0f);
								gridcontain.GetComponent<UIGrid>().repositionNow=true;
								gridcontain.GetComponent<UIGrid>().Reposition();		
							}
							
							apple.GetComponent<UISprite>().spriteName = eatenlist[j];
							eatenlist.RemoveAt(j);
						}
						StartCoroutine(calldisableeffectmoneychange(arrplayer[i].transform.Find("eventgameplayer0"+(i+1)+"/moneyeatenplayer0"+(i+1)).gameObject));
					}
				}
			}
		}
		// Coin labels are refreshed only for seats marked USER_POSITIVE or USER_NAGATIVE in the
		// event, from the money already held on the table.
		yield return new WaitForSeconds(2);
		for(int i = 0;i<4;i++)
		{
			if(eventgame.getStatus()[i] == EventGame.USER_POSITIVE || eventgame.getStatus()[i] == EventGame.USER_NAGATIVE)
			{
				arrplayer[i].transform.Find("scoins/lbcoins").GetComponent<UILabel>().text=Provider.toShortString(ShareNetWork.player.table.playerontable[i].player.money);
			}
		}
		// When tienthang differs from pretienthang, the info panel is opened if needed (with a
		// one-second wait for its animation), updated, held for five seconds and closed.
		if(ShareNetWork.player.table.pretienthang != ShareNetWork.player.table.tienthang)
		{
			if(!isopeninfotable)
			{
				callcloseinfotable();
				yield return new WaitForSeconds(1);
			}
			lbtienthang.text="Ti\u1ec1n th\u1eafng: "+Provider.toShortString(ShareNetWork.player.table.tienthang);
			yield return new WaitForSeconds(5);
			if(isopeninfotable)
			{
				callcloseinfotable();
			}
		}
	}
	
	/// <summary>
	/// Flies a card to the pivotcardbocdaco spot over 0.4 s, then replaces it with an entry in
	/// gridcardbocdaco that flips to the given value.
	/// </summary>
	private IEnumerator callbocbaidaco(GameObject card,Vector3 position,float timewait,int ivalue)
	{
		yield return new WaitForSeconds(timewait);
		// Depth 52 keeps the flying card above the table while it moves.
		card.GetComponent<UISprite>().depth=52;
		iTween.MoveTo(card, position, 0.4f);
		yield return new WaitForSeconds(0.4f);
		
		Destroy (card);	
		
		GameObject card01 = Instantiate(cardbocdaco) as GameObject;	
		card01.transform.parent=gridcardbocdaco.transform;
		card01.transform.localScale = new Vector3(1f,1f,1f);	
		card01.transform.localPosition = new Vector3(0f,0f,0f);
		
		gridcardbocdaco.GetComponent<UIGrid>().repositionNow=true;
		gridcardbocdaco.GetComponent<UIGrid>().Reposition();
		
		UISpriteAnimation animation = card01.transform.Find("scardboc").GetComponent<UISpriteAnimation>();
		animation.mSpriteNames.Clear(); 
		ShareGamesources.addanimationcard(animation,ShareGamesources.getnametexturecard(ivalue));
		animation.Play(); 
		MainListAudio.numsound.Add(22);




	}

	/// <summary>
	/// Opens the info panel if it is closed, updates the winnings label and toggles the panel five
	/// seconds later; because callcloseinfotable toggles, a panel closed by the player in between
	/// is reopened.
	/// </summary>
	private IEnumerator callhienthiinfogamekhiketthucvandau()
	{
		if(!isopeninfotable)
		{
			callcloseinfotable();
			yield return new WaitForSeconds(1);
		}
		lbtienthang.text="Ti\u1ec1n th\u1eafng: "+Provider.toShortString(ShareNetWork.player.table.tienthang);
		yield return new WaitForSeconds(5);
		callcloseinfotable();
	}
	public void callclosethongbaolencap()
	{
		sframelevelup.GetComponent<Animator>().Play("aniclosethongbaotanglevel");
	}
	/// <summary>
	/// Shows the screenshot tutorial once per device, under the same rule as the help menu
	/// tutorial.
	/// </summary>
	private void gettutorialhelpscreenshoot()
	{
		if(PlayerPrefs.GetInt("tutorialhelpscreenshoot",0) == 0 && !ShareNetWork.isshowtutorialhelp)
		{
			PlayerPrefs.SetInt("tutorialhelpscreenshoot",1);
			stutorialhelpscreenshoot.SetActive(true);
		}
	}
	/// <summary>
	/// Plays one game event. Each type first adds its display time to timewaitevent, then waits the
	/// delay it was given; Update passes the running total, so events queued together play one
	/// after another.
	/// </summary>
	private IEnumerator xulyeventgame(EventGame eventgame,float timewait)
	{
		// Ladder of display times: for an UP_LEVEL followed by a RULE_SEO, the first starts at 0
		// and raises the total to 2.2, so the second waits 2.2 s and raises it to 4.4.
		// RULE_GUIBAI, RULE_HABAI and types not listed add nothing.
		if (eventgame.getType() == EventGame.UP_LEVEL) {
			timewaitevent+=2.2f;
			MainListAudio.numsound.Add(19);
		} else if (eventgame.getType() == EventGame.UP_XP) {
			timewaitevent+=2.2f;
			MainListAudio.numsound.Add(27);
		} else if (eventgame.getType() == EventGame.WIN_UUU) {
			gettutorialhelpscreenshoot();
			timewaitevent+=3.4f;
			
		} else if (eventgame.getType() == EventGame.RULE_BAOU) {
			timewaitevent+=2.2f;
			MainListAudio.numsound.Add(17);
		} else if (eventgame.getType() == EventGame.WIN_BYOTHER) {
			gettutorialhelpscreenshoot();
			timewaitevent+=3.4f;	
		} else if (eventgame.getType() == EventGame.LOSE_BOGAME) {
			timewaitevent+=3.4f;	
		} else if (eventgame.getType() == EventGame.LOSE_OUTOFCARD) {
			timewaitevent+=3.4f;	
		} else if (eventgame.getType() == EventGame.LOSE_EXCEEDPENALTY) {
			timewaitevent+=3.4f;	
		} else if (eventgame.getType() == EventGame.RULE_LODEN) {
			timewaitevent+=3.4f;
			MainListAudio.numsound.Add(18);
		} else if (eventgame.getType() == EventGame.RULE_LOCHUNG) {
			timewaitevent+=3.4f;
			MainListAudio.numsound.Add(18);
		} else if (eventgame.getType() == EventGame.RULE_GUIBAI) {
		} else if (eventgame.getType() == EventGame.RULE_SEO) {
			timewaitevent+=2.2f;
			MainListAudio.numsound.Add(23);
		} else if (eventgame.getType() == EventGame.RULE_COMBO2 || eventgame.getType() == EventGame.RULE_COMBO3 || eventgame.getType() == EventGame.RULE_COMBO4
		          || eventgame.getType() == EventGame.RULE_COMBO5 || eventgame.getType() == EventGame.RULE_COMBO6 || eventgame.getType() == EventGame.RULE_COMBO7
		          || eventgame.getType() == EventGame.RULE_COMBO8 || eventgame.getType() == EventGame.RULE_COMBO9 || eventgame.getType() == EventGame.RULE_COMBO10
		          || eventgame.getType() == EventGame.RULE_COMBO11) {
			timewaitevent+=3.4f;
			MainListAudio.numsound.Add(16);
		} else if (eventgame.getType() == EventGame.RULE_HABAI) {
		} else if (eventgame.getType() == EventGame.RULE_LODEN1415) {
			timewaitevent+=3.4f;
			MainListAudio.numsound.Add(18);
		} else if (eventgame.getType() == EventGame.RULE_LOCHUNG1415) {
			timewaitevent+=3.4f;
			MainListAudio.numsound.Add(18);
		}
		// The wait comes after the ladder so the sound is queued at once while the visual effect
		// starts only at its slot.
		yield return new WaitForSeconds(timewait);
		
		if(eventgame.getType() == EventGame.UP_LEVEL)
		{
			Debug.Log("EventGame.UP_LEVEL event game type = "+eventgame.getType()+" : unit = "+eventgame.getUnit());
			// The level shown is computed from the local player's xp through
			// CommonFunction.GetLevel; the banner stays up for eight seconds.
			sframelevelup.transform.Find("sstar/lblevel").GetComponent<UILabel>().text = ""+CommonFunction.GetLevel(ShareNetWork.player.xp);			
			sframelevelup.GetComponent<Animator>().Play("aniopenthongbaotanglevel");
			yield return new WaitForSeconds(8);
			sframelevelup.GetComponent<Animator>().Play("aniclosethongbaotanglevel");
		}else if(eventgame.getType() == EventGame.UP_XP)
		{
			Debug.Log("EventGame.UP_XP event game type = "+eventgame.getType()+" : unit = "+eventgame.getUnit());
			// calleatenxp covers all four seats itself, so it runs once per seat marked
			// USER_POSITIVE.
			for(int i = 0;i<eventgame.getStatus().Length;i++)
			{
				if(eventgame.getStatus()[i] == EventGame.USER_POSITIVE)
				{
					calleatenxp(eventgame);
				}
			}
		}else if(eventgame.getType() == EventGame.WIN_UUU)
		{
			Debug.Log("EventGame.WIN_UUU event game type = "+eventgame.getType()+" : unit = "+eventgame.getUnit());
			// Winning seats get the U frame and losing seats the loss frame; the sounds play only
			// when the seat is the local player's. Every marked seat starts callchangemoney at
			// once, and the info panel is shown at the end.
			for(int i = 0;i<eventgame.getStatus().Length;i++)
			{
				if(eventgame.getStatus()[i] == EventGame.USER_POSITIVE)
				{
					if(ShareNetWork.player.table.getindexplayerme()==i)
					{
						MainListAudio.numsound.Add(26);
					}
					GameObject card = arrplayer[i].transform.Find("eventgameplayer0"+(i+1)+"/sframeeventgame").gameObject;
					card.SetActive(true);
					
					card.GetComponent<UISprite>().spriteName="hieu-ung-U";
					card.GetComponent<UISprite>().SetDimensions(215, 35);
					
					card.transform.Find("seffect").gameObject.GetComponent<UISprite>().spriteName="hieu-ung-U-LIGHT";
					UISprite lbtext=card.transform.Find("stexteventgame").gameObject.GetComponent<UISprite>();
					lbtext.spriteName="U";
					lbtext.SetDimensions(24, 35);
					
					
					// Zero delay: the money change appears together with the frame.
					StartCoroutine(callchangemoney(eventgame,0f));
				}else if(eventgame.getStatus()[i] == EventGame.USER_NAGATIVE)
				{
					if(ShareNetWork.player.table.getindexplayerme()==i)
					{
						MainListAudio.numsound.Add(25);
					}
					GameObject card = arrplayer[i].transform.Find("eventgameplayer0"+(i+1)+"/sframeeventgame").gameObject;
					card.SetActive(true);
					
					card.GetComponent<UISprite>().spriteName="hieu-ung-BET";
					card.GetComponent<UISprite>().SetDimensions(159, 45);
					
					
					card.transform.Find("seffect").gameObject.GetComponent<UISprite>().spriteName="hieu-ung-U-LIGHT";
					UISprite lbtext=card.transform.Find("stexteventgame").gameObject.GetComponent<UISprite>();
					lbtext.spriteName="Thua avatar";
					lbtext.SetDimensions(71, 30);
					StartCoroutine(callchangemoney(eventgame,0f));
				}
			}
			
			StartCoroutine(callhienthiinfogamekhiketthucvandau());
		}else if(eventgame.getType() == EventGame.RULE_BAOU)
		{
			// The overlay on each seat marked USER_POSITIVE is hidden after two seconds by
			// calldisableeffecteventgame, which also shows money changes for this event.
			Debug.Log("EventGame.RULE_BAOU event game type = "+eventgame.getType()+" : unit = "+eventgame.getUnit());
			
			for(int i = 0;i<eventgame.getStatus().Length;i++)
			{
				if(eventgame.getStatus()[i] == EventGame.USER_POSITIVE)
				{
					GameObject card = arrplayer[i].transform.Find("eventgameplayer0"+(i+1)+"/sbaou").gameObject;
					card.SetActive(true);
					StartCoroutine(calldisableeffecteventgame(eventgame,card,2f));
				}
			}
		}else if(eventgame.getType() == EventGame.WIN_BYOTHER)
		{
			Debug.Log("EventGame.WIN_BYOTHER event game type = "+eventgame.getType()+" : unit = "+eventgame.getUnit());
			for(int i = 0;i<eventgame.getStatus().Length;i++)
			{
				if(eventgame.getStatus()[i] == EventGame.USER_POSITIVE)
				{
					if(ShareNetWork.player.table.getindexplayerme()==i)
					{
						MainListAudio.numsound.Add(24);
					}
					GameObject card = arrplayer[i].transform.Find("eventgameplayer0"+(i+1)+"/sframeeventgame").gameObject;
					card.SetActive(true);
					
					card.GetComponent<UISprite>().spriteName="hieu-ung-U";
					card.GetComponent<UISprite>().SetDimensions(215, 35);
					
					
					card.transform.Find("seffect").gameObject.GetComponent<UISprite>().spriteName="hieu-ung-U-LIGHT";
					UISprite lbtext=card.transform.Find("stexteventgame").gameObject.GetComponent<UISprite>();
					lbtext.spriteName="THANG";
					lbtext.SetDimensions(68, 35);	
					StartCoroutine(callchangemoney(eventgame,0f));
				}else if(eventgame.getStatus()[i] == EventGame.USER_NAGATIVE)
				{
					if(ShareNetWork.player.table.getindexplayerme()==i)
					{
						MainListAudio.numsound.Add(25);
					}
					GameObject card = arrplayer[i].transform.Find("eventgameplayer0"+(i+1)+"/sframeeventgame").gameObject;
					card.SetActive(true);
					
					card.GetComponent<UISprite>().spriteName="hieu-ung-BET";
					card.GetComponent<UISprite>().SetDimensions(159, 45);
					
					
					card.transform.Find("seffect").gameObject.GetComponent<UISprite>().spriteName="hieu-ung-U-LIGHT";
					UISprite lbtext=card.transform.Find("stexteventgame").gameObject.GetComponent<UISprite>();
					lbtext.spriteName="Thua avatar";
					lbtext.SetDimensions(71, 30);
					StartCoroutine(callchangemoney(eventgame,0f));
				}
			}
			
			StartCoroutine(callhienthiinfogamekhiketthucvandau());
		}else if(eventgame.getType() == EventGame.LOSE_MOM)
		{
			Debug.Log("EventGame.MOM event game type = "+eventgame.getType()+" : unit = "+eventgame.getUnit());
			// LOSE_MOM is not in the display-time ladder above, so it does not push later events
			// back; only the first seat marked USER_POSITIVE gets the frame.
			for(int i = 0;i<eventgame.getStatus().Length;i++)
			{
				if(eventgame.getStatus()[i] == EventGame.USER_POSITIVE)
				{
					if(ShareNetWork.player.table.getindexplayerme()==i)
					{
						MainListAudio.numsound.Add(28);
					}
					GameObject card = arrplayer[i].transform.Find("eventgameplayer0"+(i+1)+"/sframeeventgame").gameObject;
					card.SetActive(true);
					
					card.GetComponent<UISprite>().spriteName="hieu-ung-BET";
					card.GetComponent<UISprite>().SetDimensions(159, 45);
					
					card.transform.Find("seffect").gameObject.GetComponent<UISprite>().spriteName="hieu-ung-BET-LIGHT";
					UISprite lbtext=card.transform.Find("stexteventgame").gameObject.GetComponent<UISprite>();
					lbtext.spriteName="MOM_TEXT";
					lbtext.SetDimensions(68, 30);
					
					StartCoroutine(callchangemoney(eventgame,0f));
					break;
				}
			}
		}else if(eventgame.getType() == EventGame.LOSE_BOGAME)
		{
			Debug.Log("EventGame.BOGAME event game type = "+eventgame.getType()+" : unit = "+eventgame.getUnit());
			// Only the first seat marked USER_POSITIVE is shown leaving; clearing
			// isfisnisheffectroiban first makes the later redraw of empty seats wait for this
			// overlay's helper.
			for(int i = 0;i<eventgame.getStatus().Length;i++)
			{
				if(eventgame.getStatus()[i] == EventGame.USER_POSITIVE)
				{
					MainListAudio.numsound.Add(21);
					GameObject card = arrplayer[i].transform.Find("eventgameplayer0"+(i+1)+"/sroiban").gameObject;
					card.SetActive(true);
					isfisnisheffectroiban=false;
					StartCoroutine(calldisableeffecteventgame(eventgame,card,2f));
					break;
				}
			}			
		}else if(eventgame.getType() == EventGame.LOSE_OUTOFCARD)
		{
			Debug.Log("EventGame.OUTOFCARD event game type = "+eventgame.getType()+" : unit = "+eventgame.getUnit());
			// LOSE_OUTOFCARD and LOSE_EXCEEDPENALTY show the same loss frame on the first seat
			// marked USER_POSITIVE and its money change at once.
			for(int i = 0;i<eventgame.getStatus().Length;i++)
			{
				if(eventgame.getStatus()[i] == EventGame.USER_POSITIVE)
				{
					GameObject card = arrplayer[i].transform.Find("eventgameplayer0"+(i+1)+"/sframeeventgame").gameObject;
					card.SetActive(true);
					
					card.GetComponent<UISprite>().spriteName="hieu-ung-BET";
					card.GetComponent<UISprite>().SetDimensions(159, 45);
					
					card.transform.Find("seffect").gameObject.GetComponent<UISprite>().spriteName="hieu-ung-BET-LIGHT";
					UISprite lbtext=card.transform.Find("stexteventgame").gameObject.GetComponent<UISprite>();
					lbtext.spriteName="Thua avatar";
					lbtext.SetDimensions(71, 30);
					
					StartCoroutine(callchangemoney(eventgame,0f));
					break;
				}
			}			
		}else if(eventgame.getType() == EventGame.LOSE_EXCEEDPENALTY)
		{
			Debug.Log("EventGame.LOSE_EXCEEDPENALTY event game type = "+eventgame.getType()+" : unit = "+eventgame.getUnit());
			for(int i = 0;i<eventgame.getStatus().Length;i++)
			{
				if(eventgame.getStatus()[i] == EventGame.USER_POSITIVE)
				{
					GameObject card = arrplayer[i].transform.Find("eventgameplayer0"+(i+1)+"/sframeeventgame").gameObject;
					card.SetActive(true);
					
					card.GetComponent<UISprite>().spriteName="hieu-ung-BET";
					card.GetComponent<UISprite>().SetDimensions(159, 45);
					
					card.transform.Find("seffect").gameObject.GetComponent<UISprite>().spriteName="hieu-ung-BET-LIGHT";
					UISprite lbtext=card.transform.Find("stexteventgame").gameObject.GetComponent<UISprite>();
					lbtext.spriteName="Thua avatar";
					lbtext.SetDimensions(71, 30);
					
					StartCoroutine(callchangemoney(eventgame,0f));
					break;
				}
			}			
		}else if(eventgame.getType() == EventGame.RULE_LODEN)
		{
			Debug.Log("EventGame.RULE_LODEN event game type = "+eventgame.getType()+" : unit = "+eventgame.getUnit());
			// The seat marked USER_POSITIVE gets the "Loden" overlay, hidden 1.2 s later; each
			// seat marked USER_NAGATIVE starts callchangemoney with the same 1.2 s delay, so the
			// money changes appear when the overlay goes away.
			for(int i = 0;i<eventgame.getStatus().Length;i++)
			{
				if(eventgame.getStatus()[i] == EventGame.USER_POSITIVE)
				{
					GameObject card = arrplayer[i].transform.Find("eventgameplayer0"+(i+1)+"/slochungloden").gameObject;
					card.SetActive(true);
					card.GetComponent<UISprite>().spriteName="Loden";
					
					card.GetComponent<UISprite>().SetDimensions(105, 30);
					
					StartCoroutine(calldisableeffecteventgame(eventgame,card,1.2f));
					
				}else if(eventgame.getStatus()[i] == EventGame.USER_NAGATIVE)
				{
					StartCoroutine(callchangemoney(eventgame,1.2f));
				}
			}			
		}else if(eventgame.getType() == EventGame.RULE_LOCHUNG)
		{
			Debug.Log("EventGame.RULE_LOCHUNG event game type = "+eventgame.getType()+" : unit = "+eventgame.getUnit());
			// Same as RULE_LODEN with the "LoChung" sprite at 135x35.
			for(int i = 0;i<eventgame.getStatus().Length;i++)
			{
				if(eventgame.getStatus()[i] == EventGame.USER_POSITIVE)
				{
					GameObject card = arrplayer[i].transform.Find("eventgameplayer0"+(i+1)+"/slochungloden").gameObject;
					card.SetActive(true);
					card.GetComponent<UISprite>().spriteName="LoChung";
					card.GetComponent<UISprite>().SetDimensions(135, 35);
					
					StartCoroutine(calldisableeffecteventgame(eventgame,card,1.2f));
					
				}else if(eventgame.getStatus()[i] == EventGame.USER_NAGATIVE)
				{
					StartCoroutine(callchangemoney(eventgame,1.2f));
				}
			}			
		}else if(eventgame.getType() == EventGame.RULE_GUIBAI)
		{
			// Nothing to show; the coroutine ends after its delay.
			yield break;
		}else if(eventgame.getType() == EventGame.RULE_SEO)
		{
			Debug.Log("EventGame.RULE_SEO event game type = "+eventgame.getType()+" : unit = "+eventgame.getUnit());
			
			// Only the first seat marked USER_POSITIVE gets the overlay, hidden after two seconds.
			for(int i = 0;i<eventgame.getStatus().Length;i++)
			{
				if(eventgame.getStatus()[i] == EventGame.USER_POSITIVE)
				{
					GameObject card = arrplayer[i].transform.Find("eventgameplayer0"+(i+1)+"/sbaoseo").gameObject;
					card.SetActive(true);
					
					StartCoroutine(calldisableeffecteventgame(eventgame,card,2f));
					break;
				}
			}	
		}else if(eventgame.getType() == EventGame.RULE_COMBO2 || eventgame.getType() == EventGame.RULE_COMBO3 || eventgame.getType() == EventGame.RULE_COMBO4
		         || eventgame.getType() == EventGame.RULE_COMBO5 || eventgame.getType() == EventGame.RULE_COMBO6 || eventgame.getType() == EventGame.RULE_COMBO7
		         || eventgame.getType() == EventGame.RULE_COMBO8 || eventgame.getType() == EventGame.RULE_COMBO9 || eventgame.getType() == EventGame.RULE_COMBO10
		         || eventgame.getType() == EventGame.RULE_COMBO11)
		{
			Debug.Log("EventGame.COMBO event game type = "+eventgame.getType()+" : unit = "+eventgame.getUnit());
			for(int i = 0;i<eventgame.getStatus().Length;i++)
			{
				if(eventgame.getStatus()[i] == EventGame.USER_POSITIVE)
				{
					GameObject card = arrplayer[i].transform.Find("eventgameplayer0"+(i+1)+"/scombo").gameObject;
					// The number sprite is one less than the combo rule's suffix: RULE_COMBO5
					// shows "4", RULE_COMBO11 shows "10".
					if(eventgame.getType() == EventGame.RULE_COMBO2)
					{
						card.transform.Find("snumber").GetComponent<UISprite>().spriteName="1";
					}else if(eventgame.getType() == EventGame.RULE_COMBO3)
					{
						card.transform.Find("snumber").GetComponent<UISprite>().spriteName="2";
					}else if(eventgame.getType() == EventGame.RULE_COMBO4)
					{
						card.transform.Find("snumber").GetComponent<UISprite>().spriteName="3";
					}else if(eventgame.getType() == EventGame.RULE_COMBO5)
					{
						card.transform.Find("snumber").GetComponent<UISprite>().spriteName="4";
					}else if(eventgame.getType() == EventGame.RULE_COMBO6)
					{
						card.transform.Find("snumber").GetComponent<UISprite>().spriteName="5";
					}else if(eventgame.getType() == EventGame.RULE_COMBO7)
					{
						card.transform.Find("snumber").GetComponent<UISprite>().spriteName="6";
					}else if(eventgame.getType() == EventGame.RULE_COMBO8)
					{
						card.transform.Find("snumber").GetComponent<UISprite>().spriteName="7";
					}else if(eventgame.getType() == EventGame.RULE_COMBO9)
					{
						card.transform.Find("snumber").GetComponent<UISprite>().spriteName="8";
					}else if(eventgame.getType() == EventGame.RULE_COMBO10)
					{
						card.transform.Find("snumber").GetComponent<UISprite>().spriteName="9";
					}else if(eventgame.getType() == EventGame.RULE_COMBO11)
					{
						card.transform.Find("snumber").GetComponent<UISprite>().spriteName="10";
					}
					
					card.SetActive(true);
					
					
					StartCoroutine(calldisableeffecteventgame(eventgame,card,1.2f));
					break;
				}
			}	
		}else if(eventgame.getType() == EventGame.RULE_HABAI)
		{
			yield break;
		}else if(eventgame.getType() == EventGame.RULE_LODEN1415)
		{
			// RULE_LODEN1415 and RULE_LOCHUNG1415 repeat the RULE_LODEN and RULE_LOCHUNG displays.
			Debug.Log("EventGame.RULE_LODEN1415 event game type = "+eventgame.getType()+" : unit = "+eventgame.getUnit());
			for(int i = 0;i<eventgame.getStatus().Length;i++)
			{
				if(eventgame.getStatus()[i] == EventGame.USER_POSITIVE)
				{
					GameObject card = arrplayer[i].transform.Find("eventgameplayer0"+(i+1)+"/slochungloden").gameObject;
					card.SetActive(true);
					card.GetComponent<UISprite>().spriteName="Loden";
					
					card.GetComponent<UISprite>().SetDimensions(105, 30);
					
					StartCoroutine(calldisableeffecteventgame(eventgame,card,1.2f));
					
				}else if(eventgame.getStatus()[i] == EventGame.USER_NAGATIVE)
				{
					StartCoroutine(callchangemoney(eventgame,1.2f));
				}
			}			
		}else if(eventgame.getType() == EventGame.RULE_LOCHUNG1415)
		{
			Debug.Log("EventGame.RULE_LOCHUNG1415 event game type = "+eventgame.getType()+" : unit = "+eventgame.getUnit());
			for(int i = 0;i<eventgame.getStatus().Length;i++)
			{
				if(eventgame.getStatus()[i] == EventGame.USER_POSITIVE)
				{
					GameObject card = arrplayer[i].transform.Find("eventgameplayer0"+(i+1)+"/slochungloden").gameObject;
					card.SetActive(true);
					card.GetComponent<UISprite>().spriteName="LoChung";
					card.GetComponent<UISprite>().SetDimensions(135, 35);
					
					StartCoroutine(calldisableeffecteventgame(eventgame,card,1.2f));
					
				}else if(eventgame.getStatus()[i] == EventGame.USER_NAGATIVE)
				{
					StartCoroutine(callchangemoney(eventgame,1.2f));
				}
			}
		}
	}
	
	/// <summary>
	/// After the given delay, fills each seat's money grid with its signed amount from a
	/// CHANGE_MONEY event, hides it after two seconds, refreshes marked seats' coin labels one
	/// second later and, if tienthang changed, shows the winnings on the info panel for five
	/// seconds.
	/// </summary>
	private IEnumerator callchangemoney(EventGame eventgame,float time)
	{
		yield return new WaitForSeconds(time);
		if(eventgame.getUnit() == EventGame.CHANGE_MONEY)
		{
			for(int i = 0;i<4;i++)
			{
				
				// Seats with a zero amount are skipped, so getnumbereatenmoney never sees zero
				// here.
				if(eventgame.getAmount(i)!=0)
				{
					List<string> eatenlist = getnumbereatenmoney(eventgame.getAmount(i));
					if(eatenlist.Count>0)
					{
						StopCoroutine("calldisableeffectmoneychange");
						GameObject labelview=arrplayer[i].transform.Find("eventgameplayer0"+(i+1)+"/moneyeatenplayer0"+(i+1)).gameObject;
						labelview.SetActive(true);
						labelview.GetComponent<Animator>().Rebind();
						GameObject gridcontain = null;
						if(i==0)
						{
							gridcontain = grideatenmoneyplayer01;
						}else if(i==1)
						{
							gridcontain = grideatenmoneyplayer02;
						}else if(i==2)
						{
							gridcontain = grideatenmoneyplayer03;
						}else if(i==3)
						{
							gridcontain = grideatenmoneyplayer04;
							
						}
						foreach (Transform n in gridcontain.transform)
						{
							Destroy(n.gameObject);
						}
						for(int j = eatenlist.Count -1;j>=0;j--)
						{
							GameObject apple = Instantiate(seatenmoney) as GameObject;
							if(gridcontain!=null)
							{
								apple.transform.parent=gridcontain.transform;
								apple.transform.localScale = new Vector3(1f,1f,1f);	
								apple.transform.localPosition = new Vector3(0f,0f,0f);
								gridcontain.GetComponent<UIGrid>().repositionNow=true;
								gridcontain.GetComponent<UIGrid>().Reposition();		
							}
							apple.GetComponent<UISprite>().spriteName = eatenlist[j];
							eatenlist.RemoveAt(j);
						}
						StartCoroutine(calldisableeffectmoneychange(arrplayer[i].transform.Find("eventgameplayer0"+(i+1)+"/moneyeatenplayer0"+(i+1)).gameObject));
					}
				}
			}
		}
		// The coin labels read the money already stored on the table; this coroutine only decides
		// when the new values appear.
		yield return new WaitForSeconds(1);
		for(int i = 0;i<4;i++)
		{
			if(eventgame.getStatus()[i] == EventGame.USER_POSITIVE || eventgame.getStatus()[i] == EventGame.USER_NAGATIVE)
			{
				arrplayer[i].transform.Find("scoins/lbcoins").GetComponent<UILabel>().text=Provider.toShortString(ShareNetWork.player.table.playerontable[i].player.money);
			}
		}
		if(ShareNetWork.player.table.pretienthang != ShareNetWork.player.table.tienthang)
		{
			if(!isopeninfotable)
			{
				callcloseinfotable();
				yield return new WaitForSeconds(1);
			}
			lbtienthang.text="Ti\u1ec1n th\u1eafng: "+Provider.toShortString(ShareNetWork.player.table.tienthang);
			yield return new WaitForSeconds(5);
			callcloseinfotable();
		}
	}
	/// <summary>
	/// Clears everything a game leaves on screen: hides the ball label, destroys every hand card
	/// object and empties the licardobject lists, empties the four open grids and the draw grid,
	/// and resets penalty markers and overlays for all four seats.
	/// </summary>
	private void resettrangthaiban()
	{
		sballmenu.SetActive(false);
		lbtienthang.text="Ti\u1ec1n th\u1eafng: "+Provider.toShortString(ShareNetWork.player.table.tienthang);
		for (int i=0; i<ShareNetWork.player.table.licardobject.Length; i++)
		{
			for(int j=0;j<ShareNetWork.player.table.licardobject[i].Count;j++)
			{
				if( ShareNetWork.player.table.licardobject[i][j].scard!=null)
				{
					Destroy(ShareNetWork.player.table.licardobject[i][j].scard);
				}
			}
			ShareNetWork.player.table.licardobject[i].Clear();
		}

		foreach (Transform n in gridcardhaplayer01.transform)
		{
			Destroy(n.gameObject);
		}			
		foreach (Transform n in gridcardhaplayer02.transform)
		{
			Destroy(n.gameObject);
		}			
		foreach (Transform n in gridcardhaplayer03.transform)
		{
			Destroy(n.gameObject);
		}			
		foreach (Transform n in gridcardhaplayer04.transform)
		{
			Destroy(n.gameObject);
		}			
		
		foreach (Transform n in gridcardbocdaco.transform)
		{
			Destroy(n.gameObject);
		}		
		updatesoseonguoichoi(0);
		updatesoseonguoichoi(1);
		updatesoseonguoichoi(2);
		updatesoseonguoichoi(3);
		updatetrangthaiketthucvandau(0);
		updatetrangthaiketthucvandau(1);
		updatetrangthaiketthucvandau(2);
		updatetrangthaiketthucvandau(3);
	}
	/// <summary>
	/// Re-arms the hints for a new turn: the guideline hint is requested again and the stick hint
	/// may be requested once more.
	/// </summary>
	public static void callsetlaibienhelphandsangturnmoi()
	{
		ishelphandguideline=true;
		iscancallhelpstickbar=true;
		ishelphandstickbar=false;
		iscallhelpstickbar=false;
		iscallhelpguideline=false;
	}
	/// <summary>
	/// Applies everything queued or flagged since the last frame, in a fixed order: hints and
	/// simple flags, reconnect completion, money, events, new game reset, then the card queues,
	/// dealing, countdown, seat redraws and the start-of-game sequence.
	/// </summary>
	private void Update () 
	{
		// Close requests win over new requests handled below in the same frame; closing the stick
		// hint also stops it from being requested again until callsetlaibienhelphandsangturnmoi.
		if(isclosehelphandguideline)
		{
			isclosehelphandguideline=false;
			iscallhelpguideline=false;
			sHandHelpGuideline.SetActive(false);
		}
		if(isclosehelphandstickbar)
		{
			isclosehelphandstickbar=false;
			iscancallhelpstickbar=false;
			iscallhelpstickbar=false;
			sHandHelpStickbar.SetActive(false);
		}
		// A request only records the time; the hint objects are shown by the checks below.
		if(ishelphandguideline)
		{
			ishelphandguideline=false;
			iscallhelpguideline=true;
			last_timehelpguideline=Time.time;
		}
		if(ishelphandstickbar && iscancallhelpstickbar)
		{
			ishelphandstickbar=false;
			iscancallhelpstickbar=false;
			iscallhelpstickbar=true;
			last_timehelpsticbar=Time.time;
		}
		// The stick hint appears more than five seconds after its request, and only while
		// ShareNetWork.isHuongdangameplay is on and EightBallClientGamePlay.isshootable is true.
		if(ShareNetWork.isHuongdangameplay && iscallhelpstickbar && (Time.time-last_timehelpsticbar)>5 && EightBallClientGamePlay.isshootable)
		{
			iscallhelpstickbar=false;
			sHandHelpStickbar.SetActive(true);
		}
		// The guideline hint appears more than eight seconds after its request while
		// ShareNetWork.isHuongdangameplay is on.
		if(ShareNetWork.isHuongdangameplay && iscallhelpguideline  && (Time.time-last_timehelpguideline)>8)
		{
			iscallhelpguideline=false;
			sHandHelpGuideline.SetActive(true);
		}
		// One-shot join sound raised on the table object.
		if(ShareNetWork.player.table!=null && ShareNetWork.player.table.iscallamthanhjoinvaoban)
		{
			ShareNetWork.player.table.iscallamthanhjoinvaoban=false;
			MainListAudio.numsound.Add(11);
		}
		// Set by xulyketthucvandau when the player's money can no longer cover the stake.
		if(isthieutienchoivantientheo)
		{
			isthieutienchoivantientheo=false;
			dialoghettienchoi.SetActive(true);
		}
		
		if(isupdatemoneyme) 
		{
			isupdatemoneyme=false;
			// getindexplayerme returns a negative value when the player has no seat, and then
			// nothing is updated.
			int indexme=ShareNetWork.player.table.getindexplayerme();
			if(indexme>=0)
			{
				arrplayer[indexme].transform.Find("scoins/lbcoins").GetComponent<UILabel>().text=Provider.toShortString(ShareNetWork.player.table.playerontable[indexme].player.money);
			}
		}
		// Both branches end the same way: sballmenu is shown with ishowball as its sprite name.
		if(isxulyshowball) 
		{
			isxulyshowball=false;
			if(ishowball==-1)
			{
				sballmenu.SetActive(true);
				sballmenu.GetComponent<UISprite>().spriteName=""+ishowball;
			}
			sballmenu.SetActive(true);
			sballmenu.GetComponent<UISprite>().spriteName=""+ishowball;



		}
		// An icompleterecon value of 2 means the table finished reloading: state is reset, labels
		// and seats redrawn and every card removed, and the value is set back to 0 so this runs
		// once.
		if(ShareNetWork.player!=null && ShareNetWork.player.table !=null && ShareNetWork.player.table.icompleterecon==2)
		{
			ShareNetWork.player.table.icompleterecon=0;
			initvariable();
			
			lbinfotable.text="P."+(ShareNetWork.player.roomid + 1)+" B\u00e0n "+(ShareNetWork.player.table.tableid + 1);
			lbcuocla.text="L\u00e1: "+Provider.toShortString(ShareNetWork.player.table.mcuocla);
			lbcuoclo.text="L\u1ed7: "+Provider.toShortString(ShareNetWork.player.table.mcuoclo*ShareNetWork.player.table.mcuocla);
			lbtienthang.text="Ti\u1ec1n th\u1eafng: "+Provider.toShortString(ShareNetWork.player.table.tienthang);
			lock(ObjectLock.objlockplayer)
			{
				for (int i=0; i<ShareNetWork.player.table.playerontable.Length; i++)
				{
					drawplayer(i);
				}
			}
			
			resettrangthaiban();			
		}

		// Set by updatemoney and by other classes through the static field; all four seats' coins
		// and colours are refreshed.
		if(isupdatemoneyshop)
		{
			isupdatemoneyshop=false;
			for (int i=0; i<4; i++)
			{
				arrplayer[i].transform.Find("scoins/lbcoins").GetComponent<UILabel>().text=Provider.toShortString(ShareNetWork.player.table.playerontable[i].player.money);
				// Greyed when the game is in progress and the seat is waiting, or the seat's money
				// is below 20 times mcuocla; unlike drawplayer, a losing seat is not greyed here.
				if((ShareNetWork.player.table.tablestatus==Table.CLOSE_IN_GAME && (ShareNetWork.player.table.playerontable[i].status==PosonTableInfo.HAS_USER_WAIT) )
				   ||(ShareNetWork.player.table.playerontable[i].player.money<ShareNetWork.player.table.mcuocla*20))
				{
					arrplayer[i].transform.Find("savatar").gameObject.GetComponent<UI2DSprite>().color=Color.gray;
					
					arrplayer[i].transform.Find("sbgname").gameObject.GetComponent<UISprite>().color=Color.gray;
					arrplayer[i].transform.Find("sbgname/lbname").gameObject.GetComponent<UILabel>().color=Color.gray;
					arrplayer[i].transform.Find("scoins").gameObject.GetComponent<UISprite>().color=Color.gray;
					arrplayer[i].transform.Find("scoins/lbcoins").gameObject.GetComponent<UILabel>().color=Color.gray;
				}else
				{
					arrplayer[i].transform.Find("savatar").gameObject.GetComponent<UI2DSprite>().color=Color.white;
					arrplayer[i].transform.Find("sbgname").gameObject.GetComponent<UISprite>().color=Color.white;
					arrplayer[i].transform.Find("sbgname/lbname").gameObject.GetComponent<UILabel>().color=Color.white;
					arrplayer[i].transform.Find("scoins").gameObject.GetComponent<UISprite>().color=Color.white;
					arrplayer[i].transform.Find("scoins/lbcoins").gameObject.GetComponent<UILabel>().color=Color.white;
					
				}
			}
		}



		// The stake star appears only when the table has a positive mcuoclo.
		if(isbatdauxepbong)
		{
			isbatdauxepbong=false;
			if(ShareNetWork.player.table.mcuoclo>0)
			{
				starmuccuoclo.SetActive(true);
			}
		}	
		// Drains the table's event queue, starting one xulyeventgame per event; timewaitevent is
		// reset first so the first event starts at once and each later one after the display times
		// added before it.
		if(isxulyeventgame)
		{
			isxulyeventgame = false;
			timewaitevent=0f;
			while(ShareNetWork.player.table.lsteventgame.Count > 0)
			{
				StartCoroutine(xulyeventgame(ShareNetWork.player.table.removeeventgame(),timewaitevent));
			}
			
		}
		
		// Set by xulychuyenvandaumoi; clears the table display for the next game.
		if(isresetdulieuchuyensangvanmoi)
		{
			isresetdulieuchuyensangvanmoi=false;
			resettrangthaiban();
		}
		// Each queued batch lists soluong cards with their values in dsquanbai and owning seats in
		// dssohuuquanbai. For each, the first hand card of that seat with the same icard is sent
		// to the seat's open anchor; a value not found in the hand is skipped.
		while(libaiha.Count>0)
		{
			BaiHaGiaoDien babh=libaiha[0];
			for(int i=0;i<babh.soluong;i++)
			{
				for(int j=0;j<ShareNetWork.player.table.licardobject[babh.dssohuuquanbai[i]].Count;j++)
				{
					if(ShareNetWork.player.table.licardobject[babh.dssohuuquanbai[i]][j].icard==babh.dsquanbai[i])
					{	
						if(babh.dssohuuquanbai[i]==0)
						{
							// The open anchor is offset by 0.06 per card reported by
							// getNumCardOpen for the card's position in the batch, subtracted for
							// seats 0 and 3 and added for seats 1 and 2.
							StartCoroutine(callhabai(ShareNetWork.player.table.licardobject[babh.dssohuuquanbai[i]][j],new Vector3(pivotcardhap1.transform.position.x-(ShareNetWork.player.table.getNumCardOpen(i)*0.06f),pivotcardhap1.transform.position.y,pivotcardhap1.transform.position.z),babh.dssohuuquanbai[i]));	
						}else if(babh.dssohuuquanbai[i]==1)
						{
							StartCoroutine(callhabai(ShareNetWork.player.table.licardobject[babh.dssohuuquanbai[i]][j],new Vector3(pivotcardhap2.transform.position.x+(ShareNetWork.player.table.getNumCardOpen(i)*0.06f),pivotcardhap2.transform.position.y,pivotcardhap2.transform.position.z),babh.dssohuuquanbai[i]));	
						}else if(babh.dssohuuquanbai[i]==2)
						{
							StartCoroutine(callhabai(ShareNetWork.player.table.licardobject[babh.dssohuuquanbai[i]][j],new Vector3(pivotcardhap3.transform.position.x+(ShareNetWork.player.table.getNumCardOpen(i)*0.06f),pivotcardhap3.transform.position.y,pivotcardhap3.transform.position.z),babh.dssohuuquanbai[i]));	
						}else if(babh.dssohuuquanbai[i]==3)
						{
							StartCoroutine(callhabai(ShareNetWork.player.table.licardobject[babh.dssohuuquanbai[i]][j],new Vector3(pivotcardhap4.transform.position.x-(ShareNetWork.player.table.getNumCardOpen(i)*0.06f),pivotcardhap4.transform.position.y,pivotcardhap4.transform.position.z),babh.dssohuuquanbai[i]));	
						}
						break;	
					}
				}
			}
			// One sound per batch, queued even when no card matched.
			MainListAudio.numsound.Add(12);
			libaiha.RemoveAt(0);
		}
		
		// Handled exactly like libaiha.
		while(libaigui.Count>0)
		{
			BaiHaGiaoDien babh=libaigui[0];
			for(int i=0;i<babh.soluong;i++)
			{
				
				for(int j=0;j<ShareNetWork.player.table.licardobject[babh.dssohuuquanbai[i]].Count;j++)
				{
					if(ShareNetWork.player.table.licardobject[babh.dssohuuquanbai[i]][j].icard==babh.dsquanbai[i])
					{	
						if(babh.dssohuuquanbai[i]==0)
						{
							StartCoroutine(callhabai(ShareNetWork.player.table.licardobject[babh.dssohuuquanbai[i]][j],new Vector3(pivotcardhap1.transform.position.x-(ShareNetWork.player.table.getNumCardOpen(i)*0.06f),pivotcardhap1.transform.position.y,pivotcardhap1.transform.position.z),babh.dssohuuquanbai[i]));	
						}else if(babh.dssohuuquanbai[i]==1)
						{
							StartCoroutine(callhabai(ShareNetWork.player.table.licardobject[babh.dssohuuquanbai[i]][j],new Vector3(pivotcardhap2.transform.position.x+(ShareNetWork.player.table.getNumCardOpen(i)*0.06f),pivotcardhap2.transform.position.y,pivotcardhap2.transform.position.z),babh.dssohuuquanbai[i]));	
						}else if(babh.dssohuuquanbai[i]==2)
						{
							StartCoroutine(callhabai(ShareNetWork.player.table.licardobject[babh.dssohuuquanbai[i]][j],new Vector3(pivotcardhap3.transform.position.x+(ShareNetWork.player.table.getNumCardOpen(i)*0.06f),pivotcardhap3.transform.position.y,pivotcardhap3.transform.position.z),babh.dssohuuquanbai[i]));	
						}else if(babh.dssohuuquanbai[i]==3)
						{
							StartCoroutine(callhabai(ShareNetWork.player.table.licardobject[babh.dssohuuquanbai[i]][j],new Vector3(pivotcardhap4.transform.position.x-(ShareNetWork.player.table.getNumCardOpen(i)*0.06f),pivotcardhap4.transform.position.y,pivotcardhap4.transform.position.z),babh.dssohuuquanbai[i]));	
						}
						break;	
					}
				}
			}
			MainListAudio.numsound.Add(12);
			libaigui.RemoveAt(0);
		}
		// Each drawn card is created at the shared spawn point, added to the owner's licardobject
		// list at once, and flown in with a 0.5 s stagger: the third card of a batch starts at 1.0
		// s.
		while(libaiboc.Count>0)
		{
			BaiHaGiaoDien babh=libaiboc[0];
			float t=0;
			for(int i=0;i<babh.soluong;i++)
			{
				GameObject card = Instantiate(scardworld) as GameObject;
				card.transform.parent=framecarobject.transform;
				card.transform.localScale = new Vector3(1f,1f,1f);
				card.transform.localPosition = new Vector3(526,184,0);
				card.GetComponent<UISprite>().SetDimensions(30, 54);
				CardObject cardobject=new CardObject(card,babh.dsquanbai[i]);
				ShareNetWork.player.table.licardobject[babh.dssohuuquanbai[i]].Add(cardobject);
				if(babh.dssohuuquanbai[i]==0)
				{
					// Hand anchor offset uses getNumCardRemain with the card's position in the
					// batch, added for seats 0 and 3 and subtracted for seats 1 and 2.
					StartCoroutine(callhieuungbocbai(cardobject,new Vector3(pivotcardworldchiabaip1.transform.position.x+(ShareNetWork.player.table.getNumCardRemain(i)*0.06f),pivotcardworldchiabaip1.transform.position.y,pivotcardworldchiabaip1.transform.position.z),	t	,babh.dssohuuquanbai[i]));	
				}else if(babh.dssohuuquanbai[i]==1)
				{
					StartCoroutine(callhieuungbocbai(cardobject,new Vector3(pivotcardworldchiabaip2.transform.position.x-(ShareNetWork.player.table.getNumCardRemain(i)*0.06f),pivotcardworldchiabaip2.transform.position.y,pivotcardworldchiabaip2.transform.position.z),	t	,babh.dssohuuquanbai[i]));		
				}else if(babh.dssohuuquanbai[i]==2)
				{
					StartCoroutine(callhieuungbocbai(cardobject,new Vector3(pivotcardworldchiabaip3.transform.position.x-(ShareNetWork.player.table.getNumCardRemain(i)*0.06f),pivotcardworldchiabaip3.transform.position.y,pivotcardworldchiabaip3.transform.position.z),	t	,babh.dssohuuquanbai[i]));				
				}else if(babh.dssohuuquanbai[i]==3)
				{
					StartCoroutine(callhieuungbocbai(cardobject,new Vector3(pivotcardworldchiabaip4.transform.position.x+(ShareNetWork.player.table.getNumCardRemain(i)*0.06f),pivotcardworldchiabaip4.transform.position.y,pivotcardworldchiabaip4.transform.position.z),	t	,babh.dssohuuquanbai[i]));				
				}
				t+=0.5f;
			}
			MainListAudio.numsound.Add(15);
			libaiboc.RemoveAt(0);
		}
		
		// Every value in a queued array becomes one card flown to the draw spot, 0.5 s apart; the
		// array length, not a separate count, decides how many.
		while(libobaibocdaco.Count>0)
		{
			int[] ob=libobaibocdaco[0];
			
			float t=0;
			for(int j=0;j<ob.Length;j++)
			{
				GameObject card = Instantiate(scardworld) as GameObject;
				card.transform.parent=framecarobject.transform;
				card.transform.localScale = new Vector3(1f,1f,1f);
				card.transform.localPosition = new Vector3(526,184,0);
				card.GetComponent<UISprite>().SetDimensions(30, 54);
				StartCoroutine(callbocbaidaco(card,pivotcardbocdaco.transform.position,t	,ob[j]));
				t+=0.5f;
			}
			
			MainListAudio.numsound.Add(20);
			libobaibocdaco.RemoveAt(0);
		}
		
		// Refreshes penalty markers for each seat queued by seo.
		while(livitringuoibiseo.Count>0)
		{
			int v=livitringuoibiseo[0];
			updatesoseonguoichoi(v);
			livitringuoibiseo.RemoveAt(0);
		}
		
		// Processes xulymyball values in arrival order; exceptions inside each step are swallowed
		// so one bad card object cannot stop the queue.
		while(liballmovestick.Count>0)
		{
			int v=liballmovestick[0];
			// -1 plays the lowering animation picked by each raised card's seat tag and forgets
			// the card.
			if(v==-1)
			{
				try {
					for(int k=libainhoconlainhocao.Count-1;k>=0;k--)
					{
						if(libainhoconlainhocao[k].tag.Equals("0"))
						{
							libainhoconlainhocao[k].Play("anihaxuongcardngua");
						}else						if(libainhoconlainhocao[k].tag.Equals("1"))
						{
							libainhoconlainhocao[k].Play("anihaxuongcardnguap2");
						}else						if(libainhoconlainhocao[k].tag.Equals("2"))
						{
							libainhoconlainhocao[k].Play("anihaxuongcardnguap3");
						}else						if(libainhoconlainhocao[k].tag.Equals("3"))
						{
							libainhoconlainhocao[k].Play("anihaxuongcardnguap4");
						}
						libainhoconlainhocao.RemoveAt(k);
					}
				} catch (Exception e) {
					
				}	
			}else
			{
				try {
					for(int k=libainhoconlainhocao.Count-1;k>=0;k--)
					{
						if(libainhoconlainhocao[k].tag.Equals("0"))
						{
							libainhoconlainhocao[k].Play("anihaxuongcardngua");
						}else						if(libainhoconlainhocao[k].tag.Equals("1"))
						{
							libainhoconlainhocao[k].Play("anihaxuongcardnguap2");
						}else						if(libainhoconlainhocao[k].tag.Equals("2"))
						{
							libainhoconlainhocao[k].Play("anihaxuongcardnguap3");
						}else						if(libainhoconlainhocao[k].tag.Equals("3"))
						{
							libainhoconlainhocao[k].Play("anihaxuongcardnguap4");
						}
						libainhoconlainhocao.RemoveAt(k);
					}
					// A value other than -1 first lowers everything, then raises cards only when
					// the local player holds the current turn.
					for(int x=0;x<ShareNetWork.player.table.playerontable.Length;x++)
					{
						if(x==ShareNetWork.player.table.getindexplayerme() && x==ShareNetWork.player.table.curturn)
						{
							for(int y=0;y<ShareNetWork.player.table.licardobject[x].Count;y++)
							{
								// A card matches when icard/4+1 equals the value: value 4 raises
								// cards 12, 13, 14 and 15, since each of them divided by 4 is 3.
								if(ShareNetWork.player.table.licardobject[x][y].icard/4+1==v)
								{
									Animator animation = ShareNetWork.player.table.licardobject[x][y].scard.transform.Find("scardngua").GetComponent<Animator>();
									animation.tag=""+x;
									libainhoconlainhocao.Add(animation);
									if(x==0)
									{
										animation.Play("anitroilencardngua");
									}else if(x==1)
									{
										animation.Play("anitroilencardnguap2");
									}else if(x==2)
									{
										animation.Play("anitroilencardnguap3");
									}else if(x==3)
									{
										animation.Play("anitroilencardnguap4");
									}
								}
							}
							break;
						}
					}
				} catch (Exception e) {
					
				}	
			}
			liballmovestick.RemoveAt(0);
		}

		// Starts the animated deal once the first-shot sequence set state 1 and the start-of-game
		// message was handled; state goes back to 0 so it runs once.
		if(ischiabaichocacnguoichoi==1 && isnhangoi5roi )
		{
			ischiabaichocacnguoichoi=0;
			isdangchibaichocacnguoichoi=true;
			timedelaychiabaichonguoichhoi=0f;
			
			// localCardPosition[i] of 1..4 sends card localCards[i] to seats 0..3; other values
			// are skipped. Each dealt card adds 0.2 s, so the fifth card starts at 1.0 s.
			for(int i=0;i<ShareNetWork.player.table.localCardPosition.Length;i++)
			{
				if(ShareNetWork.player.table.localCardPosition[i]==1)
				{
					timedelaychiabaichonguoichhoi+=0.2f;
					GameObject card = Instantiate(scardworld) as GameObject;
					card.transform.parent=framecarobject.transform;
					card.transform.localScale = new Vector3(1f,1f,1f);
					card.transform.localPosition = new Vector3(0,0,0);
					CardObject cardobject=new CardObject(card,ShareNetWork.player.table.localCards[i]);
					ShareNetWork.player.table.licardobject[0].Add(cardobject);
					
					// Target x uses the seat's dealt count before this card; the coroutine raises
					// that count immediately, so consecutive cards for a seat land 0.06 apart.
					IEnumerator ie=callchiabaichotungnguoi(cardobject,new Vector3(pivotcardworldchiabaip1.transform.position.x+((numsobaichiachotungnguoiplayer[0])*0.06f),pivotcardworldchiabaip1.transform.position.y,pivotcardworldchiabaip1.transform.position.z),	timedelaychiabaichonguoichhoi	,0);
					lienumerator.Add(ie);
					StartCoroutine(ie);
				}else if(ShareNetWork.player.table.localCardPosition[i]==2)
				{
					timedelaychiabaichonguoichhoi+=0.2f;
					GameObject card = Instantiate(scardworld) as GameObject;
					card.transform.parent=framecarobject.transform;
					card.transform.localScale = new Vector3(1f,1f,1f);
					card.transform.localPosition = new Vector3(0,0,0);
					CardObject cardobject=new CardObject(card,ShareNetWork.player.table.localCards[i]);
					ShareNetWork.player.table.licardobject[1].Add(cardobject);
					
					IEnumerator ie=callchiabaichotungnguoi(cardobject,new Vector3(pivotcardworldchiabaip2.transform.position.x-((numsobaichiachotungnguoiplayer[1])*0.06f),pivotcardworldchiabaip2.transform.position.y,pivotcardworldchiabaip2.transform.position.z),	timedelaychiabaichonguoichhoi	,1);
					lienumerator.Add(ie);
					StartCoroutine(ie);
				}else if(ShareNetWork.player.table.localCardPosition[i]==3)
				{
					timedelaychiabaichonguoichhoi+=0.2f;
					GameObject card = Instantiate(scardworld) as GameObject;
					card.transform.parent=framecarobject.transform;
					card.transform.localScale = new Vector3(1f,1f,1f);
					card.transform.localPosition = new Vector3(0,0,0);
					CardObject cardobject=new CardObject(card,ShareNetWork.player.table.localCards[i]);
					ShareNetWork.player.table.licardobject[2].Add(cardobject);
					
					IEnumerator ie=callchiabaichotungnguoi(cardobject,new Vector3(pivotcardworldchiabaip3.transform.position.x-((numsobaichiachotungnguoiplayer[2])*0.06f),pivotcardworldchiabaip3.transform.position.y,pivotcardworldchiabaip3.transform.position.z),	timedelaychiabaichonguoichhoi	,2);
					lienumerator.Add(ie);
					StartCoroutine(ie);
				}else if(ShareNetWork.player.table.localCardPosition[i]==4)
				{
					timedelaychiabaichonguoichhoi+=0.2f;
					GameObject card = Instantiate(scardworld) as GameObject;
					card.transform.parent=framecarobject.transform;
					card.transform.localScale = new Vector3(1f,1f,1f);
					card.transform.localPosition = new Vector3(0,0,0);
					CardObject cardobject=new CardObject(card,ShareNetWork.player.table.localCards[i]);
					ShareNetWork.player.table.licardobject[3].Add(cardobject);
					
					IEnumerator ie=callchiabaichotungnguoi(cardobject,new Vector3(pivotcardworldchiabaip4.transform.position.x+((numsobaichiachotungnguoiplayer[3])*0.06f),pivotcardworldchiabaip4.transform.position.y,pivotcardworldchiabaip4.transform.position.z),	timedelaychiabaichonguoichhoi	,3);
					lienumerator.Add(ie);
					StartCoroutine(ie);
				}
			}		
			// The finishing step starts one second after the last card's start; with nine cards
			// that is 2.8 s, after the last 0.5 s flight ends at 2.3 s.
			timedelaychiabaichonguoichhoi+=1f;
			
			IEnumerator ie1=callketthucchiabai(timedelaychiabaichonguoichhoi);
			lienumerator.Add(ie1);
			StartCoroutine(ie1);
			
		}
		
		// Advances the countdown at most once per second while the table's iscountdown is on; the
		// first tick shows the start panel, with its button only for the table master.
		if(ShareNetWork.player.table.iscountdown && (Time.time - timestartcountdown>1f))
		{
			isdungcountdown=false;
			Trangthaidoitrongban.SetActive(false);	
			timestartcountdown=Time.time;
			if(icountdowntimestartgame==0)
			{
				icountdowntimestartgame=1;
				Batdau.SetActive(true);	
				Trangthaidoitrongban.SetActive(false);	
				Doinguoichoi.SetActive(false);

				if(ShareNetWork.player.userid == ShareNetWork.player.table.usermasterid)
				{
					Batdau.transform.Find("sbuttonbatdau").gameObject.SetActive(true);
				}else
				{
					Batdau.transform.Find("sbuttonbatdau").gameObject.SetActive(false);
				}
			}
			// Shows the remaining seconds before decrementing, so a start value of 10 displays 10
			// down to 0 and then ends the countdown.
			lbtitlecountdownbatdau.text="V\u00e1n \u0111\u1ea5u s\u1ebd b\u1eaft \u0111\u1ea7u sau: "+ShareNetWork.player.table.timeremaincountdown+"s";
			ShareNetWork.player.table.timeremaincountdown-=1;
			if(ShareNetWork.player.table.timeremaincountdown<0)
			{
				ShareNetWork.player.table.iscountdown=false;
				Batdau.SetActive(false);		
				Doinguoichoi.SetActive(false);		
			}
		}else if(ShareNetWork.player.table.iscountdown==false&& ShareNetWork.player.table.timeremaincountdown<0 && isdungcountdown==false)
		{
			// Runs once after the countdown has ended and been turned off, hiding the start and
			// waiting panels and re-arming the first-tick branch.
			isdungcountdown=true;
			icountdowntimestartgame=0;
			Batdau.SetActive(false);		
			Doinguoichoi.SetActive(false);		
		}



		// Seats flagged by xinroiban, xinroiban2 and xinroiban4 are redrawn; with exactly one user
		// left at the table the wait-for-players panel replaces the other panels.
		for(int i=0;i<ShareNetWork.player.table.isupdateveplayer.Length;i++)
		{
			if((ShareNetWork.player.table.isupdateveplayer[i]))
			{
				ShareNetWork.player.table.isupdateveplayer[i]=false;
				lock(ObjectLock.objlockplayer)
				{
					drawplayer(i);
				}
				if(ShareNetWork.player.table.getNumPlayerOnTable(PosonTableInfo.HAS_USER)==1)
				{
					Batdau.SetActive(false);		
					Trangthaidoitrongban.SetActive(false);	
					Doinguoichoi.SetActive(true);		
				}else
				{
					Doinguoichoi.SetActive(false);				
				}
			}
		}
		
		// Runs after an event overlay is hidden: any seat now EMPTY_POS is redrawn (and so
		// hidden), and the panels follow the same one-user rule as above.
		if(isfisnisheffectroiban)
		{
			isfisnisheffectroiban=false;
			Debug.Log("isfisnisheffectroiban");
			for(int i=0;i<4;i++)
			{
				if(ShareNetWork.player.table.playerontable[i].status==PosonTableInfo.EMPTY_POS)
				{
					lock(ObjectLock.objlockplayer)
					{
						drawplayer(i);
					}
					if(ShareNetWork.player.table.getNumPlayerOnTable(PosonTableInfo.HAS_USER)==1)
					{
						Batdau.SetActive(false);		
						Trangthaidoitrongban.SetActive(false);	
						Doinguoichoi.SetActive(true);		
					}else
					{
						Doinguoichoi.SetActive(false);				
					}
				}
			}
		}
		
		// Start-of-game handling, once per game; it is skipped while icompleterecon is 2 so the
		// reconnect reset above runs first. The info panel is forced closed.
		if(ShareNetWork.player.table.guigoitin5roi && !isnhangoi5roi && ShareNetWork.player.table.icompleterecon!=2)
		{
			isnhangoi5roi=true;
			Batdau.SetActive(false);	
			Doinguoichoi.SetActive(false);				
			isopeninfotable=false;	
			infotable.GetComponent<Animator>().Play("anicloseinfotable");
			// dealcard 0 starts the animated sequence: clear leftovers, fly one first-shot card
			// per seat, then calllatbaisaukhichiaxongxemaiditruoc names the first player and
			// triggers the deal.
			if(ShareNetWork.player.table.dealcard==0)
			{
				shopbaitable.transform.localPosition=new Vector3(0,0,0);
				foreach (Transform n in framecarobject.transform)
				{
					Destroy(n.gameObject);
				}
				
				foreach (Transform n in gridconlaiplayer01.transform)
				{
					Destroy(n.gameObject);
				}
				foreach (Transform n in gridconlaiplayer02.transform)
				{
					Destroy(n.gameObject);
				}
				foreach (Transform n in gridconlaiplayer03.transform)
				{
					Destroy(n.gameObject);
				}
				foreach (Transform n in gridconlaiplayer04.transform)
				{
					Destroy(n.gameObject);
				}			
				
				gridconlaiplayer01.GetComponent<UIGrid>().Reposition();
				gridconlaiplayer01.GetComponent<UIGrid>().repositionNow=true;
				gridconlaiplayer02.GetComponent<UIGrid>().Reposition();
				gridconlaiplayer02.GetComponent<UIGrid>().repositionNow=true;
				gridconlaiplayer03.GetComponent<UIGrid>().Reposition();
				gridconlaiplayer03.GetComponent<UIGrid>().repositionNow=true;
				gridconlaiplayer04.GetComponent<UIGrid>().Reposition();
				gridconlaiplayer04.GetComponent<UIGrid>().repositionNow=true;
				
				shopbaitable.GetComponent<UISprite>().SetDimensions(84, 152);
				if(arrlabaixemaidanhtruoc!=null)
				{
					for(int i=0;i<arrlabaixemaidanhtruoc.Length;i++)
					{
						if(arrlabaixemaidanhtruoc[i]!=null)
						{
							Destroy(arrlabaixemaidanhtruoc[i]);
						}
					}
				}
				// A new array replaces the old one after its cards are destroyed; slots for values
				// of 127 or more stay null and are skipped by every later step.
				arrlabaixemaidanhtruoc=new GameObject[4];
				for(int i=0;i<arrlabaixemaidanhtruoc.Length;i++)
				{
					drawseoplayer(i);
					if(ShareNetWork.player.table.localCardForFirstShot[i]<127)
					{
						arrlabaixemaidanhtruoc[i] = Instantiate(scardworld) as GameObject;
						arrlabaixemaidanhtruoc[i].transform.parent=framecarobject.transform;
						arrlabaixemaidanhtruoc[i].transform.localScale = new Vector3(1f,1f,1f);
						arrlabaixemaidanhtruoc[i].transform.localPosition = new Vector3(0,0,0);
					}
				}
				// dem counts the cards actually created and sets how long the follow-up coroutine
				// waits.
				int dem =0;
				if(arrlabaixemaidanhtruoc[0]!=null)
				{
					dem++;
					// Each seat's card flies longer than the one before (0.4, 0.8, 1.2, 1.6 s),
					// with its sound queued 0.4 s apart starting at 0.
					iTween.MoveTo(arrlabaixemaidanhtruoc[0],pivotcardworldturn1.transform.position,0.4f);
					StartCoroutine(	callamthanhchiabai(0f));
					
					
				}
				if(arrlabaixemaidanhtruoc[1]!=null)
				{
					dem++;
					iTween.MoveTo(arrlabaixemaidanhtruoc[1],pivotcardworldturn2.transform.position,0.8f);		
					
					
					StartCoroutine(	callamthanhchiabai(0.4f));
					
				}
				if(arrlabaixemaidanhtruoc[2]!=null)
				{
					dem++;
					iTween.MoveTo(arrlabaixemaidanhtruoc[2],pivotcardworldturn3.transform.position,1.2f);		
					
					
					StartCoroutine(	callamthanhchiabai(0.8f));
					
				}
				if(arrlabaixemaidanhtruoc[3]!=null)
				{
					dem++;
					iTween.MoveTo(arrlabaixemaidanhtruoc[3],pivotcardworldturn4.transform.position,1.6f);		
					
					
					StartCoroutine(	callamthanhchiabai(1.2f));
					
				}
				
				
				StartCoroutine(	calllatbaisaukhichiaxongxemaiditruoc(dem));	
			}else
			{					
				
				// Any other dealcard rebuilds the table from the snapshot arrays without
				// animation. The same lock the dealing coroutine holds is taken here.
				lock(objlockchiabairecon)
				{
					// State 2 keeps Update from starting an animated deal later in this game; the
					// pending dealing and finishing coroutines are stopped before their objects
					// are destroyed.
					ischiabaichocacnguoichoi=2;
					for(int i=0;i<lienumerator.Count;i++)
					{
						StopCoroutine(lienumerator[i]);
					}
					lienumerator.Clear();
					foreach (Transform n in framecarobject.transform)
					{
						Destroy(n.gameObject);
					}
					
					foreach (Transform n in gridconlaiplayer01.transform)
					{
						Destroy(n.gameObject);
					}
					foreach (Transform n in gridconlaiplayer02.transform)
					{
						Destroy(n.gameObject);
					}
					foreach (Transform n in gridconlaiplayer03.transform)
					{
						Destroy(n.gameObject);
					}
					foreach (Transform n in gridconlaiplayer04.transform)
					{
						Destroy(n.gameObject);
					}			
					
					gridconlaiplayer01.GetComponent<UIGrid>().Reposition();
					gridconlaiplayer01.GetComponent<UIGrid>().repositionNow=true;
					gridconlaiplayer02.GetComponent<UIGrid>().Reposition();
					gridconlaiplayer02.GetComponent<UIGrid>().repositionNow=true;
					gridconlaiplayer03.GetComponent<UIGrid>().Reposition();
					gridconlaiplayer03.GetComponent<UIGrid>().repositionNow=true;
					gridconlaiplayer04.GetComponent<UIGrid>().Reposition();
					gridconlaiplayer04.GetComponent<UIGrid>().repositionNow=true;
					
					GameObject card=null;
					// Hand cards are created only for seats whose status is HAS_USER_PLAYING,
					// using the same 1..4 seat mapping as the animated deal.
					for (int i=0; i<ShareNetWork.player.table.localCardPosition.Length; i++)
					{
						if(ShareNetWork.player.table.localCardPosition[i]==1)
						{
							if(ShareNetWork.player.table.playerontable[0].status==PosonTableInfo.HAS_USER_PLAYING)
							{
								card = Instantiate(cardconlaiplayer01) as GameObject;	
								card.transform.parent=gridconlaiplayer01.transform;
								card.transform.localScale = new Vector3(1f,1f,1f);	
								card.transform.localPosition = new Vector3(0f,0f,0f);		
								CardObject cardobject=new CardObject(card,ShareNetWork.player.table.localCards[i]);
								ShareNetWork.player.table.licardobject[0].Add(cardobject);
							}
						}else if(ShareNetWork.player.table.localCardPosition[i]==2)
						{
							if(ShareNetWork.player.table.playerontable[1].status==PosonTableInfo.HAS_USER_PLAYING)
							{
								card = Instantiate(cardconlaiplayer02) as GameObject;	
								card.transform.parent=gridconlaiplayer02.transform;
								card.transform.localScale = new Vector3(1f,1f,1f);	
								card.transform.localPosition = new Vector3(0f,0f,0f);		
								CardObject cardobject=new CardObject(card,ShareNetWork.player.table.localCards[i]);
								ShareNetWork.player.table.licardobject[1].Add(cardobject);
							}
						}else if(ShareNetWork.player.table.localCardPosition[i]==3)
						{
							if(ShareNetWork.player.table.playerontable[2].status==PosonTableInfo.HAS_USER_PLAYING)
							{
								card = Instantiate(cardconlaiplayer03) as GameObject;	
								card.transform.parent=gridconlaiplayer03.transform;
								card.transform.localScale = new Vector3(1f,1f,1f);	
								card.transform.localPosition = new Vector3(0f,0f,0f);		
								CardObject cardobject=new CardObject(card,ShareNetWork.player.table.localCards[i]);
								ShareNetWork.player.table.licardobject[2].Add(cardobject);
							}
						}else if(ShareNetWork.player.table.localCardPosition[i]==4)
						{
							if(ShareNetWork.player.table.playerontable[3].status==PosonTableInfo.HAS_USER_PLAYING)
							{
								card = Instantiate(cardconlaiplayer04) as GameObject;	
								card.transform.parent=gridconlaiplayer04.transform;
								card.transform.localScale = new Vector3(1f,1f,1f);	
								card.transform.localPosition = new Vector3(0f,0f,0f);		
								CardObject cardobject=new CardObject(card,ShareNetWork.player.table.localCards[i]);
								ShareNetWork.player.table.licardobject[3].Add(cardobject);
							}	
						}
					}
					
					gridconlaiplayer01.GetComponent<UIGrid>().Reposition();
					gridconlaiplayer01.GetComponent<UIGrid>().repositionNow=true;
					gridconlaiplayer02.GetComponent<UIGrid>().Reposition();
					gridconlaiplayer02.GetComponent<UIGrid>().repositionNow=true;
					gridconlaiplayer03.GetComponent<UIGrid>().Reposition();
					gridconlaiplayer03.GetComponent<UIGrid>().repositionNow=true;
					gridconlaiplayer04.GetComponent<UIGrid>().Reposition();
					gridconlaiplayer04.GetComponent<UIGrid>().repositionNow=true;
					
					shopbaitable.transform.localPosition=new Vector3(526,170,0);
					shopbaitable.GetComponent<UISprite>().SetDimensions(48, 87);
					int indexme=ShareNetWork.player.table.getindexplayerme();
					
					
					NGUIDebug.Log("incomplete:"+ShareNetWork.player.table.icompleterecon+":::::::"+
					              ShareNetWork.player.table.playerontable[0].status+":"+
					              ShareNetWork.player.table.playerontable[1].status+":"+
					              ShareNetWork.player.table.playerontable[2].status+":"+
					              ShareNetWork.player.table.playerontable[3].status);
					// Faces are set only on the local player's hand, and only when that seat is
					// playing.
					if(indexme==0 && ShareNetWork.player.table.playerontable[0].status==PosonTableInfo.HAS_USER_PLAYING)
					{
						for(int i=0;i<ShareNetWork.player.table.licardobject[0].Count;i++)
						{
							ShareNetWork.player.table.licardobject[0][i].scard.transform.Find("scardngua").GetComponent<UISprite>().spriteName=ShareGamesources.getnametexturecard(ShareNetWork.player.table.licardobject[0][i].icard);
						}
					}else if(indexme==1 && ShareNetWork.player.table.playerontable[1].status==PosonTableInfo.HAS_USER_PLAYING)
					{
						for(int i=0;i<ShareNetWork.player.table.licardobject[1].Count;i++)
						{
							ShareNetWork.player.table.licardobject[1][i].scard.transform.Find("scardngua").GetComponent<UISprite>().spriteName=ShareGamesources.getnametexturecard(ShareNetWork.player.table.licardobject[1][i].icard);
						}	
					}else if(indexme==2 && ShareNetWork.player.table.playerontable[2].status==PosonTableInfo.HAS_USER_PLAYING)
					{
						for(int i=0;i<ShareNetWork.player.table.licardobject[2].Count;i++)
						{
							ShareNetWork.player.table.licardobject[2][i].scard.transform.Find("scardngua").GetComponent<UISprite>().spriteName=ShareGamesources.getnametexturecard(ShareNetWork.player.table.licardobject[2][i].icard);
						}	
					}else if(indexme==3 && ShareNetWork.player.table.playerontable[3].status==PosonTableInfo.HAS_USER_PLAYING)
					{
						for(int i=0;i<ShareNetWork.player.table.licardobject[3].Count;i++)
						{
							ShareNetWork.player.table.licardobject[3][i].scard.transform.Find("scardngua").GetComponent<UISprite>().spriteName=ShareGamesources.getnametexturecard(ShareNetWork.player.table.licardobject[3][i].icard);
						}	
					}
					
					// Open grids are rebuilt for all four seats; callsortcardhabai skips seats
					// that are not playing.
					callsortcardhabai(0);
					callsortcardhabai(1);
					callsortcardhabai(2);	
					callsortcardhabai(3);
					
					// localListCardofOpen holds its count at index 0 and the cards at 1..count,
					// each shown face up in the draw grid.
					for (int i=1; i<=ShareNetWork.player.table.localListCardofOpen[0]; i++)
					{
						card = Instantiate(cardbocdaco) as GameObject;	
						card.transform.parent=gridcardbocdaco.transform;
						card.transform.localScale = new Vector3(1f,1f,1f);	
						card.transform.localPosition = new Vector3(0f,0f,0f);
						card.transform.Find("scardboc").GetComponent<UISprite>().spriteName=ShareGamesources.getnametexturecard(ShareNetWork.player.table.localListCardofOpen[i]);
					}
					gridcardbocdaco.GetComponent<UIGrid>().repositionNow=true;
					gridcardbocdaco.GetComponent<UIGrid>().Reposition();
					

					for(int i=0;i<4;i++)
					{
						if(ShareNetWork.player.table.playerontable[i].status==PosonTableInfo.HAS_USER_PLAYING)
						{
							updatesoseonguoichoi(i);
						}
					}
					// Sorts and redraws the local player's hand; getindexplayerme is expected to
					// return a valid seat here.
					callsortcard(ShareNetWork.player.table.getindexplayerme());
				}
			}			
			
		}
	}
	/// <summary>
	/// Hides five of a seat's event overlays: the event frame, the penalty announcement, the money
	/// change, the combo and the Loden/LoChung overlay.
	/// </summary>
	private void updatetrangthaiketthucvandau(int i)
	{
		arrplayer[i].transform.Find("eventgameplayer0"+(i+1)+"/sframeeventgame").gameObject.SetActive(false); 
		arrplayer[i].transform.Find("eventgameplayer0"+(i+1)+"/sbaoseo").gameObject.SetActive(false); 
		arrplayer[i].transform.Find("eventgameplayer0"+(i+1)+"/moneyeatenplayer0"+(i+1)).gameObject.SetActive(false); 
		arrplayer[i].transform.Find("eventgameplayer0"+(i+1)+"/scombo").gameObject.SetActive(false); 
		arrplayer[i].transform.Find("eventgameplayer0"+(i+1)+"/slochungloden").gameObject.SetActive(false); 	
	}
	/// <summary>
	/// Clears the three penalty markers, then marks listPenalty of them from the first: 2 marks the
	/// first two; values other than 1..3 leave all three cleared.
	/// </summary>
	private void updatesoseonguoichoi(int i)
	{
		arrplayer[i].transform.Find("sseo/sstatusseo").gameObject.SetActive(false);
		arrplayer[i].transform.Find("sseo/sseo2/sstatusseo2").gameObject.SetActive(false);		
		arrplayer[i].transform.Find("sseo/sseo3/sstatusseo3").gameObject.SetActive(false);	
		
		if(ShareNetWork.player.table.listPenalty[i]==1)
		{
			arrplayer[i].transform.Find("sseo/sstatusseo").gameObject.SetActive(true);
		}else if(ShareNetWork.player.table.listPenalty[i]==2)
		{
			arrplayer[i].transform.Find("sseo/sstatusseo").gameObject.SetActive(true);	
			arrplayer[i].transform.Find("sseo/sseo2/sstatusseo2").gameObject.SetActive(true);		
			
		}else if(ShareNetWork.player.table.listPenalty[i]==3)
		{
			arrplayer[i].transform.Find("sseo/sstatusseo").gameObject.SetActive(true);	
			arrplayer[i].transform.Find("sseo/sseo2/sstatusseo2").gameObject.SetActive(true);		
			arrplayer[i].transform.Find("sseo/sseo3/sstatusseo3").gameObject.SetActive(true);		
		}
	}
	
	
	/// <summary>
	/// Queues cards to move from hands to open areas; Update consumes the entry on its next frame.
	/// </summary>
	public void habai(int soluong,int[] dsquanbai,int[] dssohuuquanbai)
	{
		libaiha.Add(new BaiHaGiaoDien(soluong,dsquanbai,dssohuuquanbai));
	}
	public void guibai(int soluong,int[] dsquanbai,int[] dssohuuquanbai)
	{
		libaigui.Add(new BaiHaGiaoDien(soluong,dsquanbai,dssohuuquanbai));
	}
	public void bocbai(int soluong,int[] dsquanbai,int[] dssohuuquanbai)
	{
		libaiboc.Add(new BaiHaGiaoDien(soluong,dsquanbai,dssohuuquanbai));
	}
	/// <summary>
	/// Only the card array is stored; Update creates one card per element.
	/// </summary>
	public void bobaibocdaco(int soluong,int[] dsquanbai)
	{
		libobaibocdaco.Add(dsquanbai);
	}
	/// <summary>
	/// The three variants only flag the seat for a redraw in Update.
	/// </summary>
	public void xinroiban(int pos)
	{
		ShareNetWork.player.table.isupdateveplayer[pos]=true;
	}
	public void xinroiban2(int pos)
	{		
		ShareNetWork.player.table.isupdateveplayer[pos]=true;
	}
	public void xinroiban4(int pos)
	{		
		ShareNetWork.player.table.isupdateveplayer[pos]=true;
	}
	/// <summary>
	/// Resets per-game state, then raises the low-money dialog flag when money divided by 20 is
	/// below mcuocla: with mcuocla 500, 9999 gives 499 and shows the dialog, 10000 gives 500 and
	/// does not.
	/// </summary>
	public void xulyketthucvandau()
	{
		initvariable();
		if(ShareNetWork.player.money/20<ShareNetWork.player.table.mcuocla)
		{
			isthieutienchoivantientheo=true;
		}
	}
	/// <summary>
	/// Lets Update start the queued game events in its next frame.
	/// </summary>
	public void xulyeventgame()
	{
		isxulyeventgame=true;
	}
	public void xulychuyenvandaumoi()
	{
		isresetdulieuchuyensangvanmoi=true;
	}
	/// <summary>
	/// Queues a seat for a penalty-marker refresh.
	/// </summary>
	public void seo(int upos)
	{
		livitringuoibiseo.Add(upos);
	}
	public void xulybatdauxepbong()
	{
		isbatdauxepbong=true;
	}
	
	/// <summary>
	/// Queues a value for the raise/lower handling in Update; -1 only lowers.
	/// </summary>
	public void xulymyball(int ball)
	{
		liballmovestick.Add(ball);
	}
	/// <summary>
	/// Stores the money on the first seat with this user id, then flags all seats for a coin and
	/// colour refresh, even when no seat matched.
	/// </summary>
	public void updatemoney(int userid,long money)
	{
		for(int i=0;i<4;i++)
		{
			if(ShareNetWork.player.table.playerontable[i].player.userid==userid)
			{
				ShareNetWork.player.table.playerontable[i].player.money=money;
				break;
			}
		}
		isupdatemoneyshop=true;
	}
	
	/// <summary>
	/// Stores every argument on the table's s-prefixed fields and raises isroiban; this class does
	/// not read those fields back.
	/// </summary>
	public virtual void donexinroiban(int[] ac	,	int dec	,	int tn	,	int tablestatus	,	int curturn	,	int nextturn	,	byte cardOpenEndTurn	,	byte cardCloseEndTurn	,	byte cardOpenStartTurn	,	byte cardOpenExist	,	byte[] dataCardOpenEndTurn	,	byte[] dataCardCloseEndTurn	,	byte[] dataCardOpenStartTurn	,	byte[] dataCardOpenExist	,	byte[] listplayer	,	byte[] listpenalty	,	bool[] nhbihplayer	,	byte cardpointer	,	int ballinupmiddle	,	int ballindownmiddle	,	long tienthang	,	int uid	,	int upos	,	int ustatus	,	List<EventGame> lsteventgame,bool uhasshoted,bool uiscueball1pos)
	{
		ShareNetWork.player.table.sac=ac;
		ShareNetWork.player.table.sdec=dec;
		ShareNetWork.player.table.stn=tn;
		ShareNetWork.player.table.siscueball1pos=uiscueball1pos;
		ShareNetWork.player.table.shasshoted=uhasshoted;
		ShareNetWork.player.table.stablestatus=tablestatus;
		ShareNetWork.player.table.scurturn=curturn;
		ShareNetWork.player.table.snextturn=nextturn;
		ShareNetWork.player.table.scardOpenEndTurn=cardOpenEndTurn;
		ShareNetWork.player.table.scardCloseEndTurn=cardCloseEndTurn;
		ShareNetWork.player.table.scardOpenStartTurn=cardOpenStartTurn;
		ShareNetWork.player.table.scardOpenExist=cardOpenExist;
		ShareNetWork.player.table.sdataCardOpenEndTurn=dataCardOpenEndTurn;
		ShareNetWork.player.table.sdataCardCloseEndTurn=dataCardCloseEndTurn;
		ShareNetWork.player.table.sdataCardOpenStartTurn=dataCardOpenStartTurn;
		ShareNetWork.player.table.sdataCardOpenExist=dataCardOpenExist;
		ShareNetWork.player.table.slistplayer=listplayer;
		ShareNetWork.player.table.slistpenalty=listpenalty;
		ShareNetWork.player.table.snhbihplayer=nhbihplayer;
		ShareNetWork.player.table.scardpointer=cardpointer;
		ShareNetWork.player.table.sballinupmiddle=ballinupmiddle;
		ShareNetWork.player.table.sballindownmiddle=ballindownmiddle;
		ShareNetWork.player.table.stienthang=tienthang;
		ShareNetWork.player.table.suid=uid;
		ShareNetWork.player.table.supos=upos;
		ShareNetWork.player.table.sustatus=ustatus;
		ShareNetWork.player.table.slsteventgame=lsteventgame;
		ShareNetWork.player.table.isroiban=true;
		
		
	}
	/// <summary>
	/// Stores the shorter argument set on the same s-prefixed fields and raises isroiban2.
	/// </summary>
	public virtual void donexinroiban2(int[] ac,int dec	,	long tienthang	,	int tablestatus	,	int upos	,	int ustatus	,	int uid,	List<EventGame> lsteventgame,bool uhasshoted,bool uiscueball1pos)
	{
		ShareNetWork.player.table.sac=ac;
		ShareNetWork.player.table.sdec=dec;
		ShareNetWork.player.table.siscueball1pos=uiscueball1pos;
		ShareNetWork.player.table.shasshoted=uhasshoted;		
		ShareNetWork.player.table.stablestatus=tablestatus;
		ShareNetWork.player.table.stienthang=tienthang;
		ShareNetWork.player.table.suid=uid;
		ShareNetWork.player.table.supos=upos;
		ShareNetWork.player.table.sustatus=ustatus;
		ShareNetWork.player.table.slsteventgame=lsteventgame;
		ShareNetWork.player.table.isroiban2=true;
	}
	
	
	
	/// <summary>
	/// Update shows the value on its next frame.
	/// </summary>
	public void xulyshowball(int ball)
	{
		isxulyshowball=true;
		ishowball=ball;
	}
	
	/// <summary>
	/// Updates the stick id of the first seat with this user id; when that seat holds the current
	/// turn, EightBallClientGamePlay.isdoistick is also raised.
	/// </summary>
	public void donedoigay(int userid, int idstick)
	{
		for(int i=0;i<ShareNetWork.player.table.playerontable.Length;i++)
		{
			if(ShareNetWork.player.table.playerontable[i].player.userid==userid)
			{
				ShareNetWork.player.table.playerontable[i].player.idstick=idstick;
				if(ShareNetWork.player.table.curturn==i)
				{
					EightBallClientGamePlay.isdoistick=true;
				}
				break;
			}
		}
	}
}
