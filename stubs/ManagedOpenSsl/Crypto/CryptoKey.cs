// Stand-in for OpenSSL.Crypto.CryptoKey (OpenSSL.NET, not served): an RSA key read from PEM text
// ("RSA PRIVATE KEY", "PRIVATE KEY", "PUBLIC KEY" or "RSA PUBLIC KEY"), through BouncyCastle's reader.
using System;
using System.IO;
using OpenSSL.Core;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Crypto.Parameters;
using Org.BouncyCastle.OpenSsl;

namespace OpenSSL.Crypto
{
    public class CryptoKey : IDisposable
    {
        private readonly RsaKeyParameters chavePublica;
        private readonly RsaKeyParameters chavePrivada;

        private CryptoKey(RsaKeyParameters chavePublica, RsaKeyParameters chavePrivada)
        {
            this.chavePublica = chavePublica;
            this.chavePrivada = chavePrivada;
        }

        /// <summary>
        /// Ignores password and arg, so an encrypted PEM key fails here, whereas OpenSSL.NET
        /// decrypts it with the password.
        /// </summary>
        public static CryptoKey FromPrivateKey(BIO bio, string password, object arg)
        {
            var lido = Ler(bio);
            var chave = (RsaPrivateCrtKeyParameters)(lido is AsymmetricCipherKeyPair par ? par.Private : lido);
            return new CryptoKey(new RsaKeyParameters(false, chave.Modulus, chave.PublicExponent), chave);
        }

        public static CryptoKey FromPublicKey(BIO bio, string password, object arg)
        {
            return new CryptoKey((RsaKeyParameters)Ler(bio), null);
        }

        public RSA GetRSA() => new RSA(chavePublica, chavePrivada);

        /// <summary>
        /// Frees nothing, unlike OpenSSL.NET, which releases the native key.
        /// </summary>
        public void Dispose()
        {
        }

        private static object Ler(BIO bio)
        {
            var lido = new PemReader(new StringReader(bio.Text)).ReadObject();
            if (lido == null)
                throw new ArgumentException("No PEM key found.");
            return lido;
        }
    }
}
