/*
 * Shows the time left for one skin id, read once per second from the timeLeftSkinny dictionary of
 * either a ShopGame or a ShopSkinny. Each StartReduceTime overload records which shop to read
 * through isShop and hides the object when that shop has no entry for the id. It also resets the
 * labels to localized titles and zeros. The shop holds and changes the values, and this component
 * only redraws them. Until StartReduceTime runs, isStart stays false and Update does nothing.
 */
using UnityEngine;
using System;

public class TimeSkinny : MonoBehaviour {
		#region public
		public UILabel labelLifeTime;
		public UILabel labbelTitleDay;
		public UILabel labbelTitleHour;
		public UILabel labbelTitleMin;
		public UILabel labbelTitleSec;
		public UILabel labelDay;
		public UILabel labelHour;
		public UILabel labelMinutes;
		public UILabel labelSeconds;
		#endregion

		#region private
		private bool isStart;
		private ShopGame shopGame;
		private ShopSkinny shopSkinny;
		private int idSkinny;
		private float timeDelay;
		private bool isShop = true;
		#endregion

		public void StartReduceTime (int id, ShopGame shop) {
				this.isShop = true;
				shopGame = shop;
				idSkinny = id;
				if (shop.timeLeftSkinny.ContainsKey (idSkinny)) {
						isStart = true;
				} else {
						isStart = false;
				}
				// An inactive object gets no Update calls, so an id without an entry never ticks,
				// though its labels are still filled below.
				this.gameObject.SetActive (isStart);
				BindLabelTile ();
				ClearDataTimer ();
		}

		public void StartReduceTime (int id, ShopSkinny shop) {
				this.isShop = false;
				shopSkinny = shop;
				idSkinny = id;
				if (shop.timeLeftSkinny.ContainsKey (idSkinny)) {
						isStart = true;
				} else {
						isStart = false;
				}
				this.gameObject.SetActive (isStart);
				BindLabelTile ();
				ClearDataTimer ();
		}

		private void BindLabelTile () {
				labelLifeTime.text = DefineLanguage.BuySkinnyTimeLeftTitle [GlobalVariable.Instance.indexLanguage];
				labbelTitleDay.text = DefineLanguage.BuySkinnyTimeLeftDay [GlobalVariable.Instance.indexLanguage];
				labbelTitleHour.text = DefineLanguage.BuySkinnyTimeLeftHour [GlobalVariable.Instance.indexLanguage];
				labbelTitleMin.text = DefineLanguage.BuySkinnyTimeLeftMin [GlobalVariable.Instance.indexLanguage];
				labbelTitleSec.text = DefineLanguage.BuySkinnyTimeLeftSec [GlobalVariable.Instance.indexLanguage];
		}

		void Update () {
				if (isShop) {
						if (isStart && shopGame != null && shopGame.timeLeftSkinny != null) {
								timeDelay += Time.deltaTime;
								if (timeDelay >= 1) {
										// If the entry is removed after the start, the labels keep
										// their last shown values.
										if (shopGame.timeLeftSkinny.ContainsKey (idSkinny)) {
												BindDataTimer (shopGame.timeLeftSkinny [idSkinny]);
										}
										timeDelay = 0;
								}
						}
				} else {
						if (isStart && shopSkinny != null && shopSkinny.timeLeftSkinny != null) {
								timeDelay += Time.deltaTime;
								if (timeDelay >= 1) {
										if (shopSkinny.timeLeftSkinny.ContainsKey (idSkinny)) {
												BindDataTimer (shopSkinny.timeLeftSkinny [idSkinny]);
										}
										timeDelay = 0;
								}
						}
				}
		}

		private void BindDataTimer (long currMilisecond) {
				// The value is read as ticks, so 36,000,000,000 ticks shows 0 days, 1 hour, 0
				// minutes and 0 seconds.
				TimeSpan ts = new TimeSpan (currMilisecond);
				labelDay.text = ts.Days.ToString ();
				labelHour.text = ts.Hours.ToString ();
				labelMinutes.text = ts.Minutes.ToString ();
				labelSeconds.text = ts.Seconds.ToString ();
		}

		private void ClearDataTimer () {
				labelDay.text = "0";
				labelHour.text = "0";
				labelMinutes.text = "0";
				labelSeconds.text = "0";
		}

}
