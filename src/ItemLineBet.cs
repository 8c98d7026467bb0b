/*
 * Toggle button for one bet line: each press flips state and swaps both sprites. It then reports
 * connectedID to panelLineBet, ticking its node with 1 and adding the line when turned on, or
 * ticking it with 0 and removing the line when turned off.
 */
using UnityEngine;

public class ItemLineBet : MonoBehaviour {
	
	public int connectedID;
	private UISprite numberG;
	private UISprite groundG;
	private bool state;
	public PanelLineBet panelLineBet;

	void Awake () {
		numberG = transform.GetChild(0).GetComponent<UISprite>();
		groundG = transform.GetChild(1).GetComponent<UISprite>();
		GetComponent<UIButtonMessage>().target = this.gameObject;
	}

	public void SetItem(bool state){
		this.state = state;
		if (this.state) {
			numberG.spriteName = "y";
			groundG.spriteName = "x";
			panelLineBet.TickLineNode(this.connectedID,1);
			panelLineBet.AddBetLine(this.connectedID);
		} else {
			numberG.spriteName = "y1";
			groundG.spriteName = "x1";
			panelLineBet.TickLineNode(this.connectedID,0);
			panelLineBet.RemoveBetLine(this.connectedID);
		}
	}

	private void SelectItem(){
		if (state) {
			SetItem (false);
		} else {
			SetItem (true);
		}
	}
}
