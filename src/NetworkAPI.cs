/*
 * One HTTP request to the game's web API. The "name-value" parameters are posted as form fields;
 * the reply arrives in a later frame, so callbacks attached after StartInitAPI still get it. The
 * object destroys itself once the reply has been handed out.
 */
using System;
using System.Collections;
using UnityEngine;

public class NetworkAPI : MonoBehaviour
{
	public delegate void OnDoneLoadDataJSON(ArrayList result, Action<ArrayList> callBack);
	public delegate void OnDoneLoadDataString(string result, Action<string> callBack);
	public delegate void OnDoneLoadDataJSONMini(ArrayList result, Action<ArrayList> callBack, int id);
	public delegate void OnErrorLoadData();

	public event OnDoneLoadDataJSON onDoneLoadDataJSON;
	public event OnDoneLoadDataString onDoneLoadDataString;
	public event OnDoneLoadDataJSONMini onDoneLoadDataJSONMini;
	public event OnErrorLoadData onErrorLoadData;

	public Action<ArrayList> callBackArrayList;
	public Action<string> callBackString;
	/// <summary>
	/// Set before StartInitAPI to let the request outlive a scene change.
	/// </summary>
	public bool isDontDestroy;
	// A request sets one of the two; it is handed back to onDoneLoadDataJSONMini.
	public int slotId = -1;
	public int cardGameId = -1;

	/// <summary>
	/// Each parameter is "name-value"; only the first '-' splits, as values may hold '-' too.
	/// </summary>
	public void StartInitAPI(string url, string[] parameters)
	{
		WWWForm form = new WWWForm();
		foreach (string parameter in parameters)
		{
			int split = parameter.IndexOf('-');
			form.AddField(parameter.Substring(0, split), parameter.Substring(split + 1));
		}
		if (isDontDestroy)
		{
			DontDestroyOnLoad(gameObject);
		}
		StartCoroutine(LoadData(new WWW(url, form)));
	}

	/// <summary>
	/// The JSON reply becomes a list of the root's children, the same shape the PlayerPrefs caches
	/// are read back into.
	/// </summary>
	private IEnumerator LoadData(WWW www)
	{
		yield return www;
		ArrayList result = null;
		bool failed = !string.IsNullOrEmpty(www.error);
		if (!failed && (onDoneLoadDataJSON != null || onDoneLoadDataJSONMini != null))
		{
			result = CommonFunction.ConvertStrJSONToArrayList(www.text);
			failed = result == null;
		}
		if (failed)
		{
			Debug.Log("NetworkAPI error: " + www.error);
			if (onErrorLoadData != null) onErrorLoadData();
		}
		else
		{
			if (onDoneLoadDataString != null) onDoneLoadDataString(www.text, callBackString);
			if (onDoneLoadDataJSON != null) onDoneLoadDataJSON(result, callBackArrayList);
			if (onDoneLoadDataJSONMini != null) onDoneLoadDataJSONMini(result, callBackArrayList, slotId != -1 ? slotId : cardGameId);
		}
		Destroy(gameObject);
	}
}
