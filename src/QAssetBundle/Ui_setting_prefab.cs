/*
 * Holds the ui_setting_prefab bundle name and one asset name as string constants.
 */
using QFramework;
using UnityEngine;

namespace QAssetBundle
{
	public class Ui_setting_prefab {
		public const string BundleName = "ui_setting_prefab";
		public const string UI_SETTING = "ui_setting";
	}
}
