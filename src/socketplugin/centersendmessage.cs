/*
 * Builds and sends the client's requests to the game server. Each method creates a Message whose
 * constructor byte picks the request type, then writes fields through the myIO helpers in a fixed
 * order the receiver must read back in, and passes it to ShareNetWork.session.sendMessageUDP.
 * Nearly every payload starts with ShareNetWork.player.userid, so a player must be set before
 * those calls. The type-1 login, register and recovery requests instead start with a sub-command
 * byte, and are sent only when session.iconnectudp equals 3; otherwise they call ConnectUDP(true).
 * Many methods also hand a listener to session.itsMessenger, and a few register a timeout with
 * addmessagetimeout.
 */
using UnityEngine;

namespace socketplugin
{
    /// <summary>
    /// Declares no fields. Every method reads the static ShareNetWork state at the moment it runs,
    /// so the user id, room id or pause flag put into a message is whatever is current then.
    /// Several request types are shared by many methods and told apart only by the sub-command byte
    /// written after the user id. Only a few methods check the session before use; most assume
    /// ShareNetWork.player and ShareNetWork.session are non-null and throw NullReferenceException
    /// otherwise.
    /// </summary>
    public class centersendmessage
    {
        public centersendmessage() { }

        /// <summary>
        /// Sends nothing. It only hands the listener to itsMessenger, so anything that reaches the
        /// listener comes from messages received later, not from a request made here.
        /// </summary>
        public void calllangngheloimoi(langngheloimoiListener l)
        {
            ShareNetWork.session.itsMessenger.setLangNgheLoimoiListener(l);
        }

        /// <summary>
        /// Payload is the user id followed by the avatar string. The listener is handed to
        /// itsMessenger after the send rather than before.
        /// </summary>
        public void callupdateavatar(updateavatarListener u, string avatar)
        {
            Message m_send = new Message((byte)71);
            myIO.writeInt(ShareNetWork.player.userid, m_send);
            myIO.writeString(avatar, m_send);
            ShareNetWork.session.sendMessageUDP(m_send, 1);
            ShareNetWork.session.itsMessenger.setUpdateAvatarListener(u);
        }

        /// <summary>
        /// Type 122 carries a fixed 0 byte after the user id and nothing else. It hands over a
        /// doithuongListener, the same listener type calldoithuong uses, so either request reports
        /// back through the same kind of listener.
        /// </summary>
        public void calllaydiemtiti(doithuongListener d)
        {
            Message m_send = new Message((byte)122);
            myIO.writeInt(ShareNetWork.player.userid, m_send);
            myIO.writeByte(0, m_send);
            ShareNetWork.session.sendMessageUDP(m_send, 1);
            ShareNetWork.session.itsMessenger.setDoithuongListener(d);
        }

        /// <summary>
        /// Same opening as calllaydiemtiti (user id, then a 0 byte) but type 123, with the gift
        /// code string appended. The reply listener is a shopListener rather than a
        /// doithuongListener.
        /// </summary>
        public void callnapgiftcode(shopListener d,string giftcode)
        {
            Message m_send = new Message((byte)123);
            myIO.writeInt(ShareNetWork.player.userid, m_send);
            myIO.writeByte(0, m_send);
            myIO.writeString(giftcode, m_send);
            ShareNetWork.session.sendMessageUDP(m_send, 1);
            ShareNetWork.session.itsMessenger.setShopListener(d);
        }

        /// <summary>
        /// Type 73 with the exchange id sent as a string. Compare callhuydoithuong, whose id
        /// travels as an int under type 74, so the two ids are not written the same way.
        /// </summary>
        public void calldoithuong(doithuongListener d,string iddoithuong)
        {
            Message m_send = new Message((byte)73);
            myIO.writeInt(ShareNetWork.player.userid, m_send);
            myIO.writeString(iddoithuong, m_send);
            ShareNetWork.session.sendMessageUDP(m_send, 1);
            ShareNetWork.session.itsMessenger.setDoithuongListener(d);
        }

        /// <summary>
        /// Type 74 writes the id with writeInt. A caller holding the id as a string, as
        /// calldoithuong takes it, has to convert it first.
        /// </summary>
        public void callhuydoithuong(huydoithuongListener d,int idhuydoithuong)
        {
            Message m_send = new Message((byte)74);
            myIO.writeInt(ShareNetWork.player.userid, m_send);
            myIO.writeInt(idhuydoithuong, m_send);
            ShareNetWork.session.sendMessageUDP(m_send, 1);
            ShareNetWork.session.itsMessenger.setHuyDoithuongListener(d);
        }
    
        /// <summary>
        /// One of the type-91 variants: the byte after the user id selects the branch (0
        /// callmuagay, 1 callsudunggay, 2 gold purchases, 3 kimcuong purchases, 4 here). Branch 4
        /// is the only one that puts an int, idexchange, before the sku, seri and mathe strings.
        /// </summary>
        public void callnapthedoithuong(shopListener shop,int idexchange,string sku,string seri,string mathe)
        {
            Message m_send = new Message((byte)91);
            myIO.writeInt(ShareNetWork.player.userid, m_send);
            myIO.writeByte(4, m_send);
            myIO.writeInt(idexchange,m_send);
            myIO.writeString(sku, m_send);
            myIO.writeString(seri, m_send);
            myIO.writeString(mathe, m_send);
            ShareNetWork.session.sendMessageUDP(m_send, 1);
            ShareNetWork.session.itsMessenger.setShopListener(shop);
        }

        /// <summary>
        /// Type 18 with sub-command 1. liuser is written as one string, so anything the receiver
        /// needs to split must already be packed into it by the caller. No listener is registered.
        /// </summary>
        public void callmoichoi(string liuser)
        {
            Message m_send = new Message((byte)18);
            myIO.writeInt(ShareNetWork.player.userid, m_send);
            myIO.writeByte(1, m_send);
            myIO.writeString(liuser, m_send);
            ShareNetWork.session.sendMessageUDP(m_send, 1);
        }

        /// <summary>
        /// Same type 18 as callmoichoi but sub-command 0 and no further payload. No listener is
        /// registered, so the reply is handled by whatever listener itsMessenger already holds.
        /// </summary>
        public void calldanhsachuserngoaiphongcho()
        {
            Message m_send = new Message((byte)18);
            myIO.writeInt(ShareNetWork.player.userid, m_send);
            myIO.writeByte(0, m_send);
            ShareNetWork.session.sendMessageUDP(m_send, 1);
        }

        /// <summary>
        /// Field order after the user id is bigroomid, target userid, muccuocla as a long,
        /// muccuoclo as an int, the isdg flag, soseo and sola. calltaobanchoi writes the same five
        /// trailing fields in the same order. Two listeners are handed over after the send: xinchoi
        /// first, then moi.
        /// </summary>
        public void callmoiban(moibanListener moi, xinchoiListener xinchoi, int bigroomid, int userid, long muccuocla, int muccuoclo,bool isdg,int soseo,int sola)
        {
            Message m_send = new Message((byte)88);
            myIO.writeInt(ShareNetWork.player.userid, m_send);
            myIO.writeInt(bigroomid, m_send);
            myIO.writeInt(userid, m_send);
            myIO.writeLong(muccuocla, m_send);
            myIO.writeInt(muccuoclo, m_send);
            myIO.writeBoolean(isdg, m_send);
            myIO.writeInt(soseo, m_send);
            myIO.writeInt(sola, m_send);

            ShareNetWork.session.sendMessageUDP(m_send, 1);
            ShareNetWork.session.itsMessenger.setxinchoiListener(xinchoi);
            ShareNetWork.session.itsMessenger.setMoiBanListener(moi);
        }

        /// <summary>
        /// Type 6 with the user id and one string. This is the only request here that passes 0, not
        /// 1, as the second argument of sendMessageUDP.
        /// </summary>
        public void callsynalphaguideline(string s)
        {
            Message m_send = new Message((byte)6);
            myIO.writeInt(ShareNetWork.player.userid, m_send);
            myIO.writeString(s, m_send);
            ShareNetWork.session.sendMessageUDP(m_send, 0);
        }

        /// <summary>
        /// Sends only when ShareNetWork.isLogin is true, a player exists and its userid is above 0.
        /// In any other case it returns without sending, without a listener and without calling
        /// ConnectUDP. The payload repeats the login identity: device id, nick, name, the ilogin
        /// byte, the channel and the game language.
        /// </summary>
        public void callreconnect(string deviceid)
        {
            if (ShareNetWork.isLogin && ShareNetWork.player != null && ShareNetWork.player.userid > 0)
            {
                Message m_send = new Message((byte)58);
                myIO.writeInt(ShareNetWork.player.userid, m_send);
                myIO.writeString(deviceid, m_send);
                myIO.writeString(ShareNetWork.player.nick, m_send);
                myIO.writeString(ShareNetWork.player.name, m_send);
                myIO.writeByte(ShareNetWork.player.ilogin, m_send);
                myIO.writeString(ShareNetWork.channel, m_send);
                myIO.writeString(ShareNetWork.gamelanguage, m_send);
                ShareNetWork.session.sendMessageUDP(m_send, 1);
            }
        }

        /// <summary>
        /// Type 7 carries d, five shorts, var9 and the danh byte after the user id, in that order.
        /// After the send it registers timeout code 21 with 15000. That code is not the message
        /// type 7, so matching the two needs the addmessagetimeout side.
        /// </summary>
        public void callsynshotvariable(int d, short var4, short var5, short var6, short var7, short var8, int var9, byte danh)
        {
            Message m_send = new Message((byte)7);
            myIO.writeInt(ShareNetWork.player.userid, m_send);
            myIO.writeInt(d, m_send);
            myIO.writeShort(var4, m_send);
            myIO.writeShort(var5, m_send);
            myIO.writeShort(var6, m_send);
            myIO.writeShort(var7, m_send);
            myIO.writeShort(var8, m_send);
            myIO.writeInt(var9, m_send);
            myIO.writeByte(danh, m_send);
            ShareNetWork.session.sendMessageUDP(m_send, 1);
            ShareNetWork.session.addmessagetimeout(21,15000);
        }

