/*
 * Holds one certificate's details as settable strings with no validation or conversion, so the
 * dates, key, fingerprint and store type keep whatever text form the code that fills them gives.
 */
namespace ExMonitorCore.Models
{
    /// <summary>
    /// The data of an SSL server certificate, as CertificateMonitor.Initialize reads it.
    /// </summary>
    public class CertificateData
    {
        public string ExpirationDate { get; set; }
        public string EffectiveDate { get; set; }
        public string Fingerprint { get; set; }
        public string Issuer { get; set; }
        public string PublicKey { get; set; }
        public string PublicKeyAlgorithm { get; set; }
        public string SerialNumber { get; set; }
        public string SignatureAlgorithm { get; set; }
        public string Store { get; set; }
        public string StorePassword { get; set; }
        public string StoreType { get; set; }
        public string Subject { get; set; }
        public string Usage { get; set; }
        public string Version { get; set; }
    }
}
