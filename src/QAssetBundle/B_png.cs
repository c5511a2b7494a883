/*
 * Holds the b_png bundle name and one asset name as string constants.
 */
using QFramework;
using UnityEngine;

namespace QAssetBundle
{
	public class B_png {
		public const string BundleName = "b_png";
		public const string B = "b";
	}
}
