/*
 * Builds a DevExpress roll-paper receipt layout for an NFeProc record and fills it in at run time.
 * The constructor stores the record, the summary flag, the left margin and the compressed logo,
 * then builds the bands. Processar must run after Parametros is set, because it reads the "Via"
 * parameter. It switches bands and labels on and off by environment, protocol and totals, binds a
 * one-item list as the data source and renders the document. ExibirLogotipo swaps the emitter text
 * panel for the logo when the image decodes. Bands bind to NFeProc property paths by string, so
 * renaming model properties silently breaks those bindings.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using DevExpress.Utils;
using DevExpress.XtraPrinting;
using DevExpress.XtraPrinting.BarCode;
using DevExpress.XtraReports.UI;
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace MelriRa.Infrastructure.Crosscutting.Report.Danfe.DanfeSimplificadoTipo2
{
    /// <summary>
    /// Id and Parametros are set by the caller before Processar runs. Descricao and
    /// ExibirNoModuloRelatorios are fixed values.
    /// </summary>
    public class RelatorioDanfeSimplificadoTipo2 : DevExpress.XtraReports.UI.XtraReport, IRelatorio
    {
        #region Declaração de Variáveis Privadas

        /// <summary>
        /// Never null after construction, because the constructor throws on null.
        /// </summary>
        private readonly NFeProc _nfeProc;
        /// <summary>
        /// When true, the summary band, with the QR code beside the consumer data, is shown and the
        /// full band is hidden.
        /// </summary>
        private readonly bool _imprimirDanfeResumidoNfce;
        /// <summary>
        /// Copied into Margins.Left in Processar, in the report unit of tenths of a millimetre.
        /// </summary>
        private readonly int _margemEsquerdaImpressoraNaoFiscal;
        /// <summary>
        /// Compressed image bytes. When null or empty, no logo is shown and the emitter text panel
        /// stays visible.
        /// </summary>
        private readonly byte[] _empresaLogadaImagemComprimida;

        #endregion

        #region Componentes

        private IContainer components;
        private DetailBand Detail;
        private TopMarginBand TopMargin;
        private BottomMarginBand BottomMargin;
        private System.Windows.Forms.BindingSource bindingSource;
        /// <summary>
        /// Counts the Det items. It feeds the total item quantity label in GroupHeader1.
        /// </summary>
        private CalculatedField nItens;
        private DetailReportBand DetailReport1;
        private DetailBand Detail2;
        private GroupHeaderBand grupoPagamentos;
        private XRLabel lblValorPago;
        private XRLabel lblFormaPagamento;
        private XRLabel lblValorTotal;
        private XRLabel lblTotal;
        private XRLabel xrLabel2;
        private XRLabel xrLabel1;
        private CalculatedField cpfCnpjEst;
        private CalculatedField chave;
        private XRLabel lblValorDesconto;
        private XRLabel lblDesconto;
        private XRLabel lblValorAcrescimo;
        private XRLabel lblAcrescimo;
        private XRLabel xrLabel5;
        private XRLabel xrLabel6;
        private DetailReportBand DetailReport2;
        private DetailBand Detail4;
        private XRLabel xrLabel28;
        private XRLabel xrLabel29;
        private CalculatedField vLiquido;
        private CalculatedField enderecoConsumidor;
        private DetailReportBand DetailReport;
        private DetailBand Detail3;
        private XRLabel xrLabel10;
        private XRLabel site;
        private XRLabel xrLabel12;
        private DetailReportBand DetailReport3;
        /// <summary>
        /// Full consumer and QR band. Processar keeps it mutually exclusive with
        /// consumidorEQrcodeResumido.
        /// </summary>
        private DetailBand consumidorEQrcodeNormal;
        private XRLabel infCpl;
        private XRLabel xrLabel13;
        private XRRichText lblTributos;
        private XRRichText xrRichText9;
        private XRRichText viaConsumidor;
        private XRLabel consumidor;
        private XRBarCode qrCode;
        private XRRichText protocoloAutorizacao;
        private XRRichText viaEstabelecimento;
        private XRLabel msgContingencia;
        private XRLabel msgHomologacao;
        private DetailReportBand DetailReport4;
        private DetailBand consumidorEQrcodeResumido;
        private XRLabel infCplResumido;
        private XRLabel xrLabel7;
        private XRRichText xrRichText8;
        private XRRichText xrRichText12;
        private XRLabel xrLabel14;
        private XRBarCode qrCodeResumido;
        private DetailReportBand DetalheDaVendaResumido;
        private DetailBand bandaItensResumido;
        private XRLabel xrLabel33;
        private XRLabel xrLabel35;
        private XRLabel xrLabel36;
        private XRLabel xrLabel37;
        private XRLabel xrLabel38;
        private XRLabel xrLabel39;
        private GroupHeaderBand cabecalhoItensResumido;
        private XRLabel xrLabel4;
        private XRLabel xrLabel9;
        private XRLabel xrLabel11;
        private XRLabel xrLabel31;
        private XRLabel xrLabel32;
        private XRLabel xrLabel34;
        private CalculatedField valorTotal;
        private XRLabel xrLabel43;
        private CalculatedField encerrante;
        private XRLabel lblMensagemRodape;
        private XRLabel lblMensagemRodapeResumido;
        private XRLabel xrLabel3;
        private CalculatedField informacoesComplementares;
        private XRRichText viaConsumidorResumido;
        private XRLabel msgHomologacaoResumido;
        private XRLabel msgContingenciaResumido;
        private XRRichText viaEstabelecimentoResumido;
        private XRRichText protocoloAutorizacaoResumido;
        private DetailReportBand DetailReport5;
        private DetailBand detailValorEntrega;
        private XRLabel xrLabel40;
        private XRLabel xrLabel41;
        private PageHeaderBand bandCabecalho;
        private XRLabel xrLabel8;
        /// <summary>
        /// Hidden by the designer. It is moved below the header content only in the contingency
        /// branch of Processar.
        /// </summary>
        private XRLabel msgContingenciaCabecalho;
        private XRPictureBox logotipoEmitente;
        private XRPanel painelEmitente;
        private XRRichText xrRichText2;
        private XRRichText xrRichText3;
        private XRRichText xrRichText4;
        private XRRichText xrRichText10;
        private XRRichText xrRichText5;
        private XRRichText xrRichText1;
        private XRLabel xrLabel15;
        private DetailReportBand DetailReport6;
        private DetailBand Detail1;
        private GroupHeaderBand GroupHeader1;
        private XRLabel xrLabel17;
        private XRLabel xrLabel16;
        private XRLabel xrLabel19;
        private XRLabel xrLabel18;

        #endregion

        #region Construtores
        public RelatorioDanfeSimplificadoTipo2(NFeProc nfeProc, bool imprimirDanfeResumidoNfce, int margemEsquerdaImpressoraNaoFiscal, byte[] empresaLogadaImagemComprimida)
        {
            // Rejects a missing document before any layout is built.
            if (HelperObject.IsNull(nfeProc))
                throw new Exception("Nota Fiscal Eletrônica não informada.");

            _nfeProc = nfeProc;
            _imprimirDanfeResumidoNfce = imprimirDanfeResumidoNfce;
            _margemEsquerdaImpressoraNaoFiscal = margemEsquerdaImpressoraNaoFiscal;
            _empresaLogadaImagemComprimida = empresaLogadaImagemComprimida;

            // Creates every band and control that Processar later repositions or toggles.
            InitializeComponent();
        }

        #endregion

        #region IRelatorio
        public int Id { get; set; }
        public string Descricao => "Danfe Simplificado - Tipo 2";
        public IParametros Parametros { get; set; }
        public bool ExibirNoModuloRelatorios => false;
        #endregion

        #region Métodos IRelatorio
        public DevExpress.XtraReports.UI.XtraReport Processar()
        {
            if (_nfeProc == null) return null;

            // Runs first so the header's choice between logo and text panel is made before the
            // document is created.
            ExibirLogotipo();

            lblMensagemRodape.Text = "Emitido por Software Exemplo®  www.software-exemplo.example";
            lblMensagemRodapeResumido.Text = "Emitido por Software Exemplo®  www.software-exemplo.example";

            // Exactly one of the two consumer and QR bands is visible; the second line mirrors the
            // first.
            consumidorEQrcodeResumido.Visible = _imprimirDanfeResumidoNfce;
            consumidorEQrcodeNormal.Visible = !consumidorEQrcodeResumido.Visible;

            // Parametros must be set and contain an entry titled "Via" holding a boxed int.
            // Otherwise First or the unboxing cast throws. A value of 0 shows the consumer-copy
            // texts and 1 the establishment-copy texts; any other value hides both.
            var via = (int)(Parametros?.ListaDeParametros?.First(x => x.Titulo == "Via").Valor);
            viaConsumidor.Visible = via == 0;
            viaEstabelecimento.Visible = via == 1;
            viaConsumidorResumido.Visible = via == 0;
            viaEstabelecimentoResumido.Visible = via == 1;

            // Holds null when infNFeSupl is absent.
            site.Text = _nfeProc.NFe.infNFeSupl?.UrlChave;

            // Both contingency messages start hidden with zero height; only the contingency branch
            // makes them visible again.
            msgContingencia.Visible = false;
            msgContingencia.Height = 0;
            msgContingenciaResumido.Visible = false;
            msgContingenciaResumido.Height = 0;
            // tpAmb 2 selects homologation. The protocol text is hidden, and the header goes back
            // to its base height of 258 with its contingency label collapsed.
            if (_nfeProc.NFe.InfNFe.Ide.tpAmb == 2) //homologação
            {
                msgHomologacao.Visible = true;
                msgHomologacaoResumido.Visible = true;
                msgContingenciaResumido.Height = 28;
                protocoloAutorizacao.Visible = false;
                protocoloAutorizacaoResumido.Visible = false;
                msgContingenciaCabecalho.Location = new Point(0, 0);
                msgContingenciaCabecalho.Height = 0;
                bandCabecalho.Height = 258;
            }
            else
            {
                msgHomologacao.Visible = false;
                msgHomologacaoResumido.Visible = false;
                // An empty protocol number is treated as contingency, in which case the
                // contingency messages replace the protocol text.
                if (string.IsNullOrEmpty(_nfeProc.protNFe.infProt.nProt)) //contingência
                {
                    protocoloAutorizacao.Visible = false;
                    protocoloAutorizacaoResumido.Visible = false;
                    msgContingencia.Visible = true;
                    msgContingencia.Height = 28;
                    msgContingenciaResumido.Visible = true;
                    // The header grows by 64, the height of msgContingenciaCabecalho. That label
                    // is placed at y 257, just below the 258-unit base content.
                    bandCabecalho.Height = 258 + 64;
                    msgContingenciaCabecalho.Visible = true;
                    msgContingenciaCabecalho.Location = new Point(2, 257);
                }
                else
                {
                    // Authorized case: the header message is collapsed to zero height and the
                    // protocol text is shown.
                    msgContingenciaCabecalho.Location = new Point(0, 0);
                    msgContingenciaCabecalho.Height = 0;
                    bandCabecalho.Height = 258;
                    protocoloAutorizacao.Visible = true;
                    protocoloAutorizacaoResumido.Visible = true;
                }
            }

            // Both QR codes receive the same content, which is null when infNFeSupl or its QrCode
            // is missing.
            qrCode.Text = _nfeProc.NFe.infNFeSupl?.QrCode?.Conteudo;
            qrCodeResumido.Text = _nfeProc.NFe.infNFeSupl?.QrCode?.Conteudo;

            // These totals are nullable. A missing ISSQNtot makes descontosIssqn null, and a null
            // compared with > 0 is false, so absent groups act as zero.
            var descontos = _nfeProc.NFe.InfNFe.Total.ICMSTot?.vDesc;
            var descontosIssqn = _nfeProc.NFe.InfNFe.Total.ISSQNtot?.vDescCond + _nfeProc.NFe.InfNFe.Total.ISSQNtot?.vDescIncond;
            var acrescimos = _nfeProc.NFe.InfNFe.Total.ICMSTot?.vOutro;
            var acrescimosIssqn = _nfeProc.NFe.InfNFe.Total.ISSQNtot?.vOutro;

            // Non-ASCII characters become '?' on ASCII encoding, and UTF-8 decoding keeps them, so
            // "ação" prints as "a??o". A null infCpl makes GetBytes throw.
            var infCplTexto = System.Text.Encoding.UTF8.GetString(System.Text.Encoding.ASCII.GetBytes(_nfeProc.NFe.InfNFe.InfAdic.infCpl));

            infCpl.Text = infCplTexto;
            infCplResumido.Text = infCplTexto;

            // A row is shown when either its ICMS amount or its ISSQN amount is positive.
            lblDesconto.Visible = descontos > 0 || descontosIssqn > 0;
            lblAcrescimo.Visible = acrescimos > 0 || acrescimosIssqn > 0;

            // Each value label follows the visibility of its caption.
            lblValorDesconto.Visible = lblDesconto.Visible;
            lblValorAcrescimo.Visible = lblAcrescimo.Visible;

            // The four conditions are mutually exclusive, so exactly one layout block runs. CBS
            // and IBS occupy rows 0 and 32. With both discount and surcharge, the rows are
            // discount 64, surcharge 96, total 128 and payment 164, and the band height is 266.
            if (lblDesconto.Visible && lblAcrescimo.Visible)
            {
                lblDesconto.Location = new Point(0, 64);
                lblValorDesconto.Location = new Point(400, 64);
                lblAcrescimo.Location = new Point(0, 96);
                lblValorAcrescimo.Location = new Point(400, 96);
                lblTotal.Location = new Point(0, 128);
                lblValorTotal.Location = new Point(400, 128);
                lblFormaPagamento.Location = new Point(0, 164);
                lblValorPago.Location = new Point(400, 164);
                grupoPagamentos.Height = 266;
            }

            // Discount only: the total row moves up to 96, payment to 130, and the band shrinks to
            // 234.
            if (lblDesconto.Visible && !lblAcrescimo.Visible)
            {
                lblDesconto.Location = new Point(0, 64);
                lblValorDesconto.Location = new Point(400, 64);
                lblTotal.Location = new Point(0, 96);
                lblValorTotal.Location = new Point(400, 96);
                lblFormaPagamento.Location = new Point(0, 130);
                lblValorPago.Location = new Point(400, 130);
                grupoPagamentos.Height = 234;
            }

            // Surcharge only: this mirrors the discount-only block, with the surcharge taking row
            // 64.
            if (!lblDesconto.Visible && lblAcrescimo.Visible)
            {
                lblAcrescimo.Location = new Point(0, 64);
                lblValorAcrescimo.Location = new Point(400, 64);
                lblTotal.Location = new Point(0, 96);
                lblValorTotal.Location = new Point(400, 96);
                lblFormaPagamento.Location = new Point(0, 130);
                lblValorPago.Location = new Point(400, 130);
                grupoPagamentos.Height = 234;
            }

            // With neither, the total row is hidden as well, payment moves to 66, and the band
            // shrinks to 166.
            if (!lblAcrescimo.Visible && !lblDesconto.Visible)
            {
                lblTotal.Visible = false;
                lblValorTotal.Visible = false;
                lblFormaPagamento.Location = new Point(0, 66);
                lblValorPago.Location = new Point(400, 66);
                grupoPagamentos.Height = 166;
            }
            // The freight band prints only when vFrete is positive.
            detailValorEntrega.Visible = _nfeProc.NFe.InfNFe.Total.ICMSTot.vFrete > 0;

            // A one-element list makes the report print one record. Each sub-report iterates its
            // own collection through its DataMember.
            DataSource = new List<NFeProc> { _nfeProc };

            // Suppresses the margin warning and print progress dialogs.
            ShowPrintMarginsWarning = false;
            ShowPrintStatusDialog = false;

            // Replaces the designer's left margin of 50.
            Margins.Left = _margemEsquerdaImpressoraNaoFiscal;

            // Must come after every visibility, position and margin change so the rendered pages
            // reflect them.
            CreateDocument();

            // Returns the same instance, now holding the generated document.
            return this;
        }
        #endregion

        #region Métodos Privados
        /// <summary>
        /// Shows the logo instead of the emitter text panel, but only when the bytes decode to an
        /// image.
        /// </summary>
        private void ExibirLogotipo()
        {

            // Defaults to hidden, so an empty or undecodable logo leaves the text panel in place.
            logotipoEmitente.Visible = false;

            if (HelperObject.IsNull(_empresaLogadaImagemComprimida) || _empresaLogadaImagemComprimida.Length == 0)
                return;

            // The stored bytes are decompressed first, then converted to an image.
            logotipoEmitente.Image = _empresaLogadaImagemComprimida.Decompress().ToImage();

            // A failed conversion returns with the logo still hidden.
            if (logotipoEmitente.Image == null)
                return;

            logotipoEmitente.Visible = true;
            // The logo and the panel overlap in the top 200 units of the header, so only one may
            // print.
            painelEmitente.Visible = false;
        }
        #endregion

        #region Designer
        /// <summary>
        /// Disposes the designer container before the base report.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();

            base.Dispose(disposing);
        }

        /// <summary>
        /// Report units are tenths of a millimetre on roll paper 802 wide. Band Level sets the
        /// print order: items 0, freight 1, item count and products total 2, payments 3, obsCont 4,
        /// key lookup 5, full consumer band 6, summary band 7. The calculated field vLiquido is
        /// vProd minus vDesc plus vOutro per item, so 10 − 1 + 0.5 gives 9.5. valorTotal adds
        /// vFrete to vNF.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            var resources = new ComponentResourceManager(typeof(RelatorioDanfeSimplificadoTipo2));
            var qrCodeGenerator1 = new QRCodeGenerator();
            var qrCodeGenerator2 = new QRCodeGenerator();
            Detail = new DetailBand();
            TopMargin = new TopMarginBand();
            BottomMargin = new BottomMarginBand();
            bindingSource = new System.Windows.Forms.BindingSource(components);
            nItens = new CalculatedField();
            DetailReport1 = new DetailReportBand();
            Detail2 = new DetailBand();
            grupoPagamentos = new GroupHeaderBand();
            xrLabel19 = new XRLabel();
            xrLabel18 = new XRLabel();
            lblValorAcrescimo = new XRLabel();
            lblAcrescimo = new XRLabel();
            lblValorDesconto = new XRLabel();
            lblDesconto = new XRLabel();
            lblValorPago = new XRLabel();
            lblFormaPagamento = new XRLabel();
            lblValorTotal = new XRLabel();
            lblTotal = new XRLabel();
            xrLabel16 = new XRLabel();
            xrLabel17 = new XRLabel();
            xrLabel5 = new XRLabel();
            xrLabel6 = new XRLabel();
            xrLabel2 = new XRLabel();
            xrLabel1 = new XRLabel();
            cpfCnpjEst = new CalculatedField();
            chave = new CalculatedField();
            DetailReport2 = new DetailReportBand();
            Detail4 = new DetailBand();
            xrLabel28 = new XRLabel();
            xrLabel29 = new XRLabel();
            vLiquido = new CalculatedField();
            enderecoConsumidor = new CalculatedField();
            DetailReport = new DetailReportBand();
            Detail3 = new DetailBand();
            xrLabel10 = new XRLabel();
            site = new XRLabel();
            xrLabel12 = new XRLabel();
            DetailReport3 = new DetailReportBand();
            consumidorEQrcodeNormal = new DetailBand();
            xrLabel15 = new XRLabel();
            lblMensagemRodape = new XRLabel();
            infCpl = new XRLabel();
            xrLabel13 = new XRLabel();
            lblTributos = new XRRichText();
            xrRichText9 = new XRRichText();
            consumidor = new XRLabel();
            qrCode = new XRBarCode();
            viaConsumidor = new XRRichText();
            viaEstabelecimento = new XRRichText();
            protocoloAutorizacao = new XRRichText();
            msgContingencia = new XRLabel();
            msgHomologacao = new XRLabel();
            DetailReport4 = new DetailReportBand();
            consumidorEQrcodeResumido = new DetailBand();
            viaConsumidorResumido = new XRRichText();
            msgHomologacaoResumido = new XRLabel();
            msgContingenciaResumido = new XRLabel();
            viaEstabelecimentoResumido = new XRRichText();
            protocoloAutorizacaoResumido = new XRRichText();
            xrLabel3 = new XRLabel();
            lblMensagemRodapeResumido = new XRLabel();
            infCplResumido = new XRLabel();
            xrLabel7 = new XRLabel();
            xrRichText8 = new XRRichText();
            xrRichText12 = new XRRichText();
            xrLabel14 = new XRLabel();
            qrCodeResumido = new XRBarCode();
            DetalheDaVendaResumido = new DetailReportBand();
            bandaItensResumido = new DetailBand();
            xrLabel33 = new XRLabel();
            xrLabel35 = new XRLabel();
            xrLabel36 = new XRLabel();
            xrLabel37 = new XRLabel();
            xrLabel38 = new XRLabel();
            xrLabel39 = new XRLabel();
            cabecalhoItensResumido = new GroupHeaderBand();
            xrLabel4 = new XRLabel();
            xrLabel9 = new XRLabel();
            xrLabel11 = new XRLabel();
            xrLabel31 = new XRLabel();
            xrLabel32 = new XRLabel();
            xrLabel34 = new XRLabel();
            xrLabel43 = new XRLabel();
            valorTotal = new CalculatedField();
            encerrante = new CalculatedField();
            informacoesComplementares = new CalculatedField();
            DetailReport5 = new DetailReportBand();
            detailValorEntrega = new DetailBand();
            xrLabel40 = new XRLabel();
            xrLabel41 = new XRLabel();
            bandCabecalho = new PageHeaderBand();
            xrLabel8 = new XRLabel();
            msgContingenciaCabecalho = new XRLabel();
            logotipoEmitente = new XRPictureBox();
            painelEmitente = new XRPanel();
            xrRichText2 = new XRRichText();
            xrRichText3 = new XRRichText();
            xrRichText4 = new XRRichText();
            xrRichText10 = new XRRichText();
            xrRichText5 = new XRRichText();
            xrRichText1 = new XRRichText();
            DetailReport6 = new DetailReportBand();
            Detail1 = new DetailBand();
            GroupHeader1 = new GroupHeaderBand();
            ((ISupportInitialize)bindingSource).BeginInit();
            ((ISupportInitialize)lblTributos).BeginInit();
            ((ISupportInitialize)xrRichText9).BeginInit();
            ((ISupportInitialize)viaConsumidor).BeginInit();
            ((ISupportInitialize)viaEstabelecimento).BeginInit();
            ((ISupportInitialize)protocoloAutorizacao).BeginInit();
            ((ISupportInitialize)viaConsumidorResumido).BeginInit();
            ((ISupportInitialize)viaEstabelecimentoResumido).BeginInit();
            ((ISupportInitialize)protocoloAutorizacaoResumido).BeginInit();
            ((ISupportInitialize)xrRichText8).BeginInit();
            ((ISupportInitialize)xrRichText12).BeginInit();
            ((ISupportInitialize)xrRichText2).BeginInit();
            ((ISupportInitialize)xrRichText3).BeginInit();
            ((ISupportInitialize)xrRichText4).BeginInit();
            ((ISupportInitialize)xrRichText10).BeginInit();
            ((ISupportInitialize)xrRichText5).BeginInit();
            ((ISupportInitialize)xrRichText1).BeginInit();
            ((ISupportInitialize)this).BeginInit();
            // 
            // Detail
            // 
            Detail.Dpi = 254F;
            Detail.Expanded = false;
            Detail.HeightF = 0F;
            Detail.Name = "Detail";
            Detail.Padding = new PaddingInfo(0, 0, 0, 0, 254F);
            Detail.TextAlignment = TextAlignment.TopLeft;
            // 
            // TopMargin
            // 
            TopMargin.Dpi = 254F;
            TopMargin.HeightF = 0F;
            TopMargin.Name = "TopMargin";
            TopMargin.Padding = new PaddingInfo(0, 0, 0, 0, 254F);
            TopMargin.TextAlignment = TextAlignment.TopLeft;
            // 
            // BottomMargin
            // 
            BottomMargin.Dpi = 254F;
            BottomMargin.HeightF = 19.09915F;
            BottomMargin.Name = "BottomMargin";
            BottomMargin.Padding = new PaddingInfo(0, 0, 0, 0, 254F);
            BottomMargin.TextAlignment = TextAlignment.TopLeft;
            // 
            // bindingSource
            // 
            bindingSource.DataSource = typeof(NFeProc);
            // 
            // nItens
            // 
            nItens.Expression = "[NFe.InfNFe.Det].Count()";
            nItens.FieldType = FieldType.Int32;
            nItens.Name = "nItens";
            // 
            // DetailReport1
            // 
            DetailReport1.Bands.AddRange(new Band[] { Detail2, grupoPagamentos });
            DetailReport1.DataMember = "NFe.InfNFe.Pag";
            DetailReport1.Dpi = 254F;
            DetailReport1.Level = 3;
            DetailReport1.Name = "DetailReport1";
            // 
            // Detail2
            // 
            Detail2.Dpi = 254F;
            Detail2.Expanded = false;
            Detail2.Font = new Font("Times New Roman", 8F);
            Detail2.HeightF = 0F;
            Detail2.Name = "Detail2";
            Detail2.StylePriority.UseFont = false;
            // 
            // grupoPagamentos
            // 
            grupoPagamentos.Controls.AddRange(new XRControl[] { xrLabel19, xrLabel18, lblValorAcrescimo, lblAcrescimo, lblValorDesconto, lblDesconto, lblValorPago, lblFormaPagamento, lblValorTotal, lblTotal, xrLabel16, xrLabel17 });
            grupoPagamentos.Dpi = 254F;
            grupoPagamentos.HeightF = 95.00001F;
            grupoPagamentos.Name = "grupoPagamentos";
            // 
            // xrLabel19
            // 
            xrLabel19.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "NFe.InfNFe.Total.IBSCBSTot.gIBS.gIBSUF.vIBSUF", "{0:n2}") });
            xrLabel19.Dpi = 254F;
            xrLabel19.Font = new Font("Arial", 8F, FontStyle.Regular, GraphicsUnit.Point, 0);
            xrLabel19.LocationFloat = new PointFloat(400.0007F, 31.99987F);
            xrLabel19.Name = "xrLabel19";
            xrLabel19.Padding = new PaddingInfo(0, 16, 0, 0, 254F);
            xrLabel19.SizeF = new SizeF(299.9993F, 30.00006F);
            xrLabel19.StylePriority.UseFont = false;
            xrLabel19.StylePriority.UsePadding = false;
            xrLabel19.StylePriority.UseTextAlignment = false;
            xrLabel19.TextAlignment = TextAlignment.TopRight;
            // 
            // xrLabel18
            // 
            xrLabel18.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "NFe.InfNFe.Total.IBSCBSTot.gCBS.vCBS", "{0:n2}") });
            xrLabel18.Dpi = 254F;
            xrLabel18.Font = new Font("Arial", 8F, FontStyle.Regular, GraphicsUnit.Point, 0);
            xrLabel18.LocationFloat = new PointFloat(400.0008F, 0F);
            xrLabel18.Name = "xrLabel18";
            xrLabel18.Padding = new PaddingInfo(0, 16, 0, 0, 254F);
            xrLabel18.SizeF = new SizeF(299.9994F, 32F);
            xrLabel18.StylePriority.UseFont = false;
            xrLabel18.StylePriority.UsePadding = false;
            xrLabel18.StylePriority.UseTextAlignment = false;
            xrLabel18.TextAlignment = TextAlignment.TopRight;
            // 
            // lblValorAcrescimo
            // 
            lblValorAcrescimo.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "NFe.InfNFe.Total.ICMSTot.vOutro", "{0:n2}") });
            lblValorAcrescimo.Dpi = 254F;
            lblValorAcrescimo.Font = new Font("Arial", 8F, FontStyle.Regular, GraphicsUnit.Point, 0);
            lblValorAcrescimo.LocationFloat = new PointFloat(399.9998F, 63.00001F);
            lblValorAcrescimo.Name = "lblValorAcrescimo";
            lblValorAcrescimo.Padding = new PaddingInfo(0, 16, 0, 0, 254F);
            lblValorAcrescimo.SizeF = new SizeF(299.9996F, 32F);
            lblValorAcrescimo.StylePriority.UseFont = false;
            lblValorAcrescimo.StylePriority.UsePadding = false;
            lblValorAcrescimo.StylePriority.UseTextAlignment = false;
            lblValorAcrescimo.TextAlignment = TextAlignment.TopRight;
            // 
            // lblAcrescimo
            // 
            lblAcrescimo.Dpi = 254F;
            lblAcrescimo.Font = new Font("Arial", 8F, FontStyle.Regular, GraphicsUnit.Point, 0);
            lblAcrescimo.LocationFloat = new PointFloat(0.0001376325F, 62.99993F);
            lblAcrescimo.Name = "lblAcrescimo";
            lblAcrescimo.Padding = new PaddingInfo(16, 0, 0, 0, 254F);
            lblAcrescimo.SizeF = new SizeF(400F, 32F);
            lblAcrescimo.StylePriority.UseFont = false;
            lblAcrescimo.StylePriority.UsePadding = false;
            lblAcrescimo.Text = "Acréscimo R$";
            // 
            // lblValorDesconto
            // 
            lblValorDesconto.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "NFe.InfNFe.Total.ICMSTot.vDesc", "{0:n2}") });
            lblValorDesconto.Dpi = 254F;
            lblValorDesconto.Font = new Font("Arial", 8F, FontStyle.Regular, GraphicsUnit.Point, 0);
            lblValorDesconto.LocationFloat = new PointFloat(400F, 63.00001F);
            lblValorDesconto.Name = "lblValorDesconto";
            lblValorDesconto.Padding = new PaddingInfo(0, 16, 0, 0, 254F);
            lblValorDesconto.SizeF = new SizeF(299.9994F, 32F);
            lblValorDesconto.StylePriority.UseFont = false;
            lblValorDesconto.StylePriority.UsePadding = false;
            lblValorDesconto.StylePriority.UseTextAlignment = false;
            lblValorDesconto.Text = "lblDesconto2";
            lblValorDesconto.TextAlignment = TextAlignment.TopRight;
            // 
            // lblDesconto
            // 
            lblDesconto.Dpi = 254F;
            lblDesconto.Font = new Font("Arial", 8F, FontStyle.Regular, GraphicsUnit.Point, 0);
            lblDesconto.LocationFloat = new PointFloat(0F, 62.99995F);
            lblDesconto.Name = "lblDesconto";
            lblDesconto.Padding = new PaddingInfo(16, 0, 0, 0, 254F);
            lblDesconto.SizeF = new SizeF(400F, 32F);
            lblDesconto.StylePriority.UseFont = false;
            lblDesconto.StylePriority.UsePadding = false;
            lblDesconto.Text = "Desconto R$";
            // 
            // lblValorPago
            // 
            lblValorPago.BorderDashStyle = BorderDashStyle.Dash;
            lblValorPago.Borders = BorderSide.Top;
            lblValorPago.Dpi = 254F;
            lblValorPago.Font = new Font("Arial", 8F, FontStyle.Regular, GraphicsUnit.Point, 0);
            lblValorPago.LocationFloat = new PointFloat(400.0002F, 62.99994F);
            lblValorPago.Name = "lblValorPago";
            lblValorPago.Padding = new PaddingInfo(0, 16, 0, 0, 254F);
            lblValorPago.SizeF = new SizeF(299.9994F, 32.00001F);
            lblValorPago.StylePriority.UseBorderDashStyle = false;
            lblValorPago.StylePriority.UseBorders = false;
            lblValorPago.StylePriority.UseFont = false;
            lblValorPago.StylePriority.UsePadding = false;
            lblValorPago.StylePriority.UseTextAlignment = false;
            lblValorPago.Text = "VALOR";
            lblValorPago.TextAlignment = TextAlignment.MiddleRight;
            // 
            // lblFormaPagamento
            // 
            lblFormaPagamento.BorderDashStyle = BorderDashStyle.Dash;
            lblFormaPagamento.Borders = BorderSide.Top;
            lblFormaPagamento.Dpi = 254F;
            lblFormaPagamento.Font = new Font("Arial", 8F, FontStyle.Regular, GraphicsUnit.Point, 0);
            lblFormaPagamento.LocationFloat = new PointFloat(0.000146808F, 62.99993F);
            lblFormaPagamento.Name = "lblFormaPagamento";
            lblFormaPagamento.Padding = new PaddingInfo(16, 0, 0, 0, 254F);
            lblFormaPagamento.SizeF = new SizeF(400F, 32F);
            lblFormaPagamento.StylePriority.UseBorderDashStyle = false;
            lblFormaPagamento.StylePriority.UseBorders = false;
            lblFormaPagamento.StylePriority.UseFont = false;
            lblFormaPagamento.StylePriority.UsePadding = false;
            lblFormaPagamento.StylePriority.UseTextAlignment = false;
            lblFormaPagamento.Text = "FORMA DE PAGAMENTO";
            lblFormaPagamento.TextAlignment = TextAlignment.MiddleLeft;
            // 
            // lblValorTotal
            // 
            lblValorTotal.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "NFe.InfNFe.Total.ICMSTot.vNF", "{0:n2}") });
            lblValorTotal.Dpi = 254F;
            lblValorTotal.Font = new Font("Arial", 8.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
            lblValorTotal.LocationFloat = new PointFloat(399.9998F, 63.00001F);
            lblValorTotal.Name = "lblValorTotal";
            lblValorTotal.Padding = new PaddingInfo(0, 16, 0, 0, 254F);
            lblValorTotal.SizeF = new SizeF(299.9996F, 32F);
            lblValorTotal.StylePriority.UseFont = false;
            lblValorTotal.StylePriority.UsePadding = false;
            lblValorTotal.StylePriority.UseTextAlignment = false;
            lblValorTotal.Text = "lblValorTotal";
            lblValorTotal.TextAlignment = TextAlignment.TopRight;
            // 
            // lblTotal
            // 
            lblTotal.Dpi = 254F;
            lblTotal.Font = new Font("Arial", 8.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
            lblTotal.LocationFloat = new PointFloat(0F, 63F);
            lblTotal.Name = "lblTotal";
            lblTotal.Padding = new PaddingInfo(16, 0, 0, 0, 254F);
            lblTotal.SizeF = new SizeF(400F, 32F);
            lblTotal.StylePriority.UseFont = false;
            lblTotal.StylePriority.UsePadding = false;
            lblTotal.Text = "Valor a Pagar R$";
            // 
            // xrLabel16
            // 
            xrLabel16.BorderDashStyle = BorderDashStyle.Dash;
            xrLabel16.Borders = BorderSide.None;
            xrLabel16.Dpi = 254F;
            xrLabel16.Font = new Font("Arial", 8F, FontStyle.Regular, GraphicsUnit.Point, 0);
            xrLabel16.LocationFloat = new PointFloat(0F, 0F);
            xrLabel16.Name = "xrLabel16";
            xrLabel16.Padding = new PaddingInfo(16, 0, 0, 0, 254F);
            xrLabel16.SizeF = new SizeF(400F, 32F);
            xrLabel16.StylePriority.UseBorderDashStyle = false;
            xrLabel16.StylePriority.UseBorders = false;
            xrLabel16.StylePriority.UseFont = false;
            xrLabel16.StylePriority.UsePadding = false;
            xrLabel16.StylePriority.UseTextAlignment = false;
            xrLabel16.Text = "CBS R$";
            xrLabel16.TextAlignment = TextAlignment.MiddleLeft;
            // 
            // xrLabel17
            // 
            xrLabel17.BorderDashStyle = BorderDashStyle.Dash;
            xrLabel17.Borders = BorderSide.None;
            xrLabel17.Dpi = 254F;
            xrLabel17.Font = new Font("Arial", 8F, FontStyle.Regular, GraphicsUnit.Point, 0);
            xrLabel17.LocationFloat = new PointFloat(0F, 32F);
            xrLabel17.Name = "xrLabel17";
            xrLabel17.Padding = new PaddingInfo(16, 0, 0, 0, 254F);
            xrLabel17.SizeF = new SizeF(400F, 30F);
            xrLabel17.StylePriority.UseBorderDashStyle = false;
            xrLabel17.StylePriority.UseBorders = false;
            xrLabel17.StylePriority.UseFont = false;
            xrLabel17.StylePriority.UsePadding = false;
            xrLabel17.StylePriority.UseTextAlignment = false;
            xrLabel17.Text = "IBS R$";
            xrLabel17.TextAlignment = TextAlignment.MiddleLeft;
            // 
            // xrLabel5
            // 
            xrLabel5.Dpi = 254F;
            xrLabel5.Font = new Font("Arial", 8F, FontStyle.Regular, GraphicsUnit.Point, 0);
            xrLabel5.LocationFloat = new PointFloat(0F, 32F);
            xrLabel5.Name = "xrLabel5";
            xrLabel5.Padding = new PaddingInfo(16, 0, 0, 0, 254F);
            xrLabel5.SizeF = new SizeF(400F, 32F);
            xrLabel5.StylePriority.UseFont = false;
            xrLabel5.StylePriority.UsePadding = false;
            xrLabel5.Text = "Valor total R$";
            // 
            // xrLabel6
            // 
            xrLabel6.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "NFe.InfNFe.Total.ICMSTot.vProd", "{0:n2}") });
            xrLabel6.Dpi = 254F;
            xrLabel6.Font = new Font("Arial", 8F, FontStyle.Regular, GraphicsUnit.Point, 0);
            xrLabel6.LocationFloat = new PointFloat(400.0009F, 32F);
            xrLabel6.Name = "xrLabel6";
            xrLabel6.Padding = new PaddingInfo(0, 16, 0, 0, 254F);
            xrLabel6.SizeF = new SizeF(299.9995F, 32F);
            xrLabel6.StylePriority.UseFont = false;
            xrLabel6.StylePriority.UsePadding = false;
            xrLabel6.StylePriority.UseTextAlignment = false;
            xrLabel6.TextAlignment = TextAlignment.TopRight;
            // 
            // xrLabel2
            // 
            xrLabel2.BorderDashStyle = BorderDashStyle.Dash;
            xrLabel2.Borders = BorderSide.Top;
            xrLabel2.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "nItens") });
            xrLabel2.Dpi = 254F;
            xrLabel2.Font = new Font("Arial", 8F, FontStyle.Regular, GraphicsUnit.Point, 0);
            xrLabel2.LocationFloat = new PointFloat(400.0009F, 0F);
            xrLabel2.Name = "xrLabel2";
            xrLabel2.Padding = new PaddingInfo(0, 16, 0, 0, 254F);
            xrLabel2.SizeF = new SizeF(299.9995F, 32F);
            xrLabel2.StylePriority.UseBorderDashStyle = false;
            xrLabel2.StylePriority.UseBorders = false;
            xrLabel2.StylePriority.UseFont = false;
            xrLabel2.StylePriority.UsePadding = false;
            xrLabel2.StylePriority.UseTextAlignment = false;
            xrLabel2.Text = "xrLabel2";
            xrLabel2.TextAlignment = TextAlignment.MiddleRight;
            // 
            // xrLabel1
            // 
            xrLabel1.BorderDashStyle = BorderDashStyle.Dash;
            xrLabel1.Borders = BorderSide.Top;
            xrLabel1.Dpi = 254F;
            xrLabel1.Font = new Font("Arial", 8F, FontStyle.Regular, GraphicsUnit.Point, 0);
            xrLabel1.LocationFloat = new PointFloat(0F, 0F);
            xrLabel1.Name = "xrLabel1";
            xrLabel1.Padding = new PaddingInfo(16, 0, 0, 0, 254F);
            xrLabel1.SizeF = new SizeF(400F, 32F);
            xrLabel1.StylePriority.UseBorderDashStyle = false;
            xrLabel1.StylePriority.UseBorders = false;
            xrLabel1.StylePriority.UseFont = false;
            xrLabel1.StylePriority.UsePadding = false;
            xrLabel1.StylePriority.UseTextAlignment = false;
            xrLabel1.Text = "Qtde. total de Itens";
            xrLabel1.TextAlignment = TextAlignment.MiddleLeft;
            // 
            // cpfCnpjEst
            // 
            cpfCnpjEst.Expression = resources.GetString("cpfCnpjEst.Expression");
            cpfCnpjEst.FieldType = FieldType.String;
            cpfCnpjEst.Name = "cpfCnpjEst";
            // 
            // chave
            // 
            chave.Expression = resources.GetString("chave.Expression");
            chave.FieldType = FieldType.String;
            chave.Name = "chave";
            // 
            // DetailReport2
            // 
            DetailReport2.Bands.AddRange(new Band[] { Detail4 });
            DetailReport2.DataMember = "NFe.InfNFe.InfAdic.obsCont";
            DetailReport2.Dpi = 254F;
            DetailReport2.Expanded = false;
            DetailReport2.Level = 4;
            DetailReport2.Name = "DetailReport2";
            // 
            // Detail4
            // 
            Detail4.Controls.AddRange(new XRControl[] { xrLabel28, xrLabel29 });
            Detail4.Dpi = 254F;
            Detail4.Font = new Font("Times New Roman", 8F);
            Detail4.HeightF = 32F;
            Detail4.Name = "Detail4";
            Detail4.StylePriority.UseFont = false;
            // 
            // xrLabel28
            // 
            xrLabel28.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "NFe.InfNFe.InfAdic.obsCont.xCampo") });
            xrLabel28.Dpi = 254F;
            xrLabel28.Font = new Font("Arial", 8F, FontStyle.Regular, GraphicsUnit.Point, 0);
            xrLabel28.LocationFloat = new PointFloat(0F, 0F);
            xrLabel28.Name = "xrLabel28";
            xrLabel28.Padding = new PaddingInfo(16, 0, 0, 0, 254F);
            xrLabel28.SizeF = new SizeF(400F, 32F);
            xrLabel28.StylePriority.UseFont = false;
            xrLabel28.StylePriority.UsePadding = false;
            // 
            // xrLabel29
            // 
            xrLabel29.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "NFe.InfNFe.InfAdic.obsCont.xTexto") });
            xrLabel29.Dpi = 254F;
            xrLabel29.Font = new Font("Arial", 8F, FontStyle.Regular, GraphicsUnit.Point, 0);
            xrLabel29.LocationFloat = new PointFloat(400F, 0F);
            xrLabel29.Name = "xrLabel29";
            xrLabel29.Padding = new PaddingInfo(0, 16, 0, 0, 254F);
            xrLabel29.SizeF = new SizeF(299.9994F, 32F);
            xrLabel29.StylePriority.UseFont = false;
            xrLabel29.StylePriority.UsePadding = false;
            xrLabel29.StylePriority.UseTextAlignment = false;
            xrLabel29.TextAlignment = TextAlignment.TopRight;
            // 
            // vLiquido
            // 
            vLiquido.DataMember = "NFe.InfNFe.Det";
            vLiquido.Expression = "[Prod.vProd] - [Prod.vDesc] + [Prod.vOutro]";
            vLiquido.Name = "vLiquido";
            // 
            // enderecoConsumidor
            // 
            enderecoConsumidor.Expression = resources.GetString("enderecoConsumidor.Expression");
            enderecoConsumidor.Name = "enderecoConsumidor";
            // 
            // DetailReport
            // 
            DetailReport.Bands.AddRange(new Band[] { Detail3 });
            DetailReport.Dpi = 254F;
            DetailReport.Expanded = false;
            DetailReport.Level = 5;
            DetailReport.Name = "DetailReport";
            // 
            // Detail3
            // 
            Detail3.Controls.AddRange(new XRControl[] { xrLabel10, site, xrLabel12 });
            Detail3.Dpi = 254F;
            Detail3.HeightF = 95.52168F;
            Detail3.Name = "Detail3";
            // 
            // xrLabel10
            // 
            xrLabel10.BorderDashStyle = BorderDashStyle.Dash;
            xrLabel10.Borders = BorderSide.Top;
            xrLabel10.Dpi = 254F;
            xrLabel10.Font = new Font("Arial", 6.75F, FontStyle.Bold, GraphicsUnit.Point, 0);
            xrLabel10.LocationFloat = new PointFloat(0F, 0F);
            xrLabel10.Name = "xrLabel10";
            xrLabel10.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel10.SizeF = new SizeF(700F, 24F);
            xrLabel10.StylePriority.UseBorderDashStyle = false;
            xrLabel10.StylePriority.UseBorders = false;
            xrLabel10.StylePriority.UseFont = false;
            xrLabel10.StylePriority.UseTextAlignment = false;
            xrLabel10.Text = "Consulte pela Chave de Acesso em";
            xrLabel10.TextAlignment = TextAlignment.BottomCenter;
            // 
            // site
            // 
            site.Dpi = 254F;
            site.Font = new Font("Arial", 7F, FontStyle.Regular, GraphicsUnit.Point, 0);
            site.LocationFloat = new PointFloat(0F, 23.99999F);
            site.Multiline = true;
            site.Name = "site";
            site.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            site.SizeF = new SizeF(700F, 41.52164F);
            site.StylePriority.UseFont = false;
            site.StylePriority.UseTextAlignment = false;
            site.Text = "www.sefaz.com.br";
            site.TextAlignment = TextAlignment.TopCenter;
            // 
            // xrLabel12
            // 
            xrLabel12.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "chave") });
            xrLabel12.Dpi = 254F;
            xrLabel12.Font = new Font("Arial", 6.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
            xrLabel12.LocationFloat = new PointFloat(0F, 65.52168F);
            xrLabel12.Name = "xrLabel12";
            xrLabel12.Padding = new PaddingInfo(5, 16, 0, 0, 254F);
            xrLabel12.SizeF = new SizeF(700F, 30F);
            xrLabel12.StylePriority.UseFont = false;
            xrLabel12.StylePriority.UsePadding = false;
            xrLabel12.StylePriority.UseTextAlignment = false;
            xrLabel12.Text = "xrLabel12";
            xrLabel12.TextAlignment = TextAlignment.TopCenter;
            // 
            // DetailReport3
            // 
            DetailReport3.Bands.AddRange(new Band[] { consumidorEQrcodeNormal });
            DetailReport3.Dpi = 254F;
            DetailReport3.Level = 6;
            DetailReport3.Name = "DetailReport3";
            // 
            // consumidorEQrcodeNormal
            // 
            consumidorEQrcodeNormal.Controls.AddRange(new XRControl[] { xrLabel15, lblMensagemRodape, infCpl, xrLabel13, lblTributos, xrRichText9, consumidor, qrCode, viaConsumidor, viaEstabelecimento, protocoloAutorizacao, msgContingencia, msgHomologacao });
            consumidorEQrcodeNormal.Dpi = 254F;
            consumidorEQrcodeNormal.HeightF = 766.2849F;
            consumidorEQrcodeNormal.Name = "consumidorEQrcodeNormal";
            // 
            // xrLabel15
            // 
            xrLabel15.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "enderecoConsumidor") });
            xrLabel15.Dpi = 254F;
            xrLabel15.Font = new Font("Arial", 6.75F);
            xrLabel15.LocationFloat = new PointFloat(0.001796563F, 31.99998F);
            xrLabel15.Name = "xrLabel15";
            xrLabel15.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel15.SizeF = new SizeF(697.9907F, 66.71484F);
            xrLabel15.StylePriority.UseFont = false;
            xrLabel15.StylePriority.UseTextAlignment = false;
            xrLabel15.TextAlignment = TextAlignment.TopCenter;
            // 
            // lblMensagemRodape
            // 
            lblMensagemRodape.BorderDashStyle = BorderDashStyle.Dash;
            lblMensagemRodape.Borders = BorderSide.None;
            lblMensagemRodape.CanGrow = false;
            lblMensagemRodape.Dpi = 254F;
            lblMensagemRodape.Font = new Font("Arial", 6.75F);
            lblMensagemRodape.LocationFloat = new PointFloat(1.998869F, 734.8741F);
            lblMensagemRodape.Multiline = true;
            lblMensagemRodape.Name = "lblMensagemRodape";
            lblMensagemRodape.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            lblMensagemRodape.SizeF = new SizeF(700.0012F, 31.4108F);
            lblMensagemRodape.StylePriority.UseBorderDashStyle = false;
            lblMensagemRodape.StylePriority.UseBorders = false;
            lblMensagemRodape.StylePriority.UseFont = false;
            lblMensagemRodape.StylePriority.UseTextAlignment = false;
            lblMensagemRodape.TextAlignment = TextAlignment.TopCenter;
            // 
            // infCpl
            // 
            infCpl.BorderDashStyle = BorderDashStyle.Dash;
            infCpl.Borders = BorderSide.Top;
            infCpl.Dpi = 254F;
            infCpl.Font = new Font("Arial", 8F, FontStyle.Regular, GraphicsUnit.Point, 0);
            infCpl.LocationFloat = new PointFloat(1.998869F, 623.3632F);
            infCpl.Name = "infCpl";
            infCpl.Padding = new PaddingInfo(16, 5, 0, 0, 254F);
            infCpl.SizeF = new SizeF(700.0002F, 100.8541F);
            infCpl.StylePriority.UseBorderDashStyle = false;
            infCpl.StylePriority.UseBorders = false;
            infCpl.StylePriority.UseFont = false;
            infCpl.StylePriority.UsePadding = false;
            infCpl.Text = "infCpl";
            // 
            // xrLabel13
            // 
            xrLabel13.Borders = BorderSide.Top;
            xrLabel13.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "cpfCnpjEst") });
            xrLabel13.Dpi = 254F;
            xrLabel13.Font = new Font("Arial", 8F, FontStyle.Regular, GraphicsUnit.Point, 0);
            xrLabel13.LocationFloat = new PointFloat(408.8532F, 0F);
            xrLabel13.Name = "xrLabel13";
            xrLabel13.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel13.SizeF = new SizeF(289.1458F, 32F);
            xrLabel13.StylePriority.UseBorders = false;
            xrLabel13.StylePriority.UseFont = false;
            xrLabel13.Text = "xrLabel13";
            // 
            // lblTributos
            // 
            lblTributos.BorderDashStyle = BorderDashStyle.Dash;
            lblTributos.Borders = BorderSide.Top;
            lblTributos.Dpi = 254F;
            lblTributos.Font = new Font("Arial", 8F, FontStyle.Regular, GraphicsUnit.Point, 0);
            lblTributos.LocationFloat = new PointFloat(2.000705F, 557.3832F);
            lblTributos.Name = "lblTributos";
            lblTributos.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            lblTributos.SerializableRtfString = resources.GetString("lblTributos.SerializableRtfString");
            lblTributos.SizeF = new SizeF(699.9994F, 65.98016F);
            lblTributos.StylePriority.UseBorderDashStyle = false;
            lblTributos.StylePriority.UseBorders = false;
            lblTributos.StylePriority.UseFont = false;
            lblTributos.StylePriority.UsePadding = false;
            // 
            // xrRichText9
            // 
            xrRichText9.BorderDashStyle = BorderDashStyle.Dash;
            xrRichText9.Borders = BorderSide.Top;
            xrRichText9.Dpi = 254F;
            xrRichText9.Font = new Font("Arial", 8F, FontStyle.Bold, GraphicsUnit.Point, 0);
            xrRichText9.LocationFloat = new PointFloat(0F, 98.71481F);
            xrRichText9.Name = "xrRichText9";
            xrRichText9.SerializableRtfString = resources.GetString("xrRichText9.SerializableRtfString");
            xrRichText9.SizeF = new SizeF(700.0001F, 32F);
            xrRichText9.StylePriority.UseBorderDashStyle = false;
            xrRichText9.StylePriority.UseBorders = false;
            xrRichText9.StylePriority.UseFont = false;
            // 
            // consumidor
            // 
            consumidor.BorderDashStyle = BorderDashStyle.Dash;
            consumidor.Borders = BorderSide.Top;
            consumidor.Dpi = 254F;
            consumidor.Font = new Font("Arial", 6.75F, FontStyle.Bold, GraphicsUnit.Point, 0);
            consumidor.LocationFloat = new PointFloat(0F, 0F);
            consumidor.Name = "consumidor";
            consumidor.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            consumidor.SizeF = new SizeF(408.8532F, 32F);
            consumidor.StylePriority.UseBorderDashStyle = false;
            consumidor.StylePriority.UseBorders = false;
            consumidor.StylePriority.UseFont = false;
            consumidor.StylePriority.UseTextAlignment = false;
            consumidor.Text = "CONSUMIDOR";
            consumidor.TextAlignment = TextAlignment.TopCenter;
            // 
            // qrCode
            // 
            qrCode.AutoModule = true;
            qrCode.Dpi = 254F;
            qrCode.LocationFloat = new PointFloat(193.3552F, 237.3832F);
            qrCode.Module = 5.08F;
            qrCode.Name = "qrCode";
            qrCode.Padding = new PaddingInfo(0, 0, 0, 0, 254F);
            qrCode.ShowText = false;
            qrCode.SizeF = new SizeF(320F, 320F);
            qrCode.StylePriority.UsePadding = false;
            qrCode.StylePriority.UseTextAlignment = false;
            qrCodeGenerator1.CompactionMode = QRCodeCompactionMode.Byte;
            qrCodeGenerator1.ErrorCorrectionLevel = QRCodeErrorCorrectionLevel.M;
            qrCodeGenerator1.Version = QRCodeVersion.Version14;
            qrCode.Symbology = qrCodeGenerator1;
            qrCode.Text = resources.GetString("qrCode.Text");
            qrCode.TextAlignment = TextAlignment.MiddleCenter;
            // 
            // viaConsumidor
            // 
            viaConsumidor.Dpi = 254F;
            viaConsumidor.Font = new Font("Arial", 8F, FontStyle.Regular, GraphicsUnit.Point, 0);
            viaConsumidor.LocationFloat = new PointFloat(0F, 131.3832F);
            viaConsumidor.Name = "viaConsumidor";
            viaConsumidor.SerializableRtfString = resources.GetString("viaConsumidor.SerializableRtfString");
            viaConsumidor.SizeF = new SizeF(700.0001F, 32F);
            viaConsumidor.StylePriority.UseFont = false;
            // 
            // viaEstabelecimento
            // 
            viaEstabelecimento.Dpi = 254F;
            viaEstabelecimento.Font = new Font("Arial", 8F, FontStyle.Regular, GraphicsUnit.Point, 0);
            viaEstabelecimento.LocationFloat = new PointFloat(0F, 131.3832F);
            viaEstabelecimento.Name = "viaEstabelecimento";
            viaEstabelecimento.SerializableRtfString = resources.GetString("viaEstabelecimento.SerializableRtfString");
            viaEstabelecimento.SizeF = new SizeF(700.0001F, 32F);
            viaEstabelecimento.StylePriority.UseFont = false;
            // 
            // protocoloAutorizacao
            // 
            protocoloAutorizacao.BorderDashStyle = BorderDashStyle.Dash;
            protocoloAutorizacao.Borders = BorderSide.None;
            protocoloAutorizacao.Dpi = 254F;
            protocoloAutorizacao.Font = new Font("Arial", 7F, FontStyle.Regular, GraphicsUnit.Point, 0);
            protocoloAutorizacao.LocationFloat = new PointFloat(0.0008276303F, 163.3832F);
            protocoloAutorizacao.Name = "protocoloAutorizacao";
            protocoloAutorizacao.SerializableRtfString = resources.GetString("protocoloAutorizacao.SerializableRtfString");
            protocoloAutorizacao.SizeF = new SizeF(699.9996F, 64F);
            protocoloAutorizacao.StylePriority.UseBorderDashStyle = false;
            protocoloAutorizacao.StylePriority.UseBorders = false;
            protocoloAutorizacao.StylePriority.UseFont = false;
            // 
            // msgContingencia
            // 
            msgContingencia.BackColor = Color.Gainsboro;
            msgContingencia.Dpi = 254F;
            msgContingencia.Font = new Font("Arial", 7F, FontStyle.Regular, GraphicsUnit.Point, 0);
            msgContingencia.LocationFloat = new PointFloat(0F, 163.3832F);
            msgContingencia.Multiline = true;
            msgContingencia.Name = "msgContingencia";
            msgContingencia.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            msgContingencia.SizeF = new SizeF(699.9996F, 64F);
            msgContingencia.StylePriority.UseBackColor = false;
            msgContingencia.StylePriority.UseFont = false;
            msgContingencia.StylePriority.UseTextAlignment = false;
            msgContingencia.Text = "EMITIDA EM CONTINGÊNCIA\r\nPendente de autorização";
            msgContingencia.TextAlignment = TextAlignment.TopCenter;
            // 
            // msgHomologacao
            // 
            msgHomologacao.Dpi = 254F;
            msgHomologacao.Font = new Font("Arial", 7F, FontStyle.Regular, GraphicsUnit.Point, 0);
            msgHomologacao.LocationFloat = new PointFloat(0F, 163.3832F);
            msgHomologacao.Multiline = true;
            msgHomologacao.Name = "msgHomologacao";
            msgHomologacao.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            msgHomologacao.SizeF = new SizeF(699.9996F, 64F);
            msgHomologacao.StylePriority.UseFont = false;
            msgHomologacao.StylePriority.UseTextAlignment = false;
            msgHomologacao.Text = "EMITIDA EM AMBIENTE DE HOMOLOGAÇÃO\r\nSEM VALOR FISCAL";
            msgHomologacao.TextAlignment = TextAlignment.TopCenter;
            // 
            // DetailReport4
            // 
            DetailReport4.Bands.AddRange(new Band[] { consumidorEQrcodeResumido });
            DetailReport4.Dpi = 254F;
            DetailReport4.Level = 7;
            DetailReport4.Name = "DetailReport4";
            // 
            // consumidorEQrcodeResumido
            // 
            consumidorEQrcodeResumido.Controls.AddRange(new XRControl[] { viaConsumidorResumido, msgHomologacaoResumido, msgContingenciaResumido, viaEstabelecimentoResumido, protocoloAutorizacaoResumido, xrLabel3, lblMensagemRodapeResumido, infCplResumido, xrLabel7, xrRichText8, xrRichText12, xrLabel14, qrCodeResumido });
            consumidorEQrcodeResumido.Dpi = 254F;
            consumidorEQrcodeResumido.HeightF = 368.7085F;
            consumidorEQrcodeResumido.Name = "consumidorEQrcodeResumido";
            // 
            // viaConsumidorResumido
            // 
            viaConsumidorResumido.Dpi = 254F;
            viaConsumidorResumido.Font = new Font("Arial", 7F);
            viaConsumidorResumido.LocationFloat = new PointFloat(259.9325F, 165.4584F);
            viaConsumidorResumido.Name = "viaConsumidorResumido";
            viaConsumidorResumido.SerializableRtfString = resources.GetString("viaConsumidorResumido.SerializableRtfString");
            viaConsumidorResumido.SizeF = new SizeF(438.0625F, 31.99998F);
            viaConsumidorResumido.StylePriority.UseFont = false;
            // 
            // msgHomologacaoResumido
            // 
            msgHomologacaoResumido.Dpi = 254F;
            msgHomologacaoResumido.Font = new Font("Arial", 7F, FontStyle.Regular, GraphicsUnit.Point, 0);
            msgHomologacaoResumido.LocationFloat = new PointFloat(259.9266F, 197.4584F);
            msgHomologacaoResumido.Multiline = true;
            msgHomologacaoResumido.Name = "msgHomologacaoResumido";
            msgHomologacaoResumido.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            msgHomologacaoResumido.SizeF = new SizeF(438.062F, 64F);
            msgHomologacaoResumido.StylePriority.UseFont = false;
            msgHomologacaoResumido.StylePriority.UseTextAlignment = false;
            msgHomologacaoResumido.Text = "EMITIDA EM AMBIENTE DE HOMOLOGAÇÃO\r\nSEM VALOR FISCAL";
            msgHomologacaoResumido.TextAlignment = TextAlignment.TopCenter;
            // 
            // msgContingenciaResumido
            // 
            msgContingenciaResumido.BackColor = Color.Gainsboro;
            msgContingenciaResumido.Dpi = 254F;
            msgContingenciaResumido.Font = new Font("Arial", 7F, FontStyle.Regular, GraphicsUnit.Point, 0);
            msgContingenciaResumido.LocationFloat = new PointFloat(259.9266F, 197.4584F);
            msgContingenciaResumido.Multiline = true;
            msgContingenciaResumido.Name = "msgContingenciaResumido";
            msgContingenciaResumido.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            msgContingenciaResumido.SizeF = new SizeF(438.062F, 64F);
            msgContingenciaResumido.StylePriority.UseBackColor = false;
            msgContingenciaResumido.StylePriority.UseFont = false;
            msgContingenciaResumido.StylePriority.UseTextAlignment = false;
            msgContingenciaResumido.Text = "EMITIDA EM CONTINGÊNCIA\r\nPendente de autorização";
            msgContingenciaResumido.TextAlignment = TextAlignment.TopCenter;
            // 
            // viaEstabelecimentoResumido
            // 
            viaEstabelecimentoResumido.Dpi = 254F;
            viaEstabelecimentoResumido.Font = new Font("Arial", 7F);
            viaEstabelecimentoResumido.LocationFloat = new PointFloat(259.9261F, 165.4584F);
            viaEstabelecimentoResumido.Name = "viaEstabelecimentoResumido";
            viaEstabelecimentoResumido.SerializableRtfString = resources.GetString("viaEstabelecimentoResumido.SerializableRtfString");
            viaEstabelecimentoResumido.SizeF = new SizeF(438.0625F, 31.99998F);
            viaEstabelecimentoResumido.StylePriority.UseFont = false;
            // 
            // protocoloAutorizacaoResumido
            // 
            protocoloAutorizacaoResumido.BorderDashStyle = BorderDashStyle.Dash;
            protocoloAutorizacaoResumido.Borders = BorderSide.None;
            protocoloAutorizacaoResumido.Dpi = 254F;
            protocoloAutorizacaoResumido.Font = new Font("Arial", 7F, FontStyle.Regular, GraphicsUnit.Point, 0);
            protocoloAutorizacaoResumido.LocationFloat = new PointFloat(259.933F, 197.4584F);
            protocoloAutorizacaoResumido.Name = "protocoloAutorizacaoResumido";
            protocoloAutorizacaoResumido.SerializableRtfString = resources.GetString("protocoloAutorizacaoResumido.SerializableRtfString");
            protocoloAutorizacaoResumido.SizeF = new SizeF(438.062F, 64F);
            protocoloAutorizacaoResumido.StylePriority.UseBorderDashStyle = false;
            protocoloAutorizacaoResumido.StylePriority.UseBorders = false;
            protocoloAutorizacaoResumido.StylePriority.UseFont = false;
            // 
            // xrLabel3
            // 
            xrLabel3.BorderDashStyle = BorderDashStyle.Dash;
            xrLabel3.Borders = BorderSide.None;
            xrLabel3.Dpi = 254F;
            xrLabel3.Font = new Font("Arial", 6.75F, FontStyle.Bold, GraphicsUnit.Point, 0);
            xrLabel3.LocationFloat = new PointFloat(256.9415F, 1.104225F);
            xrLabel3.Name = "xrLabel3";
            xrLabel3.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel3.SizeF = new SizeF(445.0586F, 28F);
            xrLabel3.StylePriority.UseBorderDashStyle = false;
            xrLabel3.StylePriority.UseBorders = false;
            xrLabel3.StylePriority.UseFont = false;
            xrLabel3.StylePriority.UseTextAlignment = false;
            xrLabel3.Text = "CONSUMIDOR";
            xrLabel3.TextAlignment = TextAlignment.TopCenter;
            // 
            // lblMensagemRodapeResumido
            // 
            lblMensagemRodapeResumido.BorderDashStyle = BorderDashStyle.Dash;
            lblMensagemRodapeResumido.Borders = BorderSide.None;
            lblMensagemRodapeResumido.CanGrow = false;
            lblMensagemRodapeResumido.Dpi = 254F;
            lblMensagemRodapeResumido.Font = new Font("Arial", 6.75F);
            lblMensagemRodapeResumido.LocationFloat = new PointFloat(0F, 337.2977F);
            lblMensagemRodapeResumido.Multiline = true;
            lblMensagemRodapeResumido.Name = "lblMensagemRodapeResumido";
            lblMensagemRodapeResumido.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            lblMensagemRodapeResumido.SizeF = new SizeF(700.0012F, 31.4108F);
            lblMensagemRodapeResumido.StylePriority.UseBorderDashStyle = false;
            lblMensagemRodapeResumido.StylePriority.UseBorders = false;
            lblMensagemRodapeResumido.StylePriority.UseFont = false;
            lblMensagemRodapeResumido.StylePriority.UseTextAlignment = false;
            lblMensagemRodapeResumido.TextAlignment = TextAlignment.TopCenter;
            // 
            // infCplResumido
            // 
            infCplResumido.BorderDashStyle = BorderDashStyle.Solid;
            infCplResumido.Borders = BorderSide.None;
            infCplResumido.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "informacoesComplementares") });
            infCplResumido.Dpi = 254F;
            infCplResumido.Font = new Font("Arial", 7F);
            infCplResumido.LocationFloat = new PointFloat(0F, 293.7921F);
            infCplResumido.Name = "infCplResumido";
            infCplResumido.Padding = new PaddingInfo(16, 5, 0, 0, 254F);
            infCplResumido.SizeF = new SizeF(700.0002F, 33.50558F);
            infCplResumido.StylePriority.UseBorderDashStyle = false;
            infCplResumido.StylePriority.UseBorders = false;
            infCplResumido.StylePriority.UseFont = false;
            infCplResumido.StylePriority.UsePadding = false;
            // 
            // xrLabel7
            // 
            xrLabel7.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "cpfCnpjEst") });
            xrLabel7.Dpi = 254F;
            xrLabel7.Font = new Font("Arial", 7F);
            xrLabel7.LocationFloat = new PointFloat(256.9415F, 29.10416F);
            xrLabel7.Name = "xrLabel7";
            xrLabel7.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel7.SizeF = new SizeF(445.0565F, 32F);
            xrLabel7.StylePriority.UseFont = false;
            xrLabel7.StylePriority.UseTextAlignment = false;
            xrLabel7.Text = "xrLabel13";
            xrLabel7.TextAlignment = TextAlignment.MiddleCenter;
            // 
            // xrRichText8
            // 
            xrRichText8.BorderDashStyle = BorderDashStyle.Dash;
            xrRichText8.Borders = BorderSide.Top | BorderSide.Bottom;
            xrRichText8.Dpi = 254F;
            xrRichText8.Font = new Font("Arial", 6.75F);
            xrRichText8.LocationFloat = new PointFloat(0.001831055F, 267.4994F);
            xrRichText8.Name = "xrRichText8";
            xrRichText8.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrRichText8.SerializableRtfString = resources.GetString("xrRichText8.SerializableRtfString");
            xrRichText8.SizeF = new SizeF(699.9994F, 26.29269F);
            xrRichText8.StylePriority.UseBorderDashStyle = false;
            xrRichText8.StylePriority.UseBorders = false;
            xrRichText8.StylePriority.UseFont = false;
            xrRichText8.StylePriority.UsePadding = false;
            // 
            // xrRichText12
            // 
            xrRichText12.BorderDashStyle = BorderDashStyle.Dash;
            xrRichText12.Borders = BorderSide.None;
            xrRichText12.Dpi = 254F;
            xrRichText12.Font = new Font("Arial", 7F, FontStyle.Bold);
            xrRichText12.LocationFloat = new PointFloat(256.9376F, 127.8191F);
            xrRichText12.Name = "xrRichText12";
            xrRichText12.SerializableRtfString = resources.GetString("xrRichText12.SerializableRtfString");
            xrRichText12.SizeF = new SizeF(445.0605F, 31.99997F);
            xrRichText12.StylePriority.UseBorderDashStyle = false;
            xrRichText12.StylePriority.UseBorders = false;
            xrRichText12.StylePriority.UseFont = false;
            // 
            // xrLabel14
            // 
            xrLabel14.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "enderecoConsumidor") });
            xrLabel14.Dpi = 254F;
            xrLabel14.Font = new Font("Arial", 6.75F);
            xrLabel14.LocationFloat = new PointFloat(256.9376F, 61.10414F);
            xrLabel14.Name = "xrLabel14";
            xrLabel14.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel14.SizeF = new SizeF(445.0604F, 66.71484F);
            xrLabel14.StylePriority.UseFont = false;
            xrLabel14.StylePriority.UseTextAlignment = false;
            xrLabel14.TextAlignment = TextAlignment.TopCenter;
            // 
            // qrCodeResumido
            // 
            qrCodeResumido.AutoModule = true;
            qrCodeResumido.Dpi = 254F;
            qrCodeResumido.LocationFloat = new PointFloat(6.937629F, 0F);
            qrCodeResumido.Module = 5.08F;
            qrCodeResumido.Name = "qrCodeResumido";
            qrCodeResumido.Padding = new PaddingInfo(0, 0, 0, 0, 254F);
            qrCodeResumido.ShowText = false;
            qrCodeResumido.SizeF = new SizeF(250F, 250F);
            qrCodeResumido.StylePriority.UsePadding = false;
            qrCodeResumido.StylePriority.UseTextAlignment = false;
            qrCodeGenerator2.CompactionMode = QRCodeCompactionMode.Byte;
            qrCodeGenerator2.ErrorCorrectionLevel = QRCodeErrorCorrectionLevel.M;
            qrCodeGenerator2.Version = QRCodeVersion.Version14;
            qrCodeResumido.Symbology = qrCodeGenerator2;
            qrCodeResumido.Text = resources.GetString("qrCodeResumido.Text");
            qrCodeResumido.TextAlignment = TextAlignment.MiddleCenter;
            // 
            // DetalheDaVendaResumido
            // 
            DetalheDaVendaResumido.Bands.AddRange(new Band[] { bandaItensResumido, cabecalhoItensResumido });
            DetalheDaVendaResumido.DataMember = "NFe.InfNFe.Det";
            DetalheDaVendaResumido.DataSource = bindingSource;
            DetalheDaVendaResumido.Dpi = 254F;
            DetalheDaVendaResumido.Level = 0;
            DetalheDaVendaResumido.Name = "DetalheDaVendaResumido";
            // 
            // bandaItensResumido
            // 
            bandaItensResumido.Controls.AddRange(new XRControl[] { xrLabel33, xrLabel35, xrLabel36, xrLabel37, xrLabel38, xrLabel39 });
            bandaItensResumido.Dpi = 254F;
            bandaItensResumido.HeightF = 38.87494F;
            bandaItensResumido.Name = "bandaItensResumido";
            // 
            // xrLabel33
            // 
            xrLabel33.Borders = BorderSide.None;
            xrLabel33.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "NFe.InfNFe.Det.Prod.cProd") });
            xrLabel33.Dpi = 254F;
            xrLabel33.Font = new Font("Arial", 6.75F);
            xrLabel33.LocationFloat = new PointFloat(2.000304F, 4.874943F);
            xrLabel33.Name = "xrLabel33";
            xrLabel33.Padding = new PaddingInfo(5, 0, 0, 0, 254F);
            xrLabel33.SizeF = new SizeF(86.4323F, 34F);
            xrLabel33.StylePriority.UseBorders = false;
            xrLabel33.StylePriority.UseFont = false;
            xrLabel33.StylePriority.UsePadding = false;
            xrLabel33.StylePriority.UseTextAlignment = false;
            xrLabel33.Text = "xrLabel15";
            xrLabel33.TextAlignment = TextAlignment.TopLeft;
            // 
            // xrLabel35
            // 
            xrLabel35.Borders = BorderSide.None;
            xrLabel35.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "NFe.InfNFe.Det.Prod.xProd") });
            xrLabel35.Dpi = 254F;
            xrLabel35.Font = new Font("Arial", 6.75F);
            xrLabel35.LocationFloat = new PointFloat(88.43259F, 4.874943F);
            xrLabel35.Name = "xrLabel35";
            xrLabel35.Padding = new PaddingInfo(5, 0, 0, 0, 254F);
            xrLabel35.SizeF = new SizeF(229.0902F, 34F);
            xrLabel35.StylePriority.UseBorders = false;
            xrLabel35.StylePriority.UseFont = false;
            xrLabel35.StylePriority.UsePadding = false;
            xrLabel35.StylePriority.UseTextAlignment = false;
            xrLabel35.Text = "xrLabel16";
            xrLabel35.TextAlignment = TextAlignment.TopLeft;
            xrLabel35.TextTrimming = StringTrimming.EllipsisCharacter;
            xrLabel35.WordWrap = false;
            // 
            // xrLabel36
            // 
            xrLabel36.Borders = BorderSide.None;
            xrLabel36.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "NFe.InfNFe.Det.Prod.qCom", "{0:#0.000#}") });
            xrLabel36.Dpi = 254F;
            xrLabel36.Font = new Font("Arial", 6.75F);
            xrLabel36.LocationFloat = new PointFloat(317.5226F, 4.874943F);
            xrLabel36.Name = "xrLabel36";
            xrLabel36.Padding = new PaddingInfo(5, 0, 0, 0, 254F);
            xrLabel36.SizeF = new SizeF(115.0808F, 34F);
            xrLabel36.StylePriority.UseBorders = false;
            xrLabel36.StylePriority.UseFont = false;
            xrLabel36.StylePriority.UsePadding = false;
            xrLabel36.StylePriority.UseTextAlignment = false;
            xrLabel36.Text = "xrLabel17";
            xrLabel36.TextAlignment = TextAlignment.TopRight;
            // 
            // xrLabel37
            // 
            xrLabel37.Borders = BorderSide.None;
            xrLabel37.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "NFe.InfNFe.Det.Prod.uCom") });
            xrLabel37.Dpi = 254F;
            xrLabel37.Font = new Font("Arial", 6.75F);
            xrLabel37.LocationFloat = new PointFloat(432.6035F, 4.874943F);
            xrLabel37.Name = "xrLabel37";
            xrLabel37.Padding = new PaddingInfo(5, 0, 0, 0, 254F);
            xrLabel37.SizeF = new SizeF(55.60684F, 34F);
            xrLabel37.StylePriority.UseBorders = false;
            xrLabel37.StylePriority.UseFont = false;
            xrLabel37.StylePriority.UsePadding = false;
            xrLabel37.StylePriority.UseTextAlignment = false;
            xrLabel37.Text = "28";
            xrLabel37.TextAlignment = TextAlignment.TopCenter;
            // 
            // xrLabel38
            // 
            xrLabel38.Borders = BorderSide.None;
            xrLabel38.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "NFe.InfNFe.Det.Prod.vUnCom", "{0:#0.00#}") });
            xrLabel38.Dpi = 254F;
            xrLabel38.Font = new Font("Arial", 6.75F);
            xrLabel38.LocationFloat = new PointFloat(488.2104F, 4.874943F);
            xrLabel38.Name = "xrLabel38";
            xrLabel38.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel38.SizeF = new SizeF(105.1989F, 34F);
            xrLabel38.StylePriority.UseBorders = false;
            xrLabel38.StylePriority.UseFont = false;
            xrLabel38.StylePriority.UseTextAlignment = false;
            xrLabel38.Text = "xrLabel19";
            xrLabel38.TextAlignment = TextAlignment.TopRight;
            // 
            // xrLabel39
            // 
            xrLabel39.Borders = BorderSide.None;
            xrLabel39.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "NFe.InfNFe.Det.Prod.vProd", "{0:n2}") });
            xrLabel39.Dpi = 254F;
            xrLabel39.Font = new Font("Arial", 6.75F);
            xrLabel39.LocationFloat = new PointFloat(593.4093F, 4.874943F);
            xrLabel39.Name = "xrLabel39";
            xrLabel39.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel39.SizeF = new SizeF(106.5848F, 34F);
            xrLabel39.StylePriority.UseBorders = false;
            xrLabel39.StylePriority.UseFont = false;
            xrLabel39.StylePriority.UsePadding = false;
            xrLabel39.StylePriority.UseTextAlignment = false;
            xrLabel39.Text = "xrLabel20";
            xrLabel39.TextAlignment = TextAlignment.TopRight;
            // 
            // cabecalhoItensResumido
            // 
            cabecalhoItensResumido.Controls.AddRange(new XRControl[] { xrLabel4, xrLabel9, xrLabel11, xrLabel31, xrLabel32, xrLabel34 });
            cabecalhoItensResumido.Dpi = 254F;
            cabecalhoItensResumido.HeightF = 41.64579F;
            cabecalhoItensResumido.Name = "cabecalhoItensResumido";
            // 
            // xrLabel4
            // 
            xrLabel4.BorderDashStyle = BorderDashStyle.Dash;
            xrLabel4.Borders = BorderSide.Top;
            xrLabel4.Dpi = 254F;
            xrLabel4.Font = new Font("Arial", 6.75F, FontStyle.Bold, GraphicsUnit.Point, 0);
            xrLabel4.LocationFloat = new PointFloat(2.000241F, 0F);
            xrLabel4.Name = "xrLabel4";
            xrLabel4.Padding = new PaddingInfo(5, 0, 0, 0, 254F);
            xrLabel4.SizeF = new SizeF(87.43236F, 39F);
            xrLabel4.StylePriority.UseBorderDashStyle = false;
            xrLabel4.StylePriority.UseBorders = false;
            xrLabel4.StylePriority.UseFont = false;
            xrLabel4.StylePriority.UsePadding = false;
            xrLabel4.StylePriority.UseTextAlignment = false;
            xrLabel4.Text = "Código";
            xrLabel4.TextAlignment = TextAlignment.BottomLeft;
            // 
            // xrLabel9
            // 
            xrLabel9.BorderDashStyle = BorderDashStyle.Dash;
            xrLabel9.Borders = BorderSide.Top;
            xrLabel9.Dpi = 254F;
            xrLabel9.Font = new Font("Arial", 6.75F, FontStyle.Bold, GraphicsUnit.Point, 0);
            xrLabel9.LocationFloat = new PointFloat(89.43262F, 0F);
            xrLabel9.Name = "xrLabel9";
            xrLabel9.Padding = new PaddingInfo(5, 0, 0, 0, 254F);
            xrLabel9.SizeF = new SizeF(228.0901F, 39F);
            xrLabel9.StylePriority.UseBorderDashStyle = false;
            xrLabel9.StylePriority.UseBorders = false;
            xrLabel9.StylePriority.UseFont = false;
            xrLabel9.StylePriority.UsePadding = false;
            xrLabel9.StylePriority.UseTextAlignment = false;
            xrLabel9.Text = "Descrição";
            xrLabel9.TextAlignment = TextAlignment.BottomLeft;
            // 
            // xrLabel11
            // 
            xrLabel11.BorderDashStyle = BorderDashStyle.Dash;
            xrLabel11.Borders = BorderSide.Top;
            xrLabel11.Dpi = 254F;
            xrLabel11.Font = new Font("Arial", 6.75F, FontStyle.Bold, GraphicsUnit.Point, 0);
            xrLabel11.LocationFloat = new PointFloat(317.5226F, 0F);
            xrLabel11.Name = "xrLabel11";
            xrLabel11.Padding = new PaddingInfo(5, 0, 0, 0, 254F);
            xrLabel11.SizeF = new SizeF(115.0809F, 39F);
            xrLabel11.StylePriority.UseBorderDashStyle = false;
            xrLabel11.StylePriority.UseBorders = false;
            xrLabel11.StylePriority.UseFont = false;
            xrLabel11.StylePriority.UsePadding = false;
            xrLabel11.StylePriority.UseTextAlignment = false;
            xrLabel11.Text = "Qtd";
            xrLabel11.TextAlignment = TextAlignment.BottomRight;
            // 
            // xrLabel31
            // 
            xrLabel31.BorderDashStyle = BorderDashStyle.Dash;
            xrLabel31.Borders = BorderSide.Top;
            xrLabel31.Dpi = 254F;
            xrLabel31.Font = new Font("Arial", 6.75F, FontStyle.Bold, GraphicsUnit.Point, 0);
            xrLabel31.LocationFloat = new PointFloat(432.6035F, 0F);
            xrLabel31.Name = "xrLabel31";
            xrLabel31.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel31.SizeF = new SizeF(55.60687F, 39F);
            xrLabel31.StylePriority.UseBorderDashStyle = false;
            xrLabel31.StylePriority.UseBorders = false;
            xrLabel31.StylePriority.UseFont = false;
            xrLabel31.StylePriority.UsePadding = false;
            xrLabel31.StylePriority.UseTextAlignment = false;
            xrLabel31.Text = "UN";
            xrLabel31.TextAlignment = TextAlignment.BottomCenter;
            // 
            // xrLabel32
            // 
            xrLabel32.BorderDashStyle = BorderDashStyle.Dash;
            xrLabel32.Borders = BorderSide.Top;
            xrLabel32.Dpi = 254F;
            xrLabel32.Font = new Font("Arial", 6.75F, FontStyle.Bold, GraphicsUnit.Point, 0);
            xrLabel32.LocationFloat = new PointFloat(488.2104F, 0F);
            xrLabel32.Name = "xrLabel32";
            xrLabel32.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel32.SizeF = new SizeF(105.1989F, 39F);
            xrLabel32.StylePriority.UseBorderDashStyle = false;
            xrLabel32.StylePriority.UseBorders = false;
            xrLabel32.StylePriority.UseFont = false;
            xrLabel32.StylePriority.UsePadding = false;
            xrLabel32.StylePriority.UseTextAlignment = false;
            xrLabel32.Text = "Vl Unit";
            xrLabel32.TextAlignment = TextAlignment.BottomRight;
            // 
            // xrLabel34
            // 
            xrLabel34.BorderDashStyle = BorderDashStyle.Dash;
            xrLabel34.Borders = BorderSide.Top;
            xrLabel34.Dpi = 254F;
            xrLabel34.Font = new Font("Arial", 6.75F, FontStyle.Bold, GraphicsUnit.Point, 0);
            xrLabel34.LocationFloat = new PointFloat(593.4092F, 0F);
            xrLabel34.Name = "xrLabel34";
            xrLabel34.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel34.SizeF = new SizeF(106.585F, 39F);
            xrLabel34.StylePriority.UseBorderDashStyle = false;
            xrLabel34.StylePriority.UseBorders = false;
            xrLabel34.StylePriority.UseFont = false;
            xrLabel34.StylePriority.UsePadding = false;
            xrLabel34.StylePriority.UseTextAlignment = false;
            xrLabel34.Text = "Vl Total";
            xrLabel34.TextAlignment = TextAlignment.BottomRight;
            // 
            // xrLabel43
            // 
            xrLabel43.Dpi = 100F;
            xrLabel43.LocationFloat = new PointFloat(0F, 0F);
            xrLabel43.Name = "xrLabel43";
            xrLabel43.SizeF = new SizeF(100F, 23F);
            // 
            // valorTotal
            // 
            valorTotal.Expression = "[NFe.InfNFe.Total.ICMSTot.vNF] + [NFe.InfNFe.Total.ICMSTot.vFrete]";
            valorTotal.Name = "valorTotal";
            // 
            // encerrante
            // 
            encerrante.DataMember = "NFe.InfNFe.Det";
            encerrante.Expression = resources.GetString("encerrante.Expression");
            encerrante.Name = "encerrante";
            // 
            // informacoesComplementares
            // 
            informacoesComplementares.Expression = resources.GetString("informacoesComplementares.Expression");
            informacoesComplementares.Name = "informacoesComplementares";
            // 
            // DetailReport5
            // 
            DetailReport5.Bands.AddRange(new Band[] { detailValorEntrega });
            DetailReport5.Dpi = 254F;
            DetailReport5.Level = 1;
            DetailReport5.Name = "DetailReport5";
            // 
            // detailValorEntrega
            // 
            detailValorEntrega.Controls.AddRange(new XRControl[] { xrLabel40, xrLabel41 });
            detailValorEntrega.Dpi = 254F;
            detailValorEntrega.HeightF = 32F;
            detailValorEntrega.Name = "detailValorEntrega";
            // 
            // xrLabel40
            // 
            xrLabel40.BorderDashStyle = BorderDashStyle.Dash;
            xrLabel40.Borders = BorderSide.Top;
            xrLabel40.Dpi = 254F;
            xrLabel40.Font = new Font("Arial", 8F, FontStyle.Regular, GraphicsUnit.Point, 0);
            xrLabel40.LocationFloat = new PointFloat(2.000458F, 0F);
            xrLabel40.Name = "xrLabel40";
            xrLabel40.Padding = new PaddingInfo(16, 0, 0, 0, 254F);
            xrLabel40.SizeF = new SizeF(400F, 32F);
            xrLabel40.StylePriority.UseBorderDashStyle = false;
            xrLabel40.StylePriority.UseBorders = false;
            xrLabel40.StylePriority.UseFont = false;
            xrLabel40.StylePriority.UsePadding = false;
            xrLabel40.Text = "Frete total R$";
            // 
            // xrLabel41
            // 
            xrLabel41.BorderDashStyle = BorderDashStyle.Dash;
            xrLabel41.Borders = BorderSide.Top;
            xrLabel41.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "NFe.InfNFe.Total.ICMSTot.vFrete", "{0:n2}") });
            xrLabel41.Dpi = 254F;
            xrLabel41.Font = new Font("Arial", 8F, FontStyle.Regular, GraphicsUnit.Point, 0);
            xrLabel41.LocationFloat = new PointFloat(402.0001F, 0F);
            xrLabel41.Name = "xrLabel41";
            xrLabel41.Padding = new PaddingInfo(0, 16, 0, 0, 254F);
            xrLabel41.SizeF = new SizeF(299.9995F, 32F);
            xrLabel41.StylePriority.UseBorderDashStyle = false;
            xrLabel41.StylePriority.UseBorders = false;
            xrLabel41.StylePriority.UseFont = false;
            xrLabel41.StylePriority.UsePadding = false;
            xrLabel41.StylePriority.UseTextAlignment = false;
            xrLabel41.TextAlignment = TextAlignment.TopRight;
            // 
            // bandCabecalho
            // 
            bandCabecalho.Controls.AddRange(new XRControl[] { xrLabel8, msgContingenciaCabecalho, logotipoEmitente, painelEmitente });
            bandCabecalho.Dpi = 254F;
            bandCabecalho.HeightF = 267.3152F;
            bandCabecalho.Name = "bandCabecalho";
            // 
            // xrLabel8
            // 
            xrLabel8.BorderDashStyle = BorderDashStyle.Dash;
            xrLabel8.Borders = BorderSide.None;
            xrLabel8.Dpi = 254F;
            xrLabel8.Font = new Font("Arial", 8F, FontStyle.Bold);
            xrLabel8.LocationFloat = new PointFloat(3.000753F, 197.9757F);
            xrLabel8.Name = "xrLabel8";
            xrLabel8.Padding = new PaddingInfo(5, 0, 0, 0, 254F);
            xrLabel8.SizeF = new SizeF(698.9974F, 49.58444F);
            xrLabel8.StylePriority.UseBorderDashStyle = false;
            xrLabel8.StylePriority.UseBorders = false;
            xrLabel8.StylePriority.UseFont = false;
            xrLabel8.StylePriority.UsePadding = false;
            xrLabel8.StylePriority.UseTextAlignment = false;
            xrLabel8.Text = "DANFE SIMPLIFICADO - TIPO 2";
            xrLabel8.TextAlignment = TextAlignment.MiddleCenter;
            // 
            // msgContingenciaCabecalho
            // 
            msgContingenciaCabecalho.BackColor = Color.Gainsboro;
            msgContingenciaCabecalho.BorderDashStyle = BorderDashStyle.Solid;
            msgContingenciaCabecalho.Dpi = 254F;
            msgContingenciaCabecalho.Font = new Font("Arial", 7F, FontStyle.Regular, GraphicsUnit.Point, 0);
            msgContingenciaCabecalho.LocationFloat = new PointFloat(2.998388F, 203.3152F);
            msgContingenciaCabecalho.Multiline = true;
            msgContingenciaCabecalho.Name = "msgContingenciaCabecalho";
            msgContingenciaCabecalho.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            msgContingenciaCabecalho.SizeF = new SizeF(699.9996F, 64F);
            msgContingenciaCabecalho.StylePriority.UseBackColor = false;
            msgContingenciaCabecalho.StylePriority.UseBorderDashStyle = false;
            msgContingenciaCabecalho.StylePriority.UseFont = false;
            msgContingenciaCabecalho.StylePriority.UseTextAlignment = false;
            msgContingenciaCabecalho.Text = "EMITIDA EM CONTINGÊNCIA\r\nPendente de autorização";
            msgContingenciaCabecalho.TextAlignment = TextAlignment.TopCenter;
            msgContingenciaCabecalho.Visible = false;
            // 
            // logotipoEmitente
            // 
            logotipoEmitente.Dpi = 254F;
            logotipoEmitente.LocationFloat = new PointFloat(45.33355F, 2.107723F);
            logotipoEmitente.Name = "logotipoEmitente";
            logotipoEmitente.SizeF = new SizeF(612.6826F, 197.9757F);
            logotipoEmitente.Sizing = ImageSizeMode.StretchImage;
            // 
            // painelEmitente
            // 
            painelEmitente.Controls.AddRange(new XRControl[] { xrRichText2, xrRichText3, xrRichText4, xrRichText10, xrRichText5, xrRichText1 });
            painelEmitente.Dpi = 254F;
            painelEmitente.LocationFloat = new PointFloat(3.000225F, 1.525879E-05F);
            painelEmitente.Name = "painelEmitente";
            painelEmitente.SizeF = new SizeF(700.0004F, 199.0834F);
            // 
            // xrRichText2
            // 
            xrRichText2.Dpi = 254F;
            xrRichText2.Font = new Font("Arial", 8F, FontStyle.Regular, GraphicsUnit.Point, 0);
            xrRichText2.LocationFloat = new PointFloat(0.0001614888F, 35.99998F);
            xrRichText2.Name = "xrRichText2";
            xrRichText2.Padding = new PaddingInfo(16, 0, 0, 0, 254F);
            xrRichText2.SerializableRtfString = resources.GetString("xrRichText2.SerializableRtfString");
            xrRichText2.SizeF = new SizeF(350F, 32F);
            xrRichText2.StylePriority.UseFont = false;
            xrRichText2.StylePriority.UsePadding = false;
            // 
            // xrRichText3
            // 
            xrRichText3.Dpi = 254F;
            xrRichText3.Font = new Font("Arial", 8F, FontStyle.Regular, GraphicsUnit.Point, 0);
            xrRichText3.LocationFloat = new PointFloat(350.0003F, 35.99998F);
            xrRichText3.Name = "xrRichText3";
            xrRichText3.Padding = new PaddingInfo(16, 0, 0, 0, 254F);
            xrRichText3.SerializableRtfString = resources.GetString("xrRichText3.SerializableRtfString");
            xrRichText3.SizeF = new SizeF(349.9998F, 32F);
            xrRichText3.StylePriority.UseFont = false;
            xrRichText3.StylePriority.UsePadding = false;
            // 
            // xrRichText4
            // 
            xrRichText4.Dpi = 254F;
            xrRichText4.Font = new Font("Arial", 8F, FontStyle.Regular, GraphicsUnit.Point, 0);
            xrRichText4.LocationFloat = new PointFloat(0.0001614888F, 67.99997F);
            xrRichText4.Name = "xrRichText4";
            xrRichText4.Padding = new PaddingInfo(16, 0, 0, 0, 254F);
            xrRichText4.SerializableRtfString = resources.GetString("xrRichText4.SerializableRtfString");
            xrRichText4.SizeF = new SizeF(350F, 32F);
            xrRichText4.StylePriority.UseFont = false;
            xrRichText4.StylePriority.UsePadding = false;
            // 
            // xrRichText10
            // 
            xrRichText10.Dpi = 254F;
            xrRichText10.Font = new Font("Arial", 8F, FontStyle.Regular, GraphicsUnit.Point, 0);
            xrRichText10.LocationFloat = new PointFloat(350.0003F, 67.99997F);
            xrRichText10.Name = "xrRichText10";
            xrRichText10.Padding = new PaddingInfo(16, 0, 0, 0, 254F);
            xrRichText10.SerializableRtfString = resources.GetString("xrRichText10.SerializableRtfString");
            xrRichText10.SizeF = new SizeF(350F, 32F);
            xrRichText10.StylePriority.UseFont = false;
            xrRichText10.StylePriority.UsePadding = false;
            // 
            // xrRichText5
            // 
            xrRichText5.Dpi = 254F;
            xrRichText5.Font = new Font("Arial", 8F, FontStyle.Regular, GraphicsUnit.Point, 0);
            xrRichText5.LocationFloat = new PointFloat(0.0001614888F, 99.99995F);
            xrRichText5.Name = "xrRichText5";
            xrRichText5.Padding = new PaddingInfo(16, 0, 0, 0, 254F);
            xrRichText5.SerializableRtfString = resources.GetString("xrRichText5.SerializableRtfString");
            xrRichText5.SizeF = new SizeF(700F, 97.97581F);
            xrRichText5.StylePriority.UseFont = false;
            xrRichText5.StylePriority.UsePadding = false;
            // 
            // xrRichText1
            // 
            xrRichText1.Dpi = 254F;
            xrRichText1.Font = new Font("Arial", 8.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
            xrRichText1.LocationFloat = new PointFloat(0.0005450248F, 0F);
            xrRichText1.Name = "xrRichText1";
            xrRichText1.SerializableRtfString = resources.GetString("xrRichText1.SerializableRtfString");
            xrRichText1.SizeF = new SizeF(699.9999F, 36F);
            xrRichText1.StylePriority.UseFont = false;
            // 
            // DetailReport6
            // 
            DetailReport6.Bands.AddRange(new Band[] { Detail1, GroupHeader1 });
            DetailReport6.Dpi = 254F;
            DetailReport6.Level = 2;
            DetailReport6.Name = "DetailReport6";
            // 
            // Detail1
            // 
            Detail1.Dpi = 254F;
            Detail1.Expanded = false;
            Detail1.HeightF = 0F;
            Detail1.Name = "Detail1";
            // 
            // GroupHeader1
            // 
            GroupHeader1.Controls.AddRange(new XRControl[] { xrLabel2, xrLabel1, xrLabel6, xrLabel5 });
            GroupHeader1.Dpi = 254F;
            GroupHeader1.HeightF = 64F;
            GroupHeader1.Name = "GroupHeader1";
            // 
            // RelatorioDanfeSimplificadoTipo2
            // 
            Bands.AddRange(new Band[] { Detail, TopMargin, BottomMargin, DetailReport1, DetailReport2, DetailReport, DetailReport3, DetailReport4, DetalheDaVendaResumido, DetailReport5, bandCabecalho, DetailReport6 });
            BorderDashStyle = BorderDashStyle.Dash;
            CalculatedFields.AddRange(new CalculatedField[] { nItens, cpfCnpjEst, chave, vLiquido, enderecoConsumidor, valorTotal, encerrante, informacoesComplementares });
            DataSource = bindingSource;
            Dpi = 254F;
            Margins = new System.Drawing.Printing.Margins(50, 46, 0, 19);
            PageHeight = 2969;
            PageWidth = 802;
            PaperKind = System.Drawing.Printing.PaperKind.Custom;
            ReportUnit = ReportUnit.TenthsOfAMillimeter;
            RollPaper = true;
            Version = "15.2";
            ((ISupportInitialize)bindingSource).EndInit();
            ((ISupportInitialize)lblTributos).EndInit();
            ((ISupportInitialize)xrRichText9).EndInit();
            ((ISupportInitialize)viaConsumidor).EndInit();
            ((ISupportInitialize)viaEstabelecimento).EndInit();
            ((ISupportInitialize)protocoloAutorizacao).EndInit();
            ((ISupportInitialize)viaConsumidorResumido).EndInit();
            ((ISupportInitialize)viaEstabelecimentoResumido).EndInit();
            ((ISupportInitialize)protocoloAutorizacaoResumido).EndInit();
            ((ISupportInitialize)xrRichText8).EndInit();
            ((ISupportInitialize)xrRichText12).EndInit();
            ((ISupportInitialize)xrRichText2).EndInit();
            ((ISupportInitialize)xrRichText3).EndInit();
            ((ISupportInitialize)xrRichText4).EndInit();
            ((ISupportInitialize)xrRichText10).EndInit();
            ((ISupportInitialize)xrRichText5).EndInit();
            ((ISupportInitialize)xrRichText1).EndInit();
            ((ISupportInitialize)this).EndInit();
        }
        #endregion
    }
}
