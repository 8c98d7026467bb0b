/*
 * Runs the per-turn countdown bar shown over the four player seats. Time is counted in ticks:
 * MAX_DRAW ticks per second for MAX_TIME seconds. InvokeRepeating calls the decrease method for
 * whichever seat has the turn once per tick, shrinking that bar's fill and turning it red near the
 * end. Other code drives it by setting public static flags (resettimeline, setclienttimeline,
 * needclear, isjoinfromoutside, isdonexepbong), which Update consumes each frame. Because the
 * state lives in statics, OnEnable clears it. Update also watches for a late server reply, first
 * showing a warning and then dropping the UDP session.
 */
using UnityEngine;
using gameplaysources;
using socketplugin;
using QuabeRex;

public class EightBallTimeLine : MonoBehaviour {

    public GameObject stimelineplayer01;
    public GameObject stimelineplayer02;
    public GameObject stimelineplayer03;
    public GameObject stimelineplayer04;

    public Animator aniavatarplayer01;
    public Animator aniavatarplayer02;
    public Animator aniavatarplayer03;
    public Animator aniavatarplayer04;

	/// <summary>
	/// Delay in seconds before the first tick of a turn's countdown.
	/// </summary>
	public const float BEGIN_TIME = 1f;//1
	/// <summary>
	/// Turn length in seconds. With MAX_DRAW it gives the full count of 5 * 30 = 150 ticks, which
	/// is also the denominator of every fillAmount below.
	/// </summary>
	public float MAX_TIME = 30f;//30
    /// <summary>
    /// Ticks per second: the repeat period is 1 / MAX_DRAW = 0.2 s, and each tick removes 1 from
    /// timeRemaining.
    /// </summary>
    public readonly float MAX_DRAW = 5f;//timeline draw quickly(times)
    public static bool initflag = false;
    public static bool initsafetime = false;
    /// <summary>
    /// Seconds Update waits after EightBallClientGamePlay.timenwaitrule before acting. At 12 it
    /// shows a warning and moves to 20; at 20 it disconnects. reStart and
    /// settimelineforClientPlayer set it back to 12.
    /// </summary>
    public static float checklownetworkgoi8 = 12f;

	/// <summary>
	/// Value of timeRemaining saved by resetalltimeline, so the previous turn's bar can stay drawn
	/// at the fill it had.
	/// </summary>
	public static float timeRemaining_old;
	/// <summary>
	/// Remaining time in ticks, not seconds; the fill is timeRemaining / 150, so 75 ticks draws a
	/// half bar.
	/// </summary>
	public static float timeRemaining;
	public static bool resettimeline = false;
    public static bool setclienttimeline = false;

	public static bool newtimeline = false;
	public static bool newclienttimeline = false;

	public static bool init = false;
	public static bool hasendtimeline = false;
	public static bool stopstick = false;
	/// <summary>
	/// Which seat's countdown is running, 1-based (curturn + 1); 0 means none is running.
	/// resetalltimeline copies it into invokenum_old to pick which bar to keep visible.
	/// </summary>
	public static int invokenum = 0;
	public static int invokenum_old = 0;
    /// <summary>
    /// Time.time of the last reStart, which Update uses to raise initsafetime 0.25 s later; -1
    /// means not started.
    /// </summary>
    public static float safetime;
    public static float timestartscene;

    /// <summary>
    /// Guards the reading and clearing of resettimeline and setclienttimeline in Update.
    /// </summary>
    public static Object _lock = new Object();
    /// <summary>
    /// Blink phase shared by all four bars while the packet-lag check holds; it flips on every
    /// tick.
    /// </summary>
    public static bool isTwink = false;
    public static bool needclear = false;

    public static bool isjoinfromoutside = false;
    public static bool isdonexepbong = false;
    public static bool isendgame = false;

    /// <summary>
    /// Static state outlives the component, so it is cleared each time the object is enabled.
    /// Update then waits for gameplay to start before the first reStart.
    /// </summary>
    void OnEnable()
    {
        resetstaticvar();
        initflag = false;
        MAX_TIME = 30f;
        timestartscene = Time.time;
    }

    /// <summary>
    /// resetalltimeline first refills timeRemaining to 150, and the server's value then replaces
    /// it. A negative table.timeremain means no value was sent, so the full turn less time5delay
    /// seconds is used: with time5delay 2 that is 5 * (30 - 2) = 140 ticks.
    /// </summary>
    void reStart()
    {
        resetalltimeline();
        if (ShareNetWork.player.table.timeremain < 0)
        {
            timeRemaining = MAX_DRAW * (MAX_TIME - ShareNetWork.player.table.time5delay);
        }
        else
        {
            // The server's remaining time is used as a tick count as given.
            timeRemaining = ShareNetWork.player.table.timeremain;
            if (timeRemaining < 0)
                timeRemaining = 0;
        }

        resettimeline = false;
        hasendtimeline = false;
        stopstick = false;
        invokenum = 0;
        checklownetworkgoi8 = 12f;
        safetime = Time.time;
        init = true;
    }

