/*
 * Holds the a_png bundle name and one asset name as string constants.
 */
using QFramework;
using UnityEngine;

namespace QAssetBundle
{
	public class A_png {
		public const string BundleName = "a_png";
		public const string A = "a";
	}
}
