/*
 * Drives the bet panel by adding chip values to a separate running total for each side and passing
 * each new total to the controller. Confirming or cancelling clears both totals and hides the
 * three children: child 0 is the quick-chip grid, child 1 the custom-amount grid and child 2 the
 * delete button. Awake caches the chips and must run before InitBetUI relabels them.
 */
using UnityEngine;
using SimpleJSON;

public class BetGroup : MonoBehaviour {

    public PanelTaiXiu controller;

    public UILabel betMode;
    
    Transform GridFastBet;
    Transform GridCustomBet;

    /// <summary>
    /// PlaceBet treats 0 as the first side and any other value as the second, while Accept sends a
    /// total only for 0 or 1.
    /// </summary>
    public int activeGroup;
    public long tempBetTai;
    public long tempBetXiu;

    BetItem[] fastBet;




    void Awake()
    {
        GridFastBet = transform.GetChild(0);
        GridCustomBet = transform.GetChild(1);

        int lenth = GridFastBet.childCount;
        fastBet = new BetItem[lenth];
        for (int i = 0; i < lenth; i++)
        {
            fastBet[i] = GridFastBet.GetChild(i).GetComponent<BetItem>();
        }
    }

    public void InitBetUI(JSONNode data)
    {
        tempBetTai = 0; // chẳng hiểu mô mà tui phải thêm dòng này vào thì hiện số đúng
        for (int i = 0; i < fastBet.Length; i++)
        {
            // Chip i shows data[i]["value"] read as a double and truncated to long, so data needs
            // at least as many entries as the quick-chip grid has children.
            GridFastBet.GetChild(i).GetComponent<BetItem>().Show((long)data[i]["value"].AsDouble);
        }
    }

    /// <summary>
    /// fast bet sẽ kéo thả chip
    /// </summary>
    void PlaceBet(GameObject item)
    {
        long lotteryValue = item.GetComponent<BetItem>().value;
        

        //nếu cược tai thì không tính cược xỉu
        if (activeGroup == 0)
        {
            // The controller receives the side's whole running total rather than the chip just
            // added: chips of 1000 and then 5000 send 1000 and then 6000.
            tempBetTai += lotteryValue;
            controller.PlaceBet(tempBetTai);
        }
        else //cược xỉu không tính cược tài
        {
            tempBetXiu += lotteryValue;
            controller.PlaceBet(tempBetXiu);
        }
    }

    /// <summary>
    /// bet mode sẽ có chức năng chuyển đổi chế độ
    /// nếu là fast bet sẽ chuyển sang custom bet
    /// nếu là custom bet sẽ chuyển sang fast bet
    /// </summary>
    void BetMode()
    {
        // If neither grid is active, nothing changes.
        if (GridFastBet.gameObject.activeSelf)
        {
            SetCustomBet(); //chuyển qua custom bet
        }
        else if (GridCustomBet.gameObject.activeSelf)
        {
            SetFastBet(); //chuyển qua fast bet
        }
    }

    /// <summary>
    /// chấp nhận đặt cược
    /// </summary>
    void Accept()
    {
        // totalValue is read before both totals are zeroed, and it stays 0 if activeGroup is
        // neither 0 nor 1.
        long totalValue = 0;
        if (activeGroup == 0)
        {
            totalValue = tempBetTai;
        }else if(activeGroup == 1)
        {
            totalValue = tempBetXiu;
        }

        tempBetTai = 0;
        tempBetXiu = 0;

        controller.ConfirmBet(activeGroup, totalValue);


        //ẩn ui đi
        transform.GetChild(0).gameObject.SetActive(false);
        transform.GetChild(1).gameObject.SetActive(false);
        transform.GetChild(2).gameObject.SetActive(false);

    }

    void Cancel()
    {
        tempBetTai = 0;
        tempBetXiu = 0;
        // The side is read again from the controller instead of keeping the local choice.
        activeGroup = controller.ActiveGroup;

        controller.CancelBet();

        //ẩn ui đi
        transform.GetChild(0).gameObject.SetActive(false);
        transform.GetChild(1).gameObject.SetActive(false);
        transform.GetChild(2).gameObject.SetActive(false);
    }

    public void SetCustomBet()
    {
        GridFastBet.gameObject.SetActive(false);
        GridCustomBet.gameObject.SetActive(true);
        // The label names the other mode, the one BetMode would switch to.
        betMode.text = "Cược nhanh";
        transform.GetChild(2).gameObject.SetActive(true); // hiện button delete

    }

    public void SetFastBet()
    {
        GridFastBet.gameObject.SetActive(true);
        GridCustomBet.gameObject.SetActive(false);
        betMode.text = "Số khác";
        transform.GetChild(2).gameObject.SetActive(true); // hiện button delete
    }


    /// <summary>
    /// đổi chip nhập tiền để cược
    /// </summary>
    /// <param name="item"></param>
    void CustomBet(GameObject item)
    {
        // The typed value is passed on as a string, unparsed.
        string numberStr = item.GetComponent<BetCustom>().value;

        controller.AddCustomBet(numberStr);
    }



}
