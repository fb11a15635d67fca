/*
 * Builds a narrow roll-paper installment receipt as a DevExpress report: a header with issue date,
 * operator and customer data, a debt-confession text, one line per installment, and a signature
 * footer. Processar reads the record from Parametros and wraps it as a one-item data source. It
 * then applies the configured message, roll-paper flag and left margin, and renders the document.
 * The layout, bindings and calculated fields are all built once in InitializeComponent.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows;
using DevExpress.Utils;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.Reports.Interfaces;
using Otus.Infraestrutura.Models.DadosSistema;

namespace Otus.Modulo.PontoDeVendas.Reports
{
    public class ParcelamentoViaEstabelecimento56Mm57Mm58Mm : XtraReport, IRelatorio
    {
        private readonly bool _rollPaper;
        private readonly int _margemEsquerdaImpressoraNaoFiscal;

        private System.ComponentModel.IContainer components;
        private DetailBand Detail;
        private TopMarginBand TopMargin;
        private BottomMarginBand BottomMargin;
        private System.Windows.Forms.BindingSource bindingSource1;
        private CalculatedField parcela;
        private FormattingRule multa;
        private FormattingRule juro;
        private XRLabel xrLabel13;
        private XRLabel xrLabel12;
        private XRLabel xrLabel2;
        private XRLabel xrLabel23;
        private XRLabel xrLabel22;
        private XRLabel xrLabel20;
        private XRLabel xrLabel21;
        private XRLabel xrLabel18;
        private XRLabel xrLabel14;
        private XRLabel xrLabel26;
        private XRLabel xrLabel25;
        private XRLabel xrLabel24;
        private CalculatedField Total;
        private CalculatedField QuantidadeParcelas;
        private DetailReportBand DetailReport;
        private DetailBand Detail1;
        private XRLabel xrLabel6;
        private XRLabel xrLabel8;
        private XRLabel xrLabel9;
        private XRLabel xrLabel1;
        private XRRichText xrRichText1;
        private XRLabel xrLabel17;
        private XRLabel xrLabel19;
        private XRRichText lblMensagemConfissaoDivida;
        private ReportFooterBand ReportFooter;
        private XRLabel xrLabel27;

        /// <summary>
        /// InitializeComponent sets RollPaper to true and Margins to (7, 0, 0, 71), so these stored
        /// values take effect only when Processar later overwrites them.
        /// </summary>
        public ParcelamentoViaEstabelecimento56Mm57Mm58Mm(bool rollPaper, int margemEsquerdaImpressoraNaoFiscal)
        {
            _rollPaper = rollPaper;
            _margemEsquerdaImpressoraNaoFiscal = margemEsquerdaImpressoraNaoFiscal;
            InitializeComponent();
        }

        public int Id { get; set; }

        public string Descricao { get; set; }

        public IParametros Parametros { get; set; }

        public bool ExibirNoModuloRelatorios
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Parametros must be assigned first; a null Parametros throws inside the try, so the error
        /// is shown in a dialog instead of propagating.
        /// </summary>
        public XtraReport Processar()
        {
            try
            {
                var dadosRelatorio = Parametros.Objeto as IDadosRelatorioCarne40Colunas;

                // The single-item list gives the main Detail band one record, and DetailReport
                // then repeats its row once per element of CarneItens.
                DataSource = new List<IDadosRelatorioCarne40Colunas> { dadosRelatorio };

                PreencherMensagemViaEstabelecimento();

                // These are set before CreateDocument so the rendered pages use them; with
                // ReportUnit in tenths of a millimetre, a margin of 30 means 3 mm.
                RollPaper = _rollPaper;
                Margins.Left = _margemEsquerdaImpressoraNaoFiscal;
                ShowPrintMarginsWarning = false;

                CreateDocument();
            }
            catch (Exception e)
            {
                DialogoFactory.MostrarDialogoConfirma(e.Message, false, System.Windows.HorizontalAlignment.Center);
            }

            // The report is returned even after a caught exception, possibly without a generated
            // document.
            return this;
        }

        /// <summary>
        /// An empty or null configured message keeps the rich text loaded from resources.
        /// </summary>
        private void PreencherMensagemViaEstabelecimento()
        {
            if (!String.IsNullOrEmpty(ConfiguracaoDto.Saida.MensagemViaEstabelecimento.Valor))
            {
                lblMensagemConfissaoDivida.Text = ConfiguracaoDto.Saida.MensagemViaEstabelecimento.Valor;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Total sums ValorParcela and QuantidadeParcelas counts CarneItens, so three items of
        /// 10.00 print "30.00" and "3". The parcela field renders Ordem over the highest Ordem, for
        /// example "2/3".
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(ParcelamentoViaEstabelecimento56Mm57Mm58Mm));
            Detail = new DetailBand();
            lblMensagemConfissaoDivida = new XRRichText();
            xrLabel1 = new XRLabel();
            xrLabel6 = new XRLabel();
            xrLabel8 = new XRLabel();
            xrLabel9 = new XRLabel();
            xrLabel26 = new XRLabel();
            xrLabel25 = new XRLabel();
            xrLabel24 = new XRLabel();
            xrLabel23 = new XRLabel();
            xrLabel22 = new XRLabel();
            xrLabel20 = new XRLabel();
            xrLabel21 = new XRLabel();
            xrLabel18 = new XRLabel();
            xrLabel14 = new XRLabel();
            xrLabel13 = new XRLabel();
            xrLabel12 = new XRLabel();
            xrLabel2 = new XRLabel();
            juro = new FormattingRule();
            multa = new FormattingRule();
            TopMargin = new TopMarginBand();
            BottomMargin = new BottomMarginBand();
            bindingSource1 = new System.Windows.Forms.BindingSource(components);
            parcela = new CalculatedField();
            Total = new CalculatedField();
            QuantidadeParcelas = new CalculatedField();
            DetailReport = new DetailReportBand();
            Detail1 = new DetailBand();
            xrRichText1 = new XRRichText();
            xrLabel17 = new XRLabel();
            xrLabel19 = new XRLabel();
            ReportFooter = new ReportFooterBand();
            xrLabel27 = new XRLabel();
            ((System.ComponentModel.ISupportInitialize)lblMensagemConfissaoDivida).BeginInit();
            ((System.ComponentModel.ISupportInitialize)bindingSource1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)xrRichText1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this).BeginInit();

            // Detail
            Detail.Controls.AddRange(new XRControl[]
            {
                lblMensagemConfissaoDivida, xrLabel1, xrLabel6, xrLabel8, xrLabel9, xrLabel26, xrLabel25, xrLabel24,
                xrLabel23, xrLabel22, xrLabel20, xrLabel21, xrLabel18, xrLabel14, xrLabel13, xrLabel12, xrLabel2
            });
            Detail.Dpi = 254F;
            Detail.Font = new Font("Segoe UI", 9F);
            Detail.HeightF = 717.6886F;
            Detail.Name = "Detail";
            Detail.Padding = new PaddingInfo(0, 0, 0, 0, 254F);
            Detail.StylePriority.UseFont = false;
            Detail.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;

            // lblMensagemConfissaoDivida
            lblMensagemConfissaoDivida.Dpi = 254F;
            lblMensagemConfissaoDivida.Font = new Font("Segoe UI Semibold", 8.25F, System.Drawing.FontStyle.Bold, GraphicsUnit.Point, 0);
            lblMensagemConfissaoDivida.LocationFloat = new PointFloat(0F, 454.4039F);
            lblMensagemConfissaoDivida.Name = "lblMensagemConfissaoDivida";
            lblMensagemConfissaoDivida.Padding = new PaddingInfo(11, 5, 0, 0, 254F);
            lblMensagemConfissaoDivida.SerializableRtfString = resources.GetString("lblMensagemConfissaoDivida.SerializableRtfString");
            lblMensagemConfissaoDivida.SizeF = new SizeF(500F, 5.291656F);
            lblMensagemConfissaoDivida.StylePriority.UseFont = false;
            lblMensagemConfissaoDivida.StylePriority.UsePadding = false;

            // xrLabel1
            xrLabel1.BorderDashStyle = BorderDashStyle.Solid;
            xrLabel1.Borders = BorderSide.None;
            xrLabel1.Dpi = 254F;
            xrLabel1.Font = new Font("Segoe UI", 10F, System.Drawing.FontStyle.Regular, GraphicsUnit.Point, 0);
            xrLabel1.LocationFloat = new PointFloat(0F, 383.8476F);
            xrLabel1.Multiline = true;
            xrLabel1.Name = "xrLabel1";
            xrLabel1.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel1.SizeF = new SizeF(500F, 60.46881F);
            xrLabel1.StylePriority.UseBorderDashStyle = false;
            xrLabel1.StylePriority.UseBorders = false;
            xrLabel1.StylePriority.UseFont = false;
            xrLabel1.StylePriority.UseTextAlignment = false;
            xrLabel1.Text = "CONFISSÃO DE DÍVIDA";
            xrLabel1.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;

            // xrLabel6
            xrLabel6.Borders = BorderSide.Bottom;
            xrLabel6.Dpi = 254F;
            xrLabel6.Font = new Font("Segoe UI Semibold", 8F);
            xrLabel6.LocationFloat = new PointFloat(0F, 673.6886F);
            xrLabel6.Name = "xrLabel6";
            xrLabel6.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel6.SizeF = new SizeF(185.671F, 44F);
            xrLabel6.StylePriority.UseBorders = false;
            xrLabel6.StylePriority.UseFont = false;
            xrLabel6.StylePriority.UseTextAlignment = false;
            xrLabel6.Text = "Documento";
            xrLabel6.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;

            // xrLabel8
            xrLabel8.Borders = BorderSide.Bottom;
            xrLabel8.Dpi = 254F;
            xrLabel8.Font = new Font("Segoe UI Semibold", 8F);
            xrLabel8.LocationFloat = new PointFloat(185.671F, 673.6886F);
            xrLabel8.Name = "xrLabel8";
            xrLabel8.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel8.SizeF = new SizeF(166.16F, 44F);
            xrLabel8.StylePriority.UseBorders = false;
            xrLabel8.StylePriority.UseFont = false;
            xrLabel8.StylePriority.UseTextAlignment = false;
            xrLabel8.Text = "Vencimento";
            xrLabel8.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;

            // xrLabel9
            xrLabel9.Borders = BorderSide.Bottom;
            xrLabel9.Dpi = 254F;
            xrLabel9.Font = new Font("Segoe UI Semibold", 8F);
            xrLabel9.LocationFloat = new PointFloat(351.8333F, 673.6886F);
            xrLabel9.Name = "xrLabel9";
            xrLabel9.Padding = new PaddingInfo(5, 14, 0, 0, 254F);
            xrLabel9.SizeF = new SizeF(148.1667F, 44F);
            xrLabel9.StylePriority.UseBorders = false;
            xrLabel9.StylePriority.UseFont = false;
            xrLabel9.StylePriority.UsePadding = false;
            xrLabel9.StylePriority.UseTextAlignment = false;
            xrLabel9.Text = "Valor";
            xrLabel9.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;

            // xrLabel26
            xrLabel26.Dpi = 254F;
            xrLabel26.Font = new Font("Segoe UI Semibold", 8.25F);
            xrLabel26.LocationFloat = new PointFloat(0F, 470.4039F);
            xrLabel26.Name = "xrLabel26";
            xrLabel26.Padding = new PaddingInfo(10, 5, 0, 0, 254F);
            xrLabel26.SizeF = new SizeF(500F, 196.2847F);
            xrLabel26.StylePriority.UseFont = false;
            xrLabel26.StylePriority.UsePadding = false;
            xrLabel26.StylePriority.UseTextAlignment = false;
            xrLabel26.Text = "Reconheço a dívida representada pelo documento: [NumeroDocumento] no valor de [Total!n2] dividido em [QuantidadeParcelas] parcela(s)";
            xrLabel26.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;

            // xrLabel25
            xrLabel25.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "DocumentoCliente") });
            xrLabel25.Dpi = 254F;
            xrLabel25.Font = new Font("Segoe UI", 8.25F);
            xrLabel25.LocationFloat = new PointFloat(181.3755F, 282.316F);
            xrLabel25.Name = "xrLabel25";
            xrLabel25.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel25.SizeF = new SizeF(318.6245F, 42.00021F);
            xrLabel25.StylePriority.UseFont = false;
            xrLabel25.StylePriority.UseTextAlignment = false;
            xrLabel25.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;

            // xrLabel24
            xrLabel24.Dpi = 254F;
            xrLabel24.Font = new Font("Segoe UI Semibold", 8.25F);
            xrLabel24.LocationFloat = new PointFloat(0F, 282.3159F);
            xrLabel24.Name = "xrLabel24";
            xrLabel24.Padding = new PaddingInfo(10, 5, 0, 0, 254F);
            xrLabel24.SizeF = new SizeF(181.3755F, 42F);
            xrLabel24.StylePriority.UseFont = false;
            xrLabel24.StylePriority.UsePadding = false;
            xrLabel24.StylePriority.UseTextAlignment = false;
            xrLabel24.Text = "CPF/CNPJ:";
            xrLabel24.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;

            // xrLabel23
            xrLabel23.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "EnderecoCliente") });
            xrLabel23.Dpi = 254F;
            xrLabel23.Font = new Font("Segoe UI", 8.25F);
            xrLabel23.LocationFloat = new PointFloat(181.3755F, 324.3163F);
            xrLabel23.Name = "xrLabel23";
            xrLabel23.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel23.SizeF = new SizeF(318.6245F, 41.99991F);
            xrLabel23.StylePriority.UseFont = false;
            xrLabel23.StylePriority.UseTextAlignment = false;
            xrLabel23.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;

            // xrLabel22
            xrLabel22.Dpi = 254F;
            xrLabel22.Font = new Font("Segoe UI Semibold", 8.25F);
            xrLabel22.LocationFloat = new PointFloat(0F, 324.3162F);
            xrLabel22.Name = "xrLabel22";
            xrLabel22.Padding = new PaddingInfo(10, 5, 0, 0, 254F);
            xrLabel22.SizeF = new SizeF(181.3755F, 42F);
            xrLabel22.StylePriority.UseFont = false;
            xrLabel22.StylePriority.UsePadding = false;
            xrLabel22.StylePriority.UseTextAlignment = false;
            xrLabel22.Text = "Endereço:";
            xrLabel22.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;

            // xrLabel20
            xrLabel20.Dpi = 254F;
            xrLabel20.Font = new Font("Segoe UI Semibold", 8.25F);
            xrLabel20.LocationFloat = new PointFloat(0F, 240.3159F);
            xrLabel20.Name = "xrLabel20";
            xrLabel20.Padding = new PaddingInfo(10, 5, 0, 0, 254F);
            xrLabel20.SizeF = new SizeF(181.3755F, 42F);
            xrLabel20.StylePriority.UseFont = false;
            xrLabel20.StylePriority.UsePadding = false;
            xrLabel20.StylePriority.UseTextAlignment = false;
            xrLabel20.Text = "Cliente:";
            xrLabel20.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;

            // xrLabel21
            xrLabel21.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "NomeCliente") });
            xrLabel21.Dpi = 254F;
            xrLabel21.Font = new Font("Segoe UI", 8.25F);
            xrLabel21.LocationFloat = new PointFloat(181.3755F, 240.3159F);
            xrLabel21.Name = "xrLabel21";
            xrLabel21.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel21.SizeF = new SizeF(318.6245F, 42.00009F);
            xrLabel21.StylePriority.UseFont = false;
            xrLabel21.StylePriority.UseTextAlignment = false;
            xrLabel21.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;

            // xrLabel18
            xrLabel18.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Operador") });
            xrLabel18.Dpi = 254F;
            xrLabel18.Font = new Font("Segoe UI", 8.25F);
            xrLabel18.LocationFloat = new PointFloat(181.3755F, 198.3159F);
            xrLabel18.Name = "xrLabel18";
            xrLabel18.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel18.SizeF = new SizeF(318.6245F, 42F);
            xrLabel18.StylePriority.UseFont = false;
            xrLabel18.StylePriority.UseTextAlignment = false;
            xrLabel18.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;

            // xrLabel14
            xrLabel14.Dpi = 254F;
            xrLabel14.Font = new Font("Segoe UI Semibold", 8.25F);
            xrLabel14.LocationFloat = new PointFloat(0F, 198.3159F);
            xrLabel14.Name = "xrLabel14";
            xrLabel14.Padding = new PaddingInfo(10, 5, 0, 0, 254F);
            xrLabel14.SizeF = new SizeF(181.3743F, 42F);
            xrLabel14.StylePriority.UseFont = false;
            xrLabel14.StylePriority.UsePadding = false;
            xrLabel14.StylePriority.UseTextAlignment = false;
            xrLabel14.Text = "Operador:";
            xrLabel14.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;

            // xrLabel13
            xrLabel13.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "DataInicioEmissao", "{0:dd/MM/yyyy}") });
            xrLabel13.Dpi = 254F;
            xrLabel13.Font = new Font("Segoe UI", 8.25F);
            xrLabel13.LocationFloat = new PointFloat(181.3755F, 156.3159F);
            xrLabel13.Name = "xrLabel13";
            xrLabel13.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel13.SizeF = new SizeF(318.6245F, 42F);
            xrLabel13.StylePriority.UseFont = false;
            xrLabel13.StylePriority.UseTextAlignment = false;
            xrLabel13.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;

            // xrLabel12
            xrLabel12.Dpi = 254F;
            xrLabel12.Font = new Font("Segoe UI Semibold", 8.25F);
            xrLabel12.LocationFloat = new PointFloat(0F, 156.3159F);
            xrLabel12.Name = "xrLabel12";
            xrLabel12.Padding = new PaddingInfo(10, 5, 0, 0, 254F);
            xrLabel12.SizeF = new SizeF(181.3754F, 42F);
            xrLabel12.StylePriority.UseFont = false;
            xrLabel12.StylePriority.UsePadding = false;
            xrLabel12.StylePriority.UseTextAlignment = false;
            xrLabel12.Text = "Emissão:";
            xrLabel12.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;

            // xrLabel2
            xrLabel2.BorderDashStyle = BorderDashStyle.Dash;
            xrLabel2.Borders = BorderSide.Top | BorderSide.Bottom;
            xrLabel2.Dpi = 254F;
            xrLabel2.Font = new Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular, GraphicsUnit.Point, 0);
            xrLabel2.LocationFloat = new PointFloat(0F, 0F);
            xrLabel2.Multiline = true;
            xrLabel2.Name = "xrLabel2";
            xrLabel2.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel2.SizeF = new SizeF(500F, 120F);
            xrLabel2.StylePriority.UseBorderDashStyle = false;
            xrLabel2.StylePriority.UseBorders = false;
            xrLabel2.StylePriority.UseFont = false;
            xrLabel2.StylePriority.UseTextAlignment = false;
            xrLabel2.Text = "PARCELAMENTO\r\nVia estabelecimento";
            xrLabel2.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;

            // juro
            juro.Condition = "[Juro] <= 0";
            juro.Formatting.Visible = DefaultBoolean.False;
            juro.Name = "juro";

            // multa
            multa.Condition = "[Multa] <= 0";
            multa.Formatting.Visible = DefaultBoolean.False;
            multa.Name = "multa";

            // TopMargin
            TopMargin.Dpi = 254F;
            TopMargin.HeightF = 0F;
            TopMargin.Name = "TopMargin";
            TopMargin.Padding = new PaddingInfo(0, 0, 0, 0, 254F);
            TopMargin.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;

            // BottomMargin
            BottomMargin.Dpi = 254F;
            BottomMargin.HeightF = 71.38923F;
            BottomMargin.Name = "BottomMargin";
            BottomMargin.Padding = new PaddingInfo(0, 0, 0, 0, 254F);
            BottomMargin.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;

            // bindingSource1
            bindingSource1.DataSource = typeof(IDadosRelatorioCarne40Colunas);

            // parcela
            parcela.DataMember = "CarneItens";
            parcela.Expression = "Concat([Ordem], '/', [].Max([Ordem]))";
            parcela.Name = "parcela";

            // Total
            Total.Expression = "[CarneItens][].Sum([ValorParcela])";
            Total.Name = "Total";

            // QuantidadeParcelas
            QuantidadeParcelas.Expression = "[CarneItens].Count()";
            QuantidadeParcelas.Name = "QuantidadeParcelas";

            // DetailReport
            DetailReport.Bands.AddRange(new Band[] { Detail1 });
            DetailReport.DataMember = "CarneItens";
            DetailReport.DataSource = bindingSource1;
            DetailReport.Dpi = 254F;
            DetailReport.Level = 0;
            DetailReport.Name = "DetailReport";

            // Detail1
            Detail1.Controls.AddRange(new XRControl[] { xrRichText1, xrLabel17, xrLabel19 });
            Detail1.Dpi = 254F;
            Detail1.HeightF = 44F;
            Detail1.Name = "Detail1";

            // xrRichText1
            xrRichText1.BorderDashStyle = BorderDashStyle.Dot;
            xrRichText1.Borders = BorderSide.Bottom;
            xrRichText1.Dpi = 254F;
            xrRichText1.Font = new Font("Segoe UI", 9.75F);
            xrRichText1.LocationFloat = new PointFloat(0F, 0F);
            xrRichText1.Name = "xrRichText1";
            xrRichText1.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrRichText1.SerializableRtfString = resources.GetString("xrRichText1.SerializableRtfString");
            xrRichText1.SizeF = new SizeF(185.6709F, 44F);
            xrRichText1.StylePriority.UseBorderDashStyle = false;
            xrRichText1.StylePriority.UseBorders = false;
            xrRichText1.StylePriority.UsePadding = false;

            // xrLabel17
            xrLabel17.BorderDashStyle = BorderDashStyle.Dot;
            xrLabel17.Borders = BorderSide.Bottom;
            xrLabel17.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "CarneItens.Vencimento", "{0:dd/MM/yyyy}") });
            xrLabel17.Dpi = 254F;
            xrLabel17.Font = new Font("Segoe UI", 8F);
            xrLabel17.LocationFloat = new PointFloat(185.6709F, 0F);
            xrLabel17.Name = "xrLabel17";
            xrLabel17.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel17.SizeF = new SizeF(166.1623F, 44F);
            xrLabel17.StylePriority.UseBorderDashStyle = false;
            xrLabel17.StylePriority.UseBorders = false;
            xrLabel17.StylePriority.UseFont = false;
            xrLabel17.StylePriority.UseTextAlignment = false;
            xrLabel17.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopCenter;

            // xrLabel19
            xrLabel19.BorderDashStyle = BorderDashStyle.Dot;
            xrLabel19.Borders = BorderSide.Bottom;
            xrLabel19.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "CarneItens.ValorParcela", "{0:#,0.00}") });
            xrLabel19.Dpi = 254F;
            xrLabel19.Font = new Font("Segoe UI", 8F);
            xrLabel19.LocationFloat = new PointFloat(351.8333F, 0F);
            xrLabel19.Name = "xrLabel19";
            xrLabel19.Padding = new PaddingInfo(5, 14, 0, 0, 254F);
            xrLabel19.SizeF = new SizeF(148.1667F, 44F);
            xrLabel19.StylePriority.UseBorderDashStyle = false;
            xrLabel19.StylePriority.UseBorders = false;
            xrLabel19.StylePriority.UseFont = false;
            xrLabel19.StylePriority.UsePadding = false;
            xrLabel19.StylePriority.UseTextAlignment = false;
            xrLabel19.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;

            // ReportFooter
            ReportFooter.Controls.AddRange(new XRControl[] { xrLabel27 });
            ReportFooter.Dpi = 254F;
            ReportFooter.HeightF = 95.46173F;
            ReportFooter.Name = "ReportFooter";

            // xrLabel27
            xrLabel27.Borders = BorderSide.Bottom;
            xrLabel27.Dpi = 254F;
            xrLabel27.Font = new Font("Segoe UI Semibold", 8.25F);
            xrLabel27.LocationFloat = new PointFloat(0F, 0F);
            xrLabel27.Name = "xrLabel27";
            xrLabel27.Padding = new PaddingInfo(10, 5, 0, 0, 254F);
            xrLabel27.SizeF = new SizeF(500F, 95.46173F);
            xrLabel27.StylePriority.UseBorders = false;
            xrLabel27.StylePriority.UseFont = false;
            xrLabel27.StylePriority.UsePadding = false;
            xrLabel27.StylePriority.UseTextAlignment = false;
            xrLabel27.Text = "Assinatura:";
            xrLabel27.TextAlignment = DevExpress.XtraPrinting.TextAlignment.BottomLeft;

            // ParcelamentoViaEstabelecimento56Mm57Mm58Mm
            Bands.AddRange(new Band[] { Detail, TopMargin, BottomMargin, DetailReport, ReportFooter });
            CalculatedFields.AddRange(new CalculatedField[] { parcela, Total, QuantidadeParcelas });
            DataSource = bindingSource1;
            Dpi = 254F;
            Font = new Font("Times New Roman", 9.75F, System.Drawing.FontStyle.Bold);
            FormattingRuleSheet.AddRange(new FormattingRule[] { multa, juro });
            Margins = new Margins(7, 0, 0, 71);
            PageHeight = 2969;
            PageWidth = 570;
            PaperKind = PaperKind.Custom;
            ReportUnit = ReportUnit.TenthsOfAMillimeter;
            RollPaper = true;
            Version = "15.2";
            ((System.ComponentModel.ISupportInitialize)lblMensagemConfissaoDivida).EndInit();
            ((System.ComponentModel.ISupportInitialize)bindingSource1).EndInit();
            ((System.ComponentModel.ISupportInitialize)xrRichText1).EndInit();
            ((System.ComponentModel.ISupportInitialize)this).EndInit();
        }
    }
}
