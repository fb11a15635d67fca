/*
 * Checks the fuel controller type: its command frame and checksum, how a start failure is reported
 * through ErroEvent, and refusal of a controller that is neither on a serial port nor at a network
 * address. The factory takes a ConcentradorComunicacao built from controller configurations.
 */
using System;
using MelriRa.Infrastructure.Crosscutting.Concentrador.Classes;
using MelriRa.Infrastructure.Crosscutting.Concentrador.Classes.CompanyTec;
using MelriRa.Infrastructure.Crosscutting.Concentrador.Interfaces;
using Xunit;

namespace Suite.Tests.Concentrador
{
    public class ConcentradorTests
    {
        [Fact]
        public void A_CompanyTec_command_frame_ends_with_the_last_two_hex_digits_of_its_character_sum()
        {
            // '&' + "A1234" = 38 + 65 + 49 + 50 + 51 + 52 = 305 = 0x131
            var comando = new CompanyTecComandoCheckSum('&', "A1234", TimeSpan.FromMilliseconds(200));

            Assert.Equal("31", comando.CheckSum);
            // The frame is '(' + command character + payload + checksum + ')'.
            Assert.Equal("(&A123431)", comando.ComandoCompleto);
        }

        [Fact]
        public void A_controller_that_cannot_start_is_told_through_ErroEvent_not_thrown()
        {
            // A serial configuration on COM1 with no pumps. The test expects the start to fail
            // here.
            var comunicacao = new ConcentradorComunicacao(new IConcentradorConfiguracao[] { new ConcentradorConfiguracaoCom("COM1", new IBomba[0]) });
            using (var concentrador = new ConcentradorFactory<CompanyTec>(comunicacao))
            {
                string mensagem = null;
                // The handler is attached before IniciarComunicacao, so the error raised during
                // the start is not missed.
                concentrador.ErroEvent += (sender, e) => mensagem = e.Mensagem;

                concentrador.IniciarComunicacao();

                Assert.Contains("CompanyTecSerial", mensagem);
            }
        }

        [Fact]
        public void A_CompanyTec_controller_neither_on_a_serial_port_nor_at_an_address_is_refused()
        {
            var comunicacao = new ConcentradorComunicacao(new IConcentradorConfiguracao[] { new ConcentradorConfiguracaoNaoNecessaria() });

            // The factory constructor itself throws when the configuration is neither serial nor
            // an address.
            var erro = Assert.Throws<Exception>(() => new ConcentradorFactory<CompanyTec>(comunicacao));

            Assert.Equal("Configuração inválida", erro.Message);
        }
    }
}
