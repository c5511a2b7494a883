/*
 * Holds the sceneres_unity bundle name and one asset name as string constants.
 */
using QFramework;
using UnityEngine;

namespace QAssetBundle
{
	public class Sceneres_unity {
		public const string BundleName = "sceneres_unity";
		public const string SCENERES = "sceneres";
	}
}
