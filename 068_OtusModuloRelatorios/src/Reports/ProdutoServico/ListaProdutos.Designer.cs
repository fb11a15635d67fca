namespace Otus.Modulo.Relatorios.Reports.ProdutoServico
{
    partial class ListaProdutos
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            DevExpress.XtraReports.UI.XRSummary xrSummary1 = new DevExpress.XtraReports.UI.XRSummary();
            DevExpress.XtraReports.UI.XRSummary xrSummary2 = new DevExpress.XtraReports.UI.XRSummary();
            DevExpress.XtraReports.UI.XRSummary xrSummary3 = new DevExpress.XtraReports.UI.XRSummary();
            this.Detail = new DevExpress.XtraReports.UI.DetailBand();
            this.lblUltimaVenda = new DevExpress.XtraReports.UI.XRLabel();
            this.lblUltimaCompra = new DevExpress.XtraReports.UI.XRLabel();
            this.lblInformacaoAtivo = new DevExpress.XtraReports.UI.XRLabel();
            this.lblMaxima = new DevExpress.XtraReports.UI.XRLabel();
            this.lblMinima = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel12 = new DevExpress.XtraReports.UI.XRLabel();
            this.lblTotalCusto = new DevExpress.XtraReports.UI.XRLabel();
            this.lblQuantidade = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel6 = new DevExpress.XtraReports.UI.XRLabel();
            this.lblCusto = new DevExpress.XtraReports.UI.XRLabel();
            this.lblUnidade = new DevExpress.XtraReports.UI.XRLabel();
            this.lblDescricao = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel2 = new DevExpress.XtraReports.UI.XRLabel();
            this.lblInformacaoCodigo = new DevExpress.XtraReports.UI.XRLabel();
            this.TopMargin = new DevExpress.XtraReports.UI.TopMarginBand();
            this.BottomMargin = new DevExpress.XtraReports.UI.BottomMarginBand();
            this.GroupHeader1 = new DevExpress.XtraReports.UI.GroupHeaderBand();
            this.lblTituloUltimaVenda = new DevExpress.XtraReports.UI.XRLabel();
            this.lblTituloUltimaCompra = new DevExpress.XtraReports.UI.XRLabel();
            this.lblTituloAtivo = new DevExpress.XtraReports.UI.XRLabel();
            this.lblTituloMaxima = new DevExpress.XtraReports.UI.XRLabel();
            this.lblTituloMinima = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLine2 = new DevExpress.XtraReports.UI.XRLine();
            this.lblTituloCodigo = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel14 = new DevExpress.XtraReports.UI.XRLabel();
            this.lblTituloDescricao = new DevExpress.XtraReports.UI.XRLabel();
            this.lblTituloUnidade = new DevExpress.XtraReports.UI.XRLabel();
            this.lblTituloCusto = new DevExpress.XtraReports.UI.XRLabel();
            this.lblTituloVenda = new DevExpress.XtraReports.UI.XRLabel();
            this.lblTituloQuantidade = new DevExpress.XtraReports.UI.XRLabel();
            this.lblTituloTotalCusto = new DevExpress.XtraReports.UI.XRLabel();
            this.lblTituloTotalVenda = new DevExpress.XtraReports.UI.XRLabel();
            this.DetailReport = new DevExpress.XtraReports.UI.DetailReportBand();
            this.Detail1 = new DevExpress.XtraReports.UI.DetailBand();
            this.xrLabel15 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel13 = new DevExpress.XtraReports.UI.XRLabel();
            this.ImprimirSomenteSePossuiCampoPersonalizado = new DevExpress.XtraReports.UI.FormattingRule();
            this.bindingSource1 = new System.Windows.Forms.BindingSource(this.components);
            this.GroupFooter1 = new DevExpress.XtraReports.UI.GroupFooterBand();
            this.somaQtd = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLine1 = new DevExpress.XtraReports.UI.XRLine();
            this.xrLabel17 = new DevExpress.XtraReports.UI.XRLabel();
            this.lblTotalGeralCusto = new DevExpress.XtraReports.UI.XRLabel();
            this.calculatedField1 = new DevExpress.XtraReports.UI.CalculatedField();
            this.dataUltCompra = new DevExpress.XtraReports.UI.CalculatedField();
            this.dataUltmVenda = new DevExpress.XtraReports.UI.CalculatedField();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            // 
            // Detail
            // 
            this.Detail.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.lblUltimaVenda,
            this.lblUltimaCompra,
            this.lblInformacaoAtivo,
            this.lblMaxima,
            this.lblMinima,
            this.xrLabel12,
            this.lblTotalCusto,
            this.lblQuantidade,
            this.xrLabel6,
            this.lblCusto,
            this.lblUnidade,
            this.lblDescricao,
            this.xrLabel2,
            this.lblInformacaoCodigo});
            this.Detail.Dpi = 96F;
            this.Detail.HeightF = 22.08F;
            this.Detail.Name = "Detail";
            this.Detail.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 96F);
            this.Detail.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // lblUltimaVenda
            // 
            this.lblUltimaVenda.CanGrow = false;
            this.lblUltimaVenda.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "dataUltmVenda", "{0:dd/MM/yy}")});
            this.lblUltimaVenda.Dpi = 96F;
            this.lblUltimaVenda.LocationFloat = new DevExpress.Utils.PointFloat(520.0079F, 0F);
            this.lblUltimaVenda.Name = "lblUltimaVenda";
            this.lblUltimaVenda.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 96F);
            this.lblUltimaVenda.SizeF = new System.Drawing.SizeF(85F, 22.08F);
            this.lblUltimaVenda.StylePriority.UseTextAlignment = false;
            this.lblUltimaVenda.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopCenter;
            // 
            // lblUltimaCompra
            // 
            this.lblUltimaCompra.CanGrow = false;
            this.lblUltimaCompra.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "dataUltCompra", "{0:dd/MM/yy}")});
            this.lblUltimaCompra.Dpi = 96F;
            this.lblUltimaCompra.LocationFloat = new DevExpress.Utils.PointFloat(435.0079F, 0F);
            this.lblUltimaCompra.Name = "lblUltimaCompra";
            this.lblUltimaCompra.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 96F);
            this.lblUltimaCompra.SizeF = new System.Drawing.SizeF(85F, 22.08F);
            this.lblUltimaCompra.StylePriority.UseTextAlignment = false;
            this.lblUltimaCompra.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopCenter;
            // 
            // lblInformacaoAtivo
            // 
            this.lblInformacaoAtivo.CanGrow = false;
            this.lblInformacaoAtivo.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "calculatedField1")});
            this.lblInformacaoAtivo.Dpi = 96F;
            this.lblInformacaoAtivo.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            this.lblInformacaoAtivo.Name = "lblInformacaoAtivo";
            this.lblInformacaoAtivo.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 96F);
            this.lblInformacaoAtivo.SizeF = new System.Drawing.SizeF(42F, 22.08F);
            // 
            // lblMaxima
            // 
            this.lblMaxima.CanGrow = false;
            this.lblMaxima.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "QuantidadeMaxima", "{0:n3}")});
            this.lblMaxima.Dpi = 96F;
            this.lblMaxima.LocationFloat = new DevExpress.Utils.PointFloat(750.8897F, 0F);
            this.lblMaxima.Name = "lblMaxima";
            this.lblMaxima.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 96F);
            this.lblMaxima.SizeF = new System.Drawing.SizeF(59.81128F, 22.08F);
            this.lblMaxima.StylePriority.UseTextAlignment = false;
            this.lblMaxima.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            // 
            // lblMinima
            // 
            this.lblMinima.CanGrow = false;
            this.lblMinima.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "QuantidadeMinima", "{0:n3}")});
            this.lblMinima.Dpi = 96F;
            this.lblMinima.LocationFloat = new DevExpress.Utils.PointFloat(691.0788F, 0F);
            this.lblMinima.Name = "lblMinima";
            this.lblMinima.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 96F);
            this.lblMinima.SizeF = new System.Drawing.SizeF(59.8111F, 22.08F);
            this.lblMinima.StylePriority.UseTextAlignment = false;
            this.lblMinima.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            // 
            // xrLabel12
            // 
            this.xrLabel12.CanGrow = false;
            this.xrLabel12.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "VendaTotal", "{0:n2}")});
            this.xrLabel12.Dpi = 96F;
            this.xrLabel12.LocationFloat = new DevExpress.Utils.PointFloat(1027.709F, 0F);
            this.xrLabel12.Name = "xrLabel12";
            this.xrLabel12.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 96F);
            this.xrLabel12.SizeF = new System.Drawing.SizeF(95.29102F, 22.08F);
            this.xrLabel12.StylePriority.UsePadding = false;
            this.xrLabel12.StylePriority.UseTextAlignment = false;
            this.xrLabel12.Text = "xrLabel12";
            this.xrLabel12.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            // 
            // lblTotalCusto
            // 
            this.lblTotalCusto.CanGrow = false;
            this.lblTotalCusto.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "CustoTotal", "{0:n2}")});
            this.lblTotalCusto.Dpi = 96F;
            this.lblTotalCusto.LocationFloat = new DevExpress.Utils.PointFloat(870.701F, 0F);
            this.lblTotalCusto.Name = "lblTotalCusto";
            this.lblTotalCusto.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 3, 0, 0, 96F);
            this.lblTotalCusto.SizeF = new System.Drawing.SizeF(89F, 22.08F);
            this.lblTotalCusto.StylePriority.UsePadding = false;
            this.lblTotalCusto.StylePriority.UseTextAlignment = false;
            this.lblTotalCusto.Text = "lblTotalCusto";
            this.lblTotalCusto.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            // 
            // lblQuantidade
            // 
            this.lblQuantidade.CanGrow = false;
            this.lblQuantidade.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "Quantidade", "{0:n3}")});
            this.lblQuantidade.Dpi = 96F;
            this.lblQuantidade.LocationFloat = new DevExpress.Utils.PointFloat(636.2677F, 0F);
            this.lblQuantidade.Name = "lblQuantidade";
            this.lblQuantidade.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 96F);
            this.lblQuantidade.SizeF = new System.Drawing.SizeF(54.8111F, 22.08F);
            this.lblQuantidade.StylePriority.UseTextAlignment = false;
            this.lblQuantidade.Text = "lblQuantidade";
            this.lblQuantidade.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            // 
            // xrLabel6
            // 
            this.xrLabel6.CanGrow = false;
            this.xrLabel6.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "PrecoVenda", "{0:n2}")});
            this.xrLabel6.Dpi = 96F;
            this.xrLabel6.LocationFloat = new DevExpress.Utils.PointFloat(959.701F, 0F);
            this.xrLabel6.Name = "xrLabel6";
            this.xrLabel6.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 96F);
            this.xrLabel6.SizeF = new System.Drawing.SizeF(68.008F, 22.08F);
            this.xrLabel6.StylePriority.UsePadding = false;
            this.xrLabel6.StylePriority.UseTextAlignment = false;
            this.xrLabel6.Text = "xrLabel6";
            this.xrLabel6.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            // 
            // lblCusto
            // 
            this.lblCusto.CanGrow = false;
            this.lblCusto.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "PrecoCusto", "{0:n2}")});
            this.lblCusto.Dpi = 96F;
            this.lblCusto.LocationFloat = new DevExpress.Utils.PointFloat(810.701F, 0F);
            this.lblCusto.Name = "lblCusto";
            this.lblCusto.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 96F);
            this.lblCusto.SizeF = new System.Drawing.SizeF(60F, 22.08F);
            this.lblCusto.StylePriority.UsePadding = false;
            this.lblCusto.StylePriority.UseTextAlignment = false;
            this.lblCusto.Text = "lblCusto";
            this.lblCusto.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            // 
            // lblUnidade
            // 
            this.lblUnidade.CanGrow = false;
            this.lblUnidade.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "UnidadeMedida")});
            this.lblUnidade.Dpi = 96F;
            this.lblUnidade.LocationFloat = new DevExpress.Utils.PointFloat(605.0079F, 0F);
            this.lblUnidade.Name = "lblUnidade";
            this.lblUnidade.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 96F);
            this.lblUnidade.SizeF = new System.Drawing.SizeF(31.25977F, 22.08F);
            this.lblUnidade.StylePriority.UseTextAlignment = false;
            this.lblUnidade.Text = "lblUnidade";
            this.lblUnidade.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopCenter;
            // 
            // lblDescricao
            // 
            this.lblDescricao.CanGrow = false;
            this.lblDescricao.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "Descricao")});
            this.lblDescricao.Dpi = 96F;
            this.lblDescricao.LocationFloat = new DevExpress.Utils.PointFloat(211.937F, 0F);
            this.lblDescricao.Name = "lblDescricao";
            this.lblDescricao.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 96F);
            this.lblDescricao.SizeF = new System.Drawing.SizeF(223.0709F, 22.08F);
            this.lblDescricao.Text = "lblDescricao";
            // 
            // xrLabel2
            // 
            this.xrLabel2.CanGrow = false;
            this.xrLabel2.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "CodigoBarras")});
            this.xrLabel2.Dpi = 96F;
            this.xrLabel2.LocationFloat = new DevExpress.Utils.PointFloat(99.93701F, 0F);
            this.xrLabel2.Name = "xrLabel2";
            this.xrLabel2.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 96F);
            this.xrLabel2.SizeF = new System.Drawing.SizeF(112F, 22.08F);
            this.xrLabel2.Text = "xrLabel2";
            // 
            // lblInformacaoCodigo
            // 
            this.lblInformacaoCodigo.CanGrow = false;
            this.lblInformacaoCodigo.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "CodigoInterno")});
            this.lblInformacaoCodigo.Dpi = 96F;
            this.lblInformacaoCodigo.LocationFloat = new DevExpress.Utils.PointFloat(42F, 0F);
            this.lblInformacaoCodigo.Name = "lblInformacaoCodigo";
            this.lblInformacaoCodigo.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 96F);
            this.lblInformacaoCodigo.SizeF = new System.Drawing.SizeF(57.93F, 22.08F);
            this.lblInformacaoCodigo.Text = "lblInformacaoCodigo";
            // 
            // TopMargin
            // 
            this.TopMargin.Dpi = 96F;
            this.TopMargin.HeightF = 0F;
            this.TopMargin.Name = "TopMargin";
            this.TopMargin.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 96F);
            this.TopMargin.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // BottomMargin
            // 
            this.BottomMargin.Dpi = 96F;
            this.BottomMargin.HeightF = 3F;
            this.BottomMargin.Name = "BottomMargin";
            this.BottomMargin.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 96F);
            this.BottomMargin.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // GroupHeader1
            // 
            this.GroupHeader1.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.lblTituloUltimaVenda,
            this.lblTituloUltimaCompra,
            this.lblTituloAtivo,
            this.lblTituloMaxima,
            this.lblTituloMinima,
            this.xrLine2,
            this.lblTituloCodigo,
            this.xrLabel14,
            this.lblTituloDescricao,
            this.lblTituloUnidade,
            this.lblTituloCusto,
            this.lblTituloVenda,
            this.lblTituloQuantidade,
            this.lblTituloTotalCusto,
            this.lblTituloTotalVenda});
            this.GroupHeader1.Dpi = 96F;
            this.GroupHeader1.HeightF = 24.48032F;
            this.GroupHeader1.Name = "GroupHeader1";
            // 
            // lblTituloUltimaVenda
            // 
            this.lblTituloUltimaVenda.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.lblTituloUltimaVenda.CanGrow = false;
            this.lblTituloUltimaVenda.Dpi = 96F;
            this.lblTituloUltimaVenda.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.lblTituloUltimaVenda.LocationFloat = new DevExpress.Utils.PointFloat(520.0079F, 0F);
            this.lblTituloUltimaVenda.Name = "lblTituloUltimaVenda";
            this.lblTituloUltimaVenda.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 96F);
            this.lblTituloUltimaVenda.SizeF = new System.Drawing.SizeF(85F, 21.44882F);
            this.lblTituloUltimaVenda.StylePriority.UseBorders = false;
            this.lblTituloUltimaVenda.StylePriority.UseFont = false;
            this.lblTituloUltimaVenda.StylePriority.UsePadding = false;
            this.lblTituloUltimaVenda.StylePriority.UseTextAlignment = false;
            this.lblTituloUltimaVenda.Text = "Últ. venda";
            this.lblTituloUltimaVenda.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopCenter;
            // 
            // lblTituloUltimaCompra
            // 
            this.lblTituloUltimaCompra.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.lblTituloUltimaCompra.CanGrow = false;
            this.lblTituloUltimaCompra.Dpi = 96F;
            this.lblTituloUltimaCompra.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.lblTituloUltimaCompra.LocationFloat = new DevExpress.Utils.PointFloat(435.0079F, 0F);
            this.lblTituloUltimaCompra.Name = "lblTituloUltimaCompra";
            this.lblTituloUltimaCompra.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 96F);
            this.lblTituloUltimaCompra.SizeF = new System.Drawing.SizeF(85F, 21.44882F);
            this.lblTituloUltimaCompra.StylePriority.UseBorders = false;
            this.lblTituloUltimaCompra.StylePriority.UseFont = false;
            this.lblTituloUltimaCompra.StylePriority.UsePadding = false;
            this.lblTituloUltimaCompra.StylePriority.UseTextAlignment = false;
            this.lblTituloUltimaCompra.Text = "Últ. compra";
            this.lblTituloUltimaCompra.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopCenter;
            // 
            // lblTituloAtivo
            // 
            this.lblTituloAtivo.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.lblTituloAtivo.CanGrow = false;
            this.lblTituloAtivo.Dpi = 96F;
            this.lblTituloAtivo.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.lblTituloAtivo.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            this.lblTituloAtivo.Name = "lblTituloAtivo";
            this.lblTituloAtivo.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 96F);
            this.lblTituloAtivo.SizeF = new System.Drawing.SizeF(42F, 21.44882F);
            this.lblTituloAtivo.StylePriority.UseBorders = false;
            this.lblTituloAtivo.StylePriority.UseFont = false;
            this.lblTituloAtivo.StylePriority.UseTextAlignment = false;
            this.lblTituloAtivo.Text = "Ativo";
            this.lblTituloAtivo.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // lblTituloMaxima
            // 
            this.lblTituloMaxima.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.lblTituloMaxima.CanGrow = false;
            this.lblTituloMaxima.Dpi = 96F;
            this.lblTituloMaxima.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.lblTituloMaxima.LocationFloat = new DevExpress.Utils.PointFloat(750.8899F, 0F);
            this.lblTituloMaxima.Name = "lblTituloMaxima";
            this.lblTituloMaxima.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 96F);
            this.lblTituloMaxima.SizeF = new System.Drawing.SizeF(59.8111F, 21.44882F);
            this.lblTituloMaxima.StylePriority.UseBorders = false;
            this.lblTituloMaxima.StylePriority.UseFont = false;
            this.lblTituloMaxima.StylePriority.UseTextAlignment = false;
            this.lblTituloMaxima.Text = "Máxima";
            this.lblTituloMaxima.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            // 
            // lblTituloMinima
            // 
            this.lblTituloMinima.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.lblTituloMinima.CanGrow = false;
            this.lblTituloMinima.Dpi = 96F;
            this.lblTituloMinima.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.lblTituloMinima.LocationFloat = new DevExpress.Utils.PointFloat(691.0788F, 0F);
            this.lblTituloMinima.Name = "lblTituloMinima";
            this.lblTituloMinima.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 96F);
            this.lblTituloMinima.SizeF = new System.Drawing.SizeF(59.8111F, 21.44882F);
            this.lblTituloMinima.StylePriority.UseBorders = false;
            this.lblTituloMinima.StylePriority.UseFont = false;
            this.lblTituloMinima.StylePriority.UseTextAlignment = false;
            this.lblTituloMinima.Text = "Mínima";
            this.lblTituloMinima.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            // 
            // xrLine2
            // 
            this.xrLine2.Dpi = 96F;
            this.xrLine2.LocationFloat = new DevExpress.Utils.PointFloat(0F, 21.73228F);
            this.xrLine2.Name = "xrLine2";
            this.xrLine2.SizeF = new System.Drawing.SizeF(1123F, 2.748035F);
            // 
            // lblTituloCodigo
            // 
            this.lblTituloCodigo.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.lblTituloCodigo.CanGrow = false;
            this.lblTituloCodigo.Dpi = 96F;
            this.lblTituloCodigo.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.lblTituloCodigo.LocationFloat = new DevExpress.Utils.PointFloat(42F, 0F);
            this.lblTituloCodigo.Name = "lblTituloCodigo";
            this.lblTituloCodigo.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 96F);
            this.lblTituloCodigo.SizeF = new System.Drawing.SizeF(57.93F, 21.44882F);
            this.lblTituloCodigo.StylePriority.UseBorders = false;
            this.lblTituloCodigo.StylePriority.UseFont = false;
            this.lblTituloCodigo.StylePriority.UseTextAlignment = false;
            this.lblTituloCodigo.Text = "Código";
            this.lblTituloCodigo.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // xrLabel14
            // 
            this.xrLabel14.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.xrLabel14.CanGrow = false;
            this.xrLabel14.Dpi = 96F;
            this.xrLabel14.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.xrLabel14.LocationFloat = new DevExpress.Utils.PointFloat(99.93701F, 0F);
            this.xrLabel14.Name = "xrLabel14";
            this.xrLabel14.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 96F);
            this.xrLabel14.SizeF = new System.Drawing.SizeF(112F, 21.44882F);
            this.xrLabel14.StylePriority.UseBorders = false;
            this.xrLabel14.StylePriority.UseFont = false;
            this.xrLabel14.Text = "Barras";
            // 
            // lblTituloDescricao
            // 
            this.lblTituloDescricao.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.lblTituloDescricao.CanGrow = false;
            this.lblTituloDescricao.Dpi = 96F;
            this.lblTituloDescricao.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.lblTituloDescricao.LocationFloat = new DevExpress.Utils.PointFloat(211.937F, 0F);
            this.lblTituloDescricao.Name = "lblTituloDescricao";
            this.lblTituloDescricao.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 96F);
            this.lblTituloDescricao.SizeF = new System.Drawing.SizeF(223.0709F, 21.73228F);
            this.lblTituloDescricao.StylePriority.UseBorders = false;
            this.lblTituloDescricao.StylePriority.UseFont = false;
            this.lblTituloDescricao.StylePriority.UseTextAlignment = false;
            this.lblTituloDescricao.Text = "Descrição";
            this.lblTituloDescricao.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // lblTituloUnidade
            // 
            this.lblTituloUnidade.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.lblTituloUnidade.CanGrow = false;
            this.lblTituloUnidade.Dpi = 96F;
            this.lblTituloUnidade.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.lblTituloUnidade.LocationFloat = new DevExpress.Utils.PointFloat(605.0079F, 0F);
            this.lblTituloUnidade.Name = "lblTituloUnidade";
            this.lblTituloUnidade.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 96F);
            this.lblTituloUnidade.SizeF = new System.Drawing.SizeF(31.25977F, 21.44882F);
            this.lblTituloUnidade.StylePriority.UseBorders = false;
            this.lblTituloUnidade.StylePriority.UseFont = false;
            this.lblTituloUnidade.StylePriority.UseTextAlignment = false;
            this.lblTituloUnidade.Text = "Un";
            this.lblTituloUnidade.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopCenter;
            // 
            // lblTituloCusto
            // 
            this.lblTituloCusto.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.lblTituloCusto.CanGrow = false;
            this.lblTituloCusto.Dpi = 96F;
            this.lblTituloCusto.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.lblTituloCusto.LocationFloat = new DevExpress.Utils.PointFloat(810.701F, 0F);
            this.lblTituloCusto.Multiline = true;
            this.lblTituloCusto.Name = "lblTituloCusto";
            this.lblTituloCusto.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 96F);
            this.lblTituloCusto.SizeF = new System.Drawing.SizeF(60F, 21.44882F);
            this.lblTituloCusto.StylePriority.UseBorders = false;
            this.lblTituloCusto.StylePriority.UseFont = false;
            this.lblTituloCusto.StylePriority.UseTextAlignment = false;
            this.lblTituloCusto.Text = "Custo";
            this.lblTituloCusto.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            // 
            // lblTituloVenda
            // 
            this.lblTituloVenda.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.lblTituloVenda.CanGrow = false;
            this.lblTituloVenda.Dpi = 96F;
            this.lblTituloVenda.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.lblTituloVenda.LocationFloat = new DevExpress.Utils.PointFloat(959.7009F, 0F);
            this.lblTituloVenda.Name = "lblTituloVenda";
            this.lblTituloVenda.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 96F);
            this.lblTituloVenda.SizeF = new System.Drawing.SizeF(68.00812F, 21.44882F);
            this.lblTituloVenda.StylePriority.UseBorders = false;
            this.lblTituloVenda.StylePriority.UseFont = false;
            this.lblTituloVenda.StylePriority.UseTextAlignment = false;
            this.lblTituloVenda.Text = " Venda";
            this.lblTituloVenda.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            // 
            // lblTituloQuantidade
            // 
            this.lblTituloQuantidade.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.lblTituloQuantidade.CanGrow = false;
            this.lblTituloQuantidade.Dpi = 96F;
            this.lblTituloQuantidade.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.lblTituloQuantidade.LocationFloat = new DevExpress.Utils.PointFloat(636.2677F, 0F);
            this.lblTituloQuantidade.Name = "lblTituloQuantidade";
            this.lblTituloQuantidade.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 96F);
            this.lblTituloQuantidade.SizeF = new System.Drawing.SizeF(54.8111F, 21.44882F);
            this.lblTituloQuantidade.StylePriority.UseBorders = false;
            this.lblTituloQuantidade.StylePriority.UseFont = false;
            this.lblTituloQuantidade.StylePriority.UseTextAlignment = false;
            this.lblTituloQuantidade.Text = "Qtde";
            this.lblTituloQuantidade.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            // 
            // lblTituloTotalCusto
            // 
            this.lblTituloTotalCusto.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.lblTituloTotalCusto.CanGrow = false;
            this.lblTituloTotalCusto.Dpi = 96F;
            this.lblTituloTotalCusto.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.lblTituloTotalCusto.LocationFloat = new DevExpress.Utils.PointFloat(870.701F, 0F);
            this.lblTituloTotalCusto.Name = "lblTituloTotalCusto";
            this.lblTituloTotalCusto.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 3, 0, 0, 96F);
            this.lblTituloTotalCusto.SizeF = new System.Drawing.SizeF(89F, 21.44882F);
            this.lblTituloTotalCusto.StylePriority.UseBorders = false;
            this.lblTituloTotalCusto.StylePriority.UseFont = false;
            this.lblTituloTotalCusto.StylePriority.UsePadding = false;
            this.lblTituloTotalCusto.StylePriority.UseTextAlignment = false;
            this.lblTituloTotalCusto.Text = "Total Custo";
            this.lblTituloTotalCusto.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            // 
            // lblTituloTotalVenda
            // 
            this.lblTituloTotalVenda.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.lblTituloTotalVenda.CanGrow = false;
            this.lblTituloTotalVenda.Dpi = 96F;
            this.lblTituloTotalVenda.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.lblTituloTotalVenda.LocationFloat = new DevExpress.Utils.PointFloat(1027.709F, 0F);
            this.lblTituloTotalVenda.Name = "lblTituloTotalVenda";
            this.lblTituloTotalVenda.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 96F);
            this.lblTituloTotalVenda.SizeF = new System.Drawing.SizeF(95.29102F, 21.44882F);
            this.lblTituloTotalVenda.StylePriority.UseBorders = false;
            this.lblTituloTotalVenda.StylePriority.UseFont = false;
            this.lblTituloTotalVenda.StylePriority.UsePadding = false;
            this.lblTituloTotalVenda.StylePriority.UseTextAlignment = false;
            this.lblTituloTotalVenda.Text = "Total Venda";
            this.lblTituloTotalVenda.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            // 
            // DetailReport
            // 
            this.DetailReport.Bands.AddRange(new DevExpress.XtraReports.UI.Band[] {
            this.Detail1});
            this.DetailReport.DataMember = "CamposPersonalizados";
            this.DetailReport.DataSource = this.bindingSource1;
            this.DetailReport.Dpi = 96F;
            this.DetailReport.Level = 0;
            this.DetailReport.Name = "DetailReport";
            // 
            // Detail1
            // 
            this.Detail1.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrLabel15,
            this.xrLabel13});
            this.Detail1.Dpi = 96F;
            this.Detail1.FormattingRules.Add(this.ImprimirSomenteSePossuiCampoPersonalizado);
            this.Detail1.HeightF = 23F;
            this.Detail1.Name = "Detail1";
            this.Detail1.Visible = false;
            // 
            // xrLabel15
            // 
            this.xrLabel15.CanGrow = false;
            this.xrLabel15.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "CamposPersonalizados.Informacao")});
            this.xrLabel15.Dpi = 96F;
            this.xrLabel15.LocationFloat = new DevExpress.Utils.PointFloat(287.9134F, 0F);
            this.xrLabel15.Name = "xrLabel15";
            this.xrLabel15.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 96F);
            this.xrLabel15.SizeF = new System.Drawing.SizeF(650.1262F, 22.08F);
            this.xrLabel15.Text = "xrLabel15";
            // 
            // xrLabel13
            // 
            this.xrLabel13.CanGrow = false;
            this.xrLabel13.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "CamposPersonalizados.Descricao", "{0}:")});
            this.xrLabel13.Dpi = 96F;
            this.xrLabel13.Font = new System.Drawing.Font("Segoe UI Semibold", 10F);
            this.xrLabel13.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            this.xrLabel13.Name = "xrLabel13";
            this.xrLabel13.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 96F);
            this.xrLabel13.SizeF = new System.Drawing.SizeF(279F, 22.08F);
            this.xrLabel13.StylePriority.UseFont = false;
            this.xrLabel13.StylePriority.UseTextAlignment = false;
            this.xrLabel13.Text = "xrLabel13";
            this.xrLabel13.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            // 
            // ImprimirSomenteSePossuiCampoPersonalizado
            // 
            this.ImprimirSomenteSePossuiCampoPersonalizado.Condition = "[CamposPersonalizados].Count()>0";
            this.ImprimirSomenteSePossuiCampoPersonalizado.Formatting.Visible = DevExpress.Utils.DefaultBoolean.True;
            this.ImprimirSomenteSePossuiCampoPersonalizado.Name = "ImprimirSomenteSePossuiCampoPersonalizado";
            // 
            // bindingSource1
            // 
            this.bindingSource1.DataSource = typeof(MelriRa.Infrastructure.Crosscutting.Dto.Relatorios.ProdutoListaDto);
            // 
            // GroupFooter1
            // 
            this.GroupFooter1.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.somaQtd,
            this.xrLine1,
            this.xrLabel17,
            this.lblTotalGeralCusto});
            this.GroupFooter1.Dpi = 96F;
            this.GroupFooter1.HeightF = 25.08F;
            this.GroupFooter1.Name = "GroupFooter1";
            // 
            // somaQtd
            // 
            this.somaQtd.CanGrow = false;
            this.somaQtd.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "Quantidade")});
            this.somaQtd.Dpi = 96F;
            this.somaQtd.Font = new System.Drawing.Font("Segoe UI Semibold", 10F);
            this.somaQtd.LocationFloat = new DevExpress.Utils.PointFloat(576.0078F, 3F);
            this.somaQtd.Name = "somaQtd";
            this.somaQtd.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 96F);
            this.somaQtd.SizeF = new System.Drawing.SizeF(115.071F, 22.08F);
            this.somaQtd.StylePriority.UseFont = false;
            this.somaQtd.StylePriority.UseTextAlignment = false;
            xrSummary1.FormatString = "{0:n2}";
            xrSummary1.Running = DevExpress.XtraReports.UI.SummaryRunning.Report;
            this.somaQtd.Summary = xrSummary1;
            this.somaQtd.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            this.somaQtd.Visible = false;
            // 
            // xrLine1
            // 
            this.xrLine1.Dpi = 96F;
            this.xrLine1.LocationFloat = new DevExpress.Utils.PointFloat(576.0078F, 1F);
            this.xrLine1.Name = "xrLine1";
            this.xrLine1.SizeF = new System.Drawing.SizeF(546.9922F, 2F);
            // 
            // xrLabel17
            // 
            this.xrLabel17.CanGrow = false;
            this.xrLabel17.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "VendaTotal")});
            this.xrLabel17.Dpi = 96F;
            this.xrLabel17.Font = new System.Drawing.Font("Segoe UI Semibold", 10F);
            this.xrLabel17.LocationFloat = new DevExpress.Utils.PointFloat(1013.04F, 3F);
            this.xrLabel17.Name = "xrLabel17";
            this.xrLabel17.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 2, 0, 0, 96F);
            this.xrLabel17.SizeF = new System.Drawing.SizeF(109.96F, 22.08F);
            this.xrLabel17.StylePriority.UseFont = false;
            this.xrLabel17.StylePriority.UseTextAlignment = false;
            xrSummary2.FormatString = "{0:n2}";
            xrSummary2.Running = DevExpress.XtraReports.UI.SummaryRunning.Report;
            this.xrLabel17.Summary = xrSummary2;
            this.xrLabel17.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            // 
            // lblTotalGeralCusto
            // 
            this.lblTotalGeralCusto.CanGrow = false;
            this.lblTotalGeralCusto.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "CustoTotal")});
            this.lblTotalGeralCusto.Dpi = 96F;
            this.lblTotalGeralCusto.Font = new System.Drawing.Font("Segoe UI Semibold", 10F);
            this.lblTotalGeralCusto.LocationFloat = new DevExpress.Utils.PointFloat(810.7009F, 3F);
            this.lblTotalGeralCusto.Name = "lblTotalGeralCusto";
            this.lblTotalGeralCusto.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 3, 0, 0, 96F);
            this.lblTotalGeralCusto.SizeF = new System.Drawing.SizeF(149F, 22.08F);
            this.lblTotalGeralCusto.StylePriority.UseFont = false;
            this.lblTotalGeralCusto.StylePriority.UsePadding = false;
            this.lblTotalGeralCusto.StylePriority.UseTextAlignment = false;
            xrSummary3.FormatString = "{0:n2}";
            xrSummary3.Running = DevExpress.XtraReports.UI.SummaryRunning.Report;
            this.lblTotalGeralCusto.Summary = xrSummary3;
            this.lblTotalGeralCusto.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            // 
            // calculatedField1
            // 
            this.calculatedField1.Expression = "Iif([Ativo]==True, 'Sim', 'Não')";
            this.calculatedField1.Name = "calculatedField1";
            // 
            // dataUltCompra
            // 
            this.dataUltCompra.Expression = "Iif(GetYear([DataUltimaCompra])==0001,''  ,[DataUltimaCompra] )";
            this.dataUltCompra.Name = "dataUltCompra";
            // 
            // dataUltmVenda
            // 
            this.dataUltmVenda.Expression = "Iif(GetYear([DataUltimaVenda])==0001, '' ,[DataUltimaVenda] )";
            this.dataUltmVenda.Name = "dataUltmVenda";
            // 
            // ListaProdutos
            // 
            this.Bands.AddRange(new DevExpress.XtraReports.UI.Band[] {
            this.Detail,
            this.TopMargin,
            this.BottomMargin,
            this.GroupHeader1,
            this.DetailReport,
            this.GroupFooter1});
            this.CalculatedFields.AddRange(new DevExpress.XtraReports.UI.CalculatedField[] {
            this.calculatedField1,
            this.dataUltCompra,
            this.dataUltmVenda});
            this.DataSource = this.bindingSource1;
            this.Dpi = 96F;
            this.Font = new System.Drawing.Font("Segoe UI", 10F);
            this.FormattingRuleSheet.AddRange(new DevExpress.XtraReports.UI.FormattingRule[] {
            this.ImprimirSomenteSePossuiCampoPersonalizado});
            this.Landscape = true;
            this.Margins = new System.Drawing.Printing.Margins(0, 0, 0, 3);
            this.PageHeight = 794;
            this.PageWidth = 1123;
            this.PaperKind = System.Drawing.Printing.PaperKind.A4;
            this.ReportUnit = DevExpress.XtraReports.UI.ReportUnit.Pixels;
            this.Version = "15.2";
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();

        }

        private DevExpress.XtraReports.UI.DetailBand Detail;
        private DevExpress.XtraReports.UI.TopMarginBand TopMargin;
        private DevExpress.XtraReports.UI.BottomMarginBand BottomMargin;
        private DevExpress.XtraReports.UI.GroupHeaderBand GroupHeader1;
        private DevExpress.XtraReports.UI.XRLabel lblTituloCodigo;
        private DevExpress.XtraReports.UI.XRLabel xrLabel14;
        private DevExpress.XtraReports.UI.XRLabel lblTituloDescricao;
        private DevExpress.XtraReports.UI.XRLabel lblTituloUnidade;
        private DevExpress.XtraReports.UI.XRLabel lblTituloCusto;
        private DevExpress.XtraReports.UI.XRLabel lblTituloVenda;
        private DevExpress.XtraReports.UI.XRLabel lblTituloQuantidade;
        private DevExpress.XtraReports.UI.XRLabel lblTituloTotalCusto;
        private DevExpress.XtraReports.UI.XRLabel lblTituloTotalVenda;
        private DevExpress.XtraReports.UI.XRLine xrLine2;
        private System.Windows.Forms.BindingSource bindingSource1;
        private DevExpress.XtraReports.UI.DetailReportBand DetailReport;
        private DevExpress.XtraReports.UI.DetailBand Detail1;
        private DevExpress.XtraReports.UI.XRLabel xrLabel15;
        private DevExpress.XtraReports.UI.GroupFooterBand GroupFooter1;
        private DevExpress.XtraReports.UI.XRLabel xrLabel17;
        private DevExpress.XtraReports.UI.XRLabel lblTotalGeralCusto;
        private DevExpress.XtraReports.UI.XRLine xrLine1;
        private DevExpress.XtraReports.UI.XRLabel xrLabel13;
        private DevExpress.XtraReports.UI.FormattingRule ImprimirSomenteSePossuiCampoPersonalizado;
        private DevExpress.XtraReports.UI.XRLabel xrLabel12;
        private DevExpress.XtraReports.UI.XRLabel lblTotalCusto;
        private DevExpress.XtraReports.UI.XRLabel lblQuantidade;
        private DevExpress.XtraReports.UI.XRLabel xrLabel6;
        private DevExpress.XtraReports.UI.XRLabel lblCusto;
        private DevExpress.XtraReports.UI.XRLabel lblUnidade;
        private DevExpress.XtraReports.UI.XRLabel lblDescricao;
        private DevExpress.XtraReports.UI.XRLabel xrLabel2;
        private DevExpress.XtraReports.UI.XRLabel lblInformacaoCodigo;
        private DevExpress.XtraReports.UI.XRLabel lblMaxima;
        private DevExpress.XtraReports.UI.XRLabel lblMinima;
        private DevExpress.XtraReports.UI.XRLabel lblTituloMaxima;
        private DevExpress.XtraReports.UI.XRLabel lblTituloMinima;
        private DevExpress.XtraReports.UI.XRLabel lblInformacaoAtivo;
        private DevExpress.XtraReports.UI.XRLabel lblTituloAtivo;
        private DevExpress.XtraReports.UI.CalculatedField calculatedField1;
        private DevExpress.XtraReports.UI.XRLabel somaQtd;
        private DevExpress.XtraReports.UI.XRLabel lblUltimaVenda;
        private DevExpress.XtraReports.UI.XRLabel lblUltimaCompra;
        private DevExpress.XtraReports.UI.XRLabel lblTituloUltimaVenda;
        private DevExpress.XtraReports.UI.XRLabel lblTituloUltimaCompra;
        private DevExpress.XtraReports.UI.CalculatedField dataUltCompra;
        private DevExpress.XtraReports.UI.CalculatedField dataUltmVenda;
    }
}
