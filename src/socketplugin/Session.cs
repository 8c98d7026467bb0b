/*
 * Runs a UDP client session to one game server: it resolves the host, connects over IPv4 or IPv6,
 * and keeps one asynchronous receive loop per connected socket. Outgoing messages are framed with
 * command, compression flag, ack id, length and secret, then split into 51-byte datagrams.
 * Incoming datagrams are regrouped by message id until complete, then routed to ack handling, ping
 * measurement or the Messenger. The status integers iconnectudp and ireceiveudp are read and
 * written from caller threads, socket completion threads and TimerSession, and sendMessageUDP only
 * sends once ConnectUDP has brought iconnectudp to 2 or 3.
 */
using System;
using System.Net.Sockets;
using System.Net;
using gameplaysources;
using System.Collections.Generic;
using System.Threading;
using UnityEngine;

namespace socketplugin
{	
	/// <summary>
	/// The constructor starts its TimerSession at once, so the timer works on this object before
	/// any socket exists.
	/// </summary>
	public class Session{    
		// UDP socket
		private Socket _udpSocket;
		public int iconnectudp = 0; // 1: dang connect 2: sent connect success 3: receive uccess 4: error
		public int ireceiveudp = 0;	// 1:dang nhan, 2:nhan xong, 3: doi nhan tiep, 4: loi
		public int numbsendudp105 = 0; // so lan gui ma ko nhan dc requestPing
		public int numbreceiveudp105 = 0; // so lan nhan requestPing
		/// <summary>
		/// ConnectUDP flips this on every call: 1 tries IPv4 first and sets it to 2, 2 tries IPv6
		/// first and sets it to 1, so repeated calls alternate families.
		/// </summary>
		private int istatusconnect = 1; // dung de kiem tra 2 loai mang ipv4,ipv6
		/// <summary>
		/// Next outgoing ack id, taken by getidack with post-increment, so the first acked message
		/// gets 0.
		/// </summary>
		public int ID = 0;
		/// <summary>
		/// Next outgoing message id, taken by getIDmessage with pre-increment, so the first message
		/// id is 1.
		/// </summary>
		public int IDMessage = 0;
		/// <summary>
		/// Appended to every outgoing frame; when above zero, any complete incoming message other
		/// than command 1 whose idsecret differs is dropped.
		/// </summary>
		public int idsecret = 0;
		
		private object objlockidmessage = new object();
		private object objlockidack = new object();
		private object objlockreceive = new object();
		private object objlockinitmessage = new object();
		//
		public Dictionary<int,Ack> lack; // servive get this ack
		/// <summary>
		/// Ack ids of incoming messages already passed to the Messenger, so a repeated copy is
		/// acknowledged again but processed only once; cleared whenever ConnectUDP creates a new
		/// socket.
		/// </summary>
		public Dictionary<int,int> lbytone;
		/// <summary>
		/// Partly assembled incoming messages keyed by message id; cleared each time a receive loop
		/// starts.
		/// </summary>
		public Dictionary<int,PacketMessage> htpacketmessage;
		//
		public List<int> lidtimeout; // 105
		/// <summary>
		/// Filled by addmessagetimeout; a complete incoming message removes the first entry whose
		/// idmessage equals its command.
		/// </summary>
		public List<messagetimeout> limessagechecktimeout;
		// Timer
		public TimerSession timer;
		//time
		public double timesendmessage105 = 0;
		//
		public long timeserver = 0;
		/// <summary>
		/// Set together with timeserver from the first complete message seen while timeserver is 0,
		/// pairing the server timestamp with local milliseconds.
		/// </summary>
		public double systemtime = 0;
		public bool ispause = false;
		//receive
		private ManualResetEvent receiveDone = new ManualResetEvent(false);
		/// <summary>
		/// One per receive loop; idsocket lets ReceiveCallback tell whether an exception came from
		/// the newest loop.
		/// </summary>
		public class StateObject
		{
			public int idsocket = 0;
			public Socket workSocket = null;
			// Size of receive buffer.  
			public const int BufferSize = 1024;
			// Receive buffer.  
			public byte[] buffer = new byte[BufferSize];
		}
		//
		public List<ping> liping105time = new List<ping>();
		
