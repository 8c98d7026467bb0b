/*
 * Drives the cue stick control. Pressing, dragging right and releasing on the stick bar sets a
 * shot power, which is encoded and sent to the server. The shot is played only when the server's
 * matching shot event comes back through the messenger queue. donesyncshootball, or its reconnect
 * variant, stores that event; Update then checks hit and turn numbers, waits for
 * ClientClickManager's pre-hit move, and hands direction, power and hit point to ClientMoveBall.
 * Much of the state is static and is set by other classes, and Update consumes those flags each
 * frame.
 */
using UnityEngine;
using System;
using AssemblyCSharp;
using gameplaysources;
using socketplugin;

public class Stick : MonoBehaviour,shootballListener,ackshootballListener {
	public GameObject StickBg;
	public GameObject StickMove;
	public GameObject StickBgShadow;
	public GameObject framestick;

	/// <summary>
	/// Power caps picked by loadMaxPower from the stick's strength value; 0.8 also applies when the
	/// player can't shoot.
	/// </summary>
	private const float MAX_POWER_1 = 0.8f;
	private const float MAX_POWER_2 = 0.85f;
	private const float MAX_POWER_3 = 0.9f;
	private const float MAX_POWER_4 = 0.95f;
	private const float MAX_POWER_5 = 1.0f;
	private const float MAX_POWER_6 = 1.05f;
	private const float MAX_POWER_7 = 1.1f;
	private const float MAX_POWER_8 = 1.15f;
	private const float MAX_POWER_9 = 1.2f;
	private const float FIX_SIZE = 6f;
	
	/// <summary>
	/// Rest positions of the moving stick and the two backgrounds, captured in init and restored by
	/// resetstick.
	/// </summary>
	public static float initsticky;
	public static float xchange;
	/// <summary>
	/// Pointer x at the press and at the last drag frame; their difference is the pull length that
	/// sets power.
	/// </summary>
	public static float firstxchange;
	public static float power=0.7f;
	public static float newsticky;
	public static float initstickbgx;
	public static float initstickbgy;
	public static float initstickbgz;
	public static float initstickshadowbgx;
	public static float initstickshadowbgy;
	public static float initstickshadowbgz;
	/// <summary>
	/// True from a press on the stick bar until its release or cancel; release and drag do nothing
	/// without it.
	/// </summary>
	public static bool flag;
	/// <summary>
	/// stickshot marks a shot handed to ClientMoveBall. sticksend marks a shot already sent and
	/// blocks synShootVariables until resetstick.
	/// </summary>
	public static bool stickshot = false;
	public int biendemtouch;
	public double shootx=0;
	public double shooty=0;
	public double shootz=0;
	public double shoothitx=0;
	public double shoothity=0;
	public double shootpower=0;
	public float shootalphareceived=-100.0f;
	public static bool isdonexepbong=false;
	public static bool isendgame=false;
	public static bool isrecv=false;
	public static bool sticksend=false;
	
	
	bool initstick=false;
	
	/// <summary>
	/// Requests for the stick frame animation, consumed by Update. isindown and isinup record the
	/// frame's state, and press and release are ignored while isindown is set.
	/// </summary>
	public static bool ismovedown=false;
	public static bool ismoveup=false;
	public static bool isindown=false;
	public static bool isinup=false;
	private bool isrecvbeforeinit=false;
	
	
	public static float movestickbgshadowx=0;
	public static float timedowntouch=0;
	public static float timeuptouch=0;
	public static Vector3 fixpos=Vector3.zero;
	public static Vector3 fixstickpos=Vector3.zero;
	
	Message hitballmessage=null;
	private int needsendhitballmes=0;
	/// <summary>
	/// Time the last shot was sent, or -1 when no wait is running. checklownetworkgoi7 is the
	/// current wait threshold in seconds, 4 or 8.
	/// </summary>
	private float timewaitshot=0;
	public static float checklownetworkgoi7=(float)4;
	
	private bool isdoneackshoot=false;
	private bool isdonesyncshoot=false;
	private bool ismoveoutstick = false;
	public static bool isjoinfromoutside = false;
	
