/*
 * Fills one history row for a round: section, time, cuadat, result, bet amount, refune and reward.
 * Each string goes straight to its label.
 */
using UnityEngine;

public class TaiXiuItemLog : BoardItem
{
    public UILabel section;
    public UILabel time;
    public UILabel cuadat;
    public UILabel result;
    public UILabel betMoney;
    public UILabel refune;
    public UILabel reward;

    /// <summary>
    /// Unlike the Poker and Seven rows, this setter takes no unitID and leaves the inherited field
    /// unchanged.
    /// </summary>
    public void setItem(string section, string time, string cuadat, string result, string betMoney, string refune, string reward) {
        this.section.text = section;
        this.reward.text = reward;
        this.time.text = time;
        this.refune.text = refune;
        this.cuadat.text = cuadat;
        this.result.text = result;
        this.betMoney.text = betMoney;
    }
}
