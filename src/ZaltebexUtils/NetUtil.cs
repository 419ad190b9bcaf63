using System;
using System.Net;
using System.Text;
using System.Threading;

namespace ZaltebexUtils
{
    public static class NetUtil
    {
        #region TryDownloadContent
        /// <summary>
        /// The page's text, retried every interval milliseconds until it downloads.
        /// </summary>
        public static string TryDownloadContent(string url, int interval)
        {
            while (true)
            {
                try
                {
                    using (WebClient client = new WebClient())
                    {
                        client.Encoding = Encoding.UTF8;
                        return client.DownloadString(url);
                    }
                }
                catch (WebException)
                {
                    Thread.Sleep(interval);
                }
            }
        }
        #endregion

        #region ToAbsoluteURL
        public static string ToAbsoluteURL(this string url, string baseUrl)
        {
            return new Uri(new Uri(baseUrl), url).AbsoluteUri;
        }
        #endregion

        #region DownloadFile
        /// <summary>
        /// Saves the body at the path. An error answer throws a WebException whose message holds
        /// its status code, e.g. "(404) Not Found".
        /// </summary>
        public static void DownloadFile(string url, string filePath)
        {
            using (WebClient client = new WebClient())
            {
                client.DownloadFile(url, filePath);
            }
        }
        #endregion

        #region SetConnectionLimit
        public static void SetConnectionLimit(string url, int limit)
        {
            ServicePointManager.FindServicePoint(new Uri(url)).ConnectionLimit = limit;
        }
        #endregion
    }
}
