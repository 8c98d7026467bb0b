/*
 * Fills one bau cua leaderboard row with rank, user name and reward.
 */
using UnityEngine;

public class BauCuaTomCaTop : BoardItem
{
    public UILabel rank;
    public UILabel userName;
    public UILabel reward;

    public void setItem(string rank, string userName, string reward) {
        this.rank.text = rank;
        this.userName.text = userName;
        this.reward.text = reward;
    }
}
