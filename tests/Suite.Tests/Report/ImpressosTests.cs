/*
 * Checks that the other printed documents bind the object they receive and choose sections, texts
 * and positions from its data. The documents are service orders, sales orders, quotes, A4 sales
 * records, table bills, consumption tickets and SAT receipts. The service order, sales order and
 * quote share one movement built by Movimentacao. Each test calls Processar and then reads
 * controls by name through the imported Controle. Some reports also write back into their input:
 * the A4 record clears the customer address of a sale to the final consumer.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using DevExpress.XtraReports.UI;
using MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Classes.CupomFiscalEletronico;
using MelriRa.Infrastructure.Crosscutting.Model.RegistroVenda;
using MelriRa.Infrastructure.Crosscutting.Report.ExtratoSat;
using MelriRa.Infrastructure.Crosscutting.Report.FichaConsumo;
using MelriRa.Infrastructure.Crosscutting.Report.Models;
using MelriRa.Infrastructure.Crosscutting.Report.Models.Movimentacoes;
using MelriRa.Infrastructure.Crosscutting.Report.Orcamento;
using MelriRa.Infrastructure.Crosscutting.Report.OrdemServico;
using MelriRa.Infrastructure.Crosscutting.Report.PedidoVenda;
using MelriRa.Infrastructure.Crosscutting.Report.RegistroVenda;
using Xunit;
using static Suite.Tests.Report.Relatorios;

namespace Suite.Tests.Report
{
    /// <summary>
    /// Tests build their own inputs, and none of them share a report.
    /// </summary>
    public class ImpressosTests
    {
        /// <summary>
        /// Builds one movement with an issuer, a single item and a single object. The logo bytes
        /// and the animals vary per test, and they decide whether the logo or the issuer block and
        /// the animals or the objects are printed.
        /// </summary>
        private static MovimentacaoReport Movimentacao(byte[] logotipo, params AnimalMovimentacaoReport[] animais)
            => MovimentacaoReport.Criar()
                .ComNumero(1001)
                .ComEmitente(EmitenteReport.Criar().ComNome("Oficina Exemplo").ComImagem(logotipo))
                .ComItens(new[] { ItemMovimentacaoReport.Criar().ComNumero(1).ComDescricao("Troca de oleo").ComQuantidade(1).ComValorTotal(80m) })
                .ComObjetos(new[] { ObjetoMovimentacaoReport.Criar().ComDescricao("Moto").ComDefeito("Ruido") })
                .ComAnimais(animais);

        [Fact]
        public void A_service_order_prints_its_animals_or_else_its_objects_under_the_company_s_logo()
        {
            // With at least one animal, the order prints the animals section in place of the
            // objects section. A non-empty logo replaces the issuer data block.
            var movimentacao = Movimentacao(LogotipoComprimido(), AnimalMovimentacaoReport.Criar().ComNomeAnimal("Rex").ComAtendimento("Banho"));
            var ordem = new RelatorioOrdemServico(movimentacao);

            Assert.Same(ordem, ordem.Processar());

            Assert.Same(movimentacao, Assert.Single((List<MovimentacaoReport>)ordem.DataSource));
            Assert.True(Controle(ordem, "animais").Visible);
            Assert.False(Controle(ordem, "objetos").Visible);
            Assert.True(Controle(ordem, "logotipoEmitente").Visible);
            Assert.False(Controle(ordem, "dadosEmitente").Visible);

            // No animals brings back the objects section, and a null logo brings back the issuer
            // data.
            var semAnimais = new RelatorioOrdemServico(Movimentacao(null));
            semAnimais.Processar();
            Assert.False(Controle(semAnimais, "animais").Visible);
            Assert.True(Controle(semAnimais, "objetos").Visible);
            Assert.False(Controle(semAnimais, "logotipoEmitente").Visible);
            Assert.True(Controle(semAnimais, "dadosEmitente").Visible);
        }

        [Fact]
        public void A_sales_order_prints_the_order_with_the_company_s_details_when_it_has_no_logo()
        {
            // An empty byte array counts as no logo, just like null above, so the issuer details
            // are printed.
            var movimentacao = Movimentacao(new byte[0]);
            var pedido = new RelatorioPedidoVenda(movimentacao);

            Assert.Same(pedido, pedido.Processar());

            Assert.Same(movimentacao, Assert.Single((List<MovimentacaoReport>)pedido.DataSource));
            Assert.True(Controle(pedido, "dadosEmitente").Visible);
            Assert.False(Controle(pedido, "logotipoEmitente").Visible);
        }

        [Fact]
        public void A_quote_prints_the_quote_under_the_company_s_logo()
        {
            var movimentacao = Movimentacao(LogotipoComprimido());
            var orcamento = new RelatorioOrcamento(movimentacao);

            Assert.Same(orcamento, orcamento.Processar());

            Assert.Same(movimentacao, Assert.Single((List<MovimentacaoReport>)orcamento.DataSource));
            // The quote's detail band iterates the movement's Itens member.
            Assert.Equal("Itens", Controle<DetailReportBand>(orcamento, "DetailReport").DataMember);
            Assert.True(Controle(orcamento, "logotipoEmitente").Visible);
            Assert.False(Controle(orcamento, "dadosEmitente").Visible);
        }

        /// <summary>
        /// Builds a one-item sale paid in cash (10 received for a total of 9, change 1). The
        /// observation carries a password between asterisks. The consumer flag and the freight
        /// decide whether the address and the delivery row print.
        /// </summary>
        private static RegistroVendaImpresso Venda(bool consumidor, decimal frete)
        {
            var venda = RegistroVendaImpresso.Criar()
                .ComNumero(77)
                .ComNomeCliente("Consumidor")
                .ComEnderecoCliente("Endereço: Rua A, 10")
                .ComItens(new[] { ItemRegistroVendaImpresso.Criar().ComNumero(1).ComDescricao("Pastel").ComBarras("7890000000017").ComTotal(9m).Build() })
                .ComPagamentos(new[] { ItemPagamentoRegistroVendaImpresso.Criar().ComDescricao("Dinheiro").ComValor(9m).ComValorDigitado(10m).Build() })
                .ComTotal(9m)
                .ComTotalRecebido(10m)
                .ComTroco(1m)
                .ComFrete(frete)
                .ComObservacao("Retirar no balcao SENHA: *A12* obrigado")
                .Build();
            // IsClienteConsumidor is set after Build, on the built object, which is the same
            // instance the report will read.
            venda.IsClienteConsumidor = consumidor;
            return venda;
        }

        [Fact]
        public void An_A4_sales_record_prints_the_sale_with_its_pickup_password_and_delivery_fee()
        {
            // Freight 6 shows the delivery row. The logo passed to the constructor replaces
            // painelEmitente.
            var venda = Venda(false, 6m);
            var registro = new RelatorioRegistroVendaA4(venda, LogotipoComprimido());

            Assert.Same(registro, registro.Processar());

            Assert.Same(venda, Assert.Single((List<RegistroVendaImpresso>)registro.DataSource));
            // Only the text between the asterisks after "SENHA:" is kept, without the trailing
            // words of the observation.
            Assert.Equal("A12", Controle(registro, "lblSenha").Text);
            Assert.True(Controle(registro, "detailValorEntrega").Visible);
            Assert.True(Controle(registro, "logotipoEmitente").Visible);
            Assert.False(Controle(registro, "painelEmitente").Visible);
            // For a customer who is not the final consumer, the address stays exactly as given.
            Assert.Equal("Endereço: Rua A, 10", venda.EnderecoCliente);
        }

        [Fact]
        public void An_A4_sales_record_to_the_final_consumer_prints_no_customer_address_nor_a_delivery_fee_of_zero()
        {
            var venda = Venda(true, 0m);
            var registro = new RelatorioRegistroVendaA4(venda, null);

            registro.Processar();

            // For a final consumer, Processar empties the address on the sale object itself, so
            // the caller's instance changes too.
            Assert.Equal(string.Empty, venda.EnderecoCliente);
            // A freight of zero hides the delivery row instead of printing a zero value.
            Assert.False(Controle(registro, "detailValorEntrega").Visible);
            Assert.False(Controle(registro, "logotipoEmitente").Visible);
        }

        [Fact]
        public void A_table_bill_s_total_adds_its_charges_less_credits_and_discount_and_an_add_on_of_no_value_prints_nothing()
        {
            // The bill's report itself names a WPF dialog in its error path, which Mono cannot load.
            var conta = new ImpressoMesaContaCliente
            {
                TotalProdutos = 100m,
                TotalComissao = 10m,
                TotalAdicionais = 5m,
                TaxaEntrega = 7m,
                CouvertArtistico = 3m,
                TotalCreditosAdicionados = 20m,
                Desconto = 5m
            };
            // Total adds products, commission, add-ons, delivery fee and cover charge, then
            // subtracts credits and discount: 100+10+5+7+3-20-5 = 100.
            Assert.Equal(100m, conta.Total);
            conta.TotalCreditosAdicionados = 200m;
            // Nothing clamps the result: with 200 in credits, 125-200-5 = -80.
            Assert.Equal(-80m, conta.Total);

            // The add-on text drops trailing zeros from the quantity (1.500 becomes 1.5) and
            // prints the total with two decimals and a dot.
            Assert.Equal("+ 1.5x Bacon = 6.00", new ImpressoMesaContaClienteItemAdicional { Descricao = "Bacon", Quantidade = 1.500m, Total = 6m }.ToText);
            // An add-on whose total is zero produces an empty line, even when it has a
            // description.
            Assert.Equal(string.Empty, new ImpressoMesaContaClienteItemAdicional { Descricao = "Gelo", Quantidade = 1m, Total = 0m }.ToText);
        }

        [Fact]
        public void A_consumption_ticket_prints_its_password_document_QR_code_and_validity()
        {
            var linha = new InformacaoImpresso
            {
                Informacao = "X-BURGER",
                Referencia = "Balcao 4",
                TextoQrCode = "https://ticket.example/1234",
                PeriodoVigenciaInicial = new DateTime(2026, 12, 1, 10, 0, 0),
                PeriodoVigenciaFinal = new DateTime(2026, 12, 1, 22, 0, 0)
            };
            // The QR text, the document "1234" and the password 42 each fill their own label. The
            // validity line joins the start and end times as dd/MM/yyyy HH:mm.
            var ficha = new RelatorioFichaConsumo56Mm57Mm58Mm(linha, 30, true, "Volte sempre", "1234", true, 42, null, "Lanchonete");

            Assert.Same(ficha, ficha.Processar());

            Assert.Same(linha, Assert.Single((List<InformacaoImpresso>)ficha.DataSource));
            Assert.Equal("TICKET", Controle(ficha, "lblTitulo").Text);
            Assert.Equal("Documento: N°1234", Controle(ficha, "documento").Text);
            Assert.Equal("Senha: 42", Controle(ficha, "senha").Text);
            Assert.True(Controle(ficha, "qrCode").Visible);
            // With QR content the code is 300 tall, and the reference sits below it at y 750.
            Assert.Equal(300, Controle(ficha, "qrCode").Height);
            Assert.Equal(new Point(0, 750), Controle(ficha, "referencia").Location);
            Assert.Equal("Validade:01/12/2026 10:00 à 01/12/2026 22:00", Controle(ficha, "validade").Text);
            Assert.True(Controle(ficha, "validade").Visible);
            Assert.Equal("Lanchonete", Controle(ficha, "lblFantasia").Text);
        }

        [Fact]
        public void An_80mm_consumption_ticket_without_QR_code_nor_end_date_leaves_them_out()
        {
            var linha = new InformacaoImpresso { Informacao = "SUCO", Referencia = "" };
            var ficha = new RelatorioFichaConsumo79Mm80Mm(linha, 30, true, "", "", true, 0, null, "Lanchonete");

            ficha.Processar();

            Assert.False(Controle(ficha, "qrCode").Visible);
            // Without QR content the code is hidden and the reference moves up by the same 300,
            // from 750 to 450. An empty reference is then hidden too.
            Assert.Equal(new Point(0, 450), Controle(ficha, "referencia").Location);
            Assert.False(Controle(ficha, "referencia").Visible);
            Assert.False(Controle(ficha, "validade").Visible);
            // A password of 0 leaves the password label empty, and a missing end date hides the
            // validity line.
            Assert.True(string.IsNullOrEmpty(Controle(ficha, "senha").Text));
        }

        [Fact]
        public void A_SAT_receipt_prints_the_key_in_groups_the_QR_code_text_and_the_state_s_app()
        {
            // The access key is stored with a "CFe" prefix, and the barcode and QR text use it
            // without that prefix.
            const string chave = "35260112345678000190590000000010000012345678";
            var cupom = new CFeDto
            {
                ChaveAcesso = "CFe" + chave,
                DataEmissao = new DateTime(2026, 1, 15),
                HoraEmissao = new DateTime(1, 1, 1, 10, 30, 0),
                Total = 12.5m,
                DocumentoCliente = "123.456.789-09",
                AssinaturaQrCode = "assinatura",
                InformacaoAdicional = new InfAdicDto { Texto = "SENHA:*77*" }
            };

            var extrato = ExtratoCfeSatAutorizado56Mm57Mm58Mm.Criar()
                .ComCFe(cupom)
                .ComMargemEsquerda(null)
                .ComRollPaper(true)
                .ComEmpresaSimplesNacional(true)
                .ComEmpresaLogadaImagemComprimida(LogotipoComprimido())
                .ComCodigoIbgeUf(35)
                .Build();

            Assert.Same(extrato, extrato.Processar());

            Assert.Same(cupom, Assert.Single((List<CFeDto>)extrato.DataSource));
            // The readable key is split into 4-digit groups, each followed by a space, so the 44
            // digits give 11 groups and a trailing space.
            Assert.Equal("3526 0112 3456 7800 0190 5900 0000 0010 0000 1234 5678 ", Controle(extrato, "lblChaveAcesso").Text);
            Assert.Equal(chave, Controle(extrato, "bcChaveAcesso").Text);
            // QR text: key, then the date of DataEmissao joined with the time of HoraEmissao as
            // yyyyMMddHHmmss, the total with two decimals and a dot, the customer document with
            // its punctuation removed, and the signature, all separated by "|".
            Assert.Equal(chave + "|20260115103000|12.50|12345678909|assinatura", Controle(extrato, "qrCode").Text);
            Assert.False(Controle(extrato, "detailObsFisco").Visible);
            Assert.True(Controle(extrato, "obsSimplesNacional").Visible);
            Assert.Equal("77", Controle(extrato, "lblSenha").Text);
            Assert.Contains("De olho na nota", Controle(extrato, "txtAplicativo").Text);
            // A null margin prints this 56mm receipt at a left margin of 30. The 80mm cancellation
            // below uses 50.
            Assert.Equal(30, extrato.Margins.Left);
            Assert.True(Controle(extrato, "logotipoEmitente").Visible);
            // The state code picks the app text, and with the logo present the header is 396 tall.
            Assert.Equal(396, Controle(extrato, "ReportHeader1").Height);
        }

        [Fact]
        public void A_cancelled_SAT_receipt_prints_both_keys_in_groups_and_their_QR_code_texts()
        {
            const string chave = "35260112345678000190590000000010000012345678";
            // A cancellation carries two keys: the cancellation's own key for the barcode and the
            // cancelled receipt's key for the grouped text and its QR code.
            const string chaveCancelado = "35260112345678000190590000000010000022345671";
            var cancelamento = new CFeCancDto
            {
                ChaveAcesso = "CFe" + chave,
                ChaveAcessoCfeCancelado = "CFe" + chaveCancelado,
                DataEmissao = new DateTime(2026, 1, 15, 10, 30, 0),
                Total = 12.5m,
                DocumentoCliente = "",
                AssinaturaQrCode = "assinatura",
                InformacaoAdicional = new InfAdicDto()
            };

            var extrato = ExtratoCfeSatCancelado79Mm80Mm.Criar()
                .ComCFeCanc(cancelamento)
                .ComMargemEsquerda(null)
                .ComRollPaper(true)
                .ComEmpresaLogadaImagemComprimida(null)
                .ComCodigoIbgeUf(31)
                .Build();

            Assert.Same(extrato, extrato.Processar());

            Assert.Same(cancelamento, Assert.Single((List<CFeCancDto>)extrato.DataSource));
            Assert.Equal("3526 0112 3456 7800 0190 5900 0000 0010 0000 2234 5671 ", Controle(extrato, "lblChaveAcessoCfeCancelado").Text);
            // Here the date and time both come from DataEmissao. An empty customer document leaves
            // an empty field between the pipes.
            Assert.Equal(chaveCancelado + "|20260115103000|12.50||assinatura", Controle(extrato, "qrCodeCfeCancelado").Text);
            Assert.Equal(chave, Controle(extrato, "bcChaveAcesso").Text);
            Assert.Contains("Sua nota tem valor", Controle(extrato, "txtAplicativo").Text);
            // A null margin gives 50 on the 80mm cancellation, and a null logo hides
            // logotipoEmitente.
            Assert.Equal(50, extrato.Margins.Left);
            Assert.False(Controle(extrato, "logotipoEmitente").Visible);
        }
    }
}
