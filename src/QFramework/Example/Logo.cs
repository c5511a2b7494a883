using QFramework;
using UnityEngine;
using UnityEngine.UI;

namespace QFramework.Example
{
	/// <summary>
	/// Splash shown when the SDK is on: after two seconds it closes itself and opens the main UI,
	/// since InitGame opens nothing after it.
	/// </summary>
	public class Logo : UIPanel
	{
		[SerializeField]
		public Image logo;

		protected override void OnInit(IUIData uiData = null)
		{
			logo.gameObject.SetActive(true);
			Invoke("ShowEnd", 2f);
		}

		private void ShowEnd()
		{
			CloseSelf();
			WindowManager.Instance.InitMainUI();
		}

		protected override void ClearUIComponents()
		{
			logo = null;
		}
	}
}
