/*
 * Holds the uistackpanel1_prefab bundle name and one asset name as string constants.
 */
using QFramework;
using UnityEngine;

namespace QAssetBundle
{
	public class Uistackpanel1_prefab {
		public const string BundleName = "uistackpanel1_prefab";
		public const string UISTACKPANEL1 = "uistackpanel1";
	}
}
