/*
 * Runs one client's side of a networked pool game that also moves cards between turns. It keeps
 * its state in static fields that other scripts such as ClientMoveBall, Stick and
 * EightBallTimeLine also read or set. OnEnable registers the component with the session messenger
 * and clears that state. After a local shot, setparaaftershot rounds every ball position, and
 * synAfterShotData sends the result and starts waiting for a reply. doneaftershot and
 * doneendtimeline take the matching server event off the Messenger queues, copy it onto the shared
 * table and raise isrecv. Update then applies that result once: card positions, GUI calls, whose
 * turn it is, the stick, or the end of the game.
 */
using System;
using System.Collections;
using AssemblyCSharp;
using gameplaysources;
using socketplugin;
using UnityEngine;

/// <summary>
/// Registered in OnEnable as the messenger's listener for action codes, timeline ends and rule
/// acks; the server result it accepts is applied on the next Update.
/// </summary>
public class EightBallClientGamePlay : MonoBehaviour, actioncodeListener, endtimelineListener, ackruleListener
{
	/// <summary>
	/// When raised, Update clears it once, calls reStart from the table's values, passes the flag
	/// on to the timeline, click manager and stick, and schedules a replay of queued events through
	/// isxulyruleafterrecon.
	/// </summary>
	public static bool isjoinfromoutside = false;

	/// <summary>
	/// Same one-shot reset as isjoinfromoutside, but without replaying queued rule and timeline
	/// events.
	/// </summary>
	public static bool isdonexepbong = false;

	public static bool iscueballat1pos = false;

	public static bool issendshot = false;

	private const float TIMEOUT = 4f;

	/// <summary>
	/// NaN until reStart or setparaaftershot copies the cue ball's transform position into it.
	/// </summary>
	public static Vector3 cueballpos = new Vector3(float.NaN, float.NaN, float.NaN);

	/// <summary>
	/// One code per seat, indexed by table.preturn in Update; the values 0, 1, 2, 3, 4 and 6 choose
	/// branches there. resetstaticvar fills it with -1, and accepted events replace the whole array
	/// by reference.
	/// </summary>
	public static int[] actioncode = new int[4];

	/// <summary>
	/// After each applied result this is true only when table.curturn equals table.posofcurplayer.
	/// </summary>
	public static bool isshootable = false;

	public static bool isdoistick = false;

	public static double cueballposxindouble = 0.0;

	public static double cueballposyindouble = 0.0;

	public static double cueballposzindouble = 0.0;

	/// <summary>
	/// Hand-off flag: set by doneaftershot, doneendtimeline or the isroiban path, and cleared at
	/// the start of Update's apply step, so each result is applied once.
	/// </summary>
	public static bool isrecv = false;

	/// <summary>
	/// Decision value of the last accepted event, -1 after a reset; it is passed only to showRule.
	/// </summary>
	public static int decision;

	public static bool isfinished = false;

	public static bool isnewshot = false;

	public float wintime = 0f;

	/// <summary>
	/// Set by synAfterShotData; doneaftershot does nothing until it is set and clears it once a
	/// matching rule is taken.
	/// </summary>
	public static bool iswaitingaftershot = false;

	/// <summary>
	/// True only while Update is applying a received result.
	/// </summary>
	public static bool inupdaterecv = false;

	public bool needsynshot = false;

	/// <summary>
	/// False from the moment synAfterShotData sends until a result is applied or doneackrule runs.
	/// </summary>
	public static bool isdoneackrule = false;

	/// <summary>
	/// hitnum of the last accepted rule; doneaftershot accepts only rules whose hitnum is larger.
	/// </summary>
	public static int lawnum = 0;

	/// <summary>
	/// Local turn counter; both event handlers accept only events that carry turnnum + 1, then
	/// advance it to that value.
	/// </summary>
	public static int turnnum = 0;

	public static int hitnum = 0;

	/// <summary>
	/// doneaftershot sets this on every call. If it is already set when synAfterShotData starts
	/// waiting, a rule may have come in before the wait began, so isxulyvemuon asks the next Update
	/// to run doneaftershot again.
	/// </summary>
	public static bool isgoi8ve = false;

	/// <summary>
	/// One-shot request for Update to call doneaftershot again.
	/// </summary>
	public static bool isxulyvemuon = false;

	/// <summary>
	/// One-shot request, set on rejoin, for Update to replay queued rule and then timeline events.
	/// </summary>
	public static bool isxulyruleafterrecon = false;

	/// <summary>
	/// -100 after a reset; checklownetwork alone is set to Time.time when after-shot data is sent.
	/// </summary>
	public static float checklownetwork3 = 0f;

	public static float checklownetwork2 = 0f;

	public static float checklownetwork = 0f;

	public GameObject scriptdisable;

	public static object locksend = new object();

	/// <summary>
	/// Count and list of pocketed balls from the last local shot, read through getNumBallInHole and
	/// getBallInHole; a count of zero or less is stored as 0 with an empty six-slot array.
	/// </summary>
	public static int nbih = 0;

	public static int tempnbih = 0;

	public static int[] localbih = null;

	public static int[] templocalbih = null;

	public static bool localballfirstcontactinwall = false;

	public static bool localnewballinhole = false;

	public static bool localball0inhole = false;

	public static int localballfirsttouch = 0;

	public static int localnumberballinhole = 0;

	public static int localnumberballinwall = 0;

	public static int localballinupmiddlehole;

	public static int localballindownmiddlehole;

	public static bool messageon = true;

	public static bool endruniteew = false;

	/// <summary>
	/// -1 means no end-shot message is pending.
	/// </summary>
	public static float timeneedsendendshotmes = 0f;

	/// <summary>
	/// Time.time when after-shot data was sent, or -1 when no rule is awaited.
	/// </summary>
	public static float timenwaitrule = 0f;

	public static float turntime = 0f;

	/// <summary>
	/// Set by sendcapnhattrangthaiban and cleared on the next rejoin in Update.
	/// </summary>
	public static bool iscapnhattrangthaiban = false;

	/// <summary>
	/// Update returns at once while this is false; this class only ever clears it.
	/// </summary>
	public static bool isstartgameplay = false;

	/// <summary>
	/// These counts are copied from the table at the start of each applied result; the matching
	/// arrays are rebuilt only in the action-code branches that decode them.
	/// </summary>
	private int ncardsOpenEndTurn = 0;

	private int[] lstcardsOpenEndTurn = null;

	private int[] lstcardspositionOpenEndTurn = null;

	private int ncardsOpenStartTurn = 0;

	private int[] lstcardsOpenStartTurn = null;

	private int[] lstcardspositionOpenStartTurn = null;

	private int ncardsCloseEndTurn = 0;

	private int[] lstcardsCloseEndTurn = null;

	private int[] lstcardspositionCloseEndTurn = null;

	private int ncardsOpenExist = 0;

	private int[] lstcardsOpenExist = null;

    /// <summary>
    /// Panel shown at most once per device by callshowtutorial.
    /// </summary>
    public GameObject stutorialhelphitpoint;

