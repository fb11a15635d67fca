/*
 * Builds a printable A4 delivery receipt with DevExpress XtraReports for one RegistroEntregaDto: a
 * title header, a detail band that repeats one row per entry of its Itens, and a footer showing
 * the delivery date and Responsavel. The constructor stores the record and builds the layout.
 * Processar must then be called to adapt the columns, bind the data and render. Coordinates are in
 * tenths of a millimetre (Dpi 254).
 */
namespace Otus.Modulo.ControlesEntrega.Reports
{
    using DevExpress.XtraPrinting;
    using DevExpress.XtraReports.UI;
    using MelriRa.Application.Main.Dto.Movimentacoes;
    using MelriRa.Infrastructure.Crosscutting.Report.Models;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;

    public class ComprovanteEntrega : Relatorio
    {
        /// <summary>
        /// The only record printed. Processar reads it for the blank-column checks and uses it as
        /// the data row.
        /// </summary>
        readonly RegistroEntregaDto _registroEntrega;

        public ComprovanteEntrega(RegistroEntregaDto registroEntrega)
        {
            _registroEntrega = registroEntrega;

            InitializeComponent();
        }

        public override string Descricao => "Controle de entrega";
        public override bool ExibirNoModuloRelatorios => false;

        public override XtraReport Processar() 
        {
            lblMensagemRodape.Text = "Emitido por Exemplo Sistemas Ltda®  www.exemplo.example";

            // Order matters: ProcessarLocalizacao moves the brand column into the location slot,
            // so it must run after ProcessarMarca has decided whether that column is visible.
            ProcessarMarca();
            ProcessarLocalizacao();

            // Wraps the single record in a one-element list, so the report-level bindings (Data,
            // Responsavel, Itens.*) resolve against it.
            DataSource = new List<RegistroEntregaDto> { _registroEntrega };

            ShowPrintMarginsWarning = false;
            // Renders the pages, so every layout change and the DataSource must already be set.
            CreateDocument();

            return this;
        }

        private void ProcessarMarca()
        {
            // Enumerable.All returns true for an empty Itens, so a receipt with no items also
            // hides the column. A null Itens throws.
            var marcasEmBranco = _registroEntrega.Itens.All(x => string.IsNullOrEmpty(x.Marca));

            if (!marcasEmBranco)
            {
                return;
            }

            lblMarca.Visible = false;
            marca.Visible = false;

            // 192 is the designed width of the brand column. The product column grows into the
            // freed space, ending at 787.52 + 192 = 979.52, where location starts.
            var espacoLivreMarca = 192;

            lblProduto.Width += espacoLivreMarca;
            produto.Width += espacoLivreMarca;
        }

        private void ProcessarLocalizacao()
        {
            var localizacaoEmBranco = _registroEntrega.Itens.All(x => string.IsNullOrEmpty(x.Localizacao));

            if (!localizacaoEmBranco)
            {
                return;
            }

            // Shifts the brand column into the location slot at X 979.52, so it stays next to the
            // UN column at 1171.52.
            lblMarca.Location = new System.Drawing.Point(lblLocalizacao.Location.X, lblLocalizacao.Location.Y);
            marca.Location = new System.Drawing.Point(localizacao.Location.X, localizacao.Location.Y);

            lblLocalizacao.Visible = false;
            localizacao.Visible = false;

            // If both columns are blank, the product column grows twice: 626.94 + 192 + 192 =
            // 1010.94, ending at 160.58 + 1010.94 = 1171.52, exactly where UN begins.
            var espacoLivreMarca = 192;

            lblProduto.Width += espacoLivreMarca;
            produto.Width += espacoLivreMarca;
        }

        #region Designer

