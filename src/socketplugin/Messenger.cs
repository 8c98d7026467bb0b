/*
 * Turns each incoming server packet into updates of the shared client state under ShareNetWork and
 * into callbacks on registered listener objects. processMessage reads the command id and hands the
 * packet to one private handler. That handler pulls fields with myIO in the exact order the server
 * wrote them, so a read out of step shifts every later field, and an exception ends the packet
 * inside processMessage's catch. Screens register through the set...Listener methods, and most
 * callbacks sit behind a null check, so with no listener a handler usually still consumes its
 * fields and updates ShareNetWork.player. Ball-game shot, rule and end-of-timeline results are
 * queued in static lists, with the listener only told that something arrived; card-table packets
 * pass through a second switch on a sub-case byte.
 */
using System;
using System.Runtime.CompilerServices;
using System.Collections.Generic;
using UnityEngine;
using gameplaysources;

namespace socketplugin
{
    public class Messenger
    {
        public Messenger()
        {
        }
        /// <summary>
        /// Queue of decoded real-time shot packets; the command 7 handler appends one
        /// EventShot.SHOT_7 entry per packet. Nothing in this class removes entries. The field is
        /// static, so every Messenger instance and every reader in the program shares the same
        /// list.
        /// </summary>
        public static List<EventShot> lsteventshot = new List<EventShot>();
        /// <summary>
        /// Queue of decoded rule results; the action-code handler appends one EventShot.RULE_8
        /// entry per packet and then notifies actioncode. Entries stay until removed from outside
        /// this class, and being static the list is shared across instances.
        /// </summary>
        public static List<EventShot> lsteventrule = new List<EventShot>();
        /// <summary>
        /// Queue of decoded end-of-timeline results; the command 9 handler appends one
        /// EventShot.ENDTIMELINE_9 entry per packet before calling endtimeline. Like the other
        /// queues it is static and only appended to here.
        /// </summary>
        public static List<EventShot> lsteventendtimeline = new List<EventShot>();
        /// <summary>
        /// Holds Roiban notices from sub-case 5 of processMessage_reponse_xinroiban that arrive
        /// while no xinroiban listener is registered. With a listener set, the notice goes straight
        /// to donexinroibannotify and nothing is added. The list is static and this class never
        /// clears it.
        /// </summary>
        public static List<Roiban> lstroiban = new List<Roiban>();

        public static double alpharecv;
        /// <summary>
        /// Copied into ShareNetWork.player.table.cuex by each recon branch of
        /// processMessage_response_startgame and processMessage_capnhattrangthaiban. This class
        /// never assigns it, so those branches store whatever value other code last wrote here, or
        /// 0.0 if nothing did.
        /// </summary>
        public static double cuex;
        /// <summary>
        /// Paired with cuex and copied into table.cuey in the same recon branches; this class only
        /// reads it.
        /// </summary>
        public static double cuey;
        public static bool isrecvforshootball;
        public static int testcase;

        /// <summary>
        /// Listener slots, one per screen or feature. Each slot stays null until its set method
        /// runs, and the handlers test for null before calling. With a slot null the packet is
        /// still decoded as far as the handler reads unconditionally, so shared state such as money
        /// may change with no screen told.
        /// </summary>
        private loginListener login;
        private soluongonlineListener soluongonline;
        private chonchedochoiListener chonchedo;
        private taidanhsachphongListener taidanhsachphong;
        private xinchoiListener xinchoi;
        private banbeListener banbe;
        private thongtinnguoichoiListener thongtin;
        private logoutListener logout;
        private shopListener shop;
        private luckyboxListener luckybox;
        private settingListener setting;
        private inboxListener inbox;
        private muavipListener muavip;
        private moibanListener moiban;
        private langngheloimoiListener langngheloimoi;
        private phanhoiloimoiListener phanhoi;
        private vebongListener vebong;
        private shootballListener syncshootball;
        private actioncodeListener actioncode;
        private endtimelineListener endtimeline;
        private guidelineListener guideline;
        private startnewgameListener endgame;
        private hitpointListener hitpoint;
        private xinroibanListener xinroiban;
        private xinroibancloseListener xinroibanclose;
        private chinhbongListener xulychinhbong;
        private startgamenowListener batdautrandau;
        private chatListener chat;
        private updatemoneyshopgameplayListener updatemoney;
        private capnhattrangthairoomListener capnhatroom;
        private updateavatarListener updateavatar;
        private danhsachnguoichoingoaiphongchoListener danhsachplayerngoaiphongcho;
        private reconnectListener reconnect;

        /// <summary>
        /// Reward-exchange listeners: doithuong also receives the point-exchange result of
        /// processMessage_updatediemtiti, and doigay receives the cue change of another seat.
        /// </summary>
        private doithuongListener doithuong;
        private huydoithuongListener huydoithuong;
        private doithudoigaytrongbanchoiListener doigay;

        private khoataikhoanListener khoataikhoan;
        private updateversionListener updateversion;

        /// <summary>
        /// Acknowledgement listeners for commands 21 and 22; their handlers read three ints and
        /// pass none of them on, so the callback signals only that the packet arrived.
        /// </summary>
        private ackshootballListener ackshootball;
        private ackruleListener ackrule;

        /// <summary>
        /// Mini-game and menu-money listeners. Several slot and betting handlers call
        /// moneyslotmenu.updatemoney and updatemoney.updatemoney after writing
        /// ShareNetWork.player.money or jewel, so both money views can refresh from the shared
        /// player object.
        /// </summary>
        private tournamentListener tournamentreg;
        private lotteryListener lotterybet;
        private updatemoneyslotmenuListener moneyslotmenu;

        private slotpokerListener slotpoker;

        private slot777Listener slot777;
        private slot77777Listener slot77777;

        private taixiuListener taixiu;
        private baucuatomListener baucuatom;
        private bigtaixiuListener bigtaixiu;

        private slothilowListener hilow;
        private slothilowbidaListener hilowbida;
        private slotvideopokerListener videopoker;
        private zigzagListener zigzag;

        /// <summary>
        /// Both card-table slots share the capnhatroomcardListener type.
        /// processMessage_reponse_gamecard feeds roomcard and processMessage_reponse_gamecard_lieng
        /// feeds roomcardlieng, so two screens can each listen to their own table kind without
        /// seeing the other's packets.
        /// </summary>
        private capnhatroomcardListener roomcard;
        private capnhatroomcardListener roomcardlieng;

        /// <summary>
        /// Entry point for every decoded packet: picks a handler by command id and runs it inside
        /// one try block. Handlers read the payload in place through myIO, so each packet should
        /// reach processMessage once; a second call would start reading where the first one
        /// stopped.
        /// </summary>
        public void processMessage(Message message)
        {
            // An exception thrown while decoding or inside a listener callback lands in the catch
            // below, which only logs it. The rest of that packet is dropped, and fields already
            // written to ShareNetWork before the throw stay written, so a failed packet can leave
            // a table half updated.
            try
            {
                // Command ids with no case fall out of the switch with nothing read, so an unknown
                // packet is ignored silently rather than reported.
                switch (message.getCmd())
                {
                    case CMD.CMD_LOGIN: //1
                        processMessage_login(message);
                        break;

                    //startgame 5
                    case CMD.CMD_RESPONSE_STARTGAME: //5
                        processMessage_response_startgame(message);
                        break;

                    //duong dan 6
                    case CMD.CMD_REPONSE_GUIDELINE: //6
                        processMessage_response_guideline(message);
                        break;

                    //Qua Bong Gameplay 7
                    case CMD.CMD_RESPONSE_REALTIME_SHOOTBALL: //7
                        processMessage_response_syncshootball(message);
                        break;

                    //actioncode 8
                    case CMD.CMD_REPONSE_ACTIONCODE: //8
                        processMessage_response_actioncode(message);
                        break;
                    //endtimeline gameplay  9
                    case CMD.CMD_RESPONSE_ENDTIMELINE: //9
                        processMessage_response_endtimeline(message);
                        break;
                    //xac nhan cho choi 11
                    case CMD.CMD_RESPONSE_WAITPLAY:
                        processMessage_response_waitplay(message);
                        break;
                    //xac nhan bat dau ban no-12
                    case CMD.CMD_RESPONSE_STARTGAMENOW:
                        processMessage_response_startgamenow(message);
                        break;

                    //Nhan chat gameplay
                    case CMD.CMD_CHAT_GAMEPLAY:
                        processMessage_chatgameplay(message);
                        break;

                    case CMD.CMD_GET_CHECKINGAME:
                        processMessage_checkingame(message);
                        break;

                    //cap nhat trang thai ban
                    case CMD.CMD_RESPONSE_CAPNHATTRANGTHAIBAN:
                        processMessage_capnhattrangthaiban(message);
                        break;
                    // This command id goes to the handler that passes a raw string of players
                    // outside the waiting room to danhsachplayerngoaiphongcho; card tables deliver
                    // the same kind of list through sub-case 21 of the gamecard dispatchers.
                    case CMD.CMD_SEND_REQUEST_INVITEPLAYER:
                        processMessage_nhandanhsachphayerngoaiphongcho(message);
                        break;

                    //ACK SHOOT BALL 21
                    case CMD.CMD_RESPONSE_RECEIVE_COMMAND_SHOT:
                        processMessage__response_receicecommandshot(message);
                        break;

                    //ACK RULE 22
                    case CMD.CMD_RESPONSE_RECEIVE_COMMAND_RULE:
                        processMessage__response_receicecommandrule(message);
                        break;

                    //HITPOINT 23
                    case CMD.CMD_RESPONSE_HITPOINT:
                        processMessage_reponse_hitpoint(message);
                        break;

                    //CHINH LECH BONG 24
                    case CMD.CMD_RESPONSE_CHINHLECHBONG:
                        processMessage_reponse_chinhlechbong(message);
                        break;

                    //XIN ROI BAN 29
                    case CMD.CMD_RESPONSE_XINROIBAN:
                        processMessage_reponse_xinroiban(message);
                        break;

                    //GET GAMECARD 36
                    case CMD.CMD_REPONSE_GAMECARD_LIENG:
                        processMessage_reponse_gamecard_lieng(message);
                        break;

                    case CMD.CMD_REPONSE_GAMECARD:
                        processMessage_reponse_gamecard(message);
                        break;

                    case CMD.CMD_TOURNAMENTREG:
                        processMessage_reponse_tournamentreg(message);
                        break;

                    case CMD.CMD_LOTTERYBET:
                        processMessage_reponse_lotterybet(message);
                        break;

                    case CMD.CMD_PULLSLOT:
                        processMessage_reponse_pullslot(message);
                        break;

                    case CMD.CMD_PULL777:
                        processMessage_reponse_pull777(message);
                        break;

                    case CMD.CMD_PULLTAIXIU:
                        processMessage_reponse_taixiu(message);
                        break;

                    case CMD.CMD_PULLHILOW:
                        processMessage_reponse_hilow(message);
                        break;

                    case CMD.CMD_PULLSLOT777:
                        processMessage_reponse_pull77777(message);
                        break;

                    case CMD.CMD_VIDEOPOKER:
                        processMessage_reponse_videopoker(message);
                        break;

                    case CMD.CMD_PULLHILOW_BIDA:
                        processMessage_reponse_hilowbida(message);
                        break;

                    case CMD.CMD_PULLBAUCUATOM:
                        processMessage_reponse_baucuatom(message);
                        break;

                    case CMD.CMD_PULLBIGTAIXIU:
                        processMessage_reponse_bigtaixiu(message);
                        break;

                    case CMD.CMD_PULLZIGZAG:
                        processMessage_reponse_zigzag(message);
                        break;

                    //GET SO LUONG ONLINE 50
                    case CMD.CMD_GET_SOLUONGONLINE:
                        processMessage_getsoluongonline(message);
                        break;
                    //GET DANH SACH PHONG 51
                    case CMD.CMD_GET_DANHSACHPHONG:
                        processMessage_getchedochoivatrangthaiban(message);
                        break;
                    //XIN CHOI 53
                    case CMD.CMD_XINCHOI:
                        processMessage_xinchoi(message);
                        break;
                    //NHAN CAP NHAT 54
                    case CMD.CMD_RESPONSE_CAPNHATTRANGTHAIROOM:
                        processMessage_capnhattrangthairoom(message);
                        break;
                    //XIN RECON 55
                    case CMD.CMD_XINRECON:
                        processMessage_xinrecon(message);
                        break;
                    //DU LIEU QUANG CAO 56
                    case CMD.CMD_RESPONSE_DULIEUQUANGCAO:

                        processMessage_dulieuquangcao(message);
                        break;
                    // Reconnect result: on success the full profile is reloaded, on failure the
                    // player is reset and isLogin cleared.
                    case CMD.CMD_XULYRECON:

                        processMessage_xulyrecon(message);
                        break;
                    //XIN DU LIEU BAN 59
                    case CMD.CMD_XINDULIEUBAN:

                        processMessage_xindulieuban(message);
                        break;

                    //NHAN THONG BAO HE THONG 60
                    case CMD.CMD_RESPONSE_THONGBAOHETHONG:

                        processMessage_nhanthongbaohethong(message);
                        break;

                    //NHAN NAP THE 62
                    case CMD.CMD_NAPTHE:

                        processMessage_napthe(message);
                        break;

                    //NHAN MUA VIP 67
                    case CMD.CMD_RESPONSE_MUAVIP:

                        processMessage_muavip(message);
                        break;

                    //NHAN UPDATE HOP THU 68
                    case CMD.CMD_RESPONSE_INBOX:

                        processMessage_inbox(message);
                        break;

                    //NHAN LUCKY BOX 69
                    case CMD.CMD_RESPONSE_LUCKYBOX:

                        processMessage_luckybox(message);
                        break;

                    //NHAN SETTING 70
                    case CMD.CMD_RESPONSE_SETTING:

                        processMessage_setting(message);
                        break;


                    //NHAN UPDATE AVATAR 71
                    case CMD.CMD_RESPONSE_UPDATEAVATAR:

                        processMessage_updateavatar(message);
                        break;

                    case CMD.CMD_RESPONSE_DOITHUONG:

                        processMessage_doithuong(message);
                        break;

                    //XULY HUY DOI THUONG
                    case CMD.CMD_RESPONSE_DOITHUONG_CANCEL:

                        processMessage_huydoithuong(message);
                        break;

                    //XULY GOI LOI MOI 88
                    case CMD.CMD_MOBILE_REQUEST_INVITEPLAYER:

                        processMessage_loimoi(message);
                        break;

                    //XULY KET BAN 90
                    case CMD.CMD_RESPONSE_FRIEND:
                        processMessage_banbe(message);
                        break;

                    //NHAN MUA GAY 91
                    case CMD.CMD_PAY_SHOP_TEMP:

                        processMessage_shop(message);
                        break;

                    //XU LY DOI THU DOI GAY 92
                    case CMD.CMD_RESPONSE_DOIGAYTRONGBANCHOI:

                        processMessage_doithudoigaytrongbanchoi(message);
                        break;

                    //XULYU KHOA TAI KHOAN 93
                    case CMD.CMD_RESPONSE_TAIXUONGTHANGSAUKHITHOATGAME:

                        processMessage_khoataikhoan(message);
                        break;

                    //XU LY HOAN TIEN 94
                    case CMD.CMD_REFUND:

                        processMessage_hoantien(message);
                        break;

                    //XU LY LOGOUT 99
                    case CMD.CMD_LOGOUT:

                        processMessage_logout(message);
                        break;
                    //XU LY MUA THE NAP VIA BILLING 118
                    case CMD.CMD_BILLING:

                        processMessage_billing(message);
                        break;

                    //XU LY KIEM TRA CAP NHAT GAME VERSION 119
                    case CMD.CMD_RESPONSE_UPDATEVERSION:
                        processMessage_updateversion(message);
                        break;

                    //XU LY DOI DIEM TITI VE DIAMON 122
                    case CMD.CMD_TITI_TO_DIAMON:
                        processMessage_updatediemtiti(message);
                        break;

                    case CMD.CMD_NAPTHE_GIFTCODE:
                        processMessage_updategiftcode(message);
                        break;
                } // end switch
            }
            catch (Exception ex)
            {
                // ex.ToString includes the stack trace, which points at the handler and the read
                // that failed.
                Debug.Log("exception processmessage " + ex.ToString());
            }
        }
        
        /// <summary>
        /// Stores a system notice for later display. No listener is involved; the text is left in
        /// ShareNetWork.messagethongbaohethong and isshowthongbao is set to true, and nothing in
        /// this class clears that flag.
        /// </summary>
        private void processMessage_nhanthongbaohethong(Message message)
        {
            string thongbao = myIO.readString(message);
            ShareNetWork.isshowthongbao = true;
            ShareNetWork.messagethongbaohethong = thongbao;
        }

        private void processMessage_updateversion(Message message)
        {
            // The version string is read before the listener check, so the packet is consumed the
            // same way whether or not a screen is listening.
            string messager = myIO.readString(message);

            if (updateversion != null)
            {
                updateversion.doneupdateversion(messager);
            }
        }

        /// <summary>
        /// Refund packet: the single long replaces the player's money outright instead of being
        /// added, so the server sends the new balance, not the refunded amount.
        /// </summary>
        private void processMessage_hoantien(Message message)
        {
            ShareNetWork.player.money = myIO.readLong(message);
        }

        /// <summary>
        /// The string is read only when a listener exists. Since it is the last field, skipping it
        /// changes nothing for later packets.
        /// </summary>
        private void processMessage_khoataikhoan(Message message)
        {
            if (khoataikhoan != null)
            {
                khoataikhoan.donekhoataikhoan(myIO.readString(message));
            }
        }

        /// <summary>
        /// Another seat changed cue: the first int identifies the player and the second the new
        /// cue. No shared state is touched; the listener decides what to redraw.
        /// </summary>
        private void processMessage_doithudoigaytrongbanchoi(Message message)
        {
            int uid = myIO.readInt(message);
            int gayguata = myIO.readInt(message);
            if (doigay != null)
            {
                doigay.donedoigay(uid, gayguata);
            }
        }

        /// <summary>
        /// Result code 1 means success and carries the new money before the message; any other code
        /// carries only a message. Money is updated before the listener check, so it changes even
        /// when nobody listens.
        /// </summary>
        private void processMessage_huydoithuong(Message message)
        {
            byte code = myIO.readByte(message);
            if (code == 1)
            {
                ShareNetWork.player.money = myIO.readLong(message);
                if (huydoithuong != null)
                {
                    huydoithuong.donehuydoithuong(myIO.readString(message));
                }
            }
            else
            {
                if (huydoithuong != null)
                    if (huydoithuong != null)
                    {
                        huydoithuong.exceptionhuydoithuong(myIO.readString(message));
                    }
            }
        }

        /// <summary>
        /// Gift-code result. Type 1 carries the new balance then a text, and both go to
        /// shop.donenapgiftcode after money is stored. Any other type carries only a text, routed
        /// to the same exceptionbuynapthecao callback that card top-up failures use.
        /// </summary>
        private void processMessage_updategiftcode(Message message)
        {
            byte kieuthe = myIO.readByte(message);
            if (kieuthe == 1)
            {
                long uMoney = myIO.readLong(message);
                string content = myIO.readString(message);
                ShareNetWork.player.money = uMoney;
                if (shop != null)
                {
                    shop.donenapgiftcode(content, uMoney);
                }
            }
            else
            {
                string thongbao = myIO.readString(message);
                if (shop != null)
                {
                    shop.exceptionbuynapthecao(thongbao);
                }
            }
        }

        /// <summary>
        /// On code 1 the two counters are stored on the player before the listener runs, so the
        /// listener can read them from ShareNetWork.player as well as from its arguments. Other
        /// codes carry a message for exceptiondoithuong.
        /// </summary>
        private void processMessage_updatediemtiti(Message message)
        {
            byte code = myIO.readByte(message);
            if (code == 1)
            {
                int tid = myIO.readInt(message);
                int tiw = myIO.readInt(message);
                ShareNetWork.player.titiday = tid;
                ShareNetWork.player.titiweek = tiw;
                if (doithuong != null)
                {
                    doithuong.donediemtiti(tid, tiw);
                }
            }
            else
            {
                string msg = myIO.readString(message);
                if (doithuong != null)
                {
                    doithuong.exceptiondoithuong(msg);
                }
            }
        }

        /// <summary>
        /// Code 1 carries the new money and a message; money is written first, so a missing
        /// listener still leaves the balance correct. Other codes carry only a message.
        /// </summary>
        private void processMessage_doithuong(Message message)
        {
            byte code = myIO.readByte(message);
            if (code == 1)
            {

                ShareNetWork.player.money = myIO.readLong(message);
                string thongbao = myIO.readString(message);
                if (doithuong != null)
                {
                    doithuong.donedoithuong(thongbao);
                }
            }
            else
            {
                string thongbao = myIO.readString(message);
                if (doithuong != null)
                {
                    doithuong.exceptiondoithuong(thongbao);
                }
            }
        }

        /// <summary>
        /// C# evaluates arguments left to right, so the string is read before the int; swapping the
        /// constructor arguments would swap the wire order. One entry is appended per packet and
        /// the list is never cleared here, so repeats pile up.
        /// </summary>
        private void processMessage_dulieuquangcao(Message message)
        {
            ShareNetWork.player.liquangcao.Add(new quangcao(myIO.readString(message), myIO.readInt(message)));
        }

        /// <summary>
        /// Codes 1 and 2 both mean the reconnect worked and reload the full profile; any other code
        /// wipes the local player, marks the session logged out and reports the failure.
        /// </summary>
        private void processMessage_xulyrecon(Message message)
        {
            byte code = myIO.readByte(message);
            if (code == 1 || code == 2)
            {
                // The fourteen fields are read in argument order: int, string, string, long, long,
                // long, int, string, int, long, string, int, string, string. This layout must
                // match processMessage_login's setPlayer call, which reads the same sequence.
                ShareNetWork.player.setPlayer(
                    myIO.readInt(message),
                    myIO.readString(message),
                    myIO.readString(message),
                    myIO.readLong(message),
                    myIO.readLong(message),
                    myIO.readLong(message),
                    myIO.readInt(message),
                    myIO.readString(message),
                    myIO.readInt(message),
                    myIO.readLong(message),
                    myIO.readString(message),
                    myIO.readInt(message),
                    myIO.readString(message),
                    myIO.readString(message)
                    );
                // Only code 1 restarts the login clock; code 2 keeps the earlier timelogin, so
                // elapsed-time logic continues from the original login.
                if (code == 1)
                {
                    // Stored as milliseconds since a fixed reference moment, as a double, so later
                    // code can subtract two such values to get elapsed milliseconds.
                    ShareNetWork.player.timelogin = (DateTime.Now - new DateTime(1990, 10, 20, 0, 0, 0)).TotalMilliseconds;
                }
                if (reconnect != null)
                {
                    reconnect.donereconnect();
                }
            }
            else
            {
                // A fresh Player replaces the old object instead of clearing it, so code still
                // holding the previous reference keeps seeing the old data.
                ShareNetWork.player = new Player();
                ShareNetWork.isLogin = false;
                if (reconnect != null)
                {
                    reconnect.exceptionreconnnect();
                }

            }
        }

        /// <summary>
        /// Code 1 carries the new avatar name and stores it before the callback; other codes carry
        /// nothing else and only trigger exceptionupdateavatar.
        /// </summary>
        private void processMessage_updateavatar(Message message)
        {
            byte code = myIO.readByte(message);
            if (code == 1)
            {
                ShareNetWork.player.avatar = myIO.readString(message);
                if (updateavatar != null)
                {
                    updateavatar.doneupdateavatar();
                }
            }
            else
            {
                if (updateavatar != null)
                {
                    updateavatar.exceptionupdateavatar();
                }
            }
        }

        private void processMessage_nhandanhsachphayerngoaiphongcho(Message message)
        {
            // The list arrives as one string; splitting it into players is left entirely to the
            // listener.
            string dataply = myIO.readString(message);
            if (danhsachplayerngoaiphongcho != null)
            {
                danhsachplayerngoaiphongcho.donelaydanhsach(dataply);
            }
        }



        /// <summary>
        /// Room status change. The code byte and room id are read first, and the code decides which
        /// single trailing field follows: a boolean for on/off status or a byte for the player
        /// count. A code matching neither constant reads nothing further and calls nothing.
        /// </summary>
        private void processMessage_capnhattrangthairoom(Message message)
        {
            byte code = myIO.readByte(message);
            int mroom = myIO.readInt(message);
            Debug.Log("goi 54 ve voi id = " + code);
            if (code == RoomInfo.UPDATEONOFFLINE)
            {
                bool mtrangthai = myIO.readBoolean(message);
                if (capnhatroom != null)
                {
                    capnhatroom.capnhattrangthaiban(mroom, mtrangthai);
                }
            }
            else if (code == RoomInfo.UPDATESOLUONG)
            {
                byte msoluong = myIO.readByte(message);
                if (capnhatroom != null)
                {
                    capnhatroom.capnhatsoluongonline(mroom, msoluong);
                }
            }
        }

        private void processMessage_chatgameplay(Message message)
        {
            // Sender id, sender name and text, read in that order and forwarded untouched; the
            // card-table chat sub-cases use the same layout and the same chat listener.
            int mid = myIO.readInt(message);
            string mname = myIO.readString(message);
            string mmessage = myIO.readString(message);
            if (chat != null)
            {
                chat.getmessagechat(mid, mname, mmessage);
            }
        }

