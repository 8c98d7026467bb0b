/*
 * Base of the leaderboard and history rows: the row id and the striped background.
 */
using UnityEngine;

public class BoardItem : MonoBehaviour
{
    public int unitID;
    // The stripe shown behind every other row.
    public GameObject ground;

    public void SetGround(bool even) {
        ground.SetActive(even);
    }
}
