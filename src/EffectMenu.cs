/*
 * Every two seconds, starting after two, sets the sprite on this object to the next of three names
 * and makes it pixel-perfect; the index wraps to 0 when it reaches 3.
 */
using UnityEngine;

public class EffectMenu : MonoBehaviour {
    private string[] iconName = {"event1", "event2", "event3"};
    private int indexIcon = 0;
    private UISprite icon;

	// Use this for initialization
	void Start () {
        icon = GetComponent<UISprite>();
        InvokeRepeating("AutoSwitchIcon", 2, 2);
	}

    private void AutoSwitchIcon()
    {
        if (indexIcon == 3)
        {
            indexIcon = 0;
        }

        icon.spriteName = iconName[indexIcon];
        icon.MakePixelPerfect();
        indexIcon++;
    }
}
