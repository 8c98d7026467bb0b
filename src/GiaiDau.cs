/*
 * Shows a tournament screen. On start it fetches the tournament list and the rules through
 * PoolAPI, then builds one ItemGiaiDau row per entry, from which the player can view details,
 * register, or open the list of registered users. Registration uses a confirm panel: DKGiaiDau
 * stores the chosen id and DongYButton sends it through ShareNetWork.centersenddata. Messenger
 * callbacks for money updates and registration results only store text and set flags; Update turns
 * those flags into label changes and notifications. currPanel records which panel is showing, so
 * BackButton either leaves the scene or returns to the list.
 */
using UnityEngine;
using System.Collections; 
using SimpleJSON;
using System;
using socketplugin;

/// <summary>
/// Awake registers this object as the messenger's money and tournament listener, which is how the
/// callbacks in the TOURNAMENT region get called.
/// </summary>
public class GiaiDau : MonoBehaviour,updatemoneyslotmenuListener,tournamentListener
{
	enum PanelType
	{
		GiaiDau,
		DSDK
	}
	
	private PoolAPI poolAPI;
	public GameObject panelGiaiDau;
	public GameObject panelDS;
	public GameObject panelCFirm;
	public GameObject tempGDItem;
	public GameObject tempXHItem;
	public PanelOpenInfo openInfo;
	public UILabel labelDangKy;
	public UILabel moneyLabel;
	public PanelLoading panelLoading;
	
	/// <summary>
	/// Starts at the enum default, GiaiDau, so the first Back press leaves the scene.
	/// </summary>
	private PanelType currPanel;
	/// <summary>
	/// Set once the scene change starts, so later Escape presses in Update don't call BackButton
	/// again.
	/// </summary>
	private bool isBack;
	private string title = string.Empty;
	private string content = string.Empty;
	private long createTime;
	
	/// <summary>
	/// Each flag is set by a listener callback and cleared by Update before it acts, so one
	/// callback gives at most one refresh or notification.
	/// </summary>
	private bool isMoney;
	private bool isTourReg;
	private string messTourReg;
	private bool isExcept;
	private string messex;
	/// <summary>
	/// -1 means no tournament is chosen, and DongYButton then sends nothing.
	/// </summary>
	private int tourregId = -1;

	void Awake()
	{
		ShareNetWork.session.itsMessenger.setUpdateMoneySlotMenu(this);
		ShareNetWork.session.itsMessenger.setTournamentListener(this);
		this.poolAPI = FindObjectOfType<PoolAPI>();
		moneyLabel.text = CommonFunction.FormatMoney(ShareNetWork.player.money);
	}
	
	/// <summary>
	/// Only OnDoneTourNameList stops the loading indicator; the rules request doesn't touch it.
	/// </summary>
	void Start () 
	{
		this.panelLoading.StartLoading();
		this.poolAPI.ExecuteGetTournamentList(new Action<ArrayList>(this.OnDoneTourNameList), 0);
		this.poolAPI.ExecuteGetTournamentRule(new Action<ArrayList>(this.OnDoneTourNameRule), 0);
	}
	
	/// <summary>
	/// Reads only the first element, so the result must hold at least one node. "timesend" is read
	/// as a double and truncated to long, and the stored text is shown later by TheLeButton.
	/// </summary>
	private void OnDoneTourNameRule(ArrayList result)
	{
		JSONNode data = result[0] as JSONNode;
		this.title = data["title"].Value;
		this.content = data["content"].Value;
		this.createTime = (long)data["timesend"].AsDouble;
	}
	
	/// <summary>
	/// Rebuilds the list from scratch, so calling it again from BackButton doesn't duplicate rows.
	/// </summary>
	private void OnDoneTourNameList(ArrayList result)
	{
		Transform trans = this.panelGiaiDau.transform.Find("Grid").GetChild(0);
		for(int i = trans.childCount - 1; i >= 0; i--)
		{
			Transform child = trans.GetChild(i);
			// Detaching before Destroy takes the child out of the table right away; Destroy only
			// takes effect at the end of the frame, so Reposition would otherwise still count it.
			child.parent = null;
			Destroy(child.gameObject);
		}
		for(int i = 0; i < result.Count; i++)
		{
			JSONNode data = result[i] as JSONNode;
			// Each row keeps its tournament's id, fee and texts for its own buttons, and shares
			// this screen's openInfo panel.
			GameObject itemGo = Instantiate(this.tempGDItem) as GameObject;
			ItemGiaiDau item = itemGo.GetComponent<ItemGiaiDau>();
			item.id = data["id"].AsInt;
			item.title = data["title"].Value;
			item.content = data["content"].Value;
			item.nameI = data["name"].Value;
			item.chargeFee = (long)data["chargefee"].AsDouble;
			item.openInfo = this.openInfo;
			item.mailTime = (long)data["mailtime"].AsDouble;
			itemGo.transform.GetChild(0).GetComponent<UILabel>().text = data["name"].Value;
			itemGo.transform.GetChild(1).GetComponent<UILabel>().text = data["note"].Value;
			// Shows current over maximum players, for example "12/32".
			itemGo.transform.GetChild(2).GetComponent<UILabel>().text = data["curplayer"].Value + "/" + data["maxplayer"].Value;
			itemGo.transform.parent = trans;
			itemGo.transform.localScale = Vector3.one;
		}
		// Lays the rows out again and scrolls back to the top once all rows are added.
		trans.GetComponent<UITable>().Reposition();
		trans.parent.GetComponent<UIScrollView>().ResetPosition();
		this.panelLoading.StopLoad();
	}
	
