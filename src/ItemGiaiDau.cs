/*
 * A tournament row filled in by GiaiDau. Its view button shows the stored title, content and mail
 * time in the shared info panel, and its other two buttons pass this row's id back to the GiaiDau
 * screen.
 */
using UnityEngine;
using SimpleJSON;

public class ItemGiaiDau : MonoBehaviour
{
	public int id;
	public string title;
	public string content;
	public long mailTime;
	public long chargeFee;
	public string nameI;
	
	public PanelOpenInfo openInfo;
	
	public void ButtonXem()
	{
		this.openInfo.title = this.title;
		this.openInfo.content = this.content;
		this.openInfo.createTime = this.mailTime;
		this.openInfo.setItem();
	}
	
	public void ButtonDK()
	{
		FindObjectOfType<GiaiDau>().DKGiaiDau(this.id, this.nameI, this.chargeFee);
	}
	
	public void ButtonDS()
	{
		FindObjectOfType<GiaiDau>().ShowListUserReg(this.id);
	}
}
