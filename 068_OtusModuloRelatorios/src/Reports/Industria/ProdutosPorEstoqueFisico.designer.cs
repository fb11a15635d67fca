namespace Otus.Modulo.Relatorios.Reports.Industria
{
    partial class ProdutosPorEstoqueFisico
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            DevExpress.XtraReports.UI.XRSummary xrSummary1 = new DevExpress.XtraReports.UI.XRSummary();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ProdutosPorEstoqueFisico));
            this.Detail = new DevExpress.XtraReports.UI.DetailBand();
            this.Descricao = new DevExpress.XtraReports.UI.XRLabel();
            this.CodigoBarras = new DevExpress.XtraReports.UI.XRLabel();
            this.CodigoInterno = new DevExpress.XtraReports.UI.XRLabel();
            this.TopMargin = new DevExpress.XtraReports.UI.TopMarginBand();
            this.BottomMargin = new DevExpress.XtraReports.UI.BottomMarginBand();
            this.quantidades = new DevExpress.XtraReports.UI.DetailReportBand();
            this.DetailQuantidade = new DevExpress.XtraReports.UI.DetailBand();
            this.Quantidade = new DevExpress.XtraReports.UI.XRLabel();
            this.EstoqueFisico = new DevExpress.XtraReports.UI.XRLabel();
            this.GroupFooterQuantidade = new DevExpress.XtraReports.UI.GroupFooterBand();
            this.lblQuantidadeTotal = new DevExpress.XtraReports.UI.XRLabel();
            this.SomaQuantidade = new DevExpress.XtraReports.UI.XRLabel();
            this.bindingSource1 = new System.Windows.Forms.BindingSource(this.components);
            this.GroupHeader1 = new DevExpress.XtraReports.UI.GroupHeaderBand();
            this.lblDescricao = new DevExpress.XtraReports.UI.XRLabel();
            this.lblCodigoBarras = new DevExpress.XtraReports.UI.XRLabel();
            this.lblCodigoInterno = new DevExpress.XtraReports.UI.XRLabel();
            this.Informacao = new DevExpress.XtraReports.UI.XRRichText();
            this.xrLabel1 = new DevExpress.XtraReports.UI.XRLabel();
            this.linha = new DevExpress.XtraReports.UI.XRLine();
            this.linhaInformacao = new DevExpress.XtraReports.UI.XRLine();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Informacao)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            // 
            // Detail
            // 
            this.Detail.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.Descricao,
            this.CodigoBarras,
            this.CodigoInterno});
            this.Detail.Dpi = 254F;
            this.Detail.HeightF = 58.42F;
            this.Detail.Name = "Detail";
            this.Detail.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 254F);
            this.Detail.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // Descricao
            // 
            this.Descricao.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.Descricao.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "Descricao")});
            this.Descricao.Dpi = 254F;
            this.Descricao.Font = new System.Drawing.Font("Segoe UI Semibold", 10F);
            this.Descricao.LocationFloat = new DevExpress.Utils.PointFloat(653.5211F, 0F);
            this.Descricao.Name = "Descricao";
            this.Descricao.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.Descricao.SizeF = new System.Drawing.SizeF(1232.063F, 58.42F);
            this.Descricao.StylePriority.UseBorders = false;
            this.Descricao.StylePriority.UseFont = false;
            this.Descricao.StylePriority.UseTextAlignment = false;
            this.Descricao.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // CodigoBarras
            // 
            this.CodigoBarras.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.CodigoBarras.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "CodigoBarras")});
            this.CodigoBarras.Dpi = 254F;
            this.CodigoBarras.Font = new System.Drawing.Font("Segoe UI Semibold", 10F);
            this.CodigoBarras.LocationFloat = new DevExpress.Utils.PointFloat(306.9168F, 0F);
            this.CodigoBarras.Name = "CodigoBarras";
            this.CodigoBarras.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.CodigoBarras.SizeF = new System.Drawing.SizeF(346.6042F, 58.42F);
            this.CodigoBarras.StylePriority.UseBorders = false;
            this.CodigoBarras.StylePriority.UseFont = false;
            this.CodigoBarras.StylePriority.UseTextAlignment = false;
            this.CodigoBarras.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // CodigoInterno
            // 
            this.CodigoInterno.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.CodigoInterno.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "CodigoInterno")});
            this.CodigoInterno.Dpi = 254F;
            this.CodigoInterno.Font = new System.Drawing.Font("Segoe UI Semibold", 10F);
            this.CodigoInterno.LocationFloat = new DevExpress.Utils.PointFloat(25.00001F, 0F);
            this.CodigoInterno.Name = "CodigoInterno";
            this.CodigoInterno.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.CodigoInterno.SizeF = new System.Drawing.SizeF(281.9168F, 58.42F);
            this.CodigoInterno.StylePriority.UseBorders = false;
            this.CodigoInterno.StylePriority.UseFont = false;
            this.CodigoInterno.StylePriority.UseTextAlignment = false;
            this.CodigoInterno.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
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
            this.BottomMargin.HeightF = 0F;
            this.BottomMargin.Name = "BottomMargin";
            this.BottomMargin.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 254F);
            this.BottomMargin.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // quantidades
            // 
            this.quantidades.Bands.AddRange(new DevExpress.XtraReports.UI.Band[] {
            this.DetailQuantidade,
            this.GroupFooterQuantidade});
            this.quantidades.DataMember = "QuantidadesEstoqueFisico";
            this.quantidades.DataSource = this.bindingSource1;
            this.quantidades.Dpi = 254F;
            this.quantidades.Level = 0;
            this.quantidades.Name = "quantidades";
            // 
            // DetailQuantidade
            // 
            this.DetailQuantidade.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.linhaInformacao,
            this.Informacao,
            this.Quantidade,
            this.EstoqueFisico});
            this.DetailQuantidade.Dpi = 254F;
            this.DetailQuantidade.HeightF = 121F;
            this.DetailQuantidade.Name = "DetailQuantidade";
            // 
            // Quantidade
            // 
            this.Quantidade.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "QuantidadesEstoqueFisico.Quantidade", "{0:n}")});
            this.Quantidade.Dpi = 254F;
            this.Quantidade.LocationFloat = new DevExpress.Utils.PointFloat(1640F, 0F);
            this.Quantidade.Name = "Quantidade";
            this.Quantidade.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.Quantidade.SizeF = new System.Drawing.SizeF(237.229F, 58F);
            this.Quantidade.StylePriority.UseTextAlignment = false;
            this.Quantidade.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            // 
            // EstoqueFisico
            // 
            this.EstoqueFisico.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "QuantidadesEstoqueFisico.EstoqueFisico")});
            this.EstoqueFisico.Dpi = 254F;
            this.EstoqueFisico.LocationFloat = new DevExpress.Utils.PointFloat(50F, 0F);
            this.EstoqueFisico.Name = "EstoqueFisico";
            this.EstoqueFisico.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.EstoqueFisico.SizeF = new System.Drawing.SizeF(1590F, 58F);
            this.EstoqueFisico.StylePriority.UseTextAlignment = false;
            this.EstoqueFisico.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // GroupFooterQuantidade
            // 
            this.GroupFooterQuantidade.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.linha,
            this.lblQuantidadeTotal,
            this.SomaQuantidade});
            this.GroupFooterQuantidade.Dpi = 254F;
            this.GroupFooterQuantidade.HeightF = 68.79166F;
            this.GroupFooterQuantidade.KeepTogether = true;
            this.GroupFooterQuantidade.Name = "GroupFooterQuantidade";
            // 
            // lblQuantidadeTotal
            // 
            this.lblQuantidadeTotal.BorderDashStyle = DevExpress.XtraPrinting.BorderDashStyle.Dash;
            this.lblQuantidadeTotal.Borders = DevExpress.XtraPrinting.BorderSide.Top;
            this.lblQuantidadeTotal.Dpi = 254F;
            this.lblQuantidadeTotal.Font = new System.Drawing.Font("Segoe UI Semibold", 10F);
            this.lblQuantidadeTotal.LocationFloat = new DevExpress.Utils.PointFloat(1237.438F, 0F);
            this.lblQuantidadeTotal.Name = "lblQuantidadeTotal";
            this.lblQuantidadeTotal.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.lblQuantidadeTotal.SizeF = new System.Drawing.SizeF(400.3335F, 58.42001F);
            this.lblQuantidadeTotal.StylePriority.UseBorderDashStyle = false;
            this.lblQuantidadeTotal.StylePriority.UseBorders = false;
            this.lblQuantidadeTotal.StylePriority.UseFont = false;
            this.lblQuantidadeTotal.StylePriority.UseTextAlignment = false;
            this.lblQuantidadeTotal.Text = "Quantidade total:";
            this.lblQuantidadeTotal.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // SomaQuantidade
            // 
            this.SomaQuantidade.BorderDashStyle = DevExpress.XtraPrinting.BorderDashStyle.Dash;
            this.SomaQuantidade.Borders = DevExpress.XtraPrinting.BorderSide.Top;
            this.SomaQuantidade.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "QuantidadesEstoqueFisico.Quantidade")});
            this.SomaQuantidade.Dpi = 254F;
            this.SomaQuantidade.LocationFloat = new DevExpress.Utils.PointFloat(1637.771F, 0F);
            this.SomaQuantidade.Name = "SomaQuantidade";
            this.SomaQuantidade.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.SomaQuantidade.SizeF = new System.Drawing.SizeF(237.229F, 58.42F);
            this.SomaQuantidade.StylePriority.UseBorderDashStyle = false;
            this.SomaQuantidade.StylePriority.UseBorders = false;
            this.SomaQuantidade.StylePriority.UseTextAlignment = false;
            xrSummary1.FormatString = "{0:n}";
            xrSummary1.Running = DevExpress.XtraReports.UI.SummaryRunning.Group;
            this.SomaQuantidade.Summary = xrSummary1;
            this.SomaQuantidade.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            // 
            // bindingSource1
            // 
            this.bindingSource1.DataSource = typeof(MelriRa.Application.Main.Dto.Industrias.EstoquesFisico.ProdutoEstoqueFisicoDto);
            // 
            // GroupHeader1
            // 
            this.GroupHeader1.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrLabel1,
            this.lblDescricao,
            this.lblCodigoBarras,
            this.lblCodigoInterno});
            this.GroupHeader1.Dpi = 254F;
            this.GroupHeader1.Font = new System.Drawing.Font("Segoe UI Semibold", 11F);
            this.GroupHeader1.HeightF = 58.42F;
            this.GroupHeader1.Name = "GroupHeader1";
            this.GroupHeader1.StylePriority.UseFont = false;
            // 
            // lblDescricao
            // 
            this.lblDescricao.Borders = DevExpress.XtraPrinting.BorderSide.Bottom;
            this.lblDescricao.Dpi = 254F;
            this.lblDescricao.Font = new System.Drawing.Font("Segoe UI", 11F);
            this.lblDescricao.LocationFloat = new DevExpress.Utils.PointFloat(653.521F, 0F);
            this.lblDescricao.Name = "lblDescricao";
            this.lblDescricao.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.lblDescricao.SizeF = new System.Drawing.SizeF(984.2505F, 58.42F);
            this.lblDescricao.StylePriority.UseBorders = false;
            this.lblDescricao.StylePriority.UseFont = false;
            this.lblDescricao.Text = "Descrição do produto";
            // 
            // lblCodigoBarras
            // 
            this.lblCodigoBarras.Borders = DevExpress.XtraPrinting.BorderSide.Bottom;
            this.lblCodigoBarras.Dpi = 254F;
            this.lblCodigoBarras.Font = new System.Drawing.Font("Segoe UI", 11F);
            this.lblCodigoBarras.LocationFloat = new DevExpress.Utils.PointFloat(306.9168F, 0F);
            this.lblCodigoBarras.Name = "lblCodigoBarras";
            this.lblCodigoBarras.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.lblCodigoBarras.SizeF = new System.Drawing.SizeF(346.6042F, 58.42F);
            this.lblCodigoBarras.StylePriority.UseBorders = false;
            this.lblCodigoBarras.StylePriority.UseFont = false;
            this.lblCodigoBarras.StylePriority.UseTextAlignment = false;
            this.lblCodigoBarras.Text = "Código de barras";
            this.lblCodigoBarras.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // lblCodigoInterno
            // 
            this.lblCodigoInterno.Borders = DevExpress.XtraPrinting.BorderSide.Bottom;
            this.lblCodigoInterno.Dpi = 254F;
            this.lblCodigoInterno.Font = new System.Drawing.Font("Segoe UI", 11F);
            this.lblCodigoInterno.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            this.lblCodigoInterno.Name = "lblCodigoInterno";
            this.lblCodigoInterno.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.lblCodigoInterno.SizeF = new System.Drawing.SizeF(306.9168F, 58.42F);
            this.lblCodigoInterno.StylePriority.UseBorders = false;
            this.lblCodigoInterno.StylePriority.UseFont = false;
            this.lblCodigoInterno.StylePriority.UseTextAlignment = false;
            this.lblCodigoInterno.Text = "Código interno";
            this.lblCodigoInterno.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // Informacao
            // 
            this.Informacao.CanShrink = true;
            this.Informacao.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Rtf", null, "QuantidadesEstoqueFisico.Informacao")});
            this.Informacao.Dpi = 254F;
            this.Informacao.Font = new System.Drawing.Font("Segoe UI", 10F);
            this.Informacao.LocationFloat = new DevExpress.Utils.PointFloat(50F, 58F);
            this.Informacao.Name = "Informacao";
            this.Informacao.SerializableRtfString = resources.GetString("Informacao.SerializableRtfString");
            this.Informacao.SizeF = new System.Drawing.SizeF(1650F, 58F);
            this.Informacao.BeforePrint += new System.Drawing.Printing.PrintEventHandler(this.informacao_BeforePrint);
            // 
            // xrLabel1
            // 
            this.xrLabel1.Borders = DevExpress.XtraPrinting.BorderSide.Bottom;
            this.xrLabel1.Dpi = 254F;
            this.xrLabel1.Font = new System.Drawing.Font("Segoe UI", 11F);
            this.xrLabel1.LocationFloat = new DevExpress.Utils.PointFloat(1637.771F, 0F);
            this.xrLabel1.Name = "xrLabel1";
            this.xrLabel1.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel1.SizeF = new System.Drawing.SizeF(247.8127F, 58.42F);
            this.xrLabel1.StylePriority.UseBorders = false;
            this.xrLabel1.StylePriority.UseFont = false;
            this.xrLabel1.StylePriority.UseTextAlignment = false;
            this.xrLabel1.Text = "Quantidade";
            this.xrLabel1.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            // 
            // linha
            // 
            this.linha.Dpi = 254F;
            this.linha.LineWidth = 3;
            this.linha.LocationFloat = new DevExpress.Utils.PointFloat(2.645833F, 63.5F);
            this.linha.Name = "linha";
            this.linha.SizeF = new System.Drawing.SizeF(1894.417F, 5.291664F);
            // 
            // linhaInformacao
            // 
            this.linhaInformacao.Dpi = 254F;
            this.linhaInformacao.LineWidth = 3;
            this.linhaInformacao.LocationFloat = new DevExpress.Utils.PointFloat(0F, 116F);
            this.linhaInformacao.Name = "linhaInformacao";
            this.linhaInformacao.SizeF = new System.Drawing.SizeF(1895F, 5F);
            // 
            // ProdutosPorEstoqueFisico
            // 
            this.Bands.AddRange(new DevExpress.XtraReports.UI.Band[] {
            this.Detail,
            this.TopMargin,
            this.BottomMargin,
            this.quantidades,
            this.GroupHeader1});
            this.DataSource = this.bindingSource1;
            this.Dpi = 254F;
            this.Font = new System.Drawing.Font("Segoe UI", 10F);
            this.Margins = new System.Drawing.Printing.Margins(0, 0, 0, 0);
            this.PageHeight = 2970;
            this.PageWidth = 1900;
            this.PaperKind = System.Drawing.Printing.PaperKind.Custom;
            this.ReportUnit = DevExpress.XtraReports.UI.ReportUnit.TenthsOfAMillimeter;
            this.Version = "15.2";
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Informacao)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();

        }

        #endregion

        private DevExpress.XtraReports.UI.DetailBand Detail;
        private DevExpress.XtraReports.UI.TopMarginBand TopMargin;
        private DevExpress.XtraReports.UI.BottomMarginBand BottomMargin;
        private System.Windows.Forms.BindingSource bindingSource1;
        private DevExpress.XtraReports.UI.XRLabel CodigoInterno;
        private DevExpress.XtraReports.UI.DetailReportBand quantidades;
        private DevExpress.XtraReports.UI.DetailBand DetailQuantidade;
        private DevExpress.XtraReports.UI.XRLabel Quantidade;
        private DevExpress.XtraReports.UI.XRLabel EstoqueFisico;
        private DevExpress.XtraReports.UI.GroupHeaderBand GroupHeader1;
        private DevExpress.XtraReports.UI.XRLabel lblDescricao;
        private DevExpress.XtraReports.UI.XRLabel lblCodigoBarras;
        private DevExpress.XtraReports.UI.XRLabel lblCodigoInterno;
        private DevExpress.XtraReports.UI.XRLabel Descricao;
        private DevExpress.XtraReports.UI.XRLabel CodigoBarras;
        private DevExpress.XtraReports.UI.GroupFooterBand GroupFooterQuantidade;
        private DevExpress.XtraReports.UI.XRLabel SomaQuantidade;
        private DevExpress.XtraReports.UI.XRLabel lblQuantidadeTotal;
        private DevExpress.XtraReports.UI.XRRichText Informacao;
        private DevExpress.XtraReports.UI.XRLabel xrLabel1;
        private DevExpress.XtraReports.UI.XRLine linha;
        private DevExpress.XtraReports.UI.XRLine linhaInformacao;
    }
}