        /// <summary>
        /// Writes the post-shot table state as type 8. All scalar flags and counts go first, and
        /// the variable-length arrays follow in a fixed order. The arrays must hold at least as
        /// many entries as the counts say (16 for sposx, sposy and singame). A shorter array throws
        /// IndexOutOfRangeException inside a loop, before sendMessageUDP, so nothing is sent.
        /// cueballpenaltypos and ballpenaltypos are never read by this method.
        /// </summary>
        public void callsynaftershot(int hitnum,int turnnum,bool isshootable,int ballfirsttouch,
            bool ballfirstcontactinwall,bool newballinhole,bool ball0inhole,int numberballinhole,
            int[] bih,int[] bah,
            int numberballinwall,int[] sposx,int[] sposy,int[] singame,
            byte cueballpenaltypos,byte[] ballpenaltypos,
            int ballinupmiddlehole,int ballindownmiddlehole,int ball14inmiddlehole,int ball15inmiddlehole,
            int xcueballpenalty,int ycueballpenalty,int countballpos,int[]xballpenalty,int[] yballpenalty )
        {
            Message m_send = new Message((byte)8);
            myIO.writeInt(ShareNetWork.player.userid, m_send);
            myIO.writeInt(hitnum, m_send);
            myIO.writeInt(turnnum, m_send);

            myIO.writeBoolean(isshootable, m_send);
            myIO.writeInt(ballfirsttouch, m_send);
            myIO.writeBoolean(ballfirstcontactinwall, m_send);
            myIO.writeBoolean(newballinhole, m_send);
            myIO.writeBoolean(ball0inhole, m_send);
            // The counts are written ahead of every array so the receiver can size what follows.
            // numberballinwall is sent only as a count; no per-ball wall data follows it anywhere
            // in this message.
            myIO.writeByte(numberballinhole, m_send);
            myIO.writeByte(numberballinwall, m_send);
            myIO.writeByte(ballinupmiddlehole, m_send);
            myIO.writeByte(ballindownmiddlehole, m_send);
            myIO.writeByte(ball14inmiddlehole, m_send);
            myIO.writeByte(ball15inmiddlehole, m_send);
            // bih and bah are both read for numberballinhole entries, one array after the other
            // rather than interleaved. For example, with numberballinhole = 2 the order is bih[0],
            // bih[1], bah[0], bah[1]. With 0, neither array is touched, and null arrays are then
            // accepted.
            for (int i = 0; i < numberballinhole; ++i)
            {
                myIO.writeInt(bih[i], m_send);
            }
            for (int i = 0; i < numberballinhole; ++i)
            {
                myIO.writeInt(bah[i], m_send);
            }
            // Positions are sent for exactly 16 balls regardless of any count: all 16 x values
            // first, then all 16 y values.
            for (int i = 0; i < 16; ++i)
            {
                myIO.writeInt(sposx[i], m_send);
            }
            for (int i = 0; i < 16; ++i)
            {
                myIO.writeInt(sposy[i], m_send);
            }

            // The initial true is overwritten on every iteration. Each singame entry becomes a
            // boolean: exactly 1 gives true, and any other value (0, 2, -1) gives false.
            bool b = true;
            for (int i = 0; i < 16; ++i)
            {
                if (singame[i] == 1)
                {
                    b = true;
                }
                else
                {
                    b = false;
                }
                myIO.writeBoolean(b, m_send);
            }

            // The cue-ball penalty point and the count are written before the pairs, so the
            // receiver knows how many pairs to read.
            myIO.writeInt(xcueballpenalty, m_send);
            myIO.writeInt(ycueballpenalty, m_send);
            myIO.writeInt(countballpos, m_send);

            // The pairs are interleaved rather than sent as two blocks. With countballpos = 2 the
            // order is x[0], y[0], x[1], y[1]. With 0 or a negative count, nothing is written and
            // the arrays may be null.
            for (int i = 0; i < countballpos; i++)
            {
                myIO.writeInt(xballpenalty[i], m_send);
                myIO.writeInt(yballpenalty[i], m_send);
            }


            ShareNetWork.session.sendMessageUDP(m_send, 1);
            // Timeout code 22 with 15000 is registered after the send. As in callsynshotvariable,
            // the code differs from the message type (8).
            ShareNetWork.session.addmessagetimeout(22, 15000);
        }

        /// <summary>
        /// Type 13 carries only the user id and the text. No length limit is applied here, so any
        /// limit is left to myIO or the server.
        /// </summary>
        public void callsendchatgameplay(string messchat)
        {
            Message m_send = new Message((byte)13);
            myIO.writeInt(ShareNetWork.player.userid, m_send);
            myIO.writeString(messchat, m_send);
            ShareNetWork.session.sendMessageUDP(m_send, 1);

        }
      
        /// <summary>
        /// Type 10 with the turn number and one caller-chosen byte. The meaning of that byte is set
        /// by the caller, not checked here.
        /// </summary>
        public void callthongbaochinhbong(int turnnum,byte guithongbao)
        {
            Message m_send = new Message((byte)10);
            myIO.writeInt(ShareNetWork.player.userid, m_send);
            myIO.writeInt(turnnum, m_send);
            myIO.writeByte(guithongbao, m_send);
            ShareNetWork.session.sendMessageUDP(m_send, 1);
        }

        /// <summary>
        /// The user id is written twice, as the sender field and again as the payload. Both copies
        /// come from the same ShareNetWork.player.userid read.
        /// </summary>
        public void callstartgamenow()
        {
            Message m_send = new Message((byte)12);
            myIO.writeInt(ShareNetWork.player.userid, m_send);
            myIO.writeInt(ShareNetWork.player.userid, m_send);
            ShareNetWork.session.sendMessageUDP(m_send, 1);
        }

		/// <summary>
		/// Type 15 sends cmd, turnnum and hitnum as ints after the user id. Callers must keep this
		/// order, since the fields are positional and carry no tags.
		/// </summary>
		public void callthongbaodanhangoi(int cmd,int turnnum,int hitnum)
        {
            Message m_send = new Message((byte)15);
            myIO.writeInt(ShareNetWork.player.userid, m_send);
			myIO.writeInt(cmd, m_send);
            myIO.writeInt(turnnum, m_send);
            myIO.writeInt(hitnum, m_send);
            ShareNetWork.session.sendMessageUDP(m_send, 1);
        }

        /// <summary>
        /// Sends the negation of session.ispause, so the boolean is true while the session is not
        /// paused and false while it is.
        /// </summary>
        public void callthongbaotronggame()
        {
            Message m_send = new Message((byte)16);
            myIO.writeInt(ShareNetWork.player.userid, m_send);
            myIO.writeBoolean(!ShareNetWork.session.ispause, m_send);
            ShareNetWork.session.sendMessageUDP(m_send, 1);
        }

        /// <summary>
        /// Type 17 with turnnum and hitnum. Same layout as callthongbaodanhangoi minus its leading
        /// cmd int.
        /// </summary>
        public void callcapnhattrangthaiban(int turnnum,int hitnum)
        {
            Message m_send = new Message((byte)17);
            myIO.writeInt(ShareNetWork.player.userid, m_send);
            myIO.writeInt(turnnum, m_send);
            myIO.writeInt(hitnum, m_send);
            ShareNetWork.session.sendMessageUDP(m_send, 1);
        }

        /// <summary>
        /// The turn field on the wire is read from the static EightBallClientGamePlay.turnnum at
        /// send time. xrate and yrate go out as strings, so their number format (decimal separator,
        /// precision) is whatever the caller used when formatting them.
        /// </summary>
        public void callhitpoint(int uid,int turnnum,string xrate,string yrate)
        {
            Message m_send = new Message((byte)23);
            myIO.writeInt(ShareNetWork.player.userid, m_send);
            myIO.writeInt(EightBallClientGamePlay.turnnum, m_send);
            myIO.writeString(xrate, m_send);
            myIO.writeString(yrate, m_send);
            ShareNetWork.session.sendMessageUDP(m_send, 1);
        }

        /// <summary>
        /// Like callstartgamenow, it writes the user id twice. It then registers timeout code 29
        /// with 8000; this code does match the message type.
        /// </summary>
        public void callxulyxinroiban()
        {
            Message m_send = new Message((byte)29);
            myIO.writeInt(ShareNetWork.player.userid, m_send);
            myIO.writeInt(ShareNetWork.player.userid, m_send);
            ShareNetWork.session.sendMessageUDP(m_send, 1);
            ShareNetWork.session.addmessagetimeout(29, 8000);
        }

        /// <summary>
        /// Type 120 with byte 1. Two listeners are handed over after the send: xinchoi, then
        /// phanhoi.
        /// </summary>
        public void callchapnhanloimoi(xinchoiListener xinchoi,phanhoiloimoiListener phanhoi)
        {
            Message m_send = new Message((byte)120);
            myIO.writeInt(ShareNetWork.player.userid, m_send);
            myIO.writeByte(1, m_send);
            ShareNetWork.session.sendMessageUDP(m_send, 1);
            ShareNetWork.session.itsMessenger.setxinchoiListener(xinchoi);
            ShareNetWork.session.itsMessenger.setphanhoiListener(phanhoi);
        }

        /// <summary>
        /// Same type 120 as callchapnhanloimoi but byte 0, and no listener is registered, so any
        /// reply goes to whatever itsMessenger already holds.
        /// </summary>
        public void callhuyloimoi()
        {
            Message m_send = new Message((byte)120);
            myIO.writeInt(ShareNetWork.player.userid, m_send);
            myIO.writeByte(0, m_send);
            ShareNetWork.session.sendMessageUDP(m_send, 1);
        }

        /// <summary>
        /// Type 67 carries the single idvip byte after the user id. The listener is handed over
        /// after the send.
        /// </summary>
        public void callmuavip(muavipListener vip,byte idvip)
        {
            Message m_send = new Message((byte)67);
            myIO.writeInt(ShareNetWork.player.userid, m_send);
            myIO.writeByte(idvip, m_send);
            ShareNetWork.session.sendMessageUDP(m_send, 1);
            ShareNetWork.session.itsMessenger.setMuaVipListener(vip);
        }

