/*
 * Holds one shot's values: hit position, power, cue position, an angle, hit and turn numbers, and
 * a delay. The constructor sets them all once.
 */
using UnityEngine;

namespace gameplaysources
{
	public class Shot
	{
		public double hitx;
		public double hity;
		public double power;
		public double cuex;
		public double cuey;
		public double alpharecv;
		public int hitnum;
		public int turnnum;
		public int delaytime;
		public Shot(double hitx,double hity,double power,double cuex,double cuey,double alpharecv,int hitnum,int turnnum,int delaytime){
			this.hitx = hitx;
			this.hity = hity;
			this.power = power;
			this.cuex = cuex;
			this.cuey = cuey;
			this.alpharecv = alpharecv;
			this.hitnum = hitnum;
			this.turnnum = turnnum;
			this.delaytime = delaytime;
		}
	}
}
