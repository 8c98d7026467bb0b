/*
 * While enabled, keeps ShareNetWork.isshowtutorialhelp set; after timedelay seconds (5 by default)
 * it clears the flag and deactivates its own GameObject, and re-enabling restarts the timer.
 */
using UnityEngine;
using socketplugin;

public class ActiveTutorial : MonoBehaviour
{
    private float last_timeacive;
    public float timedelay = 5f;

    void Start()
    {

    }

    void OnEnable()
    {
        ShareNetWork.isshowtutorialhelp=true;
        this.last_timeacive = Time.time;
    }


    void Update()
    {
        if (Time.time - this.last_timeacive > timedelay)
        {   
            ShareNetWork.isshowtutorialhelp=false;
            this.gameObject.SetActive(false);
        }
    }
}
