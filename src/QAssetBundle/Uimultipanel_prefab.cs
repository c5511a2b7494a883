/*
 * Holds the uimultipanel_prefab bundle name and one asset name as string constants.
 */
using QFramework;
using UnityEngine;

namespace QAssetBundle
{
	public class Uimultipanel_prefab {
		public const string BundleName = "uimultipanel_prefab";
		public const string UIMULTIPANEL = "uimultipanel";
	}
}
