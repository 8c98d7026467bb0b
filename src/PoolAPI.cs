/*
 * Wraps the game's server requests behind one MonoBehaviour that persists across scenes. Each
 * Execute method instantiates a NetworkAPI prefab and passes it a path under GameConfig.pathAPI
 * plus "name-value" parameter strings. It then stores the caller's callback on that object and
 * subscribes to its completion event. Many responses are kept as JSON text in PlayerPrefs under a
 * fixed key: some methods hand that cache to the caller and still refresh, while others refresh at
 * most once per local calendar day, using a ticks timestamp under a second key checked by
 * CheckEqualDate. Completion handlers write the cache, then forward the result to the callback
 * delivered with the event. Two static strings, base64GB and exChangeMailAds, carry values from
 * particular responses to the rest of the game.
 */
using UnityEngine;
using System;
using System.Collections;
using SimpleJSON;
using socketplugin;

/// <summary>
/// Methods that put ShareNetWork.player or ShareNetWork.session fields into their parameters read
/// those objects while building the request, so those objects must already be set before such a
/// method is called.
/// </summary>
public class PoolAPI : MonoBehaviour {

	/// <summary>
	/// Set by GetBase64 whenever a ThongtinGay response of either type arrives. It stays empty
	/// until then and keeps its previous value when a response has no matching entry.
	/// </summary>
	public static string base64GB = string.Empty;
	/// <summary>
	/// Starts as "0" and is replaced by the raw string returned by the GetThongTinDoiQua request
	/// that LoadDataToPrefsByUserId starts.
	/// </summary>
	public static string exChangeMailAds="0";
	private static OneSignal.NotificationOpened NotificationOpenedDelegate;

	/// <summary>
	/// Unity runs this after Awake. Marking the object with DontDestroyOnLoad lets the same PoolAPI
	/// instance, with its statics and handlers, keep serving requests after scene loads.
	/// </summary>
	void Start() {
		// The StartInit ... EndInit chain registers HandleNotificationOpened as the OneSignal
		// handler for opened notifications before initialization finishes.
		OneSignal.StartInit("YOUR_ONESIGNAL_APP_ID")
				.HandleNotificationOpened(HandleNotificationOpened)
				.EndInit();
		DontDestroyOnLoad(gameObject);
	}
    private void Awake()
    {
        // Runs before Start, so this log line is printed before OneSignal is set up. It prints
        // whatever CheckIdAndSwitchScene returns for the screen PeekScreen reports.
        print("Current Scene : " + NavgatorScreen.CheckIdAndSwitchScene(NavgatorScreen.PeekScreen()));
    }

	private static void HandleNotificationOpened (OSNotificationOpenedResult result) 
	{
	}



	/// <summary>
	/// Each request gets its own NetworkAPI object, instantiated at the origin from the Resources
	/// prefab Prefabs/NetworkAPI. If the prefab has no NetworkAPI component, GetComponent returns
	/// null and the caller's next member access throws.
	/// </summary>
	private NetworkAPI CreateNetworkAPI()
	{
		GameObject API = Instantiate(Resources.Load("Prefabs/NetworkAPI", typeof(GameObject)), Vector3.zero, Quaternion.identity) as GameObject;
		NetworkAPI network = API.GetComponent<NetworkAPI>();
		return network;
	}

	/// <summary>
	/// Startup warm-up. It starts a GetThongTinGay request whose handler refreshes SkinnyData, then
	/// calls six cached loaders with null callbacks. Each loader therefore only fills or refreshes
	/// its own PlayerPrefs entry, following its own daily rule, and reports nothing back.
	/// </summary>
	public void LoadDataToPrefs()
	{
		NetworkAPI network = CreateNetworkAPI();
		network.isDontDestroy = true;
		network.StartInitAPI(GameConfig.pathAPI + "apibidabai/GetThongTinGay",
		                     new[]{"id-1"});
		// No callBackArrayList is assigned here, so the handler receives whatever that field
		// holds. OnDoneLoadDataSkinnySV invokes it only when it is non-null.
		network.onDoneLoadDataJSON += (result,callData)=>{
			OnDoneLoadDataSkinnySV(result, callData);
		};
		// Each of these loaders decides on its own, from its cache key and daily stamp, whether to
		// start a request. Calling them here also renews those stamps for the day.
		ExecuteBuyMiniGame(null,null);
		ExecuteBuyVip(null,null);
		ExecuteLuckyBox(null,null);
		ExecuteDailyReward(null,null);
		ExecutelistInvite (null,null);
		ExecuteListAvata (null);
		
		//Data mem
		PlayerPrefs.SetString("ThongtinGayG", "[{\"sku\": \"IOS_com.valsato.bida.bai.online_GOLD_20000\"},{\"sku\":\"IOS_com.valsato.bida.bai.online_GOLD_40000\"},{\"sku\": \"IOS_com.valsato.bida.bai.online_GOLD_100000\"},{\"sku\": \"IOS_com.valsato.bida.bai.online_GOLD_200000\"}]");
		// These two writes run synchronously, right after the requests above have only been
		// started. They overwrite ThongtinGayG and ThongtinGayD with a fixed four-entry list each.
		// ExecuteThongtinGayG and ExecuteThongtinGayD hand this list to their cache callbacks
		// until a server response replaces it.
		PlayerPrefs.SetString("ThongtinGayD", "[{\"sku\": \"IOS_com.valsato.bida.bai.online_JEWEL_20000\"},{\"sku\":\"IOS_com.valsato.bida.bai.online_JEWEL_40000\"},{\"sku\": \"IOS_com.valsato.bida.bai.online_JEWEL_100000\"},{\"sku\": \"IOS_com.valsato.bida.bai.online_JEWEL_200000\"}]");
	}
	/// <summary>
	/// Starts two requests for the current player, plus ExecuteDeal. callBack is attached only to
	/// the GetThongTinDoiQua request. The friend list response just refreshes FriendData, bypassing
	/// ExecuteFriend's once-per-day rule and leaving the FriendLoad stamp untouched.
	/// </summary>
	public void LoadDataToPrefsByUserId(Action<string> callBack)
	{
		try
		{
			NetworkAPI network = CreateNetworkAPI();
			network.isDontDestroy = true;
            network.callBackString = callBack;
			network.StartInitAPI(GameConfig.pathAPI + "apibidabai/GetThongTinDoiQua",
			                     new []{"channelId-" + ShareNetWork.channel,"userId-" + ShareNetWork.player.userid});
			// The string result is stored in exChangeMailAds before callBack runs, so the callback
			// can read either the argument or the static.
			network.onDoneLoadDataString += (result,action)=>{
				OnDoneLoadCheckDoiQua(result, action);
			};
			
			NetworkAPI networkF = CreateNetworkAPI();
			networkF.isDontDestroy = true;
			networkF.StartInitAPI(GameConfig.pathAPI + "apibidabai/GetListFriends",
			                      new []{"userId-" + ShareNetWork.player.userid});
			networkF.onDoneLoadDataJSON += (result,action)=>{
				OnDoneLoadDataFriend(result, action);
			};

			// A null callback means this call matters only for the DealData and TimeSeverLoad
			// handling inside ExecuteDeal and for any request it starts.
			ExecuteDeal(null, ShareNetWork.player.userid, ShareNetWork.channel);
		}
		catch(Exception )
		{
			// Any exception raised while building or starting these requests is logged and
			// swallowed; ShareNetWork.player being null is one such case. A request started before
			// the throw keeps running.
			NGUIDebug.Log("Loi day roi");
		}
	}
	/// <summary>
	/// Once-per-day gate for the friend list, with a side effect. Returning true also stores the
	/// current ticks in FriendLoad, so a second call on the same local day returns false. An empty
	/// stamp counts as stale: it is written and true is returned. The other CheckLoad methods below
	/// repeat this pattern, each with its own key.
	/// </summary>
	private bool CheckLoadFriend()
	{
		string DateSave = PlayerPrefs.GetString("FriendLoad");
		
		if(DateSave != string.Empty)
		{
			bool result = CheckEqualDate(DateSave);
			if(result){
				PlayerPrefs.SetString("FriendLoad", DateTime.Now.Ticks.ToString());
			}
			return result;
		}else{
			PlayerPrefs.SetString("FriendLoad", DateTime.Now.Ticks.ToString());
		}
		return true;
	}
	
