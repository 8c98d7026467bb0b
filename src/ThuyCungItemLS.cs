/*
 * Fills the five labels of a history row, shortening room and win with
 * CommonFunction.ToShortString, and stores type for later reads.
 */
using UnityEngine;

public class ThuyCungItemLS : MonoBehaviour {

	public UILabel Time, Lines, Room, Win, Desc;

    public byte type;

    public void SetItem (string time, string lines, int room, long win, string desc, byte type) {
        Time.text = time;
        Lines.text = lines;
        Room.text = CommonFunction.ToShortString(room);
        Win.text = CommonFunction.ToShortString(win);
        Desc.text = desc;

        this.type = type;
    }
}
