/*
 * Loads the slot config through PoolAPI each time it is enabled. The cached and fresh results are
 * handled alike: the first element is parsed as JSON and its element [1] goes to the listener. The
 * listener can therefore run twice, and nothing happens on an empty result or with no listener.
 */
using UnityEngine;
using System.Collections;

public class SlotMachineNetwork : MonoBehaviour {

	public delegate void OnDoneReceiveData (SimpleJSON.JSONNode data);
	public OnDoneReceiveData onDoneReceiveDataListenner;

    void OnEnable() {
        PoolAPI api = FindObjectOfType<PoolAPI>();

        api.ExecuteSlotConfig(OnDoneCacheLoadSlotConfig, OnDoneLoadSlotConfig);
    }

    public void OnDoneCacheLoadSlotConfig(System.Collections.ArrayList result) {
		if (result.Count > 0) {
			SimpleJSON.JSONNode jsondata = SimpleJSON.JSONNode.Parse (result [0].ToString ());

			if (onDoneReceiveDataListenner != null) {
				onDoneReceiveDataListenner (jsondata[1]);
			}
		}
	}

	public void OnDoneLoadSlotConfig(System.Collections.ArrayList result) {
		if (result.Count > 0) {
			SimpleJSON.JSONNode jsondata = SimpleJSON.JSONNode.Parse (result [0].ToString ());

			if (onDoneReceiveDataListenner != null) {
				onDoneReceiveDataListenner (jsondata[1]);
			}
		}
	}
}
