/*
 * Runs the lucky wheel screen: it loads the wheel slots and cue skin names, shows money, diamonds
 * and spins, spins the wheel through the server, shows the prize, and counts down to the free-turn
 * reset. callStart starts a spin locally, and the server answers through the luckyboxListener
 * callbacks, which only set fields and flags. Update picks up those flags and restarts the wheel
 * toward the server's angle. FixedUpdate slows the wheel at a constant rate and, once it stops,
 * shows the prize of slot vi_tri_item_nhan_duoc and unlocks the screen through initNewSpin. The
 * countdown chains two requests, reset time and then current time, before starting a one-second
 * tick.
 */
using UnityEngine;
using System.Collections;
using socketplugin;
using System.Collections.Generic;
using SimpleJSON;
using SkinnyType;
using System;

public class PanelPublic_LuckyBox : MonoBehaviour,luckyboxListener
{
    public static float timeFly = 0;
    public GameObject panelReward;
    public GameObject panelFlyGold;
    public PanelLoading loadList;
    public UILabel lbMoney;
    public UILabel lbDiamond;
    public UILabel lbSpin;
    public GameObject wheelLabel;
    public GameObject ketquathuong;
    public SkinnyCache cueCache;
    public GameObject mamObject;
    public GameObject blocker;
    public GoldEffect goldEff;

    /// <summary>
    /// For each slot, wheelData holds the amount and wheelType the kind (1 money, 2 diamonds, 3
    /// cue, 4 VIP, 5 turns); both are sized to the slot count the server sends.
    /// </summary>
    private long[] wheelData;
    private int[] wheelType;

    public UILabel labelTitle;
    public UILabel labelTimeLeft;
    public UILabel labelAddFreeTurn;

    private int money;

    /// <summary>
    /// Deceleration in degrees per second squared; a start speed of sqrt(2*80*d) brings the wheel
    /// to rest after about d degrees.
    /// </summary>
    private float gia_toc_quay = 80f;
    /// <summary>
    /// A quarter of this angle, 5.625 degrees, is added to every drawn wheel angle as a fixed
    /// offset.
    /// </summary>
    private float goc_item = 22.5f;

    /// <summary>
    /// isstartspin is set while a spin runs and isendspin once the wheel has stopped, so the prize
    /// block in FixedUpdate runs once per spin.
    /// </summary>
    bool isstartspin = false;
    bool isendspin = false;
    public UI2DSprite sVongQuay;
    public UISprite sMuiTen;
    public BoxCollider col;
    private int cue = -1;
    private float gocquay;
    private float thoi_gian_quay;
    private float goc_hien_tai;
    private float tong_goc_quay_duoc;
    private float van_toc_quay;
    public int vi_tri_item_nhan_duoc;
    public bool dang_quay = false;

    private long moneyspined;

    /// <summary>
    /// Server time at the countdown start, in milliseconds, since setTimeRemaining adds runTime *
    /// 1000 to it.
    /// </summary>
    private long timeAtLoad;
    private bool isDoneLoadGocQuay = false;
    private bool isErrorLoadGocQuay = false;
    private string message = string.Empty;
	private float runTime;

    private DateTime datetimeReset;
    public NotiMessage noti;
    public PlayerInfo playerInfo;

    public UI2DSprite spriteCue;

	private PoolAPI poolAPI;

	private ArrayList listSkinny;
	void Start (){
		poolAPI = FindObjectOfType<PoolAPI>() as PoolAPI;
		poolAPI.ExecuteSkinny(doneSkinnyName);
        mamObject.SetActive(false);
        updateLabel();
        loadWheelData();
        requestTimeReset();
    }

