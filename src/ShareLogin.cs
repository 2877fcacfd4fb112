/*
 * Saves the current login session to a file next to the DLL and loads it back into the shared
 * AppInstance state. WriteLoginInfo copies AppInstance's login fields into this object's
 * properties, turns them into JSON, DES-encrypts the text and compresses it before writing.
 * ReadLoginInfo undoes these steps in reverse order, fills a new ShareLogin from the JSON and
 * copies its values back into AppInstance. DeleteLoginInfo removes the file. The public properties
 * are the fields that get saved.
 */
using System;
using System.IO;
using CZStudio.CommonLibrary.DataBaseService;
using CZStudio.CommonLibrary.GeneralLibrary.Security;
using CZStudio.CommonLibrary.GeneralLibrary.Serializer;

namespace CyreTro
{
    public class ShareLogin
    {
        public string UserNo { get; set; }

        public string Password { get; set; }

        public emLoginMode LoginMode { get; set; }

        public emLanguage Language { get; set; }

        public string FunctionCode { get; set; }

        public string Roles { get; set; }

        public string TokenCode { get; set; }

        public string SysSignNo { get; set; }

        /// <summary>
        /// 获取loginfo文件路径
        /// </summary>
        /// <returns></returns>
        string GetLoginInfoFilePath()
        {
            string _path = Utilities.GetDllPath();
            // Adds the separator only when it is missing, so "C:\app" and "C:\app\" both give
            // "C:\app\temp.tmp".
            if (!_path.EndsWith(Path.DirectorySeparatorChar.ToString()))
            {
                _path = _path + Path.DirectorySeparatorChar;
            }

            _path = _path + "temp.tmp";
            return _path;
        }

        public bool IsHaveLoginInfo()
        {
            bool _ret = false;
            string _path = GetLoginInfoFilePath();
            if (string.IsNullOrEmpty(_path) || !File.Exists(_path))
            {
                _ret = false;
            }
            else
            {
                _ret = true;
            }

            return _ret;
        }

        public bool ReadLoginInfo()
        {
            bool _ret = false;
            // The file is read into a separate instance, so this object's own properties stay
            // unchanged; only AppInstance receives the loaded values.
            ShareLogin _appinfo = null;
            if (IsHaveLoginInfo())
            {
                string _filepath = GetLoginInfoFilePath();
                string _str = Utilities.ReadFile(_filepath);
                if (!string.IsNullOrEmpty(_filepath))
                {
                    // Decompress comes before decrypt because WriteLoginInfo encrypts first and
                    // compresses last; both methods must change together.
                    _str = ZipString.DecompressString(_str);
                    if (!string.IsNullOrEmpty(_str))
                    {
                        _str = NetDESHelper.ToDESDecrypt(_str, "CHANGEME");
                        if (!string.IsNullOrEmpty(_str))
                        {
                            _appinfo = (ShareLogin)JsonHelper.DeSerializeNotNull(_str, typeof(ShareLogin));
                            if (_appinfo != null)
                            {
                                // AppInstance is only changed once every stage has given a
                                // non-empty result. If any stage is empty, nothing is assigned and
                                // the method returns false.
                                AppInstance.Login_UserNo = _appinfo.UserNo;
                                AppInstance.Login_Password = _appinfo.Password;
                                AppInstance.Login_Mode = _appinfo.LoginMode;
                                AppInstance.Language = _appinfo.Language;
                                AppInstance.Function_Code = _appinfo.FunctionCode;
                                AppInstance.Roles = _appinfo.Roles;
                                AppInstance.TokenCode = _appinfo.TokenCode;
                                AppInstance.SysSignNo = _appinfo.SysSignNo;
                                // IsLogin is set here, so a successful read counts as being logged
                                // in without asking for credentials again.
                                AppInstance.IsLogin = true;
                                _ret = true;
                            }
                        }
                    }
                }
            }

            return _ret;
        }

        public bool WriteLoginInfo()
        {
            bool _ret = false;
            // The serializer reads this object's properties, so they must be filled from
            // AppInstance first.
            UserNo = AppInstance.Login_UserNo;
            Password = AppInstance.Login_Password;
            LoginMode = AppInstance.Login_Mode;
            Language = AppInstance.Language;
            FunctionCode = AppInstance.Function_Code;
            Roles = AppInstance.Roles;
            TokenCode = AppInstance.TokenCode;
            SysSignNo = AppInstance.SysSignNo;
            string _data = JsonHelper.SerializeNotNull(this);
            if (string.IsNullOrEmpty(_data))
            {
                _ret = false;
            }
            else
            {
                _data = NetDESHelper.ToDESEncrypt(_data, "CHANGEME");
                _data = ZipString.CompressString(_data);
                string _path = GetLoginInfoFilePath();
                // The return value is whatever Utilities.WriteFile reports.
                _ret = Utilities.WriteFile(_path, _data);
            }

            return _ret;
        }

        public void DeleteLoginInfo()
        {
            string _path = GetLoginInfoFilePath();
            // Nothing happens when the file does not exist.
            if (!string.IsNullOrEmpty(_path) && File.Exists(_path))
            {
                File.Delete(_path);
            }
        }
    }
}
