/*
 * Defines one uploaded file's record, and a result that carries a single such record with the
 * inherited status and message.
 */
namespace CyreTro
{
    /// <summary>
    /// 接口返回的模型
    /// </summary>
    public class WebAPIResult_UploadSingleFile : WebResult
    {
        public UploadFile entity { get; set; }
    }

    /// <summary>
    /// 上传的文件
    /// </summary>
    public class UploadFile
    {
        public string file_id { get; set; }

        public string file_name { get; set; }

        public string file_ext { get; set; }

        /// <summary>
        /// Typed as long, so lengths beyond the int range still fit.
        /// </summary>
        public long file_len { get; set; }
    }
}
