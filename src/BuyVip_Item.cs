/*
 * Shows one VIP offer tile. Start fills the countdown titles from the language tables, then takes
 * the player's vip value only while CommonFunction reports time remaining (0 otherwise) and passes
 * it to setItem. When the tile's id equals that value, setItem swaps the buy button for a done
 * badge styled by id and starts a countdown that refreshes every second. Otherwise it shows or
 * hides the buy button by buttonStatus and stops any countdown. setItem is public, so it can be
 * called again with a new value.
 */
using UnityEngine;
using System;

public class BuyVip_Item : MonoBehaviour {
		#region public
		public byte payType;
		public int id;
		public int buttonStatus;
		public byte typeVip;
		public long price;
		public UILabel Days;
		public UILabel Hours;
		public UILabel Minutes;
		public UILabel Seconds;
		public UILabel titleDays;
		public UILabel titleHours;
		public UILabel titleMinutes;
		public UILabel titleSeconds;
		public UILabel timeLeftTitle;
		public GameObject buyButton;
		public GameObject buyDone;
		public GameObject groupTime;
		#endregion

		#region private
		private int vipType;
		#endregion

		void Start () {
				timeLeftTitle.text = DefineLanguage.BuyVIPTimeLeft [GlobalVariable.Instance.indexLanguage];
				titleDays.text = DefineLanguage.BuySkinnyTimeLeftDay [GlobalVariable.Instance.indexLanguage];
				titleHours.text = DefineLanguage.BuySkinnyTimeLeftHour [GlobalVariable.Instance.indexLanguage];
				titleMinutes.text = DefineLanguage.BuySkinnyTimeLeftMin [GlobalVariable.Instance.indexLanguage];
				titleSeconds.text = DefineLanguage.BuySkinnyTimeLeftSec [GlobalVariable.Instance.indexLanguage];
				vipType = CommonFunction.CalculateTimeRemainingVip () > 0 ? socketplugin.ShareNetWork.player.vip : 0;
				setItem (vipType);
		}
		// Update is called once per frame
		void Update () {

		}

		public void setItem (int type) {
				vipType = type;
				if (id == vipType) {
						buyButton.SetActive (false);
						buyDone.SetActive (true);
						setBuyDone (id);
						groupTime.SetActive (true);
						Days.text = string.Empty;
						Hours.text = string.Empty;
						Minutes.text = string.Empty;
						Seconds.text = string.Empty;
						// The method is invoked by name every second, so renaming countTimeVip
						// silently breaks this call and the CancelInvoke below.
						InvokeRepeating ("countTimeVip", 0, 1);
				} else {// NOT BUY
						// A buttonStatus of 0 hides the button, and any other value shows it.
						if (this.buttonStatus == 0) {
								buyButton.SetActive (false);
						} else {
								buyButton.SetActive (true);
						}
						buyDone.SetActive (false);
						groupTime.SetActive (false);
						CancelInvoke ("countTimeVip");
				}
		}

		private void countTimeVip () {
				TimeSpan ts = new TimeSpan (CommonFunction.CalculateTimeRemainingVip ());
				// The remaining value is read as ticks. Each field under 10 gets a leading zero,
				// so 3 days 4 hours shows 03 and 04, while a day count over 99 shows all of its
				// digits.
				if (ts.Days < 10) {
						this.Days.text = "0" + ts.Days;
				} else {
						this.Days.text = string.Empty + ts.Days;
				}
				if (ts.Hours < 10) {
						this.Hours.text = "0" + ts.Hours;
				} else {
						this.Hours.text = string.Empty + ts.Hours;
				}
				if (ts.Minutes < 10) {
						this.Minutes.text = "0" + ts.Minutes;
				} else {
						this.Minutes.text = string.Empty + ts.Minutes;
				}
				if (ts.Seconds < 10) {
						this.Seconds.text = "0" + ts.Seconds;
				} else {
						this.Seconds.text = string.Empty + ts.Seconds;
				}
		}

		private void setBuyDone (int id) {
				// This needs a UISprite on buyDone and on its child 0, and a UILabel on child 1.
				// An id other than 1–3 sets only the text.
				UISprite buddy = this.buyDone.transform.GetChild (0).GetComponent<UISprite> ();
				UISprite buyDoneBG = this.buyDone.GetComponent<UISprite> ();
				UILabel buyDoneText = this.buyDone.transform.GetChild (1).GetComponent<UILabel> ();
				buyDoneText.text = DefineLanguage.BuyVIPBuyDone [GlobalVariable.Instance.indexLanguage];
				switch (id) {
				case 1:
						buddy.spriteName = "VIP Green1";
						buyDoneBG.spriteName = "Shop VIP Green3";
						break;
				case 2:
						buddy.spriteName = "VIP Pink2";
						buyDoneBG.spriteName = "Shop VIP pink3";
						break;
				case 3:
						buddy.spriteName = "VIP Red 3";
						buyDoneBG.spriteName = "Shop VIP Red3";
						break;
				}
		}

}
