/*
 * Turns tab-separated text tables into dictionaries of row objects. The file-based ReadTable loads
 * table plus ".txt" from the datas bundle through one shared static ResLoader and hands the text
 * to the text-based ReadTable. That one reads the first line as column names, fills the private
 * underscore fields of one new object per later line by reflection, and files it under a key made
 * from the named key columns. ClearAllTableCache empties the cache of every direct BaseData
 * subclass.
 */
using UnityEngine;
using System.Reflection;
using System;
using System.Collections.Generic;
using System.Globalization;
using QFramework;
using System.Text.RegularExpressions;
using QAssetBundle;

namespace SDATA
{
    /// <summary>
    /// 数据仓库工具类
    /// </summary>
    public class DataUtil : MonoBehaviour
    {
        /// <summary>
        /// 读取指定文本表
        /// </summary>
        /// <param name="table">表名</param>
        /// <param name="mkey">主键</param>
        /// <returns>数据列表</returns>
        public static Dictionary<K, T> ReadTable<K, T>(ref String datas, string table, ref Dictionary<K, T> dic, params String[] mkey)
        {
            Type type = typeof(T);
            //获取目标字段
            FieldInfo[] field = type.GetFields();
            String s;
            // Lines are split on '\n' only, so a '\r' stays on each line's last cell and on the
            // last header name.
            String[] lines = datas.Split('\n');
            String[] title = null;
            for (int i = 0; i < lines.Length; i++)
            {
                s = lines[i];
                if (string.IsNullOrEmpty(s))
                {
                    // The first empty line ends the table rather than being skipped; rows after a
                    // blank line are never read.
                    break;
                }
                String[] line = s.Split('\t');

                //作为标题行写入
                if (title == null)
                {
                    title = line;
                }
                else
                {
                    //根据规则获取数值，转换为相应数据类型
                    T t = (T)Activator.CreateInstance(type);
                    // Cells are matched to headers by index, so a row needs at least as many cells
                    // as the header; extra cells are ignored.
                    for (int j = 0; j < title.Length; j++)
                    {
                        // Column "count" fills _count: each header must name a private instance
                        // field with a leading underscore, or f is null and the type checks throw.
                        // Fields of types not listed below keep their default value.
                        FieldInfo f = type.GetField("_" + title[j], BindingFlags.Instance | BindingFlags.NonPublic);//获取目标的非公有实例字段
                        // Scalar cells go through Parse, so an empty or non-numeric cell in a
                        // numeric column throws; decimals are read with a point on any locale.
                        if (f.FieldType.Equals(typeof(Int32)))
                        {
                            f.SetValue(t, Int32.Parse(line[j]));
                        }
                        else if (f.FieldType.Equals(typeof(String)))
                        {
                            f.SetValue(t, (line[j]));
                        }
                        else if (f.FieldType.Equals(typeof(float)))
                        {
                            f.SetValue(t, float.Parse(line[j], CultureInfo.InvariantCulture));
                        }
                        else if ((f.FieldType.Equals(typeof(double))))
                        {
                            f.SetValue(t, Double.Parse(line[j], CultureInfo.InvariantCulture));
                        }
                        else if ((f.FieldType.Equals(typeof(long))))
                        {
                            f.SetValue(t, Int64.Parse(line[j]));
                        }
                        else if ((f.FieldType.Equals(typeof(List<int>))))
                        {
                            // List cells hold '_'-separated items, e.g. "3_5_8" gives 3, 5 and 8;
                            // an empty cell yields one empty item.
                            String[] strs = line[j].Split('_');
                            // Items are appended to the list already in the field, so list fields
                            // need an initializer; with a null field ChangeType gives null and Add
                            // throws.
                            List<int> arr = (List<int>)Convert.ChangeType(f.GetValue(t), f.FieldType);
                            for (int k = 0; k < strs.Length; k++)
                            {
                                arr.Add(Int32.Parse(strs[k]));
                            }
                        }
                        else if ((f.FieldType.Equals(typeof(List<long>))))
                        {
                            String[] strs = line[j].Split('_');
                            List<long> arr = (List<long>)Convert.ChangeType(f.GetValue(t), f.FieldType);
                            for (int k = 0; k < strs.Length; k++)
                            {
                                arr.Add(Int64.Parse(strs[k]));
                            }
                        }
                        else if ((f.FieldType.Equals(typeof(List<float>))))
                        {
                            String[] strs = line[j].Split('_');
                            List<float> arr = (List<float>)Convert.ChangeType(f.GetValue(t), f.FieldType);
                            for (int k = 0; k < strs.Length; k++)
                            {
                                arr.Add(float.Parse(strs[k], CultureInfo.InvariantCulture));
                            }
                        }
                        else if ((f.FieldType.Equals(typeof(List<double>))))
                        {
                            String[] strs = line[j].Split('_');
                            List<double> arr = (List<double>)Convert.ChangeType(f.GetValue(t), f.FieldType);
                            for (int k = 0; k < strs.Length; k++)
                            {
                                arr.Add(Double.Parse(strs[k], CultureInfo.InvariantCulture));
                            }
                        }
                        else if ((f.FieldType.Equals(typeof(List<String>))))
                        {
                            String[] strs = line[j].Split('_');
                            List<String> arr = (List<String>)Convert.ChangeType(f.GetValue(t), f.FieldType);
                            arr.AddRange(strs);
                        }
                    }

                    //获取组合主键
                    string key = "";
                    // The key joins the text of each named key field with '_', e.g. "id","type"
                    // with _id 12 and _type 3 gives "12_3". It is converted to K and added with
                    // Add, so a repeated key throws and stops the table.
                    for (int k = 0; k < mkey.Length; k++)
                    {
                        FieldInfo c = type.GetField("_" + mkey[k], BindingFlags.Instance | BindingFlags.NonPublic);
                        key += c.GetValue(t).ToString();
                        if (k < mkey.Length - 1)
                        {
                            key += '_';
                        }
                    }
                    //缓存
                    dic.Add((K)Convert.ChangeType(key, typeof(K)), t);
                }
            }

            return dic;
        }

