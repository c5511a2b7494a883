/*
 * Holds the wordtips_prefab bundle name and one asset name as string constants.
 */
using QFramework;
using UnityEngine;

namespace QAssetBundle
{
	public class Wordtips_prefab {
		public const string BundleName = "wordtips_prefab";
		public const string WORDTIPS = "wordtips";
	}
}
