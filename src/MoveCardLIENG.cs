/*
 * Moves a card widget toward an end point at a speed that grows with distance, then either
 * deactivates it or resets its size, depending on the move type. OnEnable resets the widget to 68
 * by 108 and re-arms that one-time resize, and InitMove sets the path.
 */
using UnityEngine;
using SimpleJSON;

public class MoveCardLIENG : MonoBehaviour
{
    Vector3 end;
    UIWidget currWidget;

    int moveType;
	float speed = 5f;
    float step;

    float stepScale;
    float tempWidth;
    float tempHeigh;
    bool isMakePerfect = true;


    void OnEnable()
    {
        step = 0;
        currWidget = GetComponent<UIWidget>();

        tempWidth = 68;
        tempHeigh = 108;

        currWidget.width = 68;
        currWidget.height = 108;

        isMakePerfect = true;
    }


    public void InitMove(Vector3 start, Vector3 end, int moveType, float speed)
    {
        this.moveType = moveType;
        transform.position = start;
        this.end = end;

        float distance = Vector3.Distance(start, end);

        stepScale = 1;

        // Example: a speed of 5 over a distance of 100 gives 205 units per second, so longer moves
        // don't take proportionally longer.
        this.speed = speed + distance * 2f;
    }

    void Update()
    {
        // MoveTowards lands exactly on the target once a step covers the remaining distance, so
        // this equality check does end the move.
        if (transform.position == end) {
            if (moveType == 0) {
                // hide card
                this.gameObject.SetActive(false);
            } else if (moveType == 1) {
                if (isMakePerfect) {
                    isMakePerfect = false;
                    currWidget.width = 68;
                    currWidget.height = 108;
                }
            } else if (moveType == 2) {
            }

            return;
        }
        step = speed * Time.deltaTime;
        transform.position = Vector3.MoveTowards(transform.position, end, step);
    }
}
