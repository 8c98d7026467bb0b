/*
 * Hides PerHandHelp when the table status is no longer Table.CLOSE_IN_GAME, or once
 * callketthucanimation has been called and more than 4.5 seconds have passed since this component
 * was last enabled.
 */
using UnityEngine;
using socketplugin;

public class ActiveHandHelp : MonoBehaviour
{

    public GameObject PerHandHelp;

    private float last_timeacive;

    private bool isketthucanimation = false;

    void Start()
    {
        
    }

    void OnEnable(){
        this.last_timeacive = Time.time;
        this.isketthucanimation = false;
    }

    public void callketthucanimation(){
        isketthucanimation=true;
    }

    void Update()
    {
        // Because && binds tighter than ||, the table-status check hides PerHandHelp on its own,
        // while the 4.5 second timer only counts after isketthucanimation is set.
        if (Time.time - this.last_timeacive > 4.5f && isketthucanimation || ShareNetWork.player.table.tablestatus != Table.CLOSE_IN_GAME)
        {
            PerHandHelp.SetActive(false);
        }
    }
}
