using System;
using System.Text;
using System.Security.Cryptography;

namespace MelriRa.Infrastructure.Crosscutting.DFe.Util
{
    /// <summary>
    /// SHA-1 helpers that return the digest as upper-case hex or as Base64.
    /// </summary>
    public static class HashDFe
    {
        /// <summary>
        /// Non-ASCII characters are replaced with '?' before hashing, so accented text hashes
        /// differently than in UTF-8. Output is always 40 hex characters.
        /// </summary>
        public static string GerarHash(string texto)
        {
            //criamos nosso objeto de criptografia
            SHA1 sha1 = SHA1.Create();
            //convertendo a string em um array de bytes
            ASCIIEncoding encoding = new ASCIIEncoding();
            // ASCII encoding here means "ação" and "a?ao" produce the same hash.
            byte[] stream = encoding.GetBytes(texto);
            //pegamos o hash dos bytes
            stream = sha1.ComputeHash(stream);
            //monstando o hash
            StringBuilder sb = new StringBuilder();
            //percorrendo cada byte
            foreach (byte b in stream)
            {
                //print the byte as a two characterr upper case hexadecimal value.
                sb.Append(b.ToString("X2"));
            }
            //retornamos o hash criado  
            return sb.ToString();
        }

        /// <summary>
        /// Same SHA-1 over ASCII bytes, but Base64 (28 characters) instead of hex.
        /// </summary>
        public static string Encrypt(string texto)
        {
            var sha1 = new SHA1CryptoServiceProvider();
            byte[] bytesTexto = System.Text.Encoding.ASCII.GetBytes(texto);
            bytesTexto = sha1.ComputeHash(bytesTexto);
            return Convert.ToBase64String(bytesTexto);
        }
    }
}
