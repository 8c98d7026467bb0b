/*
 * Fills one history row with an id, time, stake, step, result, hilow and reward. The strings are
 * copied into their labels unchanged.
 */
using UnityEngine;

public class TranhTaiCaoThapLog : BoardItem
{
    public UILabel id;
    public UILabel time;
    public UILabel betMoney;
    public UILabel step;
    public UILabel result;
    public UILabel hilow;
    public UILabel reward;

    /// <summary>
    /// The id is only displayed as label text here; this setter does not write the inherited
    /// unitID.
    /// </summary>
    public void setItem(string id, string time, string betMoney, string step, string result, string hilow, string reward) {
        this.id.text = id;
        this.time.text = time;
        this.betMoney.text = betMoney;
        this.step.text = step;
        this.result.text = result;
        this.hilow.text = hilow;
        this.reward.text = reward;
    }
}
