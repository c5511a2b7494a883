/*
 * Holds the assetobj_prefab bundle name and one asset name as string constants.
 */
using QFramework;
using UnityEngine;

namespace QAssetBundle
{
	public class Assetobj_prefab {
		public const string BundleName = "assetobj_prefab";
		public const string ASSETOBJ = "assetobj";
	}
}