	void Update () 
	{
		if(Input.GetKeyDown(KeyCode.Escape) && !isBack)
		{
			BackButton();
		}
		if(this.isMoney){
			this.isMoney = false;
			moneyLabel.text = CommonFunction.FormatMoney(ShareNetWork.player.money);
		}
		if(this.isTourReg){
			this.isTourReg = false;
			// NotiMessage is looked up each time it's needed rather than kept as a field.
			FindObjectOfType<NotiMessage>().ShowNotification(this.messTourReg);
		}
		if(this.isExcept){
			this.isExcept = false;
			FindObjectOfType<NotiMessage>().ShowNotification(this.messex);
		}
	}
	
	public void BackButton()
	{
		// From the tournament list, this changes the scene to MenuGame with a 0.5/0.2 fade; from
		// the registered-users list it only switches panels.
		if (this.currPanel == PanelType.GiaiDau)
		{
			this.isBack = true;
			SoundManager.instance.PlayEfxChangeScene();
			NavgatorScreen.BackScreen();
			AutoFade.LoadLevel("MenuGame", 0.5f, 0.2f, Color.clear);
		}else{
			this.currPanel = PanelType.GiaiDau;
			this.panelDS.SetActive(false);
			this.panelGiaiDau.SetActive(true);
			// The list is requested again on return, so the rows show fresh data.
			this.poolAPI.ExecuteGetTournamentList(new Action<ArrayList>(this.OnDoneTourNameList), 0);
		}
	}
	
	public void ShopGoldButton()
	{
		SoundManager.instance.PlayEfxChangeScene();
		NavgatorScreen.AddScreen(38);
		NavgatorScreen.AddScreen(10);
		AutoFade.LoadLevel("Shop", 0.5f, 0.2f, Color.clear);
	}
	
	/// <summary>
	/// Shows the rules fetched in Start; if they haven't arrived yet, empty strings and a zero time
	/// are shown.
	/// </summary>
	public void TheLeButton()
	{
		this.openInfo.title = this.title;
		this.openInfo.content = this.content;
		this.openInfo.createTime = this.createTime;
		this.openInfo.setItem();
	}
	
	public void HuyDKButton()
	{
		this.panelCFirm.SetActive(false);
	}
	
	/// <summary>
	/// Hides the confirm panel first, then sends only if DKGiaiDau stored an id. Resetting it to -1
	/// stops a second confirm from sending again. The answer comes back through donetournamentreg
	/// or exceptiontournamentreg.
	/// </summary>
	public void DongYButton()
	{
		this.panelCFirm.SetActive(false);
		if(this.tourregId == -1)
			return;
		ShareNetWork.centersenddata.calltournamentreg(this.tourregId);
		this.tourregId = -1;
	}
	
	/// <summary>
	/// Called from ItemGiaiDau.ButtonDK. Content is the row's tournament name, and the fee is
	/// formatted into the label before the panel opens.
	/// </summary>
	public void DKGiaiDau(int id, string content, long chargeFee)
	{
		this.tourregId = id;
		this.labelDangKy.text = String.Format("Phí đăng ký {0} : {1} xu",content, CommonFunction.FormatMoney(chargeFee));
		this.panelCFirm.SetActive(true);
	}
	
	/// <summary>
	/// DoneLoadDataRank ends the loading once the list has filled.
	/// </summary>
	public void ShowListUserReg(int id)
	{
		this.currPanel = PanelType.DSDK;
		this.panelGiaiDau.SetActive(false);
		this.panelDS.SetActive(true);
		this.panelLoading.StartLoading();
		this.poolAPI.ExecuteGetTournamentUserReg(new Action<ArrayList>(this.OnTourUserReg), id);

	}
	/// <summary>
	/// Hands the raw result to the InfiniteListPopulator in rank mode, which calls DoneLoadDataRank
	/// when its items are built.
	/// </summary>
	private void OnTourUserReg(ArrayList result)
	{
		InfiniteListPopulator list = this.panelDS.transform.Find("Grid").GetComponent<InfiniteListPopulator>();
		list.listItemsScrollView = result;
		list.shopObj = gameObject;
		list.scrollViewType = InfiniteListPopulator.ScrollViewType.Rank;
		list.onDoneLoadData = new InfiniteListPopulator.OnDoneLoadData(this.DoneLoadDataRank);
		list.StartDemo();
	}
	
	private void DoneLoadDataRank()
	{
		Transform tran = this.panelDS.transform.Find("Grid").GetChild(0);
		tran.GetComponent<UITable>().Reposition();
		tran.parent.GetComponent<UIScrollView>().ResetPosition();
		this.panelLoading.StopLoad();
	}
	
	#region TOURNAMENT
	
	public void updatemoney()
	{
		this.isMoney = true;
	}
	
	/// <summary>
	/// The server's text is shown on the next Update whatever coderesult is.
	/// </summary>
	public void donetournamentreg(int tournamentid,long moneyplayer, int coderesult, string strresult)
	{
		this.messTourReg = strresult;
		this.isTourReg = true;
	}
	
	public void exceptiontournamentreg(string message)
	{
		this.messex = message;
		this.isExcept = true;
	}
	#endregion
}
