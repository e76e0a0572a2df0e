/*
 * Error value passed to request error callbacks; the tracker logs its ToString text when a batch
 * upload fails.
 */
namespace GiftFireHoseNetwork
{
    /// <summary>
    /// 请求错误信息
    /// </summary>
    public struct NetworkError
    {
        
        /// <summary>
        /// This is the text the debug log prints, and state appears as its enum member name.
        /// </summary>
        public override string ToString()
        {
            return string.Format("Req State:{0}, Code:{1}, msg:{2}", state.ToString(), code, message);
        }

        /// <summary>
        /// 请求状态
        /// 这个字段主要是确定请求是否已经发出，这关系到客户端是否需要自行对请求作出处理
        /// </summary>
        public ErrorState state;

        /// <summary>
        /// 错误code
        /// 与 Request.SdkStatus 等效，优先使用
        /// </summary>
        public int code;

        /// <summary>
        /// 错误信息
        /// </summary>
        public string message;
    }
}
