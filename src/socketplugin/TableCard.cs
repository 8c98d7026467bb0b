/*
 * Holds the client-side state of one card table and works out which cards in the local player's
 * hand can be played or lifted together. Callers fill in seat objects, money values, turn pointers
 * and the parallel deal arrays scards/scardsposition through properties. UpdateCardSet stores the
 * combination currently on the table in curcardset. ShowAvailableCard then masks unplayable hand
 * entries to -1, and GetCardsUp turns one clicked card into the hand indices of a whole
 * combination. Both rank cards with compareCard and tally cards into per-rank slots in
 * checkAvailablePos, checkAvailablePosWith3Bich or GetACardSet. setcurpos must run before convpos
 * and the parameterless card getters, which read curuserpos.
 */
using System;
using gameplaysources;
using System.Collections.Generic;
using UnityEngine;

namespace socketplugin
{
	public class TableCard
	{
		/// <summary>
		/// These statics are public and not readonly, so any code can reassign them. OPEN_WAIT has
		/// no initializer and is therefore 0.
		/// </summary>
		public static int CLOSE_IN_GAME = 1; 
		public static int CLOSE_FINISH_GAME = 2;
		public static int OPEN_WAIT; 

		/// <summary>
		/// muccuoc and numminmoney are multiplied into minmoney only in the constructor and in the
		/// full inittable overload.
		/// </summary>
		private long muccuoc;
		private int numminmoney;
		private long minmoney;
		/// <summary>
		/// One PosonTableInfo per seat, indexed by seat number, with length songuoichoimax.
		/// setcurpos searches it for the local user's id.
		/// </summary>
		public PosonTableInfo[] playerontable;

		private bool iscountdown;
		private int timeremaincountdown;
		private int usermasterid; //Id chu ban
		private int curuserpos; //Vi tri hien tai cua nguoi choi


		private int gameid;
		private int roomid;
		private int tableid;
		private int songuoichoi;
		private int locktable;


		private int turnnum;
		private int totalmaxcard;
		/// <summary>
		/// In the hand helpers this value is the number of rank slots. Slot maxcardplayer-1 holds
		/// card group 1, slot maxcardplayer-2 holds group 0, and every other group g lands in slot
		/// g-2.
		/// </summary>
		private int maxcardplayer;
		private int songuoichoimax;
		private int tablestatus;

		private long tienthang;
		private int cardpointer; //Vi tri tinh bai
		/// <summary>
		/// scards, scardsposition and splayer are read in step by index. scardsposition[i] is the
		/// one-based seat that holds scards[i], and UpdateHaBai raises it by 10 afterwards.
		/// </summary>
		private byte[] scards;
		private byte[] scardsposition;
		private byte[] splayer;

		private int sfirstpoker; 
		private bool isfirstround; 
		private int iposwhitewin;
		private int dealcard;
		private int preturn;
		private int curturn;
		private int[] sUsers;
		private int[] suStatuses;
		private int[] cmduses;
		private long[] totalusesbet;

		private int xtimeline; 
		private int xdelaytimeline; 
		private bool muspush3bich; 

		/// <summary>
		/// Null means there is no combination to beat. GetCardsUp then lifts only the clicked card,
		/// and ShowAvailableCard falls back to its opening-turn rules.
		/// </summary>
		private CardSet curcardset; 

		/// <summary>
		/// Both lists are FIFO queues: items are appended at the end and taken from index 0 by
		/// getEndTurnCard and GetEventGame.
		/// </summary>
		private List<  EndTurnCard> lstendturncard;
		private List<  EventCardGame> lsteventgame;

		private int[] arrCardOpenEffectInRound;
		private int cardOpenEffectInRound; 


		/// <summary>
		/// songuoichoi is stored as given, while the seats array is sized by songuoichoimax. Roomid
		/// is not set here and stays 0 until assigned.
		/// </summary>
		public TableCard (int gameid, int tableid ,long muccuoc, int numminmoney, int status, int songuoichoi, int songuoichoimax,int ilocktable) {

			this.gameid = gameid;
			this.tableid = tableid;

			this.muccuoc = muccuoc;
			this.numminmoney = numminmoney;
			// Derived once here. For example, muccuoc 1000 with numminmoney 10 gives minmoney
			// 10000, and later changes through the Muccuoc or Numminmoney setters do not update
			// it.
			this.minmoney = muccuoc * numminmoney;
			this.tablestatus = status;
			this.songuoichoimax = songuoichoimax;
			this.songuoichoi = songuoichoi;
			this.locktable = ilocktable;

			// Every seat gets a fresh PosonTableInfo so setcurpos can call getuserid on each entry
			// without a null check.
			playerontable = new PosonTableInfo[songuoichoimax];
			for (int i = 0; i < songuoichoimax; i++) {
                playerontable [i] = new PosonTableInfo ();
			}

			curcardset = null;
			isfirstround = false;
			curuserpos = -1;
			lstendturncard = new List<EndTurnCard> ();
			lsteventgame = new List<EventCardGame>();
		}
		/// <summary>
		/// Clears only the combination to beat. Seats, deal arrays, turn pointers and both queues
		/// are left untouched.
		/// </summary>
		internal void  resettable()
		{
			curcardset = null;
		}
		public int Gameid
		{
			get { return gameid; }
			set { gameid = value; }
		}
		public int Roomid
		{
			get { return roomid; }
			set { roomid = value; }
		}
		public int Tableid
		{
			get { return tableid; }
			set { tableid = value; }
		}
		public int Songuoichoimax
		{
			get { return songuoichoimax; }
			set { songuoichoimax = value; }
		}
		public int Tablestatus
		{
			get { return tablestatus; }
			set { tablestatus = value; }
		}
		public long Muccuoc
		{
			get { return muccuoc; }
			set { muccuoc = value; }
		}

		public int Numminmoney
		{
			get { return numminmoney; }
			set { numminmoney = value; }
		}

		/// <summary>
		/// This setter stores the value directly and does not check it against muccuoc *
		/// numminmoney.
		/// </summary>
		public long Minmoney
		{
			get { return minmoney; }
			set { minmoney = value; }
		}


		internal bool Iscountdown
		{
			get { return iscountdown; }
			set { iscountdown = value; }
		}

		internal int Timeremaincountdown
		{
			get { return timeremaincountdown; }
			set { timeremaincountdown = value; }
		}


		internal int Usermasterid
		{
			get { return usermasterid; }
			set { usermasterid = value; }
		}

		/// <summary>
		/// The value is -1 until setcurpos finds the local user's seat. convpos and the
		/// parameterless getlistcards overloads read it.
		/// </summary>
		internal int Curuserpos
		{
			get { return curuserpos; }
			set { curuserpos = value; }
		}

		public int Turnnum
		{
			get { return turnnum; }
			set { turnnum = value; }
		}
		public int Totalmaxcard
		{
			get { return totalmaxcard; }
			set { totalmaxcard = value; }
		}

		public long Tienthang
		{
			get { return tienthang; }
			set { tienthang = value; }
		}

		public int Maxcardplayer
		{
			get { return maxcardplayer; }
			set { maxcardplayer = value; }
		}

		public int Songuoichoi
		{
			get { return songuoichoi; }
			set { songuoichoi = value; }
		}

		public int Cardpointer
		{
			get { return cardpointer; }
			set { cardpointer = value; }
		}

		public byte[] Scards
		{
			get { return scards; }
			set { scards = value; }
		}

		public byte[] Scardsposition
		{
			get { return scardsposition; }
			set { scardsposition = value; }
		}

		public byte[] Splayer
		{
			get { return splayer; }
			set { splayer = value; }
		}

		public int Sfirstpoker
		{
			get { return sfirstpoker; }
			set { sfirstpoker = value; }
		}

		public int Preturn
		{
			get { return preturn; }
			set { preturn = value; }
		}

		public int Curturn
		{
			get { return curturn; }
			set { curturn = value; }
		}

		public int[] SUsers
		{
			get { return sUsers; }
			set { sUsers = value; }
		}
       
        	public int[] Cmduses
        	{
			get { return cmduses; }
			set { cmduses = value; }
          	}

		public long[] Totalusesbet
		{
			get { return totalusesbet; }
			set { totalusesbet = value; }
		}

		public int[] SuStatuses
		{
			get { return suStatuses; }
			set { suStatuses = value; }
		}
		

		public bool Isfirstround
		{
			get { return isfirstround; }
			set { isfirstround = value; }
		}

		public bool Muspush3bich
		{
			get { return muspush3bich; }
			set { muspush3bich = value; }
		}

		public int Xtimeline
		{
			get { return xtimeline; }
			set { xtimeline = value; }
		}
		
		public int CardOpenEffectInRound
		{
			get { return cardOpenEffectInRound; }
			set { cardOpenEffectInRound = value; }
		}
		public int[] ArrCardOpenEffectInRound
		{
			get { return arrCardOpenEffectInRound; }
			set { arrCardOpenEffectInRound = value; }
		}


	
		public int Dealcard
		{
			get { return dealcard; }
			set { dealcard = value; }
		}

		public int Locktable
		{
			get { return locktable; }
			set { locktable = value; }
		}
		public int Xdelaytimeline
		{
			get { return xdelaytimeline; }
			set { xdelaytimeline = value; }
		}
		public int Iposwhitewin
        	{
            		get { return iposwhitewin; }
            		set { iposwhitewin = value; }
        	}
		
