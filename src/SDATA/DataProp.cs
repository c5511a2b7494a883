/*
 * Row type for the prop table, with a static cache keyed by the string id column. getData and
 * getAllData load prop.txt through DataUtil.ReadTable only while the cache is empty, ParseAllData
 * parses given text instead, and ClearCache empties the cache so the next lookup reloads.
 */
using System.Linq;
using System;
using System.Collections.Generic;
using UnityEngine;
using QFramework;
namespace SDATA
{
    public class DataProp : BaseData
    {
        /// <summary>
        /// getCache returns this live dictionary, so changes made through it affect every later
        /// lookup.
        /// </summary>
        private static Dictionary<String, DataProp> cache = new Dictionary<string, DataProp>();
        /// <summary>
        /// Field names are underscore plus a column header; ReadTable fills them by that name, so
        /// each must keep its header's spelling.
        /// </summary>
        private string _id;
        private int _type;
        private int _quality;
        /// <summary>
        /// _name and _desc are read as integers, so those columns must hold whole numbers.
        /// </summary>
        private int _name;
        private int _desc;
        private string _icon;
        private string _duidie;
        private int _itemtype;
        private string _itemid;
        private int _itemnumber;
        private int _param1;
        public string getId()
        {
            return _id;
        }
        public int getType()
        {
            return _type;
        }
        public int getQuality()
        {
            return _quality;
        }
        public int getName()
        {
            return _name;
        }
        public int getDesc()
        {
            return _desc;
        }
        public string getIcon()
        {
            return _icon;
        }
        public string getDuidie()
        {
            return _duidie;
        }
        public int getItemtype()
        {
            return _itemtype;
        }
        public string getItemid()
        {
            return _itemid;
        }
        public int getItemnumber()
        {
            return _itemnumber;
        }
        public int getParam1()
        {
            return _param1;
        }
        public DataProp()
        {
        }
        //获取数据
        public static DataProp getData(string id)
        {
            String key = getKey(id);
            if (cache.ContainsKey(key))
            {
                return cache[key];
            }
            // Reloads only when the cache is empty; an id missing from a filled cache returns
            // null.
            getAllData();
            if (cache.ContainsKey(key))
            {
                return cache[key];
            }

            return null;
        }
        /// <summary>
        /// Ignores content once the cache has rows, so parsing again needs ClearCache first.
        /// </summary>
        public static void ParseAllData(ref string content)
        {
            if (cache.Count == 0)
                cache = DataUtil.ReadTable<string, DataProp>(ref content, getTableName(), ref cache, "id");
        }
        public static List<DataProp> getAllData()
        {
            if (cache.Count == 0)
                cache = DataUtil.ReadTable<string, DataProp>(getTableName(), "id");
            return cache.Values.ToList();
        }
        private static void AddData(String key, DataProp value)
        {
            if (!cache.ContainsKey(key))
            {
                cache.Add(key, value);
            }
        }
        /// <summary>
        /// The key is the id text unchanged; a null id throws here before any lookup.
        /// </summary>
        private static String getKey(string id)
        {
            return id.ToString();
        }
        //获取表名
        private static String getTableName()
        {
            return "prop";
        }

        public static void ClearCache()
        {
            cache.Clear();
        }

        public static Dictionary<string, DataProp> getCache()
        {
            return cache;
        }
    }

}
