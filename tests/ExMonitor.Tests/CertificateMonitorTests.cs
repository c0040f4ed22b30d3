/*
 * Tests CertificateMonitor against a loopback TLS server that presents the certificate from
 * test-cert.pfx beside the test assembly. xUnit builds a new instance for each test, so each test
 * gets its own listener on a port the OS picks and its own background thread running Serve. Url
 * reads that port back. Serve stores the Authorization header of each request in m_sAuthorization,
 * which tests read to see whether credentials were sent. Dispose stops the listener, and the
 * blocked accept then throws and ends Serve.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Security;
using System.Net.Sockets;
using System.Security.Authentication;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading;
using ExMonitorCore.WebWatchBotObjects;
using Utility;
using Xunit;

namespace ExMonitor.Tests
{
    public class CertificateMonitorTests : IDisposable
    {
        /// <summary>
        /// The server presents this certificate, and most expected values in the assertions are
        /// read from it rather than written out.
        /// </summary>
        private readonly X509Certificate2 m_oCert = new X509Certificate2(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "test-cert.pfx"), "test");
        /// <summary>
        /// Port 0 lets the OS pick a free port, which is known only after Start.
        /// </summary>
        private readonly TcpListener m_oListener = new TcpListener(IPAddress.Loopback, 0);
        /// <summary>
        /// Written by the server thread and read by the test thread. It stays null until a request
        /// carries an Authorization header.
        /// </summary>
        private string m_sAuthorization;

        public CertificateMonitorTests()
        {
            // Started before the thread so the port is bound when Url is read and AcceptTcpClient
            // has a started listener to wait on.
            m_oListener.Start();
            // A background thread blocked in accept does not keep the test process alive.
            new Thread(Serve) { IsBackground = true }.Start();
        }

        public void Dispose()
        {
            // With the listener stopped, the pending AcceptTcpClient throws SocketException or
            // ObjectDisposedException, and Serve returns.
            m_oListener.Stop();
        }

        private string Url
        {
            get { return string.Format("https://127.0.0.1:{0}/", ((IPEndPoint)m_oListener.LocalEndpoint).Port); }
        }

        /// <summary>
        /// A TLS server with the test's self-signed certificate, answering each request with 200.
        /// </summary>
        private void Serve()
        {
            for (; ; )
            {
                // The first two catches come from the stopped listener and end the loop. I/O and
                // handshake failures belong to one client, and the loop goes on to the next
                // connection.
                try
                {
                    using (TcpClient oClient = m_oListener.AcceptTcpClient())
                    using (SslStream oSsl = new SslStream(oClient.GetStream()))
                    {
                        // No client certificate is asked for, only TLS 1.2 is offered, and
                        // revocation is not checked.
                        oSsl.AuthenticateAsServer(m_oCert, false, SslProtocols.Tls12, false);
                        StreamReader oReader = new StreamReader(oSsl, Encoding.ASCII);
                        // Reads header lines up to the blank line that ends them, or up to end of
                        // stream, where ReadLine gives null. Any request body is left unread.
                        for (string sLine = oReader.ReadLine(); !string.IsNullOrEmpty(sLine); sLine = oReader.ReadLine())
                        {
                            // 14 is the length of "Authorization:", so "Authorization: Basic abc"
                            // stores "Basic abc".
                            if (sLine.StartsWith("Authorization:")) m_sAuthorization = sLine.Substring(14).Trim();
                        }
                        // Content-Length 2 matches the "ok" body. Connection: close agrees with
                        // the using block, which closes the connection after this one reply.
                        byte[] aReply = Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Length: 2\r\nConnection: close\r\n\r\nok");
                        oSsl.Write(aReply, 0, aReply.Length);
                    }
                }
                catch (SocketException) { return; }
                catch (ObjectDisposedException) { return; }
                catch (IOException) { }
                catch (AuthenticationException) { }
            }
        }

        [Fact]
        public void InitializeReadsTheServerCertificate()
        {
            CertificateMonitor oMonitor = new CertificateMonitor(new Util());
            Assert.True(oMonitor.Initialize(Url));

            Assert.Equal(m_oCert.Subject, oMonitor.GetSubject());
            Assert.Contains("CN=127.0.0.1", oMonitor.GetIssuer());
            Assert.Equal("1234ABCD", oMonitor.GetSerialNumber());
            Assert.Equal(m_oCert.Thumbprint, oMonitor.GetFingerprint());
            // NotAfter and NotBefore are local times, and the monitor is expected to return them
            // in this exact text format.
            Assert.Equal(m_oCert.NotAfter.ToString("yyyy-MM-dd HH:mm:ss"), oMonitor.GetExpirationDate());
            Assert.Equal(m_oCert.NotBefore.ToString("yyyy-MM-dd HH:mm:ss"), oMonitor.GetEffectiveDate());
            Assert.Equal("RSA", oMonitor.GetPublicKeyAlgorithm());
            Assert.Equal(2048, oMonitor.GetPublicKeyLength());
            Assert.Equal("3", oMonitor.GetVersion());
            Assert.Contains("KeyEncipherment", oMonitor.GetUsage());
            Assert.Equal(m_oCert.GetPublicKeyString(), oMonitor.GetPublicKey());
            // Null shows that Initialize given only a URL sends no Authorization header.
            Assert.Null(m_sAuthorization);

            // GetAllData must agree with the single getters.
            ExMonitorCore.Models.CertificateData oData = oMonitor.GetAllData();
            Assert.Equal(m_oCert.Subject, oData.Subject);
            Assert.Equal("1234ABCD", oData.SerialNumber);
            Assert.Equal(oMonitor.GetSignatureAlgorithm(), oData.SignatureAlgorithm);
        }

        [Fact]
        public void GettersBeforeInitializeSayNotInitialized()
        {
            CertificateMonitor oMonitor = new CertificateMonitor(new Util());
            Assert.Null(oMonitor.GetSubject());
            // Before Initialize, string getters give null, the key length gives -1 and LastError
            // says the monitor is not initialized.
            Assert.Equal(-1, oMonitor.GetPublicKeyLength());
            Assert.Equal("Not Initialized", oMonitor.LastError);
        }

        [Fact]
        public void NothingListeningGivesFalseWithTheError()
        {
            // Nothing listens on this port, so the connection is refused.
            int nPort = FreePort.Next();

            Util oUtil = new Util();
            CertificateMonitor oMonitor = new CertificateMonitor(oUtil);
            Assert.False(oMonitor.Initialize(string.Format("https://127.0.0.1:{0}/", nPort)));
            // The failure is recorded in the Util passed to the constructor, with exception
            // details.
            Assert.False(string.IsNullOrEmpty(oUtil.LastError));
            Assert.Contains("Exception Details:", oUtil.ErrorCollectionStrings);
            Assert.Null(oMonitor.GetSubject());
        }

        [Fact]
        public void BasicAuthenticationReachesTheServer()
        {
            CertificateMonitor oMonitor = new CertificateMonitor(new Util());
            Assert.True(oMonitor.Initialize(Url, "watcher", "s3cret"));
            // Basic scheme: base64 of the UTF-8 bytes of user name, colon and password.
            Assert.Equal("Basic " + Convert.ToBase64String(Encoding.UTF8.GetBytes("watcher:s3cret")), m_sAuthorization);
        }
    }
}
