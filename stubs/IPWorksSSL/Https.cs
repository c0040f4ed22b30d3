// Stand-in for the HTTPS component nsoftware.IPWorksSSL, which no registry here serves.
// Only the members that CertificateMonitor calls: Get makes a real HTTPS request through the
// framework and keeps the certificate that the server presented, whatever its trust.
using System;
using System.Net;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using System.Text;

namespace nsoftware.IPWorksSSL
{
    public enum HttpsFollowRedirects
    {
        frNever = 0,
        frAlways = 1
    }

    public enum HttpsAuthSchemes
    {
        authBasic = 0
    }

    public enum CertStoreTypes
    {
        cstUser = 0
    }

    public class Https
    {
        private const int MAX_REDIRECTS = 10;

        /// <summary>
        /// The license is stored but never read here, whereas the IPWorks component checks its
        /// license key.
        /// </summary>
        public string RuntimeLicense { get; set; }
        public HttpsFollowRedirects FollowRedirects { get; set; }
        public HttpsAuthSchemes AuthScheme { get; set; }
        public string User { get; set; }
        public string Password { get; set; }
        public Certificate SSLServerCert { get; private set; }

        public void Get(string url)
        {
            X509Certificate2 oPresented = null;
            HttpWebRequest oRequest = (HttpWebRequest)WebRequest.Create(url);
            oRequest.KeepAlive = false;
            oRequest.AllowAutoRedirect = FollowRedirects == HttpsFollowRedirects.frAlways;
            oRequest.MaximumAutomaticRedirections = MAX_REDIRECTS;
            // The check reads expired and self-signed certificates too, so every one is accepted.
            oRequest.ServerCertificateValidationCallback = (sender, cert, chain, errors) =>
            {
                if (oPresented == null && cert != null) oPresented = new X509Certificate2(cert);
                return true;
            };
            if (!string.IsNullOrEmpty(User) && AuthScheme == HttpsAuthSchemes.authBasic)
            {
                string sToken = Convert.ToBase64String(Encoding.UTF8.GetBytes(User + ":" + Password));
                oRequest.Headers[HttpRequestHeader.Authorization] = "Basic " + sToken;
            }

            // The response body is neither read nor kept, and only the certificate is taken from
            // the exchange; the component itself receives the transferred document.
            using (HttpWebResponse oResponse = (HttpWebResponse)oRequest.GetResponse())
            {
                if (oPresented == null) throw new WebException("The server presented no certificate: " + url);
                SSLServerCert = new Certificate(oPresented);
            }
        }
    }

    public class Certificate
    {
        private readonly X509Certificate2 m_oCert;

        public Certificate(X509Certificate2 oCert)
        {
            m_oCert = oCert;
        }

        public string Subject { get { return m_oCert.Subject; } }
        public string Issuer { get { return m_oCert.Issuer; } }
        public string SerialNumber { get { return m_oCert.SerialNumber; } }
        public string EffectiveDate { get { return m_oCert.NotBefore.ToString("yyyy-MM-dd HH:mm:ss"); } }
        public string ExpirationDate { get { return m_oCert.NotAfter.ToString("yyyy-MM-dd HH:mm:ss"); } }
        public string Fingerprint { get { return m_oCert.Thumbprint; } }
        public string PublicKey { get { return m_oCert.GetPublicKeyString(); } }
        public string PublicKeyAlgorithm { get { return m_oCert.PublicKey.Oid.FriendlyName ?? m_oCert.PublicKey.Oid.Value; } }
        public int PublicKeyLength { get { return m_oCert.PublicKey.Key.KeySize; } }
        public string SignatureAlgorithm { get { return m_oCert.SignatureAlgorithm.FriendlyName ?? m_oCert.SignatureAlgorithm.Value; } }
        // A certificate read off a connection lies in no store: its encoded form stands for it.
        public string Store { get { return Convert.ToBase64String(m_oCert.RawData); } }
        public string StorePassword { get { return ""; } }
        public CertStoreTypes StoreType { get { return CertStoreTypes.cstUser; } }
        public string Usage
        {
            get
            {
                foreach (X509Extension oExt in m_oCert.Extensions)
                {
                    X509KeyUsageExtension oUsage = oExt as X509KeyUsageExtension;
                    if (oUsage != null) return oUsage.KeyUsages.ToString();
                }
                return "";
            }
        }
        public string Version { get { return m_oCert.Version.ToString(); } }
    }
}
