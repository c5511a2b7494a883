/*
 * Holds the noticetips_prefab bundle name and one asset name as string constants.
 */
using QFramework;
using UnityEngine;

namespace QAssetBundle
{
	public class Noticetips_prefab {
		public const string BundleName = "noticetips_prefab";
		public const string NOTICETIPS = "noticetips";
	}
}
