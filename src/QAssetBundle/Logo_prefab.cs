/*
 * Holds the logo_prefab bundle name and one asset name as string constants.
 */
using QFramework;
using UnityEngine;

namespace QAssetBundle
{
	public class Logo_prefab {
		public const string BundleName = "logo_prefab";
		public const string LOGO = "logo";
	}
}
