/*
 * Fills every static label of the friends scene in the language chosen in GlobalVariable when the
 * scene starts. The labels form five groups: friend list, gold transfer dialog, search, win/loss
 * history and invite dialog. Each group has its own public method taking the language index, so
 * one group can be relabelled later with another index. Every string comes from a DefineLanguage
 * array indexed by that number, so the index must be valid for all of them.
 */
using UnityEngine;

public class LanguageFriend : MonoBehaviour
{
    #region LANGUAGE

    //FriendListScene
    public UILabel labelTitle;
    public UILabel labelNoTitle;
    public UILabel labelAccNameTitle;
    public UILabel labelLevelTitle;
    public UILabel labelRankTitle;
    public UILabel labelGiftGoldTitle;
    public UILabel labelInviteTitle;
    public UILabel labelFindFriend;
    public UILabel labelRemoveFriend;

    //FindFriendScene
    public UILabel labelTitleFindFriend;
    public UILabel labelNoTitleFindFriend;
    public UILabel labelAccNameTitleFindFriend;
    public UILabel labelLevelTitleFindFriend;
    public UILabel labelRankTitleFindFriend;
    public UILabel labelGiftGoldTitleFindFriend;
    public UILabel labelInviteTitleFindFriend;
    public UILabel labelFindFriendFindFriend;

    public UILabel labelBoxFHFindFriend;
    public UILabel labelSugetFindFriend;

    //TransferGoldDialog
    public UILabel labelTransferGoldTitle;
    public UILabel labelTransferGold;
    public UILabel labelButtonTransferGold;
    public UILabel labelButtonCancelTransferGold;

    //Invite
    public UILabel labelPhong;
    public UILabel labelCBDuongDan;
    public UILabel labelCBCuocLo10;

    public UILabel labelCuocLa;
    public UILabel labelCuocLo10;
    public UILabel labelSoLaBai;
    public UILabel labelSoSeo;

    //HistoryWL
    public UILabel labelHistoryWLTitle;

    public UILabel labelHistoryWLDatetime;
    public UILabel labelHistoryWLLevel;
    public UILabel labelHistoryWLRoom;
    public UILabel labelHistoryWLTable;

    public UILabel labelHistoryWLCuoc;

    public UILabel labelHistoryWLWinner;
    public UILabel labelHistoryWLCuocWinner;

    /// <summary>
    /// All groups read the same index, in the order friend, transfer, search, history, invite. A
    /// missing label reference throws and ends Start, so the groups after it keep their old text.
    /// </summary>
    void Start()
    {
        InitTextFriend(GlobalVariable.Instance.indexLanguage);
        InitTextTransferGold(GlobalVariable.Instance.indexLanguage);
        InitTextFindFriend(GlobalVariable.Instance.indexLanguage);
        InitTextHistoryWL(GlobalVariable.Instance.indexLanguage);
        InitTextInviteFriend(GlobalVariable.Instance.indexLanguage);
    }
    /// <summary>
    /// Column headers of the friend list, plus the captions of the search and remove buttons.
    /// </summary>
    public void InitTextFriend(int indexLanguage)
    {
        labelTitle.text = DefineLanguage.FriendTitle[indexLanguage];
        labelNoTitle.text = DefineLanguage.FriendNo[indexLanguage];
        labelAccNameTitle.text = DefineLanguage.FriendAccName[indexLanguage];
        labelLevelTitle.text = DefineLanguage.FriendTotalMoney[indexLanguage];
        labelRankTitle.text = DefineLanguage.FriendRank[indexLanguage];
        labelGiftGoldTitle.text = DefineLanguage.FriendLevel[indexLanguage];
        labelInviteTitle.text = DefineLanguage.FriendInvite[indexLanguage];
        labelFindFriend.text = DefineLanguage.FriendFind[indexLanguage];
        labelRemoveFriend.text = DefineLanguage.FriendRemoveButton[indexLanguage];
    }

    /// <summary>
    /// The transfer dialog's title and the captions of its two buttons.
    /// </summary>
    public void InitTextTransferGold(int indexLanguage)
    {
        labelTransferGoldTitle.text = DefineLanguage.FriendInviteLower[indexLanguage];
        labelButtonTransferGold.text = DefineLanguage.FriendButtonTransfer[indexLanguage];
        labelButtonCancelTransferGold.text = DefineLanguage.DialogButtonCancel[indexLanguage];
    }
    /// <summary>
    /// Uses the same header strings as the friend list, so the search rows keep the same columns.
    /// Only the button, the input hint and the suggestion text differ.
    /// </summary>
    public void InitTextFindFriend(int indexLanguage)
    {
        labelTitleFindFriend.text = DefineLanguage.FriendTitle[indexLanguage];
        labelNoTitleFindFriend.text = DefineLanguage.FriendNo[indexLanguage];
        labelAccNameTitleFindFriend.text = DefineLanguage.FriendAccName[indexLanguage];
        labelLevelTitleFindFriend.text = DefineLanguage.FriendTotalMoney[indexLanguage];
        labelRankTitleFindFriend.text = DefineLanguage.FriendRank[indexLanguage];
        labelGiftGoldTitleFindFriend.text = DefineLanguage.FriendLevel[indexLanguage];
        labelInviteTitleFindFriend.text = DefineLanguage.FriendInvite[indexLanguage];
        labelFindFriendFindFriend.text = DefineLanguage.FriendButtonFindFriend[indexLanguage];

        labelBoxFHFindFriend.text = DefineLanguage.FriendInputFindFriend[indexLanguage];
        labelSugetFindFriend.text = DefineLanguage.FriendSugget[indexLanguage];
    }
    /// <summary>
    /// Column headers of the history table, set even though opening that panel only shows a notice.
    /// </summary>
    public void InitTextHistoryWL(int indexLanguage)
    {
        labelHistoryWLTitle.text = DefineLanguage.HistoryWLTitle[indexLanguage];
        labelHistoryWLDatetime.text = DefineLanguage.HistoryWLDateTime[indexLanguage];
        labelHistoryWLLevel.text = DefineLanguage.HistoryWLLevel[indexLanguage];
        labelHistoryWLRoom.text = DefineLanguage.HistoryWLRoom[indexLanguage];
        labelHistoryWLTable.text = DefineLanguage.HistoryWLTable[indexLanguage];
        labelHistoryWLCuoc.text = DefineLanguage.HistoryWLCuoc[indexLanguage];
        labelHistoryWLWinner.text = DefineLanguage.HistoryWLWinner[indexLanguage];
        labelHistoryWLCuocWinner.text = DefineLanguage.HistoryWLCuocWinner[indexLanguage];
    }

    /// <summary>
    /// Captions for the invite dialog fields, whose values come from DropdownControl and the
    /// toggles that FriendGame reads.
    /// </summary>
    public void InitTextInviteFriend(int indexLanguage)
    {
        labelPhong.text = DefineLanguage.FriendInviteRoom[indexLanguage];
        labelCBDuongDan.text = DefineLanguage.FriendInviteCBDuongDan[indexLanguage];
        labelCBCuocLo10.text = DefineLanguage.FriendInviteCBCuocLo10[indexLanguage];
        labelCuocLa.text = DefineLanguage.FriendInviteCuocLa[indexLanguage];
        labelCuocLo10.text = DefineLanguage.FriendInviteCuocLo10[indexLanguage];
        labelSoLaBai.text = DefineLanguage.FriendInviteSoLaBai[indexLanguage];
        labelSoSeo.text = DefineLanguage.FriendInviteSoSeo[indexLanguage];
    }

#endregion LANGUAGE
}
