/*
 * Keeps lazily loaded, process-wide copies of lookup tables read from AppInstance.localdb and
 * answers lookups against them. Each Load method runs its SqlHelper query only while its static
 * DataSet is null, then hands back the first table of that set. Later calls reuse the same
 * in-memory data, because nothing in the class clears a cache once it is filled. The Get methods
 * call their loader first, then filter the cached table with DataTable.Select and return a column
 * of the first matching row, or null, 0 or a default policy row. The dictionary, compose group,
 * catalog and code policy caches treat a result with no rows as a failed load and stay null, so
 * the next call queries again; the other four keep any result that has at least one table, even an
 * empty one.
 */
using System.Data;
using System.Linq;
using CyreTro.DB;
using CyreTro;

namespace CyreTro
{
    /// <summary>
    /// 程序缓存数据静态类
    /// </summary>
    public class DataBufferUtilities
    {
        /// <summary>
        /// 字典缓存
        /// </summary>
        private static DataSet _dictionary;

        /// <summary>
        /// 构建组缓存
        /// </summary>
        private static DataSet _composeGroup;

        /// <summary>
        /// 目录缓存
        /// </summary>
        private static DataSet _catalog;

        /// <summary>
        /// CodePolicy
        /// </summary>
        private static DataSet _codePolicy;

        /// <summary>
        /// 模板设备缓存
        /// </summary>
        private static DataSet _tempDevice;

        /// <summary>
        /// 目录组数据存储
        /// </summary>
        private static DataSet _catalogGroup;

        /// <summary>
        /// 占位符组
        /// </summary>
        private static DataSet _dymGroup;

        /// <summary>
        /// 当前可用的图纸
        /// </summary>
        private static DataSet _imageGroup;

        /// <summary>
        /// 加载字典缓存
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void LoadDictionary()
        {
            // The query runs only while the cache is null, so after one successful load every
            // later call returns at once without touching the database.
            if (_dictionary == null)
            {
                string sql = SqlHelper.con_getdatadictionary_all;
                _dictionary = AppInstance.localdb.Execute(sql);
                // A missing set, a set with no tables or a first table with no rows is put back to
                // null, so callers see the dictionary as unavailable and the next call retries the
                // query.
                if (_dictionary == null || _dictionary.Tables.Count == 0 || _dictionary.Tables[0].Rows.Count == 0)
                    _dictionary = null;
            }
        }

        /// <summary>
        /// 通过代号提取字典数据
        /// </summary>
        /// <param name="no">字典NO</param>
        /// <returns></returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static DataTable LoadDictionary(string no)
        {
            // Fills the cache on first use; if the load found no rows the field stays null and
            // this overload returns null.
            LoadDictionary();
            if (_dictionary == null)
                return null;
            // LIKE with a trailing % makes this a prefix match on DATADIC_NO: for no = "01" it
            // returns the rows numbered 01, 0102 and 010305 alike, so a class code also pulls in
            // every code that starts with it.
            DataRow[] dataRowArray = _dictionary.Tables[0].Select("DATADIC_NO LIKE '" + no + "%'");
            DataTable dataTable = null;
            // When nothing matches the result is null rather than an empty DataTable;
            // CopyToDataTable builds a new table with the dictionary's columns and copied values,
            // so changes to it don't alter the cached rows.
            if (dataRowArray != null && dataRowArray.Length != 0)
                dataTable = dataRowArray.CopyToDataTable<DataRow>();
            return dataTable;
        }

        /// <summary>
        /// 根据字典大类名和字典数据翻译为对应的值
        /// </summary>
        /// <param name="no">大类名称</param>
        /// <param name="value">字典数据</param>
        /// <returns></returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static string GetDictionaryPrefix(string no, string value)
        {
            LoadDictionary();
            if (_dictionary == null)
                return null;
            // The string form of the current language is used as a column name, so the dictionary
            // table needs one display column per language, such as ZH_CN.
            string language = Internationalize.Language().ToString();
            // Matches entries under the prefix whose display text in the current language equals
            // value; with language ZH_CN, no "01" and value "A" the filter reads DATADIC_NO LIKE
            // '01%' AND ZH_CN = 'A'.
            DataRow[] dataRowArray = _dictionary.Tables[0].Select("DATADIC_NO LIKE '" + no + "%' AND " + language + " = '" + value + "'");
            string result = null;
            if (dataRowArray != null && dataRowArray.Length != 0)
                result = dataRowArray[0]["CODE_PREFIX"].ToString();
            return result;
        }

