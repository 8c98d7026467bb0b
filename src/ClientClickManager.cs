using UnityEngine;
using System;
using System.Collections.Generic;
using AssemblyCSharp;

/// <summary>
/// Aim and cue control on the gameclickmanager object. The aim angle alpha follows the pointer on
/// the table (or a tap on the cue, uptouchstick) while the local player may shoot; the shot goes
/// along (-sin alpha, cos alpha), the direction vmath.pointInCirle uses. ismovebeforehit runs the
/// cue strike: 100 (local shot, set by Stick) or 1 (a received shot, MoveBeforeHit) counts
/// posforcuestickmovebeforehit frames down, then 2 tells Stick to release the shot; 0 is idle.
/// </summary>
public class ClientClickManager : MonoBehaviour {
	public const int MAX_ANGLE_DIVIDE=1800;
	public static float CUR_MAGNITUDE=0.6858f;
	
	public static float alpha=0f;
	public static float alphaforcuestick=0f;
	public static Vector3 corcueball3d=Vector3.zero;
	public static Vector3 fixpointforcuestick=Vector3.zero;
	public static Vector3 downtouchstick=Vector3.zero;
	public static Vector3 uptouchstick=Vector3.zero;
	public static bool veguideline=false;
	public static bool firstendshot=false;
	public static bool isdonexepbong=false;
	public static bool isendgame=false;
	public static bool isjoinfromoutside=false;
	public static int ismovebeforehit=0;
	public static int posforcuestickmovebeforehit=0;
	/// <summary>
	/// The aim angles taken during the current turn, in order.
	/// </summary>
	public static List<float> listalphaprocess=new List<float>();
	
	private static bool isvisible=false;
	
	void OnEnable(){
		veguideline=false;
		ismovebeforehit=0;
		isvisible=false;
	}
	
	void Update(){
		if(isendgame){
			isendgame=false;
			setInVisibleAllfornewgame();
		}
		// A new rack, a rejoin or a decided shot starts a turn: the aim is taken again from the
		// cue ball where it now lies.
		if(isdonexepbong || isjoinfromoutside || firstendshot){
			isdonexepbong=isjoinfromoutside=firstendshot=false;
			corcueball3d=EightBallClientGamePlay.cueballpos;
			fixpointforcuestick=corcueball3d;
			alphaforcuestick=alpha;
			isvisible=true;
		}
		// The strike: after its frames the shot is released to Stick.
		if(ismovebeforehit==100 || ismovebeforehit==1){
			posforcuestickmovebeforehit--;
			if(posforcuestickmovebeforehit<=0)
				ismovebeforehit=2;
		}
		
		if(!isvisible || !EightBallClientGamePlay.isnewshot || !EightBallClientGamePlay.isshootable || Stick.flag || HitPoint.sethitpoint!=0)
			return;
		// A tap on the cue aims at the tapped point; otherwise a press on the table aims at the
		// pointer (not while the cue is pulled or the spin picker is open).
		if(veguideline){
			veguideline=false;
			aimat(uptouchstick);
		}else if(Input.GetMouseButton(0)){
			Vector3 touch=vmath.get3Dposfrom2D(Input.mousePosition);
			if(Math.Abs(touch.x)<=10*vmath.TABLE_W && Math.Abs(touch.y)<=10*vmath.TABLE_H)
				aimat(touch);
		}
	}
	
	private static void aimat(Vector3 touch){
		if(touch.x==corcueball3d.x && touch.y==corcueball3d.y)
			return;
		alpha=(float)Math.Atan2(corcueball3d.x-touch.x,touch.y-corcueball3d.y);
		alphaforcuestick=alpha;
		fixpointforcuestick=corcueball3d;
		vmath.setDirCue(alpha);
		listalphaprocess.Add(alpha);
	}
	
	/// <summary>
	/// Replays a received shot: the cue turns to its angle, strikes, and then reports 2.
	/// </summary>
	public static void MoveBeforeHit(float alphain){
		alphaforcuestick=alphain;
		fixpointforcuestick=corcueball3d;
		posforcuestickmovebeforehit=9;
		ismovebeforehit=1;
	}
	
	public static void resetposforguideline(){
		alpha=alphaforcuestick=0f;
		corcueball3d=fixpointforcuestick=Vector3.zero;
		listalphaprocess.Clear();
	}
	
	/// <summary>
	/// Hides the aim until the next turn starts.
	/// </summary>
	public static void setInVisibleAll(){
		isvisible=false;
		veguideline=false;
	}
	
	public static void setInVisibleAllfornewgame(){
		setInVisibleAll();
		ismovebeforehit=0;
		alpha=alphaforcuestick=0f;
		listalphaprocess.Clear();
	}
}
