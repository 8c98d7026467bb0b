/*
 * Drives the client-side display of a 16-ball table: it loads ball state from the shared table
 * data into myProgram, then each frame copies the physics log recorded by PhysicCore onto the Ball
 * and BallShadow objects. Update works as a polled state machine. Flags raised by donexepbong,
 * doneendgame and donechinhbong, by Stick.stickshot, or by the table's join flags are consumed
 * there, so those methods move no objects themselves. A shot starts a replay under objlock, and
 * balls that drop out of play mid-replay switch to a rolling animation along myProgram.ballroll.
 * Static helpers put potted balls back at positions from the table data and test candidate spots
 * for overlap.
 */
using System;
using UnityEngine;
using socketplugin;
using gameplaysources;
using AssemblyCSharp;

public class Worker
{
	public bool issleep;
	/// <summary>
	/// Volatile, so a stop written by RequestStop on one thread is seen by a reader on another
	/// thread without a lock.
	/// </summary>
	private volatile bool _shouldStop;

	public void DoWork()
	{
	}

	public void RequestStop()
	{
		_shouldStop = true;
	}
}

public class ClientMoveBall : MonoBehaviour, vebongListener,startnewgameListener,chinhbongListener
{
	/// <summary>
	/// Indexed by ball number 0–15, the same indexing as myProgram.balls.ball, with index 0 handled
	/// as the cue ball throughout; OnEnable fills every slot by scene path.
	/// </summary>
	public static GameObject[] Ball = new GameObject[16];
	public static GameObject[] BallShadow = new GameObject[16];
	/// <summary>
	/// True once a ball is out of play: the replay stops reading its log entries, and reStart and
	/// chinhbong put it on layer 11 instead of 0.
	/// </summary>
	public static bool[] flag = new bool[16];
	public bool isshootable = false;
	private Vector3[] startpos=new Vector3[16];

	public bool isendgame = false;

	public GameObject gameplayscript;
	public GameObject gameclickmanager;
	
	int balls_moving = 0;
	public static bool drawroll = false;

	int count = 0;
	int drawcount = 0;
	int draw = 0;
	public static bool shoted = false;
	public static bool shotdeal = false;

	int drawcycle = 0;
	/// <summary>
	/// Per-ball index into myProgram.ballroll for the rolling animation; it starts at 8 when a ball
	/// leaves play.
	/// </summary>
	int[] rollcount = new int[16];

	/// <summary>
	/// numballinroll counts balls out of play, ballinroll holds the order number each ball got when
	/// it left, and ballported marks balls whose roll is still being drawn.
	/// </summary>
	private static int numballinroll = 0;
	private static int[] ballinroll = new int[16] ;
	private static bool[] ballported =new bool[16];

	/// <summary>
	/// Public and static; Update holds it around both the shot start and the log replay, so those
	/// two steps never interleave with other code holding it.
	/// </summary>
	public static object objlock = new object();

	public static bool isgoi8ve = false;
	
	const int MAX_ANGLE_DIVIDE = 1800;
	int anglecueballguide = 360 + 291;
	bool phase1;
	bool phase2;
	bool isgoi5veroi=false;
	private float timegoi5daveroi = -1f; 

	Vector3 intersec1;
	Vector3 intersec2;
	
	public static Vector3 pointnotfound;
	public static Vector3 pointfound;
	
	public static Vector3 pointdirdes;
	public static Vector3 pointdirref;			
	public static Vector3 ballfound;
	public static Vector3 pointsource;
	
	bool end = false;
	float kiemtravelau;


	float diameter=0.6858f;
	float magnitudemax=200f;

	/// <summary>
	/// Read only when a shot starts: cuex and cuey place the cue ball, and the rest are passed to
	/// myProgram.PlayShot.
	/// </summary>
	public static double dx, dy, dz, pw, hitx, hity, cuex, cuey;
	
	string lines = string.Empty;

	public float deltatimeforupdate=-1;
	/// <summary>
	/// Start value below 0.001, so the first replayed frame uses the fixed rotation scale rather
	/// than one based on elapsed time.
	/// </summary>
	float lastupdatetime=-10f;
	
