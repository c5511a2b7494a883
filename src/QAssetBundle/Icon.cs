/*
 * Declares the icon bundle name and the names of the assets in it as string constants, each value
 * being the lowercase form of its constant's name.
 */
using QFramework;
using UnityEngine;

namespace QAssetBundle
{
	public class Icon {
		public const string BundleName = "icon";
		public const string ICON_0 = "icon_0";
		public const string ICON_1 = "icon_1";
		public const string ICON_BAO_BEI1 = "icon_bao_bei1";
		public const string ICON_BAO_BEI2 = "icon_bao_bei2";
		public const string ICON_BAO_XIANG1 = "icon_bao_xiang1";
		public const string ICON_BEI1 = "icon_bei1";
		public const string ICON_BEI2 = "icon_bei2";
		/// <summary>
		/// Numbered series: gudong1 has suffixes 0 to 4 and gudong2 has 0 to 2, so a name built
		/// from a series and an index exists only within those ranges.
		/// </summary>
		public const string ICON_GUDONG1_0 = "icon_gudong1_0";
		public const string ICON_GUDONG1_1 = "icon_gudong1_1";
		public const string ICON_GUDONG1_2 = "icon_gudong1_2";
		public const string ICON_GUDONG1_3 = "icon_gudong1_3";
		public const string ICON_GUDONG1_4 = "icon_gudong1_4";
		public const string ICON_GUDONG2_0 = "icon_gudong2_0";
		public const string ICON_GUDONG2_1 = "icon_gudong2_1";
		public const string ICON_GUDONG2_2 = "icon_gudong2_2";
		public const string ICON_O2 = "icon_o2";
		public const string ICON_QIAN_1 = "icon_qian_1";
		public const string ICON_SHEZHI = "icon_shezhi";
		public const string ICON_UP0 = "icon_up0";
		public const string ICON_UP1 = "icon_up1";
		public const string ICON_ZHENZHU_1 = "icon_zhenzhu_1";
		public const string ICON_ZHENZHU_2 = "icon_zhenzhu_2";
		public const string BTN_BEILOU = "btn_beilou";
		public const string BTN_GUAN = "btn_guan";
		public const string BTN_QINGXI = "btn_qingxi";
		public const string ICON_BAO_GU1 = "icon_bao_gu1";
		public const string ICON_BAO_GU2 = "icon_bao_gu2";
		public const string ICON_DIAMOND = "icon_diamond";
		/// <summary>
		/// icon_baoxiang1_0 and icon_baoxiang1_1 are separate strings from icon_bao_xiang1 above,
		/// so the spelling must match exactly.
		/// </summary>
		public const string ICON_BAOXIANG1_0 = "icon_baoxiang1_0";
		public const string ICON_BAOXIANG1_1 = "icon_baoxiang1_1";
		public const string BTN_FANHUI = "btn_fanhui";
		public const string BG_TEXIAO = "bg_texiao";
	}
}
