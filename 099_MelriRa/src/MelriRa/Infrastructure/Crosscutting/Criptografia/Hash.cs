using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace MelriRa.Infrastructure.Crosscutting.Criptografia
{
    /// <summary>
    /// Hashes of texts and files, and the product's own private keys. The keys were kept
    /// enciphered inside the product and are not part of this source; the methods that need them
    /// refuse, so nothing signed or sealed with them (activation included) can be made or passed.
    /// </summary>
    public static class Hash
    {
        public static byte[] CalcularMd5Arquivo(string arquivo)
        {
            using (var md5 = MD5.Create())
            using (var stream = File.OpenRead(arquivo))
            {
                return md5.ComputeHash(stream);
            }
        }

        /// <summary>
        /// MD5 of the text, read as UTF-8 or, with usarUtf8 false, in the system's code page.
        /// </summary>
        public static byte[] CalcularMd5Informacao(string informacao, bool usarUtf8)
        {
            var bytes = (usarUtf8 ? Encoding.UTF8 : Encoding.Default).GetBytes(informacao ?? string.Empty);
            using (var md5 = MD5.Create())
            {
                return md5.ComputeHash(bytes);
            }
        }

        /// <summary>
        /// Whether hash is the hexadecimal hash of conteudo (UTF-8) by the given algorithm, in any
        /// letter case.
        /// </summary>
        public static bool Testar(string conteudo, string hash, AlgoritimoHash algoritimo)
        {
            using (var algoritmo = Criar(algoritimo))
            {
                var calculado = BitConverter.ToString(algoritmo.ComputeHash(Encoding.UTF8.GetBytes(conteudo ?? string.Empty))).Replace("-", "");
                return string.Equals(calculado, hash, StringComparison.OrdinalIgnoreCase);
            }
        }

        public static string RetornarChavePrivadaHabilitacaoDecifrada() => throw ChaveIndisponivel();

        public static string RetornarChavePrivadaInformacaoDecifrada() => throw ChaveIndisponivel();

        /// <summary>
        /// The MD5 of the text sealed with the product's information key.
        /// </summary>
        public static string CalcularECifrarMd5Informacao(string informacao, bool usarUtf8) => throw ChaveIndisponivel();

        public static bool DecifrarETestarMd5Informacao(string informacao, string hash) => throw ChaveIndisponivel();

        private static HashAlgorithm Criar(AlgoritimoHash algoritimo)
        {
            switch (algoritimo)
            {
                case AlgoritimoHash.SHA1: return SHA1.Create();
                case AlgoritimoHash.SHA256: return SHA256.Create();
                case AlgoritimoHash.SHA384: return SHA384.Create();
                case AlgoritimoHash.SHA512: return SHA512.Create();
                default: return MD5.Create();
            }
        }

        private static Exception ChaveIndisponivel() =>
            new InvalidOperationException("A chave privada do produto não está disponível.");
    }
}