    public string bainguoichoi1;
    public string bainguoichoi2;

    public string bainguoichoi1ha;

    public string bainguoichoi2ha;

    public string bongphaidanh1;

    public string bongphaidanh2;

    public string bobaiboc;

    public string bobaingua;

    public string seo1;

    public string seo2;

	/// <summary>
	/// Registers listeners, then resets shared state, so a result that arrives after enabling
	/// starts from cleared counters.
	/// </summary>
	private void OnEnable()
	{
		ShareNetWork.session.itsMessenger.setActionCodeListener(this);
		ShareNetWork.session.itsMessenger.setEndTimeLineListener(this);
		ShareNetWork.session.itsMessenger.setAckRuleListener(this);
		resetstaticvar();
		turntime = Time.time;
		wintime = -100f;
		timeneedsendendshotmes = -1f;
		timenwaitrule = -1f;
		turnnum = (hitnum = (lawnum = 0));
		isstartgameplay = false;
	}

	/// <summary>
	/// Only stops Update; the listeners set in OnEnable are not unregistered here.
	/// </summary>
	private void OnDisable()
	{
		isstartgameplay = false;
		NGUIDebug.Log("OnDisable EightGameplay");
	}

	private void init()
	{
	}

	/// <summary>
	/// Re-seeds turn and hit counters and shot flags from the server-held table rather than zero,
	/// so that turnnum + 1 matching continues from the server's count. Any exception sets
	/// errmessage "conu04" and disconnects.
	/// </summary>
	private void reStart()
	{
		try
		{
			wintime = -100f;
			localball0inhole = false;
			checklownetwork3 = (checklownetwork2 = (checklownetwork = -100f));
			isfinished = false;
			issendshot = false;
			isrecv = false;
			messageon = false;
			inupdaterecv = false;
			turnnum = ShareNetWork.player.table.turnnum;
			hitnum = ShareNetWork.player.table.hitnum;
			isnewshot = ShareNetWork.player.table.isnewshot;
			isshootable = ShareNetWork.player.table.isshootable;
			iscueballat1pos = ShareNetWork.player.table.iscueballat1pos;
			// Nothing is pending right after a restart, so no rule ack is awaited.
			isdoneackrule = true;
			nbih = 0;
			localbih = new int[6];
			localballfirsttouch = 0;
			localnumberballinhole = 0;
			localnumberballinwall = 0;
			needsynshot = false;
			iswaitingaftershot = false;
			lawnum = 0;
			timeneedsendendshotmes = -1f;
			timenwaitrule = -1f;
			cueballpos = ClientMoveBall.Ball[0].transform.position;
			// With the cue ball at the first position the aim angle is reset to 0 before the aim
			// points are rebuilt around the ball.
			if (iscueballat1pos)
			{
				ClientClickManager.alpha = 0f;
			}
			vmath.initPointInCircle(ClientClickManager.MAX_ANGLE_DIVIDE, ClientClickManager.CUR_MAGNITUDE, cueballpos.x, cueballpos.y, ClientClickManager.alpha);
			endruniteew = false;
			init();
		}
		catch (Exception)
		{
			ShareNetWork.errmessage = "conu04";
			ShareNetWork.session.disconnectUDP();
		}
	}

	/// <summary>
	/// Clears all shared state, including the instance field wintime, and writes -1 into the
	/// existing actioncode array rather than allocating a new one.
	/// </summary>
	public void resetstaticvar()
	{
		isxulyvemuon = false;
		isxulyruleafterrecon = false;
		isgoi8ve = false;
		isdoistick = false;
		isshootable = false;
		iscueballat1pos = false;
		inupdaterecv = false;
		wintime = -100f;
		localball0inhole = false;
		checklownetwork3 = (checklownetwork2 = (checklownetwork = -100f));
		isfinished = false;
		isrecv = false;
		messageon = false;
		lawnum = (turnnum = 0);
		isnewshot = false;
		nbih = (hitnum = 0);
		localbih = null;
		localballfirsttouch = 0;
		localnumberballinhole = 0;
		localnumberballinwall = 0;
		// Assumes the array has at least four entries, one per seat.
		for (int i = 0; i < 4; i++)
		{
			actioncode[i] = -1;
		}
		decision = -1;
		iswaitingaftershot = false;
		timeneedsendendshotmes = -1f;
		timenwaitrule = -1f;
		iscapnhattrangthaiban = false;
	}

	public static void resetmsgmng()
	{
	}

	/// <summary>
	/// Marks the timeline and hit point for reset, ends the new-shot state and queues sound id 100.
	/// </summary>
	public static void setparabeforeshot()
	{
		resetmsgmng();
		EightBallTimeLine.resettimeline = true;
		HitPoint.needreset = true;
		isnewshot = false;
		MainListAudio.numsound.Add(100);
	}

