/*
 * Names the main_prefab bundle and three assets in it; two of the asset names contain a space.
 */
using QFramework;
using UnityEngine;

namespace QAssetBundle
{
	public class Main_prefab {
		public const string BundleName = "main_prefab";
		public const string MAIN_1 = "main 1";
		public const string MAIN_2 = "main 2";
		public const string MAIN = "main";
	}
}
