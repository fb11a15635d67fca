using System;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.Configuracoes
{
    /// <summary>
    /// The Windows CryptoAPI calls that hand a smart-card certificate its PIN, so that signing
    /// does not ask for it.
    /// </summary>
    internal static class SafeNativeMethods
    {
        internal enum CryptContextFlags : uint
        {
            Silent = 0x40
        }

        internal enum CryptParameter : uint
        {
            KeyExchangePin = 0x20
        }

        internal enum CertificateProperty : uint
        {
            CryptoProviderHandle = 0x1
        }

        [DllImport("advapi32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        internal static extern bool CryptAcquireContext(ref IntPtr hProv, string containerName, string providerName, int providerType, CryptContextFlags flags);

        [DllImport("advapi32.dll", SetLastError = true)]
        internal static extern bool CryptSetProvParam(IntPtr hProv, CryptParameter dwParam, [In] byte[] pbData, uint dwFlags);

        [DllImport("crypt32.dll", SetLastError = true)]
        internal static extern bool CertSetCertificateContextProperty(IntPtr pCertContext, CertificateProperty propertyId, uint dwFlags, IntPtr pvData);

        /// <summary>
        /// Runs the call and turns its failure into the Windows error it left.
        /// </summary>
        internal static void Execute(Func<bool> chamada)
        {
            if (!chamada())
                throw new Win32Exception(Marshal.GetLastWin32Error());
        }
    }
}
