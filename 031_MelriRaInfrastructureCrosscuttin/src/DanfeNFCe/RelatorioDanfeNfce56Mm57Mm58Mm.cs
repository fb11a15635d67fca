/*
 * Lays out a narrow receipt-style DevExpress report for one processed electronic invoice
 * (NFeProc). The constructor stores the invoice and print options, then builds the designer bands.
 * Processar reads the "Via" parameter, so Parametros must be set before it is called. It then
 * shows, hides and moves bands and labels based on the invoice's totals, environment and protocol,
 * binds a one-item list and renders the document. While rendering, the BeforePrint handlers decide
 * for each item row whether its net-value and "encerrante" sub-bands print. Coordinates are in
 * tenths of a millimetre on a page 570 units wide.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.Linq;

using DevExpress.XtraReports.UI;
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using DevExpress.XtraPrinting.BarCode;

namespace MelriRa.Infrastructure.Crosscutting.Report.DanfeNFCe
{
    public class RelatorioDanfeNfce56Mm57Mm58Mm : XtraReport, IRelatorio
    {
        /// <summary>
        /// Print options captured once in the constructor; only Processar and the BeforePrint
        /// handlers read them, so changing them needs a new instance.
        /// </summary>
        private readonly NFeProc _nfeProc;
        private readonly bool _imprimirDetalheVendaNfce;
        /// <summary>
        /// Copied into Margins.Left in Processar, so it is in report units (tenths of a millimetre)
        /// and replaces the designer's left margin of 7.
        /// </summary>
        private readonly int _margemEsquerdaImpressoraNaoFiscal;
        private readonly byte[] _empresaLogadaImagemComprimida;
        private readonly bool _imprimirDadosDeEncerrante;
        private readonly bool _imprimirItemResumidoDanfeNfce;
        private readonly bool _rollPaper;

        /// <summary>
        /// Fails fast on a null invoice, then stores every option before InitializeComponent
        /// creates the controls that Processar later adjusts.
        /// </summary>
        public RelatorioDanfeNfce56Mm57Mm58Mm(NFeProc nfeProc, bool imprimirDetalheVendaNfce, int margemEsquerdaImpressoraNaoFiscal, byte[] empresaLogadaImagemComprimida, bool imprimirDadosDeEncerrante, bool imprimirItemResumidoDanfeNfce, bool rollPaper)
        {           
            if (nfeProc == null)
            {
                throw new Exception("Nota Fiscal de Consumidor Eletrônica não informada.");
            }

            _nfeProc = nfeProc;
            _imprimirDetalheVendaNfce = imprimirDetalheVendaNfce;
            _margemEsquerdaImpressoraNaoFiscal = margemEsquerdaImpressoraNaoFiscal;
            _empresaLogadaImagemComprimida = empresaLogadaImagemComprimida;
            _imprimirDadosDeEncerrante = imprimirDadosDeEncerrante;
            _imprimirItemResumidoDanfeNfce = imprimirItemResumidoDanfeNfce;
            _rollPaper = rollPaper;

            InitializeComponent();
        }

        public int Id { get; set; }
        public string Descricao => "Danfe Nfce";
        /// <summary>
        /// Must hold an entry titled "Via" before Processar runs, or First throws.
        /// </summary>
        public IParametros Parametros { get; set; }
        public bool ExibirNoModuloRelatorios => false;

        /// <summary>
        /// Returns this report already rendered by CreateDocument. Each call repeats the same
        /// visibility and position changes on the same controls.
        /// </summary>
        public XtraReport Processar()
        {
            if (_nfeProc == null)
            {
                return null;
            }

            ExibirLogotipo();
            lblMensagemRodape.Text = @"Emitido por Exemplo Sistemas S.A.®  www.exemplo-sistemas.example";

            // The summarised and full item lists are mutually exclusive; when item detail is off,
            // DetalheDaVenda is hidden and the summarised band keeps its designer default of
            // hidden.
            if (_imprimirDetalheVendaNfce)
            {
                DetalheDaVendaResumido.Visible = _imprimirItemResumidoDanfeNfce;
                DetalheDaVenda.Visible = !DetalheDaVendaResumido.Visible;
            }
            else
            {
                DetalheDaVenda.Visible = false;
            }

            consumidorEQrcodeNormal.Visible = true;

            // Valor is unboxed to int. A value of 0 shows the consumer-copy text and 1 the
            // establishment-copy text; any other value shows neither.
            var via = (int) Parametros.ListaDeParametros.First(x => x.Titulo == "Via").Valor;

            viaConsumidor.Visible = via == 0;
            viaEstabelecimento.Visible = via == 1;

            site.Text = _nfeProc.NFe.infNFeSupl.UrlChave;
            // All three status blocks are first hidden and collapsed to zero height. Each branch
            // below then reopens exactly one of them, so no empty gap is left where the others
            // were.
            msgContingencia.Visible = false;
            msgContingencia.Height = 0;
            msgHomologacao.Visible = false;
            msgHomologacao.Height = 0;
            protocoloAutorizacao.Visible = false;
            protocoloAutorizacao.Height = 0;

            // tpAmb 2 selects the homologation notice. Otherwise, a missing protocol number
            // selects the contingency notice, and the header grows from 268 to 332 (268 plus the
            // 64-unit header message, placed at y 268). Any other case shows the authorization
            // protocol block.
            if (_nfeProc.NFe.InfNFe.Ide.tpAmb == 2)
            {                
                msgHomologacao.Visible = true;
                msgHomologacao.Height = 58;
                msgContingenciaCabecalho.Location = new Point(0, 0);
                msgContingenciaCabecalho.Height = 0;
                bandCabecalho.Height = 268;
            }
            else if (string.IsNullOrEmpty(_nfeProc.protNFe.infProt.nProt))
            {
                bandCabecalho.Height = 332;
                msgContingencia.Visible = true;
                msgContingencia.Height = 58;
                msgContingenciaCabecalho.Visible = true;
                msgContingenciaCabecalho.Location = new Point(0, 268);
            }
            else
            {
                msgContingenciaCabecalho.Location = new Point(0, 0);
                msgContingenciaCabecalho.Height = 0;
                bandCabecalho.Height = 268;
                protocoloAutorizacao.Height = 62;
                protocoloAutorizacao.Visible = true;
            }

            qrCode.Text = _nfeProc.NFe.infNFeSupl?.QrCode?.Conteudo;

            var vDesc = _nfeProc.NFe.InfNFe.Total.ICMSTot?.vDesc;
            // Adding two nullable values gives null when ISSQNtot is null, and a null compared
            // with decimal.Zero is false, so an absent service total never turns the discount row
            // on.
            var vDescServicos = (_nfeProc.NFe.InfNFe.Total.ISSQNtot?.vDescCond) + (_nfeProc.NFe.InfNFe.Total.ISSQNtot?.vDescIncond);
            var vOutroProduto = _nfeProc.NFe.InfNFe.Total.ICMSTot?.vOutro;
            var vOutroServico = _nfeProc.NFe.InfNFe.Total.ISSQNtot?.vOutro;

            // Round-tripping through ASCII bytes replaces every character outside ASCII with '?'
            // before the text reaches the label.
            var infcpl = System.Text.Encoding.UTF8.GetString(System.Text.Encoding.ASCII.GetBytes(_nfeProc.NFe.InfNFe.InfAdic.infCpl));

            infCpl.Text = infcpl;

            lblDesconto.Visible = vDesc > decimal.Zero || vDescServicos > decimal.Zero;
            lblAcrescimo.Visible = vOutroProduto > decimal.Zero || vOutroServico > decimal.Zero;

            lblValorDesconto.Visible = lblDesconto.Visible;
            lblValorAcrescimo.Visible = lblAcrescimo.Visible;

            // The four branches are exclusive and stack rows 32 units apart starting at y 64. For
            // example, with a discount but no surcharge, the discount row is at 64, the total at
            // 96 and the payment row at 128, and the group height is 160 (128 + 32).
            if (lblDesconto.Visible && lblAcrescimo.Visible)
            {
                lblDesconto.Location = new Point(0, 64);
                lblValorDesconto.Location = new Point(355, 64);
                lblAcrescimo.Location = new Point(0, 96);
                lblValorAcrescimo.Location = new Point(355, 96);
                lblTotal.Location = new Point(0, 128);
                lblValorTotal.Location = new Point(355, 128);
                lblFormaPagamento.Location = new Point(0, 160);
                lblValorPago.Location = new Point(355, 160);
                grupoPagamentos.Height = 196;
            }

            if (lblDesconto.Visible && !lblAcrescimo.Visible)
            {
                lblDesconto.Location = new Point(0, 64);
                lblValorDesconto.Location = new Point(355, 64);
                lblTotal.Location = new Point(0, 96);
                lblValorTotal.Location = new Point(355, 96);
                lblFormaPagamento.Location = new Point(0, 128);
                lblValorPago.Location = new Point(355, 128);
                grupoPagamentos.Height = 160;
            }

            if (!lblDesconto.Visible && lblAcrescimo.Visible)
            {
                lblAcrescimo.Location = new Point(0, 64);
                lblValorAcrescimo.Location = new Point(355, 64);
                lblTotal.Location = new Point(0, 96);
                lblValorTotal.Location = new Point(355, 96);
                lblFormaPagamento.Location = new Point(0, 128);
                lblValorPago.Location = new Point(355, 128);
                grupoPagamentos.Height = 160;
            }

            // With neither a discount nor a surcharge, the "Valor a Pagar" row is hidden as well,
            // and the payment header moves up to y 64 in a 96-unit group.
            if (!lblAcrescimo.Visible && !lblDesconto.Visible)
            {
                lblTotal.Visible = false;
                lblValorTotal.Visible = false;
                lblFormaPagamento.Location = new Point(0, 64);
                lblValorPago.Location = new Point(355, 64);
                grupoPagamentos.Height = 96;
            }

            // ICMSTot is dereferenced without a null check here, so the invoice must carry ICMS
            // totals.
            detailValorEntrega.Visible = _nfeProc.NFe.InfNFe.Total.ICMSTot.vFrete > decimal.Zero;

            // Prints the protocol's xMsg only when cMsg equals 200. A missing protNFe or infProt
            // falls through "?? false" to an empty string.
            lblmensagemSefaz.Text = _nfeProc.protNFe?.infProt?.cMsg.Equals(200) ?? false ? _nfeProc.protNFe?.infProt?.xMsg ?? string.Empty : string.Empty;

            // Takes the second '*'-separated segment, so "Obs *SENHA: 42* fim" prints "SENHA: 42";
            // when there is no '*' the label keeps its designer text.
            if (_nfeProc.NFe.InfNFe.InfAdic.infCpl.Contains("SENHA:"))
            {
                var itens = _nfeProc.NFe.InfNFe.InfAdic.infCpl.Split('*');
                if (itens.Length > 1)
                {
                    lblSenha.Text = itens[1].Trim();
                }
            }

            // The single-item list makes the top-level bands print once, while the DetailReport
            // bands iterate the collections named in their DataMember paths.
            DataSource = new List<NFeProc> { _nfeProc };
            ShowPrintMarginsWarning = false;
            ShowPrintStatusDialog = false;
            Margins.Left = _margemEsquerdaImpressoraNaoFiscal;
            RollPaper = _rollPaper;

            CreateDocument();

            return this;
        }

        /// <summary>
        /// The logo starts hidden and the text emitter panel stays as designed. Only when the
        /// compressed bytes decode to an image does the logo replace the panel.
        /// </summary>
        private void ExibirLogotipo()
        {
            logotipoEmitente.Visible = false;

            if (_empresaLogadaImagemComprimida.IsNull() || _empresaLogadaImagemComprimida.Length == 0)
            {
                return;
            }

            logotipoEmitente.Image = HelperImage.ToImage(HelperImage.Decompress(_empresaLogadaImagemComprimida));

            if (logotipoEmitente.Image == null)
            {
                return;
            }

            logotipoEmitente.Visible = true;
            painelEmitente.Visible = false;
        }

        /// <summary>
        /// Runs for each item row. The hidden labels lblDescontoItem and lblAcrescimoItem are bound
        /// to that row's vDesc and vOutro, so the net-value line is skipped when neither value is
        /// above zero.
        /// </summary>
        private void bandaValorLiquido_BeforePrint(object sender, PrintEventArgs e)
        {
            e.Cancel = HelperString.ToDecimal(lblDescontoItem.Text, 3, 0) <= decimal.Zero && HelperString.ToDecimal(lblAcrescimoItem.Text, 3, 0) <= decimal.Zero;
        }

        /// <summary>
        /// Also attached to xrLabel42's BeforePrint, so the same option suppresses both the
        /// sub-band and its label.
        /// </summary>
        private void bandaEncerrante_BeforePrint(object sender, PrintEventArgs e)
        {
            e.Cancel = !_imprimirDadosDeEncerrante;
        }

        /// <summary>
        /// Same rule as bandaValorLiquido_BeforePrint, but reads the summarised band's own hidden
        /// labels, since each band carries its own bindings.
        /// </summary>
        private void bandaValorLiquidoResumido_BeforePrint(object sender, PrintEventArgs e)
        {
            e.Cancel = HelperString.ToDecimal(lblDescontoItemResumido.Text, 3, 0) <= decimal.Zero && HelperString.ToDecimal(lblAcrescimoItemResumido.Text, 3, 0) <= decimal.Zero;
        }

        private void bandaEncerranteResumido_BeforePrint(object sender, PrintEventArgs e)
        {
            e.Cancel = !_imprimirDadosDeEncerrante;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Designer generated code

        /// <summary>
        /// Detail reports print in Level order: full items at 0, summarised items at 1, delivery at
        /// 2, payments at 3, obsCont at 4, the access-key lookup at 5, and the consumer and QR
        /// block at 6. The calculated field vLiquido is vProd - vDesc + vOutro per item, so 10.00 -
        /// 1.00 + 0.50 gives 9.50. nItens counts the Det entries. With Dpi 254 and ReportUnit set
        /// to tenths of a millimetre, a PageWidth of 570 is 57 mm.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RelatorioDanfeNfce56Mm57Mm58Mm));
            QRCodeGenerator qrCodeGenerator1 = new QRCodeGenerator();
            this.Detail = new DetailBand();
            this.TopMargin = new TopMarginBand();
            this.BottomMargin = new BottomMarginBand();
            this.bindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.DetalheDaVenda = new DetailReportBand();
            this.bandaItens = new DetailBand();
            this.xrLabel39 = new XRLabel();
            this.lblDescontoItem = new XRLabel();
            this.lblAcrescimoItem = new XRLabel();
            this.xrLabel20 = new XRLabel();
            this.xrLabel19 = new XRLabel();
            this.xrLabel18 = new XRLabel();
            this.xrLabel17 = new XRLabel();
            this.xrLabel16 = new XRLabel();
            this.xrLabel15 = new XRLabel();
            this.bandaValorLiquido = new SubBand();
            this.xrLabel3 = new XRLabel();
            this.lblValorLiquido = new XRLabel();
            this.bandaEncerrante = new SubBand();
            this.xrLabel42 = new XRLabel();
            this.cabecalhoItens = new GroupHeaderBand();
            this.xrLabel27 = new XRLabel();
            this.xrLabel25 = new XRLabel();
            this.xrLabel23 = new XRLabel();
            this.xrLabel24 = new XRLabel();
            this.xrLabel22 = new XRLabel();
            this.xrLabel21 = new XRLabel();
            this.bandCabecalho = new ReportHeaderBand();
            this.xrRichText7 = new XRRichText();
            this.xrRichText13 = new XRRichText();
            this.msgContingenciaCabecalho = new XRLabel();
            this.painelEmitente = new XRPanel();
            this.xrRichText1 = new XRRichText();
            this.xrRichText2 = new XRRichText();
            this.xrRichText3 = new XRRichText();
            this.xrRichText10 = new XRRichText();
            this.xrRichText5 = new XRRichText();
            this.logotipoEmitente = new XRPictureBox();
            this.nItens = new CalculatedField();
            this.DetailReport1 = new DetailReportBand();
            this.Detail2 = new DetailBand();
            this.grupoPagamentos = new GroupHeaderBand();
            this.xrLabel5 = new XRLabel();
            this.xrLabel6 = new XRLabel();
            this.lblValorPago = new XRLabel();
            this.lblFormaPagamento = new XRLabel();
            this.lblValorTotal = new XRLabel();
            this.lblTotal = new XRLabel();
            this.xrLabel2 = new XRLabel();
            this.xrLabel1 = new XRLabel();
            this.lblAcrescimo = new XRLabel();
            this.lblDesconto = new XRLabel();
            this.lblValorAcrescimo = new XRLabel();
            this.lblValorDesconto = new XRLabel();
            this.cpfCnpjEst = new CalculatedField();
            this.chave = new CalculatedField();
            this.DetailReport2 = new DetailReportBand();
            this.Detail4 = new DetailBand();
            this.xrLabel28 = new XRLabel();
            this.xrLabel29 = new XRLabel();
            this.vLiquido = new CalculatedField();
            this.enderecoConsumidor = new CalculatedField();
            this.DetailReport = new DetailReportBand();
            this.Detail3 = new DetailBand();
            this.xrLabel10 = new XRLabel();
            this.site = new XRLabel();
            this.xrLabel12 = new XRLabel();
            this.DetailReport3 = new DetailReportBand();
            this.consumidorEQrcodeNormal = new DetailBand();
            this.lblSenha = new XRLabel();
            this.lblMensagemRodape = new XRLabel();
            this.lblmensagemSefaz = new XRLabel();
            this.infCpl = new XRLabel();
            this.xrRichText11 = new XRRichText();
            this.xrLabel13 = new XRLabel();
            this.lblTributos = new XRRichText();
            this.xrRichText9 = new XRRichText();
            this.consumidor = new XRLabel();
            this.qrCode = new XRBarCode();
            this.viaEstabelecimento = new XRRichText();
            this.msgContingencia = new XRLabel();
            this.msgHomologacao = new XRLabel();
            this.endDest = new XRLabel();
            this.viaConsumidor = new XRRichText();
            this.protocoloAutorizacao = new XRRichText();
            this.detailValorEntrega = new DetailBand();
            this.xrLabel41 = new XRLabel();
            this.xrLabel40 = new XRLabel();
            this.DetailReport5 = new DetailReportBand();
            this.valorTotal = new CalculatedField();
            this.encerrante = new CalculatedField();
            this.DetalheDaVendaResumido = new DetailReportBand();
            this.bandaItensResumido = new DetailBand();
            this.xrLabel38 = new XRLabel();
            this.xrLabel26 = new XRLabel();
            this.xrLabel30 = new XRLabel();
            this.xrLabel31 = new XRLabel();
            this.xrLabel32 = new XRLabel();
            this.xrLabel33 = new XRLabel();
            this.xrLabel34 = new XRLabel();
            this.lblAcrescimoItemResumido = new XRLabel();
            this.lblDescontoItemResumido = new XRLabel();
            this.bandaValorLiquidoResumido = new SubBand();
            this.xrLabel35 = new XRLabel();
            this.xrLabel36 = new XRLabel();
            this.bandaEncerranteResumido = new SubBand();
            this.xrLabel37 = new XRLabel();
            this.GroupHeader1 = new GroupHeaderBand();
            this.xrLabel4 = new XRLabel();
            this.xrLabel7 = new XRLabel();
            this.xrLabel8 = new XRLabel();
            this.xrLabel9 = new XRLabel();
            this.xrLabel11 = new XRLabel();
            this.xrLabel14 = new XRLabel();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.xrRichText7)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.xrRichText13)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.xrRichText1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.xrRichText2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.xrRichText3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.xrRichText10)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.xrRichText5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.xrRichText11)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblTributos)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.xrRichText9)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.viaEstabelecimento)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.viaConsumidor)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.protocoloAutorizacao)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            // 
            // Detail
            // 
            this.Detail.Dpi = 254F;
            this.Detail.Expanded = false;
            this.Detail.HeightF = 0F;
            this.Detail.Name = "Detail";
            this.Detail.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 254F);
            this.Detail.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // TopMargin
            // 
            this.TopMargin.Dpi = 254F;
            this.TopMargin.HeightF = 0F;
            this.TopMargin.Name = "TopMargin";
            this.TopMargin.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 254F);
            this.TopMargin.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // BottomMargin
            // 
            this.BottomMargin.Dpi = 254F;
            this.BottomMargin.HeightF = 4.622544F;
            this.BottomMargin.Name = "BottomMargin";
            this.BottomMargin.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 254F);
            this.BottomMargin.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // bindingSource
            // 
            this.bindingSource.DataSource = typeof(NFeProc);
            // 
            // DetalheDaVenda
            // 
            this.DetalheDaVenda.Bands.AddRange(new Band[] {
            this.bandaItens,
            this.cabecalhoItens});
            this.DetalheDaVenda.DataMember = "NFe.InfNFe.Det";
            this.DetalheDaVenda.DataSource = this.bindingSource;
            this.DetalheDaVenda.Dpi = 254F;
            this.DetalheDaVenda.Level = 0;
            this.DetalheDaVenda.Name = "DetalheDaVenda";
            // 
            // bandaItens
            // 
            this.bandaItens.Controls.AddRange(new XRControl[] {
            this.xrLabel39,
            this.lblDescontoItem,
            this.lblAcrescimoItem,
            this.xrLabel20,
            this.xrLabel19,
            this.xrLabel18,
            this.xrLabel17,
            this.xrLabel16,
            this.xrLabel15});
            this.bandaItens.Dpi = 254F;
            this.bandaItens.Font = new Font("Times New Roman", 7F);
            this.bandaItens.HeightF = 55.29166F;
            this.bandaItens.Name = "bandaItens";
            this.bandaItens.StylePriority.UseFont = false;
            this.bandaItens.SubBands.AddRange(new SubBand[] {
            this.bandaValorLiquido,
            this.bandaEncerrante});
            // 
            // xrLabel39
            // 
            this.xrLabel39.CanShrink = true;
            this.xrLabel39.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "NFe.InfNFe.Det.infAdProd")});
            this.xrLabel39.Dpi = 254F;
            this.xrLabel39.Font = new Font("Arial", 6.75F);
            this.xrLabel39.LocationFloat = new DevExpress.Utils.PointFloat(2.999573F, 50F);
            this.xrLabel39.Name = "xrLabel39";
            this.xrLabel39.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel39.SizeF = new SizeF(499.9999F, 5.291664F);
            this.xrLabel39.StylePriority.UseFont = false;
            this.xrLabel39.Text = "xrLabel38";
            // 
            // lblDescontoItem
            // 
            this.lblDescontoItem.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "NFe.InfNFe.Det.Prod.vDesc", "{0:#0.00#}")});
            this.lblDescontoItem.Dpi = 254F;
            this.lblDescontoItem.Font = new Font("Arial", 6.75F);
            this.lblDescontoItem.LocationFloat = new DevExpress.Utils.PointFloat(317.5227F, 24.99997F);
            this.lblDescontoItem.Name = "lblDescontoItem";
            this.lblDescontoItem.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.lblDescontoItem.SizeF = new SizeF(24.08858F, 25F);
            this.lblDescontoItem.StylePriority.UseFont = false;
            this.lblDescontoItem.StylePriority.UseTextAlignment = false;
            this.lblDescontoItem.Text = "lblDescontoItem";
            this.lblDescontoItem.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            this.lblDescontoItem.Visible = false;
            // 
            // lblAcrescimoItem
            // 
            this.lblAcrescimoItem.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "NFe.InfNFe.Det.Prod.vOutro", "{0:#0.00#}")});
            this.lblAcrescimoItem.Dpi = 254F;
            this.lblAcrescimoItem.Font = new Font("Arial", 6.75F);
            this.lblAcrescimoItem.LocationFloat = new DevExpress.Utils.PointFloat(341.6113F, 24.99997F);
            this.lblAcrescimoItem.Name = "lblAcrescimoItem";
            this.lblAcrescimoItem.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.lblAcrescimoItem.SizeF = new SizeF(13.76486F, 25F);
            this.lblAcrescimoItem.StylePriority.UseFont = false;
            this.lblAcrescimoItem.StylePriority.UseTextAlignment = false;
            this.lblAcrescimoItem.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            this.lblAcrescimoItem.Visible = false;
            // 
            // xrLabel20
            // 
            this.xrLabel20.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "NFe.InfNFe.Det.Prod.vProd", "{0:n2}")});
            this.xrLabel20.Dpi = 254F;
            this.xrLabel20.Font = new Font("Arial", 6.75F);
            this.xrLabel20.LocationFloat = new DevExpress.Utils.PointFloat(355.3762F, 24.99995F);
            this.xrLabel20.Name = "xrLabel20";
            this.xrLabel20.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 21, 0, 0, 254F);
            this.xrLabel20.SizeF = new SizeF(146.6243F, 25F);
            this.xrLabel20.StylePriority.UseFont = false;
            this.xrLabel20.StylePriority.UsePadding = false;
            this.xrLabel20.StylePriority.UseTextAlignment = false;
            this.xrLabel20.Text = "xrLabel20";
            this.xrLabel20.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            // 
            // xrLabel19
            // 
            this.xrLabel19.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "NFe.InfNFe.Det.Prod.vUnCom", "{0:#0.00#}")});
            this.xrLabel19.Dpi = 254F;
            this.xrLabel19.Font = new Font("Arial", 6.75F);
            this.xrLabel19.LocationFloat = new DevExpress.Utils.PointFloat(175.8978F, 24.99998F);
            this.xrLabel19.Name = "xrLabel19";
            this.xrLabel19.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel19.SizeF = new SizeF(141.6249F, 25F);
            this.xrLabel19.StylePriority.UseFont = false;
            this.xrLabel19.StylePriority.UseTextAlignment = false;
            this.xrLabel19.Text = "xrLabel19";
            this.xrLabel19.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            // 
            // xrLabel18
            // 
            this.xrLabel18.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "NFe.InfNFe.Det.Prod.uCom")});
            this.xrLabel18.Dpi = 254F;
            this.xrLabel18.Font = new Font("Arial", 6.75F);
            this.xrLabel18.LocationFloat = new DevExpress.Utils.PointFloat(100.4472F, 25F);
            this.xrLabel18.Name = "xrLabel18";
            this.xrLabel18.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel18.SizeF = new SizeF(75.45058F, 25F);
            this.xrLabel18.StylePriority.UseFont = false;
            this.xrLabel18.Text = "28";
            // 
            // xrLabel17
            // 
            this.xrLabel17.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "NFe.InfNFe.Det.Prod.qCom", "{0:#0.000#}")});
            this.xrLabel17.Dpi = 254F;
            this.xrLabel17.Font = new Font("Arial", 6.75F);
            this.xrLabel17.LocationFloat = new DevExpress.Utils.PointFloat(0F, 25F);
            this.xrLabel17.Name = "xrLabel17";
            this.xrLabel17.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel17.SizeF = new SizeF(100.4472F, 25F);
            this.xrLabel17.StylePriority.UseFont = false;
            this.xrLabel17.StylePriority.UseTextAlignment = false;
            this.xrLabel17.Text = "xrLabel17";
            this.xrLabel17.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // xrLabel16
            // 
            this.xrLabel16.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "NFe.InfNFe.Det.Prod.xProd")});
            this.xrLabel16.Dpi = 254F;
            this.xrLabel16.Font = new Font("Arial", 6.75F);
            this.xrLabel16.LocationFloat = new DevExpress.Utils.PointFloat(122.8123F, 0F);
            this.xrLabel16.Name = "xrLabel16";
            this.xrLabel16.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 16, 0, 0, 254F);
            this.xrLabel16.SizeF = new SizeF(379.1874F, 25F);
            this.xrLabel16.StylePriority.UseFont = false;
            this.xrLabel16.StylePriority.UsePadding = false;
            this.xrLabel16.StylePriority.UseTextAlignment = false;
            this.xrLabel16.Text = "xrLabel16";
            this.xrLabel16.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // xrLabel15
            // 
            this.xrLabel15.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "NFe.InfNFe.Det.Prod.cProd")});
            this.xrLabel15.Dpi = 254F;
            this.xrLabel15.Font = new Font("Arial", 6.75F);
            this.xrLabel15.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            this.xrLabel15.Name = "xrLabel15";
            this.xrLabel15.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel15.SizeF = new SizeF(122.8125F, 25F);
            this.xrLabel15.StylePriority.UseFont = false;
            this.xrLabel15.StylePriority.UseTextAlignment = false;
            this.xrLabel15.Text = "xrLabel15";
            this.xrLabel15.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // bandaValorLiquido
            // 
            this.bandaValorLiquido.Controls.AddRange(new XRControl[] {
            this.xrLabel3,
            this.lblValorLiquido});
            this.bandaValorLiquido.Dpi = 254F;
            this.bandaValorLiquido.HeightF = 25F;
            this.bandaValorLiquido.Name = "bandaValorLiquido";
            this.bandaValorLiquido.BeforePrint += new PrintEventHandler(this.bandaValorLiquido_BeforePrint);
            // 
            // xrLabel3
            // 
            this.xrLabel3.Dpi = 254F;
            this.xrLabel3.Font = new Font("Arial", 6.75F);
            this.xrLabel3.LocationFloat = new DevExpress.Utils.PointFloat(195.3805F, 0F);
            this.xrLabel3.Name = "xrLabel3";
            this.xrLabel3.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel3.SizeF = new SizeF(160F, 25F);
            this.xrLabel3.StylePriority.UseFont = false;
            this.xrLabel3.StylePriority.UseTextAlignment = false;
            this.xrLabel3.Text = "Valor Líquido:";
            this.xrLabel3.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // lblValorLiquido
            // 
            this.lblValorLiquido.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "NFe.InfNFe.Det.vLiquido", "{0:n2}")});
            this.lblValorLiquido.Dpi = 254F;
            this.lblValorLiquido.Font = new Font("Arial", 6.75F);
            this.lblValorLiquido.LocationFloat = new DevExpress.Utils.PointFloat(355.3805F, 0F);
            this.lblValorLiquido.Name = "lblValorLiquido";
            this.lblValorLiquido.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 20, 0, 0, 254F);
            this.lblValorLiquido.SizeF = new SizeF(146.62F, 25F);
            this.lblValorLiquido.StylePriority.UseFont = false;
            this.lblValorLiquido.StylePriority.UsePadding = false;
            this.lblValorLiquido.StylePriority.UseTextAlignment = false;
            this.lblValorLiquido.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            // 
            // bandaEncerrante
            // 
            this.bandaEncerrante.Controls.AddRange(new XRControl[] {
            this.xrLabel42});
            this.bandaEncerrante.Dpi = 254F;
            this.bandaEncerrante.HeightF = 5.08814F;
            this.bandaEncerrante.Name = "bandaEncerrante";
            this.bandaEncerrante.BeforePrint += new PrintEventHandler(this.bandaEncerrante_BeforePrint);
            // 
            // xrLabel42
            // 
            this.xrLabel42.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "NFe.InfNFe.Det.encerrante")});
            this.xrLabel42.Dpi = 254F;
            this.xrLabel42.Font = new Font("Arial", 6.75F);
            this.xrLabel42.LocationFloat = new DevExpress.Utils.PointFloat(0.0001630416F, 0F);
            this.xrLabel42.Name = "xrLabel42";
            this.xrLabel42.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 20, 0, 0, 254F);
            this.xrLabel42.SizeF = new SizeF(501.9995F, 5.08814F);
            this.xrLabel42.StylePriority.UseFont = false;
            this.xrLabel42.StylePriority.UsePadding = false;
            this.xrLabel42.BeforePrint += new PrintEventHandler(this.bandaEncerrante_BeforePrint);
            // 
            // cabecalhoItens
            // 
            this.cabecalhoItens.Controls.AddRange(new XRControl[] {
            this.xrLabel27,
            this.xrLabel25,
            this.xrLabel23,
            this.xrLabel24,
            this.xrLabel22,
            this.xrLabel21});
            this.cabecalhoItens.Dpi = 254F;
            this.cabecalhoItens.Font = new Font("Arial", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.cabecalhoItens.HeightF = 56.00001F;
            this.cabecalhoItens.Name = "cabecalhoItens";
            this.cabecalhoItens.StylePriority.UseFont = false;
            // 
            // xrLabel27
            // 
            this.xrLabel27.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.xrLabel27.Dpi = 254F;
            this.xrLabel27.Font = new Font("Arial", 6.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.xrLabel27.LocationFloat = new DevExpress.Utils.PointFloat(355.3762F, 28F);
            this.xrLabel27.Name = "xrLabel27";
            this.xrLabel27.Padding = new DevExpress.XtraPrinting.PaddingInfo(16, 20, 0, 0, 254F);
            this.xrLabel27.SizeF = new SizeF(146.6243F, 28F);
            this.xrLabel27.StylePriority.UseBorders = false;
            this.xrLabel27.StylePriority.UseFont = false;
            this.xrLabel27.StylePriority.UsePadding = false;
            this.xrLabel27.StylePriority.UseTextAlignment = false;
            this.xrLabel27.Text = "TOTAL";
            this.xrLabel27.TextAlignment = DevExpress.XtraPrinting.TextAlignment.BottomRight;
            // 
            // xrLabel25
            // 
            this.xrLabel25.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.xrLabel25.Dpi = 254F;
            this.xrLabel25.Font = new Font("Arial", 6.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.xrLabel25.LocationFloat = new DevExpress.Utils.PointFloat(175.8978F, 28.00001F);
            this.xrLabel25.Name = "xrLabel25";
            this.xrLabel25.Padding = new DevExpress.XtraPrinting.PaddingInfo(16, 5, 0, 0, 254F);
            this.xrLabel25.SizeF = new SizeF(141.625F, 28F);
            this.xrLabel25.StylePriority.UseBorders = false;
            this.xrLabel25.StylePriority.UseFont = false;
            this.xrLabel25.StylePriority.UsePadding = false;
            this.xrLabel25.StylePriority.UseTextAlignment = false;
            this.xrLabel25.Text = "UNITÁRIO";
            this.xrLabel25.TextAlignment = DevExpress.XtraPrinting.TextAlignment.BottomRight;
            // 
            // xrLabel23
            // 
            this.xrLabel23.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.xrLabel23.Dpi = 254F;
            this.xrLabel23.Font = new Font("Arial", 6.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.xrLabel23.LocationFloat = new DevExpress.Utils.PointFloat(100.4472F, 28F);
            this.xrLabel23.Name = "xrLabel23";
            this.xrLabel23.Padding = new DevExpress.XtraPrinting.PaddingInfo(16, 5, 0, 0, 254F);
            this.xrLabel23.SizeF = new SizeF(75.45062F, 28F);
            this.xrLabel23.StylePriority.UseBorders = false;
            this.xrLabel23.StylePriority.UseFont = false;
            this.xrLabel23.StylePriority.UsePadding = false;
            this.xrLabel23.StylePriority.UseTextAlignment = false;
            this.xrLabel23.Text = "UND";
            this.xrLabel23.TextAlignment = DevExpress.XtraPrinting.TextAlignment.BottomLeft;
            // 
            // xrLabel24
            // 
            this.xrLabel24.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.xrLabel24.Dpi = 254F;
            this.xrLabel24.Font = new Font("Arial", 6.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.xrLabel24.LocationFloat = new DevExpress.Utils.PointFloat(0F, 28F);
            this.xrLabel24.Name = "xrLabel24";
            this.xrLabel24.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel24.SizeF = new SizeF(100.4472F, 28F);
            this.xrLabel24.StylePriority.UseBorders = false;
            this.xrLabel24.StylePriority.UseFont = false;
            this.xrLabel24.StylePriority.UsePadding = false;
            this.xrLabel24.StylePriority.UseTextAlignment = false;
            this.xrLabel24.Text = "QTD";
            this.xrLabel24.TextAlignment = DevExpress.XtraPrinting.TextAlignment.BottomLeft;
            // 
            // xrLabel22
            // 
            this.xrLabel22.BorderDashStyle = DevExpress.XtraPrinting.BorderDashStyle.Dash;
            this.xrLabel22.Borders = DevExpress.XtraPrinting.BorderSide.Top;
            this.xrLabel22.Dpi = 254F;
            this.xrLabel22.Font = new Font("Arial", 6.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.xrLabel22.LocationFloat = new DevExpress.Utils.PointFloat(122.8125F, 0F);
            this.xrLabel22.Name = "xrLabel22";
            this.xrLabel22.Padding = new DevExpress.XtraPrinting.PaddingInfo(16, 16, 0, 0, 254F);
            this.xrLabel22.SizeF = new SizeF(379.1873F, 28F);
            this.xrLabel22.StylePriority.UseBorderDashStyle = false;
            this.xrLabel22.StylePriority.UseBorders = false;
            this.xrLabel22.StylePriority.UseFont = false;
            this.xrLabel22.StylePriority.UsePadding = false;
            this.xrLabel22.StylePriority.UseTextAlignment = false;
            this.xrLabel22.Text = "DESCRIÇÃO";
            this.xrLabel22.TextAlignment = DevExpress.XtraPrinting.TextAlignment.BottomLeft;
            // 
            // xrLabel21
            // 
            this.xrLabel21.BorderDashStyle = DevExpress.XtraPrinting.BorderDashStyle.Dash;
            this.xrLabel21.Borders = DevExpress.XtraPrinting.BorderSide.Top;
            this.xrLabel21.Dpi = 254F;
            this.xrLabel21.Font = new Font("Arial", 6.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.xrLabel21.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            this.xrLabel21.Name = "xrLabel21";
            this.xrLabel21.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 0, 0, 0, 254F);
            this.xrLabel21.SizeF = new SizeF(122.8125F, 28F);
            this.xrLabel21.StylePriority.UseBorderDashStyle = false;
            this.xrLabel21.StylePriority.UseBorders = false;
            this.xrLabel21.StylePriority.UseFont = false;
            this.xrLabel21.StylePriority.UsePadding = false;
            this.xrLabel21.StylePriority.UseTextAlignment = false;
            this.xrLabel21.Text = "CÓDIGO";
            this.xrLabel21.TextAlignment = DevExpress.XtraPrinting.TextAlignment.BottomLeft;
            // 
            // bandCabecalho
            // 
            this.bandCabecalho.Controls.AddRange(new XRControl[] {
            this.xrRichText7,
            this.xrRichText13,
            this.msgContingenciaCabecalho,
            this.painelEmitente,
            this.logotipoEmitente});
            this.bandCabecalho.Dpi = 254F;
            this.bandCabecalho.Font = new Font("Arial", 8F);
            this.bandCabecalho.HeightF = 336.5742F;
            this.bandCabecalho.Name = "bandCabecalho";
            this.bandCabecalho.StylePriority.UseFont = false;
            // 
            // xrRichText7
            // 
            this.xrRichText7.BorderDashStyle = DevExpress.XtraPrinting.BorderDashStyle.Dash;
            this.xrRichText7.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.xrRichText7.Dpi = 254F;
            this.xrRichText7.Font = new Font("Arial", 6.75F);
            this.xrRichText7.LocationFloat = new DevExpress.Utils.PointFloat(0.0001640121F, 160.2257F);
            this.xrRichText7.Name = "xrRichText7";
            this.xrRichText7.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 20, 0, 0, 254F);
            this.xrRichText7.SerializableRtfString = resources.GetString("xrRichText7.SerializableRtfString");
            this.xrRichText7.SizeF = new SizeF(501.9995F, 54.36391F);
            this.xrRichText7.StylePriority.UseBorderDashStyle = false;
            this.xrRichText7.StylePriority.UseBorders = false;
            this.xrRichText7.StylePriority.UseFont = false;
            this.xrRichText7.StylePriority.UsePadding = false;
            // 
            // xrRichText13
            // 
            this.xrRichText13.BorderDashStyle = DevExpress.XtraPrinting.BorderDashStyle.Dash;
            this.xrRichText13.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.xrRichText13.Dpi = 254F;
            this.xrRichText13.Font = new Font("Arial", 6.75F);
            this.xrRichText13.LocationFloat = new DevExpress.Utils.PointFloat(0.0001614888F, 214.5896F);
            this.xrRichText13.Name = "xrRichText13";
            this.xrRichText13.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 21, 0, 0, 254F);
            this.xrRichText13.SerializableRtfString = resources.GetString("xrRichText13.SerializableRtfString");
            this.xrRichText13.SizeF = new SizeF(501.9995F, 57.9846F);
            this.xrRichText13.StylePriority.UseBorderDashStyle = false;
            this.xrRichText13.StylePriority.UseBorders = false;
            this.xrRichText13.StylePriority.UseFont = false;
            this.xrRichText13.StylePriority.UsePadding = false;
            // 
            // msgContingenciaCabecalho
            // 
            this.msgContingenciaCabecalho.BackColor = Color.Gainsboro;
            this.msgContingenciaCabecalho.BorderDashStyle = DevExpress.XtraPrinting.BorderDashStyle.Solid;
            this.msgContingenciaCabecalho.Dpi = 254F;
            this.msgContingenciaCabecalho.Font = new Font("Arial", 7F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.msgContingenciaCabecalho.LocationFloat = new DevExpress.Utils.PointFloat(0F, 272.5742F);
            this.msgContingenciaCabecalho.Multiline = true;
            this.msgContingenciaCabecalho.Name = "msgContingenciaCabecalho";
            this.msgContingenciaCabecalho.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 20, 0, 0, 254F);
            this.msgContingenciaCabecalho.SizeF = new SizeF(501.9995F, 64F);
            this.msgContingenciaCabecalho.StylePriority.UseBackColor = false;
            this.msgContingenciaCabecalho.StylePriority.UseBorderDashStyle = false;
            this.msgContingenciaCabecalho.StylePriority.UseFont = false;
            this.msgContingenciaCabecalho.StylePriority.UsePadding = false;
            this.msgContingenciaCabecalho.StylePriority.UseTextAlignment = false;
            this.msgContingenciaCabecalho.Text = "EMITIDA EM CONTINGÊNCIA\r\nPendente de autorização";
            this.msgContingenciaCabecalho.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopCenter;
            this.msgContingenciaCabecalho.Visible = false;
            // 
            // painelEmitente
            // 
            this.painelEmitente.Controls.AddRange(new XRControl[] {
            this.xrRichText1,
            this.xrRichText2,
            this.xrRichText3,
            this.xrRichText10,
            this.xrRichText5});
            this.painelEmitente.Dpi = 254F;
            this.painelEmitente.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            this.painelEmitente.Name = "painelEmitente";
            this.painelEmitente.SizeF = new SizeF(501.9995F, 160.2257F);
            // 
            // xrRichText1
            // 
            this.xrRichText1.Dpi = 254F;
            this.xrRichText1.Font = new Font("Arial", 8F, FontStyle.Bold);
            this.xrRichText1.LocationFloat = new DevExpress.Utils.PointFloat(0.9997864F, 0F);
            this.xrRichText1.Name = "xrRichText1";
            this.xrRichText1.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 21, 0, 0, 254F);
            this.xrRichText1.SerializableRtfString = resources.GetString("xrRichText1.SerializableRtfString");
            this.xrRichText1.SizeF = new SizeF(500F, 32F);
            this.xrRichText1.StylePriority.UseFont = false;
            this.xrRichText1.StylePriority.UsePadding = false;
            // 
            // xrRichText2
            // 
            this.xrRichText2.Dpi = 254F;
            this.xrRichText2.Font = new Font("Arial", 7F);
            this.xrRichText2.LocationFloat = new DevExpress.Utils.PointFloat(0.9997864F, 32F);
            this.xrRichText2.Name = "xrRichText2";
            this.xrRichText2.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 21, 0, 0, 254F);
            this.xrRichText2.SerializableRtfString = resources.GetString("xrRichText2.SerializableRtfString");
            this.xrRichText2.SizeF = new SizeF(500F, 32F);
            this.xrRichText2.StylePriority.UseFont = false;
            this.xrRichText2.StylePriority.UsePadding = false;
            // 
            // xrRichText3
            // 
            this.xrRichText3.Dpi = 254F;
            this.xrRichText3.Font = new Font("Arial", 7F);
            this.xrRichText3.LocationFloat = new DevExpress.Utils.PointFloat(0.9999989F, 64F);
            this.xrRichText3.Name = "xrRichText3";
            this.xrRichText3.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 20, 0, 0, 254F);
            this.xrRichText3.SerializableRtfString = resources.GetString("xrRichText3.SerializableRtfString");
            this.xrRichText3.SizeF = new SizeF(499.9998F, 32F);
            this.xrRichText3.StylePriority.UseFont = false;
            this.xrRichText3.StylePriority.UsePadding = false;
            // 
            // xrRichText10
            // 
            this.xrRichText10.Dpi = 254F;
            this.xrRichText10.Font = new Font("Arial", 7F);
            this.xrRichText10.LocationFloat = new DevExpress.Utils.PointFloat(1.000001F, 96F);
            this.xrRichText10.Name = "xrRichText10";
            this.xrRichText10.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 21, 0, 0, 254F);
            this.xrRichText10.SerializableRtfString = resources.GetString("xrRichText10.SerializableRtfString");
            this.xrRichText10.SizeF = new SizeF(500.6191F, 31.99999F);
            this.xrRichText10.StylePriority.UseFont = false;
            this.xrRichText10.StylePriority.UsePadding = false;
            // 
            // xrRichText5
            // 
            this.xrRichText5.Dpi = 254F;
            this.xrRichText5.Font = new Font("Arial", 7F);
            this.xrRichText5.LocationFloat = new DevExpress.Utils.PointFloat(0.9999999F, 128F);
            this.xrRichText5.Name = "xrRichText5";
            this.xrRichText5.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 20, 0, 0, 254F);
            this.xrRichText5.SerializableRtfString = resources.GetString("xrRichText5.SerializableRtfString");
            this.xrRichText5.SizeF = new SizeF(500F, 32F);
            this.xrRichText5.StylePriority.UseFont = false;
            this.xrRichText5.StylePriority.UsePadding = false;
            // 
            // logotipoEmitente
            // 
            this.logotipoEmitente.Dpi = 254F;
            this.logotipoEmitente.LocationFloat = new DevExpress.Utils.PointFloat(39.48993F, 0F);
            this.logotipoEmitente.Name = "logotipoEmitente";
            this.logotipoEmitente.SizeF = new SizeF(409.5096F, 160.2257F);
            this.logotipoEmitente.Sizing = DevExpress.XtraPrinting.ImageSizeMode.StretchImage;
            // 
            // nItens
            // 
            this.nItens.Expression = "[NFe.InfNFe.Det].Count()";
            this.nItens.FieldType = FieldType.Int32;
            this.nItens.Name = "nItens";
            // 
            // DetailReport1
            // 
            this.DetailReport1.Bands.AddRange(new Band[] {
            this.Detail2,
            this.grupoPagamentos});
            this.DetailReport1.DataMember = "NFe.InfNFe.Pag";
            this.DetailReport1.Dpi = 254F;
            this.DetailReport1.Level = 3;
            this.DetailReport1.Name = "DetailReport1";
            // 
            // Detail2
            // 
            this.Detail2.Dpi = 254F;
            this.Detail2.Expanded = false;
            this.Detail2.Font = new Font("Times New Roman", 8F);
            this.Detail2.HeightF = 0F;
            this.Detail2.Name = "Detail2";
            this.Detail2.StylePriority.UseFont = false;
            // 
            // grupoPagamentos
            // 
            this.grupoPagamentos.Controls.AddRange(new XRControl[] {
            this.xrLabel5,
            this.xrLabel6,
            this.lblValorPago,
            this.lblFormaPagamento,
            this.lblValorTotal,
            this.lblTotal,
            this.xrLabel2,
            this.xrLabel1,
            this.lblAcrescimo,
            this.lblDesconto,
            this.lblValorAcrescimo,
            this.lblValorDesconto});
            this.grupoPagamentos.Dpi = 254F;
            this.grupoPagamentos.HeightF = 96.00012F;
            this.grupoPagamentos.Name = "grupoPagamentos";
            // 
            // xrLabel5
            // 
            this.xrLabel5.Dpi = 254F;
            this.xrLabel5.Font = new Font("Arial", 8F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.xrLabel5.LocationFloat = new DevExpress.Utils.PointFloat(0F, 32F);
            this.xrLabel5.Name = "xrLabel5";
            this.xrLabel5.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 0, 0, 0, 254F);
            this.xrLabel5.SizeF = new SizeF(355.3805F, 32F);
            this.xrLabel5.StylePriority.UseFont = false;
            this.xrLabel5.StylePriority.UsePadding = false;
            this.xrLabel5.Text = "Valor total R$";
            // 
            // xrLabel6
            // 
            this.xrLabel6.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "NFe.InfNFe.Total.ICMSTot.vProd", "{0:n2}")});
            this.xrLabel6.Dpi = 254F;
            this.xrLabel6.Font = new Font("Arial", 8F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.xrLabel6.LocationFloat = new DevExpress.Utils.PointFloat(355.3805F, 32.00009F);
            this.xrLabel6.Name = "xrLabel6";
            this.xrLabel6.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 20, 0, 0, 254F);
            this.xrLabel6.SizeF = new SizeF(146.62F, 32F);
            this.xrLabel6.StylePriority.UseFont = false;
            this.xrLabel6.StylePriority.UsePadding = false;
            this.xrLabel6.StylePriority.UseTextAlignment = false;
            this.xrLabel6.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            // 
            // lblValorPago
            // 
            this.lblValorPago.BorderDashStyle = DevExpress.XtraPrinting.BorderDashStyle.Dash;
            this.lblValorPago.Borders = DevExpress.XtraPrinting.BorderSide.Top;
            this.lblValorPago.Dpi = 254F;
            this.lblValorPago.Font = new Font("Arial", 8F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.lblValorPago.LocationFloat = new DevExpress.Utils.PointFloat(355F, 64.00011F);
            this.lblValorPago.Name = "lblValorPago";
            this.lblValorPago.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 20, 0, 0, 254F);
            this.lblValorPago.SizeF = new SizeF(146.6193F, 32.00001F);
            this.lblValorPago.StylePriority.UseBorderDashStyle = false;
            this.lblValorPago.StylePriority.UseBorders = false;
            this.lblValorPago.StylePriority.UseFont = false;
            this.lblValorPago.StylePriority.UsePadding = false;
            this.lblValorPago.StylePriority.UseTextAlignment = false;
            this.lblValorPago.Text = "VALOR";
            this.lblValorPago.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            // 
            // lblFormaPagamento
            // 
            this.lblFormaPagamento.BorderDashStyle = DevExpress.XtraPrinting.BorderDashStyle.Dash;
            this.lblFormaPagamento.Borders = DevExpress.XtraPrinting.BorderSide.Top;
            this.lblFormaPagamento.Dpi = 254F;
            this.lblFormaPagamento.Font = new Font("Arial", 8F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.lblFormaPagamento.LocationFloat = new DevExpress.Utils.PointFloat(0.000146808F, 64.00011F);
            this.lblFormaPagamento.Name = "lblFormaPagamento";
            this.lblFormaPagamento.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 0, 0, 0, 254F);
            this.lblFormaPagamento.SizeF = new SizeF(355.3803F, 32F);
            this.lblFormaPagamento.StylePriority.UseBorderDashStyle = false;
            this.lblFormaPagamento.StylePriority.UseBorders = false;
            this.lblFormaPagamento.StylePriority.UseFont = false;
            this.lblFormaPagamento.StylePriority.UsePadding = false;
            this.lblFormaPagamento.StylePriority.UseTextAlignment = false;
            this.lblFormaPagamento.Text = "FORMA DE PAGAMENTO";
            this.lblFormaPagamento.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // lblValorTotal
            // 
            this.lblValorTotal.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "NFe.InfNFe.Total.ICMSTot.vNF", "{0:n2}")});
            this.lblValorTotal.Dpi = 254F;
            this.lblValorTotal.Font = new Font("Arial", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.lblValorTotal.LocationFloat = new DevExpress.Utils.PointFloat(355.3805F, 64.00011F);
            this.lblValorTotal.Name = "lblValorTotal";
            this.lblValorTotal.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 20, 0, 0, 254F);
            this.lblValorTotal.SizeF = new SizeF(146.62F, 32F);
            this.lblValorTotal.StylePriority.UseFont = false;
            this.lblValorTotal.StylePriority.UsePadding = false;
            this.lblValorTotal.StylePriority.UseTextAlignment = false;
            this.lblValorTotal.Text = "lblValorTotal";
            this.lblValorTotal.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            // 
            // lblTotal
            // 
            this.lblTotal.Dpi = 254F;
            this.lblTotal.Font = new Font("Arial", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.lblTotal.LocationFloat = new DevExpress.Utils.PointFloat(0F, 64.00011F);
            this.lblTotal.Name = "lblTotal";
            this.lblTotal.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 0, 0, 0, 254F);
            this.lblTotal.SizeF = new SizeF(355.3805F, 32F);
            this.lblTotal.StylePriority.UseFont = false;
            this.lblTotal.StylePriority.UsePadding = false;
            this.lblTotal.Text = "Valor a Pagar R$";
            // 
            // xrLabel2
            // 
            this.xrLabel2.BorderDashStyle = DevExpress.XtraPrinting.BorderDashStyle.Dash;
            this.xrLabel2.Borders = DevExpress.XtraPrinting.BorderSide.Top;
            this.xrLabel2.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "nItens")});
            this.xrLabel2.Dpi = 254F;
            this.xrLabel2.Font = new Font("Arial", 8F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.xrLabel2.LocationFloat = new DevExpress.Utils.PointFloat(355.3805F, 0F);
            this.xrLabel2.Name = "xrLabel2";
            this.xrLabel2.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 20, 0, 0, 254F);
            this.xrLabel2.SizeF = new SizeF(146.62F, 32F);
            this.xrLabel2.StylePriority.UseBorderDashStyle = false;
            this.xrLabel2.StylePriority.UseBorders = false;
            this.xrLabel2.StylePriority.UseFont = false;
            this.xrLabel2.StylePriority.UsePadding = false;
            this.xrLabel2.StylePriority.UseTextAlignment = false;
            this.xrLabel2.Text = "xrLabel2";
            this.xrLabel2.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            // 
            // xrLabel1
            // 
            this.xrLabel1.BorderDashStyle = DevExpress.XtraPrinting.BorderDashStyle.Dash;
            this.xrLabel1.Borders = DevExpress.XtraPrinting.BorderSide.Top;
            this.xrLabel1.Dpi = 254F;
            this.xrLabel1.Font = new Font("Arial", 8F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.xrLabel1.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            this.xrLabel1.Name = "xrLabel1";
            this.xrLabel1.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 0, 0, 0, 254F);
            this.xrLabel1.SizeF = new SizeF(355.3762F, 32F);
            this.xrLabel1.StylePriority.UseBorderDashStyle = false;
            this.xrLabel1.StylePriority.UseBorders = false;
            this.xrLabel1.StylePriority.UseFont = false;
            this.xrLabel1.StylePriority.UsePadding = false;
            this.xrLabel1.StylePriority.UseTextAlignment = false;
            this.xrLabel1.Text = "Qtde. total de Itens";
            this.xrLabel1.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // lblAcrescimo
            // 
            this.lblAcrescimo.Dpi = 254F;
            this.lblAcrescimo.Font = new Font("Arial", 8F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.lblAcrescimo.LocationFloat = new DevExpress.Utils.PointFloat(0.0001376325F, 64.00011F);
            this.lblAcrescimo.Name = "lblAcrescimo";
            this.lblAcrescimo.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 0, 0, 0, 254F);
            this.lblAcrescimo.SizeF = new SizeF(355F, 32F);
            this.lblAcrescimo.StylePriority.UseFont = false;
            this.lblAcrescimo.StylePriority.UsePadding = false;
            this.lblAcrescimo.Text = "Acréscimo R$";
            // 
            // lblDesconto
            // 
            this.lblDesconto.Dpi = 254F;
            this.lblDesconto.Font = new Font("Arial", 8F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.lblDesconto.LocationFloat = new DevExpress.Utils.PointFloat(0F, 64.00011F);
            this.lblDesconto.Name = "lblDesconto";
            this.lblDesconto.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 0, 0, 0, 254F);
            this.lblDesconto.SizeF = new SizeF(355F, 32F);
            this.lblDesconto.StylePriority.UseFont = false;
            this.lblDesconto.StylePriority.UsePadding = false;
            this.lblDesconto.Text = "Desconto R$";
            // 
            // lblValorAcrescimo
            // 
            this.lblValorAcrescimo.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "NFe.InfNFe.Total.ICMSTot.vOutro", "{0:n2}")});
            this.lblValorAcrescimo.Dpi = 254F;
            this.lblValorAcrescimo.Font = new Font("Arial", 8F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.lblValorAcrescimo.LocationFloat = new DevExpress.Utils.PointFloat(355.3805F, 64.00011F);
            this.lblValorAcrescimo.Name = "lblValorAcrescimo";
            this.lblValorAcrescimo.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 20, 0, 0, 254F);
            this.lblValorAcrescimo.SizeF = new SizeF(146.62F, 32F);
            this.lblValorAcrescimo.StylePriority.UseFont = false;
            this.lblValorAcrescimo.StylePriority.UsePadding = false;
            this.lblValorAcrescimo.StylePriority.UseTextAlignment = false;
            this.lblValorAcrescimo.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            // 
            // lblValorDesconto
            // 
            this.lblValorDesconto.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "NFe.InfNFe.Total.ICMSTot.vDesc", "{0:n2}")});
            this.lblValorDesconto.Dpi = 254F;
            this.lblValorDesconto.Font = new Font("Arial", 8F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.lblValorDesconto.LocationFloat = new DevExpress.Utils.PointFloat(355F, 64.00005F);
            this.lblValorDesconto.Name = "lblValorDesconto";
            this.lblValorDesconto.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 16, 0, 0, 254F);
            this.lblValorDesconto.SizeF = new SizeF(147.0005F, 32F);
            this.lblValorDesconto.StylePriority.UseFont = false;
            this.lblValorDesconto.StylePriority.UsePadding = false;
            this.lblValorDesconto.StylePriority.UseTextAlignment = false;
            this.lblValorDesconto.Text = "lblDesconto2";
            this.lblValorDesconto.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            // 
            // cpfCnpjEst
            // 
            this.cpfCnpjEst.Expression = resources.GetString("cpfCnpjEst.Expression");
            this.cpfCnpjEst.FieldType = FieldType.String;
            this.cpfCnpjEst.Name = "cpfCnpjEst";
            // 
            // chave
            // 
            this.chave.Expression = resources.GetString("chave.Expression");
            this.chave.FieldType = FieldType.String;
            this.chave.Name = "chave";
            // 
            // DetailReport2
            // 
            this.DetailReport2.Bands.AddRange(new Band[] {
            this.Detail4});
            this.DetailReport2.DataMember = "NFe.InfNFe.InfAdic.obsCont";
            this.DetailReport2.Dpi = 254F;
            this.DetailReport2.Level = 4;
            this.DetailReport2.Name = "DetailReport2";
            // 
            // Detail4
            // 
            this.Detail4.Controls.AddRange(new XRControl[] {
            this.xrLabel28,
            this.xrLabel29});
            this.Detail4.Dpi = 254F;
            this.Detail4.Font = new Font("Times New Roman", 8F);
            this.Detail4.HeightF = 32F;
            this.Detail4.Name = "Detail4";
            this.Detail4.StylePriority.UseFont = false;
            // 
            // xrLabel28
            // 
            this.xrLabel28.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "NFe.InfNFe.InfAdic.obsCont.xCampo")});
            this.xrLabel28.Dpi = 254F;
            this.xrLabel28.Font = new Font("Arial", 8F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.xrLabel28.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            this.xrLabel28.Name = "xrLabel28";
            this.xrLabel28.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 0, 0, 0, 254F);
            this.xrLabel28.SizeF = new SizeF(299.692F, 32F);
            this.xrLabel28.StylePriority.UseFont = false;
            this.xrLabel28.StylePriority.UsePadding = false;
            // 
            // xrLabel29
            // 
            this.xrLabel29.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "NFe.InfNFe.InfAdic.obsCont.xTexto")});
            this.xrLabel29.Dpi = 254F;
            this.xrLabel29.Font = new Font("Arial", 8F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.xrLabel29.LocationFloat = new DevExpress.Utils.PointFloat(299.692F, 0F);
            this.xrLabel29.Name = "xrLabel29";
            this.xrLabel29.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 20, 0, 0, 254F);
            this.xrLabel29.SizeF = new SizeF(202.3077F, 32F);
            this.xrLabel29.StylePriority.UseFont = false;
            this.xrLabel29.StylePriority.UsePadding = false;
            this.xrLabel29.StylePriority.UseTextAlignment = false;
            this.xrLabel29.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            // 
            // vLiquido
            // 
            this.vLiquido.DataMember = "NFe.InfNFe.Det";
            this.vLiquido.Expression = "[Prod.vProd] - [Prod.vDesc] + [Prod.vOutro]";
            this.vLiquido.Name = "vLiquido";
            // 
            // enderecoConsumidor
            // 
            this.enderecoConsumidor.Expression = resources.GetString("enderecoConsumidor.Expression");
            this.enderecoConsumidor.Name = "enderecoConsumidor";
            // 
            // DetailReport
            // 
            this.DetailReport.Bands.AddRange(new Band[] {
            this.Detail3});
            this.DetailReport.Dpi = 254F;
            this.DetailReport.Level = 5;
            this.DetailReport.Name = "DetailReport";
            // 
            // Detail3
            // 
            this.Detail3.Controls.AddRange(new XRControl[] {
            this.xrLabel10,
            this.site,
            this.xrLabel12});
            this.Detail3.Dpi = 254F;
            this.Detail3.HeightF = 78.22194F;
            this.Detail3.Name = "Detail3";
            // 
            // xrLabel10
            // 
            this.xrLabel10.BorderDashStyle = DevExpress.XtraPrinting.BorderDashStyle.Dash;
            this.xrLabel10.Borders = DevExpress.XtraPrinting.BorderSide.Top;
            this.xrLabel10.Dpi = 254F;
            this.xrLabel10.Font = new Font("Arial", 6.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.xrLabel10.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            this.xrLabel10.Name = "xrLabel10";
            this.xrLabel10.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 20, 0, 0, 254F);
            this.xrLabel10.SizeF = new SizeF(501.9997F, 24F);
            this.xrLabel10.StylePriority.UseBorderDashStyle = false;
            this.xrLabel10.StylePriority.UseBorders = false;
            this.xrLabel10.StylePriority.UseFont = false;
            this.xrLabel10.StylePriority.UsePadding = false;
            this.xrLabel10.StylePriority.UseTextAlignment = false;
            this.xrLabel10.Text = "Consulte pela Chave de Acesso em";
            this.xrLabel10.TextAlignment = DevExpress.XtraPrinting.TextAlignment.BottomCenter;
            // 
            // site
            // 
            this.site.Dpi = 254F;
            this.site.Font = new Font("Arial", 6.75F);
            this.site.LocationFloat = new DevExpress.Utils.PointFloat(0F, 23.99997F);
            this.site.Multiline = true;
            this.site.Name = "site";
            this.site.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 20, 0, 0, 254F);
            this.site.SizeF = new SizeF(501.9997F, 24.22197F);
            this.site.StylePriority.UseFont = false;
            this.site.StylePriority.UsePadding = false;
            this.site.StylePriority.UseTextAlignment = false;
            this.site.Text = "www.sefaz.com.br";
            this.site.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopCenter;
            // 
            // xrLabel12
            // 
            this.xrLabel12.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "chave")});
            this.xrLabel12.Dpi = 254F;
            this.xrLabel12.Font = new Font("Arial", 6.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.xrLabel12.LocationFloat = new DevExpress.Utils.PointFloat(0F, 48.22194F);
            this.xrLabel12.Name = "xrLabel12";
            this.xrLabel12.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 20, 0, 0, 254F);
            this.xrLabel12.SizeF = new SizeF(502.0005F, 30F);
            this.xrLabel12.StylePriority.UseFont = false;
            this.xrLabel12.StylePriority.UsePadding = false;
            this.xrLabel12.StylePriority.UseTextAlignment = false;
            this.xrLabel12.Text = "xrLabel12";
            this.xrLabel12.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopCenter;
            // 
            // DetailReport3
            // 
            this.DetailReport3.Bands.AddRange(new Band[] {
            this.consumidorEQrcodeNormal});
            this.DetailReport3.Dpi = 254F;
            this.DetailReport3.Level = 6;
            this.DetailReport3.Name = "DetailReport3";
            // 
            // consumidorEQrcodeNormal
            // 
            this.consumidorEQrcodeNormal.Controls.AddRange(new XRControl[] {
            this.lblSenha,
            this.lblMensagemRodape,
            this.lblmensagemSefaz,
            this.infCpl,
            this.xrRichText11,
            this.xrLabel13,
            this.lblTributos,
            this.xrRichText9,
            this.consumidor,
            this.qrCode,
            this.viaEstabelecimento,
            this.msgContingencia,
            this.msgHomologacao,
            this.endDest,
            this.viaConsumidor,
            this.protocoloAutorizacao});
            this.consumidorEQrcodeNormal.Dpi = 254F;
            this.consumidorEQrcodeNormal.HeightF = 614.1716F;
            this.consumidorEQrcodeNormal.Name = "consumidorEQrcodeNormal";
            // 
            // lblSenha
            // 
            this.lblSenha.BorderDashStyle = DevExpress.XtraPrinting.BorderDashStyle.Dash;
            this.lblSenha.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.lblSenha.Dpi = 254F;
            this.lblSenha.Font = new Font("Arial", 14F, FontStyle.Bold);
            this.lblSenha.LocationFloat = new DevExpress.Utils.PointFloat(0F, 560.813F);
            this.lblSenha.Name = "lblSenha";
            this.lblSenha.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.lblSenha.SizeF = new SizeF(502.9995F, 5.291656F);
            this.lblSenha.StylePriority.UseBorderDashStyle = false;
            this.lblSenha.StylePriority.UseBorders = false;
            this.lblSenha.StylePriority.UseFont = false;
            this.lblSenha.StylePriority.UsePadding = false;
            this.lblSenha.StylePriority.UseTextAlignment = false;
            this.lblSenha.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopCenter;
            // 
            // lblMensagemRodape
            // 
            this.lblMensagemRodape.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.lblMensagemRodape.Dpi = 254F;
            this.lblMensagemRodape.Font = new Font("Arial", 6.75F);
            this.lblMensagemRodape.LocationFloat = new DevExpress.Utils.PointFloat(0F, 571.1046F);
            this.lblMensagemRodape.Multiline = true;
            this.lblMensagemRodape.Name = "lblMensagemRodape";
            this.lblMensagemRodape.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.lblMensagemRodape.SizeF = new SizeF(502.9995F, 31.4108F);
            this.lblMensagemRodape.StylePriority.UseBorders = false;
            this.lblMensagemRodape.StylePriority.UseFont = false;
            this.lblMensagemRodape.StylePriority.UseTextAlignment = false;
            this.lblMensagemRodape.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopCenter;
            // 
            // lblmensagemSefaz
            // 
            this.lblmensagemSefaz.CanShrink = true;
            this.lblmensagemSefaz.Dpi = 254F;
            this.lblmensagemSefaz.Font = new Font("Arial", 7F);
            this.lblmensagemSefaz.LocationFloat = new DevExpress.Utils.PointFloat(0.0001640121F, 43.00005F);
            this.lblmensagemSefaz.Multiline = true;
            this.lblmensagemSefaz.Name = "lblmensagemSefaz";
            this.lblmensagemSefaz.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 20, 0, 0, 254F);
            this.lblmensagemSefaz.SizeF = new SizeF(502.0005F, 5F);
            this.lblmensagemSefaz.StylePriority.UseFont = false;
            this.lblmensagemSefaz.StylePriority.UsePadding = false;
            this.lblmensagemSefaz.StylePriority.UseTextAlignment = false;
            this.lblmensagemSefaz.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopCenter;
            // 
            // infCpl
            // 
            this.infCpl.BorderDashStyle = DevExpress.XtraPrinting.BorderDashStyle.Dash;
            this.infCpl.Borders = DevExpress.XtraPrinting.BorderSide.Top;
            this.infCpl.Dpi = 254F;
            this.infCpl.Font = new Font("Arial", 7F);
            this.infCpl.LocationFloat = new DevExpress.Utils.PointFloat(0.0001630416F, 523.813F);
            this.infCpl.Name = "infCpl";
            this.infCpl.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 21, 0, 0, 254F);
            this.infCpl.SizeF = new SizeF(502F, 32F);
            this.infCpl.StylePriority.UseBorderDashStyle = false;
            this.infCpl.StylePriority.UseBorders = false;
            this.infCpl.StylePriority.UseFont = false;
            this.infCpl.StylePriority.UsePadding = false;
            this.infCpl.Text = "infCpl";
            // 
            // xrRichText11
            // 
            this.xrRichText11.Dpi = 254F;
            this.xrRichText11.Font = new Font("Arial", 7F);
            this.xrRichText11.LocationFloat = new DevExpress.Utils.PointFloat(0.0001640121F, 28.00005F);
            this.xrRichText11.Name = "xrRichText11";
            this.xrRichText11.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 21, 0, 0, 254F);
            this.xrRichText11.SerializableRtfString = resources.GetString("xrRichText11.SerializableRtfString");
            this.xrRichText11.SizeF = new SizeF(502.0003F, 5F);
            this.xrRichText11.StylePriority.UseFont = false;
            this.xrRichText11.StylePriority.UsePadding = false;
            // 
            // xrLabel13
            // 
            this.xrLabel13.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "cpfCnpjEst")});
            this.xrLabel13.Dpi = 254F;
            this.xrLabel13.Font = new Font("Arial", 7F);
            this.xrLabel13.LocationFloat = new DevExpress.Utils.PointFloat(0F, 33.00005F);
            this.xrLabel13.Name = "xrLabel13";
            this.xrLabel13.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 20, 0, 0, 254F);
            this.xrLabel13.SizeF = new SizeF(502.0005F, 5F);
            this.xrLabel13.StylePriority.UseFont = false;
            this.xrLabel13.StylePriority.UsePadding = false;
            this.xrLabel13.Text = "xrLabel13";
            // 
            // lblTributos
            // 
            this.lblTributos.BorderDashStyle = DevExpress.XtraPrinting.BorderDashStyle.Dash;
            this.lblTributos.Borders = DevExpress.XtraPrinting.BorderSide.Top;
            this.lblTributos.Dpi = 254F;
            this.lblTributos.Font = new Font("Arial", 7F);
            this.lblTributos.LocationFloat = new DevExpress.Utils.PointFloat(0F, 495.9041F);
            this.lblTributos.Name = "lblTributos";
            this.lblTributos.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 20, 0, 0, 254F);
            this.lblTributos.SerializableRtfString = resources.GetString("lblTributos.SerializableRtfString");
            this.lblTributos.SizeF = new SizeF(502.0005F, 27.909F);
            this.lblTributos.StylePriority.UseBorderDashStyle = false;
            this.lblTributos.StylePriority.UseBorders = false;
            this.lblTributos.StylePriority.UseFont = false;
            this.lblTributos.StylePriority.UsePadding = false;
            // 
            // xrRichText9
            // 
            this.xrRichText9.BorderDashStyle = DevExpress.XtraPrinting.BorderDashStyle.Dash;
            this.xrRichText9.Borders = DevExpress.XtraPrinting.BorderSide.Top;
            this.xrRichText9.Dpi = 254F;
            this.xrRichText9.Font = new Font("Arial", 7F, FontStyle.Bold);
            this.xrRichText9.LocationFloat = new DevExpress.Utils.PointFloat(7.169544E-05F, 48.00005F);
            this.xrRichText9.Name = "xrRichText9";
            this.xrRichText9.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 20, 0, 0, 254F);
            this.xrRichText9.SerializableRtfString = resources.GetString("xrRichText9.SerializableRtfString");
            this.xrRichText9.SizeF = new SizeF(502.0004F, 32F);
            this.xrRichText9.StylePriority.UseBorderDashStyle = false;
            this.xrRichText9.StylePriority.UseBorders = false;
            this.xrRichText9.StylePriority.UseFont = false;
            this.xrRichText9.StylePriority.UsePadding = false;
            // 
            // consumidor
            // 
            this.consumidor.BorderDashStyle = DevExpress.XtraPrinting.BorderDashStyle.Dash;
            this.consumidor.Borders = DevExpress.XtraPrinting.BorderSide.Top;
            this.consumidor.Dpi = 254F;
            this.consumidor.Font = new Font("Arial", 6.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.consumidor.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            this.consumidor.Name = "consumidor";
            this.consumidor.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 20, 0, 0, 254F);
            this.consumidor.SizeF = new SizeF(502.0005F, 28F);
            this.consumidor.StylePriority.UseBorderDashStyle = false;
            this.consumidor.StylePriority.UseBorders = false;
            this.consumidor.StylePriority.UseFont = false;
            this.consumidor.StylePriority.UsePadding = false;
            this.consumidor.StylePriority.UseTextAlignment = false;
            this.consumidor.Text = "CONSUMIDOR";
            this.consumidor.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopCenter;
            // 
            // qrCode
            // 
            this.qrCode.AutoModule = true;
            this.qrCode.Dpi = 254F;
            this.qrCode.LocationFloat = new DevExpress.Utils.PointFloat(93.4472F, 175.9041F);
            this.qrCode.Module = 5.08F;
            this.qrCode.Name = "qrCode";
            this.qrCode.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 254F);
            this.qrCode.ShowText = false;
            this.qrCode.SizeF = new SizeF(320F, 320F);
            this.qrCode.StylePriority.UsePadding = false;
            this.qrCode.StylePriority.UseTextAlignment = false;
            qrCodeGenerator1.CompactionMode = QRCodeCompactionMode.Byte;
            qrCodeGenerator1.ErrorCorrectionLevel = QRCodeErrorCorrectionLevel.L;
            qrCodeGenerator1.Version = QRCodeVersion.Version14;
            this.qrCode.Symbology = qrCodeGenerator1;
            this.qrCode.Text = resources.GetString("qrCode.Text");
            this.qrCode.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // viaEstabelecimento
            // 
            this.viaEstabelecimento.Dpi = 254F;
            this.viaEstabelecimento.Font = new Font("Arial", 7F);
            this.viaEstabelecimento.LocationFloat = new DevExpress.Utils.PointFloat(0F, 80.00005F);
            this.viaEstabelecimento.Name = "viaEstabelecimento";
            this.viaEstabelecimento.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 20, 0, 0, 254F);
            this.viaEstabelecimento.SerializableRtfString = resources.GetString("viaEstabelecimento.SerializableRtfString");
            this.viaEstabelecimento.SizeF = new SizeF(502.0005F, 32F);
            this.viaEstabelecimento.StylePriority.UseFont = false;
            this.viaEstabelecimento.StylePriority.UsePadding = false;
            // 
            // msgContingencia
            // 
            this.msgContingencia.BackColor = Color.Gainsboro;
            this.msgContingencia.Dpi = 254F;
            this.msgContingencia.Font = new Font("Arial", 7F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.msgContingencia.LocationFloat = new DevExpress.Utils.PointFloat(0F, 112F);
            this.msgContingencia.Multiline = true;
            this.msgContingencia.Name = "msgContingencia";
            this.msgContingencia.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 20, 0, 0, 254F);
            this.msgContingencia.SizeF = new SizeF(502F, 58F);
            this.msgContingencia.StylePriority.UseBackColor = false;
            this.msgContingencia.StylePriority.UseFont = false;
            this.msgContingencia.StylePriority.UsePadding = false;
            this.msgContingencia.StylePriority.UseTextAlignment = false;
            this.msgContingencia.Text = "EMITIDA EM CONTINGÊNCIA\r\nPendente de autorização";
            this.msgContingencia.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // msgHomologacao
            // 
            this.msgHomologacao.Dpi = 254F;
            this.msgHomologacao.Font = new Font("Arial", 7F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.msgHomologacao.LocationFloat = new DevExpress.Utils.PointFloat(0F, 112.9041F);
            this.msgHomologacao.Multiline = true;
            this.msgHomologacao.Name = "msgHomologacao";
            this.msgHomologacao.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.msgHomologacao.SizeF = new SizeF(502F, 58F);
            this.msgHomologacao.StylePriority.UseFont = false;
            this.msgHomologacao.StylePriority.UseTextAlignment = false;
            this.msgHomologacao.Text = "EMITIDA EM AMBIENTE DE HOMOLOGAÇÃO - SEM VALOR FISCAL";
            this.msgHomologacao.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopCenter;
            // 
            // endDest
            // 
            this.endDest.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "enderecoConsumidor")});
            this.endDest.Dpi = 254F;
            this.endDest.Font = new Font("Arial", 7F);
            this.endDest.LocationFloat = new DevExpress.Utils.PointFloat(0F, 38.00005F);
            this.endDest.Name = "endDest";
            this.endDest.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 20, 0, 0, 254F);
            this.endDest.SizeF = new SizeF(502.0005F, 5F);
            this.endDest.StylePriority.UseFont = false;
            this.endDest.StylePriority.UsePadding = false;
            this.endDest.StylePriority.UseTextAlignment = false;
            this.endDest.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopCenter;
            // 
            // viaConsumidor
            // 
            this.viaConsumidor.Dpi = 254F;
            this.viaConsumidor.Font = new Font("Arial", 7F);
            this.viaConsumidor.LocationFloat = new DevExpress.Utils.PointFloat(7.169544E-05F, 80.90405F);
            this.viaConsumidor.Name = "viaConsumidor";
            this.viaConsumidor.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 20, 0, 0, 254F);
            this.viaConsumidor.SerializableRtfString = resources.GetString("viaConsumidor.SerializableRtfString");
            this.viaConsumidor.SizeF = new SizeF(502.0004F, 32F);
            this.viaConsumidor.StylePriority.UseFont = false;
            this.viaConsumidor.StylePriority.UsePadding = false;
            // 
            // protocoloAutorizacao
            // 
            this.protocoloAutorizacao.BorderDashStyle = DevExpress.XtraPrinting.BorderDashStyle.Dash;
            this.protocoloAutorizacao.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.protocoloAutorizacao.Dpi = 254F;
            this.protocoloAutorizacao.Font = new Font("Arial", 7F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.protocoloAutorizacao.LocationFloat = new DevExpress.Utils.PointFloat(0F, 112.904F);
            this.protocoloAutorizacao.Name = "protocoloAutorizacao";
            this.protocoloAutorizacao.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 20, 0, 0, 254F);
            this.protocoloAutorizacao.SerializableRtfString = resources.GetString("protocoloAutorizacao.SerializableRtfString");
            this.protocoloAutorizacao.SizeF = new SizeF(502F, 63.00002F);
            this.protocoloAutorizacao.StylePriority.UseBorderDashStyle = false;
            this.protocoloAutorizacao.StylePriority.UseBorders = false;
            this.protocoloAutorizacao.StylePriority.UseFont = false;
            this.protocoloAutorizacao.StylePriority.UsePadding = false;
            // 
            // detailValorEntrega
            // 
            this.detailValorEntrega.Controls.AddRange(new XRControl[] {
            this.xrLabel41,
            this.xrLabel40});
            this.detailValorEntrega.Dpi = 254F;
            this.detailValorEntrega.HeightF = 32F;
            this.detailValorEntrega.Name = "detailValorEntrega";
            // 
            // xrLabel41
            // 
            this.xrLabel41.BorderDashStyle = DevExpress.XtraPrinting.BorderDashStyle.Dash;
            this.xrLabel41.Borders = DevExpress.XtraPrinting.BorderSide.Top;
            this.xrLabel41.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "NFe.InfNFe.Total.ICMSTot.vFrete", "{0:n2}")});
            this.xrLabel41.Dpi = 254F;
            this.xrLabel41.Font = new Font("Arial", 8F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.xrLabel41.LocationFloat = new DevExpress.Utils.PointFloat(355.3762F, 0F);
            this.xrLabel41.Name = "xrLabel41";
            this.xrLabel41.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 20, 0, 0, 254F);
            this.xrLabel41.SizeF = new SizeF(146.6236F, 32F);
            this.xrLabel41.StylePriority.UseBorderDashStyle = false;
            this.xrLabel41.StylePriority.UseBorders = false;
            this.xrLabel41.StylePriority.UseFont = false;
            this.xrLabel41.StylePriority.UsePadding = false;
            this.xrLabel41.StylePriority.UseTextAlignment = false;
            this.xrLabel41.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            // 
            // xrLabel40
            // 
            this.xrLabel40.BorderDashStyle = DevExpress.XtraPrinting.BorderDashStyle.Dash;
            this.xrLabel40.Borders = DevExpress.XtraPrinting.BorderSide.Top;
            this.xrLabel40.Dpi = 254F;
            this.xrLabel40.Font = new Font("Arial", 8F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.xrLabel40.LocationFloat = new DevExpress.Utils.PointFloat(0.0001614888F, 0F);
            this.xrLabel40.Name = "xrLabel40";
            this.xrLabel40.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 0, 0, 0, 254F);
            this.xrLabel40.SizeF = new SizeF(355.376F, 32F);
            this.xrLabel40.StylePriority.UseBorderDashStyle = false;
            this.xrLabel40.StylePriority.UseBorders = false;
            this.xrLabel40.StylePriority.UseFont = false;
            this.xrLabel40.StylePriority.UsePadding = false;
            this.xrLabel40.Text = "Valor entrega R$";
            // 
            // DetailReport5
            // 
            this.DetailReport5.Bands.AddRange(new Band[] {
            this.detailValorEntrega});
            this.DetailReport5.Dpi = 254F;
            this.DetailReport5.Level = 2;
            this.DetailReport5.Name = "DetailReport5";
            // 
            // valorTotal
            // 
            this.valorTotal.Expression = "[NFe.InfNFe.Total.ICMSTot.vNF] + [NFe.InfNFe.Total.ICMSTot.vFrete]";
            this.valorTotal.Name = "valorTotal";
            // 
            // encerrante
            // 
            this.encerrante.DataMember = "NFe.InfNFe.Det";
            this.encerrante.Expression = resources.GetString("encerrante.Expression");
            this.encerrante.Name = "encerrante";
            // 
            // DetalheDaVendaResumido
            // 
            this.DetalheDaVendaResumido.Bands.AddRange(new Band[] {
            this.bandaItensResumido,
            this.GroupHeader1});
            this.DetalheDaVendaResumido.DataMember = "NFe.InfNFe.Det";
            this.DetalheDaVendaResumido.DataSource = this.bindingSource;
            this.DetalheDaVendaResumido.Dpi = 254F;
            this.DetalheDaVendaResumido.Level = 1;
            this.DetalheDaVendaResumido.Name = "DetalheDaVendaResumido";
            this.DetalheDaVendaResumido.Visible = false;
            // 
            // bandaItensResumido
            // 
            this.bandaItensResumido.Controls.AddRange(new XRControl[] {
            this.xrLabel38,
            this.xrLabel26,
            this.xrLabel30,
            this.xrLabel31,
            this.xrLabel32,
            this.xrLabel33,
            this.xrLabel34,
            this.lblAcrescimoItemResumido,
            this.lblDescontoItemResumido});
            this.bandaItensResumido.Dpi = 254F;
            this.bandaItensResumido.HeightF = 55.29167F;
            this.bandaItensResumido.Name = "bandaItensResumido";
            this.bandaItensResumido.SubBands.AddRange(new SubBand[] {
            this.bandaValorLiquidoResumido,
            this.bandaEncerranteResumido});
            // 
            // xrLabel38
            // 
            this.xrLabel38.CanShrink = true;
            this.xrLabel38.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "NFe.InfNFe.Det.infAdProd")});
            this.xrLabel38.Dpi = 254F;
            this.xrLabel38.Font = new Font("Arial", 6.75F);
            this.xrLabel38.LocationFloat = new DevExpress.Utils.PointFloat(0.999784F, 50.00001F);
            this.xrLabel38.Name = "xrLabel38";
            this.xrLabel38.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel38.SizeF = new SizeF(499.9999F, 5.291664F);
            this.xrLabel38.StylePriority.UseFont = false;
            this.xrLabel38.Text = "xrLabel38";
            // 
            // xrLabel26
            // 
            this.xrLabel26.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "NFe.InfNFe.Det.Prod.cProd")});
            this.xrLabel26.Dpi = 254F;
            this.xrLabel26.Font = new Font("Arial", 6.75F);
            this.xrLabel26.LocationFloat = new DevExpress.Utils.PointFloat(0F, 3.051758E-05F);
            this.xrLabel26.Name = "xrLabel26";
            this.xrLabel26.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel26.SizeF = new SizeF(122.8125F, 25F);
            this.xrLabel26.StylePriority.UseFont = false;
            this.xrLabel26.StylePriority.UseTextAlignment = false;
            this.xrLabel26.Text = "xrLabel15";
            this.xrLabel26.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // xrLabel30
            // 
            this.xrLabel30.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "NFe.InfNFe.Det.Prod.xProd")});
            this.xrLabel30.Dpi = 254F;
            this.xrLabel30.Font = new Font("Arial", 6.75F);
            this.xrLabel30.LocationFloat = new DevExpress.Utils.PointFloat(122.8123F, 3.051758E-05F);
            this.xrLabel30.Name = "xrLabel30";
            this.xrLabel30.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 16, 0, 0, 254F);
            this.xrLabel30.SizeF = new SizeF(379.1874F, 25F);
            this.xrLabel30.StylePriority.UseFont = false;
            this.xrLabel30.StylePriority.UsePadding = false;
            this.xrLabel30.StylePriority.UseTextAlignment = false;
            this.xrLabel30.Text = "xrLabel16";
            this.xrLabel30.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            this.xrLabel30.WordWrap = false;
            // 
            // xrLabel31
            // 
            this.xrLabel31.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "NFe.InfNFe.Det.Prod.qCom", "{0:#0.000#}")});
            this.xrLabel31.Dpi = 254F;
            this.xrLabel31.Font = new Font("Arial", 6.75F);
            this.xrLabel31.LocationFloat = new DevExpress.Utils.PointFloat(0F, 25.00003F);
            this.xrLabel31.Name = "xrLabel31";
            this.xrLabel31.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel31.SizeF = new SizeF(100.4472F, 25F);
            this.xrLabel31.StylePriority.UseFont = false;
            this.xrLabel31.StylePriority.UseTextAlignment = false;
            this.xrLabel31.Text = "xrLabel17";
            this.xrLabel31.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // xrLabel32
            // 
            this.xrLabel32.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "NFe.InfNFe.Det.Prod.uCom")});
            this.xrLabel32.Dpi = 254F;
            this.xrLabel32.Font = new Font("Arial", 6.75F);
            this.xrLabel32.LocationFloat = new DevExpress.Utils.PointFloat(100.4472F, 25.00003F);
            this.xrLabel32.Name = "xrLabel32";
            this.xrLabel32.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel32.SizeF = new SizeF(75.45058F, 25F);
            this.xrLabel32.StylePriority.UseFont = false;
            this.xrLabel32.Text = "28";
            // 
            // xrLabel33
            // 
            this.xrLabel33.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "NFe.InfNFe.Det.Prod.vUnCom", "{0:#0.00#}")});
            this.xrLabel33.Dpi = 254F;
            this.xrLabel33.Font = new Font("Arial", 6.75F);
            this.xrLabel33.LocationFloat = new DevExpress.Utils.PointFloat(175.8978F, 25.00002F);
            this.xrLabel33.Name = "xrLabel33";
            this.xrLabel33.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel33.SizeF = new SizeF(141.6249F, 25F);
            this.xrLabel33.StylePriority.UseFont = false;
            this.xrLabel33.StylePriority.UseTextAlignment = false;
            this.xrLabel33.Text = "xrLabel19";
            this.xrLabel33.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            // 
            // xrLabel34
            // 
            this.xrLabel34.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "NFe.InfNFe.Det.Prod.vProd", "{0:n2}")});
            this.xrLabel34.Dpi = 254F;
            this.xrLabel34.Font = new Font("Arial", 6.75F);
            this.xrLabel34.LocationFloat = new DevExpress.Utils.PointFloat(355.3762F, 24.99998F);
            this.xrLabel34.Name = "xrLabel34";
            this.xrLabel34.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 21, 0, 0, 254F);
            this.xrLabel34.SizeF = new SizeF(146.6243F, 25F);
            this.xrLabel34.StylePriority.UseFont = false;
            this.xrLabel34.StylePriority.UsePadding = false;
            this.xrLabel34.StylePriority.UseTextAlignment = false;
            this.xrLabel34.Text = "xrLabel20";
            this.xrLabel34.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            // 
            // lblAcrescimoItemResumido
            // 
            this.lblAcrescimoItemResumido.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "NFe.InfNFe.Det.Prod.vOutro", "{0:#0.00#}")});
            this.lblAcrescimoItemResumido.Dpi = 254F;
            this.lblAcrescimoItemResumido.Font = new Font("Arial", 6.75F);
            this.lblAcrescimoItemResumido.LocationFloat = new DevExpress.Utils.PointFloat(341.6113F, 25F);
            this.lblAcrescimoItemResumido.Name = "lblAcrescimoItemResumido";
            this.lblAcrescimoItemResumido.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.lblAcrescimoItemResumido.SizeF = new SizeF(13.76486F, 25F);
            this.lblAcrescimoItemResumido.StylePriority.UseFont = false;
            this.lblAcrescimoItemResumido.StylePriority.UseTextAlignment = false;
            this.lblAcrescimoItemResumido.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            this.lblAcrescimoItemResumido.Visible = false;
            // 
            // lblDescontoItemResumido
            // 
            this.lblDescontoItemResumido.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "NFe.InfNFe.Det.Prod.vDesc", "{0:#0.00#}")});
            this.lblDescontoItemResumido.Dpi = 254F;
            this.lblDescontoItemResumido.Font = new Font("Arial", 6.75F);
            this.lblDescontoItemResumido.LocationFloat = new DevExpress.Utils.PointFloat(317.5227F, 25F);
            this.lblDescontoItemResumido.Name = "lblDescontoItemResumido";
            this.lblDescontoItemResumido.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.lblDescontoItemResumido.SizeF = new SizeF(24.08858F, 25F);
            this.lblDescontoItemResumido.StylePriority.UseFont = false;
            this.lblDescontoItemResumido.StylePriority.UseTextAlignment = false;
            this.lblDescontoItemResumido.Text = "lblDescontoItem";
            this.lblDescontoItemResumido.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            this.lblDescontoItemResumido.Visible = false;
            // 
            // bandaValorLiquidoResumido
            // 
            this.bandaValorLiquidoResumido.Controls.AddRange(new XRControl[] {
            this.xrLabel35,
            this.xrLabel36});
            this.bandaValorLiquidoResumido.Dpi = 254F;
            this.bandaValorLiquidoResumido.HeightF = 25F;
            this.bandaValorLiquidoResumido.Name = "bandaValorLiquidoResumido";
            this.bandaValorLiquidoResumido.BeforePrint += new PrintEventHandler(this.bandaValorLiquidoResumido_BeforePrint);
            // 
            // xrLabel35
            // 
            this.xrLabel35.Dpi = 254F;
            this.xrLabel35.Font = new Font("Arial", 6.75F);
            this.xrLabel35.LocationFloat = new DevExpress.Utils.PointFloat(194.3797F, 0F);
            this.xrLabel35.Name = "xrLabel35";
            this.xrLabel35.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel35.SizeF = new SizeF(160F, 25F);
            this.xrLabel35.StylePriority.UseFont = false;
            this.xrLabel35.StylePriority.UseTextAlignment = false;
            this.xrLabel35.Text = "Valor Líquido:";
            this.xrLabel35.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // xrLabel36
            // 
            this.xrLabel36.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "NFe.InfNFe.Det.vLiquido", "{0:n2}")});
            this.xrLabel36.Dpi = 254F;
            this.xrLabel36.Font = new Font("Arial", 6.75F);
            this.xrLabel36.LocationFloat = new DevExpress.Utils.PointFloat(354.3798F, 0F);
            this.xrLabel36.Name = "xrLabel36";
            this.xrLabel36.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 20, 0, 0, 254F);
            this.xrLabel36.SizeF = new SizeF(146.62F, 25F);
            this.xrLabel36.StylePriority.UseFont = false;
            this.xrLabel36.StylePriority.UsePadding = false;
            this.xrLabel36.StylePriority.UseTextAlignment = false;
            this.xrLabel36.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            // 
            // bandaEncerranteResumido
            // 
            this.bandaEncerranteResumido.Controls.AddRange(new XRControl[] {
            this.xrLabel37});
            this.bandaEncerranteResumido.Dpi = 254F;
            this.bandaEncerranteResumido.HeightF = 5.08814F;
            this.bandaEncerranteResumido.Name = "bandaEncerranteResumido";
            this.bandaEncerranteResumido.BeforePrint += new PrintEventHandler(this.bandaEncerranteResumido_BeforePrint);
            // 
            // xrLabel37
            // 
            this.xrLabel37.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "NFe.InfNFe.Det.encerrante")});
            this.xrLabel37.Dpi = 254F;
            this.xrLabel37.Font = new Font("Arial", 6.75F);
            this.xrLabel37.LocationFloat = new DevExpress.Utils.PointFloat(1.000001F, 0F);
            this.xrLabel37.Name = "xrLabel37";
            this.xrLabel37.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 20, 0, 0, 254F);
            this.xrLabel37.SizeF = new SizeF(501.9995F, 5.08814F);
            this.xrLabel37.StylePriority.UseFont = false;
            this.xrLabel37.StylePriority.UsePadding = false;
            // 
            // GroupHeader1
            // 
            this.GroupHeader1.Controls.AddRange(new XRControl[] {
            this.xrLabel4,
            this.xrLabel7,
            this.xrLabel8,
            this.xrLabel9,
            this.xrLabel11,
            this.xrLabel14});
            this.GroupHeader1.Dpi = 254F;
            this.GroupHeader1.HeightF = 56.00001F;
            this.GroupHeader1.Name = "GroupHeader1";
            // 
            // xrLabel4
            // 
            this.xrLabel4.BorderDashStyle = DevExpress.XtraPrinting.BorderDashStyle.Dash;
            this.xrLabel4.Borders = DevExpress.XtraPrinting.BorderSide.Top;
            this.xrLabel4.Dpi = 254F;
            this.xrLabel4.Font = new Font("Arial", 6.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.xrLabel4.LocationFloat = new DevExpress.Utils.PointFloat(0.004302979F, 0F);
            this.xrLabel4.Name = "xrLabel4";
            this.xrLabel4.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 0, 0, 0, 254F);
            this.xrLabel4.SizeF = new SizeF(122.8125F, 28F);
            this.xrLabel4.StylePriority.UseBorderDashStyle = false;
            this.xrLabel4.StylePriority.UseBorders = false;
            this.xrLabel4.StylePriority.UseFont = false;
            this.xrLabel4.StylePriority.UsePadding = false;
            this.xrLabel4.StylePriority.UseTextAlignment = false;
            this.xrLabel4.Text = "CÓDIGO";
            this.xrLabel4.TextAlignment = DevExpress.XtraPrinting.TextAlignment.BottomLeft;
            // 
            // xrLabel7
            // 
            this.xrLabel7.BorderDashStyle = DevExpress.XtraPrinting.BorderDashStyle.Dash;
            this.xrLabel7.Borders = DevExpress.XtraPrinting.BorderSide.Top;
            this.xrLabel7.Dpi = 254F;
            this.xrLabel7.Font = new Font("Arial", 6.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.xrLabel7.LocationFloat = new DevExpress.Utils.PointFloat(122.8168F, 0F);
            this.xrLabel7.Name = "xrLabel7";
            this.xrLabel7.Padding = new DevExpress.XtraPrinting.PaddingInfo(16, 16, 0, 0, 254F);
            this.xrLabel7.SizeF = new SizeF(379.1873F, 28F);
            this.xrLabel7.StylePriority.UseBorderDashStyle = false;
            this.xrLabel7.StylePriority.UseBorders = false;
            this.xrLabel7.StylePriority.UseFont = false;
            this.xrLabel7.StylePriority.UsePadding = false;
            this.xrLabel7.StylePriority.UseTextAlignment = false;
            this.xrLabel7.Text = "DESCRIÇÃO";
            this.xrLabel7.TextAlignment = DevExpress.XtraPrinting.TextAlignment.BottomLeft;
            // 
            // xrLabel8
            // 
            this.xrLabel8.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.xrLabel8.Dpi = 254F;
            this.xrLabel8.Font = new Font("Arial", 6.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.xrLabel8.LocationFloat = new DevExpress.Utils.PointFloat(0.004302979F, 28F);
            this.xrLabel8.Name = "xrLabel8";
            this.xrLabel8.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel8.SizeF = new SizeF(100.4472F, 28F);
            this.xrLabel8.StylePriority.UseBorders = false;
            this.xrLabel8.StylePriority.UseFont = false;
            this.xrLabel8.StylePriority.UsePadding = false;
            this.xrLabel8.StylePriority.UseTextAlignment = false;
            this.xrLabel8.Text = "QTD";
            this.xrLabel8.TextAlignment = DevExpress.XtraPrinting.TextAlignment.BottomLeft;
            // 
            // xrLabel9
            // 
            this.xrLabel9.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.xrLabel9.Dpi = 254F;
            this.xrLabel9.Font = new Font("Arial", 6.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.xrLabel9.LocationFloat = new DevExpress.Utils.PointFloat(100.4515F, 28F);
            this.xrLabel9.Name = "xrLabel9";
            this.xrLabel9.Padding = new DevExpress.XtraPrinting.PaddingInfo(16, 5, 0, 0, 254F);
            this.xrLabel9.SizeF = new SizeF(75.45062F, 28F);
            this.xrLabel9.StylePriority.UseBorders = false;
            this.xrLabel9.StylePriority.UseFont = false;
            this.xrLabel9.StylePriority.UsePadding = false;
            this.xrLabel9.StylePriority.UseTextAlignment = false;
            this.xrLabel9.Text = "UND";
            this.xrLabel9.TextAlignment = DevExpress.XtraPrinting.TextAlignment.BottomLeft;
            // 
            // xrLabel11
            // 
            this.xrLabel11.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.xrLabel11.Dpi = 254F;
            this.xrLabel11.Font = new Font("Arial", 6.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.xrLabel11.LocationFloat = new DevExpress.Utils.PointFloat(175.9021F, 28.00001F);
            this.xrLabel11.Name = "xrLabel11";
            this.xrLabel11.Padding = new DevExpress.XtraPrinting.PaddingInfo(16, 5, 0, 0, 254F);
            this.xrLabel11.SizeF = new SizeF(141.625F, 28F);
            this.xrLabel11.StylePriority.UseBorders = false;
            this.xrLabel11.StylePriority.UseFont = false;
            this.xrLabel11.StylePriority.UsePadding = false;
            this.xrLabel11.StylePriority.UseTextAlignment = false;
            this.xrLabel11.Text = "UNITÁRIO";
            this.xrLabel11.TextAlignment = DevExpress.XtraPrinting.TextAlignment.BottomRight;
            // 
            // xrLabel14
            // 
            this.xrLabel14.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.xrLabel14.Dpi = 254F;
            this.xrLabel14.Font = new Font("Arial", 6.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.xrLabel14.LocationFloat = new DevExpress.Utils.PointFloat(355.3805F, 28F);
            this.xrLabel14.Name = "xrLabel14";
            this.xrLabel14.Padding = new DevExpress.XtraPrinting.PaddingInfo(16, 20, 0, 0, 254F);
            this.xrLabel14.SizeF = new SizeF(146.6243F, 28F);
            this.xrLabel14.StylePriority.UseBorders = false;
            this.xrLabel14.StylePriority.UseFont = false;
            this.xrLabel14.StylePriority.UsePadding = false;
            this.xrLabel14.StylePriority.UseTextAlignment = false;
            this.xrLabel14.Text = "TOTAL";
            this.xrLabel14.TextAlignment = DevExpress.XtraPrinting.TextAlignment.BottomRight;
            // 
            // RelatorioDanfeNfce56Mm57Mm58Mm
            // 
            this.Bands.AddRange(new Band[] {
            this.Detail,
            this.TopMargin,
            this.BottomMargin,
            this.DetalheDaVenda,
            this.bandCabecalho,
            this.DetailReport1,
            this.DetailReport2,
            this.DetailReport,
            this.DetailReport3,
            this.DetailReport5,
            this.DetalheDaVendaResumido});
            this.CalculatedFields.AddRange(new CalculatedField[] {
            this.nItens,
            this.cpfCnpjEst,
            this.chave,
            this.vLiquido,
            this.enderecoConsumidor,
            this.valorTotal,
            this.encerrante});
            this.DataSource = this.bindingSource;
            this.Dpi = 254F;
            this.Margins = new System.Drawing.Printing.Margins(7, 0, 0, 4);
            this.PageHeight = 2969;
            this.PageWidth = 570;
            this.PaperKind = System.Drawing.Printing.PaperKind.Custom;
            this.ReportUnit = ReportUnit.TenthsOfAMillimeter;
            this.Version = "15.2";
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.xrRichText7)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.xrRichText13)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.xrRichText1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.xrRichText2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.xrRichText3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.xrRichText10)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.xrRichText5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.xrRichText11)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblTributos)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.xrRichText9)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.viaEstabelecimento)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.viaConsumidor)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.protocoloAutorizacao)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
        }

        #endregion

        /// <summary>
        /// Owns the binding source so that Dispose releases it together with the report.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private DetailBand Detail;
        private TopMarginBand TopMargin;
        private BottomMarginBand BottomMargin;
        private System.Windows.Forms.BindingSource bindingSource;
        private DetailReportBand DetalheDaVenda;
        private DetailBand bandaItens;
        private ReportHeaderBand bandCabecalho;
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
        private XRLabel xrLabel20;
        private XRLabel xrLabel19;
        private XRLabel xrLabel18;
        private XRLabel xrLabel17;
        private XRLabel xrLabel16;
        private XRLabel xrLabel15;
        private GroupHeaderBand cabecalhoItens;
        private XRLabel xrLabel21;
        private CalculatedField chave;
        private XRLabel xrLabel25;
        private XRLabel xrLabel23;
        private XRLabel xrLabel24;
        private XRLabel xrLabel22;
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
        private SubBand bandaValorLiquido;
        private XRLabel xrLabel3;
        private XRLabel lblValorLiquido;
        private CalculatedField vLiquido;
        private CalculatedField enderecoConsumidor;
        private DetailReportBand DetailReport;
        private DetailBand Detail3;
        private XRLabel xrLabel10;
        private XRLabel site;
        private XRLabel xrLabel12;
        private DetailReportBand DetailReport3;
        /// <summary>
        /// Holds the consumer data, QR code, copy text, status notices, tax text, additional info,
        /// password and footer; Processar makes it visible and changes the notice sizes inside it.
        /// </summary>
        private DetailBand consumidorEQrcodeNormal;
        private XRLabel infCpl;
        private XRRichText xrRichText11;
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
        private XRLabel endDest;
        private XRRichText xrRichText7;
        private XRPanel painelEmitente;
        private XRRichText xrRichText1;
        private XRRichText xrRichText2;
        private XRRichText xrRichText3;
        private XRRichText xrRichText10;
        private XRRichText xrRichText5;
        private XRLabel msgContingenciaCabecalho;
        private XRPictureBox logotipoEmitente;
        private XRRichText xrRichText13;
        private DetailBand detailValorEntrega;
        private XRLabel xrLabel41;
        private XRLabel xrLabel40;
        private DetailReportBand DetailReport5;
        private CalculatedField valorTotal;
        private SubBand bandaEncerrante;
        private XRLabel xrLabel42;
        private CalculatedField encerrante;
        private XRLabel xrLabel27;
        /// <summary>
        /// Never visible; it exists so that the BeforePrint handler can read the current item's
        /// discount as text.
        /// </summary>
        private XRLabel lblDescontoItem;
        private XRLabel lblAcrescimoItem;
        private DetailReportBand DetalheDaVendaResumido;
        private DetailBand bandaItensResumido;
        private XRLabel xrLabel26;
        private XRLabel xrLabel30;
        private XRLabel xrLabel31;
        private XRLabel xrLabel32;
        private XRLabel xrLabel33;
        private XRLabel xrLabel34;
        private XRLabel lblAcrescimoItemResumido;
        private XRLabel lblDescontoItemResumido;
        private SubBand bandaValorLiquidoResumido;
        private XRLabel xrLabel35;
        private XRLabel xrLabel36;
        private GroupHeaderBand GroupHeader1;
        private XRLabel xrLabel4;
        private XRLabel xrLabel7;
        private XRLabel xrLabel8;
        private XRLabel xrLabel9;
        private XRLabel xrLabel11;
        private XRLabel xrLabel14;
        private SubBand bandaEncerranteResumido;
        private XRLabel xrLabel37;
        private XRLabel lblmensagemSefaz;
        private XRLabel xrLabel38;
        private XRLabel xrLabel39;
        private XRLabel lblMensagemRodape;
        /// <summary>
        /// Filled only from the "SENHA:" segment of infCpl; otherwise it keeps no text.
        /// </summary>
        private XRLabel lblSenha;
    }
}
