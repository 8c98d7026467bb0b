/*
 * Drives the betting-table screen from events. Awake subscribes one handler per event; each casts
 * its payload to DataBauCua and hands that shared object to one method, which redraws labels,
 * toggles, sprites or spawned objects from it. The phase handlers (begin, two waiting phases,
 * result, reset) each set the timer colour and lock or unlock the controls. All but the first
 * clear stakes through the data object before the stake labels are redrawn. Across every six-slot
 * array here the buttons map in the order Bo, Ca, Tom, Bau, Ga, Cua. Multiplier highlights come
 * from delayed Invoke calls to A0 to A5, the dice from a spawned prefab and the win amount from a
 * short-lived label.
 */
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using Observer;
using UnityEngine;

/// <summary>
/// Sits under a UI root: the spawned win label is parented to this transform, and every other
/// object it touches comes in through the serialized fields below.
/// </summary>
public class UIControlBauCua : MonoBehaviour
{
    /// <summary>
    /// Toggles for the three money modes. UpdateUI checks exactly one of them from modeMoney, and
    /// UpdateLabel writes their child Label from modeLabel[0] to modeLabel[2].
    /// </summary>
    [SerializeField] private GameObject check1;
    [SerializeField] private GameObject check2;
    [SerializeField] private GameObject check3;
    /// <summary>
    /// Toggles for the five stake sizes, picked by modeMoneyPut 0 to 4. Their labels are 1, 5, 10,
    /// 50 and 100 times the current mode's base amount.
    /// </summary>
    [SerializeField] private GameObject checkS1;
    [SerializeField] private GameObject checkS2;
    [SerializeField] private GameObject checkS3;
    [SerializeField] private GameObject checkS4;
    [SerializeField] private GameObject checkS5;
    /// <summary>
    /// Action buttons that DisableButton and EnableButton switch together, turning their UIButton
    /// off or on and dimming or restoring their sprite.
    /// </summary>
    [SerializeField] private GameObject buttonDatLai;
    [SerializeField] private GameObject buttonGapThep;
    [SerializeField] private GameObject buttonXoa;
    [SerializeField] private GameObject buttonXacNhan;
    /// <summary>
    /// Each animal button is searched by child name for LabelTop, LabelBottom, SpriteX and
    /// SpriteEffect, so renaming those children in the scene breaks every Find here. Slot indexes
    /// map as 0 Bo, 1 Ca, 2 Tom, 3 Bau, 4 Ga, 5 Cua.
    /// </summary>
    [SerializeField] private GameObject button_Bo;
    [SerializeField] private GameObject button_Ca;
    [SerializeField] private GameObject button_Tom;
    [SerializeField] private GameObject button_Cua;
    [SerializeField] private GameObject button_Ga;
    [SerializeField] private GameObject button_Bau;
    /// <summary>
    /// Round timer text. Its colour also marks the phase: green while betting, red and yellow in
    /// the waiting and result phases, white after reset.
    /// </summary>
    [SerializeField] private UILabel LabelTime;
    [SerializeField] private UILabel LabelID;
    /// <summary>
    /// History view that holds a UIScrollView and UIPanel itself and a UIGrid on its first child.
    /// DoiCau shows it and ProgressCau alternately.
    /// </summary>
    [SerializeField] private GameObject ScrollCau;
    [SerializeField] private GameObject ProgressCau;
    /// <summary>
    /// Parent for the spawned dice prefab ItemXucXac. Any children it has count as the current dice
    /// and are destroyed before a new one is added.
    /// </summary>
    [SerializeField] private GameObject xucXac;
    [SerializeField] private GameObject ItemXucXac;
    /// <summary>
    /// Prefab with a UILabel, cloned under this transform to show the amount won and destroyed
    /// after three seconds.
    /// </summary>
    [SerializeField] private GameObject MoneyWin;
    /// <summary>
    /// Plain white at alpha 128 of 255, so disabled action buttons draw at about half opacity.
    /// </summary>
    Color32 colorDisable = new Color32(255, 255, 255, 128);
    /// <summary>
    /// Local position given to each spawned dice under xucXac.
    /// </summary>
    private Vector3 posXucXac = new Vector3(-146, 16, 0);
    /// <summary>
    /// Greek culture formatting, used only for the win amount, groups thousands with a period, so
    /// 1500000 with format 0,0 prints as 1.500.000.
    /// </summary>
    private CultureInfo elGR = CultureInfo.CreateSpecificCulture("el-GR");

    private void Awake()
    {
        // Registering in Awake puts the handlers in place before the Start methods of scene
        // objects run. Each handler casts its payload straight to DataBauCua, so a payload of
        // another type throws InvalidCastException inside the handler.
        this.RegisterListener(EventID.BauCua_OnUpdateMoney,
            (param) =>
            {
                // Refreshes only the top labels (pool totals and player counts) and leaves the
                // stake labels and colours alone.
                UpdateMoneyTop((DataBauCua) param);
            });

        this.RegisterListener(EventID.BauCua_OnUpDateUI,
            (param) =>
            {
                // Full refresh after a mode or stake-size change: toggles, toggle labels, stake
                // labels and their colours.
                UpdateUI((DataBauCua) param);
            });
        this.RegisterListener(EventID.BauCua_OnUpdateTime,
            (param) =>
            {
                UpdateTime((DataBauCua) param);
            });
        // The phase events map one to one onto StatePutMoney, StateWait1, StateWait2,
        // StateDisplayResult and StateReset. Nothing here enforces their order, so each state
        // method sets the timer colour and the lock state itself rather than relying on the
        // previous phase.
        this.RegisterListener(EventID.BauCua_OnBegin,
            (param) =>
            {
                StatePutMoney((DataBauCua) param);
            });
        this.RegisterListener(EventID.BauCua_OnDisable,
            (param) =>
            {
                StateWait1((DataBauCua) param);
            });
        this.RegisterListener(EventID.BauCua_OnDisable2,
            (param) =>
            {
                StateWait2((DataBauCua) param);
            });
        this.RegisterListener(EventID.BauCua_OnResultDisplay,
            (param) =>
            {
                StateDisplayResult((DataBauCua) param);
            });
        this.RegisterListener(EventID.BauCua_OnReset,
            (param) =>
            {
                StateReset((DataBauCua) param);
            });
        this.RegisterListener(EventID.BauCua_OnDisplayCau,
            (param) =>
            {
                DisplayCau((DataBauCua) param);
            });
    }

