/*
 * Tests ShipayPix7Crypto by opening its output with BouncyCastle. A PIX QR payload is sealed with
 * AES-GCM under a 32-byte working key. The working key is sealed with RSA-OAEP using SHA-256 under
 * a DER-encoded public key, and both results are Base64. The tests check the layout of the sealed
 * QR envelope and that blank payloads and keys of other lengths are refused.
 */
using System;
using System.Linq;
using System.Text;
using MelriRa.Infrastructure.Crosscutting.PixPinPad.Classes.Shipay;
using Org.BouncyCastle.Crypto.Digests;
using Org.BouncyCastle.Crypto.Encodings;
using Org.BouncyCastle.Crypto.Engines;
using Org.BouncyCastle.Crypto.Generators;
using Org.BouncyCastle.Crypto.Modes;
using Org.BouncyCastle.Crypto.Parameters;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Security;
using Org.BouncyCastle.X509;
using Xunit;

namespace Suite.Tests.PixPinPad
{
    public class ShipayPix7CryptoTests
    {
        private const string Payload = "00020101021226830014br.gov.bcb.pix2561qrcode.exemplo/v2/cobv/9d36b84f5204000053039865406123.455802BR5913LOJA EXEMPLO6008BRASILIA62070503***6304ABCD";

        [Fact]
        public void A_PIX_QR_payload_is_sealed_under_the_working_key_with_version_and_time_before_it()
        {
            var chave = ShipayPix7Crypto.GenerateWorkingKey32();
            var antes = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();

            var envelope = Convert.FromBase64String(ShipayPix7Crypto.ProtectQrPayloadToBase64(Payload, chave));

            var depois = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
            var cifra = new GcmBlockCipher(new AesEngine());
            // The envelope's first 12 bytes are the GCM nonce. The 128 is the tag size in bits,
            // and no associated data is used.
            cifra.Init(false, new AeadParameters(new KeyParameter(chave), 128, envelope.Take(12).ToArray(), null));
            var selado = envelope.Skip(12).ToArray();
            var interno = new byte[cifra.GetOutputSize(selado.Length)];
            var tamanho = cifra.ProcessBytes(selado, 0, selado.Length, interno, 0);
            // DoFinal checks the tag and throws if the key or envelope don't match. The plaintext
            // length is the sum of both calls.
            tamanho += cifra.DoFinal(interno, tamanho);

            // The plaintext opens with version byte 1 and then three zero bytes.
            Assert.Equal(1, interno[0]);
            Assert.Equal(new byte[3], interno.Skip(1).Take(3).ToArray());
            // Bytes 4 to 11 are a big-endian Unix time in milliseconds, folded high byte first. It
            // must fall between the times read before and after the call.
            var instante = interno.Skip(4).Take(8).Aggregate(0L, (valor, b) => (valor << 8) | b);
            Assert.InRange(instante, antes, depois);
            // The UTF-8 payload follows the 12-byte header.
            Assert.Equal(Payload, Encoding.UTF8.GetString(interno, 12, tamanho - 12));
        }

        [Fact]
        public void The_working_key_opens_with_the_private_key_of_the_public_key_it_was_sealed_with()
        {
            var gerador = new RsaKeyPairGenerator();
            // A fresh 2048-bit RSA pair; only its public half, DER-encoded, is passed to
            // ShipayPix7Crypto.
            gerador.Init(new KeyGenerationParameters(new SecureRandom(), 2048));
            var par = gerador.GenerateKeyPair();
            var der = SubjectPublicKeyInfoFactory.CreateSubjectPublicKeyInfo(par.Public).GetDerEncoded();
            var chave = ShipayPix7Crypto.GenerateWorkingKey32();

            var selada = Convert.FromBase64String(ShipayPix7Crypto.ProtectWorkingKeyToBase64(der, chave));

            // SHA-256 for both the hash and the mask function, with no label, must match the
            // sealing side, or ProcessBlock throws.
            var oaep = new OaepEncoding(new RsaEngine(), new Sha256Digest(), new Sha256Digest(), null);
            oaep.Init(false, par.Private);
            Assert.Equal(chave, oaep.ProcessBlock(selada, 0, selada.Length));
        }

        [Fact]
        public void An_empty_payload_or_a_key_not_of_32_bytes_is_refused()
        {
            // Whitespace counts as an empty payload, and a 16-byte key is refused because only 32
            // bytes are accepted.
            Assert.Throws<ArgumentException>(() => ShipayPix7Crypto.ProtectQrPayloadToBase64(" ", new byte[32]));
            Assert.Throws<ArgumentException>(() => ShipayPix7Crypto.ProtectQrPayloadToBase64(Payload, new byte[16]));
        }
    }
}