        /// <summary>
        /// Both the reward id and the date go out as strings exactly as given. No parsing or format
        /// check happens here.
        /// </summary>
        public void callnhanthuong(inboxListener inbox,string idthuong,string date)
        {
            Message m_send = new Message((byte)68);
            myIO.writeInt(ShareNetWork.player.userid, m_send);
            myIO.writeString(idthuong, m_send);
            myIO.writeString(date,m_send);
            ShareNetWork.session.sendMessageUDP(m_send, 1);
            ShareNetWork.session.itsMessenger.setInboxListener(inbox);
        }

        /// <summary>
        /// Type 70 sub-command 0, followed by the old and the new password as plain strings. They
        /// are written as passed in, with no encoding of any kind applied by this method.
        /// </summary>
        public void calldoimatkhau(settingListener s,string matkhaucu,string matkhaumoi)
        {
            Message m_send = new Message((byte)70);
            myIO.writeInt(ShareNetWork.player.userid, m_send);
            myIO.writeByte(0,m_send);
            myIO.writeString(matkhaucu, m_send);
            myIO.writeString(matkhaumoi, m_send);
            ShareNetWork.session.sendMessageUDP(m_send, 1);
            ShareNetWork.session.itsMessenger.setSettingListener(s);
        }

        /// <summary>
        /// Type 70 sub-command 1, which reuses calldoimatkhau's layout: the second string slot
        /// carries the new email instead of a new password. Both use settingListener.
        /// </summary>
        public void calldoiemail(settingListener s, string matkhau, string emailmoi)
        {
            Message m_send = new Message((byte)70);
            myIO.writeInt(ShareNetWork.player.userid, m_send);
            myIO.writeByte(1, m_send);
            myIO.writeString(matkhau, m_send);
            myIO.writeString(emailmoi, m_send);
            ShareNetWork.session.sendMessageUDP(m_send, 1);
            ShareNetWork.session.itsMessenger.setSettingListener(s);
        }

        /// <summary>
        /// Type 36 is the "lieng" family and type 37 its counterpart. Both families share
        /// sub-command numbers: 0 list, 1 join a table, 2 join at once, 7 invitation reply, 10
        /// leave, 11 status, 13 start, 14 pass, 18 lock, 19 kick, 20 chat, 21 invitations, 22
        /// reconnect data. Sub-commands 15 and 16 carry different payloads in each family. Here,
        /// sub-command 0 is followed by the game id.
        /// </summary>
        public void calllaydanhsachbanchoilieng(int gameid)
        {
            Message m_send = new Message((byte)36);
            myIO.writeInt(ShareNetWork.player.userid, m_send);
            myIO.writeByte(0, m_send);
            myIO.writeInt(gameid, m_send);
            ShareNetWork.session.sendMessageUDP(m_send, 1);
        }

        /// <summary>
        /// Type 37 counterpart of calllaydanhsachbanchoilieng, with an identical layout. No
        /// listener is registered for either.
        /// </summary>
        public void calllaydanhsachbanchoi(int gameid)
        {
            Message m_send = new Message((byte)37);
            myIO.writeInt(ShareNetWork.player.userid, m_send);
            myIO.writeByte(0, m_send);
            myIO.writeInt(gameid, m_send);
            ShareNetWork.session.sendMessageUDP(m_send, 1);
        }

        /// <summary>
        /// Sub-command 2 with only the game id, where sub-command 1 also carries a table id. Logs
        /// to the Unity console before sending.
        /// </summary>
        public void callvaobanchoingaylieng(int gameid)
        {
            Debug.Log("callvaobanchoingaylieng");
            Message m_send = new Message((byte)36);
            myIO.writeInt(ShareNetWork.player.userid, m_send);
            myIO.writeByte(2, m_send);
            myIO.writeInt(gameid, m_send);
            ShareNetWork.session.sendMessageUDP(m_send, 1);
        }

        /// <summary>
        /// Type 37 twin of callvaobanchoingaylieng, without the log line.
        /// </summary>
        public void callvaobanchoingay(int gameid)
        {
            Message m_send = new Message((byte)37);
            myIO.writeInt(ShareNetWork.player.userid, m_send);
            myIO.writeByte(2, m_send);
            myIO.writeInt(gameid, m_send);
            ShareNetWork.session.sendMessageUDP(m_send, 1);
        }

        /// <summary>
        /// Sub-command 1 adds the table id after the game id, unlike the quick-join sub-command 2.
        /// </summary>
        public void callvaobanlieng(int gameid, int tableid)
        {
            Debug.Log("callvaobanlieng");
            Message m_send = new Message((byte)36);
            myIO.writeInt(ShareNetWork.player.userid, m_send);
            myIO.writeByte(1, m_send);
            myIO.writeInt(gameid, m_send);
            myIO.writeInt(tableid, m_send);
            ShareNetWork.session.sendMessageUDP(m_send, 1);
        }
        /// <summary>
        /// Type 37 twin of callvaobanlieng, without the log line.
        /// </summary>
        public void callvaoban(int gameid, int tableid)
        {
            Message m_send = new Message((byte)37);
            myIO.writeInt(ShareNetWork.player.userid, m_send);
            myIO.writeByte(1, m_send);
            myIO.writeInt(gameid, m_send);
            myIO.writeInt(tableid, m_send);
            ShareNetWork.session.sendMessageUDP(m_send, 1);
        }

        /// <summary>
        /// Sub-command 10 has the same layout as joining a table (game id, then table id), so only
        /// the sub-command byte tells a leave from a join.
        /// </summary>
        public void callroibanlieng(int gameid, int tableid)
        {
            Message m_send = new Message((byte)36);
            myIO.writeInt(ShareNetWork.player.userid, m_send);
            myIO.writeByte(10, m_send);
            myIO.writeInt(gameid, m_send);
            myIO.writeInt(tableid, m_send);
            ShareNetWork.session.sendMessageUDP(m_send, 1);
        }
        /// <summary>
        /// Type 37 twin of callroibanlieng.
        /// </summary>
        public void callroiban(int gameid, int tableid)
        {
            Message m_send = new Message((byte)37);
            myIO.writeInt(ShareNetWork.player.userid, m_send);
            myIO.writeByte(10, m_send);
            myIO.writeInt(gameid, m_send);
            myIO.writeInt(tableid, m_send);
            ShareNetWork.session.sendMessageUDP(m_send, 1);
        }

        /// <summary>
        /// Sub-command 11 appends turnnum after the game and table ids.
        /// </summary>
        public void calltrangthaiban(int gameid, int tableid,int turnnum)
        {
            Message m_send = new Message((byte)37);
            myIO.writeInt(ShareNetWork.player.userid, m_send);
            myIO.writeByte(11, m_send);
            myIO.writeInt(gameid, m_send);
            myIO.writeInt(tableid, m_send);
            myIO.writeInt(turnnum, m_send);
            ShareNetWork.session.sendMessageUDP(m_send, 1);
        }

        /// <summary>
        /// Type 36 twin of calltrangthaiban with the same three ints.
        /// </summary>
        public void calltrangthaibanlieng(int gameid, int tableid,int turnnum)
        {
            Message m_send = new Message((byte)36);
            myIO.writeInt(ShareNetWork.player.userid, m_send);
            myIO.writeByte(11, m_send);
            myIO.writeInt(gameid, m_send);
            myIO.writeInt(tableid, m_send);
            myIO.writeInt(turnnum, m_send);
            ShareNetWork.session.sendMessageUDP(m_send, 1);
        }


        /// <summary>
        /// Sub-command 12 exists only in the type-37 family here. It writes the target userid as an
        /// int after the game and table ids.
        /// </summary>
        public void callduoinguoichoikhac(int gameid, int tableid,int userid)
        {
            Message m_send = new Message((byte)37);
            myIO.writeInt(ShareNetWork.player.userid, m_send);
            myIO.writeByte(12, m_send);
            myIO.writeInt(gameid, m_send);
            myIO.writeInt(tableid, m_send);
            myIO.writeInt(userid, m_send);
            ShareNetWork.session.sendMessageUDP(m_send, 1);
        }

        /// <summary>
        /// Sub-command 13 is followed by a fixed 0 byte. No game or table id is sent, so the server
        /// has to place the request from the user id alone.
        /// </summary>
        public void callbatdautrandau()
        {
            Message m_send = new Message((byte)37);
            myIO.writeInt(ShareNetWork.player.userid, m_send);
            myIO.writeByte(13, m_send);
            myIO.writeByte(0, m_send);
            ShareNetWork.session.sendMessageUDP(m_send, 1);
        }

        /// <summary>
        /// Type 36 twin of callbatdautrandau, with the same fixed 0 byte.
        /// </summary>
        public void callbatdautrandaulieng()
        {
            Message m_send = new Message((byte)36);
            myIO.writeInt(ShareNetWork.player.userid, m_send);
            myIO.writeByte(13, m_send);
            myIO.writeByte(0, m_send);
            ShareNetWork.session.sendMessageUDP(m_send, 1);
        }

        /// <summary>
        /// Sub-command 14 is followed by a fixed 1 byte and then the turn id.
        /// </summary>
        public void callboluot(int turnid)
        {
            Message m_send = new Message((byte)37);
            myIO.writeInt(ShareNetWork.player.userid, m_send);
            myIO.writeByte(14, m_send);
            myIO.writeByte(1,m_send);
            myIO.writeInt(turnid, m_send);
            ShareNetWork.session.sendMessageUDP(m_send, 1);
        }

