/*
 * Turns slider values into a bet amount. setInitBetMoney supplies the base, and OnChangeValue
 * multiplies it by 1, 5, 10, 15 or 20 for slider values 0, 0.25, 0.5, 0.75 and 1, then shows the
 * result in the label.
 */
using UnityEngine;

public class SliderHandler : MonoBehaviour {
    public UISlider slider;
    public UILabel money;
    public long betmoney;
    long initbetmoney;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    public void setInitBetMoney(long money)
    {
        initbetmoney = money;
    }

    public void OnChangeValue()
    {
        Debug.Log(slider.value);
        // Any other slider value leaves betmoney unchanged. For example, a base of 1000 at 0.5
        // shows 10000.
        if (slider.value == 0)
        {
            betmoney = initbetmoney;
        } else if (slider.value == 0.25f)
        {
            betmoney = initbetmoney * 5;
        }
        else if (slider.value == 0.5f)
        {
            betmoney = initbetmoney * 10;
        }
        else if (slider.value == 0.75f)
        {
            betmoney = initbetmoney * 15;
        }
        else if (slider.value == 1)
        {
            betmoney = initbetmoney * 20;
        }
        money.text = "" + betmoney;
    }

}
