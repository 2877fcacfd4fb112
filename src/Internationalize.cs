/*
 * Looks up localized text by adding "_" and a language name to a key. The resource manager is
 * created on the first lookup and reused after that. The parameterless overload takes the language
 * from AppInstance.Language. If a key has no resource, the suffixed key itself is returned.
 */
using System;
using System.Reflection;
using System.Resources;
using System.Text;
using System.Windows.Forms;

namespace CyreTro
{
	/// <summary>
	/// 对windows文本进行国际化替换与处理
	/// </summary>
	public class Internationalize
	{
		/// <summary>
		/// 根据程序设置获取语言版本
		/// </summary>
		/// <param name="txt">源</param>
		/// <returns></returns>
		public static string GetResourceString(string txt)
		{
			return GetResourceString(txt, Language());
		}

		/// <summary>
		/// This is left null until the first GetResourceString call creates it. Every later lookup
		/// shares the same instance.
		/// </summary>
		private static ResourceManager resourceManager = null;
		/// <summary>
		/// 获取指定语言版本资源内容
		/// </summary>
		/// <param name="txt">文本</param>
		/// <param name="lan">语言版本</param>
		/// <returns></returns>
		public static string GetResourceString(string txt, emLanguage lan)
		{
			if (null == resourceManager)
			{
				resourceManager = new ResourceManager("CyreTro.Properties.Resources", Assembly.GetExecutingAssembly());
			}
			// A key "Save" with language member X becomes "Save_X", so each language has its own
			// resource entry.
			txt = txt + "_" + lan.ToString();
			string result = resourceManager.GetString(txt);
			if (null == result)
			{
				// The fallback is the suffixed key, such as "Save_X", and not the original text.
				result = txt;
			}
			return result;
		}

		/// <summary>
		/// 获取当前语言
		/// </summary>
		/// <returns></returns>
		public static emLanguage Language()
		{
			// Enum.Parse throws ArgumentException if the text does not match an emLanguage member
			// name.
			return (emLanguage)Enum.Parse(typeof(emLanguage), AppInstance.Language.ToString());
		}
	}
}
