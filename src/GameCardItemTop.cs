/*
 * Fills one card-game leaderboard row with position, name, level and score labels.
 */
using UnityEngine;

public class GameCardItemTop : MonoBehaviour
{
    public UILabel no;
    public UILabel userName;
    public UILabel exp;
    public UILabel score;

    public void setItem(int no, string name, string exp, string score) {
        this.no.text = no.ToString();
        this.userName.text = name;
        this.exp.text = exp;
        this.score.text = score;
    }
}
