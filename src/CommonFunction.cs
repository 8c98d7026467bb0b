/*
 * Static helpers used across the game: XP level curves, rank and VIP names, number and time
 * formatting, image download and PNG storage under persistentDataPath, JSON conversion, an Android
 * app launcher, per-user key files and a channel check against an ads config string. The three XP
 * functions walk the same threshold formula, so level, previous threshold and next threshold agree
 * for any xp. Avatar loading follows the same disk-then-download path as CacheAvataFriend and
 * shares its PlayerPrefs "AvataAcc" list and its "<fileName>.png" naming.
 */
using UnityEngine;
using System.Collections;
using System;
using System.IO;
using System.Collections.Generic;
using System.Globalization;
using socketplugin;
using SimpleJSON;

public static class CommonFunction {

	/// <summary>
	/// Level 1 ends at 1000 xp, and level n ends at (5n + n(n+1)/2 - 1) * 200, so level 2 ends at
	/// 2400 and level 3 at 4000. xp must be strictly above a threshold to advance: xp 2400 is level
	/// 2, 2401 is level 3, and anything up to 1000, including zero or negative xp, is level 1.
	/// </summary>
	public static int GetLevel(double xp)
	{
		int level = 1;
		long curXP = 1000;
		while(xp > curXP)
        {
            level++;
            curXP = (level*5 + level*(level+1)/2 -1)*200;
        }
		return level;
	}
	
	/// <summary>
	/// Returns the threshold of the level below, or 0 at level 1; for example, xp 1700 gives 1000.
	/// </summary>
	public static long GetMaxOldXP(double xp)
	{
		int level = 1;
	    long curXP = 1000;
		long oldXP = 0;
		while(xp > curXP)
        {
            level++;
			oldXP = curXP;
            curXP = (level*5 + level*(level+1)/2 -1)*200;
        }
		return oldXP;
	}
	
	/// <summary>
	/// Returns the threshold that ends the current level; for example, xp 1700 gives 2400.
	/// </summary>
	public static long GetMaxXP(double xp)
	{
		int level = 1;
	    long curXP = 1000;
		while(xp > curXP)
        {
            level++;
            curXP = (level*5 + level*(level+1)/2 -1)*200;
        }
		return curXP;
	}
	
	public static float GetCurPerXP(double xp)
	{
		long curXP = GetMaxXP(xp);
		long oldXP = GetMaxOldXP(xp);
		// This is the fraction of the current level completed: xp 1700 gives (1700 - 1000) / (2400
		// - 1000) = 0.5.
		return (float)(xp - oldXP) / (float)(curXP - oldXP);
	}

	public static string GetAchievement(double achi, int indexLanguage)
	{	
		// Below 300 the newbie title is kept; each band includes its lower bound and excludes its
		// upper one, and 105000 and above gets the top title.
		string achievements = DefineLanguage.AchiNewbie[indexLanguage];
		if(achi >= 300 && achi < 1500)
			achievements = DefineLanguage.AchiTraining[indexLanguage];
		else if(achi >= 1500 && achi < 3500  )
			achievements = DefineLanguage.AchiBeginner[indexLanguage];
		else if(achi >= 3500 && achi < 6000)
			achievements = DefineLanguage.AchiStaff[indexLanguage];
		else if(achi >= 6000 && achi < 9000  )
			achievements = DefineLanguage.AchiProfessional[indexLanguage];
		else if(achi >= 9000 && achi < 12000  )
			achievements = DefineLanguage.AchiExpert[indexLanguage];
		else if(achi >= 12000 && achi < 15000  )
			achievements = DefineLanguage.AchiWarrior[indexLanguage];
		else if(achi >= 15000 && achi < 18000  )
			achievements = DefineLanguage.AchiMaster[indexLanguage];
		else if(achi >= 18000 && achi < 21000  )
			achievements = DefineLanguage.AchiSuperMaster[indexLanguage];	
		else if(achi >= 21000 && achi < 24000  )
			achievements = DefineLanguage.AchiGrandMaster[indexLanguage];	
		else if(achi >= 24000 && achi < 30000  )
			achievements = DefineLanguage.AchiChampion[indexLanguage];	
		else if(achi >= 30000 && achi < 45000  )
			achievements = DefineLanguage.AchiHero[indexLanguage];	
		else if(achi >= 45000 && achi < 75000  )
			achievements = DefineLanguage.AchiKing[indexLanguage];	
		else if(achi >= 75000 && achi < 105000  )
			achievements = DefineLanguage.AchiTitan[indexLanguage];	
		else if(achi >= 105000  )
			achievements = DefineLanguage.AchiPoolGod[indexLanguage];
		
		return achievements;
	}
	