		/// <summary>
		/// Re-initialises the table for a new game id or table id. songuoichoi and roomid are not
		/// touched, and lsteventgame keeps its queued events.
		/// </summary>
		internal void  inittable(int gameid, int tableid , long mcuoc, int mnumminmoney,int tablestatus ,int mmaxplayer, int ilock)
		{
            this.gameid = gameid;
			this.tableid = tableid;
			this.muccuoc = mcuoc;
			this.numminmoney = mnumminmoney;
			this.minmoney = muccuoc * numminmoney;

			this.tablestatus = tablestatus;
			this.songuoichoimax = mmaxplayer;
			this.locktable = ilock;
		        
            	// This builds a new seats array, so any PosonTableInfo references a caller kept
            	// from before no longer belong to the table.
            	playerontable  = new PosonTableInfo[songuoichoimax];
			for (int i = 0; i < songuoichoimax; i++) {
                playerontable [i] = new PosonTableInfo ();
			}

			isfirstround = false;
			curuserpos = -1;
			curcardset = null;
			lstendturncard.Clear ();

		}
		
		/// <summary>
		/// Lighter reset for a status change. It keeps the seats and money values and clears the
		/// combination to beat, the local seat and pending end-turn cards.
		/// </summary>
		internal void  inittable(int tablestatus)
		{
            this.tablestatus = tablestatus;
			isfirstround = false;
			curuserpos = -1;
			curcardset = null;
			lstendturncard.Clear ();

		}
		
		/// <summary>
		/// Dequeues the oldest end-turn card, or returns null when the queue is empty.
		/// </summary>
		public EndTurnCard getEndTurnCard() {
			EndTurnCard endturncard = null;
			if (lstendturncard.Count > 0) {
				endturncard = lstendturncard[0];
				lstendturncard.RemoveAt(0);
				
			}
			return endturncard;
		}

		public void addEndTurnCard(EndTurnCard endturn) {
			lstendturncard.Add(endturn);
		}
		//tinh vi tri dung
		public List<int> getlistcards(int pos)
		{
			// Collects the cards whose seat byte equals pos+1, then sorts them from weakest to
			// strongest by compareCard. It requires scards and scardsposition to be set and at
			// least as long as each other.
			List<int> cards = new List<int>();

			for (int i = 0; i < scards.Length; i++)
			{
				// The match is exact, so cards that UpdateHaBai moved up by 10 no longer count for
				// seat pos.
				if ((scardsposition[i] == (pos + 1)))
				{
					cards.Add(scards[i]);
				}
			}

			//sap xep lai theo so ;
			if (cards.Count > 0)
			{
				int[] cardsminpos = new int[cards.Count];
				for (int i = 0; i < cards.Count; i++)
				{
					cardsminpos[i] = cards[i];
				}
				
				// The exchange sort swaps whenever the earlier card ranks higher. For example, [4,
				// 20, 8] becomes [8, 20, 4]: group 2, then group 5, then group 1.
				for (int i = 0; i < cardsminpos.Length - 1; i++)
				{
					for (int j = i + 1; j < cardsminpos.Length; j++)
					{
						if (this.compareCard(cardsminpos[i], cardsminpos[j]) > 0) //hoan doi 2 phan
						{
							int k = cardsminpos[i];
							cardsminpos[i] = cardsminpos[j];
							cardsminpos[j] = k;
						}
					}
				}

				cards.Clear();
				for (int i = 0; i < cardsminpos.Length; i++)
				{
					cards.Add(cardsminpos[i]);
				}
			}
            return cards;
		}

		/// <summary>
		/// Same selection and sort as getlistcards(pos), but each card first has remainders 0 and 1
		/// swapped within its group of four. The values returned can therefore differ from the
		/// bytes in scards.
		/// </summary>
		public List<int> getlistcards4lieng(int pos)
		{
			List<int> cards = new List<int>();
			int modcard=0;
			for (int i = 0; i < scards.Length; i++)
			{
				if ((scardsposition[i]) == (pos + 1))
				{
					modcard=(int)scards[i];
					// For example, 8 (remainder 0) is added as 9, 9 is added as 8, and 10 and 11
					// pass through unchanged.
					if((modcard%4)==0){
						cards.Add(scards[i]+1);
					}else if((modcard%4)==1){
						cards.Add(scards[i]-1);
					}else {
						cards.Add(scards[i]);
					}

				}
			}

			//sap xep lai theo so ;
			if (cards.Count > 0)
			{
				int[] cardsminpos = new int[cards.Count];
				for (int i = 0; i < cards.Count; i++)
				{
					cardsminpos[i] = cards[i];
				}
				
				for (int i = 0; i < cardsminpos.Length - 1; i++)
				{
					for (int j = i + 1; j < cardsminpos.Length; j++)
					{
						if (this.compareCard(cardsminpos[i], cardsminpos[j]) > 0) //hoan doi 2 phan
						{
							int k = cardsminpos[i];
							cardsminpos[i] = cardsminpos[j];
							cardsminpos[j] = k;
						}
					}
				}

				cards.Clear();
				for (int i = 0; i < cardsminpos.Length; i++)
				{

					cards.Add(cardsminpos[i]);
				}
			}
			return cards;
		}
		//tinh vi tri dung
		public List<int> getlistcards()
		{
			// Uses curuserpos instead of a parameter. While curuserpos is still -1, it collects
			// the cards whose seat byte is 0.
			List<int> cards = new List<int>();

			for (int i = 0; i < scards.Length; i++)
			{
				if ((scardsposition[i] == (this.Curuserpos + 1)))
				{
					cards.Add(scards[i]);
				}
			}

			//sap xep lai theo so ;
			if (cards.Count > 0)
			{
				int[] cardsminpos = new int[cards.Count];
				for (int i = 0; i < cards.Count; i++)
				{
					cardsminpos[i] = cards[i];
				}
				
				for (int i = 0; i < cardsminpos.Length - 1; i++)
				{
					for (int j = i + 1; j < cardsminpos.Length; j++)
					{
						if (this.compareCard(cardsminpos[i], cardsminpos[j]) > 0) //hoan doi 2 phan
						{
							int k = cardsminpos[i];
							cardsminpos[i] = cardsminpos[j];
							cardsminpos[j] = k;
						}
					}
				}

				cards.Clear();
				for (int i = 0; i < cardsminpos.Length; i++)
				{
					cards.Add(cardsminpos[i]);
				}
			}
			return cards;
		}

		/// <summary>
		/// Lieng-style variant for the local seat: the same remainder swap as
		/// getlistcards4lieng(pos), keyed on Curuserpos+1.
		/// </summary>
		public List<int> getlistcards4lieng()
		{
			List<int> cards = new List<int>();
			int modcard=0;
			for (int i = 0; i < scards.Length; i++)
			{
				if (scardsposition[i] == (int)(Curuserpos + 1))
				{
					modcard=(int)scards[i];
					if((modcard%4)==0){
						cards.Add(scards[i]+1);
					}else if((modcard%4)==1){
						cards.Add(scards[i]-1);
					}else {
						cards.Add(scards[i]);
					}
				}
			}
			
			//sap xep lai theo so ;
			if (cards.Count > 0)
			{
				int[] cardsminpos = new int[cards.Count];
				for (int i = 0; i < cards.Count; i++)
				{
					cardsminpos[i] = cards[i];
				}
				
				for (int i = 0; i < cardsminpos.Length - 1; i++)
				{
					for (int j = i + 1; j < cardsminpos.Length; j++)
					{
						if (this.compareCard(cardsminpos[i], cardsminpos[j]) > 0) //hoan doi 2 phan
						{
							int k = cardsminpos[i];
							cardsminpos[i] = cardsminpos[j];
							cardsminpos[j] = k;
						}
					}
				}
				
				cards.Clear();
				for (int i = 0; i < cardsminpos.Length; i++)
				{
					
					cards.Add(cardsminpos[i]);
				}
			}
			return cards;
		}


