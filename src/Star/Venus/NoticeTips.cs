/*
 * Shows a one- or two-choice popup whose buttons each send a command and then close the panel.
 * OnInit picks the visible buttons from the data's type, wires their listeners, and fills the
 * content and optional title; OnClose removes those listeners. GetArchitecture points SendCommand
 * at GameArchitecture.Interface.
 */
using UnityEngine;
using UnityEngine.UI;
using QFramework;

namespace Star.Venus
{
	public partial class NoticeTips : UIPanel,IController
	{
		protected override void OnInit(IUIData uiData = null)
		{
			mData = uiData as NoticeTipsData ?? new NoticeTipsData();
			//如果没有传数据或type小于0
			if (uiData == null || mData.type<0)
            {
				Debug.LogError("创建弹板报错");
            }
			//不同选择
			if (mData.type==0)
            {
				BtnOK.gameObject.SetActive(true);
				BtnYes.gameObject.SetActive(false);
				BtnNo.gameObject.SetActive(false);

				BtnOK.onClick.AddListener(() =>
				{
					this.SendCommand(mData.okCommand);
					CloseSelf();
				});
            }
			else if (mData.type == 1)
			{
				BtnOK.gameObject.SetActive(false);
				BtnYes.gameObject.SetActive(true);
				BtnNo.gameObject.SetActive(true);

				BtnYes.onClick.AddListener(() =>
				{
					this.SendCommand(mData.yesCommand);
					CloseSelf();
				});
				BtnNo.onClick.AddListener(() =>
				{
					this.SendCommand(mData.noCommand);
					CloseSelf();
				});
			}
			//文字赋值 以及弹板样式
			Content.text = mData.content;
            // A null title hides the whole title bar, while an empty string still shows it.
            if (mData.title!=null)
            {
				TitleBg.gameObject.SetActive(true);
				Title.text = mData.title;
			}
			else
            {
				TitleBg.gameObject.SetActive(false);
			}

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
			BtnOK.onClick.RemoveAllListeners();
			BtnYes.onClick.RemoveAllListeners();
			BtnNo.onClick.RemoveAllListeners();
		}

		public IArchitecture GetArchitecture()
		{
			return GameArchitecture.Interface; 
		}
	}
}