        //response start game
        private void processMessage_response_startgame(Message message)
        {
            // With no table object there is nowhere to store the start data, so the packet is
            // ignored without reading a single field.
            if (ShareNetWork.player.table == null)
            {
                return;
            }
            // guigoitin5roi is set true at the end of each decode below, so once one start packet
            // has been applied, further copies are dropped until some other code resets the flag.
            if (ShareNetWork.player.table.guigoitin5roi)
            {
                return;
            }

            // A startgamenum of zero or more means a start number was already recorded; the packet
            // is dropped and the flag left false.
            if (ShareNetWork.player.table.startgamenum >= 0)
            {
                ShareNetWork.player.table.guigoitin5roi = false;
                return;
            }



            // One counter is reused by every loop below; each loop resets it, so its value between
            // loops does not matter.
            int i = 0;
            //neu la 0 = start game not recon
            //neu la 1 = start game is recon
            byte recon = myIO.readByte(message);
            // Recon byte 0 is a fresh game start; 1 is a rejoin, whose reconcase int picks between
            // the ball-position and the game-number layout.
            if (recon == 0)
            {
                // Storing startgamenum here arms the guard above: the next start packet sees a
                // value of zero or more and is discarded.
                ShareNetWork.player.table.startgamenum = myIO.readInt(message);
                // Both arrays are filled from index 1, so slot 0 stays 0: 15 bytes fill
                // newposspoint[1..15] and 30 doubles fill newarcrange[1..30]. Here the positions
                // are single bytes; the rejoin layout sends them as ints.
                int[] newposspoint = new int[16];
                double[] newarcrange = new double[31];
                for (i = 1; i < 16; i++)
                {
                    newposspoint[i] = myIO.readByte(message);
                }
                for (i = 1; i < 31; i++)
                {
                    newarcrange[i] = myIO.readDouble(message);
                }
                // Each boolean is copied to the table through an if/else; the effect is the same
                // as assigning the read value directly.
                if (myIO.readBoolean(message))
                {
                    ShareNetWork.player.table.iscueballat1pos = true;
                }
                else
                {
                    ShareNetWork.player.table.iscueballat1pos = false;
                }
                if (myIO.readBoolean(message))
                {
                    ShareNetWork.player.table.hasshoted = true;
                }
                else
                {
                    ShareNetWork.player.table.hasshoted = false;
                }
                // Table rules arrive as a run of single bytes in this fixed order, ending with the
                // isMiddleHole boolean; reading any of them in another order would misplace every
                // value after it.
                ShareNetWork.player.table.tablestatus = myIO.readByte(message);
                ShareNetWork.player.table.dealcard = myIO.readByte(message);
                ShareNetWork.player.table.numTotalMaxCard = myIO.readByte(message);
                ShareNetWork.player.table.numMaxCard = myIO.readByte(message);
                ShareNetWork.player.table.numMaxPlayer = myIO.readByte(message);
                ShareNetWork.player.table.numMaxPenalty = myIO.readByte(message);
                ShareNetWork.player.table.numCardEachPenalty = myIO.readByte(message);
                ShareNetWork.player.table.isMiddleHole = myIO.readBoolean(message);
                // The previous tienthang is saved before the new one is read, so both the old and
                // new pot are available; swapping these two lines would make pretienthang equal
                // the new value.
                ShareNetWork.player.table.pretienthang = ShareNetWork.player.table.tienthang;
                ShareNetWork.player.table.tienthang = myIO.readLong(message);
                // Each readBytes result is stored as returned, so the arrays' lengths come from
                // the packet, not from the counts read above.
                ShareNetWork.player.table.localSortBall = myIO.readBytes(message);
                ShareNetWork.player.table.cardPointer = myIO.readByte(message);
                ShareNetWork.player.table.localCards = myIO.readBytes(message);
                ShareNetWork.player.table.localCardPosition = myIO.readBytes(message);
                ShareNetWork.player.table.listPlayer = myIO.readBytes(message);
                ShareNetWork.player.table.listPenalty = myIO.readBytes(message);
                // Written into the table's existing nhbihPlayer array, using the numMaxPlayer
                // value stored a few lines above; that array must already hold at least that many
                // entries.
                for (i = 0; i < ShareNetWork.player.table.numMaxPlayer; i++)
                {
                    ShareNetWork.player.table.nhbihPlayer[i] = myIO.readBoolean(message);
                }
                ShareNetWork.player.table.localCardForFirstShot = myIO.readBytes(message);
                ShareNetWork.player.table.preturn = myIO.readInt(message);
                ShareNetWork.player.table.curturn = myIO.readInt(message);

                bool isCanShoot1st = false;
                // Seat data is interleaved per seat: a user id int then a status byte, repeated
                // numMaxPlayer times.
                for (i = 0; i < ShareNetWork.player.table.numMaxPlayer; i++)
                {
                    ShareNetWork.player.table.suserids[i] = myIO.readInt(message);
                    ShareNetWork.player.table.playerontable[i].status = myIO.readByte(message);
                }

                // setposbynickontable finds the local user's seat from the id list just read; the
                // player may shoot first only if that seat equals curturn. Example: local user at
                // seat 2 and curturn 2 gives isshootable true; curturn 3 gives false.
                ShareNetWork.player.table.posofcurplayer = ShareNetWork.player.table.setposbynickontable(ShareNetWork.player.table.suserids, ShareNetWork.player.userid);
                if (ShareNetWork.player.table.posofcurplayer == ShareNetWork.player.table.curturn)
                {
                    isCanShoot1st = true;
                }

                ShareNetWork.player.table.isshootable = isCanShoot1st;
                // The position and arc arrays are attached only now, after every read succeeded,
                // so a throw above leaves the table's previous arrays in place.
                ShareNetWork.player.table.newpos = newposspoint;
                ShareNetWork.player.table.newarc = newarcrange;

                // If getpingtime throws, the exception is swallowed and pingtime stays 0, so the
                // start is treated as arriving with no delay.
                int pingtime = 0;
                try
                {
                    pingtime = (int)message.getpingtime();
                }
                catch (Exception)
                {
                }
                // Integer division truncates: a pingtime of 2999 gives a time5delay of 2, 999
                // gives 0.
                ShareNetWork.player.table.time5delay = pingtime / 1000;
                // -1 marks that no waiting countdown is running once the game has started.
                ShareNetWork.player.table.timeremaincountdown = -1;
                // guigoitin5roi blocks repeat start packets, and joinfromnewgame tells the table
                // this game began normally rather than through a rejoin.
                ShareNetWork.player.table.guigoitin5roi = true;
                ShareNetWork.player.table.joinfromnewgame = true;
            }
            else if (recon == 1)
            {
                // Rejoin path: reconcase picks the layout, and an unrecognised value reads nothing
                // more, though icompleterecon is still set at the end.
                int reconcase = myIO.readInt(message);
                // Rejoin during a shot: the packet carries every ball's coordinates and in-game
                // flag so the table can be rebuilt as it stands.
                if (reconcase == TableRecon.RECON_SHOOT_VEBONG)//recon case 1
                {
                    // float.Parse uses the current culture's decimal separator; when
                    // Provider.isset is true the text is passed to Provider.convertfloat instead.
                    // The same choice is made wherever this class parses a float string.
                    float timestart;
                    if (!Provider.isset)
                    {
                        timestart = float.Parse(myIO.readString(message));
                    }
                    else
                    {
                        timestart = Provider.convertfloat(myIO.readString(message));
                    }
                    // These two booleans are held in locals and written to the table only after
                    // the whole packet is read.
                    bool iscueballat1possrecon = myIO.readBoolean(message);
                    bool hasshotedrecon = myIO.readBoolean(message);
                    // Unlike most fields in this branch, turnnum and hitnum go straight into the
                    // table, so they change even if a later read throws.
                    ShareNetWork.player.table.turnnum = myIO.readInt(message);
                    ShareNetWork.player.table.hitnum = myIO.readInt(message);
                    // Coordinates arrive as ints scaled by ten million: 12345678 becomes 1.2345678
                    // and -5000000 becomes -0.5. All 16 x values come first, then all 16 y values.
                    double[] sposx = new double[16];
                    double[] sposy = new double[16];
                    i = 0;
                    int arpos;
                    for (i = 0; i < 16; i++)
                    {
                        arpos = myIO.readInt(message);
                        sposx[i] = arpos * 0.0000001;
                    }
                    i = 0;
                    for (i = 0; i < 16; i++)
                    {
                        arpos = myIO.readInt(message);
                        sposy[i] = arpos * 0.0000001;
                    }
                    // One boolean per ball becomes 1 or 0 in singame, giving the table an int flag
                    // per ball.
                    bool local = true;
                    int[] singame = new int[16];
                    i = 0;
                    for (i = 0; i < 16; i++)
                    {
                        local = myIO.readBoolean(message);
                        if (local)
                        {
                            singame[i] = 1;
                        }
                        else
                        {
                            singame[i] = 0;
                        }
                    }
                    // snbih is a single int, followed by exactly six ints for slocalbih.
                    int snbih = myIO.readInt(message);
                    int[] slocalbih = new int[6];
                    i = 0;
                    for (i = 0; i < 6; i++)
                    {
                        slocalbih[i] = myIO.readInt(message);
                    }
                    // Shot outcome fields: the first-touched ball, wall and hole flags, and a byte
                    // count of balls at the wall, widened to int.
                    int slocalballfirsttouch = myIO.readInt(message);
                    bool localfirstcontactinwall = myIO.readBoolean(message);
                    bool localnewballinhole = myIO.readBoolean(message);
                    bool localball0inhole = myIO.readBoolean(message);
                    int localnumberballinwall = (int)myIO.readByte(message);
                    // Card-table rules follow, the same set as in the fresh start but held in
                    // locals until the commit phase below.
                    byte tablestatusrecon = myIO.readByte(message);
                    byte dealcardrecon = myIO.readByte(message);
                    byte numTotalMaxCardrecon = myIO.readByte(message);
                    byte numMaxCardrecon = myIO.readByte(message);
                    byte numMaxPlayerrecon = myIO.readByte(message);
                    byte numMaxPenaltyrecon = myIO.readByte(message);
                    byte numCardEachPenaltyrecon = myIO.readByte(message);
                    bool isMiddleHolerecon = myIO.readBoolean(message);
                    byte[] localSortBallrecon = myIO.readBytes(message);
                    byte cardPointerrecon = myIO.readByte(message);
                    byte[] localCardsrecon = myIO.readBytes(message);
                    byte[] localCardPositionrecon = myIO.readBytes(message);
                    byte[] listPlayerrecon = myIO.readBytes(message);
                    byte[] listPenaltyrecon = myIO.readBytes(message);
                    // The array is sized by numMaxPlayerrecon, which was read just above from this
                    // packet and is only assigned to the table later.
                    bool[] nhbihPlayerrecon = new bool[numMaxPlayerrecon];
                    i = 0;
                    for (i = 0; i < numMaxPlayerrecon; i++)
                    {
                        nhbihPlayerrecon[i] = myIO.readBoolean(message);
                    }

                    // The two middle-hole counts are single bytes widened to int.
                    byte[] localCardForFirstShotrecon = myIO.readBytes(message);
                    int localballinupmiddleholerecon = myIO.readByte(message);
                    int localballindownmiddleholerecon = myIO.readByte(message);
                    // preturn, curturn and isaftershot are all ints here, in this order.
                    int prereturnrecon = myIO.readInt(message);
                    int curreturnrecon = myIO.readInt(message);
                    int isaftershotrecon = myIO.readInt(message);
                    i = 0;
                    // Exactly four seat records follow, each opened by a presence byte. A present
                    // seat sends order, status and user id; the order byte is read only to keep
                    // the stream aligned. An absent seat sends nothing more and gets status 0 and
                    // user id 0.
                    for (i = 0; i < 4; i++)
                    {
                        int ll = myIO.readByte(message);
                        if (ll > 0)
                        {
                            byte player_order_byte_recon = myIO.readByte(message);
                            byte player_stt_byte_recon = myIO.readByte(message);
                            int player_player_uid_recon = myIO.readInt(message);
                            ShareNetWork.player.table.playerontable[i].status = player_stt_byte_recon;
                            ShareNetWork.player.table.suserids[i] = player_player_uid_recon;
                        }
                        else
                        {
                            ShareNetWork.player.table.playerontable[i].status = 0;
                            ShareNetWork.player.table.suserids[i] = 0;
                        }
                        Debug.Log(i + ":" + ShareNetWork.player.table.playerontable[i].player.userid);
                    }

                    // Commit phase: values held in locals are written to the table, so most of it
                    // is replaced only after every read succeeded.
                    ShareNetWork.player.table.tablestatus = tablestatusrecon;
                    ShareNetWork.player.table.dealcard = dealcardrecon;
                    // timeremain is first set to the raw start time; the ping adjustment further
                    // down overwrites it.
                    ShareNetWork.player.table.timeremain = timestart;
                    ShareNetWork.player.table.iscueballat1pos = iscueballat1possrecon;
                    ShareNetWork.player.table.hasshoted = hasshotedrecon;
                    ShareNetWork.player.table.sposx = sposx;
                    ShareNetWork.player.table.sposy = sposy;
                    ShareNetWork.player.table.singame = singame;
                    ShareNetWork.player.table.snbih = snbih;
                    ShareNetWork.player.table.slocalbih = slocalbih;
                    ShareNetWork.player.table.slocalballfirsttouch = slocalballfirsttouch;
                    ShareNetWork.player.table.localfirstcontactinwall = localfirstcontactinwall;
                    ShareNetWork.player.table.localnewballinhole = localnewballinhole;
                    ShareNetWork.player.table.localball0inhole = localball0inhole;
                    ShareNetWork.player.table.localnumberballinwall = localnumberballinwall;
                    ShareNetWork.player.table.localballindownmiddlehole = localballindownmiddleholerecon;
                    ShareNetWork.player.table.localballinupmiddlehole = localballinupmiddleholerecon;
                    // The cue position comes from the static cuex and cuey of this class, not from
                    // the packet.
                    ShareNetWork.player.table.cuex = cuex;
                    ShareNetWork.player.table.cuey = cuey;
                    ShareNetWork.player.table.numTotalMaxCard = numTotalMaxCardrecon;
                    ShareNetWork.player.table.numMaxCard = numMaxCardrecon;
                    ShareNetWork.player.table.numMaxPlayer = numMaxPlayerrecon;
                    ShareNetWork.player.table.numMaxPenalty = numMaxPenaltyrecon;
                    ShareNetWork.player.table.numCardEachPenalty = numCardEachPenaltyrecon;
                    ShareNetWork.player.table.isMiddleHole = isMiddleHolerecon;
                    ShareNetWork.player.table.localSortBall = localSortBallrecon;
                    ShareNetWork.player.table.cardPointer = cardPointerrecon;
                    ShareNetWork.player.table.localCards = localCardsrecon;
                    ShareNetWork.player.table.localCardPosition = localCardPositionrecon;
                    ShareNetWork.player.table.listPlayer = listPlayerrecon;

                    ShareNetWork.player.table.listPenalty = listPenaltyrecon;
                    ShareNetWork.player.table.nhbihPlayer = nhbihPlayerrecon;
                    ShareNetWork.player.table.localCardForFirstShot = localCardForFirstShotrecon;
                    ShareNetWork.player.table.preturn = prereturnrecon;
                    ShareNetWork.player.table.curturn = curreturnrecon;
                    ShareNetWork.player.table.isaftershot = isaftershotrecon;

                    bool isCanShoot1st = false;

                    // Seat and turn are compared only after curturn and the seat ids from the loop
                    // above are stored.
                    ShareNetWork.player.table.posofcurplayer =
                        ShareNetWork.player.table.setposbynickontable(ShareNetWork.player.table.suserids,
                        ShareNetWork.player.userid);
                    if (ShareNetWork.player.table.posofcurplayer ==
                        ShareNetWork.player.table.curturn)
                    {
                        isCanShoot1st = true;
                    }

                    ShareNetWork.player.table.isshootable = isCanShoot1st;
                    // Called after localCards, localCardPosition and the other card fields are
                    // assigned, so it works on the rejoined layout.
                    ShareNetWork.player.table.setCardPositionToLocal();

                    int pingtime = 0;
                    try
                    {
                        pingtime = (int)message.getpingtime();
                    }
                    catch (Exception)
                    {
                    }

                    // Example: timestart 30.5 and a pingtime of 2400 give time5delay 2 by integer
                    // division, so timeremain becomes 28.5.
                    ShareNetWork.player.table.time5delay = pingtime / 1000;
                    ShareNetWork.player.table.timeremain = timestart - ShareNetWork.player.table.time5delay;
                    ShareNetWork.player.table.timeremaincountdown = -1;
                    ShareNetWork.player.table.guigoitin5roi = true;
                    // joinfromoutside marks a rejoin, as opposed to joinfromnewgame set on a fresh
                    // start.
                    ShareNetWork.player.table.joinfromoutside = true;
                }//recon 2
                else if (reconcase == TableRecon.RECON_GAME_NUM)
                {
                    // Rejoin between shots: instead of ball coordinates the packet carries the
                    // placement table and arc values, as in the fresh start.
                    float timestart;
                    if (!Provider.isset)
                    {
                        timestart = float.Parse(myIO.readString(message));
                    }
                    else
                    {
                        timestart = Provider.convertfloat(myIO.readString(message));
                    }
                    bool iscueballat1possrecon = myIO.readBoolean(message);
                    bool hasshotedrecon = myIO.readBoolean(message);
                    ShareNetWork.player.table.turnnum = myIO.readInt(message);
                    ShareNetWork.player.table.hitnum = myIO.readInt(message);
                    // Positions are ints here, not bytes as in the fresh start, and again fill
                    // indices 1 to 15 with slot 0 left 0.
                    int[] newpossrecon = new int[16];
                    i = 1;
                    for (i = 1; i < 16; i++)
                    {
                        newpossrecon[i] = myIO.readInt(message);
                    }
                    // Thirty doubles fill indices 1 to 30; slot 0 stays 0.
                    double[] newarcrangerecon = new double[31];
                    i = 1;
                    for (i = 1; i < 31; i++)
                    {
                        newarcrangerecon[i] = myIO.readDouble(message);
                    }
                    // From here on the layout matches the ball-position branch, field for field.
                    byte tablestatusrecon = myIO.readByte(message);
                    byte dealcardrecon = myIO.readByte(message);
                    byte numTotalMaxCardrecon = myIO.readByte(message);
                    byte numMaxCardrecon = myIO.readByte(message);
                    byte numMaxPlayerrecon = myIO.readByte(message);
                    byte numMaxPenaltyrecon = myIO.readByte(message);
                    byte numCardEachPenaltyrecon = myIO.readByte(message);
                    bool isMiddleHolerecon = myIO.readBoolean(message);
                    byte[] localSortBallrecon = myIO.readBytes(message);
                    byte cardPointerrecon = myIO.readByte(message);
                    byte[] localCardsrecon = myIO.readBytes(message);
                    byte[] localCardPositionrecon = myIO.readBytes(message);
                    byte[] listPlayerrecon = myIO.readBytes(message);
                    byte[] listPenaltyrecon = myIO.readBytes(message);
                    bool[] nhbihPlayerrecon = new bool[numMaxPlayerrecon];
                    i = 0;
                    for (i = 0; i < numMaxPlayerrecon; i++)
                    {
                        nhbihPlayerrecon[i] = myIO.readBoolean(message);
                    }
                    byte[] localCardForFirstShotrecon = myIO.readBytes(message);
                    int localballinupmiddleholerecon = myIO.readByte(message);
                    int localballindownmiddleholerecon = myIO.readByte(message);
                    int prereturnrecon = myIO.readInt(message);
                    int curreturnrecon = myIO.readInt(message);
                    int isaftershotrecon = myIO.readInt(message);
                    i = 0;
                    for (i = 0; i < 4; i++)
                    {
                        int ll = myIO.readByte(message);
                        if (ll > 0)
                        {
                            byte player_order_byte_recon = myIO.readByte(message);
                            byte player_stt_byte_recon = myIO.readByte(message);
                            int player_player_uid_recon = myIO.readInt(message);
                            ShareNetWork.player.table.playerontable[i].status = player_stt_byte_recon;
                            ShareNetWork.player.table.suserids[i] = player_player_uid_recon;
                        }
                        else
                        {
                            ShareNetWork.player.table.playerontable[i].status = 0;
                            ShareNetWork.player.table.suserids[i] = 0;
                        }

                        Debug.Log(i + ":" + ShareNetWork.player.table.playerontable[i].player.userid);
                    }

                    ShareNetWork.player.table.tablestatus = tablestatusrecon;
                    ShareNetWork.player.table.dealcard = dealcardrecon;
                    ShareNetWork.player.table.timeremain = timestart;
                    ShareNetWork.player.table.iscueballat1pos = iscueballat1possrecon;
                    ShareNetWork.player.table.hasshoted = hasshotedrecon;
                    ShareNetWork.player.table.isaftershot = isaftershotrecon;
                    ShareNetWork.player.table.cuex = cuex;
                    ShareNetWork.player.table.cuey = cuey;
                    ShareNetWork.player.table.numTotalMaxCard = numTotalMaxCardrecon;
                    ShareNetWork.player.table.numMaxCard = numMaxCardrecon;
                    ShareNetWork.player.table.numMaxPlayer = numMaxPlayerrecon;
                    ShareNetWork.player.table.numMaxPenalty = numMaxPenaltyrecon;
                    ShareNetWork.player.table.numCardEachPenalty = numCardEachPenaltyrecon;
                    ShareNetWork.player.table.isMiddleHole = isMiddleHolerecon;
                    ShareNetWork.player.table.localSortBall = localSortBallrecon;
                    ShareNetWork.player.table.cardPointer = cardPointerrecon;
                    ShareNetWork.player.table.localCards = localCardsrecon;
                    ShareNetWork.player.table.localCardPosition = localCardPositionrecon;
                    ShareNetWork.player.table.listPlayer = listPlayerrecon;
                    ShareNetWork.player.table.listPenalty = listPenaltyrecon;
                    ShareNetWork.player.table.nhbihPlayer = nhbihPlayerrecon;
                    ShareNetWork.player.table.localCardForFirstShot = localCardForFirstShotrecon;
                    ShareNetWork.player.table.preturn = prereturnrecon;
                    ShareNetWork.player.table.curturn = curreturnrecon;
                    // newpos and newarc are replaced only in this game-number branch; the
                    // ball-position branch sets sposx, sposy and singame instead.
                    ShareNetWork.player.table.newpos = newpossrecon;
                    ShareNetWork.player.table.newarc = newarcrangerecon;


                    bool isCanShoot1st = false;
                    ShareNetWork.player.table.posofcurplayer =
                        ShareNetWork.player.table.setposbynickontable(ShareNetWork.player.table.suserids,
                        ShareNetWork.player.userid);
                    if (ShareNetWork.player.table.posofcurplayer ==
                        ShareNetWork.player.table.curturn)
                    {
                        isCanShoot1st = true;
                    }

                    ShareNetWork.player.table.isshootable = isCanShoot1st;
                    ShareNetWork.player.table.setCardPositionToLocal();

                    int pingtime = 0;
                    try
                    {
                        pingtime = (int)message.getpingtime();
                    }
                    catch (Exception)
                    {
                    }

                    ShareNetWork.player.table.time5delay = pingtime / 1000;
                    // Same ping correction as the other rejoin branch: the start time minus the
                    // whole seconds of delay.
                    ShareNetWork.player.table.timeremain = timestart - ShareNetWork.player.table.time5delay;
                    ShareNetWork.player.table.timeremaincountdown = -1;
                    ShareNetWork.player.table.guigoitin5roi = true;
                    ShareNetWork.player.table.joinfromoutside = true;
                }
            }
            // Reached for any recon byte and reconcase once the guards at the top are passed, so
            // icompleterecon is 1 even when neither branch ran.
            ShareNetWork.player.table.icompleterecon = 1;
        }

        /// <summary>
        /// Table state resync for a table already joined. Only casecode 1 is handled. The layouts
        /// mirror the rejoin branches of processMessage_response_startgame, except there is no
        /// iscueballat1pos boolean and no localSortBall array, and no ping correction or countdown
        /// reset is applied.
        /// </summary>
        private void processMessage_capnhattrangthaiban(Message message)
        {
            int i = 0;
            byte casecode = myIO.readByte(message);
            if (casecode == 1)
            {
                int reconcase = myIO.readInt(message);
                bool isCanShoot = false;

                // Ball-position resync: coordinates, in-game flags and shot outcome, laid out as
                // in the startgame rejoin minus the two fields noted above.
                if (reconcase == TableRecon.RECON_SHOOT_VEBONG)
                {
                    float timestart;
                    if (!Provider.isset)
                    {
                        timestart = float.Parse(myIO.readString(message));
                    }
                    else
                    {
                        timestart = Provider.convertfloat(myIO.readString(message));
                    }
                    // The layout has no cue-ball boolean here; the packet goes straight from the
                    // start time to hasshoted.
                    bool hasshotedrecon = myIO.readBoolean(message);
                    ShareNetWork.player.table.turnnum = myIO.readInt(message);
                    ShareNetWork.player.table.hitnum = myIO.readInt(message);
                    double[] sposx = new double[16];
                    double[] sposy = new double[16];
                    i = 0;
                    int arpos;
                    // Same fixed-point scaling as the rejoin: each int is divided by ten million,
                    // so 7500000 becomes 0.75.
                    for (i = 0; i < 16; i++)
                    {
                        arpos = myIO.readInt(message);
                        sposx[i] = arpos * 0.0000001;
                    }
                    i = 0;
                    for (i = 0; i < 16; i++)
                    {
                        arpos = myIO.readInt(message);
                        sposy[i] = arpos * 0.0000001;
                    }
                    bool local = true;
                    int[] singame = new int[16];
                    i = 0;
                    for (i = 0; i < 16; i++)
                    {
                        local = myIO.readBoolean(message);
                        if (local)
                        {
                            singame[i] = 1;
                        }
                        else
                        {
                            singame[i] = 0;
                        }
                    }
                    int snbih = myIO.readInt(message);
                    int[] slocalbih = new int[6];
                    i = 0;
                    for (i = 0; i < 6; i++)
                    {
                        slocalbih[i] = myIO.readInt(message);
                    }
                    int slocalballfirsttouch = myIO.readInt(message);
                    bool localfirstcontactinwall = myIO.readBoolean(message);
                    bool localnewballinhole = myIO.readBoolean(message);
                    bool localball0inhole = myIO.readBoolean(message);
                    int localnumberballinwall = (int)myIO.readByte(message);
                    byte tablestatusrecon = myIO.readByte(message);
                    byte dealcardrecon = myIO.readByte(message);
                    byte numTotalMaxCardrecon = myIO.readByte(message);
                    byte numMaxCardrecon = myIO.readByte(message);
                    byte numMaxPlayerrecon = myIO.readByte(message);
                    byte numMaxPenaltyrecon = myIO.readByte(message);
                    byte numCardEachPenaltyrecon = myIO.readByte(message);
                    bool isMiddleHolerecon = myIO.readBoolean(message);
                    // cardPointer follows isMiddleHole directly; this layout has no localSortBall
                    // array before it.
                    byte cardPointerrecon = myIO.readByte(message);
                    byte[] localCardsrecon = myIO.readBytes(message);
                    byte[] localCardPositionrecon = myIO.readBytes(message);
                    byte[] listPlayerrecon = myIO.readBytes(message);
                    byte[] listPenaltyrecon = myIO.readBytes(message);
                    bool[] nhbihPlayerrecon = new bool[numMaxPlayerrecon];
                    i = 0;
                    for (i = 0; i < numMaxPlayerrecon; i++)
                    {
                        nhbihPlayerrecon[i] = myIO.readBoolean(message);
                    }

                    byte[] localCardForFirstShotrecon = myIO.readBytes(message);
                    int localballinupmiddleholerecon = myIO.readByte(message);
                    int localballindownmiddleholerecon = myIO.readByte(message);
                    int prereturnrecon = myIO.readInt(message);
                    int curreturnrecon = myIO.readInt(message);
                    int isaftershotrecon = myIO.readInt(message);
                    i = 0;
                    for (i = 0; i < 4; i++)
                    {
                        int ll = myIO.readByte(message);
                        if (ll > 0)
                        {
                            byte player_order_byte_recon = myIO.readByte(message);
                            byte player_stt_byte_recon = myIO.readByte(message);
                            int player_player_uid_recon = myIO.readInt(message);
                            ShareNetWork.player.table.playerontable[i].status = player_stt_byte_recon;
                            ShareNetWork.player.table.suserids[i] = player_player_uid_recon;
                        }
                        else
                        {
                            ShareNetWork.player.table.playerontable[i].status = 0;
                            ShareNetWork.player.table.suserids[i] = 0;
                        }
                        Debug.Log(i + ":" + ShareNetWork.player.table.playerontable[i].player.userid);
                    }

                    ShareNetWork.player.table.tablestatus = tablestatusrecon;
                    ShareNetWork.player.table.dealcard = dealcardrecon;
                    // timeremain keeps the raw server start time, with no ping subtraction as the
                    // startgame rejoin applies.
                    ShareNetWork.player.table.timeremain = timestart;
                    ShareNetWork.player.table.hasshoted = hasshotedrecon;
                    ShareNetWork.player.table.sposx = sposx;
                    ShareNetWork.player.table.sposy = sposy;
                    ShareNetWork.player.table.singame = singame;
                    ShareNetWork.player.table.snbih = snbih;
                    ShareNetWork.player.table.slocalbih = slocalbih;
                    ShareNetWork.player.table.slocalballfirsttouch = slocalballfirsttouch;
                    ShareNetWork.player.table.localfirstcontactinwall = localfirstcontactinwall;
                    ShareNetWork.player.table.localnewballinhole = localnewballinhole;
                    ShareNetWork.player.table.localball0inhole = localball0inhole;
                    ShareNetWork.player.table.localnumberballinwall = localnumberballinwall;
                    ShareNetWork.player.table.localballindownmiddlehole = localballindownmiddleholerecon;
                    ShareNetWork.player.table.localballinupmiddlehole = localballinupmiddleholerecon;
                    ShareNetWork.player.table.cuex = cuex;
                    ShareNetWork.player.table.cuey = cuey;
                    ShareNetWork.player.table.numTotalMaxCard = numTotalMaxCardrecon;
                    ShareNetWork.player.table.numMaxCard = numMaxCardrecon;
                    ShareNetWork.player.table.numMaxPlayer = numMaxPlayerrecon;
                    ShareNetWork.player.table.numMaxPenalty = numMaxPenaltyrecon;
                    ShareNetWork.player.table.numCardEachPenalty = numCardEachPenaltyrecon;
                    ShareNetWork.player.table.isMiddleHole = isMiddleHolerecon;
                    ShareNetWork.player.table.cardPointer = cardPointerrecon;
                    ShareNetWork.player.table.localCards = localCardsrecon;
                    ShareNetWork.player.table.localCardPosition = localCardPositionrecon;
                    ShareNetWork.player.table.listPlayer = listPlayerrecon;
                    ShareNetWork.player.table.listPenalty = listPenaltyrecon;
                    ShareNetWork.player.table.nhbihPlayer = nhbihPlayerrecon;
                    ShareNetWork.player.table.localCardForFirstShot = localCardForFirstShotrecon;
                    ShareNetWork.player.table.preturn = prereturnrecon;
                    ShareNetWork.player.table.curturn = curreturnrecon;
                    ShareNetWork.player.table.isaftershot = isaftershotrecon;
                    // Whether the local user may shoot is decided as elsewhere: the local seat
                    // must equal curturn.
                    ShareNetWork.player.table.posofcurplayer = ShareNetWork.player.table.setposbynickontable(ShareNetWork.player.table.suserids, ShareNetWork.player.userid);
                    if (ShareNetWork.player.table.posofcurplayer == ShareNetWork.player.table.curturn)
                    {
                        isCanShoot = true;
                    }

                    ShareNetWork.player.table.isshootable = isCanShoot;
                    // Setting guigoitin5roi makes processMessage_response_startgame drop a later
                    // start packet for this table.
                    ShareNetWork.player.table.guigoitin5roi = true;
                    NGUIDebug.Log("17. posofcurplayer=" + ShareNetWork.player.table.posofcurplayer + "|ShareNetWork.shoot=" + ShareNetWork.player.table.isshootable);
                    ShareNetWork.player.table.setCardPositionToLocal();
                    ShareNetWork.player.table.joinfromoutside = true;

                }
                else if (reconcase == TableRecon.RECON_GAME_NUM)
                {
                    // Game-number resync: placement positions are read, but no arc values are sent
                    // in this layout.
                    float timestart;
                    if (!Provider.isset)
                    {
                        timestart = float.Parse(myIO.readString(message));
                    }
                    else
                    {
                        timestart = Provider.convertfloat(myIO.readString(message));
                    }
                    bool hasshotedrecon = myIO.readBoolean(message);
                    ShareNetWork.player.table.turnnum = myIO.readInt(message);
                    ShareNetWork.player.table.hitnum = myIO.readInt(message);
                    // Fifteen ints fill indices 1 to 15; slot 0 stays 0.
                    int[] newpossrecon = new int[16];
                    i = 1;
                    for (i = 1; i < 16; i++)
                    {
                        newpossrecon[i] = myIO.readInt(message);
                    }
                    // The arc array is filled with zeros instead of being read, so the table ends
                    // with 31 zero arcs; no bytes are consumed here.
                    double[] newarcrangerecon = new double[31];
                    i = 1;
                    for (i = 1; i < 31; i++)
                    {
                        newarcrangerecon[i] = 0;
                    }
                    byte tablestatusrecon = myIO.readByte(message);
                    byte dealcardrecon = myIO.readByte(message);
                    byte numTotalMaxCardrecon = myIO.readByte(message);
                    byte numMaxCardrecon = myIO.readByte(message);
                    byte numMaxPlayerrecon = myIO.readByte(message);
                    byte numMaxPenaltyrecon = myIO.readByte(message);
                    byte numCardEachPenaltyrecon = myIO.readByte(message);
                    bool isMiddleHolerecon = myIO.readBoolean(message);
                    byte cardPointerrecon = myIO.readByte(message);
                    byte[] localCardsrecon = myIO.readBytes(message);
                    byte[] localCardPositionrecon = myIO.readBytes(message);
                    byte[] listPlayerrecon = myIO.readBytes(message);
                    byte[] listPenaltyrecon = myIO.readBytes(message);
                    bool[] nhbihPlayerrecon = new bool[numMaxPlayerrecon];
                    i = 0;
                    for (i = 0; i < numMaxPlayerrecon; i++)
                    {
                        nhbihPlayerrecon[i] = myIO.readBoolean(message);
                    }
                    byte[] localCardForFirstShotrecon = myIO.readBytes(message);
                    int localballinupmiddleholerecon = myIO.readByte(message);
                    int localballindownmiddleholerecon = myIO.readByte(message);
                    int prereturnrecon = myIO.readInt(message);
                    int curreturnrecon = myIO.readInt(message);
                    int isaftershotrecon = myIO.readInt(message);
                    i = 0;
                    for (i = 0; i < 4; i++)
                    {
                        int ll = myIO.readByte(message);
                        if (ll > 0)
                        {
                            byte player_order_byte_recon = myIO.readByte(message);
                            byte player_stt_byte_recon = myIO.readByte(message);
                            int player_player_uid_recon = myIO.readInt(message);
                            ShareNetWork.player.table.playerontable[i].status = player_stt_byte_recon;
                            ShareNetWork.player.table.suserids[i] = player_player_uid_recon;
                        }
                        else
                        {
                            ShareNetWork.player.table.playerontable[i].status = 0;
                            ShareNetWork.player.table.suserids[i] = 0;
                        }
                        Debug.Log(i + ":" + ShareNetWork.player.table.playerontable[i].player.userid);
                    }

                    ShareNetWork.player.table.tablestatus = tablestatusrecon;
                    ShareNetWork.player.table.dealcard = dealcardrecon;
                    ShareNetWork.player.table.timeremain = timestart;
                    ShareNetWork.player.table.hasshoted = hasshotedrecon;
                    ShareNetWork.player.table.isaftershot = isaftershotrecon;
                    ShareNetWork.player.table.cuex = cuex;
                    ShareNetWork.player.table.cuey = cuey;
                    ShareNetWork.player.table.numTotalMaxCard = numTotalMaxCardrecon;
                    ShareNetWork.player.table.numMaxCard = numMaxCardrecon;
                    ShareNetWork.player.table.numMaxPlayer = numMaxPlayerrecon;
                    ShareNetWork.player.table.numMaxPenalty = numMaxPenaltyrecon;
                    ShareNetWork.player.table.numCardEachPenalty = numCardEachPenaltyrecon;
                    ShareNetWork.player.table.isMiddleHole = isMiddleHolerecon;
                    ShareNetWork.player.table.cardPointer = cardPointerrecon;
                    ShareNetWork.player.table.localCards = localCardsrecon;
                    ShareNetWork.player.table.localCardPosition = localCardPositionrecon;
                    ShareNetWork.player.table.listPlayer = listPlayerrecon;
                    ShareNetWork.player.table.listPenalty = listPenaltyrecon;
                    ShareNetWork.player.table.nhbihPlayer = nhbihPlayerrecon;
                    ShareNetWork.player.table.localCardForFirstShot = localCardForFirstShotrecon;
                    ShareNetWork.player.table.preturn = prereturnrecon;
                    ShareNetWork.player.table.curturn = curreturnrecon;
                    // newpos and newarc replace the table's arrays, the arc array carrying the
                    // zeros set above.
                    ShareNetWork.player.table.newpos = newpossrecon;
                    ShareNetWork.player.table.newarc = newarcrangerecon;
                    ShareNetWork.player.table.posofcurplayer = ShareNetWork.player.table.setposbynickontable(ShareNetWork.player.table.suserids, ShareNetWork.player.userid);
                    if (ShareNetWork.player.table.posofcurplayer == ShareNetWork.player.table.curturn)
                    {
                        isCanShoot = true;
                    }

                    ShareNetWork.player.table.isshootable = isCanShoot;
                    ShareNetWork.player.table.setCardPositionToLocal();
                    ShareNetWork.player.table.guigoitin5roi = true;
                    ShareNetWork.player.table.joinfromoutside = true;
                    NGUIDebug.Log("19. posofcurplayer=" + ShareNetWork.player.table.posofcurplayer + "|ShareNetWork.shoot=" + ShareNetWork.player.table.isshootable);
                }
            }
        }