    /// <summary>
    /// Puts the shared statics back to their not-started values, with timeRemaining and safetime
    /// set to -1 as markers.
    /// </summary>
    public static void resetstaticvar()
    {
        //number var
        timeRemaining = -1f;
        resettimeline = setclienttimeline = false;
        initsafetime = false;
        stopstick = false;
        initflag = false;
        init = false;
        hasendtimeline = false;
        invokenum = 0;
        safetime = -1;
    }

    void Update()
    {
        // The first frame after EightBallClientGamePlay.isstartgameplay turns true runs reStart
        // once. A count at or below 0 is then raised to 3 ticks, which a running countdown uses up
        // in 0.6 s.
        if ((!initflag))
        {
            if(!EightBallClientGamePlay.isstartgameplay)
                return;

            reStart();
            initflag = true;
            if (EightBallTimeLine.timeRemaining <= 0)
            {
                EightBallTimeLine.timeRemaining = 3;
            }
        }
        // isjoinfromoutside and isdonexepbong each restart the count from the server value.
        // Through setclienttimeline, they also start the current seat's countdown later in this
        // same frame.
        if (isjoinfromoutside)
        {
            isjoinfromoutside = false;
            reStart();
            EightBallTimeLine.setclienttimeline = true;
        }
        if (isdonexepbong)
        {
            isdonexepbong = false;
            reStart();
            EightBallTimeLine.setclienttimeline = true;
        }

        if(isendgame)
        {
            isendgame = false;
        }

        // initsafetime turns true once 0.25 s have passed since the last reStart.
        if (safetime > 0 && !initsafetime && (Time.time - safetime) > 0.25f)
        {
            initsafetime = true;
        }

        if (needclear)
        {
            needclear = false;
            clearalltimeline();
        }
        
        
		// The reset is checked before the start. When both flags are set in one frame, the bar is
		// refilled to 150 before settimelineforClientPlayer subtracts the action delay and starts
		// ticking.
		lock (_lock){
			if(resettimeline){
				resetalltimeline();
				resettimeline = false;
			}
			
			if(setclienttimeline){
				setclienttimeline = false;
				
				hasendtimeline = false;
				// treatendtimeline only acts while Stick.sticksend is false, so the flag is
				// cleared here for the new turn.
				Stick.sticksend = false;
				stopstick = true;
				
				settimelineforClientPlayer();
			}
		}//end lock
	    //protect reset
		if(ShareNetWork.player.table.tablestatus == Table.CLOSE_IN_GAME
           && EightBallClientGamePlay.timenwaitrule > 0
           && (Time.time - EightBallClientGamePlay.timenwaitrule) > checklownetworkgoi8)
        {
            // Second stage: past 20 s it logs, sets error code conu59, clears timenwaitrule so the
            // check stops, restores the 12 s threshold and drops the UDP session. The first stage
            // below fires past 12 s, shows a message and raises the threshold to 20.
            if (checklownetworkgoi8 == 20)
            {
                NGUIDebug.Log("Mat ket noi vi có goi 7 nhung khong thay goi 8 ve");
                ShareNetWork.errmessage = "conu59";
                EightBallClientGamePlay.timenwaitrule = -1f;
                checklownetworkgoi8 = 12f;
                ShareNetWork.session.disconnectUDP();
            }

            else if (checklownetworkgoi8 == 12)
            {
                checklownetworkgoi8 = 20f;
                // The message text depends on whether EightBallClientGamePlay.isdoneackrule is
                // set.
                if (EightBallClientGamePlay.isdoneackrule)
                {
                    MessageGameplayControl.messagetext = LanguageGameplay.ketnoitoiserverbicham(ShareNetWork.gamelanguage);
                }
                else
                {
                    MessageGameplayControl.messagetext = LanguageGameplay.vuilongchodoithu(ShareNetWork.gamelanguage);
                }
                MessageGameplayControl.iscallopenmessage = true;
            }
        }
    }

