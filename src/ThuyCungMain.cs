/*
 * Runs the slot screen: it registers as the socket listener, loads bet levels from the slot config
 * and lets the player choose lines and a bet. StartSpin checks money, starts the reels one by one,
 * then sends the spin request. Server callbacks only store data and raise flags, which Update acts
 * on each frame. A result is applied no sooner than 3 seconds into a spin: doStopSpin sets the
 * icons, stops the reels, lights winning lines and passes the win to ThuyCungKetQuaThuong. A
 * 15-second timeout or a server exception instead stops the reels and turns auto-spin off.
 */
using UnityEngine;
using System.Collections;
using System;
using socketplugin;
using System.Collections.Generic;
using SimpleJSON;

public class ThuyCungMain : MonoBehaviour, slot77777Listener {
	
	public ThuyCungLine[] ThuyCungLines;
	public UISprite[] ThuyCungIcons;
	public string[] AllIcons;
	/// <summary>
	/// One byte per line, 1 meaning selected, indexed by line number minus 1. All 20 start
	/// selected, and the array is passed with each spin request.
	/// </summary>
	private byte[] _selectedDot = {1,1,1,1,1,1,1,1,1,1,1,1,1,1,1,1,1,1,1,1}; 
	private byte[] ketqua = new byte[35];
	public ThuyCungDot[] AllDots;
	public UISprite spriteTuDong;
	public ThuyCungPanelLines panelLines;
	public UILabel MucDat;
	public UILabel TongDat;
	public UILabel VuaThang;
	public Transform DuongNoi;
	public GameObject PanelLS;
	public GameObject PanelXH;
	public ThuyCungDaoVang PanelDaoVang;
	public ThuyCungKetQuaThuong PanelKetQuaThuong;
	public NotiMessage panelNoti;
	
	private float _spinDelay = 0.25f;
	/// <summary>
	/// Seconds passed to the result panel as its show duration.
	/// </summary>
	private float _timeWaitAutoSpin = 6;
	
	/// <summary>
	/// Bet levels from the slot config; currentMucDat indexes it and wraps in ChangeMucDat.
	/// </summary>
	public int[] listMucDat {set;get;} = new int[1];
	private bool isSpinning = false;
	private bool isAutoSpin = false;
	public int currentMucDat = 0;
	public UILabel playerGold;
	public UILabel huGold;
	public UILabel freeSpinLabel;
	/// <summary>
	/// Set from server callbacks; checkMoney subtracts it from the selected line count.
	/// </summary>
	private int freeSpinCount =0;
	
	private long prevWin = 0;
	public ThuyCungSound soundMng;
	public UILabel numLines;
	
	private bool isSound = true;
	private bool isMusic = true;
	
	public GameObject panelSetting;
	public UISprite soundSlide;
	public GameObject panelGiaiThuong;
	private int coderesult = -1;
	public JSONNode UIData;

	void Awake()
	{
		// Registers for the callbacks below before any request is made.
		ActiveSlot77777 ();
		
		for(int i = 0; i< ThuyCungIcons.Length; i++)
		{
			ThuyCungIcons[i].spriteName = AllIcons[UnityEngine.Random.Range(0, AllIcons.Length)];
		}
		ExecuteSlotConfig();
		ShowDots();
		UpdatePlayerGold(ShareNetWork.player.money);
		numLines.text = checkNumSelectDot() + "";
		setPrevWin(prevWin);
		// Polls the jackpot every 15 seconds after a 1-second delay.
		InvokeRepeating("RepeatQuy", 1, 15);
		spriteTuDong.spriteName = "20";
		spriteTuDong.transform.parent.GetChild(1).GetComponent<UILabel>().text = "TỰ ĐỘNG";
		
		//tường thông
		InvokeRepeating("CallSideNoti", 0 , 60);
	}

	private byte unit;

