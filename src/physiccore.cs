/*
 * Steps the ball simulation and records a frame for all 16 balls after each step that leaves them
 * moving. While runflag is set and balls_moving is 1, each call passes 0.0135 to proceed_dt on
 * myProgram.balls. It then writes each ball's position, first outer-wall collision, spin and
 * in-game flag into balllog[count]. The step that reports a stop clears runflag and logs no frame.
 * t trails count, rising by one per call.
 */
using AssemblyCSharp;
using gameplaysources;
using UnityEngine;


public class PhysicCore : MonoBehaviour {
    /// <summary>
    /// Static copy of the stepping block in FixedUpdate, so a step can run outside the Unity
    /// callback. Both share the same static state.
    /// </summary>
    public static void runPhysics()
    {
        // This loop runs its body exactly once, so each call is one simulation step.
        for (int i = 0;i<1;i++)
        if (runflag && balls_moving == 1)
        {
            // balls_moving = 1: dang chay
            // balls_moving >1: da dung
            balls_moving = myProgram.proceed_dt(myProgram.balls, myProgram.walls, myProgram.outwalls, 0.0135);

            if (balls_moving == 1)
            {
                for (int i2 = 0; i2 < 16 && count < balllog.Length; i2++)
                {
                    balllog[count].registerPosLog(i2, myProgram.balls.ball[i2].r, myProgram.balls.ball[i2].outwallfirstcollision);
                    balllog[count].registerRotateLog(i2, myProgram.balls.ball[i2].w);
                    balllog[count].registerIngame(i2, myProgram.balls.ball[i2].in_game);
                }
                if (count < balllog.Length) count++;
            }
            else
            {
                runflag = false;
            }
        }
        // t catches up by at most one per call. For example, with count 5 and t 3, t becomes 4
        // even while count keeps growing.
        if (t < count) t++;
    }
    void OnEnable()
    {
        max = 0;
        // This sets Unity's fixed tick only. The step passed to proceed_dt stays 0.0135 whatever
        // this value is.
        Time.fixedDeltaTime = 0.019f;
        runflag = false;
        count = 0;
        balls_moving = 1;
        // Creates all 1000 log objects up front, so every index below 1000 holds a BallStatLog
        // when a frame is written.
        for (int i = 0; i < 1000; i++)
        {
            balllog[i] = new BallStatLog();
        }
    }

    void FixedUpdate()
    {
        dtime = Time.time * 1000;
        cochay = false;
        for (int i = 0; i < 1; i++)
        if (runflag && balls_moving == 1)
        {
            // balls_moving = 1: dang chay
            // balls_moving >1: da dung
            balls_moving = myProgram.proceed_dt(myProgram.balls, myProgram.walls, myProgram.outwalls, 0.0135);

                if (balls_moving == 1)
            {
                for (int i2 = 0; i2 < 16 && count < balllog.Length; i2++)
                {
                    balllog[count].registerPosLog(i2, myProgram.balls.ball[i2].r, myProgram.balls.ball[i2].outwallfirstcollision);
                    balllog[count].registerRotateLog(i2, myProgram.balls.ball[i2].w);
                    balllog[count].registerIngame(i2, myProgram.balls.ball[i2].in_game);
                } 
                if (count < balllog.Length) count++;
            }
            else
            {
                runflag = false;
            }
        }
        if (t < count) t++;
    }
    public static int balls_moving=1;
    public static bool runflag = false;
    public static int count=0,t=0;
    public static BallStatLog[] balllog = new BallStatLog[1000];
    double max = 0;
    float dtime;
    bool cochay = false;
}