        private IContainer components;
        private DevExpress.XtraReports.UI.DetailBand Detail;
        private DevExpress.XtraReports.UI.TopMarginBand TopMargin;
        private DevExpress.XtraReports.UI.BottomMarginBand BottomMargin;
        private DevExpress.XtraReports.UI.GroupHeaderBand GroupHeader1;
        private DevExpress.XtraReports.UI.XRLabel xrLabel39;
        private System.Windows.Forms.BindingSource bindingSource1;
        private System.Windows.Forms.BindingSource bindingSource2;
        private DevExpress.XtraReports.UI.DetailReportBand DetailReport;
        private DevExpress.XtraReports.UI.DetailBand Detail1;
        private DevExpress.XtraReports.UI.GroupHeaderBand GroupHeader2;
        private DevExpress.XtraReports.UI.XRLabel xrLabel49;
        private DevExpress.XtraReports.UI.XRLabel lblProduto;
        private DevExpress.XtraReports.UI.XRLabel xrLabel51;
        private DevExpress.XtraReports.UI.XRLabel xrLabel24;
        private DevExpress.XtraReports.UI.XRLabel xrLabel33;
        private DevExpress.XtraReports.UI.XRLabel xrLabel53;
        private DevExpress.XtraReports.UI.XRLabel xrLabel25;
        private DevExpress.XtraReports.UI.XRLabel xrLabel8;
        private DevExpress.XtraReports.UI.XRLabel produto;
        private DevExpress.XtraReports.UI.XRLabel xrLabel52;
        private DevExpress.XtraReports.UI.XRLabel xrLabel7;
        private DevExpress.XtraReports.UI.XRLabel xrLabel32;
        private DevExpress.XtraReports.UI.XRLabel xrLabel27;
        private DevExpress.XtraReports.UI.XRLabel xrLabel28;
        private DevExpress.XtraReports.UI.GroupFooterBand GroupFooter1;
        private DevExpress.XtraReports.UI.XRLabel xrLabel29;
        private DevExpress.XtraReports.UI.XRLabel xrLabel30;
        private DevExpress.XtraReports.UI.XRLabel xrLabel31;
        private DevExpress.XtraReports.UI.XRLine xrLine1;
        private DevExpress.XtraReports.UI.XRLabel xrLabel1;
        private DevExpress.XtraReports.UI.XRCrossBandLine xrCrossBandLine1;
        private DevExpress.XtraReports.UI.XRCrossBandLine xrCrossBandLine2;
        private DevExpress.XtraReports.UI.XRLabel localizacao;
        private DevExpress.XtraReports.UI.XRLabel lblLocalizacao;
        private DevExpress.XtraReports.UI.XRLabel xrLabel35;
        private DevExpress.XtraReports.UI.XRLabel lblMarca;
        private DevExpress.XtraReports.UI.XRLabel marca;
        private DevExpress.XtraReports.UI.XRLabel lblMensagemRodape;

