/*
 * Shared static text helpers. setprovider chooses whether convertfloat parses at all: 1 clears the
 * format, and any other value installs a '.'-decimal format. Other methods shorten large amounts
 * with suffixes and shorten a player name for display.
 */
using System;
using UnityEngine;
using System.Globalization;

namespace gameplaysources
{
	public class Provider
	{

		public static bool isset = false; 

		public static NumberFormatInfo pd= null;
		public Provider ()
		{

		}

		/// <summary>
		/// Any value other than 1 installs the '.'-decimal format and sets isset.
		/// </summary>
		public static void setprovider(int i) {
			if (i == 1) {
				pd = null;
				isset = false;
			} else {
				pd = new NumberFormatInfo ();
				pd.NumberDecimalSeparator = ".";
				pd.NumberGroupSeparator = ",";
				pd.NumberGroupSizes = new int[]{ 3 };
				isset = true;
			}
		}

		/// <summary>
		/// Returns 0 without parsing until setprovider has been called with a value other than 1.
		/// </summary>
		public static float convertfloat(string  s) {
			if (pd == null)
				return 0;		
			return float.Parse (s, NumberStyles.Float, pd) ;
		}
		/// <summary>
		/// Keeps the whole part plus two truncated digits after a comma. For example, 1234567 gives
		/// "1,23T", 1050000 gives "1,05T" and 2000000 gives "2T". Values below 1000, including
		/// negatives, print unchanged.
		/// </summary>
		public static string toShortString(long input)
		{   
			string  output = string.Empty;                

			if (input > 999999999) {
				if (input % 1000000000 == 0) {
					input /= 1000000000;
					output = string.Empty + input + "Tỉ";
				}else{
					int a = (int)(input / 1000000000);
					// Whole and truncated digits come from integer division, so they are exact.
					int b = (int)((input % 1000000000) / 10000000);
					if (b == 0)
						output = a + "Tỉ";
					else {
						// A one-digit b is zero-padded, so 5 prints as ",05".
						if (b/10 == 0) {
							b %= 10;
							output = a + ",0"+ b + "Tỉ";
						}else
							output = a + "," + b + "Tỉ";
					}
				}
			}else if (input > 999999) {
				if (input % 1000000 == 0) {
					input /= 1000000;
					output = string.Empty + input + "T";
				} else {
					int a = (int)(input / 1000000);
					int b = (int)((input % 1000000) / 10000);
					if (b == 0)
						output = a + "T";
					else {
						if (b/10 == 0) {
							b %= 10;
							output = a + ",0"+ b + "T";
						}else
							output = a + "," + b + "T";
					}
				}
			}else if (input > 999) {
				if (input % 1000 == 0) {
					input /= 1000;
					output = string.Empty + input + "N";
				} else {
					int a = (int)(input / 1000);
					int b = (int)((input % 1000) / 10);
					if (b == 0)
						output = a + "N";
					else {
						if (b/10 == 0) {
							b %=10;
							output = a + ",0"+ b + "N";
						}else 
							output = a + "," + b + "N";
					}
				}
			}else
				output = "" + input + "";        


			return output;
		} 

		/// <summary>
		/// Takes the first word, cut to len characters plus "..".
		/// </summary>
		public static string xulyten(string name, int len)
		{
			string str= name.Split (' ')[0];
			if (str.Length > len) {
				str = str.Substring (0, len) + "..";
			}

			// If that word is "player" in any case, uses "P. " plus the second word. A name with
			// no second word throws, and the catch returns the whole name.
			try{
				if(str.ToLower().Equals("player"))
					str = "P. " + name.Split (' ')[1];
			}
			catch(Exception e){
				str = name;
			}

			return str;
		}
	}

}
