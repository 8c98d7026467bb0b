/*
 * Holds a pair of double coordinates, x and y.
 */
namespace socketplugin
{
	public class Point2D
	{
		public double x;

		public double y;

		public Point2D(double x, double y)
		{
			this.x = x;
			this.y = y;
		}
	}
}
