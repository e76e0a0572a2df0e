/*
 * Chainable helpers for building requests: each returns the object it changed, so calls such as
 * Path then Encrpt can be written in one expression. Encrpt signs a request body by putting a
 * salted double MD5 of it into the accesskey query. ContainsKey checks a LitJson object for a key
 * without throwing on null or non-object data.
 */
using System;
using BestHTTP;
using BestHTTP.Extensions;
using LitJson;
using UnityEngine;

namespace Network.Extensions
{
    public static class NetworkExtensions
    {
        /// <summary>
        /// 添加自定义的request的header
        /// </summary>
        /// <param name="request"></param>
        /// <param name="headKey"></param>
        /// <param name="headvalue"></param>
        /// <returns></returns>
        public static HTTPRequest AddCustomHead(this HTTPRequest request, string headKey, string headvalue)
        {
            request.AddHeader(headKey, headvalue);
            return request;
        }

        /// <summary>
        /// 添加请求的path
        /// </summary>
        /// <param name="builder"></param>
        /// <param name="path"></param>
        /// <returns></returns>
        public static UriBuilder Path(this UriBuilder builder, string path)
        {
            builder.Path = path;
            return builder;
        }

        /// <summary>
        /// 添加query
        /// </summary>
        /// <param name="builder"></param>
        /// <param name="queryKey">key值</param>
        /// <param name="queryValue">value值</param>
        /// <returns></returns>
        public static UriBuilder Query(this UriBuilder builder, string queryKey, string queryValue)
        {
            // Path, Query and Encrpt each assign the whole component rather than appending. Only
            // one query pair can be set, and whichever call runs last wins.
            builder.Query = queryKey + "=" + queryValue;
            return builder;
        }
        
        /// <summary>
        /// url加密
        /// </summary>
        /// <param name="builder"></param>
        /// <param name="body"></param>
        /// <returns></returns>
        public static UriBuilder Encrpt(this UriBuilder builder, string body)
        {
            builder.Query = "accesskey=" + body.MD5EncrptWithSand();
            return builder;
        }
		
        /// <summary>
        /// 加盐配字符串
        /// </summary>
        /// <param name="body"></param>
        /// <returns></returns>
        public static string MD5EncrptWithSand(this string body)
        {
            // Example: for body B the result is MD5(B + MD5(salt)), so it depends on the exact
            // body text, including the field order and spacing produced by serialization.
            return (body + "SALT_PLACEHOLDER".CalculateMD5Hash()).CalculateMD5Hash();
        }

        public static bool ContainsKey(this JsonData data, string key)
        {
            var result = false;
            // Returns false for null data, for arrays and scalars, and for data that cannot be
            // viewed as IDictionary; only an object containing the key gives true.
            if (data == null)
            {
                return result;
            }
            
            if (!data.IsObject)
            {
                return result;
            }

            var dict = data as System.Collections.IDictionary;
            if (dict == null)
            {
                return result;
            }

            if (dict.Contains(key))
            {
                result = true;
            }

            return result;
        }
    }
}