        /// <summary>
        /// 通过字典大类名获取其前缀
        /// 注：字典名称应为唯一
        /// </summary>
        /// <param name="no">大类名称</param>
        /// <returns></returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static string GetDictionaryPrefix(string no)
        {
            LoadDictionary();
            if (_dictionary == null)
                return null;
            // Unlike the two-argument overload this is an exact DATADIC_NO match, so only the
            // entry for the class itself is read, not the codes beneath it.
            DataRow[] dataRowArray = _dictionary.Tables[0].Select("DATADIC_NO = '" + no + "'");
            string result = null;
            if (dataRowArray != null && dataRowArray.Length != 0)
                result = dataRowArray[0]["CODE_PREFIX"].ToString();
            return result;
        }

        /// <summary>
        /// 根据楼层显示名称获取楼层编码
        /// </summary>
        /// <param name="name">楼层显示名称</param>
        /// <returns></returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static string GetFloorNo(string name)
        {
            LoadDictionary();
            if (_dictionary == null)
                return null;
            // The name is compared against the ZH_CN column whatever the current language is, and
            // across all dictionary entries rather than one class, so the first entry with that
            // display text wins.
            DataRow[] dataRowArray = _dictionary.Tables[0].Select("ZH_CN = '" + name + "'");
            string result = null;
            if (dataRowArray != null && dataRowArray.Length != 0)
                result = dataRowArray[0]["DATADIC_NO"].ToString();
            return result;
        }

        /// <summary>
        /// 获取某个字典的排序值
        /// </summary>
        /// <param name="no"></param>
        /// <returns></returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static int GetDictionarySort(string no)
        {
            LoadDictionary();
            if (_dictionary == null)
                return 0;
            DataRow[] dataRowArray = _dictionary.Tables[0].Select("DATADIC_NO = '" + no + "'");
            int sort = 0;
            // Returns 0 both when the dictionary is unavailable and when no entry matches, so a
            // caller can't tell those cases from an entry whose ORDER_BY is 0; int.Parse throws if
            // ORDER_BY holds anything but an integer, including an empty value.
            if (dataRowArray != null && dataRowArray.Length != 0)
                sort = int.Parse(dataRowArray[0]["ORDER_BY"].ToString());
            return sort;
        }

        /// <summary>
        /// 获取字典中对应某个值的排序
        /// </summary>
        /// <param name="no">字典代号</param>
        /// <param name="value">字典值</param>
        /// <returns></returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static int GetDictionarySort(string no, string value)
        {
            LoadDictionary();
            if (_dictionary == null)
                return 0;
            string language = Internationalize.Language().ToString();
            // Same prefix-plus-language filter as the two-argument GetDictionaryPrefix, but the
            // first match's ORDER_BY is read instead of its prefix.
            DataRow[] dataRowArray = _dictionary.Tables[0].Select("DATADIC_NO LIKE '" + no + "%' AND " + language + " = '" + value + "'");
            int sort = 0;
            if (dataRowArray != null && dataRowArray.Length != 0)
                sort = int.Parse(dataRowArray[0]["ORDER_BY"].ToString());
            return sort;
        }

        /// <summary>
        /// 加载构建组数据缓存（DSBASE_COMPOSE_GROUP)
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static DataTable LoadComposeGroupData()
        {
            if (_composeGroup == null)
            {
                string sql = SqlHelper.con_getcomposegroup;
                _composeGroup = AppInstance.localdb.Execute(sql);
                // Same lazy rule as the dictionary: an empty first table counts as a failed load,
                // so null is returned and the query runs again on the next call.
                if (_composeGroup == null || _composeGroup.Tables.Count == 0 || _composeGroup.Tables[0].Rows.Count == 0)
                {
                    _composeGroup = null;
                    return null;
                }
            }
            // Returns the cached table itself, not a copy, so edits made by a caller change what
            // every later lookup sees.
            return _composeGroup.Tables[0];
        }

