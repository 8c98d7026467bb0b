/*
 * Fills one challenge row from a JSON node and sends a bet from its two stake inputs. InitItem
 * stores the challenge id, writes the match time and both player names, and records the two inputs
 * under keys 0 and 1. DatButton checks them and sends the two amounts as one comma-joined string.
 */
using SimpleJSON;
using UnityEngine;
using socketplugin;
using System.Collections.Generic;

public class ItemBida : MonoBehaviour
{
    /// <summary>
    /// Found by name in Awake, which runs on Instantiate, before Bida calls InitItem.
    /// </summary>
    Transform first;
    Transform second;
    Transform thirst;
    Transform four;
    int id;
    Dictionary<int, UIInput> listInput = new Dictionary<int, UIInput>();
    void Awake()
    {
        first = transform.Find("First");
        second = transform.Find("Second");
        thirst = transform.Find("Thirst");
        four = transform.Find("Four");
    }

    public void InitItem(JSONNode node)
    {
        if (node == null)
        {
            // A null node removes the row instead of leaving it unfilled.
            Destroy(gameObject);
            return;
        }
        id = node["id"].AsInt;
        first.Find("Time").GetComponent<UILabel>().text = CommonFunction.ConvertTimeServer((long)node["timestart"].AsDouble).ToLocalTime().ToString("hh:mm tt d - M - yyyy ");
        first.Find("VS").GetComponent<UILabel>().text = node["nameplayer1"].Value + " - " + node["nameplayer2"].Value;

        // Dictionary.Add throws on a duplicate key, so the map is cleared before a repeated
        // InitItem adds keys 0 and 1 again.
        listInput.Clear();

        second.Find("Titlenum").GetComponent<UILabel>().text = node["nameplayer1"].Value + " thắng ";
        thirst.Find("Titlenum").GetComponent<UILabel>().text = node["nameplayer2"].Value + " thắng ";

        listInput.Add(0, second.Find("Input").GetComponent<UIInput>());
        listInput.Add(1, thirst.Find("Input").GetComponent<UIInput>());
    }

    public void DatButton()
    {
        // A non-digit entry is emptied and blocks the send; empty entries are allowed unless both
        // are empty.
        bool validInput = true;

        int countEmpty = 0;
        for (int i = 0; i < listInput.Count; i++)
        {
            if (listInput[i].value == string.Empty)
            {
                countEmpty++;
            }

            else if (!ValidInput.ValidDigit(listInput[i].value))
            {
                listInput[i].value = string.Empty;
                validInput = false;
            }
        }

        if (!validInput || countEmpty == 2) return;

        string moneys = string.Empty;
        for (int i = 0; i < listInput.Count; i++)
        {
            // Empty fields become "0" and every value gets a trailing comma: first "5000" and
            // second empty give "5000,0,".
            moneys += (listInput[i].value == string.Empty ? "0" : listInput[i].value) + ",";
        }

        // id is the challenge id stored by InitItem.
        ShareNetWork.centersenddata.calllotterybet(0, id, moneys, moneys);
    }
}
