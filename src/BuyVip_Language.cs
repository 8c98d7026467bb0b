/*
 * Fills the VIP purchase panel's title, warning and two button labels on Start, using the
 * DefineLanguage tables indexed by the language stored in GlobalVariable.
 */
using UnityEngine;

public class BuyVip_Language : MonoBehaviour {
		#region public
		public UILabel labelTitle;
		public UILabel warnBuyVip;
		public UILabel Ok;
		public UILabel Cancel;
		#endregion

		void Start () {
				InitTextPanelBuyVIP (GlobalVariable.Instance.indexLanguage);
		}
		// Update is called once per frame
		void Update () {
		}

		private void InitTextPanelBuyVIP (int index) {
				labelTitle.text = DefineLanguage.BuyVIPTitle [index];
				warnBuyVip.text = DefineLanguage.BuyVIPWarning [index];
				Ok.text = DefineLanguage.MenuDialogAccept [index];
				Cancel.text = DefineLanguage.RoomSelectCancel [index];
		}
}