        /// <summary>
        /// Nothing is sent for an empty card array, and a null array throws NullReferenceException.
        /// Otherwise sub-command 15 is followed by a 0 byte, the turn id, a count byte and one byte
        /// per card. For example, {3, 17} writes count 2, then 3, then 17.
        /// </summary>
        public void calldanhbai(int turnid,int[] lstcarddanh)
        {
            if (lstcarddanh.Length > 0)
            {
                Message m_send = new Message((byte)37);
                myIO.writeInt(ShareNetWork.player.userid, m_send);
                myIO.writeByte(15, m_send);
                myIO.writeByte(0, m_send);
                myIO.writeInt(turnid, m_send);

                myIO.writeByte(lstcarddanh.Length, m_send);
                for (int i = 0; i < lstcarddanh.Length; i++)
                {
                    myIO.writeByte(lstcarddanh[i], m_send);
                }
                ShareNetWork.session.sendMessageUDP(m_send, 1);
            }
        }

        /// <summary>
        /// Type 36 twin of callboluot, with the same fixed 1 byte before the turn id.
        /// </summary>
        public void callboluotlieng(int turnid)
        {
            Message m_send = new Message((byte)36);
            myIO.writeInt(ShareNetWork.player.userid, m_send);
            myIO.writeByte(14, m_send);
            myIO.writeByte(1, m_send);
            myIO.writeInt(turnid, m_send);
            ShareNetWork.session.sendMessageUDP(m_send, 1);
        }

        /// <summary>
        /// Sends only when money is above 0; zero or negative amounts are dropped silently. In the
        /// type-36 family, sub-command 15 is followed by a 0 byte, the turn id and a long amount.
        /// The type-37 sub-command 15 in calldanhbai carries a card list instead.
        /// </summary>
        public void calltolieng(int turnid,long money)
        {
            if (money > 0)
            {
                Message m_send = new Message((byte)36);
                myIO.writeInt(ShareNetWork.player.userid, m_send);
                myIO.writeByte(15, m_send);
                myIO.writeByte(0, m_send);
                myIO.writeInt(turnid, m_send);
                myIO.writeLong(money, m_send);
                ShareNetWork.session.sendMessageUDP(m_send, 1);
            }
        }

        /// <summary>
        /// Same guard as calltolieng. Sub-command 17 is followed by a fixed 3 byte, the turn id and
        /// the long amount.
        /// </summary>
        public void callxalanglieng(int turnid, long money)
        {
            if (money > 0)
            {
                Message m_send = new Message((byte)36);
                myIO.writeInt(ShareNetWork.player.userid, m_send);
                myIO.writeByte(17, m_send);
                myIO.writeByte(3, m_send);
                myIO.writeInt(turnid, m_send);
                myIO.writeLong(money, m_send);
                ShareNetWork.session.sendMessageUDP(m_send, 1);
            }
        }

        /// <summary>
        /// Type-36 sub-command 16 carries a fixed 2 byte and the turn id. The type-37 sub-command
        /// 16 in callxepbai carries game id, table id and turn id, so the layout depends on the
        /// type as well as the sub-command.
        /// </summary>
        public void calltheolieng(int turnid)
        {
            Message m_send = new Message((byte)36);
            myIO.writeInt(ShareNetWork.player.userid, m_send);
            myIO.writeByte(16, m_send);
            myIO.writeByte(2, m_send);
            myIO.writeInt(turnid, m_send);
            ShareNetWork.session.sendMessageUDP(m_send, 1);
        }

        /// <summary>
        /// Type-37 sub-command 16 writes three ints with no marker byte before them, unlike
        /// calltheolieng.
        /// </summary>
        public void callxepbai(int gameid,int tableid,int turnid)
        {
            Message m_send = new Message((byte)37);
            myIO.writeInt(ShareNetWork.player.userid, m_send);
            myIO.writeByte(16, m_send);
            myIO.writeInt(gameid, m_send);
            myIO.writeInt(tableid, m_send);
            myIO.writeInt(turnid, m_send);
            ShareNetWork.session.sendMessageUDP(m_send, 1);
        }

        /// <summary>
        /// Sub-command 19 writes both the seat position and the user id through writeByte, just
        /// like the type-37 twin below.
        /// </summary>
        public void callkickplayerlieng(int iposkicked, int iuseridkicked)
        {
            Message m_send = new Message((byte)36);
            myIO.writeInt(ShareNetWork.player.userid, m_send);
            myIO.writeByte(19, m_send);
            myIO.writeByte(iposkicked, m_send);
            myIO.writeByte(iuseridkicked, m_send);
            ShareNetWork.session.sendMessageUDP(m_send, 1);
        }

        /// <summary>
        /// Type 37 twin of callkickplayerlieng with the same two-byte layout.
        /// </summary>
        public void callkickplayer(int iposkicked, int iuseridkicked)
        {
            Message m_send = new Message((byte)37);
            myIO.writeInt(ShareNetWork.player.userid, m_send);
            myIO.writeByte(19, m_send);
            myIO.writeByte(iposkicked, m_send);
            myIO.writeByte(iuseridkicked, m_send);
            ShareNetWork.session.sendMessageUDP(m_send, 1);
        }

        /// <summary>
        /// Sub-command 18 carries ilock as one byte. The value is passed through as given.
        /// </summary>
        public void calllocktable(int ilock)
        {
            Message m_send = new Message((byte)37);
            myIO.writeInt(ShareNetWork.player.userid, m_send);
            myIO.writeByte(18, m_send);
            myIO.writeByte(ilock, m_send);
            ShareNetWork.session.sendMessageUDP(m_send, 1);
        }

        /// <summary>
        /// Type 36 twin of calllocktable.
        /// </summary>
        public void calllocktablelieng(int ilock)
        {
            Message m_send = new Message((byte)36);
            myIO.writeInt(ShareNetWork.player.userid, m_send);
            myIO.writeByte(18, m_send);
            myIO.writeByte(ilock, m_send);
            ShareNetWork.session.sendMessageUDP(m_send, 1);
        }


        /// <summary>
        /// Sub-command 20 carries one text string. Compare callsendchatgameplay, which uses its own
        /// type 13 and no sub-command byte.
        /// </summary>
        public void callchatlieng(string content)
        {
            Message m_send = new Message((byte)36);
            myIO.writeInt(ShareNetWork.player.userid, m_send);
            myIO.writeByte(20, m_send);
            myIO.writeString(content, m_send);
            ShareNetWork.session.sendMessageUDP(m_send, 1);
        }

        /// <summary>
        /// Type 37 twin of callchatlieng.
        /// </summary>
        public void callchat(string content)
        {
            Message m_send = new Message((byte)37);
            myIO.writeInt(ShareNetWork.player.userid, m_send);
            myIO.writeByte(20, m_send);
            myIO.writeString(content, m_send);
            ShareNetWork.session.sendMessageUDP(m_send, 1);
        }

        /// <summary>
        /// Sub-command 21 with a 0 byte and nothing more; the same sub-command with byte 1 sends
        /// invitations (callmoichoicardlieng).
        /// </summary>
        public void calllaydanhsachmoichoicardlieng()
        {
            Message m_send = new Message((byte)36);
            myIO.writeInt(ShareNetWork.player.userid, m_send);
            myIO.writeByte(21, m_send);
            myIO.writeByte(0, m_send);
            ShareNetWork.session.sendMessageUDP(m_send, 1);
        }
        /// <summary>
        /// Type 37 twin of calllaydanhsachmoichoicardlieng.
        /// </summary>
        public void calllaydanhsachmoichoicard()
        {
            Message m_send = new Message((byte)37);
            myIO.writeInt(ShareNetWork.player.userid, m_send);
            myIO.writeByte(21, m_send);
            myIO.writeByte(0, m_send);
            ShareNetWork.session.sendMessageUDP(m_send, 1);
        }

        /// <summary>
        /// Sub-command 21 with byte 1 and liuser as a single string. This mirrors callmoichoi's
        /// type-18 layout inside the type-36 family.
        /// </summary>
        public void callmoichoicardlieng(string liuser)
        {
            Message m_send = new Message((byte)36);
            myIO.writeInt(ShareNetWork.player.userid, m_send);
            myIO.writeByte(21, m_send);
            myIO.writeByte(1, m_send);
            myIO.writeString(liuser, m_send);
            ShareNetWork.session.sendMessageUDP(m_send, 1);
        }
        /// <summary>
        /// Type 37 twin of callmoichoicardlieng.
        /// </summary>
        public void callmoichoicard(string liuser)
        {
            Message m_send = new Message((byte)37);
            myIO.writeInt(ShareNetWork.player.userid, m_send);
            myIO.writeByte(21, m_send);
            myIO.writeByte(1, m_send);
            myIO.writeString(liuser, m_send);
            ShareNetWork.session.sendMessageUDP(m_send, 1);
        }

        /// <summary>
        /// Sub-command 7 puts the game id before the reply byte: 0 here, 1 in callhuyloimoicard.
        /// That is the reverse of the type-120 pair, where 1 is used by callchapnhanloimoi.
        /// </summary>
        public void callchapnhanloimoicard(int gameid)
        {
            Message m_send = new Message((byte)37);
            myIO.writeInt(ShareNetWork.player.userid, m_send);
            myIO.writeByte(7, m_send);
            myIO.writeInt(gameid, m_send);
            myIO.writeByte(0, m_send);
            ShareNetWork.session.sendMessageUDP(m_send, 1);
        }

        /// <summary>
        /// Type 36 twin of callchapnhanloimoicard, with reply byte 0.
        /// </summary>
        public void callchapnhanloimoicardlieng(int gameid)
        {
            Message m_send = new Message((byte)36);
            myIO.writeInt(ShareNetWork.player.userid, m_send);
            myIO.writeByte(7, m_send);
            myIO.writeInt(gameid, m_send);
            myIO.writeByte(0, m_send);
            ShareNetWork.session.sendMessageUDP(m_send, 1);
        }

        /// <summary>
        /// Same as callchapnhanloimoicard but with reply byte 1.
        /// </summary>
        public void callhuyloimoicard(int gameid)
        {
            Message m_send = new Message((byte)37);
            myIO.writeInt(ShareNetWork.player.userid, m_send);
            myIO.writeByte(7, m_send);
            myIO.writeInt(gameid, m_send);
            myIO.writeByte(1, m_send);
            ShareNetWork.session.sendMessageUDP(m_send, 1);
        }

