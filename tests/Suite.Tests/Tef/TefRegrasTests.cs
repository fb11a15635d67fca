/*
 * Tests TefRespTxt and the pending-payment printing of Tef, without any exchange files. Ler builds
 * an answer from field lines of the form code-index = value for a chosen standard manager, and
 * each test checks the properties read from it. The last two tests drive Tef's fiscal printer
 * events through handlers that record the commands they receive.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using MelriRa.Infrastructure.Crosscutting.Tef.Classes;
using MelriRa.Infrastructure.Crosscutting.Tef.Exceptions;
using MelriRa.Infrastructure.Crosscutting.Tef.Types;
using Xunit;
using TefPagamento = MelriRa.Infrastructure.Crosscutting.Tef.Classes.Tef;

namespace Suite.Tests.Tef
{
    /// <summary>
    /// The rules under the card payments: how a manager's answer is read, and how pending payments
    /// are printed on the fiscal printer.
    /// </summary>
    public class TefRegrasTests
    {
        /// <summary>
        /// The manager kind is set before ConteudoToProperty runs, since the Sitef test shows the
        /// same lines read differently by manager kind.
        /// </summary>
        private static TefRespTxt Ler(TefTipo.GerenciadorPadrao gerenciador, params string[] linhas)
        {
            var resposta = new TefRespTxt { TipoGerenciadorPadrao = gerenciador };
            resposta.Conteudo = new TefArquivo(linhas);
            resposta.ConteudoToProperty();
            return resposta;
        }

        [Fact]
        public void Cash_back_enters_the_total_and_leaves_the_amount_paid()
        {
            // Amounts in the lines are in cents: 10000 is 100.00, 5000 is 50.00 and 9000 is 90.00.
            // From these the test expects a total of 140.00, a discount of 10.00 and 90.00 counted
            // as paid.
            var resposta = Ler(TefTipo.GerenciadorPadrao.Dial, "003-000 = 10000", "200-000 = 5000", "210-081 = 9000", "009-000 = 0");
            var pendentes = new TefRespostasPendentes { resposta };

            Assert.Equal(140.00m, resposta.ValorTotal);
            Assert.Equal(10.00m, resposta.Desconto);
            Assert.Equal(90.00m, pendentes.TotalPago);
        }

        [Fact]
        public void A_receipt_with_two_counts_is_split_between_the_copies()
        {
            // With 028-000 at 3 and 028-001 at 1, the first copy takes only line A, and the second
            // copy gets the remaining lines B and C.
            var resposta = Ler(TefTipo.GerenciadorPadrao.Dial,
                "028-000 = 3", "028-001 = 1", "029-001 = \"A\"", "029-002 = \"B\"", "029-003 = \"C\"");

            Assert.Equal(new[] { "A" }, resposta.ImagemComprovante1AVia);
            Assert.Equal(new[] { "B", "C" }, resposta.ImagemComprovante2AVia);
            Assert.Equal(2, resposta.StatusConfirmacao);
        }

        [Fact]
        public void Approval_kind_and_instalments_follow_status_and_transaction_type()
        {
            // Due dates in field 019 are read as day, month, year, so 10012030 becomes 10 January
            // 2030.
            var parcelado = Ler(TefTipo.GerenciadorPadrao.Dial, "009-000 = P1", "011-000 = 40", "017-000 = 0", "018-000 = 2",
                "019-000 = 10012030", "020-000 = 5000", "019-001 = 10022030", "020-001 = 5000");

            Assert.True(parcelado.TransacaoAprovada);
            Assert.True(parcelado.Debito);
            Assert.Equal(TefTipo.RespOperacao.Parcelado, parcelado.TipoOperacao);
            Assert.Equal(TefTipo.RespParceladoPor.Adm, parcelado.ParceladoPor);
            Assert.Equal(new[] { new DateTime(2030, 1, 10), new DateTime(2030, 2, 10) }, parcelado.Parcelas.Select(p => p.Vencimento));

            // A status of X5 in field 009 is not approved. With 011 at 10, the answer counts as
            // credit and as a single payment.
            var recusada = Ler(TefTipo.GerenciadorPadrao.Dial, "009-000 = X5", "011-000 = 10");
            Assert.False(recusada.TransacaoAprovada);
            Assert.True(recusada.Credito);
            Assert.Equal(TefTipo.RespOperacao.Avista, recusada.TipoOperacao);
        }

        [Fact]
        public void The_receipt_date_and_time_come_from_fields_22_and_23()
        {
            var resposta = Ler(TefTipo.GerenciadorPadrao.Dial, "022-000 = 25122029", "023-000 = 093005");

            // Field 022 is read as ddMMyyyy and field 023 as HHmmss.
            Assert.Equal(new DateTime(2029, 12, 25, 9, 30, 5), resposta.DataHoraTransacaoComprovante);
        }

        [Fact]
        public void Only_sitef_builds_the_masked_card_number()
        {
            var linhas = new[] { "010-000 = VISA", "010-004 = 123456", "010-005 = 7890" };

            // Sitef puts 010-004 and 010-005 on either side of six asterisks, while Dial leaves
            // the number empty for the same lines.
            Assert.Equal("123456******7890", Ler(TefTipo.GerenciadorPadrao.Sitef, linhas).NumeroCartao);
            Assert.Equal(string.Empty, Ler(TefTipo.GerenciadorPadrao.Dial, linhas).NumeroCartao);
        }

        [Fact]
        public void Pending_payments_print_in_a_linked_voucher_that_the_fiscal_host_answers_under_its_own_names()
        {
            var tef = new TefPagamento();
            tef.SetarImpressao(TefTipo.Impressao.Cliente);
            tef.BloquearMouseTecladoEvent += (s, e) => e.Tratado = true;
            tef.LimparTecladoMouseEvent += (s, e) => e.Tratado = true;
            tef.RestaurarFocoAplicacaoEvent += (s, e) => e.Tratado = true;
            var comandos = new List<string>();
            tef.WhenInfoEcfEvent.Subscribe(e => e.Retorno = "L");
            tef.WhenComandarEcfAbrirVinculadoEvent.Subscribe(e => { comandos.Add("vinculado " + e.IndiceEspeciePagamentoEcf + " " + e.Valor.ToString("0.00", System.Globalization.CultureInfo.InvariantCulture)); e.Resultado = 1; });
            tef.WhenComandarEcfImprimirViaEvent.Subscribe(e =>
            {
                if (e.Tipo == TefTipo.RelatorioEcf.CreditoDebito)
                    comandos.Add("via " + e.Via + ": " + string.Join("|", e.ImagemComprovante));
                e.Resultado = 1;
            });
            tef.WhenComandarEcfEvent.Subscribe(e =>
            {
                switch (e.Operacao)
                {
                    case TefTipo.OperacaoEcf.FecharComprovanteCreditoDebito:
                        comandos.Add("fecha");
                        e.Resultado = 1;
                        break;
                    case TefTipo.OperacaoEcf.AvancarLinhasRelatorioGerencial:
                        comandos.Add("linhas");
                        e.Resultado = 1;
                        break;
                }
            });
            // The pending PayGo answer carries 2500 cents, which is printed as 25.00. It has the
            // first copy in 029-001 and the second in 715-000, and the payment index 03 is what
            // the linked voucher is opened with.
            var pendente = new TefRespTxt { TipoGerenciadorPadrao = TefTipo.GerenciadorPadrao.PayGo };
            pendente.Conteudo = new TefArquivo(new[] { "003-000 = 2500", "029-001 = \"VIA 1\"", "715-000 = \"VIA 2\"", "899-001 = S" });
            pendente.ConteudoToProperty();
            pendente.GravarIndiceEspeciePagamentoEcf("03");
            tef.RespostasPendentes.Add(pendente);

            // The expected order is: open one linked voucher, print the first copy, advance lines,
            // print the second copy, then close the voucher. Once printed, the answer leaves the
            // pending list.
            tef.ImprimirTransacoesPendentes(false);

            Assert.Equal(new[] { "vinculado 03 25.00", "via 1: VIA 1", "linhas", "via 2: VIA 2", "fecha" }, comandos);
            Assert.Empty(tef.RespostasPendentes);
        }

        [Fact]
        public void A_fiscal_command_no_one_handles_fails_naming_the_operation()
        {
            var tef = new TefPagamento();
            tef.SetarImpressao(TefTipo.Impressao.Cliente);

            // No handler is subscribed to the fiscal command event here, so the command fails with
            // a message that names FechaCupom.
            var erro = Assert.Throws<TefEcfException>(() => tef.ComandarEcf(TefTipo.OperacaoEcf.FechaCupom));

            Assert.Equal("Operação FechaCupom não tratada em OnComandarEcf", erro.Message);
        }
    }
}
