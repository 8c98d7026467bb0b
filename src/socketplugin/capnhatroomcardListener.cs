/*
 * Declares the callbacks for card-game table events, each returning void and receiving its data
 * only through parameters. doneendtime and donedanhbai take the same parameter types in the same
 * order. doneboluot takes that list without the arrcardsopeneffectinturn array, so code building
 * these calls can share most of one argument list. These three pass lstplayer as int[], while
 * donedulieubanstart passes lstplayer, lstcards and lstcardsposition as byte[], so a caller moving
 * data between them must convert the element type.
 */
using System;

namespace socketplugin
{
    public interface capnhatroomcardListener
    {
        // Phong danh sach muc cuoc
        void donephongdanhsachmuccuoc(int gameid);

        //Phong available
        void donevaoban(int gameid, int tableid);


        // Phong moi
        void donenewgame(int gameid, int tableid);

        // Du lieu phong
        void donedulieuban(int tablestatus);

        //Phong out
        void doneroiban(int userid, int pos, int status);

        //Phong other vao
        void doneothervaoban(int userid, int pos, int status);

        // startnow
        void donestartgamenow(int usermaster);

        // trang thai ban dau ban
        void donetrangthaiban(int gameid, int tableid, int turnnumup, int turnnumdown, int itimeline, int idelaytime);

        /// <summary>
        /// Takes the same three ints as donecountdownstop, so only the method called tells a start
        /// from a stop.
        /// </summary>
        void donecountdownstart(int iscountdown, int nsecremain, int umaster);

        void donecountdownstop(int iscountdown, int nsecremain, int umaster);

        // Ket thuc luot choi timeout danh bai
        void doneendtime(Boolean isfirstround, int turnnum, int[] codeaction, int dec, int cardpointer, int cardopeneffectinturn, int[] arrcardsopeneffectinturn, int[] lstplayer, Boolean[] lsthavecardopen, long tienthang, int preturn, int curturn, int tablestatus, System.Collections.Generic.List<gameplaysources.EventCardGame> lsteventgame);
        // Ket thuc luot choi timeout bo luot
        void doneboluot(Boolean isfirstround, int turnnum, int[] codeaction, int dec, int cardpointer, int cardopeneffectinturn, int[] lstplayer, Boolean[] lsthavecardopen, long tienthang, int preturn, int curturn, int tablestatus, System.Collections.Generic.List<gameplaysources.EventCardGame> lsteventgame);
        // Luot choi danh bai
        void donedanhbai(Boolean isfirstround,int turnnum, int[] codeaction, int dec, int cardpointer, int cardopeneffectinturn, int[] arrcardsopeneffectinturn, int[] lstplayer, bool[] lsthavecardopen, long tienthang, int preturn, int curturn, int tablestatus, System.Collections.Generic.List<gameplaysources.EventCardGame> lsteventgame);
        // Exception danh bai
        void donedanhbaiexception(int turnnum, string strreport);

        // Phong.lock
        void donelocktable(int usermastertable, int ilock);

        // Phong.dealStart
        void donedulieubanstart(int iturnnum, int itablestatus, int idealcard, int itotalmaxcard, int imaxcardplayer, int imaxplayer, long itienthang, int icardpointer, byte[] lstcards, byte[] lstcardsposition, byte[] lstplayer, int ifirstpoker, int ipreturn, int icurturn, int[] lstusers, int[] lstuserstatuses, int iposwhitewin, Boolean isfirstround, Boolean mustpush3bich, System.Collections.Generic.List<gameplaysources.EventCardGame> lsteventgame);

        /// <summary>
        /// Only this member carries invite data: inviter id and nick, login type as int, name, long
        /// bet value, avatar, game id and table id.
        /// </summary>
        void donenhanduocloimoi(int iuidinvite, string inickinvite, int itypelogin, string iname, long imuccuoc, string iavatar, int igameid, int itableid);

        void doneexception(string strreport);

        /// <summary>
        /// Takes the same first three ints as doneroiban and doneothervaoban, then adds a Boolean
        /// and a message string.
        /// </summary>
        void donemeroiban(int iuserid,int ipos,int istatus,Boolean v,string ithongbao);
    }



}