	/// <summary>
	/// Shot values taken from the server event; Update copies them into the public shoot fields
	/// only after checking the hit and turn numbers.
	/// </summary>
	private double salpharecv=0;
	private double shitx=0;
	private double shity=0;
	private double spower=0;
	private double scuex=0;
	private double scuey=0;
	private double shootcuex=0;
	private double shootcuey=0;
	private int shitnum=-1;
	private int sturnnum=-1;
	
	void Start(){
		init();
	}

	/// <summary>
	/// Re-registers as the shot listeners and clears the shared static flags on every enable, so
	/// state from an earlier game doesn't carry over.
	/// </summary>
	void OnEnable(){
		ShareNetWork.session.itsMessenger.setSyncshootballListener(this);
		ShareNetWork.session.itsMessenger.setAckshootballListener(this);

		resetstaticvar();
		hitballmessage=null;
		needsendhitballmes=0;
		resetstick();
	}

	/// <summary>
	/// Sets fixed local positions first and then records world positions, so the rest values match
	/// the starting layout.
	/// </summary>
	public void init(){
		StickMove.transform.localPosition=new Vector3(1.019537f,-36.5f,-6.103516e-05f);
		StickBgShadow.transform.localPosition=new Vector3(0f,0f,0f);
		initsticky=StickMove.transform.position.y;
		initstickshadowbgx=StickBgShadow.transform.position.x;
		initstickshadowbgy=StickBgShadow.transform.position.y;
		initstickshadowbgz=StickBgShadow.transform.position.z;
		
		initstickbgx=StickBg.transform.position.x;
		initstickbgy=StickBg.transform.position.y;
		initstickbgz=StickBg.transform.position.z;
	}
	private void reStart(){
		Debug.Log ("Stick start");
		resetstick();
	}
	
	/// <summary>
	/// isindown starts true, so press and release are ignored until the frame has moved up.
	/// </summary>
	public void resetstaticvar(){
		isrecv=false;
		sticksend=stickshot=false;
		ismovedown=false;
		ismoveup=false;
		isinup=false;
		
		Debug.Log("resetstaticvar");
		
		isindown=true;
		flag=false;
		ismoveoutstick = false;
	}
	
	/// <summary>
	/// Returns the stick and shadow to rest and clears the send, receive and slow-network state. If
	/// the player can't shoot while the frame is up or rising, it also queues the frame to move
	/// down.
	/// </summary>
	public void resetstick(){
		StickMove.transform.position=new Vector3(StickMove.transform.position.x,initsticky,StickMove.transform.position.z);
		StickBg.transform.position=new Vector3(initstickbgx,initstickbgy,initstickbgz);				
		StickBgShadow.transform.position=new Vector3(initstickshadowbgx,initstickshadowbgy,initstickshadowbgz);						
		StickBgShadow.GetComponent<UISprite>().color=new Color(0,0,0,0.6f);
		newsticky=initsticky; 
		movestickbgshadowx=initstickshadowbgx;
		isrecv=false;
		sticksend=stickshot=false;
		
		flag=false;
		ismoveoutstick = false;
		isdonesyncshoot = false;
		isdoneackshoot = false;
		checklownetworkgoi7=4;
		timewaitshot=-1;
		
		if(!EightBallClientGamePlay.isshootable){
			if(isinup || ismoveup){
				
				movedownstick();
			}
		}
	}
	
	/// <summary>
	/// Opens the frame for a player who may shoot and closes it otherwise.
	/// </summary>
	public void stickmove(){
		if(EightBallClientGamePlay.isshootable){
			moveupstick();
		}else{
			isinup=false;
			movedownstick();
		}
	}

