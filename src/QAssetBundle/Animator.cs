/*
 * Holds the animator bundle name and six asset names as string constants, each value being the
 * lowercase constant name.
 */
using QFramework;
using UnityEngine;

namespace QAssetBundle
{
	public class Animator {
		public const string BundleName = "animator";
		public const string CLOUD = "cloud";
		public const string EFFECT = "effect";
		public const string GUANG = "guang";
		public const string PROP = "prop";
		public const string WAVE1 = "wave1";
		public const string WAVE2 = "wave2";
	}
}