	/// <summary>
	/// Called with the local simulation's outcome. It rounds each of the 16 ball positions to a
	/// multiple of 1e-7 so the client keeps exactly the integers it sends, and redraws balls at ten
	/// times scale with shadows at z = -1. Example: after autoround x = 0.123456789 gives
	/// (int)1234567.89 = 1234567 and is stored back as 0.1234567.
	/// </summary>
	public static void setparaaftershot(int ballfirsttouch, bool ballfirstcontactinwall, bool newballinhole, bool ball0inhole, int numberballinhole, int[] bih, int[] bah, int numberballinwall, int numberballouttable, int[] bot, int ballinupmiddlehole, int ballindownmiddlehole, int ball14inmiddlehole, int ball15inmiddlehole)
	{
		int[] array = new int[16];
		int[] array2 = new int[16];
		for (int i = 0; i < 16; i++)
		{
			myProgram.balls.ball[i].r.x = vmath.autoround(myProgram.balls.ball[i].r.x);
			array[i] = (int)(10000000.0 * myProgram.balls.ball[i].r.x);
			myProgram.balls.ball[i].r.x = (double)array[i] * 1E-07;
			myProgram.balls.ball[i].r.y = vmath.autoround(myProgram.balls.ball[i].r.y);
			array2[i] = (int)(10000000.0 * myProgram.balls.ball[i].r.y);
			myProgram.balls.ball[i].r.y = (double)array2[i] * 1E-07;
			myProgram.balls.ball[i].r.z = 0.0;
			ClientMoveBall.Ball[i].transform.position = new Vector3(10f * (float)myProgram.balls.ball[i].r.x, 10f * (float)myProgram.balls.ball[i].r.y, 0f);
			ClientMoveBall.BallShadow[i].transform.position = new Vector3(10f * (float)myProgram.balls.ball[i].r.x, 10f * (float)myProgram.balls.ball[i].r.y, -1f);
		}
		// Every ball listed in bot is put back into play: in_game = 1, renderer and shadow shown,
		// layer 0, move flag cleared.
		for (int j = 0; j < numberballouttable; j++)
		{
			int num = bot[j];
			myProgram.balls.ball[num].in_game = 1;
			ClientMoveBall.Ball[num].GetComponent<Renderer>().enabled = true;
			ClientMoveBall.BallShadow[num].SetActive(true);
			ClientMoveBall.Ball[num].transform.position = new Vector3((float)myProgram.balls.ball[num].r.x * 10f, (float)myProgram.balls.ball[num].r.y * 10f, 0f);
			ClientMoveBall.BallShadow[num].transform.position = new Vector3((float)myProgram.balls.ball[num].r.x * 10f, (float)myProgram.balls.ball[num].r.y * 10f, -1f);
			ClientMoveBall.Ball[num].layer = 0;
			ClientMoveBall.BallShadow[num].layer = 0;
			ClientMoveBall.flag[num] = false;
		}
		isrecv = false;
		// Copies bih and bah up to the first -1 entry. Example: numberballinhole 3 with bih {5, 9,
		// -1} gives num2 = 2, while both arrays stay three long with a trailing 0.
		int num2 = numberballinhole;
		int[] array3 = new int[num2];
		int[] array4 = new int[num2];
		for (int k = 0; k < num2; k++)
		{
			if (bih[k] == -1)
			{
				num2 = k;
				break;
			}
			array3[k] = bih[k];
			array4[k] = bah[k];
		}
		int[] array5 = new int[16];
		for (int l = 0; l < 16; l++)
		{
			array5[l] = myProgram.balls.ball[l].in_game;
		}
		// Penalty positions are turned into slot indices before sending; synAfterShotData maps
		// them back to coordinates.
		byte freecueballpos = ClientMoveBall.getfreecueballpos(myProgram.cueballpenaltypos);
		byte[] listfreeballpos = ClientMoveBall.getlistfreeballpos(myProgram.ballpenaltypos);
		synAfterShotData(ballfirsttouch, ballfirstcontactinwall, newballinhole, ball0inhole, num2, array3, array4, numberballinwall, array, array2, array5, freecueballpos, listfreeballpos, ballinupmiddlehole, ballindownmiddlehole, ball14inmiddlehole, ball15inmiddlehole);
		checklownetwork = Time.time;
		cueballpos = ClientMoveBall.Ball[0].transform.position;
		// The local copies keep the count and array as passed, not the count cut at the -1 entry.
		nbih = numberballinhole;
		localbih = bih;
		if (nbih <= 0)
		{
			nbih = 0;
			localbih = new int[6];
		}
		localballfirsttouch = ballfirsttouch;
		localballfirstcontactinwall = ballfirstcontactinwall;
		localnewballinhole = newballinhole;
		localball0inhole = ball0inhole;
		localnumberballinwall = numberballinwall;
		localballinupmiddlehole = ballinupmiddlehole;
		localballindownmiddlehole = ballindownmiddlehole;
	}

	private void xulyroiban(int upos)
	{
		ShareGamesources.callgui.callxulyroiban(upos);
	}

	private void xulythua(int upos)
	{
		ShareGamesources.callgui.callxulythua(upos);
	}

	/// <summary>
	/// Stops shooting, hides the stick and aim, resets timeline and table, then sets isfinished and
	/// clears isstartgameplay so Update stops. Callers run it once for each seat whose action code
	/// is 0, so it can run more than once for one result.
	/// </summary>
	private void xulyendgame()
	{
		isshootable = false;
		Stick.movedownstick();
		ClientClickManager.setInVisibleAllfornewgame();
		ShareGamesources.callgui.calleventgame();
		Debug.Log("KET THUC GAME GAME EEEEEEEEEEEEEEEEEEEEEEEEEEEEEEEEEE");
		EightBallTimeLine.resettimeline = true;
		EightBallTimeLine.needclear = true;
		ShareNetWork.player.table.resettable();
		isfinished = true;
		isstartgameplay = false;
	}
    /// <summary>
    /// Waits three seconds, then shows the help panel only if the stored preference is still 0 and
    /// ShareNetWork.isshowtutorialhelp is false; the preference is set to 1 first so it is not
    /// shown again.
    /// </summary>
    private IEnumerator callshowtutorial()
    {
        yield return new WaitForSeconds(3f);
        if (PlayerPrefs.GetInt("tutorialhelphitpoin", 0) == 0 
            && ShareNetWork.isshowtutorialhelp == false)
        {
            PlayerPrefs.SetInt("tutorialhelphitpoin", 1);
            stutorialhelphitpoint.SetActive(true);
        }
    }

