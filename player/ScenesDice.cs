// The scene table, dice games and match bets: the big Tài Xỉu table ("TaiXiuLarge"), the match
// betting scene ("DatCuoc"), and the Bầu Cua, Tài Xỉu and Zigzag panels on MiniGameManager's game
// objects (DiceGamesLayout, which goes on the MiniGameManager root after MiniGameLayout).
using UnityEngine;

static partial class Scenes
{
    static void RegisterDice()
    {
        EngineHost.RegisterScene("TaiXiuLarge",
            new SceneRoot("TaiXiuLarge", typeof(TaiXiuLargeLayout)));

        EngineHost.RegisterScene("DatCuoc",
            new SceneRoot("DatCuoc", typeof(DatCuoc), typeof(DatCuocLayout)));
    }

    /// <summary>A new child of parent.</summary>
    public static Transform Child(Transform parent, string name)
    {
        GameObject go = new GameObject(name);
        go.transform.SetParent(parent, false);
        return go.transform;
    }

    /// <summary>A prefab (a template outside the scene) carrying T.</summary>
    public static T Prefab<T>(string path) where T : Component
    {
        GameObject prefab = (GameObject)Resources.Load(path, typeof(GameObject));
        return prefab.GetComponent<T>() ?? prefab.AddComponent<T>();
    }

    /// <summary>Points a GameObject field at a prefab, dropping the stand-in the engine made for it.</summary>
    public static GameObject PrefabFor(GameObject madeByEngine, string path)
    {
        madeByEngine.transform.SetParent(null);
        Object.Destroy(madeByEngine);
        return (GameObject)Resources.Load(path, typeof(GameObject));
    }
}

/// <summary>
/// The dice panels as MiniGameManager's scene holds them, each on its hidden game object: Tài Xỉu
/// with its chips (three, as its config entry has), the custom-amount keys, 20 history markers and
/// its history board; Bầu Cua with its 20 history rows and the dice prefab; Zigzag.
/// </summary>
public class DiceGamesLayout : MonoBehaviour
{
    static readonly string[] keys = { "1", "2", "3", "4", "5", "6", "7", "8", "9", "0", "000", "-1" };

    void Awake()
    {
        MiniGameManager mg = GetComponent<MiniGameManager>();

        PanelTaiXiu taixiu = Scenes.PlaceHidden<PanelTaiXiu>(mg.taixiu.gameObject);
        BetGroup bets = taixiu.betGroup;
        Transform fast = Scenes.Child(bets.transform, "FastBet");
        Transform custom = Scenes.Child(bets.transform, "CustomBet");
        Transform delete = Scenes.Child(bets.transform, "Delete");
        bets.betMode.transform.SetAsLastSibling();
        for (int i = 0; i < 3; i++) Scenes.Child(fast, "Chip" + i).gameObject.AddComponent<BetItem>();
        foreach (string key in keys) Scenes.Child(custom, "Key" + key).gameObject.AddComponent<BetCustom>().value = key;
        fast.gameObject.SetActive(false);
        custom.gameObject.SetActive(false);
        delete.gameObject.SetActive(false);
        Scenes.Point(ref bets.controller, taixiu);
        for (int i = 0; i < 20; i++) Scenes.Child(taixiu.groupResult.transform, "Node" + i).gameObject.AddComponent<UISprite>();
        taixiu.historyXucXac.itemShow = Scenes.PrefabFor(taixiu.historyXucXac.itemShow, "TaiXiu/ItemHistory");

        GameObject baucua = mg.bauCuaTomCa.gameObject;
        Scenes.PlaceHidden<GameControlBauCua>(baucua);
        baucua.AddComponent<UIControlBauCua>();
        Transform road = Scenes.Child(baucua.transform.Find("ScrollCau"), "Grid");
        for (int i = 0; i < 20; i++) Scenes.Child(road, "Cau" + i).gameObject.AddComponent<ItemCauBauCua>().index = (byte)i;
        DiceEffectBauCua dice = baucua.transform.Find("ItemXucXac").gameObject.AddComponent<DiceEffectBauCua>();
        dice.DiceEffect.name = "3DiceEffect";
        dice.DiceNoEffect.name = "3DiceNoEffect";
        foreach (GameObject set in new[] { dice.DiceEffect, dice.DiceNoEffect })
            for (int i = 1; i <= 3; i++) Scenes.Child(set.transform, "X" + i).gameObject.AddComponent<DiceBauCua>();

        Scenes.PlaceHidden<ZigzagController>(mg.zigzag.gameObject);
    }
}

/// <summary>
/// TaiXiuLarge as its scene file holds it: the table's script with its two history panels, whose
/// grid is their first child.
/// </summary>
public class TaiXiuLargeLayout : MonoBehaviour
{
    void Awake()
    {
        GameObject table = new GameObject("TaiXiuLargeController");
        table.transform.SetParent(transform, false);
        TaiXiuLargeController c = Scenes.PlaceHidden<TaiXiuLargeController>(table);
        Scenes.Child(c.sessionHistory.transform, "Grid");
        c.sessionHistory.itemList.transform.SetAsLastSibling();
        Scenes.Child(c.xucXacHistory.transform, "Grid");
        c.xucXacHistory.itemPrefab.transform.SetAsLastSibling();
        table.SetActive(true);
    }
}

/// <summary>DatCuoc as its scene file holds it: the match rows are prefabs, listed on the match tab.</summary>
public class DatCuocLayout : MonoBehaviour
{
    void Awake()
    {
        DatCuoc d = GetComponent<DatCuoc>();
        Scenes.Point(ref d.bida.tempCSItem, Scenes.Prefab<ItemBida>("DatCuoc/ItemBida"));
        Scenes.Point(ref d.bongDa.tempCSItem, Scenes.Prefab<ItemBongDa>("DatCuoc/ItemBongDa"));
        d.bida.scrollView.transform.SetParent(d.bida.groupPanel.Find("ChonSo"), false);
        d.bongDa.scrollView.transform.SetParent(d.bongDa.groupPanel.Find("ChonSo"), false);
    }
}