	/// <summary>
	/// Ends a press. A tap, too short a pull, or a power of 0.01 or less only resets the stick;
	/// otherwise power is clamped and the shot is sent.
	/// </summary>
	public void callreleasestick(){
	
		Debug.Log ("callreleasestick 1");
		if(isindown)
			return;
		Debug.Log ("callreleasestick 5");
		ismoveoutstick = false;
		if(flag){
			Debug.Log ("callreleasestick 2");
			timeuptouch=Time.time;
			// A release within 0.2 seconds and under 15 drag frames counts as a tap: it turns on
			// the guide line and stores the release point instead of shooting.
			if(biendemtouch<15 && (Time.time-timedowntouch)<0.20f){
				biendemtouch=0;
				ClientClickManager.veguideline=true;
				ClientClickManager.uptouchstick=vmath.get3Dposfrom2D(Input.mousePosition);
				resetstick();
				flag=false;
				return;							
			}
			Debug.Log ("callreleasestick 3");
			try{
				StickMove.transform.position=new Vector3(StickMove.transform.position.x,initsticky,StickMove.transform.position.z);				
				StickBgShadow.GetComponent<UISprite>().color=new Color(0,0,0,0.6f);
				newsticky=initsticky; 
				// A pull of 0.7 units or less is a dead zone and fires nothing.
				if((xchange-firstxchange)<=0.7f){
					resetstick();
					return;		
				}			
				float maxpower=MAX_POWER_1;
				if(EightBallClientGamePlay.isshootable){
					// The cap comes from the stick of the player whose turn it is.
					maxpower=loadMaxPower(ShareNetWork.player.table.playerontable[ShareNetWork.player.table.curturn].player.idstick);	
				}
				// Maps the pull linearly from 0.7..6 units onto 0..maxpower. For example, a pull
				// of 3.35 gives (3.35-0.7)/5.3 = 0.5 of the cap, which is 0.4 with a cap of 0.8.
				// Update stops the pull at 6, where power reaches the cap.
				power=((float)Math.Abs(xchange-firstxchange)-0.7f)/(6f-0.7f)*maxpower;
				if(power<=0.01f){		
					resetstick();
					return;
				}
				if(power>maxpower){
					power=maxpower;		
				}
				playcontrol.isclosehelphandstickbar=true;
				playcontrol.isclosehelphandguideline=true;
				synShootVariables(HitPoint.hitpoint_x,HitPoint.hitpoint_y,power,myProgram.balls.ball[0].r.x,myProgram.balls.ball[0].r.y,ClientClickManager.alpha);								
				flag=false;
			}catch(Exception e){	
				ShareNetWork.errmessage="conu14";
				ShareNetWork.session.disconnectUDP();				
			}
		}
	}

	/// <summary>
	/// Records the press time and point, zeroes the drag counter and sets flag, so drags and the
	/// release are handled.
	/// </summary>
	public void callpressstick(){
		if(isindown)
			return;
		playcontrol.ishelphandguideline=false;
		playcontrol.isclosehelphandstickbar=true;
		ismoveoutstick = false;
		Vector3 xuly=vmath.get3Dposfrom2D(Input.mousePosition);		
		ClientClickManager.downtouchstick=vmath.get3Dposfrom2D(Input.mousePosition);
		timedowntouch=Time.time;
		biendemtouch=0;				
		xchange=xuly.x;
		float ychange=xuly.y;										
		firstxchange=xchange;					
		flag=true;
	}

