// Stand-in for BestHTTP's HTTPResponse (BestHTTP.HTTPResponse): the answer handed to a request's
// callback, read whole (status code, reason phrase, body as bytes and as UTF-8 text). The game disposes
// it with `using (response)`.
using System;
using System.Text;

namespace BestHTTP
{
    public class HTTPResponse : IDisposable
    {
        private string mText;

        internal HTTPResponse(int statusCode, string message, byte[] data)
        {
            StatusCode = statusCode;
            Message = message ?? "";
            Data = data ?? new byte[0];
        }

        public int StatusCode { get; private set; }

        public string Message { get; private set; }

        public byte[] Data { get; private set; }

        // 2xx.
        public bool IsSuccess
        {
            get { return StatusCode >= 200 && StatusCode < 300; }
        }

        public string DataAsText
        {
            get
            {
                if (mText == null)
                {
                    mText = Encoding.UTF8.GetString(Data);
                }
                return mText;
            }
        }

        public void Dispose()
        {
        }
    }
}