		public int port = 1111;
		public string hostname = "game-server.example";
		
		public Messenger itsMessenger = new Messenger();
		//ip
		private int ipsupport = 0;
		/// <summary>
		/// Set by ReceiveCallback to 1 after receiving on IPv4 and 2 on IPv6; ConnectUDP then keeps
		/// to that family until a new socket resets it to 0.
		/// </summary>
		private int isupportsuccess = 0;
		public IPAddress ipaddressipv4 ; // neu mang la ipv4
		public IPAddress ipaddressipv6 ; // neu mang k ipv4 ma la ipv6
		/// <summary>
		/// Local milliseconds of the last DNS lookup; ConnectUDP repeats the lookup only when an
		/// address is missing or more than 10000 ms have passed.
		/// </summary>
		public double timecheckipserver = 0;
		
		public Session(string hostname, int portNumber){
			this.hostname = hostname;
			this.port = portNumber;
			pubidsocket = 0;
			iconnectudp = ireceiveudp = 0;
			numbsendudp105 = numbreceiveudp105 = 0;
			ID = IDMessage = idsecret = 0;
			//				
			istatusconnect = 1;
			lack = new Dictionary<int, Ack>();
			lbytone = new Dictionary<int, int>();
			htpacketmessage = new Dictionary<int, PacketMessage> ();
			lidtimeout = new List<int>();
			limessagechecktimeout = new List<messagetimeout>();
			//
			// create timer
			timer = new TimerSession(this);
			timer.StartTimer();
			//
			gameplaysources.Provider.setprovider (ShareNetWork.os);
		}
		
		public Socket UDPSocket
		{
			get { return _udpSocket; }
			set { _udpSocket = value; }
		}
		//===========================ipv4=================
		private void connectudpipv4(IPAddress ip)
		{
			NGUIDebug.Log("Call connect ipv4");
			// Releases a completion thread still parked on the previous socket before the socket
			// is replaced.
			receiveDone.Set();
			UDPSocket = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);
			ipsupport = 1;
			try
			{   
				var socketEventArgs = new SocketAsyncEventArgs {RemoteEndPoint = new IPEndPoint(ip, port)};
				EventHandler<SocketAsyncEventArgs> connected = (s, e) =>
				{
					// Set before the result is checked, so a failed connect leaves the status at 2
					// rather than 4.
					iconnectudp = 2;
					if (e.SocketError == SocketError.Success || (int) e.SocketError == 10056) // 10056 exception alway connect
					{
						NGUIDebug.Log("connect thanh cong"+ip);
						iconnectudp = 3;
						//
						receiveDone.Reset();
						ReceiveUDP();
						// This blocks the completion thread until a zero-length receive, the next
						// connect or disconnectUDP signals this Session's receiveDone.
						receiveDone.WaitOne();
						
					}
					else
					{
						UnityEngine.Debug.Log("connect e.SocketError = "+e.SocketError);
					}
				};
				socketEventArgs.Completed += connected;
				// A false return means the connect finished synchronously and Completed will not
				// be raised, so the handler is queued by hand.
				if (!UDPSocket.ConnectAsync(socketEventArgs)) ThreadPool.QueueUserWorkItem(_ => connected(UDPSocket, socketEventArgs));
				//
			}
			catch (Exception ex)
			{
				UnityEngine.Debug.Log("exception connectudp " + ex.ToString());
				iconnectudp = 4;
			}
		}
		//========================================ipv6==============
		private void connectudpipv6(IPAddress ip)
		{
			NGUIDebug.Log("Call connect ipv6");
			// Same flow as connectudpipv4, on an IPv6 socket with ipsupport 2.
			receiveDone.Set();
			UDPSocket = new Socket(AddressFamily.InterNetworkV6, SocketType.Dgram, ProtocolType.Udp);
			ipsupport = 2;
			try
			{
				var socketEventArgs = new SocketAsyncEventArgs {RemoteEndPoint = new IPEndPoint(ip, port)};
				EventHandler<SocketAsyncEventArgs> connected = (s, e) =>
				{
					iconnectudp = 2;
					if (e.SocketError == SocketError.Success|| (int) e.SocketError == 10056) // 10056 exception alway connect
					{
						NGUIDebug.Log("connect thanh cong"+ip);
						iconnectudp = 3;
						//
						receiveDone.Reset();
						ReceiveUDP();
						receiveDone.WaitOne();
						//							
					}
					else
					{
						NGUIDebug.Log("connect e.SocketError = "+e.SocketError);
					}
					return;
					
				};
				
				socketEventArgs.Completed += connected;
				if (!UDPSocket.ConnectAsync(socketEventArgs)) ThreadPool.QueueUserWorkItem(_ => connected(UDPSocket, socketEventArgs));
				
			}
			catch (Exception ex)
			{
				NGUIDebug.Log("exception connectudp " + ex.ToString());
				iconnectudp = 4;
			}
		}
		
