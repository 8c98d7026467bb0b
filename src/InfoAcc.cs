/*
 * Shows a player's account panel and fills it from the server. In the full-screen InfoAcc mode,
 * Start picks the info or history sub-panel from the top NavgatorScreen entry, requests the
 * account through PoolAPI and fetches the avatar list. OnDoneLoadInfo then binds the name, avatar,
 * VIP badge, skinny sprite and statistics. In Dialog mode Start returns at once, so loading
 * happens only through the public LoadingDataInfo; when it finishes, doneLoadData fires and
 * panelInfo is shown. An avatar choice stays local in avataSelected until ButtonBack sends it.
 * Each request starts panelLoading, and its callback stops it.
 */
using UnityEngine;
using System.Collections;
using System;
using SimpleJSON;
using socketplugin;
using System.Text;

/// <summary>
/// Implements updateavatarListener so that ButtonBack can pass this object to callupdateavatar as
/// the receiver of the reply.
/// </summary>
public class InfoAcc : MonoBehaviour, updateavatarListener
{
    /// <summary>
    /// Signature of doneLoadData. OnDoneLoadInfo invokes it only in Dialog mode, once the account
    /// header is bound and before the statistics are filled.
    /// </summary>
    public delegate void DonLoadDataInfo();
    /// <summary>
    /// InfoAcc is the full panel with navigation, Escape handling and the skinny countdown. In
    /// Dialog mode Start does nothing, and OnDoneLoadInfo calls doneLoadData and reveals panelInfo
    /// instead.
    /// </summary>
    public enum PanelInfoType
    {
        InfoAcc,
        Dialog
    }

    public DonLoadDataInfo doneLoadData;
    public GameObject panelListAvata;
    public GameObject scrollViewAvata;
    public GameObject itemAvata;
    public GameObject buttonAvata;
    /// <summary>
    /// Becomes true after the first avatar list reply. Later replies then only move the selection
    /// marker instead of instantiating the items again.
    /// </summary>
    private bool isCreatedAvataItem = false;
    /// <summary>
    /// Id of the avatar picked in the list. While it is empty, ButtonBack sends no avatar update.
    /// </summary>
    private String avataSelected = string.Empty;
    public PanelInfoType infoType ;
    /// <summary>
    /// Fallback texture passed to CommonFunction.LoadImageAvata, both for the list items and for
    /// the chosen avatar.
    /// </summary>
    public Texture2D defaultAvata;

    public UI2DSprite spriteAvata;
    public UILabel labelAccName;
    public UILabel labelTotalCoin;
    public UISlider sliderExp;
    public UILabel labelLevel;
    public UILabel totalLevel;
    public UISprite spriteAccType;
    public UILabel labelID;
    public UI2DSprite sprite2DSkinny;
    public SkinnyCache skinnyCache;
    public UILabel labelXP;
    public TimeLeftSkinny timeLeftSkinny;
    public GameObject vip;

    //Labels
    public UILabel labelTongTienCaoNhat;
    public UILabel labelSoTienKiemDuoc;
    public UILabel labelThangLonNhat;
    public UILabel labelTranUNhanhNhat;
    public UILabel labelTongSoTranDau;
    public UILabel labelTiLeTranU;
    public UILabel labelSoCoTrungBinh1TranU;
    public UILabel labelSoCoTrungBinh1Tran;
    public UILabel labelThangLienTiepNhieuNhat;
    public UILabel labelThangLienTiep;
    public UILabel labelTiLeTranVuotSoSeo;
    public UILabel labelTiLeTranMom;
    public UILabel labelSoSeoTrungBinh1Tran;
    public UILabel labelSoLaHaTrungBinh1Tran;

    public UILabel valueTongTienCaoNhat;
    public UILabel valueSoTienKiemDuoc;
    public UILabel valueThangLonNhat;
    public UILabel valueTranUNhanhNhat;
    public UILabel valueTongSoTranDau;
    public UILabel valueTiLeTranU;
    public UILabel valueSoCoTrungBinh1TranU;
    public UILabel valueSoCoTrungBinh1Tran;
    public UILabel valueThangLienTiepNhieuNhat;
    public UILabel valueThangLienTiep;
    public UILabel valueTiLeTranThuaViSeo;
    public UILabel valueTiLeTranMom;
    public UILabel valueSoSeoTrungBinh1Tran;
    public UILabel valueSoLaHaTrungBinh1Tran;

