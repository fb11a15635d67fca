/*
 * Encrypts and decrypts UTF-8 text with Triple DES, producing and consuming Base64. Both methods
 * derive the key from the MD5 hash of the passphrase, so a round trip needs the same passphrase,
 * mode and padding on both sides. A failed transform returns an empty string instead of throwing.
 */
using System;
using System.Security.Cryptography;
using System.Text;

namespace MelriRa.Infrastructure.Crosscutting.Criptografia
{
    public class TripleDes
    {
        public static string Cifrar(string informacao, string chave, CipherMode mode = CipherMode.ECB, PaddingMode paddingMode = PaddingMode.PKCS7)
        {
            UTF8Encoding utf8Encoding = null;
            MD5CryptoServiceProvider md5;
            byte[] keyArray;
            TripleDESCryptoServiceProvider tdesProvider;
            byte[] dataToEncrypt;
            var str = string.Empty;

            utf8Encoding = new UTF8Encoding();

            md5 = new MD5CryptoServiceProvider();
            dataToEncrypt = utf8Encoding.GetBytes(informacao);
            // MD5 always yields 16 bytes, which Triple DES accepts as a two-part key.
            keyArray = md5.ComputeHash(utf8Encoding.GetBytes(chave));

            {
                var tdes = new TripleDESCryptoServiceProvider();
                tdes.Key = keyArray;
                tdes.Mode = mode;
                tdes.Padding = paddingMode;

                tdesProvider = tdes;
            }

            try
            {
                // With PKCS7 the whole input is padded to a multiple of 8 bytes, e.g. 5 bytes of
                // text become 8 bytes, which Base64 turns into 12 characters.
                var encryptedStr = tdesProvider.CreateEncryptor().TransformFinalBlock(dataToEncrypt, 0, dataToEncrypt.Length);

                return Convert.ToBase64String(encryptedStr);
            }
            catch (Exception )
            {
                return str;
            }
            finally
            {
                // Runs on both success and failure, so provider resources are released either way.
                tdesProvider.Clear();
                md5.Clear();
            }
        }

        public static string Decifrar(string informacao, string chave, CipherMode mode = CipherMode.ECB, PaddingMode paddingMode = PaddingMode.PKCS7)
        {
            UTF8Encoding utf8Encoding = null;
            MD5CryptoServiceProvider md5;
            byte[] keyArray;
            TripleDESCryptoServiceProvider tdesProvider;
            byte[] dataToBeDecrypted;

            utf8Encoding = new UTF8Encoding();

            md5 = new MD5CryptoServiceProvider();
            keyArray = md5.ComputeHash(utf8Encoding.GetBytes(chave));

            {
                var tdes = new TripleDESCryptoServiceProvider();
                tdes.Key = keyArray;
                tdes.Mode = mode;
                tdes.Padding = paddingMode;

                tdesProvider = tdes;
            }

            // Decoding happens before the try, so malformed Base64 throws FormatException rather
            // than returning empty.
            dataToBeDecrypted = Convert.FromBase64String(informacao);

            try
            {
                var str = tdesProvider.CreateDecryptor().TransformFinalBlock(dataToBeDecrypted, 0, dataToBeDecrypted.Length);

                return utf8Encoding.GetString(str);
            }
            catch (Exception)
            {
                // A wrong key or bad padding lands here, and the result looks the same as
                // decrypting an empty plaintext.
                return String.Empty;
            }
            finally
            {
                tdesProvider.Clear();
                md5.Clear();
            }
        }
    }
}
