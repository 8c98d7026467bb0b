/*
 * Runs the client side of the six-symbol dice betting round. It keeps one DataBauCua as the shared
 * model and broadcasts it through PostEvent so the UI can redraw. The server talks to it through
 * the listener callbacks, which only store values and raise flags; Update then does the UI work on
 * the next frame. Bets for three stake tiers sit in 18-slot arrays, with slot = tier * 6 + symbol.
 * Chips build unconfirmed stakes, XacNhan sends them, and the next full state message turns them
 * into confirmed stakes that repeat and double reuse.
 */
using System.Collections;
using Observer;
using socketplugin;
using SimpleJSON;
using UnityEngine;

public class GameControlBauCua : MonoBehaviour, baucuatomListener {
	public enum StateGame {
		PutMoney,
		Wait1,
		Wait2,
		Result,
		Reset,
	}

	/// <summary>
	/// Static, so every instance shares it and any script can read it without a reference.
	/// </summary>
	public static bool isXucSacEffect = true;
	/// <summary>
	/// Zero-based symbol index of each of the three dice in the last result. ConvertResult writes
	/// it only while status is 0.
	/// </summary>
	public static int[] dice = new int[] {6, 6, 6};
			
	/// <summary>
	/// Set by LoopingTime on countdown edges and by DetectState after each full state sync.
	/// </summary>
	public StateGame state;
	
	private DataBauCua data;
	private MiniGameManager MManager;

	private HelpMiniGame helpMiniGame;

	/// <summary>
	/// datLai allows one repeat of the last confirmed bet per round, and gapThep records that a
	/// repeat was just accepted. The other two are frame flags: upUI asks Update for DetectState
	/// and a redraw, and getHis asks it to publish history.
	/// </summary>
	private bool datLai, gapThep, upUI, getHis;
	/// <summary>
	/// putMoney shows the bet-accepted message; upMoney republishes the per-symbol totals after a
	/// ping.
	/// </summary>
	private bool putMoney, upMoney;
	private string notice;

	private void Awake() {
		ShareNetWork.session.itsMessenger.setBauCuaTomListener(this);
		helpMiniGame = FindObjectOfType<HelpMiniGame>();
	}

	/// <summary>
	/// The stake tiers load asynchronously. Until SetMucCuoc runs, modeLabel keeps whatever
	/// DataBauCua starts with.
	/// </summary>
	private void Start() {
		data = new DataBauCua();
		MManager = FindObjectOfType<MiniGameManager>();
		PoolAPI pool = FindObjectOfType<PoolAPI>();
		// The same handler serves both the cached and the fresh reply, so tiers can be set twice.
		pool.ExecuteSlotConfig(OnDoneLoadBauCuaTomCa, OnDoneLoadBauCuaTomCa);
		data.modeMoneyPut = 0;
		datLai = true;
		gapThep = false;
	}

	/// <summary>
	/// Inside this method the local JSON node named data hides the model field. It searches for the
	/// config entry whose id is 7, which is the same id passed to the log and top queries, and
	/// reads its first setting's betGold values. AsInt truncates each value to int before it is
	/// stored as long. If no entry matches, or the list is empty, nothing changes.
	/// </summary>
	private void OnDoneLoadBauCuaTomCa(ArrayList result) {
		if (result.Count > 0) {
			JSONNode data = JSONNode.Parse(result[0].ToString());
			JSONNode muccuoc = new JSONNode();
			for (int i = 0; i < data.Count; i++) {
				if (data[i]["id"].AsInt == 7) {
					muccuoc = data[i]["setting"][0]["betGold"];
					long[] l = new long[muccuoc.Count];
					for (int j = 0; j < muccuoc.Count; j++) {
						l[j] = muccuoc[j]["value"].AsInt;
					}
					SetMucCuoc(l);
					return;
				}
			}
		}
	}

	/// <summary>
	/// Assumes at least three bet values, one per tier, or the loop throws. Extra values are
	/// ignored.
	/// </summary>
	private void SetMucCuoc(long[] l) {
		for (int i = 0; i < 3; i++) {
			data.modeLabel[i] = l[i];
		}
		this.PostEvent(EventID.BauCua_OnUpDateUI, data);
	}

	private void OnEnable() {
		InvokeRepeating("LoopingTime", 0, 1);
		InvokeRepeating("LoopingRealVar", 0, 2);
		// Asks for the state of the current tier shortly after enabling, not at once.
		Invoke("DelayEnable", 0.2f);
	}

	private void DelayEnable() {
		ShareNetWork.centersenddata.callrequestbaucuatom((byte)data.modeMoney);
	}

