/*
 * Hit-point picker driven by the static sethitpoint state: 0 closed, 1 opened by CallHitPoint, 2
 * dragging after OnMouseDown. While dragging, Update turns the mouse position into xrate and
 * yrate; on release, resethitpoint shrinks the picker, sends the rates to the server and converts
 * them into hitpoint_x and hitpoint_y using the stick limit from loadMaxHP. Rates received through
 * the messenger arrive in donehitpoint and are applied on the next Update. Almost all state is
 * static, so every instance shares it.
 */
using System;
using UnityEngine;
using socketplugin;
using gameplaysources;
using AssemblyCSharp;

public class HitPoint : MonoBehaviour, hitpointListener {
    /// <summary>
    /// Scratch value for the dragged position; it is reset to (1.3, 1.3, 1.3) whenever the picker
    /// closes.
    /// </summary>
    public static Vector3 initpoint = new Vector3(1.3f, 1.3f, 1.3f);
    public GameObject WB;
    public static GameObject RedCircle;
    public static GameObject WhiteBall;
    public GameObject hitpoinminigui;
    public GameObject redcirclegui;

    public static float hitpoint_x = 0f;
    public static float hitpoint_y = 0f;
    /// <summary>
    /// Only CallHitPoint moves this from 0 to 1 and only OnMouseDown moves it from 1 to 2;
    /// resethitpoint, reset, reStart and OnEnable return it to 0.
    /// </summary>
    public static int sethitpoint=0;
    private const float HIT_RADIUS=1.1f;
    private const float HIT_RADIUS_FAR=0.9F;
    /// <summary>
    /// Limits picked by loadMaxHP, rising in steps of 0.0025 from 0.020 to 0.040.
    /// </summary>
    private const float MAX_ROTATION_1=0.020f;
    private const float MAX_ROTATION_2=0.0225f;
    private const float MAX_ROTATION_3=0.025f;
    private const float MAX_ROTATION_4=0.0275f;
    private const float MAX_ROTATION_5=0.030f;
    private const float MAX_ROTATION_6=0.0325f;
    private const float MAX_ROTATION_7=0.035f;
    private const float MAX_ROTATION_8=0.0375f;
    private const float MAX_ROTATION_9=0.040f;

    /// <summary>
    /// The drag position divided by the 3.74 picker radius, so each value lies within -1 to 1;
    /// OnEnable and reset set both to 1, not 0.
    /// </summary>
    public static float xrate;
    public static float yrate;
    /// <summary>
    /// Filled by donehitpoint and read by Update once isrecv is set.
    /// </summary>
    public static float xraterecv;
    public static float yraterecv;
    public static bool isrestart=false;
    public static bool isrecv=false;
    /// <summary>
    /// When this is set, Update runs reset once and clears the flag.
    /// </summary>
    public static bool needreset=false;
    void OnEnable(){
        RedCircle=GameObject.Find("/GameScene/Total/PelroDexObjectsForPlay/Hitpoint/redcirclesprite");
        WhiteBall=GameObject.Find("/GameScene/RootShadowvsHitPoin/Camera/hitpointngui/whiteballngui");
        WhiteBall.transform.localScale=new Vector3(0.58f,0.58f,0);
        WB.transform.localScale=new Vector3(1f,1f,0);
        RedCircle.transform.localScale=new Vector3(1f,1f,0);
        redcirclegui.transform.localPosition=new Vector3(-0.3F,1.4F,0);
        WhiteBall.transform.position=hitpoinminigui.transform.position;
        WB.transform.position=hitpoinminigui.transform.position;
        RedCircle.transform.position=hitpoinminigui.transform.position;
        WB.SetActive(false);
        // Registers this component so that incoming hit-point data reaches donehitpoint.
        ShareNetWork.session.itsMessenger.setHitpointListener(this);
        HitPoint.xrate=1f;
        HitPoint.yrate=1f;
        HitPoint.sethitpoint = 0;
    }