        /// <summary>
        /// The float string is read only when a guideline listener exists; as the sole field,
        /// skipping it leaves nothing misaligned.
        /// </summary>
        private void processMessage_response_guideline(Message message)
        {
            if (guideline != null)
            {
                if (!Provider.isset)
                {
                    guideline.doneguideline(float.Parse(myIO.readString(message)));
                }
                else
                {
                    guideline.doneguideline(Provider.convertfloat(myIO.readString(message)));
                }
            }
        }

        /// <summary>
        /// Real-time shot: five signed shorts are scaled by 0.0001, so 15000 becomes 1.5 and -2500
        /// becomes -0.25, which limits each value to about ±3.2767. The int start time is scaled by
        /// 0.000001, so 2500000 becomes 2.5.
        /// </summary>
        private void processMessage_response_syncshootball(Message message)
        {
            short cueX = myIO.readShort(message);
            double dcueX = cueX * 0.0001;
            short cueY = myIO.readShort(message);
            double dcueY = cueY * 0.0001;
            short vmultipler = myIO.readShort(message);
            double dvmultipler = vmultipler * 0.0001;
            short hsmultipler = myIO.readShort(message);
            double dhsmultipler = hsmultipler * 0.0001;
            short radiment = myIO.readShort(message);
            double dradiment = radiment * 0.0001;
            int timestart = myIO.readInt(message);
            double dtimestart = timestart * 0.000001;
            int soundvohit = myIO.readInt(message);
            int spost = myIO.readInt(message);
            // Ping is turned into whole seconds by dividing by 1000.0 and truncating: 2999 gives
            // 2. A failure in getpingtime leaves 0.
            int pingtime = 0;
            try
            {
                pingtime = (int)(message.getpingtime() / 1000.0);
            }
            catch (Exception)
            {
            }
            // The shot is queued before the listener is told, so donesyncshootball can already
            // find it in lsteventshot.
            EventShot eventshot = new EventShot(EventShot.SHOT_7, dcueX, dcueY, dvmultipler,
                dhsmultipler, dradiment, dtimestart, soundvohit, spost, pingtime);
            lsteventshot.Add(eventshot);
            if (syncshootball != null)
            {
                syncshootball.donesyncshootball();
            }
            // This call runs whether or not a listener is set, passing the fixed command number 7
            // with spost and soundvohit.
            ShareNetWork.centersenddata.callthongbaodanhangoi(7, spost, soundvohit);
        }

        /// <summary>
        /// Decodes a rule result and queues it in lsteventrule. The layout runs: four ball counts,
        /// shooter ball, fifteen contact bytes, hole data, per-player flags, scores, a counted
        /// scoring list, game status and a zero-terminated event list. It then notifies actioncode.
        /// </summary>
        private void processMessage_response_actioncode(Message message)
        {
            int i = 0;
            int[] nbih = new int[4];
            byte[] localcontact = new byte[15];
            // nbih holds four shorts widened to int here; the end-of-timeline packet sends the
            // same four values as bytes.
            for (i = 0; i < 4; i++)
            {
                nbih[i] = myIO.readShort(message);
            }
            int shootball = (int)myIO.readShort(message);
            for (i = 0; i < 15; i++)
            {
                localcontact[i] = myIO.readByte(message);
            }
            // The case code comes before the four hole counts, and those counts decide how many
            // byte pairs follow.
            byte casecode = myIO.readByte(message);
            byte nholenormal = myIO.readByte(message);
            byte nholehole = myIO.readByte(message);
            byte nholeball = myIO.readByte(message);
            byte nholepenaltyhole = myIO.readByte(message);
            byte[] holenormal = null;
            byte[] holehole = null;
            byte[] holeball = null;
            byte[] holepenaltyhole = null;
            byte[] holepenaltyball = new byte[4];
            byte[] typeball = new byte[4];
            bool[] contactwall = new bool[4];
            // Each hole entry is a pair of bytes stored flat, so the array is twice the count:
            // nholenormal 3 gives six bytes, pair i at [2i] and [2i+1]. A count of zero leaves the
            // array null rather than empty, so the EventShot consumer has to allow null.
            if (nholenormal > 0)
            {
                holenormal = new byte[nholenormal * 2];
                for (i = 0; i < nholenormal; i++)
                {
                    holenormal[2 * i] = myIO.readByte(message);
                    holenormal[2 * i + 1] = myIO.readByte(message);
                }
            }

            if (nholehole > 0)
            {
                holehole = new byte[nholehole * 2];
                for (i = 0; i < nholehole; i++)
                {
                    holehole[2 * i] = myIO.readByte(message);
                    holehole[2 * i + 1] = myIO.readByte(message);
                }
            }

            if (nholeball > 0)
            {
                holeball = new byte[nholeball * 2];
                for (i = 0; i < nholeball; i++)
                {
                    holeball[2 * i] = myIO.readByte(message);
                    holeball[2 * i + 1] = myIO.readByte(message);
                }
            }

            if (nholepenaltyhole > 0)
            {
                holepenaltyhole = new byte[nholepenaltyhole * 2];
                for (i = 0; i < nholepenaltyhole; i++)
                {
                    holepenaltyhole[2 * i] = myIO.readByte(message);
                    holepenaltyhole[2 * i + 1] = myIO.readByte(message);
                }
            }

            // Three fixed four-entry blocks follow regardless of the counts above: penalty balls,
            // ball types and wall-contact flags.
            for (i = 0; i < 4; i++)
            {
                holepenaltyball[i] = myIO.readByte(message);
            }

            for (i = 0; i < 4; i++)
            {
                typeball[i] = myIO.readByte(message);
            }
            for (i = 0; i < 4; i++)
            {
                contactwall[i] = myIO.readBoolean(message);
            }

            // firsttouch and ballmove are ints, then a single long, the value named lancer.
            int firsttouch = myIO.readInt(message);
            int ballmove = (int)myIO.readInt(message);

            long lancer = myIO.readLong(message);



            // Score fields come in pairs of ints in this fixed order before the two win flags.
            int gayguahole = myIO.readInt(message);
            int soseohole = myIO.readInt(message);

            int didiemsoseo = myIO.readInt(message);
            int diemsoseomax = myIO.readInt(message);

            bool isducthang = myIO.readBoolean(message);
            bool isducIILChole = myIO.readBoolean(message);


            int nplayeronslot = myIO.readInt(message);
            int spost = myIO.readInt(message);

            // soksoseo sizes the three parallel arrays below; each entry is a byte, an int, then
            // an int. A count of 0 makes empty arrays, and a negative count makes the array
            // creation throw, ending the packet in processMessage's catch.
            int soksoseo = myIO.readInt(message);


            int[] arrsousefor4playerreg = new int[soksoseo];
            int[] arruidforreg = new int[soksoseo];
            int[] diemsoseoarr = new int[soksoseo];
            i = 0;
            for (i = 0; i < soksoseo; i++)
            {
                arrsousefor4playerreg[i] = myIO.readByte(message); //2,3,4
                arruidforreg[i] = myIO.readInt(message);
                diemsoseoarr[i] = myIO.readInt(message);
            }
            int gamestt = myIO.readInt(message);
            int actionstt = myIO.readByte(message);
            // Event list: a non-zero marker byte starts each event, and a zero marker ends the
            // list. Each event sends status, value and a player count; a count of 0 still consumes
            // those three header bytes but adds no event.
            List<EventGame> _levtgame = new List<EventGame>();
            while (true)
            {
                byte gameeve = myIO.readByte(message);
                if (gameeve == 0)
                {
                    break;
                }
                byte event_status = myIO.readByte(message);
                byte event_value = myIO.readByte(message);
                byte uicount = myIO.readByte(message);
                if (uicount > 0)
                {
                    EventGame gameEvent = new EventGame(event_status, event_value);

                    // Each player record is 18 bytes: a seat byte, a UI status byte, an amount
                    // long and a total long. The seat byte indexes the event's per-player slots,
                    // so it must be within the range EventGame supports.
                    for (i = 0; i < uicount; i++)
                    {
                        byte player_stt_byte = myIO.readByte(message);
                        byte player_ui_stt = myIO.readByte(message);
                        long player_valuse_long = myIO.readLong(message);
                        long player_total_long = myIO.readLong(message);
                        gameEvent.setStatus(player_stt_byte, player_ui_stt);
                        gameEvent.setAmount(player_stt_byte, player_valuse_long);
                        gameEvent.setTotal(player_stt_byte, player_total_long);
                    }

                    _levtgame.Add(gameEvent);
                }
            }

            // Arrival time in milliseconds since a fixed reference moment, the same measure used
            // for timelogin, so consumers can compare it with other such stamps.
            double timerecv = (DateTime.Now - new DateTime(1990, 10, 20, 0, 0, 0)).TotalMilliseconds;
            int pingtime = 0;
            try
            {
                pingtime = (int)(message.getpingtime() / 1000.0);
            }
            catch (Exception)
            {
            }

            NGUIDebug.Log("GOI 8 TIMECHAM:" + pingtime);
            // Every decoded value goes into one EventShot whose constructor argument order differs
            // from the wire order, so a new field has to be placed in both places consistently.
            EventShot eventshot = new EventShot(EventShot.RULE_8, nbih, shootball, isducthang,
                isducIILChole, nplayeronslot, spost, soksoseo, arrsousefor4playerreg, arruidforreg,
                diemsoseoarr, didiemsoseo, diemsoseomax, gayguahole,
                soseohole,
                nholenormal, nholehole, nholeball, nholepenaltyhole,
                holenormal, holehole, holeball, holepenaltyhole,
                holepenaltyball, typeball, contactwall, casecode,
                firsttouch, ballmove, lancer, gamestt, actionstt, _levtgame, localcontact, pingtime, timerecv);
            // Queued before notifying, so doneaftershot can already find the entry in
            // lsteventrule.
            lsteventrule.Add(eventshot);

            if (actioncode != null)
            {
                actioncode.doneaftershot();
            }
        }

        /// <summary>
        /// End-of-timeline result, queued in lsteventendtimeline. The layout resembles the rule
        /// packet but nbih is four bytes, there are no contact bytes, scoring list or win flags,
        /// and the game status int comes right after the two score ints.
        /// </summary>
        private void processMessage_response_endtimeline(Message message)
        {
            int i = 0;
            int[] nbih = new int[4];
            for (i = 0; i < 4; i++)
            {
                nbih[i] = (int)myIO.readByte(message);
            }
            int shootball = (int)myIO.readShort(message);
            byte casecode = myIO.readByte(message);
            byte nholenormal = myIO.readByte(message);
            byte nholehole = myIO.readByte(message);
            byte nholeball = myIO.readByte(message);
            byte nholepenaltyhole = myIO.readByte(message);

            byte[] holenormal = null;
            byte[] holehole = null;
            byte[] holeball = null;
            byte[] holepenaltyhole = null;
            byte[] holepenaltyball = new byte[4];
            byte[] typeball = new byte[4];
            bool[] contactwall = new bool[4];

            // Same paired hole encoding as the rule packet: two bytes per entry, null when the
            // count is zero.
            if (nholenormal > 0)
            {
                holenormal = new byte[nholenormal * 2];
                for (i = 0; i < nholenormal; i++)
                {
                    holenormal[2 * i] = myIO.readByte(message);
                    holenormal[2 * i + 1] = myIO.readByte(message);
                }
            }

            if (nholehole > 0)
            {
                holehole = new byte[nholehole * 2];
                for (i = 0; i < nholehole; i++)
                {
                    holehole[2 * i] = myIO.readByte(message);
                    holehole[2 * i + 1] = myIO.readByte(message);
                }
            }

            if (nholeball > 0)
            {
                holeball = new byte[nholeball * 2];
                for (i = 0; i < nholeball; i++)
                {
                    holeball[2 * i] = myIO.readByte(message);
                    holeball[2 * i + 1] = myIO.readByte(message);
                }
            }

            if (nholepenaltyhole > 0)
            {
                holepenaltyhole = new byte[nholepenaltyhole * 2];
                for (i = 0; i < nholepenaltyhole; i++)
                {
                    holepenaltyhole[2 * i] = myIO.readByte(message);
                    holepenaltyhole[2 * i + 1] = myIO.readByte(message);
                }
            }

            for (i = 0; i < 4; i++)
            {
                holepenaltyball[i] = myIO.readByte(message);
            }

            for (i = 0; i < 4; i++)
            {
                typeball[i] = myIO.readByte(message);
            }
            for (i = 0; i < 4; i++)
            {
                contactwall[i] = myIO.readBoolean(message);
            }

            int firsttouch = myIO.readInt(message);
            int ballmove = (int)myIO.readInt(message);

            long lancer = myIO.readLong(message);
            int gayguahole = myIO.readInt(message);
            int soseohole = myIO.readInt(message);
            int gamestt = myIO.readInt(message);

            int actionstt = myIO.readByte(message);

            // Same zero-terminated event list as the rule packet, 18 bytes per player record.
            List<EventGame> _levtgame = new List<EventGame>();
            while (true)
            {
                byte gameeve = myIO.readByte(message);
                if (gameeve == 0)
                {
                    break;
                }

                byte event_status = myIO.readByte(message);
                byte event_value = myIO.readByte(message);
                byte uicount = myIO.readByte(message);
                if (uicount > 0)
                {
                    EventGame gameEvent = new EventGame(event_status, event_value);


                    for (i = 0; i < uicount; i++)
                    {
                        byte player_stt_byte = myIO.readByte(message);
                        byte player_ui_stt = myIO.readByte(message);
                        long player_valuse_long = myIO.readLong(message);
                        long player_total_long = myIO.readLong(message);
                        gameEvent.setStatus(player_stt_byte, player_ui_stt);
                        gameEvent.setAmount(player_stt_byte, player_valuse_long);
                        gameEvent.setTotal(player_stt_byte, player_total_long);
                    }

                    _levtgame.Add(gameEvent);
                }
            }



            double timerecv = (DateTime.Now - new DateTime(1990, 10, 20, 0, 0, 0)).TotalMilliseconds;
            int pingtime = 0;
            try
            {
                pingtime = (int)(message.getpingtime() / 1000.0);
            }
            catch (Exception)
            {
            }
            // The constructor argument order differs from the wire order; keep both in step when
            // changing fields.
            EventShot eventshot = new EventShot(EventShot.ENDTIMELINE_9, nbih, shootball,
                gamestt, gayguahole,
                soseohole,
                nholenormal, nholehole, nholeball, nholepenaltyhole,
                holenormal, holehole, holeball, holepenaltyhole,
                holepenaltyball, typeball,
                contactwall, casecode, firsttouch,
                ballmove,
                lancer,
                actionstt, _levtgame, pingtime, timerecv
                );
            lsteventendtimeline.Add(eventshot);

            if (endtimeline != null)
            {
                endtimeline.doneendtimeline();
            }
        }

        /// <summary>
        /// Waiting-phase updates, switched on the code byte: 0 sets or clears the start countdown,
        /// 1 stops it, 3 changes seat statuses, 4 resets the table for a new game with full seat
        /// data.
        /// </summary>
        private void processMessage_response_waitplay(Message message)
        {
            byte code = myIO.readByte(message);

            if (code == 0)
            {
                int listareremain = (int)myIO.readByte(message);
                // The countdown is first cleared to -1 with master 0, so a packet without
                // countdown data leaves the table with no countdown.
                int timeremain = -1;
                int usermasterid = 0;
                ShareNetWork.player.table.usermasterid = usermasterid;
                ShareNetWork.player.table.timeremaincountdown = timeremain;
                ShareNetWork.player.table.iscountdown = false;
                // Countdown data is read only when the flag byte is above zero and the table is
                // not in the CLOSE_IN_GAME state; otherwise the trailing ints stay unread, which
                // is harmless since nothing follows them.
                if ((listareremain > 0) && (ShareNetWork.player.table.tablestatus != Table.CLOSE_IN_GAME))
                {
                    timeremain = myIO.readInt(message);
                    usermasterid = myIO.readInt(message);
                    ShareNetWork.player.table.usermasterid = usermasterid;
                    ShareNetWork.player.table.timeremaincountdown = timeremain;
                    ShareNetWork.player.table.iscountdown = true;
                }


            }
            else if (code == 1)
            {
                // The time int is read to consume it but not stored; the countdown is simply
                // stopped.
                int timeremain = myIO.readInt(message);
                ShareNetWork.player.table.timeremaincountdown = -1;
                ShareNetWork.player.table.iscountdown = false;
            }
            else if (code == 3)
            {
                // The leading byte is read and not used; four seat-change records follow, each
                // opened by a change flag.
                int listareremain = (int)myIO.readByte(message);
                for (int i = 0; i < 4; i++)
                {
                    int havechagne = (int)myIO.readByte(message);
                    if (havechagne > 0)
                    {
                        // The seat index comes from the packet and indexes playerontable directly;
                        // a user id of 0 or less, or a null table, skips the write but the
                        // record's bytes are still consumed.
                        byte vposkind = myIO.readByte(message);
                        byte typechange = myIO.readByte(message);
                        int uid = myIO.readInt(message);
                        if (uid > 0 && ShareNetWork.player.table != null)
                        {
                            ShareNetWork.player.table.playerontable[vposkind].status = typechange;
                        }
                    }
                }
                // The vebong callback runs only after a start packet has been applied, which is
                // when guigoitin5roi is true.
                if (vebong != null && ShareNetWork.player.table.guigoitin5roi)
                {
                    vebong.donexepbong();
                }
            }
            else if (code == 4)
            {
                // The table is reset before any field is read, so every value below lands on
                // freshly initialised state.
                resetvariabletable();
                ShareNetWork.player.table.tablestatus = myIO.readByte(message);
                // Four seat records; a present seat carries order, status, id, name, nick, two
                // money longs, three single bytes and an avatar name. The order byte overwrites
                // player_order_byte but the seat index used is still i.
                for (int i = 0; i < 4; i++)
                {
                    int ll = myIO.readByte(message);
                    int player_order_byte = i;
                    int player_stt_byte = 0;
                    if (ll > 0)
                    {
                        player_order_byte = myIO.readByte(message);
                        player_stt_byte = myIO.readByte(message);
                        int player_player_uid = myIO.readInt(message);
                        string player_player_name = myIO.readString(message);
                        string player_player_nick = myIO.readString(message);
                        long player_player_money1 = myIO.readLong(message);
                        long player_player_money2 = myIO.readLong(message);
                        int player_player_xp = myIO.readByte(message);
                        int player_player_sex = myIO.readByte(message);
                        int player_player_ingame = myIO.readByte(message);
                        string mavatar = myIO.readString(message);
                        // The local user's seat holds the shared ShareNetWork.player object
                        // itself, updated in place, so changes to the seat and to the session
                        // player are one and the same.
                        if (player_player_uid == ShareNetWork.player.userid)
                        {
                            ShareNetWork.player.table.playerontable[i].player = ShareNetWork.player;
                            ShareNetWork.player.setPlayerInfo(player_player_uid,
                                player_player_nick,
                                player_player_name,
                                player_player_money1,
                                player_player_money2,
                                player_player_xp,
                                player_player_sex,
                                player_player_ingame,
                                mavatar
                                );
                           
                        }
                        else
                        {
                            ShareNetWork.player.table.playerontable[i].player = new Player(player_player_uid,
                                player_player_nick,
                                player_player_name,
                                player_player_money1,
                                player_player_money2,
                                player_player_xp,
                                player_player_sex,
                                player_player_ingame,
                                mavatar);
                        }
                        ShareNetWork.player.table.playerontable[i].setStatus(player_stt_byte);
                    }
                    else
                    {
                        // An empty seat gets a placeholder Player with id 0, empty names, zero
                        // money and the default avatar ava_1, so code reading the seat always
                        // finds an object.
                        ShareNetWork.player.table.playerontable[i].player = new Player(0, 
                            string.Empty, 
                            string.Empty, 0, 0, 0, 0, 0, "ava_1");
                        ShareNetWork.player.table.playerontable[i].setStatus(player_stt_byte);
                    }
                    // Each of the four seats is flagged for redraw, empty ones included.
                    ShareNetWork.player.table.isupdateveplayer[i] = true;
                }

                if (endgame != null)
                {
                    endgame.doneendgame();
                }
            }
        }

        /// <summary>
        /// Thin wrapper that resets the ball table through inittable; in this class only code 4 of
        /// the wait-play handler calls it.
        /// </summary>
        private void resetvariabletable()
        {
            ShareNetWork.player.table.inittable();
        }

        /// <summary>
        /// Code 0 means the early start was refused: a user id is read but not used, and the
        /// listener gets false. Any other code carries a start time, is treated as accepted, stops
        /// the waiting countdown and reports true.
        /// </summary>
        private void processMessage_response_startgamenow(Message message)
        {
            byte code = myIO.readByte(message);
            if (code == 0)
            {
                int uid = myIO.readInt(message);
                if (batdautrandau != null)
                {
                    batdautrandau.donestartgamenow(false);
                }

            }
            else
            {
                int timestart = myIO.readInt(message);
                ShareNetWork.player.table.iscountdown = false;
                ShareNetWork.player.table.timeremaincountdown = -1;
                if (batdautrandau != null)
                {
                    batdautrandau.donestartgamenow(true);
                }
            }
        }

        private void processMessage_checkingame(Message message)
        {
            // Only code 1 has an effect, asking centersenddata to show its in-game notice; other
            // codes are ignored.
            int code = myIO.readByte(message);
            if (code == 1)
            {
                ShareNetWork.centersenddata.callthongbaotronggame();
            }
        }

        /// <summary>
        /// Shot acknowledgement: user id, spost and a third int are read to consume them but not
        /// passed on; the listener learns only that the acknowledgement arrived.
        /// </summary>
        private void processMessage__response_receicecommandshot(Message message)
        {
            int uid_var;
            int spost_var;
            int soX_var;
            uid_var = myIO.readInt(message);
            spost_var = myIO.readInt(message);
            soX_var = myIO.readInt(message);
            if (ackshootball != null)
            {
                ackshootball.doneackshootball();
            }
        }

        /// <summary>
        /// Rule acknowledgement with the same three-int layout as the shot acknowledgement, also
        /// discarded after reading.
        /// </summary>
        private void processMessage__response_receicecommandrule(Message message)
        {
            int uid_var;
            int spost_var;
            int soX_var;
            uid_var = myIO.readInt(message);
            spost_var = myIO.readInt(message);
            soX_var = myIO.readInt(message);
            if (ackrule != null)
            {
                ackrule.doneackrule();
            }

        }

        /// <summary>
        /// Two float strings in order, theta then phi, parsed with the same culture choice as other
        /// float fields; both are read even when no listener is set.
        /// </summary>
        private void processMessage_reponse_hitpoint(Message message)
        {
            float mthetahitpoint = 0;
            float mphihitpoint = 0;
            bool isset = Provider.isset;
            if (!isset)
            {
                mthetahitpoint = float.Parse(myIO.readString(message));
                mphihitpoint = float.Parse(myIO.readString(message));
            }
            else
            {
                mthetahitpoint = Provider.convertfloat(myIO.readString(message));
                mphihitpoint = Provider.convertfloat(myIO.readString(message));
            }
            if (hitpoint != null)
            {
                hitpoint.donehitpoint(mthetahitpoint, mphihitpoint);
            }
        }

        /// <summary>
        /// Position correction: the first int is passed on raw, and the second is passed last as
        /// chinhlechynumber. Ball coordinates use the ten-million fixed-point scale, so 35000000
        /// becomes 3.5, and the in-game flags become 1 or 0.
        /// </summary>
        private void processMessage_reponse_chinhlechbong(Message message)
        {
            int mcuex = myIO.readInt(message);
            int chinhlechynumber = myIO.readInt(message);

            double[] posx = new double[16];
            double[] posy = new double[16];

            for (int i = 0; i < 16; i++)
            {
                int arpos = myIO.readInt(message);
                posx[i] = arpos * 0.0000001;
            }
            for (int i = 0; i < 16; i++)
            {
                int arpos = myIO.readInt(message);
                posy[i] = arpos * 0.0000001;
            }

            bool local = true;
            int[] singame = new int[16];
            for (int i = 0; i < 16; i++)
            {
                local = myIO.readBoolean(message);
                if (local)
                {
                    singame[i] = 1;
                }
                else
                {
                    singame[i] = 0;
                }
            }


            if (xulychinhbong != null)
            {
                xulychinhbong.donechinhbong(mcuex, posx, posy, singame, chinhlechynumber);
            }
        }

        /// <summary>
        /// Leave-table results. The lock is the same object processMessage_xinchoi holds, so seat
        /// changes from the two handlers cannot interleave when they run on different threads.
        /// </summary>
        private void processMessage_reponse_xinroiban(Message message)
        {
            lock (ShareNetWork.objclockluongravaoplayer)
            {
                byte casecode = myIO.readByte(message);
                // Case 0 reports the local user's own leave: an int amount, then the table and
                // seat bytes.
                if (casecode == 0)
                {
                    int money2 = myIO.readInt(message);
                    int bid = myIO.readByte(message);
                    int pid = myIO.readByte(message);
                    if (xinroiban != null)
                    {
                        xinroiban.donexinroibanME(bid, pid, money2);
                    }
                }
                else if (casecode == 1)
                {
                    // Case 1 is a leave that ended a shot: two booleans say who left, then an
                    // amount, the old table and seat, four stack bytes and a short.
                    bool ismeroi = myIO.readBoolean(message);
                    bool isotheroi = myIO.readBoolean(message);
                    int bmoney2 = myIO.readInt(message);
                    int bidold = myIO.readByte(message);
                    int pidold = myIO.readByte(message);
                    int i = 0;
                    int[] erostack = new int[4];
                    for (i = 0; i < 4; i++)
                    {
                        erostack[i] = myIO.readByte(message);
                    }
                    // A short widened to int; the ball-game rule packet's hole block follows
                    // directly after it.
                    int newbidold = myIO.readShort(message);

                    byte holecasecode = myIO.readByte(message);
                    byte nholenormal = myIO.readByte(message);
                    byte nholehole = myIO.readByte(message);
                    byte nholeball = myIO.readByte(message);
                    byte nholepenaltyhole = myIO.readByte(message);

                    byte[] holenormal = null;
                    byte[] holehole = null;
                    byte[] holeball = null;
                    byte[] holepenaltyhole = null;
                    byte[] holepenaltyball = new byte[4];
                    byte[] typeball = new byte[4];
                    bool[] contactwall = new bool[4];

                    // Same paired hole encoding as the rule packet, with arrays left null for zero
                    // counts.
                    if (nholenormal > 0)
                    {
                        holenormal = new byte[nholenormal * 2];
                        for (i = 0; i < nholenormal; i++)
                        {
                            holenormal[2 * i] = myIO.readByte(message);
                            holenormal[2 * i + 1] = myIO.readByte(message);
                        }
                    }

                    if (nholehole > 0)
                    {
                        holehole = new byte[nholehole * 2];
                        for (i = 0; i < nholehole; i++)
                        {
                            holehole[2 * i] = myIO.readByte(message);
                            holehole[2 * i + 1] = myIO.readByte(message);
                        }
                    }

                    if (nholeball > 0)
                    {
                        holeball = new byte[nholeball * 2];
                        for (i = 0; i < nholeball; i++)
                        {
                            holeball[2 * i] = myIO.readByte(message);
                            holeball[2 * i + 1] = myIO.readByte(message);
                        }
                    }

                    if (nholepenaltyhole > 0)
                    {
                        holepenaltyhole = new byte[nholepenaltyhole * 2];
                        for (i = 0; i < nholepenaltyhole; i++)
                        {
                            holepenaltyhole[2 * i] = myIO.readByte(message);
                            holepenaltyhole[2 * i + 1] = myIO.readByte(message);
                        }
                    }

                    for (i = 0; i < 4; i++)
                    {
                        holepenaltyball[i] = myIO.readByte(message);
                    }

                    for (i = 0; i < 4; i++)
                    {
                        typeball[i] = myIO.readByte(message);
                    }

                    for (i = 0; i < 4; i++)
                    {
                        contactwall[i] = myIO.readBoolean(message);
                    }
                    int firsttouch = myIO.readInt(message);
                    int ballmove = (int)myIO.readInt(message);

                    // mtienthang is logged and later passed as its own argument.
                    long mtienthang = myIO.readLong(message);
                    Debug.Log("TIENTHANG:" + mtienthang);
                    int hole00gayguaband =
                        myIO.readInt(message);
                    int hole00soseoband =
                        myIO.readInt(message);	//soseo

                    int spost = myIO.readInt(message);

                    // The event count is read and forwarded, but the loop below stops at the zero
                    // marker, not after numEvent events.
                    int numEvent = myIO.readByte(message);

                    List<EventGame> _levtgame = new List<EventGame>();
                    while (true)
                    {
                        byte gameeve = myIO.readByte(message);
                        if (gameeve == 0)
                        {
                            break;
                        }

                        byte event_status = myIO.readByte(message);
                        byte event_value = myIO.readByte(message);
                        byte uicount = myIO.readByte(message);
                        if (uicount > 0)
                        {
                            EventGame gameEvent = new EventGame(event_status, event_value);


                            for (i = 0; i < uicount; i++)
                            {
                                byte player_stt_byte = myIO.readByte(message);
                                byte player_ui_stt = myIO.readByte(message);
                                long player_valuse_long = myIO.readLong(message);
                                long player_total_long = myIO.readLong(message);
                                gameEvent.setStatus(player_stt_byte, player_ui_stt);
                                gameEvent.setAmount(player_stt_byte, player_valuse_long);
                                gameEvent.setTotal(player_stt_byte, player_total_long);
                            }

                            _levtgame.Add(gameEvent);
                        }
                    }

                    // The close listener gets the full result first, and xinroiban then gets a
                    // short summary; code that relies on both updates depends on this order.
                    if (xinroibanclose != null)
                    {
                        xinroibanclose.donexinroiban(erostack, newbidold, spost, numEvent, hole00gayguaband, hole00soseoband, 
                            nholenormal, nholehole, nholeball, nholepenaltyhole,
                            holenormal, holehole, holeball, holepenaltyhole,
                            holepenaltyball, typeball, contactwall, holecasecode,
                            firsttouch, ballmove,
                            mtienthang, bidold, pidold, bmoney2, _levtgame, isotheroi, ismeroi);
                    }
                    if (xinroiban != null)
                    {
                        xinroiban.donexinroibanClose(bidold, pidold, bmoney2);
                    }
                }
                else if (casecode == 2)
                {
                    // Case 2 is a leave with no shot data: after the stack bytes and short comes
                    // the pot long, then the event list.
                    bool ismeroi = myIO.readBoolean(message);
                    bool isotheroi = myIO.readBoolean(message);
                    int bmoney2 = myIO.readInt(message);
                    int bidold = myIO.readByte(message);
                    int pidold = myIO.readByte(message);
                    int i = 0;
                    int[] erostack = new int[4];
                    for (i = 0; i < 4; i++)
                    {
                        erostack[i] = myIO.readByte(message);
                    }
                    int newbidold = myIO.readShort(message);
                    long mtienthang = myIO.readLong(message);

                    int numEvent = myIO.readByte(message);

                    List<EventGame> _levtgame = new List<EventGame>();

                    while (true)
                    {
                        byte gameeve = myIO.readByte(message);
                        if (gameeve == 0)
                        {
                            break;
                        }

                        byte event_status = myIO.readByte(message);
                        byte event_value = myIO.readByte(message);
                        byte uicount = myIO.readByte(message);
                        if (uicount > 0)
                        {
                            EventGame gameEvent = new EventGame(event_status, event_value);


                            for (i = 0; i < uicount; i++)
                            {
                                byte player_stt_byte = myIO.readByte(message);
                                byte player_ui_stt = myIO.readByte(message);
                                long player_valuse_long = myIO.readLong(message);
                                long player_total_long = myIO.readLong(message);
                                gameEvent.setStatus(player_stt_byte, player_ui_stt);
                                gameEvent.setAmount(player_stt_byte, player_valuse_long);
                                gameEvent.setTotal(player_stt_byte, player_total_long);
                            }

                            _levtgame.Add(gameEvent);
                        }
                    }


                    if (xinroibanclose != null)
                    {
                        xinroibanclose.donexinroiban2(erostack, newbidold, mtienthang, numEvent, bidold, pidold, bmoney2, _levtgame, isotheroi, ismeroi);

                    }
                    if (xinroiban != null)
                    {
                        xinroiban.donexinroibanClose(bidold, pidold, bmoney2);
                    }

                }
                else if (casecode == 3)
                {
                    // Case 3 carries no fields; it puts a localized wait message into
                    // MessageGameplayControl and raises the open flag, leaving display to that
                    // class.
                    MessageGameplayControl.messagetext = LanguageGameplay.vuilongchoxinroiban(ShareNetWork.gamelanguage);
                    MessageGameplayControl.iscallopenmessage = true;
                }
                else if (casecode == 5)
                {
                    // Case 5 is a notice about another player, read as an int table id and two
                    // bytes. Without a listener it is kept in Messenger.lstroiban so it is not
                    // lost.
                    int rbid = myIO.readInt(message);
                    int rpid = myIO.readByte(message);
                    int rpremaining = myIO.readByte(message);
                    if (xinroiban != null)
                    {
                        xinroiban.donexinroibannotify(rpid, rpremaining, rbid);
                    }
                    else
                    {
                        Roiban lir = new Roiban(rbid, rpid, rpremaining);
                        Messenger.lstroiban.Add(lir);
                    }

                }
                else if (casecode == 6)
                {
                    // Case 6 also carries no fields and shows the localized message that the match
                    // has already started.
                    MessageGameplayControl.messagetext = LanguageGameplay.trandaudabatdauvuilongcho(ShareNetWork.gamelanguage);
                    MessageGameplayControl.iscallopenmessage = true;
                }
            }
        }

