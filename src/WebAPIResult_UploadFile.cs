/*
 * Holds a list of uploaded file records plus the inherited status and message.
 */
using System.Collections.Generic;

namespace CyreTro
{
    /// <summary>
    /// 接口返回的模型
    /// </summary>
    public class WebAPIResult_UploadFile : WebResult
    {
        public List<UploadFile> rows { get; set; }
    }
}
