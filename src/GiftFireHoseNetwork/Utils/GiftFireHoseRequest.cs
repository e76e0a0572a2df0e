/*
 * One call to the tracker. API holds the endpoint (TOperation) and the body (TInput) to fill in;
 * Request sends the body as JSON (LitJson) over BestHTTP to the current domain followed by the
 * operation's route, with the operation's method. A 2xx answer is read into TOutput and handed to the
 * success callback (an empty answer gives default(TOutput)); anything else reaches the error
 * callback as a NetworkError, which the tracker logs before it queues the batch again: a request
 * that got no answer as Error with the request's state, an HTTP error status or an answer that can't
 * be read as Unknown with its status as code. Both callbacks run later, on the main thread inside the
 * frame loop, never during Request.
 */
using System;
using System.Text;
using BestHTTP;
using LitJson;

namespace GiftFireHoseNetwork.Utils
{
    public delegate void RequestSuccess<T>(T output);

    /// <summary>
    /// 接口描述和请求数据
    /// </summary>
    public class GiftFireHoseAPI<TOperation, TInput>
        where TOperation : GiftFireHoseAPIOperation, new()
        where TInput : GiftFireHoseAPIInput, new()
    {
        public TOperation operation = new TOperation();
        public TInput input = new TInput();
    }

    public class GiftFireHoseRequest<TOperation, TInput, TOutput>
        where TOperation : GiftFireHoseAPIOperation, new()
        where TInput : GiftFireHoseAPIInput, new()
    {
        private GiftFireHoseAPI<TOperation, TInput> api = new GiftFireHoseAPI<TOperation, TInput>();

        public GiftFireHoseAPI<TOperation, TInput> API
        {
            get { return api; }
        }

        public void Request(RequestSuccess<TOutput> onSuccess, Action<NetworkError> onError)
        {
            // A text that is no address at all throws UriFormatException here, before anything is
            // sent; one the network can't reach ends in the error callback.
            Uri uri = new Uri(GiftFireHoseAPIBaseHelper.gift_fire_hose_domain + api.operation.route);

            bool isGet = api.operation.method == GiftFireHoseConst.GET;
            HTTPRequest request = new HTTPRequest(uri, isGet ? HTTPMethods.Get : HTTPMethods.Post, (req, resp) =>
            {
                HandleResponse(req, resp, onSuccess, onError);
            });
            if (!isGet)
            {
                string body = JsonMapper.ToJson(api.input);
                request.AddHeader("Content-Type", "application/json");
                request.RawData = Encoding.UTF8.GetBytes(body);
                GiftFireHoseLogger.log("GiftFireHose " + api.operation.method + " " + uri + " " + body);
            }
            else
            {
                GiftFireHoseLogger.log("GiftFireHose " + api.operation.method + " " + uri);
            }
            request.Send();
        }

        private void HandleResponse(HTTPRequest request, HTTPResponse response, RequestSuccess<TOutput> onSuccess, Action<NetworkError> onError)
        {
            using (response)
            {
                NetworkError error = new NetworkError();
                switch (request.State)
                {
                    case HTTPRequestStates.Finished:
                        if (response.IsSuccess)
                        {
                            TOutput output;
                            try
                            {
                                string text = response.DataAsText;
                                output = string.IsNullOrEmpty(text) ? default(TOutput) : JsonMapper.ToObject<TOutput>(text);
                            }
                            catch (Exception e)
                            {
                                error.state = ErrorState.Unknown;
                                error.code = response.StatusCode;
                                error.message = "Unreadable answer: " + e.Message;
                                break;
                            }
                            GiftFireHoseLogger.log("GiftFireHose answer " + response.DataAsText);
                            if (onSuccess != null)
                            {
                                onSuccess(output);
                            }
                            return;
                        }
                        error.state = ErrorState.Unknown;
                        error.code = response.StatusCode;
                        error.message = response.Message + " " + response.DataAsText;
                        break;
                    default:
                        error.state = ErrorState.Error;
                        error.message = request.State + " " + (request.Exception != null ? request.Exception.Message : "No Exception");
                        break;
                }
                if (onError != null)
                {
                    onError(error);
                }
            }
        }
    }
}