    void Update(){
        // Back is ignored while the blocker is shown, so the screen cannot be left during a spin.
        if(Input.GetKeyDown(KeyCode.Escape)){
            Debug.Log (blocker + "block");
            if(!blocker.activeSelf){
                callBack();
            }
        }
        if(isDoneLoadGocQuay){
            isDoneLoadGocQuay = false;
            SoundManager.instance.PlaySoundSlowLucky();
            sVongQuay.GetComponent<Transform>().localEulerAngles = new Vector3 (0f, 0f, 0f);
            tong_goc_quay_duoc = 0;
            // The wheel restarts from angle 0 with a speed that stops it after |gocquay| degrees:
            // for 3600 degrees, sqrt(2*80*3600) ≈ 759 degrees per second, about 9.5 seconds of
            // spin. isstartspin is still set from callStart, so FixedUpdate runs the motion.
            van_toc_quay = Mathf.Sqrt (2f * gia_toc_quay * Mathf.Abs(gocquay));
        }
        // A failed spin shows the server message, stops the wheel and unlocks the screen with
        // no prize, as initNewSpin does after a spin.
        if(isErrorLoadGocQuay){
            isErrorLoadGocQuay = false;
            noti.ShowNotification(message);
            sVongQuay.GetComponent<Transform>().localEulerAngles = new Vector3 (0f, 0f, 0f);
            van_toc_quay = 0;
            blocker.SetActive(false);
            updateLabel ();
            initNewSpin ();
        }
    }

	void doneSkinnyName(ArrayList result){
		listSkinny = new ArrayList ();
		// Only the first element of the result is read; each child of that node is one cue skin,
		// matched later by id for cue prizes.
		JSONNode node = result [0] as JSONNode;
		for (int i = 0; i < node.Count; i++) {
			listSkinny.Add (node [i]);
		}
		Debug.Log ("done!!!!");
	}

    public void loadWheelData(){
        loadList.StartLoading();
        
		PoolAPI poolAPI = FindObjectOfType<PoolAPI> () as PoolAPI;
		poolAPI.ExecuteLuckyBox (rebindWheel, rebindWheel);
    }

	private void rebindWheel(ArrayList result){
		mamObject.SetActive(true);
		// Server slot i labels child i of wheelLabel, so the list must not be longer than the
		// wheel's label children.
		var node = result[0] as SimpleJSON.JSONNode;
		var countList = node.Count;
		wheelData = new long[countList];
		wheelType = new int[countList];
		for(int i=0;i<countList;i++){
			var item = node[i];
			(wheelLabel.transform.GetChild(i).GetComponent<UILabel>()).text = item ["name"].Value;
			getWheelType(item,i);
		}
		loadList.StopLoad();
	}

	private void getWheelType(JSONNode node,int index)
    {
        // The first positive field sets the prize kind, in the order money, jewel, cue, vip; if
        // none is positive, the slot is type 5 and holds the wheel value, which may be 0.
        var money = (long)node["money"].AsDouble;
        var diamond = (long)node["jewel"].AsDouble;
        var cue = node["cue"].AsInt;
        var vip = node["vip"].AsInt;

        if (money > 0)
        {
            wheelType[index] = 1;
            wheelData[index] = money;
        }
        else if (diamond > 0) {
            wheelType[index] = 2;
            wheelData[index] = diamond;
        }
        else if (cue > 0)
        {
            wheelType[index] = 3;
            wheelData[index] = cue;
        }
        else if (vip > 0)
        {
            wheelType[index] = 4;
            wheelData[index] = vip;
        }
        else
        {
            wheelType[index] = 5;
            wheelData[index] = node["wheel"].AsInt;
        }
    }

    private void updateLabel()
    {
        Debug.Log(ShareNetWork.player.money);
        lbMoney.text = CommonFunction.FormatMoney(ShareNetWork.player.money);
        lbDiamond.text = CommonFunction.FormatMoney(ShareNetWork.player.jewel);
        lbSpin.text = string.Empty + ShareNetWork.player.numspin + " " + DefineLanguage.LuckyBoxTurn[GlobalVariable.Instance.indexLanguage];
        playerInfo.displayInfo();
    }

