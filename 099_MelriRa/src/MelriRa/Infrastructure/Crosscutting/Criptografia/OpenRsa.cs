namespace MelriRa.Infrastructure.Crosscutting.Criptografia
{
    using System;
    using System.IO;
    using System.Runtime.CompilerServices;
    using System.Text;

    using App.Security.Rsa;

    using OpenSSL.Core;
    using OpenSSL.Crypto;

    /// <summary>
    /// Classe utilitária para geração do par de chaves RSA e cifragem/decifragem utilizando-se OpenSSL.
    /// </summary>
    public class OpenRsa
    {
        #region Métodos Públicos
        /// <summary>
        /// Gera o par de chaves RSA.
        /// </summary>
        /// <param name="tamanhoChave">Tamanho da chave.</param>
        /// <param name="chavePrivada">Chave privada.</param>
        /// <param name="chavePublica">Chave pública.</param>
        /// <param name="moduloPublico">Módulo público.</param>
        /// <param name="expoentePublico">Expoente público.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void GerarParDeChaves(
            TamanhoChave tamanhoChave, 
            out string chavePrivada, 
            out string chavePublica, 
            out string moduloPublico, 
            out string expoentePublico)
        {
            using (var rsa = new RSA())
            {
                switch (tamanhoChave)
                {
                    case TamanhoChave.Bits512:
                        rsa.GenerateKeys(512, new BigNumber(3), null, null);
                        break;
                    case TamanhoChave.Bits1024:
                        rsa.GenerateKeys(1024, new BigNumber(3), null, null);
                        break;
                    case TamanhoChave.Bits2048:
                        rsa.GenerateKeys(2048, new BigNumber(3), null, null);
                        break;
                }

                chavePrivada = rsa.PrivateKeyAsPEM;
                chavePublica = rsa.PublicKeyAsPEM;
                moduloPublico = rsa.PublicModulus.ToString();
                expoentePublico = rsa.PublicExponent.ToString();
            }
        }

        /// <summary>
        /// Gera o par de chaves em arquivo RSA.
        /// </summary>
        /// <param name="tamanhoChave">Tamanho da chave.</param>
        /// <param name="nomeArquivoChavePrivada">Nome do arquivo da chave privada.</param>
        /// <param name="nomeArquivoChavePublica">Nome do arquivo da chave pública.</param>
        /// <param name="nomeArquivoModuloExpoentePublico">Nome do arquivo do módulo e expoente público.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void GerarParDeChavesEmArquivo(
            TamanhoChave tamanhoChave, 
            string nomeArquivoChavePrivada, 
            string nomeArquivoChavePublica, 
            string nomeArquivoModuloExpoentePublico)
        {
            string chavePrivada;
            string chavePublica;
            string moduloPublico;
            string expoentePublico;

            GerarParDeChaves(tamanhoChave, out chavePrivada, out chavePublica, out moduloPublico, out expoentePublico);

            using (var arquivo = File.CreateText(nomeArquivoChavePrivada))
            {
                arquivo.Write(chavePrivada);
                arquivo.Close();
            }

            using (var arquivo = File.CreateText(nomeArquivoChavePublica))
            {
                arquivo.Write(chavePublica);
                arquivo.Close();
            }

            using (var arquivo = File.CreateText(nomeArquivoModuloExpoentePublico))
            {
                arquivo.WriteLine("-----BEGIN RSA PUBLIC MODULUS-----" + moduloPublico + "-----END RSA PUBLIC MODULUS-----");
                arquivo.Write("-----BEGIN RSA PUBLIC EXPONENT-----" + expoentePublico + "-----END RSA PUBLIC EXPONENT-----");
                arquivo.Close();
            }
        }

        /// <summary>
        /// Cifra a informação utilizando-se a chave privada.
        /// </summary>
        /// <param name="informacao">Informação binária.</param>
        /// <param name="chavePrivada">Chave privada.</param>
        /// <returns>Informação cifrada.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static byte[] CifrarComChavePrivada(byte[] informacao, string chavePrivada)
        {
            return Environment.Is64BitProcess ? (byte[])PemRsaKeys.ProcessRsaBlock(informacao, chavePrivada, true, true) : CifrarComChavePrivada32(informacao, chavePrivada);
        }

        /// <summary>
        /// Cifra com chave privada utilizando-se 32 bits.
        /// </summary>
        /// <param name="informacao">Informação binária.</param>
        /// <param name="chavePrivada">Chave privada.</param>
        /// <returns>Informação cifrada.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static byte[] CifrarComChavePrivada32(byte[] informacao, string chavePrivada)
        {
            using (var rsaChave = CryptoKey.FromPrivateKey(new BIO(chavePrivada), null, null))
            using (var rsa = rsaChave.GetRSA())
            {
                return rsa.PrivateEncrypt(informacao, RSA.Padding.None);
            }
        }

        /// <summary>
        /// Cifra a informação utilizando-se a chave privada.
        /// </summary>
        /// <param name="informacao">Informação.</param>
        /// <param name="chavePrivada">Chave privada.</param>
        /// <returns>Informação cifrada.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string CifrarComChavePrivada(string informacao, string chavePrivada)
        {
            return Convert.ToBase64String(CifrarComChavePrivada(Encoding.UTF8.GetBytes(informacao), chavePrivada));
        }

        /// <summary>
        /// Cifra a informação utilizando-se a chave pública.
        /// </summary>
        /// <param name="informacao">Informação binária.</param>
        /// <param name="chavePublica">Chave pública.</param>
        /// <returns>Informação cifrada.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static byte[] CifrarComChavePublica(byte[] informacao, string chavePublica)
        {
            return Environment.Is64BitProcess ? (byte[])PemRsaKeys.ProcessRsaBlock(informacao, chavePublica, false, true) : CifrarComChavePublica32(informacao, chavePublica);
        }

        /// <summary>
        /// Cifra com chave pública em 32 bits.
        /// </summary>
        /// <param name="informacao">Informação binária.</param>
        /// <param name="chavePublica">Chave pública.</param>
        /// <returns>Informação cifrada.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static byte[] CifrarComChavePublica32(byte[] informacao, string chavePublica)
        {
            using (var rsaChave = CryptoKey.FromPublicKey(new BIO(chavePublica), null, null))
            using (var rsa = rsaChave.GetRSA())
            {
                return rsa.PublicEncrypt(informacao, RSA.Padding.None);
            }
        }

        /// <summary>
        /// Cifra a informação utilizando-se a chave pública.
        /// </summary>
        /// <param name="informacao">Informação.</param>
        /// <param name="chavePublica">Chave pública.</param>
        /// <returns>Informação cifrada.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string CifrarComChavePublica(string informacao, string chavePublica)
        {
            return Convert.ToBase64String(CifrarComChavePublica(Encoding.UTF8.GetBytes(informacao), chavePublica));
        }

        /// <summary>
        /// Decifra a informação utilizando-se a chave privada.
        /// </summary>
        /// <param name="informacao">Informação binária.</param>
        /// <param name="chavePrivada">Chave privada.</param>
        /// <returns>Informação decifrada.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static byte[] DecifrarComChavePrivada(byte[] informacao, string chavePrivada)
        {
            return Environment.Is64BitProcess ? (byte[])PemRsaKeys.ProcessRsaBlock(informacao, chavePrivada, true, false) : DecifrarComChavePrivada32(informacao, chavePrivada);
        }

        /// <summary>
        /// Decifra com chave privada utilizando-se 32 bits.
        /// </summary>
        /// <param name="informacao">Informação binária.</param>
        /// <param name="chavePrivada">Chave privada.</param>
        /// <returns>Informação decifrada.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static byte[] DecifrarComChavePrivada32(byte[] informacao, string chavePrivada)
        {
            using (var rsaChave = CryptoKey.FromPrivateKey(new BIO(chavePrivada), null, null))
            using (var rsa = rsaChave.GetRSA())
            {
                return rsa.PrivateDecrypt(informacao, RSA.Padding.None);
            }
        }

        /// <summary>
        /// Decifra a informação utilizando-se a chave privada.
        /// </summary>
        /// <param name="informacao">Informação.</param>
        /// <param name="chavePrivada">Chave privada.</param>
        /// <returns>Informação decifrada.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string DecifrarComChavePrivada(string informacao, string chavePrivada)
        {
            return Encoding.UTF8.GetString(DecifrarComChavePrivada(Convert.FromBase64String(informacao), chavePrivada));
        }

        /// <summary>
        /// Decifra a informação utilizando-se a chave pública.
        /// </summary>
        /// <param name="informacao">Informação binária.</param>
        /// <param name="chavePublica">Chave pública.</param>
        /// <returns>Informação decifrada.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static byte[] DecifrarComChavePublica(byte[] informacao, string chavePublica)
        {
            return Environment.Is64BitProcess ? (byte[])PemRsaKeys.ProcessRsaBlock(informacao, chavePublica, false, false) : DecifrarComChavePublica32(informacao, chavePublica);
        }

        /// <summary>
        /// Decifra com chave pública em 32 bits.
        /// </summary>
        /// <param name="informacao">Informação binária.</param>
        /// <param name="chavePublica">Chave pública.</param>
        /// <returns>Informação decifrada.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static byte[] DecifrarComChavePublica32(byte[] informacao, string chavePublica)
        {
            using (var rsaChave = CryptoKey.FromPublicKey(new BIO(chavePublica), null, null))
            using (var rsa = rsaChave.GetRSA())
            {
                return rsa.PublicDecrypt(informacao, RSA.Padding.None);
            }
        }

        /// <summary>
        /// Decifra a informação utilizando-se a chave pública.
        /// </summary>
        /// <param name="informacao">Informação binária.</param>
        /// <param name="chavePublica">Chave pública.</param>
        /// <returns>Informação decifrada.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string DecifrarComChavePublica(string informacao, string chavePublica)
        {
            return Encoding.UTF8.GetString(DecifrarComChavePublica(Convert.FromBase64String(informacao), chavePublica));
        }

        /// <summary>
        /// Cifra a informação utilizando-se a chave privada do arquivo.
        /// </summary>
        /// <param name="informacao">Informação binária.</param>
        /// <param name="nomeArquivo">Nome arquivo da chave privada.</param>
        /// <returns>Informação cifrada.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static byte[] CifrarComChavePrivadaEmArquivo(byte[] informacao, string nomeArquivo)
        {
            return CifrarComChavePrivada(informacao, File.ReadAllText(nomeArquivo));
        }

        /// <summary>
        /// Cifra a informação utilizando-se a chave privada do arquivo.
        /// </summary>
        /// <param name="informacao">Informação.</param>
        /// <param name="nomeArquivo">Nome do arquivo que contém a chave privada.</param>
        /// <returns>Informação cifrada.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string CifrarComChavePrivadaEmArquivo(string informacao, string nomeArquivo)
        {
            return Convert.ToBase64String(CifrarComChavePrivadaEmArquivo(Encoding.UTF8.GetBytes(informacao), nomeArquivo));
        }

        /// <summary>
        /// Cifra a informação utilizando-se a chave pública do arquivo.
        /// </summary>
        /// <param name="informacao">Informação binária.</param>
        /// <param name="nomeArquivo">Nome do arquivo que contém a chave pública.</param>
        /// <returns>Informação cifrada.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static byte[] CifrarComChavePublicaEmArquivo(byte[] informacao, string nomeArquivo)
        {
            return CifrarComChavePublica(informacao, File.ReadAllText(nomeArquivo));
        }

        /// <summary>
        /// Cifra a informação utilizando-se a chave pública do arquivo.
        /// </summary>
        /// <param name="informacao">Informação.</param>
        /// <param name="nomeArquivo">Nome do arquivo que contém a chave pública.</param>
        /// <returns>Informação cifrada.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string CifrarComChavePublicaEmArquivo(string informacao, string nomeArquivo)
        {
            return Convert.ToBase64String(CifrarComChavePublicaEmArquivo(Encoding.UTF8.GetBytes(informacao), nomeArquivo));
        }

        /// <summary>
        /// Decifra a informação utilizando-se a chave privada do arquivo.
        /// </summary>
        /// <param name="informacao">Informação binária.</param>
        /// <param name="nomeArquivo">Nome arquivo da chave privada.</param>
        /// <returns>Informação decifrada.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string DecifrarComChavePrivadaEmArquivo(byte[] informacao, string nomeArquivo)
        {
            return Encoding.UTF8.GetString(DecifrarComChavePrivada(informacao, File.ReadAllText(nomeArquivo)));
        }

        /// <summary>
        /// Decifra a informação utilizando-se a chave privada do arquivo.
        /// </summary>
        /// <param name="informacao">Informação.</param>
        /// <param name="nomeArquivo">Nome do arquivo que contém a chave privada.</param>
        /// <returns>Informação decifrada.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string DecifrarComChavePrivadaEmArquivo(string informacao, string nomeArquivo)
        {
            return DecifrarComChavePrivadaEmArquivo(Convert.FromBase64String(informacao), nomeArquivo);
        }

        /// <summary>
        /// Decifra a informação utilizando-se a chave pública do arquivo.
        /// </summary>
        /// <param name="informacao">Informação binária.</param>
        /// <param name="nomeArquivo">Nome do arquivo que contém a chave pública.</param>
        /// <returns>Informação decifrada.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string DecifrarComChavePublicaEmArquivo(byte[] informacao, string nomeArquivo)
        {
            return Encoding.UTF8.GetString(DecifrarComChavePublica(informacao, File.ReadAllText(nomeArquivo)));
        }

        /// <summary>
        /// Decifra a informação utilizando-se a chave pública do arquivo.
        /// </summary>
        /// <param name="informacao">Informação.</param>
        /// <param name="nomeArquivo">Nome do arquivo que contém a chave pública.</param>
        /// <returns>Informação decifrada.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string DecifrarComChavePublicaEmArquivo(string informacao, string nomeArquivo)
        {
            return DecifrarComChavePublicaEmArquivo(Convert.FromBase64String(informacao), nomeArquivo);
        }
        #endregion
    }
} 