		/// <summary>
		/// Returns 1 when cardA ranks above cardB, -1 when below, and 0 for the same card value.
		/// The order is groups 2, 3, 4 and upward, then group 0, then group 1 on top. Within one
		/// group a smaller remainder ranks higher, so compareCard(8, 9) is 1.
		/// </summary>
		public int compareCard(int cardA, int cardB)
		{
			int ret = 0;
			// A -1 cardB counts as "no card yet", so any cardA beats it. The slot tallies rely on
			// this to accept the first card, and the callers that pass bigCard -1 rely on it to
			// accept any rank.
			if (cardB == -1)
			{
				return 1;
			}
			else
			{
				// Group 1 beats every other group, group 0 beats everything except group 1, and
				// higher groups are ordered by plain group number.
				switch ((int)(cardA / 4))
				{
				case 1:
					if ((int)(cardB / 4) == 1)
					{
						if ((int)(cardA % 4) < (int)(cardB % 4))
						{
							ret = 1;
						}
						else if ((int)(cardA % 4) == (int)(cardB % 4))
						{
							ret = 0;
						}
						else
						{
							ret = -1;
						}
					}
					else
					{
						ret = 1;
					}
					break;
				case 0:
					if ((int)(cardB / 4) == 0)
					{
						if ((int)(cardA % 4) < (int)(cardB % 4))
						{
							ret = 1;
						}
						else if ((int)(cardA % 4) == (int)(cardB % 4))
						{
							ret = 0;
						}
						else
						{
							ret = -1;
						}
					}
					else if ((int)(cardB / 4) == 1)
					{
						ret = -1;
					}
					else
					{
						ret = 1;
					}
					break;
				default:
					if ((int)(cardB / 4) == 0)
					{
						ret = -1;
					}
					else if ((int)(cardB / 4) == 1)
					{
						ret = -1;
					}
					else
					{
						if ((int)(cardA / 4) == (int)(cardB / 4))
						{
							if ((int)(cardA % 4) < (int)(cardB % 4))
							{
								ret = 1;
							}
							else if ((int)(cardA % 4) == (int)(cardB % 4))
							{
								ret = 0;
							}
							else
							{
								ret = -1;
							}
						}
						else
						{
							if ((int)(cardA / 4) < (int)(cardB / 4))
							{
								ret = -1;
							}
							else
							{
								ret = 1;
							}
						}
					}
					break;
				}
			}
			return ret;
		}
		
		/// <summary>
		/// Expands a click on hand index index (value cardselected) into the combination to lift,
		/// using the type of curcardset. It returns the hand indices picked, or just [index] when
		/// nothing was picked. Entries already masked to -1 are skipped by GetACardSet.
		/// </summary>
		internal int[] GetCardsUp(int[] aryCurrHandCard, int index, int cardselected)
		{
			int i = 0;
			int[] tmpcards;
			int[] cardinpos=null;
			int[] remindcards = new int[aryCurrHandCard.Length];
			int count=0;
			//kiem tra đánh bài gì
			if (curcardset == null) //Chon lao
			{
				for (i = 0; i < aryCurrHandCard.Length; i++)
				{
					remindcards[i] = -1;
				}
				remindcards[index] = cardselected;

			}
			else
			{
				for (i = 0; i < aryCurrHandCard.Length; i++)
				{
					remindcards[i] = -1;
				}
				// Against a single card, one card is enough.
				if (curcardset.getType() == CardSet.TYPE_COC)
				{
					remindcards[index] = cardselected;
				}
				else if (curcardset.getType() == CardSet.TYPE_QUAN2DEN || curcardset.getType() == CardSet.TYPE_QUAN2DO)
				{
					//2 the hay 3 doi thong hay tu quy hay 4 doi thong
					if(cardselected/4==1){
						remindcards[index] = cardselected;
					}else{
					bool found2 = false;
						
					if (!found2 )//3 doi thong
					{
						tmpcards = GetACardSet(aryCurrHandCard, CardSet.TYPE_BADOITHONG, cardselected, 6);
						for (i = 0; i < aryCurrHandCard.Length; i++)
						{
							if (tmpcards[i] > 0 && remindcards[i] < 0) 
							{
								found2 = true;
								remindcards[i] = aryCurrHandCard[i];
							}
						}
					}
					if (!found2 )//tu quy
					{
						tmpcards = GetACardSet(aryCurrHandCard, CardSet.TYPE_TUQUY, cardselected, 4);
						for (i = 0; i < aryCurrHandCard.Length; i++)
						{
							if (tmpcards[i] > 0 && remindcards[i] < 0) 
							{
								found2 = true;
								remindcards[i] = aryCurrHandCard[i];
							}
						}
					}
					// This last search does not set found2, because no search follows it.
					if (!found2 )//4 doi thong
					{
						tmpcards = GetACardSet(aryCurrHandCard, CardSet.TYPE_BONDOITHONG, cardselected, 8);
						for (i = 0; i < aryCurrHandCard.Length; i++)
						{
							if (tmpcards[i] > 0 && remindcards[i] < 0)
							{
								remindcards[i] = aryCurrHandCard[i];
							}
						}
					}
					}
				}
				else if (curcardset.getType() == CardSet.TYPE_DOI)
				{
					//doi tiep theo
					tmpcards = GetACardSet(aryCurrHandCard, CardSet.TYPE_DOI, cardselected, 2);
					// Keeps only cards that are still playable (not masked to -1). This gives the
					// clicked card plus one more of the same group.
					for (i = 0; i < aryCurrHandCard.Length; i++)
					{
						if (tmpcards[i] > 0 && remindcards[i] < 0 && aryCurrHandCard[i]>=0)
						{
							remindcards[i] = aryCurrHandCard[i];
						}
					}
				}else if (curcardset.getType() == CardSet.TYPE_DOI2)
				{
					//doi thong hay tu quy 
					bool found2 = false;
					Debug.Log("cardselected="+cardselected+"|"+cardselected/4);
					// A same-group pair is looked up only when the clicked card is in group 1.
					// Otherwise, or if no pair is found, the search falls through to four of a
					// kind (tu quy).
					if (!found2 && cardselected/4==1)
					{
						//doi tiep theo
						tmpcards = GetACardSet(aryCurrHandCard, CardSet.TYPE_DOI2, cardselected, 2);
						for (i = 0; i < aryCurrHandCard.Length; i++) {
							if (tmpcards [i] > 0 && remindcards [i] < 0 && aryCurrHandCard [i] >= 0) {
								remindcards [i] = aryCurrHandCard [i];
								found2 = true;
							}							
						}
					}
					if (!found2 )//tu quy
					{
						tmpcards = GetACardSet(aryCurrHandCard, CardSet.TYPE_TUQUY, cardselected, 4);
						for (i = 0; i < aryCurrHandCard.Length; i++)
						{
							if (tmpcards[i] > 0 && remindcards[i] < 0 && aryCurrHandCard[i]>=0)
							{
								found2 = true;
								remindcards[i] = aryCurrHandCard[i];
							}
						}
					}
				}
				else if (curcardset.getType() == CardSet.TYPE_SAM)
				{
					tmpcards = GetACardSet(aryCurrHandCard, CardSet.TYPE_SAM, cardselected, 3);
					for (i = 0; i < aryCurrHandCard.Length; i++)
					{
						if (tmpcards[i] > 0 && remindcards[i] < 0 && aryCurrHandCard[i]>=0)
						{
							remindcards[i] = aryCurrHandCard[i];
						}
					}
				}
                else if (curcardset.getType() == CardSet.TYPE_SANH)
				{
					// The straight must have as many cards as the one on the table, which is why
					// the length comes from curcardset.getLength().
					tmpcards = GetACardSet(aryCurrHandCard, CardSet.TYPE_SANH, cardselected, curcardset.getLength());
					for (i = 0; i < aryCurrHandCard.Length; i++)
					{
						if (tmpcards[i] > 0 && remindcards[i] < 0 && aryCurrHandCard[i]>=0)
						{
							remindcards[i] = aryCurrHandCard[i];
						}
					}
				}
				else if (curcardset.getType() == CardSet.TYPE_BADOITHONG)
				{
					//doi thong tiep theo
					bool found2 = false;
					
					//3 doi thong
					if (!found2)
					{
						// Nothing in this branch sets found2, so the tu quy search below also runs
						// and its picks are merged with the three-pair picks.
						tmpcards = GetACardSet(aryCurrHandCard, CardSet.TYPE_BADOITHONG, cardselected, 6);
						for (i = 0; i < aryCurrHandCard.Length; i++)
						{
							if (tmpcards[i] > 0 && remindcards[i] < 0 && aryCurrHandCard[i]>=0)
							{
								remindcards[i] = aryCurrHandCard[i];
							}
						}
					}
					
					//tu quy
					if (!found2)
					{
						tmpcards = GetACardSet(aryCurrHandCard, CardSet.TYPE_TUQUY, cardselected, 4);
						for (i = 0; i < aryCurrHandCard.Length; i++)
						{
							if (tmpcards[i] > 0 && remindcards[i] < 0 && aryCurrHandCard[i] >= 0)
							{
								remindcards[i] = aryCurrHandCard[i];
							}
						}
					}
					
				}
				else if (curcardset.getType() == CardSet.TYPE_TUQUY)
				{
					bool found2 = false;
					
					//tu quy
					if (!found2)
					{
						// As in the branch above, found2 stays false, so both the four-of-a-kind
						// and four-pair searches run and their marks are combined.
						tmpcards = GetACardSet(aryCurrHandCard, CardSet.TYPE_TUQUY, cardselected, 4);
						for (i = 0; i < aryCurrHandCard.Length; i++)
						{
							if (tmpcards[i] > 0 && remindcards[i] < 0 && aryCurrHandCard[i] >= 0)
							{
								remindcards[i] = aryCurrHandCard[i];
							}
						}
					}
					
					//4 doi thong
					if (!found2)
					{
						tmpcards = GetACardSet(aryCurrHandCard, CardSet.TYPE_BONDOITHONG, cardselected, 8);
						for (i = 0; i < aryCurrHandCard.Length; i++)
						{
							if (tmpcards[i] > 0 && remindcards[i] < 0 && aryCurrHandCard[i]>=0)
							{
								remindcards[i] = aryCurrHandCard[i];
							}
						}
					}
					
				}
				else if (curcardset.getType() == CardSet.TYPE_BONDOITHONG)
				{
					//4 doi thong
					tmpcards = GetACardSet(aryCurrHandCard, CardSet.TYPE_BONDOITHONG, cardselected, 8);
					for (i = 0; i < aryCurrHandCard.Length; i++)
					{
						if (tmpcards[i] > 0 && remindcards[i] < 0 && aryCurrHandCard[i]>=0)
						{
							remindcards[i] = aryCurrHandCard[i];
						}
					}
				}
			}

			// First counts the picks, then copies their hand indices in hand order. A picked card
			// of value 0 still counts, because the test is >= 0.
			for (i = 0; i < aryCurrHandCard.Length; i++)
			{
				if (remindcards[i]>=0)
				{
					count++;
				}
			}
			Debug.Log("CAC VI TRI:"+count);
			if(count>0){
				//Export ra thanh cac vi tri trong mang;
				cardinpos = new int[count];
				count = 0;
				for (i = 0; i < aryCurrHandCard.Length; i++)
				{
					if (remindcards[i]>=0)
					{
						cardinpos[count] = i;
						count++;
					}
				}
			}else{
				// If nothing was picked, for example for a table type with no branch above, only
				// the clicked card's index is returned.
				cardinpos = new int[1];
				cardinpos[0] =index;

			}
			return cardinpos;
		}

