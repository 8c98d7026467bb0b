/*
 * A single card. Up turns it face down (child 0 on, child 1 off, vien hidden). Mo shows a prize
 * and picks an icon by amount. Active forwards a click on an unopened card to
 * daoVang.ProcOpenCard. setWin changes the face sprite and shows vien.
 */
using UnityEngine;

public class ThuyCungItemDaoVang : MonoBehaviour {

	public ThuyCungDaoVang daoVang;

	public UISprite icon;

	public UILabel prize;

    bool _isMo = false;

    public GameObject vien;

    public void Up () {
        _isMo = false;

        transform.GetChild(0).gameObject.SetActive(true);
        transform.GetChild(1).gameObject.SetActive(false);

        vien.SetActive(false);

        transform.GetChild(1).GetComponent<UISprite>().spriteName = "6";
    }

    public void Mo (int prize) {
        _isMo = true;

        this.prize.text = prize + string.Empty;

        // Icon bands are ≤500, 501–999, 1000–1499 and ≥1500; a prize of 100 gets "7".
        if (prize <= 500) {
            icon.spriteName = "7";
        } else if (prize < 1000) {
            icon.spriteName = "8";
        } else if (prize < 1500) {
            icon.spriteName = "9";
        } else {
            icon.spriteName = "12";
        }

        icon.MakePixelPerfect();

        transform.GetChild(0).gameObject.SetActive(false);
        transform.GetChild(1).gameObject.SetActive(true);
    }

    void Active () {
        // An opened card ignores further clicks until Up clears _isMo.
        if (_isMo)
            return;

        daoVang.ProcOpenCard(this);
    }

    public void setWin() {
        transform.GetChild(1).GetComponent<UISprite>().spriteName = "10";
        vien.SetActive(true);
    }
}