        /// <summary>
        /// Type 36 twin of callhuyloimoicard, with reply byte 1.
        /// </summary>
        public void callhuyloimoicardlieng(int gameid)
        {
            Message m_send = new Message((byte)36);
            myIO.writeInt(ShareNetWork.player.userid, m_send);
            myIO.writeByte(7, m_send);
            myIO.writeInt(gameid, m_send);
            myIO.writeByte(1, m_send);
            ShareNetWork.session.sendMessageUDP(m_send, 1);
        }

        /// <summary>
        /// Sends only when a session exists and iconnectudp equals 3. Otherwise it returns without
        /// retrying or connecting, so the caller has to ask again later.
        /// </summary>
        public void callxindulieureconcard(int gameid, int tableid)
        {
            if (ShareNetWork.session != null && ShareNetWork.session.iconnectudp == 3)
            {
                Debug.Log("call xin du lieu thong tin ban");
                Message m_send = new Message((byte)37);
                myIO.writeInt(ShareNetWork.player.userid, m_send);
                myIO.writeByte(22, m_send);
                myIO.writeInt(gameid, m_send);
                myIO.writeInt(tableid, m_send);
                ShareNetWork.session.sendMessageUDP(m_send, 1);
            }
        }

        /// <summary>
        /// Same guard and payload as callxindulieureconcard, under type 36.
        /// </summary>
        public void callxindulieureconcardlieng(int gameid, int tableid)
        {
            if (ShareNetWork.session != null && ShareNetWork.session.iconnectudp == 3)
            {
                Debug.Log("call xin du lieu thong tin ban");
                Message m_send = new Message((byte)36);
                myIO.writeInt(ShareNetWork.player.userid, m_send);
                myIO.writeByte(22, m_send);
                myIO.writeInt(gameid, m_send);
                myIO.writeInt(tableid, m_send);
                ShareNetWork.session.sendMessageUDP(m_send, 1);
            }
        }

        /// <summary>
        /// Type 38 sub-command 0 with the tournament id. No listener is registered.
        /// </summary>
        public void calltournamentreg(int tournamentid)
        {
            Message m_send = new Message((byte)38);
            myIO.writeInt(ShareNetWork.player.userid, m_send);
            myIO.writeByte(0, m_send);
            myIO.writeInt(tournamentid, m_send);
            ShareNetWork.session.sendMessageUDP(m_send, 1);

        }

        /// <summary>
        /// Type 39 sub-command 0. The bet selection and the bet amounts both go out as strings, so
        /// their format is set by the caller, not checked here.
        /// </summary>
        public void calllotterybet(byte type,int betid,string strbet,string strmoneybet)
        {
            Message m_send = new Message((byte)39);
            myIO.writeInt(ShareNetWork.player.userid, m_send);
            myIO.writeByte(0, m_send);
            myIO.writeByte(type, m_send);
            myIO.writeInt(betid, m_send);
            myIO.writeString(strbet, m_send);
            myIO.writeString(strmoneybet, m_send);
            ShareNetWork.session.sendMessageUDP(m_send, 1);
        }

        /// <summary>
        /// Type 40 sub-command 0 followed by three bytes: bet type, the tudong flag and money type.
        /// Sub-command 1 (callgetjackpot) drops tudong.
        /// </summary>
        public void callgiatslot(byte loaicuoc,byte tudong,byte moneytype)
        {
            Message m_send = new Message((byte)40);
            myIO.writeInt(ShareNetWork.player.userid, m_send);
            myIO.writeByte(0, m_send);
            myIO.writeByte(loaicuoc, m_send);
            myIO.writeByte(tudong, m_send);
            myIO.writeByte(moneytype, m_send);
            ShareNetWork.session.sendMessageUDP(m_send, 1);
        }

        /// <summary>
        /// Type 40 sub-command 1 with bet type and money type.
        /// </summary>
        public void callgetjackpot(byte loaicuoc, byte moneytype)
        {
            Message m_send = new Message((byte)40);
            myIO.writeInt(ShareNetWork.player.userid, m_send);
            myIO.writeByte(1, m_send);
            myIO.writeByte(loaicuoc, m_send);
            myIO.writeByte(moneytype, m_send);
            ShareNetWork.session.sendMessageUDP(m_send, 1);
        }

        /// <summary>
        /// Same opening as callgiatslot under type 41, then one byte per entry of lines. No count
        /// is written before them, and an empty array adds nothing.
        /// </summary>
        public void callgiatslot777(byte loaicuoc, byte tudong, byte moneytype,byte[] lines)
        {
            Message m_send = new Message((byte)41);
            myIO.writeInt(ShareNetWork.player.userid, m_send);
            myIO.writeByte(0, m_send);
            myIO.writeByte(loaicuoc, m_send);
            myIO.writeByte(tudong, m_send);
            myIO.writeByte(moneytype, m_send);
            for (int i = 0; i < lines.Length; i++)
            {
                myIO.writeByte(lines[i], m_send);
            }
            ShareNetWork.session.sendMessageUDP(m_send, 1);
        }

        /// <summary>
        /// Type 41 counterpart of callgetjackpot, with the same two bytes.
        /// </summary>
        public void callgetjackpot777(byte loaicuoc, byte moneytype)
        {
            Message m_send = new Message((byte)41);
            myIO.writeInt(ShareNetWork.player.userid, m_send);
            myIO.writeByte(1, m_send);
            myIO.writeByte(loaicuoc, m_send);
            myIO.writeByte(moneytype, m_send);
            ShareNetWork.session.sendMessageUDP(m_send, 1);
        }
        /// <summary>
        /// Type 42 sub-command 0 carries money type, the chosen side byte and a long stake.
        /// Sub-commands 1, 2 and 10 below carry only the money type.
        /// </summary>
        public void callchontaixiu(byte loaitien,byte loaitaixiu,long moneycuoc)
        {
            Message m_send = new Message((byte)42);
            myIO.writeInt(ShareNetWork.player.userid, m_send);
            myIO.writeByte(0, m_send);
            myIO.writeByte(loaitien, m_send);
            myIO.writeByte(loaitaixiu, m_send);
            myIO.writeLong(moneycuoc, m_send);
            ShareNetWork.session.sendMessageUDP(m_send, 1);
        }

        /// <summary>
        /// Type 42 sub-command 2 with the money type byte.
        /// </summary>
        public void callpingtaixiu(byte moneytype)
        {
            Message m_send = new Message((byte)42);
            myIO.writeInt(ShareNetWork.player.userid, m_send);
            myIO.writeByte(2, m_send);
            myIO.writeByte(moneytype, m_send);
            ShareNetWork.session.sendMessageUDP(m_send, 1);
        }

        /// <summary>
        /// Type 42 sub-command 1 with the money type byte.
        /// </summary>
        public void callrequesttaixiu(byte moneytype)
        {
            Message m_send = new Message((byte)42);
            myIO.writeInt(ShareNetWork.player.userid, m_send);
            myIO.writeByte(1, m_send);
            myIO.writeByte(moneytype, m_send);
            ShareNetWork.session.sendMessageUDP(m_send, 1);
        }

        /// <summary>
        /// Type 42 sub-command 10 with the money type byte. The bigtaixiu (48) and baucuatom (47)
        /// families reuse the same 0, 1, 2 and 10 numbering.
        /// </summary>
        public void callpongtaixiu(byte moneytype)
        {
            Message m_send = new Message((byte)42);
            myIO.writeInt(ShareNetWork.player.userid, m_send);
            myIO.writeByte(10, m_send);
            myIO.writeByte(moneytype, m_send);
            ShareNetWork.session.sendMessageUDP(m_send, 1);
        }

        /// <summary>
        /// Type 43 sub-command 0 with three bytes: bettype, step and hilow. The type-46 methods
        /// below repeat these layouts exactly; only the type differs.
        /// </summary>
        public void callplayhilow(byte bettype,byte step,byte hilow)
        {
            Message m_send = new Message((byte)43);
            myIO.writeInt(ShareNetWork.player.userid, m_send);
            myIO.writeByte(0, m_send);
            myIO.writeByte(bettype, m_send);
            myIO.writeByte(step, m_send);
            myIO.writeByte(hilow, m_send);
            ShareNetWork.session.sendMessageUDP(m_send, 1);
        }
        
        /// <summary>
        /// Type 43 sub-command 1 with the bettype byte.
        /// </summary>
        public void callgetjackpothilow(byte bettype)
        {
            Message m_send = new Message((byte)43);
            myIO.writeInt(ShareNetWork.player.userid, m_send);
            myIO.writeByte(1, m_send);
            myIO.writeByte(bettype, m_send);
            ShareNetWork.session.sendMessageUDP(m_send, 1);
        }

        /// <summary>
        /// Type 43 sub-command 2 with the bettype byte.
        /// </summary>
        public void callgetstarthilow(byte bettype)
        {
            Message m_send = new Message((byte)43);
            myIO.writeInt(ShareNetWork.player.userid, m_send);
            myIO.writeByte(2, m_send);
            myIO.writeByte(bettype, m_send);
            ShareNetWork.session.sendMessageUDP(m_send, 1);
        }

        /// <summary>
        /// Type 46 copy of callplayhilow's layout.
        /// </summary>
        public void callplayhilowbida(byte bettype, byte step, byte hilow)
        {
            Message m_send = new Message((byte)46);
            myIO.writeInt(ShareNetWork.player.userid, m_send);
            myIO.writeByte(0, m_send);
            myIO.writeByte(bettype, m_send);
            myIO.writeByte(step, m_send);
            myIO.writeByte(hilow, m_send);
            ShareNetWork.session.sendMessageUDP(m_send, 1);
        }

        /// <summary>
        /// Type 46 copy of callgetjackpothilow.
        /// </summary>
        public void callgetjackpothilowbida(byte bettype)
        {
            Message m_send = new Message((byte)46);
            myIO.writeInt(ShareNetWork.player.userid, m_send);
            myIO.writeByte(1, m_send);
            myIO.writeByte(bettype, m_send);
            ShareNetWork.session.sendMessageUDP(m_send, 1);
        }

