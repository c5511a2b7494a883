/*
 * Holds the iconatlas_spriteatlas bundle name and one asset name as string constants.
 */
using QFramework;
using UnityEngine;

namespace QAssetBundle
{
	public class Iconatlas_spriteatlas {
		public const string BundleName = "iconatlas_spriteatlas";
		public const string ICONATLAS = "iconatlas";
	}
}
