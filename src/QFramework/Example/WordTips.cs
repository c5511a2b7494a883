using QFramework;
using UnityEngine;
using UnityEngine.UI;

namespace QFramework.Example
{
	public class WordTipsData : UIPanelData
	{
		public string text;
		public string icon;

		public WordTipsData(int wordId)
		{
			text = CodeHelper.GetWord(wordId);
		}

		public WordTipsData(string text)
		{
			this.text = text;
		}

		public WordTipsData(string text, string icon)
		{
			this.text = text;
			this.icon = icon;
		}
	}

	/// <summary>
	/// A short tip: the word and, when given, an icon from the icon atlas; it closes itself after
	/// two seconds.
	/// </summary>
	public class WordTips : UIPanel
	{
		[SerializeField]
		public Text text;
		[SerializeField]
		public Image icon;

		protected override void OnInit(IUIData uiData = null)
		{
			var data = uiData as WordTipsData;
			text.text = data.text;
			if (data.icon != null)
			{
				icon.sprite = AtlasManager.Instance.GetIcon(data.icon);
				icon.gameObject.SetActive(true);
			}
			Invoke("CloseSelf", 2f);
		}

		protected override void ClearUIComponents()
		{
			text = null;
			icon = null;
		}
	}
}