	private bool CheckEqualDate(string saveDate)
	{
		// The stamp holds DateTime ticks as written by DateTime.Now.Ticks.ToString(). long.Parse
		// throws if the stored text is not an integer, and that exception reaches the CheckLoad
		// method's caller.
		DateTime date = new DateTime(long.Parse(saveDate));
		// Compares local calendar dates only. A stamp saved at 23:59 yesterday, checked at 00:01
		// today, gives true (reload). A stamp saved at 00:01 today, checked at 23:59 today, gives
		// false. A stamp from any other date, earlier or later, also gives true.
		if(date.Year == DateTime.Now.Year)
		{
			if(date.Month == DateTime.Now.Month)
			{
				if(date.Day == DateTime.Now.Day)
				{
					return false;
				}
			}
		}
		return true;
	}

	/// <summary>
	/// No cache. Every call starts a fresh request with userId fixed at 0 and the current channel,
	/// and the response is forwarded unchanged through OnDoneLoadData.
	/// </summary>
	public void ExecuteSlideHorizontal(Action<ArrayList> callBackCReCallData)
	{
		NetworkAPI network = CreateNetworkAPI();		
		network.StartInitAPI(GameConfig.pathAPI + "apibidabai/GetThongTinChayNgang",
		                     new[]{"userId-" + 0,"channelId-" + ShareNetWork.channel});
		network.callBackArrayList = callBackCReCallData;
		network.onDoneLoadDataJSON += OnDoneLoadData;
	}

	/// <summary>
	/// Same flow as ExecuteSlideHorizontal, against GetThongTinChayNgangSlot.
	/// </summary>
	public void ExecuteSlideHoriMiniGame(Action<ArrayList> callBackCReCallData)
	{
		NetworkAPI network = CreateNetworkAPI();		
		network.StartInitAPI(GameConfig.pathAPI + "apibidabai/GetThongTinChayNgangSlot",
		                     new[]{"userId-" + 0,"channelId-" + ShareNetWork.channel});
		network.callBackArrayList = callBackCReCallData;
		network.onDoneLoadDataJSON += OnDoneLoadData;
	}

	/// <summary>
	/// Cache-then-refresh. When SkinnyData holds anything, it is parsed and handed to
	/// callBackCacheData synchronously, and a request starts on every call regardless. The response
	/// rewrites SkinnyData and reaches callBackReCallData, so a caller may get two calls, the
	/// second replacing the first. callBackCacheData is invoked without a null check, so it must be
	/// non-null whenever the cache exists.
	/// </summary>
	public void ExecuteSkinny(Action<ArrayList> callBackCacheData,Action<ArrayList> callBackReCallData)
	{
		string saveData = PlayerPrefs.GetString("SkinnyData");

		if(saveData != string.Empty)
		{
			callBackCacheData(CommonFunction.ConvertStrJSONToArrayList(saveData));
		}
		NetworkAPI network = CreateNetworkAPI();	
		network.callBackArrayList = callBackReCallData;
		network.StartInitAPI(GameConfig.pathAPI + "apibidabai/GetThongTinGay",
		                     new[]{"id-1"});
		// The lambda forwards the callback delivered with the event, not this method's parameter.
		// The same holds for every handler below.
		network.onDoneLoadDataJSON += (result,callbackReCallData) =>{
			OnDoneLoadDataSkinnySV(result, callbackReCallData);
		};
	}

	/// <summary>
	/// Shared by both ExecuteSkinny overloads and LoadDataToPrefs. It serializes the result back to
	/// JSON text and overwrites SkinnyData, then forwards the original ArrayList, so callers
	/// receive the list rather than the stored text.
	/// </summary>
	private void OnDoneLoadDataSkinnySV(ArrayList result, Action<ArrayList> callbackReCallData)
	{
		string saveData = CommonFunction.ConvertArrayListToJSONNode(result);
		PlayerPrefs.SetString("SkinnyData", saveData);
		if(callbackReCallData != null) callbackReCallData(result);
	}

	/// <summary>
	/// Cache-only overload. A request is made only when SkinnyData is empty; otherwise callData
	/// fires immediately with the cached list, and this path never refreshes the cache.
	/// </summary>
	public void ExecuteSkinny(Action<ArrayList> callData)
	{
		string saveData = PlayerPrefs.GetString("SkinnyData");

		if(saveData == string.Empty)
		{
			NetworkAPI network = CreateNetworkAPI();	
			network.callBackArrayList = callData;
			network.StartInitAPI(GameConfig.pathAPI + "apibidabai/GetThongTinGay",
			                     new[]{"id-1"});
			network.onDoneLoadDataJSON += (result,callbackReCallData) =>{
				OnDoneLoadDataSkinnySV(result, callbackReCallData);
			};
		}else{
			callData(CommonFunction.ConvertStrJSONToArrayList(saveData));
		}
	}
	/// <summary>
	/// Cache-then-refresh for ThongtinGay type-0. The cached ThongtinGayG may still be the fixed
	/// list written by LoadDataToPrefs. The response handler also updates base64GB before
	/// overwriting the cache.
	/// </summary>
	public void ExecuteThongtinGayG(Action<ArrayList> callBackCacheData,Action<ArrayList> callBackReCallData)
	{
		string saveData = PlayerPrefs.GetString("ThongtinGayG");
		
		if(saveData != string.Empty)
		{
			callBackCacheData(CommonFunction.ConvertStrJSONToArrayList(saveData));
		}
		NetworkAPI network = CreateNetworkAPI();	
		network.callBackArrayList = callBackReCallData;
		network.StartInitAPI(GameConfig.pathAPI + "apibidabai/ThongtinGay",
		                     new[]{"userId-" + ShareNetWork.player.userid,"channelId-" + ShareNetWork.channel,"type-0"});
		network.onDoneLoadDataJSON+= (result,callbackReCallData) =>{
			OnDoneLoadDataThongtinGayX(result, callbackReCallData);
		};
	}

	/// <summary>
	/// Same flow as ExecuteThongtinGayG with type-1, caching under ThongtinGayD.
	/// </summary>
	public void ExecuteThongtinGayD(Action<ArrayList> callBackCacheData,Action<ArrayList> callBackReCallData)
	{
		string saveData = PlayerPrefs.GetString("ThongtinGayD");
		
		if(saveData != string.Empty)
		{
			callBackCacheData(CommonFunction.ConvertStrJSONToArrayList(saveData));
		}
		NetworkAPI network = CreateNetworkAPI();	
		network.callBackArrayList = callBackReCallData;
		network.StartInitAPI(GameConfig.pathAPI + "apibidabai/ThongtinGay",
		                     new[]{"userId-" + ShareNetWork.player.userid,"channelId-" + ShareNetWork.channel,"type-1"});
		network.onDoneLoadDataJSON+= (result,callbackReCallData) =>{
			OnDoneLoadDataThongtinGayD(result, callbackReCallData);
		};
	}

	/// <summary>
	/// Both ThongtinGay handlers write the same static base64GB, so the response that arrives last
	/// decides its value.
	/// </summary>
	private void OnDoneLoadDataThongtinGayX(ArrayList result, Action<ArrayList> callbackReCallData)
	{
		string saveData = CommonFunction.ConvertArrayListToJSONNode(result);
		base64GB=GetBase64(result);
		PlayerPrefs.SetString("ThongtinGayG", saveData);
		if(callbackReCallData != null) callbackReCallData(result);
	}
	private void OnDoneLoadDataThongtinGayD(ArrayList result, Action<ArrayList> callbackReCallData)
	{
		string saveData = CommonFunction.ConvertArrayListToJSONNode(result);
		base64GB=GetBase64(result);
		PlayerPrefs.SetString("ThongtinGayD", saveData);
		if(callbackReCallData != null) callbackReCallData(result);
	}

	/// <summary>
	/// Hands the cached friend list to callBackCacheData first when both exist. On a day already
	/// marked in FriendLoad, it answers callBackReCallData from the same cache and returns without
	/// a request. Otherwise it fetches GetListFriends. FriendLoad is stamped when the request
	/// starts, not when it completes, so any later call that day uses the cache.
	/// </summary>
	public void ExecuteFriend(Action<ArrayList> callBackCacheData,Action<ArrayList> callBackReCallData)
	{
		string saveData = PlayerPrefs.GetString("FriendData");
		
		if(saveData != string.Empty && callBackCacheData != null)
		{
			callBackCacheData(CommonFunction.ConvertStrJSONToArrayList(saveData));
		}
		
		if(!CheckLoadFriend())
		{
			if(callBackReCallData != null)
				callBackReCallData(CommonFunction.ConvertStrJSONToArrayList(saveData));
			return;
		}

		NetworkAPI network = CreateNetworkAPI();
		network.isDontDestroy = true;
		network.callBackArrayList = callBackReCallData;
		network.StartInitAPI(GameConfig.pathAPI + "apibidabai/GetListFriends",
		                     new[]{"userId-" + ShareNetWork.player.userid});
		network.onDoneLoadDataJSON += (result,callbackReCallData) =>{
			OnDoneLoadDataFriend(result, callbackReCallData);
		};
	}
	
