/*
 * Holds the ui_guan_prefab bundle name and one asset name as string constants.
 */
using QFramework;
using UnityEngine;

namespace QAssetBundle
{
	public class Ui_guan_prefab {
		public const string BundleName = "ui_guan_prefab";
		public const string UI_GUAN = "ui_guan";
	}
}
