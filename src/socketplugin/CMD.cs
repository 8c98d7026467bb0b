/*
 * Byte constants for packet ids; the numbers skip, so an id's place in the list says nothing of
 * its value. The billiards server code writes many of these ids as literal bytes rather than
 * through the constants, so a changed value here must change there too.
 */
namespace socketplugin
{
    /// <summary>
    /// Message ids of the packets the server sends, as Messenger switches on them. The ids are the
    /// ones in the switch comments, the "goi N" logs and the requests centersendmessage sends for
    /// the same feature.
    /// </summary>
    public static class CMD
    {
        public const byte CMD_LOGIN = 1;
        /// <summary>
        /// The billiards server sends 5 with a first byte of 0 for a new game, or 1 for a reconnect
        /// followed by a TableRecon sub-case.
        /// </summary>
        public const byte CMD_RESPONSE_STARTGAME = 5;
        public const byte CMD_REPONSE_GUIDELINE = 6;
        public const byte CMD_RESPONSE_REALTIME_SHOOTBALL = 7;
        public const byte CMD_REPONSE_ACTIONCODE = 8;
        public const byte CMD_RESPONSE_ENDTIMELINE = 9;
        /// <summary>
        /// Sent as 11 with a first byte of 3 when the balls are racked, 4 with the next game's
        /// seats, and 0 with its countdown.
        /// </summary>
        public const byte CMD_RESPONSE_WAITPLAY = 11;
        public const byte CMD_RESPONSE_STARTGAMENOW = 12;
        public const byte CMD_CHAT_GAMEPLAY = 13;
        public const byte CMD_GET_CHECKINGAME = 16;
        public const byte CMD_RESPONSE_CAPNHATTRANGTHAIBAN = 17;
        public const byte CMD_SEND_REQUEST_INVITEPLAYER = 18;
        /// <summary>
        /// The acks 21 and 22 both echo the turn and hit numbers, then a zero.
        /// </summary>
        public const byte CMD_RESPONSE_RECEIVE_COMMAND_SHOT = 21;
        public const byte CMD_RESPONSE_RECEIVE_COMMAND_RULE = 22;
        public const byte CMD_RESPONSE_HITPOINT = 23;
        public const byte CMD_RESPONSE_CHINHLECHBONG = 24;
        public const byte CMD_RESPONSE_XINROIBAN = 29;
        public const byte CMD_REPONSE_GAMECARD_LIENG = 36;
        public const byte CMD_REPONSE_GAMECARD = 37;
        public const byte CMD_TOURNAMENTREG = 38;
        public const byte CMD_LOTTERYBET = 39;
        public const byte CMD_PULLSLOT = 40;
        public const byte CMD_PULL777 = 41;
        public const byte CMD_PULLTAIXIU = 42;
        public const byte CMD_PULLHILOW = 43;
        public const byte CMD_PULLSLOT777 = 44;
        public const byte CMD_VIDEOPOKER = 45;
        public const byte CMD_PULLHILOW_BIDA = 46;
        public const byte CMD_PULLBAUCUATOM = 47;
        public const byte CMD_PULLBIGTAIXIU = 48;
        public const byte CMD_PULLZIGZAG = 49;
        public const byte CMD_GET_SOLUONGONLINE = 50;
        public const byte CMD_GET_DANHSACHPHONG = 51;
        /// <summary>
        /// A 53 reply's first byte picks its form: 0 an error text, 1 joined, 2 another seat sat
        /// down, 3 who sits at a table.
        /// </summary>
        public const byte CMD_XINCHOI = 53;
        /// <summary>
        /// Its first byte is a RoomInfo code.
        /// </summary>
        public const byte CMD_RESPONSE_CAPNHATTRANGTHAIROOM = 54;
        public const byte CMD_XINRECON = 55;
        public const byte CMD_RESPONSE_DULIEUQUANGCAO = 56;
        public const byte CMD_XULYRECON = 58;
        public const byte CMD_XINDULIEUBAN = 59;
        public const byte CMD_RESPONSE_THONGBAOHETHONG = 60;
        public const byte CMD_NAPTHE = 62;
        public const byte CMD_RESPONSE_MUAVIP = 67;
        public const byte CMD_RESPONSE_INBOX = 68;
        public const byte CMD_RESPONSE_LUCKYBOX = 69;
        public const byte CMD_RESPONSE_SETTING = 70;
        public const byte CMD_RESPONSE_UPDATEAVATAR = 71;
        public const byte CMD_RESPONSE_DOITHUONG = 73;
        public const byte CMD_RESPONSE_DOITHUONG_CANCEL = 74;
        public const byte CMD_MOBILE_REQUEST_INVITEPLAYER = 88;
        public const byte CMD_RESPONSE_FRIEND = 90;
        public const byte CMD_PAY_SHOP_TEMP = 91;
        public const byte CMD_RESPONSE_DOIGAYTRONGBANCHOI = 92;
        /// <summary>
        /// Pushed with a single text when an account is locked.
        /// </summary>
        public const byte CMD_RESPONSE_TAIXUONGTHANGSAUKHITHOATGAME = 93;
        /// <summary>
        /// Sent on leaving a table, carrying the account's money.
        /// </summary>
        public const byte CMD_REFUND = 94;
        public const byte CMD_LOGOUT = 99;
        public const byte CMD_BILLING = 118;
        public const byte CMD_RESPONSE_UPDATEVERSION = 119;
        public const byte CMD_TITI_TO_DIAMON = 122;
        public const byte CMD_NAPTHE_GIFTCODE = 123;
    }
}