    void reStart() {
        WB.SetActive(false);
        WhiteBall.SetActive(true);
        WB.transform.localScale=new Vector3(1f,1f,0);
        WB.transform.position=hitpoinminigui.transform.position;
        RedCircle.transform.position=hitpoinminigui.transform.position;
        RedCircle.transform.localScale=new Vector3(1f,1f,0);
        redcirclegui.transform.localPosition=new Vector3(-0.3F,1.4F,0);
        HitPoint.hitpoint_x=0f;
        hitpoint_y=0f;
        HitPoint.xrate=1f;
        HitPoint.yrate=1f;
        HitPoint.sethitpoint = 0;
        initpoint = new Vector3(1.3f, 1.3f, 1.3f);
    }
    public void reset()
    {
        WB.SetActive(false);
        WhiteBall.SetActive(true);
        WB.transform.localScale=new Vector3(1f,1f,0);
        RedCircle.transform.localScale=new Vector3(1f,1f,0);
        WB.transform.position=hitpoinminigui.transform.position;
        RedCircle.transform.position=hitpoinminigui.transform.position;
        redcirclegui.transform.localPosition=new Vector3(-0.3F,1.4F,0);
        HitPoint.hitpoint_x=0f;
        hitpoint_y=0f;
        HitPoint.xrate=1f;
        HitPoint.yrate=1f;
        initpoint = new Vector3(1.3f, 1.3f, 1.3f);
        HitPoint.sethitpoint = 0;
    }
    /// <summary>
    /// Opens the picker only for a new, shootable shot while it is closed. Spin is zeroed, WB is
    /// scaled to 200/60 (about 3.33) and RedCircle to 5, both centred on the origin with RedCircle
    /// at z -2.5 and WB at -2.
    /// </summary>
    public void CallHitPoint()
    {
        if (!EightBallClientGamePlay.isnewshot) {
            return;
        }
        if (!EightBallClientGamePlay.isshootable)
        {
            return;
        }
        if (HitPoint.sethitpoint == 0)
        {
            HitPoint.hitpoint_x=0f;
            HitPoint.hitpoint_y=0f;
            HitPoint.sethitpoint=1;
            WhiteBall.SetActive(false);
            WB.SetActive(true);
            WB.transform.localScale=new Vector3(200f/60f,200f/60f,0);
            WB.transform.position=new Vector3(0f,0f,-2f);
            RedCircle.transform.localScale=new Vector3(300f/60f,300f/60f,0);
            RedCircle.transform.position=new Vector3(0f,0f,-2.5f);
        }
    }
    /// <summary>
    /// Unity calls this when the mouse is pressed over this object's collider; dragging starts only
    /// if the picker is already open.
    /// </summary>
    public void OnMouseDown()
    {
        if (HitPoint.sethitpoint == 1)
        {
            HitPoint.sethitpoint = 2;
        }
    }
    /// <summary>
    /// Runs on mouse release while dragging. It puts WB back on hitpoinminigui, places RedCircle at
    /// the mini centre plus each rate times 0.9, and sends the rates. It then derives the spin and
    /// returns the state to 0. If no drag point inside the circle was recorded, the rates keep
    /// their earlier values, which are 1 and 1 after OnEnable or reset.
    /// </summary>
    public void resethitpoint(){
        if (HitPoint.sethitpoint == 2)
        {
            float MAX_ROTATION=MAX_ROTATION_1;
            WhiteBall.SetActive(true);
            WB.SetActive(false);
            WB.transform.localScale=new Vector3(1f,1f,0);
            WB.transform.position=hitpoinminigui.transform.position;
            RedCircle.transform.localScale=new Vector3(1.2f,1.2f,0);
            // The GUI marker swaps the axes and negates x: xrate 0.5 and yrate 0 give (-0.3,
            // -15.1).
            redcirclegui.transform.localPosition=new Vector3(HitPoint.yrate*33F-0.3F,-(HitPoint.xrate*33)+1.4F);
            RedCircle.transform.position=new Vector3(HitPoint.xrate*HIT_RADIUS_FAR+hitpoinminigui.transform.position.x,HitPoint.yrate*HIT_RADIUS_FAR+hitpoinminigui.transform.position.y,hitpoinminigui.transform.position.z);
            SendHitPosition(HitPoint.xrate,HitPoint.yrate);
            NGUIDebug.Log("xrate="+HitPoint.xrate+"|yrate="+HitPoint.yrate);
            // Outside a shootable state the limit stays at MAX_ROTATION_1; otherwise it comes from
            // the stick of the player whose turn it is.
            if(EightBallClientGamePlay.isshootable){
                MAX_ROTATION=loadMaxHP(ShareNetWork.player.table.playerontable[ShareNetWork.player.table.curturn].player.idstick);
            }
            NGUIDebug.Log("MAX_ROTATION="+MAX_ROTATION);
            // hitpoint_x uses the vertical offset and hitpoint_y the horizontal one, so they work
            // out to yrate*MAX_ROTATION and xrate*MAX_ROTATION. For example, xrate 0.5, yrate -1
            // and a limit of 0.030 give hitpoint_x -0.030 and hitpoint_y 0.015; values above the
            // limit are clamped down to it.
            HitPoint.hitpoint_x=((RedCircle.transform.position.y-hitpoinminigui.transform.position.y)/HIT_RADIUS_FAR)*MAX_ROTATION;
            if(HitPoint.hitpoint_x>MAX_ROTATION){
                HitPoint.hitpoint_x=MAX_ROTATION;
            }
            HitPoint.hitpoint_y=((RedCircle.transform.position.x-hitpoinminigui.transform.position.x)/HIT_RADIUS_FAR)*MAX_ROTATION;
            if(HitPoint.hitpoint_y>MAX_ROTATION){
                HitPoint.hitpoint_y=MAX_ROTATION;
            }
            initpoint = new Vector3(1.3f, 1.3f, 1.3f);

            HitPoint.sethitpoint=0;
        }
    
    }
    