	//decreases time remaining
	void decreaseTimeRemainingforPlayer01()
	{
        // One tick of seat 1's countdown, run every 0.2 s. While more than 2 sent UDP 105 packets
        // are unanswered, the bar blinks yellow and green and its fill is frozen; otherwise the
        // fill is redrawn as timeRemaining / 150. At exactly 25 ticks (5 s left), the bar turns
        // red and sound 3 is queued at full volume. At 0 or below, timeElapsed stops the ticking.
        timeRemaining -= 1;
        if ((ShareNetWork.session.numbsendudp105 - ShareNetWork.session.numbreceiveudp105) > 2)
        {
            if (isTwink)
            {
                stimelineplayer01.GetComponent<UISprite>().color = UnityEngine.Color.yellow;
                isTwink = false;
            }
            else
            {
                stimelineplayer01.GetComponent<UISprite>().color = UnityEngine.Color.green;
                isTwink = true;
            }
        }
        else
        {
            // At 25 ticks or more, a yellow left over from blinking becomes red and any other
            // colour green. Below 25 the colour is left alone, so the red set at 25 stays.
            if (timeRemaining >= 25)
            {
                if (stimelineplayer01.GetComponent<UISprite>().color == UnityEngine.Color.yellow)
                {
                    stimelineplayer01.GetComponent<UISprite>().color = UnityEngine.Color.red;
                }
                else
                {
                    stimelineplayer01.GetComponent<UISprite>().color = UnityEngine.Color.green;
                }
            }
            stimelineplayer01.GetComponent<UISprite>().fillAmount = (1f / (MAX_DRAW * MAX_TIME)) * timeRemaining;
        }

        if (timeRemaining == 25)
        {
            stimelineplayer01.GetComponent<UISprite>().color = UnityEngine.Color.red;
            MainListAudio.volume = 1f;
            MainListAudio.numsound.Add(3);
        }

		//check
		if (timeRemaining <= 0)
			timeElapsed();
	}

	//decreases time remaining
	void decreaseTimeRemainingforPlayer02()
	{
        // Same tick logic as seat 1, applied to stimelineplayer02.
        timeRemaining -= 1;
        if ((ShareNetWork.session.numbsendudp105 - ShareNetWork.session.numbreceiveudp105) > 2)
        {
            if (isTwink)
            {
                stimelineplayer02.GetComponent<UISprite>().color = UnityEngine.Color.yellow;
                isTwink = false;
            }
            else
            {
                stimelineplayer02.GetComponent<UISprite>().color = UnityEngine.Color.green;
                isTwink = true;
            }
        }
        else
        {
            if (timeRemaining >= 25)
            {
                if (stimelineplayer02.GetComponent<UISprite>().color == UnityEngine.Color.yellow)
                {
                    stimelineplayer02.GetComponent<UISprite>().color = UnityEngine.Color.red;
                }
                else
                {
                    stimelineplayer02.GetComponent<UISprite>().color = UnityEngine.Color.green;
                }
            }
            stimelineplayer02.GetComponent<UISprite>().fillAmount = (1f / (MAX_DRAW * MAX_TIME)) * timeRemaining;
        }

        if (timeRemaining == 25)
        {
            stimelineplayer02.GetComponent<UISprite>().color = UnityEngine.Color.red;
            MainListAudio.volume = 1f;
            MainListAudio.numsound.Add(3);
        }

		//check
		if (timeRemaining <= 0)
			timeElapsed();
	}

	//decreases time remaining
	void decreaseTimeRemainingforPlayer03()
	{
        // Same tick logic as seat 1, applied to stimelineplayer03.
        timeRemaining -= 1;
        if ((ShareNetWork.session.numbsendudp105 - ShareNetWork.session.numbreceiveudp105) > 2)
        {
            if (isTwink)
            {
                stimelineplayer03.GetComponent<UISprite>().color = UnityEngine.Color.yellow;
                isTwink = false;
            }
            else
            {
                stimelineplayer03.GetComponent<UISprite>().color = UnityEngine.Color.green;
                isTwink = true;
            }
        }
        else
        {
            if (timeRemaining >= 25)
            {
                if (stimelineplayer03.GetComponent<UISprite>().color == UnityEngine.Color.yellow)
                {
                    stimelineplayer03.GetComponent<UISprite>().color = UnityEngine.Color.red;
                }
                else
                {
                    stimelineplayer03.GetComponent<UISprite>().color = UnityEngine.Color.green;
                }
            }
            stimelineplayer03.GetComponent<UISprite>().fillAmount = (1f / (MAX_DRAW * MAX_TIME)) * timeRemaining;
        }

        if (timeRemaining == 25)
        {
            stimelineplayer03.GetComponent<UISprite>().color = UnityEngine.Color.red;
            MainListAudio.volume = 1f;
            MainListAudio.numsound.Add(3);
        }
		//check
		if (timeRemaining <= 0)
			timeElapsed();
	}

