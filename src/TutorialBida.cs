/*
 * Runs a step-by-step menu tutorial. Each step turns on a mask object, raises the NGUI depth of
 * the widgets being shown so they draw above lower-depth widgets, and reveals a tip child. The
 * current step is a static field, so it outlives any single instance, and other code reads it
 * through GetStepTutorial. Start shows the current step only when the PlayerPrefs flag
 * TutorialStatus is still 0 and the static IsStartTut is set. Reaching step 13 stores 1 in
 * TutorialStatus, which suppresses the tutorial on later Starts.
 */
using UnityEngine;

public class TutorialBida : MonoBehaviour {
		public GameObject buttonMiniGame;
		public GameObject buttonTaLa;
		public GameObject buttonTapSu;
		public GameObject buttonShop;
		public GameObject labelShop;
		public GameObject basicInfo;
		public GameObject maskMenu1;
		public GameObject maskMenu2;
		public GameObject maskLuckyBox;
		public GameObject luckyBox;
		public GameObject buttonBackLuckyBox;
		public GameObject maskRoom;
		public GameObject maskRoomSelect;
		public GameObject buttonPlayNow;
		public GameObject maskShop;
		public GameObject buttonShopSkinny;
		public GameObject maskSkinny;
		public GameObject buttonBackSkinny;
		public GameObject buttonBackShop;
		public GameObject maskAccInfo;
		public GameObject buttonBackAccInfo;

		/// <summary>
		/// Starts at 1 and is shared by every TutorialBida instance.
		/// </summary>
		private static int step = 1;
		private int statusTut;

		public static bool IsStartTut = false;

		void Start () {
				// GetInt returns 0 when the key has never been written, so a first run begins with
				// the tutorial pending.
				statusTut = PlayerPrefs.GetInt ("TutorialStatus");
				if (statusTut == 0 && IsStartTut) {
						ShowStep (step);
				}
		}

		/// <summary>
		/// Changes only the step, plus the saved flag at 13, and touches no objects; callers that
		/// need the visuals use NextStepAndShow. Step 3 is remapped to 4 and step 9 to 10, so a
		/// request for either moves past it.
		/// </summary>
		public void NextStep (int stepNext) {
				step = stepNext;
				if (step == 3) {
						step = 4;
				}
				if (step == 9) {
						step = 10;
				}
				// The flag is written only at 13. The static step is not saved, so quitting part
				// way through starts again from step 1 on the next launch.
				if (step == 13) {
						PlayerPrefs.SetInt ("TutorialStatus", 1);
						print ("Done Tutorial");
				}
		}

		/// <summary>
		/// Shows the step after remapping, so NextStepAndShow(3) displays step 4.
		/// </summary>
		public void NextStepAndShow (int stepNext) {
				NextStep (stepNext);
				ShowStep (step);
		}

		public static int GetStepTutorial () {
				return step;
		}

