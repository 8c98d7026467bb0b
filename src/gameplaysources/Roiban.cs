/*
 * Holds three integers, uid, pos and status, set once by the constructor.
 */
using UnityEngine;

namespace gameplaysources
{
	public class Roiban
	{
		public int uid;  
		public int pos;
		public int status; 
		public Roiban(int uid,int pos,int status){

			this.uid = uid;
			this.pos = pos;
			this.status = status;
		}

	}
}