	bool isdonexepbong = false;
	
	
	public static bool isgetballfromhole = false;
	double[] schinhposx;
	double[] schinhposy;
	int[] schinhingame;
	/// <summary>
	/// Stays -100 until donechinhbong stores a value, so a stored correction is applied only once
	/// the table's ranint equals it.
	/// </summary>
	int sraint = -100;
	int sturnnum;
	public bool ischinhbong = false;
	/// <summary>
	/// The Find loops must run before setVisibleAllBallAndShadow, which dereferences all 16 ball
	/// and shadow slots.
	/// </summary>
	void OnEnable(){
		Debug.Log("Enable ClientMoveBall");
		ShareNetWork.session.itsMessenger.setVebongListener(this);
		ShareNetWork.session.itsMessenger.setStartNewGameListener(this);
		ShareNetWork.session.itsMessenger.setchinhbongListener(this);
		resetstaticvar();
		
		for (int i=0;i<16;i++){
			Ball[i]=GameObject.Find("/GameScene/Total/PelroDexObjectsForPlay/Balls/Ball"+i);
		}
		for (int i=0;i<16;i++){
			BallShadow[i]=GameObject.Find("/GameScene/RootShadowvsHitPoin/Camera/ballshadow/ballshadow"+i);
		}
		setVisibleAllBallAndShadow(false);
		
		ClientClickManager.resetposforguideline();
		
		EightBallTimeLine.resettimeline=true;
		EightBallTimeLine.needclear = true;
		
	}
	/// <summary>
	/// Picks the Init source from hasshoted: after a shot it needs sposx and sposy, before one it
	/// needs newpos and newarc. A missing array disconnects instead of calling Init, but
	/// resetballinformation still runs on every path.
	/// </summary>
	void setBallData(){
		if(ShareNetWork.player.table.hasshoted){
			if(ShareNetWork.player.table.sposx==null||ShareNetWork.player.table.sposy==null){
				ShareNetWork.errmessage="conu34";
				ShareNetWork.session.disconnectUDP();
			}else{
				Debug.Log("======================Vẽ bóng đã phá");
				myProgram.Init(ShareNetWork.player.table.newpos, ShareNetWork.player.table.newarc, true,
				               ShareNetWork.player.table.sposx,ShareNetWork.player.table.sposy,ShareNetWork.player.table.singame);
			}
		}
		else{
			if(ShareNetWork.player.table.newarc==null||ShareNetWork.player.table.newpos==null){
				ShareNetWork.session.disconnectUDP();
			}else{
				Debug.Log("======================Vẽ bóng chưa");
				myProgram.Init(ShareNetWork.player.table.newpos, ShareNetWork.player.table.newarc, false,
				               null,null,null);
			}
		}
		myProgram.resetballinformation();
	}
	public void resetstaticvar(){
		sraint=-100;
		deltatimeforupdate=-1;
		lastupdatetime=-10f;
		
		isshootable=false;
		isdonexepbong = false;
		shoted = shotdeal = false;
		drawroll = false;
		isgoi5veroi = false;
		timegoi5daveroi = -1f;
	}
	/// <summary>
	/// Rebuilds all 16 scene objects from myProgram state and clears the per-shot counters. Any
	/// exception on the way sets an error code and drops the UDP session.
	/// </summary>
	void reStart(){
		try
		{
			balls_moving = 0;			
			for (int i=0;i<16;i++){
				flag[i]=false;
			}
			// Starts at 1, so the cue ball is never flagged here and keeps being drawn from the
			// log even when its in_game is 0.
			for (int j=1;j<16;j++){
				if (myProgram.balls.ball[j].in_game==0){
					flag[j]=true;
				}
			}
			for (int i=0;i<16;i++){
				startpos[i]=vmath.getTableCorFromCore(myProgram.balls.ball[i].r);
				if (!flag[i]){
					Ball[i].GetComponent<Renderer>().enabled=true;
					BallShadow[i].SetActive(true);
					Ball[i].layer=0;
					BallShadow[i].layer=0;
					Ball[i].transform.position=startpos[i];
					setShadowInitPos(i);
				}else{
					Ball[i].GetComponent<Renderer>().enabled=true;
					BallShadow[i].SetActive(true);
					Ball[i].layer=11;
					BallShadow[i].layer=11;
					Ball[i].transform.position=startpos[i];
					setShadowInitPos(i);
				}
			}
			drawcycle=0;
			end = false;
			shoted = false;
			shotdeal = false;
			drawroll = false;
			numballinroll = 0;
			count = 0;
			drawcount = 0;
			// Balls and the gameplay objects are shown only while the table is CLOSE_IN_GAME; in
			// any other status everything is hidden again.
			if(ShareNetWork.player.table.tablestatus == Table.CLOSE_IN_GAME){
				gameplayscript.SetActive(true);
				gameclickmanager.SetActive(true);
				setVisibleAllBallAndShadow(true);
			}else{
				gameplayscript.SetActive(false);
				gameclickmanager.SetActive(false);
				setVisibleAllBallAndShadow(false);
			}
			
		}
		catch(Exception)
		{
			ShareNetWork.errmessage="conu00";
			ShareNetWork.session.disconnectUDP();
		}
	}
	/// <summary>
	/// Wait limit in seconds for donexepbong after a new-game join. Example: numMaxCard 4 and 2
	/// seated players with userid above 0 give (0.5+2)*2+8 = 13.
	/// </summary>
	float gettimewaitgoi11(){
		int nnn=0;
		for(int i=0;i<ShareNetWork.player.table.playerontable.Length;i++){
			if(ShareNetWork.player.table.playerontable[i].player.userid>0)
				nnn++;
		}
		return (0.5f+ 0.5f*ShareNetWork.player.table.numMaxCard)*nnn+8;
	}
	void Update()
	{
		// The timeout applies only while isgoi5veroi is set and timegoi5daveroi holds a real start
		// time; reset values (-1) never trigger it.
		if (isgoi5veroi && Time.time - timegoi5daveroi > gettimewaitgoi11() && timegoi5daveroi > 0f) {
			isgoi5veroi = false;
			timegoi5daveroi = -1f;
			ShareNetWork.errmessage="conu58";
			ShareNetWork.session.disconnectUDP();
		}
		// The three join flags are exclusive within one frame and each is cleared before handling,
		// so a flag raised once is processed once.
		if (ShareNetWork.player.table.joinfromnewgame){
			ShareNetWork.player.table.joinfromnewgame = false;

			resetstaticvar();
			setBallData();
			isgoi5veroi = true;
			timegoi5daveroi = Time.time;
		}else if (ShareNetWork.player.table.joinfromoutside){
			ShareNetWork.player.table.joinfromoutside = false;

			resetstaticvar();

			setBallData();
			reStart();
			if(ShareNetWork.player.table.tablestatus == Table.CLOSE_IN_GAME){
				donejoinfromoutside();
				EightBallClientGamePlay.isstartgameplay = true;
			}else{
				ShareGamesources.callgui.callnewgame();
			}
		}else if (ShareNetWork.player.table.updatefrominside) {
			ShareNetWork.player.table.updatefrominside = false;
			
			resetstaticvar();
			
			setBallData();
			reStart();
			
			donejoinfromoutside();
			EightBallClientGamePlay.isstartgameplay = true;
			
		}
		
		if (isendgame) {
			isendgame = false;
			ShareGamesources.callgui.callxulykethucvandau();
			ShareGamesources.callgui.callnewgame();
			setVisibleAllBallAndShadow(false);
			gameplayscript.SetActive(false);
			gameclickmanager.SetActive(false);
		}
		
		// Finishes a new-game join only when both the arrangement-done flag and the pending-join
		// flag are set, which also stops the timeout check above.
		if (isdonexepbong && isgoi5veroi) {
			isdonexepbong = false;
			isgoi5veroi = false;
			timegoi5daveroi = -1f;
			reStart();
			
			EightBallClientGamePlay.isdonexepbong = true;
			EightBallClientGamePlay.isstartgameplay = true;
			
			MainListAudio.volume = 1f;
			MainListAudio.numsound.Add(2);
			MessageGameplayControl.messagetext = LanguageGameplay.chedochoi(ShareNetWork.gamelanguage,ShareNetWork.player.table.mcuoclo,ShareNetWork.player.table.mcuocla);
			MessageGameplayControl.iscallopenmessage = true;
		}

		// Until the timeline is ready, corrections, shot playback, the roll animation and the
		// lastupdatetime refresh are all skipped.
		if (!EightBallTimeLine.initsafetime)
		{
			return;
		}
		if (isgoi8ve){
			// A stored correction is applied unless a shot is in progress (shotdeal and shoted
			// both true); otherwise it waits for a later frame.
			if (ischinhbong&&sraint==ShareNetWork.player.table.ranint){
				if (!shotdeal||!shoted){
					isgoi8ve=false;
					ischinhbong=false;
					chinhbong(schinhposx,schinhposy,schinhingame,sturnnum);
				}
			}
			if (isgetballfromhole){
				isgetballfromhole=false;
				if(ShareNetWork.player.table.cueballinhole){
					getCueBallFromHoleAndPutOnTable();
				}
				getBallFromHoleAndPutOnTable();
			}
		}
		lock (objlock)
		{
			

			// Fires once per stick shot, because shoted stays true until the replay ends and
			// Stick.stickshot is cleared below.
			if (!shoted && Stick.stickshot)
			{
				kiemtravelau = Time.time;

				shotdeal = true;
				shoted = true;
				drawroll = false;
				numballinroll = 0;
				
				EightBallClientGamePlay.setparabeforeshot();
				
				EightBallClientGamePlay.isrecv = false;
				
				ClientClickManager.setInVisibleAll();
				myProgram.resetballinformation();
				// The cue ball is placed at the shot position and forced back into play before
				// PlayShot, so a shot taken after the cue ball was pocketed starts from the chosen
				// spot.
				myProgram.balls.ball[0].r = vmath.vec_xyz(cuex, cuey, 0);
				if (myProgram.balls.ball[0].in_game == 0)
				{
					myProgram.balls.ball[0].in_game = 1;
				}
				
				myProgram.PlayShot(dx, dy, dz, pw, hitx, hity);

				PhysicCore.count = 0;
				PhysicCore.t = 0;
				PhysicCore.runflag = true;
				PhysicCore.balls_moving = 1;
				drawcount = 0;
				Stick.stickshot=false;
				HitPoint.needreset=true;
				// numballinroll starts at the number of balls already out of play, so balls potted
				// during this shot take order numbers after them.
				for (int i = 0; i < 16; i++)
				{
					ballported[i] = false;
					ballinroll[i] = 0;
					rollcount[i] = 0;
					if (myProgram.balls.ball[i].in_game == 0)
					{
						numballinroll++;
					}
				}
			}
			if (shoted && PhysicCore.t>0)
			{
				// Draws one logged frame and then jumps to the newest one instead of stepping
				// through each. Example: with t at 50, drawcount goes 0 to 49 and then 50; after
				// that it waits for the end condition.
				if (drawcount < PhysicCore.t)
				{
					for (int i = 0; i < 16; i++)
					{
						if (!flag[i])
						{
							// An in_game of 0 in the log marks the ball as just potted: it stops
							// being replayed and starts its roll animation.
							if (PhysicCore.balllog[drawcount].ingame[i] != 0)
							{

								Ball[i].transform.position = PhysicCore.balllog[drawcount].ballstatpos[i];
								setShadowPos(i,PhysicCore.balllog[drawcount].ballstatpos[i]);

								// z of 10 marks a position off the playing surface; changeZpos
								// moves the matching shadow to z -100 in the same case.
								if (Ball[i].transform.position.z == 10f)
								{
									Ball[i].layer = 11;
									BallShadow[i].layer = 11;
								}
								// Rotation always uses the last logged frame (count - 1). After
								// the first frame it is scaled by elapsed time over 0.01685 s; for
								// example a 0.0337 s frame turns 2 * 1.3 = 2.6 times the logged
								// amount.
								if (lastupdatetime <= 0.001f)
								{
									Ball[i].transform.Rotate(
										-PhysicCore.balllog[PhysicCore.count - 1].ballstatrotate[i].x * 1.35f,
										-PhysicCore.balllog[PhysicCore.count - 1].ballstatrotate[i].y * 1.35f,
										-PhysicCore.balllog[PhysicCore.count - 1].ballstatrotate[i].z * 1.35f,Space.World);
								}
								else
								{
									Ball[i].transform.Rotate(
										-PhysicCore.balllog[PhysicCore.count - 1].ballstatrotate[i].x * 1.3f * (Time.time - lastupdatetime) / 0.01685f,
										-PhysicCore.balllog[PhysicCore.count - 1].ballstatrotate[i].y * 1.3f * (Time.time - lastupdatetime) / 0.01685f,
										-PhysicCore.balllog[PhysicCore.count - 1].ballstatrotate[i].z * 1.3f * (Time.time - lastupdatetime) / 0.01685f,Space.World);
								}
							}
							else
							{
								flag[i] = true;
								drawroll = true;
								ballported[i] = true;
								numballinroll++;
								ballinroll[i] = numballinroll;
								rollcount[i] = 8;
							}
						}
					}
					
					if (drawcount == PhysicCore.t - 1)
					{
						drawcount = PhysicCore.t;
					}
					else
					{
						drawcount = PhysicCore.t - 1;
					}
					
				}
				else
				{
					// The replay ends only when the physics run has stopped and every logged frame
					// has been drawn; count is set to -1 and the results are passed to
					// setparaaftershot.
					if (!PhysicCore.runflag && PhysicCore.t == PhysicCore.count)
					{
						end = true;
						shoted = false;
						PhysicCore.count = -1;
						drawcount = 0;
						
						EightBallClientGamePlay.setparaaftershot(myProgram.ballfirsttouch,
						                          myProgram.ballfirstcontactinwall,
						                          myProgram.newballinhole, myProgram.ball0inhole,
						                          myProgram.numberballinhole,
						                          myProgram.bih, myProgram.bah, myProgram.numberballinwall,
						                          myProgram.numberballouttable,myProgram.bot,
						                          myProgram.ballinupmiddlehole,myProgram.ballindownmiddlehole,
						                          myProgram.ball14inmiddlehole,myProgram.ball15inmiddlehole);
					}
				}
			}
		}
		
		if (drawroll)
		{
			int nnn = 0;
			for (int j = 0; j < 16; j++)
			{
				if (ballported[j])
				{
					nnn++;
					// Each later ball stops 5 entries sooner, so balls stack along the roll path.
					// Example: with 100 entries, order 1 runs entries 8–99 and order 2 runs 8–94.
					if (rollcount[j] <= myProgram.ballroll.Length - 1 - (ballinroll[j] - 1) * 5)
					{
						Ball[j].transform.position = vmath.getTableCorFromCore(myProgram.ballroll[rollcount[j]]);
											
						setShadowPos(j,vmath.getTableCorFromCore(myProgram.ballroll[rollcount[j]]));


						Ball[j].transform.Rotate(
							-vmath.getTableCorFromCore(myProgram.ballroll[rollcount[j]]).x * 1.3f * (Time.time - lastupdatetime) / 0.01685f,
							-vmath.getTableCorFromCore(myProgram.ballroll[rollcount[j]]).y * 1.3f * (Time.time - lastupdatetime) / 0.01685f,
							-vmath.getTableCorFromCore(myProgram.ballroll[rollcount[j]]).z * 1.3f * (Time.time - lastupdatetime) / 0.01685f,Space.World);
					}
					rollcount[j] += 1;
					if (rollcount[j] > myProgram.ballroll.Length - 1 - (ballinroll[j] - 1) * 5)
					{
						ballported[j] = false;
					}
				}
			}
			
			// The animation flag clears only in a frame where no ball is still marked as rolling.
			if (nnn == 0)
			{
				drawroll = false;
			}
		}
		
		lastupdatetime = Time.time;
	}
	/// <summary>
	/// Penalty coordinates are scaled by 1E-7 into core units, e.g. 12345678 becomes 1.2345678.
	/// Velocity and spin are zeroed, and the aim circle is rebuilt around the new cue ball spot.
	/// </summary>
	public static void getCueBallFromHoleAndPutOnTable(){
		int i=0;
		ballported[i] = false;
		myProgram.balls.ball[i].r.x=ShareNetWork.player.table.cueballpenaltyposx*1E-7;
		myProgram.balls.ball[i].r.y=ShareNetWork.player.table.cueballpenaltyposy*1E-7;
		myProgram.balls.ball[i].r.z=0;
		flag[i]=false;
		Ball[i].transform.position=vmath.getTableCorFromCore(myProgram.balls.ball[i].r);
		myProgram.balls.ball[i].in_game=1;
		myProgram.balls.ball[i].in_hole=0;
		myProgram.balls.ball[i].v=vmath.vec_xyz(0, 0, 0);
		myProgram.balls.ball[i].w=vmath.vec_xyz(0, 0, 0);
		BallShadow[i].transform.position=changeZpos(Ball[i].transform.position);
		Ball[i].layer=0;
		BallShadow[i].layer=0;
		
		EightBallClientGamePlay.cueballpos=Ball[i].transform.position;
		ClientClickManager.corcueball3d=EightBallClientGamePlay.cueballpos;
		if (EightBallClientGamePlay.iscueballat1pos) {
			ClientClickManager.alpha = 0f;
		}
		vmath.initPointInCircle(MAX_ANGLE_DIVIDE, ClientClickManager.CUR_MAGNITUDE, Ball[i].transform.position.x,
		                        Ball[i].transform.position.y, ClientClickManager.alpha);
	}
	/// <summary>
	/// Applies table data to local balls: x values, then y values, then in-play state, moving only
	/// entries that differ exactly. loaichinh reports the last category that changed (2 for x, 3
	/// for y, 1 for in-play) or 0 if nothing did, and is sent back with the turn number.
	/// </summary>
	public void chinhbong(double[] chinhposx, double[] chinhposy, int[] chinhingame, int sturn)
	{
		byte loaichinh=0;
		int i=0;
		bool haschinhcameball=false;
		for (i=0;i<16;i++){
			if (!doubleconhunhau(chinhposx[i],myProgram.balls.ball[i].r.x)){
				if (i==0)
					haschinhcameball=true;
				myProgram.balls.ball[i].r.x=chinhposx[i];
				// Uses 10 times the core coordinates directly, with shadows at z -1, rather than
				// getTableCorFromCore.
				Ball[i].transform.position=new Vector3(10f*(float)myProgram.balls.ball[i].r.x,
				                                       10f*(float)myProgram.balls.ball[i].r.y,0);
				BallShadow[i].transform.position=new Vector3(10f*(float)myProgram.balls.ball[i].r.x,
				                                             10f*(float)myProgram.balls.ball[i].r.y,-1);
				loaichinh=2;
			}
		}
		for (i=0;i<16;i++){
			if (!doubleconhunhau(chinhposy[i],myProgram.balls.ball[i].r.y)){
				if (i==0)
					haschinhcameball=true;
				myProgram.balls.ball[i].r.y=chinhposy[i];
				Ball[i].transform.position=new Vector3(10f*(float)myProgram.balls.ball[i].r.x,
				                                       10f*(float)myProgram.balls.ball[i].r.y,0);
				BallShadow[i].transform.position=new Vector3(10f*(float)myProgram.balls.ball[i].r.x,
				                                             10f*(float)myProgram.balls.ball[i].r.y,-1);
				loaichinh=3;
			}
		}
		for (i=0;i<16;i++){
			if (myProgram.balls.ball[i].in_game!=chinhingame[i]){
				myProgram.balls.ball[i].in_game=chinhingame[i];
				// A ball brought back into play loses its velocity, spin and wall state so the
				// next simulation starts it at rest.
				if (myProgram.balls.ball[i].in_game==1){
					myProgram.balls.ball[i].in_hole=0;
					myProgram.balls.ball[i].outwall=0;
					myProgram.balls.ball[i].outwallfirstcollision=false;
					myProgram.balls.ball[i].v=vmath.vec_xyz(0, 0, 0);
					myProgram.balls.ball[i].w=vmath.vec_xyz(0, 0, 0);
					Ball[i].transform.position=vmath.getTableCorFromCore(myProgram.balls.ball[i].r);
					BallShadow[i].transform.position=changeZpos(Ball[i].transform.position);
					Ball[i].layer=0;
					BallShadow[i].layer=0;
					flag[i] = false;
				}else{
					flag[i] = true;
					myProgram.balls.ball[i].in_hole=1;
					Ball[i].transform.position=vmath.getTableCorFromCore(myProgram.balls.ball[i].r);
					BallShadow[i].transform.position=changeZpos(Ball[i].transform.position);
					Ball[i].layer=11;
					BallShadow[i].layer=11;
				}
				Debug.Log("Turn="+EightBallClientGamePlay.turnnum+":Bong="+i+":Ingame="+myProgram.balls.ball[i].in_game);
				loaichinh=1;
			}
		}
		// If the cue ball moved, the stored cue position and the aim circle are rebuilt from its
		// new spot.
		if (haschinhcameball){
			EightBallClientGamePlay.cueballpos=Ball[0].transform.position;
			ClientClickManager.corcueball3d=EightBallClientGamePlay.cueballpos;
			if (EightBallClientGamePlay.iscueballat1pos) {
				ClientClickManager.alpha = 0f;
			}
			vmath.initPointInCircle(MAX_ANGLE_DIVIDE, ClientClickManager.CUR_MAGNITUDE, Ball[0].transform.position.x,
			                        Ball[0].transform.position.y, ClientClickManager.alpha);
		}
		ShareNetWork.centersenddata.callthongbaochinhbong(sturn,loaichinh);
	}
	/// <summary>
	/// Walks the first numballpenaltypos entries of ballinholeinturn and only accepts balls 1–15;
	/// the cue ball and out-of-range numbers are skipped. Positions use the same 1E-7 scale as the
	/// cue ball version.
	/// </summary>
	public static void getBallFromHoleAndPutOnTable()
	{
		int balltemp;
		for (int j = 0; j < ShareNetWork.player.table.numballpenaltypos; j++){
			
			balltemp=ShareNetWork.player.table.ballinholeinturn[j];
			
			if (balltemp<16 && balltemp>=1){
				ballported[balltemp] = false;
				myProgram.balls.ball[balltemp].r.x=ShareNetWork.player.table.ballpenaltyposx[j]*1E-7;
				myProgram.balls.ball[balltemp].r.y=ShareNetWork.player.table.ballpenaltyposy[j]*1E-7;
				myProgram.balls.ball[balltemp].r.z=0;
				myProgram.balls.ball[balltemp].in_game=1;
				myProgram.balls.ball[balltemp].in_hole=0;
				myProgram.balls.ball[balltemp].outwall=0;
				myProgram.balls.ball[balltemp].outwallfirstcollision=false;
				myProgram.balls.ball[balltemp].v=vmath.vec_xyz(0, 0, 0);
				myProgram.balls.ball[balltemp].w=vmath.vec_xyz(0, 0, 0);
				Ball[balltemp].transform.position=vmath.getTableCorFromCore(myProgram.balls.ball[balltemp].r);
				BallShadow[balltemp].transform.position=changeZpos(Ball[balltemp].transform.position);
				Ball[balltemp].layer=0;
				BallShadow[balltemp].layer=0;
				flag[balltemp] = false;
			}
		}
	}
	public void setShadowPos(int i,Vector3 ballstatpos){
		BallShadow[i].transform.position=changeZpos(ballstatpos);
	}
	