        /// <summary>
        /// 加载目录数据缓存(BASE_CATALOG)
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static DataTable LoadCatalogData()
        {
            if (_catalog == null)
            {
                string sql = SqlHelper.con_getcatalog;
                _catalog = AppInstance.localdb.Execute(sql);
                if (_catalog == null || _catalog.Tables.Count == 0 || _catalog.Tables[0].Rows.Count == 0)
                {
                    _catalog = null;
                    return null;
                }
            }
            return _catalog.Tables[0];
        }

        /// <summary>
        /// 根据目录编号获取ID
        /// </summary>
        /// <param name="no">目录编号</param>
        /// <returns></returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static string GetCatalogID(string no)
        {
            // Only the load side effect is used; the field is checked instead of the returned
            // table, which gives the same answer because the loader leaves _catalog null whenever
            // it returns null.
            LoadCatalogData();
            if (_catalog == null)
                return null;
            // Exact match on CATALOG_NO; if several rows share the number, the first row's
            // CATALOG_ID is returned.
            DataRow[] dataRowArray = _catalog.Tables[0].Select("CATALOG_NO = '" + no + "'");
            string result = null;
            if (dataRowArray != null && dataRowArray.Length != 0)
                result = dataRowArray[0]["CATALOG_ID"].ToString();
            return result;
        }

        /// <summary>
        /// 获取目录的编号前缀
        /// </summary>
        /// <param name="no">目录编号</param>
        /// <returns></returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static string GetCatalogCodePrefix(string no)
        {
            LoadCatalogData();
            if (_catalog == null)
                return null;
            // Reads CODE_PREFIX from the same catalog row that GetCatalogID would pick for this
            // number.
            DataRow[] dataRowArray = _catalog.Tables[0].Select("CATALOG_NO = '" + no + "'");
            string result = null;
            if (dataRowArray != null && dataRowArray.Length != 0)
                result = dataRowArray[0]["CODE_PREFIX"].ToString();
            return result;
        }

        /// <summary>
        /// 根据目录ID获取目录编号
        /// </summary>
        /// <param name="id">目录ID</param>
        /// <returns></returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static string GetCatalogNo(string id)
        {
            LoadCatalogData();
            if (_catalog == null)
                return null;
            // Reverse lookup of GetCatalogID: matches CATALOG_ID exactly and returns the first
            // matching row's CATALOG_NO.
            DataRow[] dataRowArray = _catalog.Tables[0].Select("CATALOG_ID = '" + id + "'");
            string result = null;
            if (dataRowArray != null && dataRowArray.Length != 0)
                result = dataRowArray[0]["CATALOG_NO"].ToString();
            return result;
        }

        /// <summary>
        /// 加载编码规则
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static DataTable LoadCodePolicy()
        {
            // Same load-once rule as the dictionary: a result with no rows leaves the cache null
            // and is queried again on the next call.
            if (_codePolicy == null)
            {
                string sql = SqlHelper.con_getcodeprolicy;
                _codePolicy = AppInstance.localdb.Execute(sql);
                if (_codePolicy == null || _codePolicy.Tables.Count == 0 || _codePolicy.Tables[0].Rows.Count == 0)
                {
                    _codePolicy = null;
                    return null;
                }
            }
            return _codePolicy.Tables[0];
        }

        /// <summary>
        /// 根据目录节点获取目录规则
        /// </summary>
        /// <param name="catalogNo">目录编号</param>
        /// <returns></returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static DataRow GetCodePolicyForCatalog(string catalogNo)
        {
            // Works on the table returned by the loader rather than the field; a null table means
            // the policies could not be loaded, and null is returned.
            DataTable dataTable = LoadCodePolicy();
            if (dataTable == null)
                return null;
            DataRow[] dataRowArray = dataTable.Select("CATALOG_NO = '" + catalogNo + "'");
            // A catalog with no policy of its own falls back to the policy numbered '001', so an
            // unknown catalog still gets that row when it exists.
            if (dataRowArray == null || dataRowArray.Length == 0)
                dataRowArray = dataTable.Select("CODEPOLICY_NO = '001'");
            // The first match is returned; if neither the catalog nor '001' matched, the array is
            // empty and indexing it throws IndexOutOfRangeException instead of returning null.
            return dataRowArray[0];
        }