	/// <summary>
	/// No cache. textFind is inserted as-is after "textFind-" in the parameter string.
	/// </summary>
	public void ExecuteFindFriend(Action<ArrayList> callBackData, string textFind)
	{
		NetworkAPI network = CreateNetworkAPI();		
		network.callBackArrayList = callBackData;
		network.StartInitAPI(GameConfig.pathAPI + "apibidabai/GetListUsersFind",
		                     new[]{"userId-" + ShareNetWork.player.userid, "textFind-" + textFind});
		network.onDoneLoadDataJSON += (result, callbackReCallData)=>OnDoneLoadData(result,callbackReCallData);
	}
	
	/// <summary>
	/// Shared by ExecuteFriend and LoadDataToPrefsByUserId. Both routes overwrite FriendData with
	/// the latest list.
	/// </summary>
	private void OnDoneLoadDataFriend(ArrayList result, Action<ArrayList> callbackReCallData)
	{
		string saveData = CommonFunction.ConvertArrayListToJSONNode(result);
		PlayerPrefs.SetString("FriendData", saveData);
		if(callbackReCallData != null) callbackReCallData(result);
	}

	/// <summary>
	/// Looks up any user by the given id, not only the current player. No cache.
	/// </summary>
	public void ExecuteInfoAcc(Action<ArrayList> callBackData,int userId)
	{
		NetworkAPI network = CreateNetworkAPI();		
		network.callBackArrayList = callBackData;
		network.StartInitAPI(GameConfig.pathAPI + "apibidabai/GetUserInfo",
		                     new[]{"userId-" + userId});
		network.onDoneLoadDataJSON += OnDoneLoadData;
	}

	/// <summary>
	/// The &amp;&amp; short-circuits, so CheckLoadBuyVip runs, and renews BuyVipLoad, only when
	/// BuyVipData already exists. Trace: with no data it fetches, and OnDoneLoadDataVip writes the
	/// first stamp. Later that day the check returns false and callBackCacheData gets the cache.
	/// The next day the check returns true, restamps, and fetches. Only one of the two callbacks
	/// fires per call.
	/// </summary>
	public void ExecuteBuyVip(Action<ArrayList> callBackCacheData,Action<ArrayList> callBackReCallData)
	{
		string saveData = PlayerPrefs.GetString("BuyVipData");
		
		if(saveData != string.Empty && !CheckLoadBuyVip())
		{
			if(callBackCacheData != null)
				callBackCacheData(CommonFunction.ConvertStrJSONToArrayList(saveData));
		}else{NetworkAPI network = CreateNetworkAPI();		
			network.callBackArrayList = callBackReCallData;
			network.StartInitAPI(GameConfig.pathAPI + "apibidabai/GetThongTinVip",
			                     new[]{"id-1"});
			network.onDoneLoadDataJSON += (result,callbackReCallData) =>{
				OnDoneLoadDataVip(result, callbackReCallData);
			};
		}
	}
	
	/// <summary>
	/// Writes the stamp only when none exists. An existing stamp is left as is here;
	/// CheckLoadBuyVip is what renews it.
	/// </summary>
	private void OnDoneLoadDataVip(ArrayList result, Action<ArrayList> callbackReCallData)
	{
		string saveDate = PlayerPrefs.GetString("BuyVipLoad");
		
		if(saveDate == string.Empty)
		{
			PlayerPrefs.SetString("BuyVipLoad", DateTime.Now.Ticks.ToString());
		}
		
		string saveData = CommonFunction.ConvertArrayListToJSONNode(result);
		
		PlayerPrefs.SetString("BuyVipData", saveData);
		if(callbackReCallData != null) callbackReCallData(result);
	}

	private bool CheckLoadBuyVip()
	{
		string saveDate = PlayerPrefs.GetString("BuyVipLoad");
		
		if(saveDate != string.Empty)
		{
			bool result = CheckEqualDate(saveDate);
			if(result){
				PlayerPrefs.SetString("BuyVipLoad", DateTime.Now.Ticks.ToString());
			}
			return result;
		}else{
			PlayerPrefs.SetString("BuyVipLoad", DateTime.Now.Ticks.ToString());
		}
		return true;
	}

	/// <summary>
	/// Unlike ExecuteBuyVip, the daily check runs on every call, even when MiniGameData is empty,
	/// and the cache callback fires first whenever the cache exists. On a same-day call
	/// callBackReCallData also gets the cached data, so with both callbacks set the caller hears
	/// twice from the cache.
	/// </summary>
	public void ExecuteBuyMiniGame(Action<ArrayList> callBackCacheData,Action<ArrayList> callBackReCallData)
	{
		string saveData = PlayerPrefs.GetString("MiniGameData");
		
		if(saveData != string.Empty && callBackCacheData != null)
		{
			callBackCacheData(CommonFunction.ConvertStrJSONToArrayList(saveData));
		}
		
		if(!CheckLoadBuySpin())
		{
			if(callBackReCallData != null)
				callBackReCallData(CommonFunction.ConvertStrJSONToArrayList(saveData));
			return;
		}
		NetworkAPI network = CreateNetworkAPI();		
		network.callBackArrayList = callBackReCallData;
		network.StartInitAPI(GameConfig.pathAPI + "apibidabai/GetMuaMiniGame",
		                     new[]{"id-1"});
		network.onDoneLoadDataJSON += (result,callbackReCallData) =>{
			OnDoneLoadDataMiniGame(result, callbackReCallData);
		};
	}
	
	/// <summary>
	/// Writes no stamp. This cache's daily stamp, BuySpinLoad, is handled only by CheckLoadBuySpin.
	/// </summary>
	private void OnDoneLoadDataMiniGame(ArrayList result, Action<ArrayList> callbackReCallData)
	{
		string saveData = CommonFunction.ConvertArrayListToJSONNode(result);
		PlayerPrefs.SetString("MiniGameData", saveData);
		if(callbackReCallData != null) callbackReCallData(result);
	}
	
	private bool CheckLoadBuySpin()
	{
		string saveDate = PlayerPrefs.GetString("BuySpinLoad");
		
		if(saveDate != string.Empty)
		{
			bool result = CheckEqualDate(saveDate);
			if(result){
				PlayerPrefs.SetString("BuySpinLoad", DateTime.Now.Ticks.ToString());
			}
			return result;
		}else{
			PlayerPrefs.SetString("BuySpinLoad", DateTime.Now.Ticks.ToString());
		}
		return true;
	}

	/// <summary>
	/// The check runs first, so TutorialLoad is stamped even when TutorialImageData is empty. In
	/// that case the request still runs because the second operand is false. Cache hits and server
	/// results both reach the single callback.
	/// </summary>
	public void ExecuteTutorial(Action<ArrayList> callBackReCallData)
	{
		string saveData = PlayerPrefs.GetString("TutorialImageData");
		if(!CheckLoadBuyTutorial() && saveData != string.Empty)
		{
			if(callBackReCallData != null)
				callBackReCallData(CommonFunction.ConvertStrJSONToArrayList(saveData));
			return;
		}
		NetworkAPI network = CreateNetworkAPI();		
		network.callBackArrayList = callBackReCallData;
		network.StartInitAPI(GameConfig.pathAPI + "apibidabai/GetHuongDanChoi",
		                     new[]{"id-1"});
		network.onDoneLoadDataJSON += (result,callbackReCallData) =>{
			OnDoneLoadDataTut(result, callbackReCallData);
		};
	}

	private void OnDoneLoadDataTut(ArrayList result, Action<ArrayList> callbackReCallData)
	{
		string saveData = CommonFunction.ConvertArrayListToJSONNode(result);
		PlayerPrefs.SetString("TutorialImageData", saveData);
		if(callbackReCallData != null) callbackReCallData(result);
	}