	public static string FormatMoney(long currGold)
	{
		// Formats with invariant comma grouping, then swaps commas for dots, so 1234567 becomes
		// "1.234.567".
		return string.Format(CultureInfo.InvariantCulture, "{0:#,0}", currGold).Replace(',', '.');
	}

	public static int GetVip(long vip) {
		// Integer division by 10000 truncates, so 249999 gives 24 (tier 0) and 250000 gives 25
		// (tier 1); tiers step at 25, 200, 1000, 2000 and 5000 units and top out at 5.
		var tmp = vip / 10000;
		if (tmp < 25) return 0;
		if (tmp >= 25 && tmp < 200) {
			return 1;
		}

		if (tmp >= 200 && tmp < 1000) {
			return 2;
		}

		if (tmp >= 1000 && tmp < 2000) {
			return 3;
		}

		if (tmp >= 2000 && tmp < 5000) {
			return 4;
		}

		return 5;

	}

	/// <summary>
	/// Any value other than 0 to 4, including negatives, maps to the last VIP name.
	/// </summary>
	public static string GetNameVip(int vip, int indexLanguage) {
		if (vip==0) return DefineLanguage.VIPNormal[indexLanguage];
		if (vip == 1) return DefineLanguage.VIPCopper[indexLanguage];
		if (vip == 2) return DefineLanguage.VIPSilver [indexLanguage];
		if (vip == 3) return DefineLanguage.VIPGold [indexLanguage];
		if (vip == 4) return DefineLanguage.VIPDiamond [indexLanguage];
		return DefineLanguage.VIPPlatium [indexLanguage];
	}
	
	public static IEnumerator LoadAvatar(string uid, GameObject gObjAvata)
	{
		// On success the 64x64 profile picture becomes a centre-pivot sprite, the widget is set 64
		// wide and the object is moved to its parent's origin. The WWW is disposed before the
		// texture is yielded as the last value, which happens even when the download failed.
		WWW url = new WWW("https://graph.facebook.com/" + uid + "/picture?height=64&type=normal&width=64");
		yield return url;
		Texture2D textFbOther = new Texture2D(64, 64, TextureFormat.RGB24, false);
		url.LoadImageIntoTexture(textFbOther);
		if(textFbOther != null && url.error == null)
		{
			gObjAvata.GetComponent<UI2DSprite>().sprite2D = Sprite.Create(textFbOther, new Rect(0, 0, 64, 64), new Vector2(.5f, .5f));
			gObjAvata.GetComponent<UIWidget>().width = 64;
			gObjAvata.transform.localPosition = Vector3.zero;
		}
		url.Dispose();
		yield return textFbOther;
	}
	
	public static void ConnectServer(string hostname, int port)
    {
        socketplugin.ShareNetWork.session.hostname = hostname;
        socketplugin.ShareNetWork.session.port     = port;
        socketplugin.ShareNetWork.session.ConnectUDP(true);
    }
	
	public static void CoinWithText(UIWidget label, Transform coin, int range)
	{
		label.MakePixelPerfect();
		// MakePixelPerfect runs first so that the size read here is the label's updated one; the
		// coin is placed half that width plus range along x.
		float distance = label.localSize.x;
		coin.localPosition = new Vector3(distance/2 + (float)range, 0, 0);
	}
	
	public static DateTime ConvertTimeServer(long milliseconds)
	{
		// Milliseconds since the Unix epoch become ticks at 10000 per millisecond, so 86400000
		// lands one day past the epoch; the result has unspecified DateTimeKind.
		return new System.DateTime(1970, 1, 1).AddTicks(System.Convert.ToInt64(milliseconds) * 10000);
	}
	
	public static bool CheckOverDay(long oldTime, long currentTime)
	{
		// A new day is counted when the day of year or the year rose; day 365 followed by day 1 of
		// the next year returns true through the year test.
		if(ConvertTimeServer(currentTime).DayOfYear > ConvertTimeServer(oldTime).DayOfYear || ConvertTimeServer(currentTime).Year > ConvertTimeServer(oldTime).Year)
			return true;
		else
			return false;
	}
	
