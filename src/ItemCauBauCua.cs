/*
 * Shows one past round of dice history as a row of three face sprites and three background
 * sprites, and refreshes it whenever a BauCua_OnDisplayCau event carries a DataBauCua. Start
 * caches the six child sprites and registers the listener. LoadScrollCau picks the round from
 * index, counting back from the newest entry of his, and sets the faces through SetSprite.
 * SetSpriteBG then colours the backgrounds, using "tim" for the newest row and "trang" for older
 * ones, with at most one die picked out.
 */
using UnityEngine;
using Observer;

public class ItemCauBauCua : MonoBehaviour
{
    /// <summary>
    /// Offset back from the newest round: 0 shows his[numberHis - 1] and 1 shows the round before
    /// it. It must stay below numberHis, or the history index goes negative and throws.
    /// </summary>
    public byte index;

    /// <summary>
    /// Even slots hold the BG1–BG3 backgrounds and odd slots hold the die-face sprite inside each,
    /// so slot 2n+1 is the face drawn on background 2n.
    /// </summary>
    private UISprite[] sp = new UISprite[6];

    // Use this for initialization
    void Start()
    {
        // The payload is cast straight to DataBauCua, so a payload of any other type throws inside
        // the handler.
        this.RegisterListener(EventID.BauCua_OnDisplayCau, (sender, param) =>
        {
            LoadScrollCau((DataBauCua)param);
        });

        // If a named child is missing, Transform.Find returns null and the GetComponent call
        // throws, leaving the later slots unset.
        sp[0] = transform.Find("BG1").GetComponent<UISprite>();
        sp[1] = transform.Find("BG1").Find("Sprite").GetComponent<UISprite>();
        sp[2] = transform.Find("BG2").GetComponent<UISprite>();
        sp[3] = transform.Find("BG2").Find("Sprite").GetComponent<UISprite>();
        sp[4] = transform.Find("BG3").GetComponent<UISprite>();
        sp[5] = transform.Find("BG3").Find("Sprite").GetComponent<UISprite>();
    }

    void LoadScrollCau(DataBauCua data)
    {
        // Example: with numberHis = 10 and index = 2, the round is his[7], and its first die value
        // in mangXucSac becomes a 0-based face once 1 is subtracted.
        SetSprite(1, data.mangXucSac[data.his[data.numberHis - 1 - index], 0] - 1);
        SetSprite(3, data.mangXucSac[data.his[data.numberHis - 1 - index], 1] - 1);
        SetSprite(5, data.mangXucSac[data.his[data.numberHis - 1 - index], 2] - 1);
        // Passes the same history position used for the faces, so the background colours match the
        // dice shown.
        SetSpriteBG((data.numberHis - 1 - index),data);
    }

    /// <summary>
    /// k is a 0-based face. The order is not monotonic: faces 3, 4 and 5 map to "8", "7" and "6". A
    /// k outside 0–5 matches no case and leaves the sprite showing its previous name.
    /// </summary>
    void SetSprite(int i,int k)
    {
        switch (k)
        {
            case 0: sp[i].spriteName = "3"; break;
            case 1: sp[i].spriteName = "4"; break;
            case 2: sp[i].spriteName = "5"; break;
            case 3: sp[i].spriteName = "8"; break;
            case 4: sp[i].spriteName = "7"; break;
            case 5: sp[i].spriteName = "6"; break;
        }
    }