		//=====================================send==========================
		//============================ connect chung============================
		public void ConnectUDP(bool iscreateudp)
		{
			// Status 1 is only left by the connect handler or an exception, so a second call
			// during a pending connect does nothing.
			if (iconnectudp == 1) {
				return;
			}
			iconnectudp = 1;
			//
			if (UDPSocket == null || !UDPSocket.Connected || iscreateudp)
			{
				NGUIDebug.Log("create new socket");
				isupportsuccess = 0;
				// Only a new socket asked for by the caller starts again from IPv4; a reconnect of a
				// socket that failed to connect keeps alternating the families.
				if (iscreateudp)
					istatusconnect = 1;
				//
				numbsendudp105 = numbreceiveudp105 = 0;
				//
				lbytone.Clear();
				if (UDPSocket != null) {
					UDPSocket.Close();
				}
				// phan giai DNS
				if (ipaddressipv4 == null || ipaddressipv6 == null || (DateTime.Now-new DateTime(1990,10,20,0,0,0)).TotalMilliseconds - timecheckipserver > 10000) {
					timecheckipserver = (DateTime.Now - new DateTime(1990, 10, 20, 0, 0, 0)).TotalMilliseconds;
					try {
						IPAddress[] ipAddressesList = Dns.GetHostAddresses (hostname);
						foreach (IPAddress ipAddress in ipAddressesList) {
							if (ipAddress.AddressFamily == AddressFamily.InterNetwork && Socket.SupportsIPv4) {
								ipaddressipv4 = ipAddress; // chi luu ipv4
							}
							if (ipAddress.AddressFamily == AddressFamily.InterNetworkV6 && Socket.OSSupportsIPv6) {
								ipaddressipv6 = ipAddress; // chi luu ipv6
							}
						}
					} catch (Exception e) {
						NGUIDebug.Log ("exception IP host " + e.ToString ());
						// Even after a lookup failure the code below still tries to connect with
						// any addresses cached earlier.
						iconnectudp = 4;
					}
				}
			}
			timer.mtimeout105 = 0; // 005 timeout
			// Example: isupportsuccess 0 and istatusconnect 1 tries IPv4 and sets 2, so the next
			// call tries IPv6. isupportsuccess 1 always takes this branch and 2 always takes the
			// else branch.
			if ((istatusconnect == 1 && isupportsuccess != 2) || isupportsuccess == 1) { // uu tien connect ipv4
				istatusconnect = 2;
				if (ipaddressipv4 != null) { // ipv4
					connectudpipv4 (ipaddressipv4);
				} else if (ipaddressipv6 != null) { // ipv6
					connectudpipv6 (ipaddressipv6);
				}
			} else {
				istatusconnect = 1;
				if (ipaddressipv6 != null) { // ipv6
					connectudpipv6 (ipaddressipv6);
				} else if (ipaddressipv4 != null) {//ipv4
					connectudpipv4 (ipaddressipv4);
				}
			}
		}
		
		//=========================================timeout
		public void addmessagetimeout(int id,double timeout){
			
			// Stores the id, the current local time in milliseconds and the timeout for
			// TimerSession to compare.
			limessagechecktimeout.Add(new messagetimeout(id,(DateTime.Now-new DateTime(1990,10,20,0,0,0)).TotalMilliseconds,timeout));
		}
		//============================================disconnect==============
		public void disconnectUDP()
		{
			// Without a socket nothing changes, including the status. Set releases the connect
			// thread waiting on receiveDone.
			if (UDPSocket != null)
			{
				NGUIDebug.Log("disconnectUDP:" + ShareNetWork.errmessage);
				UDPSocket.Close();
				receiveDone.Set();
				iconnectudp = 4;
			}
		}
		
