/*
 * Builds the two encrypted values sent to the PIX7 library. The first is a random 32-byte working
 * key wrapped with RSA-OAEP, using SHA-256 for both the hash and MGF1, under a DER public key. The
 * second is a QR payload encrypted with AES-256-GCM under that working key. The payload is first
 * prefixed by a 12-byte header (a version byte, three zero bytes and a big-endian Unix time in
 * milliseconds), then sealed with a random 12-byte nonce. The output is the nonce followed by
 * ciphertext and a 16-byte tag, Base64-encoded. ShipayDefault passes the same key to both protect
 * calls.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Crypto.Encodings;
using Org.BouncyCastle.Crypto.Engines;
using Org.BouncyCastle.Crypto.Modes;
using Org.BouncyCastle.Crypto.Parameters;
using Org.BouncyCastle.Security;

namespace MelriRa.Infrastructure.Crosscutting.PixPinPad.Classes.Shipay
{
    public static class ShipayPix7Crypto
    {
        /// <summary>
        /// A 32-byte key makes AesEngine run AES-256.
        /// </summary>
        private const int WorkingKeySize = 32;
        private const int GcmNonceSize = 12;
        /// <summary>
        /// Passed to BouncyCastle in bits, so 16 * 8 = 128-bit tags.
        /// </summary>
        private const int GcmTagSize = 16;

        private const byte InnerVersion = 0x01;
        private const int InnerReservedSize = 3;
        private const int InnerTimestampSize = 8;
        /// <summary>
        /// 1 + 3 + 8 = 12 bytes. The reserved bytes stay zero because new arrays are zero-filled
        /// and nothing writes them.
        /// </summary>
        private const int InnerHeaderSize = 1 + InnerReservedSize + InnerTimestampSize;

        /// <summary>
        /// A copy of the most recent generated key, shared process-wide and replaced on every
        /// GenerateWorkingKey32 call. It starts as an empty array rather than null.
        /// </summary>
        public static byte[] LastGeneratedWorkingKey32 { get; private set; }

        static ShipayPix7Crypto()
        {
            LastGeneratedWorkingKey32 = new byte[0];
        }

        public static byte[] GenerateWorkingKey32()
        {
            var key = new byte[WorkingKeySize];

            using (var rng = RandomNumberGenerator.Create())
            {
                rng.GetBytes(key);
            }

            // A copy is stored, so later changes to the returned array do not alter this property,
            // and changes to the property do not alter the returned array.
            LastGeneratedWorkingKey32 = CopyBytes(key);

            return key;
        }

        public static string ProtectWorkingKeyToBase64(byte[] publicKeyDer, byte[] workingKey32)
        {
            if (publicKeyDer == null || publicKeyDer.Length == 0)
            {
                throw new ArgumentException("A chave pública DER não pode ser vazia.", "publicKeyDer");
            }

            if (workingKey32 == null || workingKey32.Length != WorkingKeySize)
            {
                throw new ArgumentException("A WK deve ter exatamente 32 bytes.", "workingKey32");
            }

            // PublicKeyFactory parses a DER SubjectPublicKeyInfo structure, and malformed bytes
            // throw from BouncyCastle.
            AsymmetricKeyParameter publicKey =
                PublicKeyFactory.CreateKey(publicKeyDer);

            // The null parameter means an empty OAEP label. OAEP with SHA-256 accepts up to the
            // modulus bytes minus 66, for example 256 - 66 = 190 bytes for a 2048-bit key, so 32
            // bytes fit any modulus of 1024 bits or more.
            var engine = new OaepEncoding(
                new RsaEngine(),
                new Org.BouncyCastle.Crypto.Digests.Sha256Digest(),
                new Org.BouncyCastle.Crypto.Digests.Sha256Digest(),
                null);

            engine.Init(true, publicKey);

            // The output is as long as the modulus. For example, 256 bytes for a 2048-bit key
            // become 344 Base64 characters.
            byte[] encrypted =
                engine.ProcessBlock(workingKey32, 0, workingKey32.Length);

            return Convert.ToBase64String(encrypted);
        }

        public static string ProtectQrPayloadToBase64(string plainPayload, byte[] workingKey32)
        {
            if (string.IsNullOrWhiteSpace(plainPayload))
            {
                throw new ArgumentException("O payload plano não pode ser vazio.", "plainPayload");
            }

            if (workingKey32 == null || workingKey32.Length != WorkingKeySize)
            {
                throw new ArgumentException("A WK deve ter exatamente 32 bytes.", "workingKey32");
            }

            byte[] innerPayload = BuildInnerPayload(plainPayload);

            var nonce = new byte[GcmNonceSize];
            // A new random nonce is drawn on every call, because GCM needs a distinct nonce for
            // each encryption under the same key.
            using (var rng = RandomNumberGenerator.Create())
            {
                rng.GetBytes(nonce);
            }

            byte[] cipherAndTag = AesGcmEncrypt(workingKey32, nonce, innerPayload);

            // For example, a 100-byte inner payload gives 12 + 100 + 16 = 128 bytes before Base64.
            var envelope = new byte[nonce.Length + cipherAndTag.Length];

            Buffer.BlockCopy(nonce, 0, envelope, 0, nonce.Length);
            Buffer.BlockCopy(cipherAndTag, 0, envelope, nonce.Length, cipherAndTag.Length);

            return Convert.ToBase64String(envelope);
        }

        private static byte[] BuildInnerPayload(string plainPayload)
        {
            byte[] plainBytes = Encoding.UTF8.GetBytes(plainPayload);

            // For example, a 20-byte UTF-8 payload gives 32 bytes: byte 0 is 0x01, bytes 1 to 3
            // are zero, bytes 4 to 11 hold the time and bytes 12 to 31 hold the text.
            var inner = new byte[InnerHeaderSize + plainBytes.Length];

            inner[0] = InnerVersion;

            long now =
                GetUnixTimeMillisecondsUtc();

            // Offset 4 skips the version byte and the three reserved bytes.
            WriteInt64BigEndian(inner, 1 + InnerReservedSize, now);

            Buffer.BlockCopy(
                plainBytes,
                0,
                inner,
                InnerHeaderSize,
                plainBytes.Length);

            return inner;
        }

        private static byte[] AesGcmEncrypt(
            byte[] key,
            byte[] nonce,
            byte[] plainText)
        {
            var cipher =
                new GcmBlockCipher(new AesEngine());

            // The null last argument means no associated data is authenticated, only the payload.
            var parameters =
                new AeadParameters(
                    new KeyParameter(key),
                    GcmTagSize * 8,
                    nonce,
                    null);

            cipher.Init(true, parameters);

            // On encryption, GetOutputSize is the input length plus the 16-byte tag.
            byte[] output =
                new byte[cipher.GetOutputSize(plainText.Length)];

            int length =
                cipher.ProcessBytes(
                    plainText,
                    0,
                    plainText.Length,
                    output,
                    0);

            // DoFinal appends any buffered ciphertext and the tag after the bytes that
            // ProcessBytes wrote.
            length += cipher.DoFinal(output, length);

            // The sizes normally match, and trimming only covers a case where GetOutputSize
            // overestimates.
            if (length == output.Length)
            {
                return output;
            }

            var trimmed = new byte[length];

            Buffer.BlockCopy(output, 0, trimmed, 0, length);

            return trimmed;
        }

        private static void WriteInt64BigEndian(byte[] buffer, int offset, long value)
        {
            // Most significant byte first. For example, 1000 (0x3E8) is written as 00 00 00 00 00
            // 00 03 E8.
            buffer[offset] = (byte)(value >> 56);
            buffer[offset + 1] = (byte)(value >> 48);
            buffer[offset + 2] = (byte)(value >> 40);
            buffer[offset + 3] = (byte)(value >> 32);
            buffer[offset + 4] = (byte)(value >> 24);
            buffer[offset + 5] = (byte)(value >> 16);
            buffer[offset + 6] = (byte)(value >> 8);
            buffer[offset + 7] = (byte)(value);
        }

        private static long GetUnixTimeMillisecondsUtc()
        {
            DateTimeOffset now = DateTimeOffset.UtcNow;

            var epoch =
                new DateTimeOffset(
                    1970,
                    1,
                    1,
                    0,
                    0,
                    0,
                    TimeSpan.Zero);

            // Fractional milliseconds are truncated, and the result is UTC whatever the machine's
            // time zone.
            return (long)(now - epoch).TotalMilliseconds;
        }

        private static byte[] CopyBytes(byte[] source)
        {
            var result = new byte[source.Length];

            Buffer.BlockCopy(source, 0, result, 0, source.Length);

            return result;
        }
    }
}