	private bool CheckLoadBuyTutorial()
	{
		string saveDate = PlayerPrefs.GetString("TutorialLoad");
		
		if(saveDate != string.Empty)
		{
			bool result = CheckEqualDate(saveDate);
			if(result){
				PlayerPrefs.SetString("TutorialLoad", DateTime.Now.Ticks.ToString());
			}
			return result;
		}else{
			PlayerPrefs.SetString("TutorialLoad", DateTime.Now.Ticks.ToString());
		}
		return true;
	}

	/// <summary>
	/// Same daily pattern as ExecuteTutorial, using RuleLoad and RuleData.
	/// </summary>
	public void ExecuteRule(Action<ArrayList> callBackReCallData)
	{
		string saveData = PlayerPrefs.GetString("RuleData");
		if(!CheckLoadBuyRule() && saveData != string.Empty)
		{
			if(callBackReCallData != null)
				callBackReCallData(CommonFunction.ConvertStrJSONToArrayList(saveData));
			return;
		}
		NetworkAPI network = CreateNetworkAPI();		
		network.callBackArrayList = callBackReCallData;
		network.StartInitAPI(GameConfig.pathAPI + "apibidabai/GetLuatChoi",
		                     new[]{"id-1"});
		network.onDoneLoadDataJSON += (result,callbackReCallData) =>{
			OnDoneLoadDataRule(result, callbackReCallData);
		};
	}
	
	private void OnDoneLoadDataRule(ArrayList result, Action<ArrayList> callbackReCallData)
	{
		string saveData = CommonFunction.ConvertArrayListToJSONNode(result);
		PlayerPrefs.SetString("RuleData", saveData);
		if(callbackReCallData != null) callbackReCallData(result);
	}
	
	private bool CheckLoadBuyRule()
	{
		string saveDate = PlayerPrefs.GetString("RuleLoad");
		
		if(saveDate != string.Empty)
		{
			bool result = CheckEqualDate(saveDate);
			if(result){
				PlayerPrefs.SetString("RuleLoad", DateTime.Now.Ticks.ToString());
			}
			return result;
		}else{
			PlayerPrefs.SetString("RuleLoad", DateTime.Now.Ticks.ToString());
		}
		return true;
	}

	/// <summary>
	/// Daily-cached string result: on a same-day call the callback gets the stored text, not a
	/// parsed list. ExecuteDeal also checks the TimeSeverLoad stamp, so whichever of the two runs
	/// first on a new day gets the true result and renews the stamp. The other then answers from
	/// its cache when it has one.
	/// </summary>
	public void ExecuteTimeSever(Action<string> callBackReCallData)
	{
		string saveData = PlayerPrefs.GetString("TimeSeverData");
		if(!CheckLoadTimeSever() && saveData != string.Empty)
		{
			if(callBackReCallData != null)
				callBackReCallData(saveData);
			return;
		}
		NetworkAPI network = CreateNetworkAPI();		
		network.callBackString = callBackReCallData;
		network.StartInitAPI(GameConfig.pathAPI + "apibidabai/GetTimeNow",
		                     new[]{"id-1"});
		network.onDoneLoadDataString += (result,callbackReCallData) =>{
			OnDoneLoadDataTimeSever(result, callbackReCallData);
		};
	}
	
	/// <summary>
	/// Stores the raw response text with no JSON conversion.
	/// </summary>
	private void OnDoneLoadDataTimeSever(string result, Action<string> callbackReCallData)
	{
		PlayerPrefs.SetString("TimeSeverData", result);
		if(callbackReCallData != null) callbackReCallData(result);
	}
	
	private bool CheckLoadTimeSever()
	{
		string saveDate = PlayerPrefs.GetString("TimeSeverLoad");
		
		if(saveDate != string.Empty)
		{
			bool result = CheckEqualDate(saveDate);
			if(result){
				PlayerPrefs.SetString("TimeSeverLoad", DateTime.Now.Ticks.ToString());
			}
			return result;
		}else{
			PlayerPrefs.SetString("TimeSeverLoad", DateTime.Now.Ticks.ToString());
		}
		return true;
	}

	/// <summary>
	/// Pass-through handler used by every uncached request, and by the methods that read a cache
	/// but forward the response without storing it.
	/// </summary>
	void OnDoneLoadData(ArrayList result, Action<ArrayList> callbackReCallData)
	{
		if(callbackReCallData != null) callbackReCallData(result);
	}
	
	/// <summary>
	/// String counterpart of OnDoneLoadData.
	/// </summary>
	void OnDoneLoadString(string result, Action<string> callbackReCallData)
	{
		if(callbackReCallData != null) callbackReCallData(result);
	}

	/// <summary>
	/// Same short-circuit pattern as ExecuteBuyVip, using LuckyBoxData and LuckyBoxLoad.
	/// </summary>
	public void ExecuteLuckyBox(Action<ArrayList> callBackCacheData,Action<ArrayList> callBackReCallData)
	{
		string saveData = PlayerPrefs.GetString("LuckyBoxData");
		if(saveData != string.Empty && !CheckLoadLuckyBox())
		{
			if(callBackCacheData != null)
				callBackCacheData(CommonFunction.ConvertStrJSONToArrayList(saveData));
		}else{
			NetworkAPI network = CreateNetworkAPI();		
			network.callBackArrayList = callBackReCallData;
			network.StartInitAPI(GameConfig.pathAPI + "apibidabai/GetThongTinQuayThuong",
			                     new[]{"id-1"});
			network.onDoneLoadDataJSON += (result,callbackReCallData) =>{
				OnDoneLoadDataLuckyBox(result, callbackReCallData);
			};

		}
	}
	private void OnDoneLoadDataLuckyBox(ArrayList result, Action<ArrayList> callbackReCallData)
	{
		string saveDate = PlayerPrefs.GetString("LuckyBoxLoad");
		
		if(saveDate == string.Empty)
		{
			PlayerPrefs.SetString("LuckyBoxLoad", DateTime.Now.Ticks.ToString());
		}
		
		string saveData = CommonFunction.ConvertArrayListToJSONNode(result);
		
		PlayerPrefs.SetString("LuckyBoxData", saveData);
		if(callbackReCallData != null) callbackReCallData(result);
	}

	private bool CheckLoadLuckyBox()
	{
		string saveDate = PlayerPrefs.GetString("LuckyBoxLoad");
		
		if(saveDate != string.Empty)
		{
			bool result = CheckEqualDate(saveDate);
			if(result){
				PlayerPrefs.SetString("LuckyBoxLoad", DateTime.Now.Ticks.ToString());
			}
			return result;
		}else{
			PlayerPrefs.SetString("LuckyBoxLoad", DateTime.Now.Ticks.ToString());
		}
		return true;
	}

	/// <summary>
	/// No cache. Sends the current player and channel.
	/// </summary>
	public void ExecuteReward(Action<ArrayList> callBackReCallData)
	{
		NetworkAPI network = CreateNetworkAPI();		
		network.callBackArrayList = callBackReCallData;
		network.StartInitAPI(GameConfig.pathAPI + "apibidabai/GetNhiemVu",
		                     new[]{"userId-" + ShareNetWork.player.userid, "channelId-" + ShareNetWork.channel});
		network.onDoneLoadDataJSON += (result,callbackReCallData) =>{
			OnDoneLoadData(result, callbackReCallData);
		};
	}

	/// <summary>
	/// The user id comes from the argument rather than the current player. No cache.
	/// </summary>
	public void ExecuteMail(Action<ArrayList> callBackCReCallData, int userID)
	{
		NetworkAPI network = CreateNetworkAPI();		
		network.StartInitAPI(GameConfig.pathAPI + "apibidabai/GetThongTin",
		                     new[]{"userId-" + userID , "channelId-" + ShareNetWork.channel});
		network.callBackArrayList = callBackCReCallData;
		network.onDoneLoadDataJSON += (result,callbackReCallData) =>{
			OnDoneLoadData(result, callbackReCallData);
		};
	}

	/// <summary>
	/// Always sends limit-50, together with the ranking type and the current player's id.
	/// </summary>
	public void ExecuteRank(int type,Action<ArrayList> callBackCReCallData)
	{
		NetworkAPI network = CreateNetworkAPI();		
		network.StartInitAPI(GameConfig.pathAPI + "apibidabai/getRanking", 
		                     new[]{"type-" + type, "limit-50", "userid-"+ShareNetWork.player.userid});
		network.callBackArrayList = callBackCReCallData;
		network.onDoneLoadDataJSON += (result,callbackReCallData) =>{
			OnDoneLoadData(result, callbackReCallData);
		};
	}