        private void processMessage_loimoi(Message message)
        {
            // Function 2 is an incoming invitation whose six fields are read in argument order:
            // int, string, byte, string, long, string. With no listener none of them are read,
            // which is harmless because nothing follows.
            byte chucnang = myIO.readByte(message);
            if (chucnang == 2)
            {
                if (langngheloimoi != null)
                {
                    langngheloimoi.loimoi(
                        myIO.readInt(message),
                        myIO.readString(message),
                        myIO.readByte(message),
                        myIO.readString(message),
                        myIO.readLong(message),
                        myIO.readString(message));
                }
            }
            else
            {
                // Any other function value carries an error text for the invite sender.
                if (moiban != null)
                    moiban.exceptionmoiban(myIO.readString(message));
            }
        }

        /// <summary>
        /// On success the VIP level, remaining time, money and jewel are written before the message
        /// is read and passed on; on failure only a message follows.
        /// </summary>
        private void processMessage_muavip(Message message)
        {
            byte code = myIO.readByte(message);
            if (code == 1)
            {
                ShareNetWork.player.vip = myIO.readInt(message);
                ShareNetWork.player.timeremainingvip = myIO.readLong(message);
                ShareNetWork.player.money = myIO.readLong(message);
                ShareNetWork.player.jewel = myIO.readLong(message);
                string thongbao = myIO.readString(message);
                if (muavip != null)
                {
                    muavip.donemuavip(thongbao);
                }
            }
            else
            {
                string thongbao = myIO.readString(message);
                if (muavip != null)
                {
                    muavip.exceptionmuavip(thongbao);
                }
            }
        }

        private void processMessage_inbox(Message message)
        {
            byte code = myIO.readByte(message);
            if (code == 1)
            {
                // The type byte decides which single value follows: 0 money, 1 jewel, 2 the cue
                // list string, 3 VIP level plus remaining time. Any other type reads nothing here,
                // and the message string is read next in every case.
                byte type = myIO.readByte(message);
                if (type == 0)
                {
                    ShareNetWork.player.money = myIO.readLong(message);
                }
                else if (type == 1)
                {
                    ShareNetWork.player.jewel = myIO.readLong(message);
                }
                else if (type == 2)
                {
                    ShareNetWork.player.liststick = myIO.readString(message);
                }
                else if (type == 3)
                {
                    ShareNetWork.player.vip = myIO.readInt(message);
                    ShareNetWork.player.timeremainingvip = myIO.readLong(message);
                }
                string thongbao = myIO.readString(message);
                if (inbox != null)
                {
                    inbox.donenhanthuong(thongbao);
                }
            }
            else
            {
                string thongbao = myIO.readString(message);
                if (inbox != null)
                {
                   
                    inbox.exceptionnhanthuong(thongbao);
                   
                }
            }
        }

        /// <summary>
        /// Code 0 is an error, 1 a password change result and 2 an email change result, each
        /// carrying one string; other codes are ignored.
        /// </summary>
        private void processMessage_setting(Message message)
        {
            byte code = myIO.readByte(message);
            if (code == 0)
            {
                string msg = myIO.readString(message);
                if (setting != null)
                {
                    setting.exceptionsetting(msg);
                }
            }
            else if (code == 1)
            {
                string thongbao = myIO.readString(message);
                if (setting != null)
                {
                    setting.donedoimatkhau(thongbao);
                }
            }
            else if (code == 2)
            {
                string thongbao = myIO.readString(message);
                if (setting != null)
                {
                    setting.donedoiemail(thongbao);
                }
            }
        }

        /// <summary>
        /// Lucky box packets: code 0 is a spin result, code 1 a purchase of extra spins, each with
        /// a result byte where 1 is success.
        /// </summary>
        private void processMessage_luckybox(Message message)
        {
            byte code = myIO.readByte(message);
            if (code == 0)
            {
                byte result = myIO.readByte(message);
                if (result == 1)
                {
                    int type = myIO.readInt(message);
                    int time = myIO.readInt(message);
                    // The first int is converted to seconds, so 2500 becomes 2.5f; the second int
                    // is passed on unchanged.
                    float timestart = type / 1000.0f;
                    ShareNetWork.player.numspin = myIO.readInt(message);
                    byte gifttype = myIO.readByte(message);
                    // The gift type decides which field follows the spin count; a type outside 1
                    // to 4 reads nothing more before donequayluckybox.
                    if (gifttype == 1)//cue
                    {
                        // A cue prize carries the refreshed cue list and a reward id, and the cue
                        // callback fires before the general spin callback.
                        ShareNetWork.player.liststick = myIO.readString(message);
                        int idreward = myIO.readInt(message);
                        if (luckybox != null)
                        {
                            luckybox.donerewardcue(idreward);
                        }
                    }
                    else if (gifttype == 2)//jewel
                    {
                        ShareNetWork.player.jewel = myIO.readLong(message);

                    }
                    else if (gifttype == 3)//money
                    {
                        ShareNetWork.player.money = myIO.readLong(message);
                    }
                    else if (gifttype == 4)//vip
                    {
                        ShareNetWork.player.vip = myIO.readInt(message);
                        ShareNetWork.player.timeremainingvip = myIO.readLong(message);
                    }
                    if (luckybox != null)
                    {
                        luckybox.donequayluckybox(timestart, time);
                    }
                }
                else
                {
                    string thongbao = myIO.readString(message);
                    if (luckybox != null)
                    {
                        luckybox.exceptionquayluckybox(thongbao);
						
                    }
                }
            }
            else if (code == 1)
            {
                byte result = myIO.readByte(message);
                if (result == 1)
                {
                    // A purchase replaces money, jewel and the spin count in one step before
                    // notifying.
                    ShareNetWork.player.money = myIO.readLong(message);
                    ShareNetWork.player.jewel = myIO.readLong(message);
                    ShareNetWork.player.numspin = myIO.readInt(message);
                    if (luckybox != null)
                    {
                        luckybox.donemualuotquay();
                    }
                }
                else
                {
                    string thongbao = myIO.readString(message);
                    if (luckybox != null)
                    {
                        luckybox.exceptionmualuotquay(thongbao);
                    }
                }
            }
        }

        /// <summary>
        /// Result 1 is a successful top-up, 2 is a balance update for any user id, and anything
        /// else is a failure text.
        /// </summary>
        private void processMessage_napthe(Message message)
        {
            byte result = myIO.readByte(message);

            if (result == 1)
            {
                // The kind byte picks the balance: 0 money, anything else jewel. An optional VIP
                // update follows when its flag byte is 1.
                byte kindpay = myIO.readByte(message);
                if (kindpay == 0)
                {
                    ShareNetWork.player.money = myIO.readLong(message);
                }
                else
                {
                    ShareNetWork.player.jewel = myIO.readLong(message);
                }
                byte isvip = myIO.readByte(message);
                if (isvip == 1)
                {
                    ShareNetWork.player.vip = myIO.readInt(message);
                    ShareNetWork.player.timeremainingvip = myIO.readLong(message);
                }
                if (shop != null)
                {
                    shop.donebuynapthecao(myIO.readString(message));
                }
            }
            else if (result == 2)
            {
                // Result 2 carries a user id and that user's new balance and only informs
                // updatemoney; the local player's money is not changed here.
                int uid = myIO.readInt(message);
                long mnew = myIO.readLong(message);
                if (updatemoney != null)
                {
                    updatemoney.updatemoney(uid, mnew);
                }
            }

            else
            {
                if (shop != null)
                {
                    shop.exceptionbuynapthecao(myIO.readString(message));
                }
            }
        }

        /// <summary>
        /// Billing uses the same kind byte as card top-up, 0 for money and anything else for jewel,
        /// but has no VIP block before the message.
        /// </summary>
        private void processMessage_billing(Message message)
        {
            byte result = myIO.readByte(message);

            if (result == 1)
            {
                byte kindpay = myIO.readByte(message);
                if (kindpay == 0)//buy by money
                {
                    ShareNetWork.player.money = myIO.readLong(message);
                }
                else //buy by jewel
                {
                    ShareNetWork.player.jewel = myIO.readLong(message);
                }
                if (shop != null)
                {
                    shop.donebuybilling(myIO.readString(message));
                }
            }
            else
            {
                if (shop != null)
                {
                    shop.exceptionbuybilling(myIO.readString(message));
                }
            }
        }

        /// <summary>
        /// Cue shop: code 0 is a purchase and code 1 a selection, each followed by a case byte
        /// where 1 is success and anything else an error text.
        /// </summary>
        private void processMessage_shop(Message message)
        {
            byte code = myIO.readByte(message);
            if (code == 0)
            {
                byte casecode = myIO.readByte(message);
                if (casecode == 1)
                {
                    // A purchase sets the selected cue, the owned-cue list, money and jewel, in
                    // that order, before notifying.
                    int disindex = myIO.readInt(message);
                    ShareNetWork.player.idstick = disindex;
                    ShareNetWork.player.liststick = myIO.readString(message);
                    ShareNetWork.player.money = myIO.readLong(message);
                    ShareNetWork.player.jewel = myIO.readLong(message);
                    if (shop != null)
                    {
                        shop.donemuagay();
                    }
                }
                else
                {
                    string messager = myIO.readString(message);
                    if (shop != null)
                    {
                        shop.exceptionmuagay(messager);
                    }
                }
            }
            else if (code == 1)//select cue
            {
                byte casecode = myIO.readByte(message);
                if (casecode == 1)
                {
                    // A selection updates the chosen cue index and owned list; money is not part
                    // of this reply.
                    int disindex = myIO.readInt(message);
                    ShareNetWork.player.idstick = disindex;
                    ShareNetWork.player.liststick = myIO.readString(message);
                    if (shop != null)
                    {
                        shop.donesudunggay(disindex);
                    }
                }
                else
                {
                    string messager = myIO.readString(message);
                    if (shop != null)
                    {
                        shop.exceptionsudunggay(messager);
                    }
                }
            }
        }

        private void processMessage_logout(Message message)
        {
            // A logout packet for another user id is ignored; only a match with the local user
            // replaces the player object and clears isLogin.
            int uid = myIO.readInt(message);
            if (uid == ShareNetWork.player.userid)
            {
                ShareNetWork.player = new Player();
                ShareNetWork.isLogin = false;
                if (logout != null)
                    logout.donelogout();
            }
        }

        /// <summary>
        /// Stores the shop listener used by the purchase, top-up, billing and gift-code handlers;
        /// passing null turns those callbacks off.
        /// </summary>
        public void setShopListener(shopListener shop)
        {
            this.shop = shop;
        }

        private void processMessage_banbe(Message message)
        {
            // Case 1 adds a friend and case 2 removes one, each followed by a message string; any
            // other case is an error text.
            byte casecode = myIO.readByte(message);
            if (casecode == 1)
            {
                // The friend's seven fields are read in argument order: int, string, string, long,
                // long, int, int. The entry is appended even if that id is already in the list.
                ShareNetWork.player.lifriend.Add(new friends(myIO.readInt(message), myIO.readString(message),
                    myIO.readString(message), myIO.readLong(message),
                    myIO.readLong(message),
                    myIO.readInt(message),
                    myIO.readInt(message)));
                if (banbe != null)
                {
                    banbe.doneketban(myIO.readString(message));
                }
            }
            else if (casecode == 2)
            {
                int des_uid = myIO.readInt(message);
                // Removes only the first friend with a matching id and stops; if no friend
                // matches, the list is unchanged and the message is still read.
                for (int i = 0; i < ShareNetWork.player.lifriend.Count; i++)
                {
                    if (des_uid == ShareNetWork.player.lifriend[i].userid)
                    {
                        ShareNetWork.player.lifriend.RemoveAt(i);
                        break;
                    }
                }
                if (banbe != null)
                {
                    banbe.donehuyketban(myIO.readString(message));
                }
            }
            else
            {
                banbe.exceptionbanbe(myIO.readString(message));
            }
        }
        //XU LY XIN CHOI DANH SACH NGUOI CHOI, HOEC XINCHOI 1 NGUOI CHOI
        private void processMessage_xinchoi(Message message)
        {
            // Holds the same lock as processMessage_reponse_xinroiban, so join and leave updates
            // to the seats run one at a time.
            lock (ShareNetWork.objclockluongravaoplayer)
            {
                byte code = myIO.readByte(message);

                // Code 1 is the local user entering a table: table ids, status, two bet values,
                // the guideline flag and an int, then four seat records and countdown data.
                if (code == 1)
                {

                    int usermasterid = myIO.readInt(message);
                    int uid_this_table = myIO.readInt(message);
                    int bigroomidrecon = myIO.readInt(message);
                    int roomidrecon = myIO.readInt(message);
                    int tableidrecon = myIO.readInt(message);
                    int tablestatus = myIO.readByte(message);
                    long mcuocla = myIO.readLong(message);
                    int mcuoclo = myIO.readByte(message);
                    bool isduongdan = myIO.readBoolean(message);
                    int soseo = myIO.readInt(message);

                    // The first join creates the Table; later joins reset the existing one, so
                    // references held elsewhere stay valid.
                    if (ShareNetWork.player.table == null)
                    {
                        ShareNetWork.player.table = new Table(tableidrecon);
                    }
                    else
                    {
                        ShareNetWork.player.table.inittable();
                    }
                    int i;
                    // Each seat starts from empty defaults, with uid 0 and avatar ava_1, which
                    // stay in place when the presence byte is 0.
                    for (i = 0; i < 4; i++)
                    {
                        int ll = myIO.readByte(message);
                        int player_order_byte = i;
                        int player_stt_byte = 0;
                        int player_player_uid = 0;
                        string player_player_name = string.Empty;
                        string player_player_nick = string.Empty;
                        long player_player_money1 = 0;
                        long player_player_money2 = 0;
                        int player_player_xp = 0;
                        int player_player_sex = 0;
                        int player_player_ingame = 0;
                        string mavatar = "ava_1";
                        if (ll > 0)
                        {
                            player_order_byte = myIO.readByte(message);
                            player_stt_byte = myIO.readByte(message);
                            player_player_uid = myIO.readInt(message);
                            player_player_name = myIO.readString(message);
                            player_player_nick = myIO.readString(message);
                            player_player_money1 = myIO.readLong(message);
                            player_player_money2 = myIO.readLong(message);
                            player_player_xp = myIO.readByte(message);
                            player_player_sex = myIO.readByte(message);
                            player_player_ingame = myIO.readByte(message);
                            mavatar = myIO.readString(message);
                        }
                        // The local seat is found by the uid_this_table field of this packet, not
                        // by ShareNetWork.player.userid as in the wait-play reset.
                        if (player_player_uid == uid_this_table)
                        {
                            ShareNetWork.player.table.playerontable[i].player = ShareNetWork.player;
                            ShareNetWork.player.setPlayerInfo(player_player_uid,
                                player_player_nick,
                                player_player_name,
                                player_player_money1,
                                player_player_money2,
                                player_player_xp,
                                player_player_sex,
                                player_player_ingame,
                                mavatar
                                );
                        }
                        else
                        {
                            ShareNetWork.player.table.playerontable[i].player = new Player(player_player_uid,
                                player_player_nick,
                                player_player_name,
                                player_player_money1,
                                player_player_money2,
                                player_player_xp,
                                player_player_sex,
                                player_player_ingame,
                                mavatar);
                            Debug.Log(i + "- NEW" + player_player_uid + ":" + player_stt_byte + " name = " + player_player_name + " uStickid=" + player_player_xp);
                        }
                        ShareNetWork.player.table.playerontable[i].status = player_stt_byte;
                    }
                    ShareNetWork.player.table.tableid = tableidrecon;
                    // Chained assignments keep the player's and the table's room ids equal.
                    ShareNetWork.player.bigroomid = ShareNetWork.player.table.bigroomid = bigroomidrecon;
                    ShareNetWork.player.roomid = ShareNetWork.player.table.roomid = roomidrecon;
                    ShareNetWork.player.table.tablestatus = tablestatus;
                    ShareNetWork.player.table.mcuocla = mcuocla;
                    ShareNetWork.player.table.mcuoclo = mcuoclo;
                    ShareNetWork.player.table.isduongdan = isduongdan;
                    ShareNetWork.player.table.soseo = soseo;
                    // Countdown data is optional: with the flag byte above zero, the time and a
                    // master id follow, and that id replaces the one read at the top.
                    int iscountdown = myIO.readByte(message);
                    int mtime = -1;
                    int musermasterid = usermasterid;
                    ShareNetWork.player.table.iscountdown = false;
                    if (iscountdown > 0)
                    {
                        mtime = myIO.readInt(message);
                        musermasterid = myIO.readInt(message);
                        ShareNetWork.player.table.iscountdown = true;
                    }
                    ShareNetWork.player.table.timeremaincountdown = mtime;
                    ShareNetWork.player.table.usermasterid = musermasterid;
                    // Follow-up data for the table is requested before the listener runs, so the
                    // request goes out even when no screen is registered.
                    ShareNetWork.centersenddata.callxindulieurecon();
                    if (xinchoi != null)
                    {
                        xinchoi.donexinchoi();
                    }

                }
                else if (code == 2)
                {
                    // Code 2 is another player joining at seat mpnum, which comes from the packet
                    // and indexes playerontable directly. A packet describing the local user is
                    // read fully but not applied.
                    byte mpnum = myIO.readByte(message);
                    byte bookingstatus = myIO.readByte(message);
                    int player_player_uid = myIO.readInt(message);
                    string player_player_name = myIO.readString(message);
                    string player_player_nick = myIO.readString(message);
                    long player_player_money1 = myIO.readLong(message);
                    long player_player_money2 = myIO.readLong(message);
                    int player_player_xp = myIO.readByte(message);
                    int player_player_sex = myIO.readByte(message);
                    int player_player_ingame = myIO.readByte(message);
                    string mavatar = myIO.readString(message);
                    if (player_player_uid != ShareNetWork.player.userid)
                    {
                        ShareNetWork.player.table.playerontable[mpnum].player = new Player(player_player_uid,
                            player_player_nick,
                            player_player_name,
                            player_player_money1,
                            player_player_money2,
                            player_player_xp,
                            player_player_sex,
                            player_player_ingame,
                            mavatar);
                        ShareNetWork.player.table.playerontable[mpnum].setStatus(bookingstatus);
                        // Raises the join-sound flag and marks that seat for redraw.
                        ShareNetWork.player.table.iscallamthanhjoinvaoban = true;
                        ShareNetWork.player.table.isupdateveplayer[mpnum] = true;
                    }
                }
                else if (code == 3)
                {
                    // Code 3 is a list of players: an int, then four entries, each a flag byte
                    // followed, when 1, by six fields read in argument order: string, string,
                    // long, int, string, int. Other flag values leave that entry null.
                    int busers = myIO.readInt(message);
                    Player[] mplayer = new Player[4];
                    for (int i = 0; i < 4; i++)
                    {
                        int uu = myIO.readByte(message);
                        if (uu == 1)
                        {
                            mplayer[i] = new Player(myIO.readString(message),
                                myIO.readString(message),
                                myIO.readLong(message),
                                myIO.readInt(message),
                                myIO.readString(message),
                                myIO.readInt(message));
                        }
                        else
                        {
                            mplayer[i] = null;
                        }
                    }
                    if (xinchoi != null)
                    {
                        xinchoi.danhsachnguoichoi(busers, mplayer);
                    }
                }
                else
                {
                    // Any other code carries an error text.
                    string messager = myIO.readString(message);
                    if (xinchoi != null)
                    {
                        xinchoi.exceptionxinchoi(messager);
                    }
                }
            }
        }

        /// <summary>
        /// Rejoin to a ball table, with a layout matching code 1 of processMessage_xinchoi. Other
        /// case codes are ignored, and no listener is notified either way.
        /// </summary>
        private void processMessage_xinrecon(Message message)
        {
            byte casecode = myIO.readByte(message);
            if (casecode == 1)
            {
                int usermasterid = myIO.readInt(message);
                int uid_this_table = myIO.readInt(message);
                int bigroomidrecon = myIO.readInt(message);
                int roomidrecon = myIO.readInt(message);
                int tableidrecon = myIO.readInt(message);
                int tablestatus = myIO.readByte(message);
                long mcuocla = myIO.readLong(message);
                int mcuoclo = myIO.readByte(message);
                bool isduongdan = myIO.readBoolean(message);
                int soseo = myIO.readInt(message);
                // inittable also runs right after a new Table is created, so the table is reset on
                // both paths.
                if (ShareNetWork.player.table == null)
                {
                    ShareNetWork.player.table = new Table(tableidrecon);
                }
                ShareNetWork.player.table.inittable();
                NGUIDebug.Log("Khoi tao thong tin ban");

                for (int i = 0; i < 4; i++)
                {
                    int ll = myIO.readByte(message);
                    int player_order_byte = i;
                    int player_stt_byte = 0;
                    int player_player_uid = 0;
                    string player_player_name = string.Empty;
                    string player_player_nick = string.Empty;
                    long player_player_money1 = 0;
                    long player_player_money2 = 0;
                    int player_player_xp = 0;
                    int player_player_sex = 0;
                    int player_player_ingame = 0;
                    string mavatar = "ava_1";
                    if (ll > 0)
                    {
                        player_order_byte = myIO.readByte(message);
                        player_stt_byte = myIO.readByte(message);
                        player_player_uid = myIO.readInt(message);
                        player_player_name = myIO.readString(message);
                        player_player_nick = myIO.readString(message);
                        player_player_money1 = myIO.readLong(message);
                        player_player_money2 = myIO.readLong(message);
                        player_player_xp = myIO.readByte(message);
                        player_player_sex = myIO.readByte(message);
                        player_player_ingame = myIO.readByte(message);
                        mavatar = myIO.readString(message);
                    }
                    if (player_player_uid == uid_this_table)
                    {
                        ShareNetWork.player.table.playerontable[i].player = ShareNetWork.player;
                        ShareNetWork.player.setPlayerInfo(player_player_uid,
                            player_player_nick,
                            player_player_name,
                            player_player_money1,
                            player_player_money2,
                            player_player_xp,
                            player_player_sex,
                            player_player_ingame,
                            mavatar
                            );
                    }
                    else
                    {
                        ShareNetWork.player.table.playerontable[i].player = new Player(player_player_uid,
                            player_player_nick,
                            player_player_name,
                            player_player_money1,
                            player_player_money2,
                            player_player_xp,
                            player_player_sex,
                            player_player_ingame,
                            mavatar);

                    }
                    ShareNetWork.player.table.playerontable[i].status = player_stt_byte;
                }
                ShareNetWork.player.table.tableid = tableidrecon;
                ShareNetWork.player.table.bigroomid = bigroomidrecon;
                ShareNetWork.player.table.roomid = roomidrecon;
                ShareNetWork.player.table.tablestatus = tablestatus;
                ShareNetWork.player.table.mcuocla = mcuocla;
                ShareNetWork.player.table.mcuoclo = mcuoclo;
                ShareNetWork.player.table.isduongdan = isduongdan;
                ShareNetWork.player.table.soseo = soseo;
                int iscountdown = myIO.readByte(message);
                int mtime = -1;
                int musermasterid = usermasterid;
                ShareNetWork.player.table.iscountdown = false;
                if (iscountdown > 0)
                {
                    mtime = myIO.readInt(message);
                    musermasterid = myIO.readInt(message);
                    ShareNetWork.player.table.iscountdown = true;
                }
                ShareNetWork.player.table.timeremaincountdown = mtime;
                ShareNetWork.player.table.usermasterid = musermasterid;
                // After the table is rebuilt, follow-up table data is requested; for a table not
                // closed in game, icompleterecon is set at once to mark the rejoin done.
                ShareNetWork.centersenddata.callxindulieurecon();
                if (tablestatus != Table.CLOSE_IN_GAME)
                {
                    ShareNetWork.player.table.icompleterecon = 1;
                }
            }
        }

        /// <summary>
        /// Code 1 refreshes the countdown and master id, the master id from the countdown block
        /// replacing the first one when present. Code 2 reads the status byte and leaves the table
        /// unchanged.
        /// </summary>
        private void processMessage_xindulieuban(Message message)
        {
            byte code = myIO.readByte(message);
            if (code == 1)
            {
                int usermasterid = myIO.readInt(message);
                int tablestatus = myIO.readByte(message);
                int iscountdown = myIO.readByte(message);
                int mtime = -1;
                ShareNetWork.player.table.iscountdown = false;
                if (iscountdown > 0)
                {
                    mtime = myIO.readInt(message);
                    usermasterid = myIO.readInt(message);
                    ShareNetWork.player.table.iscountdown = true;
                }
                ShareNetWork.player.table.timeremaincountdown = mtime;
                ShareNetWork.player.table.usermasterid = usermasterid;
            }
            else if (code == 2)
            {
                int tablestatus = myIO.readByte(message);
            }
        }

        /// <summary>
        /// Room list: code 1 replaces the whole list, code 2 appends one room, and anything else is
        /// an error text.
        /// </summary>
        private void processMessage_getchedochoivatrangthaiban(Message message)
        {
            byte code = myIO.readByte(message);
            if (code == 1)
            {
                // roomid is updated and the list cleared before entries are read, so a failure
                // partway leaves a partial list.
                ShareNetWork.player.roomid = myIO.readInt(message);
                ShareNetWork.player.liroom.Clear();
                int count = myIO.readInt(message);
                for (int i = 0; i < count; i++)
                {
                    // Each room's eight fields are read in argument order: int, byte, byte,
                    // boolean, long, int, int, int.
                    ShareNetWork.player.liroom.Add(new room(myIO.readInt(message),
                        myIO.readByte(message),
                        myIO.readByte(message),
                        myIO.readBoolean(message),
                        myIO.readLong(message),
                        myIO.readInt(message),
                        myIO.readInt(message),
                        myIO.readInt(message)));
                }
                if (chonchedo != null)
                {
                    chonchedo.donedanhsachphong();
                }
            }
            else if (code == 2)
            {
                // Appends without checking for an existing room with the same id.
                ShareNetWork.player.liroom.Add(new room(myIO.readInt(message),
                    myIO.readByte(message),
                    myIO.readByte(message),
                    myIO.readBoolean(message),
                    myIO.readLong(message),
                    myIO.readInt(message),
                    myIO.readInt(message),
                    myIO.readInt(message)));
                if (chonchedo != null)
                {
                    chonchedo.donedanhsachphong();
                }
            }
            else
            {
                if (chonchedo != null)
                {
                    chonchedo.exceptionchonchedochoi(myIO.readString(message));
                }
            }
        }