		/// <summary>
		/// Masks the hand in place: every entry that cannot be played is overwritten with -1 and
		/// playable entries keep their values. Against a set on the table, each candidate set is
		/// marked by checkAvailablePos and the marks are combined. A curcardset type with no branch
		/// here leaves every entry at -1.
		/// </summary>
		internal void ShowAvailableCard(int[] aryCurrHandCard)
		{
			int i = 0;
			int[] availablecards;
			int[] remindcards = new int[aryCurrHandCard.Length];
			//kiem tra đánh bài gì
			if (curcardset != null) {
				{
					for (i = 0; i < aryCurrHandCard.Length; ++i) {
						remindcards [i] = -1;
					}
					
					if (curcardset.getType () == CardSet.TYPE_COC) {
						// getBigcard gives the card to beat, and checkAvailablePos marks each card
						// that compareCard ranks above it.
						availablecards = checkAvailablePos (aryCurrHandCard, CardSet.TYPE_COC, curcardset.getBigcard (), 1);
						for (i = 0; i < aryCurrHandCard.Length; i++) {
							if (availablecards [i] > 0 && remindcards [i] < 0)
							{
								remindcards [i] = aryCurrHandCard [i];
							}
						}
					} else if (curcardset.getType () == CardSet.TYPE_QUAN2DEN || curcardset.getType () == CardSet.TYPE_QUAN2DO)
					{
						// Against group-1 cards, higher single cards plus three pairs, four of a
						// kind and four pairs are allowed.
						availablecards = checkAvailablePos (aryCurrHandCard, CardSet.TYPE_COC, curcardset.getBigcard (), 1);
						for (i = 0; i < aryCurrHandCard.Length; i++) {
							if (availablecards [i] > 0 && remindcards [i] < 0) 
							{
								remindcards [i] = aryCurrHandCard [i];
							}
						}
						//3 doi thong
						availablecards = checkAvailablePos (aryCurrHandCard, CardSet.TYPE_BADOITHONG, -1, 6);
						for (i = 0; i < aryCurrHandCard.Length; i++)
						{
							if (availablecards [i] > 0 && remindcards [i] < 0) 
							{
								remindcards [i] = aryCurrHandCard [i];
							}
						}
						//tu quy
						availablecards = checkAvailablePos (aryCurrHandCard, CardSet.TYPE_TUQUY, -1, 4);
						for (i = 0; i < aryCurrHandCard.Length; i++) {
							if (availablecards [i] > 0 && remindcards [i] < 0) 
							{
								remindcards [i] = aryCurrHandCard [i];
							}
						}
						//4 doi thong
						availablecards = checkAvailablePos (aryCurrHandCard, CardSet.TYPE_BONDOITHONG, -1, 8);
						for (i = 0; i < aryCurrHandCard.Length; i++)
						{
							if (availablecards [i] > 0 && remindcards [i] < 0) 
							{
								remindcards [i] = aryCurrHandCard [i];
							}
						}
						Debug.Log("Check xong");
					} else if (curcardset.getType () == CardSet.TYPE_DOI)
					{
						availablecards = checkAvailablePos (aryCurrHandCard, CardSet.TYPE_DOI, curcardset.getBigcard (), 2);
						for (i = 0; i < aryCurrHandCard.Length; i++)
						{
							if (availablecards [i] > 0 && remindcards [i] < 0)
							{
								remindcards [i] = aryCurrHandCard [i];
							}
						}
					} else if (curcardset.getType () == CardSet.TYPE_DOI2)
					{
						availablecards = checkAvailablePos (aryCurrHandCard, CardSet.TYPE_DOI2, curcardset.getBigcard (), 2);
						for (i = 0; i < aryCurrHandCard.Length; i++)
						{
							if (availablecards [i] > 0 && remindcards [i] < 0) 
							{
								remindcards [i] = aryCurrHandCard [i];
							}
						}
						//tu quy
						availablecards = checkAvailablePos (aryCurrHandCard, CardSet.TYPE_TUQUY, -1, 4);
						for (i = 0; i < aryCurrHandCard.Length; i++)
						{
							if (availablecards [i] > 0 && remindcards [i] < 0) 
							{
								remindcards [i] = aryCurrHandCard [i];
							}
						}
					}else if (curcardset.getType () == CardSet.TYPE_SAM)
					{
						availablecards = checkAvailablePos (aryCurrHandCard, CardSet.TYPE_SAM, curcardset.getBigcard (), 3);
						for (i = 0; i < aryCurrHandCard.Length; i++) {
							if (availablecards [i] > 0 && remindcards [i] < 0) 
							{
								remindcards [i] = aryCurrHandCard [i];
							}
						}
					}else if (curcardset.getType () == CardSet.TYPE_BA2)
					{
						availablecards = checkAvailablePos (aryCurrHandCard, CardSet.TYPE_BA2, curcardset.getBigcard (), 3);
						for (i = 0; i < aryCurrHandCard.Length; i++)
						{
							if (availablecards [i] > 0 && remindcards [i] < 0)
							{
								remindcards [i] = aryCurrHandCard [i];
							}
						}
					}else if (curcardset.getType () == CardSet.TYPE_SANH)
					{
						availablecards = checkAvailablePos(aryCurrHandCard, CardSet.TYPE_SANH, curcardset.getBigcard(), curcardset.getLength());
						for (i = 0; i < aryCurrHandCard.Length; i++)
						{
							if (availablecards[i] > 0 && remindcards[i] < 0)
							{
								remindcards[i] = aryCurrHandCard[i];
							}
						}
					}else if (curcardset.getType () == CardSet.TYPE_BADOITHONG)
					{
						availablecards = checkAvailablePos (aryCurrHandCard, CardSet.TYPE_BADOITHONG, curcardset.getBigcard (), 6);
						for (i = 0; i < aryCurrHandCard.Length; i++) {
							if (availablecards [i] > 0 && remindcards [i] < 0) 
							{
								remindcards [i] = aryCurrHandCard [i];
							}
						}
						availablecards = checkAvailablePos (aryCurrHandCard, CardSet.TYPE_TUQUY, -1, 4);
						for (i = 0; i < aryCurrHandCard.Length; i++)
						{
							if (availablecards [i] > 0 && remindcards [i] < 0)
							{
								remindcards [i] = aryCurrHandCard [i];
							}
						}
						//4 doi thong
						availablecards = checkAvailablePos (aryCurrHandCard, CardSet.TYPE_BONDOITHONG, -1, 8);
						for (i = 0; i < aryCurrHandCard.Length; i++)
						{
							if (availablecards [i] > 0 && remindcards [i] < 0) 
							{
								remindcards [i] = aryCurrHandCard [i];
							}
						}
					}else if (curcardset.getType () == CardSet.TYPE_TUQUY)
					{
						availablecards = checkAvailablePos (aryCurrHandCard, CardSet.TYPE_TUQUY, curcardset.getBigcard (), 4);
						for (i = 0; i < aryCurrHandCard.Length; i++)
						{
							if (availablecards [i] > 0 && remindcards [i] < 0)
							{
								remindcards [i] = aryCurrHandCard [i];
							}
						}
						availablecards = checkAvailablePos (aryCurrHandCard, CardSet.TYPE_BONDOITHONG, -1, 8);
						for (i = 0; i < aryCurrHandCard.Length; i++)
						{
							if (availablecards [i] > 0 && remindcards [i] < 0)
							{
								remindcards [i] = aryCurrHandCard [i];
							}
						}
					}else if (curcardset.getType () == CardSet.TYPE_BONDOITHONG)
					{
						availablecards = checkAvailablePos (aryCurrHandCard, CardSet.TYPE_BONDOITHONG, curcardset.getBigcard (), 8);
						for (i = 0; i < aryCurrHandCard.Length; i++) {
							if (availablecards [i] > 0 && remindcards [i] < 0) 
							{
								remindcards [i] = aryCurrHandCard [i];
							}
						}
					}
				}
			} else {
				//Neu lan danh dau
				if (Turnnum == 0 && Muspush3bich == true)
				{
					// On the first turn with Muspush3bich set, only combinations built from the
					// lowest slots are offered. checkAvailablePosWith3Bich receives 11 as bigCard
					// and uses it only in its single-card check.
					for (i = 0; i < aryCurrHandCard.Length; ++i) {
						remindcards [i] = -1;
					}
					availablecards = checkAvailablePosWith3Bich (aryCurrHandCard, CardSet.TYPE_COC, 11, 1);
					for (i = 0; i < aryCurrHandCard.Length; i++) {
						if (availablecards [i] > 0 && remindcards [i] < 0) 
						{
							remindcards [i] = aryCurrHandCard [i];
						}
					}

					availablecards = checkAvailablePosWith3Bich (aryCurrHandCard, CardSet.TYPE_DOI, 11, 2);
					for (i = 0; i < aryCurrHandCard.Length; i++) {
						if (availablecards [i] > 0 && remindcards [i] < 0) 
						{
							remindcards [i] = aryCurrHandCard [i];
						}
					}
					availablecards = checkAvailablePosWith3Bich (aryCurrHandCard, CardSet.TYPE_SAM, 11, 3);
					for (i = 0; i < aryCurrHandCard.Length; i++) {
						if (availablecards [i] > 0 && remindcards [i] < 0) 
						{
							remindcards [i] = aryCurrHandCard [i];
						}
					}
					availablecards = checkAvailablePosWith3Bich (aryCurrHandCard, CardSet.TYPE_SANH, 11, 0);
					for (i = 0; i < aryCurrHandCard.Length; i++) {
						if (availablecards [i] > 0 && remindcards [i] < 0) 
						{
							remindcards [i] = aryCurrHandCard [i];
						}
					}
					availablecards = checkAvailablePosWith3Bich (aryCurrHandCard, CardSet.TYPE_BADOITHONG, 11, 6);
					for (i = 0; i < aryCurrHandCard.Length; i++) {
						if (availablecards [i] > 0 && remindcards [i] < 0) 
						{
							remindcards [i] = aryCurrHandCard [i];
						}
					}
					availablecards = checkAvailablePosWith3Bich (aryCurrHandCard, CardSet.TYPE_BONDOITHONG, 11, 8);
					for (i = 0; i < aryCurrHandCard.Length; i++) {
						if (availablecards [i] > 0 && remindcards [i] < 0) 
						{
							remindcards [i] = aryCurrHandCard [i];
						}
					}
				} else 
				{
					// With no restriction every entry is copied, so entries that were already -1
					// stay masked.
					for (i = 0; i < aryCurrHandCard.Length; ++i) {
						remindcards [i] = aryCurrHandCard [i];
					}
				}
			}
			
			// Only negative marks are written back, so the values of playable cards are left as
			// they were.
			for (i = 0; i < aryCurrHandCard.Length; i++)
			{
				if (remindcards[i]<0)
				{
					aryCurrHandCard[i] = remindcards[i];
				}
			}
		}