        /// <summary>
        /// Type 46 copy of callgetstarthilow.
        /// </summary>
        public void callgetstarthilowbida(byte bettype)
        {
            Message m_send = new Message((byte)46);
            myIO.writeInt(ShareNetWork.player.userid, m_send);
            myIO.writeByte(2, m_send);
            myIO.writeByte(bettype, m_send);
            ShareNetWork.session.sendMessageUDP(m_send, 1);
        }

        /// <summary>
        /// Type 44 repeats callgiatslot777's layout, lines included with no count byte in front.
        /// </summary>
        public void callgiatslot77777(byte loaicuoc, byte tudong, byte moneytype, byte[] lines)
        {
            Message m_send = new Message((byte)44);
            myIO.writeInt(ShareNetWork.player.userid, m_send);
            myIO.writeByte(0, m_send);
            myIO.writeByte(loaicuoc, m_send);
            myIO.writeByte(tudong, m_send);
            myIO.writeByte(moneytype, m_send);
            for (int i = 0; i < lines.Length; i++)
            {
                myIO.writeByte(lines[i], m_send);
            }
            ShareNetWork.session.sendMessageUDP(m_send, 1);
        }
        
        /// <summary>
        /// Type 44 sub-command 10 with bet type, money type and minercommand, in that order. The
        /// money type comes before the command byte here.
        /// </summary>
        public void calldaovang77777(byte loaicuoc,byte moneytype,byte minercommand)
        {
            Message m_send = new Message((byte)44);
            myIO.writeInt(ShareNetWork.player.userid, m_send);
            myIO.writeByte(10, m_send);
            myIO.writeByte(loaicuoc, m_send);
            myIO.writeByte(moneytype, m_send);
            myIO.writeByte(minercommand, m_send);
            ShareNetWork.session.sendMessageUDP(m_send, 1);
        }

        /// <summary>
        /// Type 44 sub-command 1 with the same two bytes as the other jackpot requests.
        /// </summary>
        public void callgetjackpot77777(byte loaicuoc, byte moneytype)
        {
            Message m_send = new Message((byte)44);
            myIO.writeInt(ShareNetWork.player.userid, m_send);
            myIO.writeByte(1, m_send);
            myIO.writeByte(loaicuoc, m_send);
            myIO.writeByte(moneytype, m_send);
            ShareNetWork.session.sendMessageUDP(m_send, 1);
        }

        /// <summary>
        /// Type 45 sub-command 1 with the idgame byte.
        /// </summary>
        public void callgetjackpotvideopoker(byte idgame)
        {
            Message m_send = new Message((byte)45);
            myIO.writeInt(ShareNetWork.player.userid, m_send);
            myIO.writeByte(1, m_send);
            myIO.writeByte(idgame, m_send);
            ShareNetWork.session.sendMessageUDP(m_send, 1);
        }

        /// <summary>
        /// Type 45 sub-command 2 with the idgame byte.
        /// </summary>
        public void callgetstartvideopoker(byte idgame)
        {
            Message m_send = new Message((byte)45);
            myIO.writeInt(ShareNetWork.player.userid, m_send);
            myIO.writeByte(2, m_send);
            myIO.writeByte(idgame, m_send);
            ShareNetWork.session.sendMessageUDP(m_send, 1);
        }

        /// <summary>
        /// Type 45 sub-command 0. Order: idgame, numsession as a long, numhand and malenh written
        /// with writeByte, one byte per holdcard entry with no count before them, then the two long
        /// bet amounts. The holdcard length therefore decides where the long amounts begin.
        /// </summary>
        public void callplayvideopoker(byte idgame,long numsession,int numhand,int malenh,byte[] holdcard,long mucdatcuocbandau,long mucdatcuoc)
        {
            Message m_send = new Message((byte)45);
            myIO.writeInt(ShareNetWork.player.userid, m_send);
            myIO.writeByte(0, m_send);
            myIO.writeByte(idgame, m_send);
            myIO.writeLong(numsession, m_send);
            myIO.writeByte(numhand, m_send);
            myIO.writeByte(malenh, m_send);
            for (int i = 0; i < holdcard.Length; i++)
            {
                myIO.writeByte(holdcard[i], m_send);
            }
            myIO.writeLong(mucdatcuocbandau, m_send);
            myIO.writeLong(mucdatcuoc, m_send);
            ShareNetWork.session.sendMessageUDP(m_send, 1);
        }
        /// <summary>
        /// Type 47 sub-command 0 writes one long per moneycuoc entry with no count and no index.
        /// The receiver gets the amounts purely by position, and zero entries are still sent.
        /// </summary>
        public void callchonbaucuatom(byte loaicuoc,long[] moneycuoc)
        {
            Message m_send = new Message((byte)47);
            myIO.writeInt(ShareNetWork.player.userid, m_send);
            myIO.writeByte(0, m_send);
            myIO.writeByte(loaicuoc, m_send);
            for (int i = 0; i < moneycuoc.Length; i++)
            {
                myIO.writeLong(moneycuoc[i], m_send);
            }
            ShareNetWork.session.sendMessageUDP(m_send, 1);
        }

        /// <summary>
        /// Type 47 sub-command 2 with the bet type byte.
        /// </summary>
        public void callpingbaucuatom(byte loaicuoc)
        {
            Message m_send = new Message((byte)47);
            myIO.writeInt(ShareNetWork.player.userid, m_send);
            myIO.writeByte(2, m_send);
            myIO.writeByte(loaicuoc, m_send);
            ShareNetWork.session.sendMessageUDP(m_send, 1);
        }

        /// <summary>
        /// Type 47 sub-command 1 with the bet type byte.
        /// </summary>
        public void callrequestbaucuatom(byte loaicuoc)
        {
            Message m_send = new Message((byte)47);
            myIO.writeInt(ShareNetWork.player.userid, m_send);
            myIO.writeByte(1, m_send);
            myIO.writeByte(loaicuoc, m_send);
            ShareNetWork.session.sendMessageUDP(m_send, 1);
        }

        /// <summary>
        /// Type 47 sub-command 10 with the bet type byte.
        /// </summary>
        public void callpongbaucuatom(byte loaicuoc)
        {
            Message m_send = new Message((byte)47);
            myIO.writeInt(ShareNetWork.player.userid, m_send);
            myIO.writeByte(10, m_send);
            myIO.writeByte(loaicuoc, m_send);
            ShareNetWork.session.sendMessageUDP(m_send, 1);
        }
        /// <summary>
        /// Sends only the positive stakes, each with its array index, after a count of how many
        /// there are. For example, {0, 500, 0, 200} writes count 2, then (1, 500) and (3, 200). An
        /// all-zero or empty array still sends the message, with count 0 and no pairs.
        /// </summary>
        public void calldatbigtaixiu(long [] moneycuoc)
        {
            // Counted in a first pass because the count byte has to be written before any pair.
            int countmoneycuoc = 0;
            for (int i = 0; i < moneycuoc.Length; i++)
            {
                if (moneycuoc[i] > 0) countmoneycuoc++;
            }
            Message m_send = new Message((byte)48);
            myIO.writeInt(ShareNetWork.player.userid, m_send);
            myIO.writeByte(0, m_send);
            myIO.writeByte(countmoneycuoc, m_send);
            for (int i = 0; i < moneycuoc.Length; i++)
            {
                if (moneycuoc[i] > 0)
                {
                    myIO.writeByte(i, m_send);
                    myIO.writeLong(moneycuoc[i], m_send);
                }
            }
            ShareNetWork.session.sendMessageUDP(m_send, 1);
        }

        /// <summary>
        /// Type 48 sub-command 2 with no payload beyond the user id.
        /// </summary>
        public void callpingbigtaixiu()
        {
            Message m_send = new Message((byte)48);
            myIO.writeInt(ShareNetWork.player.userid, m_send);
            myIO.writeByte(2, m_send);
            ShareNetWork.session.sendMessageUDP(m_send, 1);
        }
        /// <summary>
        /// Type 48 sub-command 1 with no payload beyond the user id.
        /// </summary>
        public void callrequestbigtaixiu()
        {
            Message m_send = new Message((byte)48);
            myIO.writeInt(ShareNetWork.player.userid, m_send);
            myIO.writeByte(1, m_send);
            ShareNetWork.session.sendMessageUDP(m_send, 1);
        }
        /// <summary>
        /// Type 48 sub-command 10 with no payload beyond the user id.
        /// </summary>
        public void callpongbigtaixiu()
        {
            Message m_send = new Message((byte)48);
            myIO.writeInt(ShareNetWork.player.userid, m_send);
            myIO.writeByte(10, m_send);
            ShareNetWork.session.sendMessageUDP(m_send, 1);
        }
        /// <summary>
        /// Sub-command 3 appears only in the type-48 family here.
        /// </summary>
        public void callhuybigtaixiu()
        {
            Message m_send = new Message((byte)48);
            myIO.writeInt(ShareNetWork.player.userid, m_send);
            myIO.writeByte(3, m_send);
            ShareNetWork.session.sendMessageUDP(m_send, 1);
        }

        /// <summary>
        /// Type 49 sub-command 0. The long stake is written only when it is above 0, so a zero or
        /// negative stake sends a shorter message with just the user id and the sub-command byte.
        /// </summary>
        public void callpullzigzag(long moneycuoc)
        {
            Message m_send = new Message((byte)49);
            myIO.writeInt(ShareNetWork.player.userid, m_send);
            myIO.writeByte(0, m_send);
            if (moneycuoc>0)
            {
                myIO.writeLong(moneycuoc, m_send);
            }
            ShareNetWork.session.sendMessageUDP(m_send, 1);
        }

        /// <summary>
        /// Type 69 sub-command 0 with no further payload.
        /// </summary>
        public void callquayluckyboxnhanthuong(luckyboxListener l)
        {
            Message m_send = new Message((byte)69);
            myIO.writeInt(ShareNetWork.player.userid, m_send);
            myIO.writeByte(0, m_send);
            ShareNetWork.session.sendMessageUDP(m_send, 1);
            ShareNetWork.session.itsMessenger.setLuckyboxListener(l);
        }

