/*
 * Records one round's result per seat in parallel arrays that are all sized to maxplayer when the
 * object is built. Callers fill each seat by turn index through paired setters and read the values
 * back through the getters. The house fee only ever grows through setTotalPhe. countElement is a
 * separate counter that callers bump themselves; it is not tied to how many seats are filled.
 */
namespace gameplaysources {
    public class EventCardGameLieng {

        public static byte CHANGE_MONEY = 1;
        public static byte CHANGE_LEVEL = 2;
        public static byte CHANGE_XP = 3;
        public static byte WIN_TRANG = 10;
        public static byte WIN_DUTMU = 11;
        public static byte WIN_NORMAL = 12;
        public static byte LOSE_CONG = 20;
        public static byte LOSE_NORMAL = 21;
        public static byte RULE_CHAN2DEN = 30;
        public static byte RULE_CHAN2DO = 31;
        public static byte RULE_CHANDOI2 = 32;
        public static byte RULE_CHAN3DOITHONG = 33;
        public static byte RULE_CHANTUQUY = 34;
        public static byte RULE_CHAN4DOITHONG = 36;
        public static byte RULE_THOI = 37;
        public static byte UP_LEVEL = 40;
        public static byte UP_XP = 41;

        public static byte USER_POSITIVE = 1;
        public static byte USER_NAGATIVE = 127;
        /// <summary>
        /// This field has no initializer, so it defaults to 0, and the constructor writes that 0
        /// into every status slot.
        /// </summary>
        public static byte USER_NOT_EFFECT;

        byte unit;
        byte type;
        /// <summary>
        /// value, status, amount, total and useridlist are parallel arrays; index turn always
        /// refers to the same seat in all of them.
        /// </summary>
        byte[] value;
        byte[] status;
        long[] amount;
        long[] total;
        int[] useridlist;

        int countElement = 0;
        long totalphe;

        int maxplayer;

        /// <summary>
        /// A turn outside 0..maxplayer-1 makes any getter or setter throw IndexOutOfRangeException;
        /// a negative maxplayer makes the array allocation throw.
        /// </summary>
        public EventCardGameLieng(byte unit, byte type, int maxplayer){
            this.unit = unit;
            this.type = type;
            this.maxplayer = maxplayer;
            status = new byte[maxplayer];
            amount = new long[maxplayer];
            value = new byte[maxplayer];
            total = new long[maxplayer];
            useridlist = new int[maxplayer];
            for (int i = 0; i < maxplayer; i++)
            {
                status[i] = USER_NOT_EFFECT;
                amount[i] = 0;
                total[i] = 0;
                useridlist[i] = 0;
            }
            countElement = 0;
            totalphe = 0;

        }

        public byte getUnit()
        {
            return unit;
        }

        public void setUnit(byte unit)
        {
            this.unit = unit;
        }

        public byte getValue(int turn)
        {
            return value[turn];
        }

        public void setValue(int turn, int value)
        {
            // The int is cast to byte, which in the default unchecked context keeps only the low 8
            // bits; for example, 300 is stored as 44.
            this.value[turn] = (byte)value;
        }

        public void setTotalPhe(long phe)
        {
            // This adds to the stored fee rather than replacing it: calling setTotalPhe(5) twice
            // returns 10. Only the constructor resets it.
            totalphe += phe;
        }

        public long getTotalPhe()
        {
            return totalphe;
        }

        /// <summary>
        /// This is the only way countElement changes; it is never decremented or reset after
        /// construction.
        /// </summary>
        public void increateCountElement()
        {
            countElement++;
        }

        public int getCountElement()
        {
            return countElement;
        }

        public byte getType()
        {
            return type;
        }

        public byte getStatus(int turn)
        {
            return status[turn];
        }

        public void setStatus(int turn, byte value)
        {
            status[turn] = value;
        }

        public long getAmount(int turn)
        {
            return amount[turn];
        }

        public void setAmount(int turn, long iamount)
        {
            amount[turn] = iamount;
        }

        public long getTotal(int turn)
        {
            return total[turn];
        }

        public void setTotal(int turn, long itotal)
        {
            total[turn] = itotal;
        }

        public int getUserid(int turn)
        {
            return useridlist[turn];
        }

        public void setUserid(int turn, int iuserid)
        {
            useridlist[turn] = iuserid;
        }

        /// <summary>
        /// Returns the seat capacity given to the constructor, not the number of seats with data.
        /// </summary>
        public int getNumUserPos()
        {
            return maxplayer;
        }

    }
}
