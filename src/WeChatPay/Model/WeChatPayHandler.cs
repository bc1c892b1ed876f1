/*
 * Sends signed requests to the payment API's v3 endpoints. Small helpers return the host, the
 * endpoint paths and the signature scheme name. GetSign joins method, path, timestamp, nonce and
 * body into one newline-terminated string, which RsaSign signs with SHA-256 RSA and returns as
 * Base64. Native_GetAuthorization puts that signature together with merchant id, nonce, timestamp
 * and certificate serial into the Authorization header value. HttpPost and HttpGet attach that
 * header and return the response body as text, error bodies included.
 */
using System;
using System.Text;
using System.Net;
using System.IO;
using System.Security.Cryptography;

namespace WeChatPay.Model
{
    public static class SHA256WITHRSA_SIGN
    {
        /// <summary>
        /// The private key must be an RSA key in .NET XML format, since FromXmlString loads it.
        /// RSACryptoServiceProvider.SignData applies PKCS#1 v1.5 padding over a SHA-256 hash of the
        /// UTF-8 bytes.
        /// </summary>
        public static string RsaSign(string data, string privatekey)
        {
            string key = privatekey;
            CspParameters csp = new CspParameters();
            RSACryptoServiceProvider rsa = new RSACryptoServiceProvider(2048, csp);
            byte[] value = Encoding.UTF8.GetBytes(data);
            rsa.FromXmlString(key);
            return Convert.ToBase64String(rsa.SignData(value, CryptoConfig.MapNameToOID("SHA256")));
        }
    }

    public class wxPayHelper
    {
        public static string Native_PayUrl()
        {
            return "https://api.mch.weixin.qq.com";
        }

        //统一下单 
        public static string Native_CreateOrderPath()
        {
            return "/v3/pay/transactions/native";
        }
        //请求分账 
        public static string Native_CreatePSPath()
        {
            return "/v3/profitsharing/orders";
        }

        //查询订单 
        public static string Native_QueryOrderPath(string out_trade_no, string mchid)
        {
            return string.Format("/v3/pay/transactions/out-trade-no/{0}?mchid={1}", out_trade_no, mchid);
        }
        //订单退款 
        public static string Native_OrderRefundPath()
        {
            return "/v3/refund/domestic/refunds";
        }
        //关闭订单  
        public static string Native_CloseOrderPath(string out_trade_no)
        {
            return string.Format("/v3/pay/transactions/out-trade-no/{0}/close", out_trade_no);
        }

        public static string Native_GetSignType()
        {
            return "WECHATPAY2-SHA256-RSA2048";
        }

        /// <summary>
        /// Timestamp and nonce are made once here and used both in the signed string and in the
        /// header, so the server can rebuild the same string and check the signature.
        /// </summary>
        private static string Native_GetAuthorization(string mehod, string urlPath, string mchid, string privateKey, string serial_no, string param)
        {
            DateTime dt = DateTime.Now;
            dt = dt.ToUniversalTime();
            // Ticks are 100 ns units, so dividing by 10,000,000 gives whole seconds since the Unix
            // epoch, truncated; one hour after the epoch is 36,000,000,000 ticks, giving "3600".
            var timeStampSecond = ((long)(dt.Ticks - new DateTime(1970, 1, 1).Ticks) / 10000000).ToString();

            // A GUID without dashes, uppercased, gives a 32-character hex nonce.
            string nonce_str = Guid.NewGuid().ToString().Replace("-", "").ToUpper();
            var sign = GetSign(mehod, urlPath, timeStampSecond, nonce_str, param, privateKey);
            // Placeholder numbers do not follow argument order: serial_no is {2}, nonce {3},
            // timestamp {4}, so the header lists mchid, nonce_str, timestamp, serial_no,
            // signature.
            return string.Format("{0} mchid=\"{1}\",nonce_str=\"{3}\",timestamp=\"{4}\",serial_no=\"{2}\",signature=\"{5}\"", Native_GetSignType(), mchid, serial_no, nonce_str, timeStampSecond, sign);
        }

        /// <summary>
        /// 获取签名
        /// </summary>
        public static string GetSign(string method, string url, string timeStampSecond, string nonce_str, string requestBody, string privateKey)
        {
            //获取待签名字符串
            StringBuilder stringBuilder = new StringBuilder();
            // Each of the five fields ends with "\n", the last one too. With an empty body, as in
            // HttpGet, the string ends in "\n\n". The url argument receives only the path and
            // query, without the host.
            stringBuilder.Append(string.Format("{0}\n", method.ToUpper()));
            stringBuilder.Append(string.Format("{0}\n", url));
            stringBuilder.Append(string.Format("{0}\n", timeStampSecond));
            stringBuilder.Append(string.Format("{0}\n", nonce_str));
            stringBuilder.Append(string.Format("{0}\n", requestBody));

            // 加密
            return SHA256WITHRSA_SIGN.RsaSign(stringBuilder.ToString(), privateKey);
        }

        /// <summary>
        /// The exact param string that is signed is also sent as the body, so any change to param
        /// after signing would make the signature fail.
        /// </summary>
        public static string HttpPost(string url, string urlPath, string param, string mchid, string privateKey, string serial_no)
        {
            string result = string.Empty;

            string sendurl = url + urlPath;
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(sendurl);
            request.Method = "POST";
            request.ContentType = "application/json";
            request.Accept = "application/json";
            request.UserAgent = "WxPay";

            // 获取认证数据
            string authorization = Native_GetAuthorization("POST", urlPath, mchid, privateKey, serial_no, param);

            request.Headers.Add(HttpRequestHeader.Authorization, authorization);

            byte[] bytes = Encoding.UTF8.GetBytes(param);
            // ContentLength is the UTF-8 byte count, not the character count; two Chinese
            // characters take 6 bytes.
            request.ContentLength = bytes.Length;
            using (Stream requestStream = request.GetRequestStream())
            {
                requestStream.Write(bytes, 0, bytes.Length);
            }
            // 获取返回
            HttpWebResponse response;
            // GetResponse throws WebException for error status codes; taking ex.Response lets the
            // caller read the error JSON instead of getting an exception.
            try
            {
               response = (HttpWebResponse)request.GetResponse();
            }
            catch(System.Net.WebException ex)
            {
                response = (HttpWebResponse)ex.Response;
            }
            using (Stream resStream = response.GetResponseStream())
            {
                using (StreamReader reader = new StreamReader(resStream, Encoding.UTF8))
                {
                    result = reader.ReadToEnd();
                }
            }

            return result;
        }

        /// <summary>
        /// No body is written; an empty string is signed in its place.
        /// </summary>
        public static string HttpGet(string Url, string urlPath, string mchid, string privateKey, string serial_no)
        {
            string result = string.Empty;
            string sendurl = Url + urlPath;
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(sendurl);
            request.Method = "GET";
            request.ContentType = "application/json";
            request.Accept = "application/json";
            request.UserAgent = "WxPay";
            string authorization = Native_GetAuthorization("GET", urlPath, mchid, privateKey, serial_no, "");
            request.Headers.Add(HttpRequestHeader.Authorization, authorization);
            HttpWebResponse response;
            try
            {
                response = (HttpWebResponse)request.GetResponse();
            }
            catch (System.Net.WebException ex)
            {
                response = (HttpWebResponse)ex.Response;
            }
            using (Stream resStream = response.GetResponseStream())
            {
                using (StreamReader reader = new StreamReader(resStream))
                {
                    result = reader.ReadToEnd();
                }
            }

            return result;
        }
    }
}
