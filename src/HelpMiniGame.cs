/*
 * The mini games' help screen: one child panel per game, named after its HelpType; switching shows
 * that panel alone.
 */
using UnityEngine;

public class HelpMiniGame : MonoBehaviour
{
    public enum HelpType
    {
        BauCuaTomCa,
        TranhTaiCaoThap,
        Pocker,
        Slot777,
        BidaCaoThap
    }

    public void SwitchHelp(HelpType type)
    {
        foreach (Transform help in transform)
        {
            help.gameObject.SetActive(false);
        }
        transform.Find(type.ToString()).gameObject.SetActive(true);
    }
}
