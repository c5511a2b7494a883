/*
 * Holds a bundle name and an asset name; both string values contain a space where the identifiers
 * use an underscore.
 */
using QFramework;
using UnityEngine;

namespace QAssetBundle
{
	public class Assetobj_1_prefab {
		public const string BundleName = "assetobj 1_prefab";
		public const string ASSETOBJ_1 = "assetobj 1";
	}
}
