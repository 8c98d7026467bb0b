/*
 * Runs a five-card draw game with a second pick round, and animates a jackpot counter in the
 * background. The player sets a stake, draws, marks cards to hold, draws again, and may then pick
 * one face-down card after a first card is turned. Server replies come in through the
 * slotvideopokerListener callbacks, which only copy their arguments into fields and raise a flag.
 * Update checks those flags each frame and runs the matching path: InitStateGame for a start
 * reply, StopGame1, CodeResult or StartGame2 for a play reply, reel restoration for an error, and
 * ReceiveQuy for a jackpot value. numhand picks the phase, listhand carries card and hold values
 * at fixed indexes, and holdCard is the hold mask sent with every play request. OnEnable locks
 * input and requests a start, and only InitGame, run from that reply, unlocks it.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using SimpleJSON;
using socketplugin;


public class NoHuThanTaiController : MonoBehaviour, slotvideopokerListener
{
	/// <summary>
	/// Switches between the embedded mini panel and the full screen. Only the full screen registers
	/// with NavgatorScreen, hooks the chat line, plays sounds and reacts to Escape; only the mini
	/// panel finds MoreInfo and loads the bet table.
	/// </summary>
	public bool isMiniGame = true;

	public TweenRotPocker pockerRot;

	//state controler game
	private StateGame state = StateGame.Game1;
	/// <summary>
	/// Game1 is the draw-and-hold round on the five reels; Game2 is the pick round on the rotPocker
	/// cards. The state field decides which branch Update, CodeResult and the hold buttons take.
	/// </summary>
	private enum StateGame
	{
		Game1,Game2
	}

	private PoolAPI poolAPI;

	//UI

	private GameObject moreInfo;
	private GameObject game1;
	private GameObject game2;
	//--------------info---------------
	public UILabel mesageLabel;
	public UILabel kyvong;
	public UILabel labelQuy;
	public UILabel labelSoQuy;
	public UILabel labelCuoc;
	public UILabel labelSoCuoc;

	public UILabel labelBtLat;
	public UILabel labelBtTheo;
	public UILabel labelBtBo;
	
	//------------slot-----------------
	private Transform mask;
	/// <summary>
	/// Filled in Awake from the first five children of Game1. Index i of this array lines up with
	/// mask child i, buttonHold[i] and holdCard[i].
	/// </summary>
	private PokerSlot[] slotMachines = new PokerSlot[5];
	/// <summary>
	/// Gap in seconds between successive reel stops in StopGame1.
	/// </summary>
	private float timeStopNextSlot = 0.3f;
	
	//-----------------------
	private UILabel labelMucdat1;
	private UILabel labelMucdat2;
	private UILabel labelMucdat3;
	
	//-------------Mini game-------------------
	private MiniGameManager MManager;
	private HelpMiniGame helpMiniGame;
	private PanelLeaderBoardJackPot leaderBoad;

	private Transform buttonsGo;
	private Transform resultNoHu;

	public Transform buttonClearGold;
	public UISprite[] buttonHold;
	public TweenRotPocker[] rotPocker;

	/// <summary>
	/// Running expectation shown while holding: listhand[11] plus listhand[12+i] for every held
	/// card i, kept up to date by the hold buttons.
	/// </summary>
	private int totalkyvong = 0;

	/// <summary>
	/// Set by OnEnable and cleared only at the end of InitGame. While set, stake and action buttons
	/// show a wait message instead of acting.
	/// </summary>
	private bool lockUI = false;
	public Transform soundTrans;

	/// <summary>
	/// One byte per reel, 1 for held and 0 for free. The whole array is sent with each play
	/// request, and only reels at 0 spin in StartGame1.
	/// </summary>
	private byte[] holdCard = new byte[5];

	//-----------------Last Chat---------------
	Chat chat;
	public Transform boxLastChat;

	/// <summary>
	/// False from the moment a draw request is sent until a pull reply or an error arrives; hold,
	/// draw, cancel and follow buttons do nothing meanwhile.
	/// </summary>
	private bool isReceiveData = true;

	/// <summary>
	/// Set once ButtonBack runs, so a second Escape press does not navigate again.
	/// </summary>
	private bool isBack = false;

	/// <summary>
	/// Cleared by the first BindDataUI call, so the stake default in that method applies once per
	/// controller instance.
	/// </summary>
	private bool isFirstOpen = true;

	/// <summary>
	/// Jackpot animation state: countValue counts ticks, countCache is the number of ticks needed,
	/// oldquy is the value currently displayed, and isCountUp is the direction.
	/// </summary>
	private long countValue = 0;
	private long countCache = 0;
	private long oldquy = 0;
	private bool isCountUp = true;


	/// <summary>
	/// True while the hold buttons for cards 2 to 5 may act. RotationCards clears it, so only one
	/// pick is accepted per Game2 round.
	/// </summary>
	private bool isRotation = false;

	/// <summary>
	/// Flags raised by the listener callbacks and consumed, then reset, by Update.
	/// </summary>
	private bool isDonePull = false;
	private long jackport = 0;
	private bool isJackport = false;
	//-------------variable  pull------------
	private int idgame;// ki hieu list chon  minigame
	/// <summary>
	/// Last values received from the server. listhand is indexed directly: 1 to 5 are reel cards, 6
	/// to 10 are hold flags, 11 is the expectation base and 12 to 16 are per-card expectation
	/// additions.
	/// </summary>
	private long idsession;
	private int numhand = 0;
	private int[] listhand;
	private long moneyplayer;
	/// <summary>
	/// Stake fixed at draw time. ButtonLat copies moneycuoc into it when numhand is 0, and
	/// InitMoneyCuoc restores moneycuoc from it after a result.
	/// </summary>
	private long moneycuocbandau;
	private long moneycuoc; // tong so tien cuoc
	private int coderesult;
	private string strresult;// tra ve ket qua truong hop win....
	private long mucdat1;
	private long mucdat2;
	private long mucdat3;

	private bool isStartVideoPocker = false;
	private bool isException = false;
	/// <summary>
	/// Registers this object as the video poker listener before any lookups, so replies to requests
	/// sent from OnEnable reach it.
	/// </summary>
	void Awake ()
	{
		ShareNetWork.session.itsMessenger.setVideoPokerListener(this);

		if(isMiniGame)
		{
			moreInfo = transform.Find("MoreInfo").gameObject;
		}
		else
		{
		 	NavgatorScreen.AddScreen(GlobalVariable.TypeScreen.MiniGameNoHuThanTai);
		}

		game1 = transform.Find ("Game1").gameObject;
		game2 = transform.Find ("Game2").gameObject;
		buttonsGo = transform.Find ("ButtonGo");
		resultNoHu = transform.Find ("ShowResult");

		// Reels are the first five children of Game1 in order. Mask children with the same indexes
		// cover a reel while it spins.
		slotMachines [0] = game1.transform.GetChild (0).GetComponent<PokerSlot> ();
		slotMachines [1] = game1.transform.GetChild (1).GetComponent<PokerSlot> ();
		slotMachines [2] = game1.transform.GetChild (2).GetComponent<PokerSlot> ();
		slotMachines [3] = game1.transform.GetChild (3).GetComponent<PokerSlot> ();
		slotMachines [4] = game1.transform.GetChild (4).GetComponent<PokerSlot> ();
		mask = game1.transform.Find ("Mask");

		Transform muccuoc = transform.Find("MucCuoc");

		// Each MucCuoc child holds its stake label as its first child, in the order mucdat1,
		// mucdat2, mucdat3.
		labelMucdat1 = muccuoc.GetChild (0).GetChild (0).GetComponent<UILabel> ();
		labelMucdat2 = muccuoc.GetChild (1).GetChild (0).GetComponent<UILabel> ();
		labelMucdat3 = muccuoc.GetChild (2).GetChild (0).GetComponent<UILabel> ();

		// Looked up by type, so each scene is expected to hold one of these objects; the first
		// match found is used.
		MManager = GameObject.FindObjectOfType<MiniGameManager> ();
		helpMiniGame = GameObject.FindObjectOfType<HelpMiniGame> ();
		leaderBoad = GameObject.FindObjectOfType<PanelLeaderBoardJackPot> ();
		chat = GameObject.FindObjectOfType<Chat> ();

		labelBtLat.text = DefineLanguage.MiniGameNHTTLat[GlobalVariable.Instance.indexLanguage];
		labelBtTheo.text = DefineLanguage.MiniGameNHTTTheo[GlobalVariable.Instance.indexLanguage];
		labelBtBo.text = DefineLanguage.MiniGameNHTTBo[GlobalVariable.Instance.indexLanguage];

		poolAPI = GameObject.FindObjectOfType<PoolAPI>();
	}


	// Use this for initialization
	void Start ()
	{
		// Only the full screen routes the chat's last-message callback to ReceiveChat.
		if(!isMiniGame)
		{
			chat.lastChat = ReceiveChat;
		}

		// Every reel starts face down with its mask hidden, and all holds are cleared, before any
		// server data arrives.
		for (int i = 0; i < slotMachines.Length; i++) 
		{
		  slotMachines [i].InitCardBack ();
		  mask.GetChild(i).gameObject.SetActive(false);
		}
		ClearHoldPocker ();

		if(isMiniGame)
		{
			labelQuy.text = DefineLanguage.PockerQuy[GlobalVariable.Instance.indexLanguage];
			labelCuoc.text = DefineLanguage.MiniGameNHTTCuoc[GlobalVariable.Instance.indexLanguage];

			// The cache callback is empty, so the MoreInfo bet table fills only when the network
			// callback delivers data.
			poolAPI.ExecuteAdwardVideoPocker(OnDoneCacheNoHuThanTaiSuget,OnDoneNoHuThanTaiSuget);
		}
	}
	/// <summary>
	/// Unity calls OnEnable before Start on the first activation, and again on every reactivation
	/// after ButtonClose. Each time it locks input and asks the server for the current session.
	/// </summary>
	void OnEnable ()
	{
		//Set state
		LockAllUI(true);
		//Start game
		ShareNetWork.centersenddata.callgetstartvideopoker (0);

		// Requests a jackpot value after 1 second and then every 15 seconds; OnDisable stops it.
		InvokeRepeating ("RepeatQuy", 1,15);
		if(!isMiniGame)
		{
			if(SoundManager.instance.IsSoundOn)
				soundTrans.Find("Background").GetComponent<AudioSource>().Play();
			else
				soundTrans.Find("Background").GetComponent<AudioSource>().Stop();
		}
		// Overwritten by InitGame once the start reply is processed.
		mesageLabel.text = "Lật để chơi";
	}
	void OnDisable ()
	{
		CancelInvoke ("RepeatQuy");
	}
	void Update ()
	{
		// Escape navigates back only on the full screen, and only once.
		if (Input.GetKeyDown (KeyCode.Escape)) 
		{
			if (!isMiniGame && !isBack)
			{
				ButtonBack ();
			}
		}
		//-----------------Start Game From Get jackpot---------
		if(isStartVideoPocker)
		{
			isStartVideoPocker = false;
			// The start reply may resume a hand already in progress; InitGame chooses the view
			// from the stored numhand.
			InitStateGame (idgame, idsession, numhand, listhand, moneyplayer, moneycuocbandau, moneycuoc, coderesult, strresult, mucdat1, mucdat2, mucdat3);
		}
		//-----------------Receiver Data Pull -----------------
		if(isDonePull)
		{
			isDonePull = false;
			Debug.Log("(numhand == " + numhand + "|coderesult=" + coderesult + "state ==" + state);
			bool isStoppingGame1 = false;
			// With numhand 0, 1 or 2 while in Game1, the reels must be stopped first; StopGame1
			// then finishes the result. Any other combination skips that animation.
			if(numhand == 1 || numhand == 2 || numhand == 0)
			{
				if(state == StateGame.Game1)
				{
				  StartCoroutine(StopGame1(PockerResultGame1(listhand),HoldCardResult(listhand),strresult));
				  isStoppingGame1 = true;
				}
			}
			
			if(!isStoppingGame1)
			{
		        // numhand 0 outside Game1 ends the round directly, and numhand above 2 opens the
		        // pick round. numhand 1 or 2 while in Game2 has no branch here.
		        if(numhand == 0)
				{
					isReceiveData = true;
					CodeResult (coderesult, numhand);
				}else if(numhand > 2){
					StartGame2();
				}
			}
		}
		//-----------Refused draw------------
		if(isException)
		{
			isException = false;
			isReceiveData = true;
			// Undoes StartGame1 for the reels that were spinning. In the hold phase (numhand 1)
			// they stop on their dealt cards listhand[1..5]; in the stake phase they are turned
			// face down again.
			for (int i = 0; i < slotMachines.Length; i++) 
			{
				if(holdCard[i] == 0)
				{
					slotMachines[i].StopTween(numhand == 1 ? listhand[i + 1] : 0);
					if(numhand == 0)
						slotMachines[i].InitCardBack();
					mask.GetChild(i).gameObject.SetActive(false);
				}
			}
			// Type 3 re-enables the second-draw button in the hold phase; type 2 re-enables the
			// first draw.
			EnableButtonGame1(numhand == 1 ? 3 : 2);
			mesageLabel.text = strresult;
		}
		//-----------interactive Jackpot--------------
		if(isJackport)
		{
			isJackport = false;
			// ReceiveQuy starts a timer, so it is called here rather than inside the callback.
			ReceiveQuy(jackport);
		}
	}
	/// <summary>
	/// Switchs the state of the game by.
	/// </summary>
	/// <param name="state">State.</param>
	private void SwitchGameByState(StateGame state)
	{
		// Entering Game2 resets every pick card first, so cards from the previous round are not
		// visible when the dealer card is flipped.
		if(state == StateGame.Game1)
		{
			game1.SetActive(true);
			game2.SetActive(false);
		}else{
			game1.SetActive(false);
			game2.SetActive(true);
			for (int i = 0; i < rotPocker.Length; i++) 
			{
			  rotPocker[i].ResetValue();
			}
		}
		// The field is set after the panels are switched, so callers reading state afterwards see
		// the new round.
		this.state = state;
	}
	/// <summary>
	/// Inits the state game1.
	/// </summary>
	private void InitStateGame(int idgame, long idsession, int numhand, int[] listhand, long moneyplayer, long moneycuocbandau, long moneycuoc, int coderesult, string strresult, long mucdat1, long mucdat2, long mucdat3)
	{
		// The order matters: BindDataUI stores the stake levels and stake that InitGame and
		// InitMoneyCuoc then read.
		BindDataUI(idgame, idsession, moneyplayer, moneycuocbandau, moneycuoc, coderesult, strresult, mucdat1, mucdat2, mucdat3);
		InitGame (listhand, numhand, moneycuoc);
	}
	/// <summary>
	/// Binds the data to the UI.
	/// </summary>
	/// <param name="moneyplayer">Moneyplayer.</param>
	/// <param name="moneycuocbandau">Moneycuocbandau.</param>
	/// <param name="moneycuoc">Moneycuoc.</param>
	/// <param name="mucdat1">Mucdat1.</param>
	/// <param name="mucdat2">Mucdat2.</param>
	/// <param name="mucdat3">Mucdat3.</param>
	private void BindDataUI(int idgame, long idsession, long moneyplayer, long moneycuocbandau, long moneycuoc, int coderesult, string strresult, long mucdat1, long mucdat2, long mucdat3)
	{
		// Stores the session and stake values but not numhand or listhand; the isFirstOpen check
		// below reads the numhand field already set by the listener callback.
		labelSoCuoc.text = CommonFunction.FormatMoney (moneycuoc);

		this.idgame = idgame;
		this.idsession = idsession;
		this.moneyplayer = moneyplayer;
		this.mucdat1 = mucdat1;
		this.mucdat2 = mucdat2;
		this.mucdat3 = mucdat3;

		this.coderesult = coderesult;
		this.strresult = strresult;

		this.moneycuoc = moneycuoc;
		// While isFirstOpen is set and no hand is open, the stake shown defaults to the lowest level
		// instead of the stake the server sent.
		if(isFirstOpen && numhand == 0)
		   this.moneycuoc = mucdat1;
		isFirstOpen = false;
		this.moneycuocbandau = moneycuocbandau;
		
		// Stake levels are shown in short form, while the current stake uses the full money
		// format.
		labelMucdat1.text = CommonFunction.ToShortString(mucdat1);
		labelMucdat2.text = CommonFunction.ToShortString(mucdat2);
		labelMucdat3.text = CommonFunction.ToShortString(mucdat3);
		
		labelSoCuoc.text = CommonFunction.FormatMoney(moneycuoc);

	}
	/// <summary>
	/// Init UI.
	/// </summary>
	void InitGame (int[] listhand, int numhand, long moneycuoc)
	{
		// A negative numhand returns before LockAllUI(false), so lockUI keeps its current value.
		if (numhand < 0)
			return;
		// A hand resumed after the window closed while its reels were stopping shows its cards.
		for (int i = 0; i < slotMachines.Length; i++)
			mask.GetChild(i).gameObject.SetActive(false);
		// Stake phase. The clear-stake sprite is dimmed when there is no stake, and the draw
		// button is disabled when the stake is above the player's balance.
		if (numhand == 0) {

			if(moneycuoc <= 0)
			    buttonClearGold.GetComponent<UISprite>().spriteName = "dau_tru_hide_nohu";
			else
				buttonClearGold.GetComponent<UISprite>().spriteName = "dau_tru_nohu";

			//Switch game
			SwitchGameByState (StateGame.Game1);
			//SwitchButton Game1
			SwitchButtonGame (false);
			//reset status Game1

			if(moneycuoc > ShareNetWork.player.money)
				EnableButtonGame1 (1);
			else
				EnableButtonGame1 (2);

			if(isMiniGame)
				mesageLabel.text = "Lật để chơi";
			else {
				kyvong.text = string.Empty;
				mesageLabel.text = "Lật để chơi";
			}
			isRotation = false;

			if(numhand == 0)
			   InitMoneyCuoc ();

		} else if (numhand == 1) {

			// Hold phase after the first draw. Reels show listhand[1..5] face up without spinning,
			// and hold markers come from listhand[6..10].
			buttonClearGold.GetComponent<UISprite>().spriteName = "dau_tru_hide_nohu";
			isRotation = true;

            SwitchGameByState (StateGame.Game1);
            ClearHoldPocker ();

			for (int i = 1; i <= 5; i++) 
			{
				slotMachines [i - 1].SetCard (listhand [i]);
			}

			// ShowHoldPocker must run before the expectation sum because it fills holdCard.
			// Example: listhand[11]=100, cards 0 and 3 held, listhand[12]=20 and listhand[15]=5
			// give 125.
			ShowHoldPocker (HoldCardResult(listhand), numhand);
			EnableButtonGame1 (3);

			totalkyvong = listhand[11];
			if (holdCard[0] == 1) {
				totalkyvong += listhand[12];
			}
			if (holdCard[1] == 1) {
				totalkyvong += listhand[13];
			}
			if (holdCard[2] == 1) {
				totalkyvong += listhand[14];
			}
			if (holdCard[3] == 1) {
				totalkyvong += listhand[15];
			}
			if(holdCard[4] == 1)
			{
				totalkyvong += listhand[16];
			}
			if(isMiniGame)
				mesageLabel.text = "Kỳ vọng : " + totalkyvong;
			else
				kyvong.text = "Kỳ vọng : " + totalkyvong;

		} else if (numhand == 2) {


            // Second draw finished: each reel stops on its final card, the result is applied, and
            // the follow and fold buttons are enabled for a possible pick round.
            slotMachines[0].StopTween(PockerResultGame1(listhand)[0]);
            slotMachines[1].StopTween(PockerResultGame1(listhand)[1]);
            slotMachines[2].StopTween(PockerResultGame1(listhand)[2]);
            slotMachines[3].StopTween(PockerResultGame1(listhand)[3]);
            slotMachines[4].StopTween(PockerResultGame1(listhand)[4]);
           
           CodeResult(coderesult, numhand);
           ShowHoldPocker(HoldCardResult(listhand), numhand);
           EnableButtonGame2(true);

			BindDataUI(idgame, idsession, moneyplayer, moneycuocbandau, moneycuoc, coderesult, strresult, mucdat1, mucdat2, mucdat3);
			
		}else if(numhand > 2) {
			            // numhand above 2 resumes directly into the pick round.
			            InitGame2();
		}
		LockAllUI(false);
	}
	/// <summary>
	/// Codes the result.
	/// </summary>
	/// <param name="coderesult">Coderesult.</param>
	/// <param name="numhand">Numhand.</param>
	private void CodeResult (int coderesult, int numhand)
	{
		// Clears hold markers and zeroes holdCard before any branch runs. Codes 126 and 0 and, in
		// Game1, 9 and 127 all show the result panel and restore the stake through InitMoneyCuoc;
		// 9 or 127 in Game2 starts another pick round instead.
		ClearHoldPocker ();
		if (coderesult == 126) {
			buttonClearGold.GetComponent<UISprite>().spriteName = "dau_tru_nohu";
			SwitchButtonGame (false);
			ShowReuslt (strresult, moneycuoc);
			InitMoneyCuoc ();
			mesageLabel.text = "Lật để chơi";
			
			SoundWin();
		}
		if (coderesult == 9 || coderesult == 127) {
			if (state == StateGame.Game1) {
				buttonClearGold.GetComponent<UISprite>().spriteName = "dau_tru_nohu";
				SwitchButtonGame (false);
				ShowReuslt (strresult, moneycuoc);
				InitMoneyCuoc ();
				mesageLabel.text = "Lật để chơi";
				
				SoundLose();

			} else {
			    StartGame2();
			}
		}
		if (coderesult == 0) {
			buttonClearGold.GetComponent<UISprite>().spriteName = "dau_tru_nohu";
			SwitchButtonGame (false);
			ShowReuslt (strresult, moneycuoc);
			InitMoneyCuoc ();
		}
		// Below numhand 2 the stake and draw buttons stay visible; from 2 up, the follow and fold
		// buttons replace them.
		if (numhand < 2) {
			return;
		}
		SwitchButtonGame (true);
	}
	IEnumerator CodeResult2 (int coderesult, int numhand)
	{
		// Waits one second so the flipped pick card is visible first. The lose path runs only when
		// the pick ended the session (numhand 0) with code 9 or 127, and it shows no amount
		// because 0 is passed.
		yield return new WaitForSeconds(1f);
		if (numhand == 0) {
			if (coderesult == 9 || coderesult == 127) {
				buttonClearGold.GetComponent<UISprite>().spriteName = "dau_tru_nohu";
				SwitchButtonGame (false);
				ShowReuslt (strresult, 0);
				InitMoneyCuoc ();
				mesageLabel.text = "Lật để chơi";
				
	            SoundLose();
			}
		}
	}
	/// <summary>
	/// Starts the game1.
	/// </summary>
	private void StartGame1 (int numhand)
	{
		// Blocks further input until the reply or an error arrives. On the first draw (numhand 0)
		// all holds are cleared, so every reel spins.
		isReceiveData = false;
		
		if (numhand == 0)
			ClearHoldPocker ();
		SwitchGameByState (StateGame.Game1);
		// The value 1 in the fourth argument is what ButtonTheo also sends; ButtonHuy sends 0
		// there instead.
		ShareNetWork.centersenddata.callplayvideopoker (0, idsession, numhand, 1, holdCard, moneycuocbandau, moneycuoc);
		for (int i = 0; i < slotMachines.Length; i++) 
		{
			// Only free reels spin and get masked; held reels keep their card on screen.
			if(holdCard[i] == 0)
			{
				slotMachines[i].StartMachine();
				mask.GetChild(i).gameObject.SetActive(true);
			}
		}
		
		EnableButtonGame1(1);
	}

	/// <summary>
	/// Starts the game2.
	/// </summary>
	private void StartGame2()
	{
		// Flips rotPocker[0] to listhand[1] and leaves the others face down, with follow and fold
		// disabled until a pick finishes.
		isRotation = true;
		ClearHoldPocker ();
		SwitchGameByState(StateGame.Game2);
		EnableButtonGame2(false);
		rotPocker [0].Tween (listhand [1]);
	}

	private void InitGame2 ()
	{
		// Same as StartGame2 but for a resumed session: it also re-enables input and shows the
		// Game2 buttons, because nothing else has done so yet.
		isReceiveData = true;
		isRotation = true;
		SwitchGameByState(StateGame.Game2);
		SwitchButtonGame (true);
		EnableButtonGame2 (false);
		ClearHoldPocker ();
		rotPocker [0].Tween (listhand [1]);

		if (numhand == 2) {
			if(isMiniGame)
				mesageLabel.text = "";
			else
			{
				mesageLabel.text = "";
				kyvong.text = "";
			}
		}
	}

	/// <summary>
	/// Inits the money cuoc.
	/// </summary>
	private void InitMoneyCuoc ()
	{
		// Restores the stake to the base stake. Drawing is allowed only if it is above zero and
		// at most the balance.
		labelSoCuoc.text = CommonFunction.FormatMoney (moneycuocbandau);
		moneycuoc = moneycuocbandau;
		if (moneycuoc > 0 && moneycuoc <= ShareNetWork.player.money) {
			EnableButtonGame1 (2);
		} else {
			EnableButtonGame1 (1);
		}
	}
	IEnumerator StopGame1 (int[] resultSlot, int[] resultHold, string strresult)
	{
		buttonClearGold.GetComponent<UISprite> ().spriteName = "dau_tru_hide_nohu";
		
		yield return new WaitForSeconds (2f);
		
		mask.GetChild (0).gameObject.SetActive (false);
		slotMachines [0].StopTween (resultSlot [0]);
		yield return new WaitForSeconds(timeStopNextSlot);
		
		mask.GetChild (1).gameObject.SetActive (false);
		slotMachines [1].StopTween (resultSlot [1]);
		yield return new WaitForSeconds(timeStopNextSlot);
		
		mask.GetChild (2).gameObject.SetActive (false);
		slotMachines [2].StopTween (resultSlot [2]);
		yield return new WaitForSeconds(timeStopNextSlot);
		
		mask.GetChild (3).gameObject.SetActive (false);
		slotMachines [3].StopTween (resultSlot [3]);
		yield return new WaitForSeconds(timeStopNextSlot);
		
		mask.GetChild (4).gameObject.SetActive (false);
		slotMachines [4].StopTween (resultSlot [4]);

		mesageLabel.text = strresult;
		
		if(numhand == 0)
		{
			isReceiveData = true;
			CodeResult (coderesult, numhand);
		}
		if(numhand == 1)
		{
			isRotation = true;
			ShowHoldPocker (resultHold, numhand);
			InitStateGame(idgame, idsession, numhand, listhand, moneyplayer, moneycuocbandau, moneycuoc, coderesult, strresult, mucdat1, mucdat2, mucdat3);
		    		
		}
		if(numhand == 2)
		{
			CodeResult (coderesult, numhand);
			ShowHoldPocker (resultHold, numhand);
			EnableButtonGame2(true);
			BindDataUI(idgame, idsession, moneyplayer, moneycuocbandau, moneycuoc, coderesult, strresult, mucdat1, mucdat2, mucdat3);
		}
		yield return 0;
	}
	//==========Box Game 2======
	/// <summary>
	/// Rotations the cards.
	/// </summary>
	/// <param name="index">Index.</param>
	/// <param name="indexCard">Index card.</param>
	private void RotationCards(int index, int indexCard)
	{
		// Clearing isRotation makes hold buttons 2 to 5 ignore further taps this round. The picked
		// card shows listhand[2], the rest are revealed by TweenPockerWithOut, and CodeResult2
		// ends the round after one second.
		isRotation = false;
		rotPocker [index].Tween (listhand [2]);
		StartCoroutine(TweenPockerWithOut(index, PockerResultGame2(listhand)));
		holdCard [index] = 1;
		StartCoroutine (CodeResult2 (coderesult, numhand));
	}
	//======Quỹ Jackpot===============================

	private void RepeatQuy()
	{
		// The reply comes back through donegetjackpotvideopoker, and the new value is handled in
		// Update.
		ShareNetWork.centersenddata.callgetjackpotvideopoker(0);
	}
	/// <summary>
	/// Receives the quy.
	/// </summary>
	/// <param name="quy">Quy.</param>
	private void ReceiveQuy(long quy)
	{
		// Restarts the counter animation from the value on screen. On the first reply oldquy is 0,
		// so it jumps straight to quy and no steps are needed.
		if (IsInvoking ("StartCountQuy")) {
			CancelInvoke("StartCountQuy");
		}
		if (oldquy == 0) {
			oldquy = quy;
		}
		// Example: display 1000 and new value 1250 give 250 upward steps; display 1250 and new
		// value 1000 give 250 downward steps.
		countCache = (long)Mathf.Abs(quy - oldquy);
		if (oldquy < quy) {
			isCountUp = true;
		} else {
			isCountUp = false;
		}
		countValue = 0;
		InvokeRepeating("StartCountQuy", 0.0f, 0.01f);
	}
	/// <summary>
	/// Starts the count quy.
	/// </summary>
	private void StartCountQuy()
	{
		// Moves the display by one per tick. The tick that reaches countCache cancels the timer
		// and still applies its step, so 250 ticks land exactly on the target. With countCache 0,
		// isCountUp is false and nothing moves.
		countValue++;
		if (countValue >= countCache) {
			CancelInvoke("StartCountQuy");
		}
		if (isCountUp) {
			oldquy ++;
		} else if (countCache > 0) {
			oldquy --;
		}
		if (isMiniGame) {
			labelSoQuy.text = CommonFunction.FormatMoney (oldquy);
		} else {
			labelSoQuy.text = "[f9e804]Nổ hũ : [-]" + CommonFunction.FormatMoney (oldquy);
		}
	}

	//==========Even Button Game====================

	public void ButtonHold1()
	{
		// In the hold phase this toggles hold on card 0 and adds or removes listhand[12] from the
		// expectation. Later phases only show the result text.
		if (lockUI)
		{
			MManager.ShowMessage(DefineLanguage.MiniGameWait[GlobalVariable.Instance.indexLanguage]);
			return;
		}
		if(!isReceiveData){
			return;
		}
		if(numhand == 1)
		{
			if(holdCard[0] == 1){
				holdCard[0] = 0;
			}
			else{
				holdCard[0] = 1;
			}
			
			if (holdCard [0] == 0) {
				totalkyvong -= listhand[12];
			} else {
				totalkyvong += listhand[12];
			}
			if (isMiniGame) {
				mesageLabel.text = "Kỳ vọng : " + totalkyvong;
			} else {
				kyvong.text = "Kỳ vọng : " + totalkyvong;
			}
			ChangeSpriteHoldPocker(0, holdCard[0] == 1 ? true : false);
		}
		// ButtonHold1 has no isRotation guard and no Game2 pick, unlike the other
		// four hold buttons.
		if(numhand >= 2){
			mesageLabel.text = strresult;
		}
		SoundBetType();
	}
	/// <summary>
	/// Buttons the hold2.
	/// </summary>
	public void ButtonHold2()
	{
		
		// Cards 2 to 5 act only while isRotation is true. In the hold phase they toggle their
		// hold; in Game2 they are the pick, and card index 1 corresponds to rotPocker[1].
		if (lockUI)
		{
			MManager.ShowMessage(DefineLanguage.MiniGameWait[GlobalVariable.Instance.indexLanguage]);
			return;
		}
		
		if(!isReceiveData || !isRotation){
			return;
		}
		
		if(numhand == 1)
		{
			if(holdCard[1] == 1){
				holdCard[1] = 0;
			}
			else{
				holdCard[1] = 1;
			}
			
			if (holdCard [1] == 0) {
				totalkyvong -= listhand[13];
			} else {
				totalkyvong += listhand[13];
			}
			if (isMiniGame) {
				mesageLabel.text = "Kỳ vọng : " + totalkyvong;
			} else {
				kyvong.text = "Kỳ vọng : " + totalkyvong;
			}
			ChangeSpriteHoldPocker(1, holdCard[1] == 1 ? true : false);
		}
		if(state == StateGame.Game2)
		{
			mesageLabel.text = strresult;
			// Hold2 sets the message before RotationCards; Hold3 to Hold5 set it after. Either way
			// it is the same text, since RotationCards does not change strresult.
			RotationCards(1, listhand[2]);
		}
		
		SoundBetType();
	}
	/// <summary>
	/// Buttons the hold3.
	/// </summary>
	public void ButtonHold3()
	{
		if (lockUI)
		{
			MManager.ShowMessage(DefineLanguage.MiniGameWait[GlobalVariable.Instance.indexLanguage]);
			return;
		}
		
		if(!isReceiveData || !isRotation){
			return;
		}
		
		if(numhand == 1)
		{
			if(holdCard[2] == 1){
				holdCard[2] = 0;
			}
			else{
				holdCard[2] = 1;
			}
			
			if (holdCard [2] == 0) {
				totalkyvong -= listhand[14];
			} else {
				totalkyvong += listhand[14];
			}
			if (isMiniGame) {
				mesageLabel.text = "Kỳ vọng : " + totalkyvong;
			} else {
				kyvong.text = "Kỳ vọng : " + totalkyvong;
			}
			ChangeSpriteHoldPocker(2, holdCard[2] == 1 ? true : false);
		}
		if(state == StateGame.Game2)
		{
			RotationCards(2, listhand[2]);
			mesageLabel.text = strresult;
		}
		
		SoundBetType();
	}
	/// <summary>
	/// Buttons the hold4.
	/// </summary>
	public void ButtonHold4()
	{
		if (lockUI)
		{
			MManager.ShowMessage(DefineLanguage.MiniGameWait[GlobalVariable.Instance.indexLanguage]);
			return;
		}
		
		if(!isReceiveData || !isRotation){
			return;
		}
		
		if(numhand == 1)
		{
			if(holdCard[3] == 1){
				holdCard[3] = 0;
			}
			else{
				holdCard[3] = 1;
			}
			
			if (holdCard [3] == 0) {
				totalkyvong -= listhand[15];
			} else {
				totalkyvong += listhand[15];
			}
			if (isMiniGame) {
				mesageLabel.text = "Kỳ vọng : " + totalkyvong;
			} else {
				kyvong.text = "Kỳ vọng : " + totalkyvong;
			}
			ChangeSpriteHoldPocker(3, holdCard[3] == 1 ? true : false);
		}
		if(state == StateGame.Game2)
		{
			RotationCards(3, listhand[2]);
			mesageLabel.text = strresult;
		}
		
		SoundBetType();
	}
	/// <summary>
	/// Buttons the hold5.
	/// </summary>
	public void ButtonHold5()
	{
		if (lockUI)
		{
			MManager.ShowMessage(DefineLanguage.MiniGameWait[GlobalVariable.Instance.indexLanguage]);
			return;
		}
		
		if(!isReceiveData || !isRotation){
			return;
		}
		
		if(numhand == 1)
		{
			if(holdCard[4] == 1){
				holdCard[4] = 0;
			}
			else{
				holdCard[4] = 1;
			}
			
			if (holdCard [4] == 0) {
				totalkyvong -= listhand[16];
			} else {
				totalkyvong += listhand[16];
			}
			if (isMiniGame) {
				mesageLabel.text = "Kỳ vọng : " + totalkyvong;
			} else {
				kyvong.text = "Kỳ vọng : " + totalkyvong;
			}
			ChangeSpriteHoldPocker(4, holdCard[4] == 1 ? true : false);
		}
		if(state == StateGame.Game2)
		{
			RotationCards(4, listhand[2]);
			mesageLabel.text = strresult;
		}
		
		SoundBetType();
	}

	/// <summary>
	/// Buttons the 10 k.
	/// </summary>
	public void Button10k()
	{
		// The result panel is closed even when input is locked. The three stake buttons add
		// mucdat1, mucdat2 or mucdat3 respectively to the stake through AddMoney.
		HideResult ();
		if (lockUI)
		{
			MManager.ShowMessage(DefineLanguage.MiniGameWait[GlobalVariable.Instance.indexLanguage]);
			return;
		}
		
		AddMoney (mucdat1);
		
		
		SoundButton();
	}
	/// <summary>
	/// Buttons the 50 k.
	/// </summary>
	public void Button50k()
	{
		HideResult ();
		if (lockUI)
		{
			MManager.ShowMessage(DefineLanguage.MiniGameWait[GlobalVariable.Instance.indexLanguage]);
			return;
		}
		
		AddMoney (mucdat2);
		
		
		SoundButton();
	}

	public void Button100K()
	{
		HideResult ();
		if (lockUI)
		{
			MManager.ShowMessage(DefineLanguage.MiniGameWait[GlobalVariable.Instance.indexLanguage]);
			return;
		}
		
		AddMoney (mucdat3);
		
		
		SoundButton();
	}
	/// <summary>
	/// Buttons the max.
	/// </summary>
	public void ButtonMax()
	{
		// In the stake phase the stake is reset to 0 and then the whole balance is added, so the
		// stake becomes exactly the balance. Otherwise AddMoney rejects the change.
		HideResult ();
		if (lockUI)
		{
			MManager.ShowMessage(DefineLanguage.MiniGameWait[GlobalVariable.Instance.indexLanguage]);
			return;
		}

		if (numhand == 0)
			moneycuoc = 0;
		AddMoney (ShareNetWork.player.money);
		
		SoundButton();
	}

	public void ButtonHistory()
	{
		// Both the cached and the network result go to the same leaderboard loader; the last
		// argument asks for 5 entries.
		poolAPI.ExecuteSlotLog(OnDoneCacheNoHuThanTaiLog,OnDoneNoHuThanTaiLog,5);
		
		SoundButton();
	}
	void OnDoneCacheNoHuThanTaiLog(ArrayList lst)
	{
		MManager.LeaderBoardLoadLogNoHuThanTai(lst);
	}
	void OnDoneNoHuThanTaiLog(ArrayList lst)
	{
		MManager.LeaderBoardLoadLogNoHuThanTai(lst);
	}

	public void ButtonTop()
	{
		poolAPI.ExecuteSlotTop(OnDoneCacheNoHuThanTaiTop,OnDoneNoHuThanTaiTop,5);

		SoundButton();
	}
	void OnDoneCacheNoHuThanTaiTop(ArrayList lst)
	{
		MManager.LeaderBoardLoadTopNoHuThanTai(lst);
	}
	void OnDoneNoHuThanTaiTop(ArrayList lst)
	{
		MManager.LeaderBoardLoadTopNoHuThanTai(lst);
	}
	/// <summary>
	/// Buttons the help.
	/// </summary>
	public void ButtonHelp()
	{
		helpMiniGame.SwitchHelp(HelpMiniGame.HelpType.Pocker);
		SoundButton();
	}
	/// <summary>
	/// Buttons the suget.
	/// </summary>
	public void ButtonSuget()
	{
		// moreInfo is assigned only in Awake's mini-game branch.
		if(moreInfo.activeInHierarchy)
		{
			moreInfo.SetActive(false);
		}else{
			moreInfo.SetActive(true);
		}
		
		SoundButton();
	}
	void OnDoneCacheNoHuThanTaiSuget(ArrayList lst)
	{

	}
	void OnDoneNoHuThanTaiSuget(ArrayList lst)
	{
		if(lst.Count == 0)
			return;
		// Reads the first element of the first list item, then setting[0].betGold, as an array of
		// objects with name and value fields.
		JSONNode jsonMain = (lst[0] as JSONNode)[0];
		
		JSONNode arrayItem = jsonMain["setting"][0]["betGold"];
		
		for (int j=0; j < moreInfo.transform.childCount; j++) 
		{
			// Each MoreInfo child is one row: its first child label gets name, its second gets
			// value. Rows beyond the array length are blanked.
			if(j <= arrayItem.Count-1){
				moreInfo.transform.GetChild(j).GetChild(0).GetComponent<UILabel>().text = arrayItem[j]["name"].Value;
				moreInfo.transform.GetChild(j).GetChild(1).GetComponent<UILabel>().text = arrayItem[j]["value"].Value;
			}else{
				moreInfo.transform.GetChild(j).GetChild(0).GetComponent<UILabel>().text = "";
				moreInfo.transform.GetChild(j).GetChild(1).GetComponent<UILabel>().text = "";
			}
		}
		
	}
	/// <summary>
	/// Buttons the close.
	/// </summary>
	public void ButtonClose()
	{
		// Deactivating the object triggers OnDisable, which stops the jackpot polling.
		HideResult ();
		this.gameObject.SetActive(false);
		
		SoundButton();
	}
	
	/// <summary>
	/// Buttons the lat.
	/// </summary>
	public void ButtonLat()
	{
		// In the stake phase the current stake becomes the base stake used for later requests and
		// for InitMoneyCuoc. A stake of 0 or less is refused with a message and nothing is sent.
		HideResult ();
		if (lockUI)
		{
			MManager.ShowMessage(DefineLanguage.MiniGameWait[GlobalVariable.Instance.indexLanguage]);
			return;
		}
		
		
		if(!isReceiveData){
			return;
		}
		
		if (numhand == 0) {
			moneycuocbandau = moneycuoc;
			if(moneycuoc <= 0){
				MManager.ShowMessage(DefineLanguage.MiniGameNotEnoughMoney[GlobalVariable.Instance.indexLanguage]);
				return;
			}
		}
		if(isMiniGame)
			mesageLabel.text = "";
		else
		{
			mesageLabel.text = "";
			kyvong.text = "";
		}
		
		StartGame1 (numhand);
		SoundButton();
	}
	/// <summary>
	/// Buttons the huy.
	/// </summary>
	public void ButtonHuy()
	{
		// Sends the play request with 0 in the fourth argument and does not clear isReceiveData or
		// start any reels. The reply goes through the same donepullvideopoker path.
		HideResult ();
		if (lockUI)
		{
			MManager.ShowMessage(DefineLanguage.MiniGameWait[GlobalVariable.Instance.indexLanguage]);
			return;
		}
		
		if(!isReceiveData){
			return;
		}
		
		ShareNetWork.centersenddata.callplayvideopoker (0, idsession, numhand, 0, holdCard, moneycuocbandau, moneycuoc);
		
		SoundButton();
	}
	/// <summary>
	/// Buttons the theo.
	/// </summary>
	public void ButtonTheo()
	{
		// Setting state to Game2 before sending means Update's reply handling will not run
		// StopGame1, and CodeResult treats codes 9 and 127 as another pick round.
		HideResult ();
		if (numhand < 2) {
			return;
		}
		if (lockUI)
		{
			MManager.ShowMessage(DefineLanguage.MiniGameWait[GlobalVariable.Instance.indexLanguage]);
			return;
		}
		
		if(!isReceiveData){
			return;
		}
		
		if(numhand >= 2)
		{
			
			if(isMiniGame)
				mesageLabel.text = "";
			else
			{
				mesageLabel.text = "";
				kyvong.text = "";
			}
			state = StateGame.Game2;
			ShareNetWork.centersenddata.callplayvideopoker (0, idsession, numhand, 1, holdCard, moneycuocbandau, moneycuoc);
		}
		
		SoundButton();
	}
	

	
	/// <summary>
	/// Clears the gold.
	/// </summary>
	public void ClearGold()
	{
		// Resets the stake to the lowest level, not to zero, and enables drawing without checking
		// the balance; it does nothing outside the stake phase.
		if(numhand != 0) return;
		moneycuoc = mucdat1;
		moneycuocbandau = moneycuoc;
		labelSoCuoc.text = CommonFunction.FormatMoney (moneycuoc);
		EnableButtonGame1 (2);
		
		
		SoundButton();
	}

	

	//=======================EveState Slot=========================================
	public void ButtonSlot1()
	{
	}
	public void ButtonSlot2()
	{
	}
	public void ButtonSlot3()
	{
	}
	public void ButtonSlot4()
	{
	}
	public void ButtonSlot5()
	{
	}

	/// <summary>
	/// Switchs the button.
	/// </summary>
	/// <param name="isButtonGame2">If set to <c>true</c> is button game2.</param>
	private void SwitchButtonGame(bool isButtonGame2)
	{
		// buttonsGo child 0 holds the stake-phase buttons and child 1 holds the follow and fold
		// pair; exactly one of them is shown.
		if(!isButtonGame2)
		{
			buttonsGo.GetChild(0).gameObject.SetActive(true);
			buttonsGo.GetChild(1).gameObject.SetActive(false);
		}else{
			buttonsGo.GetChild(0).gameObject.SetActive(false);
			buttonsGo.GetChild(1).gameObject.SetActive(true);
		}
	}
	/// <summary>
	/// Changes both the sprite and the collider, so disabled buttons look inactive and also ignore
	/// clicks.
	/// </summary>
	private void EnableButtonGame2(bool isEnable)
	{
		if (isEnable) {
			buttonsGo.GetChild (1).GetChild (0).GetComponent<UISprite> ().spriteName = "theo_nohu";
			buttonsGo.GetChild (1).GetChild (1).GetComponent<UISprite> ().spriteName = "bo_nohu";
			
			buttonsGo.GetChild (1).GetChild (0).GetComponent<BoxCollider> ().enabled = true;
			buttonsGo.GetChild (1).GetChild (1).GetComponent<BoxCollider> ().enabled = true;
		} else {
			buttonsGo.GetChild (1).GetChild (0).GetComponent<UISprite> ().spriteName = "theo_disable_nohu";
			buttonsGo.GetChild (1).GetChild (1).GetComponent<UISprite> ().spriteName = "bo_disable_nohu";
			
			buttonsGo.GetChild (1).GetChild (0).GetComponent<BoxCollider> ().enabled = false;
			buttonsGo.GetChild (1).GetChild (1).GetComponent<BoxCollider> ().enabled = false;
		}
	}
	/// <summary>
	/// Enables the button game1.
	/// </summary>
	/// <param name="type">Type: 1 Lat Disable, 2 Lat Enable, 3 Rut Enable.</param>
	private void EnableButtonGame1(int type)
	{
		// Type 1 labels the disabled button for a second draw when numhand is 1, and for a first
		// draw otherwise. Any other type changes nothing except resizing.
		switch (type) {
		case 1:
			labelBtLat.transform.parent.GetComponent<UISprite>().spriteName = "nutlat_disable_nohu";
			labelBtLat.transform.parent.GetComponent<BoxCollider>().enabled = false;
			if(numhand == 1)
			    labelBtLat.text = DefineLanguage.MiniGameNHTTRut[GlobalVariable.Instance.indexLanguage];
			else
				labelBtLat.text = DefineLanguage.MiniGameNHTTLat[GlobalVariable.Instance.indexLanguage];
			break;
		case 2:
			labelBtLat.transform.parent.GetComponent<UISprite>().spriteName = "nutlat_nohu";
			labelBtLat.transform.parent.GetComponent<BoxCollider>().enabled = true;
			labelBtLat.text = DefineLanguage.MiniGameNHTTLat[GlobalVariable.Instance.indexLanguage];
			break;
		case 3:
			labelBtLat.transform.parent.GetComponent<UISprite>().spriteName = "nutrut_nohu";
			labelBtLat.transform.parent.GetComponent<BoxCollider>().enabled = true;
			labelBtLat.text =  DefineLanguage.MiniGameNHTTRut[GlobalVariable.Instance.indexLanguage];
			break;
		default:
			break;
		}
		// Runs for every type, so the button resizes to the sprite just set.
		labelBtLat.transform.parent.GetComponent<UISprite> ().MakePixelPerfect ();
	}
	/// <summary>
	/// Clears the hold pocker.
	/// </summary>
	private void ClearHoldPocker()
	{
		// Hides both marker styles and zeroes holdCard for as many entries as buttonHold has.
		for (int i = 0; i < buttonHold.Length; i++) {
			buttonHold[i].transform.GetChild(0).gameObject.SetActive(false);
			buttonHold[i].transform.GetChild(1).gameObject.SetActive(false);
			holdCard[i] = 0;
		}
	}
	/// <summary>
	/// Shows the hold pocker.
	/// </summary>
	/// <param name="result">Result.</param>
	/// <param name="numhand">Numhand.</param>
	private void ShowHoldPocker(int[] result, int numhand)
	{
		// numhand 1 turns on the first marker style for held cards, and numhand 2 the second. The
		// first style is only switched on, never off, so callers clear first when needed. holdCard
		// is copied from result in every case.
		for (int i = 0; i < buttonHold.Length; i++) {
			if(numhand == 1)
			{
				if(result[i] == 1)
				  buttonHold[i].transform.GetChild(0).gameObject.SetActive(true);
				buttonHold[i].transform.GetChild(1).gameObject.SetActive(false);
			}else if(numhand == 2)
			{
				buttonHold[i].transform.GetChild(0).gameObject.SetActive(false);
				if(result[i] == 1)
					buttonHold[i].transform.GetChild(1).gameObject.SetActive(true);
			}
			holdCard[i] = (byte) result[i];
		}
	}

	private void ChangeSpriteHoldPocker(int index, bool isShow)
	{
		// Only the first marker style, used in the hold phase, is toggled here.
		buttonHold [index].transform.GetChild (0).gameObject.SetActive (isShow);
	}
	/// <summary>
	/// Adds the money.
	/// </summary>
	/// <param name="money">Money.</param>
	private void AddMoney(long money)
	{
		// Stake changes are allowed only in the stake phase. Example: balance 100000 and stake
		// 30000 plus 50000 gives 80000; adding 50000 again would reach 130000, so it is refused
		// and the stake stays 80000.
		if (numhand != 0) {
			return;
		}

		if (moneycuoc + money > ShareNetWork.player.money) {
			MManager.ShowMessage(DefineLanguage.MiniGameNotEnoughMoney1[GlobalVariable.Instance.indexLanguage]);
			return;
		}
		
		moneycuoc += money;
		labelSoCuoc.text = CommonFunction.FormatMoney (moneycuoc);
		
		EnableButtonGame1 (2);
		
		buttonClearGold.GetComponent<UISprite>().spriteName = "dau_tru_nohu";
		
		
		
	}

	IEnumerator TweenPockerWithOut(int index, int[] indexCard)
	{
		// Starts at rotPocker[1] because rotPocker[0] is the dealer card, skips the picked index,
		// and reveals the rest 0.2 s apart using listhand[3], [4] and [5] in order. With five
		// cards and pick 2, cards 1, 3 and 4 get listhand[3], [4] and [5].
		int tempIndex = 0;
		for (int i = 1; i < rotPocker.Length; i++) {

			if(i == index)
				continue;
			
			yield return new WaitForSeconds(0.2f);
			
			rotPocker[i].Tween(indexCard[tempIndex]);
			tempIndex++;
		}
		// Follow and fold are re-enabled only after the last card is revealed.
		EnableButtonGame2(true);
		BindDataUI(idgame, idsession, moneyplayer, moneycuocbandau, moneycuoc, coderesult, strresult, mucdat1, mucdat2, mucdat3);
	}

	/// <summary>
	/// Locks all UI.
	/// </summary>
	/// <param name="isLock">If set to <c>true</c> is lock.</param>
	private void LockAllUI(bool isLock)
	{
		lockUI = isLock;
	}
	
	/// <summary>
	/// Pockers the result game1.
	/// </summary>
	/// <returns>The result game1.</returns>
	/// <param name="listHand">List hand.</param>
	private int[] PockerResultGame1(int[] listHand)
	{
		// Cards for reels 0 to 4, taken from listhand[1..5] of the field.
		return new int[5]{listhand[1],listhand[2],listhand[3],listhand[4],listhand[5]};
	}
	
	/// <summary>
	/// Pockers the result game2.
	/// </summary>
	/// <returns>The result game2.</returns>
	/// <param name="listHand">List hand.</param>
	private int[] PockerResultGame2(int[] listHand)
	{
		// The three cards revealed by TweenPockerWithOut, taken from listhand[3..5] of the field.
		return new int[3]{listhand[3],listhand[4],listhand[5]};
	}
	/// <summary>
	/// Holds the card result.
	/// </summary>
	/// <returns>The card result.</returns>
	/// <param name="listHand">List hand.</param>
	private int[] HoldCardResult(int[] listHand)
	{
		// Hold flags for reels 0 to 4, taken from listhand[6..10] of the field.
		return new int[5]{listhand[6],listhand[7],listhand[8],listhand[9],listhand[10]};
	}
	/// <summary>
	/// Show result of result hand.
	/// </summary>
	/// <param name="strresult">Strresult.</param>
	/// <param name="money">Money.</param>
	void ShowReuslt (string strresult, long money)
	{
		// Child 0 of the result panel shows the text and child 1 the amount. A money value of 0
		// leaves the amount blank, and the panel hides itself after 2 seconds.
		resultNoHu.gameObject.SetActive (true);
		resultNoHu.GetChild (0).GetComponent<UILabel> ().text = strresult;
		if (money != 0) {
			resultNoHu.GetChild (1).GetComponent<UILabel> ().text = "+" + CommonFunction.FormatMoney (money);
		} else {
			resultNoHu.GetChild (1).GetComponent<UILabel> ().text = "";
		}
		Invoke ("DelayHideResult", 2);
	}

	void HideResult ()
	{
		// Cancelling the pending DelayHideResult keeps an old timer from hiding a panel shown
		// later.
		CancelInvoke ("DelayHideResult");
		resultNoHu.gameObject.SetActive (false);
	}

	void DelayHideResult ()
	{
		resultNoHu.gameObject.SetActive (false);
	}

	/// <summary>
	/// Sounds the button.
	/// </summary>
	void SoundButton()
	{
		// The click sound is played in both modes; the other sounds below play only on the full
		// screen with sound on.
		SoundManager.instance.PlayEfxClicked();
	}
	/// <summary>
	/// Sounds the bet type.
	/// </summary>
	public void SoundBetType()
	{
		// Sounds are children of soundTrans, found by name on each call.
		if(SoundManager.instance.IsSoundOn && !isMiniGame)
		{
			soundTrans.Find("MoneyFly").GetComponent<AudioSource>().Play();
		}
	}
	/// <summary>
	/// Sounds the win.
	/// </summary>
	public void SoundWin()
	{
		if(SoundManager.instance.IsSoundOn && !isMiniGame)
		{
			soundTrans.Find("Win").GetComponent<AudioSource>().Play();
		}
	}
	/// <summary>
	/// Sounds the lose.
	/// </summary>
	public void SoundLose()
	{
		if(SoundManager.instance.IsSoundOn && !isMiniGame)
		{
			soundTrans.Find("Lose").GetComponent<AudioSource>().Play();
		}
	}


	public void 	donepullvideopoker (int idgame, long idsession, int numhand, int[] listhand, long moneyplayer, long moneycuocbandau, long moneycuoc, int coderesult, string strresult, long mucdat1, long mucdat2, long mucdat3)
	{
		// Copies the reply into fields and raises isDonePull, so Update handles it on its next
		// frame. isReceiveData is re-enabled here, before the reel animation runs.
		this.idgame = idgame;
		this.idsession = idsession;
		this.numhand = numhand;
		this.listhand = listhand;
		this.moneyplayer = moneyplayer;
		this.moneycuoc = moneycuoc;
		this.moneycuocbandau = moneycuocbandau;

		this.coderesult = coderesult;
		this.strresult = strresult;
		this.mucdat1 = mucdat1;
		this.mucdat2 = mucdat2;
		this.mucdat3 = mucdat3;

		isReceiveData = true;
		isDonePull = true;
	}
	public void     donegetjackpotvideopoker(long jackport, int idgame)
	{
		// Only stores the value; Update passes it to ReceiveQuy.
		this.jackport = jackport;
		isJackport = true;
	}
	
	public void exceptionpullslotpoker(string message)
	{
		// The error text is kept in strresult, and Update shows it after restoring the reels.
		this.strresult = message;
		isException = true;
	}
	public void     donestartvideopoker(int idgame, long idsession, int numhand, int[] listhand, long moneyplayer, long moneycuocbandau, long moneycuoc, int coderesult, string strresult, long mucdat1, long mucdat2, long mucdat3)
	{
		// Same field copy as a pull reply, but it raises isStartVideoPocker so Update runs
		// InitStateGame. isReceiveData is left as it was.
		this.idgame = idgame;
		this.idsession = idsession;
		this.numhand = numhand;
		this.listhand = listhand;
		this.moneyplayer = moneyplayer;
		this.moneycuoc = moneycuoc;
		this.moneycuocbandau = moneycuocbandau;
		
		this.coderesult = coderesult;
		this.strresult = strresult;
		this.mucdat1 = mucdat1;
		this.mucdat2 = mucdat2;
		this.mucdat3 = mucdat3;
		isStartVideoPocker = true;
	}

	

	//---------------------Last Chat-------------
	/// <summary>
	/// Receives the chat.
	/// </summary>
	/// <param name="name">Name.</param>
	/// <param name="time">Time.</param>
	/// <param name="content">Content.</param>
	/// <param name="color">Color.</param>
	void ReceiveChat(string name, string time, string content, Color color)
	{
		// Only the name and content are shown; time and color are ignored.
		boxLastChat.GetChild (0).GetComponent<UILabel> ().text = name + " : " + content;
	}
	/// <summary>
	/// Shows the chat.
	/// </summary>
	public void ShowChat()
	{
		// The chat panel is the chat object's first child.
		chat.transform.GetChild (0).gameObject.SetActive (true);
		SoundButton ();
	}
	/// <summary>
	/// Hides the chat.
	/// </summary>
	public void HideChat()
	{
		chat.transform.GetChild (0).gameObject.SetActive (false);
		SoundButton ();
	}

	public void ButtonBuyGold()
	{
		// Pushes Shop onto the navigator stack before loading it, so going back from the shop can
		// return here.
		NavgatorScreen.AddScreen(GlobalVariable.TypeScreen.Shop);
		AutoFade.LoadLevel("Shop",0.5f,0.2f,Color.clear);
		
		SoundButton();
	}


	/// <summary>
	/// Show tab MenuPerson
	/// </summary>
	public void ButtonBack()
	{
		// Setting isBack first keeps Update from calling this again while the scene fade runs.
		isBack = true;
		NavgatorScreen.BackScreen();
		AutoFade.LoadLevel("MenuGame",0.5f,0.2f,Color.clear);
		
		SoundButton();
	}
}
