/*
 * Plays card-game sound effects from a static queue of integer codes. Other code appends codes to
 * numsound. Each FixedUpdate takes the first code, matches it to one of the clip fields and plays
 * that clip with PlayOneShot at the shared static volume. While the music flag on ShareNetWork is
 * off, nothing is played or removed, so codes pile up until the flag is on again.
 */
using UnityEngine;
using System.Collections.Generic;

public class CardGameListAudio : MonoBehaviour
{

    /// <summary>
    /// Shared by every instance and cleared in OnEnable, so codes queued before this component is
    /// enabled are dropped.
    /// </summary>
    public static List<int> numsound = new List<int>();
    public AudioClip moneyfly;
    public AudioClip endtimeline;
    public AudioClip yourturn;
    public AudioClip win;
    public AudioClip lose;
    public AudioClip throwcard;
    public AudioClip opencard;
    public AudioClip chat;
    public AudioClip join;
    public AudioClip leave;
    public AudioSource sourceseffect;
    /// <summary>
    /// Static and reset to 1 on each OnEnable. It is copied to the AudioSource's volume before
    /// every clip is played or stopped.
    /// </summary>
    public static float volume;
    // Use this for initialization
    void OnEnable()
    {
        // Takes the first AudioSource on this GameObject, the same one the GetComponent calls
        // below return. So codes 9 and 10 play on that source too, unless another source is
        // assigned after this runs.
        sourceseffect = transform.GetComponent<AudioSource>();
        numsound.Clear();
        volume = 1;
    }

    void FixedUpdate()
    {
        if (socketplugin.ShareNetWork.isMusic)
        {
            if (numsound.Count > 0)
            {
                // Only one code is handled per physics step, so a burst of codes plays over
                // several steps. A code with no matching case is not removed and stays at the
                // front, so the codes behind it wait.
                switch (numsound[0])
                {
                    case (1):
                        numsound.RemoveAt(0);
                        GetComponent<AudioSource>().volume = volume;
                        GetComponent<AudioSource>().PlayOneShot(win);
                        break;
                    case (2):
                        numsound.RemoveAt(0);
                        GetComponent<AudioSource>().volume = volume;
                        GetComponent<AudioSource>().PlayOneShot(lose);
                        break;
                    case (3):
                        numsound.RemoveAt(0);
                        GetComponent<AudioSource>().volume = volume;
                        GetComponent<AudioSource>().PlayOneShot(moneyfly);
                        break;
                    case (4):
                        numsound.RemoveAt(0);
                        GetComponent<AudioSource>().volume = volume;
                        GetComponent<AudioSource>().PlayOneShot(throwcard);
                        break;
                    case (5):
                        numsound.RemoveAt(0);
                        GetComponent<AudioSource>().volume = volume;
                        GetComponent<AudioSource>().PlayOneShot(opencard);
                        break;
                    case (6):
                        numsound.RemoveAt(0);
                        GetComponent<AudioSource>().volume = volume;
                        GetComponent<AudioSource>().PlayOneShot(endtimeline);
                        break;
                    case (7):
                        numsound.RemoveAt(0);
                        GetComponent<AudioSource>().volume = volume;
                        GetComponent<AudioSource>().PlayOneShot(yourturn);
                        break;
                    case (8):
                        numsound.RemoveAt(0);
                        GetComponent<AudioSource>().volume = volume;
                        GetComponent<AudioSource>().PlayOneShot(chat);
                        break;
                    case (9):
                        numsound.RemoveAt(0);
                        sourceseffect.volume = volume;
                        sourceseffect.PlayOneShot(join);
                        break;
                    case (10):
                        numsound.RemoveAt(0);
                        sourceseffect.volume = volume;
                        sourceseffect.PlayOneShot(leave);
                        break;
                    // Code 100 stops every clip currently playing on the source instead of
                    // starting a new one.
                    case (100):
                        numsound.RemoveAt(0);
                        GetComponent<AudioSource>().volume = volume;
                        GetComponent<AudioSource>().Stop();
                        break;
                }
            }
        }
    }
}