	private void ActiveSlot77777()
	{
		ShareNetWork.session.itsMessenger.setSlot77777Listener (this);
	}

	private void setPrevWin(long prev)
	{
		VuaThang.text = CommonFunction.ToShortString(prev);
	}
	
	private void UpdateFreeSpinCount(int count)
	{
		freeSpinLabel.text = count + "";
	}
	
	public void UpdatePlayerGold(long gold)
	{
		playerGold.text = CommonFunction.FormatMoney(gold);
	}
	
	void UpdateHuGold(long gold)
	{
		huGold.text = CommonFunction.FormatMoney(gold);
	}

	bool checkMoney()
	{
		// Free spins are counted against lines: 20 lines with 5 free spins charge 15 lines, and 0
		// or fewer charged lines always passes.
		int numDots = checkNumSelectDot() - freeSpinCount;
		if(numDots > 0)
		{
			// Example: bet level 100 times 15 lines needs at least 1,500 money.
			long tienphaidat = listMucDat[currentMucDat]*numDots;
			if(ShareNetWork.player.money < tienphaidat)
				return false;
			else
				return true;
		}
		return true;
	}


	public void StartSpin()
	{
		// A second press while a spin is running is ignored.
		if(isSpinning)
		{
			return;
		}

		if(!checkMoney())
		{
			isAutoSpin = false;
			spriteTuDong.spriteName = "20";
			spriteTuDong.MakePixelPerfect();
			spriteTuDong.transform.parent.GetChild(1).GetComponent<UILabel>().text = "TỰ ĐỘNG";
			panelNoti.ShowNotification(DefineLanguage.MiniGameNotEnoughMoney1[GlobalVariable.Instance.indexLanguage]);
			return;
		}
		// Clears the last spin's result code, timer and error flag so none of them carries over.
		coderesult = -1;
		_timeSinceStartSpin = 0;
		isSpinning = true;
		isError = false;
		ResetScreen();
		soundMng.PlayStart(isSound);
		StartCoroutine(doStartSpin(_spinDelay));
	}
	
	IEnumerator doStartSpin(float delay)
	{
		for(int i = 0; i < ThuyCungLines.Length; i++)
		{
			ThuyCungLines[i].StartSpin();
			// Staggers the reel starts by _spinDelay; the request goes out only after the last
			// reel has started.
			yield return new WaitForSeconds(delay);
		}
		
		byte auto = (byte)(isAutoSpin ? 1 : 0);
		// The reply arrives in donepullslot77777 and is picked up by Update.
		ShareNetWork.centersenddata.callgiatslot77777((byte)currentMucDat, auto ,(byte)0, _selectedDot);
	}

	IEnumerator doStopSpin()
	{
		UpdateFreeSpinCount(freeSpinCount);
		soundMng.PlayWin(isSound);
		for(int i = 0; i < ThuyCungLines.Length; i++)
		{
			// Random icon changes stop first, so they cannot overwrite the result icons set next.
			ThuyCungLines[i].CancelRandom();
		}
		
		setSlotIcon(listCell);
		
		//Stop each line
		for(int i = 0; i < ThuyCungLines.Length; i++)
		{
			ThuyCungLines[i].StopSpin();
			yield return new WaitForSeconds(_spinDelay);
		}
		isSpinning = false;
		UpdatePlayerGold(newPlayerMoney);
		setSlotDuongNoi(listLines);
		// Total stake is recomputed from the current bet and lines; a win of at least 4 times it
		// gets the big-win banner.
		long lastTongDat = listMucDat[currentMucDat] * checkNumSelectDot();
		// A coderesult of 0 is passed as the jackpot flag.
		showKetQuaGiatSlotClient(slotWin, slotResult, coderesult == 0, lastTongDat, _timeWaitAutoSpin);
	}
	