	void FixedUpdate ()
	{
		// Inside FixedUpdate, Time.deltaTime returns the fixed step. Each step, speed falls by
		// gia_toc_quay per second and the angle moves in the negative z direction by that step's
		// distance.
		if (isstartspin && !isendspin) {
			if (van_toc_quay > 0) {
				thoi_gian_quay += Time.deltaTime;
				van_toc_quay -= gia_toc_quay * Time.deltaTime;
				tong_goc_quay_duoc -= van_toc_quay * Time.deltaTime - gia_toc_quay * Time.deltaTime * Time.deltaTime / 2;
				sVongQuay.GetComponent<Transform>().localEulerAngles = new Vector3 (0f, 0f, tong_goc_quay_duoc + goc_item / 4);
			} else {
				isendspin = true;
				UILabel titleItem = ketquathuong.GetComponent<UILabel> ();
				UISprite spriteReward = (ketquathuong.transform.GetChild (0)).gameObject.GetComponent<UISprite> ();
				// The reward view is cleared first, so the sprite or cue image of an earlier prize
				// does not carry over.
				spriteReward.spriteName = string.Empty;
				spriteReward.transform.localScale = new Vector3 (1f, 1f, 1f);
				spriteCue.sprite2D = null;
				if (wheelType [vi_tri_item_nhan_duoc] == 1) {
					titleItem.text = string.Empty + CommonFunction.FormatMoney (wheelData [vi_tri_item_nhan_duoc]);
					spriteReward.spriteName = "Gold (1)";
					spriteReward.MakePixelPerfect ();
				} else if (wheelType [vi_tri_item_nhan_duoc] == 2) {
					titleItem.text = string.Empty + CommonFunction.FormatMoney (wheelData [vi_tri_item_nhan_duoc]);
					spriteReward.spriteName = "Diamond (1)";
					spriteReward.MakePixelPerfect ();
				} else if (wheelType [vi_tri_item_nhan_duoc] == 3) {
					foreach (var item in listSkinny){
						var tmp = item as SimpleJSON.JSONNode;
						if(tmp["id"].AsInt == cue){
							titleItem.text = string.Empty + tmp["namevni"].Value;
						}
					}
					// cue comes from donerewardcue and skin ids start at 1, so cue-1 is the cache
					// index; the title comes from the listSkinny entry with the same id.
					spriteCue.sprite2D = cueCache.skinies [cue-1];
				} else if (wheelType [vi_tri_item_nhan_duoc] == 4) {
					// VIP values 1, 2 and 3 map to day, week and month; any other value sets
					// neither the sprite nor the title.
					switch (wheelData [vi_tri_item_nhan_duoc]) {
						case 1:
							spriteReward.spriteName = "VIP Green1";
							titleItem.text = DefineLanguage.TypeVIPDay [GlobalVariable.Instance.indexLanguage];
							break;
						case 2:
							spriteReward.spriteName = "VIP Pink2";
							titleItem.text = DefineLanguage.TypeVIPWeek [GlobalVariable.Instance.indexLanguage];
							break;
						case 3:
							spriteReward.spriteName = "VIP Red 3";
							titleItem.text = DefineLanguage.TypeVIPMonth [GlobalVariable.Instance.indexLanguage];
							break;
					}
					spriteReward.MakePixelPerfect ();
					spriteReward.transform.localScale = new Vector3 (0.9f, 0.9f, 0.9f);
				} else {
					titleItem.text = string.Empty + wheelData [vi_tri_item_nhan_duoc] + " " + DefineLanguage.LuckyBoxTurn [GlobalVariable.Instance.indexLanguage];
				}

				// Money and diamond prizes play the flying effect and unlock the screen when
				// ItsRaining ends; other prizes unlock at once.
				if (wheelType[vi_tri_item_nhan_duoc] == 1) {
					UILabel titlemoney = panelFlyGold.transform.GetChild (1).gameObject.GetComponent<UILabel> ();
					titlemoney.text = "+" + CommonFunction.ToShortString (wheelData [vi_tri_item_nhan_duoc]);
					goldEff.type = 0;
					SoundManager.instance.PlaySoundReward();
                    StartCoroutine(ItsRaining(2));
				} else if (wheelType [vi_tri_item_nhan_duoc] == 2) {
					UILabel titlemoney = panelFlyGold.transform.GetChild (1).gameObject.GetComponent<UILabel> ();
					titlemoney.text = "+" + CommonFunction.ToShortString (wheelData [vi_tri_item_nhan_duoc]);
					goldEff.type = 1;
					SoundManager.instance.PlaySoundReward();
                    StartCoroutine(ItsRaining(2));
				} else {
                    blocker.SetActive(false);
					updateLabel ();
					initNewSpin ();
					// A turns slot holding 0 counts as a loss: it plays the loss sound and returns
					// before the reward panel opens.
					if (wheelType [vi_tri_item_nhan_duoc] == 5) {
						if (wheelData [vi_tri_item_nhan_duoc] > 0) {
							SoundManager.instance.PlaySoundAddTurn ();
						} else {
							SoundManager.instance.PlaySoundLooseTurn ();
							return;
						}
					}
					panelReward.SetActive (true);
				}
			}
		}
	}

