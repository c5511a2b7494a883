/*
 * Holds a bundle name and an asset name; both string values contain a space, unlike the
 * identifiers.
 */
using QFramework;
using UnityEngine;

namespace QAssetBundle
{
	public class Assetobj_2_prefab {
		public const string BundleName = "assetobj 2_prefab";
		public const string ASSETOBJ_2 = "assetobj 2";
	}
}
