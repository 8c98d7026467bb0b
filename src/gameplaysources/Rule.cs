/*
 * A plain data holder for one rule or turn result, filled in full by its single constructor. It
 * bundles ball state (the ac array, holes, penalty positions, cue-ball flags), turn numbers, card
 * open/close counts with their byte data, player and penalty lists, a money value, a table status,
 * game events, a ball order and timing. The class does no validation or copying, and it has no
 * methods. What each field means is fixed by whatever builds and reads the object.
 */
using System.Collections.Generic;

namespace gameplaysources
{
	public class Rule
	{
		public int[] ac;
		public int dec;
		public bool cueballinhole;
		public bool iscueball1pos;
		public int cueballpenaltyposx;
		public int cueballpenaltyposy;
		public int numballpenaltypos;
		public int[] ballinhole;
		public int[]  ballpenaltyposx;
		public int[]  ballpenaltyposy;
		public int hitnum;
		public int turnnum;

		public int curturn;
		public int nextturn;
		public byte  cardOpenEndTurn;
		public byte  cardCloseEndTurn;
		public byte  cardOpenStartTurn;
		public byte  cardOpenExist;
		public byte[] dataCardOpenEndTurn;
		public byte[] dataCardCloseEndTurn;
		public byte[] dataCardOpenStartTurn; 
		public byte[] dataCardOpenExist;
		public byte[] listplayer;
		public byte[] listpenalty;
		public bool[] nhbihplayer;
		public byte  cardpointer;

		/// <summary>
		/// These -1 initial values never survive construction, because the only constructor
		/// overwrites them.
		/// </summary>
		public int ballinupmiddle=-1;
		public int ballindownmiddle=-1;
		public long tienthang=-1;
		public int ranint;
		public int tablestatus;
		public List<EventGame> lsteventgame;
		public byte[] sortball;
		public int delaytime;
		public double timereceive;

		/// <summary>
		/// Arrays and the event list are stored by reference. Later changes the caller makes to
		/// them show through this object, and the reverse is also true.
		/// </summary>
		public Rule(int[] ac,int dec,bool iscueball1pos,bool cueballinhole,int cueballpenaltyposx,int cueballpenaltyposy,int numballpenaltypos,int[] ballinhole,int[] ballpenaltyposx,int[] ballpenaltyposy,
			int h,int tn,int curturn,int nextturn,
			byte cardOpenEndTurn,byte cardCloseEndTurn,byte cardOpenStartTurn,byte cardOpenExist,byte[] dataCardOpenEndTurn,byte[] dataCardCloseEndTurn,byte[] dataCardOpenStartTurn,byte[] dataCardOpenExist,byte[] listplayer,byte[] listpenalty,bool[] nhbihplayer,byte cardpointer
			,int ballinupmiddle,int ballindownmiddle,long  tienthang,int ranint,int tablestatus,List<EventGame> lsteventgame,byte[] sortball,int delaytime,double timereceive){
			this.ac = ac;
			this.dec = dec;
			this.cueballinhole = cueballinhole;
			this.iscueball1pos = iscueball1pos;
			this.cueballpenaltyposx = cueballpenaltyposx;
			this.cueballpenaltyposy = cueballpenaltyposy;
			this.numballpenaltypos = numballpenaltypos;
			this.ballinhole = ballinhole;
			this.ballpenaltyposx = ballpenaltyposx;
			this.ballpenaltyposy = ballpenaltyposy;
			// The parameter h fills hitnum and tn fills turnnum.
			this.hitnum = h;
			this.turnnum = tn;
			this.curturn = curturn;
			this.nextturn = nextturn;
			this.cardOpenEndTurn = cardOpenEndTurn;
			this.cardCloseEndTurn = cardCloseEndTurn;
			this.cardOpenStartTurn = cardOpenStartTurn;
			this.cardOpenExist = cardOpenExist;
			this.dataCardOpenEndTurn = dataCardOpenEndTurn;
			this.dataCardCloseEndTurn = dataCardCloseEndTurn;
			this.dataCardOpenStartTurn = dataCardOpenStartTurn;
			this.dataCardOpenExist = dataCardOpenExist;
			this.listplayer = listplayer;
			this.listpenalty = listpenalty;
			this.nhbihplayer = nhbihplayer;
			this.cardpointer = cardpointer;
			this.ballinupmiddle = ballinupmiddle;
			this.ballindownmiddle = ballindownmiddle;
			this.tienthang = tienthang;
			this.ranint = ranint;
			this.tablestatus = tablestatus;
			this.lsteventgame = lsteventgame;
			this.sortball = sortball;
			this.delaytime = delaytime;
			this.timereceive = timereceive;
		}
	}

}
