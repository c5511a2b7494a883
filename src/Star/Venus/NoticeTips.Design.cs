/*
 * Designer half of the notice popup. It holds the serialized button, text and title references
 * that the logic half reads, and the typed data object that OnInit fills and ClearUIComponents
 * drops.
 */
using UnityEngine;
using UnityEngine.UI;
using QFramework;


namespace Star.Venus
{
	// Generate Id:c10fb472-7bfb-4a74-8bcf-1333152ae75b
	public partial class NoticeTips
	{
		public const string Name = "NoticeTips";
		
		[SerializeField]
		public Button BtnOK;
		[SerializeField]
		public Button BtnYes;
		[SerializeField]
		public Button BtnNo;
		[SerializeField]
		public Text Content;
		[SerializeField]
		public Image TitleBg;
		[SerializeField]
		public Text Title;
		
		protected override void ClearUIComponents()
		{
			BtnOK = null;
			BtnYes = null;
			BtnNo = null;
			Content = null;
			TitleBg = null;
			Title = null;
			
			mData = null;
		}
		
		public NoticeTipsData Data
		{
			get
			{
				return mData;
			}
		}
		
		NoticeTipsData mPrivateData = null;
		/// <summary>
		/// Reading never yields null because an empty NoticeTipsData is created on demand, and
		/// writing also updates the base panel's mUIData.
		/// </summary>
		NoticeTipsData mData
		{
			get
			{
				return mPrivateData ?? (mPrivateData = new NoticeTipsData());
			}
			set
			{
				mUIData = value;
				mPrivateData = value;
			}
		}
	}
}
