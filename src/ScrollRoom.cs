/*
 * Draws one row of the room list from its public fields. setItem must be called after those fields
 * are set; it writes the table number, bets and card count, the player and penalty icons, the
 * status art and a tick.
 */
using UnityEngine;

public class ScrollRoom : MonoBehaviour {

    public UILabel lbBan, lbCuocLa, lbCuocLo, lbSola;
    public UISprite[] sNguoi, sSeo;
    public UISprite sTrangThai, sDauTich;
    public UI2DSprite sNen2D,sVien2D;
    public int currentItem, idphong, cuoclo;
    public byte status, songuoi;
    public long cuocla;
    public bool duongdan;
    public Sprite[] roomCache;
    public int soseo, sola;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    public void setItem()
    {
        // idphong is zero-based, so room 0 shows as table 1.
        lbBan.text = "" + (idphong + 1);
        lbCuocLa.text = CommonFunction.ToShortString(cuocla);
        lbSola.text = ""+sola;
        // The side bet total is cuocla times cuoclo, so 1000 and 10 give 10000; a total of zero
        // hides the side bet group.
        long totalCuoc =  cuocla * cuoclo;
        if(totalCuoc == 0)
		{
			lbCuocLo.transform.parent.gameObject.SetActive(false);
		}
		else
		{
			lbCuocLo.transform.parent.gameObject.SetActive(true);
		}
        lbCuocLo.text = CommonFunction.ToShortString(totalCuoc);
        showSoNguoi(songuoi);
        showSoSeo(soseo);
        
        // With fewer than two players the row always shows waiting, and the stored status field is
        // overwritten with 0.
        if(songuoi < 2) status = 0;
        
        if(status == 1)
        {
			sTrangThai.spriteName = "dang choi";
            sNen2D.sprite2D = roomCache[1];
            sVien2D.sprite2D = roomCache[0];
        }else
        {
			sTrangThai.spriteName = "cho";
            sNen2D.sprite2D = roomCache[2];
            sVien2D.sprite2D = null;
        }

        if(duongdan)
        {
            sDauTich.spriteName = "dau tich";
        }else
        {
            sDauTich.spriteName = null;
        }
    }

    private void showSoNguoi(int soLuong)
    {
        // Exactly four player slots are drawn, so sNguoi needs at least four entries, and sSeo
        // needs three for the penalty slots below.
        for (int i = 0; i < 4; i++)
        {
            if (i < soLuong)
            {
                sNguoi[i].spriteName = "nguoi choi";
            }
            else
            {
                sNguoi[i].spriteName = "nguoi off";
            }
        }
    }
    private void showSoSeo(int soLuong)
    {
        for (int i = 0; i < 3; i++)
        {
            if (i < soLuong)
            {
                sSeo[i].spriteName = "Seo";
            }
            else
            {
                sSeo[i].spriteName = "";
            }
        }
    }
}
