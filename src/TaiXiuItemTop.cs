/*
 * Fills one leaderboard row with a rank, an account name and a total, each written directly to its
 * label.
 */
using UnityEngine;

public class TaiXiuItemTop : BoardItem
{
    public UILabel rank;
    public UILabel accName;
    public UILabel totalMoney;

    public void setItem(string rank, string accName, string totalMoney) {
        this.rank.text = rank;
        this.accName.text = accName;
        this.totalMoney.text = totalMoney;
    }
}
