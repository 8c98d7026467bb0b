/*
 * Shows payline overlays. ShowLinesWin clears them all and enables 1-based line IDs up to 20,
 * while ShowSingleLine takes a 0-based index, tints that line and raises the depth for a win.
 */
using UnityEngine;
using System.Collections.Generic;

public class SlotLineWin : MonoBehaviour {

    public GameObject[] LinesWin;

    public void ShowLinesWin(List<int> listLineWin) {
        Reset();

        for (int i = 0; i < listLineWin.Count; i++) {
            if (listLineWin[i] <= 20) {
                LinesWin[listLineWin[i] - 1].SetActive(true);
            }
        }
    }

    public void ShowSingleLine(int line, Color color, bool isWin) {
        LinesWin[line].SetActive(true);
        LinesWin[line].GetComponent<UISprite>().color = color;

        if(isWin) {
            LinesWin[line].GetComponent<UIWidget>().depth = 37;
        }
    }

    public void Reset() {
        for (int i = 0; i<LinesWin.Length; i ++) {
            LinesWin[i].SetActive(false);
        }
    }
}
