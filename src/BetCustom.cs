/*
 * Labels a bet button from its value string: a negative number shows "<<", any other number shows
 * itself.
 */
using UnityEngine;

public class BetCustom : MonoBehaviour
{
    public string value;

    private void Start()
    {
        Show();
    }

    private void Show()
    {
        UILabel label = transform.GetChild(0).GetComponent<UILabel>();
        if (int.Parse(value) < 0)
        {
            label.text = "<<";
        }
        else
        {
            label.text = value;
        }
    }
}
