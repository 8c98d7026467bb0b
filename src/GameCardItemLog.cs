/*
 * Fills one card-game history row with table, stake, note and date labels.
 */
using UnityEngine;

public class GameCardItemLog : MonoBehaviour
{
    public UILabel table;
    public UILabel cuoc;
    public UILabel note;
    public UILabel logdate;

    public void setItem(string table, string cuoc, string note, string logdate) {
        this.table.text = table;
        this.cuoc.text = cuoc;
        this.note.text = note;
        this.logdate.text = logdate;
    }
}
