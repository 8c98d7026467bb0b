/*
 * Holds three sample values, tc0, ts0 and d0, set once by the constructor.
 */
namespace socketplugin
{
	public class ping
	{
		public double tc0;
		
		public long ts0;
		
		public double d0;
		
		public ping(double tc, long ts, double d)
		{
			tc0 = tc;
			ts0 = ts;
			d0 = d;
		}
	}
}
