/*
 * Declares the common bundle name and the asset names in it as string constants, each value being
 * the lowercase form of its constant's name.
 */
using QFramework;
using UnityEngine;

namespace QAssetBundle
{
	public class Common {
		public const string BundleName = "common";
		public const string CEIL = "ceil";
		/// <summary>
		/// The qiang and zidan names start at _2; no _1 constant is declared for either.
		/// </summary>
		public const string QIANG_2 = "qiang_2";
		public const string QIANG_3 = "qiang_3";
		public const string YUN1 = "yun1";
		public const string YUN2 = "yun2";
		public const string YUN3 = "yun3";
		public const string ZHEZHAO = "zhezhao";
		public const string BG_JIANDING = "bg_jianding";
		public const string BG_QIPAO = "bg_qipao";
		public const string BTN_HONG = "btn_hong";
		public const string BTN_HUANG = "btn_huang";
		public const string BTN_JIANZHU01 = "btn_jianzhu01";
		public const string ZIDAN_2 = "zidan_2";
		public const string ZIDAN_3 = "zidan_3";
	}
}
