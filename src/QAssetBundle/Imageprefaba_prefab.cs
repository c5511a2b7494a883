/*
 * Holds the imageprefaba_prefab bundle name and one asset name as string constants.
 */
using QFramework;
using UnityEngine;

namespace QAssetBundle
{
	public class Imageprefaba_prefab {
		public const string BundleName = "imageprefaba_prefab";
		public const string IMAGEPREFABA = "imageprefaba";
	}
}