	private void OnDisable() {
		CancelInvoke("LoopingTime");
		CancelInvoke("LoopingRealVar");
	}

	/// <summary>
	/// Runs once a second as a local countdown between server messages. status 0 is the result
	/// phase, 1 the reset phase and 2 betting. Each check uses the value from before this tick's
	/// decrement. For example, if timeFinis were 20, the result display would fire when time reads
	/// 17. In every phase, reaching 0 asks the server for fresh state.
	/// </summary>
	private void LoopingTime() {
		switch (data.status) {
			case 0:
				if (data.time == data.timeFinis - 3) {
					state = StateGame.Result;
					this.PostEvent(EventID.BauCua_OnResultDisplay, data);
				}

				if (data.time == 0) {
					ShareNetWork.centersenddata.callrequestbaucuatom((byte)data.modeMoney);
				}

				break;
			case 1:
				if (data.time == 0) {
					ShareNetWork.centersenddata.callrequestbaucuatom((byte)data.modeMoney);
					MManager.ShowMessage(DefineLanguage.MiniGameBauCuaPut[GlobalVariable.Instance.indexLanguage]);
				}

				break;
			case 2:
				// Exactly 5 seconds left closes betting. Repeat and double are re-enabled for the
				// next round, and the table is disabled.
				if (data.time == 5) {
					state = StateGame.Wait1;
					datLai = true;
					gapThep = false;
					this.PostEvent(EventID.BauCua_OnDisable, data);
					MManager.ShowMessage(DefineLanguage.MiniGameBauCuaTimeEnd[GlobalVariable.Instance.indexLanguage]);
				} else if (data.time == 0) {
					ShareNetWork.centersenddata.callrequestbaucuatom((byte)data.modeMoney);
				}
				break;
		}

		// The counter is clamped at 0, so it stays there until a server message sets a new time.
		if (data.time <= 0) {
			data.time = 0;
		} else {
			data.time--;
		}
		this.PostEvent(EventID.BauCua_OnUpdateTime, data);
	}

	/// <summary>
	/// Runs every 2 seconds. The reply arrives in donepingrequest and only refreshes online counts
	/// and totals.
	/// </summary>
	private void LoopingRealVar() {
		ShareNetWork.centersenddata.callpingbaucuatom((byte)data.modeMoney);
	}

	/// <summary>
	/// Changing tier requests that tier's full state at once, so its own countdown, totals and bets
	/// replace the old ones.
	/// </summary>
	public void ClickM1() {
		data.modeMoney = 0;
		ShareNetWork.centersenddata.callrequestbaucuatom((byte)data.modeMoney);
	}

	public void ClickM2() {
		data.modeMoney = 1;
		ShareNetWork.centersenddata.callrequestbaucuatom((byte)data.modeMoney);
	}

	public void ClickM3() {
		data.modeMoney = 2;
		ShareNetWork.centersenddata.callrequestbaucuatom((byte)data.modeMoney);
	}

	/// <summary>
	/// Chip selectors: the index picks the 1, 5, 10, 50 or 100 multiplier in FindModeMoneyPut.
	/// </summary>
	public void ClickS1() {
		data.modeMoneyPut = 0;
	}

	public void ClickS2() {
		data.modeMoneyPut = 1;
	}

	public void ClickS3() {
		data.modeMoneyPut = 2;
	}

	public void ClickS4() {
		data.modeMoneyPut = 3;
	}

	public void ClickS5() {
		data.modeMoneyPut = 4;
	}

	public void Close() {
		gameObject.SetActive(false);
	}

	/// <summary>
	/// Turns status and time into a state and one UI event after a full sync. It is the snapshot
	/// counterpart of LoopingTime's edge checks. Within status 0, a time above timeFinis - 3 means
	/// the result is not yet shown.
	/// </summary>
	private void DetectState() {
		switch (data.status) {
				case 0:
					if (data.time > (data.timeFinis - 3)) {
						state = StateGame.Wait2;
						datLai = true;
						gapThep = false;
						this.PostEvent(EventID.BauCua_OnDisable2, data);
					} else if (data.time >= 0) {
						state = StateGame.Result;
						datLai = true;
						gapThep = false;
						this.PostEvent(EventID.BauCua_OnResultDisplay, data);

					}

					break;
				case 1:
					state = StateGame.Reset;
					datLai = true;
					gapThep = false;
					this.PostEvent(EventID.BauCua_OnReset, data);
					break;
				case 2:
					// Betting stays open only while at least 5 seconds remain, matching the point
					// where LoopingTime closes it.
					if (data.time >= 5) {
						state = StateGame.PutMoney;
						this.PostEvent(EventID.BauCua_OnBegin, data);
					} else if (data.time >= 0) {
						state = StateGame.Wait1;
						datLai = true;
						gapThep = false;
						this.PostEvent(EventID.BauCua_OnDisable, data);
						break;
					}

					break;
				}
	}
	