    public InfoAccState currInfoState;
    public GameObject panelInfo;
    public GameObject panelHistoryPlay;
    public UIInput inputIdReceive;
    public UIInput inputTotalGold;
    public NotiMessage notiMessage;
    public PanelLoading panelLoading;
    public GameObject scrollViewHistory;

    public enum InfoAccState
    {
        Info,
        History
    }

    /// <summary>
    /// Order matters here. PeekScreen is read before BackScreen pops that entry, so the History
    /// check sees the entry that opened this panel.
    /// </summary>
    void Start()
    {
        if (infoType == PanelInfoType.Dialog)
        {
            return;
        }

        if (NavgatorScreen.PeekScreen() == (int)PanelScreen.History)
        {
            ChangeInfoAccState(InfoAccState.History);
        }
        else
        {
            ChangeInfoAccState(InfoAccState.Info);
        }

        // Requests the logged-in player's own data. The reply arrives later in OnDoneLoadInfo.
        LoadingDataInfo(ShareNetWork.player.userid);

        NavgatorScreen.BackScreen();
        // Binds the static captions now so they show before the account reply arrives;
        // OnDoneLoadInfo binds them again.
        BindLabelInfo();

        // Fetching the list here builds the avatar items before ShowDialogAvata opens the list.
        // Once they exist, that later fetch only refreshes the selection marker.
        PoolAPI pool = FindObjectOfType<PoolAPI>();
        pool.ExecuteListAvata(OnDoneLoadListAvata);

        //ko cho chọn avata là FB
        if (ShareNetWork.player.ilogin == 2)
        {
            buttonAvata.SetActive(false);
        }
        else
        {
            buttonAvata.SetActive(true);
        }
    }

    void Update()
    {
        // Escape takes the same path as the back button, including the pending avatar update, but
        // only in the full InfoAcc mode.
        if (Input.GetKeyDown(KeyCode.Escape) && infoType == PanelInfoType.InfoAcc)
        {
            SoundManager.instance.PlayEfxChangeScene();
            ButtonBack();
        }
    }

    #region Button Function

    /// <summary>
    /// Stops the loading overlay and advances the tutorial while TutorialStatus is 0. It then
    /// commits a chosen avatar, loads the scene that the top NavgatorScreen entry maps to and pops
    /// that entry. Any entry it does not recognise falls back to MenuGame.
    /// </summary>
    public void ButtonBack()
    {
        panelLoading.StopLoad();
        SoundManager.instance.PlayEfxChangeScene();
        int back = NavgatorScreen.PeekScreen();
        if (PlayerPrefs.GetInt("TutorialStatus") == 0)
        {
            FindObjectOfType<TutorialBida>().NextStep((int)Tutorial.Acount);
        }

        // The avatar is stored and sent here rather than on click, so browsing the list sends no
        // requests. The reply comes back to doneupdateavatar or exceptionupdateavatar.
        if (avataSelected != string.Empty)
        {
            ShareNetWork.player.avatar = avataSelected;
            ShareNetWork.centersenddata.callupdateavatar(this, avataSelected);
        }

        switch (NavgatorScreen.CheckIdAndSwitchScene(back))
        {
            case NavgatorScreen.Scence.Menu:
                AutoFade.LoadLevel("MenuGame", 0.5f, 0.2f, Color.clear);
                NavgatorScreen.BackScreen();
                break;

            case NavgatorScreen.Scence.SelectRoom:
                AutoFade.LoadLevel("ChonPhong", 0.5f, 0.2f, Color.clear);
                NavgatorScreen.BackScreen();
                break;

            case NavgatorScreen.Scence.LuckyBox:
                AutoFade.LoadLevel("LuckyBox", 0.5f, 0.2f, Color.clear);
                NavgatorScreen.BackScreen();
                break;

            default:
                AutoFade.LoadLevel("MenuGame", 0.5f, 0.2f, Color.clear);
                NavgatorScreen.BackScreen();
                break;
        }
    }