		/// <summary>
		/// Returns an array the length of the hand, with 1 at each index picked for a cardType
		/// combination around cardselected and -1 elsewhere. It first tallies the non-negative
		/// cards into rank slots, then picks actual hand entries.
		/// </summary>
		private int[] GetACardSet(int[] aryCurrHandCard, int cardType, int cardselected, int len)
		{
			int i, j;
			int[] remindcards = new int[aryCurrHandCard.Length];
			
			// maxvalueinpos holds the strongest card seen in each slot (-1 if none) and
			// countcardinpos holds how many cards fell there. Both are indexed in compareCard
			// order from weakest to strongest.
			int[] maxvalueinpos =new int[maxcardplayer];
			int[] countcardinpos = new int[maxcardplayer];
			String strverifycard = string.Empty;
			for (i = 0; i < maxcardplayer; i++)
			{
				maxvalueinpos[i] = -1;
				countcardinpos[i] = 0;
			}
			//verify cards;
			for (i = 0; i < aryCurrHandCard.Length; i++)
			{
				remindcards[i] = -1;
				// Builds a debug line of group+1 and remainder for each entry. It has no effect on
				// the result.
				strverifycard+=" "+ (int)(aryCurrHandCard[i]/4+1)+"/"+(int)(aryCurrHandCard[i]%4);
			}
			Debug.Log("==============");
			Debug.Log(strverifycard);

            // With maxcardplayer 13, card 4 (group 1) goes to slot 12, card 2 (group 0) to slot
            // 11, and card 20 (group 5) to slot 3.
            for (i = 0; i < aryCurrHandCard.Length; i++) {
				if (aryCurrHandCard [i] >= 0)
				{
					// kiem tra 2
					if (((int)(aryCurrHandCard [i] / 4)) == 1)
					{
						j = maxcardplayer - 1;
					}
					else if (((int)(aryCurrHandCard [i] / 4)) == 0)
					{
						j = maxcardplayer - 2;
					}
					else
					{
						j = ((int)(aryCurrHandCard [i] / 4) - 2);
					}
					countcardinpos [j]++;
					// compareCard against the initial -1 always returns 1, so the first card in a
					// slot becomes its maximum.
					if (compareCard (aryCurrHandCard [i], maxvalueinpos [j]) > 0)
					{
						maxvalueinpos [j] = aryCurrHandCard [i];
					}
				}
			}
			// The clicked card is taken first, then other cards of its group until len is reached.
			// For hand [20,21,22,5], cardselected 21 and len 2, this marks index 1 and then index
			// 0, giving [1,1,-1,-1].
			if (cardType == CardSet.TYPE_DOI)
			{
				int count = 0;
					
				for (j = 0; j < aryCurrHandCard.Length; j++)
				{
					if (aryCurrHandCard[j] == cardselected)
					{
						remindcards[j] = 1;
						count++;
						if (count == len)
						{
							break;
						}
					}
				}
					
				for (j = 0; j <aryCurrHandCard.Length; j++)
				{
					if (((int)(aryCurrHandCard[j] / 4)) == ((int)(cardselected / 4)) && aryCurrHandCard[j] != cardselected && aryCurrHandCard[j] >= 0)
					{
						remindcards[j] = 1;
						count++;
						if (count == len)
						{
							break;
						}
					}
				}
			}
			// Same two-step pick as the TYPE_DOI branch: the clicked card first, then same-group
			// cards up to len.
			if (cardType == CardSet.TYPE_DOI2)
			{
				int count=0;
				
                for (j = 0; j < aryCurrHandCard.Length; j++)
				{
					if (aryCurrHandCard[j] == cardselected)
					{
						remindcards[j] = 1;
						count++;
						if (count == len)
						{
							break;
						}
					}
				}
				
                    for (j = 0; j < aryCurrHandCard.Length; j++)
				{
					if (((int)(aryCurrHandCard[j] / 4)) == ((int)(cardselected / 4)) && aryCurrHandCard[j] != cardselected && aryCurrHandCard[j] >= 0)
					{
						remindcards[j] = 1;
						count++;
						if (count == len)
						{
							break;
						}
					}
				}
			}else if (cardType == CardSet.TYPE_SAM)
			{
					int count=0;
					
                    for (j = 0; j < aryCurrHandCard.Length; j++)
					{
						if (aryCurrHandCard[j] == cardselected)
						{
							remindcards[j] = 1;
							count++;
							if (count == len)
							{
								break;
							}
						}
					}
					
                    for (j = 0; j < aryCurrHandCard.Length; j++)
					{
						if (((int)(aryCurrHandCard[j] / 4)) == ((int)(cardselected / 4)) && aryCurrHandCard[j] != cardselected && aryCurrHandCard[j] >= 0)
						{
							remindcards[j] = 1;
							count++;
							if (count == len)
							{
								break;
							}
						}
					}
			}
			else if (cardType == CardSet.TYPE_SANH)
			{
				// maxendpos is the clicked card's slot, and the hard-coded 11 equals the group-0
				// slot maxcardplayer-2 when maxcardplayer is 13. A group-1 card leaves both at -1,
				// so the range loop below never runs and nothing is marked.
				int minstartpos=-1;
				int maxendpos = -1;
				if(cardselected/4 ==0){
					minstartpos=11;
					maxendpos =11;
				}else if(cardselected/4 !=1){
					minstartpos= (int)cardselected / 4-2;
					maxendpos = minstartpos;
				}
				//Lay bai
				int count=0;
				// Walks down from the clicked slot while the slots have cards, stopping at len
				// slots or at the first gap. minstartpos then becomes the lowest slot reached.
				if(minstartpos>=0 && countcardinpos[minstartpos]>0 && maxvalueinpos[minstartpos]>=0){
					count=1;
					while(minstartpos-count>=0 && count<len){
						Debug.Log("checksanh="+count);
						if(countcardinpos[minstartpos-count]>0 && maxvalueinpos[minstartpos-count]>=0){
							Debug.Log("===>");
							count++;
						}else{
							break;
						}
							
					}					
					minstartpos= minstartpos-count+1;
				}
				//Lay bai theo chieu toi thieu->toi da
				Debug.Log("Lay 1 SANH->minendpos=" +minstartpos+"|len="+len+"|checksanh="+count);
				// Takes one card per slot from minstartpos upward, and the clicked card itself in
				// its own slot. For hand 12, 16, 21 with cardselected 21 and len 3, the walk
				// reaches slot 1, and the loop marks 12, 16 and 21.
				for(i=minstartpos;i>=0 && i<minstartpos+len;i++){
					if(maxendpos !=i){
						for (j = 0; j <aryCurrHandCard.Length; j++)
						{
							if (aryCurrHandCard[j] >= 0 && (aryCurrHandCard[j] / 4) == ((int)(maxvalueinpos [i] / 4)))
							{
								remindcards[j] = 1;
								break;
							}
						}
					}else{
						for (j = 0; j < aryCurrHandCard.Length; j++)
						{
							if (aryCurrHandCard[j] == cardselected)
							{
								remindcards[j] = 1;
								break;
							}
						}
					}
				}
				
			}//Check tu quy;
			else if (cardType == CardSet.TYPE_TUQUY)
			{
				// Four of a kind is picked only if the clicked card's slot holds exactly four
				// cards, and then every card of that group is marked.
				int minstartpos=-1;
				if(cardselected/4 ==0){
					minstartpos=11;
				}else if(cardselected/4 !=1){
					minstartpos= (int)cardselected / 4-2;
				}
				if(minstartpos>=0 && countcardinpos[minstartpos]==4 ){
					for (j = 0; j < aryCurrHandCard.Length; j++)
					{
						if (((int)(aryCurrHandCard[j] / 4)) == ((int)(maxvalueinpos [minstartpos] / 4))  && maxvalueinpos [minstartpos] >=0)
						{
							remindcards[j] = 1;
						}
					}
				}
			}
			//Check ba doi thong
			else if (cardType == CardSet.TYPE_BADOITHONG)
			{
				// Same slot mapping as the straight. This is the three-pair case when called with
				// len 6, so len/2 is the number of consecutive slots needed.
				int minstartpos=-1;
				int maxendpos = -1;
				if(cardselected/4 ==0){
					minstartpos=11;
					maxendpos =11;
				}else if(cardselected/4 !=1){
					minstartpos= (int)cardselected / 4-2;
					maxendpos = minstartpos;
				}
				Debug.Log("Kiem tra 3 doi thong:"+minstartpos);
				if(minstartpos>=0){
					int count=0;
					bool isOk=false;
					if(countcardinpos[minstartpos]>0 && maxvalueinpos[minstartpos]>=0){
						// Scanning downward over the window ending at the clicked slot, the last
						// assignment leaves minstartpos at the lowest slot in that window holding
						// two or more cards.
						for(i=maxendpos;i>maxendpos-len/2;i--){
							if(i>=0 && countcardinpos[i]>=2 && maxvalueinpos[i]>=0){
								minstartpos=i;
							}
						}
						// The run counts as complete only if every one of the len/2 slots from
						// minstartpos upward holds a pair. With pairs in slots 1, 2 and 3 and the
						// clicked card in slot 3, count reaches 3 and isOk is true.
						for(i=(int)minstartpos;i<minstartpos+len/2;i++){
							if(countcardinpos[i]>=2 && maxvalueinpos[i]>=0){
								count++;
							}
						}
						if(count==len/2){
							isOk = true;
						}
					}

					//Neu du bo doi thong thi lay bai ra
					if(isOk ){
						int countpair=0;
						// Two cards are taken per slot. In the clicked slot the clicked card goes
						// first, followed by one other card of the same group.
						for(i=(int)minstartpos;i<minstartpos+len/2;i++){
							if(maxendpos != i){
								countpair=0;
								for (j = 0; j <aryCurrHandCard.Length; j++)
								{
									// Uses >= 0, so card value 0 is picked too, and -1 (not playable) is not,
									// as a pair member here.
									if (aryCurrHandCard[j]>=0 && (aryCurrHandCard[j] / 4) == ((int)(maxvalueinpos [i] / 4)))
									{
										remindcards[j] = 1;
										countpair++;
										if(countpair==2){
											break;
										}
									}
								}
							}else{
								countpair=0;
								for (j = 0; j < aryCurrHandCard.Length; j++)
								{
									if (aryCurrHandCard[j] == cardselected)
									{
										remindcards[j] = 1;
										countpair++;
										break;
									}
								}
								for (j = 0; j < aryCurrHandCard.Length; j++)
								{
									if (aryCurrHandCard[j]>=0 && aryCurrHandCard[j] != cardselected && (aryCurrHandCard[j] / 4) == ((int)(maxvalueinpos [i] / 4)) )
									{
										remindcards[j] = 1;
										countpair++;
										if(countpair==2){
											break;
										}
									}
								}
							}
						}
					}
				}
			}
			//Check 4 doi thong
			else if (cardType == CardSet.TYPE_BONDOITHONG)
			{
				// Four-pair variant of the block above: with len 8 the window and the run both
				// span four slots.
				int minstartpos=-1;
				int maxendpos = -1;
				if(cardselected/4 ==0){
					minstartpos=11;
					maxendpos =11;
				}else if(cardselected/4 !=1){
					minstartpos= (int)cardselected / 4-2;
					maxendpos = minstartpos;
				}
				if(minstartpos>=0){
					int count=0;
					bool isOk=false;
					
					//Lay bai theo chieu toi thieu->toi da
					if(countcardinpos[minstartpos]>0 && maxvalueinpos[minstartpos]>=0){
						for(i=maxendpos;i>maxendpos-len/2;i--){
							if(i>=0 && countcardinpos[i]>=2 && maxvalueinpos[i]>=0){
								minstartpos=i;
							}
						}
						for(i=(int)minstartpos;i<minstartpos+len/2;i++){
							if(countcardinpos[i]>=2 && maxvalueinpos[i]>=0){
								count++;
							}
						}
						if(count==len/2){
							isOk = true;
						}
					}
					if(isOk ){
						int countpair=0;
						for(i=(int)minstartpos;i<minstartpos+len/2;i++){
							if(maxendpos !=i){
								countpair=0;
								for (j = 0; j <aryCurrHandCard.Length; j++)
								{
									if(aryCurrHandCard[j]>=0 && (aryCurrHandCard[j] / 4) == ((int)(maxvalueinpos [i] / 4)))
									{
										remindcards[j] = 1;
										countpair++;
										if(countpair==2){
											break;
										}
									}
								}
							}else{
								countpair=0;
								for (j = 0; j < aryCurrHandCard.Length; j++)
								{
									if (aryCurrHandCard [j] == cardselected)
									{
										remindcards [j] = 1;
										countpair++;
										break;
									}
								}
								for (j = 0; j < aryCurrHandCard.Length; j++)
								{
									if (aryCurrHandCard[j]>=0 && aryCurrHandCard [j] != cardselected && (aryCurrHandCard [j] / 4) == ((int)(maxvalueinpos [i] / 4)))
									{
										remindcards [j] = 1;
										countpair++;
										if (countpair == 2)
										{
											break;
										}
									}
								}
							}
						}
					}
				}
			}
			return remindcards;
		}
		/// <summary>
		/// Marks every hand entry that can belong to a cardType set beating bigCard. It returns 1
		/// or -1 per hand index, with the same layout as GetACardSet.
		/// </summary>
		private int[] checkAvailablePos(int[] aryCurrHandCard, int cardType, int bigCard, int len)
		{
			int i, j;
			
			int[] remindcards = new int[aryCurrHandCard.Length];
			int[] maxvalueinpos =new int[maxcardplayer];
			int[] countcardinpos = new int[maxcardplayer];
			for (i = 0; i < maxcardplayer; i++)
			{
				maxvalueinpos[i] = -1;
				countcardinpos[i] = 0;
			}
			for (i = 0; i < aryCurrHandCard.Length; i++)
			{
				remindcards[i] = -1;
			}

            // Unlike GetACardSet, this tally does not skip negative entries. In C#, -1/4 is 0, so
            // a masked entry is counted in the group-0 slot.
            for (i = 0; i < aryCurrHandCard.Length; i++) {
				// kiem tra 2
				if (((int)(aryCurrHandCard [i] / 4)) == 1)
				{
					j = maxcardplayer - 1;
				}
				else if (((int)(aryCurrHandCard [i] / 4)) == 0)
				{
					j = maxcardplayer - 2;
				}
				else
				{
					j = ((int)(aryCurrHandCard [i] / 4) - 2);
				}
				countcardinpos [j]++;
				if (compareCard (aryCurrHandCard [i], maxvalueinpos [j]) > 0)
				{
					maxvalueinpos [j] = aryCurrHandCard [i];
				}
			}
			// Single cards: each entry that compareCard ranks above bigCard is marked. The group-1
			// log line only reports the result.
			if (cardType == CardSet.TYPE_COC) {
                for (i = 0; i < aryCurrHandCard.Length; i++) {
                    if (compareCard(aryCurrHandCard [i], bigCard)>0) {
						remindcards [i] = 1; 
                    }  
					if(aryCurrHandCard [i]/4 == 1){
						Debug.Log("TRUONG HOP 2:"+aryCurrHandCard [i]+"|"+bigCard+"-->"+remindcards [i]);
					}
				}
			}else if (cardType == CardSet.TYPE_DOI)
			{
                // A slot qualifies when it has at least len cards and its strongest card beats
                // bigCard, and then every card of that group is marked. With bigCard 21 and 20 and
                // 23 in hand, top 20 beats 21, so both are marked.
                for (i = 0; i < countcardinpos.Length; i ++) {
					if (countcardinpos [i] >= len && compareCard(maxvalueinpos [i] , bigCard) > 0)
					{
						for (j = 0; j < aryCurrHandCard.Length; j++)
						{
							if ((aryCurrHandCard [j] / 4) == ((int)(maxvalueinpos [i] / 4)))
							{
								remindcards [j] = 1;
							}
						}
					}
				}
			} else if (cardType == CardSet.TYPE_DOI2)
			{
				for (i = 0; i < countcardinpos.Length; i++) {
					if (countcardinpos[i] >= len && compareCard(maxvalueinpos [i], bigCard) > 0)
					{
						for (j = 0; j < aryCurrHandCard.Length; j++)
						{
							if ((aryCurrHandCard [j] / 4) == ((int)(maxvalueinpos [i] / 4)))
							{
								remindcards [j] = 1;
							}
						}
					}
				}
			}else if (cardType == CardSet.TYPE_SAM)
			{
				// The count threshold here is 3, not len.
				for (i = 0; i < countcardinpos.Length; i++) {
					if (countcardinpos[i] >= 3 && compareCard(maxvalueinpos [i] , bigCard) > 0)
					{
						for (j = 0; j < aryCurrHandCard.Length; j++)
						{
							if ((aryCurrHandCard [j] / 4) == ((int)(maxvalueinpos [i] / 4)))
							{
								remindcards [j] = 1;
							}
						}
					}
				}
			} else if (cardType == CardSet.TYPE_SANH)
			{
				// minendpos is bigCard's slot. Group-1 leaders, and slots below 2, leave the check
				// disabled, because a top slot needs two slots beneath it.
				int minendpos=-1;
				if(bigCard/4 ==0){
					minendpos=11;
				}else if(bigCard/4 !=1){
					minendpos= (int)bigCard / 4-2;
				}
				if(minendpos>=2){
					// Each slot from bigCard's slot upward, except the last one, is tried as the
					// top of the straight. It counts only if it beats bigCard and the len-1 slots
					// just below it all hold cards. With bigCard 20, hand 17, 21, 25 and len 3,
					// slot 4 qualifies and all three cards are marked.
					for(i=minendpos;i<maxvalueinpos.Length-1;i++){
						int sanh=0;
						if (countcardinpos [i] > 0 && compareCard (maxvalueinpos [i], bigCard) > 0)
						{
							sanh++;
							for(j=1;j<len;j++){
								if(countcardinpos [i-j] > 0){
									sanh++;
								}
							}
						}
						
						if (sanh==len)//Tim dc SANH
						{
							Debug.Log("SANH->minendpos=" +i+"|len="+len+"|maxvalue="+(int)(maxvalueinpos[i]/4+1)+"/"+maxvalueinpos[i]%4);
							for (j = 0; j < aryCurrHandCard.Length; j++)
							{
								if ((aryCurrHandCard [j] / 4) == ((int)(maxvalueinpos[i] / 4)) && compareCard(aryCurrHandCard[j], bigCard)>0)
								{
									remindcards [j] = 1;
								} //Neu ra doi 2 
								// When the top is a group-0 card, groups 13-len+1 through 12 are
								// marked as the rest of the run. For len 3 that is groups 11 and
								// 12.
								if (maxvalueinpos[i]/4 == 0){ //Neu header la 2
									if ((int)(aryCurrHandCard [j] / 4) < 13 && ((int)(aryCurrHandCard [j] / 4)) > (13-len))
									{
										remindcards [j] = 1;
									}
								}else if (((int)(aryCurrHandCard [j] / 4)) < ((int)(maxvalueinpos[i] / 4)) && ((int)(aryCurrHandCard [j] / 4)) > ((int)(maxvalueinpos[i] / 4)-len))
								{
									remindcards [j] = 1;
								}
							}
						}
					}
				}
			} else if (cardType == CardSet.TYPE_TUQUY)
			{
				//Check tu quy
				for (i=0;i<countcardinpos.Length-1; i++)
				{
					// The last slot is excluded by the loop bound. A slot needs exactly four cards
					// and a top card beating bigCard.
					if(countcardinpos[i] ==4 && compareCard(maxvalueinpos[i],bigCard)>0 && maxvalueinpos[i]>=0){
						for (j = 0; j < aryCurrHandCard.Length; j++)
						{
							if (((int)(aryCurrHandCard [j] / 4)) == ((int)(maxvalueinpos [i] / 4)) )
							{
								remindcards [j] = 1;
							}
						}
					}
				}
			}
			else if (cardType == CardSet.TYPE_BADOITHONG)
			{
				//Check ba doi thong
				int minendpos =0;
				// With no card to beat (bigCard -1), the scan starts at slot 2, the lowest slot
				// that can top three pairs. A group-1 bigCard leaves minendpos 0, so nothing is
				// marked.
				if(bigCard>=0){
					if(bigCard/4 ==0){
						minendpos=11;
					}else if(bigCard/4 !=1){
						minendpos= (int)bigCard / 4-2;
					}
				}else{
					minendpos =2;
				}
				if(minendpos>=2){
					// A top slot qualifies when it and the two slots below each hold two or more
					// cards, making doithong equal to len. Each card of the lower two groups is
					// marked, plus top-group cards that beat bigCard.
					for(i=minendpos;i<maxvalueinpos.Length-1;i++){
						int doithong=0;
						if (countcardinpos[i] >=2 && compareCard(maxvalueinpos[i],bigCard)>0 && maxvalueinpos[i]>=0)
						{
							doithong+=2;
							for(j=1;j<3;j++){
								if(countcardinpos [i-j] >=2 ){
									doithong+=2;
								}
							}
						}
						
						if (doithong==len)
						{
							Debug.Log("checkbadoithong:len="+len);
							for (j = 0; j < aryCurrHandCard.Length; j++)
							{
								if ((aryCurrHandCard [j] / 4) == ((int)(maxvalueinpos[i] / 4)) && compareCard(aryCurrHandCard[j], bigCard)>0)
								{
									remindcards [j] = 1;
								} //Neu ra doi 2 
								if (maxvalueinpos[i]/4 == 0){ //Neu header la 2
									if ((int)(aryCurrHandCard [j] / 4) < 13 && ((int)(aryCurrHandCard [j] / 4)) > 10)
									{
										remindcards [j] = 1;
									}
								}else if (((int)(aryCurrHandCard [j] / 4)) < ((int)(maxvalueinpos[i] / 4)) && ((int)(aryCurrHandCard [j] / 4)) > ((int)(maxvalueinpos[i] / 4)-3))
								{
									remindcards [j] = 1;
								}
							}
						}
					}
				}
			}
			else if (cardType == CardSet.TYPE_BONDOITHONG)
			{
				//Check bon doi thong
				int minendpos = 0;
				// Four-pair version: the default start is slot 3, and the top slot plus the three
				// below it need pairs, giving doithong 8.
				if(bigCard>=0){
					if(bigCard/4 ==0){
						minendpos=11;
					}else if(bigCard/4 !=1){
						minendpos= (int)bigCard / 4-2;
					}
				}else{
						minendpos =3;
				}
				if(minendpos>=3){
					for(i=minendpos;i<maxvalueinpos.Length-1;i++){
						
						int doithong=0;
						if (countcardinpos[i] >=2 && compareCard(maxvalueinpos[i],bigCard)>0 && maxvalueinpos[i]>=0)
						{
							doithong+=2;
							for(j=1;j<4;j++){
								if(countcardinpos [i-j] >=2 ){
									doithong+=2;
								}
							}
						}
						
						
						if (doithong==len)
						{
							Debug.Log("checkbondoithong:len="+len);
							for (j = 0; j < aryCurrHandCard.Length; j++)
							{
								if ((aryCurrHandCard [j] / 4) == ((int)(maxvalueinpos[i] / 4)) && compareCard(aryCurrHandCard[j], bigCard)>0)
								{
									remindcards [j] = 1;
								} //Neu ra doi 2 
								if (maxvalueinpos[i]/4 == 0){ //Neu header la 2
									if ((int)(aryCurrHandCard [j] / 4) < 13 && ((int)(aryCurrHandCard [j] / 4)) > 9)
									{
										remindcards [j] = 1;
									}
								}else if (((int)(aryCurrHandCard [j] / 4)) < ((int)(maxvalueinpos[i] / 4)) && ((int)(aryCurrHandCard [j] / 4)) > ((int)(maxvalueinpos[i] / 4)-4))
								{
									remindcards [j] = 1;
								}
							}
						}
					}
				}
			}
			return remindcards;
		}
		/// <summary>
		/// Opening-turn variant that only looks at combinations anchored at the lowest slots.
		/// bigCard matters only for single cards, and the len checks decide the pair, triple and
		/// pair-run cases.
		/// </summary>
		private int[] checkAvailablePosWith3Bich(int[] aryCurrHandCard, int cardType, int bigCard, int len)
		{
			int i, j;
			
			int[] remindcards = new int[aryCurrHandCard.Length];
			int[] maxvalueinpos =new int[maxcardplayer];
			int[] countcardinpos = new int[maxcardplayer];
			for (i = 0; i < maxcardplayer; i++)
			{
				maxvalueinpos[i] = -1;
				countcardinpos[i] = 0;
			}
			for (i = 0; i < aryCurrHandCard.Length; i++)
			{
				remindcards[i] = -1;
			}

            for (i = 0; i < aryCurrHandCard.Length; i++) {
				if (((int)(aryCurrHandCard [i] / 4)) == 1)
				{
					j = maxcardplayer - 1;
				}
				else if (((int)(aryCurrHandCard [i] / 4)) == 0)
				{
					j = maxcardplayer - 2;
				}
				else
				{
					j = ((int)(aryCurrHandCard [i] / 4) - 2);
				}
				countcardinpos [j]++;
				if (compareCard(aryCurrHandCard [i], maxvalueinpos [j]) > 0)
				{
					maxvalueinpos [j] = aryCurrHandCard [i];
				}
			}
			if (cardType == CardSet.TYPE_COC) {
                for (i = 0; i < aryCurrHandCard.Length; i++) {
					// compareCard returns 0 only for the identical value, so just the entries
					// equal to bigCard are marked.
					if (compareCard(aryCurrHandCard [i], bigCard) == 0)
					{
						remindcards [i] = 1; 
					}  
				}
			}else if (cardType == CardSet.TYPE_DOI)
			{
                // Only slot 0 is checked. If it holds at least len cards, every card of that group
                // is marked.
                i = 0;
				if (countcardinpos [i] >= len)
				{
					for (j = 0; j < aryCurrHandCard.Length; j++)
					{
						if ((aryCurrHandCard [j] / 4) == ((int)(maxvalueinpos [i] / 4)))
						{
							remindcards [j] = 1;
						}
					}
				}
			}else if (cardType == CardSet.TYPE_SAM)
			{
				i = 0;
				if (countcardinpos[i] >= len)
				{
					for (j = 0; j < aryCurrHandCard.Length; j++)
					{
						if ((aryCurrHandCard [j] / 4) == ((int)(maxvalueinpos [i] / 4)))
						{
							remindcards [j] = 1;
						}
					}
				}
			} else if (cardType == CardSet.TYPE_SANH)
			{
				// Counts consecutive non-empty slots from slot 0 and stops at the first gap. If
				// slots 0, 1 and 2 have cards and slot 3 does not, sum is 3 and all cards in
				// groups 2, 3 and 4 are marked.
				int sum=0;
                for (i=0;i<countcardinpos.Length-1; i++)
				{
					if(countcardinpos[i] >0 ){
                        sum++;
                    }else{
						break;
					}
				}
				if(sum>=3){
					Debug.Log("SANH->3bich=");
					for (j = 0; j < aryCurrHandCard.Length; j++)
					{
                        if ((int)(aryCurrHandCard [j] / 4) < 2 + sum && ((int)(aryCurrHandCard [j] / 4)) >= 2)
						{
							remindcards [j] = 1;
						}
					}
				}
			}
			else if (cardType == CardSet.TYPE_BADOITHONG)
			{
				//Check ba doi thong
				int minendpos;
				// Two is added for each of slots 0 to 2 holding two or more cards, so all three
				// need pairs to reach len 6. Then every card in those groups is marked.
				minendpos=0;
				for(i=0;i<3;i++){
                    if(countcardinpos[i] >=2){
						minendpos+=2;
					}
				}
				if(minendpos==len){
					Debug.Log("3bichcheckbadoithong:len="+len);
					
					for(i=0;i<3;i++){
						for (j = 0; j < aryCurrHandCard.Length; j++)
						{
							if ((aryCurrHandCard [j] / 4) == ((int)(maxvalueinpos[i] / 4)))
							{
								remindcards [j] = 1;
							} 
						}
					}		
				}
			}
			else if (cardType == CardSet.TYPE_BONDOITHONG)
			{
				//Check bon doi thong
				int minendpos=0;
				// Same as above over slots 0 to 3, so len 8 is reached only when all four hold
				// pairs.
				for(i=0;i<4;i++){
					if(countcardinpos[i] >=2){
                        minendpos+=2;
                    }
				}
				if(minendpos==len){
					Debug.Log("3bichcheckbondoithong:len="+len);
					for(i=0;i<4;i++){
						for (j = 0; j < aryCurrHandCard.Length; j++)
						{
							if ((aryCurrHandCard [j] / 4) == ((int)(maxvalueinpos[i] / 4)))
							{
								remindcards [j] = 1;
							} 
						}
					}			
				}
			}
			return remindcards;
		}

