/*
 * Holds the textureexample1_png bundle name and one asset name as string constants.
 */
using QFramework;
using UnityEngine;

namespace QAssetBundle
{
	public class Textureexample1_png {
		public const string BundleName = "textureexample1_png";
		public const string TEXTUREEXAMPLE1 = "textureexample1";
	}
}
