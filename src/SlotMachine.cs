/*
 * Animates one reel made of five child sprites. StartMachine enables the TweenPosition and keeps
 * randomizing all five sprites on a repeating timer. StopTween resets the tween, locks
 * randomizing, writes the three result symbols into children 2 to 4 and cancels the timer. Symbol
 * indices 0 to 5 select from listSlotMachin.
 */
using UnityEngine;

public class SlotMachine : MonoBehaviour {

    private TweenPosition tweenPos;
    /// <summary>
    /// Symbol indices must be from 0 to 5; SlotController only produces values in that range.
    /// </summary>
    private string[] listSlotMachin = {"0-777", "1-777", "2-777", "3-777", "4-777", "5-777"};

    bool lockRandom;

    SlotController slotController;

    void Awake() {
        tweenPos = GetComponent<TweenPosition>();
        slotController = transform.parent.GetComponent<SlotController>();
    }

    void OnEnable() {
        lockRandom = false;
        // Gives the reel random symbols as soon as it appears.
        RandomSprite();
    }

    void OnDisable() {
        CancelInvoke("RandomSprite");
        tweenPos.ResetToBeginning();
        tweenPos.enabled = false;
    }

    public void StopTween(int[] index) {
        tweenPos.ResetToBeginning();
        tweenPos.enabled = false;

        // RandomSprite returns early while this is set, so the result stays until the next
        // StartMachine clears it.
        lockRandom = true;

        // Only children 2 to 4 receive result symbols; children 0 and 1 keep their last random
        // sprite.
        transform.GetChild(2).GetComponent<UISprite>().spriteName = listSlotMachin[index[0]];
        transform.GetChild(2).GetComponent<UIWidget>().MakePixelPerfect();


        transform.GetChild(3).GetComponent<UISprite>().spriteName = listSlotMachin[index[1]];
        transform.GetChild(3).GetComponent<UIWidget>().MakePixelPerfect();


        transform.GetChild(4).GetComponent<UISprite>().spriteName = listSlotMachin[index[2]];
        transform.GetChild(4).GetComponent<UIWidget>().MakePixelPerfect();

        CancelInvoke("RandomSprite");
    }

    public void StartMachine () {
        tweenPos.enabled = true;
        lockRandom = false;

        // The first change comes after timeRandSprite seconds. The interval is chosen once per
        // start, between 0.2 and timeRandSprite, so each reel flickers at its own rate.
        InvokeRepeating("RandomSprite", slotController.timeRandSprite, Random.Range(0.2f, slotController.timeRandSprite));
    }

    void RandomSprite() {
        if (lockRandom)
            return;

        transform.GetChild(0).GetComponent<UISprite>().spriteName = listSlotMachin[Random.Range(0, 6)];
        transform.GetChild(0).GetComponent<UIWidget>().MakePixelPerfect();


        transform.GetChild(1).GetComponent<UISprite>().spriteName = listSlotMachin[Random.Range(0, 6)];
        transform.GetChild(1).GetComponent<UIWidget>().MakePixelPerfect();


        transform.GetChild(2).GetComponent<UISprite>().spriteName = listSlotMachin[Random.Range(0, 6)];
        transform.GetChild(2).GetComponent<UIWidget>().MakePixelPerfect();


        transform.GetChild(3).GetComponent<UISprite>().spriteName = listSlotMachin[Random.Range(0, 6)];
        transform.GetChild(3).GetComponent<UIWidget>().MakePixelPerfect();


        transform.GetChild(4).GetComponent<UISprite>().spriteName = listSlotMachin[Random.Range(0, 6)];
        transform.GetChild(4).GetComponent<UIWidget>().MakePixelPerfect();
    }

}
