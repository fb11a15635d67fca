/*
 * Tests AES encryption both through CryptoFactory and directly, and the first-execution mark that
 * ConfiguracaoEcf sets and checks with an AESCrypto. CryptoFactory must be given a concrete
 * factory through SetCurrent before Create is called.
 */
using MelriRa.Infrastructure.Crosscutting.Config;
using MelriRa.Infrastructure.Crosscutting.Cryptography;
using MelriRa.Infrastructure.Crosscutting.NetFramework.Cryptography;
using Xunit;

namespace Suite.Tests.NetFramework
{
    public class CryptographyTests
    {
        [Fact]
        public void AES_round_trip_through_the_factory_gives_the_text_back()
        {
            // SetCurrent sets static state, so it also affects any later test that uses
            // CryptoFactory.
            CryptoFactory.SetCurrent(new AESCryptoFactory());
            var crypto = CryptoFactory.Create();

            var cifrado = crypto.Encrypt("Código de ativação 123");

            Assert.NotEqual("Código de ativação 123", cifrado);
            Assert.Equal("Código de ativação 123", crypto.Decrypt(cifrado));
        }

        [Fact]
        public void The_same_text_encrypts_differently_each_time()
        {
            var crypto = new AESCrypto();

            // Two encryptions of the same text differ, so callers must decrypt to compare values
            // rather than compare ciphertexts.
            Assert.NotEqual(crypto.Encrypt("senha"), crypto.Encrypt("senha"));
        }

        [Fact]
        public void The_fiscal_printer_mark_is_a_first_execution_only_until_marked_as_run()
        {
            var crypto = new AESCrypto();
            var ecf = ConfiguracaoEcf.Criar().ComPorta("COM1").ComExecucaoZero(crypto);

            // ComExecucaoZero marks a first execution and ComExecucaoUm clears it. A
            // ConfiguracaoEcf that was never marked is not a first execution.
            Assert.True(ecf.VerificarPrimeiraExecucao(crypto));
            Assert.False(ecf.ComExecucaoUm(crypto).VerificarPrimeiraExecucao(crypto));
            Assert.False(ConfiguracaoEcf.Criar().VerificarPrimeiraExecucao(crypto));
        }
    }
}
