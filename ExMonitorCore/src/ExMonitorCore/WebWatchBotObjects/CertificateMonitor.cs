/*
 * Connects to a server over HTTPS through the IPWorks SSL Https component and exposes the server
 * certificate from that connection. Initialize sets up redirects and optional Basic
 * authentication, performs one GET against the host, and copies the certificate fields into a
 * CertificateData snapshot; any failure is passed to the shared Util and reported as false. The
 * per-field getters read the component's live SSLServerCert rather than the snapshot. Each getter
 * refuses to answer until an Initialize call has succeeded, and records a not-initialized message
 * as the last error. Initialize must therefore run before any getter, and a later successful call
 * refreshes both the live certificate and the snapshot.
 */
using nsoftware.IPWorksSSL;
using Utility;
using ExMonitorCore.Resources;

namespace ExMonitorCore.WebWatchBotObjects
{
    /// <summary>
    /// Class that handles communication with a Web server and returns the data of its SSL server certificate.
    /// </summary>
    public class CertificateMonitor : ObjectBase
    {
        #region Data

        private string m_sHostname = null;
        /// <summary>
        /// One Https component is reused by every Initialize call, so settings such as redirects,
        /// credentials and the last received certificate carry over between calls.
        /// </summary>
        private Https m_oHttps = new Https();
        /// <summary>
        /// Set only at the end of a fully successful Initialize; every getter checks it before
        /// touching the certificate.
        /// </summary>
        private bool m_bInitialized = false;
        /// <summary>
        /// A single snapshot object that Initialize fills field by field. GetAllData hands it out
        /// by reference, so callers holding it see later refreshes.
        /// </summary>
        private readonly Models.CertificateData _serverCertificateData = new Models.CertificateData();

        #endregion Data

        /// <summary>
        /// The Util passed in is shared, not copied, so forcing LogExceptions on here also changes
        /// it for the caller and for every other user of that instance.
        /// </summary>
        public CertificateMonitor(Util oUtil)
        {
            m_oUtil = oUtil;
            m_oUtil.LogExceptions = true;

            // The component's runtime license is assigned once at construction;
            // GetIPWorksLicenseKey reads it back.
            m_oHttps.RuntimeLicense = "YOUR_IPWORKS_RUNTIME_LICENSE";
        } //end CertificateMonitor

        public string GetIPWorksLicenseKey()
        {
            return m_oHttps.RuntimeLicense;
        } //end GetIPWorksLicenseKey

        public string sHostname { set { m_sHostname = value; } get { return m_sHostname; } }

