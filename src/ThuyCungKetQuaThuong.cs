/*
 * Shows the win panel: it sets the title and a "+" reward label, fades in the anhsang light and
 * turns it each frame. A jackpot or a big win first shows a scaling banner, which ShowGiaiThuong
 * swaps back for the title halfway through the duration. ShowKetQuaThuong schedules
 * HideKetQuaThuong itself and returns how long the panel stays up, which the caller uses to time
 * its own follow-ups.
 */
using UnityEngine;
using socketplugin;

public class ThuyCungKetQuaThuong : MonoBehaviour
{
	public Transform anhsang;
	public UILabel title;
	public UILabel reward;
	public GameObject thanglonObj;
	public GameObject nohuObj;
	public GameObject nohu2Obj;
	public GameObject particleSys;
	private bool _isSpin = false;
	
	/// <summary>
	/// Degrees per second about the Z axis, scaled by frame time in Update.
	/// </summary>
	private float _spinVelocty = -20f;
	void Update()
	{
		if (_isSpin)
		anhsang.localEulerAngles += new Vector3(0, 0, _spinVelocty*Time.deltaTime);
	}
	
	public float ShowKetQuaThuong(string tieuDe, long ketQua, bool isNoHu, long tongDat, float showDuration)
	{
		bool doNotChangeShowDuration = false;
		_isSpin = true;
		title.text = tieuDe;
		reward.text = "+" + CommonFunction.ToShortString(ketQua);
		anhsang.GetComponent<TweenAlpha>().PlayForward();
		if(isNoHu)
		{
			doNotChangeShowDuration = true;
			nohuObj.SetActive(true);
			nohu2Obj.SetActive(true);
			nohuObj.GetComponent<TweenScale>().ResetToBeginning();
			nohuObj.GetComponent<TweenScale>().PlayForward();
			thanglonObj.SetActive(false);
			title.gameObject.SetActive(false);
			particleSys.SetActive(true);
			Invoke("ShowGiaiThuong", showDuration * 0.5f);
		}
		else if(ketQua >= tongDat * 4)
		{
			doNotChangeShowDuration = true;
			nohuObj.SetActive(false);
			nohu2Obj.SetActive(false);
			thanglonObj.SetActive(true);
			thanglonObj.GetComponent<TweenScale>().ResetToBeginning();
			thanglonObj.GetComponent<TweenScale>().PlayForward();
			title.gameObject.SetActive(false);
			Invoke("ShowGiaiThuong", showDuration * 0.5f);
		}
		else
		{
			ShowGiaiThuong();
		}
		gameObject.SetActive(true);
		// Jackpot and big-win keep the full duration, while a plain win hides after half of it,
		// e.g. 6 becomes 3.
		if(!doNotChangeShowDuration)
		{
			showDuration *= 0.5f;
		}
		Invoke("HideKetQuaThuong", showDuration);
		return showDuration;
	}
	
	public void HideKetQuaThuong()
	{
		_isSpin = false;
		anhsang.GetComponent<TweenAlpha>().ResetToBeginning();
		particleSys.SetActive(false);
		gameObject.SetActive(false);
	}
	
	void ShowGiaiThuong()
	{
		particleSys.SetActive(false);
		nohuObj.SetActive(false);
		nohu2Obj.SetActive(false);
		thanglonObj.SetActive(false);
		title.gameObject.SetActive(true);
	}
}
