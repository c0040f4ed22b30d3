/*
 * Each test instance starts the login site with bash and ExMonitorASP/start-site.sh on a free
 * port, polls until the page answers, and stops the process in Dispose. Post does a full form
 * round trip. It GETs the page, copies each hidden field whose name begins with two underscores,
 * adds the user name, password and button fields, URL-encodes them, and POSTs without following
 * redirects. Body reads a response and disposes it. The tests check the rendered markup, the
 * validation summary for an empty user name, the HTML-encoded failure message, and the 302 with
 * the auth cookie on success.
 */
using System;
using System.Collections.Specialized;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using Xunit;

namespace ExMonitor.Tests
{
    /// <summary>
    /// The login site, started as the README starts it (ExMonitorASP/start-site.sh).
    /// </summary>
    public class LoginSiteTests : IDisposable
    {
        /// <summary>
        /// The bash process running the start script; its Id is what Dispose signals.
        /// </summary>
        private readonly Process m_oSite;
        private readonly string m_sUrl;

        public LoginSiteTests()
        {
            int nPort = FreePort.Next();
            // The site gets the same port through the PORT variable.
            m_sUrl = string.Format("http://127.0.0.1:{0}/Login.aspx", nPort);

            // Walks up from the test assembly's directory until one holds
            // ExMonitorASP/start-site.sh. TrimEnd drops a trailing slash, so GetDirectoryName
            // gives the parent and not the same folder.
            string sRoot = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(sRoot, "ExMonitorASP", "start-site.sh"))) sRoot = Path.GetDirectoryName(sRoot.TrimEnd('/'));
            // UseShellExecute must be false for EnvironmentVariables to apply to the started
            // process.
            ProcessStartInfo oStart = new ProcessStartInfo("bash", Path.Combine(sRoot, "ExMonitorASP", "start-site.sh")) { UseShellExecute = false };
            oStart.EnvironmentVariables["PORT"] = nPort.ToString();
            m_oSite = Process.Start(oStart);

            // Up to 120 tries, 500 ms apart, about a minute. A WebException means the site is not
            // up yet. If it never answers, the constructor returns anyway and the tests fail at
            // their own requests.
            for (int i = 0; i < 120; i++)
            {
                try
                {
                    Get();
                    return;
                }
                catch (WebException)
                {
                    Thread.Sleep(500);
                }
            }
        }

        public void Dispose()
        {
            // Runs kill so the process gets SIGTERM, then waits up to 10 seconds for it to exit.
            Process.Start("kill", "-TERM " + m_oSite.Id).WaitForExit();
            m_oSite.WaitForExit(10000);
        }

        /// <summary>
        /// Throws WebException when the site cannot be reached or answers with an error status; the
        /// constructor's wait loop depends on this.
        /// </summary>
        private string Get()
        {
            using (WebClient oClient = new WebClient())
            {
                return oClient.DownloadString(m_sUrl);
            }
        }

        private HttpWebResponse Post(string sUserName, string sPassword)
        {
            // A fresh GET each time, so the hidden field values come from the same page that is
            // posted back.
            string sForm = Get();
            NameValueCollection oFields = new NameValueCollection();
            // Matches hidden inputs only when the attributes come in this order: type, name, id,
            // value. Group 1 is the name and group 2 the value, which may be empty.
            foreach (Match oHidden in Regex.Matches(sForm, "<input type=\"hidden\" name=\"(__\\w+)\" id=\"\\w+\" value=\"([^\"]*)\""))
            {
                oFields[oHidden.Groups[1].Value] = oHidden.Groups[2].Value;
            }
            oFields["LoginForm$UserName"] = sUserName;
            oFields["LoginForm$Password"] = sPassword;
            oFields["LoginForm$LoginButton"] = "Log In";
            StringBuilder oBody = new StringBuilder();
            // Every key and value is escaped, so the ASCII encoding below loses nothing. The
            // trailing ampersand is left in place.
            foreach (string sKey in oFields) oBody.AppendFormat("{0}={1}&", Uri.EscapeDataString(sKey), Uri.EscapeDataString(oFields[sKey]));

            HttpWebRequest oRequest = (HttpWebRequest)WebRequest.Create(m_sUrl);
            oRequest.Method = "POST";
            // Without this the 302 would be followed, and its Set-Cookie and Location would not
            // reach the test.
            oRequest.AllowAutoRedirect = false;
            oRequest.ContentType = "application/x-www-form-urlencoded";
            byte[] aBody = Encoding.ASCII.GetBytes(oBody.ToString());
            using (Stream oStream = oRequest.GetRequestStream()) oStream.Write(aBody, 0, aBody.Length);
            // GetResponse throws WebException for error statuses, so only 2xx and 3xx answers come
            // back here.
            return (HttpWebResponse)oRequest.GetResponse();
        }

        /// <summary>
        /// Takes ownership of the response and disposes it after reading the whole body.
        /// </summary>
        private static string Body(HttpWebResponse oResponse)
        {
            using (oResponse)
            using (StreamReader oReader = new StreamReader(oResponse.GetResponseStream()))
            {
                return oReader.ReadToEnd();
            }
        }

        [Fact]
        public void TheFormRenders()
        {
            string sPage = Get();
            Assert.Contains("name=\"LoginForm$UserName\"", sPage);
            Assert.Contains("type=\"password\" name=\"LoginForm$Password\"", sPage);
            Assert.Contains("href=\"User_Management/RecoverPassword.aspx\">Forgot Password</a>", sPage);
            Assert.Contains("href=\"User_Management/Register.aspx\">Register</a>", sPage);
            // The popup div must start hidden and carry the orange border.
            Assert.Matches("<div id=\"popupCompatibilityMode\" style=\"display:none;[^\"]*border:1px solid #FF9900", sPage);
            Assert.Contains("var popupCM = { Show: function", sPage);
            Assert.Contains("Please turn on \"Compatibility View\" for Internet Explorer", sPage);
        }

        [Fact]
        public void AnEmptyUserNameIsListedInTheSummary()
        {
            // An empty user name is expected to stop at validation, showing the summary item and
            // not the login-failure text.
            string sPage = Body(Post("", "anything"));
            Assert.Matches("<div id=\"ValidationSummary2\"[^>]*>\\s*<ul><li>User Name is required.</li></ul>", sPage);
            Assert.DoesNotContain("Your login attempt was not successful", sPage);
        }

        [Fact]
        public void AWrongPasswordShowsTheFailure()
        {
            // A user name with markup checks that the failure message echoes it HTML-encoded and
            // that no cookie is set.
            HttpWebResponse oResponse = Post("<b>monitor", "wrong");
            Assert.Null(oResponse.Headers["Set-Cookie"]);
            string sPage = Body(oResponse);
            Assert.Contains("Your login attempt was not successful. Please try again.", sPage);
            Assert.Contains("The user name \"&lt;b&gt;monitor\" or its password does not match", sPage);
        }

        [Fact]
        public void TheRightPasswordIssuesTheCookieAndRedirects()
        {
            // Success must be a 302 that sets the .EXMONITORAUTH cookie and names a Location.
            using (HttpWebResponse oResponse = Post("monitor", "Monitor#1"))
            {
                Assert.Equal(HttpStatusCode.Found, oResponse.StatusCode);
                Assert.Contains(".EXMONITORAUTH=", oResponse.Headers["Set-Cookie"]);
                Assert.NotNull(oResponse.Headers["Location"]);
            }
        }
    }
}
