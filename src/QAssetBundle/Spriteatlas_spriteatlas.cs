/*
 * Holds the spriteatlas_spriteatlas bundle name and one asset name as string constants.
 */
using QFramework;
using UnityEngine;

namespace QAssetBundle
{
	public class Spriteatlas_spriteatlas {
		public const string BundleName = "spriteatlas_spriteatlas";
		public const string SPRITEATLAS = "spriteatlas";
	}
}