		//Cap nhat card set
		internal void UpdateCardSet(byte[] arrposcardOpenEffectInCurTurn)
		{
			// A non-null array becomes the new set to beat, built together with the current
			// Curturn. Null clears it, sending later hand checks back to the leading rules.
			if (arrposcardOpenEffectInCurTurn != null)
			{
				curcardset = new CardSet(arrposcardOpenEffectInCurTurn, Curturn);
			}
			else
			{
				curcardset = null;
			}
		}
		
		/// <summary>
		/// Counts cards whose seat byte is exactly pos+1, so cards already raised by UpdateHaBai
		/// are not counted.
		/// </summary>
		public int getcountcard(int pos){
			int count=0;
			for (int i = 0; i < scards.Length; ++i)
			{
				if ((scardsposition [i] == (pos + 1)))
				{
					count++;
				}
			}	
			return count;
		}

		/// <summary>
		/// Finds the first seat whose user id matches ShareNetWork.player.userid. It stores -1 when
		/// none matches, and then relative seat numbers are only shifted by one.
		/// </summary>
		public void setcurpos(){
			int pos = -1;
			for (int j=0;j< songuoichoimax;++j)
			{
				if (this.playerontable[j].getuserid() == ShareNetWork.player.userid)
				{
					pos = j;
					break;
				}
			}
            this.curuserpos = pos;
            NGUIDebug.Log("+++++++++++++++++" + curuserpos);
        }

