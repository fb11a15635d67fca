/*
 * Checks that the DANFE and NFC-e receipt reports show, hide, fill and lay out their controls to
 * match the note they get and the options they are given. Each test builds a note with the Nota
 * helper and changes only the fields it needs. It then wraps the note in one report type through
 * the Nfce80, Vias or Retrato helpers, calls Processar, and reads the resulting controls by name
 * through Controle from the statically imported Relatorios. Processar has to run before any
 * control is read, because the asserted visibility, text, positions and heights are the values it
 * leaves behind. The expected numbers are layout coordinates in report units.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using DevExpress.XtraPrinting.Drawing;
using DevExpress.XtraReports.UI;
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.ConsultaSituacaoLoteNotaFiscal;
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal;
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.B01;
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.C01;
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.E01;
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.W01;
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.X01;
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.Y01;
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.Z01;
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.ZX01;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Report.Danfe.DanfeRetrato;
using MelriRa.Infrastructure.Crosscutting.Report.Danfe.DanfeSimplificadoTipo2;
using MelriRa.Infrastructure.Crosscutting.Report.DanfeNFCe;
using MelriRa.Infrastructure.Crosscutting.Report.Models;
using Xunit;
using static Suite.Tests.Report.Relatorios;

namespace Suite.Tests.Report
{
    /// <summary>
    /// Each test builds its own note and report, so no report state is shared between tests.
    /// </summary>
    public class DanfeTests
    {
        /// <summary>
        /// The issuer CNPJ of the default note, which Retrato also passes as the logged-in
        /// company's document. The portrait logo and watermark tests depend on the two matching.
        /// </summary>
        private const string Cnpj = "12345678000190";

        /// <summary>
        /// Builds an authorized production note: a non-empty protocol, discount 2, no surcharge,
        /// freight 5, one volume, one duplicate, a password inside infCpl, and a consultation
        /// address plus QR content. Each parameter switches one branch: tpAmb 2 for the test
        /// environment, an empty or null nProt for offline issue, and vDesc/vOutro for the payment
        /// rows.
        /// </summary>
        private static NFeProc Nota(int tpAmb = 1, string nProt = "135260000000001", decimal vDesc = 2m, decimal vOutro = 0m)
        {
            var nota = new NFeProc
            {
                NFe = new NFe(),
                protNFe = new ProtNFe { infProt = new InfProt { nProt = nProt, cMsg = 200, xMsg = "Consumidor identificado no CPF" } }
            };
            // InfNFe is read from the NFe created just above, which lets its groups be filled one
            // by one after construction.
            var inf = nota.NFe.InfNFe;
            // dhSaiEnt is left at DateTime.MinValue. The portrait test expects the entry/exit date
            // label to be transparent in that case.
            inf.Ide = new Ide { tpAmb = tpAmb, dhSaiEnt = DateTime.MinValue };
            inf.Emit = new Emit { CNPJ = Cnpj };
            inf.Dest = new Dest { enderDest = new EnderDest { fone = "11987654321" } };
            // vFrete 5 makes every receipt show the delivery-fee row (detailValorEntrega). vNF is
            // fixed at 50 whatever the adjustments.
            inf.Total = new Total { ICMSTot = new ICMSTot { vDesc = vDesc, vOutro = vOutro, vFrete = 5m, vNF = 50m } };
            // The password sits between asterisks after "SENHA:". The receipts expect only the
            // trimmed text between the marks, for example "123" here.
            inf.InfAdic = new InfAdic { infCpl = "Pedido balcao SENHA:* 123 *" };
            inf.Transp = new Transp { modFrete = 0, transporta = new Transporta(), Vol = new List<Vol> { new Vol { qVol = 2 } } };
            inf.Cobr = new Cobr { dup = new List<Dup> { new Dup { nDup = "001", vDup = 50m } } };
            nota.NFe.infNFeSupl = new infNFeSupl { UrlChave = "www.sefaz.example/nfce/consulta", QrCode = new QrCode { Conteudo = "https://www.sefaz.example/qrcode?p=1" } };
            return nota;
        }

        /// <summary>
        /// Builds the 80mm NFC-e report with a left margin of 30, which shows up as Margins.Left. A
        /// "Via" parameter picks the copy: 0 prints the consumer copy and 1 prints the shop copy,
        /// as the tests below check.
        /// </summary>
        private static RelatorioDanfeNfce79Mm80Mm Nfce80(NFeProc nota, int via = 0, bool itemResumido = false, bool danfeResumido = false, bool detalheVenda = true)
            => new RelatorioDanfeNfce79Mm80Mm(nota, detalheVenda, itemResumido, danfeResumido, 30, null, false, true)
            {
                Parametros = new Parametros { ListaDeParametros = new List<IParametro> { new Parametro { Titulo = "Via", Valor = via } } }
            };

        [Fact]
        public void The_80mm_NFCe_DANFE_of_an_authorized_note_prints_the_consumer_copy_with_its_totals_and_password()
        {
            var nota = Nota();
            var danfe = Nfce80(nota);

            // Processar returns the same instance, so callers can chain it.
            Assert.Same(danfe, danfe.Processar());

            // The report binds to a one-element list that holds the very note it was given, not a
            // copy.
            Assert.Same(nota, Assert.Single((List<NFeProc>)danfe.DataSource));
            Assert.True(Controle(danfe, "DetalheDaVenda").Visible);
            Assert.False(Controle(danfe, "DetalheDaVendaResumido").Visible);
            Assert.True(Controle(danfe, "consumidorEQrcodeNormal").Visible);
            Assert.False(Controle(danfe, "consumidorEQrcodeResumido").Visible);
            Assert.True(Controle(danfe, "viaConsumidor").Visible);
            Assert.False(Controle(danfe, "viaEstabelecimento").Visible);
            Assert.Equal("www.sefaz.example/nfce/consulta", Controle(danfe, "site").Text);
            Assert.Equal("https://www.sefaz.example/qrcode?p=1", Controle(danfe, "qrCode").Text);
            Assert.True(Controle(danfe, "protocoloAutorizacao").Visible);
            Assert.False(Controle(danfe, "msgHomologacao").Visible);
            Assert.False(Controle(danfe, "msgContingencia").Visible);
            // 258 is the header height of an authorized note. The offline note below grows it to
            // 322.
            Assert.Equal(258, Controle(danfe, "bandCabecalho").Height);
            // A discount and no surcharge: the total row sits under the discount.
            Assert.True(Controle(danfe, "lblDesconto").Visible);
            Assert.False(Controle(danfe, "lblAcrescimo").Visible);
            // With only the discount row present, the total row lands at y 96 and the
            // payment-method row 34 units lower, at 130.
            Assert.Equal(new Point(0, 96), Controle(danfe, "lblTotal").Location);
            Assert.Equal(new Point(0, 130), Controle(danfe, "lblFormaPagamento").Location);
            Assert.Equal(164, Controle(danfe, "grupoPagamentos").Height);
            // Only the text between the asterisks survives, with its surrounding spaces trimmed.
            Assert.Equal("123", Controle(danfe, "lblSenha").Text);
            Assert.True(Controle(danfe, "detailValorEntrega").Visible);
            Assert.Equal("Consumidor identificado no CPF", Controle(danfe, "lblmensagemSefaz").Text);
            Assert.Equal("Pedido balcao SENHA:* 123 *", Controle(danfe, "infCpl").Text);
            Assert.False(Controle(danfe, "logotipoEmitente").Visible);
            // The margin of 30 passed in Nfce80 reaches the report unchanged.
            Assert.Equal(30, danfe.Margins.Left);
            Assert.True(danfe.RollPaper);
        }

        /// <summary>
        /// Each case is discount, surcharge, whether the total row shows, the y of the paid amount
        /// and the group height. With no adjustment there is no total row, the paid amount sits at
        /// 66 and the group is 96 tall. One adjustment adds its row and the total row, moving the
        /// paid amount to 130 (height 164). A second adjustment moves it 34 more, to 164 (height
        /// 196).
        /// </summary>
        [Theory]
        [InlineData(2, 3, true, 164, 196)]
        [InlineData(0, 3, true, 130, 164)]
        [InlineData(0, 0, false, 66, 96)]
        public void The_80mm_NFCe_DANFE_lays_out_its_payment_rows_by_discount_and_surcharge(int desconto, int acrescimo, bool total, int linhaPagamento, int altura)
        {
            // The amounts go into vDesc and vOutro. The paid amount's x stays at 400 in every
            // case, and only its y changes.
            var danfe = Nfce80(Nota(vDesc: desconto, vOutro: acrescimo));

            danfe.Processar();

            // An adjustment row is shown only for a positive amount, so a zero value hides it.
            Assert.Equal(desconto > 0, Controle(danfe, "lblValorDesconto").Visible);
            Assert.Equal(acrescimo > 0, Controle(danfe, "lblValorAcrescimo").Visible);
            Assert.Equal(total, Controle(danfe, "lblTotal").Visible);
            Assert.Equal(new Point(400, linhaPagamento), Controle(danfe, "lblValorPago").Location);
            Assert.Equal(altura, Controle(danfe, "grupoPagamentos").Height);
        }

        [Fact]
        public void The_80mm_NFCe_DANFE_marks_a_test_note_and_a_note_issued_offline()
        {
            // tpAmb 2 marks a test-environment note: the test-environment message replaces the
            // authorization protocol, even though the default nProt is present.
            var homologacao = Nfce80(Nota(tpAmb: 2));
            homologacao.Processar();
            Assert.True(Controle(homologacao, "msgHomologacao").Visible);
            Assert.False(Controle(homologacao, "protocoloAutorizacao").Visible);
            Assert.False(Controle(homologacao, "msgContingencia").Visible);

            // An empty protocol is enough to print the offline (contingency) notice instead of the
            // protocol.
            var contingencia = Nfce80(Nota(nProt: ""));
            contingencia.Processar();
            Assert.False(Controle(contingencia, "msgHomologacao").Visible);
            Assert.False(Controle(contingencia, "protocoloAutorizacao").Visible);
            Assert.True(Controle(contingencia, "msgContingencia").Visible);
            // The 28-unit notice and its header text make the header 322 tall, 64 more than the
            // 258 of an authorized note. The header notice starts at y 257.
            Assert.Equal(28, Controle(contingencia, "msgContingencia").Height);
            Assert.Equal(322, Controle(contingencia, "bandCabecalho").Height);
            Assert.Equal(new Point(2, 257), Controle(contingencia, "msgContingenciaCabecalho").Location);
        }

        [Fact]
        public void The_80mm_NFCe_DANFE_prints_the_short_layout_and_the_shop_copy_and_needs_the_copy_parameter()
        {
            // Item resumido picks the short sale detail, and danfe resumido picks the short
            // consumer/QR block and the short copy labels. Via 1 selects the shop copy in that
            // short layout.
            var danfe = Nfce80(Nota(), via: 1, itemResumido: true, danfeResumido: true);
            danfe.Processar();
            Assert.False(Controle(danfe, "DetalheDaVenda").Visible);
            Assert.True(Controle(danfe, "DetalheDaVendaResumido").Visible);
            Assert.True(Controle(danfe, "consumidorEQrcodeResumido").Visible);
            Assert.False(Controle(danfe, "consumidorEQrcodeNormal").Visible);
            Assert.True(Controle(danfe, "viaEstabelecimentoResumido").Visible);
            Assert.False(Controle(danfe, "viaConsumidorResumido").Visible);

            // With detalheVenda false the sale detail is hidden, even in the normal layout.
            var semDetalhe = Nfce80(Nota(), detalheVenda: false);
            semDetalhe.Processar();
            Assert.False(Controle(semDetalhe, "DetalheDaVenda").Visible);

            // The parameter list has no "Via" entry, and Processar then fails with exactly
            // InvalidOperationException. Assert.Throws does not accept subtypes.
            var semVia = new RelatorioDanfeNfce79Mm80Mm(Nota(), true, false, false, 30, null, false, true)
            {
                Parametros = new Parametros { ListaDeParametros = new List<IParametro>() }
            };
            Assert.Throws<InvalidOperationException>(() => semVia.Processar());
            // A null note is rejected while the report is being constructed, with exactly
            // System.Exception, before Processar is ever reached.
            Assert.Throws<Exception>(() => new RelatorioDanfeNfce79Mm80Mm(null, true, false, false, 30, null, false, true));
        }

        /// <summary>
        /// Turns title/value pairs into the report parameter list, so tests can pass "Via" along
        /// with any extra values such as the cancellation protocol.
        /// </summary>
        private static Parametros Vias(params (string titulo, object valor)[] parametros)
            => new Parametros { ListaDeParametros = parametros.Select(x => (IParametro)new Parametro { Titulo = x.titulo, Valor = x.valor }).ToList() };

        [Fact]
        public void The_56mm_NFCe_DANFE_prints_the_shop_copy_with_its_password_and_delivery_fee()
        {
            var nota = Nota();
            // The 56mm receipt gets a left margin of 20 and Via 1. The same default note then
            // yields the shop copy, the password and the delivery row.
            var danfe = new RelatorioDanfeNfce56Mm57Mm58Mm(nota, true, 20, null, false, false, true) { Parametros = Vias(("Via", 1)) };

            Assert.Same(danfe, danfe.Processar());

            Assert.Same(nota, Assert.Single((List<NFeProc>)danfe.DataSource));
            Assert.True(Controle(danfe, "viaEstabelecimento").Visible);
            Assert.False(Controle(danfe, "viaConsumidor").Visible);
            Assert.True(Controle(danfe, "DetalheDaVenda").Visible);
            Assert.Equal("123", Controle(danfe, "lblSenha").Text);
            Assert.True(Controle(danfe, "detailValorEntrega").Visible);
            Assert.True(Controle(danfe, "lblDesconto").Visible);
            Assert.False(Controle(danfe, "lblAcrescimo").Visible);
            Assert.Equal(20, danfe.Margins.Left);
        }

        [Fact]
        public void The_NFCe_cancellation_receipt_prints_the_cancellation_protocol_with_its_date_and_time()
        {
            var nota = Nota();
            // The cancellation receipt reads the cancellation protocol and its authorization time
            // from parameters, not from the note.
            var cancelamento = new RelatorioDanfeNfceCancelado56Mm57Mm58Mm(nota, 20, null, true)
            {
                Parametros = Vias(("Via", 0), ("ProtocoloCancelamento", "135260000000099"), ("DataAutorizacao", new DateTime(2026, 1, 15, 10, 30, 5)))
            };

            Assert.Same(cancelamento, cancelamento.Processar());

            // The protocol label joins the protocol number and the time formatted as dd/MM/yyyy
            // HH:mm:ss, separated by a space.
            Assert.Equal("Protocolo: 135260000000099 15/01/2026 10:30:05", Controle(cancelamento, "lblProtocoloCancelamento").Text);
            Assert.True(Controle(cancelamento, "viaConsumidor").Visible);
            Assert.True(Controle(cancelamento, "protocoloAutorizacao").Visible);
            // The cancellation receipt's header is 268 tall, against 258 on the 80mm sale receipt.
            Assert.Equal(268, Controle(cancelamento, "bandCabecalho").Height);

            // A DateTime.MinValue time counts as "no date": the label then keeps only "Protocolo:
            // " and the number. tpAmb 2 also swaps the protocol for the test-environment message.
            var semData = new RelatorioDanfeNfceCancelado56Mm57Mm58Mm(Nota(tpAmb: 2), 20, null, true)
            {
                Parametros = Vias(("Via", 0), ("ProtocoloCancelamento", "135260000000099"), ("DataAutorizacao", DateTime.MinValue))
            };
            semData.Processar();
            Assert.Equal("Protocolo: 135260000000099", Controle(semData, "lblProtocoloCancelamento").Text);
            Assert.True(Controle(semData, "msgHomologacao").Visible);
            Assert.False(Controle(semData, "protocoloAutorizacao").Visible);
        }

        [Fact]
        public void The_type_2_simplified_DANFE_prints_the_short_consumer_block_of_an_invoice_issued_offline()
        {
            // A null protocol is treated like an empty one and prints the offline notice. The
            // simplified type 2 layout always uses the short consumer block.
            var danfe = new RelatorioDanfeSimplificadoTipo2(Nota(nProt: null), true, 20, null) { Parametros = Vias(("Via", 0)) };

            Assert.Same(danfe, danfe.Processar());

            Assert.True(Controle(danfe, "consumidorEQrcodeResumido").Visible);
            Assert.False(Controle(danfe, "consumidorEQrcodeNormal").Visible);
            Assert.True(Controle(danfe, "viaConsumidorResumido").Visible);
            Assert.True(Controle(danfe, "msgContingencia").Visible);
            // The type 2 header grows to the same 322 as an offline 80mm receipt.
            Assert.Equal(322, Controle(danfe, "bandCabecalho").Height);
            Assert.Equal("www.sefaz.example/nfce/consulta", Controle(danfe, "site").Text);
        }

        /// <summary>
        /// Builds the portrait DANFE through its fluent setters. Only the note, the logo, the
        /// watermark and the tax reform switch vary. The watermark transparency is fixed at 100 and
        /// the left/top printer margins at 20/30. Items print in full with the barcode, with 3
        /// quantity decimals, and without FCP, ST, the tax unit or purchase order data.
        /// </summary>
        private static RelatorioDanfeRetrato Retrato(NFeProc nota, byte[] imagem = null, byte[] marcaAgua = null, bool suprimirTotaisReforma = false)
            => new RelatorioDanfeRetrato()
                .ComNfeProc(nota)
                .ComCpfCnpj(Cnpj)
                .ComImagem(imagem)
                .ComImagemMarcaAgua(marcaAgua)
                .ComTransparenciaMarcaAgua(100)
                .ComMargemEsquerdaImpressoraNaoFiscalDanfeNfe(20)
                .ComMargemSuperiorImpressoraNaoFiscalDanfeNfe(30)
                .ComExibirAssinaturaDataRecebimentoTodasPaginase(false)
                .ComImprimirItemResumidoDanfeNfe(false)
                .ComCasasDecimaisQuantidade(3)
                .ComImprimirCodigoBarrasItemDanfeNfe(true)
                .ComImprimirFcpItemDanfeNfe(false)
                .ComImprimirStItemDanfeNfe(false)
                .ComImprimirUnidadeQuantidadeTributariaItemDanfeNfe(false)
                .ComImprimirNumeroEItemPedidoCompraItemDanfeNfe(false)
                .ComSuprimirTotaisReformaTributariaDanfeNfe(suprimirTotaisReforma);

        [Fact]
        public void The_portrait_DANFE_of_an_invoice_shows_its_sections_and_hands_the_invoice_to_its_parts()
        {
            var nota = Nota();
            var danfe = Retrato(nota);

            // Processar also wires up the subreports, which is why they are inspected only after
            // this call.
            Assert.Same(danfe, danfe.Processar());

            var fonte = (List<NFeProc>)danfe.DataSource;
            Assert.Same(nota, Assert.Single(fonte));
            // In production with no watermark image, the watermark has empty text and no image.
            Assert.Equal("", danfe.Watermark.Text);
            Assert.Null(danfe.Watermark.Image);
            Assert.False(Controle(danfe, "panelIssqn").Visible);
            Assert.True(Controle(danfe, "Cobrança").Visible);
            Assert.False(Controle(danfe, "Entrega").Visible);
            Assert.False(Controle(danfe, "Retirada").Visible);
            Assert.True(Controle(danfe, "Transportador").Visible);
            Assert.True(Controle(danfe, "detailVolumesTransportados").Visible);
            Assert.True(Controle(danfe, "ReportHeader").Visible);
            Assert.False(Controle(danfe, "PageHeader").Visible);
            // The entry/exit date is DateTime.MinValue, and the label is kept but drawn in a
            // transparent color.
            Assert.Equal(Color.Transparent, Controle(danfe, "lblDataEntradaSaida").ForeColor);
            // An 11-digit phone is masked as area code in parentheses, then 5 digits, a dash and 4
            // digits.
            Assert.Equal("(11) 98765-4321", Controle(danfe, "xrLabelFone").Text);
            Assert.True(Controle(danfe, "dadosEmitente").Visible);
            Assert.False(Controle(danfe, "logotipoEmitente").Visible);
            Assert.Equal("Consumidor identificado no CPF", Controle(danfe, "lblMensagemSefaz").Text);
            // Margins takes left, right, top, bottom. Left 20 and top 30 come from the Retrato
            // settings, while right 50 and bottom 40 are the report's own.
            Assert.Equal(new System.Drawing.Printing.Margins(20, 50, 30, 40), danfe.Margins);
            Assert.Equal(1, danfe.PrintingSystem.Document.AutoFitToPagesWidth);

            // The items subreport and the duplicates subreport receive the very list bound to the
            // main report, so they all read the same note.
            var itens = Assert.IsType<RelatorioParcialDanfeRetratoDadosProdutoEServico>(Controle<XRSubreport>(danfe, "danfeProdutosEServicos").ReportSource);
            Assert.Same(fonte, itens.DataSource);
            // With resumido off and barcode on, the item description expression adds infAdProd and
            // the EAN. The purchase order number stays out because that option is off.
            var descricao = itens.CalculatedFields.Single(x => x.Name == "descricaoItem").Expression;
            Assert.Contains("[infAdProd]", descricao);
            Assert.Contains("[Prod.cEAN]", descricao);
            Assert.DoesNotContain("[Prod.xPed]", descricao);
            Assert.Same(fonte, Controle<XRSubreport>(danfe, "danfeDuplicatas").ReportSource.DataSource);
        }

        [Fact]
        public void The_portrait_DANFE_marks_a_test_invoice_and_takes_the_issuer_s_logo_and_watermark_only_for_its_own_CNPJ()
        {
            // In the test environment the watermark becomes the fixed test-environment text, and
            // the given watermark image is dropped.
            var teste = Retrato(Nota(tpAmb: 2), marcaAgua: LogotipoComprimido());
            teste.Processar();
            Assert.Equal("AMBIENTE DE HOMOLOGAÇÃO - SEM VALOR FISCAL", teste.Watermark.Text);
            Assert.Null(teste.Watermark.Image);

            // The logo and the watermark image are applied only when the note's issuer CNPJ equals
            // the document given to ComCpfCnpj. The logo then replaces the issuer data block.
            var producao = Retrato(Nota(), imagem: LogotipoComprimido(), marcaAgua: LogotipoComprimido());
            producao.Processar();
            Assert.NotNull(producao.Watermark.Image);
            Assert.Equal(100, producao.Watermark.ImageTransparency);
            Assert.Equal(ImageViewMode.Clip, producao.Watermark.ImageViewMode);
            Assert.True(Controle(producao, "logotipoEmitente").Visible);
            Assert.False(Controle(producao, "dadosEmitente").Visible);

            // The same images on a note from another CNPJ are ignored: no watermark image, and the
            // issuer data block stays.
            var outraEmpresa = Nota();
            outraEmpresa.NFe.InfNFe.Emit.CNPJ = "98765432000110";
            var deOutro = Retrato(outraEmpresa, imagem: LogotipoComprimido(), marcaAgua: LogotipoComprimido());
            deOutro.Processar();
            Assert.Null(deOutro.Watermark.Image);
            Assert.False(Controle(deOutro, "logotipoEmitente").Visible);
            Assert.True(Controle(deOutro, "dadosEmitente").Visible);
        }

        [Fact]
        public void The_portrait_DANFE_drops_the_tax_reform_totals_row_when_told_to()
        {
            // The eight labels that make up the tax reform totals row inside DetailTotal.
            var linha = new[] { "xrLabel151", "xrLabel152", "xrLabel153", "xrLabel154", "xrLabel155", "xrLabel156", "xrLabel157", "xrLabel158" };

            var comTotais = Retrato(Nota());
            comTotais.Processar();
            Assert.All(linha, nome => Assert.Contains(Controle(comTotais, "DetailTotal").Controls.Cast<XRControl>(), x => x.Name == nome));

            var semTotais = Retrato(Nota(), suprimirTotaisReforma: true);
            semTotais.Processar();
            var totais = Controle(semTotais, "DetailTotal").Controls.Cast<XRControl>().Select(x => x.Name).ToList();
            // Suppression removes those labels from DetailTotal's controls rather than hiding
            // them. The other totals, such as xrLabel103, stay.
            Assert.Empty(totais.Intersect(linha));
            Assert.Contains("xrLabel103", totais);
        }

        [Fact]
        public void The_portrait_DANFE_masks_the_recipient_s_phone_by_its_length_and_refuses_one_with_marks()
        {
            // A 10-digit phone gets the short mask: area code, 4 digits, dash, 4 digits.
            var fixo = Nota();
            fixo.NFe.InfNFe.Dest.enderDest.fone = "1134567890";
            var danfe = Retrato(fixo);
            danfe.Processar();
            Assert.Equal("(11) 3456-7890", Controle(danfe, "xrLabelFone").Text);

            var comTraco = Nota();
            comTraco.NFe.InfNFe.Dest.enderDest.fone = "11 3456-7890";
            // A phone that already has a space and a dash is not stripped; building the portrait
            // DANFE fails with exactly FormatException.
            Assert.Throws<FormatException>(() => Retrato(comTraco).Processar());
        }

        [Fact]
        public void The_portrait_DANFE_items_describe_each_item_by_the_settings()
        {
            // DefinirDescricaoItem rebuilds the descricaoItem expression from the settings applied
            // before it, so it has to be called after the setters.
            var itens = new RelatorioParcialDanfeRetratoDadosProdutoEServico()
                .ComImprimirItemResumidoDanfeNfe(true)
                .ComCasasDecimaisQuantidade(4)
                .ComImprimirCodigoBarrasItemDanfeNfe(false)
                .ComImprimirUnidadeQuantidadeTributariaItemDanfeNfe(true)
                .ComImprimirNumeroEItemPedidoCompraItemDanfeNfe(true)
                .DefinirDescricaoItem();

            var descricao = itens.CalculatedFields.Single(x => x.Name == "descricaoItem").Expression;
            // In resumido mode the expression starts with xProd and leaves out infAdProd. Barcode
            // off also drops the EAN, while the tax unit and the purchase order item are added.
            Assert.StartsWith("[Prod.xProd]", descricao);
            Assert.DoesNotContain("[infAdProd]", descricao);
            Assert.DoesNotContain("[Prod.cEAN]", descricao);
            Assert.Contains("[Prod.uTrib]", descricao);
            Assert.Contains("[Prod.nItemPed]", descricao);
            // The decimal count becomes the quantity format, so 4 gives "{0:n4}".
            Assert.Equal("{0:n4}", Controle(itens, "lblQuantidade").DataBindings.Single().FormatString);
        }
    }
}
