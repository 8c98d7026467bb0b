/*
 * Fills a grid of result rows from a table of three-value rows: each history byte picks a row of
 * mangxucxac, whose three values become small sprites and whose sum becomes a total plus two
 * coloured labels. InitSessionHistory must store the data before the component is enabled, because
 * OnEnable is what builds or refreshes the rows. The first display creates one itemList copy per
 * history entry, and later displays overwrite the grid's existing children in place instead of
 * creating new ones.
 */
using UnityEngine;
using Holder;

public class SessionHistoryXXL : MonoBehaviour
{
    private UIGrid grid;
    private int[,] mangxucxac;
    private long currSession;
    private byte[] history;

    public GameObject itemList;

    void Awake()
    {
        // The grid is the UIGrid on the first child, and its children are the result rows.
        grid = transform.GetChild(0).GetComponent<UIGrid>();
    }

    void OnEnable()
    {
        ExecuteSSHistory();
    }

    public void InitSessionHistory(int[,] mangxucxac, long currSession, byte[] history)
    {
        this.mangxucxac = mangxucxac;
        this.currSession = currSession;
        this.history = history;
    }

    void ExecuteSSHistory()
    {
        // With no history stored yet, the grid is left exactly as it is.
        if (history == null || history.Length == 0)
            return;
		
        // An empty grid gets new rows; otherwise the existing children are reused, so the grid
        // must already hold at least history.Length children, and any extra children keep their
        // old content.
        if (grid.transform.childCount == 0)
            for (int i = history.Length - 1; i >= 0 ; i--)
            {
                GameObject go = Instantiate(itemList) as GameObject;
                string rs1 = string.Empty;
                string rs2 = string.Empty;
			
                go.transform.GetChild(0).GetComponent<UILabel>().text = "#" + currSession;
                go.transform.GetChild(1).GetChild(0).GetComponent<UISprite>().spriteName = GetSprNameSmallById(mangxucxac[history[i], 0]);
                go.transform.GetChild(1).GetChild(1).GetComponent<UISprite>().spriteName = GetSprNameSmallById(mangxucxac[history[i], 1]);
                go.transform.GetChild(1).GetChild(2).GetComponent<UISprite>().spriteName = GetSprNameSmallById(mangxucxac[history[i], 2]);
                go.transform.GetChild(2).GetComponent<UILabel>().text = XucXacToString(history[i], out rs1, out rs2);
                go.transform.GetChild(3).GetComponent<UILabel>().text = rs1;
                go.transform.GetChild(4).GetComponent<UILabel>().text = rs2;
			
                // Each row takes a session number one lower than the row before; with currSession
                // 100 and three entries the rows read #100, #99, #98.
                currSession--;
                grid.AddChild(go.transform);
                go.transform.localScale = Vector3.one;
            }
        else
            for (int i = history.Length - 1; i >= 0; i--)
            {
                // Maps i back to a row position: i = Length-1 gives child 0, and i = 0 gives the
                // last row used.
                GameObject go = grid.transform.GetChild(history.Length - i - 1).gameObject;

                string rs1 = string.Empty;
                string rs2 = string.Empty;

                go.transform.GetChild(0).GetComponent<UILabel>().text = "#" + currSession;
                go.transform.GetChild(1).GetChild(0).GetComponent<UISprite>().spriteName = GetSprNameSmallById(mangxucxac[history[i], 0]);
                go.transform.GetChild(1).GetChild(1).GetComponent<UISprite>().spriteName = GetSprNameSmallById(mangxucxac[history[i], 1]);
                go.transform.GetChild(1).GetChild(2).GetComponent<UISprite>().spriteName = GetSprNameSmallById(mangxucxac[history[i], 2]);
                go.transform.GetChild(2).GetComponent<UILabel>().text = XucXacToString(history[i], out rs1, out rs2);
                go.transform.GetChild(3).GetComponent<UILabel>().text = rs1;
                go.transform.GetChild(4).GetComponent<UILabel>().text = rs2;

                currSession--;

            }
        // Undoes the per-row decrements so currSession keeps the value InitSessionHistory gave; in
        // the example above it goes from 97 back to 100.
        currSession += history.Length;
    }

    void ClearGrid()
    {
        if (grid.transform.childCount == 0)
            return;

        for (int i = grid.transform.childCount - 1; i >= 0; i--)
        {
            GameObject.Destroy(grid.transform.GetChild(i).gameObject);
        }
        grid.enabled = true;
    }

    /// <summary>
    /// Maps the values 1 to 6 to sprite names; any other value yields an empty sprite name.
    /// </summary>
    string GetSprNameSmallById(int index)
    {
        string result = string.Empty;
        switch (index)
        {
            case 1:
                result = "5_taixiuto";
                break;
            case 2:
                result = "6_taixiuto";
                break;
            case 3:
                result = "7_taixiuto";
                break;
            case 4:
                result = "9_taixiuto";
                break;
            case 5:
                result = "10_taixiuto";
                break;
            case 6:
                result = "11_taixiuto";
                break;
        }

        return result;
    }

    /// <summary>
    /// Reads the three values of row index, sets result1 by the parity of their sum and result2 by
    /// whether the sum is at most 10, and returns the sum as text; for 2, 3 and 4 the sum is 9,
    /// which is odd and at most 10.
    /// </summary>
    string XucXacToString(int index, out string result1, out string result2)
    {
        result1 = result2 = string.Empty;

        int xucXac1 = mangxucxac[index, 0];
        int xucXac2 = mangxucxac[index, 1];
        int xucXac3 = mangxucxac[index, 2];
        int result = xucXac1 + xucXac2 + xucXac3;
        // The labels carry NGUI colour markup, closed by [-].
        if (result % 2 == 0)
            result1 = "[f9e804]CHẴN[-]";
        else
            result1 = "[f9e804]LẺ[-]";

        if (result <= 10)
            result2 = "[f9e804]XỈU[-]";
        else
            result2 = "[0494f9]TÀI[-]";

        return result.ToString();
    }
}
