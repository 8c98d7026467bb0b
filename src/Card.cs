/*
 * Holds two boolean flags with get/set pairs and moves the object's transform in local space
 * toward a target given to callmove, advancing a little each frame in Update.
 */
using System;
using UnityEngine;

public class Card : MonoBehaviour
{
    private bool isscale=false;
    private bool islatbai=true;

    public Card(){}

    void Start()
    {
        
    }

    public void setlatbai(Boolean b){
        islatbai=b;
    }
    public Boolean getlatbai(){
        return this.islatbai;
    }
    public void setscalebai(Boolean i)
    {
       isscale=i;
    }
    public Boolean getscalebai()
    {
        return isscale;
    }

    private const float speed = 350f;
    private Vector3 positiontarget;
    private bool ismoving = false;

    /// <summary>
    /// Replaces any target already in progress; movement begins on the next Update.
    /// </summary>
    public void callmove(Vector3 position){
        ismoving=true;
        positiontarget=position;
    }

    // Update is called once per frame
    void Update()
    {
        // Moves at 350 units per second in local space and stops once within 0.1 units.
        // MoveTowards never overshoots, so at 60 frames per second each step is at most about 5.83
        // units.
        if(ismoving){
            if (Vector3.Distance(this.gameObject.transform.localPosition, positiontarget) <= 0.1f)
            {
                ismoving = false;
            }else{
                float step = speed * Time.deltaTime;
                this.gameObject.transform.localPosition = Vector3.MoveTowards(this.gameObject.transform.localPosition, positiontarget, step);
            }
        }
    }
}