        //换行转换
        public static String ConvertBreakLine(ref String str)
        {
            // Each literal "&n" becomes a newline, e.g. "a&nb" gives a, newline, b; the ref string
            // itself is left unchanged.
            return Regex.Replace(str, "&n", "\n");
        }

        public static void ClearAllTableCache()
        {
            Type[] tables = Assembly.GetExecutingAssembly().GetTypes();
            for (int i = 0; i < tables.Length; i++)
            {
                // Only types whose direct base is BaseData are checked; those without a public
                // static ClearCache are passed over.
                if (tables[i].BaseType != null && tables[i].BaseType.Equals(typeof(BaseData)))
                {
                    MethodInfo clear = tables[i].GetMethod("ClearCache", BindingFlags.Static | BindingFlags.Public);
                    if (clear != null)
                    {
                        //调用并命令执行。
                        clear.Invoke(null, null);
                    }
                }
            }
        }

        private static ResLoader mResLoader = ResLoader.Allocate();

        //文本表格，首行为表头，依次是字段名称
        public static Dictionary<K, T> ReadTable<K, T>(String table, params String[] mkey)
        {
            // E.g. table "drop" loads drop.txt from the datas bundle, which is loaded
            // synchronously.
            TextAsset file = mResLoader.LoadSync<AssetBundle>(Datas.BundleName).LoadAsset<TextAsset>(table + ".txt");
            Dictionary<K, T> dic = new Dictionary<K, T>();
            // A missing asset returns an empty dictionary, so callers that reload only when their
            // cache is empty retry on their next call.
            if (file != null)
            {
                String text = file.text;
                ReadTable(ref text, table, ref dic, mkey);
            }
            return dic;
        }

        private void OnDestroy()
        {
            // The file-based ReadTable dereferences this shared field, so it works only while no
            // DataUtil component has been destroyed.
            mResLoader.Recycle2Cache();
            mResLoader = null;
        }
    }

}