	/// <summary>
	/// Consumes the flags set by the network callbacks. Each flag is cleared after use, so each
	/// message produces one UI update.
	/// </summary>
	private void Update() {
		if (upMoney) {
			this.PostEvent(EventID.BauCua_OnUpdateMoney, data);
			upMoney = false;
		}

		if (getHis) {
			this.PostEvent(EventID.BauCua_OnDisplayCau, data);
			getHis = false;
		}
		if (putMoney) {
			MManager.ShowMessage(DefineLanguage.MiniGameBauCuaPutOk[GlobalVariable.Instance.indexLanguage]);
			putMoney = false;
		}

		// A refused bet was not taken, so the next sync must not count it as confirmed.
		if (notice != null) {
			MManager.ShowMessage(notice);
			notice = null;
			for (int i = 0; i < 18; i++) {
				data.ListMoneyGoldPutCheck[i] = data.ListMoneyGoldPut[i];
			}
		}

		if (upUI) {
			DetectState();
			this.PostEvent(EventID.BauCua_OnUpDateUI, data);
			upUI = false;
		}
	}

	/// <summary>
	/// Each symbol button maps to a fixed index 0 to 5 inside the tier's block of six slots.
	/// </summary>
	public void Put_Bo() {
		DetectMoneyPut(0);
		this.PostEvent(EventID.BauCua_OnUpDateUI, data);
	}


	public void Put_Ca() {
		DetectMoneyPut(1);
		this.PostEvent(EventID.BauCua_OnUpDateUI, data);
	}

	public void Put_Tom() {
		DetectMoneyPut(2);
		this.PostEvent(EventID.BauCua_OnUpDateUI, data);
	}

	public void Put_Bau() {
		DetectMoneyPut(3);
		this.PostEvent(EventID.BauCua_OnUpDateUI, data);
	}

	public void Put_Ga() {
		DetectMoneyPut(4);
		this.PostEvent(EventID.BauCua_OnUpDateUI, data);
	}

	public void Put_Cua() {
		DetectMoneyPut(5);
		this.PostEvent(EventID.BauCua_OnUpDateUI, data);
	}

	/// <summary>
	/// Picks the tier's block offset and unit value. Example: tier 1 with symbol 2 gives slot 8,
	/// priced from modeLabel[1]. An unexpected tier value adds nothing.
	/// </summary>
	private void DetectMoneyPut(int i) {
		switch (data.modeMoney) {
        case 0:
            FindModeMoneyPut(i, data.modeLabel[0]);
            break;
        case 1:
			FindModeMoneyPut(6 + i, data.modeLabel[1]);
            break;
        case 2:
			FindModeMoneyPut(12 + i, data.modeLabel[2]);
            break;
		}
	}

	/// <summary>
	/// Stake = chip multiplier × tier unit. Example: unit 100 with the third chip (index 2) gives
	/// 1000.
	/// </summary>
	private void FindModeMoneyPut(int i, long v) {
		switch (data.modeMoneyPut) {
			case 0:
				SubCheck(i, 1 * v);
				break;
			case 1:
				SubCheck(i, 5 * v);
				break;
			case 2:
				SubCheck(i, 10 * v);
				break;
			case 3:
				SubCheck(i, 50 * v);
				break;
			case 4:
				SubCheck(i, 100 * v);
				break;
		}
	}

	/// <summary>
	/// goldTMP holds the money still unplaced for the tier. A chip is added only if it fits, and it
	/// is deducted right away, so repeated clicks cannot go over the balance.
	/// </summary>
	private void SubCheck(int i, long v) {
		if (v > data.goldTMP[(int) data.modeMoney]) {
			MManager.ShowMessage(DefineLanguage.MiniGameNotEnoughMoney1[GlobalVariable.Instance.indexLanguage]);
		} else {
			data.ListMoneyGold[i] += v;
			data.goldTMP[(int) data.modeMoney] -= v;
		}
	}