		/// <summary>
		/// Shifts the turn pointers: the finishing seat becomes Preturn, inextturn becomes Curturn,
		/// and iturnnum becomes Turnnum. UpdateBoLuot and UpdateTurn below perform the same three
		/// assignments.
		/// </summary>
		internal void UpdateEndTime(int icurturn, int inextturn, int iturnnum)
		{
			Preturn = icurturn;
			Curturn = inextturn;
			Turnnum = iturnnum;
		}
		internal void UpdateBoLuot(int icurturn, int inextturn, int iturnnum)
		{
			Preturn = icurturn;
			Curturn = inextturn;
			Turnnum = iturnnum;
		}
		internal void UpdateTurn(int icurturn, int inextturn, int iturnnum)
		{
			Preturn = icurturn;
			Curturn = inextturn;
			Turnnum = iturnnum;
		}

		/// <summary>
		/// Each byte is an index into scards. Its seat byte is raised by 10 so exact pos+1 matches
		/// no longer find it for seats numbered below 10. Each call adds another 10, and the byte
		/// cast wraps past 255.
		/// </summary>
		internal void UpdateHaBai(byte[] arrposcardOpenEffectInPreTurn)
		{
            if (arrposcardOpenEffectInPreTurn != null)
            {
                int len = arrposcardOpenEffectInPreTurn.Length;
                int pos;
                int cardindex;
                for (int i = 0; i < len; ++i)
                {
                    pos = (int)arrposcardOpenEffectInPreTurn[i];
                    cardindex = (int)Scards[pos]; //Card
                    scardsposition[pos] = (byte)(scardsposition[pos] + 10);
                }
            }
		}
		