    /// <summary>
    /// k is the position in his of the round this row shows; the colour checks read that round's
    /// dice row his[k] of mangXucSac, and xHis and posHis at k.
    /// </summary>
    void SetSpriteBG(int k, DataBauCua data)
    {
        // This holds only for index 0, the newest round, which gets the "tim" base colour.
        if (k == data.numberHis - 1)
        {
            // When xHis is 2, the matching die gets "vang"; when it is 3 (the branch below), it
            // gets "cam".
            if (data.xHis[k] == 2)
            {
                // Dice are checked in order 0, 1, 2, and only the first match is coloured. With
                // faces 2, 2, 5 and posHis 2, only sp[0] changes.
                if (data.mangXucSac[data.his[k], 0] - 1 == data.posHis[k])
                {
                    sp[0].spriteName = "vang";
                    sp[2].spriteName = "tim";
                    sp[4].spriteName = "tim";
                }
                else if (data.mangXucSac[data.his[k], 1] - 1 == data.posHis[k])
                {
                    sp[0].spriteName = "tim";
                    sp[2].spriteName = "vang";
                    sp[4].spriteName = "tim";
                }
                else if (data.mangXucSac[data.his[k], 2] - 1 == data.posHis[k])
                {
                    sp[0].spriteName = "tim";
                    sp[2].spriteName = "tim";
                    sp[4].spriteName = "vang";
                }
                else
                {
                    sp[0].spriteName = "tim";
                    sp[2].spriteName = "tim";
                    sp[4].spriteName = "tim";
                }
            }
            else if (data.xHis[k] == 3)
            {
                if (data.mangXucSac[data.his[k], 0] - 1 == data.posHis[k])
                {
                    sp[0].spriteName = "cam";
                    sp[2].spriteName = "tim";
                    sp[4].spriteName = "tim";
                }
                else if (data.mangXucSac[data.his[k], 1] - 1 == data.posHis[k])
                {
                    sp[0].spriteName = "tim";
                    sp[2].spriteName = "cam";
                    sp[4].spriteName = "tim";
                }
                else if (data.mangXucSac[data.his[k], 2] - 1 == data.posHis[k])
                {
                    sp[0].spriteName = "tim";
                    sp[2].spriteName = "tim";
                    sp[4].spriteName = "cam";
                }
                else
                {
                    sp[0].spriteName = "tim";
                    sp[2].spriteName = "tim";
                    sp[4].spriteName = "tim";
                }
            }
            else
            {
                // Any other xHis value leaves all three backgrounds in the base colour.
                sp[0].spriteName = sp[2].spriteName = sp[4].spriteName = "tim";
            }
        }else
        {
            // Older rows repeat the newest-row logic but use "trang" as the base colour.
            if (data.xHis[k] == 2)
            {
                if (data.mangXucSac[data.his[k], 0] - 1 == data.posHis[k])
                {
                    sp[0].spriteName = "vang";
                    sp[2].spriteName = "trang";
                    sp[4].spriteName = "trang";
                }
                else if (data.mangXucSac[data.his[k], 1] - 1 == data.posHis[k])
                {
                    sp[0].spriteName = "trang";
                    sp[2].spriteName = "vang";
                    sp[4].spriteName = "trang";
                }
                else if (data.mangXucSac[data.his[k], 2] - 1 == data.posHis[k])
                {
                    sp[0].spriteName = "trang";
                    sp[2].spriteName = "trang";
                    sp[4].spriteName = "vang";
                }
                else
                {
                    sp[0].spriteName = "trang";
                    sp[2].spriteName = "trang";
                    sp[4].spriteName = "trang";
                }
            }
            else if (data.xHis[k] == 3)
            {
                if (data.mangXucSac[data.his[k], 0] - 1 == data.posHis[k])
                {
                    sp[0].spriteName = "cam";
                    sp[2].spriteName = "trang";
                    sp[4].spriteName = "trang";
                }
                else if (data.mangXucSac[data.his[k], 1] - 1 == data.posHis[k])
                {
                    sp[0].spriteName = "trang";
                    sp[2].spriteName = "cam";
                    sp[4].spriteName = "trang";
                }
                else if (data.mangXucSac[data.his[k], 2] - 1 == data.posHis[k])
                {
                    sp[0].spriteName = "trang";
                    sp[2].spriteName = "trang";
                    sp[4].spriteName = "cam";
                }
                else
                {
                    sp[0].spriteName = "trang";
                    sp[2].spriteName = "trang";
                    sp[4].spriteName = "trang";
                }
            }
            else
            {
                // As above, an xHis other than 2 or 3 leaves every background plain.
                sp[0].spriteName = sp[2].spriteName = sp[4].spriteName = "trang";
            }
        }
    }
}
