/*
 * Fills one betting-history row for a player: setItem stores the row id in the inherited unitID
 * and writes each string straight into its label.
 */
using UnityEngine;

public class PokerItemLog : BoardItem
{
    public UILabel bet;
    public UILabel reward;
    public UILabel time;
    public UILabel result;
    public UILabel note;

    /// <summary>
    /// Every label field must be assigned in the Inspector, because each one is written with no
    /// null check.
    /// </summary>
    public void setItem(int unitID, string bet, string reward, string time, string result, string note) {
        this.unitID = unitID;
        this.bet.text = bet;
        this.reward.text = reward;
        this.time.text = time;
        this.result.text = result;
        this.note.text = note;
    }
}