        /// <summary>
        /// Works in two stages, each with its own catch: configuration first, then the network
        /// fetch. A null sHostname keeps the host from an earlier call, and an empty authUsername
        /// leaves any credentials set earlier in place. Any exception is captured through Util and
        /// reported as false, and the initialized flag is not set on that call.
        /// </summary>
        public bool Initialize(string sHostname, string authUsername = null, string authPassword = null)
        {
            try
            {
                // Redirects are always followed during the GET.
                m_oHttps.FollowRedirects = HttpsFollowRedirects.frAlways;
                if (sHostname != null)
                {
                    m_sHostname = sHostname;
                }

                if (!string.IsNullOrEmpty(authUsername))
                {
                    // Basic authentication is switched on only when a user name is given; the
                    // password is taken as passed, even if it is null.
                    m_oHttps.AuthScheme = HttpsAuthSchemes.authBasic;
                    m_oHttps.User = authUsername;
                    m_oHttps.Password = authPassword;
                }

            }
            catch (System.Exception e)
            {
                m_oUtil.CaptureException(e);
                return false;
            }

            try
            {
                m_oUtil.WriteToLogFile(string.Format("Getting the certificate of {0}", m_sHostname));

                // The certificate fields are read only after this GET returns. If it throws, the
                // snapshot keeps whatever an earlier call stored.
                m_oHttps.Get(m_sHostname);

                // Capture certificate data
                _serverCertificateData.ExpirationDate = m_oHttps.SSLServerCert.ExpirationDate;
                _serverCertificateData.EffectiveDate = m_oHttps.SSLServerCert.EffectiveDate;
                _serverCertificateData.Fingerprint = m_oHttps.SSLServerCert.Fingerprint;
                _serverCertificateData.Issuer = m_oHttps.SSLServerCert.Issuer;
                _serverCertificateData.PublicKey = m_oHttps.SSLServerCert.PublicKey;
                _serverCertificateData.PublicKeyAlgorithm = m_oHttps.SSLServerCert.PublicKeyAlgorithm;
                _serverCertificateData.SerialNumber = m_oHttps.SSLServerCert.SerialNumber;
                _serverCertificateData.SignatureAlgorithm = m_oHttps.SSLServerCert.SignatureAlgorithm;
                _serverCertificateData.Store = m_oHttps.SSLServerCert.Store;
                _serverCertificateData.StorePassword = m_oHttps.SSLServerCert.StorePassword;
                // StoreType is an enum on the component, so the snapshot stores its name as a
                // string.
                _serverCertificateData.StoreType = m_oHttps.SSLServerCert.StoreType.ToString();
                _serverCertificateData.Subject = m_oHttps.SSLServerCert.Subject;
                _serverCertificateData.Usage = m_oHttps.SSLServerCert.Usage;
                _serverCertificateData.Version = m_oHttps.SSLServerCert.Version;

                m_oUtil.WriteToLogFile(string.Format("Got the certificate of {0}", m_sHostname));
            }
            catch (System.Exception e)
            {
                m_oUtil.CaptureException(e);
                return false;
            }

            // Reached only when both stages finished without an exception.
            m_bInitialized = true;
            return true;
        } //end Initialize

        /// <summary>
        /// Returns the snapshot without checking the initialized flag. Before a successful
        /// Initialize, its fields hold whatever a new CertificateData starts with.
        /// </summary>
        public Models.CertificateData GetAllData()
        {
            return _serverCertificateData;
        }

        /// <summary>
        /// Every getter below follows the same pattern. Before a successful Initialize, it records
        /// the not-initialized message in m_sLastError and returns a failure value. If the
        /// component holds no certificate, it returns the same failure value without recording an
        /// error. Otherwise it returns the live field.
        /// </summary>
        public string GetExpirationDate()
        {
            if (!m_bInitialized)
            {
                m_sLastError = en_us.NotInitialized;
                return null;
            }

            if (m_oHttps.SSLServerCert == null)
            {
                return null;
            }

            return m_oHttps.SSLServerCert.ExpirationDate;
        } //end GetExpirationDate

        public string GetEffectiveDate()
        {
            if (!m_bInitialized)
            {
                m_sLastError = en_us.NotInitialized;
                return null;
            }

            if (m_oHttps.SSLServerCert == null)
            {
                return null;
            }

            return m_oHttps.SSLServerCert.EffectiveDate;
        } //end GetEffectiveDate

        public string GetFingerprint()
        {
            if (!m_bInitialized)
            {
                m_sLastError = en_us.NotInitialized;
                return null;
            }

            if (m_oHttps.SSLServerCert == null)
            {
                return null;
            }

            return m_oHttps.SSLServerCert.Fingerprint;
        } //end GetFingerprint

        public string GetIssuer()
        {
            if (!m_bInitialized)
            {
                m_sLastError = en_us.NotInitialized;
                return null;
            }

            if (m_oHttps.SSLServerCert == null)
            {
                return null;
            }

            return m_oHttps.SSLServerCert.Issuer;
        } //end GetIssuer

        public string GetPublicKey()
        {
            if (!m_bInitialized)
            {
                m_sLastError = en_us.NotInitialized;
                return null;
            }

            if (m_oHttps.SSLServerCert == null)
            {
                return null;
            }

            return m_oHttps.SSLServerCert.PublicKey;
        } //end GetPublicKey

