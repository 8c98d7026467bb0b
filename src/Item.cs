/*
 * A clickable mini-game tile: it shows an icon chosen by gameID, animates its jackpot label toward
 * each value passed to SetJackpot, and on press opens the matching mini-game through
 * MiniGameManager or shows a login notice.
 */
using UnityEngine;

public class Item : MonoBehaviour {

    public int gameID = 0;

    public UILabel gamename;
    public UILabel gamejackpot;
    public MiniGameManager minigame;

    /// <summary>
    /// OnPress opens a game only when this is 0; any other value shows the login notice.
    /// </summary>
    public int login = 0; //1: Chua login

    private long quy = 0;

    private long countCache = 0;
    private int countValue = 0;
    private bool isCountUp = false;

    private long oldquy = 0;

    private bool isSwitchBet = true;



    void Awake()
    {
        // Awake finds the child labels by name, so the tile prefab needs "Gamename" and
        // "Gamejackpot" children with UILabel components.
        gamename = transform.gameObject.transform.Find("Gamename").GetComponent<UILabel>();
        gamejackpot = transform.gameObject.transform.Find("Gamejackpot").GetComponent<UILabel>();
    }

    /// <summary>
    /// On the first call oldquy is still 0 and is set to the new value, so the distance is 0 and
    /// the label simply shows it. Later calls animate from the previous value: for example, 1000
    /// then 1050 gives countCache 50, counting up.
    /// </summary>
    public void SetJackpot(long quy)
    {
        if (oldquy == 0)
        {
            oldquy = quy;
        }
        else
        {
            oldquy = this.quy;
        }
        this.quy = quy;

        countCache = (long)Mathf.Abs((float)(quy - oldquy));

        if (oldquy < quy)
        {
            isCountUp = true;
        }
        else
        {
            isCountUp = false;
        }
        countValue = 0;
        // Schedules StartCountQuy every 0.01 seconds; each tick moves the shown value by one.
        InvokeRepeating("StartCountQuy", 0.0f, 0.01f);
    }

    void StartCountQuy()
    {
        countValue++;

        // Cancels once countValue reaches the distance, yet this tick still moves the value, so
        // exactly countCache steps are taken when countCache is at least 1.
        if (countValue >= countCache)
        {
            CancelInvoke("StartCountQuy");
        }

        if (isCountUp)
        {
            oldquy++;
        }
        else if (countCache > 0)
        {
            oldquy--;
        }

        gamejackpot.text = CommonFunction.FormatMoney(oldquy);
    }

    void Start()
    {
        //Set icon item
        UISprite iconItem = transform.gameObject.transform.Find("Border").transform.Find("Icon").GetComponent<UISprite>();

        // A gameID without a case, such as 2 or 4, keeps the prefab's sprite.
        switch (gameID)
        {
            case 0: //Pocker
                iconItem.spriteName = "12";
            break;

            case 1: //Slot777
                iconItem.spriteName = "13";
            break;       

            case 3: //Tranh tai cao thap
                iconItem.spriteName = "10";
            break;   
            
            case 5: //No hu than tai
                iconItem.spriteName = "11";
            break;

            case 6://Tranh tai 3 co bida
                iconItem.spriteName = "9";
            break;
        }
    }

    void Update()
    {
    }

    public void OnPress(bool isPressed)
    {
        if (isPressed)
        {
            Debug.Log("I was pressed on item " + gameID + "!");

            if (login == 0)
            {
                switch (gameID)
                {
                    case 0:
                        minigame.ShowPocker();
                        break;

                    case 1:
                        minigame.ShowSlot777();
                        break;


                    case 3:
                        minigame.ShowTranhTaiCaoThap();
                        break;


                    case 5:
                        minigame.ShowNoHuThanTai();
                        break;

                    case 6:
                        minigame.ShowTranhTaiCaoThapBida();
                        break;
                }

                // While logged in, any press closes the jackpot picker, even for a gameID that has
                // no case.
                minigame.CloseDialogPickJackpot();
            }
            else
            {
                Debug.Log("Moi ban dang nhap");
                GameObject.Find("UserAuth").GetComponent<UserAuth>().notiMessage.ShowNotification("Mời bạn đăng nhập game để chơi.");
            }

            

            
        }
    }
}