	public void callmoveoutstick(){
		ismoveoutstick = true;
	}
	
	
	/// <summary>
	/// Waits for the game to start, then resets the stick once before handling anything else.
	/// </summary>
	void Update () {	
		
		if(!initstick){
			if(!EightBallClientGamePlay.isstartgameplay)
				return;
			reStart();
			initstick=true;
		}
		if(!initstick){
			return;
		}
	
		// Turns frame up/down requests into animator states and updates isindown and isinup.
		if(ismoveup){
			ismoveup=false;
			isindown=false;
			isinup=true;
			framestick.GetComponent<Animator>().Play("aniopensticktable");
		}
		if(ismovedown){
			ismovedown=false;
			isindown=true;
			isinup=false;	
			framestick.GetComponent<Animator>().Play("aniclosesticktable");
		}
		
		if(isjoinfromoutside){
			isjoinfromoutside=false;
						stickmove();
			donesyncshootballreconfromoutside();
		}
		
		if(isdonexepbong){
			isdonexepbong=false;
			stickmove();
		}
		
		// At game end this does the same reset as OnEnable.
		if(isendgame){
			isendgame=false;
			resetstaticvar();
			hitballmessage=null;
			needsendhitballmes=0;
			resetstick();
		}
		// None of the shot handling below runs while a shot is moving or the safe-time timeline
		// isn't ready.
		if(ClientMoveBall.shoted || !EightBallTimeLine.initsafetime)
			return;

		// Checks the stored server shot. A hit number that isn't one ahead of the local one drops
		// it quietly; a turn number that isn't one ahead disconnects with an error code.
		if(isdonesyncshoot){
			isdonesyncshoot = false;
			if(EightBallClientGamePlay.hitnum!=(ShareNetWork.player.table.hitnum-1)){
				NGUIDebug.Log("EightBallClientGamePlay.hitnum != (ShareNetWork.player.table.hitnum - 1)");
				return;
			}
			if(EightBallClientGamePlay.turnnum!=(ShareNetWork.player.table.turnnum-1)){
				NGUIDebug.Log("EightBallClientGamePlay.turnnum != (ShareNetWork.player.table.turnnum - 1)");
				ShareNetWork.errmessage="conu11";
				ShareNetWork.session.disconnectUDP();
				return;
			}
			EightBallClientGamePlay.turnnum=ShareNetWork.player.table.turnnum;
			// A shot that is already in play or waiting is not replaced.
			if(stickshot || isrecv || ClientMoveBall.shotdeal || ClientMoveBall.shoted){
				return;
			}
			// Direction from the received angle, after vmath.autoround: 0 gives (0, -1) and a
			// quarter turn gives (1, 0).
			shootx=vmath.autoround(Math.Sin(salpharecv));
			shooty=-vmath.autoround(Math.Cos(salpharecv));
			shootz=0;
			
			shoothitx=shitx;
			shoothity=shity;
			shootpower=spower;
			shootcuex=scuex;
			shootcuey=scuey;
			
			shootalphareceived=(float)salpharecv;
			EightBallClientGamePlay.hitnum = ShareNetWork.player.table.hitnum;
			isrecv=true;
		}	

		// Hand-over in two stages. While ismovebeforehit is 0, the pre-hit move is started; once
		// it reads 2, it is reset to 0 and the shot values go to ClientMoveBall. If inupdaterecv
		// is set at that moment, the session is disconnected, but the values are still passed.
		if(isrecv){ 
			
			if(ClientClickManager.ismovebeforehit==0)
				ClientClickManager.MoveBeforeHit(shootalphareceived);
			else if(ClientClickManager.ismovebeforehit==2){
				if(EightBallClientGamePlay.inupdaterecv){
					ShareNetWork.errmessage="conu12";
					ShareNetWork.session.disconnectUDP();
				}
				ClientClickManager.ismovebeforehit=0;
				
				ClientMoveBall.dx=shootx;
				ClientMoveBall.dy=shooty;
				ClientMoveBall.dz=shootz;
				ClientMoveBall.pw=shootpower;
				ClientMoveBall.hitx=shoothitx;
				ClientMoveBall.hity=shoothity;
				ClientMoveBall.cuex=shootcuex;
				ClientMoveBall.cuey=shootcuey;
				stickshot=true;
				sticksend=false;
				isrecv=false;
			}
		}else if(isrecvbeforeinit){
			if(ClientClickManager.ismovebeforehit==0)
				ClientClickManager.MoveBeforeHit(shootalphareceived);
			else if(ClientClickManager.ismovebeforehit==2){ 
				ClientClickManager.ismovebeforehit=0;
				
				ClientMoveBall.dx=shootx;
				ClientMoveBall.dy=shooty;
				ClientMoveBall.dz=shootz;
				ClientMoveBall.pw=shootpower;
				ClientMoveBall.hitx=shoothitx;
				ClientMoveBall.hity=shoothity;
				ClientMoveBall.cuex=shootcuex;
				ClientMoveBall.cuey=shootcuey;
				stickshot=true;
				sticksend=false;
				isrecvbeforeinit=false;
			}
		}
		
		
		// Slow-network check after a send. For example, with a send at t=10: after t=14 a
		// slow-connection message shows if no ack has come, and the threshold becomes 8; after
		// t=18 the wait ends and the threshold goes back to 4.
		if(!EightBallClientGamePlay.isfinished && timewaitshot>0 && (Time.time-timewaitshot)>checklownetworkgoi7){
			if(checklownetworkgoi7==4){
				if(!isdoneackshoot){
					MessageGameplayControl.messagetext=LanguageGameplay.ketnoitoiserverbicham(ShareNetWork.gamelanguage);
					MessageGameplayControl.iscallopenmessage=true;
				}
				checklownetworkgoi7=8;				
			}else{
				timewaitshot=-1;
				checklownetworkgoi7=4;
			}			
		}
		
		
		
		// Drags are handled only for a new shot, by a player who may shoot, with the frame up.
		if(!EightBallClientGamePlay.isnewshot)
			return;
		if(!EightBallClientGamePlay.isshootable)
			return;
		if(isindown)
			return;

		if(Input.GetMouseButton(0) && flag){
			Vector3 tempToSee=vmath.get3Dposfrom2D(Input.mousePosition); 
			// Moving out of the stick area while holding cancels the pull.
			if(ismoveoutstick){
					resetstick();
			}else if(((tempToSee.x-firstxchange)<=6) && tempToSee.x>=firstxchange){
				// Each unit moved right lowers the stick by 0.16, so a full 6-unit pull lowers it
				// by 0.96.
				newsticky-=0.16f*(tempToSee.x-xchange);
				StickMove.transform.position=new Vector3(StickMove.transform.position.x,newsticky,StickMove.transform.position.z);				
				
				
				
				xchange=tempToSee.x; 
				biendemtouch++;
				// The full pull gives 0.16 here, so the shadow alpha falls from 0.6 to 0.44.
				float tempcancu=Math.Abs((newsticky-initsticky)/6f);

				//BACKGROUND(bong) OF STICKCUE GOES DOWN DURING GO BACK
				if((0.6f-tempcancu)>=0f){
					StickBgShadow.GetComponent<UISprite>().color=new Color(0,0,0,0.6f-tempcancu);	
				}
				
				float temp2=((tempcancu*3+7.6f));
				Vector3 move3d=new Vector3(
					ClientClickManager.fixpointforcuestick.x - temp2*(float)Math.Sin(ClientClickManager.alphaforcuestick+vmath.M_PI), 
					ClientClickManager.fixpointforcuestick.y + temp2*(float)Math.Cos(ClientClickManager.alphaforcuestick+vmath.M_PI), 
					-1f); 
				
				
			}
		}	
	}
	