        /// <summary>
        /// components owns the two binding sources created in InitializeComponent.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates every band and label that Processar later resizes or hides, so it must run
        /// before Processar.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            Detail = new DevExpress.XtraReports.UI.DetailBand();
            TopMargin = new DevExpress.XtraReports.UI.TopMarginBand();
            BottomMargin = new DevExpress.XtraReports.UI.BottomMarginBand();
            GroupHeader1 = new DevExpress.XtraReports.UI.GroupHeaderBand();
            xrLabel39 = new DevExpress.XtraReports.UI.XRLabel();
            bindingSource1 = new System.Windows.Forms.BindingSource(components);
            bindingSource2 = new System.Windows.Forms.BindingSource(components);
            DetailReport = new DevExpress.XtraReports.UI.DetailReportBand();
            Detail1 = new DevExpress.XtraReports.UI.DetailBand();
            marca = new DevExpress.XtraReports.UI.XRLabel();
            xrLabel35 = new DevExpress.XtraReports.UI.XRLabel();
            localizacao = new DevExpress.XtraReports.UI.XRLabel();
            xrLabel8 = new DevExpress.XtraReports.UI.XRLabel();
            produto = new DevExpress.XtraReports.UI.XRLabel();
            xrLabel52 = new DevExpress.XtraReports.UI.XRLabel();
            xrLabel7 = new DevExpress.XtraReports.UI.XRLabel();
            xrLabel32 = new DevExpress.XtraReports.UI.XRLabel();
            xrLabel27 = new DevExpress.XtraReports.UI.XRLabel();
            xrLabel28 = new DevExpress.XtraReports.UI.XRLabel();
            GroupHeader2 = new DevExpress.XtraReports.UI.GroupHeaderBand();
            lblMarca = new DevExpress.XtraReports.UI.XRLabel();
            lblLocalizacao = new DevExpress.XtraReports.UI.XRLabel();
            xrLabel49 = new DevExpress.XtraReports.UI.XRLabel();
            lblProduto = new DevExpress.XtraReports.UI.XRLabel();
            xrLabel51 = new DevExpress.XtraReports.UI.XRLabel();
            xrLabel24 = new DevExpress.XtraReports.UI.XRLabel();
            xrLabel33 = new DevExpress.XtraReports.UI.XRLabel();
            xrLabel53 = new DevExpress.XtraReports.UI.XRLabel();
            xrLabel25 = new DevExpress.XtraReports.UI.XRLabel();
            GroupFooter1 = new DevExpress.XtraReports.UI.GroupFooterBand();
            lblMensagemRodape = new DevExpress.XtraReports.UI.XRLabel();
            xrLabel29 = new DevExpress.XtraReports.UI.XRLabel();
            xrLabel30 = new DevExpress.XtraReports.UI.XRLabel();
            xrLabel31 = new DevExpress.XtraReports.UI.XRLabel();
            xrLine1 = new DevExpress.XtraReports.UI.XRLine();
            xrLabel1 = new DevExpress.XtraReports.UI.XRLabel();
            xrCrossBandLine1 = new DevExpress.XtraReports.UI.XRCrossBandLine();
            xrCrossBandLine2 = new DevExpress.XtraReports.UI.XRCrossBandLine();
            ((System.ComponentModel.ISupportInitialize)(bindingSource1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(bindingSource2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            // 
            // Detail
            // 
            this.Detail.Dpi = 254F;
            this.Detail.HeightF = 0F;
            this.Detail.Name = "Detail";
            this.Detail.Padding = new PaddingInfo(0, 0, 0, 0, 254F);
            this.Detail.TextAlignment = TextAlignment.TopLeft;
            // 
            // TopMargin
            // 
            this.TopMargin.Dpi = 254F;
            this.TopMargin.HeightF = 50F;
            this.TopMargin.Name = "TopMargin";
            this.TopMargin.Padding = new PaddingInfo(0, 0, 0, 0, 254F);
            this.TopMargin.TextAlignment = TextAlignment.TopLeft;
            // 
            // BottomMargin
            // 
            this.BottomMargin.Dpi = 254F;
            this.BottomMargin.HeightF = 50F;
            this.BottomMargin.Name = "BottomMargin";
            this.BottomMargin.Padding = new PaddingInfo(0, 0, 0, 0, 254F);
            this.BottomMargin.TextAlignment = TextAlignment.TopLeft;
            // 
            // GroupHeader1
            // 
            this.GroupHeader1.Controls.AddRange(new XRControl[] {
            this.xrLabel39});
            this.GroupHeader1.Dpi = 254F;
            this.GroupHeader1.Font = new System.Drawing.Font("Segoe UI", 9.75F);
            this.GroupHeader1.HeightF = 121.4375F;
            this.GroupHeader1.Name = "GroupHeader1";
            this.GroupHeader1.StylePriority.UseFont = false;
            // 
            // xrLabel39
            // 
            this.xrLabel39.Borders = DevExpress.XtraPrinting.BorderSide.All;
            this.xrLabel39.Dpi = 254F;
            this.xrLabel39.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Bold);
            this.xrLabel39.LocationFloat = new DevExpress.Utils.PointFloat(2.621933F, 0F);
            this.xrLabel39.Multiline = true;
            this.xrLabel39.Name = "xrLabel39";
            this.xrLabel39.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel39.SizeF = new System.Drawing.SizeF(1997.378F, 121.4375F);
            this.xrLabel39.StylePriority.UseBorders = false;
            this.xrLabel39.StylePriority.UseFont = false;
            this.xrLabel39.StylePriority.UseTextAlignment = false;
            this.xrLabel39.Text = "CONTROLE DE ENTREGA";
            this.xrLabel39.TextAlignment = TextAlignment.MiddleCenter;
            // 
            // bindingSource1
            // 
            this.bindingSource1.DataSource = typeof(RegistroEntregaDto);
            // 
            // DetailReport
            // 
            this.DetailReport.Bands.AddRange(new DevExpress.XtraReports.UI.Band[] {
            this.Detail1,
            this.GroupHeader2,
            this.GroupFooter1});
            this.DetailReport.DataMember = "Itens";
            this.DetailReport.DataSource = this.bindingSource1;
            this.DetailReport.Dpi = 254F;
            this.DetailReport.Level = 0;
            this.DetailReport.Name = "DetailReport";
            // 
            // Detail1
            // 
            this.Detail1.Controls.AddRange(new XRControl[] {
            marca,
            xrLabel35,
            localizacao,
            xrLabel8,
            produto,
            xrLabel52,
            xrLabel7,
            xrLabel32,
            xrLabel27,
            xrLabel28});
            this.Detail1.Dpi = 254F;
            this.Detail1.Font = new System.Drawing.Font("Segoe UI", 9.75F);
            this.Detail1.HeightF = 53.40685F;
            this.Detail1.Name = "Detail1";
            this.Detail1.StylePriority.UseFont = false;
            // 
            // marca
            // 
            this.marca.BorderDashStyle = DevExpress.XtraPrinting.BorderDashStyle.Solid;
            this.marca.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.marca.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "Itens.Marca")});
            this.marca.Dpi = 254F;
            this.marca.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
            this.marca.LocationFloat = new DevExpress.Utils.PointFloat(787.5203F, 0F);
            this.marca.Name = "marca";
            this.marca.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.marca.SizeF = new System.Drawing.SizeF(192F, 47.83667F);
            this.marca.StylePriority.UseBorderDashStyle = false;
            this.marca.StylePriority.UseBorders = false;
            this.marca.StylePriority.UseFont = false;
            // 
            // xrLabel35
            // 
            this.xrLabel35.BorderDashStyle = DevExpress.XtraPrinting.BorderDashStyle.Dot;
            this.xrLabel35.Borders = DevExpress.XtraPrinting.BorderSide.Bottom;
            this.xrLabel35.Dpi = 254F;
            this.xrLabel35.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.xrLabel35.LocationFloat = new DevExpress.Utils.PointFloat(3.000001F, 47.83667F);
            this.xrLabel35.Name = "xrLabel35";
            this.xrLabel35.Padding = new PaddingInfo(257, 5, 0, 0, 254F);
            this.xrLabel35.SizeF = new System.Drawing.SizeF(1994F, 5.570175F);
            this.xrLabel35.StylePriority.UseBorderDashStyle = false;
            this.xrLabel35.StylePriority.UseBorders = false;
            this.xrLabel35.StylePriority.UseFont = false;
            this.xrLabel35.StylePriority.UsePadding = false;
            this.xrLabel35.StylePriority.UseTextAlignment = false;
            this.xrLabel35.TextAlignment = TextAlignment.TopLeft;
            // 
            // localizacao
            // 
            this.localizacao.BorderDashStyle = DevExpress.XtraPrinting.BorderDashStyle.Dot;
            this.localizacao.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.localizacao.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "Itens.Localizacao")});
            this.localizacao.Dpi = 254F;
            this.localizacao.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
            this.localizacao.LocationFloat = new DevExpress.Utils.PointFloat(979.5203F, 0F);
            this.localizacao.Name = "localizacao";
            this.localizacao.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.localizacao.SizeF = new System.Drawing.SizeF(191.9996F, 47.83667F);
            this.localizacao.StylePriority.UseBorderDashStyle = false;
            this.localizacao.StylePriority.UseBorders = false;
            this.localizacao.StylePriority.UseFont = false;
            // 
            // xrLabel8
            // 
            this.xrLabel8.BorderDashStyle = DevExpress.XtraPrinting.BorderDashStyle.Dot;
            this.xrLabel8.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.xrLabel8.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "Itens.CodigoInterno")});
            this.xrLabel8.Dpi = 254F;
            this.xrLabel8.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
            this.xrLabel8.LocationFloat = new DevExpress.Utils.PointFloat(3.000001F, 0F);
            this.xrLabel8.Name = "xrLabel8";
            this.xrLabel8.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel8.SizeF = new System.Drawing.SizeF(157.583F, 47.83667F);
            this.xrLabel8.StylePriority.UseBorderDashStyle = false;
            this.xrLabel8.StylePriority.UseBorders = false;
            this.xrLabel8.StylePriority.UseFont = false;
            // 
            // produto
            // 
            this.produto.BorderDashStyle = DevExpress.XtraPrinting.BorderDashStyle.Dot;
            this.produto.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.produto.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "Itens.ProdutoDescricao")});
            this.produto.Dpi = 254F;
            this.produto.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
            this.produto.LocationFloat = new DevExpress.Utils.PointFloat(160.583F, 0F);
            this.produto.Name = "produto";
            this.produto.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.produto.SizeF = new System.Drawing.SizeF(626.9373F, 47.83667F);
            this.produto.StylePriority.UseBorderDashStyle = false;
            this.produto.StylePriority.UseBorders = false;
            this.produto.StylePriority.UseFont = false;
            // 
            // xrLabel52
            // 
            this.xrLabel52.BorderDashStyle = DevExpress.XtraPrinting.BorderDashStyle.Dot;
            this.xrLabel52.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.xrLabel52.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "Itens.UnidadeMedida", "{0:n2}")});
            this.xrLabel52.Dpi = 254F;
            this.xrLabel52.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
            this.xrLabel52.LocationFloat = new DevExpress.Utils.PointFloat(1171.52F, 0F);
            this.xrLabel52.Name = "xrLabel52";
            this.xrLabel52.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel52.SizeF = new System.Drawing.SizeF(108.4792F, 47.83667F);
            this.xrLabel52.StylePriority.UseBorderDashStyle = false;
            this.xrLabel52.StylePriority.UseBorders = false;
            this.xrLabel52.StylePriority.UseFont = false;
            this.xrLabel52.StylePriority.UseTextAlignment = false;
            this.xrLabel52.TextAlignment = TextAlignment.TopCenter;
            // 
            // xrLabel7
            // 
            this.xrLabel7.BorderDashStyle = DevExpress.XtraPrinting.BorderDashStyle.Dot;
            this.xrLabel7.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.xrLabel7.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "Itens.Quantidade", "{0:n2}")});
            this.xrLabel7.Dpi = 254F;
            this.xrLabel7.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
            this.xrLabel7.LocationFloat = new DevExpress.Utils.PointFloat(1279.999F, 0F);
            this.xrLabel7.Name = "xrLabel7";
            this.xrLabel7.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel7.SizeF = new System.Drawing.SizeF(180F, 47.83667F);
            this.xrLabel7.StylePriority.UseBorderDashStyle = false;
            this.xrLabel7.StylePriority.UseBorders = false;
            this.xrLabel7.StylePriority.UseFont = false;
            this.xrLabel7.StylePriority.UseTextAlignment = false;
            this.xrLabel7.TextAlignment = TextAlignment.TopRight;
            // 
            // xrLabel32
            // 
            this.xrLabel32.BorderDashStyle = DevExpress.XtraPrinting.BorderDashStyle.Dot;
            this.xrLabel32.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.xrLabel32.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "Itens.QuantidadePendente", "{0:n2}")});
            this.xrLabel32.Dpi = 254F;
            this.xrLabel32.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
            this.xrLabel32.LocationFloat = new DevExpress.Utils.PointFloat(1459.999F, 0F);
            this.xrLabel32.Name = "xrLabel32";
            this.xrLabel32.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel32.SizeF = new System.Drawing.SizeF(180F, 47.83667F);
            this.xrLabel32.StylePriority.UseBorderDashStyle = false;
            this.xrLabel32.StylePriority.UseBorders = false;
            this.xrLabel32.StylePriority.UseFont = false;
            this.xrLabel32.StylePriority.UseTextAlignment = false;
            this.xrLabel32.TextAlignment = TextAlignment.TopRight;
            // 
            // xrLabel27
            // 
            this.xrLabel27.BorderDashStyle = DevExpress.XtraPrinting.BorderDashStyle.Dot;
            this.xrLabel27.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.xrLabel27.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "Itens.QuantidadeEntregue", "{0:n2}")});
            this.xrLabel27.Dpi = 254F;
            this.xrLabel27.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
            this.xrLabel27.LocationFloat = new DevExpress.Utils.PointFloat(1639.999F, 0F);
            this.xrLabel27.Name = "xrLabel27";
            this.xrLabel27.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel27.SizeF = new System.Drawing.SizeF(180F, 47.83667F);
            this.xrLabel27.StylePriority.UseBorderDashStyle = false;
            this.xrLabel27.StylePriority.UseBorders = false;
            this.xrLabel27.StylePriority.UseFont = false;
            this.xrLabel27.StylePriority.UseTextAlignment = false;
            this.xrLabel27.TextAlignment = TextAlignment.TopRight;
            // 
            // xrLabel28
            // 
            this.xrLabel28.BorderDashStyle = DevExpress.XtraPrinting.BorderDashStyle.Dot;
            this.xrLabel28.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.xrLabel28.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "Itens.QuantidadeDevolvida", "{0:n2}")});
            this.xrLabel28.Dpi = 254F;
            this.xrLabel28.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold);
            this.xrLabel28.LocationFloat = new DevExpress.Utils.PointFloat(1819.999F, 0F);
            this.xrLabel28.Name = "xrLabel28";
            this.xrLabel28.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel28.SizeF = new System.Drawing.SizeF(179.2799F, 47.83667F);
            this.xrLabel28.StylePriority.UseBorderDashStyle = false;
            this.xrLabel28.StylePriority.UseBorders = false;
            this.xrLabel28.StylePriority.UseFont = false;
            this.xrLabel28.StylePriority.UseTextAlignment = false;
            this.xrLabel28.TextAlignment = TextAlignment.TopRight;
            // 
            // GroupHeader2
            // 
            this.GroupHeader2.Controls.AddRange(new XRControl[] {
            lblMarca,
            lblLocalizacao,
            xrLabel49,
            lblProduto,
            xrLabel51,
            xrLabel24,
            xrLabel33,
            xrLabel53,
            xrLabel25});
            this.GroupHeader2.Dpi = 254F;
            this.GroupHeader2.Font = new System.Drawing.Font("Segoe UI", 9.75F);
            this.GroupHeader2.HeightF = 50.48248F;
            this.GroupHeader2.Name = "GroupHeader2";
            this.GroupHeader2.StylePriority.UseFont = false;
            // 
            // lblMarca
            // 
            this.lblMarca.BackColor = System.Drawing.Color.Silver;
            this.lblMarca.Borders = DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Bottom;
            this.lblMarca.Dpi = 254F;
            this.lblMarca.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.lblMarca.LocationFloat = new DevExpress.Utils.PointFloat(787.5214F, 0F);
            this.lblMarca.Name = "lblMarca";
            this.lblMarca.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.lblMarca.SizeF = new System.Drawing.SizeF(192F, 50.48244F);
            this.lblMarca.StylePriority.UseBackColor = false;
            this.lblMarca.StylePriority.UseBorders = false;
            this.lblMarca.StylePriority.UseFont = false;
            this.lblMarca.StylePriority.UseTextAlignment = false;
            this.lblMarca.Text = "Marca";
            this.lblMarca.TextAlignment = TextAlignment.TopCenter;
            // 
            // lblLocalizacao
            // 
            this.lblLocalizacao.BackColor = System.Drawing.Color.Silver;
            this.lblLocalizacao.Borders = DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Bottom;
            this.lblLocalizacao.Dpi = 254F;
            this.lblLocalizacao.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.lblLocalizacao.LocationFloat = new DevExpress.Utils.PointFloat(979.5214F, 0F);
            this.lblLocalizacao.Name = "lblLocalizacao";
            this.lblLocalizacao.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.lblLocalizacao.SizeF = new System.Drawing.SizeF(192F, 50.48245F);
            this.lblLocalizacao.StylePriority.UseBackColor = false;
            this.lblLocalizacao.StylePriority.UseBorders = false;
            this.lblLocalizacao.StylePriority.UseFont = false;
            this.lblLocalizacao.StylePriority.UseTextAlignment = false;
            this.lblLocalizacao.Text = "Localização";
            this.lblLocalizacao.TextAlignment = TextAlignment.TopCenter;
            // 
            // xrLabel49
            // 
            this.xrLabel49.BackColor = System.Drawing.Color.Silver;
            this.xrLabel49.Borders = DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Bottom;
            this.xrLabel49.Dpi = 254F;
            this.xrLabel49.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.xrLabel49.LocationFloat = new DevExpress.Utils.PointFloat(1.311088F, 0F);
            this.xrLabel49.Name = "xrLabel49";
            this.xrLabel49.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel49.SizeF = new System.Drawing.SizeF(157.5829F, 50.48248F);
            this.xrLabel49.StylePriority.UseBackColor = false;
            this.xrLabel49.StylePriority.UseBorders = false;
            this.xrLabel49.StylePriority.UseFont = false;
            this.xrLabel49.Text = "Código";
            // 
            // lblProduto
            // 
            this.lblProduto.BackColor = System.Drawing.Color.Silver;
            this.lblProduto.Borders = DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Bottom;
            this.lblProduto.Dpi = 254F;
            this.lblProduto.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.lblProduto.LocationFloat = new DevExpress.Utils.PointFloat(158.894F, 0F);
            this.lblProduto.Name = "lblProduto";
            this.lblProduto.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.lblProduto.SizeF = new System.Drawing.SizeF(628.6274F, 50.48247F);
            this.lblProduto.StylePriority.UseBackColor = false;
            this.lblProduto.StylePriority.UseBorders = false;
            this.lblProduto.StylePriority.UseFont = false;
            this.lblProduto.Text = "Produto";
            // 
            // xrLabel51
            // 
            this.xrLabel51.BackColor = System.Drawing.Color.Silver;
            this.xrLabel51.Borders = DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Bottom;
            this.xrLabel51.Dpi = 254F;
            this.xrLabel51.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.xrLabel51.LocationFloat = new DevExpress.Utils.PointFloat(1171.521F, 0F);
            this.xrLabel51.Name = "xrLabel51";
            this.xrLabel51.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel51.SizeF = new System.Drawing.SizeF(108.4789F, 50.48245F);
            this.xrLabel51.StylePriority.UseBackColor = false;
            this.xrLabel51.StylePriority.UseBorders = false;
            this.xrLabel51.StylePriority.UseFont = false;
            this.xrLabel51.StylePriority.UseTextAlignment = false;
            this.xrLabel51.Text = "UN";
            this.xrLabel51.TextAlignment = TextAlignment.TopCenter;
            // 
            // xrLabel24
            // 
            this.xrLabel24.BackColor = System.Drawing.Color.Silver;
            this.xrLabel24.Borders = DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Bottom;
            this.xrLabel24.Dpi = 254F;
            this.xrLabel24.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.xrLabel24.LocationFloat = new DevExpress.Utils.PointFloat(1280F, 0F);
            this.xrLabel24.Name = "xrLabel24";
            this.xrLabel24.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel24.SizeF = new System.Drawing.SizeF(180.0001F, 50.48245F);
            this.xrLabel24.StylePriority.UseBackColor = false;
            this.xrLabel24.StylePriority.UseBorders = false;
            this.xrLabel24.StylePriority.UseFont = false;
            this.xrLabel24.StylePriority.UseTextAlignment = false;
            this.xrLabel24.Text = "Quantidade";
            this.xrLabel24.TextAlignment = TextAlignment.TopCenter;
            // 
            // xrLabel33
            // 
            this.xrLabel33.BackColor = System.Drawing.Color.Silver;
            this.xrLabel33.Borders = DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Bottom;
            this.xrLabel33.Dpi = 254F;
            this.xrLabel33.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.xrLabel33.LocationFloat = new DevExpress.Utils.PointFloat(1460F, 0F);
            this.xrLabel33.Name = "xrLabel33";
            this.xrLabel33.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel33.SizeF = new System.Drawing.SizeF(180.0001F, 50.48245F);
            this.xrLabel33.StylePriority.UseBackColor = false;
            this.xrLabel33.StylePriority.UseBorders = false;
            this.xrLabel33.StylePriority.UseFont = false;
            this.xrLabel33.StylePriority.UseTextAlignment = false;
            this.xrLabel33.Text = "Pendente";
            this.xrLabel33.TextAlignment = TextAlignment.TopCenter;
            // 
            // xrLabel53
            // 
            this.xrLabel53.BackColor = System.Drawing.Color.Silver;
            this.xrLabel53.Borders = DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Bottom;
            this.xrLabel53.Dpi = 254F;
            this.xrLabel53.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.xrLabel53.LocationFloat = new DevExpress.Utils.PointFloat(1640F, 0F);
            this.xrLabel53.Name = "xrLabel53";
            this.xrLabel53.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel53.SizeF = new System.Drawing.SizeF(179.9987F, 50.48245F);
            this.xrLabel53.StylePriority.UseBackColor = false;
            this.xrLabel53.StylePriority.UseBorders = false;
            this.xrLabel53.StylePriority.UseFont = false;
            this.xrLabel53.StylePriority.UseTextAlignment = false;
            this.xrLabel53.Text = "Entregue";
            this.xrLabel53.TextAlignment = TextAlignment.TopCenter;
            // 
            // xrLabel25
            // 
            this.xrLabel25.BackColor = System.Drawing.Color.Silver;
            this.xrLabel25.Borders = DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Right | DevExpress.XtraPrinting.BorderSide.Bottom;
            this.xrLabel25.Dpi = 254F;
            this.xrLabel25.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.xrLabel25.LocationFloat = new DevExpress.Utils.PointFloat(1819.999F, 0F);
            this.xrLabel25.Name = "xrLabel25";
            this.xrLabel25.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel25.SizeF = new System.Drawing.SizeF(180.0009F, 50.48245F);
            this.xrLabel25.StylePriority.UseBackColor = false;
            this.xrLabel25.StylePriority.UseBorders = false;
            this.xrLabel25.StylePriority.UseFont = false;
            this.xrLabel25.StylePriority.UseTextAlignment = false;
            this.xrLabel25.Text = "Devolvida";
            this.xrLabel25.TextAlignment = TextAlignment.TopCenter;
            // 
            // GroupFooter1
            // 
            this.GroupFooter1.Controls.AddRange(new XRControl[] {
            lblMensagemRodape,
            xrLabel29,
            xrLabel30,
            xrLabel31,
            xrLine1,
            xrLabel1});
            this.GroupFooter1.Dpi = 254F;
            this.GroupFooter1.HeightF = 351.9799F;
            this.GroupFooter1.Name = "GroupFooter1";
            // 
            // lblMensagemRodape
            // 
            this.lblMensagemRodape.Borders = DevExpress.XtraPrinting.BorderSide.Left | DevExpress.XtraPrinting.BorderSide.Right | DevExpress.XtraPrinting.BorderSide.Bottom;
            this.lblMensagemRodape.CanGrow = false;
            this.lblMensagemRodape.Dpi = 254F;
            this.lblMensagemRodape.Font = new System.Drawing.Font("Segoe UI", 6.75F);
            this.lblMensagemRodape.LocationFloat = new DevExpress.Utils.PointFloat(1.310011F, 320.5691F);
            this.lblMensagemRodape.Multiline = true;
            this.lblMensagemRodape.Name = "lblMensagemRodape";
            this.lblMensagemRodape.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.lblMensagemRodape.SizeF = new System.Drawing.SizeF(1998.69F, 31.4108F);
            this.lblMensagemRodape.StylePriority.UseBorders = false;
            this.lblMensagemRodape.StylePriority.UseFont = false;
            this.lblMensagemRodape.StylePriority.UseTextAlignment = false;
            this.lblMensagemRodape.TextAlignment = TextAlignment.TopCenter;
            // 
            // xrLabel29
            // 
            this.xrLabel29.Dpi = 254F;
            this.xrLabel29.Font = new System.Drawing.Font("Segoe UI", 10F);
            this.xrLabel29.LocationFloat = new DevExpress.Utils.PointFloat(1359.638F, 56.75001F);
            this.xrLabel29.Name = "xrLabel29";
            this.xrLabel29.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel29.SizeF = new System.Drawing.SizeF(280.361F, 58.42001F);
            this.xrLabel29.StylePriority.UseFont = false;
            this.xrLabel29.StylePriority.UseTextAlignment = false;
            this.xrLabel29.Text = "Data da entrega:";
            this.xrLabel29.TextAlignment = TextAlignment.MiddleLeft;
            // 
            // xrLabel30
            // 
            this.xrLabel30.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "Data", "{0:dd/MM/yyyy}")});
            this.xrLabel30.Dpi = 254F;
            this.xrLabel30.Font = new System.Drawing.Font("Segoe UI", 10F);
            this.xrLabel30.LocationFloat = new DevExpress.Utils.PointFloat(1640F, 56.75001F);
            this.xrLabel30.Name = "xrLabel30";
            this.xrLabel30.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel30.SizeF = new System.Drawing.SizeF(321.7455F, 58.42001F);
            this.xrLabel30.StylePriority.UseFont = false;
            this.xrLabel30.StylePriority.UseTextAlignment = false;
            this.xrLabel30.TextAlignment = TextAlignment.MiddleLeft;
            // 
            // xrLabel31
            // 
            this.xrLabel31.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.xrLabel31.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "Responsavel")});
            this.xrLabel31.Dpi = 254F;
            this.xrLabel31.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.xrLabel31.LocationFloat = new DevExpress.Utils.PointFloat(6.602789F, 262.1491F);
            this.xrLabel31.Name = "xrLabel31";
            this.xrLabel31.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel31.SizeF = new System.Drawing.SizeF(1990.397F, 45.88708F);
            this.xrLabel31.StylePriority.UseBorders = false;
            this.xrLabel31.StylePriority.UseFont = false;
            this.xrLabel31.StylePriority.UseTextAlignment = false;
            this.xrLabel31.TextAlignment = TextAlignment.TopCenter;
            // 
            // xrLine1
            // 
            this.xrLine1.Dpi = 254F;
            this.xrLine1.LineWidth = 3;
            this.xrLine1.LocationFloat = new DevExpress.Utils.PointFloat(576F, 256.86F);
            this.xrLine1.Name = "xrLine1";
            this.xrLine1.SizeF = new System.Drawing.SizeF(850F, 5.29F);
            // 
            // xrLabel1
            // 
            this.xrLabel1.Borders = DevExpress.XtraPrinting.BorderSide.All;
            this.xrLabel1.Dpi = 254F;
            this.xrLabel1.LocationFloat = new DevExpress.Utils.PointFloat(1.310011F, 0F);
            this.xrLabel1.Name = "xrLabel1";
            this.xrLabel1.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel1.SizeF = new System.Drawing.SizeF(1998.69F, 320.5691F);
            this.xrLabel1.StylePriority.UseBorders = false;
            // 
            // xrCrossBandLine1
            // 
            this.xrCrossBandLine1.Dpi = 254F;
            this.xrCrossBandLine1.EndBand = this.GroupFooter1;
            this.xrCrossBandLine1.EndPointFloat = new DevExpress.Utils.PointFloat(0F, 5F);
            this.xrCrossBandLine1.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            this.xrCrossBandLine1.Name = "xrCrossBandLine1";
            this.xrCrossBandLine1.StartBand = this.Detail1;
            this.xrCrossBandLine1.StartPointFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            this.xrCrossBandLine1.WidthF = 3.000001F;
            // 
            // xrCrossBandLine2
            // 
            this.xrCrossBandLine2.Dpi = 254F;
            this.xrCrossBandLine2.EndBand = this.GroupFooter1;
            this.xrCrossBandLine2.EndPointFloat = new DevExpress.Utils.PointFloat(1997F, 5F);
            this.xrCrossBandLine2.LocationFloat = new DevExpress.Utils.PointFloat(1997F, 0F);
            this.xrCrossBandLine2.Name = "xrCrossBandLine2";
            this.xrCrossBandLine2.StartBand = this.Detail1;
            this.xrCrossBandLine2.StartPointFloat = new DevExpress.Utils.PointFloat(1997F, 0F);
            this.xrCrossBandLine2.WidthF = 3F;
            // 
            // ComprovanteEntrega
            // 
            this.Bands.AddRange(new DevExpress.XtraReports.UI.Band[] {
            this.Detail,
            this.TopMargin,
            this.BottomMargin,
            this.GroupHeader1,
            this.DetailReport});
            this.CrossBandControls.AddRange(new XRCrossBandControl[] {
            xrCrossBandLine2,
            xrCrossBandLine1});
            this.DataSource = this.bindingSource1;
            this.Dpi = 254F;
            this.Margins = new System.Drawing.Printing.Margins(50, 50, 50, 50);
            this.PageHeight = 2970;
            this.PageWidth = 2100;
            this.PaperKind = System.Drawing.Printing.PaperKind.A4;
            this.ReportUnit = DevExpress.XtraReports.UI.ReportUnit.TenthsOfAMillimeter;
            this.Version = "15.2";
            ((System.ComponentModel.ISupportInitialize)(bindingSource1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(bindingSource2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
        }

        #endregion
    }
}