	/// <summary>
	/// Per frame: handle rejoin and restart requests, wait for the timeline's initsafetime, run
	/// queued event handling, then apply a received result once. The apply step updates card
	/// positions, GUI, whose turn it is, the stick and sounds, and ends the game when needed.
	/// </summary>
	private void Update()
	{
		if (!isstartgameplay)
		{
			return;
		}
		if (isjoinfromoutside)
		{
			isjoinfromoutside = false;
			if (iscapnhattrangthaiban)
			{
				iscapnhattrangthaiban = false;
			}
			reStart();
			EightBallTimeLine.isjoinfromoutside = true;
			ClientClickManager.isjoinfromoutside = true;
			Stick.isjoinfromoutside = true;
			isdoistick = true;
			ShareGamesources.callgui.callbatdauxepbong();
			isxulyruleafterrecon = true;
		}
		if (isdonexepbong)
		{
			isdonexepbong = false;
			reStart();
			EightBallTimeLine.isdonexepbong = true;
			ClientClickManager.isdonexepbong = true;
			Stick.isdonexepbong = true;
			isdoistick = true;
			ShareGamesources.callgui.callbatdauxepbong();
		}
		// Until the timeline reports initsafetime no result is processed, although the restart
		// handling above still runs.
		if (!EightBallTimeLine.initsafetime)
		{
			return;
		}
		// Rule events are replayed before timeline events, so a shot's rule advances turnnum
		// before a timeline end for the next turn is matched.
		if (isxulyruleafterrecon)
		{
			isxulyruleafterrecon = false;
			doneaftershot();
			doneendtimeline();
		}
		if (isxulyvemuon)
		{
			isxulyvemuon = false;
			doneaftershot();
		}
		// Handled only when no result is pending; this path does not set isrecv, so the card and
		// turn steps below do not run for it.
		if (ShareNetWork.player.table.isroiban2 && !isrecv)
		{
			ShareNetWork.player.table.isroiban2 = false;
			xulydonexinroiban2(ShareNetWork.player.table.sac, ShareNetWork.player.table.sdec, ShareNetWork.player.table.stablestatus, ShareNetWork.player.table.shasshoted, ShareNetWork.player.table.siscueball1pos, ShareNetWork.player.table.stienthang, ShareNetWork.player.table.supos, ShareNetWork.player.table.sustatus, ShareNetWork.player.table.suid);
			for (int i = 0; i < 4; i++)
			{
				if (ShareNetWork.player.table.isuserroiban[i])
				{
					xulyroiban(i);
					ShareNetWork.player.table.SetXinRoiBan(i, false);
				}
			}
			// On a finished table, the game ends for each seat whose action code is 0.
			if (ShareNetWork.player.table.tablestatus == Table.CLOSE_FINISH_GAME)
			{
				for (int j = 0; j < 4; j++)
				{
					if (actioncode[j] == 0)
					{
						xulyendgame();
					}
				}
			}
		}
		// Applies the full table state, then sets isrecv so the rest of Update runs in this same
		// frame.
		if (ShareNetWork.player.table.isroiban && !isrecv)
		{
			ShareNetWork.player.table.isroiban = false;
			xulydonexinroiban(ShareNetWork.player.table.sac, ShareNetWork.player.table.sdec, ShareNetWork.player.table.stn, ShareNetWork.player.table.stablestatus, ShareNetWork.player.table.scurturn, ShareNetWork.player.table.snextturn, ShareNetWork.player.table.scardOpenEndTurn, ShareNetWork.player.table.scardCloseEndTurn, ShareNetWork.player.table.scardOpenStartTurn, ShareNetWork.player.table.scardOpenExist, ShareNetWork.player.table.sdataCardOpenEndTurn, ShareNetWork.player.table.sdataCardCloseEndTurn, ShareNetWork.player.table.sdataCardOpenStartTurn, ShareNetWork.player.table.sdataCardOpenExist, ShareNetWork.player.table.slistplayer, ShareNetWork.player.table.slistpenalty, ShareNetWork.player.table.snhbihplayer, ShareNetWork.player.table.scardpointer, ShareNetWork.player.table.sballinupmiddle, ShareNetWork.player.table.sballindownmiddle, ShareNetWork.player.table.shasshoted, ShareNetWork.player.table.siscueball1pos, ShareNetWork.player.table.stienthang, ShareNetWork.player.table.suid, ShareNetWork.player.table.supos, ShareNetWork.player.table.sustatus);
			isrecv = true;
            
		}
		if (!isrecv)
		{
			return;
		}
		isrecv = false;
		timenwaitrule = -1f;
		isdoneackrule = true;
		inupdaterecv = true;
		ClientMoveBall.isgetballfromhole = false;
		ncardsOpenEndTurn = ShareNetWork.player.table.cardOpenEndTurn;
		ncardsOpenStartTurn = ShareNetWork.player.table.cardOpenStartTurn;
		ncardsOpenExist = ShareNetWork.player.table.cardOpenExist;
		ncardsCloseEndTurn = ShareNetWork.player.table.cardCloseEndTurn;
		// A result arriving while ClientMoveBall.shoted is still set leads to errmessage "conu05"
		// and a disconnect.
		if (ClientMoveBall.shoted)
		{
			ShareNetWork.errmessage = "conu05";
			ShareNetWork.session.disconnectUDP();
		}
		// Action code 6 clears the aim display and pre-shot state first.
		if (actioncode[ShareNetWork.player.table.preturn] == 6)
		{
			ClientClickManager.setInVisibleAll();
			setparabeforeshot();
		}
		MainListAudio.numsound.Add(100);
		// Each dataCard array holds pairs (card index, position). For the open lists the shown
		// position is position - 9. Example: k = 1 reads entries 2 and 3; if entry 3 is 12, the
		// card shows at 3 and localCardPosition stores 12.
		if (actioncode[ShareNetWork.player.table.preturn] == 1 || actioncode[ShareNetWork.player.table.preturn] == 0)
		{
            if (ncardsOpenEndTurn > 0)
            {
                lstcardsOpenEndTurn = new int[ncardsOpenEndTurn];
                lstcardspositionOpenEndTurn = new int[ncardsOpenEndTurn];
                for (int k = 0; k < ncardsOpenEndTurn; k++)
                {
                    lstcardsOpenEndTurn[k] = ShareNetWork.player.table.localCards[ShareNetWork.player.table.dataCardOpenEndTurn[2 * k]];
                    lstcardspositionOpenEndTurn[k] = ShareNetWork.player.table.dataCardOpenEndTurn[2 * k + 1] - 9;
                    ShareNetWork.player.table.localCardPosition[ShareNetWork.player.table.dataCardOpenEndTurn[2 * k]] = ShareNetWork.player.table.dataCardOpenEndTurn[2 * k + 1];
                }
            }
            if (ncardsOpenStartTurn > 0)
            {
                lstcardsOpenStartTurn = new int[ncardsOpenStartTurn];
                lstcardspositionOpenStartTurn = new int[ncardsOpenStartTurn];
                for (int l = 0; l < ncardsOpenStartTurn; l++)
                {
                    lstcardsOpenStartTurn[l] = ShareNetWork.player.table.localCards[ShareNetWork.player.table.dataCardOpenStartTurn[2 * l]];
                    lstcardspositionOpenStartTurn[l] = ShareNetWork.player.table.dataCardOpenStartTurn[2 * l + 1] - 9;
                    ShareNetWork.player.table.localCardPosition[ShareNetWork.player.table.dataCardOpenStartTurn[2 * l]] = ShareNetWork.player.table.dataCardOpenStartTurn[2 * l + 1];
                    Debug.Log("Bai ha:" + lstcardsOpenStartTurn[l] + "|vitri:" + lstcardspositionOpenStartTurn[l]);
                }
            }
		}
		// Codes 2 and 4 also flag balls to come back out of pockets. The existing-open cards keep
		// no position list, and close-end positions are shown as position - 1.
		if (actioncode[ShareNetWork.player.table.preturn] == 2 || actioncode[ShareNetWork.player.table.preturn] == 4)
		{
            ShareGamesources.callgui.callseo(ShareNetWork.player.table.preturn);
            getBallFromHole();
            if (ncardsOpenExist > 0)
            {
                lstcardsOpenExist = new int[ncardsOpenExist];
                for (int m = 0; m < ncardsOpenExist; m++)
                {
                    lstcardsOpenExist[m] = ShareNetWork.player.table.localCards[ShareNetWork.player.table.dataCardOpenExist[2 * m]];
                    ShareNetWork.player.table.localCardPosition[ShareNetWork.player.table.dataCardOpenExist[2 * m]] = ShareNetWork.player.table.dataCardOpenExist[2 * m + 1];
                }
            }
            if (ncardsCloseEndTurn > 0)
            {
                lstcardsCloseEndTurn = new int[ncardsCloseEndTurn];
                lstcardspositionCloseEndTurn = new int[ncardsCloseEndTurn];
                for (int n = 0; n < ncardsCloseEndTurn; n++)
                {
                    lstcardsCloseEndTurn[n] = ShareNetWork.player.table.localCards[ShareNetWork.player.table.dataCardCloseEndTurn[2 * n]];
                    lstcardspositionCloseEndTurn[n] = ShareNetWork.player.table.dataCardCloseEndTurn[2 * n + 1] - 1;
                    ShareNetWork.player.table.localCardPosition[ShareNetWork.player.table.dataCardCloseEndTurn[2 * n]] = ShareNetWork.player.table.dataCardCloseEndTurn[2 * n + 1];
                }
            }
            if (ncardsOpenStartTurn > 0)
            {
                lstcardsOpenStartTurn = new int[ncardsOpenStartTurn];
                lstcardspositionOpenStartTurn = new int[ncardsOpenStartTurn];
                for (int num = 0; num < ncardsOpenStartTurn; num++)
                {
                    lstcardsOpenStartTurn[num] = ShareNetWork.player.table.localCards[ShareNetWork.player.table.dataCardOpenStartTurn[2 * num]];
                    lstcardspositionOpenStartTurn[num] = ShareNetWork.player.table.dataCardOpenStartTurn[2 * num + 1] - 9;
                    ShareNetWork.player.table.localCardPosition[ShareNetWork.player.table.dataCardOpenStartTurn[2 * num]] = ShareNetWork.player.table.dataCardOpenStartTurn[2 * num + 1];
                }
            }
		}
		// Code 3 decides shootability here and decodes only the cards opened at the start of the
		// turn.
		if (actioncode[ShareNetWork.player.table.preturn] == 3)
		{
			if (ShareNetWork.player.table.curturn == ShareNetWork.player.table.posofcurplayer)
			{
				isshootable = true;
			}
			else
			{
				isshootable = false;
			}
			if (ncardsOpenStartTurn > 0)
			{
				lstcardsOpenStartTurn = new int[ncardsOpenStartTurn];
				lstcardspositionOpenStartTurn = new int[ncardsOpenStartTurn];
				for (int i2 = 0; i2 < ncardsOpenStartTurn; i2++)
				{
					lstcardsOpenStartTurn[i2] = ShareNetWork.player.table.localCards[ShareNetWork.player.table.dataCardOpenStartTurn[2 * i2]];
					lstcardspositionOpenStartTurn[i2] = ShareNetWork.player.table.dataCardOpenStartTurn[2 * i2 + 1] - 9;
					ShareNetWork.player.table.localCardPosition[ShareNetWork.player.table.dataCardOpenStartTurn[2 * i2]] = ShareNetWork.player.table.dataCardOpenStartTurn[2 * i2 + 1];
				}
			}
		}
		if (actioncode[ShareNetWork.player.table.preturn] == 4)
		{
			xulythua(ShareNetWork.player.table.preturn);
		}
		// Decodes the same lists as codes 2 and 4, but does not take balls back from pockets; the
		// loop bounds read from the table equal the counts copied at the top.
		if (actioncode[ShareNetWork.player.table.preturn] == 6)
		{
			ShareGamesources.callgui.callseo(ShareNetWork.player.table.preturn);
			if (ncardsOpenExist > 0)
			{
				lstcardsOpenExist = new int[ncardsOpenExist];
				for (int i3 = 0; i3 < ShareNetWork.player.table.cardOpenExist; i3++)
				{
					lstcardsOpenExist[i3] = ShareNetWork.player.table.localCards[ShareNetWork.player.table.dataCardOpenExist[2 * i3]];
					ShareNetWork.player.table.localCardPosition[ShareNetWork.player.table.dataCardOpenExist[2 * i3]] = ShareNetWork.player.table.dataCardOpenExist[2 * i3 + 1];
				}
			}
			if (ncardsCloseEndTurn > 0)
			{
				lstcardsCloseEndTurn = new int[ncardsCloseEndTurn];
				lstcardspositionCloseEndTurn = new int[ncardsCloseEndTurn];
				for (int i4 = 0; i4 < ShareNetWork.player.table.cardCloseEndTurn; i4++)
				{
					lstcardsCloseEndTurn[i4] = ShareNetWork.player.table.localCards[ShareNetWork.player.table.dataCardCloseEndTurn[2 * i4]];
					lstcardspositionCloseEndTurn[i4] = ShareNetWork.player.table.dataCardCloseEndTurn[2 * i4 + 1] - 1;
					ShareNetWork.player.table.localCardPosition[ShareNetWork.player.table.dataCardCloseEndTurn[2 * i4]] = ShareNetWork.player.table.dataCardCloseEndTurn[2 * i4 + 1];
				}
			}
			if (ncardsOpenStartTurn > 0)
			{
				lstcardsOpenStartTurn = new int[ncardsOpenStartTurn];
				lstcardspositionOpenStartTurn = new int[ncardsOpenStartTurn];
				for (int i5 = 0; i5 < ncardsOpenStartTurn; i5++)
				{
					lstcardsOpenStartTurn[i5] = ShareNetWork.player.table.localCards[ShareNetWork.player.table.dataCardOpenStartTurn[2 * i5]];
					lstcardspositionOpenStartTurn[i5] = ShareNetWork.player.table.dataCardOpenStartTurn[2 * i5 + 1] - 9;
					ShareNetWork.player.table.localCardPosition[ShareNetWork.player.table.dataCardOpenStartTurn[2 * i5]] = ShareNetWork.player.table.dataCardOpenStartTurn[2 * i5 + 1];
				}
			}
		}
		// All positions are written before the table syncs them, and the GUI then plays card moves
		// in a fixed order: open-end, existing-open, close-end, open-start.
		ShareNetWork.player.table.setCardPositionToLocal();
		if (ncardsOpenEndTurn > 0)
		{
			ShareGamesources.callgui.callhabai(ncardsOpenEndTurn, lstcardsOpenEndTurn, lstcardspositionOpenEndTurn);
		}
		if (ncardsOpenExist > 0)
		{
			ShareGamesources.callgui.callbobaibocdaco(ncardsOpenExist, lstcardsOpenExist);
		}
		if (ncardsCloseEndTurn > 0)
		{
			ShareGamesources.callgui.callbocbai(ncardsCloseEndTurn, lstcardsCloseEndTurn, lstcardspositionCloseEndTurn);
		}
		if (ncardsOpenStartTurn > 0)
		{
			ShareGamesources.callgui.callhabai(ncardsOpenStartTurn, lstcardsOpenStartTurn, lstcardspositionOpenStartTurn);
		}
		if (ShareNetWork.isHuongdangameplay)
		{
			// A negative posofcurplayer passes player status 0 instead of indexing playerontable.
			showRule(ShareNetWork.player.table.preturn, ShareNetWork.player.table.curturn, ShareNetWork.player.table.posofcurplayer, actioncode[ShareNetWork.player.table.preturn], decision, ShareNetWork.player.table.tablestatus, (ShareNetWork.player.table.posofcurplayer < 0) ? 0 : ShareNetWork.player.table.playerontable[ShareNetWork.player.table.posofcurplayer].status);
		}
		// Shootability is decided again from curturn for every code, overriding the code-3 branch.
		if (ShareNetWork.player.table.tablestatus != Table.CLOSE_FINISH_GAME)
		{
			if (ShareNetWork.player.table.curturn == ShareNetWork.player.table.posofcurplayer)
			{
				isshootable = true;
			}
			else
			{
				isshootable = false;
			}
			stickmove();
			EightBallTimeLine.setclienttimeline = true;
		}
		if (ShareNetWork.player.table.tablestatus == Table.CLOSE_FINISH_GAME)
		{
			for (int i6 = 0; i6 < 4; i6++)
			{
				if (actioncode[i6] == 0)
				{
					xulyendgame();
				}
			}
		}
		else
		{
			ShareGamesources.callgui.calleventgame();
		}
		if (ShareNetWork.isMusic)
		{
			MainListAudio.volume = 1f;
			MainListAudio.numsound.Add(5);
		}
		// On this player's turn it schedules the help coroutine and the playcontrol hint. Because
		// volume was just set to 1 when music is on, the device vibrates whenever
		// ShareNetWork.isMusic is true.
		if (isshootable)
		{
            StartCoroutine(callshowtutorial());
            playcontrol.callsetlaibienhelphandsangturnmoi();
            if (ShareNetWork.isMusic && MainListAudio.volume > 0f)
            {
                Handheld.Vibrate();
            }
		}
        else
        {
            playcontrol.isclosehelphandguideline = true;
            playcontrol.isclosehelphandstickbar = true;
        }
		
        // Ready for the next shot: pending flags are cleared, and isnewshot and
        // ClientMoveBall.isgoi8ve are raised.
        ClientMoveBall.shotdeal = false;
		ClientClickManager.listalphaprocess.Clear();
		ClientClickManager.firstendshot = true;
		iscueballat1pos = ShareNetWork.player.table.iscueballat1pos;
		issendshot = false;
		inupdaterecv = false;
		isnewshot = true;
		Stick.flag = false;
		ClientMoveBall.isgoi8ve = true;
	}

