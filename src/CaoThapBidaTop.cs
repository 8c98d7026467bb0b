/*
 * Fills one cao thap bida leaderboard row with time, user name, stake, reward and boBai labels.
 */
using UnityEngine;

public class CaoThapBidaTop : BoardItem
{
    public UILabel time;
    public UILabel userName;
    public UILabel betMoney;
    public UILabel reward;
    public UILabel boBai;

    public void setItem(string time, string userName, string betMoney, string reward, string boBai) {
        this.time.text = time;
        this.userName.text = userName;
        this.betMoney.text = betMoney;
        this.reward.text = reward;
        this.boBai.text = boBai;
    }
}
