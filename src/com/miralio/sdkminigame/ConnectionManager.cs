/*
 * Sends purchase records to a configured server and probes internet access.
 * SendLogToServerWhenIAPDone copies its arguments into an IAPTransactionRequest, serializes it to
 * JSON with LitJson and posts it with BestHTTP, adding headers for the configured API key and the
 * app identifier. CallBackRequest only logs the outcome. CheckNetwork makes a blocking
 * HttpWebRequest through GetHtmlFromUri and inspects the start of the page. The remaining types
 * are plain data holders.
 */
using BestHTTP;
using System;
using System.IO;
using System.Net;
using System.Text;
using UnityEngine;
using LitJson;

namespace com.miralio.sdkminigame
{
    public class ConnectionManager : MonoBehaviour
    {
        public void SendLogToServerWhenIAPDone(string StoreTransactionId, string StoreName, string ProductId, string ProductName, 
            double ProductPrice, string PurchaseTime, int ProductValue, string ApplicationID, int Quantity)
        {
            // The URL comes from ConfigLoader through the SDKManager singleton, so
            // SDKManager.instance must be set and ConfigLoader.Awake must already have run; an
            // empty URL makes the Uri constructor throw before any request exists.
            HTTPRequest postRequest = new HTTPRequest(new Uri(SDKManager.instance.configLoader.urlIAPDoneLog), BestHTTP.HTTPMethods.Post, CallBackRequest);

            postRequest.AddHeader("Content-Type", "application/json");
            postRequest.AddHeader("X-API-KEY", SDKManager.instance.configLoader.apiKey);
            postRequest.AddHeader("APP-ID", Application.identifier);
            IAPTransactionRequest transaction = new IAPTransactionRequest();
            transaction.StoreTransactionId = StoreTransactionId;
            transaction.StoreName = StoreName;
            transaction.ProductId = ProductId;        
            transaction.ProductName = ProductName;        
            transaction.ProductPrice = ProductPrice;
            transaction.PurchaseTime = PurchaseTime;    
            transaction.ProductValue = ProductValue;    
            transaction.ApplicationID = ApplicationID;  
            transaction.Quantity = Quantity;      
            JsonWriter writer = new JsonWriter();
            JsonMapper.ToJson(transaction, writer);
            postRequest.RawData = Encoding.ASCII.GetBytes(writer.ToString());
            // Send returns at once; the outcome arrives later in CallBackRequest.
            postRequest.Send();
        }

        public bool CheckNetwork()
        {
            // Returns true only when the fetch succeeds with a 2xx status and the marker text
            // appears within the first 80 characters read; a network error or a 404 gives an empty
            // string and so false.
            string download = GetHtmlFromUri("http://google.com");
            if (download == String.Empty)
                return false;
            else if (!download.Contains("schema.org/WebPage"))
                return false;
            return true;
        }
        string GetHtmlFromUri(string resource)
        {
            string html = string.Empty;
            HttpWebRequest req = (HttpWebRequest)WebRequest.Create(resource);
            try
            {
                // GetResponse blocks until the server answers; any exception, including the
                // WebException raised for error statuses, is caught below and becomes an empty
                // string.
                using (HttpWebResponse resp = (HttpWebResponse)req.GetResponse())
                {
                    // Accepts status codes 200 through 298; anything else leaves html empty.
                    bool isSuccess = (int)resp.StatusCode < 299 && (int)resp.StatusCode >= 200;
                    if (isSuccess)
                    {
                        using (StreamReader sr = new StreamReader(resp.GetResponseStream()))
                        {
                            //We are limiting the array to 80 so we don't have
                            //to parse the entire html document
                            char[] cs = new char[80];
                            sr.Read(cs, 0, cs.Length);
                            foreach (char ch in cs)
                            {
                                html += ch;
                            }
                        }
                    }
                }
            }
            catch
            {
                return string.Empty;
            }
            return html;
        }

        /// <summary>
        /// Runs as the BestHTTP completion callback for the IAP post; it only writes to the Unity
        /// log, so a failed post is neither retried nor reported back to the caller.
        /// </summary>
        void CallBackRequest(HTTPRequest req, HTTPResponse resp)
        {
            // No response when the request failed to connect, timed out or was aborted.
            if (resp == null)
            {
                Debug.Log("Fail " + req.Exception);
            }
            else if (resp.IsSuccess)
            {
                Debug.Log("IsSuccess " + resp.DataAsText);
            }
            else
            {
                Debug.Log("Fail " + resp.StatusCode + " - " + resp.Message + " - " + resp.DataAsText);
            }
        }
    }

    /// <summary>
    /// Mirrors the JSON body of the IAP log; the nullable numeric properties can hold null, though
    /// SendLogToServerWhenIAPDone assigns all nine properties.
    /// </summary>
    public class IAPTransactionRequest
    {
     
        public string StoreTransactionId { get; set; }
        public string StoreName { get; set; }
        public string ProductId { get; set; }
        public string ProductName { get; set; }
        public double? ProductPrice { get; set; }
        public string PurchaseTime { get; set; }
        public int? ProductValue { get; set; }
        public string ApplicationID { get; set; }
        public int? Quantity { get; set; }
    }

    /// <summary>
    /// Holds a token and its secret as two strings; this class neither parses nor checks them.
    /// </summary>
    public class TwitterRequestTokenResponse
    {
        public TwitterRequestTokenResponse()
        {
        }

        public string Token { get; set; }

        public string TokenSecret { get; set; }
    }

    /// <summary>
    /// Adds a user id and screen name to the token pair; all four properties start null.
    /// </summary>
    public class TwitterAccessTokenResponse
    {
        public TwitterAccessTokenResponse()
        {
        }

        public string Token { get; set; }

        public string TokenSecret { get; set; }

        public string UserId { get; set; }

        public string ScreenName { get; set; }
    }

}