	/// <summary>
	/// Builds the rule text from the previous player's name, passed through Provider.xulyten with
	/// 8, and shows it only when the text is not empty.
	/// </summary>
	public void showRule(int preturn, int curturn, int pos, int ac, int dec, int tablestatus, int playerstatus)
	{
		string rule = string.Empty;
		string namegrouphandle = Provider.xulyten(ShareNetWork.player.table.playerontable[preturn].player.name, 8);
		rule = LanguageGameplay.hienthiluat(ShareNetWork.gamelanguage, namegrouphandle, preturn, curturn, pos, ac, dec, tablestatus, playerstatus);
		if (!rule.Equals(string.Empty))
		{
			MessageGameplayControl.messagetext = rule;
			MessageGameplayControl.iscallopenmessage = true;
		}
	}

	/// <summary>
	/// The flag is cleared at the start of each applied result in Update.
	/// </summary>
	public static void getBallFromHole()
	{
		ClientMoveBall.isgetballfromhole = true;
	}

	/// <summary>
	/// Converts the chosen penalty slots back to coordinates scaled by 1e7, sends everything, then
	/// starts the wait for the rule. It counts nonzero entries in ballpenaltypos, capped at
	/// numberballinhole. Example: {0, 2, 0, 5} with numberballinhole 1 sends only slot 1's
	/// coordinates.
	/// </summary>
	public static void synAfterShotData(int ballfirsttouch, bool ballfirstcontactinwall, bool newballinhole, bool ball0inhole, int numberballinhole, int[] bih, int[] bah, int numberballinwall, int[] sposx, int[] sposy, int[] singame, byte cueballpenaltypos, byte[] ballpenaltypos, int ballinupmiddlehole, int ballindownmiddlehole, int ball14inmiddlehole, int ball15inmiddlehole)
	{
		int num = (int)(10000000.0 * myProgram.cueballpenaltypos[cueballpenaltypos].x);
		int num2 = (int)(10000000.0 * myProgram.cueballpenaltypos[cueballpenaltypos].y);
		int num3 = 0;
		for (int i = 0; i < ballpenaltypos.Length; i++)
		{
			if (ballpenaltypos[i] > 0)
			{
				num3++;
			}
		}
		if (num3 >= numberballinhole)
		{
			num3 = numberballinhole;
		}
		int[] array = new int[num3];
		int[] array2 = new int[num3];
		int j = 0;
		for (int num4 = 0; j < num3 && num4 < myProgram.ballpenaltypos.Length; num4++)
		{
			if (ballpenaltypos[num4] > 0)
			{
				array[j] = (int)(10000000.0 * myProgram.ballpenaltypos[num4].x);
				array2[j] = (int)(10000000.0 * myProgram.ballpenaltypos[num4].y);
				j++;
			}
		}
		ShareNetWork.centersenddata.callsynaftershot(hitnum, turnnum, isshootable, ballfirsttouch, ballfirstcontactinwall, newballinhole, ball0inhole, numberballinhole, bih, bah, numberballinwall, sposx, sposy, singame, cueballpenaltypos, ballpenaltypos, ballinupmiddlehole, ballindownmiddlehole, ball14inmiddlehole, ball15inmiddlehole, num, num2, num3, array, array2);
		timeneedsendendshotmes = -1f;
		timenwaitrule = Time.time;
		isdoneackrule = false;
		iswaitingaftershot = true;
		// A doneaftershot call has already happened, so the next Update re-runs it now that the
		// wait has begun.
		if (isgoi8ve)
		{
			isxulyvemuon = true;
		}
	}

