/*
 * Shared static game resources. A coroutine downloads a player's avatar image into a UI sprite,
 * swapping out and destroying only a texture it created on an earlier call. Lookup methods check
 * chat emoticon codes, and map card indices 0..51 to sprite names. Another method appends a
 * card-flip frame sequence to a sprite animation. skinnyData and callgui are single instances
 * shared by all callers.
 */
using UnityEngine;
using System.Collections;
using System.IO;
using System.Collections.Generic;
using SimpleJSON;

namespace gameplaysources
{
	public class ShareGamesources
	{
		public ShareGamesources ()
		{

		}
       

		/// <summary>
		/// One shared list for the whole process, not cleared by anything here.
		/// </summary>
		public static List<JSONNode> skinnyData = new List<JSONNode>();
  

		/// <summary>
		/// Created once when the class is first used, and shared by every caller.
		/// </summary>
		public static CallGUI callgui=new CallGUI();

		/// <summary>
		/// Tags each texture this class creates, so LoadAvatar later destroys only its own textures
		/// and never an atlas or shared sprite texture.
		/// </summary>
		private const string AvatarTextureName = "LoadAvatarTexture";

		/// <summary>
		/// Must run through StartCoroutine. The yield suspends the coroutine until the download
		/// finishes. uid is inserted into the request URL as given.
		/// </summary>
		public static IEnumerator LoadAvatar(string uid,GameObject gObjAvata)
		{
		
			WWW url = new WWW("https://graph.facebook.com/" + uid + "/picture?height=70&type=normal&width=70");
			yield return url;
			// Created at 64×64 without mipmaps. LoadImageIntoTexture replaces it with the
			// downloaded image.
			Texture2D textFbOther = new Texture2D(64, 64, TextureFormat.RGB24, false);
			textFbOther.name = AvatarTextureName;
			url.LoadImageIntoTexture(textFbOther);
			// On a download error the new texture is destroyed, and the current sprite is left
			// alone.
			if (textFbOther != null && url.error == null)
			{
				UI2DSprite avatarSprite = gObjAvata.GetComponent<UI2DSprite>();
				Sprite oldSprite = avatarSprite.sprite2D;
				avatarSprite.sprite2D = Sprite.Create(textFbOther, new Rect(0, 0, 64, 64), new Vector2(0.5f, 0.5f));
				// The previous sprite and texture are destroyed only after the new sprite is
				// assigned, and only when LoadAvatar made them.
				if (oldSprite != null && oldSprite.texture != null && oldSprite.texture.name == AvatarTextureName)
				{
					UnityEngine.Object.Destroy(oldSprite.texture);
					UnityEngine.Object.Destroy(oldSprite);
				}
				gObjAvata.GetComponent<UIWidget>().width = 64;
                gObjAvata.transform.localPosition = Vector3.zero;
				
			}
			else
			{
				UnityEngine.Object.Destroy(textFbOther);
			}
			// Releases the request in both success and failure cases.
			url.Dispose();
		}

		/// <summary>
		/// Returns m when it is one of the 15 listed codes, and an empty string otherwise,
		/// including for null.
		/// </summary>
		public static string getsmile(string m){
			string name=string.Empty;
			switch(m){
			case ":admiration:":
				name=":admiration:";
				break;
			case ":ahah:":
				name=":ahah:";
				break;
			case ":angry:":
				name=":angry:";
				break;
			case ":blink:":
				name=":blink:";
				break;
			case ":frown:":
				name=":frown:";
				break;
			case ":muzzled:":
				name=":muzzled:";
				break;
			case ":ngac-nhien:":
				name=":ngac-nhien:";
				break;
			case ":Puffmouth:":
				name=":Puffmouth:";
				break;
			case ":question:":
				name=":question:";
				break;
			case ":shyly:":
				name=":shyly:";
				break;
			case ":sleep:":
				name=":sleep:";
				break;
			case ":stink:":
				name=":stink:";
				break; 
			case ":sweet_kiss:":
				name=":sweet_kiss:";
				break;
			case ":vomiting:":
				name=":vomiting:";
				break;
			case ":yawning:":
				name=":yawning:";
				break;


			}
			return name;
		}