	/// <summary>
	/// Static so other classes can call it; it also closes both help hands.
	/// </summary>
	public static void movedownstick(){
		playcontrol.isclosehelphandguideline=true;
		playcontrol.isclosehelphandstickbar=true;
		ismovedown=true;
	}	

	
	
	public static void moveupstick(){
		ismoveup=true;
	}
	
	/// <summary>
	/// Sends the shot with a hit number one ahead of the local one. The shot is not played here but
	/// when the server's matching event arrives.
	/// </summary>
	private void  synShootVariables(double hitpointx,double hitpointy,double shotpower,double cueballx,double cuebally,double shotalpha){
		System.Random yo1=new System.Random();	
		int nexthitnum=EightBallClientGamePlay.hitnum+1;		
		ClientClickManager.listalphaprocess.Clear();
		// Resets instead of sending if a shot was already sent, no new shot is allowed, no press
		// is active, the game is over, or 1 second or less remains.
		if(sticksend || !EightBallClientGamePlay.isnewshot || !flag || EightBallClientGamePlay.isfinished || EightBallTimeLine.timeRemaining<=1){
			resetstick();
			return;
		}
		
		lock(EightBallClientGamePlay.locksend){
			// Values go out as fixed point with four decimals, so power 0.4 becomes 4000; in this
			// form a short holds magnitudes up to 3.2767.
			short x=(short)(Math.Round(hitpointx,4)*10000);
			short y=(short)(Math.Round(hitpointy,4)*10000);
			short pw=(short)(Math.Round(shotpower,4)*10000);
			short cuex=(short)(Math.Round(cueballx,4)*10000);
			short cuey=(short)(Math.Round(cuebally,4)*10000);
			// An angle beyond one full turn either way is stepped by whole turns until it crosses
			// zero. It is then sent with six decimals, so 1.570796 becomes 1570796.
			if(shotalpha>(2*vmath.M_PI)){
				while(shotalpha>0){
					shotalpha-=(2*vmath.M_PI);
				}
			}else if(shotalpha<(-2*vmath.M_PI)){
				while(shotalpha<0){
					shotalpha+=(2*vmath.M_PI);
				}
			}		
			int alpha=(int)(Math.Round(shotalpha,6)*(1000000));
			EightBallClientGamePlay.issendshot=true;
			ShareNetWork.centersenddata.callsynshotvariable(nexthitnum,x,y,pw,cuex,cuey,alpha,0);
		}
		
		// Starts the slow-network timer that Update checks.
		timewaitshot=Time.time;
		needsendhitballmes=1;
		
		dichuyengiataogay();
		GC.Collect();	
		// Blocks further sends until resetstick, then lets EightBallClientGamePlay prepare and
		// closes the frame if it is up.
		sticksend=true;
		EightBallClientGamePlay.setparabeforeshot();
		if(isinup){
			isinup=false;
			movedownstick();
		}
	}
	public static void dichuyengiataogay(){
		ClientClickManager.ismovebeforehit=100;
		ClientClickManager.posforcuestickmovebeforehit=9;
	}
	
