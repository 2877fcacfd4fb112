using System.Data;

namespace CyreTro
{
    /// <summary>
    /// WebAPI返回结果的模型
    /// </summary>
    public class WebResult
    {
        /// <summary>
        /// 返回状态(对应ApiCodeEnum)
        /// </summary>
        public string status { get; set; }

        /// <summary>
        /// 返回消息
        /// </summary>
        public string message { get; set; }
    }

    /// <summary>
    /// WebAPI返回结果的模型
    /// </summary>
    public class WebAPIResult_Table
    {
        /// <summary>
        /// 返回状态(对应ApiCodeEnum)
        /// </summary>
        public string status { get; set; }

        /// <summary>
        /// Set only when the reply carries table data. Unlike WebResult_Data, this class has no
        /// paging counts.
        /// </summary>
        public DataTable rows { get; set; }

        /// <summary>
        /// 返回消息
        /// </summary>
        public string message { get; set; }
    }

    /// <summary>
    /// WebAPI返回结果的模型
    /// </summary>
    public class WebAPIResult_Base
    {
        /// <summary>
        /// 返回状态(对应ApiCodeEnum)
        /// </summary>
        public string status { get; set; }

        /// <summary>
        /// 返回消息
        /// </summary>
        public string message { get; set; }
    }

    /// <summary>
    /// WebAPI返回结果的模型
    /// </summary>
    public class WebResult_Data : WebResult
    {
        /// <summary>
        /// The paging counts are plain ints, so a reply that omits them reads as zero, not null.
        /// </summary>
        public int total { get; set; }

        /// <summary>
        /// This is zero when not sent, so don't treat zero as a valid page without checking.
        /// </summary>
        public int page { get; set; }

        /// <summary>
        /// This is kept separate from total and page, and all three are read as the reply sends
        /// them.
        /// </summary>
        public int records { get; set; }

        /// <summary>
        /// 如果返回的是从DataSet中存储的DataTable等
        /// </summary>
        public DataTable rows { get; set; }
    }
}