		/// <summary>
		/// Appends eight back-face frames followed by the face sprite without clearing the list
		/// first, so a second call adds nine more frames.
		/// </summary>
		public static void addanimationcard(UISpriteAnimation animation,string namecardngua){
			animation.mSpriteNames.Add ("QUAN BAI UP");
			animation.mSpriteNames.Add ("QUAN BAI UP_1");
			animation.mSpriteNames.Add ("QUAN BAI UP_2");
			animation.mSpriteNames.Add ("QUAN BAI UP_3");				
			animation.mSpriteNames.Add ("QUAN BAI UP_4");
			animation.mSpriteNames.Add ("QUAN BAI UP_5");
			animation.mSpriteNames.Add ("QUAN BAI UP_6");
			animation.mSpriteNames.Add ("QUAN BAI UP_7");    
			animation.mSpriteNames.Add (namecardngua); 
		}

		/// <summary>
		/// Each group of four indices is one rank in order A, 2..10, J, Q, K, and icard % 4 picks
		/// the suffix (3), (2), (4) or (1). For example, 5 maps to "BO 2 (2)". An index outside
		/// 0..51 returns an empty string.
		/// </summary>
		public static string getnametexturecard(int icard){
			string str = string.Empty;
			switch (icard) {
			case 0:
				str="BO A (3)";
				break;
			case 1:
				str="BO A (2)";
				break;
			case 2:
				str="BO A (4)";
				break;
			case 3:
				str="BO A (1)";
				break;
			case 4:
				str="BO 2 (3)";
				break;
			case 5:
				str="BO 2 (2)";
				break;
			case 6:
				str="BO 2 (4)";
				break;
			case 7:
				str="BO 2 (1)";
				break;
			case 8:
				str="BO 3 (3)";
				break;
			case 9:
				str="BO 3 (2)";
				break;
			case 10:
				str="BO 3 (4)";
				break;
			case 11:
				str="BO 3 (1)";
				break;
			case 12:
				str="BO 4 (3)";
				break;
			case 13:
				str="BO 4 (2)";
				break;
			case 14:
				str="BO 4 (4)";
				break;
			case 15:
				str="BO 4 (1)";
				break;
			case 16:
				str="BO 5 (3)";
				break;
			case 17:
				str="BO 5 (2)";
				break;
			case 18:
				str="BO 5 (4)";
				break;
			case 19:
				str="BO 5 (1)";
				break;
			case 20:
				str="BO 6 (3)";
				break;
			case 21:
				str="BO 6 (2)";
				break;
			case 22:
				str="BO 6 (4)";
				break;
			case 23:
				str="BO 6 (1)";
				break;
			case 24:
				str="BO 7 (3)";
				break;
			case 25:
				str="BO 7 (2)";
				break;
			case 26:
				str="BO 7 (4)";
				break;
			case 27:
				str="BO 7 (1)";
				break;
			case 28:
				str="BO 8 (3)";
				break;
			case 29:
				str="BO 8 (2)";
				break;
			case 30:
				str="BO 8 (4)";
				break;
			case 31:
				str="BO 8 (1)";
				break;
			case 32:
				str="BO 9 (3)";
				break;
			case 33:
				str="BO 9 (2)";
				break;
			case 34:
				str="BO 9 (4)";
				break;
			case 35:
				str="BO 9 (1)";
				break;
			case 36:
				str="BO 10 (3)";
				break;
			case 37:
				str="BO 10 (2)";
				break;
			case 38:
				str="BO 10 (4)";
				break;
			case 39:
				str="BO 10 (1)";
				break;
			case 40:
				str="Bo J (3)";
				break;

			case 41:
				str="Bo J (2)";
				break;
			case 42:
				str="Bo J (4)";
				break;
			case 43:
				str="Bo J (1)";
				break;
			case 44:
				str="BO Q (3)";
				break;
			case 45:
				str="BO Q (2)";
				break;
			case 46:
				str="BO Q (4)";
				break;
			case 47:
				str="BO Q (1)";
				break;
			case 48:
				str="BO K (3)";
				break;
			case 49:
				str="BO K (2)";
				break;
			case 50:
				str="BO K (4)";
				break;
			case 51:
				str="BO K (1)";
				break;
			}
			return str;
		}
	}

}
