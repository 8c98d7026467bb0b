/*
 * Shows one opened mailbox entry. Callers set title, content and createTime, then call setItem,
 * which writes them to the labels (the date as d/M/yyyy) and shows the panel. Each enable scrolls
 * the content panel back to its origin with soft clipping, and callClose hides the panel and
 * clears the labels.
 */
using UnityEngine;

public class PanelOpenInfo : MonoBehaviour {
    public UILabel lbCreateTime;
    public UILabel lbTitle;
    public UILabel lbContent;
    public UIPanel scrollviewcontent;

    public string title;
    public string content;
    public long createTime;

    void OnEnable(){
        if (scrollviewcontent == null){
            return;
        }
        scrollviewcontent.clipping = UIDrawCall.Clipping.SoftClip;
        scrollviewcontent.clipOffset = new Vector2(0, 0);
        scrollviewcontent.transform.localPosition = new Vector3(0f, 0f,0f);
    }

	public void setItem(){
		lbCreateTime.text = CommonFunction.ConvertTimeServer(createTime).ToString("d/M/yyyy");
		lbTitle.text = title;
		lbContent.text = content;
		gameObject.SetActive (true);
	}

    void callClose(){
        gameObject.SetActive(false);
        lbCreateTime.text = string.Empty;
        lbTitle.text = string.Empty;
        lbContent.text = string.Empty;
    }
}