    /// <summary>
    /// Starts on the scrolling history. ProgressCau stays hidden until DoiCau swaps the views.
    /// </summary>
    void Start()
    {
        ProgressCau.SetActive(false);
        ScrollCau.SetActive(true);
    }

    /// <summary>
    /// Swaps between the two history views. Going back to the scroll view turns its UIScrollView
    /// back on and sets repositionNow on the grid, so NGUI lays the entries out again on its next
    /// update.
    /// </summary>
    public void DoiCau()
    {
        if (ScrollCau.gameObject.activeInHierarchy == true)
        {
            ProgressCau.SetActive(true);
            ScrollCau.SetActive(false);
        }
        else
        {
            ProgressCau.SetActive(false);
            ScrollCau.SetActive(true);
            ScrollCau.GetComponent<UIScrollView>().enabled = true;
            ScrollCau.transform.GetChild(0).gameObject.GetComponent<UIGrid>().repositionNow = true;
        }
    }

    /// <summary>
    /// Always refreshes the count bars. For any status other than 0 it then snaps the scroll view
    /// back to a fixed clip offset and position; with status 0 the current scroll position is kept.
    /// </summary>
    private void DisplayCau(DataBauCua data)
    {
        DisplayProgressCau(data);
        if (data.status == 0)
        {
        }
        else
        {
            ScrollCau.transform.GetComponent<UIPanel>().clipOffset = new Vector2(0, -70);
            ScrollCau.transform.localPosition = new Vector3(-143, 85, 0);
        }
        // The grid is repositioned on every call, so entries sitting under it are laid out again
        // even when status is 0.
        ScrollCau.transform.GetChild(0).gameObject.GetComponent<UIGrid>().repositionNow = true;
    }

    /// <summary>
    /// Each bar shows its slot's count as a 0 to 1 fraction of numberHis; for example, 12 out of 40
    /// gives 0.3, and its label shows the raw count 12. The float cast makes this float division,
    /// so a numberHis of 0 yields infinity or NaN rather than a DivideByZeroException.
    /// </summary>
    private void DisplayProgressCau(DataBauCua data)
    {
        //--data
        ProgressCau.transform.Find("Progress_Bo")
                .GetComponent<UISlider>().value = (float) data.hisProgress[0] / data.numberHis;
        ProgressCau.transform.Find("Progress_Ca")
            .GetComponent<UISlider>().value = (float) data.hisProgress[1] / data.numberHis;
        ProgressCau.transform.Find("Progress_Tom")
            .GetComponent<UISlider>().value = (float) data.hisProgress[2] / data.numberHis;
        ProgressCau.transform.Find("Progress_Bau")
            .GetComponent<UISlider>().value = (float) data.hisProgress[3] / data.numberHis;
        ProgressCau.transform.Find("Progress_Ga")
            .GetComponent<UISlider>().value = (float) data.hisProgress[4] / data.numberHis;
        ProgressCau.transform.Find("Progress_Cua")
            .GetComponent<UISlider>().value = (float) data.hisProgress[5] / data.numberHis;
        ProgressCau.transform.Find("Progress_Bo").Find("Label")
            .GetComponent<UILabel>().text = "" + data.hisProgress[0];
        ProgressCau.transform.Find("Progress_Ca").Find("Label")
            .GetComponent<UILabel>().text = "" + data.hisProgress[1];
        ProgressCau.transform.Find("Progress_Tom").Find("Label")
            .GetComponent<UILabel>().text = "" + data.hisProgress[2];
        ProgressCau.transform.Find("Progress_Bau").Find("Label")
            .GetComponent<UILabel>().text = "" + data.hisProgress[3];
        ProgressCau.transform.Find("Progress_Ga").Find("Label")
            .GetComponent<UILabel>().text = "" + data.hisProgress[4];
        ProgressCau.transform.Find("Progress_Cua").Find("Label")
            .GetComponent<UILabel>().text = "" + data.hisProgress[5];
    }

    /// <summary>
    /// Betting phase: unlocks the controls and draws the stakes as they stand, without resetting
    /// anything in data.
    /// </summary>
    private void StatePutMoney(DataBauCua data)
    {
        LabelTime.color = Color.green;
        EnableButton();
        UpdateMoney(data);
        UpdateColorMoney(data);
    }

    /// <summary>
    /// First waiting phase: ResetMoney runs before UpdateMoney, so the labels and colours drawn
    /// afterwards reflect the values it leaves. The controls are locked.
    /// </summary>
    private void StateWait1(DataBauCua data)
    {
        LabelTime.color = Color.red;
        data.ResetMoney();
        DisableButton();
        UpdateMoney(data);
        UpdateColorMoney(data);
    }

    /// <summary>
    /// Second waiting phase: the same reset, lock and redraw as StateWait1 but with a yellow timer,
    /// then starts the multiplier sweep from data.ListX.
    /// </summary>
    private void StateWait2(DataBauCua data)
    {
        data.ResetMoney();
        LabelTime.color = Color.yellow;
        DisableButton();
        UpdateMoney(data);
        UpdateColorMoney(data);
        AnimX(data);
    }

