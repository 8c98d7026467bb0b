/*
 * Fills one history row for a mini-game that shows bet and reward lines. setItem stores the row id
 * in the inherited unitID and writes all seven strings into their matching labels without changing
 * them.
 */
using UnityEngine;

public class SevenItemLog : BoardItem
{
    public UILabel bet;
    public UILabel reward;
    public UILabel time;
    public UILabel result;
    public UILabel note;
    public UILabel betLine;
    public UILabel rewardLine;

    /// <summary>
    /// The order is bet, reward, time, result, note, betLine, rewardLine, but the body sets result
    /// before time.
    /// </summary>
    public void setItem(int unitID, string bet, string reward, string time, string result, string note, string betLine, string rewardLine) {
        this.unitID = unitID;
        this.bet.text = bet;
        this.reward.text = reward;
        this.result.text = result;
        this.time.text = time;
        this.note.text = note;
        this.betLine.text = betLine;
        this.rewardLine.text = rewardLine;
    }
}