	/// <summary>
	/// Drains Messenger.lsteventrule, skipping non-RULE_8 events and stale ones, and stops at the
	/// first with hitnum &gt; lawnum and turnnum one above the local count. The queue always ends
	/// empty. Example: local turnnum 4 and lawnum 2 accept (hit 3, turn 5) and skip (hit 2, turn
	/// 5); afterwards turnnum is 5 and lawnum 3.
	/// </summary>
	public void doneaftershot()
	{
		isgoi8ve = true;
		if (!iswaitingaftershot)
		{
			return;
		}
		EventShot eventShot = null;
		int num = 0;
		int num2 = 0;
		bool flag = false;
		while (Messenger.lsteventrule.Count > 0)
		{
			eventShot = Messenger.lsteventrule[0];
			Messenger.lsteventrule.RemoveAt(0);
			if (eventShot.type != EventShot.RULE_8)
			{
				continue;
			}
			num = eventShot.rule.hitnum;
			num2 = eventShot.rule.turnnum;
			if (num > lawnum && turnnum == num2 - 1)
			{
				flag = true;
				break;
			}
		}
		Messenger.lsteventrule.Clear();
		if (flag)
		{
			// A shot still marked as being sent when its rule is accepted leads to errmessage
			// "conu17" and a disconnect, but processing goes on.
			if (issendshot)
			{
				issendshot = false;
				ShareNetWork.errmessage = "conu17";
				ShareNetWork.session.disconnectUDP();
			}
			if (turnnum != num2 - 1)
			{
				ShareNetWork.errmessage = "conu06";
				ShareNetWork.session.disconnectUDP();
				return;
			}
			turnnum = num2;
			lawnum = num;
			iswaitingaftershot = false;
			isgoi8ve = false;
			ShareNetWork.player.table.iscueballat1pos = eventShot.rule.iscueball1pos;
			ShareNetWork.player.table.cueballinhole = eventShot.rule.cueballinhole;
			ShareNetWork.player.table.cueballpenaltyposx = eventShot.rule.cueballpenaltyposx;
			ShareNetWork.player.table.cueballpenaltyposy = eventShot.rule.cueballpenaltyposy;
			ShareNetWork.player.table.numballpenaltypos = eventShot.rule.numballpenaltypos;
			ShareNetWork.player.table.ballinholeinturn = eventShot.rule.ballinhole;
			ShareNetWork.player.table.ballpenaltyposx = eventShot.rule.ballpenaltyposx;
			ShareNetWork.player.table.ballpenaltyposy = eventShot.rule.ballpenaltyposy;
			ShareNetWork.player.table.ballinupmiddle = eventShot.rule.ballinupmiddle;
			ShareNetWork.player.table.ballindownmiddle = eventShot.rule.ballindownmiddle;
			ShareNetWork.player.table.pretienthang = ShareNetWork.player.table.tienthang;
			ShareNetWork.player.table.tienthang = eventShot.rule.tienthang;
			ShareNetWork.player.table.preturn = eventShot.rule.curturn;
			ShareNetWork.player.table.curturn = eventShot.rule.nextturn;
			ShareNetWork.player.table.cardPointer = eventShot.rule.cardpointer;
			ShareNetWork.player.table.cardOpenEndTurn = eventShot.rule.cardOpenEndTurn;
			ShareNetWork.player.table.cardCloseEndTurn = eventShot.rule.cardCloseEndTurn;
			ShareNetWork.player.table.cardOpenStartTurn = eventShot.rule.cardOpenStartTurn;
			ShareNetWork.player.table.cardOpenExist = eventShot.rule.cardOpenExist;
			ShareNetWork.player.table.dataCardOpenEndTurn = eventShot.rule.dataCardOpenEndTurn;
			ShareNetWork.player.table.dataCardCloseEndTurn = eventShot.rule.dataCardCloseEndTurn;
			ShareNetWork.player.table.dataCardOpenStartTurn = eventShot.rule.dataCardOpenStartTurn;
			ShareNetWork.player.table.dataCardOpenExist = eventShot.rule.dataCardOpenExist;
			ShareNetWork.player.table.listPlayer = eventShot.rule.listplayer;
			ShareNetWork.player.table.listPenalty = eventShot.rule.listpenalty;
			ShareNetWork.player.table.nhbihPlayer = eventShot.rule.nhbihplayer;
			ShareNetWork.player.table.ranint = eventShot.rule.ranint;
			ShareNetWork.player.table.tablestatus = eventShot.rule.tablestatus;
			ShareNetWork.player.table.localSortBall = eventShot.rule.sortball;
			// Server delay plus whole seconds since receipt, where timereceive is in milliseconds
			// from the same fixed reference DateTime. Example: delay 10, received 2500 ms ago,
			// gives 10 + (int)2.5 = 12.
			ShareNetWork.player.table.timeactiondelay = eventShot.rule.delaytime + (int)(((DateTime.Now - new DateTime(1990, 10, 20, 0, 0, 0)).TotalMilliseconds - eventShot.rule.timereceive) / 1000.0);
			Debug.Log("Turn:" + turnnum + "|rainInt=" + ShareNetWork.player.table.ranint);
			// Game events move to the table in arrival order, which empties the event's own list.
			while (eventShot.rule.lsteventgame.Count > 0)
			{
				ShareNetWork.player.table.addeventgame(eventShot.rule.lsteventgame[0]);
				eventShot.rule.lsteventgame.RemoveAt(0);
			}
			// The event's arrays replace the shared action codes by reference; isrecv then lets
			// Update apply them.
			actioncode = eventShot.rule.ac;
			decision = eventShot.rule.dec;
			isrecv = true;
		}
	}