	void setSlotIcon(int[] ketqua)
	{
		// Fewer than 15 cells leaves the icons unchanged; each cell value is an index into
		// AllIcons.
		if(ketqua.Length < 15)
			return;
		for(int i = 0; i < ketqua.Length; i++)
		{
			ThuyCungIcons[i].spriteName = AllIcons[ketqua[i]];
		}
	}
	
	void setSlotDuongNoi(int[] ketqua)
	{
		// Each of the 20 entries maps to the DuongNoi child at the same index: a value of 127
		// hides that line, and any other value shows it.
		if(ketqua.Length < 20)
			return;
		for(int i = 0; i < ketqua.Length; i++)
		{
			if(ketqua[i] == 127)
			{
				DuongNoi.GetChild(i).gameObject.SetActive(false);
			}
			else
			{
				DuongNoi.GetChild(i).gameObject.SetActive(true);
				if(ketqua[i] > 20) // tam dac biet
				{
					for(int j = 0; j < 20; j++)
					{
						// dotID is 1-based, so the dot for line index i has dotID i+1.
						if(AllDots[j].dotID - 1 == i) // tim vi tri dot de change
						{
							AllDots[j].ShowDot(2);
						}
					}
				}
			}
		}
	}
	
	void showKetQuaGiatSlotClient(long result, string desc, bool noHu, long lastTongDat, float timeWait)
	{
		if(result == 0)
			soundMng.PlayFailure(isSound);
		else
			soundMng.PlayVictory(isSound);
		prevWin = result;
		setPrevWin(prevWin);
		// On a loss, auto-spin retries after 2 seconds; on a win, the screen reset and the next
		// spin wait for the duration the result panel returns.
		if(result == 0)
		{
			if(isAutoSpin)
			{
				Invoke("StartSpin", 2f);
			}
		}
		else
		{
			float showingDuration = PanelKetQuaThuong.ShowKetQuaThuong(desc, result, noHu, lastTongDat, timeWait);
			Invoke("ResetScreen", showingDuration);
			if(isAutoSpin)
			{
				Invoke("StartSpin", showingDuration);
			}
		}
	}
	
	void SetAutoSpin()
	{
		SoundManager.instance.PlayEfxClicked();
		if(isAutoSpin)
		{
			isAutoSpin = false;
			// Drops an auto-spin already scheduled by a result.
			CancelInvoke("StartSpin");
			spriteTuDong.spriteName = "20";
			spriteTuDong.transform.parent.GetChild(1).GetComponent<UILabel>().text = "TỰ ĐỘNG";
		}
		else
		{
			isAutoSpin = true;
			spriteTuDong.spriteName = "12";
			spriteTuDong.transform.parent.GetChild(1).GetComponent<UILabel>().text = "TẮT\nTỰ ĐỘNG";
			// With too little money auto stays on, but nothing starts until a spin is triggered
			// again.
			if(checkMoney())
			{
				StartSpin();
			}
		}
		spriteTuDong.MakePixelPerfect();
	}
	
	public void OpenSelectLine()
	{
		SoundManager.instance.PlayEfxClicked();
		panelLines.gameObject.SetActive(true);
		panelLines.ShowItems(_selectedDot);
	}
	
	void CloseSelectLine()
	{
		SoundManager.instance.PlayEfxClicked();
		panelLines.gameObject.SetActive(false);
		panelLines.HideItems();
		if(checkNumSelectDot() == 0)
		{
			SelectDot(1, 1);
		}
	}
	
	public void SelectDot(int connectedID, int state)
	{
		for(int i = 0; i< AllDots.Length; i++)
		{
			if(AllDots[i].dotID == connectedID)
			{
				AllDots[i].ShowDot(state);
			}
		}
		_selectedDot[connectedID-1] =(byte) state;
		numLines.text = checkNumSelectDot() + "";
		// Refreshes the bet and total labels, e.g. bet 100 with 9 lines shows a total of 900.
		ShowLabel(listMucDat[currentMucDat], listMucDat[currentMucDat] * checkNumSelectDot());
	}
	
