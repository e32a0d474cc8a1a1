/*
 * Talks to one HTTP server whose base address is read from SERVER_URL when the instance is
 * created. It uploads a photo file, posts a sale as JSON and checks that the server answers. Each
 * call uses its own client, catches every exception and reports the outcome as a bool; the first
 * two calls also log the failure.
 */
using BraneVia;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Configuration;
using System.Net;
using System.Text;

namespace Utils
{
    /// <summary>
    /// The upload and sales server at the SERVER_URL of App.config.
    /// </summary>
    public class Server
    {
        private string strServerURL = ConfigurationManager.AppSettings["SERVER_URL"];

        /// <summary>
        /// Uploads the photo; url is the address where the server gives it back.
        /// </summary>
        public bool UploadFile(string path, out string url)
        {
            url = string.Empty;
            try
            {
                using (WebClient client = new WebClient())
                {
                    byte[] response = client.UploadFile(strServerURL + "/upload", path);
                    // The reply must be a JSON object; a missing url key yields null, so the
                    // method returns false.
                    url = (string)JObject.Parse(Encoding.UTF8.GetString(response))["url"];
                }
                return !string.IsNullOrEmpty(url);
            }
            catch (Exception ex)
            {
                Utilities.writeLog(string.Format("오류(UploadFile) : {0}", ex.Message));
                return false;
            }
        }

        public bool postSalesInfo(SalesInfo salesInfo)
        {
            try
            {
                using (WebClient client = new WebClient())
                {
                    client.Headers[HttpRequestHeader.ContentType] = "application/json";
                    client.Encoding = Encoding.UTF8;
                    // SalesInfo's public fields become JSON keys under their own names, such as
                    // equipment_id; the reply body is not read.
                    client.UploadString(strServerURL + "/sales", JsonConvert.SerializeObject(salesInfo));
                }
                return true;
            }
            catch (Exception ex)
            {
                Utilities.writeLog(string.Format("오류(postSalesInfo) : {0}", ex.Message));
                return false;
            }
        }

        /// <summary>
        /// True when the server answers.
        /// </summary>
        public bool IsInternetConnected()
        {
            try
            {
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(strServerURL + "/");
                request.Timeout = 3000;
                // An error status, or no answer within 3000 ms, throws, and that ends in false.
                using (request.GetResponse())
                {
                    return true;
                }
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
