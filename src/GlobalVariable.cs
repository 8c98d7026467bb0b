/*
 * Holds client-wide values in one shared instance, created on the first read of Instance and
 * reused after that.
 */
using System;

public class GlobalVariable
{
	public int indexLanguage;
	public DateTime timeLogin;
	public float TIME_WAIT_POPUP = 1.5f;
	public string cacheMailFileName = "MailCache";
	public static class TypeScreen { public const int Shop = 9; public const int MiniGameNoHuThanTai = 33; }

	private static GlobalVariable instance;
	public GlobalVariable() {}
	public static GlobalVariable Instance
    {
       get
	   {
           if(instance == null) {
               instance = new GlobalVariable ();
           }
           return instance;
       }
    }
	public void ResetVariable(){
		// A new instance starts indexLanguage at 0, and only this reset sets it to 1.
		indexLanguage = 1;
	}
}
