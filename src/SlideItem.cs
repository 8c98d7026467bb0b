/*
 * Holds one slide entry's id, title, content and creation time.
 */
using UnityEngine;

public class SlideItem : MonoBehaviour {

    public int itemID;
    public string title;
    public string content;
    public long createTime;
    
}