    /// <summary>
    /// With data.time above 3, GameControlBauCua.isXucSacEffect is set true, the dice prefab
    /// appears at once, and the result highlights follow two seconds later through SubDisplay. With
    /// 3 or less, the flag is false and the highlights are drawn immediately. For example, time 5
    /// takes the delayed path and time 3 the immediate one.
    /// </summary>
    private void StateDisplayResult(DataBauCua data)
    {
        data.ResetMoney();
        LabelTime.color = Color.yellow;
        DisableButton();
        UpdateMoney(data);
        UpdateColorMoney(data);

        if (data.time > 3)
        {
            GameControlBauCua.isXucSacEffect = true;
            StartCoroutine(SubDisplay(data));
            DisplayXucXac(data);
        }
        else
        {
            GameControlBauCua.isXucSacEffect = false;
            // With data.time at 0 or below, DisplayXucXac spawns no dice, so only the highlights
            // appear.
            DisplayXucXac(data);
            DislayResult(data);
        }
    }

    /// <summary>
    /// End of round: clears both stake arrays through the data object and hides all multiplier and
    /// result sprites. It then removes the dice, which turns history scrolling back on, and shows
    /// the amount won, if any.
    /// </summary>
    private void StateReset(DataBauCua data)
    {
        data.ResetMoney();
        data.ResetMoneyPut();
        LabelTime.color = Color.white;
        DisableButton();
        UpdateMoney(data);
        UpdateColorMoney(data);
        EndAnimX();
        DestroyXucXac();
        DisPlayMoneyWin(data);
    }

    /// <summary>
    /// Shows the win only when moneyWin is positive, then zeroes it so a repeated reset does not
    /// show it again. Format 0,0 with el-GR groups thousands with periods and keeps at least two
    /// digits, so 1250000 gives +1.250.000 and 7 gives +07.
    /// </summary>
    private void DisPlayMoneyWin(DataBauCua data)
    {
        if (data.moneyWin > 0)
        {
            GameObject money = Instantiate(MoneyWin, transform);
            money.transform.localPosition = new Vector3(-50, 0, 0);
            money.transform.localScale = Vector3.one;
            money.GetComponent<UILabel>().text = "+" +
                                                 data.moneyWin.ToString("0,0", elGR);
            // The delayed Destroy removes the label three seconds later; nothing else holds a
            // reference to it.
            Destroy(money, 3);
            data.moneyWin = 0;
        }       
    }

    /// <summary>
    /// Runs DislayResult two seconds after StartCoroutine. It reads data at that moment rather than
    /// when it was started, so any values changed during the wait are the ones drawn.
    /// </summary>
    IEnumerator SubDisplay(DataBauCua data)
    {
        yield return new WaitForSeconds(2f);
        DislayResult(data);
    }

    /// <summary>
    /// Keeps at most one dice under xucXac by clearing old children first. A dice is spawned only
    /// when data.time is positive, and while it exists the history UIScrollView is off;
    /// DestroyXucXac turns it back on.
    /// </summary>
    private void DisplayXucXac(DataBauCua data)
    {
        if (xucXac.transform.childCount > 0)
        {
            // Unity's Destroy takes effect at the end of the frame, so the old children still
            // count in childCount for the rest of this frame.
            DestroyXucXac();
        }

        if (data.time > 0)
        {
            GameObject item = Instantiate(ItemXucXac, xucXac.transform);
            item.transform.parent = xucXac.transform;
            item.transform.localPosition = posXucXac;
            item.transform.localScale = Vector3.one;
            ScrollCau.GetComponent<UIScrollView>().enabled = false;
        }
    }

    /// <summary>
    /// Walks the children from the last index down. The history scroll view is turned back on even
    /// when there was nothing to remove.
    /// </summary>
    private void DestroyXucXac()
    {
        for (int i = xucXac.transform.childCount - 1; i >= 0; i--)
        {
            Destroy(xucXac.transform.GetChild(i).gameObject);
        }
            

        ScrollCau.GetComponent<UIScrollView>().enabled = true;
    }