	/// <summary>
	/// Repeats the last confirmed stakes (ListMoneyGoldPutTMP) for the current tier. It needs the
	/// flag still set and something to repeat. It is refused, and the flag cleared, if the tier
	/// already has unconfirmed or confirmed stakes this round. The copy is checked against gold,
	/// not goldTMP. On success the flag clears and gapThep opens doubling.
	/// </summary>
	public void DatLai() {
		if (datLai) {
			switch (data.modeMoney)
            {
				case 0:
                    if (CheckMoney(data.ListMoneyGoldPutTMP, 0, 6)) {
						// Any stake already on the table blocks a repeat, so a repeat never stacks
						// on top of other bets.
						if (CheckMoney(data.ListMoneyGold, 0, 6) || CheckMoney(data.ListMoneyGoldPut, 0, 6)) {
							MManager.ShowMessage(DefineLanguage.MiniGameBauCuaChiDL1[GlobalVariable.Instance.indexLanguage]);
							datLai = false;
						} else if (CalculatorMoney(data.ListMoneyGoldPutTMP, 0, 6) <= data.gold) {
							for (int i = 0; i < 6; i++) {
								data.ListMoneyGold[i] = data.ListMoneyGoldPutTMP[i];
							}
							this.PostEvent(EventID.BauCua_OnUpDateUI, data);
							MManager.ShowMessage(DefineLanguage.MiniGameBauCuaYeuCauXN[GlobalVariable.Instance.indexLanguage]);
							datLai = false;
							gapThep = true;
						} else {
							MManager.ShowMessage(DefineLanguage.MiniGameNotEnoughMoney1[GlobalVariable.Instance.indexLanguage]);
						}
					} else {
						MManager.ShowMessage(DefineLanguage.MiniGameBauCuaVanTruocChuaDat[GlobalVariable.Instance.indexLanguage]);
					}
                    break;
                case 1:
                    if (CheckMoney(data.ListMoneyGoldPutTMP, 6, 12)) {
						if (CheckMoney(data.ListMoneyGold, 6, 12) || CheckMoney(data.ListMoneyGoldPut, 6, 12)) {
							MManager.ShowMessage(DefineLanguage.MiniGameBauCuaChiDL1[GlobalVariable.Instance.indexLanguage]);
							datLai = false;
						} else if (CalculatorMoney(data.ListMoneyGoldPutTMP, 6, 12) <= data.gold) {
							for (int i = 6; i < 12; i++) {
								data.ListMoneyGold[i] = data.ListMoneyGoldPutTMP[i];
							}
							this.PostEvent(EventID.BauCua_OnUpDateUI, data);
							MManager.ShowMessage(DefineLanguage.MiniGameBauCuaYeuCauXN[GlobalVariable.Instance.indexLanguage]);
							datLai = false;
							gapThep = true;
						} else {
							MManager.ShowMessage(DefineLanguage.MiniGameNotEnoughMoney1[GlobalVariable.Instance.indexLanguage]);
						}
					} else {
						MManager.ShowMessage(DefineLanguage.MiniGameBauCuaVanTruocChuaDat[GlobalVariable.Instance.indexLanguage]);
					}
                    break;
                case 2:
                	if (CheckMoney(data.ListMoneyGoldPutTMP, 12, 18)) {
						if (CheckMoney(data.ListMoneyGold, 12, 18) || CheckMoney(data.ListMoneyGoldPut, 12, 18)) {
							MManager.ShowMessage(DefineLanguage.MiniGameBauCuaChiDL1[GlobalVariable.Instance.indexLanguage]);
							datLai = false;
						} else if (CalculatorMoney(data.ListMoneyGoldPutTMP, 12, 18) <= data.gold) {
							for (int i = 12; i < 18; i++) {
								data.ListMoneyGold[i] = data.ListMoneyGoldPutTMP[i];
							}
							this.PostEvent(EventID.BauCua_OnUpDateUI, data);
							MManager.ShowMessage(DefineLanguage.MiniGameBauCuaYeuCauXN[GlobalVariable.Instance.indexLanguage]);
							datLai = false;
							gapThep = true;
						} else {
							MManager.ShowMessage(DefineLanguage.MiniGameNotEnoughMoney1[GlobalVariable.Instance.indexLanguage]);
						}
					} else {
						MManager.ShowMessage(DefineLanguage.MiniGameBauCuaVanTruocChuaDat[GlobalVariable.Instance.indexLanguage]);
					}
					break;
			}
		} else {
			MManager.ShowMessage(DefineLanguage.MiniGameBauCuaChiDL1[GlobalVariable.Instance.indexLanguage]);
		}
	}

