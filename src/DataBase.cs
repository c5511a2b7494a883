/*
 * QFramework utility that wraps PlayerPrefs to store and read ints, longs and strings by key, and
 * to check or delete all keys.
 */
using UnityEngine;
using QFramework;
public class DataBase : IUtility
{
    public void DeleteAll()
    {
        PlayerPrefs.DeleteAll();
    }
    public void SaveInt(string key, int value)
    {
        PlayerPrefs.SetInt(key, value);
    }
    public int LoadInt(string key, int defaultValue = 0)
    {
        return PlayerPrefs.GetInt(key, defaultValue);
    }
    public void SaveLong(string key, long value)
    {
        // PlayerPrefs has no long type, so a long is kept as its decimal string.
        PlayerPrefs.SetString(key, value.ToString());
    }
    public long LoadLong(string key, int defaultValue = 0)
    {
        var value = PlayerPrefs.GetString(key, defaultValue.ToString());
        // long.Parse throws if the key holds a string that is not a number.
        return long.Parse(value);
    }
    public void SaveString(string key, string value)
    {
        PlayerPrefs.SetString(key, value);
    }
    public string LoadString(string key, string defaultValue = null)
    {
        return PlayerPrefs.GetString(key, defaultValue);
    }
    public bool HasKey(string key)
    {
        return PlayerPrefs.HasKey(key);
    }
}
