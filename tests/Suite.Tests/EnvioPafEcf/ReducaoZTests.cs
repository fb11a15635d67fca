/*
 * Checks the Z-reduction and stock messages built for submission. A fixed header and a set of
 * items go through GerarArquivoReducaoZ, and each test then either parses the text from ToText or
 * reads the object model under Mensagem.Ecf.DadoReducaoZ. The cases fix how totalizers are named,
 * ordered and valued, and how items of one code merge. They also fix how the COO is padded by
 * printer model, and how the stock file is named and its enums written.
 */
using System;
using System.Linq;
using System.Xml.Linq;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.EnvioPafEcf.EnvioReducaoZ;
using MelriRa.Infrastructure.Crosscutting.Model.EnvioArquivoPafEcf;
using Xunit;

namespace Suite.Tests.EnvioPafEcf
{
    public class ReducaoZTests
    {
        /// <summary>
        /// Builds one item whose barcode is "789" plus the code, so code "1" yields the GTIN "7891"
        /// that the first test expects; every item shares the unit and NCM.
        /// </summary>
        private static EnvioPafEcfItem Item(string codigo, Tributacao tributacao, decimal aliquota, decimal quantidade, decimal total, bool cancelado = false, bool servico = false)
        {
            return EnvioPafEcfItem.Criar().ComCodigoInterno(codigo).ComCodigoBarras("789" + codigo).ComDescricao("Item " + codigo)
                .ComSiglaUnidadeMedida("UN").ComNcm("22030000").ComTributacao(tributacao).ComAliquotaEcf(aliquota)
                .ComQuantidade(quantidade).ComTotal(total).ComCancelado(cancelado).ComIsServico(servico);
        }

        /// <summary>
        /// Fixed header with COO 1234; the model is its only variable part, because the width of
        /// the COO depends on it.
        /// </summary>
        private static EnvioPafEcfReducaoZ Cabecalho(string modelo = "MP4200")
        {
            return EnvioPafEcfReducaoZ.Criar().ComIe("123456789").ComModelo(modelo).ComNumeroFabricacao("BE0123456789")
                .ComCoo(1234).ComCro(2).ComCrz(57).ComDataMovimento(new DateTime(2024, 3, 5)).ComDataHora(new DateTime(2024, 3, 5, 22, 10, 0))
                .ComGrandeTotal(98765.43m).ComVendaBruta(150.75m);
        }

        [Fact]
        public void Z_reduction_message_lists_each_totalizer_with_its_items()
        {
            // Two lines share code 1 and rate 18 and one of them is cancelled, so the message must
            // fold them into a single product under T1800.
            var itens = new[]
            {
                Item("1", Tributacao.Aliquota, 18m, 2m, 20m),
                Item("1", Tributacao.Aliquota, 18m, 1m, 10m, cancelado: true),
                Item("2", Tributacao.SubstituicaoTributaria, 0m, 3m, 30m),
                Item("3", Tributacao.AliquotaIss, 5m, 1m, 50m, servico: true)
            };
            // The totalizers are given by name here and come out in this same order.
            var cabecalho = Cabecalho().ComTotalizadores(new[]
            {
                EnvioPafEcfTotalizador.Criar().ComNome("T1800").ComValor(20m),
                EnvioPafEcfTotalizador.Criar().ComNome("F1").ComValor(30m),
                EnvioPafEcfTotalizador.Criar().ComNome("S0500").ComValor(50m)
            });

            var xml = XDocument.Parse(itens.GerarArquivoReducaoZ(cabecalho).ToText());

            var dado = xml.Descendants("DadosReducaoZ").Single();
            Assert.Equal("123456789", xml.Descendants("Ie").Single().Value);
            Assert.Equal("BE0123456789", xml.Descendants("NumeroFabricacao").Single().Value);
            // With the default model the COO 1234 is padded to six digits.
            Assert.Equal("001234", dado.Element("COO").Value);
            var totalizadores = dado.Descendants("TotalizadorParcial").ToList();
            Assert.Equal(new[] { "T1800", "F1", "S0500" }, totalizadores.Select(t => t.Element("Nome").Value));

            var tributado = totalizadores[0].Descendants("Produto").Single();
            Assert.Equal("7891", tributado.Element("CodigoGTIN").Value);
            // Quantity 3.000 adds both lines, the cancelled one included, while the cancelled
            // 10.00 is reported apart and the net 20.00 leaves it out; amounts carry two decimals
            // and quantities three.
            Assert.Equal("3.000", tributado.Element("Quantidade").Value);
            Assert.Equal("10.00", tributado.Element("ValorCancelamento").Value);
            Assert.Equal("20.00", tributado.Element("ValorTotalLiquido").Value);
            // The service item appears as a Servico element under S0500 rather than as a Produto.
            Assert.Single(totalizadores[2].Descendants("Servico"));
        }
    