    /// <summary>
    /// Each switch checks exactly one toggle and unchecks the rest. A modeMoney outside 0 to 2 or a
    /// modeMoneyPut outside 0 to 4 leaves those toggles as they were. Labels and stakes are redrawn
    /// afterwards because the stake slots depend on modeMoney.
    /// </summary>
    private void UpdateUI(DataBauCua data)
    {
        //--check

        switch (data.modeMoney)
        {
            case 0:
                check1.transform.GetComponent<UIToggle>().Set(true, true);
                check2.transform.GetComponent<UIToggle>().Set(false, true);
                check3.transform.GetComponent<UIToggle>().Set(false, true);
                break;
            case 1:
                check1.transform.GetComponent<UIToggle>().Set(false, true);
                check2.transform.GetComponent<UIToggle>().Set(true, true);
                check3.transform.GetComponent<UIToggle>().Set(false, true);
                break;
            case 2:
                check1.transform.GetComponent<UIToggle>().Set(false, true);
                check2.transform.GetComponent<UIToggle>().Set(false, true);
                check3.transform.GetComponent<UIToggle>().Set(true, true);
                break;
        }

        switch (data.modeMoneyPut)
        {
            case 0:
                checkS1.transform.GetComponent<UIToggle>().Set(true, true);
                checkS2.transform.GetComponent<UIToggle>().Set(false, true);
                checkS3.transform.GetComponent<UIToggle>().Set(false, true);
                checkS4.transform.GetComponent<UIToggle>().Set(false, true);
                checkS5.transform.GetComponent<UIToggle>().Set(false, true);
                break;
            case 1:
                checkS1.transform.GetComponent<UIToggle>().Set(false, true);
                checkS2.transform.GetComponent<UIToggle>().Set(true, true);
                checkS3.transform.GetComponent<UIToggle>().Set(false, true);
                checkS4.transform.GetComponent<UIToggle>().Set(false, true);
                checkS5.transform.GetComponent<UIToggle>().Set(false, true);
                break;
            case 2:
                checkS1.transform.GetComponent<UIToggle>().Set(false, true);
                checkS2.transform.GetComponent<UIToggle>().Set(false, true);
                checkS3.transform.GetComponent<UIToggle>().Set(true, true);
                checkS4.transform.GetComponent<UIToggle>().Set(false, true);
                checkS5.transform.GetComponent<UIToggle>().Set(false, true);
                break;
            case 3:
                checkS1.transform.GetComponent<UIToggle>().Set(false, true);
                checkS2.transform.GetComponent<UIToggle>().Set(false, true);
                checkS3.transform.GetComponent<UIToggle>().Set(false, true);
                checkS4.transform.GetComponent<UIToggle>().Set(true, true);
                checkS5.transform.GetComponent<UIToggle>().Set(false, true);
                break;
            case 4:
                checkS1.transform.GetComponent<UIToggle>().Set(false, true);
                checkS2.transform.GetComponent<UIToggle>().Set(false, true);
                checkS3.transform.GetComponent<UIToggle>().Set(false, true);
                checkS4.transform.GetComponent<UIToggle>().Set(false, true);
                checkS5.transform.GetComponent<UIToggle>().Set(true, true);
                break;
        }

        //--label
        UpdateLabel(data);
        UpdateMoney(data);
        UpdateColorMoney(data);
    }

    /// <summary>
    /// Stake-size labels scale the base amount of the selected mode. With modeLabel[modeMoney] =
    /// 1000, the five labels get 1000, 5000, 10000, 50000 and 100000 before ToShortString shortens
    /// them. modeMoney is used directly as an index into modeLabel here, so it has to be a valid
    /// one.
    /// </summary>
    private void UpdateLabel(DataBauCua data)
    {
        check1.transform.Find("Label").gameObject.GetComponent<UILabel>().text =
            CommonFunction.ToShortString(data.modeLabel[0]);
        check2.transform.Find("Label").gameObject.GetComponent<UILabel>().text =
            CommonFunction.ToShortString(data.modeLabel[1]);
        check3.transform.Find("Label").gameObject.GetComponent<UILabel>().text =
            CommonFunction.ToShortString(data.modeLabel[2]);
        checkS1.transform.Find("Label").gameObject.GetComponent<UILabel>().text =
            CommonFunction.ToShortString(data.modeLabel[data.modeMoney]);
        checkS2.transform.Find("Label").gameObject.GetComponent<UILabel>().text =
            CommonFunction.ToShortString(5 * data.modeLabel[data.modeMoney]);
        checkS3.transform.Find("Label").gameObject.GetComponent<UILabel>().text =
            CommonFunction.ToShortString(10 * data.modeLabel[data.modeMoney]);
        checkS4.transform.Find("Label").gameObject.GetComponent<UILabel>().text =
            CommonFunction.ToShortString(50 * data.modeLabel[data.modeMoney]);
        checkS5.transform.Find("Label").gameObject.GetComponent<UILabel>().text =
            CommonFunction.ToShortString(100 * data.modeLabel[data.modeMoney]);
        // Round id, shown after a leading #.
        LabelID.text = "#" + data.id;
    }

    /// <summary>
    /// Shortens an amount by dividing by a thousand, a million or a billion and appending K, M or
    /// T. The double prints with default current-culture formatting and no rounding: 999 gives 999,
    /// 1500 gives 1.5K, 1234 gives 1.234K and 2500000 gives 2.5M, with the decimal mark set by the
    /// current culture. Negative values always take the first branch.
    /// </summary>
    string ConvertMoney(long v)
    {
        if (v < 1000)
        {
            return v + "";
        }
        else if (v < 1000000)
        {
            return (v / 1000.0) + "K";
        }
        else if (v < 1000000000)
        {
            return (v / 1000000.0) + "M";
        }
        else
        {
            return (v / 1000000000.0) + "T";
        }
    }

    /// <summary>
    /// Each top label is the pool total followed by the player count in parentheses; for example,
    /// totalMoney 1500 and userOnline 12 give 1.5K (12). UpdateMoney writes the same text, so both
    /// paths leave the top labels identical.
    /// </summary>
    private void UpdateMoneyTop(DataBauCua data)
    {
        // --tren
        button_Bo.transform.Find("LabelTop").gameObject.GetComponent<UILabel>().text =
            ConvertMoney(data.totalMoney[0]) + " (" + data.userOnline[0] + ")";
        button_Ca.transform.Find("LabelTop").gameObject.GetComponent<UILabel>().text =
            ConvertMoney(data.totalMoney[1]) + " (" + data.userOnline[1] + ")";
        button_Tom.transform.Find("LabelTop").gameObject.GetComponent<UILabel>().text =
            ConvertMoney(data.totalMoney[2]) + " (" + data.userOnline[2] + ")";
        button_Bau.transform.Find("LabelTop").gameObject.GetComponent<UILabel>().text =
            ConvertMoney(data.totalMoney[3]) + " (" + data.userOnline[3] + ")";
        button_Ga.transform.Find("LabelTop").gameObject.GetComponent<UILabel>().text =
            ConvertMoney(data.totalMoney[4]) + " (" + data.userOnline[4] + ")";
        button_Cua.transform.Find("LabelTop").gameObject.GetComponent<UILabel>().text =
            ConvertMoney(data.totalMoney[5]) + " (" + data.userOnline[5] + ")";
    }

