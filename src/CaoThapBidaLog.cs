/*
 * Fills one cao thap bida history row; each string goes straight into its label.
 */
using UnityEngine;

public class CaoThapBidaLog : BoardItem
{
    public UILabel session;
    public UILabel time;
    public UILabel bet;
    public UILabel betLine;
    public UILabel result;
    public UILabel note;
    public UILabel reward;

    public void setItem(string session, string time, string bet, string betLine, string result, string note, string reward) {
        this.session.text = session;
        this.time.text = time;
        this.bet.text = bet;
        this.betLine.text = betLine;
        this.result.text = result;
        this.note.text = note;
        this.reward.text = reward;
    }
}
