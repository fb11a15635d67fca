/*
 * Runs full exchanges with the VidaLink and Portal Drogaria clients built by PbmFactory. Each test
 * first writes the answer file into the answer folder, then calls Vender or Consultar. It checks
 * both the request file left in the send folder and the parsed result. Both programmes share the
 * same two folders, which sit under a unique temporary root per test and are removed with it.
 */
using System;
using System.IO;
using System.Linq;
using MelriRa.Infrastructure.Crosscutting.Config;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Farmacia.Pbms;
using MelriRa.Infrastructure.Crosscutting.Farmacia.Pbms.PortalDrogaria;
using MelriRa.Infrastructure.Crosscutting.Farmacia.Pbms.VidaLink;
using Xunit;

namespace Suite.Tests.Farmacia
{
    /// <summary>
    /// Benefit programmes (PBM) reached through request and answer files in two folders: the
    /// answer a programme would give is written by the test before the request is sent.
    /// </summary>
    public class PbmTests : IDisposable
    {
        private readonly string _envio;
        private readonly string _resposta;

        public PbmTests()
        {
            // One random root holds both folders, so Dispose can delete everything by taking the
            // parent of the send folder.
            var raiz = Path.Combine(Path.GetTempPath(), "pbm-" + Guid.NewGuid().ToString("N"));
            _envio = Directory.CreateDirectory(Path.Combine(raiz, "envio")).FullName;
            _resposta = Directory.CreateDirectory(Path.Combine(raiz, "resposta")).FullName;
        }

        public void Dispose()
        {
            Directory.Delete(Path.GetDirectoryName(_envio), true);
        }

        private PbmService Criar(TipoPbm tipo, int sequencial)
        {
            var configuracao = ConfiguracaoFarmacia.Criar()
                .ComDiretorioEnvioVidaLink(_envio).ComDiretorioRespostaVidaLink(_resposta)
                .ComDiretorioEnvioPortalDrogaria(_envio).ComDiretorioRespostaPortalDrogaria(_resposta);
            // The sequence number set here reappears at the start of VidaLink request lines and in
            // Portal Drogaria file names.
            return new PbmFactory().SetarPbm(tipo).SetarNumeroSequencial(sequencial).SetarConfiguracaoFarmacia(configuracao).Criar();
        }

        /// <summary>
        /// VidaLink answer header: a four-digit sequence, a two-character function and a
        /// two-character status, then the message padded to 40.
        /// </summary>
        private static string Cabecalho(string sequencial, string funcao, string status, string mensagem)
        {
            return sequencial + funcao + status + mensagem.PadRight(40);
        }

        [Fact]
        public void VidaLink_sale_writes_the_request_and_reads_the_nsu_and_receipt()
        {
            // The answer must exist before Vender runs, and its sequence 0007 matches the one
            // given to the service.
            File.WriteAllLines(Path.Combine(_resposta, "VendaVidaLink"), new[]
            {
                Cabecalho("0007", "13", "OK", "VENDA APROVADA") + "0000000" + "000000654321",
                "COMPROVANTE VIDALINK@PRODUTO 1@TOTAL 10,00"
            });
            var produto = new ProdutoAutorizadoVidaLink("7891234567890" + "02" + "0001500" + "0001200" + "0001000" + "0000500" + "0000300" + "0000100" + "00000" + "00000");

            var retorno = Criar(TipoPbm.VidaLink, 7).Vender("12345", 3, "045", 12, 123, "", TipoMovimentacao.SAT,
                new[] { new ProdutoVendidoFactory().SetarTipoPbm(TipoPbm.VidaLink).SetarProdutoAutorizado(produto).Criar() },
                "", "", "", 10m, "");

            // The first request line holds sequence 0007, function 13, the 12 argument as terminal
            // 0012, 123 as 000123, and the card number padded to 12 digits; the second line is the
            // barcode followed by the two-digit quantity 02.
            Assert.Equal(new[] { "000713" + "0012" + "000123" + "000000012345", "789123456789002" },
                File.ReadAllLines(Path.Combine(_envio, "VendaVidaLink")));
            Assert.Equal(Status.Ok, retorno.Status);
            Assert.Equal("VENDA APROVADA", retorno.MensagemRetorno);
            // The NSU is the last 12 characters of the header line, after the seven zeros.
            Assert.Equal("000000654321", retorno.Nsu);
            Assert.Equal(new[] { "COMPROVANTE VIDALINK", "PRODUTO 1", "TOTAL 10,00" }, retorno.ReciboImpressao);
            // A consumed answer file is deleted, so a later exchange cannot read it again.
            Assert.False(File.Exists(Path.Combine(_resposta, "VendaVidaLink")));
        }

