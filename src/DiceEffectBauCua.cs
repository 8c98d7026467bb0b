using UnityEngine;

/// <summary>
/// effect 3 dice
/// </summary>
public class DiceEffectBauCua : MonoBehaviour {
	public GameObject DiceEffect ; // xx  co creature
	public GameObject DiceNoEffect; // creature
	/// <summary>
	/// Each time the object is enabled, exactly one of the two dice sets is turned on, chosen by
	/// the current isXucSacEffect flag.
	/// </summary>
	void OnEnable () {
		if ( GameControlBauCua.isXucSacEffect )
		{
			DiceEffect.SetActive(true);
			DiceNoEffect.SetActive(false);
		}
		else
		{
			DiceEffect.SetActive(false);
			DiceNoEffect.SetActive(true);
		}
	}
}
