/*
 * Holds process-wide static state shared by the socket plugin and game code: the single Session
 * built at type initialization for a fixed host and port, the local Player, login and notice
 * flags, and app settings.
 */
using System;
namespace socketplugin
{


	public static class ShareNetWork 
	{
		public static string messagethongbaohethong;
		public static string messlocktaikhoan;

		public static string channel = "120"; //ShareNetWork.channel
		public static string versioncode ="3";
		public static string versionname ="1.0.2";
		public static string ngaycapnhat ="05/01/2017";
		public static string sizeapp = "43M";
	
		public static bool isMusic = true;
		public static bool isHuongdangameplay = true;
	
		public static bool istryreconnect = false;
		public static bool isshowtutorialhelp = false;
		/// <summary>
		/// Passed to Provider.setprovider by the Session constructor.
		/// </summary>
		public static  byte os = 1; // 1 is android, 2 is ios
		public static string gamelanguage = "VNI";
	
		public static socketplugin.Session session = new Session ("game-server.example",1111);

		public static centersendmessage centersenddata = new centersendmessage();
		public static object objclockluongravaoplayer = new object();
		public static Player player = new Player();
		public static bool isLogin = false;
		/// <summary>
		/// Logged by Session.disconnectUDP when it closes the socket.
		/// </summary>
		public static String errmessage = string.Empty;
		public static bool isshowthongbao = false;
		public static bool islocktaikhoan = false;
	}
}
