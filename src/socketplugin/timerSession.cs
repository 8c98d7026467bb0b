/*
 * Runs a 200 ms thread-pool timer that performs UDP keep-alive, resend and timeout checks for one
 * Session. Every 4 seconds, when ShareNetWork.session is not paused and the UDP state is 2 or 3,
 * it compares sent and received 105 counts and may reconnect or set state 4. In state 3 it also
 * sends a new 105 carrying a timestamp and the user id. On each tick it resends pending acks under
 * a lock on session.lack, and doneack removes acknowledged ones under that same lock. A tracked
 * message that outlives its timeout causes a UDP disconnect. StartTimer must be called before any
 * checks run.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading;
using UnityEngine;
namespace socketplugin
{
	public class TimerSession
	{
		private System.Threading.Timer timersession;
		private Session session;
		/// <summary>
		/// Milliseconds, from a fixed reference time, of the last 105 check; starting at 0 makes
		/// the first tick run it.
		/// </summary>
		private double mstimer=0;
		public double mtimeout105 = 0;

		public TimerSession (Session session)
		{
			this.session = session;
		}

		public void StartTimer()
        {
            {
				if (this.timersession == null)
				{
					// First fires after 200 ms and then every 200 ms; the null check keeps
					// repeated calls from creating a second timer.
					this.timersession = new System.Threading.Timer(
					new System.Threading.TimerCallback(this.threadtimersession),
					null,
					200,
					200);
				}
            }
        }
        private void threadtimersession(object source)
        {
			/////////Check gui 105
			if((DateTime.Now - new DateTime(1990,10,20,0,0,0)).TotalMilliseconds - mstimer >= 4000)
			{
				if(!ShareNetWork.session.ispause){
					mstimer = (DateTime.Now - new DateTime(1990,10,20,0,0,0)).TotalMilliseconds;
					if(session.iconnectudp == 2||session.iconnectudp == 3)
					{
						// Only even gaps of 2, 4 or 6 trigger a reconnect; for example, 5 sent and
						// 3 received gives 2.
						if(session.numbsendudp105 - session.numbreceiveudp105 == 2 || session.numbsendudp105 - session.numbreceiveudp105 == 4||session.numbsendudp105 - session.numbreceiveudp105 == 6){
							if(session.iconnectudp!=1){
								NGUIDebug.Log("105 --> Lam moi");
								session.ConnectUDP(false);
							}
						}
						else if(session.numbsendudp105 - session.numbreceiveudp105 > 8)
						{
							NGUIDebug.Log("105 ko gui duoc --> mat ket noi he thong");
							session.iconnectudp = 4;
						}
						if(mtimeout105>0)
						{
							// Sends are 4 s apart, so a gap over 8 s means ticks were delayed or
							// skipped.
							if((DateTime.Now - new DateTime(1990,10,20,0,0,0)).TotalMilliseconds - mtimeout105 >8000)
							{
								session.iconnectudp = 4;
							}
						}
						mtimeout105 = (DateTime.Now - new DateTime(1990,10,20,0,0,0)).TotalMilliseconds;
						session.numbsendudp105++;
						session.timesendmessage105 = mstimer;
						if(session.iconnectudp == 3)
						{
							if(session.numbsendudp105>3)
							{
								NGUIDebug.Log("Gui 105:"+session.numbsendudp105);
							}
							Message mes = new Message((byte)105);
							double t = (DateTime.Now - new DateTime(1990,10,20,0,0,0)).TotalMilliseconds;
							myIO.writeDouble(t,mes);
							myIO.writeInt(ShareNetWork.player.userid,mes);
							session.sendMessageUDP(mes,0);
						}else{
							NGUIDebug.Log("Khong gui 105:");
						}
					}
				}
			}
			//Check gui lai
			lock(session.lack){
			ICollection valueColl = session.lack.Values;
			foreach(Ack a in valueColl){
				// Resends at most once per second per ack, measured from the last send.
				if((DateTime.Now - a.time).TotalSeconds > 1)
				{
				
					a.time = DateTime.Now;
					if((DateTime.Now - a.timemain).TotalSeconds < 24){
						session.sendMessageUDP(a.message,-1);
					}else{
						//Timeout
						session.lidtimeout.Add(a.ID);
					}
				}
			}
			// Removal waits until after the loop because the dictionary cannot change while its
			// Values are enumerated.
			while(session.lidtimeout.Count>0)
			{
				int id = (int)session.lidtimeout[0];
				session.lidtimeout.RemoveAt(0);
				session.lack.Remove(id);
			}
			}
			//Check goi tin timeout
			for(int j =0 ;j < session.limessagechecktimeout.Count;j++)
			{
				if((DateTime.Now - new DateTime(1990,10,20,0,0,0)).TotalMilliseconds - session.limessagechecktimeout[j].timesent 
				   > session.limessagechecktimeout[j].timeout)
				{
					NGUIDebug.Log("discoonnect do qua thoi gian gui goi tin:"+session.iconnectudp+":"+session.ireceiveudp);
					// The first expired message clears the whole list, and the return skips the
					// remaining entries.
					session.limessagechecktimeout.Clear();
					session.disconnectUDP();
					return;
				}
			}
		}
		
		private void DisableTimer()
        {
            {
                if (this.timersession != null)
                {
                    this.timersession.Dispose();
                    this.timersession = null;
                }
            }
        }
		~TimerSession () {
            DisableTimer();
        }

		public void doneack(int ida)
        {
            lock(session.lack){
                session.lack.Remove(ida);
            }
        }
	}
}