		/// <summary>
		/// Requires curcardset to be non-null, as set by UpdateCardSet with a non-null array;
		/// otherwise the call throws.
		/// </summary>
		public byte[] GetCurCardSet()
		{
			return curcardset.getLstcards();
		}
		
		/// <summary>
		/// Same effect as resettable: the next move is treated as leading.
		/// </summary>
		public void SetFirstRound()
		{
			curcardset = null;
		}

		//lay thu tu ng choi dua vao curpos va user id

		public int getposcurturn()
		{
            // The seat whose turn it is, relative to the local player.
            return convpos(curturn);
		}

		/// <summary>
		/// Rotates a seat number so the local seat becomes 0. With songuoichoimax 4 and curuserpos
		/// 2, seat 1 maps to 3 and seat 3 maps to 1. A negative difference wraps once by
		/// songuoichoimax.
		/// </summary>
		public int convpos(int pos)
		{
            int posex = -1;

            posex = pos - curuserpos;

            if (posex < 0)
            {
                posex = songuoichoimax + posex;
            }
            return posex;
		}
		
		/// <summary>
		/// Appends to the event queue that GetEventGame drains in arrival order. inittable does not
		/// clear this queue.
		/// </summary>
		public void  AddEventGame(EventCardGame eventcard){
			lsteventgame.Add(eventcard);
		}

		/// <summary>
		/// Dequeues the oldest event, or returns null when none is pending.
		/// </summary>
		public  EventCardGame GetEventGame()
		{
			EventCardGame eventcard = null;
			if (lsteventgame.Count > 0)
			{
				eventcard = lsteventgame[0];
				lsteventgame.RemoveAt(0);
			}
			return eventcard;
		}
		
	}
}
