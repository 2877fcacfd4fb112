using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using CZStudio.CommonLibrary.GeneralLibrary.Net;
using Xunit;

namespace CyreTro.Tests
{
    [Collection("server")]
    public class HttpTests
    {
        public HttpTests()
        {
            TestEnv.Reset();
            AppInstance.Login_UserNo = ServerFixture.UserNo;
            AppInstance.Login_Password = ServerFixture.Password;
        }

        /// <summary>A session cookie the server never gave, so its first answer asks for a new sign-in.</summary>
        private static void StaleSession()
        {
            // The cookie is bound to the server's root URI, so it goes with every request to that
            // host.
            AppInstance.Cookie = new CookieContainer();
            AppInstance.Cookie.Add(new System.Uri("http://" + AppInstance.AppServer + "/"), new Cookie("SESSIONID", "stale", "/"));
        }

        private static FormItemModel File(string name, string text)
        {
            return new FormItemModel { Key = "file", FileName = name, FileContent = new MemoryStream(Encoding.UTF8.GetBytes(text)) };
        }

        [Fact]
        public void PostSignsInFirstWhenThereIsNoSession()
        {
            // With no cookie container yet, the post is expected to sign in first. Afterwards
            // exactly one cookie, the new session, is held.
            string reply = Utilities.PostData(AppInstance.UploadFileUrl, "a=1", true);
            Assert.Contains("\"status\":\"OK\"", reply);
            Assert.True(AppInstance.IsLogin);
            Assert.Equal(1, AppInstance.Cookie.Count);

            // With no content type the form type is sent, and the method asked for.
            var listener = new HttpListener();
            // Uses fixed loopback port 18081. The listener echoes the method and the content type
            // back, so the reply shows what PostData actually sent.
            listener.Prefixes.Add("http://127.0.0.1:18081/");
            listener.Start();
            // GetContext blocks, so the single request is served on a pool thread while PostData
            // waits on this thread.
            System.Threading.Tasks.Task.Run(() =>
            {
                HttpListenerContext context = listener.GetContext();
                byte[] body = Encoding.UTF8.GetBytes(context.Request.HttpMethod + " " + context.Request.ContentType);
                context.Response.OutputStream.Write(body, 0, body.Length);
                context.Response.Close();
            });
            // An empty content type and the method PUT are passed, and the echo shows the form
            // type substituted and PUT kept.
            Assert.Equal("PUT application/x-www-form-urlencoded", Utilities.PostData("http://127.0.0.1:18081/", "a=1", Encoding.UTF8, false, "", "PUT"));
            listener.Close();
        }

        [Fact]
        public void PostRetriesOnceAfterAnExpiredSession()
        {
            StaleSession();
            // The stale cookie makes the server ask for a sign-in. PostData is expected to sign in
            // and repeat the post once.
            string reply = Utilities.PostData(AppInstance.UploadFileUrl, "a=1", false);
            Assert.Contains("\"status\":\"OK\"", reply);
            Assert.True(AppInstance.IsLogin);

            // Without a session and with a wrong password, the sign-in's message is thrown.
            AppInstance.Cookie = null;
            // Clearing the cookies forces a fresh sign-in, which fails with the wrong password and
            // surfaces as an Exception that carries the server's message.
            AppInstance.Login_Password = "wrong";
            Assert.Equal("用户名或密码错误！", Assert.Throws<System.Exception>(() => Utilities.PostData(AppInstance.UploadFileUrl, "a=1", true)).Message);
        }

        [Fact]
        public void PostOneFormItem()
        {
            string reply = Utilities.PostData(AppInstance.UploadFileUrl, File("a.txt", "abc"), true);
            var result = Newtonsoft.Json.JsonConvert.DeserializeObject<WebAPIResult_UploadSingleFile>(reply);
            Assert.Equal("a.txt", result.entity.file_name);
            Assert.Equal(".txt", result.entity.file_ext);
            // "abc" is three UTF-8 bytes, so file_len is 3.
            Assert.Equal(3, result.entity.file_len);
        }

        [Fact]
        public void UploadReportsProgressAndRetriesToItsOwnUrl()
        {
            StaleSession();
            AppInstance.IsLogin = true;
            string uploadUrl = AppInstance.UploadFileUrl;
            // UploadFileUrl points at loopback port 1, where nothing is expected to listen, while
            // the real URL is passed in. Success therefore shows that the retry after the stale
            // session reuses the passed URL. The finally block restores the URL for later tests.
            AppInstance.UploadFileUrl = "http://127.0.0.1:1/file/v1/uploadFile";
            long last = 0, total = -1;
            string reply;
            try
            {
                // Sends two files and one plain field. The second file is 20000 ASCII bytes.
                reply = Utilities.UploadFile(uploadUrl, (sent, all) => { last = sent; total = all; }, new List<FormItemModel> { File("a.txt", "abc"), File("b.bin", new string('x', 20000)), new FormItemModel { Key = "note", Value = "n" } });
            }
            finally
            {
                AppInstance.UploadFileUrl = uploadUrl;
            }
            var result = Newtonsoft.Json.JsonConvert.DeserializeObject<WebAPIResult_UploadFile>(reply);
            Assert.Equal("OK", result.status);
            Assert.Equal(new[] { "a.txt", "b.bin" }, result.rows.ConvertAll(f => f.file_name));
            Assert.Equal(20000, result.rows[1].file_len);
            // total covers the whole multipart body, so it exceeds the 20000-byte file, and the
            // last progress call reports all of it sent.
            Assert.True(total > 20000);
            Assert.Equal(total, last);
        }
    }
}