    /// <summary>
    /// Activates panelHistoryPlay, the same object that ChangeInfoAccState shows for the History
    /// state; CancelTransferGold hides it again.
    /// </summary>
    public void ButtonTransferGold()
    {
        print("Transfer Gold");
        panelHistoryPlay.SetActive(true);
    }

    /// <summary>
    /// Pushes InfoAcc and then Friend onto the NavgatorScreen stack before loading the Friend
    /// scene. ButtonAchievement does the same for MailBox.
    /// </summary>
    public void ButtonFriend()
    {
        SoundManager.instance.PlayEfxChangeScene();
        NavgatorScreen.AddScreen((int)PanelScreen.InfoAcc);
        NavgatorScreen.AddScreen((int)PanelScreen.Friend);
        AutoFade.LoadLevel("Friend", 0.5f, 0.2f, Color.clear);
    }

    public void ButtonAchievement()
    {
        SoundManager.instance.PlayEfxChangeScene();
        NavgatorScreen.AddScreen((int)PanelScreen.InfoAcc);
        NavgatorScreen.AddScreen((int)PanelScreen.MailBox);
        AutoFade.LoadLevel("MailBox", 0.5f, 0.2f, Color.clear);
    }

    /// <summary>
    /// Switches to the history view at once, while the request is still running. OnDoneHistoryTD
    /// stops the overlay and fills the list.
    /// </summary>
    public void ButtonSchedule()
    {
        panelLoading.StartLoading();
        SoundManager.instance.PlayEfxClicked();
        PoolAPI pool = FindObjectOfType<PoolAPI>();
        pool.ExecuteHistoryTD(OnDoneHistoryTD);
        ChangeInfoAccState(InfoAccState.History);
    }

    /// <summary>
    /// Hands the raw result list to the InfiniteListPopulator on scrollViewHistory, typed
    /// HistoryWL, and starts it. shopObj points back at this object.
    /// </summary>
    void OnDoneHistoryTD(ArrayList result)
    {
        panelLoading.StopLoad();
        InfiniteListPopulator scrollTD = scrollViewHistory.GetComponent<InfiniteListPopulator>();
        scrollTD.shopObj = this.gameObject;
        scrollTD.listItemsScrollView = result;
        scrollTD.scrollViewType = InfiniteListPopulator.ScrollViewType.HistoryWL;
        scrollTD.onDoneLoadData = OnDoneLoadDataHistoryTD;
        scrollTD.StartDemo();
    }

    /// <summary>
    /// Passed to the populator as onDoneLoadData; it takes no action.
    /// </summary>
    void OnDoneLoadDataHistoryTD()
    {
    }

    #endregion

    #region Ham phu chuyen tai khoan

    /// <summary>
    /// Only logs the entered receiver id and amount; this method makes no transfer request.
    /// </summary>
    public void StartTransferGold()
    {
        print(inputIdReceive.value + " == " + inputTotalGold.value);
    }

    public void CancelTransferGold()
    {
        panelHistoryPlay.SetActive(false);
    }

    #endregion

    #region Load Data InfoAcc


    /// <summary>
    /// Shows the loading panel; OnDoneLoadInfo stops it, also when the result is empty, where it
    /// returns early.
    /// </summary>
    public void LoadingDataInfo(int userId)
    {
        panelLoading.StartLoading();
        PoolAPI pool = FindObjectOfType<PoolAPI>();

        pool.ExecuteInfoAcc(OnDoneLoadInfo, userId);
    }



    /// <summary>
    /// Waits on CacheAvataFriend.GetAvata through CoroutineWithData, passing the nick as uid and an
    /// empty avatar id. It then builds a sprite from the 64x64 region at the texture's origin, so
    /// the texture must be at least that large.
    /// </summary>
    IEnumerator LoadAvataFB(int userId, string uid)
    {
        CoroutineWithData cd = new CoroutineWithData(this, CacheAvataFriend.GetAvata(userId, uid, string.Empty));
        yield return cd.coroutine;
        Texture2D texture = cd.result as Texture2D;
        spriteAvata.sprite2D = Sprite.Create(texture, new Rect(0, 0, 64, 64), Vector2.zero);
    }

