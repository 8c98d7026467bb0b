/*
 * Holds game-wide settings and sample data as public static fields, so every script reads and
 * writes the same values for the whole run, with no locking or reset. toShortString and getLevel
 * are pure helpers over these values, except that getLevel also overwrites levelExp with the
 * experience left over inside the current level. readthongtin is a coroutine that a MonoBehaviour
 * must start, and it posts one form field. The arrays below form parallel sets that share one
 * index.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.Networking;

namespace bidamodel
{
	public class StaticModel
	{
		//KHAI BAO CUOC LA
		public static int muccuoc=1;
		public static int cuoclo=1;
		public static int loaichannel=4;
		public static int phongduocchon=1;
		//kinh nghiem
		public static long exp=9965;
		public static long levelExp = 0;
		public static long money = 0;

		public static int numspin = 5;

		public static long diamond=10;

		/// <summary>
		/// Truncates by integer division rather than rounding and appends one suffix, so 1,999,999
		/// becomes 1 and then "1M", and 1000 becomes "1K". Values up to 999, and all negatives,
		/// fall through as plain digits.
		/// </summary>
		public static string toShortString(int input)
		{
			string strout = string.Empty;
			if(input>999999999)
			{
				input = input/1000000000;
				strout = string.Empty + input +"B";
			}
			else {
				if(input>999999)
				{
					input = input/1000000;
					strout = string.Empty + input +"M";
				}
				else
				{
					if(input>999)
					{
						input = input/1000;
						strout = string.Empty + input +"K";
					}
					else
					{
						strout = input +string.Empty;
					}
				}
			}
			return strout;
		}
		/// <summary>
		/// Walks exp through rising thresholds: level 1 needs more than 1000, and after that each
		/// level L costs (5L + L(L+1)/2 - 1) * 200. With exp 9965 it subtracts 1000, 2400 and 4000,
		/// stops because 2565 &lt; 5800, returns 4 and leaves levelExp at 2565. Reaching a
		/// threshold exactly does not level up, because the test is strict.
		/// </summary>
		public static int getLevel()
		{
			int level = 1;
			long next = 1000L;
			//vong lap de tim level tu exp
			levelExp = exp;
			while(levelExp>next)
			{
				level++;
				levelExp-=next;
				next = (level*5+level*(level+1)/2-1)*200;
			}
			return level;
		}

		public static int currentItem = 0;
		public static int numItem=10;
		public static int clickedItem = -1;
		public static bool isLoadAll=false;
		public static bool isResetItems = false;

		public static int[] idthuong = new int[]{0,1,2,3,4,5,6,7,8,9};
		public static string[] noidungthuong = new string[]{"1","2","3","4","5","6","7","8","9","10"};
		public static int[] mucthuong = new int[]{1000,2000,3000,4000,5000,6000,7000,8000,9000,10000};

		public static int[] idthongbao = new int[]{0,1,2,3,4,5,6,7,8,9};
		public static string[] ngaythongbao = new string[]{"28/2/2016","29/2/2016","30/2/2016","31/2/2016","32/2/2016"
			,"33/2/2016","34/2/2016","35/2/2016","36/2/2016","37/2/2016"};
		public static string[] noidungthongbao = new string[]{"noi dung 1",
			"noi dung 2",
			"noi dung 3",
			"noi dung 4",
			"noi dung 5",
			"noi dung 6",
			"noi dung 7",
			"noi dung 8",
			"noi dung 9",
			"noi dung 10"};
		public static bool[] trangthaithongbao = new bool[]{false,false,false,false,false,false,false,false,false,false};
		public static bool isCickNoti = false;

		/// <summary>
		/// Suspends until the request finishes. Only a network error is logged, and the response is
		/// not handed back to the caller.
		/// </summary>
		public static IEnumerator readthongtin(string url, string urlID, int number)
		{

			WWWForm post = new WWWForm();
			post.AddField (urlID, number);
			var www = UnityWebRequest.Post (url, post);
			yield return www.Send ();
			if (www.isNetworkError) {
				Debug.Log (www.downloadHandler.text);
			}
			www.Dispose ();
		}
		/// <summary>
		/// Room data as parallel arrays: entry i of each array describes the same room, so the
		/// arrays must keep equal length and order.
		/// </summary>
		public static int[] idphong = new int[]{120,342,673,333,128,195,182,529,1,20};
		public static bool[] sttphong = new bool[]{false,false,true,true,false,false,true,false,true,false};
		public static int[] songuoiphong = new int[]{1,2,3,4,4,3,2,1,3,2};
		public static bool[] duongdanphong = new bool[]{false,false,true,false,true,false,true,true,false,false};
		public static int[] cuoclaphong = new int[]{1000,2000,4000,5000,7000,1000,4000,5000,2000,7000};
		public static int[] cuoclophong = new int[]{2000,1000,5000,7000,1000,4000,7000,2000,1000,5000};

		public static bool isClickInfo;
		public static string[] tenguoichoi = new string[]{"meo meo","gau gau","ec ec","ac ac"};
		public static int[] levelnguoichoi = new int[]{11,35,73,5};

		public static float vitrikhung=0;

		public static int[] numgetluckybox = new int[]{1,50,150,225,250,325,375,525,550,625,630,705,755,756,906
			,956,957,1007,1107,1157,1407,1457,1507,1532,1557,1607};
	}
}
