/*
 * Holds the c_png bundle name and one asset name as string constants.
 */
using QFramework;
using UnityEngine;

namespace QAssetBundle
{
	public class C_png {
		public const string BundleName = "c_png";
		public const string C = "c";
	}
}
