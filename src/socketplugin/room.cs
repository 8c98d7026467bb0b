/*
 * Holds one table's listing data, copied field by field from the constructor: status and songuoi
 * are bytes, cuocla is a long, and the rest are ints or a bool.
 */
namespace socketplugin
{
	public class room
	{
		public int tableid;
		public int cuoclo10;
		public int soseo;
		public int sola;
		public byte status;
		public byte songuoi;
		public bool isduongdan;
		public long cuocla;

		public room(int tableid, byte status, byte songuoi, bool isdd, long cl, int c10, int soseo, int sola)
		{
			this.tableid = tableid;
			this.songuoi = songuoi;
			this.status = status;
			this.isduongdan = isdd;
			this.cuocla = cl;
			this.cuoclo10 = c10;
			this.soseo = soseo;
			this.sola = sola;
		}
	}

}
