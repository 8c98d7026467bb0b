/*
 * A single game event that stores a unit byte and a type byte. For each of four positions it also
 * holds a status, an amount, a total and a user id, along with an element counter and a running
 * total of phe. The static byte values list the unit, type and status codes used with it.
 */
namespace gameplaysources{
    public class EventGame{
        /// <summary>
        /// These are static fields rather than const, so any code can reassign them.
        /// </summary>
        public static byte CHANGE_MONEY=1; 
        public static byte CHANGE_DIAMOND=2; 
        public static byte CHANGE_LEVEL=3; 
        public static byte CHANGE_XP=4; 
        public static byte CHANGE_TASK_COMPLETE=5; 
        public static byte CHANGE_RANK=6; 
        public static byte CHANGE_SEO =7; 
        public static byte CHANGE_GUIBAI =8; 
        public static byte CHANGE_HABAI=9; 
        public static byte WIN_UUU=10; 
        public static byte WIN_BYOTHER=11; 
        
        public static byte LOSE_MOM=20; 
        public static byte LOSE_BOGAME=21; 
        public static byte LOSE_OUTOFCARD=22; 
        public static byte LOSE_EXCEEDPENALTY=23; 

        /// <summary>
        /// The codes are not contiguous: RULE_COMBO8 to RULE_COMBO11 use 50 to 53, while 44 to 46
        /// belong to RULE_BAOU, UP_LEVEL and UP_XP. A new code must avoid every value already in
        /// use.
        /// </summary>
        public static byte RULE_LODEN=30; 
        public static byte RULE_LOCHUNG=31; 
        public static byte RULE_GUIBAI=32; 
        public static byte RULE_SEO=33; 
        public static byte RULE_HABAI=35; 
        public static byte RULE_LODEN1415=36; 
        public static byte RULE_LOCHUNG1415=37; 
        public static byte RULE_COMBO2=38; 
        public static byte RULE_COMBO3=39; 
        public static byte RULE_COMBO4=40; 
        public static byte RULE_COMBO5=41; 
        public static byte RULE_COMBO6=42; 
        public static byte RULE_COMBO7=43; 
        public static byte RULE_COMBO8=50; 
        public static byte RULE_COMBO9=51; 
        public static byte RULE_COMBO10=52; 
        public static byte RULE_COMBO11=53; 
        
        public static byte RULE_BAOU=44; 
        public static byte UP_LEVEL=45; 
        public static byte UP_XP=46; 

        /// <summary>
        /// Status values; each position starts as USER_NOT_EFFECT (0).
        /// </summary>
        public static byte USER_NOT_EFFECT=0; 
        public static byte USER_POSITIVE=1; 
        public static byte USER_NAGATIVE=127; 
        
        
        private byte unit;

        private byte type;

        //status
        private byte[] status;
        //the amount of effect
        private long[] amount;
        private long[] total;
        private int[] useridlist;

        private int countElement;

        private long totalphe;

        /// <summary>
        /// Sizes the four per-position arrays to 4 and zeroes them, so every turn index must lie
        /// between 0 and 3 or the accessors throw IndexOutOfRangeException.
        /// </summary>
        public EventGame(byte unit, byte type){
            this.unit=unit;
            this.type=type;
            this.status=new byte[4];
            this.amount=new long[4];
            this.total=new long[4];
            this.useridlist=new int[4];
            for(int i = 0; i< 4; i++){
                this.status[i]=USER_NOT_EFFECT;
                this.amount[i]=0;
                this.total[i]=0;
                this.useridlist[i]=0;
            }
            countElement=0;
            totalphe=0;
        }

        /// <summary>
        /// Adds to the running total instead of replacing it: calls with 100 and then 50 make
        /// getTotalPhe return 150.
        /// </summary>
        public void setTotalPhe(long phe){
            totalphe=totalphe+phe;
        }

        public long getTotalPhe(){
            return this.totalphe;
        }

        /// <summary>
        /// Only increases by one per call; nothing here resets it.
        /// </summary>
        public void increateCountElement(){
            this.countElement++;
        }
        public int getCountElement(){
            return this.countElement;
        }

        public byte getUnit(){
            return this.unit;
        }
        public byte getType(){
            return this.type;
        }

        public byte getStatus(int turn){
            return this.status[turn];
        }

        /// <summary>
        /// Returns the internal array itself, so writes made through it change this event.
        /// </summary>
        public byte[] getStatus(){
            return this.status;
        }
        public void setStatus(int turn, byte value){
            this.status[turn]=value;
        }
        //amount

        public long getAmount(int turn){
            return this.amount[turn];
        }
        public void setAmount(int turn, long iamount){
            this.amount[turn]=iamount;
        }

        public long getTotal(int turn){
            return this.total[turn];
        }
        public void setTotal(int turn, long itotal){
            this.total[turn]=itotal;
        }
    
        public int getUserid(int turn){
            return this.useridlist[turn];
        }
        public void setUserid(int turn, int iuserid){
            this.useridlist[turn]=iuserid;
        }

        
        

    }
}
