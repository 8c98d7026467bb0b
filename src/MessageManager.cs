/*
 * Manages six slot markers (ballmenumes1 to 6) and fourteen ball icons, one for each ball from 1
 * to 15 except 8. OnEnable records each slot's world position into posvec1 to posvec6, then hides
 * every slot and icon. setBallPos moves an icon onto a recorded slot, and setVisible and
 * setInvisible show or hide icons. A restart raised through the static setrestart is carried out
 * on the next Update by reStart, which hides everything again but keeps the recorded positions.
 */
using UnityEngine;
using socketplugin;

public class MessageManager : MonoBehaviour
{
    public GameObject ballmes1;
    public GameObject ballmes10;
    public GameObject ballmes11;
    public GameObject ballmes12;
    public GameObject ballmes13;
    public GameObject ballmes14;
    public GameObject ballmes15;
    public GameObject ballmes2;
    public GameObject ballmes3;
    public GameObject ballmes4;
    public GameObject ballmes5;
    public GameObject ballmes6;
    public GameObject ballmes7;
    public GameObject ballmes9;
    public GameObject ballmenumes1;
    public GameObject ballmenumes2;
    public GameObject ballmenumes3;
    public GameObject ballmenumes4;
    public GameObject ballmenumes5;
    public GameObject ballmenumes6;
    /// <summary>
    /// Copies taken in OnEnable; setPos reads these, so a slot moved later is only seen after the
    /// next enable.
    /// </summary>
    public Vector3 posvec1;
    public Vector3 posvec2;
    public Vector3 posvec3;
    public Vector3 posvec4;
    public Vector3 posvec5;
    public Vector3 posvec6;
    /// <summary>
    /// Set by setoldball, which stores the array reference without copying it.
    /// </summary>
    public int[] pottedball;
    public int maxpottedball;
    /// <summary>
    /// Static and cleared by the first reStart that runs, so with several instances only the first
    /// to update restarts.
    /// </summary>
    public static bool isrestart=false;
    public Vector3 hidepos = new Vector3(10f,10f,10f);
    void OnEnable(){
        posvec1=ballmenumes1.transform.position;
        posvec2=ballmenumes2.transform.position;
        posvec3=ballmenumes3.transform.position;
        posvec4=ballmenumes4.transform.position;
        posvec5=ballmenumes5.transform.position;
        posvec6=ballmenumes6.transform.position;
        for (int i = 0; i < 6; i++)
        {
            this.setBallMenuInvisible(i + 1);
        }
        // 0x10 is 16, so j runs from 1 to 15; ball 8 has no icon field and is skipped.
        for (int j = 1; j < 0x10; j++)
        {
            if (j != 8)
            {
                this.setInvisible(j);
            }
        }
        MessageManager.isrestart = false;
    }    
    public static void setrestart(){
        MessageManager.isrestart=true;
    }
    /// <summary>
    /// Does the same hiding as OnEnable without re-reading the slot positions; clearing isrestart
    /// stops it from repeating every frame.
    /// </summary>
    void reStart(){
        for (int i = 0; i < 6; i++)
        {
            this.setBallMenuInvisible(i + 1);
        }
        for (int j = 1; j < 0x10; j++)
        {
            if (j != 8)
            {
                this.setInvisible(j);
            }
        }
        MessageManager.isrestart = false;
    }
    
    void Update()
    {
        // Update polls the flag set by setrestart, so the restart happens on the frame after the
        // request at the earliest.
        if(MessageManager.isrestart){
            reStart();
        }
    }
    public void setoldball(int[] ob, int mpb)
    {
        this.pottedball = ob;
        this.maxpottedball = mpb;
    }

    /// <summary>
    /// Slots 1 to 6 select posvec1 to posvec6; any other i leaves the ball where it is.
    /// </summary>
    public void setPos(GameObject ball, int i)
    {
        if (i == 1)
        {
            ball.transform.position = posvec1;
        }
        if (i == 2)
        {
            ball.transform.position = posvec2;
        }
        if (i == 3)
        {
            ball.transform.position = posvec3;
        }
        if (i == 4)
        {
            ball.transform.position = posvec4;
        }
        if (i == 5)
        {
            ball.transform.position = posvec5;
        }
        if (i == 6)
        {
            ball.transform.position = posvec6;
        }
    }
    /// <summary>
    /// Maps a ball id to its icon field. Ids 8, 0 and anything above 15 match nothing, so the call
    /// has no effect; for example, setBallPos(12, 3) puts ballmes12 at posvec3.
    /// </summary>
    public void setBallPos(int ballid, int i)
    {
        if (ballid == 1)
        {
            setPos(ballmes1, i);
        }
        if (ballid == 2)
        {
            setPos(ballmes2, i);
        }
        if (ballid == 3)
        {
            setPos(ballmes3, i);
        }
        if (ballid == 4)
        {
            setPos(ballmes4, i);
        }
        if (ballid == 5)
        {
            setPos(ballmes5, i);
        }
        if (ballid == 6)
        {
            setPos(ballmes6, i);
        }
        if (ballid == 7)
        {
            setPos(ballmes7, i);
        }
        if (ballid == 9)
        {
            setPos(ballmes9, i);
        }
        if (ballid == 10)
        {
            setPos(ballmes10, i);
        }
        if (ballid == 11)
        {
            setPos(ballmes11, i);
        }
        if (ballid == 12)
        {
            setPos(ballmes12, i);
        }
        if (ballid == 13)
        {
            setPos(ballmes13, i);
        }
        if (ballid == 14)
        {
            setPos(ballmes14, i);
        }
        if (ballid == 15)
        {
            setPos(ballmes15, i);
        }
    }