        /// <summary>
        /// Type 69 sub-command 1 with idminigame as a string. Both type-69 requests hand over a
        /// luckyboxListener after sending.
        /// </summary>
        public void callmualuotquay(luckyboxListener l,string idminigame)
        {
            Message m_send = new Message((byte)69);
            myIO.writeInt(ShareNetWork.player.userid, m_send);
            myIO.writeByte(1, m_send);
            myIO.writeString(idminigame, m_send);
            ShareNetWork.session.sendMessageUDP(m_send, 1);
            ShareNetWork.session.itsMessenger.setLuckyboxListener(l);
        }

        /// <summary>
        /// Type 91 branch 2 with a third byte that picks the payment route: 0 here sends sku, seri
        /// and mathe; 1 (callnapsmsmuagold) sends sku and masms; 2 (callnapbillingmuagold) sends
        /// only sku.
        /// </summary>
        public void callnapthecaomuagold(shopListener shop,string sku, string seri, string mathe)
        {
            Message m_send = new Message((byte)91);
            myIO.writeInt(ShareNetWork.player.userid, m_send);
            myIO.writeByte(2, m_send);
            myIO.writeByte(0, m_send);
            myIO.writeString(sku, m_send);
            myIO.writeString(seri, m_send);
            myIO.writeString(mathe, m_send);
            ShareNetWork.session.sendMessageUDP(m_send, 1);
            ShareNetWork.session.itsMessenger.setShopListener(shop);
        }

        /// <summary>
        /// Branch 2, route 1: sku then the SMS code.
        /// </summary>
        public void callnapsmsmuagold(shopListener shop,string sku,string masms)
        {
            Message m_send = new Message((byte)91);
            myIO.writeInt(ShareNetWork.player.userid, m_send);
            myIO.writeByte(2, m_send);
            myIO.writeByte(1, m_send);
            myIO.writeString(sku, m_send);
            myIO.writeString(masms, m_send);
            ShareNetWork.session.sendMessageUDP(m_send, 1);
            ShareNetWork.session.itsMessenger.setShopListener(shop);
        }

        /// <summary>
        /// Branch 2, route 2, with only the sku; logs before sending.
        /// </summary>
        public void callnapbillingmuagold(shopListener shop, string sku)
        {
            Debug.Log("mua billing gold");
            Message m_send = new Message((byte)91);
            myIO.writeInt(ShareNetWork.player.userid, m_send);
            myIO.writeByte(2, m_send);
            myIO.writeByte(2, m_send);
            myIO.writeString(sku, m_send);
            ShareNetWork.session.sendMessageUDP(m_send, 1);
            ShareNetWork.session.itsMessenger.setShopListener(shop);
        }

        /// <summary>
        /// Branch 3 uses the same three routes as branch 2; route 0 sends sku, seri and mathe.
        /// </summary>
        public void callnapthecaomuakimcuong(shopListener shop, string sku, string seri, string mathe)
        {
            Message m_send = new Message((byte)91);
            myIO.writeInt(ShareNetWork.player.userid, m_send);
            myIO.writeByte(3, m_send);
            myIO.writeByte(0, m_send);
            myIO.writeString(sku, m_send);
            myIO.writeString(seri, m_send);
            myIO.writeString(mathe, m_send);
            ShareNetWork.session.sendMessageUDP(m_send, 1);
            ShareNetWork.session.itsMessenger.setShopListener(shop);
        }

        /// <summary>
        /// Branch 3, route 1: sku then the SMS code.
        /// </summary>
        public void callnapsmsmuakimcuong(shopListener shop, string sku, string masms)
        {
            Message m_send = new Message((byte)91);
            myIO.writeInt(ShareNetWork.player.userid, m_send);
            myIO.writeByte(3, m_send);
            myIO.writeByte(1, m_send);
            myIO.writeString(sku, m_send);
            myIO.writeString(masms, m_send);
            ShareNetWork.session.sendMessageUDP(m_send, 1);
            ShareNetWork.session.itsMessenger.setShopListener(shop);
        }

        /// <summary>
        /// Branch 3, route 2, with only the sku.
        /// </summary>
        public void callnapbillingmuakimcuong(shopListener shop, string sku)
        {
            Message m_send = new Message((byte)91);
            myIO.writeInt(ShareNetWork.player.userid, m_send);
            myIO.writeByte(3, m_send);
            myIO.writeByte(2, m_send);
            myIO.writeString(sku, m_send);
            ShareNetWork.session.sendMessageUDP(m_send, 1);
            ShareNetWork.session.itsMessenger.setShopListener(shop);
        }

        /// <summary>
        /// Type 99 with only the user id. The logout listener is handed over after the send, and no
        /// local state is cleared here.
        /// </summary>
        public void calllogout(logoutListener log)
        {
            Message m_send = new Message((byte)99);
            myIO.writeInt(ShareNetWork.player.userid, m_send);

            ShareNetWork.session.sendMessageUDP(m_send, 1);
            ShareNetWork.session.itsMessenger.setLogoutListener(log);
        }

        /// <summary>
        /// Sub-command 1 of type 1, which carries no user id. When iconnectudp is not 3 it only
        /// calls ConnectUDP(true) and sends nothing, so the caller has to repeat the call once
        /// connected. Both listeners are handed over only when the message is actually sent.
        /// </summary>
        public void callsendloginzalravan(updateversionListener up, loginListener login, string deviceid, string username, string password)
        {
            if (ShareNetWork.session.iconnectudp == 3)
            {
                Message m_send = new Message((byte)1);
                myIO.writeByte(1, m_send);
                myIO.writeString(deviceid, m_send);
				// One string joins channel, versioncode, versionname and os with colons, in that
				// order. The same string is built by every type-1 request.
				myIO.writeString(ShareNetWork.channel+":"+ShareNetWork.versioncode+":"+ShareNetWork.versionname+":"+ShareNetWork.os, m_send);
        
                myIO.writeString(ShareNetWork.gamelanguage, m_send);
                myIO.writeString(username, m_send);
                myIO.writeString(password, m_send);
                ShareNetWork.session.sendMessageUDP(m_send, 1);
                ShareNetWork.session.itsMessenger.setUpdateVersionListener(up);
                ShareNetWork.session.itsMessenger.setloginListener(login);
            }
            else
            {
                // No request is queued here; the credentials are discarded if the connection is
                // not ready.
                ShareNetWork.session.ConnectUDP(true);
            }
        }

        /// <summary>
        /// Type 91 branch 0 with the item id as an int.
        /// </summary>
        public void callmuagay(shopListener shop,int idstick)
        {
            Message m_send = new Message((byte)91);
            myIO.writeInt(ShareNetWork.player.userid, m_send);
            myIO.writeByte(0, m_send);
            myIO.writeInt(idstick, m_send);
            ShareNetWork.session.sendMessageUDP(m_send, 1);
            ShareNetWork.session.itsMessenger.setShopListener(shop);
        }

        /// <summary>
        /// Type 91 branch 1 has the same layout as branch 0.
        /// </summary>
        public void callsudunggay(shopListener shop, int idstick)
        {
            Message m_send = new Message((byte)91);
            myIO.writeInt(ShareNetWork.player.userid, m_send);
            myIO.writeByte(1, m_send);
            myIO.writeInt(idstick, m_send);
            ShareNetWork.session.sendMessageUDP(m_send, 1);
            ShareNetWork.session.itsMessenger.setShopListener(shop);
        }

        /// <summary>
        /// Type 90 with byte 1 and the target user id. Unlike most methods here, the listener is
        /// handed over before the send.
        /// </summary>
        public void callketban(banbeListener banbe, int userid)
        {
            Message m_send = new Message((byte)90);
            myIO.writeInt(ShareNetWork.player.userid, m_send);
            myIO.writeByte(1, m_send);
            myIO.writeInt(userid, m_send);
            ShareNetWork.session.itsMessenger.setFriendListener(banbe);
            ShareNetWork.session.sendMessageUDP(m_send, 1);
        }

        /// <summary>
        /// Type 90 with byte 0. Same layout and the same listener-before-send order as callketban.
        /// </summary>
        public void callhuyketban(banbeListener banbe, int userid)
        {
            Message m_send = new Message((byte)90);
            myIO.writeInt(ShareNetWork.player.userid, m_send);
            myIO.writeByte(0, m_send);
            myIO.writeInt(userid, m_send);
            ShareNetWork.session.itsMessenger.setFriendListener(banbe);
            ShareNetWork.session.sendMessageUDP(m_send, 1);
        }


        /// <summary>
        /// Type 94 with the target user id, with the listener handed over before sending.
        /// </summary>
        public void callthongtinnguoichoi(thongtinnguoichoiListener thongtin,int userid)
        {
            Message m_send = new Message((byte)94);
            myIO.writeInt(ShareNetWork.player.userid, m_send);
            myIO.writeInt(userid, m_send);
            ShareNetWork.session.itsMessenger.setGetProfileGamePlayListener(thongtin);
            ShareNetWork.session.sendMessageUDP(m_send, 1);
        }
		
        /// <summary>
        /// Type 53 sub-command 3 with the current ShareNetWork.player.roomid and r.tableid. Skipped
        /// entirely unless a session exists and iconnectudp equals 3.
        /// </summary>
        public void calltaidanhsachnguoichoitrongban(xinchoiListener bangcuoc,room r)
        {
            if (ShareNetWork.session != null && ShareNetWork.session.iconnectudp == 3)
            {
                Message m_send = new Message((byte)53);
                myIO.writeInt(ShareNetWork.player.userid, m_send);
                myIO.writeByte(3, m_send);
                myIO.writeInt(ShareNetWork.player.roomid, m_send);
                myIO.writeInt(r.tableid, m_send);
                ShareNetWork.session.sendMessageUDP(m_send, 1);
                ShareNetWork.session.itsMessenger.setxinchoiListener(bangcuoc);
            }
        }
		
