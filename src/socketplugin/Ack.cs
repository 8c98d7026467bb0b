/*
 * Records a Message with an ID, stamping both time and timemain with the same creation time.
 */
using System;

namespace socketplugin{
	public class Ack{
		public DateTime time;
		public DateTime timemain;
		public int ID;
		public Message message;
		public Ack(Message message, DateTime time, int id){
 		this.message = message;
		this.time = timemain = time;
		ID = id;
		}
	}
}
