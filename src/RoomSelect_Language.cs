/*
 * Sets the text of every room select label, including the create table dialog and the chat box,
 * from DefineLanguage tables indexed by GlobalVariable.Instance.indexLanguage when the object
 * starts. Each label field must be assigned in the Inspector, because all of them are written in
 * order and a missing one throws and stops the assignments after it.
 */
using UnityEngine;

public class RoomSelect_Language : MonoBehaviour {

    #region variable roomselect 
    public UILabel Menu;
	public UILabel MailBox;
	public UILabel Room1;
	public UILabel Room2;
	public UILabel Room3;
	public UILabel Room4;
	public UILabel Room5;
	public UILabel Table;
	public UILabel Status;
	public UILabel  Players;
	public UILabel PathTable ;
	public UILabel Bet;
	public UILabel Bet10;
	public UILabel numCard;
	public UILabel Friends;
	public UILabel Achievement;
	public UILabel Rank;
	public UILabel Store;
	public UILabel Chat;
	public UILabel CreateTable;
	public UILabel PlayNow;
	public UILabel Agree;
	public UILabel Refuse;
	public UILabel DailogCTable;
	public UILabel DialogChooseRom;
	public UILabel DialogCL;
	public UILabel DialogCL10;
	public UILabel DialogCard;
	public UILabel DialogPen;
	public UILabel DialogCreate;
	public UILabel DialogCancel;
	public UILabel DialogPath;
	public UILabel DialogTickCL;

	public UILabel LabelInputChat;
	public UILabel LabelSendChat;
    public UILabel LabelNumPen;


	#endregion

	// Use this for initialization
	void Start () {
	    // GlobalVariable.Instance must already exist when Start runs, and its indexLanguage must
	    // be a valid index into every DefineLanguage array used below.
	    InitTextPanelRoomSelect(GlobalVariable.Instance.indexLanguage);
	}

	// Update is called once per frame
	void Update () {
		
	}
	private void InitTextPanelRoomSelect(int index)
	{
		this.Menu.text = DefineLanguage.RoomSelectMenu[index];
		this.MailBox.text = DefineLanguage.RoomSelectMailBox[index];
		this.Room1.text = DefineLanguage.RoomSelectRoom1[index];
		this.Room2.text = DefineLanguage.RoomSelectRoom2[index];
		this.Room3.text = DefineLanguage.RoomSelectRoom3[index];
		this.Room4.text = DefineLanguage.RoomSelectRoom4[index];
		this.Room5.text = DefineLanguage.RoomSelectRoom5[index];
		this.Table.text = DefineLanguage.RoomSelectTable[index];
		this.Status.text = DefineLanguage.RoomSelectStatus[index];
		// The table path label and the dialog path checkbox both show the FriendInviteCBDuongDan
		// text.
		this.PathTable.text = DefineLanguage.FriendInviteCBDuongDan[index];
		this.Bet.text = DefineLanguage.RoomSelectBetRoom[index];
		this.Bet10.text = DefineLanguage.RoomSelectBet10[index];
		this.Players.text = DefineLanguage.RoomSelectPlayers[index];
		this.Friends.text = DefineLanguage.RoomSelectFriends[index];
		this.Achievement.text = DefineLanguage.RoomSelectAchievement[index];
		this.Rank.text = DefineLanguage.RoomSelectRank[index];
		this.Store.text = DefineLanguage.RoomSelectStore[index];
		this.Chat.text = DefineLanguage.RoomSelectChat[index];
		this.CreateTable.text = DefineLanguage.RoomSelectCreateTable[index];
		this.PlayNow.text = DefineLanguage.RoomSelectPlayNow[index];
        this.Agree.text = DefineLanguage.RoomSelectAgree[index];
		this.Refuse.text = DefineLanguage.RoomSelectRefuse[index];
		
		this.LabelInputChat.text = DefineLanguage.ChatInputChat[index];
		// The chat send button reuses the FriendButtonTransfer text.
		this.LabelSendChat.text = DefineLanguage.FriendButtonTransfer[index];
		
		// The dialog title and its create button both show RoomSelectCreateTable, the same text as
		// the main create table button.
		this.DailogCTable.text = DefineLanguage.RoomSelectCreateTable[index];
		// These dialog bet, card and penalty labels read from the friend invite tables, so editing
		// those strings also changes this dialog.
		this.DialogCL.text = DefineLanguage.FriendInviteCuocLa[index];
		this.DialogCL10.text = DefineLanguage.FriendInviteCuocLo10[index];
		this.DialogCard.text = DefineLanguage.FriendInviteSoLaBai[index];
		this.DialogPen.text = DefineLanguage.FriendInviteSoSeo[index];
		this.DialogCreate.text = DefineLanguage.RoomSelectCreateTable[index];
		this.DialogCancel.text = DefineLanguage.RoomSelectCancel[index];
		this.DialogChooseRom.text = DefineLanguage.FriendInviteRoom[index];
		this.DialogPath.text = DefineLanguage.FriendInviteCBDuongDan[index];
		this.DialogTickCL.text = DefineLanguage.FriendInviteCBCuocLo10[index];

        this.LabelNumPen.text = DefineLanguage.RoomSelectNumPen[index];  
        this.numCard.text = DefineLanguage.RoomSelectSoLaBai[index];
	}
}
