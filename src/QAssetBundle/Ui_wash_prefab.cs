/*
 * Holds the ui_wash_prefab bundle name and one asset name as string constants.
 */
using QFramework;
using UnityEngine;

namespace QAssetBundle
{
	public class Ui_wash_prefab {
		public const string BundleName = "ui_wash_prefab";
		public const string UI_WASH = "ui_wash";
	}
}