    /// <summary>
    /// Shows the fly effect and its third child for timeFly seconds, then hides that child, unlocks
    /// the screen, opens the reward panel and resets for the next spin.
    /// </summary>
    IEnumerator ItsRaining(float timeFly){
        panelFlyGold.SetActive(true);
        goldEff.setOpen();
		panelFlyGold.transform.GetChild (2).gameObject.SetActive(true);
        yield return new WaitForSeconds(timeFly);
		panelFlyGold.transform.GetChild (2).gameObject.SetActive(false);
        blocker.SetActive(false);
		panelReward.SetActive(true);
        updateLabel ();
		initNewSpin ();
    }

	/// <summary>
	/// Returns the arrow to its idle sprite and re-enables the button collider so that callStart
	/// can run again.
	/// </summary>
	void initNewSpin (){
		isstartspin = false;
		isendspin = false;
		sMuiTen.spriteName = "VONG_QUAY (1)";
		col.enabled = true;
	}

	void callStart (GameObject obj){
        SoundManager.instance.PlayEfxClickLucky();
        // The label shows one turn less at once; ShareNetWork.player.numspin itself is not changed
        // here.
        if (ShareNetWork.player.numspin > 0) {
            blocker.SetActive(true);
            int spinleft = ShareNetWork.player.numspin - 1;
            lbSpin.text = spinleft + " " + DefineLanguage.LuckyBoxTurn [GlobalVariable.Instance.indexLanguage];
            col.enabled = false;
            sMuiTen.spriteName = "VONG_QUAY (19)";
            isstartspin = true;
            isstartspin = true;
            isendspin = false;
            // Until the server answers, the wheel turns at the speed for 4320 degrees (about 831
            // degrees per second). donequayluckybox and Update then replace gocquay and restart
            // the motion.
            gocquay = -36000f;
            tong_goc_quay_duoc = 0;
            van_toc_quay = Mathf.Sqrt(2f * gia_toc_quay * Mathf.Abs(4320));

            SoundManager.instance.PlaySoundFastLucky();
            ShareNetWork.centersenddata.callquayluckyboxnhanthuong(this);
        }else{
            noti.ShowNotification(DefineLanguage.LuckyBoxCantSpin[GlobalVariable.Instance.indexLanguage]);
            // IsInvoking stops repeated presses from queuing more than one delayed move to the
            // shop.
            if (!IsInvoking("buyMiniGame")) {
                Invoke("buyMiniGame", GlobalVariable.Instance.TIME_WAIT_POPUP);
            }
        }
        // During the tutorial, the fourth child of the button's parent is hidden after a press.
        if(PlayerPrefs.GetInt("TutorialStatus") == 0){
            obj.transform.parent.GetChild(3).gameObject.SetActive(false);
        }
	}

