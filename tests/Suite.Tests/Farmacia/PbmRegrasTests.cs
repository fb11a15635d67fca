/*
 * Exercises single rules of the pharmacy benefit programme clients without a full exchange. It
 * covers VidaLink's matching and parsing of fixed-width answer lines and the terminal field of its
 * sale request. It also covers Portal Drogaria's key-value answers, amounts and file fields, the
 * truncated discount of an approved product, and ePharma's refusal of an unknown document type.
 * Each test gets its own temporary folder, used for both requests and answers.
 */
using System;
using System.IO;
using System.Linq;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Farmacia.Pbms;
using MelriRa.Infrastructure.Crosscutting.Farmacia.Pbms.PortalDrogaria;
using MelriRa.Infrastructure.Crosscutting.Farmacia.Pbms.VidaLink;
using Xunit;

namespace Suite.Tests.Farmacia
{
    /// <summary>
    /// The rules the programmes' requests and answers rest on: which answer is taken, what counts
    /// as approval, and how fields and amounts are written.
    /// </summary>
    public class PbmRegrasTests : IDisposable
    {
        /// <summary>
        /// xUnit creates a new instance for each test, so every test gets a fresh folder, and
        /// Dispose removes it with all its files.
        /// </summary>
        private readonly string _pasta = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "pbm-" + Guid.NewGuid().ToString("N"))).FullName;

        public void Dispose() => Directory.Delete(_pasta, true);

        /// <summary>
        /// Request and answer folders are the same, so an answer written by the test lands under
        /// the same file name as the request.
        /// </summary>
        private ConsultaVidaLink Consulta(int sequencial) => ConsultaVidaLink.Criar()
            .ComNumeroSequencial(sequencial).ComNumeroAutorizacao("1").ComDiretorioEnvio(_pasta).ComDiretorioResposta(_pasta);

        [Fact]
        public void An_answer_of_another_sequence_is_left_in_place_and_the_wait_ends_in_an_error()
        {
            var consulta = Consulta(8);
            consulta.EnviarArquivo();
            // The answer carries sequence 0007 while the request was 8, so the answer must be
            // ignored rather than taken.
            File.WriteAllText(Path.Combine(_pasta, "ConsultaVidaLink"), "0007" + "12" + "OK" + new string(' ', 40) + Environment.NewLine);

            var erro = Assert.Throws<Exception>(() => consulta.ObterRetorno(1));

            Assert.Contains("ConsultaVidaLink", erro.Message);
            // The mismatched answer is not consumed, because the file still holds it after the
            // failed wait.
            Assert.StartsWith("0007", File.ReadAllText(Path.Combine(_pasta, "ConsultaVidaLink")));
        }

        [Fact]
        public void A_refused_sale_carries_the_message_and_neither_nsu_nor_receipt()
        {
            var retorno = new RetornoVendaVidaLink();
            // Status ER marks a refusal. The 40-character message is trimmed, and the trailing
            // digits are read as neither an NSU nor a receipt.
            retorno.ComLinhas(new[] { "0001" + "13" + "ER" + "CARTAO BLOQUEADO".PadRight(40) + new string('9', 19) });

            Assert.Equal(Status.Erro, retorno.Status);
            Assert.Equal("CARTAO BLOQUEADO", retorno.MensagemRetorno);
            Assert.Null(retorno.Nsu);
            Assert.Empty(retorno.ReciboImpressao);

            var curta = new RetornoTesteAtividadeVidaLink();
            // A line that stops right after the status still parses, giving an empty message
            // instead of failing.
            curta.ComLinhas(new[] { "000111OK" });
            Assert.Equal(Status.Ok, curta.Status);
            Assert.Equal(string.Empty, curta.MensagemRetorno);
        }

        [Theory]
        [InlineData(TipoMovimentacao.CF, "0003")]
        [InlineData(TipoMovimentacao.FS, "0045")]
        [InlineData(TipoMovimentacao.Venda, "0000")]
        public void The_vidalink_sale_names_the_ecf_the_nfce_series_or_no_terminal_by_document(TipoMovimentacao tipo, string terminal)
        {
            // A ready answer in a separate folder lets Vender finish. Its ER status does not
            // matter here; only the request written to the first folder is checked.
            var resposta = Directory.CreateDirectory(Path.Combine(_pasta, "resposta")).FullName;
            File.WriteAllLines(Path.Combine(resposta, "VendaVidaLink"), new[] { "0001" + "13" + "ER" + new string(' ', 40) });

            new VidaLinkService(_pasta, resposta, 1).Vender("1", 3, "045", 12, 9, "", tipo, Enumerable.Empty<IProdutoVendido>(), "", "", "", 0m, "");

            // The first 16 characters hold the sequence 0001 from the constructor's third
            // argument, function 13, the four-digit terminal and the 9 argument as 000009. CF
            // takes the value 3, FS takes the series 045 padded to 0045, and Venda writes zeros.
            Assert.Equal("000113" + terminal + "000009", File.ReadAllLines(Path.Combine(_pasta, "VendaVidaLink"))[0].Substring(0, 16));
        }

        [Fact]
        public void Portal_drogaria_statuses_above_nine_refuse_and_items_close_at_field_919()
        {
            var resposta = new RespostaTransacaoPagamento();
            // Status 10 is above nine, so the answer is an error even with products present. Each
            // 902 field opens a product and 919 closes it; the second product is never closed and
            // is not listed.
            resposta.ComLinhas(new[]
            {
                "009-000 = 10", "030-000 = SALDO INSUFICIENTE",
                "902-000 = 111", "905-000 = 1", "919-000 = 00",
                "902-000 = 222", "905-000 = 3"
            });

            Assert.Equal(Status.Erro, resposta.Status);
            Assert.Equal("111", resposta.ProdutosAutorizados.Single().CodigoBarras);
        }

        [Fact]
        public void Portal_drogaria_amounts_are_whole_cents_and_a_blank_value_removes_the_field()
        {
            var informacao = new PortalDrogariaInformacao { AsDecimal = 1.235m };
            // Amounts go out as whole cents, rounded, so 1.235 becomes 124 and 0.07 keeps three
            // digits as 007; reading back accepts a comma as the decimal separator.
            Assert.Equal("124", informacao.AsString);
            informacao.AsDecimal = 0.07m;
            Assert.Equal("007", informacao.AsString);
            informacao.AsString = "12,34";
            Assert.Equal(12.34m, informacao.AsDecimal);

            var arquivo = new PortalDrogariaArquivo();
            arquivo.GravarInformacao(3, 0, "100");
            // Writing the same field and index again replaces the line instead of adding one, and
            // a blank value removes it.
            arquivo.GravarInformacao(3, 0, "200");
            Assert.Equal(new[] { "003-000 = 200" }, arquivo.Conteudo);
            arquivo.GravarInformacao(3, 0, " ");
            Assert.Empty(arquivo.Conteudo);
        }

        [Fact]
        public void The_discount_of_an_approved_product_is_cut_not_rounded()
        {
            var produto = new ProdutoAutorizadoPortalDrogaria("1", "U", 1, 33.33m, 30.00m, 25.00m, 15m, 0);

            // The expected 4.99 agrees with 15% of 33.33, which is 4.9995, cut at two places where
            // rounding would give 5.00.
            Assert.Equal(4.99m, produto.Desconto);
            Assert.Equal(5.00m, produto.Repasse);
        }

        [Fact]
        public void An_epharma_sale_of_a_document_it_does_not_know_is_refused()
        {
            // Orcamento is a document type that ePharma's Vender does not handle, so it throws
            // before any file work matters.
            var erro = Assert.Throws<Exception>(() => new EPharmaService(_pasta, _pasta, 1)
                .Vender("1", 0, "", 0, 0, "", TipoMovimentacao.Orcamento, Enumerable.Empty<IProdutoVendido>(), "", "", "", 0m, ""));

            Assert.Equal("Tipo documento fiscal não implementado!", erro.Message);
        }
    }
}