	//to data from json
	private float loadMaxPower(int idstick){
		for (int i=0;i<ShareGamesources.skinnyData.Count;i++){
			if(ShareGamesources.skinnyData[i]["id"].AsInt==idstick){
				if(ShareGamesources.skinnyData[i]["sucmanh"].AsInt==0){
					return MAX_POWER_1;
				}else if(ShareGamesources.skinnyData[i]["sucmanh"].AsInt==1){
					return MAX_POWER_2;
				}else if(ShareGamesources.skinnyData[i]["sucmanh"].AsInt==2){
					return MAX_POWER_3;
				}else if(ShareGamesources.skinnyData[i]["sucmanh"].AsInt==3){
					return MAX_POWER_4;
				}else if(ShareGamesources.skinnyData[i]["sucmanh"].AsInt==4){
					return MAX_POWER_5;
				}else if(ShareGamesources.skinnyData[i]["sucmanh"].AsInt==5){
					return MAX_POWER_6;
				}else if(ShareGamesources.skinnyData[i]["sucmanh"].AsInt==6){
					return MAX_POWER_7;
				}else if(ShareGamesources.skinnyData[i]["sucmanh"].AsInt==7){
					return MAX_POWER_8;
				}else{
					return MAX_POWER_9;
				}
			}
		}
		return MAX_POWER_1;
	}
	/// <summary>
	/// Reconnect path. It drains the shot event queue until it finds a shot event one hit and one
	/// turn ahead of the local counters. It stores that event's values, updates the table counters,
	/// marks the shot synced and acked, and clears the rest of the queue. Other events are dropped,
	/// and a gap in hit numbers is only logged.
	/// </summary>
	public void donesyncshootballreconfromoutside(){
		if(isdonesyncshoot || !EightBallClientGamePlay.isstartgameplay)
			return;
		while(socketplugin.Messenger.lsteventshot.Count>0){
			EventShot eventshot = socketplugin.Messenger.lsteventshot[0];
			socketplugin.Messenger.lsteventshot.RemoveAt(0);
			if(eventshot.type == EventShot.SHOT_7){
				shitnum=eventshot.shot.hitnum;
				sturnnum=eventshot.shot.turnnum;
				NGUIDebug.Log("donesyncshootballreconfromoutside:"+shitnum+ "|EightBallClientGamePlay.hitnum=" + EightBallClientGamePlay.hitnum);
				if(EightBallClientGamePlay.hitnum==(shitnum-1)){
					NGUIDebug.Log("Recon Vao goi 7:" +sturnnum+ "|EightBallClientGamePlay.hitnum=" + EightBallClientGamePlay.turnnum);
					if(EightBallClientGamePlay.turnnum==(sturnnum-1)){
						//remove other receive shot
						socketplugin.Messenger.lsteventshot.Clear();
						
						ShareNetWork.player.table.hitnum= shitnum;
						ShareNetWork.player.table.turnnum= sturnnum;
						shitx=eventshot.shot.hitx;
						shity=eventshot.shot.hity;
						shootz=0;
						scuex=eventshot.shot.cuex;
						scuey=eventshot.shot.cuey;
						spower=eventshot.shot.power;
						salpharecv=(float)eventshot.shot.alpharecv;
						ShareGamesources.callgui.callmyball(-1);
						EightBallClientGamePlay.issendshot=false;
						isdoneackshoot=true;
						isdonesyncshoot=true;
						break;
					}
				}else{
					NGUIDebug.Log("RECON VAO CON DU LIEU CUA GOI 7 chua xu ly Hitnum="+shitnum+ "|EightBallClientGamePlay.hitnum=" + EightBallClientGamePlay.hitnum);	
				}
			}
		}
	}
	
