/*
 * Holds the uibasicpanel_prefab bundle name and one asset name as string constants.
 */
using QFramework;
using UnityEngine;

namespace QAssetBundle
{
	public class Uibasicpanel_prefab {
		public const string BundleName = "uibasicpanel_prefab";
		public const string UIBASICPANEL = "uibasicpanel";
	}
}
