using UnityEngine;

/// <summary>
/// Counts a pair of labels up by one every 0.1 seconds until they reach a target value.
/// </summary>
public class CounterDigit : MonoBehaviour {

	//this UILabel is counter
	public UILabel labelCounter1;
    public UILabel labelCounter2;
    //this int is currenTurn
    public int currTurn;
    //this int is endNumber
    int endNumber;

    //this void is clear data
    public void Clear(int currTurn)
    {
        this.currTurn = currTurn;
        endNumber = 0;
    }

    //this void is start counter
    public void StartCouter(int endNumber)
    {
        // Calls add to the target rather than replace it; only Clear resets it.
        this.endNumber += endNumber;
        // Guard keeps a second call during a run from starting another loop, which would make it
        // count twice as fast.
        if (!IsInvoking("LoopCountter"))
        {
            InvokeRepeating("LoopCountter", 0f, 0.1f);
        }
    }

    //this void is loop counter
    void LoopCountter()
    {
      
        // Writes the value before the check, so the starting value is shown too. Example: Clear(0)
        // then StartCouter(3) shows 0, 1, 2, 3 at 0.1 s steps, then stops.
        labelCounter1.text = currTurn + "";
        labelCounter2.text = currTurn + "";

        if (currTurn >= endNumber)
        {
            currTurn = endNumber;
            labelCounter1.text = currTurn + "";
            labelCounter2.text = currTurn + "";
            CancelInvoke("LoopCountter");
        }

        currTurn++;


    }
	
}