	/// <summary>
	/// Doubles the remembered stakes, then tries the repeat. If DatLai does not accept, gapThep
	/// stays false and the values are halved back. Example: remembered 150 becomes 300; if
	/// rejected, 300 / 2 gives 150 again. Doubling always produces even values, so integer division
	/// restores them exactly.
	/// </summary>
	public void GapThep() {
		gapThep = false;
		switch (data.modeMoney)
        {
			case 0:
				MoneyGapThep(data.ListMoneyGoldPutTMP, 0, 6, gapThep);
				break;
			case 1:
				MoneyGapThep(data.ListMoneyGoldPutTMP, 6, 12, gapThep);
				break;
			case 2:
				MoneyGapThep(data.ListMoneyGoldPutTMP, 12, 18, gapThep);
				break;
		}
		DatLai();
		// gapThep is true here only when the repeat inside DatLai was accepted, so the doubled
		// values are kept only in that case.
		if (!gapThep) {
			switch (data.modeMoney)
            {
				case 0:
					MoneyGapThep(data.ListMoneyGoldPutTMP, 0, 6, !gapThep);
					break;
				case 1:
					MoneyGapThep(data.ListMoneyGoldPutTMP, 6, 12, !gapThep);
					break;
				case 2:
					MoneyGapThep(data.ListMoneyGoldPutTMP, 12, 18, !gapThep);
					break;
			}
		}
	}

	/// <summary>
	/// Clears only unconfirmed stakes for the tier and resets its spendable amount to the full
	/// gold. Confirmed stakes in ListMoneyGoldPut are not touched.
	/// </summary>
	public void Xoa() {
		switch (data.modeMoney)
        {
            case 0:
                if (CheckMoney(data.ListMoneyGold, 0, 6)) {
					for (int i = 0; i < 6; i++) {
						data.ListMoneyGold[i] = 0;
						data.goldTMP[0] = data.gold;
					}
					MManager.ShowMessage(DefineLanguage.MiniGameBauCuaPut[GlobalVariable.Instance.indexLanguage]);
				} else {
					MManager.ShowMessage(DefineLanguage.MiniGameBauCuaNoData[GlobalVariable.Instance.indexLanguage]);
				}
                break;
            case 1:
                if (CheckMoney(data.ListMoneyGold, 6, 12)) {
					for (int i = 6; i < 12; i++) {
						data.ListMoneyGold[i] = 0;
						data.goldTMP[1] = data.gold;
					}
					MManager.ShowMessage(DefineLanguage.MiniGameBauCuaPut[GlobalVariable.Instance.indexLanguage]);
				} else {
					MManager.ShowMessage(DefineLanguage.MiniGameBauCuaNoData[GlobalVariable.Instance.indexLanguage]);
				}
                break;
            case 2:
                if (CheckMoney(data.ListMoneyGold, 12, 18)) {
					for (int i = 12; i < 18; i++) {
						data.ListMoneyGold[i] = 0;
						data.goldTMP[2] = data.gold;
					}
					MManager.ShowMessage(DefineLanguage.MiniGameBauCuaPut[GlobalVariable.Instance.indexLanguage]);
				} else {
					MManager.ShowMessage(DefineLanguage.MiniGameBauCuaNoData[GlobalVariable.Instance.indexLanguage]);
				}
                break;
		}
		this.PostEvent(EventID.BauCua_OnUpDateUI, data);
	}

	/// <summary>
	/// Sends the tier's unconfirmed stakes if any exist and their sum fits in gold. Adding them to
	/// ListMoneyGoldPutCheck first makes that array differ from ListMoneyGoldPut. The next state
	/// message uses that difference to treat the bet as accepted.
	/// </summary>
	public void XacNhan() {
		switch (data.modeMoney)
        {
            case 0:
                if (!CheckMoney(data.ListMoneyGold, 0, 6)) {
					MManager.ShowMessage(DefineLanguage.MiniGameBauCuaNoData[GlobalVariable.Instance.indexLanguage]);
					return;
				} else {
					if (CalculatorMoney(data.ListMoneyGold, 0, 6) <= data.gold) {
						for (int i = 0; i < 6; i++) {
							data.ListMoneyGoldPutCheck[i] += data.ListMoneyGold[i];
						}
						PostXacNhan();
					} else {
						MManager.ShowMessage(DefineLanguage.MiniGameNotEnoughMoney1[GlobalVariable.Instance.indexLanguage]);
					}
				}
                break;
            case 1:
                if (!CheckMoney(data.ListMoneyGold, 6, 12)) {
					MManager.ShowMessage(DefineLanguage.MiniGameBauCuaNoData[GlobalVariable.Instance.indexLanguage]);
					return;
				} else {
					if (CalculatorMoney(data.ListMoneyGold, 6, 12) <= data.gold) {
						for (int i = 6; i < 12; i++) {
							data.ListMoneyGoldPutCheck[i] += data.ListMoneyGold[i];
						}
						PostXacNhan();
					} else {
						MManager.ShowMessage(DefineLanguage.MiniGameNotEnoughMoney1[GlobalVariable.Instance.indexLanguage]);
					}
				}
                break;
            case 2:
                if (!CheckMoney(data.ListMoneyGold, 12, 18)) {
					MManager.ShowMessage(DefineLanguage.MiniGameBauCuaNoData[GlobalVariable.Instance.indexLanguage]);
					return;
				} else {
					if (CalculatorMoney(data.ListMoneyGold, 12, 18) <= data.gold) {
						for (int i = 12; i < 18; i++) {
							data.ListMoneyGoldPutCheck[i] += data.ListMoneyGold[i];
						}
						PostXacNhan();
					} else {
						MManager.ShowMessage(DefineLanguage.MiniGameNotEnoughMoney1[GlobalVariable.Instance.indexLanguage]);
					}
				}
				break;
		}
		this.PostEvent(EventID.BauCua_OnUpDateUI, data);
	}

