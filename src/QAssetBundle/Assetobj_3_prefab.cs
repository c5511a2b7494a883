/*
 * Holds a bundle name and an asset name; both string values contain a space, unlike the
 * identifiers.
 */
using QFramework;
using UnityEngine;

namespace QAssetBundle
{
	public class Assetobj_3_prefab {
		public const string BundleName = "assetobj 3_prefab";
		public const string ASSETOBJ_3 = "assetobj 3";
	}
}
