using UnityEngine;

/// <summary>
/// Flips a card sprite with a TweenRotation and swaps its face partway through the turn.
/// </summary>
public class TweenRotPocker : MonoBehaviour
{
    private string spriteName;
    private TweenRotation tweenRotation;
    private bool isStart;
    private UISprite currSprite;
    private int index;

    void Awake()
    {
        Init();
    }

    private void Init()
    {
        tweenRotation = GetComponent<TweenRotation>();
        currSprite = GetComponent<UISprite>();
        tweenRotation.SetOnFinished(OnFinishTween);
    }

    void Update()
    {
        if (!isStart)
        {
            return;
        }
        // Swaps the sprite once the y angle lands between 0 and 270, so the face changes mid-turn
        // instead of at the end; the flag stops it swapping again.
        if (transform.localRotation.eulerAngles.y > 0)
        {
            if (transform.localRotation.eulerAngles.y < 270)
            {
                isStart = false;
                SwitchPocker(index);
            }
        }
    }

    /// <summary>
    /// Swaps the face if the tween ends before the angle check fires, and clears the flag so a
    /// later frame cannot swap the sprite again.
    /// </summary>
    private void OnFinishTween()
    {
        if (isStart)
        {
            isStart = false;
            SwitchPocker(index);
        }
    }

    public void Tween(int index)
    {
        isStart = true;
        this.index = index;
        currSprite.spriteName = "QUAN BAI UP";
        tweenRotation.PlayForward();
    }

    /// <summary>
    /// Initialises first if the tween reference is missing, then rewinds the tween and shows the card back.
    /// </summary>
    public void ResetValue()
    {
        if (!tweenRotation)
        {
            Init();
        }
        tweenRotation.ResetToBeginning();
        currSprite.spriteName = "QUAN BAI UP";
    }

    public void ChangeCardWithOutRot(int index)
    {
        currSprite.spriteName = CommonFunction.ListPocker[index];
    }

    private void SwitchPocker(int index)
    {
        // Index -1 shows a greyed card back instead of a face.
        if (index != -1)
        {
            currSprite.spriteName = CommonFunction.ListPocker[index];
        }
        else
        {
            Color colGray;
            colGray = new Color();
            ColorUtility.TryParseHtmlString("#CECECEFF", out colGray);
            currSprite.color = colGray;
            currSprite.spriteName = "QUAN BAI UP";
        }
    }
}