	public static void setShadowInitPos(int i){
		BallShadow[i].transform.position=new Vector3(Ball[i].transform.position.x,Ball[i].transform.position.y,-1f);
	}
	//Check points on top of table or not and return that position changing Z
	public static Vector3 changeZpos(Vector3 vecin){
		if (vecin.z==10f)
		{
			return new Vector3(vecin.x,vecin.y,-100);
		}else{
			return new Vector3(vecin.x,vecin.y,-1);
		}
	}
	public static void setVisibleAllBallAndShadow(bool bl){
		for (int i=0;i<16;i++){
			BallShadow[i].SetActive(bl);
			Ball[i].GetComponent<Renderer>().enabled=bl;
		}
	}
	/// <summary>
	/// Returns the index of the first candidate with no object ball in play closer than 0.6858 (the
	/// diameter field's value). It also returns 0 when no candidate is free.
	/// </summary>
	public static byte getfreecueballpos(myVec[] lstpenaltycueballpos){
		byte chinhcueballpos=0;
		for (int i=0;i<lstpenaltycueballpos.Length;i++){
			if (checkcuefreepos(vmath.getTableCorFromCore(lstpenaltycueballpos[i]))){
				chinhcueballpos=(byte)i;
				break;
			}
		}
		return chinhcueballpos;
	}
	/// <summary>
	/// Marks up to 27 candidates in order with 1 for usable, 0 otherwise. A candidate is usable
	/// only if it is clear of every ball in play and of every earlier marked candidate, so
	/// lstpenaltyballpos needs at least 27 entries.
	/// </summary>
	public static byte[] getlistfreeballpos(myVec[] lstpenaltyballpos){
		int i=0,k=0;
		bool isok=true;
		byte[] chinhballpos=new byte[27];
		for(i=0;i<chinhballpos.Length;i++){
			chinhballpos[i]=0;
		}
		for(i=0;i<chinhballpos.Length;i++){
			isok=true;
			for(k=0;k<i;k++){
				if (chinhballpos[k]>0){
					if(!check2posfree(vmath.getTableCorFromCore(lstpenaltyballpos[i]),vmath.getTableCorFromCore(lstpenaltyballpos[k]))){
						isok=false;
					}
				}
			}
			if (isok){
				if (checkfreepos(vmath.getTableCorFromCore(lstpenaltyballpos[i]))){
					chinhballpos[i]=1;
				}
			}
		}
		return chinhballpos;
	}
	
