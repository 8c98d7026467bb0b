/*
 * Fills one row of a table-picker list with up to three tables and sends the table id of the
 * pressed button to the controller.
 */
using System.Collections.Generic;
using socketplugin;
using UnityEngine;

public class ItemChonBanLieng : MonoBehaviour
{
	public int IDTable1;

	public int IDTable2;

	public int IDTable3;

	public UILabel[] listLabel;

	private List<TableCard> currListItem;

	/// <summary>
	/// Every id is reset to -1 first, so a slot without a table sends -1. listLabel needs an entry
	/// per table. The number shown is Tableid + 1. Each seat icon is marked filled or free against
	/// Songuoichoi, and the sprite is only reassigned when it changes. The status and lock markers
	/// follow the table's state. Rows past the list length are never hidden here.
	/// </summary>
	public void InitItem(List<TableCard> listItem)
	{
		this.currListItem = listItem;
		this.IDTable1 = (this.IDTable2 = (this.IDTable3 = -1));
		for (int i = 0; i < listItem.Count; i++)
		{
			if (i == 0)
			{
				this.IDTable1 = listItem[i].Tableid;
			}
			else if (i == 1)
			{
				this.IDTable2 = listItem[i].Tableid;
			}
			else if (i == 2)
			{
				this.IDTable3 = listItem[i].Tableid;
			}
			this.listLabel[i].text = string.Concat(new object[]
			{
				"Bàn: ",
				listItem[i].Tableid + 1,
				" Cược: ",
				CommonFunction.ToShortString(listItem[i].Muccuoc)
			});
			Transform transform = this.listLabel[i].transform.parent;
			for (int j = 0; j < listItem[i].Songuoichoimax; j++)
			{
				if (j < listItem[i].Songuoichoi)
				{
					if (transform.Find("ListUser").transform.GetChild(j).GetComponent<UISprite>().spriteName != "2a")
					{
						transform.Find("ListUser").transform.GetChild(j).GetComponent<UISprite>().spriteName = "2a";
					}
				}
				else if (transform.Find("ListUser").transform.GetChild(j).GetComponent<UISprite>().spriteName != "2b")
				{
					transform.Find("ListUser").transform.GetChild(j).GetComponent<UISprite>().spriteName = "2b";
				}
			}
			if (listItem[i].Tablestatus == TableCard.CLOSE_IN_GAME)
			{
				transform.Find("tStatus").gameObject.SetActive(true);
			}
			else
			{
				transform.Find("tStatus").gameObject.SetActive(false);
			}
			if (listItem[i].Locktable > 0)
			{
				transform.Find("tLock").gameObject.SetActive(true);
			}
			else
			{
				transform.Find("tLock").gameObject.SetActive(false);
			}
			this.listLabel[i].transform.parent.gameObject.SetActive(true);
		}
	}

	/// <summary>
	/// Sends -1 if InitItem filled no table into this slot.
	/// </summary>
	public void Button1Pick()
	{
		LiengController.instant.choiNgay(this.IDTable1);
	}

	public void Button2Pick()
	{
		LiengController.instant.choiNgay(this.IDTable2);
	}

	public void Button3Pick()
	{
		LiengController.instant.choiNgay(this.IDTable3);
	}
}
