/*
 * Plays queued sound effects one at a time from a shared static queue. Any code can append an int
 * code to numsound. On each fixed tick, FixedUpdate takes the front code, removes it and plays the
 * matching clip, so a burst of codes is spread over consecutive ticks. Codes up to 10 play on this
 * object's own AudioSource and codes 11 and up on sourceseffect, both at the static volume.
 * OnEnable empties the queue and resets the volume.
 */
using socketplugin;
using System.Collections.Generic;
using UnityEngine;


public class MainListAudio : MonoBehaviour
{
    public AudioClip button;
    public AudioClip vachambongcai;
    public AudioClip codanhbicai;
    public AudioClip batdauchoi;
    public AudioClip saphetgio;
    public AudioClip biroi;
    public AudioClip chuyenturn;
    public AudioClip vabang;
    public AudioClip thanhtich;
    public AudioClip join;
    public AudioClip habai;
    public AudioClip chat;
    public AudioClip chibai;
    public AudioClip bocbai;
    public AudioClip combo;
    public AudioClip baou;
    public AudioClip lodenlochung;
    public AudioClip levelup;
    public AudioClip cardbocdaco;
    public AudioClip latbai;
    public AudioClip seo;
    public AudioClip leave;
    public AudioClip win;
    public AudioClip lose;
    public AudioClip u;
    public AudioClip xp;
    public AudioClip mom;
    /// <summary>
    /// Shared by all instances and written to the chosen source just before each clip, so a change
    /// takes effect from the next queued sound. OnEnable puts it back to 1.
    /// </summary>
    public static float volume;
    /// <summary>
    /// FIFO of sound codes, with index 0 played next. It is static, so every instance reads the
    /// same list. Because OnEnable clears it, codes added before this component is enabled are
    /// dropped.
    /// </summary>
    public static List<int> numsound = new List<int>();
    /// <summary>
    /// Second source for codes 11 to 28. Clips played here can overlap those on the main source,
    /// and the Stop issued by code 100 does not cut them.
    /// </summary>
    public AudioSource sourceseffect;
    void OnEnable()
    {
        numsound.Clear();
        volume = 1.0f;
    }
    void FixedUpdate () {
        // With music off, the queue is left untouched. Codes pile up and play in order once
        // isMusic becomes true again.
        if (!ShareNetWork.isMusic) return;
        // At most one code is handled per tick. For example, the queue [1, 0, 4] takes three
        // ticks, playing codanhbicai, then vachambongcai, then biroi.
        if (numsound.Count > 0)
        {
            switch (numsound[0])
            {
                case 0:
                    numsound.RemoveAt(0);
                    // The volume is written before every PlayOneShot because a one-shot plays
                    // scaled by the source's current volume.
                    GetComponent<AudioSource>().volume = volume;
                    GetComponent<AudioSource>().PlayOneShot(vachambongcai);
                    break;
                case 1:
                    numsound.RemoveAt(0);
                    GetComponent<AudioSource>().volume = volume;
                    GetComponent<AudioSource>().PlayOneShot(codanhbicai);
                    break;
                case 2:
                    numsound.RemoveAt(0);
                    GetComponent<AudioSource>().volume = volume;
                    GetComponent<AudioSource>().PlayOneShot(batdauchoi);
                    break;
                case 3:
                    numsound.RemoveAt(0);
                    GetComponent<AudioSource>().volume = volume;
                    GetComponent<AudioSource>().PlayOneShot(saphetgio);
                    break;
                case 4:
                    numsound.RemoveAt(0);
                    GetComponent<AudioSource>().volume = volume;
                    GetComponent<AudioSource>().PlayOneShot(biroi);
                    break;
                case 5:
                    numsound.RemoveAt(0);
                    GetComponent<AudioSource>().volume = volume;
                    GetComponent<AudioSource>().PlayOneShot(chuyenturn);
                    break;
                case 6:
                    numsound.RemoveAt(0);
                    GetComponent<AudioSource>().volume = volume;
                    GetComponent<AudioSource>().PlayOneShot(vabang);
                    break;
                case 7:
                    numsound.RemoveAt(0);
                    GetComponent<AudioSource>().volume = volume;
                    GetComponent<AudioSource>().PlayOneShot(thanhtich);
                    break;
                case 10:
                    numsound.RemoveAt(0);
                    GetComponent<AudioSource>().volume = volume;
                    GetComponent<AudioSource>().PlayOneShot(button);
                    break;
                // From code 11 on, clips go to sourceseffect instead of the main source.
                case 11:
                    numsound.RemoveAt(0);
                    sourceseffect.volume = volume;
                    sourceseffect.PlayOneShot(join);
                    break;
                case 12:
                    numsound.RemoveAt(0);
                    sourceseffect.volume = volume;
                    sourceseffect.PlayOneShot(habai);
                    break;
                case 13:
                    numsound.RemoveAt(0);
                    sourceseffect.volume = volume;
                    sourceseffect.PlayOneShot(chat);
                    break;
                case 14:
                    numsound.RemoveAt(0);
                    sourceseffect.volume = volume;
                    sourceseffect.PlayOneShot(chibai);
                    break;
                case 15:
                    numsound.RemoveAt(0);
                    sourceseffect.volume = volume;
                    sourceseffect.PlayOneShot(bocbai);
                    break;
                case 16:
                    numsound.RemoveAt(0);
                    sourceseffect.volume = volume;
                    sourceseffect.PlayOneShot(combo);
                    break;
                case 17:
                    numsound.RemoveAt(0);
                    sourceseffect.volume = volume;
                    sourceseffect.PlayOneShot(baou);
                    break;
                case 18:
                    numsound.RemoveAt(0);
                    sourceseffect.volume = volume;
                    sourceseffect.PlayOneShot(lodenlochung);
                    break;
                case 19:
                    numsound.RemoveAt(0);
                    sourceseffect.volume = volume;
                    sourceseffect.PlayOneShot(levelup);
                    break;
                case 20:
                    numsound.RemoveAt(0);
                    sourceseffect.volume = volume;
                    sourceseffect.PlayOneShot(cardbocdaco);
                    break;
                case 21:
                    numsound.RemoveAt(0);
                    sourceseffect.volume = volume;
                    sourceseffect.PlayOneShot(leave);
                    break;
                case 22:
                    numsound.RemoveAt(0);
                    sourceseffect.volume = volume;
                    sourceseffect.PlayOneShot(latbai);
                    break;
                case 23:
                    numsound.RemoveAt(0);
                    sourceseffect.volume = volume;
                    sourceseffect.PlayOneShot(seo);
                    break;
                case 24:
                    numsound.RemoveAt(0);
                    sourceseffect.volume = volume;
                    sourceseffect.PlayOneShot(win);
                    break;
                case 25:
                    numsound.RemoveAt(0);
                    sourceseffect.volume = volume;
                    sourceseffect.PlayOneShot(lose);
                    break;
                case 26:
                    numsound.RemoveAt(0);
                    sourceseffect.volume = volume;
                    sourceseffect.PlayOneShot(u);
                    break;
                case 27:
                    numsound.RemoveAt(0);
                    sourceseffect.volume = volume;
                    sourceseffect.PlayOneShot(xp);
                    break;
                case 28:
                    numsound.RemoveAt(0);
                    sourceseffect.volume = volume;
                    sourceseffect.PlayOneShot(mom);
                    break;
                // Code 100 stops the main source instead of playing a clip. Clips already playing
                // on sourceseffect go on.
                case 100:
                    numsound.RemoveAt(0);
                    GetComponent<AudioSource>().volume = volume;
                    GetComponent<AudioSource>().Stop();
                    break;
            }
        }
	}
}
