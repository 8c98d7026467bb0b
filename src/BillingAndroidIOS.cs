using UnityEngine;
using socketplugin;

/// <summary>
/// In-app purchase through the app store, on the same object as the shop (ShopGame or ShopGold).
/// A paid purchase is sent to the game server, which credits gold or diamonds (reply 118 to the
/// shop's listener); a purchase the store refuses shows PurchaseError through the same listener.
/// </summary>
public class BillingAndroidIOS : MonoBehaviour
{
	/// <summary>
	/// Called by the shop once its price lists have loaded. The store here needs no connection.
	/// </summary>
	public void InitBilling()
	{
	}

	public void PurchaseItem(string sku, bool isGold)
	{
		shopListener shop = GetComponent<shopListener>();
		AppStore.Purchase(sku, paid => {
			if (!paid)
				shop.exceptionbuybilling(DefineLanguage.PurchaseError[GlobalVariable.Instance.indexLanguage]);
			else if (isGold)
				ShareNetWork.centersenddata.callnapbillingmuagold(shop, sku);
			else
				ShareNetWork.centersenddata.callnapbillingmuakimcuong(shop, sku);
		});
	}
}
