/*
 * Holds the uistackpanel2_prefab bundle name and one asset name as string constants.
 */
using QFramework;
using UnityEngine;

namespace QAssetBundle
{
	public class Uistackpanel2_prefab {
		public const string BundleName = "uistackpanel2_prefab";
		public const string UISTACKPANEL2 = "uistackpanel2";
	}
}
