/*
 * Performs raw RSA modular exponentiation on a byte block, using a key parsed from PEM text.
 * ProcessRsaBlock calls ReadKey, which strips the PEM armor through DecodePem and walks the DER
 * structure with the nested DerReader to get the modulus and either the public or the private
 * exponent. The block is checked against the modulus, raised to that exponent, and returned as a
 * big-endian array of the modulus byte length. DerReader instances share the decoded array and
 * each keeps its own position within a bounded range, so reads must follow the element order of
 * the structure.
 */
using System;
using System.Linq;
using System.Numerics;

namespace App.Security.Rsa
{
    internal static class PemRsaKeys
    {
        /// <summary>
        /// Compared byte for byte with the object identifier in the key's algorithm identifier, and
        /// any other identifier is rejected.
        /// </summary>
        private static readonly byte[] RsaEncryptionOid = { 0x2A, 0x86, 0x48, 0x86, 0xF7, 0x0D, 0x01, 0x01, 0x01 };

        /// <summary>
        /// block and pemKey are cast to byte[] and string, so other types throw
        /// InvalidCastException. usePrivateKey picks the private exponent from a private-key PEM
        /// instead of the public exponent from a public-key PEM. No padding is added or removed.
        /// </summary>
        public static byte[] ProcessRsaBlock(object block, object pemKey, bool usePrivateKey, bool requireExactLength)
        {
            BigInteger modulus;
            BigInteger exponent;
            ReadKey((string)pemKey, usePrivateKey, out modulus, out exponent);

            int keySize = GetByteCount(modulus);
            byte[] input = (byte[])block;

            // With requireExactLength the block must match the modulus length exactly. Otherwise a
            // shorter block is accepted and read as if it had leading zeros.
            bool invalidSize = requireExactLength
                ? input.Length != keySize
                : input.Length > keySize;
            if (invalidSize)
            {
                throw new ArgumentException("Tamanho do bloco incompatível com a chave RSA.");
            }

            BigInteger value = ReadBigInteger(input, 0, input.Length);
            if (value >= modulus)
            {
                throw new ArgumentException("Bloco maior que o módulo da chave RSA.");
            }

            // ToByteArray is little-endian and may end with an extra zero sign byte. The loop
            // reverses it into the right end of output, drops that byte and keeps leading zeros.
            // For example, result 0x01FF with keySize 4 gives 00 00 01 FF.
            byte[] resultBytes = BigInteger.ModPow(value, exponent, modulus).ToByteArray();
            byte[] output = new byte[keySize];
            for (int i = 0; i < resultBytes.Length && i < keySize; i++)
            {
                output[keySize - 1 - i] = resultBytes[i];
            }
            return output;
        }

        private static void ReadKey(string pem, bool usePrivateKey, out BigInteger modulus, out BigInteger exponent)
        {
            string label;
            DerReader reader = new DerReader(DecodePem(pem, out label));

            if (!usePrivateKey)
            {
                if (label != "PUBLIC KEY")
                {
                    throw new FormatException("Chave RSA em formato inválido.");
                }

                // The public-key structure holds an algorithm identifier, then a tag 0x03 element
                // whose content is a sequence of modulus and public exponent.
                DerReader publicKeyInfo = reader.ReadSequence();
                CheckAlgorithmIdentifier(publicKeyInfo.ReadSequence());
                DerReader publicKey = new DerReader(publicKeyInfo.ReadIntegerBytes()).ReadSequence();
                modulus = publicKey.ReadInteger();
                exponent = publicKey.ReadInteger();
                return;
            }

            // This wrapper has a version integer, which is skipped, then the algorithm, which is
            // checked, then an octet string with the same structure as an "RSA PRIVATE KEY" body,
            // so both labels reach the shared parsing below.
            if (label == "PRIVATE KEY")
            {
                DerReader privateKeyInfo = reader.ReadSequence();
                privateKeyInfo.ReadInteger();
                CheckAlgorithmIdentifier(privateKeyInfo.ReadSequence());
                reader = new DerReader(privateKeyInfo.ReadOctetString());
            }
            else if (label != "RSA PRIVATE KEY")
            {
                throw new FormatException("Chave RSA em formato inválido.");
            }

            // Skips the version, reads the modulus, skips the public exponent and reads the
            // private exponent. Later fields are never read.
            DerReader privateKey = reader.ReadSequence();
            privateKey.ReadInteger();
            modulus = privateKey.ReadInteger();
            privateKey.ReadInteger();
            exponent = privateKey.ReadInteger();
        }

        private static void CheckAlgorithmIdentifier(DerReader reader)
        {
            if (!reader.ReadObjectIdentifier().SequenceEqual(RsaEncryptionOid))
            {
                throw new FormatException("Chave RSA em formato inválido.");
            }
        }