	/// <summary>
	/// Identical to ExecuteRank, except that userid comes from the argument.
	/// </summary>
	public void ExecuteRankTest(int type, int userId,Action<ArrayList> callBackCReCallData)
	{
		NetworkAPI network = CreateNetworkAPI();		
		network.StartInitAPI(GameConfig.pathAPI + "apibidabai/getRanking", 
		                     new[]{"type-" + type, "limit-50","userid-"+userId});
		network.callBackArrayList = callBackCReCallData;
		network.onDoneLoadDataJSON += (result,callbackReCallData) =>{
			OnDoneLoadData(result, callbackReCallData);
		};
	}
	
	/// <summary>
	/// Same short-circuit pattern as ExecuteBuyVip, using DailyRewardData and DailyRewardLoad.
	/// </summary>
	public void ExecuteDailyReward(Action<ArrayList> callBackCacheData,Action<ArrayList> callBackReCallData)
	{
		string saveData = PlayerPrefs.GetString("DailyRewardData");
		if(saveData != string.Empty && !CheckLoadDailyReward())
		{
			if(callBackCacheData != null)
				callBackCacheData(CommonFunction.ConvertStrJSONToArrayList(saveData));
		}else{NetworkAPI network = CreateNetworkAPI();		
			network.callBackArrayList = callBackReCallData;
			network.StartInitAPI(GameConfig.pathAPI + "apibidabai/GetThuongDangNhap",
			                     new[]{"id-1"});
			network.onDoneLoadDataJSON += (result,callbackReCallData) =>{
				OnDoneLoadDataDailyReward(result, callbackReCallData);
			};
		}
	}

	private void OnDoneLoadDataDailyReward(ArrayList result, Action<ArrayList> callbackReCallData)
	{
		string saveDate = PlayerPrefs.GetString("DailyRewardLoad");
		
		if(saveDate == string.Empty)
		{
			PlayerPrefs.SetString("DailyRewardLoad", DateTime.Now.Ticks.ToString());
		}

		string saveData = CommonFunction.ConvertArrayListToJSONNode(result);
		
		PlayerPrefs.SetString("DailyRewardData", saveData);
		if(callbackReCallData != null) callbackReCallData(result);
	}

	private bool CheckLoadDailyReward()
	{
		string saveDate = PlayerPrefs.GetString("DailyRewardLoad");
		
		if(saveDate != string.Empty)
		{
			bool result = CheckEqualDate(saveDate);
			if(result){
				PlayerPrefs.SetString("DailyRewardLoad", DateTime.Now.Ticks.ToString());
			}
			return result;
		}else{
			PlayerPrefs.SetString("DailyRewardLoad", DateTime.Now.Ticks.ToString());
		}
		return true;
	}

	/// <summary>
	/// Uncached counterpart of ExecuteTimeSever. It uses the same endpoint and parameter but never
	/// touches TimeSeverData or its stamp.
	/// </summary>
	public void ExecuteTimeNow(Action<string> callBackCReCallData)
	{
		NetworkAPI network = CreateNetworkAPI();		
		network.StartInitAPI(GameConfig.pathAPI + "apibidabai/GetTimeNow",
		                     new[]{"id-1"});
		network.callBackString = callBackCReCallData;
		network.onDoneLoadDataString += (result,callbackReCallData) =>{
			OnDoneLoadString(result, callbackReCallData);
		};
	}
	
	/// <summary>
	/// Uncached string request. The result passes straight to the callback.
	/// </summary>
	public void ExecuteTimeReset(Action<string> callBackCReCallData)
	{
		NetworkAPI network = CreateNetworkAPI();		
		network.StartInitAPI(GameConfig.pathAPI + "apibidabai/GetTimeResetSystem",
		                     new[]{"id-1"});
		network.callBackString = callBackCReCallData;
		network.onDoneLoadDataString += (result,callbackReCallData) =>{
			OnDoneLoadString(result, callbackReCallData);
		};
	}

	/// <summary>
	/// Same short-circuit pattern as ExecuteBuyVip, fetching GetBetRoom into listInviteData with
	/// the listInviteLoad stamp.
	/// </summary>
	public void ExecutelistInvite(Action<ArrayList> callBackCacheData,Action<ArrayList> callBackReCallData){
		string saveData = PlayerPrefs.GetString("listInviteData");
		if(saveData != string.Empty && !CheckLoadlistInvite())
		{
			if(callBackCacheData != null)
				callBackCacheData(CommonFunction.ConvertStrJSONToArrayList(saveData));
		}else{NetworkAPI network = CreateNetworkAPI();		
			network.callBackArrayList = callBackReCallData;
			network.StartInitAPI(GameConfig.pathAPI + "apibidabai/GetBetRoom",
			                     new[]{"id-1"});
			network.onDoneLoadDataJSON += (result,callbackReCallData) =>{
				OnDoneLoadDatalistInvite(result, callbackReCallData);
			};
		}
	}
	private void OnDoneLoadDatalistInvite(ArrayList result, Action<ArrayList> callbackReCallData)
	{
		string saveDate = PlayerPrefs.GetString("listInviteLoad");
		
		if(saveDate == string.Empty)
		{
			PlayerPrefs.SetString("listInviteLoad", DateTime.Now.Ticks.ToString());
		}
		
		string saveData = CommonFunction.ConvertArrayListToJSONNode(result);
		
		PlayerPrefs.SetString("listInviteData", saveData);
		if(callbackReCallData != null) callbackReCallData(result);
	}
	
	private bool CheckLoadlistInvite()
	{
		string saveDate = PlayerPrefs.GetString("listInviteLoad");
		
		if(saveDate != string.Empty)
		{
			bool result = CheckEqualDate(saveDate);
			if(result){
				PlayerPrefs.SetString("listInviteLoad", DateTime.Now.Ticks.ToString());
			}
			return result;
		}else{
			PlayerPrefs.SetString("listInviteLoad", DateTime.Now.Ticks.ToString());
		}
		return true;
	}
	
	/// <summary>
	/// Single-callback version of the short-circuit pattern. Its stamp key, listLoadAvata, is
	/// written only by CheckLoadListAvata. Trace: the first call has no data and fetches without
	/// stamping. The next call finds data, stamps the empty key, gets true and fetches again. Later
	/// calls that day use the cache.
	/// </summary>
	public void ExecuteListAvata(Action<ArrayList> callBackReCallData){
		string saveData = PlayerPrefs.GetString("avataData");
		if(saveData != string.Empty && !CheckLoadListAvata())
		{
			if(callBackReCallData != null)
				callBackReCallData(CommonFunction.ConvertStrJSONToArrayList(saveData));
			return;
		}
		NetworkAPI network = CreateNetworkAPI();		
		network.callBackArrayList = callBackReCallData;
		network.StartInitAPI(GameConfig.pathAPI + "apibidabai/GetDanhSachAnhDaiDien",
		                     new[]{"id-1"});
		network.onDoneLoadDataJSON += (result,callbackReCallData) =>{
			OnDoneLoadDatalistAvata(result, callbackReCallData);
		};
	}

	private void OnDoneLoadDatalistAvata(ArrayList result, Action<ArrayList> callbackReCallData)
	{
		string saveData = CommonFunction.ConvertArrayListToJSONNode(result);
		PlayerPrefs.SetString("avataData", saveData);
		if(callbackReCallData != null) callbackReCallData(result);
	}

	
	private bool CheckLoadListAvata()
	{
		string saveDate = PlayerPrefs.GetString("listLoadAvata");
		
		if(saveDate != string.Empty)
		{
			bool result = CheckEqualDate(saveDate);
			if(result){
				PlayerPrefs.SetString("listLoadAvata", DateTime.Now.Ticks.ToString());
			}
			return result;
		}else{
			PlayerPrefs.SetString("listLoadAvata", DateTime.Now.Ticks.ToString());
		}
		return true;
	}

	/// <summary>
	/// Sends the chosen avatar id for the current player and forwards the string response
	/// unchanged. Like the startup requests, it sets isDontDestroy.
	/// </summary>
	public void ExecuteUpdateAvata(string avataId, Action<string> callbackData)
	{
		NetworkAPI network = CreateNetworkAPI();
		network.callBackString = callbackData;
		network.isDontDestroy = true;
		network.StartInitAPI (GameConfig.pathAPI + "apibidabai/UpdateAvatar",
			new[] { "userid-" + ShareNetWork.player.userid, "avatar-" + avataId });
		network.onDoneLoadDataString += (result, reCallData) => {
			OnDoneLoadUpdateAvata(result,reCallData);
		};
	}