    /// <summary>
    /// Shows slot marker i for 1 to 6; any other value is ignored.
    /// </summary>
    public void setBallMenuVisible(int i)
    {
        if (i == 1)
        {
            ballmenumes1.SetActive(true);
        }
        if (i == 2)
        {
            ballmenumes2.SetActive(true);
        }
        if (i == 3)
        {
            ballmenumes3.SetActive(true);
        }
        if (i == 4)
        {
            ballmenumes4.SetActive(true);
        }
        if (i == 5)
        {
            ballmenumes5.SetActive(true);
        }
        if (i == 6)
        {
            ballmenumes6.SetActive(true);
        }
    }
    /// <summary>
    /// Used by OnEnable and reStart with 1 to 6 to hide every slot.
    /// </summary>
    public void setBallMenuInvisible(int i)
    {
        if (i == 1)
        {
            ballmenumes1.SetActive(false);
        }
        if (i == 2)
        {
            ballmenumes2.SetActive(false);
        }
        if (i == 3)
        {
            ballmenumes3.SetActive(false);
        }
        if (i == 4)
        {
            ballmenumes4.SetActive(false);
        }
        if (i == 5)
        {
            ballmenumes5.SetActive(false);
        }
        if (i == 6)
        {
            ballmenumes6.SetActive(false);
        }
    }

    /// <summary>
    /// Shows the icon for ball i from 1 to 15 except 8; any other value does nothing.
    /// </summary>
    public void setVisible(int i)
    {
        if (i == 1)
        {
            ballmes1.SetActive(true);
        }
        if (i == 2)
        {
            ballmes2.SetActive(true);
        }
        if (i == 3)
        {
            ballmes3.SetActive(true);
        }
        if (i == 4)
        {
            ballmes4.SetActive(true);
        }
        if (i == 5)
        {
            ballmes5.SetActive(true);
        }
        if (i == 6)
        {
            ballmes6.SetActive(true);
        }
        if (i == 7)
        {
            ballmes7.SetActive(true);
        }
        if (i == 9)
        {
            ballmes9.SetActive(true);
        }
        if (i == 10)
        {
            ballmes10.SetActive(true);
        }
        if (i == 11)
        {
            ballmes11.SetActive(true);
        }
        if (i == 12)
        {
            ballmes12.SetActive(true);
        }
        if (i == 13)
        {
            ballmes13.SetActive(true);
        }
        if (i == 14)
        {
            ballmes14.SetActive(true);
        }
        if (i == 15)
        {
            ballmes15.SetActive(true);
        }
    }

    /// <summary>
    /// OnEnable and reStart call this for every id from 1 to 15 except 8, which leaves all icons
    /// hidden.
    /// </summary>
    public void setInvisible(int i)
    {
        if (i == 1)
        {
            ballmes1.SetActive(false);
        }
        if (i == 2)
        {
            ballmes2.SetActive(false);
        }
        if (i == 3)
        {
            ballmes3.SetActive(false);
        }
        if (i == 4)
        {
            ballmes4.SetActive(false);
        }
        if (i == 5)
        {
            ballmes5.SetActive(false);
        }
        if (i == 6)
        {
            ballmes6.SetActive(false);
        }
        if (i == 7)
        {
            ballmes7.SetActive(false);
        }
        if (i == 9)
        {
            ballmes9.SetActive(false);
        }
        if (i == 10)
        {
            ballmes10.SetActive(false);
        }
        if (i == 11)
        {
            ballmes11.SetActive(false);
        }
        if (i == 12)
        {
            ballmes12.SetActive(false);
        }
        if (i == 13)
        {
            ballmes13.SetActive(false);
        }
        if (i == 14)
        {
            ballmes14.SetActive(false);
        }
        if (i == 15)
        {
            ballmes15.SetActive(false);
        }
    }
}
