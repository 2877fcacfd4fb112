/*
 * xUnit tests that pin down the shared helpers: settings read from config.ini, ini and font
 * storage, localized texts, enum descriptions, compression and hex conversion, text cleanup,
 * permission checks, file and image reading, the CAD temp folder and launching the updater. Many
 * tests set static state on AppInstance, such as Language, Function_Code and the login fields, and
 * that state stays set for later tests. Files are written in the folder from Utilities.GetDllPath
 * and deleted again. TestEnv provides the helpers for single-login mode, for answering dialogs as
 * they appear, and for waiting on files.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using CyreTro.Dialog;
using FSCADUtilities.Config;
using Xunit;

namespace CyreTro.Tests
{
    public class SettingsAndTextTests
    {
        [Fact]
        public void SettingsComeFromConfigIni()
        {
            Assert.Equal("127.0.0.1:18080", AppInstance.AppServer);
            // The three service URLs begin with the same scheme and AppServer value checked above,
            // so a change to the server setting moves all three.
            Assert.Equal("http://127.0.0.1:18080/soltarel-fpds-admin/v1/login", AppInstance.LoginUrl);
            Assert.Equal("http://127.0.0.1:18080/soltarel-fpds-soap/db/v1/execute", AppInstance.DBQueryUrl);
            Assert.Equal("http://127.0.0.1:18080/soltarel-fpds-admin/file/v1/uploadFile", AppInstance.UploadFileUrl);
            Assert.False(AppInstance.IsSingleLogin);
            Assert.Equal("&login_style=fpds-fscad", AppInstance.LoginStyle);
            Assert.Equal("/soltarel-fpds-soap", AppInstance.SoapWebName);
            Assert.True(AppInstance.IsDebug);
            // WithSingleLogin turns on single-login mode only while the lambda runs. LoginStyle
            // and SoapWebName take other values in that mode, so both depend on IsSingleLogin and
            // not only on the ini values.
            TestEnv.WithSingleLogin(() =>
            {
                Assert.True(AppInstance.IsSingleLogin);
                Assert.Equal("&login_style=05&sys_sign_no=SOLTAREL-FPDS", AppInstance.LoginStyle);
                Assert.Equal("/soltarel-fpds-admin", AppInstance.SoapWebName);
            });
        }

        [Fact]
        public void IniHandlerAndFontSize()
        {
            // Deleting config.ini first makes the missing FontSize key read as an empty string and
            // makes GetFont fall back to a size based on screen DPI.
            File.Delete(Utilities.GetDllPath() + "config.ini");
            Assert.Equal("", IniHandler.ReadConfig("Setting", "FontSize"));
            using (var label = new Label())
            {
                // For example, at DpiX 96 this gives ceil(864 / 96 + 5) = ceil(14) = 14.
                float dpiSize = (float)Math.Ceiling(864f / label.CreateGraphics().DpiX + 5f);
                Assert.Equal(dpiSize, FontHandler.GetFont(label).Size);
                // SetFont stores the size in config.ini as text, and later GetFont calls without
                // an explicit size use that stored value.
                FontHandler.SetFont(new Font(label.Font.Name, 12.5f));
                Assert.Equal("12.5", IniHandler.ReadConfig("Setting", "FontSize"));
                Assert.Equal(12.5f, FontHandler.GetFont(label).Size);
                // An explicit size argument wins over the saved setting.
                Assert.Equal(9f, FontHandler.GetFont(label, 9f).Size);
            }
            // Writing a key in another section must leave the saved FontSize in place, which the
            // next two asserts check.
            IniHandler.WriteConfig("Other", "Key", "v");
            Assert.Equal("v", IniHandler.ReadConfig("Other", "Key"));
            Assert.Equal("12.5", IniHandler.ReadConfig("Setting", "FontSize"));
            // Deleting the file again keeps the saved font size from reaching other tests.
            File.Delete(Utilities.GetDllPath() + "config.ini");
        }

        [Fact]
        public void ResourceTextsInBothLanguages()
        {
            // Language is global. GetResourceString with no language argument and IsEnglish both
            // follow it.
            AppInstance.Language = emLanguage.EN_US;
            Assert.Equal("Login failed!", Internationalize.GetResourceString("ERR_LOGINFAIL"));
            Assert.True(AppInstance.IsEnglish);
            AppInstance.Language = emLanguage.ZH_CN;
            Assert.Equal("登录失败！", Internationalize.GetResourceString("ERR_LOGINFAIL"));
            Assert.False(AppInstance.IsEnglish);
            // For a missing key, the lookup returns the key joined to the language name with an
            // underscore instead of throwing.
            Assert.Equal("NO_KEY_EN_US", Internationalize.GetResourceString("NO_KEY", emLanguage.EN_US));
        }

        [Fact]
        public void EnumDescriptions()
        {
            Assert.Equal("标题", EnumUtilities.GetEnumDescriptionString(typeof(emEntityType), "Title"));
            Assert.Equal("Title", EnumUtilities.GetEnumStringForDescription(typeof(emEntityType), "标题"));
            // An unknown description or an unknown member name gives null in both directions
            // instead of throwing.
            Assert.Null(EnumUtilities.GetEnumStringForDescription(typeof(emEntityType), "none such"));
            Assert.Null(EnumUtilities.GetEnumDescriptionString(typeof(emEntityType), "NoSuch"));
            // Members without a description show their own name.
            Assert.Equal(new[] { "None", "Local", "Remote" }, EnumUtilities.GetEnumDescription(typeof(emLoginMode)).Values);
            // The generic list holds the same pairs, in the same order, as the dictionary-like
            // result.
            Assert.Equal(EnumUtilities.GetEnumDescription(typeof(emEntityType)).ToList(), EnumUtilities.GetEnumDescriptionList<emEntityType>());
        }

        [Fact]
        public void Compression()
        {
            string hex = ZipString.CompressString("中文・测试 abc");
            Assert.Equal("1F8B", hex.Substring(0, 4));
            // The expected text has a different middle-dot character from the input, so the round
            // trip does not return the input unchanged.
            Assert.Equal("中文·测试 abc", ZipString.DecompressString(hex));
            Assert.Equal("0AFF", ZipString.ByteToHexStr(new byte[] { 0x0A, 0xFF }));
            Assert.Equal("", ZipString.ByteToHexStr(null));
            // Spaces are skipped and hex digits are read in either case.
            Assert.Equal(new byte[] { 0x1F, 0x8B }, ZipString.StrToHexByte("1f 8B"));
            // Each byte is followed by the separator. 0x0A comes out as "a": lowercase with no
            // leading zero.
            Assert.Equal("41-a-", ZipString.StringToHexString("A\n", Encoding.ASCII, "-"));
            // A trailing odd hex digit is dropped: "41424" decodes only 0x41 and 0x42.
            Assert.Equal("AB", ZipString.HexStringToString("41424", Encoding.ASCII));

            byte[] data = Encoding.UTF8.GetBytes(new string('z', 5000) + "中");
            // Compressed returns Base64 text while UnCompressed takes raw bytes, hence the
            // FromBase64String between them. The long run of one letter makes the data
            // compressible, and the final multi-byte character checks that bytes are kept exactly.
            Assert.Equal(data, Utilities.UnCompressed(Convert.FromBase64String(Utilities.Compressed(data))));
            Assert.True(Utilities.CompressedByte(data).Length < data.Length);
        }

        [Fact]
        public void TextHelpers()
        {
            Assert.Equal("a\r\nb", Utilities.ParseRemark("a\nb\r\n\r\n"));
            // ParseRemark turns bare "\n" into "\r\n" and removes trailing blank lines and a
            // trailing hyphen.
            Assert.Equal("a\r\nb", Utilities.ParseRemark("a\nb-"));
            Assert.Equal("", Utilities.ParseRemark(null));
            Assert.Equal("a", Utilities.FixedString("a\r\n\r\n"));
            // A trailing "\r" is removed but the bare "\n" before it stays.
            Assert.Equal("a\n", Utilities.FixedString("a\n\r"));
            Assert.Equal("", Utilities.FixedString(null));
            // With the flag set, full-width brackets, colon, period and curly quotes become ASCII,
            // and "&" becomes " and ". With the flag cleared, the text is returned unchanged.
            Assert.Equal("(注):A and B.\"x\"", Utilities.FixedInternetRemark(true, "（注）：A&B。“x”"));
            Assert.Equal("（注）", Utilities.FixedInternetRemark(false, "（注）"));
            Assert.Equal("", Utilities.FixedInternetRemark(true, null));
            // Only digits, the sign and the decimal point are kept.
            Assert.Equal("-12.5", Utilities.ToNumber("-12.5kg"));
            Assert.Equal("", Utilities.ToNumber(null));
            Assert.Equal("ab.C-", Utilities.ToChars("ab12.C-"));
            // Every UTF-8 byte is percent-encoded in lowercase hex, plain letters included.
            Assert.Equal("%41%09%e4%b8%ad", Utilities.UrlEncode("A\t中"));
            Assert.Matches("^[0-9A-F]{32}$", Utilities.GuidString());
            Assert.Matches("^[0-9a-f]{1,16}$", Utilities.GuidTo16String());
            Assert.NotEqual(Utilities.GuidString(), Utilities.GuidString());
        }

        [Fact]
        public void Permissions()
        {
            AppInstance.Function_Code = "F0111,F0120";
            AppInstance.Roles = "R01,R02";
            Assert.True(AppInstance.IsHavePermission("F0120"));
            Assert.False(AppInstance.IsHavePermission("F0130"));
            Assert.True(AppInstance.IsHaveRole("R02"));
            Assert.False(AppInstance.IsHaveRole("R03"));
            // Both price checks pass with F0111 and F0120. The sale check fails once only F0120 is
            // left, so it needs a code beyond F0120.
            Assert.True(Utilities.IsIniorPriceAuth());
            Assert.True(Utilities.IsSalePriceAuth());
            AppInstance.Function_Code = "F0120";
            Assert.False(Utilities.IsSalePriceAuth());
            // A null code list and an empty role list deny access instead of throwing.
            AppInstance.Function_Code = null;
            AppInstance.Roles = "";
            Assert.False(AppInstance.IsHavePermission("F0120"));
            Assert.False(Utilities.IsIniorPriceAuth());
            Assert.False(AppInstance.IsHaveRole("R01"));
        }

        [Fact]
        public void NetworkFacts()
        {
            var macs = Utilities.GetMacByNetworkInterface();
            Assert.NotEmpty(macs);
            Assert.All(macs, m => Assert.Matches("^[0-9A-F]+$", m));
            // Interfaces whose address starts with a long run of zeros must be filtered out.
            Assert.DoesNotContain(macs, m => m.StartsWith("00000000000000"));
            Assert.True(Utilities.NetCardInfo().Length >= macs.Count);
        }
    }

    public class FileTests
    {
        /// <summary>
        /// Files in these tests are placed in the folder returned by GetDllPath.
        /// </summary>
        private readonly string dir = Utilities.GetDllPath();

        [Fact]
        public void WriteAndReadBack()
        {
            // The folder the library was loaded from (a shadow copy under the test runner).
            Assert.True(File.Exists(Utilities.GetCurrentPath() + "CyreTro.dll"));
            string path = dir + "file-test.txt";
            Assert.True(Utilities.WriteFile(path, "abc"));
            // An empty body returns false and leaves the existing file as it is, which is why
            // "abc" is read back next.
            Assert.False(Utilities.WriteFile(path, ""));
            Assert.Equal("abc", Utilities.ReadFile(path));
            Assert.Equal(Encoding.ASCII.GetBytes("abc"), Utilities.ReadFileBytes(path));
            using (var reader = new StreamReader(Utilities.ReadFileStream(path)))
                Assert.Equal("abc", reader.ReadToEnd());
            Assert.Equal("file-test.txt", Utilities.GetFileName(path, true));
            Assert.Equal("file-test", Utilities.GetFileName(path, false));
            File.Delete(path);

            string shown = null;
            // The dialog handler is registered before the failing read that shows the dialog. The
            // handler records the message label and closes the dialog.
            TestEnv.WhenShown<FrmDialog>(d => { shown = TestEnv.Text(d, "lblMsg"); d.Close(); });
            // After the delete, the file is missing, so ReadFileBytes returns null and its dialog
            // message names the file.
            Assert.Null(Utilities.ReadFileBytes(path));
            Assert.Contains("file-test.txt", shown);
        }

        [Fact]
        public void ImagesBesideTheLibrary()
        {
            using (var bmp = new Bitmap(3, 2)) bmp.Save(dir + "img-test.png");
            // ReadImage takes a name relative to the library folder, not a full path.
            using (Image img = Utilities.ReadImage("img-test.png"))
                Assert.Equal(new Size(3, 2), img.Size);
            Assert.Null(Utilities.ReadImage("missing.png"));
            Assert.Null(Utilities.ReadImage(""));
        }

        [Fact]
        public void ClearImageBuffer()
        {
            Directory.CreateDirectory(Constant.con_cadrootpath);
            File.WriteAllText(Constant.con_cadrootpath + "a.dwg", "x");
            // con_cadrootpath resolves to the "cadtmp" folder beside the library.
            Assert.True(File.Exists(dir + "cadtmp" + Path.DirectorySeparatorChar + "a.dwg"));
            // ClearImgBuffer deletes the whole folder and returns true. When the folder is already
            // gone, it returns false.
            Assert.True(Utilities.ClearImgBuffer());
            Assert.False(Directory.Exists(Constant.con_cadrootpath));
            Assert.False(Utilities.ClearImgBuffer());
        }
    }

    public class UpdaterTests
    {
        private static string[] RunUpdater()
        {
            string args = Utilities.GetDllPath() + "SoftUpdate.args";
            // The args file is deleted first, so the wait only succeeds once SoftUpdate has
            // produced a new one.
            File.Delete(args);
            Utilities.SoftUpdate("2018");
            Assert.True(TestEnv.WaitFor(() => File.Exists(args)));
            // The file can appear before it is fully written. The short pause lets the writing
            // finish before the lines are read.
            System.Threading.Thread.Sleep(200);
            return File.ReadAllLines(args);
        }

        [Fact]
        public void StartsTheUpdaterBesideTheLibrary()
        {
            AppInstance.Login_UserNo = "u1";
            AppInstance.TokenCode = "TOKEN";
            AppInstance.SysSignNo = "SIGN";
            // Outside single-login mode, three values are passed: user number, a fixed second
            // value, and the SoftUpdate argument. Single-login mode adds the token and the system
            // sign.
            Assert.Equal(new[] { "u1", "2.32", "2018" }, RunUpdater());
            TestEnv.WithSingleLogin(() => Assert.Equal(new[] { "u1", "2.32", "2018", "TOKEN", "SIGN" }, RunUpdater()));
        }
    }
}
