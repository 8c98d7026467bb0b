/*
 * Holds one chip's amount and shows it, formatted, on the first child's label; Start displays the
 * inspector value.
 */
using UnityEngine;

public class BetItem : MonoBehaviour {

    public long value;
	// Use this for initialization
	void Start () {
        Show(value);
    }
	
	public void Show(long values)
    {
        value = values;
        transform.GetChild(0).GetComponent<UILabel>().text = CommonFunction.FormatMoney(values);
    }
}
