/*
 * Loads the slot configuration through PoolAPI when the scene starts and passes it to
 * onDoneReceiveDataListenner. The cached and the live callbacks both parse the first result as
 * JSON and forward its first element. An empty result list or a missing listener means nothing is
 * sent.
 */
using SimpleJSON;
using System.Collections;
using UnityEngine;

public class NoHuThanTaiNetwork : MonoBehaviour
{
    public delegate void OnDoneReceiveData(JSONNode data);
    public OnDoneReceiveData onDoneReceiveDataListenner;

    void Start()
    {
        PoolAPI poolAPI = FindObjectOfType(typeof(PoolAPI)) as PoolAPI;
        poolAPI.ExecuteSlotConfig(OnDoneCacheLoadSlotConfig, OnDoneLoadSlotConfig);
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void OnDoneCacheLoadSlotConfig(ArrayList result)
    {
        if (result.Count > 0)
        {
            JSONNode receive = JSON.Parse(result[0].ToString());
            if (onDoneReceiveDataListenner != null)
                onDoneReceiveDataListenner(receive[0]);
        }
    }

    public void OnDoneLoadSlotConfig(ArrayList result)
    {
        if (result.Count > 0)
        {
            JSONNode receive = JSON.Parse(result[0].ToString());
            if (onDoneReceiveDataListenner != null)
                onDoneReceiveDataListenner(receive[0]);
        }
    }
}