		//=======
		private int pubidsocket;
		private void ReceiveUDP(){
			// ireceiveudp is set to 2 a few steps later, so this only blocks a call made while
			// setup is under way.
			if (ireceiveudp == 1) {
				return;
			}
			ireceiveudp = 1;
			//
			try{
				limessagechecktimeout.Clear();		
				htpacketmessage.Clear();
				//
				ireceiveudp = 2;
				StateObject state = new StateObject();	             
				state.workSocket = UDPSocket;
				// Each new loop gets a higher id, marking older loops as stale.
				pubidsocket ++;
				state.idsocket = pubidsocket;
				// The family follows ipsupport from the most recent connect call.
				if(ipsupport == 2){
					EndPoint remote = new IPEndPoint(IPAddress.IPv6Any, 0); 
					UDPSocket.BeginReceiveFrom(state.buffer, 0, StateObject.BufferSize, 0,ref remote, 
					                           new AsyncCallback(ReceiveCallback), state);
				}else{
					EndPoint remote = new IPEndPoint(IPAddress.Any, 0); 
					UDPSocket.BeginReceiveFrom(state.buffer, 0, StateObject.BufferSize, 0,ref remote, 
					                           new AsyncCallback(ReceiveCallback), state);
				}
			}catch(Exception e){
				NGUIDebug.Log("exception ReceiveUDP "+e.ToString());
				ireceiveudp = 4;
			}
		}
		
