/*
 * Keeps a panel of 20 line-bet items in step with SlotController.playerBetLines and passes line
 * changes back to the controller. Each time the panel is enabled, initStart runs 0.2 s later and
 * marks each item by whether its connectedID is in the controller's list. Chan, Le and All
 * reselect items by index pattern. Close hides the panel and, if no lines are left, has the
 * controller fall back to a single line.
 */
using UnityEngine;

public class PanelLineBet : MonoBehaviour {
    public ItemLineBet[] items;
    public SlotController controller;

    void OnEnable() {
        // Invoke looks the method up by its string name, so renaming initStart would silently stop
        // the sync.
        Invoke("initStart", 0.2f);
    }

    void Close() {
        this.gameObject.SetActive(false);

		if(controller.getBetLines() <= 0){
			controller.ResetBetLine();
		}
    }

    void initStart() {
        // Every loop here reads items[0] to items[19], so the array needs at least 20 entries.
        for (int i = 0; i < 20; i++) {
            items[i].gameObject.SetActive(true);

            if (controller.playerBetLines.Contains(items[i].connectedID)) {
                items[i].SetItem(true);
            } else {
                items[i].SetItem(false);
            }
        }
    }

    void Chan() {
        for(int i = 0; i < 20; i++){
            // (i + 1) % 2 == 0 selects indices 1, 3, 5 and so on; Le selects indices 0, 2, 4 and
            // so on.
            if((i + 1) % 2 == 0) {
                items[i].SetItem(true);
            }else{
                items[i].SetItem(false);
            }
        }
    }

    void Le() {
        for (int i = 0; i < 20; i++) {
            if (i%2==0) {
                items[i].SetItem(true);
            } else {
                items[i].SetItem(false);
            }
        }
    }

    void All() {
        for (int i = 0; i < 20; i++) {
            items[i].SetItem(true);
        }
    }

    void DeselectAll() {
        // Starts at index 1, so item 0 is not cleared here; initStart then reapplies the
        // controller's list to all 20 items.
        for (int i = 1; i < 20; i++) {
            items[i].SetItem(false);
        }

        initStart();
    }

    public void TickLineNode(int id, int state) {
        controller.SetNode(id, state);
    }

    public void ResetLineItem() {
        DeselectAll();
    }

    public void AddBetLine(int value) {
        controller.AddBetLine(value);
    }

    public void RemoveBetLine(int value) {
        controller.RemoveBetLine(value);
    }
}