        /// <summary>
        /// 通过编号获取规则
        /// </summary>
        /// <param name="no">编码规则编号</param>
        /// <returns></returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static DataRow GetCodePolicy(string no)
        {
            DataTable dataTable = LoadCodePolicy();
            if (dataTable == null)
                return null;
            // Same fallback as GetCodePolicyForCatalog: an unknown policy number yields the '001'
            // row, not null.
            DataRow[] dataRowArray = dataTable.Select("CODEPOLICY_NO = '" + no + "'");
            if (dataRowArray == null || dataRowArray.Length == 0)
                dataRowArray = dataTable.Select("CODEPOLICY_NO = '001'");
            return dataRowArray[0];
        }

        /// <summary>
        /// 根据编码规则编号获取当前语言下的显示名称
        /// </summary>
        /// <param name="codeNo">编码规则编号</param>
        /// <returns></returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static string GetCodePolicyName(string codeNo)
        {
            DataTable dataTable = LoadCodePolicy();
            if (dataTable == null)
                return null;
            DataRow[] dataRowArray = dataTable.Select("CODEPOLICY_NO = '" + codeNo + "'");
            string result = null;
            if (dataRowArray != null && dataRowArray.Length != 0)
                result = dataRowArray[0][Internationalize.Language().ToString()].ToString();
            return result;
        }

        /// <summary>
        /// 加载模板设备缓存
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static DataTable LoadTempDevice()
        {
            if (_tempDevice == null)
            {
                string sql = SqlHelper.con_gettempdevice;
                _tempDevice = AppInstance.localdb.Execute(sql);
                // Unlike the first four caches, a table with zero rows is kept, so an empty result
                // stays cached and the query is not run again.
                if (_tempDevice == null || _tempDevice.Tables.Count == 0)
                {
                    _tempDevice = null;
                    return null;
                }
            }
            return _tempDevice.Tables[0];
        }

        /// <summary>
        /// 加载目录组数据缓存
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static DataTable LoadCatalogGroup()
        {
            if (_catalogGroup == null)
            {
                string sql = SqlHelper.con_getcataloggroup;
                _catalogGroup = AppInstance.localdb.Execute(sql);
                // As with the template devices, only a missing set or one without tables resets
                // the cache; an empty table is kept.
                if (_catalogGroup == null || _catalogGroup.Tables.Count == 0)
                {
                    _catalogGroup = null;
                    return null;
                }
            }
            return _catalogGroup.Tables[0];
        }

        /// <summary>
        /// 加载占位符所有文档组
        /// </summary>
        /// <returns></returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static DataTable LoadDymData()
        {
            if (_dymGroup == null)
            {
                string sql = SqlHelper.con_getdymdata;
                _dymGroup = AppInstance.localdb.Execute(sql);
                // Same rule as the template device and catalog group caches: only a null result or
                // one without tables is retried on a later call.
                if (_dymGroup == null || _dymGroup.Tables.Count == 0)
                {
                    _dymGroup = null;
                    return null;
                }
            }
            return _dymGroup.Tables[0];
        }

        /// <summary>
        /// 获取可用图纸组
        /// </summary>
        /// <returns></returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static DataTable LoadImageGroup()
        {
            if (_imageGroup == null)
            {
                string sql = SqlHelper.con_drawingcurver_all;
                _imageGroup = AppInstance.localdb.Execute(sql);
                // Any result with at least one table is cached for the rest of the process, even
                // with no rows, and the same table is handed to every caller.
                if (_imageGroup == null || _imageGroup.Tables.Count == 0)
                {
                    _imageGroup = null;
                    return null;
                }
            }
            return _imageGroup.Tables[0];
        }
    }
}
