/*
 * Loads a signing certificate by thumbprint from the current user's personal store, checks that it
 * exists and has not expired, and wraps it so it can be retrieved as a CertificadoDigital. A
 * static factory caches one facade per company reference and thumbprint, so repeated requests
 * reuse the certificate already loaded. A separate helper attaches a private-key PIN to a
 * certificate through native crypto calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using MelriRa.Infrastructure.Crosscutting.DFe.Util.Configuracoes;
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.Configuracoes;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Validation;

namespace MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.Configuracoes
{
    public class CertificadoDigitalFacade : ICertificadoDigitalFacade
    {
        private readonly CertificadoDigital _certificadoDigital;

        public CertificadoDigitalFacade(string tumbPrint)
        {
            var store = new X509Store("MY", StoreLocation.CurrentUser);
            // OpenExistingOnly makes opening fail if the store does not exist, rather than
            // creating it.
            store.Open(OpenFlags.OpenExistingOnly);

            // Keeps only certificates with the DigitalSignature key usage, then filters them by
            // exact thumbprint. The false argument keeps expired or untrusted certificates, so the
            // expiry check below can report them.
            var certfificados = store.Certificates
                .Find(X509FindType.FindByKeyUsage, X509KeyUsageFlags.DigitalSignature, false)
                .Find(X509FindType.FindByThumbprint, tumbPrint, false);

            AssertionConcern.AssertArgumentFalse(certfificados.Count == 0, "Certificado digital não indicado.");

            var certificado = certfificados[0];

            AssertionConcern.AssertArgumentNotNull(certificado, "Não foi possível carregar o certificado digital.");

            var diasValidadeCertificado = certificado.NotAfter.Subtract(DateTime.Now);

            // TimeSpan.Days truncates toward zero, so a certificate that expired less than a day
            // ago gives 0 and passes the range check. A certificate that expired 2.5 days ago
            // gives -2, fails, and the message reports 2 days.
            AssertionConcern.AssertArgumentRange(diasValidadeCertificado.Days, 0, int.MaxValue, $"Certificado vencido a {diasValidadeCertificado.Days * -1} dias.");
            
            _certificadoDigital = new CertificadoDigital(certificado);
        }

        public string Thumbprint
        {
            get { return _certificadoDigital?.Certificado?.Thumbprint ?? string.Empty; }
        }

        public TCertificadoDigital Obter<TCertificadoDigital>() where TCertificadoDigital : class
        {
            return _certificadoDigital as TCertificadoDigital;
        }
    }

    public class CertificadoDigitalFacadeFactory
    {
        /// <summary>
        /// This list is created on the first Criar call and kept for the process lifetime.
        /// </summary>
        private static IList<KeyValuePair<string, CertificadoDigitalFacade>> _certificados;

        public static ICertificadoDigitalFacade Criar(string tumbPrint, string empresaReferencia)
        {
            if (HelperObject.IsNull(_certificados))
            {
                _certificados = new List<KeyValuePair<string, CertificadoDigitalFacade>>();
            }

            // A cache hit needs both the company reference and the thumbprint to match. With no
            // match, FirstOrDefault returns a default pair whose Value is null, and the check
            // below relies on that.
            var parCertificadoEmpresaRef = _certificados.FirstOrDefault(x => x.Key == empresaReferencia && x.Value.Thumbprint == tumbPrint);

            if (HelperObject.IsNotNull(parCertificadoEmpresaRef.Value))
            {
                return parCertificadoEmpresaRef.Value;
            }

            // On a miss the certificate is loaded here. If the constructor's assertions throw,
            // nothing is added to the cache.
            var novoCertificadoAssociacao = new CertificadoDigitalFacade(tumbPrint);
            _certificados.Add(new KeyValuePair<string, CertificadoDigitalFacade>(empresaReferencia, novoCertificadoAssociacao));

            return novoCertificadoAssociacao;
        }
    }

    public class X509Certificate2Extension
    {
        public static void SetPinForPrivateKey(X509Certificate2 certificate, string pin)
        {
            // The cast throws unless the private key is a CSP-backed RSA key.
            var key = (System.Security.Cryptography.RSACryptoServiceProvider)certificate.PrivateKey;

            var providerHandle = IntPtr.Zero;
            // ASCII encoding turns any non-ASCII PIN character into a question mark byte.
            var pinBuffer = System.Text.Encoding.ASCII.GetBytes(pin);

            // The Silent flag acquires a handle to the key's container without any prompt. The
            // handle is then given the PIN and attached to the certificate as its crypto provider.
            SafeNativeMethods.Execute(() =>
                SafeNativeMethods.CryptAcquireContext
                (
                    ref providerHandle,
                    key.CspKeyContainerInfo.KeyContainerName,
                    key.CspKeyContainerInfo.ProviderName,
                    key.CspKeyContainerInfo.ProviderType,
                    SafeNativeMethods.CryptContextFlags.Silent
                )
            );

            SafeNativeMethods.Execute(() => SafeNativeMethods.CryptSetProvParam(providerHandle, SafeNativeMethods.CryptParameter.KeyExchangePin, pinBuffer, 0));

            SafeNativeMethods.Execute(() => SafeNativeMethods.CertSetCertificateContextProperty(certificate.Handle, SafeNativeMethods.CertificateProperty.CryptoProviderHandle, 0, providerHandle));
        }
    }
}