	/// <summary>
	/// Server reply for a spin: gocquay is the angle to travel and vitrinhanduoc is the prize slot
	/// index, which must lie within the wheel arrays.
	/// </summary>
	public void donequayluckybox (float gocquay, int vitrinhanduoc)
	{
		
        this.vi_tri_item_nhan_duoc = vitrinhanduoc;
        Debug.Log (vitrinhanduoc + "vitri");
		this.gocquay = gocquay;
        isDoneLoadGocQuay = true;
	}

	/// <summary>
	/// The value is read only when the wheel stops on a type 3 slot; before the first call it is
	/// -1.
	/// </summary>
	public void donerewardcue (int cue)
	{
        Debug.Log(cue + "FSAFEEFW");
		this.cue = cue;

	}

	public void exceptionquayluckybox (string message)
	{
        isErrorLoadGocQuay = true;
		this.message = message;
	}

	public void donemualuotquay ()
	{
	}

	public void exceptionmualuotquay (string message)
	{
	}

    public void requestTimeNow(){
        poolAPI.ExecuteTimeNow(OnDoneRequestNow);
    }

    private void OnDoneRequestNow(string result)
	{
		// A failed parse leaves timeAtLoad at 0; the tick runs at once and then every second.
		Int64.TryParse (result, out timeAtLoad);
		InvokeRepeating ("setTimeRemaining", 0f, 1f);
	}

    private void OnErrorRequestNow()
    {
        
    }

    public void requestTimeReset()
    {
		poolAPI.ExecuteTimeReset (OnDoneRequestReset);
    }

    private void OnDoneRequestReset(string result)
	{
		Int64 retultInt = 0;
		// The reset time is stored before the current time is requested, so datetimeReset is set
		// before this chain starts the tick.
		Int64.TryParse (result, out retultInt);
		datetimeReset = CommonFunction.ConvertTimeServer(retultInt);
		requestTimeNow();
	}

    private void OnErrorRequestReset()
    {
        
    }

	void setTimeRemaining()
	{
		// Local elapsed seconds are added to the server time from load instead of asking the
		// server again: after 90 ticks, mili = timeAtLoad + 90000.
		runTime += 1;
		long timeNow = (long)(runTime * 1000);
		long mili = timeAtLoad + timeNow;
		TimeSpan distance = datetimeReset - CommonFunction.ConvertTimeServer (mili);
		// Once the reset time is reached, the countdown is cleared, the free-turn text is shown
		// and the tick stops.
		if(distance.TotalSeconds <= 0)
		{
			labelTitle.text = string.Empty;
			labelTimeLeft.text = string.Empty; 
            labelAddFreeTurn.text = DefineLanguage.LuckyBoxLogOutToAddFreeTurn[GlobalVariable.Instance.indexLanguage];
			CancelInvoke("setTimeRemaining"); 
		}else{

			string labelHours =  string.Empty;
			string labelMinutes =  string.Empty;
			string labelSeconds =  string.Empty;
			// Each part is padded to two digits, so 1 h 2 min 5 s shows as 01:02:05; Hours is the
			// hours part of the span and leaves out whole days.
			if(distance.Hours < 10)
			{
				labelHours = "0" + distance.Hours;
			}else
				labelHours = string.Empty + distance.Hours;

			if(distance.Minutes < 10)
			{
				labelMinutes = "0" + distance.Minutes;
			}else
				labelMinutes = string.Empty + distance.Minutes;

			if(distance.Seconds < 10)
			{
				labelSeconds = "0" + distance.Seconds;
			}else
				labelSeconds = string.Empty + distance.Seconds;

			labelTimeLeft.text =  labelHours + ":" + labelMinutes + ":"  + labelSeconds  ;
		}
	}

