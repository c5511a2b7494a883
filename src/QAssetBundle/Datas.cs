/*
 * Names the datas bundle and its four table assets; DataUtil loads its text tables from this
 * bundle.
 */
using QFramework;
using UnityEngine;

namespace QAssetBundle
{
	public class Datas {
		public const string BundleName = "datas";
		public const string DROP = "drop";
		public const string PROP = "prop";
		public const string VALUE = "value";
		public const string WORD = "word";
	}
}
