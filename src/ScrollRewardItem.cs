/*
 * Shows one reward task: an icon chosen from the task code manv, a gold or diamond unit icon, the
 * description with an optional date, and a progress state from kl against tong. A complete,
 * unclaimed task enables the claim collider; a claimed or incomplete task disables it.
 */
using UnityEngine;
using System;

public class ScrollRewardItem : MonoBehaviour 
{
    public UISprite sIconReward;
    public UISprite sStatus;
    public UISprite sStatusProgress;
    public UISprite sIconUnit;

    public UILabel lbContent;
    public UILabel lbReward;
    public UILabel lbStatus;

    public string  content;
    public string manv;

    public Collider statusBoxCollider;
    public long reward;
    public long kl;
    public long tong;
    public bool isreward;
    public string dateid;
    public byte type;


    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void setItem()
	{
        setIcon(manv);
        // Types other than 0 and 1 leave the unit sprite as it was.
        if (type == 0)
        {
            sIconUnit.spriteName = "Gold (1)";
        }
        else if (type == 1)
        {
            sIconUnit.spriteName = "Diamond (1)";
        }
        sIconUnit.MakePixelPerfect();
        
        // dateid uses colons and is shown with slashes; the value 0 means no date is appended.
        string time = dateid.Replace(":","/");
        if (!dateid.Equals("0")) {
            lbContent.text = content + " " + time;
        } else {
            lbContent.text = content;
        }
        lbReward.text = CommonFunction.ToShortString (reward);
        // kl at or above tong counts as complete, e.g. tong 0 with kl 0, so the division below
        // runs only when kl is less than tong.
        if (kl >= tong) {
            if (!isreward) {
                statusBoxCollider.enabled = true;
                sStatus.spriteName = "HopThu (1)";
                sStatusProgress.spriteName = "";
                sStatusProgress.fillAmount = 1f;
                lbStatus.text = DefineLanguage.MailBoxClaimReward [GlobalVariable.Instance.indexLanguage];
            } else {
                statusBoxCollider.enabled = false;
                sStatus.spriteName = "trangthai-1";
                sStatusProgress.spriteName = "trangthai-4";
                sStatusProgress.fillAmount = 1f;
                lbStatus.text = DefineLanguage.MailBoxRewarded [GlobalVariable.Instance.indexLanguage];
            }
        } else {
            statusBoxCollider.enabled = false;
            sStatus.spriteName = "trangthai-1";
            sStatusProgress.spriteName = "trangthai-2";
            // Partial fill, e.g. kl 30 and tong 120 give 0.25 and the label 30/120 through
            // ToShortString.
            sStatusProgress.fillAmount = (float)kl / (float)tong;
            lbStatus.text = "" + CommonFunction.ToShortString (kl) + "/" + CommonFunction.ToShortString (tong);
        }
	}

    void setIcon(string manv)
    {
        // Substring tests run in order and the first match wins, so moneywin and wincon must be
        // checked before win; a code with no match keeps the previous icon.
        if (manv.Contains("baihaduoc"))
        {
            sIconReward.spriteName = "cardg";
        }else if (manv.Contains("dn_thuongdangnhap"))
        {
            sIconReward.spriteName = "rewardg";
        }else if (manv.Contains("moneywin"))
        {
            sIconReward.spriteName = "moneyg";
        }else if (manv.Contains("wincon"))
        {
            sIconReward.spriteName = "wincong";
        }else if (manv.Contains("win"))
        {
            sIconReward.spriteName = "wing";
        }else if (manv.Contains("play"))
        {
            sIconReward.spriteName = "playg";
        }else if (manv.Contains("vd_nhiettinh"))
        {
            sIconReward.spriteName = "timeg";
        }else if (manv.Contains("vd_caothu"))
        {
            sIconReward.spriteName = "topg";
        }
        else if (manv.Contains("event_reward"))
        {
            sIconReward.spriteName = "ereward";
        }

    }
}
