using socketplugin;
using UnityEngine;

/// <summary>
/// Shows the player's gold and diamonds once, when the panel starts.
/// </summary>
public class ValueInfo : MonoBehaviour {

	public UILabel gold, diamond;

	// Use this for initialization
	void Start () {
		gold.text = CommonFunction.FormatMoney(ShareNetWork.player.money);
        diamond.text = CommonFunction.FormatMoney(ShareNetWork.player.jewel);
	}

	// Update is called once per frame
	void Update () {

	}
}
