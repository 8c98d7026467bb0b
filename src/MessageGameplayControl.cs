/*
 * Plays the message animations on request. Other code sets messagetext and one of three static
 * flags, and Update consumes each flag on the next frame: it clears the flag, then plays the open,
 * close or stop animation, filling the label first when opening.
 */
using UnityEngine;

public class MessageGameplayControl : MonoBehaviour
{
    /// <summary>
    /// Static, so a request reaches whichever instance updates first, and that instance clears it.
    /// </summary>
    public static bool iscallopenmessage;
    public Animator animationmessagegameplay;
    public UILabel lbmessage;
    public static bool iscallclosemessage;
    public static bool iscallstopmessage;
    public static string messagetext;
    /// <summary>
    /// Clears all three requests, so any set before Start runs are dropped; messagetext is left
    /// untouched.
    /// </summary>
    void Start()
    {
        bool flag = false;
        MessageGameplayControl.iscallstopmessage = flag;
        MessageGameplayControl.iscallclosemessage = flag;
        MessageGameplayControl.iscallopenmessage = flag;
    }

    void Update()
    {
        // Open, close and stop are checked in that order, so several may run in the same frame.
        if (MessageGameplayControl.iscallopenmessage)
        {
            MessageGameplayControl.iscallopenmessage = false;
            this.lbmessage.text = MessageGameplayControl.messagetext;
            // Rebind resets the animator so the open animation starts from its initial state.
            this.animationmessagegameplay.Rebind();
            this.animationmessagegameplay.Play("aniopenmessagegameplay");
        }
        if (MessageGameplayControl.iscallclosemessage)
        {
            MessageGameplayControl.iscallclosemessage = false;
            this.animationmessagegameplay.Play("aniclosemessagegameplay");
        }
        if (MessageGameplayControl.iscallstopmessage)
        {
            MessageGameplayControl.iscallstopmessage = false;
            this.animationmessagegameplay.Play("animessagegameplay");
        }
    }
}
