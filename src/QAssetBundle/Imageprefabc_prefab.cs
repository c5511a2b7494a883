/*
 * Holds the imageprefabc_prefab bundle name and one asset name as string constants.
 */
using QFramework;
using UnityEngine;

namespace QAssetBundle
{
	public class Imageprefabc_prefab {
		public const string BundleName = "imageprefabc_prefab";
		public const string IMAGEPREFABC = "imageprefabc";
	}
}
