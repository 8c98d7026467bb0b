/*
 * One toggle in the line-selection panel. On Start it labels itself with connectedID. Clicks flip
 * it between selected and not, and each change is reported to ThuyCungMain.SelectDot with state 1
 * or 0 before Show recolours the item.
 */
using UnityEngine;

public class ThuyCungLineItem : MonoBehaviour {
	public ThuyCungMain ThuyCungMainFrame;
	/// <summary>
	/// Line number, also used as sprite name and label text; ThuyCungMain indexes _selectedDot with
	/// connectedID-1, so 1 maps to index 0.
	/// </summary>
	public int connectedID;
	
	private bool _isSelected = false;
	private string _bigNormal = "6";
	private string _bigSelect = "x";
	private string _smallNormal = "5";
	private string _smallSelect = "y";
	private Color32 notSelectC = new Color32(90, 90, 90, 255);
	private Color32 SelectC = new Color32(255, 37, 0, 255);
	
	void Start()
	{
		// Routes this button's UIButtonMessage to its own GameObject.
		GetComponent<UIButtonMessage>().target = gameObject;
		transform.GetChild(0).GetComponent<UISprite>().spriteName = connectedID + "";
		transform.GetChild(1).GetChild(0).GetComponent<UILabel>().text = connectedID + "";
		transform.GetChild(1).GetChild(0).GetComponent<UILabel>().fontSize = 25;
	}

	public void Show(bool isSelected)
	{
		_isSelected = isSelected;
		if(isSelected)
		{
			GetComponent<UISprite>().color = SelectC;
			transform.GetChild(1).GetComponent<UISprite>().color = SelectC;
		}
		else
		{
			GetComponent<UISprite>().color = notSelectC;
			transform.GetChild(1).GetComponent<UISprite>().color = notSelectC;
		}
	}
	
	void ClickItem()
	{
		if(_isSelected)
		{
			DeSelect();
		}
		else
		{
			SelectX();
		}
	}
	
	public void Select()
	{
		// Reports the state the local flag is about to flip to, so the main screen stays in step.
		ThuyCungMainFrame.SelectDot(connectedID, _isSelected ? 0 : 1);
		if(_isSelected)
		{
			_isSelected = false;
		}
		else
		{
			_isSelected = true;
		}
		Show(_isSelected);
	}
	
	public void SelectX()
	{
		ThuyCungMainFrame.SelectDot(connectedID, 1);
		Show(true);
	}
	
	public void DeSelect()
	{
		ThuyCungMainFrame.SelectDot(connectedID, 0);
		_isSelected = false;
		Show(_isSelected);
	}
}
