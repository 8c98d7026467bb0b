/*
 * A bet-tier button of the jackpot list. A click records the tier's bet money and number, which
 * the list then filters and marks by.
 */
using UnityEngine;

public class MyButton : MonoBehaviour
{
	public static new string name;
	public static int choose;

	public string betMoney;
	public int number;

	void OnClick()
	{
		name = betMoney;
		choose = number;
	}
}
