/*
 * Hosts the mailbox scene with three tabs (mail notices, notices and rewards), each a panel that
 * loads its own list when shown. Start reads the screen id on top of NavgatorScreen to choose the
 * first tab and then pops it, so the id left on top decides where callBack returns. The mail tab
 * button is shown only when CommonFunction.CheckConfigExChangeMailBoxAds(2) is true.
 */
using UnityEngine;

public class PanelPublic_MailBox : MonoBehaviour {
    public GameObject panelNotiMail;
    public GameObject panelNoti;
    public GameObject panelReward;
    public PanelLoading loadList;

    public PanelNoti_MailBox notiMail,noti;
    public PanelReward_MailBox reward;

    public UILabel TitleMailBox;

    public UISprite buttonMail;
    public UISprite buttonNoti;
    public UISprite buttonReward;

    /// <summary>
    /// True until the first tab switch, so the tab opened from Start plays no sound; callBack sets
    /// it again, and later switches play the scene-change sound.
    /// </summary>
    private bool isStartScene = true;

    void Start(){
		var index = NavgatorScreen.PeekScreen();
		// The reward tab opens when the config check fails or the previous screen id is 29; id 17
		// opens the notice tab, and any other id opens no tab here.
		if(!CommonFunction.CheckConfigExChangeMailBoxAds(2) || index == 29){
			if(!CommonFunction.CheckConfigExChangeMailBoxAds(2)){
				buttonMail.gameObject.SetActive(false);
			}
			callReward();
		}else if(index == 17){
			callNoti();
        }
        NavgatorScreen.BackScreen();
		buttonMail.gameObject.SetActive(CommonFunction.CheckConfigExChangeMailBoxAds(2));
	}

	void Update ()
	{
		if (Input.GetKeyDown (KeyCode.Escape)) {
			callBack ();
		}
	}

	void callBack()
	{
        SoundManager.instance.PlayEfxChangeScene();
        isStartScene = true;
		var index = NavgatorScreen.PeekScreen();
		// The screen id left after Start's pop picks the scene; for SelectRoom that id is popped
		// as well, and an unmatched scene loads nothing.
		var screen = NavgatorScreen.CheckIdAndSwitchScene(index);
		switch (screen) {
			case NavgatorScreen.Scence.SelectRoom:
				AutoFade.LoadLevel ("ChonPhong", 0.5f, 0.2f, Color.clear);
                NavgatorScreen.BackScreen();
				break;
			case NavgatorScreen.Scence.Menu:
				AutoFade.LoadLevel ("MenuGame", 0.5f, 0.2f, Color.clear);
				break;
			case NavgatorScreen.Scence.InfoAcc:
		AutoFade.LoadLevel ("InfoAcc", 0.5f, 0.2f, Color.clear);
                break;
			case NavgatorScreen.Scence.Shop:
				AutoFade.LoadLevel ("Shop", 0.5f, 0.2f, Color.clear);
				break;
		}
	}

    void SwitchPanel(byte index)
    {
        switch (index){
            case 1:
                // Each case returns if its panel is already active, so tapping the open tab does
                // not reload it. Otherwise the chosen button gets HopThu (10) and the others
                // HopThu (9), the title changes, loading starts, only that panel stays active and
                // its list is requested.
                if (panelNotiMail.activeSelf){
                    return;
                }
                buttonMail.spriteName = "HopThu (10)";
                buttonNoti.spriteName = "HopThu (9)";
				buttonReward.spriteName = "HopThu (9)";
				TitleMailBox.text = DefineLanguage.MailBoxMailNotification[GlobalVariable.Instance.indexLanguage];
                loadList.StartLoading();
                panelNotiMail.SetActive(true);
                panelNoti.SetActive(false);
				panelReward.SetActive(false);
				notiMail.loadNewList();
                break;
            case 2:
                if (panelNoti.activeSelf){
                    return;
                }
                buttonMail.spriteName = "HopThu (9)";
                buttonNoti.spriteName = "HopThu (10)";
				buttonReward.spriteName = "HopThu (9)";
            	TitleMailBox.text = DefineLanguage.MailBoxNotification[GlobalVariable.Instance.indexLanguage];
                loadList.StartLoading();
                panelNotiMail.SetActive(false);
                panelNoti.SetActive(true);
				panelReward.SetActive(false);
                noti.loadNewList();
                break;
            case 3:
                if (panelReward.activeSelf){
                    return;
                }
                buttonMail.spriteName = "HopThu (9)";
                buttonNoti.spriteName = "HopThu (9)";
                buttonReward.spriteName = "HopThu (10)";
				TitleMailBox.text = DefineLanguage.MailBoxTitleReward[GlobalVariable.Instance.indexLanguage];
                loadList.StartLoading();
                panelNotiMail.SetActive(false);
                panelNoti.SetActive(false);
				panelReward.SetActive(true);
                reward.loadNewList();
                break;
            default:
                break;
        }
    }

    void callNotiMail() {
        if (isStartScene){
            isStartScene = false;
        }else{
            SoundManager.instance.PlayEfxChangeScene();
        }
        SwitchPanel(1);
    }

    void callNoti() {
        if (isStartScene){
            isStartScene = false;
        }else{
            SoundManager.instance.PlayEfxChangeScene();
        }
        SwitchPanel(2);
    }

    void callReward() {
        if (isStartScene){
            isStartScene = false;
        }else{
            SoundManager.instance.PlayEfxChangeScene();
        }
        SwitchPanel(3);
    }
}