        [Fact]
        public void VidaLink_authorization_lists_its_products_and_a_closed_one_admits_no_other()
        {
            File.WriteAllLines(Path.Combine(_resposta, "ConsultaVidaLink"), new[]
            {
                Cabecalho("0003", "12", "OK", "") + "000000012345" + "12345678000199" + "PLANO001" + "CONVENIADO 1".PadRight(30) + "MARIA DA SILVA".PadRight(40) + "2",
                "7891234567890" + "02" + "0001500" + "0001200" + "0001000" + "0000500" + "0000300" + "0000100" + "00000" + "00000"
            });

            // Consultar returns the base result type, so the cast is needed to reach the
            // authorization's own fields.
            var retorno = (RetornoConsultaVidaLink)Criar(TipoPbm.VidaLink, 3).Consultar("12345", false, "", "", 0, "", 0);

            // The query request is a single line: sequence, function 12 and the card number padded
            // to 12 digits.
            Assert.Equal("0003" + "12" + "000000012345", File.ReadAllLines(Path.Combine(_envio, "ConsultaVidaLink")).Single());
            Assert.Equal("MARIA DA SILVA", retorno.NomeConveniado);
            Assert.Equal(TipoAutorizacao.AReceberConvenioFechado, retorno.TipoAutorizacao);
            // A closed-agreement authorization forbids adding products beyond those listed.
            Assert.True(retorno.NaoPermiteAdicionarProdutos);
            var produto = Assert.IsType<ProdutoAutorizadoVidaLink>(retorno.ProdutosAutorizados.Single());
            Assert.Equal(2, produto.Quantidade);
            Assert.Equal(12.00m, produto.PrecoUnitario);
            // Prices in the product line carry two implied decimals, so 0001200 is 12.00, and the
            // repasse adds the three fields 0000500, 0000300 and 0000100.
            Assert.Equal(5.00m + 3.00m + 1.00m, produto.Repasse);
        }

        [Fact]
        public void PortalDrogaria_payment_sends_key_value_fields_and_reads_the_approved_items()
        {
            // The answer file name pairs the sequence 42 padded to six digits with the 7 argument
            // padded to three, and the request uses the same name.
            File.WriteAllLines(Path.Combine(_resposta, "000042_007.001"), new[]
            {
                "000-000 = 0210", "009-000 = 0", "012-000 = 998877", "014-000 = 55", "030-000 = TRANSACAO  APROVADA",
                "029-000 = VIA CLIENTE", "029-001 = TOTAL 9,00",
                "902-000 = 7891234567890", "906-000 = U", "905-000 = 2", "910-000 = 1000", "911-000 = 900", "912-000 = 900", "909-000 = 100", "919-000 = 00"
            });

            var retorno = (RespostaTransacaoPagamento)Criar(TipoPbm.PortalDrogaria, 42).Vender("", 0, "", 7, 555, "", TipoMovimentacao.NFCe,
                Enumerable.Empty<IProdutoVendido>(), "PORTAL", "12345678000199", "", 18.00m, "6006");

            var pedido = File.ReadAllLines(Path.Combine(_envio, "000042_007.001"));
            Assert.Contains("000-000 = 0200", pedido);
            Assert.Contains("001-000 = 000042", pedido);
            // The 18.00 amount is written as whole cents, 1800.
            Assert.Contains("003-000 = 1800", pedido);
            Assert.Contains("004-000 = REA", pedido);
            Assert.Contains("941-000 = 007", pedido);
            Assert.Equal(Status.Ok, retorno.Status);
            // The double space in the answer's message is collapsed to one.
            Assert.Equal("TRANSACAO APROVADA", retorno.MensagemRetorno);
            Assert.Equal("998877", retorno.NumeroAutorizacao);
            Assert.Equal("55", retorno.Nsu);
            // The fields between 902 and the closing 919 form one approved item with quantity 2
            // and a price of 9.00, which comes from 900 cents.
            var item = retorno.ProdutosAutorizados.Single();
            Assert.Equal(2, item.Quantidade);
            Assert.Equal(9.00m, item.PrecoUnitario);
        }
    }
}
