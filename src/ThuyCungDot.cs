/*
 * Sets its sprite by type: types 0 and 1 use fixed sprites at their native size, and type 2 uses
 * sprWinName at 57×59. Any other type leaves the sprite as it is.
 */
using UnityEngine;

public class ThuyCungDot : MonoBehaviour {

    public int dotID;

	Color _normalC = new Color(1f, 1f, 1f, 1);
	Color _selectedC = new Color(242 / 255f, 28 / 255f, 28 / 255f, 1);

    public string sprWinName = string.Empty;

    public void ShowDot(int type) {
        UISprite sprite = GetComponent<UISprite>();

        if (type == 0) {
            sprite.spriteName = "9";
            sprite.MakePixelPerfect();
        } else if (type == 1) {
            sprite.spriteName = "9a";
            sprite.MakePixelPerfect();
        } else if (type == 2) {
            sprite.spriteName = sprWinName;
            sprite.width = 57;
            sprite.height = 59;
        }
    }
}