        /// <summary>
        /// Card-table packets: the first byte picks one of the process_ handlers below, and each of
        /// them works on ShareNetWork.player.tablecard and the roomcard listener.
        /// </summary>
        private void processMessage_reponse_gamecard(Message message)
        {
            byte mcase = myIO.readByte(message);
            // Sub-cases with no entry fall out of the switch, leaving the rest of the packet
            // unread.
            switch (mcase)
            {
                case 0:
                    process_laydanhsachban(message);
                    break;
                case 2:
                    process_thongtinban(message);
                    break;
                case 3:
                    process_capnhatthongtinbanotherjoin(message);
                    break;
                case 4:
                    process_thongtinbannewgame(message);
                    break;
                case 5:
                    process_thongtinbanrecon(message);
                    break;
                case 6:
                    process_nhanduocloimoichoi(message);
                    break;
                case 10:
                    process_capnhatroiban(message);
                    break;
                case 11:
                    process_capnhattrangthaiban(message);
                    break;
                case 13:
                    process_startgamenow(message);
                    break;
                case 14:
                    process_xulyboluot(message);
                    break;
                case 15:
                    process_xulydanhxongbai(message);
                    break;
                case 18:
                    process_xulykhoabanxong(message);
                    break;
                case 20:
                    process_dulieuchat(message);
                    break;
                case 21:
                    proces_dulieuinviteplay(message);
                    break;
                case 22:
                    process_dulieubanchuachoi(message);
                    break;
                case 30:
                    process_countdown(message);
                    break;
                case 31:
                    process_startgame(message);
                    break;
                case 32:
                    process_startgame_tableclose(message);
                    break;
                case 100:
                    process_hienthithongbao(message);
                    break;
            }
        }

        /// <summary>
        /// Same sub-case numbers as processMessage_reponse_gamecard, routed to the _lieng handlers,
        /// which use tablecardlieng and roomcardlieng.
        /// </summary>
        private void processMessage_reponse_gamecard_lieng(Message message)
        {
            byte mcase = myIO.readByte(message);
            Debug.Log("Lieng msg: " + mcase);
            switch (mcase)
            {
                case 0:
                    process_laydanhsachban_lieng(message);
                    break;
                case 2:
                    process_thongtinban_lieng(message);
                    break;
                case 3:
                    process_capnhatthongtinbanotherjoin_lieng(message);
                    break;
                case 4:
                    process_thongtinbannewgame_lieng(message);
                    break;
                case 5:
                    process_thongtinbanrecon_lieng(message);
                    break;
                case 6:
                    process_nhanduocloimoichoi_lieng(message);
                    break;
                case 10:
                    process_capnhatroiban_lieng(message);
                    break;
                case 11:
                    process_capnhattrangthaiban_lieng(message);
                    break;
                case 13:
                    process_startgamenow_lieng(message);
                    break;
                case 14:
                    process_xulyboluot_lieng(message);
                    break;
                case 15:
                    process_xulydanhxongbai_lieng(message);
                    break;
                case 18:
                    process_xulykhoabanxong_lieng(message);
                    break;
                case 20:
                    process_dulieuchat_lieng(message);
                    break;
                case 21:
                    proces_dulieuinviteplay_lieng(message);
                    break;
                case 22:
                    process_dulieubanchuachoi_lieng(message);
                    break;
                case 30:
                    process_countdown_lieng(message);
                    break;
                case 31:
                    process_startgame_lieng(message);
                    break;
                case 32:
                    process_startgame_tableclose_lieng(message);
                    break;
                case 100:
                    process_hienthithongbao_lieng(message);
                    break;
            }
        }

        /// <summary>
        /// Table list for one card game: the game id, a count, then count entries of seven fields.
        /// The shared list is cleared first, so it ends up holding only this game's tables.
        /// </summary>
        void process_laydanhsachban(Message message)
        {
            int cid = myIO.readInt(message);
            int count = myIO.readInt(message);
            int muid = -1;
            int mbid = 0;
            int mpid = 0;
            int mxu = 0;
            int mxpo4 = 0;
            long musd = 0;
            int mtablestatus = 0;
            TableCard mtcard = null;
            ShareNetWork.player.litablecard.Clear();
            for (int i = 0; i < count; i++)
            {
                // Wire order is table id, pid byte, xu byte, uid byte, xpo4 byte, money long and
                // status byte. The TableCard constructor takes them as cid, bid, money, status,
                // pid, uid, xpo4, xu, so the two orders differ.
                mbid = myIO.readInt(message);
                mpid = myIO.readByte(message);
                mxu = myIO.readByte(message);
                muid = myIO.readByte(message);
                mxpo4 = myIO.readByte(message);
                musd = myIO.readLong(message);
                mtablestatus = myIO.readByte(message);
                mtcard = new TableCard(cid, mbid, musd, mtablestatus, mpid, muid, mxpo4, mxu);
                ShareNetWork.player.litablecard.Add(mtcard);
            }

            // The listener gets only the game id; the tables themselves are read from
            // ShareNetWork.player.litablecard.
            if (this.roomcard != null)
            {
                this.roomcard.donephongdanhsachmuccuoc(cid);
            }
        }

        /// <summary>
        /// Same layout as process_laydanhsachban, filling litablecardlieng and notifying
        /// roomcardlieng.
        /// </summary>
        void process_laydanhsachban_lieng(Message message)
        {
            int cid = myIO.readInt(message);
            int count = myIO.readInt(message);
            int muid = -1;
            int mbid = 0;
            int mpid = 0;
            int mxu = 0;
            int mxpo4 = 0;
            long musd = 0;
            int mtablestatus = 0;
            TableCard mtcard = null;
            ShareNetWork.player.litablecardlieng.Clear();
            for (int i = 0; i < count; i++)
            {
                mbid = myIO.readInt(message);
                mpid = myIO.readByte(message);
                mxu = myIO.readByte(message);
                muid = myIO.readByte(message);
                mxpo4 = myIO.readByte(message);
                musd = myIO.readLong(message);
                mtablestatus = myIO.readByte(message);
                mtcard = new TableCard(cid, mbid, musd, mtablestatus, mpid, muid, mxpo4, mxu);
                ShareNetWork.player.litablecardlieng.Add(mtcard);
            }

            if (roomcardlieng != null)
            {
                roomcardlieng.donephongdanhsachmuccuoc(cid);
            }
        }

        /// <summary>
        /// Sub-case 100 carries one notice string, delivered through doneexception.
        /// </summary>
        void process_hienthithongbao(Message message)
        {
            string mthongtin = myIO.readString(message);
            if (this.roomcard != null)
            {
                this.roomcard.doneexception(mthongtin);
            }
        }

        void process_hienthithongbao_lieng(Message message)
        {
            string mthongtin = myIO.readString(message);
            if (roomcardlieng != null)
            {
                roomcardlieng.doneexception(mthongtin);
            }
        }

        /// <summary>
        /// Entering a card table: a header of master id, local user id, game and table ids, a pid
        /// byte, the lock flag, money, status and a seat count, then one record per seat and
        /// optional countdown data.
        /// </summary>
        void process_thongtinban(Message message)
        {
            int mmasterid = myIO.readInt(message);
            int muid = myIO.readInt(message);
            int mcid = myIO.readInt(message);
            int mbid = myIO.readInt(message);
            int mpid = myIO.readByte(message);
            int mkhoatable = myIO.readByte(message);
            long musd = myIO.readLong(message);
            int mtablestatus = myIO.readByte(message);
            int mnum = myIO.readByte(message);
            // The first entry creates the TableCard; later entries reinitialise it with the header
            // values, so references held elsewhere stay valid.
            if (ShareNetWork.player.tablecard == null)
            {
                ShareNetWork.player.tablecard = new TableCard(mcid, mbid, musd, mtablestatus, mpid, 0, mnum, mkhoatable);
            }
            else
            {
                ShareNetWork.player.tablecard.inittable(mcid, mbid, musd, mtablestatus, mpid, mnum, mkhoatable);
            }
            // Seat records are indexed by loop position; the position byte inside the record is
            // read but not used as the index. An absent seat keeps the defaults: id 0, empty
            // names, zero money and avatar ava_1.
            for (int i = 0; i < mnum; i++)
            {
                int mll = myIO.readByte(message);
                int mpostable = i;
                int mxx = 0;
                int muidp = 0;
                string mname = string.Empty;
                string mnick = string.Empty;
                long mjewel = 0;
                long mmoney = 0;
                int mvip = 0;
                int mgender = 0;
                string mavar = "ava_1";
                if (mll > 0)
                {
                    mpostable = myIO.readByte(message);
                    mxx = myIO.readByte(message);
                    muidp = myIO.readInt(message);
                    mname = myIO.readString(message);
                    mnick = myIO.readString(message);
                    mjewel = myIO.readLong(message);
                    mmoney = myIO.readLong(message);
                    mvip = myIO.readByte(message);
                    mgender = myIO.readByte(message);
                    mavar = myIO.readString(message);
                }
                // The local seat is identified by the user id from the header; that seat holds
                // ShareNetWork.player itself, updated in place.
                if (muidp == muid)
                {
                    ShareNetWork.player.tablecard.playerontable[i].player =
                        ShareNetWork.player;
                    ShareNetWork.player.setPlayerInfo(muidp, mnick, mname, mjewel, mmoney,
                        mvip, mgender, mavar);

                }
                else
                {
                    ShareNetWork.player.tablecard.playerontable[i].player = new Player
                        (muidp, mnick, mname, mjewel, mmoney,
                            mvip, mgender, mavar);
                }
                ShareNetWork.player.tablecard.playerontable[i].status = mxx;

            }

            // With the countdown flag above zero, the time and a master id follow, the master id
            // replacing the one from the header.
            int iscountdown = myIO.readByte(message);
            int mtime = -1;
            int musermasterid = mmasterid;
            ShareNetWork.player.tablecard.Iscountdown = false;
            if (iscountdown > 0)
            {
                mtime = myIO.readInt(message);
                musermasterid = myIO.readInt(message);
                ShareNetWork.player.tablecard.Iscountdown = true;
            }
            ShareNetWork.player.tablecard.Timeremaincountdown = mtime;
            ShareNetWork.player.tablecard.Usermasterid = musermasterid;
            ShareNetWork.player.tablecard.Locktable = mkhoatable;
            // gamecardid and tablecardid record where the local user now sits; the leave handlers
            // reset both to -1.
            ShareNetWork.player.gamecardid = mcid;
            ShareNetWork.player.tablecardid = mbid;
            // setcurpos runs after all seats are filled, so it sees the final seat list.
            ShareNetWork.player.tablecard.setcurpos();
            Debug.Log("- masteroftable:" + musermasterid);
            // Follow-up data for this table is requested before the listener is told the join
            // worked.
            ShareNetWork.centersenddata.callxindulieureconcard(mcid, mbid);

            if (this.roomcard != null)
            {
                this.roomcard.donevaoban(mcid, mbid);
            }
        }

        /// <summary>
        /// Same layout as process_thongtinban for the lieng table; this handler does not assign
        /// Locktable, though it still reads the lock byte.
        /// </summary>
        void process_thongtinban_lieng(Message message)
        {
            int mmasterid = myIO.readInt(message);
            int muid = myIO.readInt(message);
            int mcid = myIO.readInt(message);
            int mbid = myIO.readInt(message);
            int mpid = myIO.readByte(message);
            int mkhoatable = myIO.readByte(message);
            long musd = myIO.readLong(message);
            int mtablestatus = myIO.readByte(message);
            int mnum = myIO.readByte(message);
            if (ShareNetWork.player.tablecardlieng == null)
            {
                ShareNetWork.player.tablecardlieng = new TableCard(mcid, mbid, musd, mtablestatus, mpid, 0, mnum, mkhoatable);
            }
            else
            {
                ShareNetWork.player.tablecardlieng.inittable(mcid, mbid, musd, mtablestatus, mpid, mnum, mkhoatable);
            }
            for (int i = 0; i < mnum; i++)
            {
                int mll = myIO.readByte(message);
                int mpostable = i;
                int mxx = 0;
                int muidp = 0;
                string mname = string.Empty;
                string mnick = string.Empty;
                long mjewel = 0;
                long mmoney = 0;
                int mvip = 0;
                int mgender = 0;
                string mavar = "ava_1";
                if (mll > 0)
                {
                    mpostable = myIO.readByte(message);
                    mxx = myIO.readByte(message);
                    muidp = myIO.readInt(message);
                    mname = myIO.readString(message);
                    mnick = myIO.readString(message);
                    mjewel = myIO.readLong(message);
                    mmoney = myIO.readLong(message);
                    mvip = myIO.readByte(message);
                    mgender = myIO.readByte(message);
                    mavar = myIO.readString(message);
                }
                if (muidp == muid)
                {
                    ShareNetWork.player.tablecardlieng.playerontable[i].player =
                        ShareNetWork.player;
                    ShareNetWork.player.setPlayerInfo(muidp, mnick, mname, mjewel, mmoney,
                        mvip, mgender, mavar);

                }
                else
                {
                    ShareNetWork.player.tablecardlieng.playerontable[i].player = new Player
                        (muidp, mnick, mname, mjewel, mmoney,
                            mvip, mgender, mavar);
                    Debug.Log(i + "- NEW" + muidp + ":" + mxx + " name = " + mname + " uXpCard=" + mjewel);
                }
                ShareNetWork.player.tablecardlieng.playerontable[i].status = mxx;

            }

            int iscountdown = myIO.readByte(message);
            int mtime = -1;
            int musermasterid = mmasterid;
            ShareNetWork.player.tablecardlieng.Iscountdown = false;
            if (iscountdown > 0)
            {
                mtime = myIO.readInt(message);
                musermasterid = myIO.readInt(message);
                ShareNetWork.player.tablecardlieng.Iscountdown = true;
            }
            ShareNetWork.player.tablecardlieng.Timeremaincountdown = mtime;
            ShareNetWork.player.tablecardlieng.Usermasterid = musermasterid;
            ShareNetWork.player.gamecardid = mcid;
            ShareNetWork.player.tablecardid = mbid;
            ShareNetWork.player.tablecardlieng.setcurpos();
            ShareNetWork.centersenddata.callxindulieureconcardlieng(mcid, mbid);

            if (roomcardlieng != null)
            {
                roomcardlieng.donevaoban(mcid, mbid);
            }
        }

        /// <summary>
        /// Rejoin to a card table, with the same layout as process_thongtinban. It also sets
        /// ingamecardrecon to 1 and calls no listener; the follow-up data request is still sent.
        /// </summary>
        void process_thongtinbanrecon(Message message)
        {
            int mmasterid = myIO.readInt(message);
            int muid = myIO.readInt(message);
            int mcid = myIO.readInt(message);
            int mbid = myIO.readInt(message);
            int mpid = myIO.readByte(message);
            int mkhoatable = myIO.readByte(message);
            long musd = myIO.readLong(message);
            int mtablestatus = myIO.readByte(message);
            int mnum = myIO.readByte(message);
            if (ShareNetWork.player.tablecard == null)
            {
                ShareNetWork.player.tablecard = new TableCard(mcid, mbid, musd, mtablestatus, mpid, 0, mnum, mkhoatable);
            }
            else
            {
                ShareNetWork.player.tablecard.inittable(mcid, mbid, musd, mtablestatus, mpid, mnum, mkhoatable);
            }
            for (int i = 0; i < mnum; i++)
            {
                int mll = myIO.readByte(message);
                int mpostable = i;
                int mxx = 0;
                int muidp = 0;
                string mname = string.Empty;
                string mnick = string.Empty;
                long mjewel = 0;
                long mmoney = 0;
                int mvip = 0;
                int mgender = 0;
                string mavar = "ava_1";
                if (mll > 0)
                {
                    mpostable = myIO.readByte(message);
                    mxx = myIO.readByte(message);
                    muidp = myIO.readInt(message);
                    mname = myIO.readString(message);
                    mnick = myIO.readString(message);
                    mjewel = myIO.readLong(message);
                    mmoney = myIO.readLong(message);
                    mvip = myIO.readByte(message);
                    mgender = myIO.readByte(message);
                    mavar = myIO.readString(message);
                }
                if (muidp == muid)
                {
                    ShareNetWork.player.tablecard.playerontable[i].player =
                        ShareNetWork.player;
                    ShareNetWork.player.setPlayerInfo(muidp, mnick, mname, mjewel, mmoney,
                        mvip, mgender, mavar);
                }
                else
                {
                    ShareNetWork.player.tablecard.playerontable[i].player = new Player
                        (muidp, mnick, mname, mjewel, mmoney,
                            mvip, mgender, mavar);
                    Debug.Log(i + "- NEW" + muidp + ":" + mxx + " name = " + mname + " uXpCard=" + mjewel);
                }
                ShareNetWork.player.tablecard.playerontable[i].status = mxx;
            }

            int iscountdown = myIO.readByte(message);
            int mtime = -1;
            int musermasterid = mmasterid;
            ShareNetWork.player.tablecard.Iscountdown = false;
            if (iscountdown > 0)
            {
                mtime = myIO.readInt(message);
                musermasterid = myIO.readInt(message);
                ShareNetWork.player.tablecard.Iscountdown = true;
            }
            ShareNetWork.player.tablecard.Timeremaincountdown = mtime;
            ShareNetWork.player.tablecard.Usermasterid = musermasterid;
            ShareNetWork.player.tablecard.Locktable = mkhoatable;
            ShareNetWork.player.gamecardid = mcid;
            ShareNetWork.player.tablecardid = mbid;
            ShareNetWork.player.tablecard.setcurpos();
            ShareNetWork.player.ingamecardrecon = 1;
            ShareNetWork.centersenddata.callxindulieureconcard(mcid, mbid);
            Debug.Log("NHAN DUOC THONG TIN RECON TRONG BAN");
        }

        /// <summary>
        /// Lieng counterpart of the rejoin handler, setting Locktable and ingamecardrecon as the
        /// card version does.
        /// </summary>
        void process_thongtinbanrecon_lieng(Message message)
        {
            int mmasterid = myIO.readInt(message);
            int muid = myIO.readInt(message);
            int mcid = myIO.readInt(message);
            int mbid = myIO.readInt(message);
            int mpid = myIO.readByte(message);
            int mkhoatable = myIO.readByte(message);
            long musd = myIO.readLong(message);
            int mtablestatus = myIO.readByte(message);
            int mnum = myIO.readByte(message);
            if (ShareNetWork.player.tablecardlieng == null)
            {
                ShareNetWork.player.tablecardlieng = new TableCard(mcid, mbid, musd, mtablestatus, mpid, 0, mnum, mkhoatable);
            }
            else
            {
                ShareNetWork.player.tablecardlieng.inittable(mcid, mbid, musd, mtablestatus, mpid, mnum, mkhoatable);
            }
            for (int i = 0; i < mnum; i++)
            {
                int mll = myIO.readByte(message);
                int mpostable = i;
                int mxx = 0;
                int muidp = 0;
                string mname = string.Empty;
                string mnick = string.Empty;
                long mjewel = 0;
                long mmoney = 0;
                int mvip = 0;
                int mgender = 0;
                string mavar = "ava_1";
                if (mll > 0)
                {
                    mpostable = myIO.readByte(message);
                    mxx = myIO.readByte(message);
                    muidp = myIO.readInt(message);
                    mname = myIO.readString(message);
                    mnick = myIO.readString(message);
                    mjewel = myIO.readLong(message);
                    mmoney = myIO.readLong(message);
                    mvip = myIO.readByte(message);
                    mgender = myIO.readByte(message);
                    mavar = myIO.readString(message);
                }
                if (muidp == muid)
                {
                    ShareNetWork.player.tablecardlieng.playerontable[i].player =
                        ShareNetWork.player;
                    ShareNetWork.player.setPlayerInfo(muidp, mnick, mname, mjewel, mmoney,
                        mvip, mgender, mavar);
                }
                else
                {
                    ShareNetWork.player.tablecardlieng.playerontable[i].player = new Player
                        (muidp, mnick, mname, mjewel, mmoney,
                            mvip, mgender, mavar);
                    Debug.Log(i + "- NEW" + muidp + ":" + mxx + " name = " + mname + " uXpCard=" + mjewel);
                }
                ShareNetWork.player.tablecardlieng.playerontable[i].status = mxx;
            }

            int iscountdown = myIO.readByte(message);
            int mtime = -1;
            int musermasterid = mmasterid;
            ShareNetWork.player.tablecardlieng.Iscountdown = false;
            if (iscountdown > 0)
            {
                mtime = myIO.readInt(message);
                musermasterid = myIO.readInt(message);
                ShareNetWork.player.tablecardlieng.Iscountdown = true;
            }
            ShareNetWork.player.tablecardlieng.Timeremaincountdown = mtime;
            ShareNetWork.player.tablecardlieng.Usermasterid = musermasterid;
            ShareNetWork.player.tablecardlieng.Locktable = mkhoatable;
            ShareNetWork.player.gamecardid = mcid;
            ShareNetWork.player.tablecardid = mbid;
            ShareNetWork.player.tablecardlieng.setcurpos();
            ShareNetWork.player.ingamecardrecon = 1;
            ShareNetWork.centersenddata.callxindulieureconcardlieng(mcid, mbid);
            Debug.Log("NHAN DUOC THONG TIN RECON TRONG BAN");
        }

        /// <summary>
        /// Invitation to a card table: eight fields read in order (int, string, byte, string, long,
        /// string, int, int) and passed unchanged to the listener.
        /// </summary>
        void process_nhanduocloimoichoi(Message message)
        {
            int muid = myIO.readInt(message);
            string nick = myIO.readString(message);
            int gender = myIO.readByte(message);
            string mavat = myIO.readString(message);
            long mtien = myIO.readLong(message);
            string mmsg = myIO.readString(message);
            int mngame = myIO.readInt(message);
            int vip = myIO.readInt(message);
            if (this.roomcard != null)
            {
                this.roomcard.donenhanduocloimoi(muid, nick, gender, mavat, mtien, mmsg, mngame, vip);
            }
        }

        void process_nhanduocloimoichoi_lieng(Message message)
        {
            int muid = myIO.readInt(message);
            string nick = myIO.readString(message);
            int gender = myIO.readByte(message);
            string mavat = myIO.readString(message);
            long mtien = myIO.readLong(message);
            string mmsg = myIO.readString(message);
            int mngame = myIO.readInt(message);
            int vip = myIO.readInt(message);
            if (roomcardlieng != null)
            {
                roomcardlieng.donenhanduocloimoi(muid, nick, gender, mavat, mtien, mmsg, mngame, vip);
            }
        }

        /// <summary>
        /// Another player joined a card table. The game and table ids are read only to keep
        /// alignment; the seat byte indexes playerontable, and the Player already in that seat is
        /// updated in place rather than replaced.
        /// </summary>
        void process_capnhatthongtinbanotherjoin(Message message)
        {
            int mcid = myIO.readInt(message);
            int mbid = myIO.readInt(message);
            int npid = myIO.readByte(message);
            int stt = myIO.readByte(message);
            int muid = myIO.readInt(message);
            string name = myIO.readString(message);
            string nick = myIO.readString(message);
            long jewel = myIO.readLong(message);
            long money = myIO.readLong(message);
            // The value named money1 is a single byte and is passed as the sixth argument of
            // setPlayerInfo.
            int money1 = myIO.readByte(message);
            int gender = myIO.readByte(message);
            string mavar = myIO.readString(message);
            if (ShareNetWork.player.tablecard != null)
            {
                ShareNetWork.player.tablecard.playerontable[npid].player.setPlayerInfo(muid, nick, name,
                    jewel, money, money1, gender, mavar);
                ShareNetWork.player.tablecard.playerontable[npid].
                    status = stt;
            }
            if (this.roomcard != null)
            {
                this.roomcard.doneothervaoban(muid, npid, stt);
            }
        }

        /// <summary>
        /// Lieng counterpart: the seat's player is updated in place, the status byte is passed to
        /// the listener, and the seat's stored status is not written.
        /// </summary>
        void process_capnhatthongtinbanotherjoin_lieng(Message message)
        {
            int mcid = myIO.readInt(message);
            int mbid = myIO.readInt(message);
            int npid = myIO.readByte(message);
            int stt = myIO.readByte(message);
            int muid = myIO.readInt(message);
            string name = myIO.readString(message);
            string nick = myIO.readString(message);
            long jewel = myIO.readLong(message);
            long money = myIO.readLong(message);
            int money1 = myIO.readByte(message);
            int gender = myIO.readByte(message);
            string mavar = myIO.readString(message);
            if (ShareNetWork.player.tablecardlieng != null)
            {
                ShareNetWork.player.tablecardlieng.playerontable[npid].player.setPlayerInfo(muid, nick, name,
                    jewel, money, money1, gender, mavar);
            }
            if (roomcardlieng != null)
            {
                roomcardlieng.doneothervaoban(muid, npid, stt);
            }
        }

        /// <summary>
        /// New round on a card table: here the game id is a single byte, followed by the lock flag,
        /// master id, two ints passed to the listener, the seat count and the seat records.
        /// </summary>
        void process_thongtinbannewgame(Message message)
        {
            int mcid = myIO.readByte(message);
            int mkhoa = myIO.readByte(message);
            int mmaster = myIO.readInt(message);
            int tb = myIO.readInt(message);
            int sb = myIO.readInt(message);
            int mnum = myIO.readByte(message);
            // This inittable overload takes only the game id, so the other table settings are kept
            // from the previous round.
            ShareNetWork.player.tablecard.inittable(mcid);

            for (int i = 0; i < mnum; i++)
            {
                int ll = myIO.readByte(message);
                int player_order_byte = i;
                int player_stt_byte = 0;
                int player_player_uid = 0;
                string player_player_name = string.Empty;
                string player_player_nick = string.Empty;
                long player_player_money1 = 0;
                long player_player_money2 = 0;
                int player_player_xp = 0;
                int player_player_sex = 0;
                string mavatar = "ava_1";
                if (ll > 0)
                {
                    player_order_byte = myIO.readByte(message);
                    player_stt_byte = myIO.readByte(message);
                    player_player_uid = myIO.readInt(message);
                    player_player_name = myIO.readString(message);
                    player_player_nick = myIO.readString(message);
                    player_player_money1 = myIO.readLong(message);
                    player_player_money2 = myIO.readLong(message);
                    player_player_xp = myIO.readByte(message);
                    player_player_sex = myIO.readByte(message);
                    mavatar = myIO.readString(message);
                }
                // Unlike process_thongtinban, the local seat is found by comparing with
                // ShareNetWork.player.userid.
                if (player_player_uid == ShareNetWork.player.userid)
                {
                    ShareNetWork.player.tablecard.playerontable[i].player = ShareNetWork.player;
                    ShareNetWork.player.setPlayerInfo(player_player_uid,
                        player_player_nick,
                        player_player_name,
                        player_player_money1,
                        player_player_money2,
                        player_player_xp,
                        player_player_sex,
                        mavatar
                        );
                }
                else
                {
                    ShareNetWork.player.tablecard.playerontable[i].player = new Player(player_player_uid,
                        player_player_nick,
                        player_player_name,
                        player_player_money1,
                        player_player_money2,
                        player_player_xp,
                        player_player_sex,
                        mavatar);
                    Debug.Log(i + "- NEW" + player_player_uid + ":" + player_stt_byte + " name = " + player_player_name + " uXpCard=" + player_player_money1);
                }
                ShareNetWork.player.tablecard.playerontable[i].status = player_stt_byte;
            }

            // A new round always starts with no countdown, and the master and lock values come
            // from this packet's header.
            ShareNetWork.player.tablecard.Iscountdown = false;
            ShareNetWork.player.tablecard.Timeremaincountdown = -1;
            ShareNetWork.player.tablecard.Usermasterid = mmaster;
            ShareNetWork.player.tablecard.Locktable = mkhoa;
            ShareNetWork.player.tablecard.setcurpos();
            if (this.roomcard != null)
            {
                this.roomcard.donenewgame(tb, sb);
            }
        }

        /// <summary>
        /// Lieng counterpart of the new-round handler, with the same layout.
        /// </summary>
        void process_thongtinbannewgame_lieng(Message message)
        {
            int mcid = myIO.readByte(message);
            int mkhoa = myIO.readByte(message);
            int mmaster = myIO.readInt(message);
            int tb = myIO.readInt(message);
            int sb = myIO.readInt(message);
            int mnum = myIO.readByte(message);
            ShareNetWork.player.tablecardlieng.inittable(mcid);

            for (int i = 0; i < mnum; i++)
            {
                int ll = myIO.readByte(message);
                int player_order_byte = i;
                int player_stt_byte = 0;
                int player_player_uid = 0;
                string player_player_name = string.Empty;
                string player_player_nick = string.Empty;
                long player_player_money1 = 0;
                long player_player_money2 = 0;
                int player_player_xp = 0;
                int player_player_sex = 0;
                string mavatar = "ava_1";
                if (ll > 0)
                {
                    player_order_byte = myIO.readByte(message);
                    player_stt_byte = myIO.readByte(message);
                    player_player_uid = myIO.readInt(message);
                    player_player_name = myIO.readString(message);
                    player_player_nick = myIO.readString(message);
                    player_player_money1 = myIO.readLong(message);
                    player_player_money2 = myIO.readLong(message);
                    player_player_xp = myIO.readByte(message);
                    player_player_sex = myIO.readByte(message);
                    mavatar = myIO.readString(message);
                }
                if (player_player_uid == ShareNetWork.player.userid)
                {
                    ShareNetWork.player.tablecardlieng.playerontable[i].player = ShareNetWork.player;
                    ShareNetWork.player.setPlayerInfo(player_player_uid,
                        player_player_nick,
                        player_player_name,
                        player_player_money1,
                        player_player_money2,
                        player_player_xp,
                        player_player_sex,
                        mavatar
                        );
                }
                else
                {
                    ShareNetWork.player.tablecardlieng.playerontable[i].player = new Player(player_player_uid,
                        player_player_nick,
                        player_player_name,
                        player_player_money1,
                        player_player_money2,
                        player_player_xp,
                        player_player_sex,
                        mavatar);
                    Debug.Log(i + "- NEW" + player_player_uid + ":" + player_stt_byte + " name = " + player_player_name + " uXpCard=" + player_player_money1);
                }
                ShareNetWork.player.tablecardlieng.playerontable[i].status = player_stt_byte;
            }

            ShareNetWork.player.tablecardlieng.Iscountdown = false;
            ShareNetWork.player.tablecardlieng.Timeremaincountdown = -1;
            ShareNetWork.player.tablecardlieng.Usermasterid = mmaster;
            ShareNetWork.player.tablecardlieng.Locktable = mkhoa;
            ShareNetWork.player.tablecardlieng.setcurpos();
            if (roomcardlieng != null)
            {
                roomcardlieng.donenewgame(tb, sb);
            }
        }

        /// <summary>
        /// Turn-state update: only case 0 is handled, carrying two bytes and three ints that are
        /// forwarded with the ping converted to whole seconds, so 1500 becomes 1.
        /// </summary>
        void process_capnhattrangthaiban(Message message)
        {
            int mcase = myIO.readByte(message);
            if (mcase == 0)
            {
                int mxutokhao = myIO.readByte(message);
                int mxpo4 = myIO.readByte(message);
                int muid = myIO.readInt(message);
                int mmaster = myIO.readInt(message);
                int mtb = myIO.readInt(message);
                int mping = 0;
                try
                {
                    mping = (int)(message.getpingtime() / 1000.0);
                }
                catch (Exception)
                {
                }

                if (this.roomcard != null)
                {
                    this.roomcard.donetrangthaiban(mxutokhao, mxpo4, muid, mmaster, mtb, mping);
                }
            }
        }