    /// <summary>
    /// Picks the six-slot block of the stake arrays for the current mode: mode 0 uses slots 0 to 5,
    /// mode 1 slots 6 to 11 and mode 2 slots 12 to 17. Any other mode leaves the bottom labels
    /// untouched but still redraws the top ones.
    /// </summary>
    private void UpdateMoney(DataBauCua data)
    {
        switch (data.modeMoney)
        {
            case 0:
                SubUpdateMoney(data.ListMoneyGold, data.ListMoneyGoldPut, 0);
                break;
            case 1:
                SubUpdateMoney(data.ListMoneyGold, data.ListMoneyGoldPut, 6);
                break;
            case 2:
                SubUpdateMoney(data.ListMoneyGold, data.ListMoneyGoldPut, 12);
                break;
        }

        // --tren
        button_Bo.transform.Find("LabelTop").gameObject.GetComponent<UILabel>().text =
            ConvertMoney(data.totalMoney[0]) + " (" + data.userOnline[0] + ")";
        button_Ca.transform.Find("LabelTop").gameObject.GetComponent<UILabel>().text =
            ConvertMoney(data.totalMoney[1]) + " (" + data.userOnline[1] + ")";
        button_Tom.transform.Find("LabelTop").gameObject.GetComponent<UILabel>().text =
            ConvertMoney(data.totalMoney[2]) + " (" + data.userOnline[2] + ")";
        button_Bau.transform.Find("LabelTop").gameObject.GetComponent<UILabel>().text =
            ConvertMoney(data.totalMoney[3]) + " (" + data.userOnline[3] + ")";
        button_Ga.transform.Find("LabelTop").gameObject.GetComponent<UILabel>().text =
            ConvertMoney(data.totalMoney[4]) + " (" + data.userOnline[4] + ")";
        button_Cua.transform.Find("LabelTop").gameObject.GetComponent<UILabel>().text =
            ConvertMoney(data.totalMoney[5]) + " (" + data.userOnline[5] + ")";
    }

    /// <summary>
    /// Each bottom label is the sum of both arrays at its slot, offset by i; with i = 6, the Tom
    /// label reads m[8] + m1[8]. Both arrays need at least i + 6 entries.
    /// </summary>
    private void SubUpdateMoney(long[] m, long[] m1, int i)
    {
        button_Bo.transform.Find("LabelBottom").gameObject.GetComponent<UILabel>().text =
            ConvertMoney(m[i] + m1[i]);
        button_Ca.transform.Find("LabelBottom").gameObject.GetComponent<UILabel>().text =
            ConvertMoney(m[i + 1] + m1[i + 1]);
        button_Tom.transform.Find("LabelBottom").gameObject.GetComponent<UILabel>().text =
            ConvertMoney(m[i + 2] + m1[i + 2]);
        button_Bau.transform.Find("LabelBottom").gameObject.GetComponent<UILabel>().text =
            ConvertMoney(m[i + 3] + m1[i + 3]);
        button_Ga.transform.Find("LabelBottom").gameObject.GetComponent<UILabel>().text =
            ConvertMoney(m[i + 4] + m1[i + 4]);
        button_Cua.transform.Find("LabelBottom").gameObject.GetComponent<UILabel>().text =
            ConvertMoney(m[i + 5] + m1[i + 5]);
    }

    /// <summary>
    /// Colours follow only ListMoneyGold, not ListMoneyGoldPut, although the label text adds both.
    /// The loop passes the absolute slot for the lookup and the slot minus the mode offset to
    /// choose the button.
    /// </summary>
    private void UpdateColorMoney(DataBauCua data)
    {
        switch (data.modeMoney)
        {
            case 0:
                for (int i = 0; i < 6; i++)
                {
                    ChangeColor(data.ListMoneyGold, i, i);
                }

                break;
            case 1:
                for (int i = 6; i < 12; i++)
                {
                    ChangeColor(data.ListMoneyGold, i, i - 6);
                }

                break;
            case 2:
                for (int i = 12; i < 18; i++)
                {
                    ChangeColor(data.ListMoneyGold, i, i - 12);
                }

                break;
        }
    }

    /// <summary>
    /// Red when l[i] is non-zero, blue when it is exactly zero. k picks the button in the 0 Bo to 5
    /// Cua order, and a k outside 0 to 5 changes nothing. For example, mode 2, i = 15 and k = 3
    /// colour the Bau label from ListMoneyGold[15].
    /// </summary>
    private void ChangeColor(long[] l, int i, int k)
    {
        switch (k)
        {
            case 0:
                if (l[i] != 0)
                {
                    button_Bo.transform.Find("LabelBottom").gameObject.GetComponent<UILabel>().color = Color.red;
                }
                else
                {
                    button_Bo.transform.Find("LabelBottom").gameObject.GetComponent<UILabel>().color = Color.blue;
                }

                break;
            case 1:
                if (l[i] != 0)
                {
                    button_Ca.transform.Find("LabelBottom").gameObject.GetComponent<UILabel>().color = Color.red;
                }
                else
                {
                    button_Ca.transform.Find("LabelBottom").gameObject.GetComponent<UILabel>().color = Color.blue;
                }

                break;
            case 2:
                if (l[i] != 0)
                {
                    button_Tom.transform.Find("LabelBottom").gameObject.GetComponent<UILabel>().color = Color.red;
                }
                else
                {
                    button_Tom.transform.Find("LabelBottom").gameObject.GetComponent<UILabel>().color = Color.blue;
                }

                break;
            case 3:
                if (l[i] != 0)
                {
                    button_Bau.transform.Find("LabelBottom").gameObject.GetComponent<UILabel>().color = Color.red;
                }
                else
                {
                    button_Bau.transform.Find("LabelBottom").gameObject.GetComponent<UILabel>().color = Color.blue;
                }

                break;
            case 4:
                if (l[i] != 0)
                {
                    button_Ga.transform.Find("LabelBottom").gameObject.GetComponent<UILabel>().color = Color.red;
                }
                else
                {
                    button_Ga.transform.Find("LabelBottom").gameObject.GetComponent<UILabel>().color = Color.blue;
                }

                break;
            case 5:
                if (l[i] != 0)
                {
                    button_Cua.transform.Find("LabelBottom").gameObject.GetComponent<UILabel>().color = Color.red;
                }
                else
                {
                    button_Cua.transform.Find("LabelBottom").gameObject.GetComponent<UILabel>().color = Color.blue;
                }

                break;
        }
    }