	public void DisplayCau() {
		this.PostEvent(EventID.BauCua_OnDisplayCau, data);
	}

	/// <summary>
	/// Returns true if any slot in the half-open range [a, b) is non-zero. Every caller passes one
	/// tier's six-slot block.
	/// </summary>
	private bool CheckMoney(long[] l, int a, int b) {
		for (int i = a; i < b; i++) {
			if (l[i] != 0) {
				return true;
			}
		}
		return false;
	}

	private long CalculatorMoney(long[] l, int a, int b) {
		long sum = 0;
		for (int i = a; i < b; i++) {
			sum += l[i];
		}
		
		return sum;
	}

	/// <summary>
	/// The bool passed in here is a parameter, not the field of the same name. false doubles each
	/// slot in [a, b) and true halves it with integer division.
	/// </summary>
	private void MoneyGapThep(long[] l, int a, int b, bool gapThep) {
		if (!gapThep) {
			for (int i = a; i < b; i++) {
				l[i] *= 2;
			}
		} else {
			for (int i = a; i < b; i++) {
				l[i] /= 2;
			}
		}
	}

	private void PostXacNhan() {
		ShareNetWork.centersenddata.callchonbaucuatom((byte) data.modeMoney, ConvertTotalMoney(data.modeMoney));
	}

	/// <summary>
	/// Slices the tier's six slots into a zero-based array in symbol order. Example: tier 2 copies
	/// slots 12 to 17 into 0 to 5. Any other tier value sends six zeros.
	/// </summary>
	private long[] ConvertTotalMoney(byte typebet) {
		long[] l = new long[6];
		switch (typebet)
        {
            case 0:
                for (int i = 0; i < 6; i++) {
					l[i] = data.ListMoneyGold[i];
				}
                break;
            case 1:
                for (int i = 6; i < 12; i++) {
					l[i - 6] = data.ListMoneyGold[i];
				}
                break;
            case 2:
                for (int i =12 ; i < 18; i++) {
					l[i - 12] = data.ListMoneyGold[i];
				}
                break;
		}
		return l;
	}


	/// <summary>
	/// Fetches the history log for game id 7. The cached and fresh replies both go to the same
	/// leaderboard loader.
	/// </summary>
	public void Info()
    {
        PoolAPI pool = FindObjectOfType<PoolAPI>();
        pool.ExecuteSlotLog(OnDoneCacheLoadSlotLog, OnDoneLoadSlotLog, 7);
    }

	public void OnDoneCacheLoadSlotLog(ArrayList list)
    {
        MManager.LeaderBoardLoadLogBauCuaTomCa(list);
    }

	public void OnDoneLoadSlotLog(ArrayList list)
    {
        MManager.LeaderBoardLoadLogBauCuaTomCa(list);
    }


	/// <summary>
	/// Same pattern as Info, but for the top-players list.
	/// </summary>
	public void Achiement()
    {
        PoolAPI pool = FindObjectOfType<PoolAPI>();
        pool.ExecuteSlotTop(OnDoneCacheLoadSlotTop, OnDoneLoadSlotTop, 7);
    }

	public void OnDoneCacheLoadSlotTop(ArrayList list)
    {
        MManager.LeaderBoardLoadTopBauCuaTomCa(list);
    }

	public void OnDoneLoadSlotTop(ArrayList list)
    {
        MManager.LeaderBoardLoadTopBauCuaTomCa(list);
    }

	public void Question()
    {
        helpMiniGame.SwitchHelp(HelpMiniGame.HelpType.BauCuaTomCa);
    }

	/// <summary>
	/// Listener callback with no handling here.
	/// </summary>
	public void doneguilenserverrequest(int ostatus) {
	}

