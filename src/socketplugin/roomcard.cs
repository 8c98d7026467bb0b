/*
 * Holds one card-game room entry: game and room ids, the muccuoc stake, sola, a status byte and
 * two byte-sized maximum counts, all set by the constructor.
 */
namespace socketplugin
{
	public class roomcard
	{
		/// <summary>
		/// These are static int fields holding 1 and 0 rather than const values, so they are read
		/// when the program runs and not fixed when it is built.
		/// </summary>
		public static int ROOMFULL = 1;
		public static int ROOMREADY = 0;
		public int gameid;

		public int roomid;

		public int sola;

		public byte status;

		public byte maxsonguoiban;

		public byte maxsonguoiphong;

		public long muccuoc;

		public roomcard(int gameid, int roomid, long muccuoc, int sola, byte status, byte maxsonguoiban, byte maxsonguoiphong)
		{
			this.gameid = gameid;
			this.roomid = roomid;
			this.muccuoc = muccuoc;
			this.status = status;
			this.sola = sola;
			this.maxsonguoiban = maxsonguoiban;
			this.maxsonguoiphong = maxsonguoiphong;
		}
	}
}
