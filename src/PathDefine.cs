/*
 * Holds one constant asset folder path, ending in a slash before file names.
 */
using UnityEngine;

public class PathDefine
{
	public const string pDataPath = "Assets/Art/datas/";

}
