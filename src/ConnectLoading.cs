/*
 * Plays a looping wave while a connecting indicator is enabled: after a 0.3 s delay, every 0.12 s
 * one item's tween plays forward, then reverses 0.15 s later. Items cycle from 0 to 14, so
 * itemConnect needs at least 15 entries, and neighbouring bounces overlap.
 */
using UnityEngine;
using System.Collections;

public class ConnectLoading : MonoBehaviour {

    public GameObject[] itemConnect;
   
    private int currItemConnecting;
	
	public static bool isConnected = false;

    void RunEffectConnecting()
    {
        if(currItemConnecting >= 15)
        {
            currItemConnecting = 0;
        }
       
       StartCoroutine(StartItemConnecting(currItemConnecting));
        currItemConnecting++;
    }
    IEnumerator StartItemConnecting(int index)
    {
        itemConnect[index].GetComponent<TweenPosition>().PlayForward();
        yield return new WaitForSeconds(0.15f);
        itemConnect[index].GetComponent<TweenPosition>().PlayReverse();
        yield return new WaitForSeconds(0.15f);
    }
    void OnEnable()
    {
        currItemConnecting = 0;
        // The tweens under the second child are disabled first so that none runs before the wave
        // reaches it.
        foreach (Transform child in transform.GetChild(1))
        {
            child.GetComponent<TweenPosition>().enabled = false;
        }
        InvokeRepeating("RunEffectConnecting", 0.3f, 0.12f);
    }

    void OnDisable()
    {
        CancelInvoke("RunEffectConnecting");
    }
}