		private void ReceiveCallback(IAsyncResult ar){
			StateObject state = (StateObject) ar.AsyncState;
			try{
				// When the status is no longer 3 the callback returns without EndReceiveFrom or
				// re-arming, which ends this loop.
				ireceiveudp = 3;
				Socket handler = state.workSocket;
				if (iconnectudp != 3) {
					return;
				}
				if(ipsupport == 2){
					isupportsuccess = 2; // nhan dc ipv6 thi dat
					EndPoint remote = new IPEndPoint(IPAddress.IPv6Any, 0); 
					int idatasize = handler.EndReceiveFrom (ar,ref remote);
					if(idatasize > 0){
						// doc du lieu trong buffer
						initmessageUDP(state.buffer,idatasize);
						///////////							
						remote = new IPEndPoint(IPAddress.IPv6Any, 0); 
						handler.BeginReceiveFrom(state.buffer, 0, StateObject.BufferSize, 0,ref remote, 
						                         new AsyncCallback(ReceiveCallback), state);
					}else{					
						// A zero-length datagram ends the loop and releases the connect thread
						// blocked on receiveDone.
						receiveDone.Set();
					}									
				}else{
					isupportsuccess = 1; 
					EndPoint remote = new IPEndPoint(IPAddress.Any, 0); 
					int idatasize = handler.EndReceiveFrom (ar,ref remote);
					if(idatasize > 0){
						// doc du lieu trong buffer
						initmessageUDP(state.buffer,idatasize);
						///////////							
						remote = new IPEndPoint(IPAddress.Any, 0); 
						handler.BeginReceiveFrom(state.buffer, 0, StateObject.BufferSize, 0,ref remote, 
						                         new AsyncCallback(ReceiveCallback), state);
					}else{					
						receiveDone.Set();
					}					
				}
			}catch(Exception e){
				NGUIDebug.Log("exception ReceiveCallback "+e.ToString());
				// An error from an older loop, such as one on a closed socket, does not mark the
				// current receive state as failed.
				if(state.idsocket == pubidsocket)
					ireceiveudp = 4;
			}
		}
		//
		public double getpingtime(){
			if (liping105time.Count == 0) {
				return 0;
			}
			double dpin = 0;
			for(int i = 0; i< liping105time.Count;i++){
				dpin += liping105time[i].d0;
			}
			double rs = dpin/liping105time.Count;
			return rs;
		}
		/// <summary>
		/// Datagram layout: bytes 0-3 message id, byte 4 piece position from 1, byte 5 piece count,
		/// byte 6 payload length, then up to 44 payload bytes. Only exactly 51-byte datagrams are
		/// accepted.
		/// </summary>
		public void initmessageUDP(byte[] b, int len){
			try{
				if (len != 51) {
					return;
				}
				// cau truc
				byte[] b0idmessage = new byte[4];
				Buffer.BlockCopy(b,0,b0idmessage,0,4);
				int idmessage = myIO.bytes2Int(b0idmessage);
				byte pos = b[4];
				byte lenpacket = b[5];
				byte lenpacket1 = b[6];
				if (lenpacket1 > len - 7) {
					return;
				}
				byte[] b1newpacket = new byte[lenpacket1];
				Buffer.BlockCopy(b,7,b1newpacket,0,lenpacket1);
				
				// A piece count of 0 rejects every datagram, since pos must be at least 1.
				if (pos < 1 || pos > lenpacket) {
					return;
				}
				// kiem tra da co chua
				PacketMessage pm = null;
				if (htpacketmessage.ContainsKey(idmessage)) {
					pm = htpacketmessage[idmessage];
				}
				if (pm == null) {
					pm = new PacketMessage(idmessage,new Packet[lenpacket]);
					htpacketmessage.Add(idmessage,pm);
				}
				//--
				Packet[] ppp = pm.getArraypacket ();
				// A datagram whose piece count differs from the one its message id started with is
				// ignored.
				if (ppp == null || ppp.Length != lenpacket) {
					return;
				}
				// A repeated piece overwrites the earlier copy in the same slot.
				ppp [pos - 1] = new Packet (b1newpacket, pos, lenpacket);
				/////
				if (pm.checkfullpacket ()) {
					Message m = pm.createMessage (); // xoa luon
					if (m != null) {
						if (m.getCmd () != 1 && idsecret > 0 && idsecret != m.idsecret) {
							return;
						}
						if (timeserver == 0) {
							timeserver = m.timestamp;
							systemtime = (DateTime.Now - new DateTime (1990, 10, 20, 0, 0, 0)).TotalMilliseconds;
						}
						//
						if (m.getCmd () == 97) {
							// Command 97 carries the ack id the server confirms, handed to the
							// timer.
							timer.doneack(myIO.readInt(m));
						}
						else if (m.getCmd () == 127) { // pingorserver 105 (2)
							// tinh thoi gian tinh ping
							if(liping105time.Count >= 10){
								liping105time.RemoveAt(0);
							}
							// The send time comes back as the bit pattern of a double; t0 is half
							// the round trip, e.g. sent at 1000 ms and received at 1080 ms gives
							// 40.
							long lsendping = myIO.readLong (m);
							double dreceive = (DateTime.Now - new DateTime (1990, 10, 20, 0, 0, 0)).TotalMilliseconds;
							double t0 = (dreceive - BitConverter.Int64BitsToDouble (lsendping)) / 2;//ping
							liping105time.Add (new ping (dreceive, m.timestamp, t0));
							
							// reset lai so gui
							numbsendudp105 = numbreceiveudp105 = 0;
						} else {						
							// xoa message dang cho ack
							for (int i = 0; i < limessagechecktimeout.Count; i++) {
								if (limessagechecktimeout[i].idmessage == m.getCmd ()) {
									limessagechecktimeout.RemoveAt (i);
									break;
								}
							}
							// ID >= 0 means the sender wants an ack: command 97 with that ID is
							// sent without ack, then addlbytone processes the message once per ID.
							if (m.ID >= 0) {
								//
								Message m1 = new Message ((byte)97);
								myIO.writeInt (m.ID, m1);
								sendMessageUDP (m1, 0);
								addlbytone (m);
							} else {													
								itsMessenger.processMessage (m);
							}
						}
					}
				}
				/////
			}catch(Exception e){
				NGUIDebug.Log("exception initmessage "+e.Message);
			}
		}
		private void addlbytone(Message message){
			if (!lbytone.ContainsKey (message.ID)) {
				lbytone.Add (message.ID, message.ID);				
				itsMessenger.processMessage (message);
				
			}
		}		
		