	/// <summary>
	/// Full state sync: it overwrites time, session, status, tier and totals, rebuilds result and
	/// history, and leaves the UI work to Update through flags. The debug logs read indices up to
	/// 19, so the history arrays must hold at least 20 entries or this throws before any state is
	/// applied.
	/// </summary>
	public void donegettrangthaibaucuatom(long osesionid, byte ostatus, byte otypebet, int[] ouseronline, long[] ototalmoney, byte otimeremain, byte[] ochoncua, long[] odadattien, byte[] ohistory, byte[] oxhistory, byte[] oposxhistory, byte[] resultofsession, long money) {
		Debug.Log(
			ohistory[0] + "-" + oxhistory[0] + "-" + oposxhistory[0] + " | " +
			ohistory[1] + "-" + oxhistory[1] + "-" + oposxhistory[1] + " | " +
			ohistory[2] + "-" + oxhistory[2] + "-" + oposxhistory[2]);
		Debug.Log(
			ohistory[17] + "-" + oxhistory[17] + "-" + oposxhistory[17] + " | " +
			ohistory[18] + "-" + oxhistory[18] + "-" + oposxhistory[18] + " | " +
			ohistory[19] + "-" + oxhistory[19] + "-" + oposxhistory[19]);
		Debug.Log("---------------------------------------------");
		// gold is read before SetMoney and read again after the conversions.
		data.gold = ShareNetWork.player.money;
		data.SetMoney();
		data.time = otimeremain;
		data.id = osesionid;
		data.status = ostatus;
		data.modeMoney = otypebet;
		for (int i = 0; i < 6; i++) {
			data.totalMoney[i] = ototalmoney[i];
		}
		ConvertResult(resultofsession);
		ConvertHis(ohistory, oxhistory, oposxhistory);
		data.gold = ShareNetWork.player.money;
		upUI = true;

		// History is published outside the result phase. During status 0 the result display runs
		// first.
		if (ostatus != 0) {
			getHis = true;
		}

		// A difference between ListMoneyGoldPutCheck and ListMoneyGoldPut for the synced tier means
		// a bet was sent for it since the last sync. The server's placed amounts for the tier then
		// become the confirmed stakes and the next repeat source, and the unconfirmed stakes are
		// cleared.
		if (CheckPutOk(otypebet, odadattien)) {
			switch (otypebet)
            {
                case 0:
                    for (int i = 0; i < 6; i++) {
						data.ListMoneyGoldPut[i] = odadattien[i];
						data.ListMoneyGoldPutTMP[i] = data.ListMoneyGoldPut[i];
						data.ListMoneyGold[i] = 0;
					}
                    break;
                case 1:
                    for (int i = 6; i < 12; i++) {
						data.ListMoneyGoldPut[i] = odadattien[i - 6];
						data.ListMoneyGoldPutTMP[i] = data.ListMoneyGoldPut[i];
						data.ListMoneyGold[i] = 0;
					}
                    break;
                case 2:
                    for (int i = 12; i < 18; i++) {
						data.ListMoneyGoldPut[i] = odadattien[i - 12];
						data.ListMoneyGoldPutTMP[i] = data.ListMoneyGoldPut[i];
						data.ListMoneyGold[i] = 0;
					}
                    break;
            }
			putMoney = true;
		} else {
			// No pending send for the synced tier, so its check slots are realigned with the
			// confirmed ones; a send pending on another tier waits for that tier's sync.
			for (int i = otypebet * 6; i < otypebet * 6 + 6 && i < 18; i++) {
				data.ListMoneyGoldPutCheck[i] = data.ListMoneyGoldPut[i];
			}
		}
	}

    /// <summary>
    /// Copies numberHis past rounds, then counts how often each symbol appeared across all three
    /// dice of those rounds. Each history byte is a row index into mangXucSac, whose entries are
    /// 1-based symbols. Values outside 1 to 6 fall through every case and are not counted.
    /// </summary>
    void ConvertHis(byte[] ohistory, byte[] oxhistory, byte[] oposxhistory) {
        for (int i = 0; i < data.numberHis; i++) {
			data.his[i] = ohistory[i];
			data.xHis[i] = oxhistory[i];
			data.posHis[i] = oposxhistory[i];
		}

		for (int i = 0; i < 6; i++) {
			data.hisProgress[i] = 0;
		}
		
        for (int i = 0; i < data.numberHis; i++) {
            switch (data.mangXucSac[ohistory[i], 0] - 1)
            {
                case 0:
                    data.hisProgress[0]++;
                    break;
                case 1:
                    data.hisProgress[1]++;
                    break;
                case 2:
                    data.hisProgress[2]++;
                    break;
                case 3:
                    data.hisProgress[3]++;
                    break;
                case 4:
                    data.hisProgress[4]++;
                    break;
                case 5:
                    data.hisProgress[5]++;
                    break;
            }

            switch (data.mangXucSac[ohistory[i], 1] - 1)
            {
                case 0:
                    data.hisProgress[0]++;
                    break;
                case 1:
                    data.hisProgress[1]++;
                    break;
                case 2:
                    data.hisProgress[2]++;
                    break;
                case 3:
                    data.hisProgress[3]++;
                    break;
                case 4:
                    data.hisProgress[4]++;
                    break;
                case 5:
                    data.hisProgress[5]++;
                    break;
            }

            switch (data.mangXucSac[ohistory[i], 2] - 1)
            {
                case 0:
                    data.hisProgress[0]++;
                    break;
                case 1:
                    data.hisProgress[1]++;
                    break;
                case 2:
                    data.hisProgress[2]++;
                    break;
                case 3:
                    data.hisProgress[3]++;
                    break;
                case 4:
                    data.hisProgress[4]++;
                    break;
                case 5:
                    data.hisProgress[5]++;
                    break;
            }
		}
    }