    /// <summary>
    /// Formats with Provider.pd when Provider.isset is true; otherwise float.ToString uses the
    /// current culture's format before the values are sent with the user id and turn number.
    /// </summary>
    public static void SendHitPosition(float xrate, float yrate){
        String xratestr=gameplaysources.Provider.isset?xrate.ToString(gameplaysources.Provider.pd):xrate.ToString();
        String yratestr=gameplaysources.Provider.isset?yrate.ToString(gameplaysources.Provider.pd):yrate.ToString();
        ShareNetWork.centersenddata.callhitpoint(ShareNetWork.player.userid, EightBallClientGamePlay.turnnum, xratestr, yratestr);
    }
    void Update(){
        
        // Each flag is cleared before acting, so every request runs only once.
        if(needreset){
            needreset=false;
            reset();
        }
        if(isrecv){
            isrecv=false;

            setposforredcirle(xraterecv,yraterecv);

        }
        // Release is checked first, and the return skips drag handling in the same frame.
        if (Input.GetMouseButtonUp(0) && HitPoint.sethitpoint == 2)
        {   
            resethitpoint();
            return;
        }

        if(Input.GetMouseButton(0) && HitPoint.sethitpoint==2){
            if(HitPoint.sethitpoint == 2)
            {
                // Points farther than 3.74 from the origin are ignored, leaving the circle and the
                // rates at the last point inside. For example, a point at (1.87, 0) gives xrate
                // about 0.5 and yrate 0.
                initpoint = vmath.get3Dposfrom2D(Input.mousePosition);
                double lenlen = Math.Sqrt(initpoint.x * initpoint.x + initpoint.y * initpoint.y);
                if (lenlen > 3.74f) { }
                else
                {
                    xrate = initpoint.x / (3.7400002F);
                    yrate = initpoint.y / (3.7400002F);
                    initpoint.z = -5f;
                    RedCircle.transform.position = initpoint;
                }
                
            }
        }
        else if (Input.GetMouseButtonDown(0) && HitPoint.sethitpoint == 1)
        {
            // A press while the picker is open but not yet dragging closes it only when the press
            // lands outside the 3.74 circle and more than 1.1 from hitpoinminigui; a press inside
            // either area changes nothing here.
            Vector3 vector3 = vmath.get3Dposfrom2D(Input.mousePosition);
            double num = Math.Sqrt(vector3.x * vector3.x + vector3.y * vector3.y);
            if (num <= 3.74f) { }
            else
            {
                double num2 = Math.Sqrt(((vector3.x - hitpoinminigui.transform.position.x) * (vector3.x - hitpoinminigui.transform.position.x)) + ((vector3.y - hitpoinminigui.transform.position.y) * (vector3.y - hitpoinminigui.transform.position.y)));
                if (num2 <= 1.1f)
                {
                }
                else
                {
                    reset();
                }
            }
        }
    }

    /// <summary>
    /// Uses the same mapping as resethitpoint: v1 0.5 and v2 0 put the marker at (-0.3, -15.1).
    /// </summary>
    private void setposforredcirle(float v1, float v2){
        redcirclegui.transform.localPosition=new Vector3(v2*33F-0.3F,-(v1*33)+1.4F);
    }

    /// <summary>
    /// Listener callback that only stores the values and raises isrecv, leaving the GUI change to
    /// Update.
    /// </summary>
    public void donehitpoint(float var1, float var2) {
        xraterecv=var1;
        yraterecv=var2;
        isrecv=true;
    }


        
    /// <summary>
    /// Searches skinnyData in order for the first entry whose id equals idstick. A doxoay of 0 to 7
    /// maps to 0.020 through 0.0375 (3 gives 0.0275), any other doxoay gives 0.040, and no matching
    /// id gives 0.020.
    /// </summary>
    public static float loadMaxHP(int idstick){
        for(int i = 0; i < ShareGamesources.skinnyData.Count; i++){
             if(ShareGamesources.skinnyData[i]["id"].AsInt==idstick){
                 if(ShareGamesources.skinnyData[i]["doxoay"].AsInt==0){
                     return 0.020f;
                 }else if(ShareGamesources.skinnyData[i]["doxoay"].AsInt==1){
                     return MAX_ROTATION_2;
                 }else if(ShareGamesources.skinnyData[i]["doxoay"].AsInt==2){
                     return MAX_ROTATION_3;
                 }else if(ShareGamesources.skinnyData[i]["doxoay"].AsInt==3){
                     return MAX_ROTATION_4;
                 }else if(ShareGamesources.skinnyData[i]["doxoay"].AsInt==4){
                     return MAX_ROTATION_5;
                 }else if(ShareGamesources.skinnyData[i]["doxoay"].AsInt==5){
                     return MAX_ROTATION_6;
                 }else if(ShareGamesources.skinnyData[i]["doxoay"].AsInt==6){
                     return MAX_ROTATION_7;
                 }else if(ShareGamesources.skinnyData[i]["doxoay"].AsInt==7){
                     return MAX_ROTATION_8;
                 }else{
                     return MAX_ROTATION_9;
                 }
             }
        }
        return MAX_ROTATION_1;
    }
}
