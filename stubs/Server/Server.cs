// Stand-in for the maker's web server: sign-in, SQL on its own SQLite file, usage log and upload,
// on HttpListener. It listens only on the prefix it is given (127.0.0.1 in Config.ini).
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Data;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Web;
using CZStudio.CommonLibrary.GeneralLibrary.Security;
using Mono.Data.Sqlite;
using Newtonsoft.Json;

namespace StandInServer
{
    public class Server
    {
        private const string SessionCookie = "SESSIONID";
        private const string TokenHeader = "auth_soltarel_tl";
        private const string SysSignHeader = "sys_sign_no";

        private readonly HttpListener listener = new HttpListener();
        private readonly string dbPath;
        private readonly string uploadDir;
        private readonly HashSet<string> sessions = new HashSet<string>();
        private readonly object dbLock = new object();

        /// <summary>Usage: Server.exe http://127.0.0.1:18080/ server.db</summary>
        public static void Main(string[] args)
        {
            if (args.Length != 2)
            {
                Console.Error.WriteLine("usage: Server.exe <prefix, e.g. http://127.0.0.1:18080/> <sqlite file>");
                Environment.Exit(2);
            }
            new Server(args[0], args[1]).Start();
            Console.WriteLine("listening on " + args[0]);
            Thread.Sleep(Timeout.Infinite);
        }

        public Server(string prefix, string dbPath)
        {
            this.dbPath = Path.GetFullPath(dbPath);
            uploadDir = Path.Combine(Path.GetDirectoryName(this.dbPath), "uploads");
            listener.Prefixes.Add(prefix);
            Execute("CREATE TABLE IF NOT EXISTS users (user_id TEXT PRIMARY KEY, user_no TEXT UNIQUE, user_name TEXT, password TEXT, function_codes TEXT, role_nos TEXT)", null);
            Execute("CREATE TABLE IF NOT EXISTS cad_log (log_id TEXT, user_id TEXT, user_no TEXT, user_name TEXT, log_time TEXT, sys_name TEXT, content TEXT)", null);
        }

        public void Start()
        {
            listener.Start();
            new Thread(() =>
            {
                while (listener.IsListening)
                {
                    HttpListenerContext context;
                    try { context = listener.GetContext(); }
                    catch (Exception) { return; }
                    ThreadPool.QueueUserWorkItem(_ => Handle(context));
                }
            }) { IsBackground = true }.Start();
        }

        public void Stop()
        {
            listener.Close();
        }

        private void Handle(HttpListenerContext context)
        {
            object answer;
            try
            {
                string path = context.Request.Url.AbsolutePath;
                if (path.EndsWith("/v1/login")) answer = SignIn(context);
                else if (path.EndsWith("/db/v1/execute")) answer = ExecuteSql(ReadForm(context.Request));
                else if (path.EndsWith("/file/v1/uploadFile")) answer = Upload(context);
                else answer = Fail("404", "no such route: " + path);
            }
            catch (Exception ex)
            {
                answer = Fail("500", ex.Message);
            }
            byte[] body = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(answer));
            context.Response.ContentType = "application/json; charset=utf-8";
            context.Response.ContentLength64 = body.Length;
            context.Response.OutputStream.Write(body, 0, body.Length);
            context.Response.Close();
        }

        private static object Fail(string status, string message)
        {
            return new { status, message };
        }

        private static NameValueCollection ReadForm(HttpListenerRequest request)
        {
            using (StreamReader reader = new StreamReader(request.InputStream, Encoding.UTF8))
                return HttpUtility.ParseQueryString(reader.ReadToEnd(), Encoding.UTF8);
        }

        private object SignIn(HttpListenerContext context)
        {
            NameValueCollection form = ReadForm(context.Request);
            DataTable users = Query("SELECT * FROM users WHERE user_no = @p0 AND upper(password) = upper(@p1)", form["user_no"], form["password"]);
            if (users.Rows.Count == 0)
                return Fail("FAIL", "用户名或密码错误！");

            DataRow user = users.Rows[0];
            string session = Guid.NewGuid().ToString("N");
            lock (sessions) sessions.Add(session);
            context.Response.SetCookie(new Cookie(SessionCookie, session, "/"));
            var roles = Split(user["role_nos"]).Select(r => new { role_no = r, zh_cn = r }).ToList();
            var functions = Split(user["function_codes"]).Select(f => new { function_no = f, zh_cn = f }).ToList();
            if (form["login_style"] != "05")
                return new { status = "OK", message = "OK", entity = new { user_id = user["user_id"], user_no = user["user_no"], user_name = user["user_name"], roleList = roles, menuFunctionListCode = functions } };