        public string GetPublicKeyAlgorithm()
        {
            if (!m_bInitialized)
            {
                m_sLastError = en_us.NotInitialized;
                return null;
            }

            if (m_oHttps.SSLServerCert == null)
            {
                return null;
            }

            return m_oHttps.SSLServerCert.PublicKeyAlgorithm;
        } //end GetPublicKeyAlgorithm

        /// <summary>
        /// The failure value here is -1, because an int cannot be null.
        /// </summary>
        public int GetPublicKeyLength()
        {
            if (!m_bInitialized)
            {
                m_sLastError = en_us.NotInitialized;
                return -1;
            }

            if (m_oHttps.SSLServerCert == null)
            {
                return -1;
            }

            return m_oHttps.SSLServerCert.PublicKeyLength;
        } //end GetPublicKeyLength

        public string GetSerialNumber()
        {
            if (!m_bInitialized)
            {
                m_sLastError = en_us.NotInitialized;
                return null;
            }

            if (m_oHttps.SSLServerCert == null)
            {
                return null;
            }

            return m_oHttps.SSLServerCert.SerialNumber;
        } //end GetSerialNumber

        public string GetSignatureAlgorithm()
        {
            if (!m_bInitialized)
            {
                m_sLastError = en_us.NotInitialized;
                return null;
            }

            if (m_oHttps.SSLServerCert == null)
            {
                return null;
            }

            return m_oHttps.SSLServerCert.SignatureAlgorithm;
        } //end GetSignatureAlgorithm

        public string GetStore()
        {
            if (!m_bInitialized)
            {
                m_sLastError = en_us.NotInitialized;
                return null;
            }

            if (m_oHttps.SSLServerCert == null)
            {
                return null;
            }

            return m_oHttps.SSLServerCert.Store;
        } //end GetStore

        /// <summary>
        /// Unlike the other string getters, this one signals failure with the text !failed! instead
        /// of null, so callers must compare against that string.
        /// </summary>
        public string GetStorePassword()
        {
            if (!m_bInitialized)
            {
                m_sLastError = en_us.NotInitialized;
                return "!failed!";
            }

            if (m_oHttps.SSLServerCert == null)
            {
                return "!failed!";
            }

            return m_oHttps.SSLServerCert.StorePassword;
        } //end GetStorePassword

        /// <summary>
        /// The failure value cstUser is also a real store type, so the return value alone cannot
        /// tell a failure apart from a genuine user store.
        /// </summary>
        public CertStoreTypes GetStoreType()
        {
            if (!m_bInitialized)
            {
                m_sLastError = en_us.NotInitialized;
                return CertStoreTypes.cstUser;
            }

            if (m_oHttps.SSLServerCert == null)
            {
                return CertStoreTypes.cstUser;
            }

            return m_oHttps.SSLServerCert.StoreType;
        } //end GetStoreType

        public string GetSubject()
        {
            if (!m_bInitialized)
            {
                m_sLastError = en_us.NotInitialized;
                return null;
            }

            if (m_oHttps.SSLServerCert == null)
            {
                return null;
            }

            return m_oHttps.SSLServerCert.Subject;
        } //end GetSubject

        public string GetUsage()
        {
            if (!m_bInitialized)
            {
                m_sLastError = en_us.NotInitialized;
                return null;
            }

            if (m_oHttps.SSLServerCert == null)
            {
                return null;
            }

            return m_oHttps.SSLServerCert.Usage;
        } //end GetUsage

        public string GetVersion()
        {
            if (!m_bInitialized)
            {
                m_sLastError = en_us.NotInitialized;
                return null;
            }

            if (m_oHttps.SSLServerCert == null)
            {
                return null;
            }

            return m_oHttps.SSLServerCert.Version;
        } //end GetVersion
    } //end CertificateMonitor
} //end namespace
