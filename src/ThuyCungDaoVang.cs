/*
 * Runs a pick-three card round. Show resets the cards and calls MainCallDaoVang(0). Each opened
 * card reveals listPrize[openCount]; MainCallDaoVang(1) follows the first card and
 * MainCallDaoVang(2) the third. Three equal prizes mark all three cards as won and show the
 * amount. DoneMiner refreshes the turn label and, after the third card, starts a new session 2 s
 * later.
 */
using UnityEngine;
using System.Collections.Generic;

public class ThuyCungDaoVang : MonoBehaviour {

	public ThuyCungMain mainPanel;

	//Main data
	public UILabel SelectTurns;

	public ThuyCungItemDaoVang[] listItem;

    public int turns = 0;
    int openCount = 0;
    /// <summary>
    /// Holds the opened cards in order so the win marks go to exactly the three picked.
    /// </summary>
    List<ThuyCungItemDaoVang> itemList = new List<ThuyCungItemDaoVang>();

    public UILabel winText;

    public int[] listPrize = { 100, 100, 100 };

    void ThemLuot () {
        Debug.Log("add turns");
    }

    public void SetLuotChoi (int turns) {
        this.turns = turns;

        SelectTurns.text = "Lượt mở: " + turns;
    }

    public void Show () {
        gameObject.SetActive(true);

        PrepareNewSession();
    }

	void Hide () {
        SoundManager.instance.PlayEfxClicked();

        gameObject.SetActive(false);
	}

    void PrepareNewSession () {
        openCount = 0;
        itemList.Clear();

        for (int i = 0; i < listItem.Length; i++) {
            listItem[i].Up();
        }

        winText.transform.parent.gameObject.SetActive(false);

        mainPanel.MainCallDaoVang(0);
    }

    public void ProcOpenCard (ThuyCungItemDaoVang item) {
        // No card opens while turns is zero or below, or after three cards have been opened.
        if (turns <= 0)
            return;

        // neu mo qua 3 the khong lam gi ca
        if (openCount >= 3)
            return;

        itemList.Add(item);

        // Show ket qua trong item nay
        item.Mo(listPrize[openCount]);
        // Incremented after the prize read, so the prizes go out in listPrize order 0, 1, 2.
        openCount++;

        if (openCount == 1){
            mainPanel.MainCallDaoVang(1);
        }
        else if (openCount == 3) {
            // neu trung 3 trung dan show TRUNG nho len itemList do
            if (listPrize[0] == listPrize[1] && listPrize[1] == listPrize[2]) {
                // With the default prizes {100, 100, 100}, every third card wins and shows +100.
                itemList[0].setWin();
                itemList[1].setWin();
                itemList[2].setWin();

                ShowWinMoney(listPrize[0]);
                mainPanel.soundMng.PlayCoin(SoundManager.instance.IsSoundOn);
            }

            //gui tin nhan di
            mainPanel.MainCallDaoVang(2);
        }
    }

    public void DoneMiner () {
        SetLuotChoi(turns);

        if (openCount == 3) {
            // Invoke by string name; the 2 s delay keeps the result visible before the cards turn
            // back.
            Invoke("PrepareNewSession", 2);
        }
    }

    void ShowWinMoney (int money) {
        winText.text = "+" + money;
        winText.transform.parent.gameObject.SetActive(true);
    }
}
