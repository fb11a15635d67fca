// Stand-in for OpenSSL.Crypto.RSA (OpenSSL.NET, not served): generates an RSA key pair, writes it as PEM
// ("RSA PRIVATE KEY" and "PUBLIC KEY") and runs raw RSA without padding, handed on to BouncyCastle.
using System;
using System.IO;
using OpenSSL.Core;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Crypto.Generators;
using Org.BouncyCastle.Crypto.Parameters;
using Org.BouncyCastle.Math;
using Org.BouncyCastle.OpenSsl;
using Org.BouncyCastle.Security;

namespace OpenSSL.Crypto
{
    public class RSA : IDisposable
    {
        public enum Padding
        {
            None
        }

        private RsaKeyParameters chavePublica;
        private RsaKeyParameters chavePrivada;

        public RSA()
        {
        }

        internal RSA(RsaKeyParameters chavePublica, RsaKeyParameters chavePrivada)
        {
            this.chavePublica = chavePublica;
            this.chavePrivada = chavePrivada;
        }

        public BigNumber PublicModulus => new BigNumber(chavePublica.Modulus);

        public BigNumber PublicExponent => new BigNumber(chavePublica.Exponent);

        public string PrivateKeyAsPEM => Pem(new AsymmetricCipherKeyPair(chavePublica, chavePrivada));

        public string PublicKeyAsPEM => Pem(chavePublica);

        public void GenerateKeys(int bits, BigNumber e, object callback, object arg)
        {
            var gerador = new RsaKeyPairGenerator();
            gerador.Init(new RsaKeyGenerationParameters(e.Value, new SecureRandom(), bits, 80));
            var par = gerador.GenerateKeyPair();
            chavePublica = (RsaKeyParameters)par.Public;
            chavePrivada = (RsaKeyParameters)par.Private;
        }

        public byte[] PrivateEncrypt(byte[] msg, Padding padding) => Processar(msg, chavePrivada, true);

        public byte[] PublicEncrypt(byte[] msg, Padding padding) => Processar(msg, chavePublica, true);

        public byte[] PrivateDecrypt(byte[] msg, Padding padding) => Processar(msg, chavePrivada, false);

        public byte[] PublicDecrypt(byte[] msg, Padding padding) => Processar(msg, chavePublica, false);

        public void Dispose()
        {
        }

        /// <summary>
        /// Raw RSA: the block to the key's exponent modulo its modulus, as many bytes as the modulus. A block
        /// to cipher must be exactly that long, one to decipher no longer, and its value below the modulus.
        /// </summary>
        private static byte[] Processar(byte[] bloco, RsaKeyParameters chave, bool cifrar)
        {
            if (chave == null)
                throw new InvalidOperationException("RSA key not loaded.");

            var tamanho = (chave.Modulus.BitLength + 7) / 8;
            if (cifrar ? bloco.Length != tamanho : bloco.Length > tamanho)
                throw new ArgumentException("Data size does not match the RSA key size.");

            var valor = new BigInteger(1, bloco);
            if (valor.CompareTo(chave.Modulus) >= 0)
                throw new ArgumentException("Data too large for the RSA modulus.");

            var resultado = valor.ModPow(chave.Exponent, chave.Modulus).ToByteArrayUnsigned();
            var saida = new byte[tamanho];
            Buffer.BlockCopy(resultado, 0, saida, tamanho - resultado.Length, resultado.Length);
            return saida;
        }

        private static string Pem(object chave)
        {
            using (var texto = new StringWriter())
            {
                var escritor = new PemWriter(texto);
                escritor.WriteObject(chave);
                escritor.Writer.Flush();
                return texto.ToString();
            }
        }
    }
}
