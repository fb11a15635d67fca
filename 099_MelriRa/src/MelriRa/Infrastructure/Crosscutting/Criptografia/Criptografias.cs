/*
 * Encrypts and decrypts UTF-8 text with raw RSA exponentiation over key numbers read from an XML
 * public key and an optional PrivateKey.xml file. The key constructor loads the public key first,
 * then tries the private file, and any failure there is swallowed. Each public method checks a
 * loaded flag, converts text or Base64 into a MyBigInteger, calls modPow with one exponent and the
 * shared modulus, and converts the result back. Key numbers and flags are static, so every
 * instance in the process sees the values set by the last load.
 */
using System;
using System.Security.Cryptography;
using System.IO;
using System.Text;
using System.Runtime.CompilerServices;

using System.Numerics;

namespace MelriRa.Infrastructure.Crosscutting.Criptografia
{
    public class Criptografias : IDisposable
    {
        /// <summary>
        /// Set only by the key constructor; the parameterless constructor leaves it null.
        /// </summary>
        private readonly string publicKeyXml;
        private readonly RSACryptoServiceProvider rsa;
        /// <summary>
        /// Static, so loading keys in one instance replaces the exponents and modulus used by every
        /// other instance.
        /// </summary>
        private static MyBigInteger privateExponent;
        private static MyBigInteger publicExponent;
        private static MyBigInteger modulus;
        /// <summary>
        /// Also static: a new instance built without a key reports whatever an earlier load left
        /// here, false if nothing was loaded.
        /// </summary>
        private static bool privateKeyLoaded;
        private static bool publicKeyLoaded;
        public bool IsPrivateKeyLoaded
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return privateKeyLoaded;
            }
        }

        public bool IsPublicKeyLoaded
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return publicKeyLoaded;
            }
        }

        /// <summary>
        /// Order matters: LoadPublicKey sets the public state first, so if LoadPrivateKey fails the
        /// instance still works with the public key alone.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Criptografias(string chavePublica)
        {
            rsa = new RSACryptoServiceProvider();
            publicKeyXml = chavePublica;
            LoadPublicKey();
            LoadPrivateKey();
        }

        /// <summary>
        /// Loads no key; the encrypt and decrypt methods then rely on static state from an earlier
        /// instance and throw if none was loaded.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Criptografias()
        {
            rsa = new RSACryptoServiceProvider();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void LoadPublicKey()
        {
            ImportXmlKey(rsa, publicKeyXml);
            RSAParameters parameters = ExportRsaParameters(rsa, false);
            modulus = new MyBigInteger(parameters.Modulus);
            publicExponent = new MyBigInteger(parameters.Exponent);
            publicKeyLoaded = true;
            // Cleared because the modulus was just replaced, so a previously loaded private
            // exponent would no longer match it.
            privateKeyLoaded = false;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void LoadPrivateKey()
        {
            try
            {
                // Relative path, so the file is looked up in the process's current working
                // directory.
                if (!FileExists("PrivateKey.xml"))
                {
                    throw new FileNotFoundException("Arquivo não encontrado: PrivateKey.xml");
                }
                // Replaces the key imported from publicKeyXml, so the modulus and public exponent
                // from this file override those from the constructor argument.
                ImportXmlKey(rsa, ReadFileText("PrivateKey.xml"));
                RSAParameters rSAParameters = ExportRsaParameters(rsa, true);
                privateExponent = new MyBigInteger(rSAParameters.D);
                publicExponent = new MyBigInteger(rSAParameters.Exponent);
                modulus = new MyBigInteger(rSAParameters.Modulus);
                privateKeyLoaded = true;
                publicKeyLoaded = true;
            }
            catch (Exception)
            {
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public string GerarCriptografiaPrivada(string texto)
        {
            if (!IsPrivateKeyLoaded)
            {
                throw new CryptographicException("Chave privada precisa estar carregada antes de encriptar.");
            }
            // Text goes through UTF-8 bytes, a MyBigInteger, modPow with the private exponent,
            // bytes, then Base64; DescriptografarPublico reverses it with the public exponent.
            return (string)ToBase64(ToByteArray(ModPow(new MyBigInteger((byte[])GetEncodedBytes(GetUtf8Encoding(), texto)), privateExponent, modulus)));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public string GerarCriptografiaPublica(string texto)
        {
            if (!IsPublicKeyLoaded)
            {
                throw new CryptographicException("Chave pública precisa estar carregada antes de encriptar.");
            }
            // Same chain with the public exponent; DescriptografarPrivado reverses it, and a text
            // whose number is not below the modulus cannot round-trip because modular results are
            // reduced.
            return (string)ToBase64(ToByteArray(ModPow(new MyBigInteger((byte[])GetEncodedBytes(GetUtf8Encoding(), texto)), publicExponent, modulus)));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public string DescriptografarPrivado(string textoCriptografado)
        {
            if (!IsPrivateKeyLoaded)
            {
                throw new CryptographicException("Chave privada precisa estar carregada antes de encriptar.");
            }
            // Base64 input is decoded to bytes before exponentiation; an invalid Base64 string
            // makes Convert.FromBase64String throw FormatException.
            MyBigInteger c = (MyBigInteger)ModPow(new MyBigInteger((byte[])FromBase64(textoCriptografado)), privateExponent, modulus);
            return (string)GetDecodedString(GetUtf8Encoding(), (byte[])ToByteArray(c));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public string DescriptografarPublico(string textoCriptografado)
        {
            if (!IsPublicKeyLoaded)
            {
                throw new CryptographicException("Chave pública precisa estar carregada antes de encriptar.");
            }
            MyBigInteger c = (MyBigInteger)ModPow(new MyBigInteger((byte[])FromBase64(textoCriptografado)), publicExponent, modulus);
            return (string)GetDecodedString(GetUtf8Encoding(), (byte[])ToByteArray(c));
        }

        /// <summary>
        /// Clears only the RSACryptoServiceProvider; the static key numbers and loaded flags stay
        /// set after Dispose.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Dispose()
        {
            ClearAlgorithm(rsa);
        }

        /// <summary>
        /// Helpers take object and cast inside, so an argument of the wrong type throws
        /// InvalidCastException at the cast.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ImportXmlKey(object algorithm, object xml)
        {
            ((AsymmetricAlgorithm)algorithm).FromXmlString((string)xml);
        }

        /// <summary>
        /// With includePrivateParameters true this throws if the imported key has no private part,
        /// which LoadPrivateKey's catch absorbs.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static RSAParameters ExportRsaParameters(object algorithm, bool includePrivateParameters)
        {
            return ((RSA)algorithm).ExportParameters(includePrivateParameters);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool FileExists(object path)
        {
            return File.Exists((string)path);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ReadFileText(object path)
        {
            return File.ReadAllText((string)path);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetUtf8Encoding()
        {
            return Encoding.UTF8;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetEncodedBytes(object encoding, object text)
        {
            return ((Encoding)encoding).GetBytes((string)text);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ModPow(object value, object exponent, object mod)
        {
            return ((MyBigInteger)value).modPow((MyBigInteger)exponent, (MyBigInteger)mod);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ToByteArray(object value)
        {
            return ((MyBigInteger)value).getBytes();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ToBase64(object bytes)
        {
            return Convert.ToBase64String((byte[])bytes);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object FromBase64(object text)
        {
            return Convert.FromBase64String((string)text);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetDecodedString(object encoding, object bytes)
        {
            return ((Encoding)encoding).GetString((byte[])bytes);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ClearAlgorithm(object algorithm)
        {
            ((AsymmetricAlgorithm)algorithm).Clear();
        }
    }
}
