/*
 * Shows a list of log entries: each time the component is enabled, the grid is emptied and a log
 * request goes to the scene's PoolAPI, whose callback hands back an ArrayList of JSON strings.
 * Each entry becomes a TaiXiuItemLog instance filled with its session id, send time, bet name,
 * result, stake, note and reward, then added to the grid.
 */
using UnityEngine;
using SimpleJSON;
using System;
using MineTia;
using Commons;
using System.Collections;
public class XucXacHistoryXXL : MonoBehaviour {
	UIGrid grid;
	public TaiXiuItemLog itemPrefab;
    /// <summary>
    /// Danh sách tên các ô đặt cược
    /// </summary>
	string[] DANHSACHDATCUA = new string[] { "Bão 1", "Bão 2", "Bão 3", "Bão", "Bão 4", "Bão 5", "Bão 6", "Tổng 4", "Tổng 5", "Tổng 6", "Tổng 7", "Tổng 8", "Tổng 9", "Tổng 10", "Tổng 11", "Tổng 12",
		"Tổng 13", "Tổng 14", "Tổng 15", "Tổng 16", "Tổng 17", "Chẵn", "Xúc sắc 1", "Xúc sắc 2", "Xúc sắc 3", "Xúc sắc 4", "Xúc sắc 5", "Xúc sắc 6", "Lẻ", "Xỉu", "Tài" };

	void Awake () 
	{
        grid = transform.GetChild(0).GetComponent<UIGrid> ();
	}

	void OnEnable () 
	{
		// Clearing first keeps old rows from staying beside the new ones; Unity's Destroy removes
		// them at the end of the frame.
		ClearGrid ();
		ExecuteSlotLog ();
	}

	private void ExecuteSlotLog()
	{
		PoolAPI api = GameObject.FindObjectOfType<PoolAPI> ();
		// OnDoneData is passed for both callbacks, so either outcome renders the list it receives.
		api.ExecuteSlotLog (OnDoneData,OnDoneData,8);
	}

	public void OnDoneData(ArrayList list)
	{
		ShowItems (list);
    }

	public void ShowItems(ArrayList list)
	{	
		for(int i = 0 ; i < list.Count ; i ++)
		{
			// Each element is turned into text and parsed as its own JSON object.
			JSONNode jsObj0 = JSONNode.Parse(list[i].ToString());
			string sessionID = jsObj0["sessionid"].Value;
			long timecreate = (long)jsObj0["timeSent"].AsDouble;
			DateTime datetime = CommonFunction.ConvertTimeServer(timecreate);
			// The F specifier adds tenths of a second and drops them when they are zero.
			string timesend = datetime.ToString("dd/MM/yyyy HH:mm:ss.F");
			// betLine indexes the 31-name DANHSACHDATCUA array, so it must lie in 0 to 30; any
			// other value throws.
			string dat_cua = DANHSACHDATCUA[jsObj0["betLine"].AsInt];
			string ket_qua = jsObj0["result"].Value;
			string so_tien_dat = jsObj0["bet"].Value;
			string note=(string)jsObj0["note"].Value;
			string loi_nhuan = jsObj0["reward"].Value;

			int type=0;
			type = jsObj0["type"].AsInt;

			TaiXiuItemLog item = Instantiate(itemPrefab);
			item.setItem (sessionID,timesend,dat_cua,ket_qua,so_tien_dat,note,loi_nhuan);
			grid.AddChild (item.transform);
            item.transform.localScale = Vector3.one;
		}
	}

	void ClearGrid()
	{
        if (grid.transform.childCount == 0)
            return;

        for (int i = grid.transform.childCount - 1; i >= 0; i--)
        {
            GameObject.Destroy(grid.transform.GetChild(i).gameObject);
        }
    }
}