	/// <summary>
	/// Normal path, with the same matching as the reconnect variant; Update then checks and plays
	/// the stored shot.
	/// </summary>
	public void donesyncshootball(){
		if(isdonesyncshoot || !EightBallClientGamePlay.isstartgameplay)
			return;
		while(socketplugin.Messenger.lsteventshot.Count>0){
			EventShot eventshot = socketplugin.Messenger.lsteventshot[0];
			socketplugin.Messenger.lsteventshot.RemoveAt(0);
			if(eventshot.type == EventShot.SHOT_7){
				shitnum=eventshot.shot.hitnum;
				sturnnum=eventshot.shot.turnnum;
				if(EightBallClientGamePlay.hitnum==(shitnum-1)){
					// A matching hit number with the wrong turn number drops the event, and the
					// loop goes on to the next one.
					if(EightBallClientGamePlay.turnnum==(sturnnum-1)){
						NGUIDebug.Log("Vao goi 7:" +shitnum+ "|EightBallClientGamePlay.hitnum=" + EightBallClientGamePlay.hitnum);
						//remove other receive shot
						socketplugin.Messenger.lsteventshot.Clear();
						
						ShareNetWork.player.table.hitnum= shitnum;
						ShareNetWork.player.table.turnnum= sturnnum;
						shitx=eventshot.shot.hitx;
						shity=eventshot.shot.hity;
						shootz=0;
						scuex=eventshot.shot.cuex;
						scuey=eventshot.shot.cuey;
						spower=eventshot.shot.power;
						salpharecv=(float)eventshot.shot.alpharecv;
						ShareGamesources.callgui.callmyball(-1);
						EightBallClientGamePlay.issendshot=false;
						isdoneackshoot=true;
						isdonesyncshoot=true;
						break;
					}
				}else{
					NGUIDebug.Log("CON DU LIEU CUA GOI 7 chua xu ly Hitnum="+shitnum+ "|EightBallClientGamePlay.hitnum=" + EightBallClientGamePlay.hitnum);
					// A server hit number more than one ahead disconnects with an error code; an
					// older one is just dropped.
					if((EightBallClientGamePlay.hitnum)<(shitnum-1)){
						ShareNetWork.errmessage="conu50";
						ShareNetWork.session.disconnectUDP();
					}
				}
			}
		}
	}
	/// <summary>
	/// The server's ack, which stops Update from showing the slow-connection message.
	/// </summary>
	public void doneackshootball(){
		isdoneackshoot=true;	
	}
}