	/// <summary>
	/// Same draining as doneaftershot for ENDTIMELINE_9 events, but matches on turnnum alone,
	/// ignores iswaitingaftershot, and resets ranint, penalty count, cue-ball-in-hole and the shown
	/// ball group.
	/// </summary>
	public virtual void doneendtimeline()
	{
		EventShot eventShot = null;
		int num = 0;
		bool flag = false;
		while (Messenger.lsteventendtimeline.Count > 0)
		{
			eventShot = Messenger.lsteventendtimeline[0];
			Messenger.lsteventendtimeline.RemoveAt(0);
			if (eventShot.type != EventShot.ENDTIMELINE_9)
			{
				continue;
			}
			num = eventShot.etimeline.turnnum;
			if (turnnum == num - 1)
			{
				flag = true;
				break;
			}
		}
		if (flag)
		{
			Messenger.lsteventendtimeline.Clear();
			if (turnnum != num - 1)
			{
				ShareNetWork.errmessage = "conu07";
				ShareNetWork.session.disconnectUDP();
				return;
			}
			turnnum = num;
			ShareGamesources.callgui.callmyball(-1);
			ShareNetWork.player.table.ranint = -1;
			ShareNetWork.player.table.tablestatus = eventShot.etimeline.tablestatus;
			ShareNetWork.player.table.ballinupmiddle = eventShot.etimeline.ballinupmiddle;
			ShareNetWork.player.table.ballindownmiddle = eventShot.etimeline.ballindownmiddle;
			ShareNetWork.player.table.pretienthang = ShareNetWork.player.table.tienthang;
			ShareNetWork.player.table.tienthang = eventShot.etimeline.tienthang;
			ShareNetWork.player.table.preturn = eventShot.etimeline.curturn;
			ShareNetWork.player.table.curturn = eventShot.etimeline.nextturn;
			ShareNetWork.player.table.cardPointer = eventShot.etimeline.cardpointer;
			ShareNetWork.player.table.cardOpenEndTurn = eventShot.etimeline.cardOpenEndTurn;
			ShareNetWork.player.table.cardCloseEndTurn = eventShot.etimeline.cardCloseEndTurn;
			ShareNetWork.player.table.cardOpenStartTurn = eventShot.etimeline.cardOpenStartTurn;
			ShareNetWork.player.table.cardOpenExist = eventShot.etimeline.cardOpenExist;
			ShareNetWork.player.table.dataCardOpenEndTurn = eventShot.etimeline.dataCardOpenEndTurn;
			ShareNetWork.player.table.dataCardCloseEndTurn = eventShot.etimeline.dataCardCloseEndTurn;
			ShareNetWork.player.table.dataCardOpenStartTurn = eventShot.etimeline.dataCardOpenStartTurn;
			ShareNetWork.player.table.dataCardOpenExist = eventShot.etimeline.dataCardOpenExist;
			ShareNetWork.player.table.listPlayer = eventShot.etimeline.listplayer;
			ShareNetWork.player.table.listPenalty = eventShot.etimeline.listpenalty;
			ShareNetWork.player.table.nhbihPlayer = eventShot.etimeline.nhbihplayer;
			ShareNetWork.player.table.timeactiondelay = eventShot.etimeline.delaytime + (int)(((DateTime.Now - new DateTime(1990, 10, 20, 0, 0, 0)).TotalMilliseconds - eventShot.etimeline.timereceive) / 1000.0);
			ShareNetWork.player.table.numballpenaltypos = 0;
			ShareNetWork.player.table.cueballinhole = false;
			NGUIDebug.Log("Thoi gian delay:" + ShareNetWork.player.table.timeactiondelay);
			while (eventShot.etimeline.lsteventgame.Count > 0)
			{
				ShareNetWork.player.table.addeventgame(eventShot.etimeline.lsteventgame[0]);
				eventShot.etimeline.lsteventgame.RemoveAt(0);
			}
			actioncode = eventShot.etimeline.ac;
			decision = eventShot.etimeline.dec;
			isrecv = true;
		}
	}

