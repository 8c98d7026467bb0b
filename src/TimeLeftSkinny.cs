/*
 * Counts down a remaining time on day, hour, minute and second labels, and fires doneTimeLeft once
 * when it reaches zero. The caller assigns doneTimeLeft first, since it is invoked directly, and
 * then calls StartReduceTime with the milliseconds left. Update removes one second of ticks each
 * time a full second of frame time has built up.
 */
using UnityEngine;
using System;

public class TimeLeftSkinny : MonoBehaviour {

		#region Delegate
		public delegate void DoneTimeLeft();
		#endregion

		#region public
		public DoneTimeLeft doneTimeLeft;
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
		private float timeDelay;
		private bool isDoneTimeLeft;
		private double tickLeft;
		#endregion

		public void StartReduceTime (double timeLeft) {
				isStart = true;
				BindLabelTile ();
				// For example, 90000 ms becomes 900,000,000 ticks, which is fifteen minutes. The
				// cast drops any fraction before the multiply, and TimeFromLogin is then
				// subtracted as ticks.
				TimeSpan ts = new TimeSpan ((long)timeLeft * TimeSpan.TicksPerMillisecond);
				ts = new TimeSpan (ts.Ticks - CommonFunction.TimeFromLogin ());
				tickLeft = ts.Ticks;
				// When already expired, isDoneTimeLeft is set, so Update does not call doneTimeLeft
				// a second time on the next frame.
				if (ts.Ticks < 0) {
						tickLeft = 0;
						isDoneTimeLeft = true;
						doneTimeLeft ();
				}
		}

		void Update () {
				if (isStart) {
						timeDelay += Time.deltaTime;
						if (timeDelay >= 1 && tickLeft > 0) {
								BindDataTimer (tickLeft);
								// 10,000,000 ticks is one second. The labels show the value from
								// before this decrement.
								tickLeft -= 10000000;
								timeDelay = 0;
						}
						if (tickLeft <= 0 && (!isDoneTimeLeft)) {
								isDoneTimeLeft = true;
								doneTimeLeft ();
						}
				}
		}

		private void BindLabelTile () {
				labbelTitleDay.text = DefineLanguage.BuySkinnyTimeLeftDay [GlobalVariable.Instance.indexLanguage];
				labbelTitleHour.text = DefineLanguage.BuySkinnyTimeLeftHour [GlobalVariable.Instance.indexLanguage];
				labbelTitleMin.text = DefineLanguage.BuySkinnyTimeLeftMin [GlobalVariable.Instance.indexLanguage];
				labbelTitleSec.text = DefineLanguage.BuySkinnyTimeLeftSec [GlobalVariable.Instance.indexLanguage];
		}

		private void BindDataTimer (double currMilisecond) {
				TimeSpan ts = new TimeSpan ((long)currMilisecond);
				// The value is read as ticks. Days come from TotalDays, so they are not capped,
				// and no field gets zero padding.
				labelDay.text = ((int)(ts.TotalDays)).ToString ();
				labelHour.text = ts.Hours.ToString ();
				labelMinutes.text = ts.Minutes.ToString ();
				labelSeconds.text = ts.Seconds.ToString ();
		}

}