        [Fact]
        public void Without_items_the_message_keeps_one_untaxed_totalizer_of_zero()
        {
            // An empty item array still yields a message, whose only totalizer is N1 with value
            // zero.
            var reducaoZ = new EnvioPafEcfItem[0].GerarArquivoReducaoZ(Cabecalho());

            var totalizador = reducaoZ.Mensagem.Ecf.DadoReducaoZ.TotalizadoresParciais.Single();
            Assert.Equal("N1", totalizador.Nome);
            Assert.Equal(0m, totalizador.Valor);
        }

        [Fact]
        public void Sweda_and_Bematech_TH_models_write_the_COO_with_nine_digits()
        {
            // Same empty item list, but the Sweda model name taken from ModeloEcf makes the COO
            // nine digits wide, against six in the first test.
            var reducaoZ = new EnvioPafEcfItem[0].GerarArquivoReducaoZ(Cabecalho(ModeloEcf.SWEDA_SW425FR.ToString()));

            Assert.Equal("000001234", reducaoZ.Mensagem.Ecf.DadoReducaoZ.COO);
        }

        [Fact]
        public void A_totalizer_read_from_the_printer_is_matched_by_taxation_and_rate()
        {
            var itens = new[] { Item("1", Tributacao.Aliquota, 18m, 1m, 10m), Item("2", Tributacao.Aliquota, 12m, 1m, 5m) };
            // Printer totalizers carry index, type and rate instead of a name; the 18% one matches
            // the 18% item and the 7% one matches no item.
            var cabecalho = Cabecalho().ComTotalizadores(new[]
            {
                EnvioPafEcfTotalizador.Criar().ComIndice(1).ComTipo(Tributacao.Aliquota).ComPercentual(18m).ComValor(10m),
                EnvioPafEcfTotalizador.Criar().ComIndice(2).ComTipo(Tributacao.Aliquota).ComPercentual(7m).ComValor(99m)
            });

            var totalizadores = itens.GerarArquivoReducaoZ(cabecalho).Mensagem.Ecf.DadoReducaoZ.TotalizadoresParciais;

            // Names follow the items' rates, 18 as T1800 and 12 as T1200, while values come from
            // the printer totalizer of the same type and rate; T1200 has no such totalizer and
            // gets 0, and the 7% totalizer of 99, matching no item, is not listed.
            Assert.Equal(new[] { "T1800", "T1200" }, totalizadores.Select(t => t.Nome));
            Assert.Equal(new[] { 10m, 0m }, totalizadores.Select(t => t.Valor));
        }

        [Fact]
        public void Stock_message_names_its_file_by_the_next_month_and_writes_each_product()
        {
            var estoque = new MelriRa.Infrastructure.Crosscutting.EnvioPafEcf.EnvioEstoque.Estoque();
            estoque.Mensagem.Estabelecimento.Ie = "123456789";
            // A reference date of 31 December 2024 names the file after the following month,
            // 202501, crossing into the next year.
            estoque.Mensagem.DadoEstoque.DataReferencia = new DateTime(2024, 12, 31);
            estoque.Mensagem.DadoEstoque.AdicionarProduto(new MelriRa.Infrastructure.Crosscutting.EnvioPafEcf.EnvioEstoque.ProdutoEstoque
            {
                Descricao = "Cerveja", CodigoGTIN = "7891", CodigoProprio = "1", Quantidade = 12m, Unidade = "UN",
                SituacaoTributaria = Tributacao.SubstituicaoTributaria, Ippt = Ippt.Terceiros, Iat = Iat.Arredondar
            });

            var produto = XDocument.Parse(estoque.ToText()).Descendants("Produto").Single();

            Assert.Equal("202501_Estoque.xml", estoque.Arquivo);
            // Enums are written as text: SubstituicaoTributaria as the phrase below, Ippt by its
            // name, and Iat.Arredondar as IsArredondado true.
            Assert.Equal("Substituicao tributaria", produto.Element("SituacaoTributaria").Value);
            Assert.Equal("Terceiros", produto.Element("Ippt").Value);
            Assert.Equal("true", produto.Element("IsArredondado").Value);
        }
    }
}
