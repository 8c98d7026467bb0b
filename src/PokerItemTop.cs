/*
 * Fills one leaderboard row: setItem stores the row id in the inherited unitID and copies the
 * account name and the bet values into their labels.
 */
using UnityEngine;

public class PokerItemTop : BoardItem
{
    public UILabel bet;
    public UILabel reward;
    public UILabel time;
    public UILabel accName;
    public UILabel note;

    /// <summary>
    /// accName comes second, before reward, unlike the log row, so callers must pass arguments in
    /// this order.
    /// </summary>
    public void setItem(int unitID, string bet, string accName, string reward, string time, string note) {
        this.unitID = unitID;
        this.bet.text = bet;
        this.reward.text = reward;
        this.time.text = time;
        this.note.text = note;
        this.accName.text = accName;
    }
}