    /// <summary>
    /// Locks betting: the toggles lose their UIWidget component, the four action buttons and six
    /// animal buttons lose their UIButton, and only the action buttons are dimmed to colorDisable.
    /// EnableButton reverses each step, so the two lists must stay in step.
    /// </summary>
    private void DisableButton()
    {
        check1.transform.GetComponent<UIWidget>().enabled = false;
        check2.transform.GetComponent<UIWidget>().enabled = false;
        check3.transform.GetComponent<UIWidget>().enabled = false;
        checkS1.transform.GetComponent<UIWidget>().enabled = false;
        checkS2.transform.GetComponent<UIWidget>().enabled = false;
        checkS3.transform.GetComponent<UIWidget>().enabled = false;
        checkS4.transform.GetComponent<UIWidget>().enabled = false;
        checkS5.transform.GetComponent<UIWidget>().enabled = false;
        buttonDatLai.transform.GetComponent<UIButton>().enabled = false;
        buttonGapThep.transform.GetComponent<UIButton>().enabled = false;
        buttonXoa.transform.GetComponent<UIButton>().enabled = false;
        buttonXacNhan.transform.GetComponent<UIButton>().enabled = false;
        buttonDatLai.GetComponent<UISprite>().color = colorDisable;
        buttonGapThep.GetComponent<UISprite>().color = colorDisable;
        buttonXoa.GetComponent<UISprite>().color = colorDisable;
        buttonXacNhan.GetComponent<UISprite>().color = colorDisable;
        button_Bo.GetComponent<UIButton>().enabled = false;
        button_Ca.GetComponent<UIButton>().enabled = false;
        button_Tom.GetComponent<UIButton>().enabled = false;
        button_Cua.GetComponent<UIButton>().enabled = false;
        button_Ga.GetComponent<UIButton>().enabled = false;
        button_Bau.GetComponent<UIButton>().enabled = false;
    }

    /// <summary>
    /// Reverses DisableButton and restores the action sprites to plain white, not to any earlier
    /// tint.
    /// </summary>
    private void EnableButton()
    {
        check1.transform.GetComponent<UIWidget>().enabled = true;
        check2.transform.GetComponent<UIWidget>().enabled = true;
        check3.transform.GetComponent<UIWidget>().enabled = true;
        checkS1.transform.GetComponent<UIWidget>().enabled = true;
        checkS2.transform.GetComponent<UIWidget>().enabled = true;
        checkS3.transform.GetComponent<UIWidget>().enabled = true;
        checkS4.transform.GetComponent<UIWidget>().enabled = true;
        checkS5.transform.GetComponent<UIWidget>().enabled = true;
        buttonDatLai.transform.GetComponent<UIButton>().enabled = true;
        buttonGapThep.transform.GetComponent<UIButton>().enabled = true;
        buttonXoa.transform.GetComponent<UIButton>().enabled = true;
        buttonXacNhan.transform.GetComponent<UIButton>().enabled = true;
        buttonDatLai.GetComponent<UISprite>().color = Color.white;
        buttonGapThep.GetComponent<UISprite>().color = Color.white;
        buttonXoa.GetComponent<UISprite>().color = Color.white;
        buttonXacNhan.GetComponent<UISprite>().color = Color.white;
        button_Bo.GetComponent<UIButton>().enabled = true;
        button_Ca.GetComponent<UIButton>().enabled = true;
        button_Tom.GetComponent<UIButton>().enabled = true;
        button_Cua.GetComponent<UIButton>().enabled = true;
        button_Ga.GetComponent<UIButton>().enabled = true;
        button_Bau.GetComponent<UIButton>().enabled = true;
    }

    /// <summary>
    /// Formats the timer as 00:ss, so 25 gives 00:25 and 7 gives 00:07. A negative time leaves the
    /// previous text, and values of 100 or more print every digit, as in 00:120.
    /// </summary>
    private void UpdateTime(DataBauCua data)
    {
        if (data.time >= 10)
        {
            LabelTime.text = "00:" + data.time;
        }
        else if (data.time >= 0)
        {
            LabelTime.text = "00:0" + data.time;
        }
    }

    /// <summary>
    /// Uses the first slot whose ListX multiplier differs from 1; a result of 1 means there is
    /// none, so no sweep runs. A multiplier of 2 selects sprite X2 and any other value X3, set on
    /// all six SpriteX children before the sweep decides which one is visible.
    /// </summary>
    void AnimX(DataBauCua data)
    {
        if (FindX(data)[1] == 1)
        {
            return;
        }
        else if (FindX(data)[1] == 2)
        {
            SetSpriteX("X2");
        }
        else
        {
            SetSpriteX("X3");
        }

        AnimX(FindX(data)[0], 0.08f, data);
    }

    /// <summary>
    /// Returns {slot, multiplier} for the first ListX entry that is not 1, scanning slots 0 to 5.
    /// If all six are 1 it returns {1, 1}; callers test only the second element, so that first
    /// element is not a real slot. ListX needs at least six entries.
    /// </summary>
    int[] FindX(DataBauCua data)
    {
        int[] sp = {1, 1};
        for (int i = 0; i < 6; i++)
        {
            if (data.ListX[i] != 1)
            {
                sp[0] = i;
                sp[1] = data.ListX[i];
                return sp;
            }
        }

        return sp;
    }

