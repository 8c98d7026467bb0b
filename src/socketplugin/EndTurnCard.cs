/*
 * Holds the result of one end of turn as the client receives it: action codes, card counts,
 * per-player arrays, status values and the event list for that turn. It only carries data; the
 * constructor stores its arguments and never checks array lengths or nulls.
 */
using System.Collections.Generic;
using UnityEngine;

namespace socketplugin
{
   public class EndTurnCard
    {
        public int[] ac;//code action turn
         public int dec;//code decrypt
        public int nturn;//number turn
        public int curturn;
        public int nextturn;
        public int cpointer;//code hanh dong end card
        public int copeneffectinturn;//number card open in common or effect in this round  > 0
        public int[] arrcopeneffectinturn;//arr card open in common or effect in this round  > 0
         public int[] arrplayer;//arr muread detect conver to fold
        public bool[] arrhavecardopen;//arr chua co bai card open
        public long tienthang;//tien thang
        public int tablestatus;//neu = 1 la win con == -1 la ket thuc game random
        public int type;//type end turn:1 normal end turn,2 swap card bomp in table,3 pick card bomp at reson
        public bool isfirstround;//first
        public List<gameplaysources.EventCardGame> lsteventgame;

        /// <summary>
        /// Arguments come in a different order from the fields, and several are renamed (turnnum to
        /// nturn, codeaction to ac, cardpointer to cpointer), so callers must match them by
        /// position. Arrays and the list are kept by reference, so later changes by the caller show
        /// through here.
        /// </summary>
        public EndTurnCard(int type,bool isfirstround,int turnnum, int[] codeaction, int dec, int cardpointer, int cardopeneffectinturn,int[] arrcardsopeneffectinturn,int[] lstplayer, bool[] lsthavecardopen,long tienthang,int curturn,int nextturn,int tablestatus,List<gameplaysources.EventCardGame> lsteventgame)
	    {
            this.type = type;
            nturn = turnnum;
            ac = codeaction;
            this.dec = dec; this.dec = dec;
            cpointer = cardpointer;
            copeneffectinturn = cardopeneffectinturn;
            arrcopeneffectinturn = arrcardsopeneffectinturn;
             arrplayer = lstplayer;
             arrhavecardopen = lsthavecardopen ;
             this.tienthang = tienthang;
            this.tablestatus = tablestatus;
            this.isfirstround = isfirstround;
            this.curturn = curturn;
            this.nextturn = nextturn;
            this.lsteventgame = lsteventgame;
        }
     
    }
}