        void process_capnhattrangthaiban_lieng(Message message)
        {
            int mcase = myIO.readByte(message);
            if (mcase == 0)
            {
                int mxutokhao = myIO.readByte(message);
                int mxpo4 = myIO.readByte(message);
                int muid = myIO.readInt(message);
                int mmaster = myIO.readInt(message);
                int mtb = myIO.readInt(message);
                int mping = 0;
                try
                {
                    mping = (int)(message.getpingtime() / 1000.0);
                }
                catch (Exception)
                {
                }

                if (roomcardlieng != null)
                {
                    roomcardlieng.donetrangthaiban(mxutokhao, mxpo4, muid, mmaster, mtb, mping);
                }
            }
        }

        /// <summary>
        /// The code byte and user id are read so the packet is consumed, but nothing is stored and
        /// no listener is called.
        /// </summary>
        void process_startgamenow(Message message)
        {
            int code = myIO.readByte(message);
            int uid = myIO.readInt(message);
        }

        void process_startgamenow_lieng(Message message)
        {
            int code = myIO.readByte(message);
            int uid = myIO.readInt(message);
        }

        /// <summary>
        /// Turn passed on a card table. Flag 0 is a plain pass without open-card pairs or events;
        /// flag 1 ends the timeline and also carries open-card pairs and an event list.
        /// </summary>
        void process_xulyboluot(Message message)
        {
            int i = 0;
            int isendTimeLine = myIO.readByte(message);
            Debug.Log("process_xulyboluot");
            if (isendTimeLine == 0)
            {
                int nusers = (int)myIO.readByte(message);
                // nusers sizes every per-player array; bets are shorts widened to int, read before
                // the total bet short.
                int[] bets = new int[nusers];
                for (i = 0; i < nusers; i++)
                {
                    bets[i] = myIO.readShort(message);
                }
                int totalbet = (int)myIO.readShort(message);
                int opencardnum = (int)myIO.readByte(message);
                int numOpenCard = (int)myIO.readByte(message);
                int[] containplayer = new int[nusers];
                for (i = 0; i < nusers; i++)
                {
                    containplayer[i] = (int)myIO.readByte(message);
                }
                bool[] bitmaskcontainallplayer = new bool[nusers];
                for (i = 0; i < nusers; i++)
                {
                    bitmaskcontainallplayer[i] = myIO.readBoolean(message);
                }
                long mtienthang = myIO.readLong(message);
                bool mduongte = myIO.readBoolean(message);
                int mcardpointer = myIO.readInt(message);
                int mturnnum = myIO.readInt(message);
                int mcurtableturn = myIO.readInt(message);
                // In the plain pass the event count is read but no event records follow, so the
                // listener gets null for the list.
                int numEvent = myIO.readByte(message);
                if (this.roomcard != null)
                {
                    this.roomcard.doneboluot(mduongte, mcurtableturn, bets, totalbet, opencardnum,
                        numOpenCard, containplayer, bitmaskcontainallplayer,
                        mtienthang, mcardpointer, mturnnum, numEvent,
                        null);
                }
            }
            else if (isendTimeLine == 1)
            {
                int nusers = (int)myIO.readByte(message);
                int[] bets = new int[nusers];
                for (i = 0; i < nusers; i++)
                {
                    bets[i] = myIO.readShort(message);
                }
                int totalbet = (int)myIO.readShort(message);
                int opencardnum = (int)myIO.readByte(message);
                int numOpenCard = (int)myIO.readByte(message);
                // Open cards come in pairs of bytes, so numOpenCard 3 means six bytes.
                int[] cmduses = new int[numOpenCard * 2];
                for (i = 0; i < cmduses.Length; i++)
                {
                    cmduses[i] = myIO.readByte(message);
                }
                int[] containplayer = new int[nusers];
                for (i = 0; i < nusers; i++)
                {
                    containplayer[i] = (int)myIO.readByte(message);
                }
                bool[] bitmaskcontainallplayer = new bool[nusers];
                for (i = 0; i < nusers; i++)
                {
                    bitmaskcontainallplayer[i] = myIO.readBoolean(message);
                }
                long mtienthang = myIO.readLong(message);
                bool mduongte = myIO.readBoolean(message);
                int mcardpointer = myIO.readInt(message);
                int mturnnum = myIO.readInt(message);
                int mcurtableturn = myIO.readInt(message);
                int numEvent = myIO.readByte(message);
                // Card events use the same zero-terminated layout as the ball game plus an extra
                // byte per player, 19 bytes per record; nusers sets the event's player capacity.
                List<EventCardGame> _levtgame = new List<EventCardGame>();
                while (true)
                {
                    byte gameeve = myIO.readByte(message);
                    if (gameeve == 0)
                    {
                        break;
                    }
                    byte event_status = myIO.readByte(message);
                    byte event_value = myIO.readByte(message);
                    byte uicount = myIO.readByte(message);
                    if (uicount > 0)
                    {
                        EventCardGame gameEvent = new EventCardGame(event_status, event_value, nusers);
                        for (i = 0; i < uicount; i++)
                        {
                            byte player_stt_byte = myIO.readByte(message);
                            byte player_ui_stt = myIO.readByte(message);
                            byte player_xu_stt = myIO.readByte(message);
                            long player_valuse_long = myIO.readLong(message);
                            long player_total_long = myIO.readLong(message);
                            gameEvent.setStatus(player_stt_byte, player_ui_stt);
                            gameEvent.setValue(player_stt_byte, player_xu_stt);
                            gameEvent.setAmount(player_stt_byte, player_valuse_long);
                            gameEvent.setTotal(player_stt_byte, player_total_long);
                        }
                        _levtgame.Add(gameEvent);
                    }
                }
                Debug.Log("Endtimeline");
                if (this.roomcard != null)
                {
                    this.roomcard.doneendtime(mduongte, mcurtableturn, bets, totalbet, opencardnum,
                        numOpenCard, cmduses, containplayer,
                        bitmaskcontainallplayer,
                        mtienthang, mcardpointer, mturnnum, numEvent,
                        _levtgame);
                }
            }
        }

        /// <summary>
        /// Lieng pass: there are no open-card or bitmask fields, and both flag values carry an
        /// event list; zeros and nulls are passed for the missing values.
        /// </summary>
        void process_xulyboluot_lieng(Message message)
        {
            int i = 0;
            int isendTimeLine = myIO.readByte(message);
            Debug.Log("process_xulyboluot");
            if (isendTimeLine == 0)
            {
                int nusers = (int)myIO.readByte(message);
                int[] bets = new int[nusers];
                for (i = 0; i < nusers; i++)
                {
                    bets[i] = myIO.readShort(message);
                }
                int totalbet = (int)myIO.readShort(message);
                int[] containplayer = new int[nusers];
                for (i = 0; i < nusers; i++)
                {
                    containplayer[i] = (int)myIO.readByte(message);
                }

                long mtienthang = myIO.readLong(message);
                bool mduongte = myIO.readBoolean(message);
                int mcardpointer = myIO.readInt(message);
                int mturnnum = myIO.readInt(message);
                int mcurtableturn = myIO.readInt(message);
                int numEvent = myIO.readByte(message);
                List<EventCardGame> _levtgame = new List<EventCardGame>();
                while (true)
                {
                    byte gameeve = myIO.readByte(message);
                    if (gameeve == 0)
                    {
                        break;
                    }
                    Debug.Log("event Boluot lieng");
                    byte event_status = myIO.readByte(message);
                    byte event_value = myIO.readByte(message);
                    byte uicount = myIO.readByte(message);
                    if (uicount > 0)
                    {
                        EventCardGame gameEvent = new EventCardGame(event_status, event_value, nusers);
                        for (i = 0; i < uicount; i++)
                        {
                            byte player_stt_byte = myIO.readByte(message);
                            byte player_ui_stt = myIO.readByte(message);
                            byte player_xu_stt = myIO.readByte(message);
                            long player_valuse_long = myIO.readLong(message);
                            long player_total_long = myIO.readLong(message);
                            gameEvent.setStatus(player_stt_byte, player_ui_stt);
                            gameEvent.setValue(player_stt_byte, player_xu_stt);
                            gameEvent.setAmount(player_stt_byte, player_valuse_long);
                            gameEvent.setTotal(player_stt_byte, player_total_long);
                        }
                        _levtgame.Add(gameEvent);
                    }
                }
                Debug.Log("Boluot lieng");
                if (roomcardlieng != null)
                {
                    roomcardlieng.doneboluot(mduongte, mcurtableturn, bets, totalbet, 0,
                        0, containplayer, null,
                        mtienthang, mcardpointer, mturnnum, numEvent,
                        _levtgame);
                }
            }
            else if (isendTimeLine == 1)
            {
                int nusers = (int)myIO.readByte(message);
                int[] bets = new int[nusers];
                for (i = 0; i < nusers; i++)
                {
                    bets[i] = myIO.readShort(message);
                }
                int totalbet = (int)myIO.readShort(message);
                int[] containplayer = new int[nusers];
                for (i = 0; i < nusers; i++)
                {
                    containplayer[i] = (int)myIO.readByte(message);
                }
                long mtienthang = myIO.readLong(message);
                bool mduongte = myIO.readBoolean(message);
                int mcardpointer = myIO.readInt(message);
                int mturnnum = myIO.readInt(message);
                int mcurtableturn = myIO.readInt(message);
                int numEvent = myIO.readByte(message);

                List<EventCardGame> _levtgame = new List<EventCardGame>();
                while (true)
                {
                    byte gameeve = myIO.readByte(message);
                    if (gameeve == 0)
                    {
                        break;
                    }
                    byte event_status = myIO.readByte(message);
                    byte event_value = myIO.readByte(message);
                    byte uicount = myIO.readByte(message);
                    if (uicount > 0)
                    {
                        EventCardGame gameEvent = new EventCardGame(event_status, event_value, nusers);
                        for (i = 0; i < uicount; i++)
                        {
                            byte player_stt_byte = myIO.readByte(message);
                            byte player_ui_stt = myIO.readByte(message);
                            byte player_xu_stt = myIO.readByte(message);
                            long player_valuse_long = myIO.readLong(message);
                            long player_total_long = myIO.readLong(message);
                            gameEvent.setStatus(player_stt_byte, player_ui_stt);
                            gameEvent.setValue(player_stt_byte, player_xu_stt);
                            gameEvent.setAmount(player_stt_byte, player_valuse_long);
                            gameEvent.setTotal(player_stt_byte, player_total_long);
                        }
                        _levtgame.Add(gameEvent);
                    }
                }
                Debug.Log("Endtimeline");
                if (roomcardlieng != null)
                {
                    roomcardlieng.doneendtime(mduongte, mcurtableturn, bets, totalbet, 0,
                        0, null, containplayer,
                        null,
                        mtienthang, mcardpointer, mturnnum, numEvent,
                        _levtgame);
                }
            }
        }

        /// <summary>
        /// Card played. Case 0 has the same layout as the timeline-end pass, and case 1 carries an
        /// error code and message.
        /// </summary>
        void process_xulydanhxongbai(Message message)
        {
            int i = 0;
            int casecodedanhbai = myIO.readByte(message);
            if (casecodedanhbai == 0)
            {
                int nusersxdanhbai = (int)myIO.readByte(message);
                int[] betsdanhbai = new int[nusersxdanhbai];
                for (i = 0; i < nusersxdanhbai; i++)
                {
                    betsdanhbai[i] = myIO.readShort(message);
                }
                int totalbetdanhbai = (int)myIO.readShort(message);
                int opencardnumdanhbai = (int)myIO.readByte(message);
                int numOpenCarddanhbai = (int)myIO.readByte(message);
                int[] cmdusesdanhbai = new int[numOpenCarddanhbai * 2];
                for (i = 0; i < cmdusesdanhbai.Length; i++)
                {
                    cmdusesdanhbai[i] = myIO.readByte(message);
                }
                int[] containplayerdanhbai = new int[nusersxdanhbai];
                for (i = 0; i < nusersxdanhbai; i++)
                {
                    containplayerdanhbai[i] = (int)myIO.readByte(message);
                }
                bool[] bitmaskcontainallplayerdanhbai = new bool[nusersxdanhbai];
                for (i = 0; i < nusersxdanhbai; i++)
                {
                    bitmaskcontainallplayerdanhbai[i] = myIO.readBoolean(message);
                }
                long mtienthangdanhbai = myIO.readLong(message);
                bool mduongtedanhbai = myIO.readBoolean(message);
                int mcardpointerdanhbai = myIO.readInt(message);
                int mturnnumdanhbai = myIO.readInt(message);
                int mcurtableturndanhbai = myIO.readInt(message);
                int numEvent = myIO.readByte(message);
                List<EventCardGame> _levtgame = new List<EventCardGame>();
                while (true)
                {
                    byte gameeve = myIO.readByte(message);
                    if (gameeve == 0)
                    {
                        break;
                    }
                    byte event_status = myIO.readByte(message);
                    byte event_value = myIO.readByte(message);
                    byte uicount = myIO.readByte(message);
                    if (uicount > 0)
                    {
                        EventCardGame gameEvent = new EventCardGame(event_status, event_value, nusersxdanhbai);
                        for (i = 0; i < uicount; i++)
                        {
                            byte player_stt_byte = myIO.readByte(message);
                            byte player_ui_stt = myIO.readByte(message);
                            byte player_xu_stt = myIO.readByte(message);
                            long player_valuse_long = myIO.readLong(message);
                            long player_total_long = myIO.readLong(message);
                            gameEvent.setStatus(player_stt_byte, player_ui_stt);
                            gameEvent.setValue(player_stt_byte, player_xu_stt);
                            gameEvent.setAmount(player_stt_byte, player_valuse_long);
                            gameEvent.setTotal(player_stt_byte, player_total_long);
                        }
                        _levtgame.Add(gameEvent);
                    }
                }
                if (this.roomcard != null)
                {
                    this.roomcard.donedanhbai(mduongtedanhbai, mcurtableturndanhbai, betsdanhbai, totalbetdanhbai, opencardnumdanhbai,
                        numOpenCarddanhbai, cmdusesdanhbai,
                        containplayerdanhbai,
                        bitmaskcontainallplayerdanhbai,
                        mtienthangdanhbai, mcardpointerdanhbai, mturnnumdanhbai,
                        numEvent, _levtgame);
                }
            }
            else if (casecodedanhbai == 1)
            {
                int mcodeexception = myIO.readInt(message);
                string msg = myIO.readString(message);
                if (this.roomcard != null)
                {
                    this.roomcard.donedanhbaiexception(mcodeexception, msg);
                }
            }
        }

        /// <summary>
        /// Lieng counterpart with no open-card or bitmask fields but an extra long after the pot.
        /// That long is narrowed with (int), which in C#'s default unchecked context keeps only the
        /// low 32 bits, and is passed in the opencardnum slot.
        /// </summary>
        void process_xulydanhxongbai_lieng(Message message)
        {
            int i = 0;
            int casecodedanhbai = myIO.readByte(message);
            if (casecodedanhbai == 0)
            {
                int nusersxdanhbai = (int)myIO.readByte(message);
                int[] betsdanhbai = new int[nusersxdanhbai];
                for (i = 0; i < nusersxdanhbai; i++)
                {
                    betsdanhbai[i] = myIO.readShort(message);
                }
                int totalbetdanhbai = (int)myIO.readShort(message);
                int[] containplayerdanhbai = new int[nusersxdanhbai];
                for (i = 0; i < nusersxdanhbai; i++)
                {
                    containplayerdanhbai[i] = (int)myIO.readByte(message);
                }

                long mtienthangdanhbai = myIO.readLong(message);
                long mtientip = myIO.readLong(message);
                bool mduongtedanhbai = myIO.readBoolean(message);
                int mcardpointerdanhbai = myIO.readInt(message);
                int mturnnumdanhbai = myIO.readInt(message);
                int mcurtableturndanhbai = myIO.readInt(message);
                int numEvent = myIO.readByte(message);
                List<EventCardGame> _levtgame = new List<EventCardGame>();
                while (true)
                {
                    byte gameeve = myIO.readByte(message);
                    if (gameeve == 0)
                    {
                        break;
                    }
                    byte event_status = myIO.readByte(message);
                    byte event_value = myIO.readByte(message);
                    byte uicount = myIO.readByte(message);
                    if (uicount > 0)
                    {
                        EventCardGame gameEvent = new EventCardGame(event_status, event_value, nusersxdanhbai);
                        for (i = 0; i < uicount; i++)
                        {
                            byte player_stt_byte = myIO.readByte(message);
                            byte player_ui_stt = myIO.readByte(message);
                            byte player_xu_stt = myIO.readByte(message);
                            long player_valuse_long = myIO.readLong(message);
                            long player_total_long = myIO.readLong(message);
                            gameEvent.setStatus(player_stt_byte, player_ui_stt);
                            gameEvent.setValue(player_stt_byte, player_xu_stt);
                            gameEvent.setAmount(player_stt_byte, player_valuse_long);
                            gameEvent.setTotal(player_stt_byte, player_total_long);
                        }
                        _levtgame.Add(gameEvent);
                    }
                }
                if (roomcardlieng != null)
                {
                    roomcardlieng.donedanhbai(mduongtedanhbai, mcurtableturndanhbai, betsdanhbai, totalbetdanhbai, (int)mtientip,
                        0, null,
                        containplayerdanhbai,
                        null,
                        mtienthangdanhbai, mcardpointerdanhbai, mturnnumdanhbai,
                        numEvent, _levtgame);
                }
            }
            else if (casecodedanhbai == 1)
            {
                int mcodeexception = myIO.readInt(message);
                string msg = myIO.readString(message);
                if (roomcardlieng != null)
                {
                    roomcardlieng.donedanhbaiexception(mcodeexception, msg);
                }
            }
        }

        /// <summary>
        /// Lock change: a table id int and the new lock byte, forwarded unchanged.
        /// </summary>
        void process_xulykhoabanxong(Message message)
        {
            int mcardid = myIO.readInt(message);
            byte lockvalue = myIO.readByte(message);
            if (this.roomcard != null)
            {
                this.roomcard.donelocktable(mcardid, lockvalue);
            }
        }

        void process_xulykhoabanxong_lieng(Message message)
        {
            int mcardid = myIO.readInt(message);
            byte lockvalue = myIO.readByte(message);
            if (roomcardlieng != null)
            {
                roomcardlieng.donelocktable(mcardid, lockvalue);
            }
        }

        /// <summary>
        /// Card-table chat, with the same layout and listener as processMessage_chatgameplay.
        /// </summary>
        void process_dulieuchat(Message message)
        {
            int mid = myIO.readInt(message);
            string mname = myIO.readString(message);
            string mmessage = myIO.readString(message);
            if (chat != null)
            {
                chat.getmessagechat(mid, mname, mmessage);
            }
        }

        void process_dulieuchat_lieng(Message message)
        {
            int mid = myIO.readInt(message);
            string mname = myIO.readString(message);
            string mmessage = myIO.readString(message);
            if (chat != null)
            {
                chat.getmessagechat(mid, mname, mmessage);
            }
        }

        /// <summary>
        /// Invite candidates as one raw string, delivered to the same listener as the ball-game
        /// list.
        /// </summary>
        void proces_dulieuinviteplay(Message message)
        {
            string mdataplayer = myIO.readString(message);
            if (danhsachplayerngoaiphongcho != null)
            {
                danhsachplayerngoaiphongcho.donelaydanhsach(mdataplayer);
            }
        }

        void proces_dulieuinviteplay_lieng(Message message)
        {
            string mdataplayer = myIO.readString(message);
            if (danhsachplayerngoaiphongcho != null)
            {
                danhsachplayerngoaiphongcho.donelaydanhsach(mdataplayer);
            }
        }

        /// <summary>
        /// State of a card table not yet playing. With the countdown flag above zero, the time and
        /// a master id follow, and that id replaces the first. The status, countdown, master and
        /// lock are stored before the listener sees the status.
        /// </summary>
        void process_dulieubanchuachoi(Message message)
        {
            int masterid = myIO.readInt(message);
            int mkhoatable = myIO.readByte(message);
            int tstatus = myIO.readByte(message);
            int iscountdown = myIO.readByte(message);
            int mtime = -1;
            ShareNetWork.player.tablecard.Iscountdown = false;
            if (iscountdown > 0)
            {
                mtime = myIO.readInt(message);
                masterid = myIO.readInt(message);
                ShareNetWork.player.tablecard.Iscountdown = true;
            }
            ShareNetWork.player.tablecard.Tablestatus = tstatus;
            ShareNetWork.player.tablecard.Timeremaincountdown = mtime;
            ShareNetWork.player.tablecard.Usermasterid = masterid;
            ShareNetWork.player.tablecard.Locktable = mkhoatable;
            if (this.roomcard != null)
            {
                this.roomcard.donedulieuban(tstatus);
            }
        }

        void process_dulieubanchuachoi_lieng(Message message)
        {
            int masterid = myIO.readInt(message);
            int mkhoatable = myIO.readByte(message);
            int tstatus = myIO.readByte(message);
            int iscountdown = myIO.readByte(message);
            int mtime = -1;
            ShareNetWork.player.tablecardlieng.Iscountdown = false;
            if (iscountdown > 0)
            {
                mtime = myIO.readInt(message);
                masterid = myIO.readInt(message);
                ShareNetWork.player.tablecardlieng.Iscountdown = true;
            }
            ShareNetWork.player.tablecardlieng.Tablestatus = tstatus;
            ShareNetWork.player.tablecardlieng.Timeremaincountdown = mtime;
            ShareNetWork.player.tablecardlieng.Usermasterid = masterid;
            ShareNetWork.player.tablecardlieng.Locktable = mkhoatable;
            if (roomcardlieng != null)
            {
                roomcardlieng.donedulieuban(tstatus);
            }
        }

        /// <summary>
        /// Variant of process_dulieubanchuachoi without the lock byte, so the read order is master
        /// id, status, countdown flag; Locktable is left unchanged.
        /// </summary>
        void process_dulieubanchuachoimoi(Message message)
        {
            int masterid = myIO.readInt(message);
            int tstatus = myIO.readByte(message);
            int iscountdown = myIO.readByte(message);
            int mtime = -1;
            ShareNetWork.player.tablecard.Iscountdown = false;
            if (iscountdown > 0)
            {
                mtime = myIO.readInt(message);
                masterid = myIO.readInt(message);
                ShareNetWork.player.tablecard.Iscountdown = true;
            }
            ShareNetWork.player.tablecard.Tablestatus = tstatus;
            ShareNetWork.player.tablecard.Timeremaincountdown = mtime;
            ShareNetWork.player.tablecard.Usermasterid = masterid;
            if (this.roomcard != null)
            {
                this.roomcard.donedulieuban(tstatus);
            }
        }

        /// <summary>
        /// Leave results. Cases 0 and 5 mean the local user left, case 1 another player left, and
        /// any other value carries an error text.
        /// </summary>
        void process_capnhatroiban(Message message)
        {
            int mmcase = myIO.readByte(message);
            int mcid = -1;
            int mbid = -1;
            int npid = -1;
            string mstr = string.Empty;
            int mmc = -1;
            if (mmcase == 0)
            {
                mcid = myIO.readInt(message);
                mbid = myIO.readByte(message);
                npid = myIO.readByte(message);


                // The listener runs before gamecardid and tablecardid are reset to -1, so it can
                // still read the old ids from the player.
                if (this.roomcard != null)
                {
                    this.roomcard.donemeroiban(mcid, mbid, npid, true, mstr);
                }
                ShareNetWork.player.gamecardid = -1;
                ShareNetWork.player.tablecardid = -1;
            }
            else if (mmcase == 1)
            {
                mcid = myIO.readInt(message);
                mbid = myIO.readByte(message);
                npid = myIO.readByte(message);
                mmc = myIO.readInt(message);
                // The cleared seat is indexed by the second value read, mbid; its player is
                // blanked in place to id 0 and avatar ava_1, and the master id is replaced.
                if (ShareNetWork.player.tablecard != null)
                {
                    ShareNetWork.player.tablecard.playerontable[mbid].player.
                        setPlayerInfo(0, string.Empty, string.Empty, 0, 0, 0, 0, "ava_1");
                    ShareNetWork.player.tablecard.Usermasterid = mmc;
                }

                if (this.roomcard != null)
                {
                    this.roomcard.doneroiban(mcid, mbid, npid);
                }
            }
            else if (mmcase == 5)
            {
                mcid = myIO.readInt(message);
                mbid = myIO.readByte(message);
                npid = myIO.readByte(message);


                if (this.roomcard != null)
                {
                    this.roomcard.donemeroiban(mcid, mbid, npid, true, mstr);
                }
                ShareNetWork.player.gamecardid = -1;
                ShareNetWork.player.tablecardid = -1;
            }
            else
            {
                mstr = myIO.readString(message);
                if (this.roomcard != null)
                {
                    this.roomcard.doneexception(mstr);
                }
            }
        }

        void process_capnhatroiban_lieng(Message message)
        {
            int mmcase = myIO.readByte(message);
            int mcid = -1;
            int mbid = -1;
            int npid = -1;
            string mstr = string.Empty;
            int mmc = -1;
            if (mmcase == 0)
            {
                mcid = myIO.readInt(message);
                mbid = myIO.readByte(message);
                npid = myIO.readByte(message);


                if (roomcardlieng != null)
                {
                    roomcardlieng.donemeroiban(mcid, mbid, npid, true, mstr);
                }
                ShareNetWork.player.gamecardid = -1;
                ShareNetWork.player.tablecardid = -1;
            }
            else if (mmcase == 1)
            {
                mcid = myIO.readInt(message);
                mbid = myIO.readByte(message);
                npid = myIO.readByte(message);
                mmc = myIO.readInt(message);
                if (ShareNetWork.player.tablecardlieng != null)
                {
                    ShareNetWork.player.tablecardlieng.playerontable[mbid].player.
                        setPlayerInfo(0, string.Empty, string.Empty, 0, 0, 0, 0, "ava_1");
                    ShareNetWork.player.tablecardlieng.Usermasterid = mmc;
                }

                if (roomcardlieng != null)
                {
                    roomcardlieng.doneroiban(mcid, mbid, npid);
                }
            }
            else if (mmcase == 5)
            {
                mcid = myIO.readInt(message);
                mbid = myIO.readByte(message);
                npid = myIO.readByte(message);


                if (roomcardlieng != null)
                {
                    roomcardlieng.donemeroiban(mcid, mbid, npid, true, mstr);
                }
                ShareNetWork.player.gamecardid = -1;
                ShareNetWork.player.tablecardid = -1;
            }
            else
            {
                mstr = myIO.readString(message);
                if (roomcardlieng != null)
                {
                    roomcardlieng.doneexception(mstr);
                }
            }
        }

        /// <summary>
        /// Countdown on a card table: case 0 starts it, with time and master present only when the
        /// flag byte is above zero; case 1 stops it, reading a status int and passing fixed 0 and
        /// -1 for the other two arguments.
        /// </summary>
        void process_countdown(Message message)
        {
            byte mcase = myIO.readByte(message);
            if (mcase == 0)
            {
                int ll = myIO.readByte(message);
                int timeremain = -1;
                int umaster = 0;
                if (ll > 0)
                {
                    timeremain = myIO.readInt(message);
                    umaster = myIO.readInt(message);
                }
                if (this.roomcard != null)
                {
                    this.roomcard.donecountdownstart(ll, timeremain, umaster);
                }
            }
            else if (mcase == 1)
            {
                int uu = 0;
                int ttime = -1;
                int mtrangthai = myIO.readInt(message);
               
                if (this.roomcard != null)
                {
                    this.roomcard.donecountdownstop(uu, ttime, mtrangthai);
                }
            }
        }

        void process_countdown_lieng(Message message)
        {
            byte mcase = myIO.readByte(message);
            if (mcase == 0)
            {
                int ll = myIO.readByte(message);
                int timeremain = -1;
                int umaster = 0;
                if (ll > 0)
                {
                    timeremain = myIO.readInt(message);
                    umaster = myIO.readInt(message);
                }
                if (roomcardlieng != null)
                {
                    roomcardlieng.donecountdownstart(ll, timeremain, umaster);
                }
            }
            else if (mcase == 1)
            {
                int uu = 0;
                int ttime = -1;
                int mtrangthai = myIO.readInt(message);
                
                if (roomcardlieng != null)
                {
                    roomcardlieng.donecountdownstop(uu, ttime, mtrangthai);
                }
            }
        }

        /// <summary>
        /// Card game start. Ping is taken first; since it does not read from the message, the order
        /// makes no difference to the stream. A long run of header fields, seat ids with statuses
        /// and optional events follows.
        /// </summary>
        void process_startgame(Message message)
        {
            int lcase = myIO.readByte(message);
            if (lcase == 0)
            {
                int pingtime = 0;
                try
                {
                    pingtime = (int)(message.getpingtime() / 1000.0);
                }
                catch (Exception)
                {
                }

                int mbattu = myIO.readInt(message);
                int mc = myIO.readByte(message);
                int mduong = myIO.readByte(message);
                int mxx = myIO.readByte(message);
                int tpem = myIO.readByte(message);
                long mtt = myIO.readLong(message);
                int msou = myIO.readByte(message);
                byte[] arrbai = myIO.readBytes(message);
                byte[] vitribai = myIO.readBytes(message);
                byte[] p4 = myIO.readBytes(message);
                int mFirsCard = myIO.readByte(message);
                bool mm3bich = myIO.readBoolean(message);
                int mcurblock = myIO.readByte(message);
                int preturn = myIO.readInt(message);
                int curreturn = myIO.readInt(message);
                // tpem sizes the seat arrays; each seat sends a user id int followed by a status
                // byte.
                int[] sUsers = new int[tpem];
                int[] sUsersStatus = new int[tpem];
                for (int i = 0; i < tpem; i++)
                {
                    sUsers[i] = myIO.readInt(message);
                    sUsersStatus[i] = myIO.readByte(message);
                }
                bool isfirstround = myIO.readBoolean(message);
                // Two counts follow: the first decides whether an event list is present at all,
                // and the second is what the listener receives as the count.
                int numEvent = myIO.readByte(message);
                int numEvent2 = myIO.readByte(message);
                List<EventCardGame> _levtgame = new List<EventCardGame>();
                if (numEvent > 0)
                {
                    while (true)
                    {
                        byte gameeve = myIO.readByte(message);
                        if (gameeve == 0)
                        {
                            break;
                        }
                        byte event_status = myIO.readByte(message);
                        byte event_value = myIO.readByte(message);
                        byte uicount = myIO.readByte(message);
                        if (uicount > 0)
                        {
                            EventCardGame gameEvent = new EventCardGame(event_status, event_value, tpem);
                            for (int i = 0; i < uicount; i++)
                            {
                                byte player_stt_byte = myIO.readByte(message);
                                byte player_ui_stt = myIO.readByte(message);
                                byte player_xu_stt = myIO.readByte(message);
                                long player_valuse_long = myIO.readLong(message);
                                long player_total_long = myIO.readLong(message);
                                gameEvent.setStatus(player_stt_byte, player_ui_stt);
                                gameEvent.setValue(player_stt_byte, player_xu_stt);
                                gameEvent.setAmount(player_stt_byte, player_valuse_long);
                                gameEvent.setTotal(player_stt_byte, player_total_long);
                            }
                            _levtgame.Add(gameEvent);
                        }
                    }
                }


                if (this.roomcard != null)
                {
                    this.roomcard.donedulieubanstart(mbattu, numEvent2, mc, mduong, mxx, tpem, mtt, msou, arrbai, vitribai,
                        p4, mFirsCard, preturn, curreturn,
                        sUsers, sUsersStatus, mcurblock, mm3bich,
                        isfirstround, _levtgame);

                }
            }
        }

