/*
 * Row type for the value table: a static cache keyed by the id column as a string, loaded from
 * value.txt by DataUtil.ReadTable or from given text by ParseAllData, in each case only while the
 * cache is empty.
 */
using System.Linq;
using System;
using System.Collections.Generic;
using UnityEngine;
using QFramework;
namespace SDATA
{
    public class DataValue : BaseData
    {
        private static Dictionary<String, DataValue> cache = new Dictionary<string, DataValue>();
        /// <summary>
        /// Fields are named underscore plus a column header, since ReadTable fills them by that
        /// name; _list is a string, so its cell is kept as raw text.
        /// </summary>
        private int _id;
        private int _num;
        private string _des;
        private string _list;
        public int getId()
        {
            return _id;
        }
        public int getNum()
        {
            return _num;
        }
        public string getDes()
        {
            return _des;
        }
        public string getList()
        {
            return _list;
        }
        public DataValue()
        {
        }
        //获取数据
        public static DataValue getData(int id)
        {
            String key = getKey(id);
            if (cache.ContainsKey(key))
            {
                return cache[key];
            }
            // Loads the table only if the cache is empty, so an id absent from data already loaded
            // yields null.
            getAllData();
            if (cache.ContainsKey(key))
            {
                return cache[key];
            }

            return null;
        }
        public static void ParseAllData(ref string content)
        {
            if (cache.Count == 0)
                cache = DataUtil.ReadTable<string, DataValue>(ref content, getTableName(), ref cache, "id");
        }
        public static List<DataValue> getAllData()
        {
            // If value.txt is missing the cache stays empty, so each later call tries the load
            // again.
            if (cache.Count == 0)
                cache = DataUtil.ReadTable<string, DataValue>(getTableName(), "id");
            return cache.Values.ToList();
        }
        private static void AddData(String key, DataValue value)
        {
            if (!cache.ContainsKey(key))
            {
                cache.Add(key, value);
            }
        }
        /// <summary>
        /// Gives the same text key ReadTable builds from _id, e.g. 42 becomes "42".
        /// </summary>
        private static String getKey(int id)
        {
            return id.ToString();
        }
        //获取表名
        private static String getTableName()
        {
            return "value";
        }

        public static void ClearCache()
        {
            cache.Clear();
        }

        public static Dictionary<string, DataValue> getCache()
        {
            return cache;
        }
    }

}
