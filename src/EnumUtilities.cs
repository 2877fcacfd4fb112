/*
 * Maps enum member names to their DescriptionAttribute text by reflection, falling back to the
 * member name when no attribute is present. GetEnumDescription builds the name-to-text dictionary
 * that both lookup methods rebuild on every call, one searching by text and one by name.
 * GetEnumDescriptionList<T> produces the same pairs as a list for a generic type.
 */
using System.Reflection;
using System.ComponentModel;
using System.Collections.Generic;

namespace CyreTro
{

    /// <summary>
    /// 枚举操作
    /// </summary>
    public class EnumUtilities
    {
        /// <summary>
        /// 根据枚举描述得到枚举名称
        /// </summary>
        /// <param name="type">枚举类型</param>
        /// <param name="desp">枚举描述</param>
        public static string GetEnumStringForDescription(System.Type type, string desp)
        {
            Dictionary<string, string> dict = EnumUtilities.GetEnumDescription(type);
            string result = null;

            if ((dict == null) || (dict.Count == 0))
            {
                return result;
            }

            // This is a linear search by value. If several members share a description, the first
            // pair enumerated wins, and a null desp never matches, so the result stays null.
            foreach (KeyValuePair<string, string> pair in dict)
            {
                if (pair.Value.Equals(desp))
                {
                    result = pair.Key;
                    break;
                }
            }
            return result;
        }

        /// <summary>
        /// 得到名称为key的枚举描述
        /// </summary>
        /// <param name="type">枚举类型</param>
        /// <param name="key">枚举名称</param>
        public static string GetEnumDescriptionString(System.Type type, string key)
        {
            Dictionary<string, string> dict = EnumUtilities.GetEnumDescription(type);
            string result = null;

            if ((dict == null) || (dict.Count == 0))
            {
                return result;
            }

            // A key that is not a member name, or null, gives null.
            dict.TryGetValue(key ?? string.Empty, out result);
            return result;
        }

        /// <summary>
        /// 得到枚举表述列表key及values
        /// </summary>
        /// <param name="type">枚举类型</param>
        public static Dictionary<string, string> GetEnumDescription(System.Type type)
        {
            Dictionary<string, string> enumValues = new Dictionary<string, string>();

            // GetFields returns public fields. The IsEnum test below drops the enum's value__
            // instance field, whose type is the underlying integer, and keeps the static members.
            FieldInfo[] fields = type.GetFields();

            foreach (FieldInfo enumField in fields)
            {
                if (enumField.FieldType.IsEnum)
                {
                    object[] objs = enumField.GetCustomAttributes(typeof(DescriptionAttribute), false);

                    // For example, [Description("Light red")] Red gives Red → "Light red", while
                    // an unattributed Blue gives Blue → Blue.
                    string tag = objs.Length == 0 ? enumField.Name : ((DescriptionAttribute)objs[0]).Description;

                    enumValues.Add(enumField.Name, tag);
                }
            }

            return enumValues;
        }

        /// <summary>
        /// Gives the same name and description pairs as GetEnumDescription, but returned as a list
        /// in the order GetFields reports them.
        /// </summary>
        public static List<KeyValuePair<string, string>> GetEnumDescriptionList<T>()
        {
            List<KeyValuePair<string, string>> enumValues = new List<KeyValuePair<string, string>>();

            FieldInfo[] fields = typeof(T).GetFields();

            foreach (FieldInfo enumField in fields)
            {
                if (enumField.FieldType.IsEnum)
                {
                    object[] objs = enumField.GetCustomAttributes(typeof(DescriptionAttribute), false);

                    string tag = objs.Length == 0 ? enumField.Name : ((DescriptionAttribute)objs[0]).Description;
                    enumValues.Add(new KeyValuePair<string, string>(enumField.Name, tag));
                }
            }

            return enumValues;
        }
    }
}
