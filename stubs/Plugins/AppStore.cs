// Stands in for the app store (Google Play / App Store in-app billing) behind BillingAndroidIOS.
// There is no store here: every purchase answers unpaid. Only the tests may set Answer.
using System;

public static class AppStore
{
	/// <summary>Whether the store charged the player for a sku: never, outside the tests.</summary>
	public static Func<string, bool> Answer = sku => false;

	public static void Purchase(string sku, Action<bool> done)
	{
		done(Answer(sku));
	}
}
