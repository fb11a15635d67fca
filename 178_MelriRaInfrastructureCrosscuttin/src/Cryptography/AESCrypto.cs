/*
 * Encrypts and decrypts strings with AES under a key derived from a fixed password held in a
 * SecureString. Encrypt converts the text to UTF-8, puts four random bytes in front, encrypts the
 * result with a zero IV and returns Base64. Decrypt reverses these steps and drops the first four
 * bytes. Both derive the key the same way: they copy the password's ANSI bytes out of unmanaged
 * memory and hash them with SHA-256 twice, so the derivation and prefix length must match for the
 * two to work together.
 */
using System;
using System.Security.Cryptography;
using System.Security;
using System.Runtime.InteropServices;
using System.Text;

namespace MelriRa.Infrastructure.Crosscutting.NetFramework.Cryptography
{
    public partial class AESCrypto : Crosscutting.Cryptography.ICrypto
    {
        private SecureString password
        {
            // Builds a new SecureString on each read, so each caller gets its own instance.
            get
            {
                SecureString securePassword = new SecureString();
                foreach (char c in "PASSWORD_PLACEHOLDER")
                {
                    securePassword.AppendChar(c);
                }
                return securePassword;
            }
        }

        private byte[] GenerateSecureKey()
        {
            byte[] key;

            // The password is copied to an unmanaged, null-terminated ANSI buffer, which the
            // finally block zeroes and frees even if the copy fails.
            IntPtr ptr = Marshal.SecureStringToGlobalAllocAnsi(this.password);

            int length;

            try
            {
                unsafe
                {
                    byte* start = (byte*)ptr.ToPointer();
                    byte* end = start;

                    while (*end++ != 0)
                    {
                    }

                    // The loop leaves end one past the terminator, so one is subtracted: for three
                    // bytes and a zero, end is start+4 and length is 3.
                    length = (int)(end - start - 1);

                    //  Create a byte array of the correct size and copy the bytes into it.

                    key = new byte[length];

                    for (int i = 0; i < length; i++)
                    {
                        byte aByte = start[i];
                        key[i] = aByte;
                    }
                }
            }
            finally
            {
                Marshal.ZeroFreeGlobalAllocAnsi(ptr);
            }

            // Returns the 32-byte SHA-256 hash of the password bytes rather than the bytes
            // themselves.
            return SHA256.Create().ComputeHash(key);
        }

        public string Encrypt(string data)
        {
            byte[] plaintext = Encoding.UTF8.GetBytes(data);

            byte[] key = this.GenerateSecureKey();
            // The second hash still gives 32 bytes, which CriarAes uses as an AES-256 key; Decrypt
            // must hash the same number of times.
            key = SHA256.Create().ComputeHash(key);

            byte[] IV = this.GenerateRandomIV();

            // The IV bytes go first so that Decrypt can strip exactly four bytes after decrypting.
            byte[] CombinedArray = new byte[IV.Length + plaintext.Length];
            Array.Copy(IV, CombinedArray, IV.Length);
            Array.Copy(plaintext, 0, CombinedArray, IV.Length, plaintext.Length);

            return Convert.ToBase64String(this.EncryptBytes(CombinedArray, key));
        }

        private byte[] GenerateRandomIV()
        {
            byte[] IV = new byte[4];


            RandomNumberGenerator.Create().GetBytes(IV);
            

            return IV;

        }

        public string Decrypt(string data)
        {
            byte[] textarray = Convert.FromBase64String(data);

            byte[] key = this.GenerateSecureKey();
            key = SHA256.Create().ComputeHash(key);

            byte[] decryptedarray = this.DecryptBytes(textarray, key);

            // If the decrypted input is shorter than four bytes, this length is negative and the
            // allocation throws.
            byte[] Finaldecryptedtext = new byte[decryptedarray.Length - 4];

            for (int i = 4; i < decryptedarray.Length; i++)
            {
                Finaldecryptedtext[i - 4] = decryptedarray[i];
            }

            return Encoding.UTF8.GetString(Finaldecryptedtext);
        }

        public AESCrypto()
        {

        }

        /// <summary>
        /// AES-256 in CBC mode with PKCS7 padding. The IV is fixed at zero: the random bytes that
        /// Encrypt puts before the text make each ciphertext differ.
        /// </summary>
        private byte[] EncryptBytes(byte[] data, byte[] key)
        {
            using (var aes = CriarAes(key))
            using (var encryptor = aes.CreateEncryptor())
            {
                return encryptor.TransformFinalBlock(data, 0, data.Length);
            }
        }

        private byte[] DecryptBytes(byte[] data, byte[] key)
        {
            using (var aes = CriarAes(key))
            using (var decryptor = aes.CreateDecryptor())
            {
                return decryptor.TransformFinalBlock(data, 0, data.Length);
            }
        }

        private static Aes CriarAes(byte[] key)
        {
            var aes = Aes.Create();
            aes.Mode = CipherMode.CBC;
            aes.Padding = PaddingMode.PKCS7;
            aes.Key = key;
            // The AES block size is 128 bits, so the IV is 16 zero bytes.
            aes.IV = new byte[aes.BlockSize / 8];
            return aes;
        }
    }
}
