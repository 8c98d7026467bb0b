/*
 * Screen ids of the account screen and the screens it opens, in NavgatorScreen's numbering.
 */
public enum PanelScreen
{
	InfoAcc = 6,
	Friend = 7,
	History = 8,
	MailBox = 29
}
