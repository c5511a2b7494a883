/*
 * Holds this bundle's name and its single asset name as string constants; both values are the
 * lowercase class name.
 */
using QFramework;
using UnityEngine;

namespace QAssetBundle
{
	public class Uipanelwithimageprefab_prefab {
		public const string BundleName = "uipanelwithimageprefab_prefab";
		public const string UIPANELWITHIMAGEPREFAB = "uipanelwithimageprefab";
	}
}
