// Stand-in for BestHTTP's HTTPRequest (BestHTTP.HTTPRequest) and its enums, on .NET's HttpClient.
// Send starts the request on a background task and tells the engine stand-in work is under way
// (Engine.BeginWork); when it ends, the callback is posted to the engine's main thread and runs inside
// the frame loop (Engine.Post, endsWork). How it ended is in State when the callback runs:
// Finished with a response for any answer from the server (IsSuccess false for a non-2xx status),
// Error with Exception set and no response when the connection or the exchange failed,
// ConnectionTimedOut when no connection was made within HTTPManager.ConnectTimeout, TimedOut when the
// whole request took longer than ConnectTimeout + RequestTimeout, Aborted (no response) after Abort.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using UnityEngine;

namespace BestHTTP
{
    public delegate void OnRequestFinishedDelegate(HTTPRequest originalRequest, HTTPResponse response);

    public enum HTTPMethods
    {
        Get,
        Post,
    }

    public enum HTTPRequestStates
    {
        Initial,
        Queued,
        Processing,
        Finished,
        Error,
        Aborted,
        ConnectionTimedOut,
        TimedOut,
    }

    public class HTTPRequest
    {
        private readonly object mLock = new object();
        private readonly List<KeyValuePair<string, string>> mHeaders = new List<KeyValuePair<string, string>>();
        private readonly OnRequestFinishedDelegate mCallback;
        private volatile HTTPRequestStates mState = HTTPRequestStates.Initial;
        private CancellationTokenSource mCancel;
        private bool mAbortRequested;

        public HTTPRequest(Uri uri, OnRequestFinishedDelegate callback) : this(uri, HTTPMethods.Get, callback)
        {
        }

        public HTTPRequest(Uri uri, HTTPMethods methodType, OnRequestFinishedDelegate callback)
        {
            Uri = uri;
            CurrentUri = uri;
            MethodType = methodType;
            mCallback = callback;
        }

        public Uri Uri { get; private set; }

        // The address last asked: Uri, or where redirects led.
        public Uri CurrentUri { get; private set; }

        public HTTPMethods MethodType { get; private set; }

        public byte[] RawData { get; set; }

        public HTTPRequestStates State
        {
            get { return mState; }
        }

        public Exception Exception { get; private set; }

        public void AddHeader(string name, string value)
        {
            mHeaders.Add(new KeyValuePair<string, string>(name, value));
        }

        public HTTPRequest Send()
        {
            lock (mLock)
            {
                if (mState != HTTPRequestStates.Initial)
                {
                    return this;
                }
                mState = HTTPRequestStates.Queued;
                mCancel = new CancellationTokenSource();
            }
            HttpRequestMessage message = BuildMessage();
            TimeSpan limit = HTTPManager.ConnectTimeout + HTTPManager.RequestTimeout;
            Engine.BeginWork();
            Task.Run(() => RunAsync(message, limit));
            return this;
        }

        public void Abort()
        {
            lock (mLock)
            {
                if (mState >= HTTPRequestStates.Finished)
                {
                    return;
                }
                mAbortRequested = true;
                if (mState == HTTPRequestStates.Initial)
                {
                    mState = HTTPRequestStates.Aborted;
                    return;
                }
                mCancel.Cancel();
            }
        }

        private HttpRequestMessage BuildMessage()
        {
            var message = new HttpRequestMessage(MethodType == HTTPMethods.Post ? HttpMethod.Post : HttpMethod.Get, Uri);
            if (RawData != null || MethodType == HTTPMethods.Post)
            {
                message.Content = new ByteArrayContent(RawData ?? new byte[0]);
            }
            foreach (KeyValuePair<string, string> header in mHeaders)
            {
                if (!message.Headers.TryAddWithoutValidation(header.Key, header.Value) && message.Content != null)
                {
                    message.Content.Headers.TryAddWithoutValidation(header.Key, header.Value);
                }
            }
            return message;
        }

        private async Task RunAsync(HttpRequestMessage message, TimeSpan limit)
        {
            HTTPRequestStates state;
            HTTPResponse response = null;
            Exception error = null;
            Uri finalUri = Uri;
            var timeout = CancellationTokenSource.CreateLinkedTokenSource(mCancel.Token);
            try
            {
                mState = HTTPRequestStates.Processing;
                timeout.CancelAfter(limit);
                using (message)
                using (HttpResponseMessage answer = await HTTPManager.Client.SendAsync(message, HttpCompletionOption.ResponseContentRead, timeout.Token).ConfigureAwait(false))
                {
                    byte[] data = await answer.Content.ReadAsByteArrayAsync(timeout.Token).ConfigureAwait(false);
                    response = new HTTPResponse((int)answer.StatusCode, answer.ReasonPhrase, data);
                    if (answer.RequestMessage != null && answer.RequestMessage.RequestUri != null)
                    {
                        finalUri = answer.RequestMessage.RequestUri;
                    }
                    state = HTTPRequestStates.Finished;
                }
            }
            catch (Exception e)
            {
                if (mCancel.IsCancellationRequested)
                {
                    state = HTTPRequestStates.Aborted;
                }
                else if (IsConnectTimeout(e))
                {
                    state = HTTPRequestStates.ConnectionTimedOut;
                    error = e;
                }
                else if (e is OperationCanceledException && timeout.IsCancellationRequested)
                {
                    state = HTTPRequestStates.TimedOut;
                    error = e;
                }
                else
                {
                    state = HTTPRequestStates.Error;
                    error = e;
                }
            }
            finally
            {
                timeout.Dispose();
            }
            Engine.Post(() => Finish(state, response, error, finalUri), true);
        }

        private static bool IsConnectTimeout(Exception e)
        {
            for (Exception inner = e; inner != null; inner = inner.InnerException)
            {
                if (inner is ConnectTimeoutException)
                {
                    return true;
                }
            }
            return false;
        }

        // On the main thread: sets how the request ended and calls back. An Abort that came after the
        // answer but before this ran still counts: the callback then sees Aborted and no response.
        private void Finish(HTTPRequestStates state, HTTPResponse response, Exception error, Uri finalUri)
        {
            lock (mLock)
            {
                if (mAbortRequested)
                {
                    state = HTTPRequestStates.Aborted;
                    response = null;
                    error = null;
                }
                Exception = error;
                CurrentUri = finalUri;
                mState = state;
                mCancel.Dispose();
            }
            if (mCallback != null)
            {
                mCallback(this, response);
            }
        }
    }
}