	int checkNumSelectDot()
	{
		int numDots = 0;
		for(int i = 0; i< _selectedDot.Length; i++)
		{
			if(_selectedDot[i] == 1)
				numDots++;
		}
		return numDots;
	}
	
	void ShowDots()
	{
		for(int i = 0; i< AllDots.Length; i++)
		{
			AllDots[i].ShowDot(_selectedDot[AllDots[i].dotID-1]);
		}
	}
	
	public void ChangeMucDat()
	{
		SoundManager.instance.PlayEfxClicked();
		currentMucDat++;
		// Wraps back to the first bet level after the last.
		if(currentMucDat >= listMucDat.Length)
		{
			currentMucDat = 0;
		}
		ShowLabel(listMucDat[currentMucDat], listMucDat[currentMucDat] * checkNumSelectDot());
		// Asks for the jackpot at the new bet level right away instead of waiting for the
		// 15-second poll.
		RepeatQuy();
	}

	void ShowLabel(int mucdat, int tongdat)
	{
		MucDat.text = CommonFunction.ToShortString(mucdat);
		TongDat.text = CommonFunction.ToShortString(tongdat);
	}
	
	public void ShowLS()
	{
		SoundManager.instance.PlayEfxClicked();
		PanelLS.SetActive(true);
	}
	
	void HideLS()
	{
		SoundManager.instance.PlayEfxClicked();
		PanelLS.SetActive(false);
	}
	
	public void ShowXH()
	{
		SoundManager.instance.PlayEfxClicked();
		PanelXH.SetActive(true);
	}
	
	void HideXH()
	{
		SoundManager.instance.PlayEfxClicked();
		PanelXH.SetActive(false);
	}
	
	public void ShowCaiDat()
	{
		SoundManager.instance.PlayEfxClicked();
		panelSetting.SetActive(true);
		isSound = SoundManager.instance.IsSoundOn;
		if(isSound)
		{
			soundSlide.spriteName = "2";
		}
		else
		{
			soundSlide.spriteName = "3";
		}
	}
	
	public void HideCaiDat()
	{
		SoundManager.instance.PlayEfxClicked();
		panelSetting.SetActive(false);
	}
	
	void ShowHoiCham()
	{
		SoundManager.instance.PlayEfxClicked();
		panelGiaiThuong.SetActive(true);
	}
	
	void HideHoiCham()
	{
		SoundManager.instance.PlayEfxClicked();
		panelGiaiThuong.SetActive(false);
	}
	
	public void BackButton()
	{
		SoundManager.instance.PlayEfxChangeScene();
		AutoFade.LoadLevel("MenuGame", 0.5f, 0.2f, Color.clear);
	}
	
	public void OpenDaoVang()
	{
		SoundManager.instance.PlayEfxClicked();
		PanelDaoVang.Show();
	}
	
	void ResetScreen()
	{
		// Restores each dot from _selectedDot, clearing state-2 marks, and hides the DuongNoi
		// child at the same index, so DuongNoi needs at least as many children as AllDots.
		for(int i = 0; i< AllDots.Length; i++)
		{
			AllDots[i].ShowDot(_selectedDot[AllDots[i].dotID-1]);
			DuongNoi.GetChild(i).gameObject.SetActive(false);
		}
	}
	
	void ExecuteSlotConfig()
	{
		PoolAPI poolAPI =  FindObjectOfType<PoolAPI>();
		poolAPI.ExecuteSlotConfig(OnDoneLoadSlotConfig, OnDoneLoadSlotConfig);
	}
	
	
	public void OnDoneLoadSlotConfig(ArrayList result)
	{
		// An empty result leaves listMucDat at its single default entry of 0.
		if(result.Count > 0)
		{		
			UIData = JSONNode.Parse(result[0].ToString());
			InitMucDat(UIData);
		}
	}
	
