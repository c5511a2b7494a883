/*
 * Row type for the drop table, with a static cache keyed by the id column as a string. Rows are
 * filled lazily: getData and getAllData load drop.txt through DataUtil.ReadTable when the cache is
 * empty, ParseAllData parses supplied text instead, and ClearCache empties the cache so the next
 * call reloads.
 */
using System.Linq;
using System;
using System.Collections.Generic;
using UnityEngine;
using QFramework;
namespace SDATA
{
    public class DataDrop : BaseData
    {
        private static Dictionary<String, DataDrop> cache = new Dictionary<string, DataDrop>();
        /// <summary>
        /// Each private field is named underscore plus a column header, because ReadTable finds
        /// fields by that name; renaming one breaks loading of that column.
        /// </summary>
        private int _id;
        private int _dropId;
        private int _groupId;
        private int _type;
        private string _realId;
        private int _count;
        private int _unit;
        private int _scale;
        public int getId()
        {
            return _id;
        }
        public int getDropId()
        {
            return _dropId;
        }
        public int getGroupId()
        {
            return _groupId;
        }
        public int getType()
        {
            return _type;
        }
        public string getRealId()
        {
            return _realId;
        }
        public int getCount()
        {
            return _count;
        }
        public int getUnit()
        {
            return _unit;
        }
        public int getScale()
        {
            return _scale;
        }
        public DataDrop()
        {
        }
        //获取数据
        public static DataDrop getData(int id)
        {
            String key = getKey(id);
            if (cache.ContainsKey(key))
            {
                return cache[key];
            }
            // A miss calls getAllData, which reads the table only when the cache is empty, so an
            // id absent from an already filled cache returns null without reloading.
            getAllData();
            if (cache.ContainsKey(key))
            {
                return cache[key];
            }

            return null;
        }
        /// <summary>
        /// Does nothing once the cache holds rows; otherwise ReadTable fills the cache itself and
        /// returns it.
        /// </summary>
        public static void ParseAllData(ref string content)
        {
            if (cache.Count == 0)
                cache = DataUtil.ReadTable<string, DataDrop>(ref content, getTableName(), ref cache, "id");
        }
        public static List<DataDrop> getAllData()
        {
            if (cache.Count == 0)
                cache = DataUtil.ReadTable<string, DataDrop>(getTableName(), "id");
            return cache.Values.ToList();
        }
        private static void AddData(String key, DataDrop value)
        {
            if (!cache.ContainsKey(key))
            {
                cache.Add(key, value);
            }
        }
        /// <summary>
        /// Must match the key ReadTable builds from _id, e.g. id 7 gives "7".
        /// </summary>
        private static String getKey(int id)
        {
            return id.ToString();
        }
        //获取表名
        private static String getTableName()
        {
            return "drop";
        }

        public static void ClearCache()
        {
            cache.Clear();
        }

        public static Dictionary<string, DataDrop> getCache()
        {
            return cache;
        }
    }

}