        /// <summary>
        /// Type 53 sub-command 2 reuses callmoiban's five trailing fields after the room id. Same
        /// connection guard as the other type-53 calls; the listener is handed over only if the
        /// message was sent.
        /// </summary>
        public void calltaobanchoi(xinchoiListener bangcuoc,long muccuocla,int muccuoclo,bool isdg,int soseo,int sola)
        {
            if (ShareNetWork.session != null && ShareNetWork.session.iconnectudp == 3)
            {
                Message m_send = new Message((byte)53);
                myIO.writeInt(ShareNetWork.player.userid, m_send);
                myIO.writeByte(2, m_send);
                myIO.writeInt(ShareNetWork.player.roomid, m_send);
                myIO.writeLong(muccuocla, m_send);
                myIO.writeInt(muccuoclo, m_send);
                myIO.writeBoolean(isdg, m_send);
                myIO.writeInt(soseo, m_send);
                myIO.writeInt(sola, m_send);
                ShareNetWork.session.sendMessageUDP(m_send, 1);
                ShareNetWork.session.itsMessenger.setxinchoiListener(bangcuoc);
            }

        }
		
        /// <summary>
        /// Sub-command 4 of type 1. The first string slot, which holds the device id in the other
        /// type-1 requests, carries modeldevice here, followed by the same client string, language,
        /// username and email.
        /// </summary>
        public void callsendlaylaimatkhauzalravan(updateversionListener up, loginListener login, string username, string email,string modeldevice)
        {
            if (ShareNetWork.session.iconnectudp == 3)
            {
                Message m_send = new Message((byte)1);
                myIO.writeByte(4, m_send);
                myIO.writeString(modeldevice, m_send);
				myIO.writeString(ShareNetWork.channel+":"+ShareNetWork.versioncode+":"+ShareNetWork.versionname+":"+ShareNetWork.os, m_send);

                myIO.writeString(ShareNetWork.gamelanguage, m_send);
                myIO.writeString(username, m_send);
                myIO.writeString(email, m_send);
                ShareNetWork.session.sendMessageUDP(m_send, 1);
                ShareNetWork.session.itsMessenger.setUpdateVersionListener(up);
                ShareNetWork.session.itsMessenger.setloginListener(login);
            }
            else
            {
                ShareNetWork.session.ConnectUDP(true);
            }
        }

        /// <summary>
        /// Sub-command 3 of type 1, with the login layout plus an email string at the end.
        /// </summary>
        public void callsendregisterzalravan(updateversionListener up, loginListener login, string deviceid, string username, string password,string email)
        {
            if (ShareNetWork.session.iconnectudp == 3)
            {
                Message m_send = new Message((byte)1);
                myIO.writeByte(3, m_send);
                myIO.writeString(deviceid, m_send);
				myIO.writeString(ShareNetWork.channel+":"+ShareNetWork.versioncode+":"+ShareNetWork.versionname+":"+ShareNetWork.os, m_send);

                myIO.writeString(ShareNetWork.gamelanguage, m_send);
                myIO.writeString(username, m_send);
                myIO.writeString(password, m_send);
                myIO.writeString(email, m_send);
                ShareNetWork.session.sendMessageUDP(m_send, 1);
                ShareNetWork.session.itsMessenger.setUpdateVersionListener(up);
                ShareNetWork.session.itsMessenger.setloginListener(login);
            }
            else
            {
                ShareNetWork.session.ConnectUDP(true);
            }
        }

        /// <summary>
        /// Type 53 sub-command 0 with only the room id. Same guard as the other type-53 calls.
        /// </summary>
        public void callchoingay(xinchoiListener bangcuoc)
        {
            if (ShareNetWork.session != null && ShareNetWork.session.iconnectudp == 3)
            {
                Message m_send = new Message((byte)53);
                myIO.writeInt(ShareNetWork.player.userid, m_send);
                myIO.writeByte(0, m_send);
                myIO.writeInt(ShareNetWork.player.roomid, m_send);
                ShareNetWork.session.sendMessageUDP(m_send, 1);
                ShareNetWork.session.itsMessenger.setxinchoiListener(bangcuoc);
            }
        }

        /// <summary>
        /// Type 53 sub-command 1 with room id and r.tableid, which is the same layout as
        /// sub-command 3 in calltaidanhsachnguoichoitrongban.
        /// </summary>
        public void callchonphong(xinchoiListener bangcuoc,room r)
        {
            if (ShareNetWork.session != null && ShareNetWork.session.iconnectudp == 3)
            {
                Message m_send = new Message((byte)53);
                myIO.writeInt(ShareNetWork.player.userid, m_send);
                myIO.writeByte(1, m_send);
                myIO.writeInt(ShareNetWork.player.roomid, m_send);
                myIO.writeInt(r.tableid, m_send);
                ShareNetWork.session.sendMessageUDP(m_send, 1);
                ShareNetWork.session.itsMessenger.setxinchoiListener(bangcuoc);
            }
        }

        /// <summary>
        /// Type 52 with the room id passed as an argument rather than read from
        /// ShareNetWork.player.roomid as the type-53 calls do.
        /// </summary>
        public void calltaidanhsachphongtheoroom(taidanhsachphongListener bangcuoc,int idroom)
        {
            if (ShareNetWork.session != null && ShareNetWork.session.iconnectudp == 3)
            {
                Message m_send = new Message((byte)52);
                myIO.writeInt(ShareNetWork.player.userid, m_send);
                myIO.writeInt(idroom, m_send);
                ShareNetWork.session.sendMessageUDP(m_send, 1);
                ShareNetWork.session.itsMessenger.settaidanhsachphongtheoroom(bangcuoc);
            }
        }

        /// <summary>
        /// Sub-command 0 of type 1 sends only the device id, the client string and the language,
        /// with no credentials.
        /// </summary>
        public void callsendloginguest(updateversionListener up, loginListener login, string deviceid)
        {
            if (ShareNetWork.session.iconnectudp == 3)
            {
                Message m_send = new Message((byte)1);
                myIO.writeByte(0, m_send);
                myIO.writeString(deviceid, m_send);
				myIO.writeString(ShareNetWork.channel+":"+ShareNetWork.versioncode+":"+ShareNetWork.versionname+":"+ShareNetWork.os, m_send);

                myIO.writeString(ShareNetWork.gamelanguage, m_send);
                ShareNetWork.session.sendMessageUDP(m_send, 1);
                ShareNetWork.session.itsMessenger.setUpdateVersionListener(up);
                ShareNetWork.session.itsMessenger.setloginListener(login);
            }
            else
            {
                ShareNetWork.session.ConnectUDP(true);
            }
        }

        /// <summary>
        /// Sub-command 2 of type 1 with nick and name in the slots that username and password use
        /// in callsendloginzalravan.
        /// </summary>
        public void callsendloginfacebook(updateversionListener up, loginListener login, string deviceid, string nick, string name)
        {
            if (ShareNetWork.session.iconnectudp == 3)
            {
                Message m_send = new Message((byte)1);
                myIO.writeByte(2, m_send);
                myIO.writeString(deviceid, m_send);
				myIO.writeString(ShareNetWork.channel+":"+ShareNetWork.versioncode+":"+ShareNetWork.versionname+":"+ShareNetWork.os, m_send);

                myIO.writeString(ShareNetWork.gamelanguage, m_send);
                myIO.writeString(nick, m_send);
                myIO.writeString(name, m_send);
                ShareNetWork.session.sendMessageUDP(m_send, 1);
                ShareNetWork.session.itsMessenger.setUpdateVersionListener(up);
                ShareNetWork.session.itsMessenger.setloginListener(login);
            }
            else
            {
                ShareNetWork.session.ConnectUDP(true);
            }
        }

        

        /// <summary>
        /// Type 50 with only the user id. Skipped when not connected, and in that case the listener
        /// is not handed over either.
        /// </summary>
        public void callsoluongonline(soluongonlineListener menu)
        {
            if (ShareNetWork.session != null && ShareNetWork.session.iconnectudp == 3)
            {
                Message m_send = new Message((byte)50);
                myIO.writeInt(ShareNetWork.player.userid, m_send);
                ShareNetWork.session.sendMessageUDP(m_send, 1);
                ShareNetWork.session.itsMessenger.setSoluongOnlineListener(menu);
            }
        }
		
        /// <summary>
        /// The request and its listener are sent only when connected, but timeout code 51 with
        /// 15000 is registered after the if block, whether or not the message went out.
        /// </summary>
        public void callchonchedochoi(chonchedochoiListener bangcuoc,int idphong)
        {
            if (ShareNetWork.session != null && ShareNetWork.session.iconnectudp == 3)
            {
                Message m_send = new Message((byte)51);
                myIO.writeInt(ShareNetWork.player.userid, m_send);
                myIO.writeInt(idphong, m_send);
                ShareNetWork.session.sendMessageUDP(m_send, 1);
                ShareNetWork.session.itsMessenger.setChonchedochoi(bangcuoc);
            }

            ShareNetWork.session.addmessagetimeout(51, 15000);
        }
		
        /// <summary>
        /// Type 54 with the current room id. No listener is registered.
        /// </summary>
        public void callleaveroom()
        {
            if (ShareNetWork.session != null && ShareNetWork.session.iconnectudp == 3)
            {
                Message m_send = new Message((byte)54);
                myIO.writeInt(ShareNetWork.player.userid, m_send);
                myIO.writeInt(ShareNetWork.player.roomid, m_send);
                ShareNetWork.session.sendMessageUDP(m_send, 1);
            }
        }

        /// <summary>
        /// Type 59 with only the user id, under the usual connection guard. Logs through NGUIDebug
        /// rather than Unity's Debug, unlike the other logging calls here.
        /// </summary>
        public void callxindulieurecon()
        {
             if (ShareNetWork.session != null && ShareNetWork.session.iconnectudp == 3)
             {
                 NGUIDebug.Log("call xin du lieu recon");
                 Message m_send = new Message((byte)59);
                 myIO.writeInt(ShareNetWork.player.userid, m_send);
                 ShareNetWork.session.sendMessageUDP(m_send, 1);
             }
        }

     }

}
