/*
 * Designer half of the fish panel: serialized references to the fish container and back button,
 * plus a typed data object that is created empty on first read and cleared with the components.
 */
using UnityEngine;
using UnityEngine.UI;
using QFramework;


namespace Star.Venus
{
	// Generate Id:35c59e4e-a23c-4364-9cb5-136ed9fbed2f
	public partial class UI_Guan
	{
		public const string Name = "UI_Guan";
		
		[SerializeField]
		public RectTransform fish;
		[SerializeField]
		public Button btnBack;
		
		protected override void ClearUIComponents()
		{
			fish = null;
			btnBack = null;
			
			mData = null;
		}
		
		public UI_GuanData Data
		{
			get
			{
				return mData;
			}
		}
		
		UI_GuanData mPrivateData = null;
		UI_GuanData mData
		{
			get
			{
				return mPrivateData ?? (mPrivateData = new UI_GuanData());
			}
			set
			{
				mUIData = value;
				mPrivateData = value;
			}
		}
	}
}
