/*
 * Checks that the two ciphers round-trip: TripleDes on strings with a passphrase and a given mode
 * and padding, and OpenRsa on a byte block ciphered with the private key and deciphered with the
 * public key.
 */
using System.Linq;
using System.Security.Cryptography;
using MelriRa.Infrastructure.Crosscutting.Criptografia;
using Xunit;

namespace Suite.Tests.Criptografia
{
    public class CriptografiaTests
    {
        [Fact]
        public void TripleDes_deciphers_what_it_ciphers_with_the_same_key()
        {
            // Deciphering needs the same passphrase, mode and padding as ciphering.
            var cifrado = TripleDes.Cifrar("ECF 0001;123,45", "chave", CipherMode.ECB, PaddingMode.PKCS7);

            Assert.NotEqual("ECF 0001;123,45", cifrado);
            Assert.Equal("ECF 0001;123,45", TripleDes.Decifrar(cifrado, "chave", CipherMode.ECB, PaddingMode.PKCS7));
        }

        [Fact]
        public void OpenRsa_block_ciphered_with_the_private_key_deciphers_with_the_public_key()
        {
            // The two discarded outputs are not needed for this round trip.
            OpenRsa.GerarParDeChaves(TamanhoChave.Bits1024, out var chavePrivada, out var chavePublica, out _, out _);
            // The block is 128 bytes long, the size of a 1024-bit key.
            var bloco = Enumerable.Range(0, 128).Select(i => (byte)(i == 0 ? 20 : i)).ToArray();

            var cifrado = OpenRsa.CifrarComChavePrivada(bloco, chavePrivada);

            Assert.NotEqual(bloco, cifrado);
            Assert.Equal(bloco, OpenRsa.DecifrarComChavePublica(cifrado, chavePublica));
        }
    }
}