	public void OnDoneLoadUpdateAvata(string result, Action<string> callbackData)
	{
		if(callbackData != null) callbackData(result);
	}

	/// <summary>
	/// Cache-then-refresh, like the first ExecuteSkinny overload. callbackData is invoked
	/// unchecked, so it must be non-null whenever HotLineData exists. reCallBackData gets the fresh
	/// list after it overwrites HotLineData. The request sends ShareNetWork.channel.
	/// </summary>
	public void ExecuteHotLine(string chanelId, Action<ArrayList> callbackData, Action<ArrayList> reCallBackData)
	{
		string saveData = PlayerPrefs.GetString("HotLineData");
		if(saveData != string.Empty){
			callbackData(CommonFunction.ConvertStrJSONToArrayList(saveData));
		}
		NetworkAPI network = CreateNetworkAPI();
		network.callBackArrayList = reCallBackData;
        network.StartInitAPI(GameConfig.pathAPI + "apibidabai/GetThongTinCSKH",
			new[] { "channelId-"+ShareNetWork.channel });
		network.onDoneLoadDataJSON += (result, reCallData) => {
			OnDoneLoadHotLine(result, reCallData);

		};
	}

	private void OnDoneLoadHotLine(ArrayList result, Action<ArrayList> callbackData)
	{
		string saveData = CommonFunction.ConvertArrayListToJSONNode(result);
		PlayerPrefs.SetString("HotLineData", saveData);
		if(callbackData != null) callbackData(result);
	}

	
	/// <summary>
	/// Stores the raw response in the static exChangeMailAds before forwarding it.
	/// </summary>
	private void OnDoneLoadCheckDoiQua(string result, Action<string> callBackData)
	{
		exChangeMailAds=result;
		if(callBackData != null) callBackData(result);
	}
	/// <summary>
	/// method is appended directly to the apibidabai/ path, so the caller chooses the endpoint.
	/// Only the channel is sent, and nothing is cached.
	/// </summary>
	public void ExecuteListOrt(Action<ArrayList> callBackData,string method)
	{
		NetworkAPI network = CreateNetworkAPI();		
		network.callBackArrayList = callBackData;
		network.StartInitAPI(GameConfig.pathAPI + "apibidabai/"+method,
		                     new[]{"channelId-" + ShareNetWork.channel});
		network.onDoneLoadDataJSON += (result,callbackReCallData) =>{
			OnDoneLoadData(result, callbackReCallData);
		};
	}

	/// <summary>
	/// Also sends the session idsecret, so ShareNetWork.session must be set or building the
	/// parameters throws.
	/// </summary>
	public void ExecuteLSOrt(Action<ArrayList> callBackData)
	{
		NetworkAPI network = CreateNetworkAPI();		
		network.callBackArrayList = callBackData;
		network.StartInitAPI(GameConfig.pathAPI + "apibidabai/GetDanhSachQuaMoi",
		                     new[]{"userId-" + ShareNetWork.player.userid,
                                   "channelId-" + ShareNetWork.channel,
                                   "idSecret-"+ ShareNetWork.session.idsecret});
		network.onDoneLoadDataJSON += (result,callbackReCallData) =>{
			OnDoneLoadData(result, callbackReCallData);
		};
	}

	/// <summary>
	/// listUserId is sent as one preformatted string after "lstuserId-", with no splitting or
	/// checking here.
	/// </summary>
	public void ExecuteListUserInfo(string listUserId, Action<ArrayList> callbackData)
	{
		NetworkAPI network = CreateNetworkAPI();
		network.callBackArrayList = callbackData;
		network.StartInitAPI(GameConfig.pathAPI + "apibidabai/GetListUserOnline",
				new[]{"lstuserId-" + listUserId});
		network.onDoneLoadDataJSON += (result, callbackReCallData) => {
			OnDoneLoadInfoListUser(result, callbackReCallData);
		};
	}

	void OnDoneLoadInfoListUser(ArrayList result, Action<ArrayList> callBackData)
	{
		if(callBackData != null) callBackData(result);
	}

	/// <summary>
	/// Uncached match list for the current player.
	/// </summary>
	public void ExecuteHistoryTD(Action<ArrayList> callbackData)
	{
		NetworkAPI network = CreateNetworkAPI();		
		network.callBackArrayList = callbackData;
		network.StartInitAPI(GameConfig.pathAPI + "apibidabai/GetListMatchs",
		                     new[]{"userId-"+ShareNetWork.player.userid});
		network.onDoneLoadDataJSON += (result, callbackReCallData)=>OnDoneLoadData(result, callbackReCallData);
	}

	/// <summary>
	/// mobile is sent as given, together with the current player's id. The response string is
	/// forwarded unchanged.
	/// </summary>
	public void ExecutePhoneNumber(string mobile, Action<string> callbackData)
	{
		NetworkAPI network = CreateNetworkAPI();
		network.callBackString = callbackData;
		network.StartInitAPI(GameConfig.pathAPI + "apibidabai/UpdateMobile",
		                     new[]{"userid-" + ShareNetWork.player.userid, "mobile-" + mobile});
		network.onDoneLoadDataString += (result, callbackReCallData)=>OnDoneLoadString(result, callbackReCallData);
	}
	
	/// <summary>
	/// Scans the response in order and returns the base64 value of the first entry whose kenh field
	/// equals GPY, using the case-sensitive string.Equals. With no match it returns the current
	/// base64GB, so an earlier value survives a response without that entry. Every element must be
	/// a JSONNode, or the foreach cast throws.
	/// </summary>
	private string GetBase64(ArrayList result)
	{
		foreach(JSONNode arr in result){
			
			if(arr["kenh"].Value.Equals("GPY")){
				return arr["base64"].Value;
			}
		}
        return base64GB == string.Empty? string.Empty :  base64GB;
	}

	/// <summary>
	/// Uses CheckLoadTimeSever as its daily gate, so it reads and renews the TimeSeverLoad stamp
	/// rather than a key of its own. When that day is already marked and DealData holds text, it
	/// answers from DealData. Otherwise it sends userId with the current channel and forwards the
	/// response through OnDoneLoadData, which writes no PlayerPrefs key.
	/// </summary>
	public void ExecuteDeal(Action<ArrayList> callBackRecallData, int userID, string channelId)
	{
		string saveData = PlayerPrefs.GetString("DealData");
		if(!CheckLoadTimeSever() && saveData != string.Empty)
		{
			if(callBackRecallData != null)
				callBackRecallData(CommonFunction.ConvertStrJSONToArrayList(saveData));
			return;
		}

		NetworkAPI network = CreateNetworkAPI();		
		network.StartInitAPI(GameConfig.pathAPI + "apibidabai/GetThongTinQuangCao",
		                     new[]{"userId-"+ userID, "channelId-" + ShareNetWork.channel});
		network.callBackArrayList = callBackRecallData;
		network.onDoneLoadDataJSON += OnDoneLoadData;
	}

	/// <summary>
	/// Sends the given user, item id and type. The response list is forwarded unchanged.
	/// </summary>
	public void ExecuteDeleteMail(Action<ArrayList> callBackCReCallData, int usrID, int id, int type)
	{
		NetworkAPI network = CreateNetworkAPI();
		network.StartInitAPI(GameConfig.pathAPI + "apibidabai/RemoveThongTin",
		                     new[]{"userId-" + usrID, "id-" + id, "type-" + type});
		network.callBackArrayList = callBackCReCallData;
		network.onDoneLoadDataJSON += (result, callData) => {
			OnDoneLoadData(result, callData);
		};
	}

	/// <summary>
	/// callBackCacheData is invoked unchecked, so it must be non-null whenever SlotConfigData holds
	/// text. A request starts on every call, and its result goes through OnDoneLoadData without
	/// being stored.
	/// </summary>
	public void ExecuteSlotConfig(Action<ArrayList> callBackCacheData, Action<ArrayList> callBackCReCallData)
	{
		string saveData = PlayerPrefs.GetString("SlotConfigData");
		if(saveData != string.Empty){
			callBackCacheData(CommonFunction.ConvertStrJSONToArrayList(saveData));
		}
		NetworkAPI network = CreateNetworkAPI();
		network.StartInitAPI(GameConfig.pathAPI + "apibidabai/GetSlotConfig",
			new[]{"userId-"+ShareNetWork.player.userid,"idsecret-"+ ShareNetWork.session.idsecret});
		network.callBackArrayList = callBackCReCallData;
		network.onDoneLoadDataJSON += (result, callData) => {
			OnDoneLoadData(result, callData);
		};
	}

