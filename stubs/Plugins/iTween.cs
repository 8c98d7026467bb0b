// Stands in for the iTween animation plug-in. Nothing is animated: MoveTo puts the object at
// the world position at once.
using UnityEngine;

public class iTween : MonoBehaviour
{
    public static void MoveTo(GameObject target, Vector3 position, float time)
    {
        target.transform.position = position;
    }
}
