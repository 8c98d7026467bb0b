/*
 * Caches five child widgets by their position under this object, then writes amounts formatted by
 * CommonFunction.FormatMoney into them. Awake must run before any setter, because the setters use
 * those cached references.
 */
using UnityEngine;

public class TaiXiuGroup : MonoBehaviour
{
    UILabel totalOnline;
    UILabel totalMoney;
    UILabel playerBet;
    UILabel playerBetPlay;
    UISprite icon;

    private void Awake()
    {
        // Children are looked up by index 0 to 4, so reordering the hierarchy would wire the wrong
        // widgets.
        totalOnline = transform.GetChild(0).GetComponent<UILabel>();
        totalMoney = transform.GetChild(1).GetComponent<UILabel>();
        playerBet = transform.GetChild(2).GetComponent<UILabel>();
        playerBetPlay = transform.GetChild(3).GetComponent<UILabel>();
        icon = transform.GetChild(4).GetComponent<UISprite>();
    }
    /// <summary>
    /// Set data theo phiên ngoài thực tế
    /// </summary>
    public void setTaiXiuReal(int ouseronlinetaixiu, long ototalmoneyxiu)
    {
        // The online count is shown in parentheses, e.g. "(" + formatted count + ")".
        totalOnline.text = "(" + CommonFunction.FormatMoney(ouseronlinetaixiu) + ")";
        totalMoney.text = CommonFunction.FormatMoney(ototalmoneyxiu);
    }
    /// <summary>
    /// Số tiền đặt của người chơi kể cả thực tế lẫn đã lật
    /// </summary>
    public void setBetPlayer(long playerBet)
    {
        this.playerBet.text = CommonFunction.FormatMoney(playerBet);
    }
    public void setTaiXiu(long ouseronlinetaixiu, long ototalmoneyxiu, long playerBetPlay)
    {
        totalOnline.text = "(" + CommonFunction.FormatMoney(ouseronlinetaixiu) + ")";
        totalMoney.text = CommonFunction.FormatMoney(ototalmoneyxiu);
        this.playerBetPlay.text = CommonFunction.FormatMoney(playerBetPlay);
        // Only a positive amount shows the marker under the player bet label; 0 or a negative
        // value hides it.
        if (playerBetPlay > 0)
        {
            playerBet.transform.GetChild(0).gameObject.SetActive(true);
        }
        else
        {
            playerBet.transform.GetChild(0).gameObject.SetActive(false);
        }
    }
    public void setBet(long bet)
    {
        playerBet.text = CommonFunction.FormatMoney(bet);
    }
    public void DeActiveGroup()
    {
        // Only resets the bet label to a formatted zero; the other labels and the marker keep
        // their values.
        setBet(0);
    }
}