	void callBack(){
        SoundManager.instance.PlayEfxChangeScene();
        // During the tutorial, back works only at tutorial step 10, where it moves to step 11 and
        // opens the menu.
        if (PlayerPrefs.GetInt("TutorialStatus") == 0){
            if (TutorialBida.GetStepTutorial() == 10){
                FindObjectOfType<TutorialBida>().NextStep(11);
                AutoFade.LoadLevel("MenuGame", 0.5f, 0.2f, Color.clear);
            }
            return;
        }
		AutoFade.LoadLevel ("MenuGame", 0.5f, 0.2f, Color.clear);
	}

	public void callAddGold(){
        // Does nothing during the tutorial. Otherwise it pushes 18 and then the tab id onto
        // NavgatorScreen before loading the shop; callAddDiamond, openPlayerInfo and buyMiniGame
        // follow the same pattern with other ids and scenes.
        if (PlayerPrefs.GetInt("TutorialStatus") == 0){
            return;
        }
        SoundManager.instance.PlayEfxChangeScene();
        NavgatorScreen.AddScreen(18);
        NavgatorScreen.AddScreen(10);
		AutoFade.LoadLevel ("Shop", 0.5f, 0.2f, Color.clear);
	}

	public void callAddDiamond(){
        if (PlayerPrefs.GetInt("TutorialStatus") == 0){
            return;
        }
        SoundManager.instance.PlayEfxChangeScene();
        NavgatorScreen.AddScreen(18);
        NavgatorScreen.AddScreen(11);
		AutoFade.LoadLevel ("Shop", 0.5f, 0.2f, Color.clear);
	}

	void openPlayerInfo(){
        if (PlayerPrefs.GetInt("TutorialStatus") == 0){
            return;
        }
        SoundManager.instance.PlayEfxChangeScene();
        NavgatorScreen.AddScreen(18);
        NavgatorScreen.AddScreen(6);
		AutoFade.LoadLevel ("InfoAcc", 0.5f, 0.2f, Color.clear);
	}

	void buyMiniGame(){
        if (PlayerPrefs.GetInt("TutorialStatus") == 0){
            return;
        }
        SoundManager.instance.PlayEfxChangeScene();
        NavgatorScreen.AddScreen(18);
        NavgatorScreen.AddScreen(25);
		AutoFade.LoadLevel ("Shop", 0.5f, 0.2f, Color.clear);
	}

	public void ShareLinkGame()
	{
        SoundManager.instance.PlayEfxClicked();
		Facebook.Unity.FB.FeedShare(
			toId: "", 
			link: new Uri("http://facebook.com"),
			linkName: "Play bida",
			linkCaption: "Touch to spin",
			linkDescription: "Funny and hardly to hight score, try play! Just for fun.",
			picture: new Uri("http://game.example/uploads/bida-icon.png"),
			mediaSource: "",
			callback: HandleResultShare
		);
	}
	private void HandleResultShare(Facebook.Unity.IResult result)
	{

		// A null result counts as a successful share; otherwise an error is checked before cancel,
		// and a non-empty raw result counts as success.
		if (result == null)
		{
			noti.ShowNotification(DefineLanguage.FBShareSuccess[GlobalVariable.Instance.indexLanguage]);
			return;
		}

		if (!string.IsNullOrEmpty(result.Error))
		{
			noti.ShowNotification(DefineLanguage.FBShareFail[GlobalVariable.Instance.indexLanguage]);
		}
		else if (result.Cancelled)
		{
			noti.ShowNotification(DefineLanguage.FBShareCancel[GlobalVariable.Instance.indexLanguage]);
		}
		else if (!string.IsNullOrEmpty(result.RawResult))
		{
			noti.ShowNotification(DefineLanguage.FBShareSuccess[GlobalVariable.Instance.indexLanguage]);
		}else{
			noti.ShowNotification(DefineLanguage.FBShareFail[GlobalVariable.Instance.indexLanguage]);
		}
	}
}
