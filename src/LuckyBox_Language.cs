/*
 * Fills the lucky box panel labels with DefineLanguage text at the static indexLanguage. The index
 * is read once in Start, so changing it later does not relabel a panel that has already started.
 */
using UnityEngine;

public class LuckyBox_Language : MonoBehaviour {
    
    public static int indexLanguage = 0;

	public UILabel LuckyBoxTitle;
	public UILabel LuckyBoxAddFreeTurn;
	public UILabel LuckyBoxShare;
	
	public UILabel LuckyBoxCancel;
	
	public UILabel LuckyBoxCongrats;

	// Use this for initialization
	void Start () {
		InitPanelLuckyBox(indexLanguage);
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    void InitPanelLuckyBox(int index)
	{
		this.LuckyBoxTitle.text = DefineLanguage.LuckyBoxTitle[index];
		this.LuckyBoxAddFreeTurn.text = DefineLanguage.LuckyBoxAddFreeTurn[index];
		this.LuckyBoxCongrats.text = DefineLanguage.LuckyBoxCongrats[index];
		this.LuckyBoxShare.text = DefineLanguage.LuckyBoxShare[index];
		this.LuckyBoxCancel.text = DefineLanguage.LuckyBoxCancel[index];
	}
}