	void InitMucDat(JSONNode data)
	{
		JSONNode JMuoiCHaSlot = new JSONNode();
		for(int i = 0; i<data.Count; i++)
		{
			// Only the entry whose id is this game's id is used; its first setting's betGold list
			// becomes the bet levels.
			if(data[i]["id"].AsInt == (int)GAMEID.THUY_CUNG ) //id la gameid
			{
				JMuoiCHaSlot = data[i]["setting"][0]["betGold"];
			}
		}
		
		listMucDat = new int[JMuoiCHaSlot.Count];
		for(int i = 0; i< JMuoiCHaSlot.Count; i++)
		{
			listMucDat[i] = JMuoiCHaSlot[i]["value"].AsInt;
		}
		ShowLabel(listMucDat[currentMucDat], listMucDat[currentMucDat] * checkNumSelectDot());
	}
	
	
	void RepeatQuy()
	{
		// The reply arrives in donegetjackpotslot77777.
		ShareNetWork.centersenddata.callgetjackpot77777((byte)currentMucDat, (byte)0);
	}

	private float _timeSinceStartSpin;
	private int[] listCell;
	private int[] listLines;
	private long slotWin;
	private string slotResult;
	private long newPlayerMoney;
	private long jackpotHu;
	private int daoVangCount;

	/// <summary>
	/// Only stores the spin result and raises isDonePullSlot; Update applies it.
	/// </summary>
	public void donepullslot77777 (long idsession, int[] listlinesv, int[] listcellsv, long slotwinsv, long moneyplayer, int betcointype, int cointype, int coderesult, string strresultsv, int minerwin, int minerplayer, int slotfreewin, int slotfreeplayer)
	{
		listLines = listlinesv;
		listCell = listcellsv;
		slotWin = slotwinsv;
		slotResult = strresultsv;
		newPlayerMoney = moneyplayer;
		freeSpinCount = slotfreeplayer;
		daoVangCount = minerplayer;
		this.coderesult = coderesult;
		isDonePullSlot = true;
	}

	private bool isDonePullSlot = false;
	private bool isDoneGetJackPot = false;
	
	/// <summary>
	/// Stores the jackpot, free-spin and miner counts for Update to show.
	/// </summary>
	public void donegetjackpotslot77777 (long jackport, int betcointype, int cointype, int minerplayer, int slotfreeplayer)
	{
		jackpotHu = jackport;
		freeSpinCount = slotfreeplayer;
		daoVangCount = minerplayer;
		isDoneGetJackPot = true;
	}

	private bool isExceptionSlot = false;
	private string serverMessage = string.Empty;
	public void exceptionpullslot77777 (string message)
	{
		serverMessage = message;
		isExceptionSlot = true;
	}

	private bool isDoneMiner = false;
	/// <summary>
	/// Passes the prize list and turns to PanelDaoVang and flags Update to refresh money.
	/// </summary>
	public void doneminer77777 (int istatus, int[] lstAwards, int maxmoney, int minerplayer, long moneyplayer)
	{
		PanelDaoVang.listPrize = lstAwards;
		PanelDaoVang.turns = minerplayer;
		newPlayerMoney = moneyplayer;
		isDoneMiner = true;
	}

	private bool isError = false;
	void Update()
	{
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			BackButton();
		}
		if(isSpinning)
		{
			_timeSinceStartSpin+=Time.deltaTime;

			// With no result within 15 seconds, it stops the reels, turns auto-spin off and marks
			// the spin as failed.
			if(_timeSinceStartSpin > 15)
			{
				for(int i = 0; i < ThuyCungLines.Length; i++)
				{
					ThuyCungLines[i].StopSpin();
					ThuyCungLines[i].CancelRandom();
				}
				
				isAutoSpin = false;
				spriteTuDong.spriteName = "20";
				spriteTuDong.MakePixelPerfect();
				spriteTuDong.transform.parent.GetChild(1).GetComponent<UILabel>().text = "TỰ ĐỘNG";
				
				isSpinning = false;
				isError = true;
				
				panelNoti.ShowNotification(DefineLanguage.LoginDisconnect[GlobalVariable.Instance.indexLanguage]);
			}
		}
		
