/*
 * Holds the commonatlas_spriteatlas bundle name and one asset name as string constants.
 */
using QFramework;
using UnityEngine;

namespace QAssetBundle
{
	public class Commonatlas_spriteatlas {
		public const string BundleName = "commonatlas_spriteatlas";
		public const string COMMONATLAS = "commonatlas";
	}
}
