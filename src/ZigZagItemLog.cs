/*
 * Fills one history row: setItem stores the row id in the inherited unitID and copies thoigian,
 * tiencuoc, nhan and mota into their labels.
 */
using UnityEngine;

public class ZigZagItemLog : BoardItem
{
    public UILabel thoigian;
	public UILabel tiencuoc;
	public UILabel nhan;
	public UILabel mota;

    public void setItem(int unitID, string thoigian, string tiencuoc, string nhan, string mota) {
        this.unitID = unitID;
        this.thoigian.text = thoigian;
        this.tiencuoc.text = tiencuoc;
        this.nhan.text = nhan;
        this.mota.text = mota;
    }
}