	//decreases time remaining
	void decreaseTimeRemainingforPlayer04()
	{	
        // Same tick logic as seat 1, applied to stimelineplayer04.
        timeRemaining -= 1;

        if ((ShareNetWork.session.numbsendudp105 - ShareNetWork.session.numbreceiveudp105) > 2)
        {
            if (isTwink)
            {
                stimelineplayer04.GetComponent<UISprite>().color = UnityEngine.Color.yellow;
                isTwink = false;
            }
            else
            {
                stimelineplayer04.GetComponent<UISprite>().color = UnityEngine.Color.green;
                isTwink = true;
            }
        }
        else
        {
            if (timeRemaining >= 25)
            {
                if (stimelineplayer04.GetComponent<UISprite>().color == UnityEngine.Color.yellow)
                {
                    stimelineplayer04.GetComponent<UISprite>().color = UnityEngine.Color.red;
                }
                else
                {
                    stimelineplayer04.GetComponent<UISprite>().color = UnityEngine.Color.green;
                }
            }
            stimelineplayer04.GetComponent<UISprite>().fillAmount = (1f / (MAX_DRAW * MAX_TIME)) * timeRemaining;
        }
        if (timeRemaining == 25)
        {
            stimelineplayer04.GetComponent<UISprite>().color = UnityEngine.Color.red;
            MainListAudio.volume = 1f;
            MainListAudio.numsound.Add(3);
        }
		//check
		if (timeRemaining <= 0)
			timeElapsed();
	}

	/// <summary>
	/// Ends the turn on timeout. It lowers the cue stick if it is raised and marks the timeline
	/// ended. It zeroes invokenum so the next settimelineforClientPlayer passes its check, and
	/// CancelInvoke stops the repeating tick before treatendtimeline runs.
	/// </summary>
	void timeElapsed(){
		//abort timeline
        if (Stick.isinup)
        {
            Stick.isinup = false;
            Stick.movedownstick();
        }

		hasendtimeline = true;
		invokenum = 0;
		CancelInvoke();

		treatendtimeline();
	}
	
	/// <summary>
	/// Acts only when no shot has been sent, started or has moved a ball. In that case it calls
	/// setparabeforeshot and hides every click target; otherwise it does nothing.
	/// </summary>
	public static void treatendtimeline(){

		if(!Stick.sticksend && !Stick.stickshot && !ClientMoveBall.shoted){

            EightBallClientGamePlay.setparabeforeshot();

			ClientClickManager.setInVisibleAll();
		}
	}
	
	/// <summary>
	/// Empties and hides all four bars.
	/// </summary>
	void clearalltimeline(){
		//clear fillAmmount
		stimelineplayer01.GetComponent<UISprite>().fillAmount = 0;
        stimelineplayer02.GetComponent<UISprite>().fillAmount = 0;
        stimelineplayer03.GetComponent<UISprite>().fillAmount = 0;
        stimelineplayer04.GetComponent<UISprite>().fillAmount = 0;
		//clear object
		stimelineplayer01.SetActive(false);
        stimelineplayer02.SetActive(false);
        stimelineplayer03.SetActive(false);
        stimelineplayer04.SetActive(false);
	}
	
	/// <summary>
	/// Refills timeRemaining to the full 150 ticks and stops ticking, but first saves the count and
	/// the seat. Outside CLOSE_IN_GAME all bars are hidden. Otherwise only the bar of invokenum_old
	/// (1-4) is shown, at its saved fill: with 60 ticks left on seat 2 it stays at 60 / 150 = 0.4.
	/// With invokenum_old 0, visibility is left as it was.
	/// </summary>
	void resetalltimeline(){
        timeRemaining_old = timeRemaining;
        timeRemaining = MAX_DRAW * MAX_TIME;
        invokenum_old = invokenum;
		invokenum = 0;

		CancelInvoke();
		
		if(ShareNetWork.player.table.tablestatus != Table.CLOSE_IN_GAME)
		{
            stimelineplayer01.SetActive(false);
            stimelineplayer02.SetActive(false);
            stimelineplayer03.SetActive(false);
            stimelineplayer04.SetActive(false);
			return;
		}

        if (invokenum_old == 1){
            stimelineplayer01.SetActive(true);
            stimelineplayer02.SetActive(false);
            stimelineplayer03.SetActive(false);
            stimelineplayer04.SetActive(false);
            stimelineplayer01.GetComponent<UISprite>().fillAmount = (1f / (MAX_DRAW * MAX_TIME)) * timeRemaining_old;
        }
        if (invokenum_old == 2){
            stimelineplayer02.SetActive(true);
            stimelineplayer01.SetActive(false);
            stimelineplayer03.SetActive(false);
            stimelineplayer04.SetActive(false);
            stimelineplayer02.GetComponent<UISprite>().fillAmount = (1f / (MAX_DRAW * MAX_TIME)) * timeRemaining_old;
        }
        if (invokenum_old == 3){
            stimelineplayer03.SetActive(true);
            stimelineplayer01.SetActive(false);
            stimelineplayer02.SetActive(false);
            stimelineplayer04.SetActive(false);
            stimelineplayer03.GetComponent<UISprite>().fillAmount = (1f / (MAX_DRAW * MAX_TIME)) * timeRemaining_old;
        }
        if (invokenum_old == 4){
            stimelineplayer04.SetActive(true);
            stimelineplayer01.SetActive(false);
            stimelineplayer02.SetActive(false);
            stimelineplayer03.SetActive(false);
            stimelineplayer04.GetComponent<UISprite>().fillAmount = (1f / (MAX_DRAW * MAX_TIME)) * timeRemaining_old;
        }
	}