    public static string  ToShortString(long input)
	{
		// Digits are cut so that two remain after the unit, a comma goes before those two, and
		// trailing zeros are trimmed. 1234567 loses 4 digits, giving "123" and then "1,23" plus
		// the million unit; 2000 becomes "200", then "2,00", then "2,0", and Remove(Length - 2)
		// leaves "2". Values up to 999, and negatives, come back as plain digits.
		string result = input + string.Empty;
		string unit = string.Empty;
		if(input > 999999999)
		{
			unit = DefineLanguage.UnitBillion[GlobalVariable.Instance.indexLanguage];
			result = result.Remove(result.Length - 7);
		}
		else if(input > 999999)
		{
			unit = DefineLanguage.UnitMillion[GlobalVariable.Instance.indexLanguage];
			result = result.Remove(result.Length - 4);
		}
		else if(input > 999)
		{
			unit = DefineLanguage.UnitThousand[GlobalVariable.Instance.indexLanguage];
			result = result.Remove(result.Length - 1);
		}
		else return result;
		result = result.Insert(result.Length - 2, ",");
		if(result[result.Length - 1].Equals('0'))
		{
			result = result.Remove(result.Length - 1);
			if(result[result.Length - 1].Equals('0'))
				result = result.Remove(result.Length - 2);
		}
		result += unit; 
		return result;
	}
	
	public static long CalculateTimeRemainingVip()
	{
		// timeremainingvip is taken as milliseconds (times 10000 ticks); subtracting the ticks
		// since login leaves the remaining VIP time in ticks, which goes negative once it has run
		// out.
		TimeSpan Time = new TimeSpan(ShareNetWork.player.timeremainingvip * 10000);
		Time = new TimeSpan(Time.Ticks - CommonFunction.TimeFromLogin()) ;
		return Time.Ticks;
	}
	
	public static long TimeFromLogin()
	{
		// Milliseconds from a fixed reference date to the local now, minus timelogin counted from
		// that same reference, give the time since login; multiplying by 10000 returns ticks.
		return (long)((System.DateTime.Now - new DateTime(1990, 10, 20)).TotalMilliseconds - ShareNetWork.player.timelogin) * 10000;
	}
	/// <summary>
	/// Holds 52 labels, four per rank from A through K, with suffix order (3), (2), (4), (1) inside
	/// each rank, so the index is 4 * rank + position; index 5 is "BO 2 (2)".
	/// </summary>
	public static string[] ListPocker = { 
												"BO A (3)","BO A (2)","BO A (4)","BO A (1)",
		                                        "BO 2 (3)","BO 2 (2)","BO 2 (4)","BO 2 (1)",
		                                        "BO 3 (3)","BO 3 (2)","BO 3 (4)","BO 3 (1)",
		                                        "BO 4 (3)","BO 4 (2)","BO 4 (4)","BO 4 (1)",
		                                        "BO 5 (3)","BO 5 (2)","BO 5 (4)","BO 5 (1)",
		                                        "BO 6 (3)","BO 6 (2)","BO 6 (4)","BO 6 (1)",
		                                        "BO 7 (3)","BO 7 (2)","BO 7 (4)","BO 7 (1)",
		                                        "BO 8 (3)","BO 8 (2)","BO 8 (4)","BO 8 (1)",
		                                        "BO 9 (3)","BO 9 (2)","BO 9 (4)","BO 9 (1)",
		                                        "BO 10 (3)","BO 10 (2)","BO 10 (4)","BO 10 (1)",
		                                        "Bo J (3)","Bo J (2)","Bo J (4)","Bo J (1)",
		                                        "BO Q (3)","BO Q (2)","BO Q (4)","BO Q (1)",
		                                        "BO K (3)","BO K (2)","BO K (4)","BO K (1)"
	}; 
	
	public static IEnumerator LoadImage(string link)
	{
		WWW image = new WWW(link);
		yield return image;
		
		// Load failures are swallowed, so the blank 64x64 texture can still be the last value
		// yielded.
		Texture2D textureOther = new Texture2D(64, 64, TextureFormat.RGB24, false);
	    try{
					image.LoadImageIntoTexture(textureOther);
				}catch(System.Exception){
				}
				yield return textureOther;
			}
		
	public static void SaveImageToResource(Texture2D texture, string fileName)
	{
				// Writes "<fileName>.png" under persistentDataPath, the same path the delete and
				// load helpers build; any failure is silently ignored.
				try{
		byte[] bytes = texture.EncodeToPNG();
		string path = Path.Combine(Application.persistentDataPath, fileName + ".png");
		File.WriteAllBytes(path, bytes);
				}catch(System.Exception){
				}
	}
	
	public static void DeleteFileFromResource(string fileName)
	{
		string path = Path.Combine(Application.persistentDataPath, fileName + ".png");
				try{
		File.Delete(path);
				}catch(System.Exception){
				}
	}
	
