/*
 * Fills one leaderboard row with time, user name, stake, reward and boBai labels, and takes no
 * unitID.
 */
using UnityEngine;

public class TranhTaiCaoThapTop : BoardItem
{
    public UILabel time;
    public UILabel userName;
    public UILabel betMoney;
    public UILabel reward;
    public UILabel boBai;

    /// <summary>
    /// The arguments are taken in declaration order but written in a different order; each label is
    /// set once.
    /// </summary>
    public void setItem(string time, string userName, string betMoney, string reward, string boBai) {
        this.reward.text = reward;
        this.userName.text = userName;
        this.time.text = time;
        this.boBai.text = boBai;
        this.betMoney.text = betMoney;
    }
}