        /// <summary>
        /// Takes the label between "-----BEGIN " and the next "-----", requires a matching END line
        /// after it, and base64-decodes the text in between after removing whitespace. Text outside
        /// the markers is ignored. A null input or a missing marker throws FormatException.
        /// </summary>
        private static byte[] DecodePem(string pem, out string label)
        {
            int beginIndex = pem == null ? -1 : pem.IndexOf("-----BEGIN ", StringComparison.Ordinal);
            if (beginIndex < 0)
            {
                throw new FormatException("Chave RSA em formato inválido.");
            }

            int labelStart = beginIndex + "-----BEGIN ".Length;
            int labelEnd = pem.IndexOf("-----", labelStart, StringComparison.Ordinal);
            if (labelEnd < 0)
            {
                throw new FormatException("Chave RSA em formato inválido.");
            }

            label = pem.Substring(labelStart, labelEnd - labelStart);
            int bodyStart = labelEnd + "-----".Length;
            int bodyEnd = pem.IndexOf("-----END " + label + "-----", bodyStart, StringComparison.Ordinal);
            if (bodyEnd < 0)
            {
                throw new FormatException("Chave RSA em formato inválido.");
            }

            string body = new string(pem.Substring(bodyStart, bodyEnd - bodyStart)
                .Where(ch => !char.IsWhiteSpace(ch))
                .ToArray());
            return Convert.FromBase64String(body);
        }

        /// <summary>
        /// Gives the byte length of a non-negative value without the trailing sign byte. For
        /// example, 0x80 serializes as 80 00 and counts 1, and zero also counts 1.
        /// </summary>
        private static int GetByteCount(BigInteger value)
        {
            byte[] bytes = value.ToByteArray();
            int count = bytes.Length;
            while (count > 1 && bytes[count - 1] == 0)
            {
                count--;
            }
            return count;
        }

        /// <summary>
        /// Reverses the big-endian bytes into little-endian order and appends a zero byte, so the
        /// result is never negative. For example, FF reads as 255, not -1.
        /// </summary>
        private static BigInteger ReadBigInteger(byte[] data, int offset, int length)
        {
            byte[] littleEndian = new byte[length + 1];
            for (int i = 0; i < length; i++)
            {
                littleEndian[i] = data[offset + length - 1 - i];
            }
            return new BigInteger(littleEndian);
        }

        /// <summary>
        /// Reads DER elements in order from data, between position and end. A child reader from
        /// ReadSequence shares the array but is bounded to that element's content, and the parent
        /// moves past the element.
        /// </summary>
        private sealed class DerReader
        {
            private readonly byte[] data;
            private readonly int end;
            private int position;

            public DerReader(byte[] data)
                : this(data, 0, data.Length)
            {
            }

            private DerReader(byte[] data, int start, int end)
            {
                this.data = data;
                this.position = start;
                this.end = end;
            }

            public DerReader ReadSequence()
            {
                int offset;
                int length;
                ReadHeader(0x30, out offset, out length);
                return new DerReader(data, offset, offset + length);
            }

            public BigInteger ReadInteger()
            {
                int offset;
                int length;
                ReadHeader(0x02, out offset, out length);
                // Empty content, or content with the high bit set, would be an empty or negative
                // DER integer.
                if (length == 0 || (data[offset] & 0x80) != 0)
                {
                    throw new FormatException("Chave RSA em formato inválido.");
                }
                return ReadBigInteger(data, offset, length);
            }

            public byte[] ReadOctetString()
            {
                int offset;
                int length;
                ReadHeader(0x04, out offset, out length);
                return CopyRange(offset, length);
            }

            public byte[] ReadObjectIdentifier()
            {
                int offset;
                int length;
                ReadHeader(0x06, out offset, out length);
                return CopyRange(offset, length);
            }

            /// <summary>
            /// The first content byte of this tag 0x03 element counts unused bits and must be zero,
            /// and the remaining bytes are returned.
            /// </summary>
            public byte[] ReadIntegerBytes()
            {
                int offset;
                int length;
                ReadHeader(0x03, out offset, out length);
                if (length == 0 || data[offset] != 0)
                {
                    throw new FormatException("Chave RSA em formato inválido.");
                }
                return CopyRange(offset + 1, length - 1);
            }

            private byte[] CopyRange(int offset, int length)
            {
                byte[] result = new byte[length];
                Buffer.BlockCopy(data, offset, result, 0, length);
                return result;
            }

            /// <summary>
            /// Checks the tag, decodes the length, sets offset to the start of the content and
            /// moves position past the content.
            /// </summary>
            private void ReadHeader(byte tag, out int offset, out int length)
            {
                if (position + 2 > end || data[position] != tag)
                {
                    throw new FormatException("Chave RSA em formato inválido.");
                }

                length = data[position + 1];
                position += 2;

                // 0x80 marks indefinite length, which DER does not allow.
                if (length == 0x80)
                {
                    throw new FormatException("Chave RSA em formato inválido.");
                }

                // In long form the low seven bits give the number of big-endian length bytes, at
                // most four. For example, 82 01 00 gives 256.
                if (length > 0x80)
                {
                    int lengthBytes = length & 0x7F;
                    if (lengthBytes > 4 || position + lengthBytes > end)
                    {
                        throw new FormatException("Chave RSA em formato inválido.");
                    }

                    length = 0;
                    for (int i = 0; i < lengthBytes; i++)
                    {
                        length = length << 8 | data[position++];
                    }
                }

                // A four-byte length with the high bit set becomes negative. Both that and content
                // running past end are rejected.
                if (length < 0 || length > end - position)
                {
                    throw new FormatException("Chave RSA em formato inválido.");
                }

                offset = position;
                position += length;
            }
        }
    }
}
