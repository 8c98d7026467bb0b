/*
 * Fills a history list each time the panel is enabled. It requests this game's slot log from
 * PoolAPI and parses each returned JSON entry into a ThuyCungItemLS row under the child UIGrid.
 * Every row is destroyed when the panel is disabled, so reopening it always refetches. SortItems
 * moves rows whose type differs from the one asked for to the end, then repositions the grid and
 * scroll view.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using SimpleJSON;

public class ThuyCungLSScrollView : MonoBehaviour {
	UIGrid grid;
	public ThuyCungItemLS itemPrefab;

	void Awake()
	{
		grid = transform.GetChild(0).GetComponent<UIGrid>();
	}

	void OnEnable()
	{
		ExecuteSlotLog();
	}
	
	void OnDisable()
	{
		ClearGrid();
	}
	
	
	void ExecuteSlotLog()
	{
		PoolAPI poolAPI =  FindObjectOfType<PoolAPI>();
		// The same handler serves as both callbacks passed to ExecuteSlotLog.
		poolAPI.ExecuteSlotLog(OnDoneThuyCung, OnDoneThuyCung, (int)GAMEID.THUY_CUNG);
	}
	
	public void OnDoneThuyCung(ArrayList list)
	{		
		ShowItems(list);
	}
	
	public void ShowItems (ArrayList list)
	{		
		for(int i = 0; i <list.Count;i++)
		{
			JSONNode n = JSONNode.Parse(list[i].ToString());
			string tenThe = n["betLine"].Value;
			long giatri = (long)n["reward"].AsDouble;
			string noteThe = n["note"].Value;
			string thoigian = n["result"].Value;
			long timeServer = (long)n["timeSent"].AsDouble;
			DateTime oooo = CommonFunction.ConvertTimeServer((long)timeServer);
			string timeSent =  oooo.ToString("dd/MM/yyyy HH:mm:ss.F");
			int type1 = 0;
			type1 = n["type"].AsInt;
			int size1 = 0;
			size1 = n["betType"].AsInt;
			ThuyCungItemLS item =  (ThuyCungItemLS)Instantiate(itemPrefab);			
			// betType is used as an index into the bet levels loaded by ThuyCungMain, so it must
			// be below listMucDat's length.
			int[] listmucdatThuyCung = FindObjectOfType<ThuyCungMain>().listMucDat;
			item.SetItem(timeSent, tenThe, listmucdatThuyCung[size1], giatri, thoigian, (byte)type1);
			grid.AddChild(item.transform);
			item.transform.localScale = Vector3.one;
		}
	}
	
	void SortGold()
	{
		SortItems(0);
	}
	
	void SortDiamond()
	{
		SortItems(1);
	}
	
	void SortItems(int type)
	{
		List<Transform> listChilds = grid.GetChildList();
		for(int i = 0; i< listChilds.Count; i++)
		{
			// Non-matching rows are pushed to the end in their current order, so rows of the
			// requested type come first.
			if(listChilds[i].GetComponent<ThuyCungItemLS>().type != type)
			{
				listChilds[i].SetAsLastSibling();
			}
		}
		grid.Reposition();
		GetComponent<UIScrollView>().ResetPosition();
	}
	
	void ClearGrid()
	{
		if(grid.transform.childCount == 0) return;
		for(int i = grid.transform.childCount -1; i >= 0; i--)
		{
			Destroy(grid.transform.GetChild(i).gameObject);
		}
	}
}
