/*
 * Draws the history board. Each index picks a row of three dice, and the total decides the side.
 * Items fill columns downward, and a new column starts when the side changes or after seven
 * entries. Items are placed under child 1 while child 0 is shown. Close destroys them and must run
 * before a redraw, or old items stay on the board.
 */
using UnityEngine;

public class HistoryXucXac : MonoBehaviour {

    public GameObject itemShow;

    int stepCol = 0;
    int stepRow = 0;
    /// <summary>
    /// Cell spacing; because rows are negative, row -6 sits at y = 89.8 - 262.2 = -172.4.
    /// </summary>
    float distanceItem = 43.7f;
    Vector2 startPos = new Vector2(-415.4f, 89.8f);




    public void DrawHistory(int[,] mangxucsac, byte[] indexs)
    {
        transform.GetChild(0).gameObject.SetActive(true);
        stepCol = 0;
        stepRow = 0;

        bool isAnterior = true;
        bool isCur = true;
        for (int i = 0; i < indexs.Length; i++)
        {
            int total;
            isCur = GetTaiXiu(mangxucsac, indexs[i], out total);
            if (i == 0)
            {
                isAnterior = isCur;
                InstanceItem(isCur, stepRow, stepCol, total);
            }
            else if (stepRow <= -6 || isAnterior != isCur)
            {
                isAnterior = isCur;
                stepCol++;
                stepRow = 0;
                InstanceItem(isCur, stepRow, stepCol, total);
            }
            else
            {
                --stepRow;
                InstanceItem(isCur, stepRow, stepCol, total);
            }
        }
    }


    void InstanceItem(bool isTaiXiu, int row, int col, int total)
    {
        GameObject obj = Instantiate(itemShow);
        obj.SetActive(true);
        obj.transform.parent = transform.GetChild(1);
        obj.transform.localPosition = new Vector3(startPos.x + distanceItem * col, startPos.y + distanceItem * row);
        obj.transform.localScale = Vector3.one;
        obj.transform.GetChild(0).GetComponent<UILabel>().text = total.ToString();
        if (isTaiXiu)
        {
            obj.GetComponent<UISprite>().spriteName = "TRANG";
            obj.transform.GetChild(0).GetComponent<UILabel>().color = Color.black;
        }
        else
        {
            obj.GetComponent<UISprite>().spriteName = "DEN";
            obj.transform.GetChild(0).GetComponent<UILabel>().color = Color.white;
        }
    }

    bool GetTaiXiu(int[,] mangxucsac, int index, out int total)
    {
        int a = mangxucsac[index, 0];
        int b = mangxucsac[index, 1];
        int c = mangxucsac[index, 2];

        total = (a + b + c);
        // Returns true for totals up to 10 and false for 11 or more: 4+3+3 = 10 gives true.
        if (total >= 11)
        {
            return false;
        }
        else
        {
            return true;
        }
    }

    public void Close()
    {
        // Destroy takes effect at the end of the frame, so childCount stays fixed while this loop
        // runs.
        for (int i = 0; i < transform.GetChild(1).childCount; i++)
        {
            Destroy(transform.GetChild(1).GetChild(i).gameObject);
        }

        transform.GetChild(0).gameObject.SetActive(false);
    }
}
