using UnityEngine;
using UnityEngine.UI;
using QFramework;


namespace Star.Venus
{
	// Generate Id:f0ddc854-db74-4cce-9af5-0141b1080719
	public class MainData : UIPanelData
	{
	}
}
