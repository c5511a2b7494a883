/*
 * Holds the imageprefabb_prefab bundle name and one asset name as string constants.
 */
using QFramework;
using UnityEngine;

namespace QAssetBundle
{
	public class Imageprefabb_prefab {
		public const string BundleName = "imageprefabb_prefab";
		public const string IMAGEPREFABB = "imageprefabb";
	}
}
