/*
 * Drives one reel made of two card sprites on children 0 and 1, a TweenPosition for the spin
 * movement and an Animator. StartMachine enables the tween and re-rolls both cards every
 * timeRandSprite seconds. StopTween cancels the rolling, rewinds the tween and shows the result
 * card on child 1. Card indexes point into CommonFunction.ListPocker.
 */
using UnityEngine;

public class PokerSlot : MonoBehaviour
{
    private TweenPosition tweenPos;
    private float timeRandSprite = 0.5f;
    /// <summary>
    /// Set by StopTween, so a RandomSprite call after the stop leaves the result card alone.
    /// </summary>
    private bool lockRandom;
    private Animator anim;

    void Awake()
    {
        tweenPos = GetComponent<TweenPosition>();
        anim = GetComponent<Animator>();
    }

    /// <summary>
    /// Rewinds and disables the tween, so a reel hidden mid-spin starts again from its starting
    /// position.
    /// </summary>
    void OnDisable()
    {
        CancelInvoke("RandomSprite");
        if (tweenPos == null)
        {
            tweenPos = GetComponent<TweenPosition>();
        }
        tweenPos.ResetToBeginning();
        tweenPos.enabled = false;
    }

    public void InitPocker(int index)
    {
        CancelInvoke("RandomSprite");
        // Random.Range(0, 13) yields 0 to 12, so only the first 13 entries of ListPocker appear
        // while rolling.
        transform.GetChild(0).GetComponent<UISprite>().spriteName = CommonFunction.ListPocker[Random.Range(0, 13)];
        transform.GetChild(1).GetComponent<UISprite>().spriteName = CommonFunction.ListPocker[index];
    }

    public void StopTween(int index)
    {
        CancelInvoke("RandomSprite");
        if (tweenPos == null)
        {
            tweenPos = GetComponent<TweenPosition>();
        }
        tweenPos.ResetToBeginning();
        tweenPos.enabled = false;
        lockRandom = true;
        transform.GetChild(1).GetComponent<UISprite>().spriteName = CommonFunction.ListPocker[index];
    }

    public void SetCard(int index)
    {
        transform.GetChild(1).GetComponent<UISprite>().spriteName = CommonFunction.ListPocker[index];
    }

    public void StartMachine()
    {
        if (tweenPos == null)
        {
            tweenPos = GetComponent<TweenPosition>();
        }
        tweenPos.enabled = true;
        lockRandom = false;
        InvokeRepeating("RandomSprite", 0, timeRandSprite);
    }

    public void InitCardBack()
    {
        transform.GetChild(0).GetComponent<UISprite>().spriteName = "QUAN BAI UP"; 
        transform.GetChild(1).GetComponent<UISprite>().spriteName = "QUAN BAI UP"; 
    }

    private void RandomSprite()
    {
        if (lockRandom)
        {
            return;
        }
        transform.GetChild(0).GetComponent<UISprite>().spriteName = CommonFunction.ListPocker[Random.Range(0, 13)];
        transform.GetChild(1).GetComponent<UISprite>().spriteName = CommonFunction.ListPocker[Random.Range(0, 13)];
    }

    /// <summary>
    /// Sets isEnd on the animator and clears it 0.2 s later through setBack; setBack relies on this
    /// null check having passed.
    /// </summary>
    private void playAnimation()
    {
        if (anim != null)
        {
            anim.SetBool("isEnd", true);
            Invoke("setBack", 0.2f);
        }
    }

    private void setBack()
    {
        anim.SetBool("isEnd", false);
    }
}
