/*
 * Line-selection panel: ShowItems mirrors a 0/1 array onto the items by index. The bulk actions
 * call each item's SelectX or DeSelect, which report every change to ThuyCungMain.
 */
using UnityEngine;

public class ThuyCungPanelLines : MonoBehaviour {
	public ThuyCungLineItem[] lineItems;
	
	public void ShowItems(byte[] selected)
	{
		for(int i = 0; i< lineItems.Length; i++)
		{
			lineItems[i].Show(selected[i] == 1);
		}
	}
	
	public void HideItems()
	{
		for(int i = 0; i< lineItems.Length; i++)
		{
			lineItems[i].Show(false);
		}
	}
	
	void Chan()
	{
		Bo();
		lineItems[0].DeSelect();
		for(int i = 0; i< lineItems.Length; i ++)
		{
			if(lineItems[i].connectedID%2 == 0)
			{
				lineItems[i].SelectX();
			}
		}
	}
	
	void Le()
	{
		Bo();
		for(int i = 0; i< lineItems.Length; i ++)
		{
			if(lineItems[i].connectedID%2 != 0)
			{
				lineItems[i].SelectX();
			}
		}
	}
	
	void TatCa()
	{
		for(int i = 0; i< lineItems.Length; i ++)
		{
			lineItems[i].SelectX();
		}
	}
	
	void Bo()
	{
		for(int i = 0; i< lineItems.Length; i ++)
		{
			lineItems[i].DeSelect();
		}
		// The first item is re-selected so clearing leaves one line on; Chan deselects it again
		// before choosing the even lines.
		lineItems[0].SelectX();
	}
}
