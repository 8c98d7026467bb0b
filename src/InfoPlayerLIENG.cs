/*
 * Drives one seat's panel at a card table. Public setters store the incoming values and raise a
 * flag, and Update consumes each flag on the next frame to refresh the labels, avatar, cards,
 * timer and overlays. Awake must run before anything else, because it caches the child widgets by
 * hierarchy position and name and later methods rely on them. The countdown bar ticks through
 * InvokeRepeating every 0.2 seconds, easing the displayed time toward a target that the server can
 * move. Money changes play a delayed animation built from digit sprites, then write the new totals
 * into the labels.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using gameplaysources;
using UnityEngine;

public class InfoPlayerLIENG : MonoBehaviour
{
	public int userid;

	public string username;

	public string usernick;

	public string useravatar;

	public int usertype;

	public long usermoney;

	public long betmoney;

	public long xpcard;

	public int countcard;

	public bool istimershow;

	public int winlose;

	public int arythoi;

	public int chattype;

	private int ActiveAvatar;

	private bool isActiveAvatar;

	public bool isMainPlayer;

	private bool isOnTimeEnd;

	public GameObject ocharacter;

	public GameObject ogridxp;

	public bool isupdatebet;

	private UI2DSprite avata;

	private UISprite timer;

	private UILabel lbUserName;

	private UILabel lbMoney;

	private UILabel lbBetMoney;

	private UILabel lbStatus;

	private UILabel lbResult;

	private UISprite[] listCard;

	private GameObject skipturn;

	private GameObject result;

	private GameObject sortinfo;

	private GameObject pokers;

	private GameObject bet;

	private GameObject kickbtn;

	private GameObject resultpoint;

	private bool isupdateinfo;

	private bool isupdatepoker;

	private bool isstarttimer;

	private bool isstoptimer;

	private bool isdisabletimer;

	private bool statustimerrun;

	private bool isshowboluot;

	private bool isshowwinlose;

	private bool isshowchatpoker;

	private bool isshowresult;

	/// <summary>
	/// Full scale of the bar: settimeline draws curtime / maxtime, so with 50 a StartTimer(10)
	/// starts the bar full.
	/// </summary>
	public float maxtime = 50f;

	/// <summary>
	/// Displayed countdown value, the one drawn by settimeline.
	/// </summary>
	public float curtime = 50f;

	/// <summary>
	/// Target countdown value set by StartTimer and UpdateTimer; decreasetimeline pulls curtime
	/// toward it.
	/// </summary>
	public float curtimeupdate = 50f;

	/// <summary>
	/// Units removed from the target on each 0.2 second tick, so a speed of 1 gives 5 units per
	/// second.
	/// </summary>
	public float speed = 1f;

	/// <summary>
	/// Sprite the avatar had at Awake; UpdateInfo puts it back whenever the seat has no user.
	/// </summary>
	private Sprite inviteuseravatar;

	private void Awake()
	{
		// The lookups assume a fixed layout: child 0 holds the avatar, timer and kick button,
		// child 1 the name and money, and child 3 the bet and status.
		this.avata = base.transform.GetChild(0).Find("Avata").GetComponent<UI2DSprite>();
		this.inviteuseravatar = this.avata.sprite2D;
		this.timer = base.transform.GetChild(0).Find("Timer").GetComponent<UISprite>();
		// isMainPlayer has to be set before Awake runs. kickbtn is only looked up for other seats,
		// so ShowKickButton is meant for those seats.
		if (!this.isMainPlayer)
		{
			this.kickbtn = base.transform.GetChild(0).Find("BtnKick").gameObject;
		}
		this.lbUserName = base.transform.GetChild(1).Find("UserName").GetComponent<UILabel>();
		this.lbMoney = base.transform.GetChild(1).Find("Money").GetComponent<UILabel>();
		this.lbBetMoney = base.transform.GetChild(3).Find("BetMoney").GetComponent<UILabel>();
		this.lbStatus = base.transform.GetChild(3).GetChild(0).Find("Status").GetComponent<UILabel>();
		this.lbResult = base.transform.Find("Result").GetComponent<UILabel>();
		Transform transform = base.transform.Find("Pocker");
		this.listCard = new UISprite[transform.childCount];
		// listCard and pokers refer to the same "Pocker" children. Every card starts hidden.
		for (int i = 0; i < transform.childCount; i++)
		{
			this.listCard[i] = transform.GetChild(i).GetComponent<UISprite>();
			transform.GetChild(i).gameObject.SetActive(false);
		}
		this.skipturn = base.transform.Find("Boluot").gameObject;
		this.result = base.transform.Find("WinLose").gameObject;
		this.sortinfo = base.transform.Find("SortInfo").gameObject;
		this.pokers = base.transform.Find("Pocker").gameObject;
		this.bet = base.transform.Find("BetInfo").gameObject;
		this.resultpoint = base.transform.Find("Result").gameObject;
	}

	/// <summary>
	/// Hides the money animation, the win/lose overlay and the skip-turn badge if any of them is
	/// showing.
	/// </summary>
	internal void HideEvent()
	{
		GameObject gameObject = base.transform.Find("eventgame/moneyplayer").gameObject;
		if (gameObject.activeInHierarchy)
		{
			gameObject.SetActive(false);
		}
		if (this.result.activeInHierarchy)
		{
			this.result.SetActive(false);
		}
		if (this.skipturn.activeInHierarchy)
		{
			this.skipturn.SetActive(false);
		}
	}

	/// <summary>
	/// Clears the labels and empties the bar so nothing shows until ShowInfo supplies data.
	/// </summary>
	private void Start()
	{
		this.timer.fillAmount = 0f;
		this.result.gameObject.SetActive(false);
		this.lbUserName.text = string.Empty;
		this.lbMoney.text = string.Empty;
		this.lbBetMoney.text = string.Empty;
		this.lbStatus.text = string.Empty;
	}

	/// <summary>
	/// Each flag is handled at most once per frame, so several setter calls in one frame collapse
	/// into a single refresh that uses the latest stored values.
	/// </summary>
	private void Update()
	{
		if (this.isupdateinfo)
		{
			this.isupdateinfo = false;
			this.UpdateInfo();
		}
		if (this.isupdatepoker)
		{
			this.isupdatepoker = false;
			this.UpdatePoker();
		}
		if (this.isstarttimer)
		{
			this.isstarttimer = false;
			this.runTimer();
		}
		if (this.isstoptimer)
		{
			this.isstoptimer = false;
			this.idleTimer();
		}
		if (this.isdisabletimer)
		{
			this.isdisabletimer = false;
			this.disableTimer();
		}
		if (this.isshowboluot)
		{
			this.updateBoluot();
			this.isshowboluot = false;
		}
		if (this.isshowwinlose)
		{
			this.updateWinLose();
			this.isshowwinlose = false;
		}
		if (this.isshowchatpoker)
		{
			this.updateChatPoker();
			this.isshowchatpoker = false;
		}
		if (this.isupdatebet)
		{
			this.UpdateBet();
			this.isupdatebet = false;
		}
		if (this.isActiveAvatar)
		{
			this.isActiveAvatar = false;
			this.UpdateActivePlayPos();
		}
		if (this.isshowresult)
		{
			this.isshowresult = false;
			this.UpdateResult();
		}
	}

	private void updateChatPoker()
	{
		base.StartCoroutine(this.callchatpoker(2f, this.chattype));
	}

	private void updateBoluot()
	{
		base.StartCoroutine(this.callboluot(2f));
	}

	private void updateWinLose()
	{
		base.StartCoroutine(this.callwinlose(2f, this.winlose));
	}

	/// <summary>
	/// statustimerrun stops repeated starts from stacking extra repeating invokes. The first tick
	/// runs at once, then every 0.2 s.
	/// </summary>
	private void runTimer()
	{
		if (!this.statustimerrun)
		{
			this.statustimerrun = true;
			base.InvokeRepeating("decreasetimeline", 0f, 0.2f);
		}
	}

	/// <summary>
	/// Has no body, so StopTimer leaves the repeating tick running; only DisableTimer cancels it.
	/// </summary>
	private void idleTimer()
	{
	}

	/// <summary>
	/// Cancels the tick if it is running, then redraws the bar from curtime, which DisableTimer has
	/// already set to 0.
	/// </summary>
	private void disableTimer()
	{
		if (this.statustimerrun)
		{
			this.statustimerrun = false;
			base.CancelInvoke("decreasetimeline");
		}
		this.settimeline();
	}

	/// <summary>
	/// Compares the target with the displayed value plus speed. With speed 1, right after
	/// StartTimer(10) both are 50: 50 &lt; 51, so the display drops 2 to 48 and the target 1 to 49.
	/// Next tick 49 == 49, so both drop by 1 and the display stays one step below the target. If
	/// the target is well ahead (40 shown, 45 target), the display drops only 0.5 per tick while
	/// the target drops 1, closing the gap.
	/// </summary>
	private void decreasetimeline()
	{
		if (this.curtimeupdate > this.curtime + this.speed)
		{
			this.curtime -= this.speed / 2f;
			this.curtimeupdate -= this.speed;
		}
		else if (this.curtimeupdate < this.curtime + this.speed)
		{
			this.curtime -= 2f * this.speed;
			this.curtimeupdate -= this.speed;
		}
		else
		{
			this.curtime -= this.speed;
			this.curtimeupdate -= this.speed;
		}
		if (this.curtime <= 0f)
		{
			this.StopTimer();
		}
		else
		{
			// Plays the warning once per countdown, only for the local player, once 15 units or
			// fewer remain (about 3 s at speed 1). StopTimer and DisableTimer re-arm it.
			if (this.curtime <= 15f && this.isMainPlayer && !this.isOnTimeEnd)
			{
				this.isOnTimeEnd = true;
				LiengController.instant.PlaySound(6);
			}
			this.settimeline();
		}
	}

	private void settimeline()
	{
		// Example: curtime 25 with maxtime 50 gives a half-filled bar.
		this.timer.fillAmount = this.curtime / this.maxtime;
	}

	private void UpdateResult()
	{
		this.resultpoint.SetActive(true);
	}

	/// <summary>
	/// The text is set at once; making it visible waits for the next Update.
	/// </summary>
	public void SetResult(string value)
	{
		this.lbResult.text = value;
		this.isshowresult = true;
	}

	/// <summary>
	/// The bet panel shows even for an empty seat, but the cards only show when userid is positive.
	/// For other seats each card child is also switched on.
	/// </summary>
	private void UpdatePoker()
	{
		this.bet.SetActive(true);
		if (this.userid > 0)
		{
			this.pokers.SetActive(true);
			if (!this.isMainPlayer)
			{
				for (int i = 0; i < this.pokers.transform.childCount; i++)
				{
					this.pokers.transform.GetChild(i).gameObject.SetActive(true);
					this.pokers.transform.GetChild(i).GetComponent<UISprite>().spriteName = this.listCard[i].spriteName;
				}
			}
		}
	}

	private void UpdateBet()
	{
		// isupdatebet is public, so other code can set betmoney and usermoney and then raise the
		// flag to redraw both labels.
		this.lbBetMoney.text = string.Empty + CommonFunction.FormatMoney(this.betmoney);
		this.lbMoney.text = string.Empty + CommonFunction.FormatMoney(this.usermoney);
	}

	/// <summary>
	/// usertype 1 loads the avatar by nick; 0 and any other value load it by the avatar string. A
	/// userid of 0 or less counts as an empty seat: the placeholder avatar returns and the info and
	/// cards are hidden.
	/// </summary>
	private void UpdateInfo()
	{
		if (this.userid > 0)
		{
			if (this.usertype == 0)
			{
				base.StartCoroutine(this.LoadAvataGuestAndAcc());
			}
			else if (this.usertype == 1)
			{
				base.StartCoroutine(this.LoadAvataFB());
			}
			else
			{
				base.StartCoroutine(this.LoadAvataGuestAndAcc());
			}
			this.lbUserName.text = this.username;
			this.SetXpCard();
			this.lbMoney.text = string.Empty + CommonFunction.FormatMoney(this.usermoney);
			this.sortinfo.SetActive(true);
		}
		else
		{
			this.avata.sprite2D = this.inviteuseravatar;
			this.sortinfo.SetActive(false);
			this.HidePoker();
		}
	}

	/// <summary>
	/// Maps xpcard to 0–5 lit icons. Example: 300 is above 250 and at most 1000, so num is 3 and
	/// the first three of five icons are lit. ogridxp needs at least five children.
	/// </summary>
	private void SetXpCard()
	{
		int num = 0;
		Debug.Log("XPcard:" + this.xpcard);
		if (this.xpcard <= 5L)
		{
			num = 0;
		}
		else if (this.xpcard <= 50L)
		{
			num = 1;
		}
		else if (this.xpcard <= 250L)
		{
			num = 2;
		}
		else if (this.xpcard <= 1000L)
		{
			num = 3;
		}
		else if (this.xpcard <= 5000L)
		{
			num = 4;
		}
		else
		{
			num = 5;
		}
		for (int i = 0; i < 5; i++)
		{
			if (i < num)
			{
				this.ogridxp.transform.GetChild(i).GetComponent<UISprite>().spriteName = "27";
			}
			else
			{
				this.ogridxp.transform.GetChild(i).GetComponent<UISprite>().spriteName = "27-disable";
			}
		}
	}

	/// <summary>
	/// Raises the full info refresh, so the avatar is loaded again too.
	/// </summary>
	public void UpdateXp(long xpcard)
	{
		this.xpcard = xpcard;
		this.isupdateinfo = true;
	}

	/// <summary>
	/// Only stores the values; the labels and avatar change on the next Update through UpdateInfo.
	/// </summary>
	public void ShowInfo(int iuserid, string iusernick, string iusername, string iuseravatar, int iusertype, long money, long xpcard)
	{
		this.userid = iuserid;
		this.usernick = iusernick;
		this.username = iusername;
		this.useravatar = iuseravatar;
		this.usertype = iusertype;
		this.usermoney = money;
		this.xpcard = xpcard;
		Debug.Log(string.Concat(new object[]
		{
			"Thong tin user:",
			this.userid,
			"|usertype:",
			this.usertype
		}));
		this.isupdateinfo = true;
	}

	public void ShowBoluot()
	{
		this.isshowboluot = true;
	}

	public void ShowChatPoker(int ichattype)
	{
		this.chattype = ichattype;
		this.isshowchatpoker = true;
	}

	public void ShowWinLose(int winlosetype, int iarythoi)
	{
		this.winlose = winlosetype;
		this.arythoi = iarythoi;
		this.isshowwinlose = true;
	}

	/// <summary>
	/// Unlike most setters, this changes the label right away instead of going through Update.
	/// Codes 100, 101, 102 and 1 or 2 each get a fixed letter and color; any other code clears the
	/// label.
	/// </summary>
	public void UpdateStatus(int status)
	{
		Debug.Log("UpdateStatus: " + status);
		switch (status)
		{
		case 100:
			this.lbStatus.text = "B";
			this.lbStatus.color = Color.yellow;
			break;
		case 101:
			this.lbStatus.text = "C";
			this.lbStatus.color = Color.white;
			break;
		case 102:
			this.lbStatus.text = "A";
			this.lbStatus.color = Color.yellow;
			break;
		case 1:
		case 2:
			this.lbStatus.text = "X";
			this.lbStatus.color = Color.red;
			break;
		default:
			this.lbStatus.text = string.Empty;
			this.lbStatus.color = Color.white;
			break;
		}
	}

	public void ShowPoker(int countpoker)
	{
		this.countcard = countpoker;
		this.isupdatepoker = true;
	}

	public void HidePoker()
	{
		this.pokers.SetActive(false);
		this.bet.SetActive(false);
		this.resultpoint.SetActive(false);
	}

	/// <summary>
	/// A positive value tints the avatar with the controller's white color, and zero or below with
	/// its black color. The tint is applied on the next Update.
	/// </summary>
	public void SetActiveAvatar(int iActivePlay)
	{
		this.ActiveAvatar = iActivePlay;
		this.isActiveAvatar = true;
	}

	private void UpdateActivePlayPos()
	{
		if (this.ActiveAvatar > 0)
		{
			this.avata.color = LiengController.myColorWhite;
		}
		else
		{
			this.avata.color = LiengController.myColorBlack;
		}
	}

	/// <summary>
	/// Scales by 5 to match the 5-units-per-second tick, so the value is roughly seconds: 10 gives
	/// 50 units, about 10 s. If the tick is already running, it simply continues from the new
	/// values.
	/// </summary>
	public void StartTimer(int timeline)
	{
		Debug.Log("Dong ho bat dau chay:" + timeline);
		this.curtime = (float)timeline * 5f;
		this.curtimeupdate = (float)timeline * 5f;
		this.isstarttimer = true;
	}

	/// <summary>
	/// Moves only the target; the displayed bar eases toward it in decreasetimeline instead of
	/// jumping.
	/// </summary>
	public void UpdateTimer(int timelineupdate)
	{
		this.curtimeupdate = (float)timelineupdate * 5f;
	}

	public void StopTimer()
	{
		this.isOnTimeEnd = false;
		this.isstoptimer = true;
	}

	/// <summary>
	/// Zeroing both values first makes disableTimer draw an empty bar.
	/// </summary>
	public void DisableTimer()
	{
		this.curtime = 0f;
		this.curtimeupdate = 0f;
		this.isOnTimeEnd = false;
		this.isdisabletimer = true;
	}

	/// <summary>
	/// Shows the amount animation for a fixed 1 second after waittime.
	/// </summary>
	public void CallChangeMoney(long moneychange, long totalmoney, float waittime)
	{
		base.StartCoroutine(this.callchangemoney(moneychange, totalmoney, waittime, 1f));
	}

	/// <summary>
	/// Waits for the cached texture lookup, then wraps the whole texture in a sprite with its pivot
	/// at the lower-left corner.
	/// </summary>
	private IEnumerator LoadAvataFB()
	{
		CoroutineWithData cd = new CoroutineWithData(this, CacheAvataFriend.GetAvata(userid, usernick, string.Empty));
		yield return cd.coroutine;
		Texture2D result = cd.result as Texture2D;
		avata.sprite2D = Sprite.Create(result, new Rect(0f, 0f, (float)result.width, (float)result.height), Vector2.zero);
		yield break;
	}

	private IEnumerator LoadAvataGuestAndAcc()
	{
		CoroutineWithData cd = new CoroutineWithData(this, CacheAvataFriend.GetAvata(userid, string.Empty, useravatar));
		yield return cd.coroutine;
		Texture2D result = cd.result as Texture2D;
		avata.sprite2D = Sprite.Create(result, new Rect(0f, 0f, (float)result.width, (float)result.height), Vector2.zero);
		yield break;
	}

	/// <summary>
	/// Waits waittime, rebuilds the digit row for the change, replays the animator from its start,
	/// shows it for showtime and only then applies the new totals.
	/// </summary>
	private IEnumerator callchangemoney(long money, long totalmoney, float waittime, float showtime)
	{
		yield return new WaitForSeconds(waittime);
		List<string> linumber = this.getnumbereatenmoney(money);
		GameObject game = base.transform.Find("eventgame/moneyplayer").gameObject;
		Debug.Log("callchangemoney 1");
		game.SetActive(true);
		game.GetComponent<Animator>().Rebind();
		GameObject frame = game.transform.Find("grid").gameObject;
		// Removes the digits left over from the previous change. Destroy takes effect at the end
		// of the frame.
		foreach (object obj in frame.transform)
		{
			Transform transform = (Transform)obj;
			UnityEngine.Object.Destroy(transform.gameObject);
		}
		Debug.Log("callchangemoney 2");
		// getnumbereatenmoney lists the least significant digit first, so walking from the end
		// instantiates the sign first and the lowest digit last.
		for (int i = linumber.Count - 1; i >= 0; i--)
		{
			GameObject gameObject = UnityEngine.Object.Instantiate<GameObject>(this.ocharacter);
			if (frame != null)
			{
				gameObject.transform.parent = frame.transform;
				gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
				gameObject.transform.localPosition = new Vector3(0f, 0f, 0f);
				frame.GetComponent<UIGrid>().repositionNow = true;
				frame.GetComponent<UIGrid>().Reposition();
			}
			gameObject.GetComponent<UISprite>().spriteName = linumber[i];
			linumber.RemoveAt(i);
		}
		yield return new WaitForSeconds(showtime);
		game.SetActive(false);
		Debug.Log("callchangemoney 3");
		// The label is set from totalmoney rather than from usermoney plus money. A negative
		// change adds its absolute value to betmoney.
		this.usermoney = totalmoney;
		this.lbMoney.text = string.Empty + CommonFunction.FormatMoney(totalmoney);
		if (money < 0L)
		{
			this.betmoney += Math.Abs(money);
			this.lbBetMoney.text = string.Empty + CommonFunction.FormatMoney(this.betmoney);
		}
		yield break;
	}

	/// <summary>
	/// Shows the skip-turn badge for the given number of seconds.
	/// </summary>
	private IEnumerator callboluot(float time)
	{
		this.skipturn.SetActive(true);
		yield return new WaitForSeconds(time);
		this.skipturn.SetActive(false);
		yield break;
	}

	/// <summary>
	/// Picks the overlay sprite for the rule constant, always at 159x45. An unmatched type keeps
	/// whatever sprite was last set. callwinlose uses the same overlay, so whichever coroutine
	/// finishes first hides it.
	/// </summary>
	private IEnumerator callchatpoker(float time, int type)
	{
		if (type == EventCardGame.RULE_CHAN2DEN)
		{
			this.result.GetComponent<UISprite>().spriteName = "antrang";
			this.result.GetComponent<UISprite>().SetDimensions(159, 45);
		}
		else if (type == EventCardGame.RULE_CHAN2DO)
		{
			this.result.GetComponent<UISprite>().spriteName = "tlmn_dutmu";
			this.result.GetComponent<UISprite>().SetDimensions(159, 45);
		}
		else if (type == EventCardGame.RULE_CHAN3DOITHONG)
		{
			this.result.GetComponent<UISprite>().spriteName = "thang_tienlen";
			this.result.GetComponent<UISprite>().SetDimensions(159, 45);
		}
		else if (type == EventCardGame.RULE_CHAN4DOITHONG)
		{
			this.result.GetComponent<UISprite>().spriteName = "econg";
			this.result.GetComponent<UISprite>().SetDimensions(159, 45);
		}
		else if (type == EventCardGame.RULE_CHANDOI2)
		{
			this.result.GetComponent<UISprite>().spriteName = "thua_tienlen";
			this.result.GetComponent<UISprite>().SetDimensions(159, 45);
		}
		else if (type == EventCardGame.RULE_CHANTUQUY)
		{
			this.result.GetComponent<UISprite>().spriteName = "thua_tienlen";
			this.result.GetComponent<UISprite>().SetDimensions(159, 45);
		}
		this.result.SetActive(true);
		yield return new WaitForSeconds(time);
		this.result.SetActive(false);
		yield break;
	}

	/// <summary>
	/// Like callchatpoker, but each outcome has its own sprite size.
	/// </summary>
	private IEnumerator callwinlose(float time, int type)
	{
		if (type == EventCardGame.WIN_TRANG)
		{
			this.result.GetComponent<UISprite>().spriteName = "antrang";
			this.result.GetComponent<UISprite>().SetDimensions(159, 45);
		}
		else if (type == EventCardGame.WIN_DUTMU)
		{
			this.result.GetComponent<UISprite>().spriteName = "dutmu_tienlen";
			this.result.GetComponent<UISprite>().SetDimensions(159, 45);
		}
		else if (type == EventCardGame.WIN_NORMAL)
		{
			this.result.GetComponent<UISprite>().spriteName = "thang_tienlen";
			this.result.GetComponent<UISprite>().SetDimensions(211, 220);
		}
		else if (type == EventCardGame.LOSE_CONG)
		{
			this.result.GetComponent<UISprite>().spriteName = "econg";
			this.result.GetComponent<UISprite>().SetDimensions(173, 72);
		}
		else if (type == EventCardGame.LOSE_NORMAL)
		{
			this.result.GetComponent<UISprite>().spriteName = "thua_tienlen";
			this.result.GetComponent<UISprite>().SetDimensions(201, 72);
		}
		this.result.SetActive(true);
		yield return new WaitForSeconds(time);
		this.result.SetActive(false);
		yield break;
	}

	/// <summary>
	/// Builds sprite names from the lowest digit up, adding a separator after every third digit and
	/// the sign last. Example: 12345 gives 5,4,3,dot,2,1,cong, which read in reverse is +12.345.
	/// Negative amounts use the _grey names and sub_grey. Zero yields only sub_grey.
	/// </summary>
	private List<string> getnumbereatenmoney(long money)
	{
		List<string> list = new List<string>();
		long num = Math.Abs(money);
		int num2 = 0;
		while (num >= 10L)
		{
			if (money > 0L)
			{
				list.Add(string.Concat(new object[]
				{
					num % 10L,
					string.Empty
				}));
			}
			else
			{
				list.Add(num % 10L + "_grey");
			}
			num2++;
			if (num2 % 3 == 0)
			{
				if (money > 0L)
				{
					list.Add("dot");
				}
				else
				{
					list.Add("dot_grey");
				}
			}
			num /= 10L;
		}
		// After the loop num is between 1 and 9 whenever the loop ran, so a separator is always
		// followed by a leading digit.
		if (num > 0L)
		{
			if (money > 0L)
			{
				list.Add(string.Concat(new object[]
				{
					num,
					string.Empty
				}));
			}
			else
			{
				list.Add(num + "_grey");
			}
		}
		if (money > 0L)
		{
			list.Add("cong");
		}
		else
		{
			list.Add("sub_grey");
		}
		return list;
	}

	/// <summary>
	/// Invoke by name hides the button again after 3 seconds.
	/// </summary>
	internal void ShowKickButton()
	{
		this.kickbtn.SetActive(true);
		base.Invoke("HideKickButton", 3f);
	}

	internal void HideKickButton()
	{
		this.kickbtn.SetActive(false);
	}
}
