/*
 * Row type for the word table, holding cn and en strings per id, with a static cache keyed by the
 * id as a string. getData falls back to getAllData, which reads word.txt through
 * DataUtil.ReadTable only while the cache is empty; ParseAllData fills the cache from given text
 * instead.
 */
using System.Linq;
using System;
using System.Collections.Generic;
using UnityEngine;
using QFramework;
namespace SDATA
{
    public class DataWord : BaseData
    {
        private static Dictionary<String, DataWord> cache = new Dictionary<string, DataWord>();
        /// <summary>
        /// Fields are named underscore plus a column header, which is how ReadTable finds them.
        /// </summary>
        private int _id;
        private string _cn;
        private string _en;
        public int getId()
        {
            return _id;
        }
        public string getCn()
        {
            return _cn;
        }
        public string getEn()
        {
            return _en;
        }
        public DataWord()
        {
        }
        //获取数据
        public static DataWord getData(int id)
        {
            String key = getKey(id);
            if (cache.ContainsKey(key))
            {
                return cache[key];
            }
            getAllData();
            if (cache.ContainsKey(key))
            {
                return cache[key];
            }

            return null;
        }
        /// <summary>
        /// No effect once the cache holds rows; call ClearCache first to parse new content.
        /// </summary>
        public static void ParseAllData(ref string content)
        {
            if (cache.Count == 0)
                cache = DataUtil.ReadTable<string, DataWord>(ref content, getTableName(), ref cache, "id");
        }
        public static List<DataWord> getAllData()
        {
            if (cache.Count == 0)
                cache = DataUtil.ReadTable<string, DataWord>(getTableName(), "id");
            return cache.Values.ToList();
        }
        private static void AddData(String key, DataWord value)
        {
            if (!cache.ContainsKey(key))
            {
                cache.Add(key, value);
            }
        }
        private static String getKey(int id)
        {
            return id.ToString();
        }
        //获取表名
        private static String getTableName()
        {
            return "word";
        }

        /// <summary>
        /// Also reached from DataUtil.ClearAllTableCache by reflection, so it must stay public and
        /// static.
        /// </summary>
        public static void ClearCache()
        {
            cache.Clear();
        }

        public static Dictionary<string, DataWord> getCache()
        {
            return cache;
        }
    }

}