		/// <summary>
		/// The parameter shadows the static field of the same name. Every GetChild index depends on
		/// child order in the scene hierarchy, so reordering children makes a step raise the wrong
		/// widget or throw.
		/// </summary>
		private void ShowStep (int step) {
				switch (step) {
				case 1:
						//show mask menu 1						
						maskMenu1.SetActive (true);
						//config thu tu anh button shop
						buttonShop.GetComponent<UIWidget> ().depth = 30;
						labelShop.GetComponent<UIWidget> ().depth = 30;
						//show tip shop
						buttonShop.transform.GetChild (0).gameObject.SetActive (true);
						break;
				case 2:
						//show mask
						maskShop.SetActive (true);
						//config thu tu anh button shop skinny
						buttonShopSkinny.GetComponent<UIWidget> ().depth = 30;
						// The skin button parts are stacked at 30, 31 and 32. Step 5 later drops
						// the button to 8, child 0 to 11 and child 2 to 19.
						buttonShopSkinny.transform.GetChild (0).GetChild (0).GetComponent<UIWidget> ().depth = 31;
						buttonShopSkinny.transform.GetChild (0).GetComponent<UIWidget> ().depth = 32;
						//show tip mua skinny
						buttonShopSkinny.transform.GetChild (1).gameObject.SetActive (true);
						buttonShopSkinny.transform.GetChild (2).GetComponent<UIWidget> ().depth = 32;
						break;
				case 3:
						//show mask skin
						maskSkinny.SetActive (true);
						//dong tip mua skin
						buttonShopSkinny.transform.GetChild (1).gameObject.SetActive (false);
						break;
				case 4:
						//show mask skin
						maskSkinny.SetActive (true);
						//config back button in skin
						buttonBackSkinny.GetComponent<UIWidget> ().depth = 35;
						//show tip back menu
						buttonBackSkinny.transform.GetChild (0).gameObject.SetActive (true);
						buttonBackSkinny.transform.GetChild (0).GetChild (0).GetComponent<UIWidget> ().depth = 38;
						break;
				case 5:
						//show mask shop
						maskShop.SetActive (true);
						// The skin mask from step 4 is switched off while the shop mask is shown.
						maskSkinny.SetActive (false);
						//config back button in shop
						buttonBackShop.GetComponent<UIWidget> ().depth = 35;
						//config button in shop
						buttonShopSkinny.GetComponent<UIWidget> ().depth = 8;
						// This undoes step 2: the skin tip is hidden and the skin button's depths
						// drop back, so only the shop back button stays raised.
						buttonShopSkinny.transform.GetChild (1).gameObject.SetActive (false);
						buttonShopSkinny.transform.GetChild (0).GetComponent<UIWidget> ().depth = 11;
						buttonShopSkinny.transform.GetChild (2).GetComponent<UIWidget> ().depth = 19;
						//show tip back menu
						buttonBackShop.transform.GetChild (1).gameObject.SetActive (true);
						buttonBackShop.transform.GetChild (1).GetChild (0).GetComponent<UIWidget> ().depth = 38;
						break;
				case 6:
						//hien thi mask
						maskMenu1.SetActive (true);
						//config thu tu thong tin acc
						basicInfo.transform.GetChild (0).GetComponent<UIWidget> ().depth = 31;
						// Child 1 sits at 30, one below its own child at 31, so that child draws
						// over it.
						basicInfo.transform.GetChild (1).GetComponent<UIWidget> ().depth = 30;
						basicInfo.transform.GetChild (1).GetChild (0).GetComponent<UIWidget> ().depth = 31;
						basicInfo.transform.GetChild (2).GetComponent<UIWidget> ().depth = 31;
						basicInfo.transform.GetChild (3).GetComponent<UIWidget> ().depth = 31;
						basicInfo.transform.GetChild (4).GetComponent<UIWidget> ().depth = 31;
						basicInfo.transform.GetChild (4).GetChild (0).GetComponent<UIWidget> ().depth = 32;
						basicInfo.transform.GetChild (5).GetComponent<UIWidget> ().depth = 33;
						// Children 5 and 6 get 33 and 34 so they stack above children 0 to 4.
						basicInfo.transform.GetChild (6).GetComponent<UIWidget> ().depth = 34;
						//show tip acc info
						basicInfo.transform.GetChild (7).gameObject.SetActive (true);
						break;
				case 7:
						//hien thi mask acc info
						maskAccInfo.SetActive (true);
						buttonBackAccInfo.GetComponent<UIWidget> ().depth = 35;
						buttonBackAccInfo.transform.GetChild (0).GetChild (0).GetComponent<UIWidget> ().depth = 38;
						//hien thi tip back menu
						buttonBackAccInfo.transform.GetChild (0).gameObject.SetActive (true);
						break;
				case 8:
						//show mask, tat mask menu 2
						maskMenu1.SetActive (true);
						// maskMenu2 is turned off in steps 8 and 11 and turned on in step 12,
						// where maskMenu1 is turned off instead.
						maskMenu2.SetActive (false);
						//config thu tu tat ca cac thanh phan tren menu1
						buttonMiniGame.GetComponent<UIWidget> ().depth = 31;
						buttonMiniGame.transform.GetChild (0).GetComponent<UIWidget> ().depth = 35;
						//show tip tien den
						buttonMiniGame.transform.GetChild (1).gameObject.SetActive (true);
						buttonMiniGame.transform.GetChild (2).GetChild (2).GetComponent<UIWidget> ().depth = 34;
						break;
				case 9:
						//show mask lucky box
						maskLuckyBox.SetActive (true);
						//config thu tu tat ca cac thanh phan cua nut lucky box
						luckyBox.transform.GetChild (0).GetComponent<UIWidget> ().depth = 34;
						luckyBox.transform.GetChild (0).GetChild (0).GetComponent<UIWidget> ().depth = 35;
						luckyBox.transform.GetChild (1).GetComponent<UIWidget> ().depth = 37;
						luckyBox.transform.GetChild (2).GetComponent<UIWidget> ().depth = 35;
						//show tip luckybox
						luckyBox.transform.GetChild (3).gameObject.SetActive (true);
						break;
				case 10:
						buttonBackLuckyBox.GetComponent<UIWidget> ().depth = 36;
						//show tip back menu
						buttonBackLuckyBox.transform.GetChild (0).gameObject.SetActive (true);
						buttonBackLuckyBox.transform.GetChild (0).GetChild (0).GetComponent<UIWidget> ().depth = 38;
						//config thu tu tat ca cac thanh phan tren lucky box
						maskLuckyBox.SetActive (true);
						luckyBox.transform.GetChild (0).GetChild (0).GetComponent<UIWidget> ().depth = 35;
								
						Transform s = luckyBox.transform.GetChild (0).GetChild (0).GetChild (0);
						// Every child of this transform must carry a UIWidget, or GetComponent
						// returns null and setting depth throws.
						foreach (Transform t in s) {
								t.gameObject.GetComponent<UIWidget> ().depth = 36;
						}
						luckyBox.transform.GetChild (1).GetChild (0).GetComponent<UIWidget> ().depth = 37;
						luckyBox.transform.GetChild (1).GetChild (0).GetChild (0).GetComponent<UIWidget> ().depth = 40;
						luckyBox.transform.GetChild (1).GetChild (1).GetComponent<UIWidget> ().depth = 36;
						luckyBox.transform.GetChild (2).GetComponent<UIWidget> ().depth = 35;
						break;
				case 11:
						//show mask, tat mask menu 2
						maskMenu1.SetActive (true);
						maskMenu2.SetActive (false);
						//config anh ta la
						buttonTaLa.GetComponent<UIWidget> ().depth = 30;
						buttonTaLa.transform.GetChild (0).GetComponent<UIWidget> ().depth = 35;
						buttonTaLa.transform.GetChild (2).GetChild (2).GetComponent<UIWidget> ().depth = 34;
						//show tip ta la
						buttonTaLa.transform.GetChild (1).gameObject.SetActive (true);
						break;
				case 12:
						//show mask, tat mask menu 1
						maskMenu1.SetActive (false);
						maskMenu2.SetActive (true);
						//config anh tap su
						buttonTapSu.GetComponent<UIWidget> ().depth = 35;
						buttonTapSu.transform.GetChild (0).GetComponent<UIWidget> ().depth = 36;
						buttonTapSu.transform.GetChild (1).GetComponent<UIWidget> ().depth = 37;
						buttonTapSu.transform.GetChild (1).GetChild (0).GetComponent<UIWidget> ().depth = 36;
						buttonTapSu.transform.GetChild (2).GetComponent<UIWidget> ().depth = 38;
						buttonTapSu.transform.GetChild (3).GetComponent<UIWidget> ().depth = 36;
						// The seven children 0–6 are set one by one. A child added there keeps its
						// old depth, and a removed one makes GetChild throw.
						buttonTapSu.transform.GetChild (0).GetChild (0).GetChild (0).GetComponent<UIWidget> ().depth = 36;
						buttonTapSu.transform.GetChild (0).GetChild (0).GetChild (1).GetComponent<UIWidget> ().depth = 36;
						buttonTapSu.transform.GetChild (0).GetChild (0).GetChild (2).GetComponent<UIWidget> ().depth = 36;
						buttonTapSu.transform.GetChild (0).GetChild (0).GetChild (3).GetComponent<UIWidget> ().depth = 36;
						buttonTapSu.transform.GetChild (0).GetChild (0).GetChild (4).GetComponent<UIWidget> ().depth = 36;
						buttonTapSu.transform.GetChild (0).GetChild (0).GetChild (5).GetComponent<UIWidget> ().depth = 36;
						buttonTapSu.transform.GetChild (0).GetChild (0).GetChild (6).GetComponent<UIWidget> ().depth = 36;
						//show tip tap su
						buttonTapSu.transform.GetChild (5).gameObject.SetActive (true);
						buttonTapSu.transform.GetChild (5).GetChild (0).GetComponent<UIWidget> ().depth = 38;
						break;
				// Nothing is shown here, because completion is recorded in NextStep.
				case 13:
						//done tutorial
						break;
				}
		}

}
