// Stand-in for the game's servers (not rebuilt; a plain stand-in): the self-signed certificate of the HTTPS sign-in
// host (game-service.example), made at first start and kept as PEM files (certificate, and its private key beside it).
using System;
using System.IO;
using System.Net;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;

namespace GameServer
{
    public static class Certificate
    {
        /// <summary>
        /// The certificate at certPath with its key at keyPath when both are there, name hostName and are valid for
        /// another day; otherwise a new self-signed one (RSA 2048, SHA-256, ten years) written to both paths.
        /// made tells which happened.
        /// </summary>
        public static X509Certificate2 LoadOrCreate(string certPath, string keyPath, string hostName, out bool made)
        {
            made = false;
            if (File.Exists(certPath) && File.Exists(keyPath))
            {
                try
                {
                    X509Certificate2 existing = X509Certificate2.CreateFromPemFile(certPath, keyPath);
                    if (existing.HasPrivateKey && existing.NotAfter > DateTime.Now.AddDays(1) && existing.MatchesHostname(hostName))
                        return existing;
                }
                catch (CryptographicException)
                {
                }
            }
            using (RSA rsa = RSA.Create(2048))
            {
                CertificateRequest req = new CertificateRequest("CN=" + hostName, rsa, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);
                SubjectAlternativeNameBuilder san = new SubjectAlternativeNameBuilder();
                san.AddDnsName(hostName);
                san.AddDnsName("localhost");
                san.AddIpAddress(IPAddress.Loopback);
                req.CertificateExtensions.Add(san.Build());
                req.CertificateExtensions.Add(new X509BasicConstraintsExtension(false, false, 0, true));
                req.CertificateExtensions.Add(new X509KeyUsageExtension(X509KeyUsageFlags.DigitalSignature | X509KeyUsageFlags.KeyEncipherment, true));
                req.CertificateExtensions.Add(new X509EnhancedKeyUsageExtension(new OidCollection { new Oid("1.3.6.1.5.5.7.3.1") }, false));
                req.CertificateExtensions.Add(new X509SubjectKeyIdentifierExtension(req.PublicKey, false));
                using (X509Certificate2 cert = req.CreateSelfSigned(DateTimeOffset.Now.AddDays(-1), DateTimeOffset.Now.AddYears(10)))
                {
                    string dir = Path.GetDirectoryName(Path.GetFullPath(certPath));
                    if (!string.IsNullOrEmpty(dir))
                        Directory.CreateDirectory(dir);
                    File.WriteAllText(certPath, cert.ExportCertificatePem() + "\n");
                    File.WriteAllText(keyPath, rsa.ExportPkcs8PrivateKeyPem() + "\n");
                    if (!OperatingSystem.IsWindows())
                        File.SetUnixFileMode(keyPath, UnixFileMode.UserRead | UnixFileMode.UserWrite);
                }
            }
            made = true;
            return X509Certificate2.CreateFromPemFile(certPath, keyPath);
        }
    }
}
