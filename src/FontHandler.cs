/*
 * Builds fonts that copy a control's font face, style, unit and GDI settings at a new size, and
 * saves the chosen size under FontSize in the Setting section of the config. The one-argument
 * GetFont reads that saved size back and falls back to a DPI-based size when none is stored.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using FSCADUtilities.Config;

namespace CyreTro
{
	public class FontHandler
	{
		/// <summary>
		/// 设置字体样式
		/// </summary>
		/// <param name="ctrl"></param>
		public static Font GetFont(Control ctrl)
		{
			string size = IniHandler.ReadConfig("Setting", "FontSize");
			// With no saved size, the size comes from screen DPI and is rounded up. At 96 DPI,
			// 864/96 + 5 = 14. At 120 DPI, 7.2 + 5 = 12.2, which becomes 13.
			if (string.IsNullOrEmpty(size)) { using (Graphics g = ctrl.CreateGraphics()) { size = Math.Ceiling(864f / g.DpiX + 5f).ToString(); } }
			// float.Parse throws FormatException if the stored text is not a number.
			return new Font(ctrl.Font.Name, float.Parse(size), ctrl.Font.Style, ctrl.Font.Unit, ctrl.Font.GdiCharSet, ctrl.Font.GdiVerticalFont);
		}

		/// <summary>
		/// 设置字体样式
		/// </summary>
		/// <param name="ctrl"></param>
		/// <param name="size">字体大小</param>
		/// <returns></returns>
		public static Font GetFont(Control ctrl, float size)
		{
			return new Font(ctrl.Font.Name, size, ctrl.Font.Style, ctrl.Font.Unit, ctrl.Font.GdiCharSet, ctrl.Font.GdiVerticalFont);
		}

		/// <summary>
		/// 保存字体设置
		/// </summary>
		/// <param name="font"></param>
		public static void SetFont(Font font)
		{
			// This writes the value that GetFont(Control) later reads back.
			IniHandler.WriteConfig("Setting", "FontSize", font.Size.ToString());
		}
	}
}
