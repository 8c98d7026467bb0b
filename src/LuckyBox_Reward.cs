/*
 * callCancel plays the click sound and hides both the fly-gold panel and the reward box; Start
 * stores a TutorialBida found in the scene.
 */
using UnityEngine;

public class LuckyBox_Reward : MonoBehaviour {

	public GameObject rewardBox;
	public GameObject panelFlyGold;
	private TutorialBida tutorialBida;
	// Use this for initialization
	void Start () {
		tutorialBida = FindObjectOfType<TutorialBida>();

	}
	void callCancel()
    {
		SoundManager.instance.PlayEfxClicked();
        panelFlyGold.SetActive(false);
        rewardBox.SetActive(false);
        
        
    }
}
