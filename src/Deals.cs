/*
 * Holds one deal's data in public fields: the constructor copies each of its twelve arguments into
 * the field of the same name. imageTexture is not set there, so other code must fill it.
 */
using UnityEngine;

public class Deals : MonoBehaviour {
    public string id;
    public string title;
    public string image;
    public string url;
    public int link; 
    public int money;
    public int jewel;
    public int vip;
    public int cue;
    public int mail;
    public int rank;
    public int active;
    public Texture2D imageTexture;

    public Deals(string id, string title, string image, string url, int link, int money, int jewel, int vip, int cue, int mail, int rank, int active)
    {
        this.id = id;
        this.title = title;
        this.image = image;
        this.url = url;
        this.link =link;
        this.money = money;
        this.jewel = jewel;
        this.vip = vip;
        this.cue = cue;
        this.mail = mail;
        this.rank = rank;
        this.active = active;
    }
  
}