    /// <summary>
    /// Compares only the synced tier's six slots. Returns true when a send is pending for that tier
    /// and the server's placed amounts differ from the confirmed stakes.
    /// </summary>
    bool CheckPutOk(byte otypebet, long[] odadattien) {
		if (otypebet > 2) {
			return false;
		}
		int a = otypebet * 6;
		bool pending = false, changed = false;
		for (int i = 0; i < 6; i++) {
			if (data.ListMoneyGoldPutCheck[a + i] != data.ListMoneyGoldPut[a + i]) {
				pending = true;
			}
			if (odadattien[i] != data.ListMoneyGoldPut[a + i]) {
				changed = true;
			}
		}
		return pending && changed;
	}

    /// <summary>
    /// resultofsession[0] is the mangXucSac row of the roll, [1] the symbol that gets a multiplier,
    /// and [2] that multiplier. Other symbols, and a multiplier of 0, are stored as 1.
    /// </summary>
    void ConvertResult(byte[] resultofsession) {
        data.resultOfXucXac = resultofsession[0];
		for (int i = 0; i < 6; i++) {
			if (i == resultofsession[1]) {
				data.ListX[i] = resultofsession[2];
				if (data.ListX[i] == 0) {
					data.ListX[i] = 1;
				}
			} else {
				data.ListX[i] = 1;
			}
		}

		// Dice faces and per-symbol counts are taken only in the result phase. Example: if the row
		// held 2, 2, 5, then dice becomes 1, 1, 4, ListResult[1] becomes 2 and ListResult[4]
		// becomes 1.
		if (data.status == 0) {
			dice[0] = data.mangXucSac[data.resultOfXucXac, 0] - 1;
			dice[1] = data.mangXucSac[data.resultOfXucXac, 1] - 1;
			dice[2] = data.mangXucSac[data.resultOfXucXac, 2] - 1;
			Debug.Log("XS1: " + dice[0] + " XS2: " + dice[1] + " XS3: " + dice[2]);
			data.ResetListResult();
			for (int i = 0; i < 3; i++) {
				data.ListResult[dice[i]]++;
			}
		}
    }

	/// <summary>
	/// Result push: it stores the outcome and winnings but raises no flag. The display is triggered
	/// by LoopingTime or the next full sync.
	/// </summary>
	public void doneketquabaucuatom(long osesionid, byte ostatus, byte[] resultofsession, long omoneywin, long omoneyplayer, byte[] ohistory, byte[] oxhistory, byte[] oposxhistory, byte otypebet) {
		data.id = osesionid;
		data.status = ostatus;
		data.modeMoney = otypebet;
		ConvertResult(resultofsession);
		data.moneyWin = omoneywin;
		data.gold = ShareNetWork.player.money;
		data.SetMoney();
	}

	/// <summary>
	/// A refused request: Update shows the server's text.
	/// </summary>
	public void exceptionrequestbaucuatom(string notice2) {
		notice = notice2;
	}

	/// <summary>
	/// Ping reply: it updates session, phase, tier, online counts and per-symbol totals, and leaves
	/// time alone. upMoney makes Update republish the totals on the next frame.
	/// </summary>
	public void donepingrequest(long osesionid, byte ostatus, byte otypebet, int[] ouseronline, long[] ototalmoney) {
		data.id = osesionid;
		data.status = ostatus;
		data.modeMoney = otypebet;

		for (int i = 0; i < 6; i++) {
			data.userOnline[i] = ouseronline[i];
		}

		for (int i = 0; i < 6; i++) {
			data.totalMoney[i] = ototalmoney[i];
		}

		upMoney = true;
	}
}
