// Stand-in for the maker's common library: HTTP posting and multipart upload on HttpWebRequest.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Text;

namespace CZStudio.CommonLibrary.GeneralLibrary.Net
{
    /// <summary>Progress of an upload: bytes sent so far and in all.</summary>
    public delegate void UploadProcess(long sent, long total);

    /// <summary>One field of a multipart form: a text value, or a file name and its content.</summary>
    public class FormItemModel
    {
        public string Key { get; set; }

        public string Value { get; set; }

        public string FileName { get; set; }

        public Stream FileContent { get; set; }
    }

    /// <summary>The sign-on token sent in the header named TokenCodeName, and the system sign.</summary>
    public class SingleToken
    {
        public string TokenCodeName { get; set; }

        public string TokenCode { get; set; }

        public string SysTag { get; set; }
    }

    public class NetUtil
    {
        private const string SysSignHeader = "sys_sign_no";

        public event UploadProcess OnUploadProcess;

        /// <summary>True while a network interface, loopback counted, is usable.</summary>
        public static bool IsConnectInternet()
        {
            return NetworkInterface.GetAllNetworkInterfaces().Any(ni => ni.OperationalStatus == OperationalStatus.Up || ni.NetworkInterfaceType == NetworkInterfaceType.Loopback);
        }

        /// <summary>Sends the text and returns the reply's body; an error reply's body, or "" when there is none.</summary>
        public static string PostData(string url, string data, Encoding encoding, ref CookieContainer cookie, string contentType, string method, int timeOut, SingleToken token)
        {
            HttpWebRequest request = Create(url, cookie, timeOut, token);
            request.Method = method;
            request.ContentType = contentType;
            byte[] body = encoding.GetBytes(data ?? string.Empty);
            return Send(request, body, encoding, token, null);
        }

        /// <summary>Sends the items as multipart/form-data, raising OnUploadProcess as the body goes out.</summary>
        public string PostForm(string url, List<FormItemModel> items, CookieContainer cookie, Dictionary<string, string> headers, Encoding encoding, int timeOut, SingleToken token)
        {
            string boundary = "----" + Guid.NewGuid().ToString("N");
            MemoryStream body = new MemoryStream();
            foreach (FormItemModel item in items)
            {
                string head = "--" + boundary + "\r\nContent-Disposition: form-data; name=\"" + item.Key + "\"";
                head += item.FileContent == null ? "\r\n\r\n" : "; filename=\"" + item.FileName + "\"\r\nContent-Type: application/octet-stream\r\n\r\n";
                Write(body, encoding.GetBytes(head));
                if (item.FileContent == null)
                    Write(body, encoding.GetBytes(item.Value ?? string.Empty));
                else
                {
                    // From the start each time, so that a retry sends the same content.
                    if (item.FileContent.CanSeek) item.FileContent.Position = 0;
                    item.FileContent.CopyTo(body);
                }
                Write(body, encoding.GetBytes("\r\n"));
            }
            Write(body, encoding.GetBytes("--" + boundary + "--\r\n"));

            HttpWebRequest request = Create(url, cookie, timeOut, token);
            request.Method = "POST";
            request.ContentType = "multipart/form-data; boundary=" + boundary;
            if (headers != null)
                foreach (KeyValuePair<string, string> header in headers)
                    request.Headers[header.Key] = header.Value;
            return Send(request, body.ToArray(), encoding, token, OnUploadProcess);
        }

        private static void Write(Stream stream, byte[] bytes)
        {
            stream.Write(bytes, 0, bytes.Length);
        }

        private static HttpWebRequest Create(string url, CookieContainer cookie, int timeOut, SingleToken token)
        {
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
            request.CookieContainer = cookie;
            if (timeOut > 0) request.Timeout = timeOut;
            if (token != null && !string.IsNullOrEmpty(token.TokenCodeName) && !string.IsNullOrEmpty(token.TokenCode))
            {
                request.Headers[token.TokenCodeName] = token.TokenCode;
                request.Headers[SysSignHeader] = token.SysTag;
            }
            return request;
        }

        private static string Send(HttpWebRequest request, byte[] bytes, Encoding encoding, SingleToken token, UploadProcess progress)
        {
            HttpWebResponse response;
            try
            {
                request.ContentLength = bytes.Length;
                using (Stream stream = request.GetRequestStream())
                {
                    for (int sent = 0; sent < bytes.Length;)
                    {
                        int count = Math.Min(8192, bytes.Length - sent);
                        stream.Write(bytes, sent, count);
                        sent += count;
                        if (progress != null) progress(sent, bytes.Length);
                    }
                }
                response = (HttpWebResponse)request.GetResponse();
            }
            catch (WebException ex)
            {
                response = (HttpWebResponse)ex.Response;
                if (response == null) return string.Empty;
            }
            using (response)
            {
                if (token != null && !string.IsNullOrEmpty(token.TokenCodeName) && !string.IsNullOrEmpty(response.Headers[token.TokenCodeName]))
                {
                    token.TokenCode = response.Headers[token.TokenCodeName];
                    token.SysTag = response.Headers[SysSignHeader];
                }
                using (StreamReader reader = new StreamReader(response.GetResponseStream(), encoding))
                    return reader.ReadToEnd();
            }
        }
    }
}
