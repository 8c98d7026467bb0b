/*
 * Fills one leaderboard row: setItem stores the row id in the inherited unitID and copies five
 * strings into the matching labels.
 */
using UnityEngine;

public class ZigZagItemTop : BoardItem
{
    public UILabel thoigian;
    public UILabel taikhoan;
    public UILabel tiencuoc;
    public UILabel nhan;
    public UILabel mota;

    /// <summary>
    /// Arguments arrive as tiencuoc, taikhoan, nhan, mota, thoigian, which differs from the field
    /// order, so callers must follow this signature.
    /// </summary>
    public void setItem(int unitID, string tiencuoc, string taikhoan, string nhan, string mota, string thoigian) {
        this.unitID = unitID;
        this.taikhoan.text = taikhoan;
        this.thoigian.text = thoigian;
        this.tiencuoc.text = tiencuoc;
        this.nhan.text = nhan;
        this.mota.text = mota;
    }
}
