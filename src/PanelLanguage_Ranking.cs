/*
 * Fills the ranking panel's eight caption labels once, in Start, with text for the current
 * language. Each DefineLanguage array is indexed by GlobalVariable.Instance.indexLanguage, so that
 * index must fall inside every array used here.
 */
using UnityEngine;
using System;

public class PanelLanguage_Ranking : MonoBehaviour {
	//Profile
	public UILabel rich;
	public UILabel master;
	public UILabel onlinetime;
    public UILabel rank;
    public UILabel level;
    
    public UILabel playername;
	public UILabel achievement;
	public UILabel reward;

	void Start(){

		InitTextPanelRanking (GlobalVariable.Instance.indexLanguage);
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	//Hien thi
	private void InitTextPanelRanking (Int32 index)
	{
		// One index selects the entry in every array, so all arrays must list their languages in
		// the same order.
		rich.text = DefineLanguage.RankingRich [index];
		master.text = DefineLanguage.RankingMaster [index];
		onlinetime.text = DefineLanguage.RankingOnlineTime [index];
        rank.text = DefineLanguage.RankingRank[index];
        level.text = DefineLanguage.RankingLevel[index];

        playername.text = DefineLanguage.RankingName [index];
		achievement.text = DefineLanguage.RankingAchievement [index];
		reward.text = DefineLanguage.Ranking3Reward [index];
	}
}
