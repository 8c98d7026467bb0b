/*
 * Keeps a Unity NGUI panel in step with the static state in GameControlTranhTai.data and
 * GameControlTranhTai.moneyCuoc. Awake subscribes to four observer events. The update event
 * redraws the amounts, the three A sprites, the New button, the five stake toggles and the
 * high/low buttons. The start and end random events lock or unlock the high/low buttons, and the
 * notice event writes its string into a label. No game state is cached here; every handler reads
 * the shared data again when it runs.
 */
using Observer;
using UnityEngine;

public class UIControlTranhTai : MonoBehaviour
{
    public UILabel fund;
    public UILabel id;
    public UILabel moneyHight;
    public UILabel moneyCenter;
    public UILabel moneyLow;
    public UILabel message;
    public GameObject check1;
    public GameObject check2;
    public GameObject check3;
    public GameObject check4;
    public GameObject check5;
    public UISprite imageFund;
    public GameObject ButtonHight;
    public GameObject ButtonLow;
    public UISprite sprA1;
    public UISprite sprA2;
    public UISprite sprA3;
    public GameObject ButtonNew;
    public UILabel notice;

    //rieng
    private System.Globalization.CultureInfo  elGR = System.Globalization.CultureInfo.CreateSpecificCulture("el-GR");

    /// <summary>
    /// Grey tint that marks a button as unusable; usable buttons are reset to Color.white.
    /// </summary>
    Color32 colorDisable1 = new Color32(126, 126, 126, 255);    

    /// <summary>
    /// Listeners are registered in Awake, so only events posted after this object wakes reach it.
    /// The sender is ignored by every handler, and only the notice event reads its parameter.
    /// </summary>
    void Awake()
    { 
        this.RegisterListener(EventID.TranhTai_OnUpdateUI, (sender, param) =>
        {
            UpdateLable();
        });
        this.RegisterListener(EventID.TranhTai_OnStartRandom, (sender, param) =>
        {           
            StartRandom();
        });        
        this.RegisterListener(EventID.TranhTai_OnEndRandom, (sender, param) =>
        {           
            EndRandom();
        });
        this.RegisterListener(EventID.TranhTai_OnPostNotice, (sender, param) =>
        {
            // The parameter is cast to string, so a notice posted with any other non-null type
            // throws InvalidCastException here.
            Notice((string)param);
        });
    }
    void Notice(string s)
    {
        notice.text = s;
    }

