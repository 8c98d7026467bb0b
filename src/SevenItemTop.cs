/*
 * Fills one leaderboard row for the same mini-game as SevenItemLog. It stores the row id in the
 * inherited unitID and copies the account name, stake, reward, time, note and line strings into
 * their labels.
 */
using UnityEngine;

public class SevenItemTop : BoardItem
{
    public UILabel bet;
    public UILabel reward;
    public UILabel accName;
    public UILabel time;
    public UILabel note;
    public UILabel betLine;
    public UILabel rewardLine;

    /// <summary>
    /// accName is the second argument but is written last; the other parameters keep the
    /// SevenItemLog order.
    /// </summary>
    public void setItem(int unitID, string bet, string accName, string reward, string time, string note, string betLine, string rewardLine) {
        this.unitID = unitID;
        this.bet.text = bet;
        this.reward.text = reward;
        this.time.text = time;
        this.note.text = note;
        this.betLine.text = betLine;
        this.rewardLine.text = rewardLine;
        this.accName.text = accName;
    }
}
