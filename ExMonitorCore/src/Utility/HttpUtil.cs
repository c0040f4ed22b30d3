/*
 * Fetches a web page over HTTP and returns its whole body as text decoded as ISO-8859-1, turning
 * every failure into null.
 */
using System;
using System.IO;
using System.Net;
using System.Text;

namespace Utility
{
    public sealed class HttpUtil
    {
        public enum CharsetTypes
        {
            ISO_8859_1
        }

        /// <summary>
        /// Returns the page decoded in the given charset, or null when it cannot be fetched.
        /// </summary>
        public static string GetWebPage(string sUrl, CharsetTypes nCharset)
        {
            try
            {
                HttpWebRequest oRequest = (HttpWebRequest)WebRequest.Create(sUrl);
                using (WebResponse oResponse = oRequest.GetResponse())
                using (StreamReader oReader = new StreamReader(oResponse.GetResponseStream(), Encoding.GetEncoding("ISO-8859-1")))
                {
                    return oReader.ReadToEnd();
                }
            }
            catch (Exception)
            {
                // GetResponse throws a WebException for error statuses such as 404, so those
                // responses also end here as null.
                return null;
            }
        }
    }
}