		//messageid
		private int getIDmessage(){
			lock (objlockidmessage) {
				return IDMessage += 1;
			}
		}
		private int getidack(){
			lock(objlockidack){
				return ID ++;
			}
		}
		public void sendMessageUDP(Message message1, int ack){
			// ack 1 assigns a new ack id, 0 sets -1, and any other value keeps the ID already on
			// the message.
			int idmessage = getIDmessage ();
			if (ack == 1) {
				//ack
				message1.setIDAck (getidack ());
			} else if (ack == 0) {
				// ko
				message1.setIDAck (-1); // id = -1
			}
			lock (lack) {
				if (ack == 1 && !lack.ContainsKey (message1.ID) && message1.ID >= 0) {
					lack.Add (message1.ID, new Ack (message1, DateTime.Now,message1.ID));
				}
			}
			// check quicklz
			byte[] quzip = null;
			try {
				// QuickLZ level 3; the raw bytes are sent instead when compression throws or grows
				// the data.
				quzip = QuickLZ.compress (message1.getBuffer ().getData (), 3);
			} catch (Exception e) {
				// loi moi gui ban tin ko quicklz
				quzip = null;
			}
			if (quzip == null || quzip.Length > message1.getBuffer ().getData ().Length) { // van lon hon
				quzip = message1.getBuffer ().getData ();				
			} else {
				message1.quicklz = 1; // co quicklz
			}
			// cmd 1byte | quicklz 1byte | idack 4byte | lenpacket 4byte | noi dung | idsecret 4byte
			// packet: idmessage4 | pos1 | lenpacket1 | lenpacket2 | noidung	
			byte[] bcmd = new byte[1]; // cmd
			bcmd [0] = message1.getCmd ();
			byte[] idack = message1.getIDAack ();
			int k = 0;
			if (quzip.Length > 0) {
				int lenpacket = quzip.Length;
				// Frame size is 1 cmd + 1 quicklz + 4 ack id + 4 length + payload + 4 secret, so
				// 14 more than the payload.
				byte[] par = new byte[14+lenpacket];
				par [k] = bcmd [0];
				k++;
				par[k] = message1.quicklz;// quicklz
				k++;
				for (int i = 0; i < 4; i ++) {
					par [k] = idack [i];
					k ++;
				}
				byte[] btmp = myIO.int2Bytes (lenpacket);
				for (int i = 0; i < 4; i++) {
					par [k] = btmp [i]; // them 4 byte dai
					k ++;//
				}
				for (int i = 0; i < lenpacket; i++) {
					par [k] = quzip [i]; //  noi dung
					k ++;
				}
				// put idsecret
				byte[] tbsecret = myIO.int2Bytes(this.idsecret);
				for (int i = 0; i < 4; i++) {
					par[k] = tbsecret[i];
					k ++;
				}
				/////////
				int lenpack = par.Length / 44 + (par.Length % 44 > 0 ? 1 : 0);
				for (int i = 0; i < lenpack; i++) {				
					int lenconlai = 44;
					if (44 > par.Length - i * 44) {
						lenconlai = par.Length - i * 44;
					}
					byte[] bnewpacket = new byte[51];
					// packid message
					byte[] bpackidmessage = new byte[4];
					bpackidmessage = myIO.int2Bytes(idmessage);
					for(int j = 0; j< 4;j++){
						bnewpacket[j] = bpackidmessage[j];
					}
					//
					bnewpacket[4] = (byte)(i + 1);
					bnewpacket[5] = (byte)lenpack;
					bnewpacket[6] = (byte)lenconlai; 
					Buffer.BlockCopy(par,i*44,bnewpacket,7,lenconlai);
					// Pieces are dropped without error while the socket is not connected or the
					// status is not 2 or 3, and send exceptions are ignored.
					if(UDPSocket.Connected){
						if(iconnectudp == 2 || iconnectudp == 3){
							//
							try {
								var socketEventArgs = new SocketAsyncEventArgs { RemoteEndPoint = UDPSocket.RemoteEndPoint};
								socketEventArgs.Completed += (s, e) =>
								{
								};
								socketEventArgs.SetBuffer(bnewpacket, 0, bnewpacket.Length);
								UDPSocket.SendAsync(socketEventArgs);
							} catch (Exception) { 
							}
						}
					}
				}// send roi
			}
		}
	}
}