    /// <summary>
    /// Same as LoadAvataFB, except that it passes the avatar id and leaves the uid empty. It is
    /// used for typelogin 0 and 1.
    /// </summary>
    IEnumerator LoadAvataGuestAndAcc(int userId, string avataid)
    {
        CoroutineWithData cd = new CoroutineWithData(this, CacheAvataFriend.GetAvata(userId, string.Empty, avataid));
        yield return cd.coroutine;
        Texture2D texture = cd.result as Texture2D;
        spriteAvata.sprite2D = Sprite.Create(texture, new Rect(0, 0, 64, 64), Vector2.zero);
    }

    /// <summary>
    /// Binds the first node of the account reply to the panel. Captions are bound before the empty
    /// check, so they still show when no data comes back; in that case the overlay is stopped and
    /// nothing else changes.
    /// </summary>
    void OnDoneLoadInfo(ArrayList result)
    {
        BindLabelInfo();

        if (result.Count == 0)
        {
            panelLoading.StopLoad();
            return;
        }

        JSONNode node = result[0] as JSONNode;

        // typelogin 2 loads the picture by nick, and 0 or 1 by avatar id. Any other value leaves
        // the avatar sprite as it was.
        switch (node["typelogin"].AsInt)
        {
            case 2:
                StartCoroutine(LoadAvataFB(node["userId"].AsInt, node["nick"].Value));
                break;

            case 1:
                StartCoroutine(LoadAvataGuestAndAcc(node["userId"].AsInt, node["avatar"].Value));
                break;

            case 0:
                StartCoroutine(LoadAvataGuestAndAcc(node["userId"].AsInt, node["avatar"].Value));
                break;
        }

        // An empty name falls back to the id; for example, userId 42 shows "Player42".
        labelAccName.text = (node["name"].Value == string.Empty) ? "Player" + node["userId"].Value : node["name"].Value;
        sliderExp.value = CommonFunction.GetCurPerXP(node["xp"].AsDouble);
        totalLevel.text = CommonFunction.GetLevel((long)node["xp"].AsDouble).ToString();
        labelLevel.text = CommonFunction.GetAchievement(node["achievement"].AsDouble, GlobalVariable.Instance.indexLanguage).ToUpper();
        // money and xp must be integer text, because long.Parse throws on decimals or empty
        // values. A throw here would stop binding with the overlay still running.
        labelTotalCoin.text = CommonFunction.FormatMoney(long.Parse(node["money"].Value));
        CommonFunction.CoinWithText(labelTotalCoin.GetComponent<UIWidget>(), labelTotalCoin.transform.GetChild(0), 15);
        // vip 0 hides both the account-type sprite and the second child under the avatar's parent.
        // Values 1 to 3 pick a badge sprite through SpriteAchievement.
        if (node["vip"].AsInt == 0)
        {
            spriteAccType.gameObject.SetActive(false);
            spriteAvata.transform.parent.GetChild(1).gameObject.SetActive(false);
        }
        else
        {
            spriteAvata.transform.parent.GetChild(1).gameObject.SetActive(true);
            spriteAccType.gameObject.SetActive(true);
            spriteAccType.spriteName = SpriteAchievement(node["vip"].AsInt);
        }
        labelID.text = node["userId"].Value;
        labelTotalCoin.transform.parent.GetComponent<UITable>().Reposition();

        labelXP.text = CommonFunction.FormatMoney(long.Parse(node["xp"].Value)) + "/" + CommonFunction.FormatMoney(CommonFunction.GetMaxXP(node["xp"].AsDouble));
        string strJson = PlayerPrefs.GetString("SkinnyData");
        ArrayList listSkiny = CommonFunction.ConvertStrJSONToArrayList(strJson);
        // gayDanh is 1-based and must lie between 1 and the cache length; a value of 3 shows
        // skinies[2].
        sprite2DSkinny.sprite2D = skinnyCache.skinies[node["gayDanh"].AsInt-1];
        sprite2DSkinny.MakePixelPerfect();
        // Only the full panel runs the skinny countdown. The dialog instead signals its owner
        // through doneLoadData before the statistics are filled.
        if (infoType == PanelInfoType.InfoAcc)
        {
            StartTimeLeftSkinny();
        }
        else
        {
            if (doneLoadData != null)
            {
                doneLoadData();
            }
        }

        LoadDataGroup1(node);
        LoadDataGroup2(node);

        panelLoading.StopLoad();
        // In Dialog mode the stats scroll view is reset to its start, and panelInfo becomes
        // visible only now, after every value is set.
        if (infoType == PanelInfoType.Dialog)
        {
            transform.GetChild(1).Find("ScrollViewInfo").GetComponent<UIScrollView>().ResetPosition();
            if (panelInfo != null)
            {
                panelInfo.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Sets the fixed captions of the statistics grid from DefineLanguage arrays indexed by the
    /// current language. LoadDataGroup1 and LoadDataGroup2 fill the matching value labels.
    /// </summary>
    void BindLabelInfo()
    {
        labelTongTienCaoNhat.text = DefineLanguage.InfoAccTongTienCaoNhat[GlobalVariable.Instance.indexLanguage];
        labelSoTienKiemDuoc.text = DefineLanguage.InfoAccSoTienKiemDuoc[GlobalVariable.Instance.indexLanguage];
        labelThangLonNhat.text = DefineLanguage.InfoAccThangLonNhat[GlobalVariable.Instance.indexLanguage];
        labelTranUNhanhNhat.text = DefineLanguage.InfoAccTranUNhanhNhat[GlobalVariable.Instance.indexLanguage];
        labelTongSoTranDau.text = DefineLanguage.InfoAcTongSoTranDau[GlobalVariable.Instance.indexLanguage];
        labelTiLeTranU.text = DefineLanguage.InfoAccTiLeTranU[GlobalVariable.Instance.indexLanguage];
        labelSoCoTrungBinh1TranU.text = DefineLanguage.InfoAccSoCoTrungBinh1TranU[GlobalVariable.Instance.indexLanguage];
        labelSoCoTrungBinh1Tran.text = DefineLanguage.InfoAccSoCoTrungBinh1Tran[GlobalVariable.Instance.indexLanguage];
        labelThangLienTiepNhieuNhat.text = DefineLanguage.InfoAccThangLienTiepNhieuNhat[GlobalVariable.Instance.indexLanguage];
        labelThangLienTiep.text = DefineLanguage.InfoAccThangLienTiep[GlobalVariable.Instance.indexLanguage];
        labelTiLeTranVuotSoSeo.text = DefineLanguage.InfoAccTiLeTongSoTranThuaViSeo[GlobalVariable.Instance.indexLanguage];
        labelTiLeTranMom.text = DefineLanguage.InfoAccTiLeTranMom[GlobalVariable.Instance.indexLanguage];
        labelSoSeoTrungBinh1Tran.text = DefineLanguage.InfoAccTongSoSeo[GlobalVariable.Instance.indexLanguage];
        labelSoLaHaTrungBinh1Tran.text = DefineLanguage.InfoAccSoLaHaTrungBinh1Tran[GlobalVariable.Instance.indexLanguage];
    }

    /// <summary>
    /// The [CDFE02] prefix is an NGUI color tag. Amount and count fields go through long.Parse and
    /// FormatMoney, so they must be integer text; rate and average fields are shown exactly as
    /// received.
    /// </summary>
    void LoadDataGroup1(JSONNode node)
    {
        valueTongTienCaoNhat.text = "[CDFE02]" + CommonFunction.FormatMoney(long.Parse(node["moneymax"].Value));
        valueSoTienKiemDuoc.text = "[CDFE02]" + CommonFunction.FormatMoney(long.Parse(node["moneyearn"].Value));
        valueThangLonNhat.text = "[CDFE02]" + CommonFunction.FormatMoney(long.Parse(node["thangduocNN"].Value));
        valueTranUNhanhNhat.text = "[CDFE02]" + CommonFunction.FormatMoney(long.Parse(node["soCoThangNhanhNhat"].Value));
        valueTongSoTranDau.text = "[CDFE02]" + CommonFunction.FormatMoney(long.Parse(node["tongTran"].Value));
        valueTiLeTranU.text = "[CDFE02]" + node["tyleUUU"].Value;
        valueSoCoTrungBinh1TranU.text = "[CDFE02]" + node["soCoTBDeUUU"].Value;
        valueSoCoTrungBinh1Tran.text = "[CDFE02]" + node["soCoTBTrong1Tran"].Value;

    }

    /// <summary>
    /// Second half of the statistics grid. Only tongThuaViSEO is parsed as an integer; the others
    /// are copied as text.
    /// </summary>
    void LoadDataGroup2(JSONNode node)
    {
        valueThangLienTiepNhieuNhat.text = "[CDFE02]" + node["soThangLienTiepNN"].Value;
        valueThangLienTiep.text = "[CDFE02]" + node["soThangLienTiep"].Value;
        valueTiLeTranThuaViSeo.text = "[CDFE02]" + CommonFunction.FormatMoney(long.Parse(node["tongThuaViSEO"].Value));
        valueTiLeTranMom.text = "[CDFE02]" + node["tyleMOM"].Value;
        valueSoSeoTrungBinh1Tran.text = "[CDFE02]" + node["tongSEO"].Value;
        valueSoLaHaTrungBinh1Tran.text = "[CDFE02]" + node["soLaTBHaTrong1Tran"].Value;
    }

    #endregion

    #region RestAndInit

    /// <summary>
    /// Maps vip levels 1, 2 and 3 to badge sprite names; any other value returns an empty name.
    /// </summary>
    string SpriteAchievement(int index)
    {
        string path = string.Empty;
        switch (index)
        {
            case 1:
                path = "VIP Green1";
                break;
            case 2:
                path = "VIP Pink2";
                break;
            case 3:
                path = "VIP Red 3";
                break;
        }
        return path;
    }

    /// <summary>
    /// Splits ShareNetWork.player.liststick into entries on ':' and fields on '&amp;', and takes
    /// field 2 of the first entry whose field 1 is "1". For "4&amp;0&amp;0:7&amp;1&amp;3600:" the
    /// trailing empty entry is skipped and timeLeft becomes 3600. A positive value starts the
    /// countdown with DoneTimeLeft as its end callback; otherwise the timer is hidden.
    /// </summary>
    void StartTimeLeftSkinny()
    {
        string[] sticks = ShareNetWork.player.liststick.Split(':');
        long timeLeft = 0;
        for (int i = 0; i < sticks.Length; i++)
        {
            if (sticks[i] == null || sticks[i] == string.Empty)
            {
                continue;
            }

            // Each non-empty entry needs at least one '&', and the matching entry needs two.
            if (sticks[i].Split('&')[1] == "1")
            {
                timeLeft = long.Parse(sticks[i].Split('&')[2]);
                break;
            }
        }

         if (timeLeft > 0)
        {
            timeLeftSkinny.gameObject.SetActive(true);
            timeLeftSkinny.doneTimeLeft = DoneTimeLeft;
            timeLeftSkinny.StartReduceTime(timeLeft);
        }
        else
        {
            timeLeftSkinny.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Runs when the countdown ends. The skinny sprite falls back to the first cached entry and the
    /// timer is hidden.
    /// </summary>
    void DoneTimeLeft()
    {
        sprite2DSkinny.sprite2D = skinnyCache.skinies[0];
        timeLeftSkinny.gameObject.SetActive(false);
    }

    /// <summary>
    /// Shows exactly one of panelInfo and panelHistoryPlay.
    /// </summary>
    public void ChangeInfoAccState(InfoAccState state)
    {
        switch (state)
        {
            case InfoAccState.Info:
                panelInfo.SetActive(true);
                panelHistoryPlay.SetActive(false);
                break;

            case InfoAccState.History:
                panelInfo.SetActive(false);
                panelHistoryPlay.SetActive(true);
                break;
        }
    }

    #endregion

    #region Button Choose Avata
    /// <summary>
    /// Opens the list and fetches it again. After the first build, that reply only moves the
    /// selection marker.
    /// </summary>
    public void ShowDialogAvata()
    {
        SoundManager.instance.PlayEfxClicked();
        panelListAvata.SetActive(true);
        PoolAPI pool = FindObjectOfType<PoolAPI>();
        pool.ExecuteListAvata(OnDoneLoadListAvata);
    }


    public void CloseDialogAvata()
    {
        SoundManager.instance.PlayEfxClicked();
        panelListAvata.SetActive(false);
    }

    /// <summary>
    /// result[0] holds an array of avatar entries. The first non-empty reply creates one item per
    /// entry whose active flag is non-zero. Each item is named by its id, so ButtonMessageAvata can
    /// read the choice from the clicked object, and the current avatar is marked by the item's
    /// second child. Later replies clear every marker and set it again on the item named after
    /// ShareNetWork.player.avatar.
    /// </summary>
    void OnDoneLoadListAvata(ArrayList result)
    {
        // A null or empty reply leaves isCreatedAvataItem false, so the next reply still builds
        // the items.
        if (result == null)
        {
            return;
        }

        if (result.Count == 0)
        {
            return;
        }

        if (!isCreatedAvataItem)
        {
            JSONNode node = result[0] as JSONNode;
            for (int i = 0; i < node.Count; i++)
            {
                JSONNode nodeItem = node[i];
                if (nodeItem["active"].AsInt == 0)
                {
                    continue;
                }
                GameObject itemObj = (GameObject)Instantiate(itemAvata);
                itemObj.transform.parent = scrollViewAvata.transform.GetChild(0);
                itemObj.GetComponent<UIButtonMessage>().target = this.gameObject;
                itemObj.GetComponent<UIDragScrollView>().scrollView = scrollViewAvata.GetComponent<UIScrollView>();
                itemObj.transform.localScale = Vector3.one;
                itemObj.name = nodeItem["id"].Value;

                if (ShareNetWork.player.avatar == nodeItem["id"].Value)
                {
                    itemObj.transform.GetChild(1).gameObject.SetActive(true);
                }

                // Cache key for the image: the id, the "=AvataAcc=" marker and the file name taken
                // from the URL. ChangeAvata builds its key the same way.
                string textureName = nodeItem["id"].Value + "=AvataAcc=" + CommonFunction.GetTextureNameFromUrl(nodeItem["image"].Value);
                StartCoroutine(CommonFunction.LoadImageAvata(textureName, itemObj.transform.GetChild(0).GetComponent<UI2DSprite>(), defaultAvata, nodeItem["image"].Value));
            }
        }
        else
        {
            Transform tableTrans = scrollViewAvata.transform.GetChild(0);
            for (int i = 0; i < tableTrans.childCount; i++)
            {
                tableTrans.GetChild(i).GetChild(1).gameObject.SetActive(false);
            }

            for (int i = 0; i < tableTrans.childCount; i++)
            {
                if (ShareNetWork.player.avatar == tableTrans.GetChild(i).name)
                {
                    tableTrans.GetChild(i).GetChild(1).gameObject.SetActive(true);
                }
            }
        }

        scrollViewAvata.transform.GetChild(0).GetComponent<UITable>().Reposition();

        isCreatedAvataItem = true;

    }

    /// <summary>
    /// Target of each item's UIButtonMessage. Only the local preview changes here; the choice
    /// reaches the server in ButtonBack.
    /// </summary>
    public void ButtonMessageAvata(GameObject obj)
    {
        SoundManager.instance.PlayEfxClicked();
        panelListAvata.SetActive(false);
        avataSelected = obj.name;
        ChangeAvata(avataSelected);
    }

    /// <summary>
    /// Resolves the URL from the avatar id and loads it into the main avatar sprite, with
    /// defaultAvata as the fallback.
    /// </summary>
    void ChangeAvata(string avataId)
    {
        string avataUrl = CommonFunction.GetUrlAvataById(avataId);
        string textureName = avataId + "=AvataAcc=" + CommonFunction.GetTextureNameFromUrl(avataUrl);

        StartCoroutine(CommonFunction.LoadImageAvata(textureName, spriteAvata, defaultAvata, avataUrl));
    }

    #endregion



    /// <summary>
    /// updateavatarListener callbacks for the request sent in ButtonBack; neither one reacts to the
    /// outcome.
    /// </summary>
    public void doneupdateavatar()
    {
    }

    public void exceptionupdateavatar()
    {
    }
}
