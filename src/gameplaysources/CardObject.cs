/*
 * Two data holders: CardObject pairs a GameObject with an int value, and EndtimeLine carries a set
 * of end-of-turn values filled in by one constructor. Neither class has behaviour beyond storing
 * what it is given.
 */
using UnityEngine;

namespace gameplaysources{
    /// <summary>
    /// Both fields are public and can be changed after construction.
    /// </summary>
    public class CardObject{
        public GameObject scard;
        public int icard;

        public CardObject(GameObject card, int ivalue){
            this.scard=card;
            this.icard=ivalue;
        }

    }
}

namespace gameplaysources{

    
    /// <summary>
    /// Every field is public and set only by the constructor below; later changes must be made
    /// directly on the fields.
    /// </summary>
    public class EndtimeLine{
        public int[] ac;  
        public int dec;

        public int turnnum;
        public int curturn;
        public int nextturn;

        public byte cardOpenEndTurn;
        public byte cardCloseEndTurn; 
        public byte cardOpenStartTurn;
        public byte cardOpenExist; 

        public byte[] dataCardOpenEndTurn;
        public byte[] dataCardCloseEndTurn;
        public byte[] dataCardOpenStartTurn; 
        public byte[] dataCardOpenExist; 
        public byte[] listplayer; 
        public byte[] listpenalty; 
        public bool[] nhbihplayer; 
        
        public byte cardpointer;
        public int ballinupmiddle;
        public int ballindownmiddle;

        public long tienthang;

        public int ranint;
        public int tablestatus;

        /// <summary>
        /// Stored from the constructor's lstevent argument.
        /// </summary>
        public System.Collections.Generic.List<EventGame> lsteventgame;

        public int delaytime;
        public double timereceive;


        /// <summary>
        /// Assigns each argument to the field of the same name, except lstevent, which goes to
        /// lsteventgame. Arrays and the list are kept by reference, so the caller and this object
        /// share them.
        /// </summary>
        public EndtimeLine(int[] ac, int dec, int turnnum, int curturn, int nextturn, byte cardOpenEndTurn, byte cardCloseEndTurn, byte cardOpenStartTurn, byte cardOpenExist, byte[] dataCardOpenEndTurn, byte[] dataCardCloseEndTurn, byte[] dataCardOpenStartTurn, byte[] dataCardOpenExist, byte[] listplayer, byte[] listpenalty, bool[] nhbihplayer, byte cardpointer, int ballinupmiddle, int ballindownmiddle, long tienthang, int tablestatus, System.Collections.Generic.List<EventGame> lstevent, int delaytime, double timereceive){
            this.ac=ac;
            this.dec=dec; 
            this.turnnum=turnnum; 
            this.curturn=curturn; 
            this.nextturn=nextturn; 
            this.cardOpenEndTurn=cardOpenEndTurn; 
            this.cardCloseEndTurn=cardCloseEndTurn; 
            this.cardOpenStartTurn=cardOpenStartTurn; 
            this.cardOpenExist=cardOpenExist; 
            this.dataCardOpenEndTurn=dataCardOpenEndTurn; 
            this.dataCardCloseEndTurn=dataCardCloseEndTurn; 
            this.dataCardOpenStartTurn=dataCardOpenStartTurn; 
            this.dataCardOpenExist=dataCardOpenExist; 
            this.listplayer=listplayer; 
            this.listpenalty=listpenalty; 
            this.nhbihplayer=nhbihplayer; 
            this.cardpointer=cardpointer; 
            this.ballinupmiddle=ballinupmiddle; 
            this.ballindownmiddle=ballindownmiddle;
            this.tienthang = tienthang; 
            this.tablestatus=tablestatus;
            this.lsteventgame=lstevent;
            this.delaytime=delaytime;
            this.timereceive=timereceive;
        }
    }
}
