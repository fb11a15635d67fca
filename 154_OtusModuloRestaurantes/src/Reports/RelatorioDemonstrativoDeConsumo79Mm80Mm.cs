/*
 * Builds a printable consumption statement for an 80 mm roll printer from one
 * DemonstrativoConsumo, as a DevExpress XtraReport. The constructor stores the statement, the left
 * margin and the roll-paper flag, then lays out the bands in InitializeComponent. Processar must
 * be called afterwards to fill the labels, bind the data and render. The header shows either the
 * issuer panel or the logo, then the title, table number and consumer details. A level-0 detail
 * report lists Itens, and a level-1 report prints TotalGeral and the footer.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Printing;

using DevExpress.Utils;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;

using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

using Otus.Infraestrutura.Models;

namespace Otus.Modulo.Restaurantes.Reports
{
    public class RelatorioDemonstrativoDeConsumo79Mm80Mm : XtraReport, IRelatorio
    {
        private readonly DemonstrativoConsumo _demonstrativoConsumo;
        /// <summary>
        /// Left margin in the report unit (tenths of a millimetre); Processar writes it over the
        /// designer value of 50.
        /// </summary>
        private readonly int _margemEsquerdaImpressoraNaoFiscal;
        private readonly bool _rollPaper;

        private IContainer components;
        private DetailBand Detail;
        private TopMarginBand TopMargin;
        private BottomMarginBand BottomMargin;
        private System.Windows.Forms.BindingSource bindingSource;
        /// <summary>
        /// Detail report bound to the Itens member; its bandaItens row prints once for each item.
        /// </summary>
        private DetailReportBand DetalheDaVenda;
        private DetailBand bandaItens;
        private ReportHeaderBand bandCabecalho;
        private XRLabel xrLabel20;
        private XRLabel xrLabel17;
        private XRLabel xrLabel16;
        private GroupHeaderBand cabecalhoItens;
        private XRLabel xrLabel27;
        private XRLabel xrLabel24;
        private XRLabel xrLabel22;
        private XRRichText lblNome;
        private XRLabel consumidor;
        private XRLabel lblTitulo;
        private XRRichText lblNumeroMesa;
        private XRRichText xrRichText9;
        private XRRichText lblCpf;
        private XRRichText lblCelular;
        private XRLabel xrLabel5;
        private XRLabel xrLabel6;
        /// <summary>
        /// Level-1 detail report on the same source, printed after the items for the grand total
        /// and footer.
        /// </summary>
        private DetailReportBand DetailReport;
        private DetailBand Detail1;
        private XRLine xrLine2;
        private XRLabel xrLabel7;
        private GroupFooterBand GroupFooter1;
        private XRLabel lblMensagemRodape;
        private XRPanel painelEmitente;
        private XRLabel xrLabel1;
        private XRLabel xrLabel4;
        private XRLabel xrLabel2;
        private XRLabel xrLabel3;
        private XRPictureBox logotipoEmitente;
        private XRLabel xrLabel8;

        public int Id { get; set; }

        public string Descricao
        {
            get { return "Demonstrativo de consumo não fiscal"; }
        }

        public IParametros Parametros { get; set; }

        public bool ExibirNoModuloRelatorios
        {
            get { return false; }
        }

        public RelatorioDemonstrativoDeConsumo79Mm80Mm(DemonstrativoConsumo demonstrativoConsumo, int margemEsquerdaImpressoraNaoFiscal, bool rollPaper)
        {
            _demonstrativoConsumo = demonstrativoConsumo;
            _margemEsquerdaImpressoraNaoFiscal = margemEsquerdaImpressoraNaoFiscal;
            _rollPaper = rollPaper;
            InitializeComponent();
        }

        /// <summary>
        /// Returns null when no statement was given. Otherwise it fills the header fields, sets the
        /// data source and print options, renders the document and returns this same instance.
        /// </summary>
        public XtraReport Processar()
        {
            if (_demonstrativoConsumo == null)
            {
                return null;
            }

            ExibirLogotipo();

            lblMensagemRodape.Text = "Emitido por Empresa Exemplo Ltda®  www.empresa-exemplo.example";

            // A one-element list makes the top-level bands print once, while DetalheDaVenda walks
            // that element's Itens.
            DataSource = new List<DemonstrativoConsumo> { _demonstrativoConsumo };

            // Only a positive table number is written; zero or below keeps the rich text loaded
            // from resources.
            if (_demonstrativoConsumo.NumeroMesa > 0)
            {
                lblNumeroMesa.Text = string.Format("NÚMERO MESA: {0}", _demonstrativoConsumo.NumeroMesa);
            }

            // With no name, consumidor.Text stays empty, so consumidor_BeforePrint cancels that
            // heading.
            if (!string.IsNullOrEmpty(_demonstrativoConsumo.Nome))
            {
                consumidor.Text = "CONSUMIDOR";
                lblNome.Text = _demonstrativoConsumo.Nome;
                lblCpf.Text = _demonstrativoConsumo.Cpf;
                lblCelular.Text = _demonstrativoConsumo.Celular;
            }

            ShowPrintMarginsWarning = false;
            ShowPrintStatusDialog = false;

            Margins.Left = _margemEsquerdaImpressoraNaoFiscal;

            RollPaper = _rollPaper;

            // Runs last, because the pages are built from the fields and settings assigned above.
            CreateDocument();

            return this;
        }

        /// <summary>
        /// Swaps the issuer text panel for the company logo, but only when the stored bytes exist
        /// and decompress into an image.
        /// </summary>
        private void ExibirLogotipo()
        {
            // Hidden first, so empty or undecodable bytes leave the text panel in place.
            logotipoEmitente.Visible = false;

            if (DadosSistema.EmpresaLogada.Imagem.IsNull() || DadosSistema.EmpresaLogada.Imagem.Length == 0)
            {
                return;
            }

            logotipoEmitente.Image = HelperImage.ToImage(HelperImage.Decompress(DadosSistema.EmpresaLogada.Imagem));

            if (logotipoEmitente.Image == null)
            {
                return;
            }

            logotipoEmitente.Visible = true;
            painelEmitente.Visible = false;
        }

        private void consumidor_BeforePrint(object sender, PrintEventArgs e)
        {
            // Cancels printing of the heading whenever Processar set no text, which happens when
            // the statement has no name.
            e.Cancel = string.IsNullOrEmpty(consumidor.Text);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new Container();
            var resources = new ComponentResourceManager(typeof(RelatorioDemonstrativoDeConsumo79Mm80Mm));
            Detail = new DetailBand();
            TopMargin = new TopMarginBand();
            BottomMargin = new BottomMarginBand();
            DetalheDaVenda = new DetailReportBand();
            bandaItens = new DetailBand();
            xrLabel8 = new XRLabel();
            xrLabel7 = new XRLabel();
            xrLine2 = new XRLine();
            xrLabel20 = new XRLabel();
            xrLabel17 = new XRLabel();
            xrLabel16 = new XRLabel();
            cabecalhoItens = new GroupHeaderBand();
            xrLabel27 = new XRLabel();
            xrLabel24 = new XRLabel();
            xrLabel22 = new XRLabel();
            bindingSource = new System.Windows.Forms.BindingSource(components);
            bandCabecalho = new ReportHeaderBand();
            painelEmitente = new XRPanel();
            xrLabel1 = new XRLabel();
            xrLabel4 = new XRLabel();
            xrLabel2 = new XRLabel();
            xrLabel3 = new XRLabel();
            logotipoEmitente = new XRPictureBox();
            lblCelular = new XRRichText();
            lblCpf = new XRRichText();
            lblNumeroMesa = new XRRichText();
            xrRichText9 = new XRRichText();
            lblTitulo = new XRLabel();
            consumidor = new XRLabel();
            lblNome = new XRRichText();
            xrLabel5 = new XRLabel();
            xrLabel6 = new XRLabel();
            DetailReport = new DetailReportBand();
            Detail1 = new DetailBand();
            GroupFooter1 = new GroupFooterBand();
            lblMensagemRodape = new XRLabel();
            ((ISupportInitialize)bindingSource).BeginInit();
            ((ISupportInitialize)lblCelular).BeginInit();
            ((ISupportInitialize)lblCpf).BeginInit();
            ((ISupportInitialize)lblNumeroMesa).BeginInit();
            ((ISupportInitialize)xrRichText9).BeginInit();
            ((ISupportInitialize)lblNome).BeginInit();
            ((ISupportInitialize)this).BeginInit();
            // 
            // Detail
            // 
            Detail.Dpi = 254F;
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
            BottomMargin.HeightF = 15.12505F;
            BottomMargin.Name = "BottomMargin";
            BottomMargin.Padding = new PaddingInfo(0, 0, 0, 0, 254F);
            BottomMargin.TextAlignment = TextAlignment.TopLeft;
            // 
            // DetalheDaVenda
            // 
            DetalheDaVenda.Bands.AddRange(new Band[] { bandaItens, cabecalhoItens });
            DetalheDaVenda.DataMember = "Itens";
            DetalheDaVenda.DataSource = bindingSource;
            DetalheDaVenda.Dpi = 254F;
            DetalheDaVenda.Level = 0;
            DetalheDaVenda.Name = "DetalheDaVenda";
            // 
            // bandaItens
            // 
            bandaItens.Controls.AddRange(new XRControl[] { xrLabel8, xrLabel7, xrLine2, xrLabel20, xrLabel17, xrLabel16 });
            bandaItens.Dpi = 254F;
            bandaItens.Font = new Font("Times New Roman", 7F);
            bandaItens.HeightF = 40.58334F;
            bandaItens.Name = "bandaItens";
            bandaItens.StylePriority.UseFont = false;
            // 
            // xrLabel8
            // 
            xrLabel8.AutoWidth = true;
            xrLabel8.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Itens.ObservacaoToString") });
            xrLabel8.Dpi = 254F;
            xrLabel8.Font = new Font("Arial", 7F);
            xrLabel8.LocationFloat = new PointFloat(25F, 30.29167F);
            xrLabel8.Multiline = true;
            xrLabel8.Name = "xrLabel8";
            xrLabel8.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel8.SizeF = new SizeF(676.9978F, 5.291668F);
            xrLabel8.StylePriority.UseFont = false;
            xrLabel8.StylePriority.UsePadding = false;
            xrLabel8.StylePriority.UseTextAlignment = false;
            xrLabel8.TextAlignment = TextAlignment.TopLeft;
            // 
            // xrLabel7
            // 
            xrLabel7.AutoWidth = true;
            xrLabel7.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Itens.AdicionaisToString") });
            xrLabel7.Dpi = 254F;
            xrLabel7.Font = new Font("Arial", 7F);
            xrLabel7.LocationFloat = new PointFloat(25F, 25F);
            xrLabel7.Multiline = true;
            xrLabel7.Name = "xrLabel7";
            xrLabel7.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel7.SizeF = new SizeF(676.9978F, 5.291666F);
            xrLabel7.StylePriority.UseFont = false;
            xrLabel7.StylePriority.UsePadding = false;
            xrLabel7.StylePriority.UseTextAlignment = false;
            xrLabel7.TextAlignment = TextAlignment.TopLeft;
            // 
            // xrLine2
            // 
            xrLine2.BorderDashStyle = BorderDashStyle.Dot;
            xrLine2.Borders = BorderSide.None;
            xrLine2.Dpi = 254F;
            xrLine2.LineStyle = DashStyle.Dot;
            xrLine2.LineWidth = 3;
            xrLine2.LocationFloat = new PointFloat(0F, 35.58334F);
            xrLine2.Name = "xrLine2";
            xrLine2.SizeF = new SizeF(701.9992F, 5F);
            xrLine2.StylePriority.UseBorderDashStyle = false;
            xrLine2.StylePriority.UseBorders = false;
            // 
            // xrLabel20
            // 
            xrLabel20.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Itens.Total", "{0:n2}") });
            xrLabel20.Dpi = 254F;
            xrLabel20.Font = new Font("Arial", 7F);
            xrLabel20.LocationFloat = new PointFloat(553.3751F, 0F);
            xrLabel20.Name = "xrLabel20";
            xrLabel20.Padding = new PaddingInfo(5, 16, 0, 0, 254F);
            xrLabel20.SizeF = new SizeF(148.6241F, 25F);
            xrLabel20.StylePriority.UseFont = false;
            xrLabel20.StylePriority.UsePadding = false;
            xrLabel20.StylePriority.UseTextAlignment = false;
            xrLabel20.TextAlignment = TextAlignment.TopRight;
            // 
            // xrLabel17
            // 
            xrLabel17.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Itens.Quantidade", "{0:#0.####}") });
            xrLabel17.Dpi = 254F;
            xrLabel17.Font = new Font("Arial", 7F);
            xrLabel17.LocationFloat = new PointFloat(434.6999F, 0F);
            xrLabel17.Name = "xrLabel17";
            xrLabel17.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel17.SizeF = new SizeF(118.6749F, 25F);
            xrLabel17.StylePriority.UseFont = false;
            xrLabel17.StylePriority.UseTextAlignment = false;
            xrLabel17.TextAlignment = TextAlignment.TopCenter;
            // 
            // xrLabel16
            // 
            xrLabel16.AutoWidth = true;
            xrLabel16.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Itens.Descricao") });
            xrLabel16.Dpi = 254F;
            xrLabel16.Font = new Font("Arial", 7F);
            xrLabel16.LocationFloat = new PointFloat(0F, 0F);
            xrLabel16.Multiline = true;
            xrLabel16.Name = "xrLabel16";
            xrLabel16.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel16.SizeF = new SizeF(434.6999F, 25F);
            xrLabel16.StylePriority.UseFont = false;
            xrLabel16.StylePriority.UsePadding = false;
            xrLabel16.StylePriority.UseTextAlignment = false;
            xrLabel16.TextAlignment = TextAlignment.TopLeft;
            // 
            // cabecalhoItens
            // 
            cabecalhoItens.Controls.AddRange(new XRControl[] { xrLabel27, xrLabel24, xrLabel22 });
            cabecalhoItens.Dpi = 254F;
            cabecalhoItens.Font = new Font("Arial", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
            cabecalhoItens.HeightF = 28F;
            cabecalhoItens.Name = "cabecalhoItens";
            cabecalhoItens.StylePriority.UseFont = false;
            // 
            // xrLabel27
            // 
            xrLabel27.BorderDashStyle = BorderDashStyle.Dash;
            xrLabel27.Borders = BorderSide.Top;
            xrLabel27.Dpi = 254F;
            xrLabel27.Font = new Font("Arial", 6.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
            xrLabel27.LocationFloat = new PointFloat(553.3748F, 0F);
            xrLabel27.Name = "xrLabel27";
            xrLabel27.Padding = new PaddingInfo(5, 16, 0, 0, 254F);
            xrLabel27.SizeF = new SizeF(148.6241F, 28F);
            xrLabel27.StylePriority.UseBorderDashStyle = false;
            xrLabel27.StylePriority.UseBorders = false;
            xrLabel27.StylePriority.UseFont = false;
            xrLabel27.StylePriority.UsePadding = false;
            xrLabel27.StylePriority.UseTextAlignment = false;
            xrLabel27.Text = "TOTAL";
            xrLabel27.TextAlignment = TextAlignment.BottomRight;
            // 
            // xrLabel24
            // 
            xrLabel24.BorderDashStyle = BorderDashStyle.Dash;
            xrLabel24.Borders = BorderSide.Top;
            xrLabel24.Dpi = 254F;
            xrLabel24.Font = new Font("Arial", 6.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
            xrLabel24.LocationFloat = new PointFloat(434.6999F, 0F);
            xrLabel24.Name = "xrLabel24";
            xrLabel24.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel24.SizeF = new SizeF(118.6749F, 28F);
            xrLabel24.StylePriority.UseBorderDashStyle = false;
            xrLabel24.StylePriority.UseBorders = false;
            xrLabel24.StylePriority.UseFont = false;
            xrLabel24.StylePriority.UsePadding = false;
            xrLabel24.StylePriority.UseTextAlignment = false;
            xrLabel24.Text = "QTD";
            xrLabel24.TextAlignment = TextAlignment.BottomCenter;
            // 
            // xrLabel22
            // 
            xrLabel22.BorderDashStyle = BorderDashStyle.Dash;
            xrLabel22.Borders = BorderSide.Top;
            xrLabel22.Dpi = 254F;
            xrLabel22.Font = new Font("Arial", 6.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
            xrLabel22.LocationFloat = new PointFloat(0F, 0F);
            xrLabel22.Name = "xrLabel22";
            xrLabel22.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel22.SizeF = new SizeF(434.6999F, 28F);
            xrLabel22.StylePriority.UseBorderDashStyle = false;
            xrLabel22.StylePriority.UseBorders = false;
            xrLabel22.StylePriority.UseFont = false;
            xrLabel22.StylePriority.UsePadding = false;
            xrLabel22.StylePriority.UseTextAlignment = false;
            xrLabel22.Text = "DESCRIÇÃO";
            xrLabel22.TextAlignment = TextAlignment.BottomLeft;
            // 
            // bindingSource
            // 
            bindingSource.DataSource = typeof(DemonstrativoConsumo);
            // 
            // bandCabecalho
            // 
            bandCabecalho.Controls.AddRange(new XRControl[] { painelEmitente, logotipoEmitente, lblCelular, lblCpf, lblNumeroMesa, xrRichText9, lblTitulo, consumidor, lblNome });
            bandCabecalho.Dpi = 254F;
            bandCabecalho.Font = new Font("Arial", 8F);
            bandCabecalho.HeightF = 293.363F;
            bandCabecalho.Name = "bandCabecalho";
            bandCabecalho.StylePriority.UseFont = false;
            // 
            // painelEmitente
            // 
            painelEmitente.Controls.AddRange(new XRControl[] { xrLabel1, xrLabel4, xrLabel2, xrLabel3 });
            painelEmitente.Dpi = 254F;
            painelEmitente.LocationFloat = new PointFloat(0.001110236F, 0F);
            painelEmitente.Name = "painelEmitente";
            painelEmitente.SizeF = new SizeF(701.9967F, 195F);
            // 
            // xrLabel1
            // 
            xrLabel1.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "EnderecoEmitente") });
            xrLabel1.Dpi = 254F;
            xrLabel1.Font = new Font("Arial", 8F);
            xrLabel1.LocationFloat = new PointFloat(0F, 140.75F);
            xrLabel1.Name = "xrLabel1";
            xrLabel1.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel1.SizeF = new SizeF(701.9978F, 34F);
            xrLabel1.StylePriority.UseFont = false;
            xrLabel1.StylePriority.UseTextAlignment = false;
            xrLabel1.TextAlignment = TextAlignment.TopCenter;
            // 
            // xrLabel4
            // 
            xrLabel4.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "TelefoneEmitente") });
            xrLabel4.Dpi = 254F;
            xrLabel4.Font = new Font("Arial", 8F);
            xrLabel4.LocationFloat = new PointFloat(0F, 106.75F);
            xrLabel4.Name = "xrLabel4";
            xrLabel4.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel4.SizeF = new SizeF(701.9978F, 34F);
            xrLabel4.StylePriority.UseFont = false;
            xrLabel4.StylePriority.UseTextAlignment = false;
            xrLabel4.TextAlignment = TextAlignment.TopCenter;
            // 
            // xrLabel2
            // 
            xrLabel2.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "CnpjEmitente") });
            xrLabel2.Dpi = 254F;
            xrLabel2.Font = new Font("Arial", 8F);
            xrLabel2.LocationFloat = new PointFloat(0F, 72.74998F);
            xrLabel2.Name = "xrLabel2";
            xrLabel2.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel2.SizeF = new SizeF(701.9978F, 34F);
            xrLabel2.StylePriority.UseFont = false;
            xrLabel2.StylePriority.UseTextAlignment = false;
            xrLabel2.TextAlignment = TextAlignment.TopCenter;
            // 
            // xrLabel3
            // 
            xrLabel3.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "NomeEmitente") });
            xrLabel3.Dpi = 254F;
            xrLabel3.Font = new Font("Arial", 8F, FontStyle.Bold);
            xrLabel3.LocationFloat = new PointFloat(0F, 15.75F);
            xrLabel3.Name = "xrLabel3";
            xrLabel3.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel3.SizeF = new SizeF(701.9979F, 35.99998F);
            xrLabel3.StylePriority.UseFont = false;
            xrLabel3.StylePriority.UseTextAlignment = false;
            xrLabel3.TextAlignment = TextAlignment.TopCenter;
            // 
            // logotipoEmitente
            // 
            logotipoEmitente.Dpi = 254F;
            logotipoEmitente.LocationFloat = new PointFloat(41.58145F, 0F);
            logotipoEmitente.Name = "logotipoEmitente";
            logotipoEmitente.SizeF = new SizeF(612.6826F, 195F);
            logotipoEmitente.Sizing = ImageSizeMode.StretchImage;
            // 
            // lblCelular
            // 
            lblCelular.Dpi = 254F;
            lblCelular.Font = new Font("Arial", 8F, FontStyle.Regular, GraphicsUnit.Point, 0);
            lblCelular.LocationFloat = new PointFloat(0F, 288.363F);
            lblCelular.Name = "lblCelular";
            lblCelular.SerializableRtfString = resources.GetString("lblCelular.SerializableRtfString");
            lblCelular.SizeF = new SizeF(701.9978F, 5F);
            lblCelular.StylePriority.UseFont = false;
            // 
            // lblCpf
            // 
            lblCpf.Dpi = 254F;
            lblCpf.Font = new Font("Arial", 8F, FontStyle.Regular, GraphicsUnit.Point, 0);
            lblCpf.LocationFloat = new PointFloat(0F, 283.363F);
            lblCpf.Name = "lblCpf";
            lblCpf.SerializableRtfString = resources.GetString("lblCpf.SerializableRtfString");
            lblCpf.SizeF = new SizeF(701.9978F, 5F);
            lblCpf.StylePriority.UseFont = false;
            // 
            // lblNumeroMesa
            // 
            lblNumeroMesa.BorderDashStyle = BorderDashStyle.Solid;
            lblNumeroMesa.Borders = BorderSide.None;
            lblNumeroMesa.Dpi = 254F;
            lblNumeroMesa.Font = new Font("Arial", 8F);
            lblNumeroMesa.LocationFloat = new PointFloat(0F, 267.7797F);
            lblNumeroMesa.Name = "lblNumeroMesa";
            lblNumeroMesa.Padding = new PaddingInfo(5, 0, 0, 0, 254F);
            lblNumeroMesa.SerializableRtfString = resources.GetString("lblNumeroMesa.SerializableRtfString");
            lblNumeroMesa.SizeF = new SizeF(701.9989F, 5.291672F);
            lblNumeroMesa.StylePriority.UseBorderDashStyle = false;
            lblNumeroMesa.StylePriority.UseBorders = false;
            lblNumeroMesa.StylePriority.UseFont = false;
            lblNumeroMesa.StylePriority.UsePadding = false;
            // 
            // xrRichText9
            // 
            xrRichText9.BorderDashStyle = BorderDashStyle.Solid;
            xrRichText9.Borders = BorderSide.None;
            xrRichText9.Dpi = 254F;
            xrRichText9.Font = new Font("Arial", 8F, FontStyle.Bold, GraphicsUnit.Point, 0);
            xrRichText9.LocationFloat = new PointFloat(0F, 234.7797F);
            xrRichText9.Name = "xrRichText9";
            xrRichText9.Padding = new PaddingInfo(5, 0, 0, 0, 254F);
            xrRichText9.SerializableRtfString = resources.GetString("xrRichText9.SerializableRtfString");
            xrRichText9.SizeF = new SizeF(701.9992F, 32F);
            xrRichText9.StylePriority.UseBorderDashStyle = false;
            xrRichText9.StylePriority.UseBorders = false;
            xrRichText9.StylePriority.UseFont = false;
            xrRichText9.StylePriority.UsePadding = false;
            // 
            // lblTitulo
            // 
            lblTitulo.BackColor = Color.Gainsboro;
            lblTitulo.BorderDashStyle = BorderDashStyle.Solid;
            lblTitulo.Dpi = 254F;
            lblTitulo.Font = new Font("Arial", 9F, FontStyle.Bold);
            lblTitulo.LocationFloat = new PointFloat(0F, 196.9432F);
            lblTitulo.Multiline = true;
            lblTitulo.Name = "lblTitulo";
            lblTitulo.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            lblTitulo.SizeF = new SizeF(701.9979F, 37.8365F);
            lblTitulo.StylePriority.UseBackColor = false;
            lblTitulo.StylePriority.UseBorderDashStyle = false;
            lblTitulo.StylePriority.UseFont = false;
            lblTitulo.StylePriority.UseTextAlignment = false;
            lblTitulo.Text = "DEMONSTRATIVO DE CONSUMO";
            lblTitulo.TextAlignment = TextAlignment.TopCenter;
            // 
            // consumidor
            // 
            consumidor.BorderDashStyle = BorderDashStyle.Dash;
            consumidor.Borders = BorderSide.Top;
            consumidor.Dpi = 254F;
            consumidor.Font = new Font("Arial", 6.75F, FontStyle.Bold, GraphicsUnit.Point, 0);
            consumidor.LocationFloat = new PointFloat(0.0001614888F, 273.0713F);
            consumidor.Name = "consumidor";
            consumidor.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            consumidor.SizeF = new SizeF(701.999F, 5.291672F);
            consumidor.StylePriority.UseBorderDashStyle = false;
            consumidor.StylePriority.UseBorders = false;
            consumidor.StylePriority.UseFont = false;
            consumidor.StylePriority.UseTextAlignment = false;
            consumidor.TextAlignment = TextAlignment.TopCenter;
            consumidor.BeforePrint += new PrintEventHandler(consumidor_BeforePrint);
            // 
            // lblNome
            // 
            lblNome.Dpi = 254F;
            lblNome.Font = new Font("Arial", 8F, FontStyle.Regular, GraphicsUnit.Point, 0);
            lblNome.LocationFloat = new PointFloat(0F, 278.363F);
            lblNome.Name = "lblNome";
            lblNome.SerializableRtfString = resources.GetString("lblNome.SerializableRtfString");
            lblNome.SizeF = new SizeF(701.9992F, 5F);
            lblNome.StylePriority.UseFont = false;
            // 
            // xrLabel5
            // 
            xrLabel5.BorderDashStyle = BorderDashStyle.Dash;
            xrLabel5.Borders = BorderSide.Top;
            xrLabel5.Dpi = 254F;
            xrLabel5.Font = new Font("Arial", 8F, FontStyle.Bold);
            xrLabel5.LocationFloat = new PointFloat(0.00110106F, 0F);
            xrLabel5.Name = "xrLabel5";
            xrLabel5.Padding = new PaddingInfo(5, 0, 0, 0, 254F);
            xrLabel5.SizeF = new SizeF(400F, 32F);
            xrLabel5.StylePriority.UseBorderDashStyle = false;
            xrLabel5.StylePriority.UseBorders = false;
            xrLabel5.StylePriority.UseFont = false;
            xrLabel5.StylePriority.UsePadding = false;
            xrLabel5.Text = "TOTAL:";
            // 
            // xrLabel6
            // 
            xrLabel6.BorderDashStyle = BorderDashStyle.Dash;
            xrLabel6.Borders = BorderSide.Top;
            xrLabel6.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "TotalGeral", "{0:n2}") });
            xrLabel6.Dpi = 254F;
            xrLabel6.Font = new Font("Arial", 8F, FontStyle.Bold);
            xrLabel6.LocationFloat = new PointFloat(400.0011F, 0F);
            xrLabel6.Name = "xrLabel6";
            xrLabel6.Padding = new PaddingInfo(5, 16, 0, 0, 254F);
            xrLabel6.SizeF = new SizeF(301.9981F, 32F);
            xrLabel6.StylePriority.UseBorderDashStyle = false;
            xrLabel6.StylePriority.UseBorders = false;
            xrLabel6.StylePriority.UseFont = false;
            xrLabel6.StylePriority.UsePadding = false;
            xrLabel6.StylePriority.UseTextAlignment = false;
            xrLabel6.TextAlignment = TextAlignment.TopRight;
            // 
            // DetailReport
            // 
            DetailReport.Bands.AddRange(new Band[] { Detail1, GroupFooter1 });
            DetailReport.DataSource = bindingSource;
            DetailReport.Dpi = 254F;
            DetailReport.Level = 1;
            DetailReport.Name = "DetailReport";
            // 
            // Detail1
            // 
            Detail1.Controls.AddRange(new XRControl[] { xrLabel6, xrLabel5 });
            Detail1.Dpi = 254F;
            Detail1.Font = new Font("Arial", 6.75F);
            Detail1.HeightF = 32F;
            Detail1.Name = "Detail1";
            Detail1.StylePriority.UseFont = false;
            // 
            // GroupFooter1
            // 
            GroupFooter1.Controls.AddRange(new XRControl[] { lblMensagemRodape });
            GroupFooter1.Dpi = 254F;
            GroupFooter1.HeightF = 71.4375F;
            GroupFooter1.Name = "GroupFooter1";
            // 
            // lblMensagemRodape
            // 
            lblMensagemRodape.Borders = BorderSide.None;
            lblMensagemRodape.Dpi = 254F;
            lblMensagemRodape.Font = new Font("Arial", 6.75F);
            lblMensagemRodape.LocationFloat = new PointFloat(0.001110236F, 25.00001F);
            lblMensagemRodape.Multiline = true;
            lblMensagemRodape.Name = "lblMensagemRodape";
            lblMensagemRodape.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            lblMensagemRodape.SizeF = new SizeF(701.9967F, 31.4108F);
            lblMensagemRodape.StylePriority.UseBorders = false;
            lblMensagemRodape.StylePriority.UseFont = false;
            lblMensagemRodape.StylePriority.UseTextAlignment = false;
            lblMensagemRodape.TextAlignment = TextAlignment.TopCenter;
            // 
            // RelatorioDemonstrativoDeConsumo79Mm80Mm
            // 
            Bands.AddRange(new Band[] { Detail, TopMargin, BottomMargin, DetalheDaVenda, bandCabecalho, DetailReport });
            DataSource = bindingSource;
            Dpi = 254F;
            Margins = new System.Drawing.Printing.Margins(50, 46, 0, 15);
            Padding = new PaddingInfo(5, 0, 0, 0, 254F);
            PageHeight = 2969;
            PageWidth = 800;
            PaperKind = PaperKind.Custom;
            ReportUnit = ReportUnit.TenthsOfAMillimeter;
            RollPaper = true;
            Version = "15.2";
            ((ISupportInitialize)bindingSource).EndInit();
            ((ISupportInitialize)lblCelular).EndInit();
            ((ISupportInitialize)lblCpf).EndInit();
            ((ISupportInitialize)lblNumeroMesa).EndInit();
            ((ISupportInitialize)xrRichText9).EndInit();
            ((ISupportInitialize)lblNome).EndInit();
            ((ISupportInitialize)this).EndInit();
        }
    }
}
