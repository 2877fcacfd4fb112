/*
 * Static helpers for the client, in four groups that share no state: local file and path access,
 * gzip compression, text clean-up, and calls to a remote server. The server calls keep their
 * session in the shared `AppInstance` members `Cookie`, `TokenCode` and `SysSignNo`, and send a
 * token built from those by `GetToken`. When a reply looks like a login page or an invalid-token
 * message, they log in again through `Login.LoginForRemote` and retry once. The dialog helpers
 * `MsgBox` and `SelectBox` show modal forms, and the file and upload helpers use `MsgBox` to
 * report errors.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Imaging;
using System.Net;
using System.Security.Cryptography;
using System.Collections.Generic;
using CZStudio.CommonLibrary.GeneralLibrary;
using CyreTro.Dialog;
using CZStudio.CommonLibrary.GeneralLibrary.Net;
using System.Text.RegularExpressions;
using System.Net.NetworkInformation;
using System.Runtime.InteropServices;
using System.Text;
using System.Reflection;
namespace CyreTro
{
    public class Utilities
    {
        /// <summary>
        /// Deletes the directory at `con_cadrootpath` recursively, with all its files and
        /// subfolders. Any exception gives false, including a missing directory, which
        /// `Directory.Delete` reports by throwing.
        /// </summary>
        public static bool ClearImgBuffer()
        {
            try
            {
                string path = Constant.con_cadrootpath;
                //删除所有的文件和子文件夹
                Directory.Delete(path, true);
                return true;

            }
            catch (Exception)
            {
                return false;
            }

        }
        /// <summary>
        /// 获取当前应用程序路径
        /// </summary>
        public static string GetCurrentPath()
        {
            // Locates the folder through the first module's full file name, which differs from
            // `GetDllPath` when the assembly runs from a shadow copy.
            Module m = Assembly.GetExecutingAssembly().GetModules()[0];
            string path = Path.GetDirectoryName(m.FullyQualifiedName);
            // Callers append file names directly, so the path always ends with a separator.
            if (!path.EndsWith(Path.DirectorySeparatorChar.ToString()))
            {
                path = path + Path.DirectorySeparatorChar;
            }
            return path;
        }

        /// <summary>
        /// 获取当前dll所在的目录
        /// </summary>
        public static string GetDllPath()
        {
            string path = Path.GetDirectoryName(new Uri(Assembly.GetExecutingAssembly().CodeBase).LocalPath);
            if (!path.EndsWith(Path.DirectorySeparatorChar.ToString()))
            {
                path = path + Path.DirectorySeparatorChar;
            }
            return path;

        }

        /// <summary>
        /// Replaces any existing file with the text, encoded with `Encoding.Default` (the system
        /// ANSI code page on .NET Framework). Null or empty data returns false and leaves an
        /// existing file untouched. Write errors are printed to the console and return false.
        /// </summary>
        public static bool WriteFile(string filePath, string data)
        {
            bool flag;
            if (data == null || data.Length == 0)
            {
                flag = false;
            }
            else
            {
                try
                {
                    // The existing file is deleted first, so when creation then fails the old
                    // content is already lost.
                    if (File.Exists(filePath))
                    {
                        File.Delete(filePath);
                    }
                    FileStream fileStream = File.Create(filePath);
                    try
                    {
                        byte[] bytes = Encoding.Default.GetBytes(data);
                        fileStream.Write(bytes, 0, bytes.Length);
                        fileStream.Close();
                    }
                    finally
                    {
                        if (fileStream != null)
                        {
                            fileStream.Dispose();
                        }
                    }
                    flag = true;
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.Message);
                    flag = false;
                }
            }
            return flag;
        }

        /// <summary>
        /// Returns the whole file as bytes, or shows the error in `MsgBox` and returns null.
        /// </summary>
        public static byte[] ReadFileBytes(string path)
        {
            byte[] result;
            try
            {
                // This constructor opens with read-write access, so a read-only file, or one
                // another process holds open, ends in the message box and null.
                FileStream fileStream = new FileStream(path, System.IO.FileMode.Open);
                try
                {
                    byte[] bytes = new byte[fileStream.Length];
                    fileStream.Read(bytes, 0, bytes.Length);
                    fileStream.Close();
                    result = bytes;
                }
                finally
                {
                    if (fileStream != null)
                    {
                        fileStream.Dispose();
                    }
                }
            }
            catch (Exception ex)
            {
                Utilities.MsgBox(ex.Message);
                result = null;
            }
            return result;
        }

        /// <summary>
        /// Exceptions from `File.ReadAllText` propagate to the caller, unlike in `ReadFileBytes`.
        /// </summary>
        public static string ReadFile(string path)
        {
            return File.ReadAllText(path);
        }

        /// <summary>
        /// Copies the file into memory and closes it before returning, so the caller gets a
        /// seekable stream and the file itself is not kept open. `FileShare.ReadWrite` lets it read
        /// files that other programs have open for writing. Open errors propagate.
        /// </summary>
        public static Stream ReadFileStream(string filePath)
        {
            FileStream fileStream = new FileStream(filePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
            byte[] bytes = new byte[fileStream.Length];
            fileStream.Read(bytes, 0, bytes.Length);
            fileStream.Close();
            return new MemoryStream(bytes);
        }

        /// <summary>
        /// Loads an image from a path relative to the DLL folder, returning null for a null or
        /// empty path or a missing file. `Image.FromFile` keeps the file locked until the returned
        /// image is disposed, which the caller must do.
        /// </summary>
        public static Image ReadImage(string path)
        {
            Image result;
            if (string.IsNullOrEmpty(path))
            {
                result = null;
            }
            else
            {
                string fullPath = GetDllPath() + path;
                if (File.Exists(fullPath))
                {
                    result = Image.FromFile(fullPath);
                }
                else
                {
                    result = null;
                }
            }
            return result;
        }

        public static string GetFileName(string path, bool isHaveExt)
        {
            string result;
            if (isHaveExt)
            {
                result = Path.GetFileName(path);
            }
            else
            {
                result = Path.GetFileNameWithoutExtension(path);
            }
            return result;
        }

        /// <summary>
        /// Gzip-compresses the bytes and returns them as Base64 text.
        /// </summary>
        public static string Compressed(byte[] bytes)
        {
            return Convert.ToBase64String(CompressedByte(bytes));
        }

        public static byte[] CompressedByte(byte[] bytes)
        {
            MemoryStream memoryStream = new MemoryStream();
            // `leaveOpen` is true so that `memoryStream` can still be read after the gzip stream
            // is disposed.
            GZipStream gzipStream = new GZipStream(memoryStream, CompressionMode.Compress, true);
            try
            {
                gzipStream.Write(bytes, 0, bytes.Length);
            }
            finally
            {
                if (gzipStream != null)
                {
                    gzipStream.Dispose();
                }
            }
            // This read comes after `Dispose` because the gzip stream writes its last block and
            // footer only when disposed; reading earlier would give incomplete data.
            byte[] result = memoryStream.ToArray();
            return result;
        }

        /// <summary>
        /// Expects a gzip stream such as `CompressedByte` produces and inflates it in 1024-byte
        /// chunks until `Read` returns 0. Invalid data throws `InvalidDataException` to the caller.
        /// </summary>
        public static byte[] UnCompressed(byte[] bytes)
        {
            MemoryStream memoryStream = new MemoryStream(bytes);
            GZipStream gzipStream = new GZipStream(memoryStream, CompressionMode.Decompress);
            MemoryStream outputStream = new MemoryStream();
            byte[] buffer = new byte[1024];
            for (; ; )
            {
                int count = gzipStream.Read(buffer, 0, buffer.Length);
                if (count <= 0)
                {
                    break;
                }
                outputStream.Write(buffer, 0, count);
            }
            gzipStream.Close();
            return outputStream.ToArray();
        }

        /// <summary>
        /// Starts the updater executable from the DLL folder without waiting for it, and does
        /// nothing when that file is absent. Start errors are only written to the console.
        /// </summary>
        public static void SoftUpdate(string cadVersion)
        {
            try
            {
                // GetDllPath already ends with a separator.
                string path = GetDllPath() + "Soltarel.SoftUpdate.exe";
                if (!File.Exists(path))
                {
                    return;
                }
                // The arguments are joined with single spaces, so a value containing a space would
                // reach the updater as two arguments.
                string args = string.Empty;
                // The updater receives user number, con_version and cadVersion. In single-login mode
                // the token code and system sign number are appended as well.
                if (!AppInstance.IsSingleLogin)
                    args = string.Format("{0} {1} {2}", AppInstance.Login_UserNo, Constant.con_version, cadVersion);
                else
                    args = string.Format("{0} {1} {2} {3} {4}", AppInstance.Login_UserNo, Constant.con_version, cadVersion, AppInstance.TokenCode, AppInstance.SysSignNo);
                System.Diagnostics.Process.Start(path, args);

            }
            catch (Exception err)
            {
                System.Console.WriteLine(err.Message);
            }
        }

        /// <summary>
        /// 解析BOM单的备注信息
        /// </summary>
        /// <param name="remark">备注字符</param>
        /// <returns>补充后的备注</returns>
        public static string ParseRemark(string remark)
        {
            string resultRemark = string.Empty;
            if (remark != null)
                remark = remark.Replace("\r\n", "\n").Replace("\n", "\r\n");
            // Splitting on '\n' leaves "\r" at the end of every row but the last, so only a last
            // row ending in "-" loses its dash here.
            string[] rows = (remark ?? string.Empty).Split('\n');
            foreach (string row in rows)
            {
                if (row.EndsWith("-"))
                    resultRemark = resultRemark + Utilities.FixedString(row.Substring(0, row.Length - 1)) + "\r\n";
                else
                    resultRemark = resultRemark + Utilities.FixedString(row) + "\r\n";
            }
            return Utilities.FixedString(resultRemark);
        }

        /// <summary>
        /// 修正串，去掉末尾的换行
        /// </summary>
        /// <param name="str">修正的字符串</param>
        /// <returns>修正后的字符串</returns>
        public static string FixedString(string str)
        {
            string returnStr;
            if (str != null && str.Length != 0)
            {
                while (str.EndsWith("\r\n"))
                {
                    str = str.Substring(0, str.Length - 2);
                }
                while (str.EndsWith("\n"))
                {
                    str = str.Substring(0, str.Length - 1);
                }
                while (str.EndsWith("\r"))
                {
                    str = str.Substring(0, str.Length - 1);
                }
                returnStr = str;
            }
            else
            {
                returnStr = string.Empty;
            }
            return returnStr;
        }

        /// <summary>
        /// 修正客户要求备注信息的内容
        /// </summary>
        /// <param name="str">客户要求备注信息</param>
        /// <returns>修正后的客户要求备注信息</returns>
        public static string FixedInternetRemark(bool isEnglish, string str)
        {
            string returnStr;
            if (str != null && str.Length != 0)
            {
                if (isEnglish)
                {
                    str = str.Replace("　", "");
                    str = str.Replace("。", ".");
                    // The ideographic enumeration comma becomes a backslash, not a comma.
                    str = str.Replace("、", "\\");
                    str = str.Replace("：", ":");
                    str = str.Replace("；", ";");
                    str = str.Replace("，", ",");
                    str = str.Replace("）", ")");
                    str = str.Replace("（", "(");
                    str = str.Replace("？", "?");
                    str = str.Replace("”", "\"");
                    str = str.Replace("“", "\"");
                    str = str.Replace("	", "");
                    // Example: "A&B" becomes "A and B".
                    str = str.Replace("&", " and ");
                }
                returnStr = str;
            }
            else
            {
                returnStr = string.Empty;
            }
            return returnStr;
        }

        /// <summary>
        /// Keeps only digits, dots and hyphens without checking the result is a valid number. For
        /// example, "12.5 kg" gives "12.5", "a-1b" gives "-1", and "v1.2.3" gives "1.2.3".
        /// </summary>
        public static string ToNumber(string str)
        {
            string result;
            if (str == null)
            {
                result = string.Empty;
            }
            else
            {
                result = Regex.Replace(str, "[^0-9\\.-]+", "");
            }
            return result;
        }

        /// <summary>
        /// Keeps only ASCII letters of either case, dots and hyphens; for example, "Ab1-c" gives
        /// "Ab-c".
        /// </summary>
        public static string ToChars(string str)
        {
            string result;
            if (str == null)
            {
                result = string.Empty;
            }
            else
            {
                result = Regex.Replace(str, "[^a-z\\.-]+", "", RegexOptions.IgnoreCase);
            }
            return result;
        }

        /// <summary>
        /// Shows a modal message dialog and disposes it once it closes; the call blocks until the
        /// user dismisses it.
        /// </summary>
        public static void MsgBox(string msg)
        {
            FrmDialog frmDialog = new FrmDialog("提示", msg);
            try
            {
                frmDialog.ShowDialog();
            }
            finally
            {
                if (frmDialog != null)
                {
                    frmDialog.Dispose();
                }
            }
        }

        /// <summary>
        /// Returns the button the user chose in the modal select dialog.
        /// </summary>
        public static DialogResult SelectBox(string msg)
        {
            FrmSelectDialog frmSelectDialog = new FrmSelectDialog("提示", msg);
            DialogResult result;
            try
            {
                result = frmSelectDialog.ShowDialog();
            }
            finally
            {
                if (frmSelectDialog != null)
                {
                    frmSelectDialog.Dispose();
                }
            }
            return result;
        }

        /// <summary>
        /// 获取不带格式的GUID序列
        /// </summary>
        public static string GuidString()
        {
            // The "N" format gives 32 hex digits with no hyphens or braces.
            string guid = Guid.NewGuid().ToString("N");
            return guid.ToUpper();
        }

        /// <summary>
        /// Multiplies (byte + 1) over the 16 GUID bytes, so a zero byte adds a factor of 1 and 255
        /// a factor of 256. In the default unchecked context the product wraps around in 64 bits.
        /// Subtracting the current ticks and formatting with "x" gives lower-case hex of up to 16
        /// digits, with a negative result shown as its two's-complement bits.
        /// </summary>
        public static string GuidTo16String()
        {
            long i = 1L;
            byte[] bytes = Guid.NewGuid().ToByteArray();
            for (int j = 0; j < bytes.Length; j++)
            {
                byte b = bytes[j];
                i *= b + 1;
            }
            return string.Format("{0:x}", i - DateTime.Now.Ticks);
        }

        public static void SetFocus(IntPtr handle)
        {
            API.SetFocus(handle);
        }

        public static string UrlEncode(string str)
        {
            StringBuilder stringBuilder = new StringBuilder();
            // Non-ASCII characters produce several bytes each; for example, "é" becomes "%c3%a9",
            // with lower-case hex digits.
            byte[] bytes = Encoding.UTF8.GetBytes(str);
            for (int i = 0; i < bytes.Length; i++)
            {
                byte b = bytes[i];
                // Every UTF-8 byte is percent-encoded as two digits, including letters and digits,
                // so "A" (0x41) becomes "%41" and a tab "%09".
                stringBuilder.Append("%" + b.ToString("x2"));
            }
            return stringBuilder.ToString();
        }

        /// <summary>
        /// 获取网卡信息
        /// </summary>
        public static NetworkInterface[] NetCardInfo()
        {
            return NetworkInterface.GetAllNetworkInterfaces();
        }

        /// <summary>
        /// `PhysicalAddress.ToString` gives upper-case hex with no separators. Interfaces with no
        /// address, such as loopback, and addresses starting with fourteen zeros are skipped. The
        /// list keeps enumeration order and is not de-duplicated.
        /// </summary>
        public static List<string> GetMacByNetworkInterface()
        {
            List<string> macs = new List<string>();

            NetworkInterface[] interfaces = NetworkInterface.GetAllNetworkInterfaces();
            string mac = string.Empty;
            foreach (NetworkInterface ni in interfaces)
            {
                mac = ni.GetPhysicalAddress().ToString();
                if (mac.Length == 0) continue;
                if (mac.StartsWith("00000000000000")) continue;
                macs.Add(mac);
            }
            return macs;
        }

        /// <summary>
        /// Builds a new token on each call from the current `AppInstance` values, so it must be
        /// called again after a re-login to pick up new values.
        /// </summary>
        public static SingleToken GetToken()
        {
            SingleToken singleToken = new SingleToken();
            singleToken.TokenCodeName = "auth_soltarel_tl";
            singleToken.TokenCode = AppInstance.TokenCode;
            singleToken.SysTag = AppInstance.SysSignNo;
            return singleToken;
        }

        /// <summary>
        /// Shortcut for a UTF-8, form-urlencoded POST through the full `PostData` overload below.
        /// </summary>
        public static string PostData(string url, string data, bool isNeedLogin, int timeOut = 0)
        {
            return PostData(url, data, Encoding.UTF8, isNeedLogin, "application/x-www-form-urlencoded", "POST", timeOut);
        }

        /// <summary>
        /// 访问服务器 返回网页值
        /// </summary>
        /// <param name="url">访问的网址</param>
        /// <param name="data">访问的参数数据</param>
        public static string PostData(string url, string data, Encoding encoding, bool isNeedLogin, string contentType = "application/x-www-form-urlencoded", string postMethod = "POST", int timeOut = 0)
        {
            // The shared cookie container is created on first use and then reused by every
            // request.
            if (AppInstance.Cookie == null)
            {
                AppInstance.Cookie = new CookieContainer();
            }
            // An empty cookie container counts as not logged in; single-login sessions skip this
            // and rely on the token alone.
            if (AppInstance.Cookie.Count == 0 && isNeedLogin && !AppInstance.IsSingleLogin)
            {
                string errCode = string.Empty;
                string errMsg = string.Empty;
                if (!Login.LoginForRemote(ref errCode, ref errMsg))
                {
                    throw new Exception(errMsg);
                }
            }
            SingleToken token = GetToken();
            string returnValue = string.Empty;
            if (string.IsNullOrEmpty(contentType))
                contentType = "application/x-www-form-urlencoded";
            // `AppInstance.Cookie` is passed by `ref`, so the call may replace the shared
            // container.
            returnValue = NetUtil.PostData(url, data, encoding, ref AppInstance.Cookie, contentType, postMethod, timeOut, token);
            if (string.IsNullOrEmpty(returnValue))
            {
                throw new Exception("请检查服务器是否正常！");
            }
            // Any reply containing "login", or the invalid-token text, is treated as an expired
            // session. The token values are cleared, the session is renewed with a fresh token,
            // and the request is sent once more. The second reply is not checked for these markers
            // again.
            if (returnValue.IndexOf("login") > -1 || returnValue.IndexOf("无效的口令") > -1)
            {
                AppInstance.TokenCode = null;
                AppInstance.SysSignNo = null;
                token.SysTag = null;
                token.TokenCode = null;
                string errCode = string.Empty;
                string errMsg = string.Empty;
                if (!Login.LoginForRemote(ref errCode, ref errMsg))
                {
                    throw new Exception(errMsg);
                }
                token = GetToken();
                returnValue = NetUtil.PostData(url, data, encoding, ref AppInstance.Cookie, contentType, postMethod, timeOut, token);
                if (string.IsNullOrEmpty(returnValue))
                {
                    throw new Exception("请检查服务器是否正常！");
                }
            }
            // In single-login mode with no stored token, the token values used for the request are
            // saved back into `AppInstance`.
            if (string.IsNullOrEmpty(AppInstance.TokenCode) && AppInstance.IsSingleLogin)
            {
                AppInstance.TokenCode = token.TokenCode;
                AppInstance.SysSignNo = token.SysTag;
            }
            return returnValue;
        }

        /// <summary>
        /// 访问服务器 上传文件
        /// </summary>
        /// <param name="url">访问的网址</param>
        /// <param name="data">上传流</param>
        public static string PostData(string url, FormItemModel data, bool isNeedLogin, int timeOut = 0)
        {
            string result;
            try
            {
                if (AppInstance.Cookie == null)
                {
                    AppInstance.Cookie = new CookieContainer();
                }
                if (AppInstance.Cookie.Count == 0 && isNeedLogin)
                {
                    string errCode = string.Empty;
                    string errMsg = string.Empty;
                    if (!Login.LoginForRemote(ref errCode, ref errMsg))
                    {
                        throw new Exception(errMsg);
                    }
                }
                SingleToken token = GetToken();
                NetUtil netUtil = new NetUtil();
                string reply = netUtil.PostForm(url, new List<FormItemModel>
                {
                    data
                }, AppInstance.Cookie, null, Encoding.UTF8, 1800000, token);
                if (string.IsNullOrEmpty(reply))
                {
                    throw new Exception("请检查服务器是否正常！");
                }
                if (reply.IndexOf("login") > -1 || reply.IndexOf("无效的口令") > -1)
                {
                    string errCode = string.Empty;
                    string errMsg = string.Empty;
                    if (!Login.LoginForRemote(ref errCode, ref errMsg))
                    {
                        throw new Exception(errMsg);
                    }
                    token = GetToken();
                    reply = netUtil.PostForm(url, new List<FormItemModel>
                    {
                        data
                    }, AppInstance.Cookie, null, Encoding.UTF8, 1800000, token);
                    if (string.IsNullOrEmpty(reply))
                    {
                        throw new Exception("请检查服务器是否正常！");
                    }
                }
                result = reply;
            }
            catch (Exception error)
            {
                Utilities.MsgBox(error.Message);
                result = null;
            }
            return result;
        }

        /// <summary>
        /// 上传文件
        /// </summary>
        public static string UploadFile(string url, UploadProcess up, List<FormItemModel> items)
        {
            NetUtil netUtil = new NetUtil();
            netUtil.OnUploadProcess += up;
            string errCode = string.Empty;
            string errMsg = string.Empty;

            if (!AppInstance.IsLogin && !Login.LoginForRemote(ref errCode, ref errMsg))
            {
                System.Windows.Forms.MessageBox.Show("远程登录失败！", "提示", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
            }

            SingleToken token = GetToken();
            string reply = netUtil.PostForm(url, items, AppInstance.Cookie, null, Encoding.UTF8, 1200000, token);
            if (reply == null || reply.IndexOf("login") > -1 || reply.IndexOf("无效的口令") > -1)
            {
                AppInstance.TokenCode = null;
                AppInstance.SysSignNo = null;
                token.SysTag = null;
                token.TokenCode = null;
                if (!Login.LoginForRemote(ref errCode, ref errMsg))
                    throw new Exception(errMsg);
                token = GetToken();
                reply = netUtil.PostForm(url, items, AppInstance.Cookie, null, Encoding.UTF8, 1200000, token);
                if (string.IsNullOrEmpty(reply)) throw new Exception("请检查服务器是否正常！");
            }
            if (string.IsNullOrEmpty(reply))
                return null;
            return reply;
        }

        /// <summary>
        /// 是否具有初次询价权限
        /// </summary>
        /// <returns>是否具有初次询价权限</returns>
        public static bool IsIniorPriceAuth()
        {
            // True only when `AppInstance` reports permission code "F0120".
            if (AppInstance.IsHavePermission("F0120"))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 是否销售权限
        /// </summary>
        /// <returns>是否销售权限</returns>
        public static bool IsSalePriceAuth()
        {
            // True only when `AppInstance` reports permission code "F0111".
            if (AppInstance.IsHavePermission("F0111"))
            {
                return true;
            }
            return false;
        }

    }
}