        /// <summary>
        /// Lieng start: no current-block byte, first-round flag or second count in this layout, so
        /// -1 and false are passed for them, and the event list is read without checking the count.
        /// </summary>
        void process_startgame_lieng(Message message)
        {
            int lcase = myIO.readByte(message);
            if (lcase == 0)
            {
                int mbattu = myIO.readInt(message);
                int mc = myIO.readByte(message);
                int mduong = myIO.readByte(message);
                int mxx = myIO.readByte(message);
                int tpem = myIO.readByte(message);
                long mtt = myIO.readLong(message);
                int msou = myIO.readByte(message);
                byte[] arrbai = myIO.readBytes(message);
                byte[] vitribai = myIO.readBytes(message);
                byte[] p4 = myIO.readBytes(message);
                int mFirsCard = myIO.readByte(message);
                bool mm3bich = myIO.readBoolean(message);
                int mcurblock = -1;
                int preturn = myIO.readInt(message);
                int curreturn = myIO.readInt(message);
                int[] sUsers = new int[tpem];
                int[] sUsersStatus = new int[tpem];
                for (int i = 0; i < tpem; i++)
                {
                    sUsers[i] = myIO.readInt(message);
                    sUsersStatus[i] = myIO.readByte(message);
                }
                bool isfirstround = false;
                int numEvent = myIO.readByte(message);
                List<EventCardGame> _levtgame = new List<EventCardGame>();
                while (true)
                {
                    byte gameeve = myIO.readByte(message);
                    if (gameeve == 0)
                    {
                        break;
                    }
                    byte event_status = myIO.readByte(message);
                    byte event_value = myIO.readByte(message);
                    byte uicount = myIO.readByte(message);
                    if (uicount > 0)
                    {
                        EventCardGame gameEvent = new EventCardGame(event_status, event_value, tpem);
                        for (int i = 0; i < uicount; i++)
                        {
                            byte player_stt_byte = myIO.readByte(message);
                            byte player_ui_stt = myIO.readByte(message);
                            byte player_xu_stt = myIO.readByte(message);
                            long player_valuse_long = myIO.readLong(message);
                            long player_total_long = myIO.readLong(message);
                            gameEvent.setStatus(player_stt_byte, player_ui_stt);
                            gameEvent.setValue(player_stt_byte, player_xu_stt);
                            gameEvent.setAmount(player_stt_byte, player_valuse_long);
                            gameEvent.setTotal(player_stt_byte, player_total_long);
                        }
                        _levtgame.Add(gameEvent);
                    }
                }
                if (roomcardlieng != null)
                {
                    roomcardlieng.donedulieubanstart(mbattu, numEvent, mc, mduong, mxx, tpem, mtt, msou, arrbai, vitribai,
                    p4, mFirsCard, preturn, curreturn,
                    sUsers, sUsersStatus, mcurblock, mm3bich,
                    isfirstround, _levtgame);
                }
            }
        }

        /// <summary>
        /// Rejoin to a card game in progress. All fields are read even if no table exists, then
        /// copied into ShareNetWork.player.tablecard and startcardgamerecon is set.
        /// </summary>
        void process_startgame_tableclose(Message message)
        {
            int lcase = myIO.readByte(message);
            if (lcase == 0)
            {
                int mxtimeline = myIO.readInt(message);
                int mturnnum = myIO.readInt(message);
                int mtablestatus = myIO.readByte(message);
                int mduong = myIO.readByte(message);
                int mFirsCard = myIO.readByte(message);
                int mxx = myIO.readByte(message);
                int tpem = myIO.readByte(message);
                long mtt = myIO.readLong(message);
                int msou = myIO.readByte(message);
                byte[] arrbai = myIO.readBytes(message);
                byte[] vitribai = myIO.readBytes(message);
                byte[] p4 = myIO.readBytes(message);
                int mFirsCard1 = myIO.readByte(message);
                bool isfirstround = myIO.readBoolean(message);
                int mturn1 = myIO.readInt(message);
                int mturn2 = myIO.readInt(message);
                int[] susers = new int[tpem];
                int[] susersstatus = new int[tpem];
                // Open-card effects come in pairs of bytes, so a count of 2 means four bytes; with
                // a count of 0 the array stays null.
                int numCardOpenEffectInRound = myIO.readByte(message);
                int[] arrCardOpenEffectInRound = null;
                if (numCardOpenEffectInRound > 0)
                {
                    arrCardOpenEffectInRound = new int[2 * numCardOpenEffectInRound];
                    for (int i = 0; i < arrCardOpenEffectInRound.Length; i++)
                    {
                        arrCardOpenEffectInRound[i] = myIO.readByte(message);
                    }
                }
                for (int i = 0; i < tpem; i++)
                {
                    susers[i] = myIO.readInt(message);
                    susersstatus[i] = myIO.readByte(message);
                }
                bool mmpush3 = myIO.readBoolean(message);
                int numEvent = myIO.readByte(message);
                List<EventCardGame> _levtgame = new List<EventCardGame>();
                if (numEvent > 0)
                {
                    while (true)
                    {
                        byte gameeve = myIO.readByte(message);
                        if (gameeve == 0)
                        {
                            break;
                        }
                        byte event_status = myIO.readByte(message);
                        byte event_value = myIO.readByte(message);
                        byte uicount = myIO.readByte(message);
                        if (uicount > 0)
                        {
                            EventCardGame gameEvent = new EventCardGame(event_status, event_value, tpem);
                            for (int i = 0; i < uicount; i++)
                            {
                                byte player_stt_byte = myIO.readByte(message);
                                byte player_ui_stt = myIO.readByte(message);
                                byte player_xu_stt = myIO.readByte(message);
                                long player_valuse_long = myIO.readLong(message);
                                long player_total_long = myIO.readLong(message);
                                gameEvent.setStatus(player_stt_byte, player_ui_stt);
                                gameEvent.setValue(player_stt_byte, player_xu_stt);
                                gameEvent.setAmount(player_stt_byte, player_valuse_long);
                                gameEvent.setTotal(player_stt_byte, player_total_long);
                            }
                            _levtgame.Add(gameEvent);
                        }
                    }
                }

                int pingtime = 0;
                try
                {
                    pingtime = (int)(message.getpingtime() / 1000.0);
                }
                catch (Exception)
                {
                }
                Debug.Log("Du lieu bai recon");
                // Without a tablecard the decoded data is discarded and startcardgamerecon is left
                // unchanged.
                TableCard tb = ShareNetWork.player.tablecard;
                if (tb != null)
                {


                    tb.Xtimeline = mxtimeline;
                    // Xdelaytimeline receives the ping in whole seconds, so the table can offset
                    // its timeline by the delivery delay.
                    tb.Xdelaytimeline = pingtime;
                    tb.Turnnum = mturnnum;
                    tb.Tablestatus = mtablestatus;
                    tb.Totalmaxcard = mFirsCard;
                    tb.Maxcardplayer = mxx;
                    tb.Songuoichoimax = tpem;
                    tb.Tienthang = mtt;
                    tb.Cardpointer = msou;
                    tb.Scards = arrbai;
                    tb.Scardsposition = vitribai;
                    tb.Splayer = p4;
                    tb.Sfirstpoker = mFirsCard1;
                    tb.Preturn = mturn1;
                    tb.Curturn = mturn2;
                    tb.SUsers = susers;
                    tb.SuStatuses = susersstatus;
                    tb.Isfirstround = isfirstround;
                    tb.Dealcard = mduong;
                    tb.Muspush3bich = mmpush3;
                    tb.CardOpenEffectInRound = numCardOpenEffectInRound;
                    tb.ArrCardOpenEffectInRound = arrCardOpenEffectInRound;
                    // Events are handed to the table one by one and the local list is then
                    // cleared; the table keeps its own references to the event objects.
                    for (int i = 0; i < _levtgame.Count; i++)
                    {
                        tb.AddEventGame(_levtgame[i]);
                    }
                    _levtgame.Clear();
                    ShareNetWork.player.startcardgamerecon = 1;
                }
            }
        }

        /// <summary>
        /// Lieng rejoin: each seat also carries an action byte and a total bet long, but there are
        /// no open-card effects and no push flag.
        /// </summary>
        void process_startgame_tableclose_lieng(Message message)
        {
            int lcase = myIO.readByte(message);
            if (lcase == 0)
            {
                int mxtimeline = myIO.readInt(message);
                int mturnnum = myIO.readInt(message);
                int mtablestatus = myIO.readByte(message);
                int mduong = myIO.readByte(message);
                int mFirsCard = myIO.readByte(message);
                int mxx = myIO.readByte(message);
                int tpem = myIO.readByte(message);
                long mtt = myIO.readLong(message);
                int msou = myIO.readByte(message);
                byte[] arrbai = myIO.readBytes(message);
                byte[] vitribai = myIO.readBytes(message);
                byte[] p4 = myIO.readBytes(message);
                int mFirsCard1 = myIO.readByte(message);
                bool isfirstround = myIO.readBoolean(message);
                int mturn1 = myIO.readInt(message);
                int mturn2 = myIO.readInt(message);
                int[] susers = new int[tpem];
                int[] susersstatus = new int[tpem];

                int[] cmdusers = new int[tpem];
                long[] betstotal = new long[tpem];

                for (int i = 0; i < tpem; i++)
                {
                    susers[i] = myIO.readInt(message);
                    susersstatus[i] = myIO.readByte(message);
                    cmdusers[i] = myIO.readByte(message);
                    betstotal[i] = myIO.readLong(message);
                }

                int numEvent = myIO.readByte(message);
                List<EventCardGame> _levtgame = new List<EventCardGame>();
                if (numEvent > 0)
                {
                    while (true)
                    {
                        byte gameeve = myIO.readByte(message);
                        if (gameeve == 0)
                        {
                            break;
                        }

                        byte event_status = myIO.readByte(message);
                        byte event_value = myIO.readByte(message);
                        byte uicount = myIO.readByte(message);
                        if (uicount > 0)
                        {
                            EventCardGame gameEvent = new EventCardGame(event_status, event_value, tpem);
                            for (int i = 0; i < uicount; i++)
                            {
                                byte player_stt_byte = myIO.readByte(message);
                                byte player_ui_stt = myIO.readByte(message);
                                byte player_xu_stt = myIO.readByte(message);
                                long player_valuse_long = myIO.readLong(message);
                                long player_total_long = myIO.readLong(message);
                                gameEvent.setStatus(player_stt_byte, player_ui_stt);
                                gameEvent.setValue(player_stt_byte, player_xu_stt);
                                gameEvent.setAmount(player_stt_byte, player_valuse_long);
                                gameEvent.setTotal(player_stt_byte, player_total_long);
                            }
                            _levtgame.Add(gameEvent);
                        }
                    }
                }

                int pingtime = 0;
                try
                {
                    pingtime = (int)(message.getpingtime() / 1000.0);
                }
                catch (Exception)
                {
                }
                Debug.Log("Du lieu bai recon");
                TableCard tb = ShareNetWork.player.tablecardlieng;
                if (tb != null)
                {
                    tb.Xtimeline = mxtimeline;
                    tb.Xdelaytimeline = pingtime;
                    tb.Turnnum = mturnnum;
                    tb.Tablestatus = mtablestatus;
                    tb.Totalmaxcard = mFirsCard;
                    tb.Maxcardplayer = mxx;
                    tb.Songuoichoimax = tpem;
                    tb.Tienthang = mtt;
                    tb.Cardpointer = msou;
                    tb.Scards = arrbai;
                    tb.Scardsposition = vitribai;
                    tb.Splayer = p4;
                    tb.Sfirstpoker = mFirsCard1;
                    tb.Preturn = mturn1;
                    tb.Curturn = mturn2;
                    tb.SUsers = susers;
                    tb.SuStatuses = susersstatus;
                    tb.Cmduses = cmdusers;
                    tb.Totalusesbet = betstotal;
                    tb.Isfirstround = isfirstround;
                    tb.Dealcard = mduong;
                    for (int i = 0; i < _levtgame.Count; i++)
                    {
                        tb.AddEventGame(_levtgame[i]);
                    }
                    _levtgame.Clear();
                    ShareNetWork.player.startcardgamerecon = 1;
                }
            }
        }
        
        //Xu Ly Tournament Request
        private void processMessage_reponse_tournamentreg(Message message)
        {
            // Only code 0, a successful registration, and code 3, an error, are handled; other
            // codes read nothing further.
            byte codeid = myIO.readByte(message);
            Debug.Log("Nhận được goi 38 về id=" + codeid);
            
            if (codeid == 0) //Dang ky thanh cong
            {
                int uid = myIO.readInt(message);
                long money = myIO.readLong(message);
                int place = myIO.readByte(message);
                string messagereceive = myIO.readString(message);

                // The new balance is stored first, so both the menu and game-screen money displays
                // read it before the tournament listener runs.
                ShareNetWork.player.money = money;
                if (moneyslotmenu != null) //update money tren menu
                {
                    moneyslotmenu.updatemoney();
                }
                if (updatemoney != null)
                {
                    updatemoney.updatemoney(ShareNetWork.player.userid, ShareNetWork.player.money);
                }

                if (tournamentreg != null)
                {
                    tournamentreg.donetournamentreg(uid, money, place, messagereceive);
                }
                
            }
            else if (codeid == 3)
            {
                string messagerr = myIO.readString(message);
                if (tournamentreg != null)
                {
                    tournamentreg.exceptiontournamentreg(messagerr);
                }
            }
        }

        private void processMessage_reponse_lotterybet(Message message)
        {
            // Codes 2, 1 and 0 share one layout (int, long, byte, string) and differ only in which
            // listener method receives the result; code 3 is an error.
            byte codeid = myIO.readByte(message);
            Debug.Log("Nhận được goi 39 về id=" + codeid);
            
            if (codeid == 2) //Dang ky so
            {
                int uid = myIO.readInt(message);
                long money = myIO.readLong(message);
                int place = myIO.readByte(message);
                string messagereceive = myIO.readString(message);
                
                ShareNetWork.player.money = money;
                if (moneyslotmenu != null) //update money tren menu
                {
                    moneyslotmenu.updatemoney();
                }
                if (updatemoney != null)
                {
                    updatemoney.updatemoney(ShareNetWork.player.userid, ShareNetWork.player.money);
                }

                if (lotterybet != null)
                {
                    lotterybet.donelotterybet(uid, money, place, messagereceive);
                }

            }
            else if (codeid == 1)
            {
                int uid    = myIO.readInt(message);
                long money = myIO.readLong(message);
                int place  = myIO.readByte(message);
                string messagereceive = myIO.readString(message);
                
                ShareNetWork.player.money = money;
                if(moneyslotmenu != null) //update money tren menu
                {
                    moneyslotmenu.updatemoney();
                }
                if (updatemoney != null)
                {
                    updatemoney.updatemoney(ShareNetWork.player.userid, ShareNetWork.player.money);
                }

                if (lotterybet != null)
                {
                    lotterybet.donelotterysoccer(uid, money, place, messagereceive);
                }
            }

            else if(codeid == 0)
            {
                int uid = myIO.readInt(message);
                long money = myIO.readLong(message);
                int place= myIO.readByte(message);
                string messagereceive = myIO.readString(message);


                ShareNetWork.player.money = money;
                if (moneyslotmenu != null) //update money tren menu
                {
                    moneyslotmenu.updatemoney();
                }
                if (updatemoney != null)
                {
                    updatemoney.updatemoney(ShareNetWork.player.userid, ShareNetWork.player.money);
                }

                if (lotterybet != null)
                {
                    lotterybet.donelotterybida(uid, money, place, messagereceive);
                }

            }
            
            else if (codeid == 3)
            {
                string messagerr = myIO.readString(message);
                if (lotterybet != null)
                {
                    lotterybet.exceptionlotterybet(messagerr);
                }
            }
        }

        private void processMessage_reponse_pullslot(Message message)
        {
            
            // Slot poker: codes 0 and 1 share one result layout, 2 is a jackpot value, and 3 and 4
            // are texts sent to the same exception callback.
            byte codeid = myIO.readByte(message);
            Debug.Log("Nhận được goi 40 về id=" + codeid);

            if (codeid == 0) //Chi thuong nhu binh thuong
            {
                // Five reel results arrive as single bytes after the jackpot long.
                int[] resultslotpoker = new int[5];
                long jackpot    = myIO.readLong(message);

                for (int i = 0; i < resultslotpoker.Length; i++)
                {
                    resultslotpoker[i] = myIO.readByte(message);
                }
                long totalprize = myIO.readLong(message);
                long money      = myIO.readLong(message);
                int chipuse     = myIO.readByte(message);
                int chipid      = myIO.readByte(message);
                int jackpotid   = myIO.readByte(message);
                string message2 = myIO.readString(message);
                
                // The chip id decides which balance the returned amount replaces: 0 money, 1
                // jewel, and any other value changes neither. updatemoney still receives the money
                // field, even when jewel was the one updated.
                if (chipid==0)
                {
                    ShareNetWork.player.money = money;
                }
                else if (chipid==1)
                {
                    ShareNetWork.player.jewel = money;
                }
                if(updatemoney != null)
                {
                    updatemoney.updatemoney(ShareNetWork.player.userid, ShareNetWork.player.money);
                }
                if(moneyslotmenu != null)
                {
                    moneyslotmenu.updatemoney();
                }
                
                if (slotpoker != null)
                {
                    slotpoker.donepullslotpoker(jackpot, resultslotpoker, totalprize, money,chipuse, chipid, jackpotid, message2);
                }

            }
            else if (codeid == 1) //Chi thuong cho jackpot
            {
                int[] resultslotpoker = new int[5];
                long jackpot = myIO.readLong(message);

                for (int i = 0; i < resultslotpoker.Length; i++)
                {
                    resultslotpoker[i] = myIO.readByte(message);
                }
                long totalprize = myIO.readLong(message);
                long money      = myIO.readLong(message);
                
                int chipuse     = myIO.readByte(message);
                int chipid      = myIO.readByte(message);
                int jackpotid   = myIO.readByte(message);
                string message2 = myIO.readString(message);

                
                if (chipid == 0)
                {
                    ShareNetWork.player.money = money;
                }
                else if (chipid == 1)
                {
                    ShareNetWork.player.jewel = money;
                }
                if (moneyslotmenu != null)
                {
                    moneyslotmenu.updatemoney();
                }
                if (updatemoney != null)
                {
                    updatemoney.updatemoney(ShareNetWork.player.userid, ShareNetWork.player.money);
                }


                if (slotpoker != null)
                {
                    slotpoker.donepullslotpoker(jackpot, resultslotpoker, totalprize, money, chipuse, chipid, jackpotid, message2);
                }

            }
            else if (codeid == 2)
            {
                int typemoney = myIO.readByte(message);
                int jackpotid = myIO.readByte(message);

                long jackpot = myIO.readLong(message);

                if (slotpoker != null)
                {
                    slotpoker.donegetjackpotslotpoker(jackpot, typemoney, jackpotid);
                }
            }

            else if (codeid == 3) //Khong du tien
            {
                string msg3 = myIO.readString(message);
                if (slotpoker != null)
                {
                    slotpoker.exceptionpullslotpoker(msg3);
                }
            }
            else if (codeid == 4) //Donate
            {
                string messa = myIO.readString(message);
                if (slotpoker != null)
                {
                    slotpoker.exceptionpullslotpoker(messa);
                }
            }
        }
        
        private void processMessage_reponse_pull777(Message message)
        {
            
            // 777 slot: twenty reel bytes and nine slot bytes follow the jackpot; otherwise the
            // layout and balance handling match the slot poker.
            byte codeid = myIO.readByte(message);
            Debug.Log("Nhận được goi 41 về id=" + codeid);

            if (codeid == 0) //Chi thuong nhu binh thuong
            {
                int[] resultreel = new int[20];
                int[] resultslot = new int[9];

                long jackpot     = myIO.readLong(message);

                for (int i = 0; i < resultreel.Length; i++)
                {
                    resultreel[i] = myIO.readByte(message);
                }
                for (int i = 0; i < resultslot.Length; i++)
                {
                    resultslot[i] = myIO.readByte(message);
                }
                long totalprize = myIO.readLong(message);
                long money      = myIO.readLong(message);
                int chipuse     = myIO.readByte(message);
                int chipid      = myIO.readByte(message);
                int numreel     = myIO.readInt(message);
                string message2 = myIO.readString(message);

                if (chipid == 0)
                {
                    ShareNetWork.player.money = money;
                }
                else if (chipid == 1)
                {
                    ShareNetWork.player.jewel = money;
                }
                if(moneyslotmenu != null)
                {
                    moneyslotmenu.updatemoney();
                }
                if (updatemoney != null)
                {
                    updatemoney.updatemoney(ShareNetWork.player.userid, ShareNetWork.player.money);
                }
                if (slot777 != null)
                {
                    // A listener exception here is logged by message and stops at this catch, so
                    // it never reaches processMessage's handler.
                    try
                    {
                        slot777.donepullslot777(jackpot, resultreel, resultslot, totalprize, money, chipuse, chipid, numreel, message2);
                    }
                    catch (Exception ex)
                    {
                        Debug.Log(ex.Message);
                    }
                }

            }
            else if (codeid == 1) //Chi thuong cho jackpot
            {
                int[] resultreel = new int[20];
                int[] resultslot = new int[9];
                
                long jackpot = myIO.readLong(message);

                for (int i = 0; i < resultreel.Length; i++)
                {
                    resultreel[i] = myIO.readByte(message);
                }
                for (int i = 0; i < resultslot.Length; i++)
                {
                    resultslot[i] = myIO.readByte(message);
                }
                long totalprize = myIO.readLong(message);
                long money = myIO.readLong(message);
                int chipuse     = myIO.readByte(message);
                int chipid      = myIO.readByte(message);
                int numreel     = myIO.readInt(message);
                string message2 = myIO.readString(message);


                if (chipid == 0)
                {
                    ShareNetWork.player.money = money;
                }
                else if (chipid == 1)
                {
                    ShareNetWork.player.jewel = money;
                }
                if (moneyslotmenu != null)
                {
                    moneyslotmenu.updatemoney();
                }
                if (updatemoney != null)
                {
                    updatemoney.updatemoney(ShareNetWork.player.userid, ShareNetWork.player.money);
                }
                if (slot777 != null)
                {
                    slot777.donepullslot777(jackpot, resultreel, resultslot, totalprize, money,  chipuse, chipid, numreel, message2);
                }
            }
            else if (codeid == 2)
            {
                int chipid      = myIO.readByte(message);
                int jackpotid   = myIO.readByte(message);

                long jackpot    = myIO.readLong(message);

                if (slot777 != null)
                {
                    slot777.donegetjackpotslot777(jackpot, chipid, jackpotid);
                }
            }

            else if (codeid == 3) //Khong du tien
            {
                string msg3 = myIO.readString(message);
                if (slot777 != null)
                {
                    slot777.exceptionpullslot777(msg3);
                }
            }
            else if (codeid == 4) //Donate
            {
                string messa = myIO.readString(message);
                if (slot777 != null)
                {
                    slot777.exceptionpullslot777(messa);
                }
            }
        }
        
        private void processMessage_reponse_taixiu(Message message)
        {

            // Tai xiu: code 0 is the round state, 1 a single result byte, 2 a round result, 3 and
            // 4 error texts, and 5 a ping reply.
            byte codeid = myIO.readByte(message);
            Debug.Log("Nhận được goi 42 về id=" + codeid);
            if (codeid == 0) //Chi thuong nhu binh thuong
            {
                
                long sendlong   = myIO.readLong(message);
                byte typemoney  = myIO.readByte(message);
                byte typebet    = myIO.readByte(message);
                int timestart   = myIO.readInt(message);
                int deltatime   = myIO.readInt(message);
                long bettotal   = myIO.readLong(message);//uUCuoc_total
                long betuser    = myIO.readLong(message);//uUser_cuoc
                byte nuser      = myIO.readByte(message);//uUser_bettings
                byte curplace   = myIO.readByte(message);//cur_taixiu
                long jackpotsum = myIO.readLong(message);//jackpot_sum
                // Twenty status bytes follow the jackpot sum, then a byte and the player's balance
                // long.
                byte[] ListStatusPoint = new byte[20];
               
                for (int i = 0; i < ListStatusPoint.Length; i++)
                {
                    ListStatusPoint[i] = myIO.readByte(message);
                }
                byte nplacegame = myIO.readByte(message);//sonsonge
                long mmpushplayerster = myIO.readLong(message); //tienphat
                // The bet type decides which balance that final long replaces: 0 money, 1 jewel,
                // anything else neither.
                if (typebet == 0)
                {
                    ShareNetWork.player.money = mmpushplayerster;
                }
                else if (typebet == 1)
                {
                    ShareNetWork.player.jewel = mmpushplayerster;
                }
                if (moneyslotmenu != null)
                {
                    moneyslotmenu.updatemoney();
                }
                if (updatemoney != null)
                {
                    updatemoney.updatemoney(ShareNetWork.player.userid, ShareNetWork.player.money);
                }
                
                if (taixiu != null)
                {
                    taixiu.donegettrangthaitaixiu(sendlong, typemoney, typebet, timestart, deltatime, bettotal, betuser, nuser, curplace, jackpotsum, ListStatusPoint, nplacegame);
                }
                
            }
            else if (codeid == 1) //Chi thuong cho jackpot
            {
               
                byte result = myIO.readByte(message);
                if (taixiu != null)
                {
                    taixiu.doneguilenserverrequest(result);
                }
            }
            else if (codeid == 2)
            {
                long sendlong = myIO.readLong(message);
                byte typemoney = myIO.readByte(message);
                byte typebet = myIO.readByte(message);
                long useramount = myIO.readLong(message);
                long bankerumonney = myIO.readLong(message);
                byte[] ListStatusPoint = new byte[20];

                for (int i = 0; i < ListStatusPoint.Length; i++)
                {
                    ListStatusPoint[i] = myIO.readByte(message);
                }
                byte nplacegame = myIO.readByte(message);

                if (taixiu != null)
                {
                    taixiu.doneketquataixiu(sendlong, typemoney, typebet, useramount, bankerumonney, ListStatusPoint, nplacegame);
                }
            }

            else if (codeid == 3) //Khong du tien
            {
                string msg3 = myIO.readString(message);
                if (taixiu != null)
                {
                    taixiu.exceptionrequesttaixiu(msg3);
                }
            }
            else if (codeid == 4) //Donate
            {
                string messa = myIO.readString(message);
                if (taixiu != null)
                {
                    taixiu.exceptionrequesttaixiu(messa);
                }
            }
            else if (codeid == 5) //Ping
            {
                long pingtimestart = myIO.readLong(message);
                byte result = myIO.readByte(message);
                byte typemoney = myIO.readByte(message);
                int timestart = myIO.readInt(message);
                int deltatime = myIO.readInt(message);

                long bettotal = myIO.readLong(message);
                long betuser = myIO.readLong(message);

                if (taixiu != null)
                {
                    taixiu.donepingrequest(pingtimestart, result, typemoney, timestart, deltatime, bettotal, betuser);
                }
            }
        }

        private void processMessage_reponse_pull77777(Message message)
        {
            
            // 77777 slot: fifteen slot bytes instead of nine, plus four trailing ints passed to
            // the listener after the message.
            byte codeid = myIO.readByte(message);
            Debug.Log("Nhận được goi 44 về id=" + codeid);

            if (codeid == 0) //Chi thuong nhu binh thuong
            {
                int[] resultreel = new int[20];
                int[] resultslot = new int[15];

                long jackpot = myIO.readLong(message);

                for (int i = 0; i < resultreel.Length; i++)
                {
                    resultreel[i] = myIO.readByte(message);
                }
                for (int i = 0; i < resultslot.Length; i++)
                {
                    resultslot[i] = myIO.readByte(message);
                }
                long totalprize = myIO.readLong(message);
                long money = myIO.readLong(message);
                int chipuse = myIO.readByte(message);
                int chipid = myIO.readByte(message);
                int numreel = myIO.readInt(message);
                string message2 = myIO.readString(message);

                int miner = myIO.readInt(message);
                int minery = myIO.readInt(message);
                int minerxy = myIO.readInt(message);
                int minerlap = myIO.readInt(message);
                
                if (chipid == 0)
                {
                    ShareNetWork.player.money = money;
                }
                else if (chipid == 1)
                {
                    ShareNetWork.player.jewel = money;
                }
                if (moneyslotmenu != null)
                {
                    moneyslotmenu.updatemoney();
                }
                if (updatemoney != null)
                {
                    updatemoney.updatemoney(ShareNetWork.player.userid, ShareNetWork.player.money);
                }
                if (slot77777 != null)
                {
                    try
                    {
                        slot77777.donepullslot77777(jackpot, resultreel, resultslot, totalprize, money, chipuse, chipid, numreel, message2,
                            miner,minery,minerxy,minerlap);
                    }
                    catch (Exception ex)
                    {
                        Debug.Log(ex.Message);
                    }
                }

            }
            else if (codeid == 2)
            {
                int chipid = myIO.readByte(message);
                int jackpotid = myIO.readByte(message);

                long jackpot = myIO.readLong(message);
                int suminer = myIO.readInt(message);
                int jackpotminer = myIO.readInt(message);

                if (slot77777 != null)
                {
                    slot77777.donegetjackpotslot77777(jackpot, chipid, jackpotid, suminer, jackpotminer);

                }
            }
            else if (codeid == 3) //Khong du tien
            {
                string msg3 = myIO.readString(message);
                if (slot77777 != null)
                {
                    slot77777.exceptionpullslot77777(msg3);
                }
            }
            else if (codeid == 4) //Donate
            {
                string messa = myIO.readString(message);
                if (slot77777 != null)
                {
                    slot77777.exceptionpullslot77777(messa);
                }
            }
            else if (codeid == 10)
            {
                // Code 10 carries a byte count followed by that many ints, so a count of 3 reads
                // twelve bytes.
                byte chipid = myIO.readByte(message);
                int numreel = myIO.readByte(message);
                
                int[] resultreel = new int[numreel];
                for (int i = 0; i < resultreel.Length; i++)
                {
                    resultreel[i] = myIO.readInt(message);
                }
                int miner = myIO.readInt(message);
                int minery = myIO.readInt(message);
                long totalprize = myIO.readLong(message);

                if (slot77777 != null)
                {
                    slot77777.doneminer77777(chipid, resultreel, miner, minery, totalprize);
                }
            }
        }


