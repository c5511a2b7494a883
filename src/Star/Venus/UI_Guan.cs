/*
 * Panel that wires the back button to close itself and spawns one fish from the prefab under the
 * fish container when initialised.
 */
using DG.Tweening;
using QFramework;
using UnityEngine;
using UnityEngine.UI;

namespace Star.Venus
{
	public partial class UI_Guan : UIPanel
	{
        [SerializeField] GameObject fishFab;
		protected override void OnInit(IUIData uiData = null)
		{
			mData = uiData as UI_GuanData ?? new UI_GuanData();

            btnBack.onClick.AddListener(CloseSelf);
            //创建鱼
            GameObject fishObj =   Instantiate(fishFab);
            fishObj.SetActive(true);
            // Assigning parent keeps the world transform, so the zero-duration tweens then reset
            // it to scale 1 at the container's origin.
            fishObj.transform.parent = fish.transform;
            fishObj.transform.DOScale(1, 0);
            fishObj.transform.DOLocalMove(new Vector3(0, 0), 0);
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