    /// <summary>
    /// Sets the same sprite name on every button's SpriteX and leaves their active state to the
    /// sweep.
    /// </summary>
    void SetSpriteX(string nameSpriteX)
    {
        button_Bo.transform.Find("SpriteX").gameObject.GetComponent<UISprite>().spriteName = nameSpriteX;
        button_Ca.transform.Find("SpriteX").gameObject.GetComponent<UISprite>().spriteName = nameSpriteX;
        button_Tom.transform.Find("SpriteX").gameObject.GetComponent<UISprite>().spriteName = nameSpriteX;
        button_Cua.transform.Find("SpriteX").gameObject.GetComponent<UISprite>().spriteName = nameSpriteX;
        button_Ga.transform.Find("SpriteX").gameObject.GetComponent<UISprite>().spriteName = nameSpriteX;
        button_Bau.transform.Find("SpriteX").gameObject.GetComponent<UISprite>().spriteName = nameSpriteX;
    }

    /// <summary>
    /// While data.time is above timeFinis - 4, k + 13 calls to A0 to A5 move the highlight around
    /// the buttons. Each delay grows by time plus 0.02, so with time 0.08 the steps come 0.1 s
    /// apart. The last call is A((k + 12) % 6), which is Ak, so the sweep stops on slot k; for k =
    /// 2 there are 15 calls, ending with A2 at 1.4 s. Otherwise only slot k's SpriteX is shown,
    /// with no sweep.
    /// </summary>
    void AnimX(int k, float time, DataBauCua data)
    {
        float t = 0;
        float t1 = 0;
        if (data.time > data.timeFinis - 4)
        {
            for (int i = 0; i < (k + 13); i++)
            {
                // Invoke finds A0 to A5 by name at run time, so renaming those methods breaks the
                // sweep without a compile error.
                Invoke("A" + (i % 6), t + t1);
                t += time;
                t1 += 0.02f;
            }
        }
        else
        {
            // Uses the same slot mapping as the sweep: slot 3 is Bau, 4 Ga and 5 Cua, following
            // the cycle order of A0 to A5, not the field declaration order.
            switch (k)
            {
                case 0:
                    button_Bo.transform.Find("SpriteX").gameObject.SetActive(true);
                    button_Ca.transform.Find("SpriteX").gameObject.SetActive(false);
                    button_Tom.transform.Find("SpriteX").gameObject.SetActive(false);
                    button_Cua.transform.Find("SpriteX").gameObject.SetActive(false);
                    button_Ga.transform.Find("SpriteX").gameObject.SetActive(false);
                    button_Bau.transform.Find("SpriteX").gameObject.SetActive(false);
                    break;
                case 1:
                    button_Bo.transform.Find("SpriteX").gameObject.SetActive(false);
                    button_Ca.transform.Find("SpriteX").gameObject.SetActive(true);
                    button_Tom.transform.Find("SpriteX").gameObject.SetActive(false);
                    button_Cua.transform.Find("SpriteX").gameObject.SetActive(false);
                    button_Ga.transform.Find("SpriteX").gameObject.SetActive(false);
                    button_Bau.transform.Find("SpriteX").gameObject.SetActive(false);
                    break;
                case 2:
                    button_Bo.transform.Find("SpriteX").gameObject.SetActive(false);
                    button_Ca.transform.Find("SpriteX").gameObject.SetActive(false);
                    button_Tom.transform.Find("SpriteX").gameObject.SetActive(true);
                    button_Cua.transform.Find("SpriteX").gameObject.SetActive(false);
                    button_Ga.transform.Find("SpriteX").gameObject.SetActive(false);
                    button_Bau.transform.Find("SpriteX").gameObject.SetActive(false);
                    break;
                case 3:
                    button_Bo.transform.Find("SpriteX").gameObject.SetActive(false);
                    button_Ca.transform.Find("SpriteX").gameObject.SetActive(false);
                    button_Tom.transform.Find("SpriteX").gameObject.SetActive(false);
                    button_Cua.transform.Find("SpriteX").gameObject.SetActive(false);
                    button_Ga.transform.Find("SpriteX").gameObject.SetActive(false);
                    button_Bau.transform.Find("SpriteX").gameObject.SetActive(true);
                    break;
                case 4:
                    button_Bo.transform.Find("SpriteX").gameObject.SetActive(false);
                    button_Ca.transform.Find("SpriteX").gameObject.SetActive(false);
                    button_Tom.transform.Find("SpriteX").gameObject.SetActive(false);
                    button_Cua.transform.Find("SpriteX").gameObject.SetActive(false);
                    button_Ga.transform.Find("SpriteX").gameObject.SetActive(true);
                    button_Bau.transform.Find("SpriteX").gameObject.SetActive(false);
                    break;
                case 5:
                    button_Bo.transform.Find("SpriteX").gameObject.SetActive(false);
                    button_Ca.transform.Find("SpriteX").gameObject.SetActive(false);
                    button_Tom.transform.Find("SpriteX").gameObject.SetActive(false);
                    button_Cua.transform.Find("SpriteX").gameObject.SetActive(true);
                    button_Ga.transform.Find("SpriteX").gameObject.SetActive(false);
                    button_Bau.transform.Find("SpriteX").gameObject.SetActive(false);
                    break;
            }
        }
    }

