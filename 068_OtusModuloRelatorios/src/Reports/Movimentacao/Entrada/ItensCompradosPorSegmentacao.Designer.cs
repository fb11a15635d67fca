namespace Otus.Modulo.Relatorios.Reports.Movimentacao.Entrada
{
    partial class ItensCompradosPorSegmentacao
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
            DevExpress.XtraReports.UI.XRSummary xrSummary2 = new DevExpress.XtraReports.UI.XRSummary();
            this.Detail = new DevExpress.XtraReports.UI.DetailBand();
            this.Tipo = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel12 = new DevExpress.XtraReports.UI.XRLabel();
            this.Saida = new DevExpress.XtraReports.UI.XRLabel();
            this.Pessoa = new DevExpress.XtraReports.UI.XRLabel();
            this.Emissao = new DevExpress.XtraReports.UI.XRLabel();
            this.Numero = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel11 = new DevExpress.XtraReports.UI.XRLabel();
            this.Quantidade = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel63 = new DevExpress.XtraReports.UI.XRLabel();
            this.Descricao = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel13 = new DevExpress.XtraReports.UI.XRLabel();
            this.TopMargin = new DevExpress.XtraReports.UI.TopMarginBand();
            this.BottomMargin = new DevExpress.XtraReports.UI.BottomMarginBand();
            this.GroupHeader1 = new DevExpress.XtraReports.UI.GroupHeaderBand();
            this.TTipo = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel4 = new DevExpress.XtraReports.UI.XRLabel();
            this.TSaida = new DevExpress.XtraReports.UI.XRLabel();
            this.TPessoa = new DevExpress.XtraReports.UI.XRLabel();
            this.TEmissao = new DevExpress.XtraReports.UI.XRLabel();
            this.TNumero = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel5 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel3 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel64 = new DevExpress.XtraReports.UI.XRLabel();
            this.TQuantidade = new DevExpress.XtraReports.UI.XRLabel();
            this.TDescricao = new DevExpress.XtraReports.UI.XRLabel();
            this.seriais = new DevExpress.XtraReports.UI.FormattingRule();
            this.gradeSeriais = new DevExpress.XtraReports.UI.FormattingRule();
            this.grades = new DevExpress.XtraReports.UI.FormattingRule();
            this.loteSeriais = new DevExpress.XtraReports.UI.FormattingRule();
            this.loteGradeSeriais = new DevExpress.XtraReports.UI.FormattingRule();
            this.loteGrades = new DevExpress.XtraReports.UI.FormattingRule();
            this.lotes = new DevExpress.XtraReports.UI.FormattingRule();
            this.componentes = new DevExpress.XtraReports.UI.FormattingRule();
            this.abastecimentos = new DevExpress.XtraReports.UI.FormattingRule();
            this.bindingSource1 = new System.Windows.Forms.BindingSource(this.components);
            this.ReportFooter = new DevExpress.XtraReports.UI.ReportFooterBand();
            this.xrLabel1 = new DevExpress.XtraReports.UI.XRLabel();
            this.SQuantidade = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLine2 = new DevExpress.XtraReports.UI.XRLine();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            // 
            // Detail
            // 
            this.Detail.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.Tipo,
            this.xrLabel12,
            this.Saida,
            this.Pessoa,
            this.Emissao,
            this.Numero,
            this.xrLabel11,
            this.Quantidade,
            this.xrLabel63,
            this.Descricao});
            this.Detail.Dpi = 254F;
            this.Detail.Font = new System.Drawing.Font("Segoe UI", 10F);
            this.Detail.HeightF = 58F;
            this.Detail.Name = "Detail";
            this.Detail.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 254F);
            this.Detail.StylePriority.UseFont = false;
            this.Detail.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // Tipo
            // 
            this.Tipo.BorderColor = System.Drawing.Color.LightGray;
            this.Tipo.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.Tipo.BorderWidth = 2F;
            this.Tipo.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "TipoMovimentacao", "{0:dd/MM/yyyy}")});
            this.Tipo.Dpi = 254F;
            this.Tipo.LocationFloat = new DevExpress.Utils.PointFloat(2385.765F, 0F);
            this.Tipo.Name = "Tipo";
            this.Tipo.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.Tipo.SizeF = new System.Drawing.SizeF(324.2354F, 58F);
            this.Tipo.StylePriority.UseBorderColor = false;
            this.Tipo.StylePriority.UseBorders = false;
            this.Tipo.StylePriority.UseBorderWidth = false;
            this.Tipo.StylePriority.UseTextAlignment = false;
            this.Tipo.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // xrLabel12
            // 
            this.xrLabel12.BorderColor = System.Drawing.Color.LightGray;
            this.xrLabel12.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.xrLabel12.BorderWidth = 2F;
            this.xrLabel12.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "Total", "{0:#,0.00##}")});
            this.xrLabel12.Dpi = 254F;
            this.xrLabel12.LocationFloat = new DevExpress.Utils.PointFloat(2710F, 0F);
            this.xrLabel12.Name = "xrLabel12";
            this.xrLabel12.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel12.SizeF = new System.Drawing.SizeF(260.0002F, 57.99999F);
            this.xrLabel12.StylePriority.UseBorderColor = false;
            this.xrLabel12.StylePriority.UseBorders = false;
            this.xrLabel12.StylePriority.UseBorderWidth = false;
            this.xrLabel12.StylePriority.UsePadding = false;
            this.xrLabel12.StylePriority.UseTextAlignment = false;
            this.xrLabel12.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            // 
            // Saida
            // 
            this.Saida.BorderColor = System.Drawing.Color.LightGray;
            this.Saida.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.Saida.BorderWidth = 2F;
            this.Saida.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "DataHoraSaida", "{0:dd/MM/yyyy}")});
            this.Saida.Dpi = 254F;
            this.Saida.LocationFloat = new DevExpress.Utils.PointFloat(2154.869F, 0F);
            this.Saida.Name = "Saida";
            this.Saida.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.Saida.SizeF = new System.Drawing.SizeF(230.8958F, 58F);
            this.Saida.StylePriority.UseBorderColor = false;
            this.Saida.StylePriority.UseBorders = false;
            this.Saida.StylePriority.UseBorderWidth = false;
            this.Saida.StylePriority.UseTextAlignment = false;
            this.Saida.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopCenter;
            // 
            // Pessoa
            // 
            this.Pessoa.BorderColor = System.Drawing.Color.LightGray;
            this.Pessoa.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.Pessoa.BorderWidth = 2F;
            this.Pessoa.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "NomePessoa")});
            this.Pessoa.Dpi = 254F;
            this.Pessoa.LocationFloat = new DevExpress.Utils.PointFloat(1255.98F, 0F);
            this.Pessoa.Name = "Pessoa";
            this.Pessoa.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.Pessoa.SizeF = new System.Drawing.SizeF(490.722F, 58F);
            this.Pessoa.StylePriority.UseBorderColor = false;
            this.Pessoa.StylePriority.UseBorders = false;
            this.Pessoa.StylePriority.UseBorderWidth = false;
            // 
            // Emissao
            // 
            this.Emissao.BorderColor = System.Drawing.Color.LightGray;
            this.Emissao.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.Emissao.BorderWidth = 2F;
            this.Emissao.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "DataHora", "{0:dd/MM/yyyy}")});
            this.Emissao.Dpi = 254F;
            this.Emissao.LocationFloat = new DevExpress.Utils.PointFloat(1923.973F, 0F);
            this.Emissao.Name = "Emissao";
            this.Emissao.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.Emissao.SizeF = new System.Drawing.SizeF(230.8956F, 58F);
            this.Emissao.StylePriority.UseBorderColor = false;
            this.Emissao.StylePriority.UseBorders = false;
            this.Emissao.StylePriority.UseBorderWidth = false;
            this.Emissao.StylePriority.UseTextAlignment = false;
            this.Emissao.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopCenter;
            // 
            // Numero
            // 
            this.Numero.BorderColor = System.Drawing.Color.LightGray;
            this.Numero.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.Numero.BorderWidth = 2F;
            this.Numero.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "Numero")});
            this.Numero.Dpi = 254F;
            this.Numero.LocationFloat = new DevExpress.Utils.PointFloat(1746.702F, 0F);
            this.Numero.Name = "Numero";
            this.Numero.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.Numero.SizeF = new System.Drawing.SizeF(177.2712F, 58F);
            this.Numero.StylePriority.UseBorderColor = false;
            this.Numero.StylePriority.UseBorders = false;
            this.Numero.StylePriority.UseBorderWidth = false;
            this.Numero.StylePriority.UseTextAlignment = false;
            this.Numero.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopCenter;
            // 
            // xrLabel11
            // 
            this.xrLabel11.BorderColor = System.Drawing.Color.LightGray;
            this.xrLabel11.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.xrLabel11.BorderWidth = 2F;
            this.xrLabel11.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "CodigoBarras")});
            this.xrLabel11.Dpi = 254F;
            this.xrLabel11.LocationFloat = new DevExpress.Utils.PointFloat(220.0007F, 0F);
            this.xrLabel11.Name = "xrLabel11";
            this.xrLabel11.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel11.SizeF = new System.Drawing.SizeF(274.9688F, 58F);
            this.xrLabel11.StylePriority.UseBorderColor = false;
            this.xrLabel11.StylePriority.UseBorders = false;
            this.xrLabel11.StylePriority.UseBorderWidth = false;
            // 
            // Quantidade
            // 
            this.Quantidade.BorderColor = System.Drawing.Color.LightGray;
            this.Quantidade.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.Quantidade.BorderWidth = 2F;
            this.Quantidade.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "Quantidade", "{0:#,0.00##}")});
            this.Quantidade.Dpi = 254F;
            this.Quantidade.LocationFloat = new DevExpress.Utils.PointFloat(1060.188F, 0F);
            this.Quantidade.Name = "Quantidade";
            this.Quantidade.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 20, 0, 0, 254F);
            this.Quantidade.SizeF = new System.Drawing.SizeF(195.792F, 57.99999F);
            this.Quantidade.StylePriority.UseBorderColor = false;
            this.Quantidade.StylePriority.UseBorders = false;
            this.Quantidade.StylePriority.UseBorderWidth = false;
            this.Quantidade.StylePriority.UsePadding = false;
            this.Quantidade.StylePriority.UseTextAlignment = false;
            this.Quantidade.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            // 
            // xrLabel63
            // 
            this.xrLabel63.BorderColor = System.Drawing.Color.LightGray;
            this.xrLabel63.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.xrLabel63.BorderWidth = 2F;
            this.xrLabel63.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "CodigoInterno")});
            this.xrLabel63.Dpi = 254F;
            this.xrLabel63.LocationFloat = new DevExpress.Utils.PointFloat(41.32944F, 0F);
            this.xrLabel63.Name = "xrLabel63";
            this.xrLabel63.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel63.SizeF = new System.Drawing.SizeF(178.6713F, 58F);
            this.xrLabel63.StylePriority.UseBorderColor = false;
            this.xrLabel63.StylePriority.UseBorders = false;
            this.xrLabel63.StylePriority.UseBorderWidth = false;
            // 
            // Descricao
            // 
            this.Descricao.BorderColor = System.Drawing.Color.LightGray;
            this.Descricao.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.Descricao.BorderWidth = 2F;
            this.Descricao.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "Descricao")});
            this.Descricao.Dpi = 254F;
            this.Descricao.LocationFloat = new DevExpress.Utils.PointFloat(494.9695F, 0F);
            this.Descricao.Name = "Descricao";
            this.Descricao.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.Descricao.SizeF = new System.Drawing.SizeF(565.218F, 58F);
            this.Descricao.StylePriority.UseBorderColor = false;
            this.Descricao.StylePriority.UseBorders = false;
            this.Descricao.StylePriority.UseBorderWidth = false;
            // 
            // xrLabel13
            // 
            this.xrLabel13.BackColor = System.Drawing.Color.Gainsboro;
            this.xrLabel13.BorderColor = System.Drawing.Color.LightGray;
            this.xrLabel13.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.xrLabel13.BorderWidth = 2F;
            this.xrLabel13.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "Segmentacao")});
            this.xrLabel13.Dpi = 254F;
            this.xrLabel13.LocationFloat = new DevExpress.Utils.PointFloat(288.3965F, 0F);
            this.xrLabel13.Name = "xrLabel13";
            this.xrLabel13.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel13.SizeF = new System.Drawing.SizeF(2681.604F, 58.41998F);
            this.xrLabel13.StylePriority.UseBackColor = false;
            this.xrLabel13.StylePriority.UseBorderColor = false;
            this.xrLabel13.StylePriority.UseBorders = false;
            this.xrLabel13.StylePriority.UseBorderWidth = false;
            this.xrLabel13.StylePriority.UseTextAlignment = false;
            this.xrLabel13.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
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
            // GroupHeader1
            // 
            this.GroupHeader1.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.TTipo,
            this.xrLabel4,
            this.TSaida,
            this.TPessoa,
            this.TEmissao,
            this.TNumero,
            this.xrLabel5,
            this.xrLabel3,
            this.xrLabel64,
            this.TQuantidade,
            this.TDescricao,
            this.xrLabel13});
            this.GroupHeader1.Dpi = 254F;
            this.GroupHeader1.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.GroupHeader1.GroupFields.AddRange(new DevExpress.XtraReports.UI.GroupField[] {
            new DevExpress.XtraReports.UI.GroupField("CnpjEmpresa", DevExpress.XtraReports.UI.XRColumnSortOrder.Ascending),
            new DevExpress.XtraReports.UI.GroupField("Empresa", DevExpress.XtraReports.UI.XRColumnSortOrder.Ascending),
            new DevExpress.XtraReports.UI.GroupField("Segmentacao", DevExpress.XtraReports.UI.XRColumnSortOrder.Ascending)});
            this.GroupHeader1.HeightF = 146.7709F;
            this.GroupHeader1.Name = "GroupHeader1";
            this.GroupHeader1.StylePriority.UseFont = false;
            // 
            // TTipo
            // 
            this.TTipo.BorderDashStyle = DevExpress.XtraPrinting.BorderDashStyle.Dot;
            this.TTipo.Borders = DevExpress.XtraPrinting.BorderSide.Bottom;
            this.TTipo.Dpi = 254F;
            this.TTipo.LocationFloat = new DevExpress.Utils.PointFloat(2385.765F, 88.35063F);
            this.TTipo.Name = "TTipo";
            this.TTipo.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.TTipo.SizeF = new System.Drawing.SizeF(324.2354F, 58.42001F);
            this.TTipo.StylePriority.UseBorderDashStyle = false;
            this.TTipo.StylePriority.UseBorders = false;
            this.TTipo.Text = "Tipo";
            // 
            // xrLabel4
            // 
            this.xrLabel4.BorderDashStyle = DevExpress.XtraPrinting.BorderDashStyle.Dot;
            this.xrLabel4.Borders = DevExpress.XtraPrinting.BorderSide.Bottom;
            this.xrLabel4.Dpi = 254F;
            this.xrLabel4.LocationFloat = new DevExpress.Utils.PointFloat(2710F, 88.35071F);
            this.xrLabel4.Name = "xrLabel4";
            this.xrLabel4.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel4.SizeF = new System.Drawing.SizeF(260F, 58.41995F);
            this.xrLabel4.StylePriority.UseBorderDashStyle = false;
            this.xrLabel4.StylePriority.UseBorders = false;
            this.xrLabel4.StylePriority.UseTextAlignment = false;
            this.xrLabel4.Text = "Total";
            this.xrLabel4.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            // 
            // TSaida
            // 
            this.TSaida.BorderDashStyle = DevExpress.XtraPrinting.BorderDashStyle.Dot;
            this.TSaida.Borders = DevExpress.XtraPrinting.BorderSide.Bottom;
            this.TSaida.Dpi = 254F;
            this.TSaida.LocationFloat = new DevExpress.Utils.PointFloat(2154.869F, 88.35088F);
            this.TSaida.Name = "TSaida";
            this.TSaida.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.TSaida.SizeF = new System.Drawing.SizeF(230.8956F, 58.41994F);
            this.TSaida.StylePriority.UseBorderDashStyle = false;
            this.TSaida.StylePriority.UseBorders = false;
            this.TSaida.StylePriority.UseTextAlignment = false;
            this.TSaida.Text = "Saída";
            this.TSaida.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopCenter;
            // 
            // TPessoa
            // 
            this.TPessoa.BorderDashStyle = DevExpress.XtraPrinting.BorderDashStyle.Dot;
            this.TPessoa.Borders = DevExpress.XtraPrinting.BorderSide.Bottom;
            this.TPessoa.Dpi = 254F;
            this.TPessoa.LocationFloat = new DevExpress.Utils.PointFloat(1255.98F, 88.35071F);
            this.TPessoa.Name = "TPessoa";
            this.TPessoa.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.TPessoa.SizeF = new System.Drawing.SizeF(490.722F, 58.42001F);
            this.TPessoa.StylePriority.UseBorderDashStyle = false;
            this.TPessoa.StylePriority.UseBorders = false;
            this.TPessoa.Text = "Pessoa";
            // 
            // TEmissao
            // 
            this.TEmissao.BorderDashStyle = DevExpress.XtraPrinting.BorderDashStyle.Dot;
            this.TEmissao.Borders = DevExpress.XtraPrinting.BorderSide.Bottom;
            this.TEmissao.Dpi = 254F;
            this.TEmissao.LocationFloat = new DevExpress.Utils.PointFloat(1923.973F, 88.35088F);
            this.TEmissao.Name = "TEmissao";
            this.TEmissao.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.TEmissao.SizeF = new System.Drawing.SizeF(230.8956F, 58.41994F);
            this.TEmissao.StylePriority.UseBorderDashStyle = false;
            this.TEmissao.StylePriority.UseBorders = false;
            this.TEmissao.StylePriority.UseTextAlignment = false;
            this.TEmissao.Text = "Emissão";
            this.TEmissao.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopCenter;
            // 
            // TNumero
            // 
            this.TNumero.BorderDashStyle = DevExpress.XtraPrinting.BorderDashStyle.Dot;
            this.TNumero.Borders = DevExpress.XtraPrinting.BorderSide.Bottom;
            this.TNumero.Dpi = 254F;
            this.TNumero.LocationFloat = new DevExpress.Utils.PointFloat(1746.702F, 88.35079F);
            this.TNumero.Name = "TNumero";
            this.TNumero.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.TNumero.SizeF = new System.Drawing.SizeF(177.2712F, 58.41998F);
            this.TNumero.StylePriority.UseBorderDashStyle = false;
            this.TNumero.StylePriority.UseBorders = false;
            this.TNumero.StylePriority.UseTextAlignment = false;
            this.TNumero.Text = "Número";
            this.TNumero.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopCenter;
            // 
            // xrLabel5
            // 
            this.xrLabel5.BackColor = System.Drawing.Color.Gainsboro;
            this.xrLabel5.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.xrLabel5.Dpi = 254F;
            this.xrLabel5.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            this.xrLabel5.Name = "xrLabel5";
            this.xrLabel5.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel5.SizeF = new System.Drawing.SizeF(288.3964F, 58.41998F);
            this.xrLabel5.StylePriority.UseBackColor = false;
            this.xrLabel5.StylePriority.UseBorders = false;
            this.xrLabel5.StylePriority.UseTextAlignment = false;
            this.xrLabel5.Text = "Segmentação:";
            this.xrLabel5.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // xrLabel3
            // 
            this.xrLabel3.BorderDashStyle = DevExpress.XtraPrinting.BorderDashStyle.Dot;
            this.xrLabel3.Borders = DevExpress.XtraPrinting.BorderSide.Bottom;
            this.xrLabel3.Dpi = 254F;
            this.xrLabel3.LocationFloat = new DevExpress.Utils.PointFloat(220.0007F, 88.3508F);
            this.xrLabel3.Name = "xrLabel3";
            this.xrLabel3.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel3.SizeF = new System.Drawing.SizeF(274.9688F, 58.42001F);
            this.xrLabel3.StylePriority.UseBorderDashStyle = false;
            this.xrLabel3.StylePriority.UseBorders = false;
            this.xrLabel3.Text = "Barras";
            // 
            // xrLabel64
            // 
            this.xrLabel64.BorderDashStyle = DevExpress.XtraPrinting.BorderDashStyle.Dot;
            this.xrLabel64.Borders = DevExpress.XtraPrinting.BorderSide.Bottom;
            this.xrLabel64.Dpi = 254F;
            this.xrLabel64.LocationFloat = new DevExpress.Utils.PointFloat(41.32944F, 88.35079F);
            this.xrLabel64.Name = "xrLabel64";
            this.xrLabel64.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel64.SizeF = new System.Drawing.SizeF(178.6713F, 58.42002F);
            this.xrLabel64.StylePriority.UseBorderDashStyle = false;
            this.xrLabel64.StylePriority.UseBorders = false;
            this.xrLabel64.Text = "Código";
            // 
            // TQuantidade
            // 
            this.TQuantidade.BorderDashStyle = DevExpress.XtraPrinting.BorderDashStyle.Dot;
            this.TQuantidade.Borders = DevExpress.XtraPrinting.BorderSide.Bottom;
            this.TQuantidade.Dpi = 254F;
            this.TQuantidade.LocationFloat = new DevExpress.Utils.PointFloat(1060.188F, 88.35079F);
            this.TQuantidade.Name = "TQuantidade";
            this.TQuantidade.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 20, 0, 0, 254F);
            this.TQuantidade.SizeF = new System.Drawing.SizeF(195.792F, 58.42002F);
            this.TQuantidade.StylePriority.UseBorderDashStyle = false;
            this.TQuantidade.StylePriority.UseBorders = false;
            this.TQuantidade.StylePriority.UsePadding = false;
            this.TQuantidade.StylePriority.UseTextAlignment = false;
            this.TQuantidade.Text = "Qtd";
            this.TQuantidade.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            // 
            // TDescricao
            // 
            this.TDescricao.BorderDashStyle = DevExpress.XtraPrinting.BorderDashStyle.Dot;
            this.TDescricao.Borders = DevExpress.XtraPrinting.BorderSide.Bottom;
            this.TDescricao.Dpi = 254F;
            this.TDescricao.LocationFloat = new DevExpress.Utils.PointFloat(494.9695F, 88.35079F);
            this.TDescricao.Name = "TDescricao";
            this.TDescricao.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.TDescricao.SizeF = new System.Drawing.SizeF(565.218F, 58.42002F);
            this.TDescricao.StylePriority.UseBorderDashStyle = false;
            this.TDescricao.StylePriority.UseBorders = false;
            this.TDescricao.Text = "Descrição";
            // 
            // seriais
            // 
            this.seriais.Condition = "[Seriais][].Count() > 0";
            this.seriais.Formatting.Visible = DevExpress.Utils.DefaultBoolean.True;
            this.seriais.Name = "seriais";
            // 
            // gradeSeriais
            // 
            this.gradeSeriais.Condition = "[Seriais][].Count() > 0";
            this.gradeSeriais.DataMember = "Grades";
            this.gradeSeriais.Formatting.Visible = DevExpress.Utils.DefaultBoolean.True;
            this.gradeSeriais.Name = "gradeSeriais";
            // 
            // grades
            // 
            this.grades.Condition = "[Grades][].Count() > 0";
            this.grades.Formatting.Visible = DevExpress.Utils.DefaultBoolean.True;
            this.grades.Name = "grades";
            // 
            // loteSeriais
            // 
            this.loteSeriais.Condition = "[Seriais][].Count() > 0";
            this.loteSeriais.DataMember = "Lotes";
            this.loteSeriais.Formatting.Visible = DevExpress.Utils.DefaultBoolean.True;
            this.loteSeriais.Name = "loteSeriais";
            // 
            // loteGradeSeriais
            // 
            this.loteGradeSeriais.Condition = "[Seriais][].Count() > 0";
            this.loteGradeSeriais.DataMember = "Lotes.Grades";
            this.loteGradeSeriais.Formatting.Visible = DevExpress.Utils.DefaultBoolean.True;
            this.loteGradeSeriais.Name = "loteGradeSeriais";
            // 
            // loteGrades
            // 
            this.loteGrades.Condition = "[Grades][].Count() > 0";
            this.loteGrades.DataMember = "Lotes";
            this.loteGrades.Formatting.Visible = DevExpress.Utils.DefaultBoolean.True;
            this.loteGrades.Name = "loteGrades";
            // 
            // lotes
            // 
            this.lotes.Condition = "[Lotes][].Count() > 0";
            this.lotes.Formatting.Visible = DevExpress.Utils.DefaultBoolean.True;
            this.lotes.Name = "lotes";
            // 
            // componentes
            // 
            this.componentes.Condition = "[Componentes][].Count() > 0";
            this.componentes.Formatting.Visible = DevExpress.Utils.DefaultBoolean.True;
            this.componentes.Name = "componentes";
            // 
            // abastecimentos
            // 
            this.abastecimentos.Condition = "[Abastecimentos][].Count() > 0";
            this.abastecimentos.Formatting.Visible = DevExpress.Utils.DefaultBoolean.True;
            this.abastecimentos.Name = "abastecimentos";
            // 
            // bindingSource1
            // 
            this.bindingSource1.DataSource = typeof(MelriRa.Application.Main.Dto.Movimentacoes.Relatorios.ItemMovimentadoDto);
            // 
            // ReportFooter
            // 
            this.ReportFooter.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrLabel1,
            this.SQuantidade,
            this.xrLine2});
            this.ReportFooter.Dpi = 254F;
            this.ReportFooter.HeightF = 68.79166F;
            this.ReportFooter.Name = "ReportFooter";
            // 
            // xrLabel1
            // 
            this.xrLabel1.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.xrLabel1.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "Total")});
            this.xrLabel1.Dpi = 254F;
            this.xrLabel1.Font = new System.Drawing.Font("Segoe UI Semibold", 11F);
            this.xrLabel1.LocationFloat = new DevExpress.Utils.PointFloat(2710F, 5.29166F);
            this.xrLabel1.Name = "xrLabel1";
            this.xrLabel1.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel1.SizeF = new System.Drawing.SizeF(260F, 58.42F);
            this.xrLabel1.StylePriority.UseBorders = false;
            this.xrLabel1.StylePriority.UseFont = false;
            this.xrLabel1.StylePriority.UseTextAlignment = false;
            xrSummary1.FormatString = "{0:n2}";
            xrSummary1.Running = DevExpress.XtraReports.UI.SummaryRunning.Report;
            this.xrLabel1.Summary = xrSummary1;
            this.xrLabel1.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            // 
            // SQuantidade
            // 
            this.SQuantidade.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.SQuantidade.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "Quantidade")});
            this.SQuantidade.Dpi = 254F;
            this.SQuantidade.Font = new System.Drawing.Font("Segoe UI Semibold", 11F);
            this.SQuantidade.LocationFloat = new DevExpress.Utils.PointFloat(1060F, 5.29166F);
            this.SQuantidade.Name = "SQuantidade";
            this.SQuantidade.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 20, 0, 0, 254F);
            this.SQuantidade.SizeF = new System.Drawing.SizeF(260F, 58.42F);
            this.SQuantidade.StylePriority.UseBorders = false;
            this.SQuantidade.StylePriority.UseFont = false;
            this.SQuantidade.StylePriority.UsePadding = false;
            this.SQuantidade.StylePriority.UseTextAlignment = false;
            xrSummary2.FormatString = "{0:n2}";
            xrSummary2.Running = DevExpress.XtraReports.UI.SummaryRunning.Report;
            this.SQuantidade.Summary = xrSummary2;
            this.SQuantidade.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            // 
            // xrLine2
            // 
            this.xrLine2.Dpi = 254F;
            this.xrLine2.LineWidth = 3;
            this.xrLine2.LocationFloat = new DevExpress.Utils.PointFloat(41.32936F, 0F);
            this.xrLine2.Name = "xrLine2";
            this.xrLine2.SizeF = new System.Drawing.SizeF(2928.672F, 5.291667F);
            // 
            // ItensCompradosPorSegmentacao
            // 
            this.Bands.AddRange(new DevExpress.XtraReports.UI.Band[] {
            this.Detail,
            this.TopMargin,
            this.BottomMargin,
            this.GroupHeader1,
            this.ReportFooter});
            this.DataSource = this.bindingSource1;
            this.Dpi = 254F;
            this.FormattingRuleSheet.AddRange(new DevExpress.XtraReports.UI.FormattingRule[] {
            this.seriais,
            this.grades,
            this.gradeSeriais,
            this.lotes,
            this.loteSeriais,
            this.loteGrades,
            this.loteGradeSeriais,
            this.componentes,
            this.abastecimentos});
            this.Landscape = true;
            this.Margins = new System.Drawing.Printing.Margins(0, 0, 0, 0);
            this.PageHeight = 2100;
            this.PageWidth = 2970;
            this.PaperKind = System.Drawing.Printing.PaperKind.A4;
            this.ReportUnit = DevExpress.XtraReports.UI.ReportUnit.TenthsOfAMillimeter;
            this.Version = "15.2";
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();

        }

        #endregion

        private DevExpress.XtraReports.UI.DetailBand Detail;
        private DevExpress.XtraReports.UI.TopMarginBand TopMargin;
        private DevExpress.XtraReports.UI.BottomMarginBand BottomMargin;
        private DevExpress.XtraReports.UI.XRLabel Descricao;
        private System.Windows.Forms.BindingSource bindingSource1;
        private DevExpress.XtraReports.UI.GroupHeaderBand GroupHeader1;
        private DevExpress.XtraReports.UI.XRLabel TQuantidade;
        private DevExpress.XtraReports.UI.XRLabel TDescricao;
        private DevExpress.XtraReports.UI.FormattingRule seriais;
        private DevExpress.XtraReports.UI.FormattingRule grades;
        private DevExpress.XtraReports.UI.FormattingRule gradeSeriais;
        private DevExpress.XtraReports.UI.FormattingRule lotes;
        private DevExpress.XtraReports.UI.FormattingRule loteSeriais;
        private DevExpress.XtraReports.UI.FormattingRule loteGrades;
        private DevExpress.XtraReports.UI.FormattingRule loteGradeSeriais;
        private DevExpress.XtraReports.UI.FormattingRule componentes;
        private DevExpress.XtraReports.UI.FormattingRule abastecimentos;
        private DevExpress.XtraReports.UI.XRLabel xrLabel63;
        private DevExpress.XtraReports.UI.XRLabel xrLabel64;
        private DevExpress.XtraReports.UI.XRLabel Quantidade;
        private DevExpress.XtraReports.UI.XRLabel xrLabel11;
        private DevExpress.XtraReports.UI.XRLabel TEmissao;
        private DevExpress.XtraReports.UI.XRLabel TNumero;
        private DevExpress.XtraReports.UI.XRLabel xrLabel5;
        private DevExpress.XtraReports.UI.XRLabel xrLabel3;
        private DevExpress.XtraReports.UI.XRLabel Emissao;
        private DevExpress.XtraReports.UI.XRLabel Numero;
        private DevExpress.XtraReports.UI.XRLabel xrLabel13;
        private DevExpress.XtraReports.UI.XRLabel Pessoa;
        private DevExpress.XtraReports.UI.XRLabel TPessoa;
        private DevExpress.XtraReports.UI.XRLabel xrLabel12;
        private DevExpress.XtraReports.UI.XRLabel Saida;
        private DevExpress.XtraReports.UI.XRLabel xrLabel4;
        private DevExpress.XtraReports.UI.XRLabel TSaida;
        private DevExpress.XtraReports.UI.XRLabel Tipo;
        private DevExpress.XtraReports.UI.XRLabel TTipo;
        private DevExpress.XtraReports.UI.ReportFooterBand ReportFooter;
        private DevExpress.XtraReports.UI.XRLabel xrLabel1;
        private DevExpress.XtraReports.UI.XRLabel SQuantidade;
        private DevExpress.XtraReports.UI.XRLine xrLine2;
    }
}