	/// <summary>
	/// Uses a cache key per slot: slotId 3 reads SlotTopData3. slotId is also stored on the
	/// NetworkAPI, and the handler writes under the id delivered with onDoneLoadDataJSONMini rather
	/// than the captured argument.
	/// </summary>
	public void ExecuteSlotTop(Action<ArrayList> callBackCacheData, Action<ArrayList> callBackCReCallData, int slotId)
	{
		string saveData = PlayerPrefs.GetString("SlotTopData"+slotId);
		if(saveData != string.Empty){
			callBackCacheData(CommonFunction.ConvertStrJSONToArrayList(saveData));
		}
		NetworkAPI network = CreateNetworkAPI();
		network.StartInitAPI(GameConfig.pathAPI + "apibidabai/GetSlotTop",
			new[]{"userId-"+ShareNetWork.player.userid,"idsecret-"+ ShareNetWork.session.idsecret,
			"slotId-"+slotId});
		network.callBackArrayList = callBackCReCallData;
		network.slotId = slotId;
		network.onDoneLoadDataJSONMini += (result, callData, doneSlotId) => {
			OnDoneLoadDataSlotTop(result, callData, doneSlotId);
		};
	}

	/// <summary>
	/// Same per-id caching as ExecuteSlotTop, keyed CardGameTopData plus gameId, with the id stored
	/// in cardGameId.
	/// </summary>
	public void ExecuteCardGameTop(Action<ArrayList> callBackCacheData, Action<ArrayList> callBackCReCallData, int gameId)
	{
		string saveData = PlayerPrefs.GetString("CardGameTopData"+gameId);
		if(saveData != string.Empty){
			callBackCacheData(CommonFunction.ConvertStrJSONToArrayList(saveData));
		}
		NetworkAPI network = CreateNetworkAPI();
		network.StartInitAPI(GameConfig.pathAPI + "apibidabai/GetCardGameTop",
			new[]{"userId-"+ShareNetWork.player.userid,"idsecret-"+ ShareNetWork.session.idsecret,
			"gameId-"+gameId});
		network.callBackArrayList = callBackCReCallData;
		network.cardGameId = gameId;
		network.onDoneLoadDataJSONMini += (result, callData, doneGameId) => {
			OnDoneLoadDataCardGameTop(result, callData, doneGameId);
		};
	}
	
	/// <summary>
	/// Same per-id caching as ExecuteCardGameTop, for logs, keyed CardGameLogData plus gameId.
	/// </summary>
	public void ExecuteCardGameLog(Action<ArrayList> callBackCacheData, Action<ArrayList> callBackCReCallData, int gameId)
	{
		string saveData = PlayerPrefs.GetString("CardGameLogData"+gameId);
		if(saveData != string.Empty){
			callBackCacheData(CommonFunction.ConvertStrJSONToArrayList(saveData));
		}
		NetworkAPI network = CreateNetworkAPI();
		network.StartInitAPI(GameConfig.pathAPI + "apibidabai/GetCardGameLog",
			new[]{"userId-"+ShareNetWork.player.userid,"idsecret-"+ ShareNetWork.session.idsecret,
			"gameId-"+gameId});
		network.callBackArrayList = callBackCReCallData;
		network.cardGameId = gameId;
		network.onDoneLoadDataJSONMini += (result, callData, doneGameId) => {
			OnDoneLoadDataCardGameLog(result, callData, doneGameId);
		};
	}

	/// <summary>
	/// Writes under the id that came with the event; 7 gives the key SlotTopData7.
	/// </summary>
	void OnDoneLoadDataSlotTop(ArrayList result, Action<ArrayList> callbackReCallData, int slotId)
	{
		string saveData = CommonFunction.ConvertArrayListToJSONNode(result);
		PlayerPrefs.SetString("SlotTopData"+slotId, saveData);
		if(callbackReCallData != null) callbackReCallData(result);
	}

	void OnDoneLoadDataCardGameTop(ArrayList result, Action<ArrayList> callbackReCallData, int gameId)
	{
		string saveData = CommonFunction.ConvertArrayListToJSONNode(result);
		PlayerPrefs.SetString("CardGameTopData"+gameId, saveData);
		if(callbackReCallData != null) callbackReCallData(result);
	}


	/// <summary>
	/// Same per-id caching as ExecuteSlotTop, for logs, keyed SlotLogData plus slotId.
	/// </summary>
	public void ExecuteSlotLog(Action<ArrayList> callBackCacheData, Action<ArrayList> callBackCReCallData, int slotId)
	{
		string saveData = PlayerPrefs.GetString("SlotLogData"+slotId);
		if(saveData != string.Empty){
			callBackCacheData(CommonFunction.ConvertStrJSONToArrayList(saveData));
		}
		NetworkAPI network = CreateNetworkAPI();
		network.StartInitAPI(GameConfig.pathAPI + "apibidabai/GetSlotLog",
			new[]{"userId-"+ShareNetWork.player.userid,"idsecret-"+ ShareNetWork.session.idsecret,
			"slotId-"+slotId});
		network.callBackArrayList = callBackCReCallData;
		network.slotId = slotId;
		network.onDoneLoadDataJSONMini += (result, callData, doneSlotId) => {
			OnDoneLoadDataSlotLog(result, callData, doneSlotId);
		};
	}
	
	void OnDoneLoadDataSlotLog(ArrayList result, Action<ArrayList> callbackReCallData, int slotId)
	{
		string saveData = CommonFunction.ConvertArrayListToJSONNode(result);
		PlayerPrefs.SetString("SlotLogData"+slotId, saveData);
		if(callbackReCallData != null) callbackReCallData(result);
	}
	void OnDoneLoadDataCardGameLog(ArrayList result, Action<ArrayList> callbackReCallData, int gameId)
	{
		string saveData = CommonFunction.ConvertArrayListToJSONNode(result);
		PlayerPrefs.SetString("CardGameLogData"+gameId, saveData);
		if(callbackReCallData != null) callbackReCallData(result);
	}

	/// <summary>
	/// Reads HelpMiniGameData for the cache callback, which must then be non-null. The id-1
	/// request's result is forwarded through OnDoneLoadData without being stored.
	/// </summary>
	public void ExecuteHelpMiniGame(Action<ArrayList> callBackCacheData, Action<ArrayList> callBackCReCallData)
	{
		string saveData = PlayerPrefs.GetString("HelpMiniGameData");
		if(saveData != string.Empty){
			callBackCacheData(CommonFunction.ConvertStrJSONToArrayList(saveData));
		}
		NetworkAPI network = CreateNetworkAPI();
		network.StartInitAPI(GameConfig.pathAPI + "apibidabai/GetHuongDanChoiMiniGame",
		                     new[]{"id-" + 1});
		network.callBackArrayList = callBackCReCallData;
		network.onDoneLoadDataJSON += OnDoneLoadData;
	}

	/// <summary>
	/// Same cache-read and forward pattern as ExecuteHelpMiniGame, keyed AdwardVideoPockerData,
	/// sending the current player and the session idsecret.
	/// </summary>
	public void ExecuteAdwardVideoPocker(Action<ArrayList> callBackCacheData, Action<ArrayList> callBackCReCallData)
	{
		string saveData = PlayerPrefs.GetString("AdwardVideoPockerData");
		if(saveData != string.Empty){
			callBackCacheData(CommonFunction.ConvertStrJSONToArrayList(saveData));
		}
		NetworkAPI network = CreateNetworkAPI();
		network.StartInitAPI(GameConfig.pathAPI + "apibidabai/GetVideoPokerArwards",
		                     new[]{"userId-" + ShareNetWork.player.userid,"idsecret-"+ ShareNetWork.session.idsecret});
		network.callBackArrayList = callBackCReCallData;
		network.onDoneLoadDataJSON += OnDoneLoadData;
	}


	/// <summary>
	/// Uses explicit user and slot ids. No cache.
	/// </summary>
	public void ExecuteHuXuThongBao(Action<ArrayList> callBackCReCallData, int userID, int slotID)
	{
		NetworkAPI network = CreateNetworkAPI();		
		network.StartInitAPI(GameConfig.pathAPI + "apibidabai/LoadThongBaoSlot",
		                     new[]{"userid-" + userID , "slotid-" + slotID});
		network.callBackArrayList = callBackCReCallData;
		network.onDoneLoadDataJSON += (result,callbackReCallData) =>{
			OnDoneLoadData(result, callbackReCallData);
		};
	}