		// Waits for both a result and at least 3 seconds of spinning, so a reply after 1 second is
		// held for 2 more; a result arriving after a timeout is dropped.
		if(isDonePullSlot && _timeSinceStartSpin > 3)
		{
			isDonePullSlot = false;
			if(!isError)
			{
				StartCoroutine(doStopSpin());
			}
		}
		
		if(isDoneGetJackPot)
		{
			isDoneGetJackPot = false;
			UpdateHuGold(jackpotHu);
			UpdateFreeSpinCount(freeSpinCount);
			PanelDaoVang.SetLuotChoi(daoVangCount);
		}
		
		// A server exception stops the spin the same way as the timeout, but shows the server's
		// message.
		if(isExceptionSlot)
		{
			isExceptionSlot = false;
			
			for(int i = 0; i < ThuyCungLines.Length; i++)
			{
				ThuyCungLines[i].StopSpin();
				ThuyCungLines[i].CancelRandom();
			}
			
			isAutoSpin = false;
			spriteTuDong.spriteName = "20";
			spriteTuDong.MakePixelPerfect();
			spriteTuDong.transform.parent.GetChild(1).GetComponent<UILabel>().text = "TỰ ĐỘNG";
			isSpinning = false;
			panelNoti.ShowNotification(serverMessage);
		}
		
		if(isDoneMiner)
		{
			isDoneMiner = false;
			UpdatePlayerGold(newPlayerMoney);
			PanelDaoVang.DoneMiner();
		}
	}
	
	public bool ClickSound(GameObject item)
	{
		UISprite btn = item.GetComponent<UISprite>();
		if(isSound)
		{
			btn.spriteName = "3";
			isSound = false;
			// Mutes the shared SoundManager and also gates this screen's effects through isSound.
			SoundManager.instance.Mute(true);
		}
		else
		{
			btn.spriteName = "2";
			isSound = true;
			SoundManager.instance.Mute(false);
		}
		btn.MakePixelPerfect();
		return isSound;
	}

	public bool ClickMusic(GameObject item)
	{
		UISprite btn = item.GetComponent<UISprite>();
		if(isMusic)
		{
			btn.spriteName = "3";
			isMusic = false;
		}
		else
		{
			btn.spriteName = "2";
			isMusic = true;
		}
		btn.MakePixelPerfect();
		// Music state is kept only here and applied straight to the music source.
		soundMng.PlayMusic(isMusic);
		
		return isMusic;
	}

	public void MainCallDaoVang (byte id)
	{
		ShareNetWork.centersenddata.calldaovang77777 ((byte)this.currentMucDat, 0, id);
	}
	
	//tường thông
	void CallSideNoti()
	{
		PoolAPI poolAPI =  FindObjectOfType<PoolAPI>();
		poolAPI.ExecuteHuXuThongBao(DoneSideNoti, ShareNetWork.player.userid, (int)GAMEID.THUY_CUNG);
	}
	
	void DoneSideNoti(ArrayList list)
	{
		string sideNoti = string.Empty;
		for(int i = 0; i< list.Count; i++)
		{
			JSONNode n = JSONNode.Parse (list [i].ToString ());		
			string title = n["title"].Value;
			string content = n["content"].Value;
			// Each entry adds its title inside an NGUI colour tag, then its content, with a blank
			// line between entries.
			sideNoti += string.Format("[fffa00]{0}[-]\n{1}\n\n", title, content);
		}
		
		lbSide.text = sideNoti;
		// Scrolls the side panel back to its start after the text changes.
		lbSide.transform.parent.GetComponent<UIScrollView>().ResetPosition();
	}
	
	public UILabel lbSide;
}