	/// <summary>
	/// Copies the server's full table state. A turnnum mismatch sets errmessage "conu08" and
	/// disconnects without returning. It writes table.turnnum, not the local counter, moves queued
	/// game events into the table and resets the timeline.
	/// </summary>
	public void xulydonexinroiban(int[] ac, int dec, int tn, int tablestatus, int curturn, int nextturn, byte cardOpenEndTurn, byte cardCloseEndTurn, byte cardOpenStartTurn, byte cardOpenExist, byte[] dataCardOpenEndTurn, byte[] dataCardCloseEndTurn, byte[] dataCardOpenStartTurn, byte[] dataCardOpenExist, byte[] listplayer, byte[] listpenalty, bool[] nhbihplayer, byte cardpointer, int ballinupmiddle, int ballindownmiddle, bool hasshoted, bool iscueball1pos, long tienthang, int uid, int upos, int ustatus)
	{
		if (turnnum != tn)
		{
			ShareNetWork.errmessage = "conu08";
			ShareNetWork.session.disconnectUDP();
		}
		ShareNetWork.player.table.turnnum = tn;
		ShareNetWork.player.table.tablestatus = tablestatus;
		ShareNetWork.player.table.iscueballat1pos = iscueball1pos;
		ShareNetWork.player.table.hasshoted = hasshoted;
		ShareNetWork.player.table.pretienthang = ShareNetWork.player.table.tienthang;
		ShareNetWork.player.table.tienthang = tienthang;
		Debug.Log("ShareNetWork.player.table.pretienthang=" + ShareNetWork.player.table.pretienthang);
		Debug.Log("ShareNetWork.player.table.tienthang=" + ShareNetWork.player.table.tienthang);
		ShareNetWork.player.table.ballinupmiddle = ballinupmiddle;
		ShareNetWork.player.table.ballindownmiddle = ballindownmiddle;
		ShareNetWork.player.table.preturn = curturn;
		ShareNetWork.player.table.curturn = nextturn;
		ShareNetWork.player.table.cardPointer = cardpointer;
		ShareNetWork.player.table.cardOpenEndTurn = cardOpenEndTurn;
		ShareNetWork.player.table.cardCloseEndTurn = cardCloseEndTurn;
		ShareNetWork.player.table.cardOpenStartTurn = cardOpenStartTurn;
		ShareNetWork.player.table.cardOpenExist = cardOpenExist;
		ShareNetWork.player.table.dataCardOpenEndTurn = dataCardOpenEndTurn;
		ShareNetWork.player.table.dataCardCloseEndTurn = dataCardCloseEndTurn;
		ShareNetWork.player.table.dataCardOpenStartTurn = dataCardOpenStartTurn;
		ShareNetWork.player.table.dataCardOpenExist = dataCardOpenExist;
		ShareNetWork.player.table.listPlayer = listplayer;
		ShareNetWork.player.table.listPenalty = listpenalty;
		ShareNetWork.player.table.nhbihPlayer = nhbihplayer;
		while (ShareNetWork.player.table.slsteventgame.Count > 0)
		{
			ShareNetWork.player.table.addeventgame(ShareNetWork.player.table.slsteventgame[0]);
			ShareNetWork.player.table.slsteventgame.RemoveAt(0);
		}
		EightBallTimeLine.resettimeline = true;
        actioncode = ac;
        decision = dec;
	}

	/// <summary>
	/// Applies a shorter result, then removes the player at upos and marks that seat; Update reacts
	/// by calling xulyroiban for marked seats and clearing the mark.
	/// </summary>
	public virtual void xulydonexinroiban2(int[] ac, int dec, int tablestatus, bool hasshoted, bool iscueball1pos, long tienthang, int upos, int ustatus, int uid)
	{
		actioncode = ac;
		decision = dec;
		ShareNetWork.player.table.iscueballat1pos = iscueball1pos;
		ShareNetWork.player.table.hasshoted = hasshoted;
		ShareNetWork.player.table.tablestatus = tablestatus;
		ShareNetWork.player.table.pretienthang = ShareNetWork.player.table.tienthang;
		ShareNetWork.player.table.tienthang = tienthang;
		Debug.Log("ShareNetWork.player.table.pretienthang=" + ShareNetWork.player.table.pretienthang);
		Debug.Log("ShareNetWork.player.table.tienthang=" + ShareNetWork.player.table.tienthang);
		while (ShareNetWork.player.table.slsteventgame.Count > 0)
		{
			ShareNetWork.player.table.addeventgame(ShareNetWork.player.table.slsteventgame[0]);
			ShareNetWork.player.table.slsteventgame.RemoveAt(0);
		}
		ShareNetWork.player.table.RemovePlayerOnTable(upos, ustatus, uid);
		ShareNetWork.player.table.SetXinRoiBan(upos, true);
	}

	/// <summary>
	/// Raises the stick when this client may shoot; otherwise clears Stick.isinup and lowers it.
	/// </summary>
	public void stickmove()
	{
		if (isshootable)
		{
			Stick.moveupstick();
		}
		else
		{
			Stick.isinup = false;
			Stick.movedownstick();
		}
	}

	/// <summary>
	/// Stops Update and resets the table before sending the request with the given turn and hit
	/// counters.
	/// </summary>
	public void sendcapnhattrangthaiban(int sturnnum, int shitnum)
	{
		iscapnhattrangthaiban = true;
		isstartgameplay = false;
		ShareNetWork.player.table.resettable();
		ShareNetWork.centersenddata.callcapnhattrangthaiban(sturnnum, shitnum);
	}

	/// <summary>
	/// Exact comparison with no tolerance; any NaN argument gives false.
	/// </summary>
	public static bool doubleconhunhau(double d1, double d2)
	{
		if (d1 != d2)
		{
			return false;
		}
		return true;
	}

	public static int getNumBallInHole()
	{
		return nbih;
	}

	/// <summary>
	/// Null after resetstaticvar until reStart or setparaaftershot assigns an array.
	/// </summary>
	public static int[] getBallInHole()
	{
		return localbih;
	}

	/// <summary>
	/// Ends the ack wait that synAfterShotData started.
	/// </summary>
	public void doneackrule()
	{
		isdoneackrule = true;
	}
}
