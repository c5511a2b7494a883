/*
 * Designer half of the settings panel: serialized references to the close, privacy-setting and two
 * sound toggle buttons, and a typed data object created empty on first read; ClearUIComponents
 * nulls all of them.
 */
using UnityEngine;
using UnityEngine.UI;
using QFramework;


namespace Star.Venus
{
	// Generate Id:7f4be22d-c274-41c4-8b2a-27df90117ac5
	public partial class UI_Setting
	{
		public const string Name = "UI_Setting";
		
		[SerializeField]
		public Button BtnClose;
		[SerializeField]
		public Button BtnSetting;
		[SerializeField]
		public Button BtnOn;
		[SerializeField]
		public Button BtnOff;
		
		protected override void ClearUIComponents()
		{
			BtnClose = null;
			BtnSetting = null;
			BtnOn = null;
			BtnOff = null;
			
			mData = null;
		}
		
		public UI_SettingData Data
		{
			get
			{
				return mData;
			}
		}
		
		UI_SettingData mPrivateData = null;
		UI_SettingData mData
		{
			get
			{
				return mPrivateData ?? (mPrivateData = new UI_SettingData());
			}
			set
			{
				mUIData = value;
				mPrivateData = value;
			}
		}
	}
}