        private void processMessage_reponse_hilow(Message message)
        {
            
            // Hilow: codes 0 and 3 replace money without looking at the chip id, code 1 is a
            // jackpot value and code 2 an error; code 3 adds a second string before the message.
            byte codeid = myIO.readByte(message);
            Debug.Log("Nhận được goi 43 về id=" + codeid);

            if (codeid == 0) //Chi thuong nhu binh thuong
            {
                long jackpot    = myIO.readLong(message);
                int chipid      = myIO.readByte(message);
                int jackpotid   = myIO.readByte(message);
                long result     = myIO.readLong(message);
                long totalprize = myIO.readLong(message);
                long total      = myIO.readLong(message);
                long money      = myIO.readLong(message);
                int step         = myIO.readByte(message);
                string message2 = myIO.readString(message);

                ShareNetWork.player.money = money;
                if (updatemoney != null)
                {
                    updatemoney.updatemoney(ShareNetWork.player.userid, ShareNetWork.player.money);
                }
                if (moneyslotmenu != null)
                {
                    moneyslotmenu.updatemoney();
                }

                if (hilow != null)
                {
                    hilow.donepullhilow(codeid, jackpot, chipid, jackpotid, result, totalprize, total, money, step, message2);
                }

            }
            else if (codeid == 1) //Chi thuong cho jackpot
            {
                int typemoney = myIO.readByte(message);
                long jackpot = myIO.readLong(message);

                if (hilow != null)
                {
                    hilow.donegetjackpothilow(jackpot, typemoney);
                }
            }
            else if (codeid == 2) //Khong du tien
            {
                string msgs = myIO.readString(message);
                if (hilow != null)
                {
                    hilow.exceptionpullhilow(msgs);
                }
            }
            else if(codeid == 3)
            {
                long jackpot = myIO.readLong(message);
                int chipid = myIO.readByte(message);
                int jackpotid = myIO.readByte(message);
                long result = myIO.readLong(message);
                long totalprize = myIO.readLong(message);
                long total = myIO.readLong(message);
                long money = myIO.readLong(message);
                int step = myIO.readByte(message);
                string finalcard = myIO.readString(message);
                string messaaa = myIO.readString(message);

                ShareNetWork.player.money = money;
                if (updatemoney != null)
                {
                    updatemoney.updatemoney(ShareNetWork.player.userid, ShareNetWork.player.money);
                }
                if (moneyslotmenu != null)
                {
                    moneyslotmenu.updatemoney();
                }
                if (hilow != null)
                {
                    hilow.donestartlhilow(codeid, jackpot, chipid, jackpotid, result, totalprize, total, money, step, finalcard, messaaa);
                }

            }
        }


        private void processMessage_reponse_hilowbida(Message message)
        {
            // Bida hilow with the same layout as processMessage_reponse_hilow, delivered to
            // hilowbida.
            byte codeid = myIO.readByte(message);
            Debug.Log("Nhận được goi 46 về id=" + codeid);

            if (codeid == 0) //Chi thuong nhu binh thuong
            {
                long jackpot    = myIO.readLong(message);
                int chipid      = myIO.readByte(message);
                int jackpotid   = myIO.readByte(message);
                long result     = myIO.readLong(message);
                long totalprize = myIO.readLong(message);
                long total      = myIO.readLong(message);
                long money      = myIO.readLong(message);
                int step        = myIO.readByte(message);
                string message2 = myIO.readString(message);

                ShareNetWork.player.money = money;
                if (updatemoney != null)
                {
                    updatemoney.updatemoney(ShareNetWork.player.userid, ShareNetWork.player.money);
                }
                if (moneyslotmenu != null)
                {
                    moneyslotmenu.updatemoney();
                }
                if (hilowbida != null)
                {
                    hilowbida.donepullhilow(codeid, jackpot, chipid, jackpotid, result, totalprize, total, money, step, message2);
                }
            }
            else if (codeid == 1) //Chi thuong cho jackpot
            {
                int typemoney = myIO.readByte(message);
                long jackpot = myIO.readLong(message);

                if (hilowbida != null)
                {
                    hilowbida.donegetjackpothilow(jackpot, typemoney);
                }
            }
            else if (codeid == 2) //Khong du tien
            {
                string msgs = myIO.readString(message);
                if (hilowbida != null)
                {
                    hilowbida.exceptionpullhilow(msgs);
                }
            }
            else if (codeid == 3)
            {
                long jackpot = myIO.readLong(message);
                int chipid = myIO.readByte(message);
                int jackpotid = myIO.readByte(message);
                long result = myIO.readLong(message);
                long totalprize = myIO.readLong(message);
                long total = myIO.readLong(message);
                long money = myIO.readLong(message);
                int step = myIO.readByte(message);
                string messa = myIO.readString(message);
                string messaaa = myIO.readString(message);

                ShareNetWork.player.money = money;
                if (updatemoney != null)
                {
                    updatemoney.updatemoney(ShareNetWork.player.userid, ShareNetWork.player.money);
                }
                if (moneyslotmenu != null)
                {
                    moneyslotmenu.updatemoney();
                }
                if (hilowbida != null)
                {
                    hilowbida.donestartlhilow(codeid, jackpot, chipid, jackpotid, result, totalprize, total, money, step, messa, messaaa);
                }

            }
        }

        private void processMessage_reponse_baucuatom(Message message)
        {
        
            // Bau cua: code 0 is the round state, 1 a single byte, 2 a round result, 3 and 4 error
            // texts, and 5 a ping reply.
            byte codeid = myIO.readByte(message);
            Debug.Log("Nhận được goi 47 về id=" + codeid);
            
            if (codeid == 0) //Chi thuong nhu binh thuong
            {
                long jackpotsum = myIO.readLong(message);
                byte typemoney  = myIO.readByte(message);
                byte result     = myIO.readByte(message);
                
                // Six int bet totals then six long bets; the second loop is bounded by the length
                // of the first array, which is also six.
                int[] totalbet_eachbet = new int[6];
                for (int i = 0; i < totalbet_eachbet.Length; i++)
                {
                    totalbet_eachbet[i] = myIO.readInt(message);
                }
                long[] bet_eachbet = new long[6];
                for (int i = 0; i < totalbet_eachbet.Length; i++)
                {
                    bet_eachbet[i] = myIO.readLong(message);
                }
                
                byte nbet = myIO.readByte(message);
                byte[] uBetStatus       = new byte[6];
                long[]  lBetUser        = new long[6];
                // The per-bet status arrives as text of six semicolon-separated "status,amount"
                // pairs: "1,500;0,0;..." gives status 1 and amount 500 for the first bet. Fewer
                // than six segments, a segment without a comma, or a non-number throws, ending the
                // packet before the listener runs.
                string messageresult     = myIO.readString(message);
                string[] MessageResultArr = messageresult.Split(';');
                {
                    string[] positionTemp;
                    for (var i = 0; i < uBetStatus.Length; i++)
                    {
                        positionTemp = MessageResultArr[i].Split(',');
                        uBetStatus[i]       = (byte)int.Parse(positionTemp[0]);
                        lBetUser[i]         = long.Parse(positionTemp[1]);
                    }
                }

                // Three 20-byte position blocks, each loop bounded by Position1's length, followed
                // by three result bytes and the player's balance.
                byte[] Position1        = new byte[20];
                byte[] Position2        = new byte[20];
                byte[] Position3        = new byte[20];
                for (int i = 0; i < Position1.Length; i++)
                {
                    Position1[i] = myIO.readByte(message);
                }
                for (int i = 0; i < Position1.Length; i++)
                {
                    Position2[i] = myIO.readByte(message);
                }
                for (int i = 0; i < Position1.Length; i++)
                {
                    Position3[i] = myIO.readByte(message);
                }

                byte[] BauCuaResult   = new byte[3];
                for (int i = 0; i < BauCuaResult.Length; i++)
                {
                    BauCuaResult[i] = myIO.readByte(message);
                }
                long userMayMan       = myIO.readLong(message);
                // The final long replaces money directly, with no check of the money type.
                ShareNetWork.player.money = userMayMan;
                if (moneyslotmenu != null)
                {
                    moneyslotmenu.updatemoney();
                }
                if (updatemoney != null)
                {
                    updatemoney.updatemoney(ShareNetWork.player.userid, ShareNetWork.player.money);
                }

                if (baucuatom != null)
                {
                    baucuatom.donegettrangthaibaucuatom(jackpotsum,typemoney,result,totalbet_eachbet,bet_eachbet,
                        nbet,uBetStatus,lBetUser,Position1,Position2,Position3,BauCuaResult,userMayMan);
                }
                
            }
            else if (codeid == 1) //Chi thuong cho jackpot
            {
                byte nplacegame = myIO.readByte(message);
                
                if (baucuatom != null)
                {
                    baucuatom.doneguilenserverrequest(nplacegame);
                }
            }
            else if (codeid == 2)
            {
                long jackpotsum        = myIO.readLong(message);
                byte typemoney  = myIO.readByte(message);
                byte[] BauCuaResult   = new byte[3];
                for (int i = 0; i < BauCuaResult.Length; i++)
                {
                    BauCuaResult[i] = myIO.readByte(message);
                }
                long usermonney = myIO.readLong(message);
                long bankmonney = myIO.readLong(message);

                byte[] Position1 = new byte[20];
                byte[] Position2 = new byte[20];
                byte[] Position3 = new byte[20];
                for (int i = 0; i < Position1.Length; i++)
                {
                    Position1[i] = myIO.readByte(message);
                }
                for (int i = 0; i < Position1.Length; i++)
                {
                    Position2[i] = myIO.readByte(message);
                }
                for (int i = 0; i < Position1.Length; i++)
                {
                    Position3[i] = myIO.readByte(message);
                }
                byte nplacegame = myIO.readByte(message);

                if (baucuatom != null)
                {
                    baucuatom.doneketquabaucuatom(jackpotsum, typemoney, BauCuaResult, usermonney, bankmonney,Position1,Position2,Position3, nplacegame);
                }

            }

            else if (codeid == 3) //Khong du tien
            {
                string msg3 = myIO.readString(message);
                if (baucuatom != null)
                {
                    baucuatom.exceptionrequestbaucuatom(msg3);
                }
            }

            else if (codeid == 4) //Donate
            {
                string messa = myIO.readString(message);
                if (baucuatom != null)
                {
                    baucuatom.exceptionrequestbaucuatom(messa);
                }
            }

            else if (codeid == 5) //Ping
            {
                long ping = myIO.readLong(message);
                byte result = myIO.readByte(message);
                byte typemoney = myIO.readByte(message);
                
                int[] uUserBets = new int[6];
                for (int i = 0; i < uUserBets.Length; i++)
                {
                    uUserBets[i] = myIO.readInt(message);
                }

                long[] lUserBets = new long[6];
                for (int i = 0; i < lUserBets.Length; i++)
                {
                    lUserBets[i] = myIO.readLong(message);
                }
                
                if (baucuatom != null)
                {
                    baucuatom.donepingrequest(ping, result, typemoney, uUserBets, lUserBets);
                }
            }
        }

        private void processMessage_reponse_bigtaixiu(Message message)
        {

            // Big tai xiu, laid out like bau cua but with 31 bets, one 20-byte position block and
            // 31 plate bytes.
            byte codeid = myIO.readByte(message);
            Debug.Log("Nhận được goi 48 về id=" + codeid);
            if (codeid == 0) //Chi thuong nhu binh thuong
            {

                 long jackpotsum = myIO.readLong(message); // jackpot_sum
                 byte typemoney  = myIO.readByte(message); // typemoney
                int[] totalbet_eachbet = new int[31];       // totalbet_eachbet
                for (int i = 0; i < totalbet_eachbet.Length; i++)
                {
                    totalbet_eachbet[i] = myIO.readInt(message);
                }
                long[] bet_eachbet = new long[31];      // bet_eachbet
                for (int i = 0; i < totalbet_eachbet.Length; i++)
                {
                    bet_eachbet[i] = myIO.readLong(message);
                }
                
                byte nbet = myIO.readByte(message);        //nbet
                byte[] uBetStatus = new byte[31];           // uBetStatus
                long[] lBetUser    = new long[31];          //lBetUser
                string messageresult     = myIO.readString(message);
                // The same "status,amount" text is parsed, here needing at least 31
                // semicolon-separated segments.
                string[] MessageResultArr = messageresult.Split(';');
                {
                    string[] positionTemp;
                    for (var i = 0; i < uBetStatus.Length; i++)
                    {
                        positionTemp = MessageResultArr[i].Split(',');
                        uBetStatus[i] = (byte)int.Parse(positionTemp[0]);
                        lBetUser[i] = long.Parse(positionTemp[1]);
                    }
                }

                byte[] Position1        = new byte[20];     //vitri
                for (int i = 0; i < Position1.Length; i++)
                {
                    Position1[i] = myIO.readByte(message);
                }

                byte result = myIO.readByte(message);     // result
                byte[] BigTaiXiuPlateResult = new byte[31]; // plateresult

                for (int i = 0; i < BigTaiXiuPlateResult.Length; i++)
                {
                    BigTaiXiuPlateResult[i] = myIO.readByte(message);
                }

                long userMayMan = myIO.readLong(message);       //may man
                ShareNetWork.player.money = userMayMan;
                if (moneyslotmenu != null)
                {
                    moneyslotmenu.updatemoney();
                }
                if (updatemoney != null)
                {
                    updatemoney.updatemoney(ShareNetWork.player.userid, ShareNetWork.player.money);
                }

                if (bigtaixiu != null)
                {
                    bigtaixiu.donegettrangthaibigtaixiu(jackpotsum, typemoney, totalbet_eachbet, bet_eachbet,
                        nbet, uBetStatus, lBetUser, Position1, result, userMayMan, BigTaiXiuPlateResult);
                }

            }
            else if (codeid == 1) //Chi thuong cho jackpot
            {
                byte nplacegame = myIO.readByte(message);
                if (bigtaixiu != null)
                {
                    bigtaixiu.doneguilenserverrequest(nplacegame);
                }
            }
            else if (codeid == 2)
            {
                long jackpotsum = myIO.readLong(message);
                byte typemoney  = myIO.readByte(message);
                byte result     = myIO.readByte(message);
                long usermonney = myIO.readLong(message);
                long bankmonney = myIO.readLong(message);
                byte[] Position1 = new byte[20];
                for (int i = 0; i < Position1.Length; i++)
                {
                    Position1[i] = myIO.readByte(message);
                }
                  byte[] plateresult = new byte[31];
                for (int i = 0; i < plateresult.Length; i++)
                {
                    plateresult[i] = myIO.readByte(message);
                }
             
                if (bigtaixiu != null)
                {
                    bigtaixiu.doneketquabigtaixiu(jackpotsum, typemoney, result, usermonney, bankmonney, Position1, plateresult);
                }

            }

            else if (codeid == 3) //Khong du tien
            {
                string msg3 = myIO.readString(message);
                if (bigtaixiu != null)
                {
                    bigtaixiu.exceptionrequestbigtaixiu(msg3);
                }
            }

            else if (codeid == 4) //Donate
            {
                string messa = myIO.readString(message);
                if (bigtaixiu != null)
                {
                    bigtaixiu.exceptionrequestbigtaixiu(messa);
                }
            }

            else if (codeid == 5) //Ping
            {
                long ping = myIO.readLong(message);
                byte result = myIO.readByte(message);

                int[] uUserBets = new int[31];
                for (int i = 0; i < uUserBets.Length; i++)
                {
                    uUserBets[i] = myIO.readInt(message);
                }

                long[] lUserBets = new long[31];
                for (int i = 0; i < lUserBets.Length; i++)
                {
                    lUserBets[i] = myIO.readLong(message);
                }
                // The ping reply ends with an int passed to the listener as canbetred.
                int canbetred = myIO.readInt(message);

                if (bigtaixiu != null)
                {
                    bigtaixiu.donepingrequest(ping, result, uUserBets, lUserBets, canbetred);
                }
            }
        }

        private void processMessage_reponse_zigzag(Message message)
        {
            // Zigzag: code 0 carries jackpot, result, new money, a chip byte and a message, and
            // replaces money without looking at the chip; codes 3 and 4 are error texts.
            byte codeid = myIO.readByte(message);
            Debug.Log("Nhận được goi 49 về id=" + codeid);
            
            if (codeid == 0) //Chi thuong nhu binh thuong
            {
                long jackpot    = myIO.readLong(message);
                long result     = myIO.readLong(message);
                long money      = myIO.readLong(message);
                int chipid      = myIO.readByte(message);
                string message2 = myIO.readString(message);

                ShareNetWork.player.money = money;
                if (updatemoney != null)
                {
                    updatemoney.updatemoney(ShareNetWork.player.userid, ShareNetWork.player.money);
                }
                if (moneyslotmenu != null)
                {
                    moneyslotmenu.updatemoney();
                }

                if (zigzag != null)
                {
                    zigzag.donepullzigzag(jackpot, result, money, chipid, message2);
                }

            }
            else if (codeid == 3) //Khong du tien
            {
                string msg3 = myIO.readString(message);
                if (zigzag != null)
                {
                    zigzag.exceptionpullzigzag(msg3);
                }
            }
            else if (codeid == 4) //Donate
            {
                string messa = myIO.readString(message);
                if (zigzag != null)
                {
                    zigzag.exceptionpullzigzag(messa);
                }
            }
        }

        private void processMessage_reponse_videopoker(Message message)
        {
            
            // Video poker: code 0 is a draw result, 1 a jackpot value, 2 a deal result, and 3 and
            // 4 error texts.
            byte codeid = myIO.readByte(message);
            Debug.Log("Nhận được goi 45 về id=" + codeid);

            if (codeid == 0)
            {
                int mode            = myIO.readByte(message);
                long bombjackpot    = myIO.readLong(message);
                int chipid          = myIO.readByte(message);
                int numctrl         = myIO.readByte(message);
                // The byte count before the hold flags sizes the array, one byte per card.
                int[] isholtemp     = new int[numctrl];
                for (int i = 0; i < numctrl; i++)
                {
                    isholtemp[i] = myIO.readByte(message);
                }
                long silverjackpot   = myIO.readLong(message);
                long goldjackpot     = myIO.readLong(message);
                long platinumjackpot = myIO.readLong(message);
                long money           = myIO.readLong(message);
                long result          = myIO.readLong(message);
                long goldentodaymode = myIO.readLong(message);
                int bonustype        = myIO.readByte(message);
                string message2      = myIO.readString(message);

                ShareNetWork.player.money = money;
                if (updatemoney != null)
                {
                    updatemoney.updatemoney(ShareNetWork.player.userid, ShareNetWork.player.money);
                }
                if (moneyslotmenu != null)
                {
                    moneyslotmenu.updatemoney();
                }

                if (videopoker != null)
                {
                    videopoker.donepullvideopoker(mode, bombjackpot, chipid, isholtemp, money, result, goldentodaymode, bonustype, message2,
                        silverjackpot, goldjackpot, platinumjackpot);
                }
            }
            else if (codeid == 1) //Chi thuong cho jackpot
            {
                int typemoney = myIO.readByte(message);
                long jackpot = myIO.readLong(message);

                if (videopoker != null)
                {
                    videopoker.donegetjackpotvideopoker(jackpot, typemoney);
                }
            }
            else if (codeid == 2)
            {
                int mode             = myIO.readByte(message);
                long bombjackpot     = myIO.readLong(message);
                int chipid           = myIO.readByte(message);
                int numcard1         = myIO.readByte(message);
                // The dealt cards arrive as a byte count then one byte per card.
                int[] Card1          = new int[numcard1];
                
                for (int i = 0; i < numcard1; i++)
                {
                    Card1[i] = myIO.readByte(message);
                }
                long silverjackpot   = myIO.readLong(message);
                long goldjackpot     = myIO.readLong(message);
                long platinumjackpot = myIO.readLong(message);
                long money           = myIO.readLong(message);
                long otherVPJackpot  = myIO.readLong(message);
                long result          = myIO.readLong(message);
                int bonustype        = myIO.readByte(message);
                string message2      = myIO.readString(message);

                ShareNetWork.player.money = money;
                if (updatemoney != null)
                {
                    updatemoney.updatemoney(ShareNetWork.player.userid, ShareNetWork.player.money);
                }
                if (moneyslotmenu != null)
                {
                    moneyslotmenu.updatemoney();
                }

                if (videopoker != null)
                {
                    videopoker.donestartvideopoker(mode, bombjackpot, chipid, Card1, money, otherVPJackpot, result, bonustype,
                        message2, silverjackpot, goldjackpot, platinumjackpot);
                }
            }

            else if (codeid == 3) //Khong du tien
            {
                string msg3 = myIO.readString(message);
                if (videopoker != null)
                {
                    videopoker.exceptionpullslotpoker(msg3);
                }
            }
            else if (codeid == 4) //Donate
            {
                string messa = myIO.readString(message);
                if (videopoker != null)
                {
                    videopoker.exceptionpullslotpoker(messa);
                }
            }
        }

        private void processMessage_getsoluongonline(Message message)
        {
            // Exactly four ints, passed on as one array.
            int[] soluong = new int[4];
            for (int i = 0; i < 4; i++)
            {
                soluong[i] = myIO.readInt(message);
            }
            if (soluongonline != null)
            {
                soluongonline.donesoluongonline(soluong);
            }
        }
        //RESPONSE LOGIN=1
        private void processMessage_login(Message message)
        {

            // With no login listener registered nothing is read, so the player stays logged out.
            NGUIDebug.Log("Vao LOGIN 1");
            if (login != null)
            {

                byte type_login = myIO.readByte(message);
                int bid = -1;
                int rid = -1;
                int gp_bid = -1;
                int gp_rid = -1;
                long xuly_xpcard = 0;
                //normal_data=1;join_room=2;normal_xpcard_data=3
                if (type_login == 1 || type_login == 2)
                {
                    if (type_login == 2)
                    {
                        bid = myIO.readInt(message);
                        rid = myIO.readInt(message);
                    }

                    // The profile uses the same fourteen-field order as the reconnect handler,
                    // followed by the session int.
                    ShareNetWork.player.setPlayer(myIO.readInt(message),
                        myIO.readString(message),
                        myIO.readString(message),
                        myIO.readLong(message),
                        myIO.readLong(message),
                        myIO.readLong(message),
                        myIO.readInt(message),
                        myIO.readString(message),
                        myIO.readInt(message),
                        myIO.readLong(message),
                        myIO.readString(message),
                        myIO.readInt(message),
                        myIO.readString(message),
                        myIO.readString(message)
                        );
                    ShareNetWork.session.idsecret = myIO.readInt(message);
                    // Login time is stored as milliseconds since a fixed reference moment, the
                    // same measure as the reconnect handler.
                    ShareNetWork.player.timelogin = (DateTime.Now - new DateTime(1990, 10, 20, 0, 0, 0)).TotalMilliseconds;
                    ShareNetWork.isLogin = true;
                    ShareNetWork.islocktaikhoan = false;
                    NGUIDebug.Log("Vao LOGIN ");
                    if (type_login == 1)
                    {
                        NGUIDebug.Log("Vao LOGIN 3");
                        login.doneloginvaomenu();
                    }
                    else
                    {
                        NGUIDebug.Log("Vao LOGIN 4" + bid + "/" + rid);
                        // Type 2 stores the room ids so the client can return to that room.
                        ShareNetWork.player.bigroomid = bid;
                        ShareNetWork.player.roomid = rid;
                        login.donelogindoivaoban();
                    }
                }
                else if (type_login == 3)
                {
                    // Type 3 sends two room ints and an xpcard long before the profile; the second
                    // int is only logged.
                    gp_bid = myIO.readInt(message);
                    gp_rid = myIO.readInt(message);
                    xuly_xpcard = myIO.readLong(message);
                    ShareNetWork.player.setPlayer(myIO.readInt(message),
                        myIO.readString(message),
                        myIO.readString(message),
                        myIO.readLong(message),
                        myIO.readLong(message),
                        myIO.readLong(message),
                        myIO.readInt(message),
                        myIO.readString(message),
                        myIO.readInt(message),
                        myIO.readLong(message),
                        myIO.readString(message),
                        myIO.readInt(message),
                        myIO.readString(message),
                        myIO.readString(message)
                        );
                    ShareNetWork.player.setXpcard(xuly_xpcard);
                    ShareNetWork.session.idsecret = myIO.readInt(message);
                    ShareNetWork.player.timelogin = (DateTime.Now - new DateTime(1990, 10, 20, 0, 0, 0)).TotalMilliseconds;
                    ShareNetWork.isLogin = true;
                    ShareNetWork.islocktaikhoan = false;
                    NGUIDebug.Log("Vao LOGIN ");
                    NGUIDebug.Log("Vao LOGIN 4" + gp_bid + "/" + gp_rid);
                    login.donelogindoivaobangamecard(gp_bid);
                }
                else
                {
                    // Any other type carries an error text.
                    login.exceptionlogin(myIO.readString(message));
                }

            }
        }

        /// <summary>
        /// Each set method below replaces its slot, so a later registration silently replaces an
        /// earlier one, and passing null stops that callback.
        /// </summary>
        public void setloginListener(loginListener l)
        {

            login = l;
        }

        public void setSoluongOnlineListener(soluongonlineListener soluong)
        {

            soluongonline = soluong;
        }

        public void setChonchedochoi(chonchedochoiListener bangcuoc)
        {

            chonchedo = bangcuoc;
        }

        public void settaidanhsachphongtheoroom(taidanhsachphongListener bangcuoc)
        {

            taidanhsachphong = bangcuoc;
        }

        public void setxinchoiListener(xinchoiListener bangcuoc)
        {

            xinchoi = bangcuoc;
        }

        public void setFriendListener(banbeListener bb)
        {

            banbe = bb;
        }
        public void setGetProfileGamePlayListener(thongtinnguoichoiListener thongtin)
        {
            this.thongtin = thongtin;
        }

        public void setLogoutListener(logoutListener l)
        {

            logout = l;
        }

        public void setLuckyboxListener(luckyboxListener l)
        {

            luckybox = l;
        }

        public void setSettingListener(settingListener s)
        {
            setting = s;
        }

        public void setInboxListener(inboxListener i)
        {
            inbox = i;
        }

        public void setMuaVipListener(muavipListener v)
        {
            muavip = v;
        }

        public void setMoiBanListener(moibanListener moi)
        {
            moiban = moi;
        }
        public void setphanhoiListener(phanhoiloimoiListener phanhoi)
        {
            this.phanhoi = phanhoi;
        }
        public void setLangNgheLoimoiListener(langngheloimoiListener l)
        {
            langngheloimoi = l;
        }

        public void setGuideLineListener(guidelineListener g)
        {

            guideline = g;
        }

        public void setVebongListener(vebongListener v)
        {

            vebong = v;
        }

        public void setSyncshootballListener(shootballListener s)
        {
            syncshootball = s;
        }

        public void setActionCodeListener(actioncodeListener a)
        {

            actioncode = a;
        }

        public void setEndTimeLineListener(endtimelineListener e)
        {

            endtimeline = e;
        }

        public void setStartNewGameListener(startnewgameListener s)
        {
            endgame = s;
        }

        public void setHitpointListener(hitpointListener hp)
        {

            hitpoint = hp;
        }

        public void setXinRoiBanListener(xinroibanListener rb)
        {
            xinroiban = rb;
        }
        public void setXinRoiBanCloseListener(xinroibancloseListener rbc)
        {
            xinroibanclose = rbc;
        }
        public void setchinhbongListener(chinhbongListener cbl)
        {
            xulychinhbong = cbl;
        }

        public void setstartgamenowListener(startgamenowListener sgw)
        {

            batdautrandau = sgw;
        }

        public void setChatListener(chatListener c)
        {

            chat = c;
        }

        public void setUpdateMoneygameplayListener(updatemoneyshopgameplayListener u)
        {

            updatemoney = u;
        }

        public void setCapnhattrangthaibanListener(capnhattrangthairoomListener c)
        {

            capnhatroom = c;
        }

        public void setDanhsachplayngoaiphongcho(danhsachnguoichoingoaiphongchoListener d)
        {

            danhsachplayerngoaiphongcho = d;
        }

        public void setUpdateAvatarListener(updateavatarListener u)
        {
            updateavatar = u;
        }

        public void setReconnectListener(reconnectListener r)
        {
            reconnect = r;
        }

        public void setDoithuongListener(doithuongListener d)
        {
            doithuong = d;
        }

        public void setHuyDoithuongListener(huydoithuongListener h)
        {
            huydoithuong = h;
        }

        public void setDoithuDoigayListener(doithudoigaytrongbanchoiListener d)
        {
            doigay = d;
        }

        public void setKhoataikhoanListener(khoataikhoanListener khoa)
        {
            khoataikhoan = khoa;
        }

        public void setUpdateVersionListener(updateversionListener u)
        {
            updateversion = u;
        }

        public void setAckshootballListener(ackshootballListener a)
        {
            ackshootball = a;
        }

        public void setAckRuleListener(ackruleListener r)
        {
            ackrule = r;
        }
        //Tournament listener
        public void setTournamentListener(tournamentListener r)
        {
            tournamentreg = r;
        }

        public void setLotteryListener(lotteryListener r)
        {
            lotterybet = r;
        }
        //slotpoker listener
        public void setSlotPokerListener(slotpokerListener r)
        {
            slotpoker = r;
        }

        public void setSlot777Listener(slot777Listener r)
        {
            slot777 = r;
        }

        public void setTaiXiuListener(taixiuListener r)
        {
            taixiu = r;
        }

        public void setHilowListener(slothilowListener r)
        {
            hilow = r;
        }

        public void setHilowBidaListener(slothilowbidaListener r)
        {
            hilowbida = r;
        }
        
        public void setVideoPokerListener(slotvideopokerListener r)
        {
            videopoker = r;
        }

        public void setUpdateMoneySlotMenu(updatemoneyslotmenuListener r)
        {
            moneyslotmenu = r;
        }

        public void setSlot77777Listener(slot77777Listener r)
        {
            slot77777 = r;
        }

        public void setBauCuaTomListener(baucuatomListener r)
        {
            baucuatom = r;
        }

        public void setZigZagListener(zigzagListener r)
        {
            zigzag = r;
        }

        public void setBigTaiXiuListener(bigtaixiuListener r)
        {
            bigtaixiu = r;
        }

        /// <summary>
        /// Listener for packets from processMessage_reponse_gamecard.
        /// </summary>
        public void setRoomCardListener(capnhatroomcardListener r)
        {
            roomcard = r;
        }

        /// <summary>
        /// Listener for packets from processMessage_reponse_gamecard_lieng; it may be a different
        /// object from the roomcard one.
        /// </summary>
        public void setRoomCardLiengListener(capnhatroomcardListener r)
        {
            roomcardlieng = r;
        }
    }
}
