using UnityEngine;

public class Skinny
{
    /// <summary>
    /// Id skinny
    /// </summary>
    public long id;
    /// <summary>
    /// Tên skinny tieng viet
    /// </summary>
    public string nameVni;
    /// <summary>
    /// Tên skinny tieng anh
    /// </summary>
    public string nameEng;
    /// <summary>
    /// ON SALE 
    /// 3 la skin đc bán theo từng đợt
    /// </summary>
    public int onSale;
    /// <summary>
    /// Giá của skin đối với vnd
    /// 0 là không có
    /// </summary>
    public long money;
    /// <summary>
    /// Giá của skin đối với kim cương
    /// 0 là không có
    /// </summary>
    public long jewel;
    /// <summary>
    /// Đường dẫn hình của skin
    /// </summary>
    public int image;
    /// <summary>
    /// Sức mạnh tấn công 0->10
    /// </summary>
    public int sucmanh;
    /// <summary>
    /// Tỉ lệ chọn dựa vào hướng đường dẫn
    /// </summary>
    public int duongdan;
    /// <summary>
    /// Độ xoay 
    /// </summary>
    public long doxoay;
    /// <summary>
    /// SKIN level
    /// </summary>
    public int level;
    /// <summary>
    /// Used with the fields above to describe one purchasable shop skin; money and jewel use 0 to
    /// mean no price in that currency.
    /// </summary>
    public long vip;
    public int hot;
    /// <summary>
    /// Unity references filled on the client, not price or stat data.
    /// </summary>
    public Sprite[] spinnis;
    public GameObject shopObj;
}
