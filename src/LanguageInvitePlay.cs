/*
 * Sets the invite panel's column headers, the selection label, the invite button and the
 * select-all label once at startup, using the language index from GlobalVariable.Instance.
 */
using UnityEngine;

public class LanguageInvitePlay : MonoBehaviour {

    public UILabel labelUserName;
    public UILabel labelGold;
    public UILabel labelLevel;
    public UILabel labelRank;
    public UILabel labelSlected;
    public UILabel labelButtonInvite;
    public UILabel labelSelectAll;
   

    void Start()
    {
        InitTextInvitePlay(GlobalVariable.Instance.indexLanguage);
    }

    private void InitTextInvitePlay(int indexLanguage)
    {
            // Each DefineLanguage table used here must have an entry at that index.
            labelUserName.text = DefineLanguage.FriendAccName[indexLanguage];
            labelGold.text = DefineLanguage.FriendTotalMoney[indexLanguage];
            labelLevel.text = DefineLanguage.FriendRank[indexLanguage];
            labelRank.text = DefineLanguage.FriendLevel[indexLanguage];
            labelSlected.text = DefineLanguage.FriendSelected[indexLanguage];
            labelButtonInvite.text = DefineLanguage.FriendInviteLower[indexLanguage];
            labelSelectAll.text = DefineLanguage.FriendSelectedAll[indexLanguage];
    }

}
