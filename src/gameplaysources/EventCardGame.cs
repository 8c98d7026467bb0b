/*
 * Defines event type codes for card games and a per-seat record of one event. Every array is sized
 * to maxplayer and indexed by seat position, and each has its own per-seat getter and setter. Two
 * counters are kept outside the arrays: a running fee total and an element count.
 */
namespace gameplaysources
{
    public class EventCardGame
    {
        /// <summary>
        /// These codes are static fields rather than constants; InfoPlayerTLMN compares the WIN_
        /// and LOSE_ values against the result type it receives.
        /// </summary>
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
        public static byte UP_LEVEL = 40; //em lên cấp
        public static byte UP_XP = 41;  //em lên level
        public static byte CHARGE_FEE = 42; //Trừ phí ván game
        public static byte CHARGE_BET = 43; //Trừ tiền đặt cược
        public static byte REFUND_BET = 44;  //Hoàn lại tiền đặt cược
        /// <summary>
        /// Per-seat status markers; USER_NOT_EFFECT has no initializer, so its value is 0.
        /// </summary>
        public static byte USER_POSITIVE = 0x01;
        public static byte USER_NAGATIVE = 0x7F;
        public static byte USER_NOT_EFFECT;

        private byte unit; //Đơn vị lệnh
        private byte type; //Loại lệnh
        private byte[] value; //Kết quả của ván game
        private byte[] status; //Trạng thái người chơi
        private long[] amount; //Số lượng thay đổi
        private long[] total; //Tổng thay đổi
        private int[] useridlist;  //Danh sách userid
        private int countElement;  //Đếm phần tử
        private long totalphe;  //Phế được thêm
        private int maxplayer;  //max người chơi

        /// <summary>
        /// maxplayer fixes the size of all five arrays, so every turn index must be from 0 to
        /// maxplayer - 1 or the accessors throw IndexOutOfRangeException. value is not filled by
        /// the loop and starts at 0 like any new array.
        /// </summary>
        public EventCardGame(byte unit, byte type, int maxplayer)
        {
            this.unit= unit;
            this.type = type;
            this.maxplayer = maxplayer;
            this.status = new byte[maxplayer];
            this.amount = new long[maxplayer];
            this.value = new byte[maxplayer];
            this.total = new long[maxplayer];
            this.useridlist = new int[maxplayer];
            for (int i = 0; i < maxplayer; i++)
            {
                this.status[i] = USER_NOT_EFFECT;
                this.amount[i] = 0;
                this.total[i] = 0;
                this.useridlist[i] = 0;
            }
            this.countElement = 0;
            this.totalphe = 0;
        }
        public byte getUnit() { return this.unit; }
        public void setUnit(byte unit) { this.unit = unit; }
        public byte getValue(int turn) { return this.value[turn]; }
        /// <summary>
        /// The int is cast to byte, which in the default unchecked context keeps the low 8 bits, so
        /// 300 is stored as 44.
        /// </summary>
        public void setValue(int turn,int value) { this.value[turn] = (byte)value; }

        /// <summary>
        /// This adds rather than replaces: two calls with 100 leave 200.
        /// </summary>
        public void setTotalPhe(long phe){this.totalphe+=phe;}
        public long getTotalPhe(){return this.totalphe;}
        /// <summary>
        /// The count is independent of the arrays; nothing here ties it to how many seats were
        /// filled.
        /// </summary>
        public void increateCountElement() { this.countElement += 1; }
        public int getCountElement() { return this.countElement; }


        public byte getType() { return this.type; }

        public byte getStatus(int turn) { return this.status[turn]; }
        public void setStatus(int turn, byte value) { this.status[turn] = value; }
        public long getAmount(int turn) { return this.amount[turn]; }
        public void setAmount(int turn, long iamount) { this.amount[turn] = iamount; }
        public long getTotal(int turn) { return this.total[turn]; }
        public void setTotal(int turn, long itotal) { this.total[turn] = itotal; }

        public int getUserid(int turn) { return this.useridlist[turn]; }
        public void setUserid(int turn, int iuserid) { this.useridlist[turn] = iuserid; }
        /// <summary>
        /// Returns the capacity given to the constructor, not the number of seats that hold a user
        /// id.
        /// </summary>
        public int getNumUserPos() { return this.maxplayer; }
    }
}