	public static Texture2D GetImageFromResouce(string fileName)
	{
		string path = Path.Combine(Application.persistentDataPath, fileName + ".png");
		try{
			// A missing file throws here and lands in the catch, so absence returns null;
			// LoadImage resizes the 64x64 placeholder to the stored PNG.
			byte[] bytes = File.ReadAllBytes(path);
			if(bytes == null)
				return null;
			Texture2D texture = new Texture2D(64, 64, TextureFormat.RGB24, false);
			texture.LoadImage(bytes);
			
			return texture;
		}catch(System.Exception){			
		}
		return null;
	}
	
	public static string GetTextureNameFromUrl(string url)
	{
		// Takes the last "/" segment and keeps the text before its first ".", so "a/b/face.png"
		// gives "face"; a name with no dot is returned whole.
		string[] arrURL = url.Split(new[] { "/" }, System.StringSplitOptions.None);
		string textureName = arrURL[arrURL.Length - 1].Split(new[] { "." }, System.StringSplitOptions.None)[0];
		return textureName;
	}
	
	public static string ConvertArrayListToJSONNode(ArrayList input)
	{
		// Null or empty input returns null rather than "[]", and items that are not JSONNode are
		// added as null.
		if(input == null||input.Count == 0)
			return null;
		JSONArray jArray = new JSONArray();
		for(int i = 0; i < input.Count; i++)
		{
			jArray.Add(input[i] as JSONNode);
		}        
		return jArray.ToString();
	}
	
	public static ArrayList ConvertStrJSONToArrayList(string strJSON)
	{
		ArrayList result = new ArrayList();
		// Returns null when parsing yields nothing; otherwise each child of the parsed node
		// becomes one item, the reverse of ConvertArrayListToJSONNode.
		JSONNode node = JSON.Parse(strJSON);
		   if(node == null)
			   return null;
		   for (int i =0; i < node.Count; i++){
			   result.Add(node[i]);
		   }
		return result;
	}
	
	public static void LauchApp(string bundleId)
	{
		// Works only on Android, through Unity's JNI bridge. getLaunchIntentForPackage returns
		// null for a package that is not installed, and then nothing starts; the Java references
		// are disposed either way.
		bool fail = false;
		AndroidJavaClass up = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject ca = up.GetStatic<AndroidJavaObject>("currentActivity");
		AndroidJavaObject packageManager = ca.Call<AndroidJavaObject> ("getPackageManager");
		AndroidJavaObject launchIntent = null;
	   try
		{
			launchIntent = packageManager.Call<AndroidJavaObject> ("getLaunchIntentForPackage", bundleId);
		} 
		catch (System.Exception) 
		{
				fail = true;
		}
		
		if (!fail && launchIntent != null) {
			ca.Call("startActivity",launchIntent);
		}
		
		up.Dispose();
		ca.Dispose();
		packageManager.Dispose();
		if (launchIntent != null)
			launchIntent.Dispose();
	}

	public static string GetUrlAvataById(string id){
		string JSONStr = PlayerPrefs.GetString("avataData");
		// This is the same lookup as in CacheAvataFriend: the first element of "avataData" is
		// matched on "id" and its "image" is returned, or empty.
		SimpleJSON.JSONNode node = SimpleJSON.JSONNode.Parse(JSONStr)[0];
		for(int i = 0; i< node.Count; i++)
		{
			if(node[i]["id"].Value == id)
				return node[i]["image"].Value;
		}
		return string.Empty;
	}
	
	public static IEnumerator LoadImageAvata(string fileName, UI2DSprite avata, Texture2D defaultAvata, string urlImg = "")
	{
		// Sources are tried in order: saved PNG, then a download from urlImg, then defaultAvata.
		// Every branch sets the sprite with a 64x64 rect and bottom-left pivot. After a download,
		// the old file for the same avatar id is deleted and its registry entry replaced before
		// the new PNG is written.
		Texture2D texture = CommonFunction.GetImageFromResouce(fileName);
		if(texture == null && urlImg != string.Empty)
		{
			WWW image = new WWW(urlImg);
			yield return image;
			if(!string.IsNullOrEmpty(image.error))
			{
				avata.sprite2D = Sprite.Create(defaultAvata, new Rect(0, 0, 64, 64), Vector2.zero);
				yield break;
			}
			avata.sprite2D = Sprite.Create(image.texture, new Rect(0, 0, 64, 64), Vector2.zero);
			string oldFileName = CheckAvataChange(fileName);
			if(oldFileName != string.Empty)
			{
				CommonFunction.DeleteFileFromResource(oldFileName);
				DeleteFileNameAvata(oldFileName);
				AddNewFileNameAvata(fileName);
			}else{
				AddNewFileNameAvata(fileName);
			}
				
			CommonFunction.SaveImageToResource(image.texture, fileName);
			
		}
		else if(texture != null)
		{
			avata.sprite2D = Sprite.Create(texture, new Rect(0, 0, 64, 64), Vector2.zero);
		}else{
			avata.sprite2D =Sprite.Create(defaultAvata, new Rect(0, 0, 64, 64), Vector2.zero);
		}
	}
	