    //set_timeline_for_client_player
	void settimelineforClientPlayer(){
        // Starts the countdown for seat table.curturn (0-3); any other value does nothing beyond
        // resetting the late-reply threshold to 12 s.
        checklownetworkgoi8 = 12f;

		if(ShareNetWork.player.table.curturn >= 0 && ShareNetWork.player.table.curturn < 4){
            
			clearalltimeline();
			
			// The action delay in seconds is taken off in ticks: with timeactiondelay 2, 150 - 5 *
			// 2 = 140.
			timeRemaining -= MAX_DRAW * ShareNetWork.player.table.timeactiondelay;// total draw times down
						
			NGUIDebug.Log("settimelineforClientPlayer TIME BAT DAU TURN:" + timeRemaining);
			
			
			
			//change color of progress timeline
			stimelineplayer01.GetComponent<UISprite>().color = UnityEngine.Color.green;
            stimelineplayer02.GetComponent<UISprite>().color = UnityEngine.Color.green;
            stimelineplayer03.GetComponent<UISprite>().color = UnityEngine.Color.green;
            stimelineplayer04.GetComponent<UISprite>().color = UnityEngine.Color.green;

			// Only the seat with the turn gets a repeating tick, 1 s after this call and every 0.2
			// s after that. Its avatar animator is rebound so the turn animation plays from the
			// start.
			if(ShareNetWork.player.table.curturn == 0)
			{
				InvokeRepeating("decreaseTimeRemainingforPlayer01", BEGIN_TIME, 1f / MAX_DRAW);
				stimelineplayer01.SetActive(true);
				
				aniavatarplayer01.Rebind();
				aniavatarplayer01.Play("aniscaleavatarplayerturn");
			}
			
			if(ShareNetWork.player.table.curturn == 1)
			{	
				InvokeRepeating("decreaseTimeRemainingforPlayer02", BEGIN_TIME, 1f / MAX_DRAW);
				stimelineplayer02.SetActive(true);
				
				aniavatarplayer02.Rebind();
				aniavatarplayer02.Play("aniscaleavatarplayerturn");
			}
			
			if(ShareNetWork.player.table.curturn == 2)
			{	
				InvokeRepeating("decreaseTimeRemainingforPlayer03", BEGIN_TIME, 1f / MAX_DRAW);
				stimelineplayer03.SetActive(true);
				
				aniavatarplayer03.Rebind();
				aniavatarplayer03.Play("aniscaleavatarplayerturn");
			}
			
			if(ShareNetWork.player.table.curturn == 3)
			{	
				InvokeRepeating("decreaseTimeRemainingforPlayer04", BEGIN_TIME, 1f / MAX_DRAW);
				stimelineplayer04.SetActive(true);
				
				aniavatarplayer04.Rebind();
				aniavatarplayer04.Play("aniscaleavatarplayerturn");
			}
			
			//this should be = 0
			if(invokenum != 0) {
				// A non-zero invokenum means a countdown was already running when this one
				// started. That case sets error code conu10 and drops the UDP session.
				ShareNetWork.errmessage = "conu10";
				ShareNetWork.session.disconnectUDP();
			}
			// Stored 1-based so that 0 keeps meaning no countdown; resetalltimeline reads it to
			// know which bar to keep.
			invokenum = ShareNetWork.player.table.curturn + 1;
		}
	}
}
