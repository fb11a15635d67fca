/*
 * Drives the non-fiscal printer through its configured description. Printing by name goes through
 * the system spooler. A name that is not an installed printer throws "Impressora inválida", and a
 * share path whose host does not answer throws an error naming that host.
 */
using System;
using MelriRa.Infrastructure.Crosscutting.Config;
using Xunit;

namespace Suite.Tests.ImpressoraNaoFiscal
{
    public class ImpressoraNaoFiscalTests
    {
        /// <summary>
        /// When Imprimir gets no explicit printer name, the description given to the configuration
        /// is what gets checked, as the second test shows.
        /// </summary>
        private static MelriRa.Infrastructure.Crosscutting.ImpressoraNaoFiscal.ImpressoraNaoFiscal Impressora(string descricao)
        {
            return new MelriRa.Infrastructure.Crosscutting.ImpressoraNaoFiscal.ImpressoraNaoFiscal(ConfiguracaoImpressoraNaoFiscal.Criar().ComDescricao(descricao));
        }

        [Fact]
        public void Lines_go_to_a_shared_printer_through_the_spooler()
        {
            var impressora = Impressora("ELGIN_I9");

            // Passes only on a machine with a printer named ELGIN_I9; MarcadorNegrito is prefixed
            // to the first line, and paper feed and black background are optional arguments.
            impressora.Imprimir(new[] { MelriRa.Infrastructure.Crosscutting.ImpressoraNaoFiscal.ImpressoraNaoFiscal.MarcadorNegrito + "PEDIDO 12", "1 x Cafe" }, "ELGIN_I9", avancoPapel: 2, fundoPreto: true);
        }

        [Fact]
        public void A_printer_not_installed_on_this_machine_or_a_share_whose_machine_does_not_answer_is_refused()
        {
            var impressora = Impressora("Impressora que nao existe");

            Assert.Equal("Impressora inválida", Assert.Throws<Exception>(() => impressora.Imprimir(new[] { "linha" })).Message);
            var erro = Assert.Throws<Exception>(() => impressora.Imprimir(new[] { "linha" }, @"\\127.0.0.1\ELGIN_I9"));
            Assert.Contains("127.0.0.1", erro.Message);
        }
    }
}
