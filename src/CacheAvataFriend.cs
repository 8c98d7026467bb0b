/*
 * Supplies avatar textures for other players by id, trying an in-memory cache, then a Facebook
 * profile picture download, then an account avatar kept on disk or fetched from the URL listed in
 * the PlayerPrefs "avataData" JSON. GetAvata is a coroutine whose last yielded value is the
 * texture or null, so a caller reads its final Current, for example through CoroutineWithData.
 * Saved files are tracked in the colon-terminated PlayerPrefs "AvataAcc" list so that the old file
 * of a changed avatar can be deleted.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public static class CacheAvataFriend
{
/// <summary>
/// Keyed by the caller's int id; cacheOrder holds the same keys oldest first, and both are changed
/// together so they stay in step.
/// </summary>
static Dictionary<int, Texture2D> cacheImage = new Dictionary<int, Texture2D>();
static List<int> cacheOrder = new List<int>();

public static void CacheImage(int id, Texture2D texture)
{
	// Duplicate ids and null textures are ignored, so an id is never queued twice in cacheOrder.
	if(!cacheImage.ContainsKey(id) && texture != null){
		cacheImage.Add(id, texture);
		cacheOrder.Add(id);
				
		// Over 50 entries, the oldest added key is removed, tracked in insertion order.
		if(cacheImage.Count > 50){
			cacheImage.Remove(cacheOrder[0]);
			cacheOrder.RemoveAt(0);
		}
	}
}

public static bool IsCached(int id)
{
	return cacheImage.ContainsKey(id);
}

public static Texture2D GetImageFromCache(int id)
{
	if(cacheImage.ContainsKey(id)){
		return cacheImage[id];
	}
	return null;
}
public static string GetUrlAvataById(string id){
	string JSONStr = PlayerPrefs.GetString("avataData");
	// The stored JSON is read as a list whose first element holds the entries; each entry is
	// matched on its "id" string, and its "image" is returned, or empty when nothing matches.
	SimpleJSON.JSONNode node = SimpleJSON.JSONNode.Parse(JSONStr)[0];
	for(int i = 0; i< node.Count; i++)
	{
		if(node[i]["id"].Value == id)
			return node[i]["image"].Value;
	}
	return string.Empty;
}

public static IEnumerator GetAvata(int id, string uidFB = "", string avataID = "")
{
Debug.Log("xxxxxx facebook");
	if(IsCached(id))
	{
		yield return GetImageFromCache(id);
	}
	else if(uidFB != string.Empty)
	{
		WWW url = new WWW("https://graph.facebook.com/" + uidFB + "/picture?height=64&type=normal&width=64");
		// Yielding the WWW waits for the download, and the caller sees it as an intermediate
		// Current before the texture.
		yield return url;
		// A failed image load is not cached; the 64x64 texture is still yielded.
		Texture2D textFbOther = new Texture2D(64, 64, TextureFormat.RGB24, false);
		bool loaded = false;
		try{
			url.LoadImageIntoTexture(textFbOther);
			loaded = string.IsNullOrEmpty(url.error);
		}catch(System.Exception ex){
			Debug.Log(ex.Message);
		}
		if(loaded)
			CacheImage(id,textFbOther);
		yield return textFbOther;
	}
	else if(avataID != string.Empty)
	{
		string urlAvata = CommonFunction.GetUrlAvataById(avataID);
		// The disk name joins the avatar id, the "=AvataAcc=" marker and the URL's file name
		// without extension, so avatar 7 with image "face.png" becomes "7=AvataAcc=face";
		// CheckAvataChange keys on the text before the first "=".
		string fileName = avataID + "=AvataAcc=" + CommonFunction.GetTextureNameFromUrl(urlAvata);
		Texture2D texture = CommonFunction.GetImageFromResouce(fileName);
		if(texture == null && urlAvata != string.Empty)
		{
			WWW image = new WWW(urlAvata);
			yield return image;
			if(!string.IsNullOrEmpty(image.error))
			{
				yield return null;
				yield break;
			}
			if(image != null)
				yield return image.texture;
			// This bookkeeping and the PNG save run only when the enumerator is advanced past the
			// texture yield.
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
			yield return texture;
		}
		else
		{
			yield return null;
		}
	}
}
private static string CheckAvataChange(string fileName)
{
	string[] arrFile = fileName.Split(new[] { "=" }, System.StringSplitOptions.None);
	string temp = PlayerPrefs.GetString("AvataAcc");
	if(temp != string.Empty)
	{
		// Prefixing ":" anchors the match to an entry start, so id 1 does not match "21=..."; the
		// index found in the prefixed string equals the entry's start in temp. With temp
		// "7=AvataAcc=old:" and file "7=AvataAcc=new", index 0 reads "7=AvataAcc=old", which
		// differs and is returned.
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
	// The added ":" lets the first entry match ":name:", and Substring(1) drops it again, so
	// "a:b:" minus b gives "a:".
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
}
