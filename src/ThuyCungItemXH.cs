/*
 * Fills a ranking row's labels, truncating the double room to long before shortening it, and
 * stores type for later reads.
 */
using UnityEngine;

public class ThuyCungItemXH : MonoBehaviour {

	public UILabel Time, Account, Room, Win, Desc;

    public byte type;

	public void SetItem (string time, string accountName, double room, long win, string desc, byte type) {
        Time.text = time;
        Account.text = accountName;
		Room.text = CommonFunction.ToShortString((long)room);
        Win.text = CommonFunction.ToShortString(win);
        Desc.text = desc;

        this.type = type;
    }
}
