/*
 * Tests ConfiguracaoClientService, which keeps the client settings in an XML file and publishes
 * saved settings through EventPublisher. SalvarIp stores the server address and keeps the other
 * saved settings. ObterConfiguracao returns empty settings when the file is missing or unreadable.
 * The constructor and Dispose delete the file, so each test starts and ends without it.
 */
using System;
using System.IO;
using MelriRa.Infrastructure.Crosscutting.Config;
using MelriRa.Infrastructure.Crosscutting.NetFramework.Event;
using MelriRa.Infrastructure.Crosscutting.NetFramework.Service;
using Xunit;

namespace Suite.Tests.NetFramework
{
    /// <summary>
    /// The client settings file is ConfiguracaoClient.xml beside the program, here the test folder.
    /// </summary>
    public class ConfiguracaoClientServiceTests : IDisposable
    {
        private static readonly string Arquivo = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ConfiguracaoClient.xml");

        /// <summary>
        /// xUnit creates a new instance for each test, so this delete runs before every one.
        /// </summary>
        public ConfiguracaoClientServiceTests() => File.Delete(Arquivo);

        public void Dispose() => File.Delete(Arquivo);

        [Fact]
        public void Saving_the_server_address_writes_the_settings_file_and_tells_subscribers()
        {
            var eventos = new EventPublisher();
            ConfiguracaoClient publicada = null;
            eventos.GetEvent<ConfiguracaoClient>(c => publicada = c);
            var service = new ConfiguracaoClientService(eventos);

            service.SalvarIp("localhost");

            Assert.True(File.Exists(Arquivo));
            // A second service instance reads the file back, which shows the address was persisted
            // and not only held in memory.
            Assert.Equal("localhost", new ConfiguracaoClientService(new EventPublisher()).ObterConfiguracao().Ip);
            // The subscriber receives the saved ConfiguracaoClient through EventPublisher.
            Assert.Equal("localhost", publicada?.Ip);
        }

        [Fact]
        public void Without_a_file_the_settings_are_empty_and_a_new_address_keeps_the_other_settings()
        {
            var service = new ConfiguracaoClientService(new EventPublisher());
            var vazia = service.ObterConfiguracao();
            // With no file the settings have no usable address.
            Assert.False(vazia.IpValido);

            // The setters return the settings, so the printer and paper roll are chained before
            // saving.
            service.Salvar(vazia.SetarImpressoraNaoFiscal(ConfiguracaoImpressoraNaoFiscal.Criar().ComDescricao("Caixa 1").ComMargemEsquerda(1.27m))
                                .SetarTamanhoBobina(ConfiguracaoTamanhoBobina.Criar().ComTamanhoBobina(MelriRa.Infrastructure.Crosscutting.Enum.TamanhoBobina.Bobina56Mm57Mm58Mm)));
            // SalvarIp runs after Salvar, and the printer and roll settings must survive it.
            service.SalvarIp("servidor");

            var lida = service.ObterConfiguracao();
            Assert.Equal("servidor", lida.Ip);
            Assert.Equal("Caixa 1", lida.ImpressoraNaoFiscal.Descricao);
            // RetornarMargemEsquerda converts the stored 1.27 and returns 50.
            Assert.Equal(50, lida.ImpressoraNaoFiscal.RetornarMargemEsquerda());
            Assert.Equal(MelriRa.Infrastructure.Crosscutting.Enum.TamanhoBobina.Bobina56Mm57Mm58Mm, lida.TamanhoBobina.TamanhoBobina);
        }

        [Fact]
        public void A_damaged_settings_file_reads_as_empty_settings()
        {
            // An unclosed tag makes the XML unreadable; reading does not throw and gives settings
            // with a null Ip.
            File.WriteAllText(Arquivo, "<ConfiguracaoClient");

            var lida = new ConfiguracaoClientService(new EventPublisher()).ObterConfiguracao();

            Assert.Null(lida.Ip);
        }
    }
}