    /// <summary>
    /// Redraws the whole panel in a fixed order: amount labels, A sprites and New button, stake
    /// toggles, then the high/low buttons. The buttons are drawn by EndRandom while playing, so
    /// they reflect data.result, and by StartRandom otherwise, which greys and disables both.
    /// </summary>
    void UpdateLable()
    {
        // "0,0" always prints at least two digits, so a fund of 5 shows as "05" and 0 as "00".
        fund.text = GameControlTranhTai.data.Fund.ToString("0,0", elGR);
        id.text = "#"+GameControlTranhTai.data.ID;
        moneyHight.text = GameControlTranhTai.data.MoneyHight.ToString("0,0", elGR);
        moneyCenter.text = GameControlTranhTai.data.MoneyCenter.ToString("0,0", elGR);
        moneyLow.text = GameControlTranhTai.data.MoneyLow.ToString("0,0", elGR);
        
        UpdateButtonNewAndA();

        UpdateModel();
        if (GameControlTranhTai.data.Play)
        {
            EndRandom();
        }
        else
        {
            StartRandom();
        }
        // modeLabel needs at least five entries, and each check object needs a child named
        // "Label", or these lines throw.
        check1.transform.Find("Label").GetComponent<UILabel>().text = CommonFunction.ToShortString(GameControlTranhTai.data.modeLabel[0]);
        check2.transform.Find("Label").GetComponent<UILabel>().text = CommonFunction.ToShortString(GameControlTranhTai.data.modeLabel[1]);
        check3.transform.Find("Label").GetComponent<UILabel>().text = CommonFunction.ToShortString(GameControlTranhTai.data.modeLabel[2]);
        check4.transform.Find("Label").GetComponent<UILabel>().text = CommonFunction.ToShortString(GameControlTranhTai.data.modeLabel[3]);
        check5.transform.Find("Label").GetComponent<UILabel>().text = CommonFunction.ToShortString(GameControlTranhTai.data.modeLabel[4]);

    }
    /// <summary>
    /// Integer division truncates: 1500 gives "1K", 999999 gives "999K" and 2500000 gives "2M".
    /// Negative values pass the first test and are printed unchanged.
    /// </summary>
    string ConvertMucCuoc(long v)
    {
        if (v < 1000)
        {
            return v.ToString();
        }
        if (v < 1000000)
        {
            return (v / 1000).ToString() + "K";
        }
        if (v < 1000000000)
        {
            return (v / 1000000).ToString() + "M";
        }
        return (v / 1000000000).ToString() + "T";
    }
    /// <summary>
    /// Locks both high/low buttons while a random draw is running by greying their sprites and
    /// disabling their UIButton components.
    /// </summary>
    void StartRandom()
    {
        ButtonHight.GetComponent<UISprite>().color = colorDisable1;
        ButtonLow.GetComponent<UISprite>().color = colorDisable1;
        ButtonHight.GetComponent<UIButton>().enabled = false;
        ButtonLow.GetComponent<UIButton>().enabled = false;
    }
    /// <summary>
    /// Chooses which guess buttons stay usable from data.result. When not playing, both are locked.
    /// Results 0–3 leave only Low usable, and 4–7 only High; for example, result 5 enables High and
    /// greys Low. Any other value, negative or 8 and above, unlocks both.
    /// </summary>
    void EndRandom()
    {
        if (!GameControlTranhTai.data.Play)
        {
            ButtonHight.GetComponent<UISprite>().color = colorDisable1;
            ButtonLow.GetComponent<UISprite>().color = colorDisable1;
            ButtonHight.GetComponent<UIButton>().enabled = false;
            ButtonLow.GetComponent<UIButton>().enabled = false;
        }
        else if (GameControlTranhTai.data.result >= 0 && GameControlTranhTai.data.result < 4)
        {
            ButtonHight.GetComponent<UISprite>().color = colorDisable1;
            ButtonLow.GetComponent<UISprite>().color = Color.white;
            ButtonHight.GetComponent<UIButton>().enabled = false;
            ButtonLow.GetComponent<UIButton>().enabled = true;
        }
        else if (GameControlTranhTai.data.result >= 4 && GameControlTranhTai.data.result < 8)
        {
            ButtonHight.GetComponent<UISprite>().color = Color.white;
            ButtonLow.GetComponent<UISprite>().color = colorDisable1;
            ButtonHight.GetComponent<UIButton>().enabled = true;
            ButtonLow.GetComponent<UIButton>().enabled = false;
        }
        else
        {
            ButtonHight.GetComponent<UISprite>().color = Color.white;
            ButtonLow.GetComponent<UISprite>().color = Color.white;
            ButtonHight.GetComponent<UIButton>().enabled = true;
            ButtonLow.GetComponent<UIButton>().enabled = true;
        }
    }
    /// <summary>
    /// While playing, numberA (0–3) sets how many of the three sprites show "3A", filling from
    /// sprA1 onward. Any other numberA leaves the sprites as they were.
    /// </summary>
    void UpdateButtonNewAndA()
    {
        if (GameControlTranhTai.data.Play)
        {
            
            switch (GameControlTranhTai.data.numberA)
            {
                case 0:
                    this.sprA1.spriteName =  this.sprA3.spriteName = this.sprA2.spriteName = "3";
                    break;
                case 1:
                    this.sprA1.spriteName = "3A";
                    this.sprA2.spriteName =  this.sprA3.spriteName = "3";
                    break;
                case 2:
                    this.sprA1.spriteName = this.sprA2.spriteName = "3A";
                    this.sprA3.spriteName = "3";
                    break;
                case 3:
                    this.sprA1.spriteName = this.sprA3.spriteName = this.sprA2.spriteName = "3A";
                    break;
            }
            // The New button is only switched on once numberPlay exceeds 1. While playing with
            // numberPlay of 1 or less, it keeps whatever state it already had.
            if (GameControlTranhTai.data.numberPlay > 1)
            {
                this.ButtonNew.GetComponent<UIButton>().enabled = true;
                this.ButtonNew.GetComponent<UIButton>().normalSprite = "lammoi";
            }
        }
        else
        {
            // Outside play, all three sprites and the New button are reset to their idle look and
            // the button is disabled.
            this.sprA1.spriteName = this.sprA3.spriteName = this.sprA2.spriteName = "3";
            this.ButtonNew.GetComponent<UIButton>().normalSprite = "nut";
            this.ButtonNew.GetComponent<UIButton>().enabled = false;
        }
    }
    /// <summary>
    /// Maps moneyCuoc, used as an index from 0 to 4, to exactly one selected toggle among check1 to
    /// check5. A value outside that range leaves the toggles as they were.
    /// </summary>
    void UpdateModel()
    {
        long moneyCuoc = GameControlTranhTai.moneyCuoc;
        if (moneyCuoc >= 0 && moneyCuoc <= 4)
        {
            switch (moneyCuoc)
            {
                case 0:
                    this.check1.transform.GetComponent<UIToggle>().Set(true);
                    this.check2.transform.GetComponent<UIToggle>().Set(false);
                    this.check3.transform.GetComponent<UIToggle>().Set(false);
                    this.check4.transform.GetComponent<UIToggle>().Set(false);
                    this.check5.transform.GetComponent<UIToggle>().Set(false);
                    break;
                case 1:
                    this.check1.transform.GetComponent<UIToggle>().Set(false);
                    this.check2.transform.GetComponent<UIToggle>().Set(true);
                    this.check3.transform.GetComponent<UIToggle>().Set(false);
                    this.check4.transform.GetComponent<UIToggle>().Set(false);
                    this.check5.transform.GetComponent<UIToggle>().Set(false);
                    break;
                case 2:
                    this.check1.transform.GetComponent<UIToggle>().Set(false);
                    this.check2.transform.GetComponent<UIToggle>().Set(false);
                    this.check3.transform.GetComponent<UIToggle>().Set(true);
                    this.check4.transform.GetComponent<UIToggle>().Set(false);
                    this.check5.transform.GetComponent<UIToggle>().Set(false);
                    break;
                case 3:
                    this.check1.transform.GetComponent<UIToggle>().Set(false);
                    this.check2.transform.GetComponent<UIToggle>().Set(false);
                    this.check3.transform.GetComponent<UIToggle>().Set(false);
                    this.check4.transform.GetComponent<UIToggle>().Set(true);
                    this.check5.transform.GetComponent<UIToggle>().Set(false);
                    break;
                case 4:
                    this.check1.transform.GetComponent<UIToggle>().Set(false);
                    this.check2.transform.GetComponent<UIToggle>().Set(false);
                    this.check3.transform.GetComponent<UIToggle>().Set(false);
                    this.check4.transform.GetComponent<UIToggle>().Set(false);
                    this.check5.transform.GetComponent<UIToggle>().Set(true);
                    break;
            }
        }
        // The toggle widgets are disabled during play and re-enabled otherwise; this runs whatever
        // value moneyCuoc holds.
        if (GameControlTranhTai.data.Play)
        {
            this.check1.GetComponent<UIWidget>().enabled = false;
            this.check2.GetComponent<UIWidget>().enabled = false;
            this.check3.GetComponent<UIWidget>().enabled = false;
            this.check4.GetComponent<UIWidget>().enabled = false;
            this.check5.GetComponent<UIWidget>().enabled = false;
        }
        else
        {
            this.check1.GetComponent<UIWidget>().enabled = true;
            this.check2.GetComponent<UIWidget>().enabled = true;
            this.check3.GetComponent<UIWidget>().enabled = true;
            this.check4.GetComponent<UIWidget>().enabled = true;
            this.check5.GetComponent<UIWidget>().enabled = true;
        }
    }
}
