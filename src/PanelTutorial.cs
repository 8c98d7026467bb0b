/*
 * Shows a swipeable list of tutorial or rule images with a row of page dots above and below it.
 * reloadData either redisplays the list kept from an earlier complete load or asks PoolAPI for the
 * entries, keeps the active ones and loads each image from the local cache or the network. The
 * first finished image shows the list and starts the rest; the last marks the load done and shows
 * it again. Centering an item highlights the matching dot.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using SimpleJSON;
using UnityEngine;

public class PanelTutorial : MonoBehaviour
{

	public UIScrollView scrollViewTut; // view chua table tut
	public UITable tableTut; // table chua children

	public UISprite DotTut;
	public UITable TopDot;
	public UITable BottomDot;

	public UILabel TitleTut;
	UICenterOnChild centerOnChild;

	public enum TutState
	{
		Tut = 0,
		Rule = 1
	}

	public static TutState curState; // default state

	public PanelLoading panelLoading;
	private int countImage = 0;
	/// <summary>
	/// One flag for both states: a fetch for either state clears it, so switching state and back
	/// fetches again.
	/// </summary>
	private bool isLoadDone = false;
	/// <summary>
	/// Index of the highlighted dot, or -1 after a failed highlight so the next selection skips
	/// clearing an old dot.
	/// </summary>
	private int previousIndex = 0;

	ArrayList listDataTut = new ArrayList();
	ArrayList listDataRule = new ArrayList();
	/// <summary>
	/// Active entries of the current fetch; its Count is the number of images expected and is used
	/// to detect the last one.
	/// </summary>
	List<JSONNode> listDataResult = new List<JSONNode>();

	void Start()
	{
		centerOnChild = scrollViewTut.transform.GetChild(0).GetComponent<UICenterOnChild>();
		centerOnChild.onCenter += OnCenterDone;
	}

	void OnEnable()
	{
		reloadData();
	}

	void OnCenterDone(GameObject item)
	{
		int index = item.GetComponent<InfiniteItemBehavior>().itemDataIndex;
		setImageSelection(index);
	}

	private void initDataTut()
	{
		PoolAPI pooler = FindObjectOfType<PoolAPI>();

		if (curState == TutState.Tut)
		{
			pooler.ExecuteTutorial(OnDoneLoadDataTutCallBack);
		}
		else if (curState == TutState.Rule)
		{
			pooler.ExecuteRule(OnDoneLoadDataTutCallBack);
		}
	}

	private void OnDoneLoadDataTutCallBack(ArrayList result)
	{
		// The response is read as a JSON array in the first slot; only entries whose active field
		// is 1 are kept, in their order.
		JSONNode jsonData = result[0] as JSONNode;
		for (int i = 0; i < jsonData.Count; i++)
		{
			if(jsonData[i]["active"].AsInt == 1) //active = 1
			{
				listDataResult.Add (jsonData [i]);
			}
		}

		if (curState == TutState.Tut)
		{
			// Only the first entry is built here; the others are added later by
			// LoadAllImageFromResource once this image has loaded.
			listDataTut.Add (new Tutorial(listDataResult [0] ["id"].Value, listDataResult [0] ["image"].Value
				, listDataResult [0] ["active"].AsInt));
				
			StartCoroutine(LoadImage(listDataTut, listDataTut[0] as Tutorial));
		}
		else if (curState == TutState.Rule)
		{
			listDataRule.Add (new Tutorial(listDataResult [0] ["id"].Value, listDataResult [0] ["image"].Value
				, listDataResult [0] ["active"].AsInt));

			StartCoroutine(LoadImage(listDataRule, listDataRule[0] as Tutorial));
		}
	}

	private void DoneLoadDataTut()
	{
		scrollViewTut.ResetPosition();
		tableTut.Reposition();
		tableTut.GetComponent<UICenterOnChild>().enabled = true;
		OnCenterDone(tableTut.transform.GetChild(0).gameObject);
		TopDot.Reposition();
		BottomDot.Reposition();
		panelLoading.StopLoad();
	}

	void displayData(ArrayList listData)
	{
		InfiniteListPopulator controller = scrollViewTut.GetComponent<InfiniteListPopulator>();
		controller.listItemsScrollView = listData; //set the data type
		controller.shopObj = gameObject;
		controller.scrollViewType = InfiniteListPopulator.ScrollViewType.Tut; //set the scroll view type
		controller.table = tableTut;

		scrollViewTut.transform.GetChild (0).GetComponent<UITable> ().columns = listData.Count; //set columns cho table

		controller.onDoneLoadData = DoneLoadDataTut; //implement callback
		controller.StartDemo();
	}

	void OnLoadFailDataTut()
	{
		print("Error");
	}

	IEnumerator LoadImage(ArrayList listData, Tutorial tut)
	{
		// The cache name joins id, Tutorial and the texture name from the URL with '=', e.g.
		// 3=Tutorial=t for id 3 and texture name t; CheckImageTutorialChange relies on this
		// layout.
		string fileName = tut.id + "=" + "Tutorial" + "=" + CommonFunction.GetTextureNameFromUrl(tut.urlImage);
		Texture2D texture2D = CommonFunction.GetImageFromResouce(fileName);

		if (texture2D == null)
		{
			WWW image = new WWW(tut.urlImage);
			// The texture is only saved to the cache when the request finished without an error.
			yield return image;
			if (image != null)
			{
				tut.imageTexture= image.texture;
			}

			// image.texture is assigned before this check, so a failed download still sets
			// imageTexture; only the name list bookkeeping waits for success.
			if (string.IsNullOrEmpty(image.error))
			{
				// A different stored name for the same id means the image changed, so the old file
				// and its list entry are removed before the new name is recorded.
				string oldFileName = CheckImageTutorialChange(fileName);

				if (oldFileName != string.Empty)
				{
					CommonFunction.DeleteFileFromResource(oldFileName);
					DeleteFileNameTutorial(oldFileName);
					AddNewFileNameTutorial(fileName);
				}
				else
				{
					AddNewFileNameTutorial(fileName);
				}

				CommonFunction.SaveImageToResource(image.texture, fileName);
			}
			image.Dispose();
		}
		else
		{
			tut.imageTexture = texture2D;
		}

		countImage++;
		setDot(countImage);
		// The first finished image shows the list at once and starts loading the rest; the one
		// that brings countImage to the number of active entries sets isLoadDone and refreshes the
		// list with every item.
		if (countImage == 1)
		{
			displayData(listData);
			StartCoroutine(LoadAllImageFromResource(listData));
		}
		else if(countImage == listDataResult.Count)
		{
			isLoadDone = true;
			displayData(listData);	
		}
	}

	IEnumerator LoadAllImageFromResource(ArrayList listData)
	{
		// Starts at 1 because index 0 was added by the callback; each pass adds one item, so
		// listData[i] is the item just added. A 0.05 second wait separates the loads.
		for (int i = 1; i < listDataResult.Count; i++)
		{
			yield return new WaitForSeconds(0.05f);
			listData.Add (new Tutorial(listDataResult [i] ["id"].Value, listDataResult [i] ["image"].Value
				, listDataResult [i] ["active"].AsInt));
			
			StartCoroutine(LoadImage(listData, listData[i] as Tutorial));
		}
	}

	public void reloadData()
	{
		StopAllCoroutines();
		panelLoading.StartLoading();
		countImage = 0;
		resetDot();
		listDataResult.Clear();

		if (curState == TutState.Tut)
		{
			TitleTut.text = DefineLanguage.TutorialTitle[GlobalVariable.Instance.indexLanguage];

			// A complete earlier load is reused: all dots are rebuilt at once and no request is
			// made.
			if (listDataTut.Count > 0 && isLoadDone == true)
			{
				countImage = listDataTut.Count;
				setAllDot(countImage);
				displayData(listDataTut);
			}
			else
			{
				listDataTut.Clear();
				isLoadDone = false;
				initDataTut();
			}
		}
		else if (curState == TutState.Rule)
		{
			TitleTut.text = DefineLanguage.RuleTitle[GlobalVariable.Instance.indexLanguage];
			
			if (listDataRule.Count > 0 && isLoadDone == true)
			{
				countImage = listDataRule.Count;
				setAllDot(countImage);
				displayData(listDataRule);
			}
			else
			{
				listDataRule.Clear();
				isLoadDone = false;
				initDataTut();
			}
		}
	}

	void setAllDot(int numDot)
	{
		// Builds numDot dots under each row; only the first gets the sprite that setImageSelection
		// uses for the current page.
		for (int i = 0; i < numDot; i++)
		{
			DotTut.spriteName = "huongdan_chamxam";
			if (i == 0)
			{
				DotTut.spriteName = "huongdan_chamtrang";
			}
			UISprite topdot = Instantiate(DotTut) as UISprite;
			topdot.gameObject.transform.parent = TopDot.transform;

			UISprite bottomdot = Instantiate(DotTut) as UISprite;
			bottomdot.gameObject.transform.parent = BottomDot.transform;

			topdot.transform.localScale = new Vector3(1,1,1);
			bottomdot.transform.localScale = new Vector3(1,1,1);
		}
		TopDot.columns = numDot;
		TopDot.Reposition();

		BottomDot.columns = numDot;
		BottomDot.Reposition ();
	}

	void setDot(int numDot)
	{
		DotTut.spriteName = "huongdan_chamxam";
		if (numDot == 1)
		{
			DotTut.spriteName = "huongdan_chamtrang";
		}
		UISprite topdot = Instantiate(DotTut) as UISprite;
		topdot.gameObject.transform.parent = TopDot.transform;

		UISprite bottomdot = Instantiate(DotTut) as UISprite;
		bottomdot.gameObject.transform.parent = BottomDot.transform;
		
		topdot.transform.localScale = new Vector3(1,1,1);
		bottomdot.transform.localScale = new Vector3(1,1,1);
		TopDot.columns = numDot;
		TopDot.Reposition();
		
		BottomDot.columns = numDot;
		BottomDot.Reposition ();
	}

	void resetDot()
	{
		foreach (Transform v in TopDot.transform)
		{
			Destroy(v.gameObject);
		}
		
		foreach (Transform v in BottomDot.transform)
		{
			Destroy(v.gameObject);
		}
		previousIndex = 0;
	}

	void setImageSelection(int curIndex)
	{
		// Repeated centering on the same item does nothing.
		if(previousIndex == curIndex)
			return;
		
		// A dot may not exist yet while images are still loading; then the selection is left as it
		// is. An index out of range is caught below and the selection falls back to the first dot.
		if (TopDot.GetChildList().Count > curIndex)
		{
			try
			{
				if (previousIndex >= 0)
				{
					TopDot.GetComponentsInChildren<UISprite>() [previousIndex].spriteName = "huongdan_chamxam";
					BottomDot.GetComponentsInChildren<UISprite>() [previousIndex].spriteName = "huongdan_chamxam";
				}
				TopDot.GetComponentsInChildren<UISprite>() [curIndex].spriteName = "huongdan_chamtrang";
				BottomDot.GetComponentsInChildren<UISprite>() [curIndex].spriteName = "huongdan_chamtrang";
				previousIndex = curIndex;
			}
			catch (IndexOutOfRangeException e)
			{
				// Setting -1 skips clearing the old dot on the retry, which selects the first dot
				// unless that was the one requested.
				previousIndex = -1;
				if (curIndex != 0) setImageSelection(0);
				print(e.Message);
			}
		}
	}

	void callTutorial()
	{
		SoundManager.instance.PlayEfxClicked();
		if (curState != TutState.Tut)
		{
			curState = TutState.Tut;
			reloadData();
		}
	}

	void callRules()
	{
		SoundManager.instance.PlayEfxClicked();
		if (curState != TutState.Rule)
		{
			curState = TutState.Rule;
			reloadData();
		}
	}

	void DeleteFileNameTutorial(string fileName)
	{
		string tutorialList = PlayerPrefs.GetString("TutorialImg");
		// Names are stored ':'-terminated. Prefixing ':' lets the first entry match too: removing
		// b from a:b:c: gives :a:b:c:, then :a:c:, then a:c: after the first character is cut.
		tutorialList = (":" + tutorialList).Replace(":" + fileName + ":", ":").Substring(1);
		PlayerPrefs.SetString("TutorialImg", tutorialList);
	}

	void AddNewFileNameTutorial(string fileName)
	{
		string tutorialList = PlayerPrefs.GetString("TutorialImg");
		print(tutorialList);
		if (tutorialList.IndexOf(fileName) == -1)
		{
			tutorialList = tutorialList + fileName + ":";
			PlayerPrefs.SetString("TutorialImg", tutorialList);
		}
	}

	string CheckImageTutorialChange(string fileName)
	{
		string[] arrStr = fileName.Split(new char[]{'='});
		string tutorialList = PlayerPrefs.GetString("TutorialImg");
		if (tutorialList != string.Empty)
		{
			// Finds the first entry that starts with the id, then reads up to the next ':' to
			// get the stored name for that id.
			int index = (":" + tutorialList).IndexOf(":" + arrStr[0] + "=");
			if(index != -1)
			{
				string name = string.Empty;
				// For stored 3=Tutorial=old: and file name 3=Tutorial=new, the ':3=' match is at
				// 0, the loop reads 3=Tutorial=old, and since it differs that name is returned.
				for(int i = index; i < tutorialList.Length; i ++)
				{
					if(tutorialList[i] == ':')
						break;
					name += tutorialList[i];
				}
				if(fileName.Equals(name) == false)
				{
					return name;
				}
				return string.Empty;
			}	
		}
		return string.Empty;
	}
}