    /// <summary>
    /// A0 to A5 form the ring Bo, Ca, Tom, Bau, Ga, Cua. Each one hides the SpriteX of the member
    /// before it and shows its own, so A0 hides Cua. Only that one predecessor is hidden, so any
    /// other SpriteX already lit stays on.
    /// </summary>
    void A0()
    {
        button_Cua.transform.Find("SpriteX").gameObject.SetActive(false);
        button_Bo.transform.Find("SpriteX").gameObject.SetActive(true);
    }

    void A1()
    {
        button_Bo.transform.Find("SpriteX").gameObject.SetActive(false);
        button_Ca.transform.Find("SpriteX").gameObject.SetActive(true);
    }

    void A2()
    {
        button_Ca.transform.Find("SpriteX").gameObject.SetActive(false);
        button_Tom.transform.Find("SpriteX").gameObject.SetActive(true);
    }

    void A3()
    {
        button_Tom.transform.Find("SpriteX").gameObject.SetActive(false);
        button_Bau.transform.Find("SpriteX").gameObject.SetActive(true);
    }

    void A4()
    {
        button_Bau.transform.Find("SpriteX").gameObject.SetActive(false);
        button_Ga.transform.Find("SpriteX").gameObject.SetActive(true);
    }

    void A5()
    {
        button_Ga.transform.Find("SpriteX").gameObject.SetActive(false);
        button_Cua.transform.Find("SpriteX").gameObject.SetActive(true);
    }

    /// <summary>
    /// Hides every SpriteX and SpriteEffect, clearing both the sweep and the result highlights.
    /// </summary>
    void EndAnimX()
    {
        button_Bo.transform.Find("SpriteX").gameObject.SetActive(false);
        button_Ca.transform.Find("SpriteX").gameObject.SetActive(false);
        button_Tom.transform.Find("SpriteX").gameObject.SetActive(false);
        button_Cua.transform.Find("SpriteX").gameObject.SetActive(false);
        button_Ga.transform.Find("SpriteX").gameObject.SetActive(false);
        button_Bau.transform.Find("SpriteX").gameObject.SetActive(false);
        button_Bo.transform.Find("SpriteEffect").gameObject.SetActive(false);
        button_Ca.transform.Find("SpriteEffect").gameObject.SetActive(false);
        button_Tom.transform.Find("SpriteEffect").gameObject.SetActive(false);
        button_Cua.transform.Find("SpriteEffect").gameObject.SetActive(false);
        button_Ga.transform.Find("SpriteEffect").gameObject.SetActive(false);
        button_Bau.transform.Find("SpriteEffect").gameObject.SetActive(false);
    }

    /// <summary>
    /// Each slot's highlight value is ListResult times ListX. A slot with ListResult 2 and ListX 3
    /// gets sprite X6, one with 1 and 1 gets X1, and a product of 0 gets nothing. Slots are handled
    /// independently, so several can light at once, and nothing here hides slots lit earlier.
    /// </summary>
    void DislayResult(DataBauCua data)
    {
        int[] sp = new int[6];
        for (int i = 0; i < 6; i++)
        {
            sp[i] = data.ListResult[i] * data.ListX[i];
            if (sp[i] != 0)
            {
                SubResult(i, "X" + sp[i]);
            }
        }
    }

    /// <summary>
    /// SpriteEffect is always turned on for slot i. SpriteX is shown and renamed only when the name
    /// is not X1, so a single unmultiplied result shows the effect alone. An i outside 0 to 5 does
    /// nothing.
    /// </summary>
    void SubResult(int i, string nameSpriteX)
    {
        switch (i)
        {
            case 0:
                button_Bo.transform.Find("SpriteEffect").gameObject.SetActive(true);
                if (!nameSpriteX.Equals("X1"))
                {
                    button_Bo.transform.Find("SpriteX").gameObject.SetActive(true);
                    button_Bo.transform.Find("SpriteX").gameObject.GetComponent<UISprite>().spriteName = nameSpriteX;
                }

                break;
            case 1:
                button_Ca.transform.Find("SpriteEffect").gameObject.SetActive(true);
                if (!nameSpriteX.Equals("X1"))
                {
                    button_Ca.transform.Find("SpriteX").gameObject.SetActive(true);
                    button_Ca.transform.Find("SpriteX").gameObject.GetComponent<UISprite>().spriteName = nameSpriteX;
                }

                break;
            case 2:
                button_Tom.transform.Find("SpriteEffect").gameObject.SetActive(true);
                if (!nameSpriteX.Equals("X1"))
                {
                    button_Tom.transform.Find("SpriteX").gameObject.SetActive(true);
                    button_Tom.transform.Find("SpriteX").gameObject.GetComponent<UISprite>().spriteName = nameSpriteX;
                }

                break;
            case 3:
                button_Bau.transform.Find("SpriteEffect").gameObject.SetActive(true);
                if (!nameSpriteX.Equals("X1"))
                {
                    button_Bau.transform.Find("SpriteX").gameObject.SetActive(true);
                    button_Bau.transform.Find("SpriteX").gameObject.GetComponent<UISprite>().spriteName = nameSpriteX;
                }

                break;
            case 4:
                button_Ga.transform.Find("SpriteEffect").gameObject.SetActive(true);
                if (!nameSpriteX.Equals("X1"))
                {
                    button_Ga.transform.Find("SpriteX").gameObject.SetActive(true);
                    button_Ga.transform.Find("SpriteX").gameObject.GetComponent<UISprite>().spriteName = nameSpriteX;
                }

                break;
            case 5:
                button_Cua.transform.Find("SpriteEffect").gameObject.SetActive(true);
                if (!nameSpriteX.Equals("X1"))
                {
                    button_Cua.transform.Find("SpriteX").gameObject.SetActive(true);
                    button_Cua.transform.Find("SpriteX").gameObject.GetComponent<UISprite>().spriteName = nameSpriteX;
                }

                break;
        }
    }
}
