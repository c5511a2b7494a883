/*
 * Holds the font bundle name and two asset names as string constants.
 */
using QFramework;
using UnityEngine;

namespace QAssetBundle
{
	public class Font {
		public const string BundleName = "font";
		public const string FZJZJW = "fzjzjw";
		public const string MINI = "mini";
	}
}