            string sysSign = form["sys_sign_no"] ?? string.Empty;
            context.Response.Headers[TokenHeader] = session;
            context.Response.Headers[SysSignHeader] = sysSign;
            return new
            {
                status = "OK",
                message = "OK",
                entity = new
                {
                    auth_soltarel_tl = session,
                    sys_sign_no = sysSign,
                    user = new { user_id = user["user_id"], user_no = user["user_no"], user_name = user["user_name"] },
                    roleList = roles,
                    menuFunctionListCode = functions
                }
            };
        }

        private static string[] Split(object value)
        {
            return Convert.ToString(value).Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
        }

        private object ExecuteSql(NameValueCollection form)
        {
            List<string> sqlList = JsonConvert.DeserializeObject<List<string>>(form["sqlList"]);
            bool query = form["executeType"] == "query";
            DataTable rows = null;
            foreach (string encrypted in sqlList)
            {
                string sql = NetDESHelper.ToDESDecrypt(encrypted, "<DESKEY>");
                if (query) rows = Query(sql);
                else Execute(sql, null);
            }
            if (query) return new { status = "OK", rows };
            return new { status = "OK" };
        }

        private object Upload(HttpListenerContext context)
        {
            HttpListenerRequest request = context.Request;
            Cookie cookie = request.Cookies[SessionCookie];
            bool known;
            lock (sessions) known = (cookie != null && sessions.Contains(cookie.Value)) || sessions.Contains(request.Headers[TokenHeader] ?? string.Empty);
            if (!known)
                return Fail("401", "session expired, please login again");

            var files = new List<object>();
            string type = request.ContentType ?? string.Empty;
            int at = type.IndexOf("boundary=");
            MemoryStream body = new MemoryStream();
            request.InputStream.CopyTo(body);
            if (at >= 0)
            {
                Directory.CreateDirectory(uploadDir);
                foreach (KeyValuePair<string, byte[]> part in FileParts(body.ToArray(), type.Substring(at + 9).Trim('"')))
                {
                    string id = Guid.NewGuid().ToString("N");
                    File.WriteAllBytes(Path.Combine(uploadDir, id + "_" + Path.GetFileName(part.Key)), part.Value);
                    files.Add(new { file_id = id, file_name = Path.GetFileName(part.Key), file_ext = Path.GetExtension(part.Key), file_len = part.Value.LongLength });
                }
            }
            return new { status = "OK", message = "OK", entity = files.FirstOrDefault(), rows = files };
        }

        /// <summary>The file parts of a multipart body: file name and content.</summary>
        private static IEnumerable<KeyValuePair<string, byte[]>> FileParts(byte[] body, string boundary)
        {
            byte[] delimiter = Encoding.ASCII.GetBytes("\r\n--" + boundary);
            byte[] text = new byte[body.Length + 2];
            text[0] = (byte)'\r';
            text[1] = (byte)'\n';
            Array.Copy(body, 0, text, 2, body.Length);
            int start = IndexOf(text, delimiter, 0);
            while (start >= 0)
            {
                int partStart = start + delimiter.Length + 2;
                int next = IndexOf(text, delimiter, partStart);
                if (next < 0) yield break;
                int headEnd = IndexOf(text, Encoding.ASCII.GetBytes("\r\n\r\n"), partStart);
                string head = Encoding.UTF8.GetString(text, partStart, headEnd - partStart);
                int name = head.IndexOf("filename=\"");
                if (name >= 0)
                {
                    string fileName = head.Substring(name + 10, head.IndexOf('"', name + 10) - name - 10);
                    byte[] content = new byte[next - headEnd - 4];
                    Array.Copy(text, headEnd + 4, content, 0, content.Length);
                    yield return new KeyValuePair<string, byte[]>(fileName, content);
                }
                start = next;
            }
        }

        private static int IndexOf(byte[] data, byte[] pattern, int from)
        {
            for (int i = from; i <= data.Length - pattern.Length; i++)
            {
                int j = 0;
                while (j < pattern.Length && data[i + j] == pattern[j]) j++;
                if (j == pattern.Length) return i;
            }
            return -1;
        }

        private DataTable Query(string sql, params object[] values)
        {
            DataTable table = new DataTable();
            Execute(sql, command => new SqliteDataAdapter(command).Fill(table), values);
            return table;
        }

        private void Execute(string sql, Action<SqliteCommand> run, params object[] values)
        {
            lock (dbLock)
            {
                using (SqliteConnection connection = new SqliteConnection("Data Source=" + dbPath + ";Version=3"))
                using (SqliteCommand command = new SqliteCommand(sql, connection))
                {
                    connection.Open();
                    for (int i = 0; i < values.Length; i++)
                        command.Parameters.AddWithValue("@p" + i, values[i]);
                    if (run != null) run(command);
                    else command.ExecuteNonQuery();
                }
            }
        }
    }
}