	/// <summary>
	/// Check free postion
	/// </summary>
	/// <param name="vecin">
	/// A <see cref="Vector3"/>
	/// </param>
	/// <returns>
	/// A <see cref="System.Boolean"/>
	/// </returns>
	public static bool checkfreepos(Vector3 vecin){
		bool isok=true;
		for(int i=0;i<16;i++){
			if(myProgram.balls.ball[i].in_game!=0 && vmath.magnitude(vmath.getTableCorFromCore(myProgram.balls.ball[i].r),vecin)<0.6858f){
				isok=false;
				break;
			}
		}
		return isok;
	}
	
	/// <summary>
	/// Same test as checkfreepos but starts at ball 1, so the cue ball's own position never blocks
	/// it.
	/// </summary>
	public static bool checkcuefreepos(Vector3 vecin){
		bool isok=true;
		for(int i=1;i<16;i++){
			if(myProgram.balls.ball[i].in_game!=0 && vmath.magnitude(vmath.getTableCorFromCore(myProgram.balls.ball[i].r),vecin)<0.6858f){
				isok=false;
				break;
			}
		}
		return isok;
	}
	
	public static bool check2posfree(Vector3 vecin1,Vector3 vecin2){
		bool isok=true;
		if (vmath.magnitude(vecin1,vecin2)<0.6858f){
			isok=false;
		}
		return isok;
	}
	
	public void donejoinfromoutside()
	{
		EightBallClientGamePlay.isjoinfromoutside = true;
	}

	public void donexepbong()
	{
		isdonexepbong = true;
	}
	
	public void doneendgame()
	{
		isendgame = true;
		EightBallTimeLine.isendgame = true;
		ClientClickManager.isendgame = true;
		Stick.isendgame = true;
	}
	/// <summary>
	/// Exact equality: any difference in the last bit counts as a change, and NaN never compares
	/// equal.
	/// </summary>
	public static bool doubleconhunhau(double d1,double d2){
		if (d1!=d2){
			return false;
		}else{
			return true;
		}
		
	}
	/// <summary>
	/// Only stores the correction and raises ischinhbong; Update applies it later once sraint
	/// matches the table's ranint.
	/// </summary>
	public virtual void donechinhbong(int turnnum,double[] chinhposx, double[] chinhposy, int[] chinhingame,int raint){
		schinhposx=chinhposx;
		schinhposy=chinhposy;
		schinhingame=chinhingame;
		sraint=raint;
		sturnnum=turnnum;
		ischinhbong=true;
	}
}
