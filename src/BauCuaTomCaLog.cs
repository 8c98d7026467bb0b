/*
 * Fills one bau cua betting-history row; each string goes straight into its label.
 */
using UnityEngine;

public class BauCuaTomCaLog : BoardItem
{
    public UILabel userName;
    public UILabel time;
    public UILabel betLine;
    public UILabel note;
    public UILabel bet;
    public UILabel reward;

    public void setItem(string userName, string time, string betLine, string note, string bet, string reward) {
        this.userName.text = userName;
        this.time.text = time;
        this.betLine.text = betLine;
        this.note.text = note;
        this.bet.text = bet;
        this.reward.text = reward;
    }
}
