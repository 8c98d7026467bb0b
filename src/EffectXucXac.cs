/*
 * Runs the dice-roll effect: StartAnimXucXac plays a TweenScale forward and enables the Animator
 * on the first child of each of three transforms. Reversing the tween and stopping the Animators
 * are separate calls, so each part is undone on its own.
 */
using UnityEngine;

public class EffectXucXac : MonoBehaviour {


    /// <summary>
    /// 3 cục nhỏ nhỏ văng ra khi đổ xúc xắc
    /// </summary>
    public Transform rotation1;
    public Transform rotation2;
    public Transform rotation3;

    public TweenScale tweenScale;

    // Use this for initialization
    void Start () {
        tweenScale.PlayReverse();
        StopAnimXucXac();
    }


    public void StopAnimXucXac()
    {
        rotation1.GetChild(0).GetComponent<Animator>().enabled = false;
        rotation2.GetChild(0).GetComponent<Animator>().enabled = false;
        rotation3.GetChild(0).GetComponent<Animator>().enabled = false;
    }

    public void StartAnimXucXac()
    {
        tweenScale.PlayForward();

        rotation1.GetChild(0).GetComponent<Animator>().enabled = true;
        rotation2.GetChild(0).GetComponent<Animator>().enabled = true;
        rotation3.GetChild(0).GetComponent<Animator>().enabled = true;
    }

    public void PlayReverseAnim()
    {
        // Only the scale tween reverses here, and the Animators keep running until StopAnimXucXac.
        tweenScale.PlayReverse();
    }

    public void OnDoneTween()
    {
        print("OnDone");
    }
}
