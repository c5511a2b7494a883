/*
 * String constants for asset file extensions. The JSON and Lua ones are double extensions that end
 * in ".txt".
 */
using UnityEngine;

public class LoadFile {
    public const string FILE_JPG = ".jpg";
    public const string FILE_PNG = ".png";
    public const string FILE_PSD = ".psd";
    public const string FILE_TGA = ".tga";
    public const string FILE_JSON = ".json.txt";
    public const string FILE_TXT = ".txt";
    public const string FILE_DB = ".db";
    public const string FILE_FBX = ".fbx";
    public const string FILE_UNITY = ".unity";
    public const string FILE_PREFAB = ".prefab";
    public const string FILE_BUNDLE = ".assetsb";
    public const string FILE_XLUA = ".lua.txt";
    public const string FILE_ATLAS = ".spriteatlas";
}
