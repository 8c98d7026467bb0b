/*
 * Fills one match row from a JSON node and submits the player's stakes on its three outcomes.
 * Awake caches the row's named sections. InitItem writes the kickoff time, team names and odds and
 * registers the three stake inputs. DatButton checks those inputs and sends one bet for the stored
 * match id.
 */
using System.Collections.Generic;
using UnityEngine;
using SimpleJSON;
using socketplugin;
public class ItemBongDa : MonoBehaviour
{
    Transform first;
    Transform second;
    Transform thirst;
    Transform four;
    Transform five;
    int id;
    /// <summary>
    /// Key 0 is the first player's win, 1 the draw and 2 the second player's win; DatButton reads
    /// keys 0 through Count-1 in that order.
    /// </summary>
    Dictionary<int, UIInput> listInput = new Dictionary<int, UIInput>();
    void Awake()
    {
        first = transform.Find("First");
        second = transform.Find("Second");
        thirst = transform.Find("Thirst");
        four = transform.Find("Four");
        five = transform.Find("Five");
    }
    public void InitItem(JSONNode node)
    {
        // A null node removes the row instead of leaving an empty one in the list.
        if (node == null)
        {
            Destroy(gameObject);
            return;
        }
        id = node["id"].AsInt;
        first.Find("Time").GetComponent<UILabel>().text = CommonFunction.ConvertTimeServer((long)node["timestart"].AsDouble).ToLocalTime().ToString("hh:mm tt d - M - yyyy ");
        first.Find("VS").GetComponent<UILabel>().text = node["nameplayer1"].Value + " - " + node["nameplayer2"].Value;
        // Clearing first lets InitItem run again on the same row; Dictionary.Add would throw on
        // the keys already present.
        listInput.Clear();
        second.Find("Titlenum").GetComponent<UILabel>().text = node["nameplayer1"].Value + " thắng " + node["ratioplayer1"].Value;
        thirst.Find("Titlenum").GetComponent<UILabel>().text = " Hòa-> " + node["ratiodraw"].Value;
        four.Find("Titlenum").GetComponent<UILabel>().text = node["nameplayer2"].Value + " thắng " + node["ratioplayer2"].Value;
        listInput.Add(0, second.Find("Input").GetComponent<UIInput>());
        listInput.Add(1, thirst.Find("Input").GetComponent<UIInput>());
        listInput.Add(2, four.Find("Input").GetComponent<UIInput>());
    }
    public void DatButton()
    {

        bool isCorrect = true;
        int numberNoBet = 0;
        for (int i = 0; i < listInput.Count; i++)
        {
            // An empty box means no stake on that outcome, and invalid text is cleared; if any box
            // is invalid, or all three are empty, nothing is sent.
            if (listInput[i].value == string.Empty)
            {
                numberNoBet++;
                continue;
            }
            if (!ValidInput.ValidDigit(listInput[i].value))
            {
                listInput[i].value = string.Empty;
                isCorrect = false;
            }
        }
        if (!isCorrect || numberNoBet == 3) return;
        string money = string.Empty;
        for (int i = 0; i < listInput.Count; i++)
        {
            if (listInput[i].value == string.Empty)
            {
                // Empty boxes are sent as 0, so stakes of "", "50" and "" produce "0,50,0," with a
                // trailing comma.
                money += "0" + ",";
                continue;
            }
            money += listInput[i].value + ",";
        }
        ShareNetWork.centersenddata.calllotterybet(1, id, money, money);
    }
}