	/// <summary>
	/// Same cache-read and forward pattern, keyed DatCuocConfigData, against GetXoSoConfig.
	/// </summary>
	public void ExecuteDatCuocConfig(Action<ArrayList> callBackCacheData, Action<ArrayList> callBackCReCallData)
	{
		string saveData = PlayerPrefs.GetString("DatCuocConfigData");
		if(saveData != string.Empty){
			callBackCacheData(CommonFunction.ConvertStrJSONToArrayList(saveData));
		}
		NetworkAPI network = CreateNetworkAPI();
		network.StartInitAPI(GameConfig.pathAPI + "apibidabai/GetXoSoConfig",
		                     new[]{"userId-"+ShareNetWork.player.userid,"idsecret-"+ ShareNetWork.session.idsecret});
		network.callBackArrayList = callBackCReCallData;
		network.onDoneLoadDataJSON += OnDoneLoadData;
	}

	/// <summary>
	/// Calls GetLotoData with the current player and session. ExecuteGetLotoData uses the same
	/// endpoint but sends an id- parameter instead of userId-.
	/// </summary>
	public void ExecuteGetLoToData(Action<ArrayList> callBackCReCallData)
	{
		NetworkAPI network = CreateNetworkAPI();		
		network.StartInitAPI(GameConfig.pathAPI + "apibidabai/GetLotoData",
		                     new[]{"userId-"+ShareNetWork.player.userid,"idsecret-"+ ShareNetWork.session.idsecret});
		network.callBackArrayList = callBackCReCallData;
		network.onDoneLoadDataJSON += (result,callbackReCallData) =>{
			OnDoneLoadData(result, callbackReCallData);
		};
	}

	/// <summary>
	/// Sends the current player, the session idsecret and the given type. No cache.
	/// </summary>
	public void ExecuteGetBetLogData(Action<ArrayList> callBackCReCallData, int type)
	{
		NetworkAPI network = CreateNetworkAPI();		
		network.StartInitAPI(GameConfig.pathAPI + "apibidabai/GetBetLog",
		                     new[]{"userId-"+ShareNetWork.player.userid,"idsecret-"+ ShareNetWork.session.idsecret,
		"type-" + type});
		network.callBackArrayList = callBackCReCallData;
		network.onDoneLoadDataJSON += (result,callbackReCallData) =>{
			OnDoneLoadData(result, callbackReCallData);
		};
	}

	/// <summary>
	/// Sends only the type and the session idsecret, with no user id.
	/// </summary>
	public void ExecuteGetLastBetLogData(Action<ArrayList> callBackCReCallData, int type)
	{
		NetworkAPI network = CreateNetworkAPI();		
		network.StartInitAPI(GameConfig.pathAPI + "apibidabai/GetLastBetLog",
			new[]{"type-" + type, 
			"idsecret-"+ ShareNetWork.session.idsecret});
		network.callBackArrayList = callBackCReCallData;
		network.onDoneLoadDataJSON += (result,callbackReCallData) =>{
			OnDoneLoadData(result, callbackReCallData);
		};
	}

	/// <summary>
	/// type and type2 are both sent as given, alongside the current player and session.
	/// </summary>
	public void ExecuteGetBetTopData(Action<ArrayList> callBackCReCallData, int type, int type2)
	{
		NetworkAPI network = CreateNetworkAPI();		
		network.StartInitAPI(GameConfig.pathAPI + "apibidabai/GetBetTop",
		                     new[]{"userId-"+ShareNetWork.player.userid, "type-" + type, "type2-" + type2 ,"idsecret-"+ ShareNetWork.session.idsecret});
		network.callBackArrayList = callBackCReCallData;
		network.onDoneLoadDataJSON += (result,callbackReCallData) =>{
			OnDoneLoadData(result, callbackReCallData);
		};
	}

	/// <summary>
	/// The type argument is sent under the id- parameter name.
	/// </summary>
	public void ExecuteGetLotoData(Action<ArrayList> callBackCReCallData, int type)
	{
		NetworkAPI network = CreateNetworkAPI();		
		network.StartInitAPI(GameConfig.pathAPI + "apibidabai/GetLotoData",
			new[]{"id-" + type,"idsecret-"+ ShareNetWork.session.idsecret});
		network.callBackArrayList = callBackCReCallData;
		network.onDoneLoadDataJSON += (result,callbackReCallData) =>{
			OnDoneLoadData(result, callbackReCallData);
		};
	}

	/// <summary>
	/// Uncached. Sends only the type and the session idsecret.
	/// </summary>
	public void ExecuteGetChallengeData(Action<ArrayList> callBackCReCallData, int type)
	{
		NetworkAPI network = CreateNetworkAPI();		
		network.StartInitAPI(GameConfig.pathAPI + "apibidabai/GetChallengeData",
			new[]{"type-" + type,"idsecret-"+ ShareNetWork.session.idsecret});
		network.callBackArrayList = callBackCReCallData;
		network.onDoneLoadDataJSON += (result,callbackReCallData) =>{
			OnDoneLoadData(result, callbackReCallData);
		};
	}

	/// <summary>
	/// Same parameters as ExecuteGetChallengeData, against GetChallengeResult.
	/// </summary>
	public void ExecuteGetChallengeResult(Action<ArrayList> callBackCReCallData, int type)
	{
		NetworkAPI network = CreateNetworkAPI();		
		network.StartInitAPI(GameConfig.pathAPI + "apibidabai/GetChallengeResult",
			new[]{"type-" + type,"idsecret-"+ ShareNetWork.session.idsecret});
		network.callBackArrayList = callBackCReCallData;
		network.onDoneLoadDataJSON += (result,callbackReCallData) =>{
			OnDoneLoadData(result, callbackReCallData);
		};
	}

    /// <summary>
    /// The three tournament calls share one shape: an id plus the session idsecret, with the result
    /// forwarded unchanged through OnDoneLoadData.
    /// </summary>
    public void ExecuteGetTournamentList(Action<ArrayList> callBackCReCallData, int id)
    {
        NetworkAPI network = CreateNetworkAPI();
        network.StartInitAPI(GameConfig.pathAPI + "apibidabai/GetTournamentList",
            new[] { "id-" + id,"idsecret-"+ ShareNetWork.session.idsecret });
        network.callBackArrayList = callBackCReCallData;
        network.onDoneLoadDataJSON += (result, callbackReCallData) =>
        {
            OnDoneLoadData(result, callbackReCallData);
        };
    }

    public void ExecuteGetTournamentUserReg(Action<ArrayList> callBackCReCallData, int id)
    {
        NetworkAPI network = CreateNetworkAPI();
        network.StartInitAPI(GameConfig.pathAPI + "apibidabai/GetTournamentUserReg",
            new[] { "id-" + id,"idsecret-"+ ShareNetWork.session.idsecret });
        network.callBackArrayList = callBackCReCallData;
        network.onDoneLoadDataJSON += (result, callbackReCallData) =>
        {
            OnDoneLoadData(result, callbackReCallData);
        };
    }
    
    public void ExecuteGetTournamentRule(Action<ArrayList> callBackCReCallData, int id)
    {
        NetworkAPI network = CreateNetworkAPI();
        network.StartInitAPI(GameConfig.pathAPI + "apibidabai/GetTournamentRule",
            new[] { "id-" + id,"idsecret-"+ ShareNetWork.session.idsecret });
        network.callBackArrayList = callBackCReCallData;
        network.onDoneLoadDataJSON += (result, callbackReCallData) =>
        {
            OnDoneLoadData(result, callbackReCallData);
        };
    }
    
    /// <summary>
    /// The id argument is sent under the userid- parameter name.
    /// </summary>
    public void ExecuteGetJackpotList(Action<ArrayList> callBackCReCallData, int id)
    {
        NetworkAPI network = CreateNetworkAPI();
        network.StartInitAPI(GameConfig.pathAPI + "apibidabai/GetListJackpot",
            new[] { "userid-" + id, "idsecret-"+ ShareNetWork.session.idsecret });
        network.callBackArrayList = callBackCReCallData;
        network.onDoneLoadDataJSON += (result, callbackReCallData) =>
        {
            OnDoneLoadData(result, callbackReCallData);
        };
    }

}