	private static string CheckAvataChange(string fileName)
{
	string[] arrFile = fileName.Split(new[] { "=" }, System.StringSplitOptions.None);
	string temp = PlayerPrefs.GetString("AvataAcc");
	if(temp != string.Empty)
	{
		// The ":" prefix anchors the match to an entry start, and the old name is read up to its
		// ":" terminator.
		int index = (":" + temp).IndexOf(":" + arrFile[0] + "=");
		if(index != -1)
		{
			string nameOld = string.Empty;
			for(int i = index; i < temp.Length; i++)
			{
				if(temp[i] == ':')
					break;
				nameOld += temp[i];
			}
			if(!fileName.Equals(nameOld))
				return nameOld;
			return string.Empty;
		}
	}
	return string.Empty;
}
private static void DeleteFileNameAvata(string fileName)
{
	string temp = PlayerPrefs.GetString("AvataAcc");
	temp = (":" + temp).Replace(":" + fileName + ":", ":").Substring(1);
	PlayerPrefs.SetString("AvataAcc",temp);
}
private static void AddNewFileNameAvata(string fileName)
{
	string temp = PlayerPrefs.GetString("AvataAcc");
	if(temp.IndexOf(fileName) == -1){
		temp += fileName + ":";
		PlayerPrefs.SetString("AvataAcc",temp);
	}
}
	
	public static void saveKeyToFile(string key,string fileName,int userid){
		// Appends one key by reading every line of "<userid><fileName>.gamepref" and rewriting
		// them with the key last; duplicates are not filtered, and write failures are ignored.
		string path = Path.Combine(Application.persistentDataPath, userid+fileName+".gamepref");
		string[] temp = getKeyFromFile(fileName,userid);
		string[] data = new string[temp.Length+1];
		for(int i=0;i<temp.Length;i++){
			data[i]= temp[i];
		}
		data[temp.Length]=key;
				try{
			 File.WriteAllLines(path,data);
				}catch(System.Exception){
				}
	}
	
	
	public static string[] getKeyFromFile(string fileName,int userid){
		// An absent or unreadable file yields an empty array, not null.
		string[] lines = new string[]{};
		string path = Path.Combine(Application.persistentDataPath, userid+fileName+".gamepref");
		if(File.Exists(path)){
				try{
			 lines = File.ReadAllLines(path);
				}catch(System.Exception){
				}
		}
		return lines;
	}
	
	public static bool checkKey(string key){
		// The key must match a line of the current player's mail cache file exactly, including
		// case.
		String[] data =  getKeyFromFile(GlobalVariable.Instance.cacheMailFileName, ShareNetWork.player.userid);
		for(int i=0;i<data.Length;i++){
			if(data[i].Equals(key)){
				return true;
			}
		}
		return false;
	}

	public static bool CheckConfigExChangeMailBoxAds(int indexType){
		if (PoolAPI.exChangeMailAds == string.Empty) {
			return false;
		}
		string recConfig = PoolAPI.exChangeMailAds;
		// The config holds colon-separated groups of comma-separated channels, with group N
		// serving indexType N. With "x,y:z" and channel "z", indexType 2 returns true and
		// indexType 1 returns false; a missing group or any other indexType gives false.
		string[] arrConfig = recConfig.Split (':');

		switch (indexType) {
		case 1:
			if(arrConfig.Length < 1) return false;
			string[]resultFirst = arrConfig[0].Split(',');
			for(int i = 0 ; i < resultFirst.Length; i++){
				if(ShareNetWork.channel == resultFirst[i]){
					return true;
				}
			}
			return false;
		case 2:
			if(arrConfig.Length < 2) return false;
			string[]resultSecond = arrConfig[1].Split(',');
			for(int i = 0 ; i < resultSecond.Length; i++){
				if(ShareNetWork.channel == resultSecond[i]){
					return true;
				}
			}
			return false;
		case 3:
			if(arrConfig.Length < 3) return false;
			string[]resultThird = arrConfig[2].Split(',');
			for(int i = 0 ; i < resultThird.Length; i++){
				if(ShareNetWork.channel == resultThird[i]){
					return true;
				}
			}
			return false;

		default:
			return false;
		}
	}
}
