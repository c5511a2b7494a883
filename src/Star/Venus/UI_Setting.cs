/*
 * Settings panel that closes on BtnClose, opens the personal privacy settings window through a
 * singleton service, and toggles audio with a pair of buttons of which one is shown at a time.
 */
using ByteDance.Union;
using ByteDance.Union.PersonalPrivacySetting;
using QFramework;
using UnityEngine;
using UnityEngine.UI;

namespace Star.Venus
{
	public partial class UI_Setting : UIPanel
	{
		protected override void OnInit(IUIData uiData = null)
		{
			mData = uiData as UI_SettingData ?? new UI_SettingData();
			BtnSetting.onClick.AddListener(() =>
			{
				Singeton<LGPersonalPrivacySettingService>.Instance.OpenPersonalPrivacySettingsWindow();
			});
			BtnClose.onClick.AddListener(() =>
			{
				CloseSelf();
			});

			// BtnOn is the visible button while sound is on; pressing it mutes sound, music and
			// voice together, then shows BtnOff.
			BtnOn.onClick.AddListener(() =>
			{
				AudioKit.Settings.IsSoundOn.Value = false;
				AudioKit.Settings.IsMusicOn.Value = false;
				AudioKit.Settings.IsVoiceOn.Value = false;
				BtnOn.gameObject.SetActive(false);
				BtnOff.gameObject.SetActive(true);
			});
			// Restores all three channels and swaps back; the panel opens showing the button for
			// the sound's current state.
			BtnOff.onClick.AddListener(() =>
			{
				AudioKit.Settings.IsSoundOn.Value = true;
				AudioKit.Settings.IsMusicOn.Value = true;
				AudioKit.Settings.IsVoiceOn.Value = true;
				BtnOn.gameObject.SetActive(true);
				BtnOff.gameObject.SetActive(false);
			});
			// The initial state follows only IsSoundOn, so music or voice values set elsewhere are
			// not reflected here.
			BtnOn.gameObject.SetActive(AudioKit.Settings.IsSoundOn.Value);
			BtnOff.gameObject.SetActive(!AudioKit.Settings.IsSoundOn.Value);
		}
		
		protected override void OnOpen(IUIData uiData = null)
		{
		}
		
		protected override void OnShow()
		{
		}
		
		protected override void OnHide()
		{
		}
		
		protected override void OnClose()
		{
		}
	}
}
