using System.Drawing;
using DevExpress.Utils;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;

namespace Otus.Modulo.Relatorios.Reports.Movimentacao.Saida
{
    partial class ItensVendidos40Colunas
    {
        private System.ComponentModel.IContainer components;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            XRSummary xrSummary1 = new XRSummary();
            XRSummary xrSummary2 = new XRSummary();
            XRSummary xrSummary3 = new XRSummary();
            XRSummary xrSummary4 = new XRSummary();
            XRSummary xrSummary5 = new XRSummary();
            XRSummary xrSummary6 = new XRSummary();
            this.Detail = new DetailBand();
            this.xrLabel66 = new XRLabel();
            this.xrLabel63 = new XRLabel();
            this.xrLabel4 = new XRLabel();
            this.xrLabel3 = new XRLabel();
            this.xrLabel2 = new XRLabel();
            this.xrLabel1 = new XRLabel();
            this.TopMargin = new TopMarginBand();
            this.BottomMargin = new BottomMarginBand();
            this.GroupHeader1 = new GroupHeaderBand();
            this.xrLabel65 = new XRLabel();
            this.xrLabel64 = new XRLabel();
            this.xrLabel46 = new XRLabel();
            this.xrLabel45 = new XRLabel();
            this.xrLabel44 = new XRLabel();
            this.xrLabel10 = new XRLabel();
            this.xrLabel8 = new XRLabel();
            this.xrLabel7 = new XRLabel();
            this.xrLabel6 = new XRLabel();
            this.GroupFooter1 = new GroupFooterBand();
            this.xrLabel78 = new XRLabel();
            this.xrLabel75 = new XRLabel();
            this.xrLabel9 = new XRLabel();
            this.xrLabel5 = new XRLabel();
            this.xrLabel77 = new XRLabel();
            this.xrLabel12 = new XRLabel();
            this.xrLabel13 = new XRLabel();
            this.xrLabel14 = new XRLabel();
            this.detailSeriais = new DetailReportBand();
            this.Detail1 = new DetailBand();
            this.xrLabel15 = new XRLabel();
            this.GroupHeader2 = new GroupHeaderBand();
            this.xrLabel16 = new XRLabel();
            this.bindingSource1 = new System.Windows.Forms.BindingSource(this.components);
            this.seriais = new FormattingRule();
            this.detailGrade = new DetailReportBand();
            this.Detail2 = new DetailBand();
            this.xrLabel20 = new XRLabel();
            this.xrLabel19 = new XRLabel();
            this.xrLabel18 = new XRLabel();
            this.GroupHeader3 = new GroupHeaderBand();
            this.xrLabel23 = new XRLabel();
            this.xrLabel22 = new XRLabel();
            this.xrLabel21 = new XRLabel();
            this.xrLabel17 = new XRLabel();
            this.detailSeriaisGrade = new DetailReportBand();
            this.Detail3 = new DetailBand();
            this.xrLabel25 = new XRLabel();
            this.GroupHeader4 = new GroupHeaderBand();
            this.xrLabel24 = new XRLabel();
            this.gradeSeriais = new FormattingRule();
            this.grades = new FormattingRule();
            this.detailLote = new DetailReportBand();
            this.Detail4 = new DetailBand();
            this.xrLabel32 = new XRLabel();
            this.xrLabel31 = new XRLabel();
            this.xrLabel30 = new XRLabel();
            this.GroupHeader5 = new GroupHeaderBand();
            this.xrLabel29 = new XRLabel();
            this.xrLabel28 = new XRLabel();
            this.xrLabel27 = new XRLabel();
            this.xrLabel26 = new XRLabel();
            this.DetailReport1 = new DetailReportBand();
            this.Detail5 = new DetailBand();
            this.xrLabel34 = new XRLabel();
            this.GroupHeader6 = new GroupHeaderBand();
            this.xrLabel33 = new XRLabel();
            this.loteSeriais = new FormattingRule();
            this.DetailReport = new DetailReportBand();
            this.Detail6 = new DetailBand();
            this.xrLabel39 = new XRLabel();
            this.xrLabel40 = new XRLabel();
            this.xrLabel41 = new XRLabel();
            this.GroupHeader7 = new GroupHeaderBand();
            this.xrLabel36 = new XRLabel();
            this.xrLabel37 = new XRLabel();
            this.xrLabel38 = new XRLabel();
            this.xrLabel35 = new XRLabel();
            this.DetailReport2 = new DetailReportBand();
            this.Detail7 = new DetailBand();
            this.xrLabel43 = new XRLabel();
            this.GroupHeader8 = new GroupHeaderBand();
            this.xrLabel42 = new XRLabel();
            this.loteGradeSeriais = new FormattingRule();
            this.loteGrades = new FormattingRule();
            this.lotes = new FormattingRule();
            this.detailComponentes = new DetailReportBand();
            this.Detail8 = new DetailBand();
            this.xrLabel53 = new XRLabel();
            this.xrLabel48 = new XRLabel();
            this.xrLabel52 = new XRLabel();
            this.GroupHeader9 = new GroupHeaderBand();
            this.xrLabel51 = new XRLabel();
            this.xrLabel50 = new XRLabel();
            this.xrLabel49 = new XRLabel();
            this.xrLabel47 = new XRLabel();
            this.componentes = new FormattingRule();
            this.detailAbastecimentos = new DetailReportBand();
            this.Detail9 = new DetailBand();
            this.xrLabel62 = new XRLabel();
            this.xrLabel61 = new XRLabel();
            this.xrLabel60 = new XRLabel();
            this.xrLabel59 = new XRLabel();
            this.GroupHeader10 = new GroupHeaderBand();
            this.xrLabel58 = new XRLabel();
            this.xrLabel57 = new XRLabel();
            this.xrLabel56 = new XRLabel();
            this.xrLabel55 = new XRLabel();
            this.xrLabel54 = new XRLabel();
            this.abastecimentos = new FormattingRule();
            this.DetailReport3 = new DetailReportBand();
            this.Detail10 = new DetailBand();
            this.xrLabel71 = new XRLabel();
            this.xrLabel72 = new XRLabel();
            this.xrLabel73 = new XRLabel();
            this.GroupHeader11 = new GroupHeaderBand();
            this.xrLabel67 = new XRLabel();
            this.xrLabel68 = new XRLabel();
            this.xrLabel69 = new XRLabel();
            this.xrLabel70 = new XRLabel();
            this.GroupFooter2 = new GroupFooterBand();
            this.xrLabel74 = new XRLabel();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            // 
            // Detail
            // 
            this.Detail.Controls.AddRange(new XRControl[] {
            this.xrLabel66,
            this.xrLabel63,
            this.xrLabel4,
            this.xrLabel3,
            this.xrLabel2,
            this.xrLabel1});
            this.Detail.Dpi = 254F;
            this.Detail.Font = new Font("Segoe UI", 10F);
            this.Detail.HeightF = 94.83334F;
            this.Detail.Name = "Detail";
            this.Detail.Padding = new PaddingInfo(0, 0, 0, 0, 254F);
            this.Detail.StylePriority.UseFont = false;
            this.Detail.TextAlignment = TextAlignment.TopLeft;
            // 
            // xrLabel66
            // 
            this.xrLabel66.BorderColor = Color.LightGray;
            this.xrLabel66.Borders = BorderSide.Top;
            this.xrLabel66.BorderWidth = 2F;
            this.xrLabel66.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "QuantidadeMovimentacoes", "{0:#,#}")});
            this.xrLabel66.Dpi = 254F;
            this.xrLabel66.Font = new Font("Segoe UI", 9F);
            this.xrLabel66.LocationFloat = new PointFloat(493.9796F, 0F);
            this.xrLabel66.Name = "xrLabel66";
            this.xrLabel66.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel66.SizeF = new SizeF(206.0204F, 47.41666F);
            this.xrLabel66.StylePriority.UseBorderColor = false;
            this.xrLabel66.StylePriority.UseBorders = false;
            this.xrLabel66.StylePriority.UseBorderWidth = false;
            this.xrLabel66.StylePriority.UseFont = false;
            this.xrLabel66.StylePriority.UseTextAlignment = false;
            this.xrLabel66.Text = "xrLabel66";
            this.xrLabel66.TextAlignment = TextAlignment.MiddleCenter;
            // 
            // xrLabel63
            // 
            this.xrLabel63.BorderColor = Color.LightGray;
            this.xrLabel63.Borders = BorderSide.Top;
            this.xrLabel63.BorderWidth = 2F;
            this.xrLabel63.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "CodigoInterno")});
            this.xrLabel63.Dpi = 254F;
            this.xrLabel63.Font = new Font("Segoe UI", 9F);
            this.xrLabel63.LocationFloat = new PointFloat(0F, 0F);
            this.xrLabel63.Name = "xrLabel63";
            this.xrLabel63.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel63.SizeF = new SizeF(158.7083F, 47.41666F);
            this.xrLabel63.StylePriority.UseBorderColor = false;
            this.xrLabel63.StylePriority.UseBorders = false;
            this.xrLabel63.StylePriority.UseBorderWidth = false;
            this.xrLabel63.StylePriority.UseFont = false;
            // 
            // xrLabel4
            // 
            this.xrLabel4.BorderColor = Color.LightGray;
            this.xrLabel4.Borders = BorderSide.Top;
            this.xrLabel4.BorderWidth = 2F;
            this.xrLabel4.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "Total", "{0:n2}")});
            this.xrLabel4.Dpi = 254F;
            this.xrLabel4.Font = new Font("Segoe UI", 9F);
            this.xrLabel4.LocationFloat = new PointFloat(493.9796F, 47.41668F);
            this.xrLabel4.Name = "xrLabel4";
            this.xrLabel4.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel4.SizeF = new SizeF(206.0204F, 47.41666F);
            this.xrLabel4.StylePriority.UseBorderColor = false;
            this.xrLabel4.StylePriority.UseBorders = false;
            this.xrLabel4.StylePriority.UseBorderWidth = false;
            this.xrLabel4.StylePriority.UseFont = false;
            this.xrLabel4.StylePriority.UseTextAlignment = false;
            this.xrLabel4.TextAlignment = TextAlignment.TopRight;
            // 
            // xrLabel3
            // 
            this.xrLabel3.BorderColor = Color.LightGray;
            this.xrLabel3.Borders = BorderSide.Top;
            this.xrLabel3.BorderWidth = 2F;
            this.xrLabel3.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "Preco", "{0:n2}")});
            this.xrLabel3.Dpi = 254F;
            this.xrLabel3.Font = new Font("Segoe UI", 9F);
            this.xrLabel3.LocationFloat = new PointFloat(195.7917F, 47.41668F);
            this.xrLabel3.Name = "xrLabel3";
            this.xrLabel3.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel3.SizeF = new SizeF(298.1879F, 47.41666F);
            this.xrLabel3.StylePriority.UseBorderColor = false;
            this.xrLabel3.StylePriority.UseBorders = false;
            this.xrLabel3.StylePriority.UseBorderWidth = false;
            this.xrLabel3.StylePriority.UseFont = false;
            this.xrLabel3.StylePriority.UseTextAlignment = false;
            this.xrLabel3.TextAlignment = TextAlignment.TopRight;
            // 
            // xrLabel2
            // 
            this.xrLabel2.BorderColor = Color.LightGray;
            this.xrLabel2.Borders = BorderSide.Top;
            this.xrLabel2.BorderWidth = 2F;
            this.xrLabel2.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "Quantidade", "{0:#,0.00##}")});
            this.xrLabel2.Dpi = 254F;
            this.xrLabel2.Font = new Font("Segoe UI", 9F);
            this.xrLabel2.LocationFloat = new PointFloat(0F, 47.41668F);
            this.xrLabel2.Name = "xrLabel2";
            this.xrLabel2.Padding = new PaddingInfo(5, 50, 0, 0, 254F);
            this.xrLabel2.SizeF = new SizeF(195.7917F, 47.41666F);
            this.xrLabel2.StylePriority.UseBorderColor = false;
            this.xrLabel2.StylePriority.UseBorders = false;
            this.xrLabel2.StylePriority.UseBorderWidth = false;
            this.xrLabel2.StylePriority.UseFont = false;
            this.xrLabel2.StylePriority.UsePadding = false;
            this.xrLabel2.StylePriority.UseTextAlignment = false;
            this.xrLabel2.TextAlignment = TextAlignment.TopRight;
            // 
            // xrLabel1
            // 
            this.xrLabel1.BorderColor = Color.LightGray;
            this.xrLabel1.Borders = BorderSide.Top;
            this.xrLabel1.BorderWidth = 2F;
            this.xrLabel1.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "Descricao")});
            this.xrLabel1.Dpi = 254F;
            this.xrLabel1.Font = new Font("Segoe UI", 9F);
            this.xrLabel1.LocationFloat = new PointFloat(158.7083F, 0F);
            this.xrLabel1.Name = "xrLabel1";
            this.xrLabel1.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel1.SizeF = new SizeF(335.2712F, 47.41666F);
            this.xrLabel1.StylePriority.UseBorderColor = false;
            this.xrLabel1.StylePriority.UseBorders = false;
            this.xrLabel1.StylePriority.UseBorderWidth = false;
            this.xrLabel1.StylePriority.UseFont = false;
            // 
            // TopMargin
            // 
            this.TopMargin.Dpi = 254F;
            this.TopMargin.HeightF = 0F;
            this.TopMargin.Name = "TopMargin";
            this.TopMargin.Padding = new PaddingInfo(0, 0, 0, 0, 254F);
            this.TopMargin.TextAlignment = TextAlignment.TopLeft;
            // 
            // BottomMargin
            // 
            this.BottomMargin.Dpi = 254F;
            this.BottomMargin.HeightF = 300F;
            this.BottomMargin.Name = "BottomMargin";
            this.BottomMargin.Padding = new PaddingInfo(0, 0, 0, 0, 254F);
            this.BottomMargin.TextAlignment = TextAlignment.TopLeft;
            // 
            // GroupHeader1
            // 
            this.GroupHeader1.Controls.AddRange(new XRControl[] {
            this.xrLabel65,
            this.xrLabel64,
            this.xrLabel46,
            this.xrLabel45,
            this.xrLabel44,
            this.xrLabel10,
            this.xrLabel8,
            this.xrLabel7,
            this.xrLabel6});
            this.GroupHeader1.Dpi = 254F;
            this.GroupHeader1.Font = new Font("Segoe UI", 12F);
            this.GroupHeader1.GroupFields.AddRange(new GroupField[] {
            new GroupField("CnpjEmpresa", XRColumnSortOrder.Ascending),
            new GroupField("Empresa", XRColumnSortOrder.Ascending)});
            this.GroupHeader1.HeightF = 230.8226F;
            this.GroupHeader1.Name = "GroupHeader1";
            this.GroupHeader1.RepeatEveryPage = true;
            this.GroupHeader1.StylePriority.UseFont = false;
            // 
            // xrLabel65
            // 
            this.xrLabel65.Borders = BorderSide.None;
            this.xrLabel65.Dpi = 254F;
            this.xrLabel65.Font = new Font("Segoe UI", 10F);
            this.xrLabel65.LocationFloat = new PointFloat(493.9796F, 140.4408F);
            this.xrLabel65.Name = "xrLabel65";
            this.xrLabel65.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel65.SizeF = new SizeF(206.0204F, 45.19084F);
            this.xrLabel65.StylePriority.UseBorders = false;
            this.xrLabel65.StylePriority.UseFont = false;
            this.xrLabel65.StylePriority.UseTextAlignment = false;
            this.xrLabel65.Text = "N. Vendas";
            this.xrLabel65.TextAlignment = TextAlignment.TopRight;
            // 
            // xrLabel64
            // 
            this.xrLabel64.Borders = BorderSide.None;
            this.xrLabel64.Dpi = 254F;
            this.xrLabel64.Font = new Font("Segoe UI", 10F);
            this.xrLabel64.LocationFloat = new PointFloat(0F, 140.4408F);
            this.xrLabel64.Name = "xrLabel64";
            this.xrLabel64.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel64.SizeF = new SizeF(158.7083F, 45.19084F);
            this.xrLabel64.StylePriority.UseBorders = false;
            this.xrLabel64.StylePriority.UseFont = false;
            this.xrLabel64.Text = "Código";
            // 
            // xrLabel46
            // 
            this.xrLabel46.Borders = BorderSide.Top;
            this.xrLabel46.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "Empresa")});
            this.xrLabel46.Dpi = 254F;
            this.xrLabel46.Font = new Font("Segoe UI", 12F, FontStyle.Bold);
            this.xrLabel46.LocationFloat = new PointFloat(0F, 58.42001F);
            this.xrLabel46.Name = "xrLabel46";
            this.xrLabel46.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel46.SizeF = new SizeF(700F, 58.41999F);
            this.xrLabel46.StylePriority.UseBorders = false;
            this.xrLabel46.StylePriority.UseFont = false;
            // 
            // xrLabel45
            // 
            this.xrLabel45.Borders = BorderSide.Top;
            this.xrLabel45.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "CnpjEmpresa")});
            this.xrLabel45.Dpi = 254F;
            this.xrLabel45.Font = new Font("Segoe UI", 12F, FontStyle.Bold);
            this.xrLabel45.LocationFloat = new PointFloat(195.7917F, 0F);
            this.xrLabel45.Name = "xrLabel45";
            this.xrLabel45.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel45.SizeF = new SizeF(504.2083F, 58.42F);
            this.xrLabel45.StylePriority.UseBorders = false;
            this.xrLabel45.StylePriority.UseFont = false;
            // 
            // xrLabel44
            // 
            this.xrLabel44.Borders = BorderSide.Top;
            this.xrLabel44.Dpi = 254F;
            this.xrLabel44.Font = new Font("Segoe UI", 12F, FontStyle.Bold);
            this.xrLabel44.LocationFloat = new PointFloat(0F, 0F);
            this.xrLabel44.Name = "xrLabel44";
            this.xrLabel44.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel44.SizeF = new SizeF(195.7917F, 58.42F);
            this.xrLabel44.StylePriority.UseBorders = false;
            this.xrLabel44.StylePriority.UseFont = false;
            this.xrLabel44.Text = "Empresa:";
            // 
            // xrLabel10
            // 
            this.xrLabel10.Borders = BorderSide.Bottom;
            this.xrLabel10.Dpi = 254F;
            this.xrLabel10.Font = new Font("Segoe UI", 10F);
            this.xrLabel10.LocationFloat = new PointFloat(493.9796F, 185.6317F);
            this.xrLabel10.Name = "xrLabel10";
            this.xrLabel10.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel10.SizeF = new SizeF(206.0204F, 45.19086F);
            this.xrLabel10.StylePriority.UseBorders = false;
            this.xrLabel10.StylePriority.UseFont = false;
            this.xrLabel10.StylePriority.UseTextAlignment = false;
            this.xrLabel10.Text = "Total";
            this.xrLabel10.TextAlignment = TextAlignment.TopRight;
            // 
            // xrLabel8
            // 
            this.xrLabel8.Borders = BorderSide.Bottom;
            this.xrLabel8.Dpi = 254F;
            this.xrLabel8.Font = new Font("Segoe UI", 10F);
            this.xrLabel8.LocationFloat = new PointFloat(195.7917F, 185.6317F);
            this.xrLabel8.Name = "xrLabel8";
            this.xrLabel8.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel8.SizeF = new SizeF(298.1878F, 45.19083F);
            this.xrLabel8.StylePriority.UseBorders = false;
            this.xrLabel8.StylePriority.UseFont = false;
            this.xrLabel8.StylePriority.UseTextAlignment = false;
            this.xrLabel8.Text = "Preço venda";
            this.xrLabel8.TextAlignment = TextAlignment.TopRight;
            // 
            // xrLabel7
            // 
            this.xrLabel7.Borders = BorderSide.Bottom;
            this.xrLabel7.Dpi = 254F;
            this.xrLabel7.Font = new Font("Segoe UI", 10F);
            this.xrLabel7.LocationFloat = new PointFloat(0F, 185.6317F);
            this.xrLabel7.Name = "xrLabel7";
            this.xrLabel7.Padding = new PaddingInfo(5, 50, 0, 0, 254F);
            this.xrLabel7.SizeF = new SizeF(195.7917F, 45.19086F);
            this.xrLabel7.StylePriority.UseBorders = false;
            this.xrLabel7.StylePriority.UseFont = false;
            this.xrLabel7.StylePriority.UsePadding = false;
            this.xrLabel7.StylePriority.UseTextAlignment = false;
            this.xrLabel7.Text = "Qtd";
            this.xrLabel7.TextAlignment = TextAlignment.TopRight;
            // 
            // xrLabel6
            // 
            this.xrLabel6.Borders = BorderSide.None;
            this.xrLabel6.Dpi = 254F;
            this.xrLabel6.Font = new Font("Segoe UI", 10F);
            this.xrLabel6.LocationFloat = new PointFloat(158.7083F, 140.4408F);
            this.xrLabel6.Name = "xrLabel6";
            this.xrLabel6.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel6.SizeF = new SizeF(335.2712F, 45.19084F);
            this.xrLabel6.StylePriority.UseBorders = false;
            this.xrLabel6.StylePriority.UseFont = false;
            this.xrLabel6.Text = "Descrição";
            // 
            // GroupFooter1
            // 
            this.GroupFooter1.Controls.AddRange(new XRControl[] {
            this.xrLabel78,
            this.xrLabel75,
            this.xrLabel9,
            this.xrLabel5,
            this.xrLabel77,
            this.xrLabel12,
            this.xrLabel13,
            this.xrLabel14});
            this.GroupFooter1.Dpi = 254F;
            this.GroupFooter1.Font = new Font("Segoe UI", 10F, FontStyle.Bold);
            this.GroupFooter1.HeightF = 239.9999F;
            this.GroupFooter1.Name = "GroupFooter1";
            this.GroupFooter1.StylePriority.UseFont = false;
            // 
            // xrLabel78
            // 
            this.xrLabel78.BorderColor = Color.LightGray;
            this.xrLabel78.BorderDashStyle = BorderDashStyle.Dash;
            this.xrLabel78.Borders = BorderSide.None;
            this.xrLabel78.Dpi = 254F;
            this.xrLabel78.LocationFloat = new PointFloat(0F, 191.9999F);
            this.xrLabel78.Name = "xrLabel78";
            this.xrLabel78.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel78.SizeF = new SizeF(406.3103F, 48F);
            this.xrLabel78.StylePriority.UseBorderColor = false;
            this.xrLabel78.StylePriority.UseBorderDashStyle = false;
            this.xrLabel78.StylePriority.UseBorders = false;
            this.xrLabel78.StylePriority.UseTextAlignment = false;
            this.xrLabel78.Text = "TOTAL:";
            this.xrLabel78.TextAlignment = TextAlignment.TopRight;
            // 
            // xrLabel75
            // 
            this.xrLabel75.BorderColor = Color.LightGray;
            this.xrLabel75.BorderDashStyle = BorderDashStyle.Dash;
            this.xrLabel75.Borders = BorderSide.None;
            this.xrLabel75.Dpi = 254F;
            this.xrLabel75.LocationFloat = new PointFloat(0F, 95.99995F);
            this.xrLabel75.Name = "xrLabel75";
            this.xrLabel75.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel75.SizeF = new SizeF(406.3103F, 48F);
            this.xrLabel75.StylePriority.UseBorderColor = false;
            this.xrLabel75.StylePriority.UseBorderDashStyle = false;
            this.xrLabel75.StylePriority.UseBorders = false;
            this.xrLabel75.StylePriority.UseTextAlignment = false;
            this.xrLabel75.Text = "Descontos:";
            this.xrLabel75.TextAlignment = TextAlignment.TopRight;
            // 
            // xrLabel9
            // 
            this.xrLabel9.BorderColor = Color.LightGray;
            this.xrLabel9.BorderDashStyle = BorderDashStyle.Dash;
            this.xrLabel9.Borders = BorderSide.None;
            this.xrLabel9.Dpi = 254F;
            this.xrLabel9.LocationFloat = new PointFloat(0F, 47.99998F);
            this.xrLabel9.Name = "xrLabel9";
            this.xrLabel9.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel9.SizeF = new SizeF(406.3103F, 48F);
            this.xrLabel9.StylePriority.UseBorderColor = false;
            this.xrLabel9.StylePriority.UseBorderDashStyle = false;
            this.xrLabel9.StylePriority.UseBorders = false;
            this.xrLabel9.StylePriority.UseTextAlignment = false;
            this.xrLabel9.Text = "Outras despesas:";
            this.xrLabel9.TextAlignment = TextAlignment.TopRight;
            // 
            // xrLabel5
            // 
            this.xrLabel5.BorderColor = Color.Black;
            this.xrLabel5.BorderDashStyle = BorderDashStyle.Solid;
            this.xrLabel5.Borders = BorderSide.Top;
            this.xrLabel5.Dpi = 254F;
            this.xrLabel5.LocationFloat = new PointFloat(0F, 0F);
            this.xrLabel5.Name = "xrLabel5";
            this.xrLabel5.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel5.SizeF = new SizeF(406.3103F, 48F);
            this.xrLabel5.StylePriority.UseBorderColor = false;
            this.xrLabel5.StylePriority.UseBorderDashStyle = false;
            this.xrLabel5.StylePriority.UseBorders = false;
            this.xrLabel5.StylePriority.UseTextAlignment = false;
            this.xrLabel5.Text = "Qtde total:";
            this.xrLabel5.TextAlignment = TextAlignment.TopRight;
            // 
            // xrLabel77
            // 
            this.xrLabel77.Borders = BorderSide.None;
            this.xrLabel77.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "OutrasDespesas")});
            this.xrLabel77.Dpi = 254F;
            this.xrLabel77.LocationFloat = new PointFloat(406.3103F, 47.99998F);
            this.xrLabel77.Name = "xrLabel77";
            this.xrLabel77.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel77.SizeF = new SizeF(293.6896F, 48.00001F);
            this.xrLabel77.StylePriority.UseBorders = false;
            this.xrLabel77.StylePriority.UseTextAlignment = false;
            xrSummary1.FormatString = "{0:n2}";
            xrSummary1.Running = SummaryRunning.Group;
            this.xrLabel77.Summary = xrSummary1;
            this.xrLabel77.TextAlignment = TextAlignment.TopRight;
            // 
            // xrLabel12
            // 
            this.xrLabel12.Borders = BorderSide.None;
            this.xrLabel12.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "Desconto")});
            this.xrLabel12.Dpi = 254F;
            this.xrLabel12.LocationFloat = new PointFloat(406.3103F, 95.99998F);
            this.xrLabel12.Name = "xrLabel12";
            this.xrLabel12.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel12.SizeF = new SizeF(293.6897F, 47.99997F);
            this.xrLabel12.StylePriority.UseBorders = false;
            this.xrLabel12.StylePriority.UseTextAlignment = false;
            xrSummary2.FormatString = "{0:n2}";
            xrSummary2.Running = SummaryRunning.Group;
            this.xrLabel12.Summary = xrSummary2;
            this.xrLabel12.TextAlignment = TextAlignment.TopRight;
            // 
            // xrLabel13
            // 
            this.xrLabel13.Borders = BorderSide.None;
            this.xrLabel13.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "Total")});
            this.xrLabel13.Dpi = 254F;
            this.xrLabel13.LocationFloat = new PointFloat(406.3103F, 191.9999F);
            this.xrLabel13.Name = "xrLabel13";
            this.xrLabel13.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel13.SizeF = new SizeF(293.6826F, 47.99997F);
            this.xrLabel13.StylePriority.UseBorders = false;
            this.xrLabel13.StylePriority.UseTextAlignment = false;
            xrSummary3.FormatString = "{0:n2}";
            xrSummary3.Running = SummaryRunning.Group;
            this.xrLabel13.Summary = xrSummary3;
            this.xrLabel13.TextAlignment = TextAlignment.TopRight;
            // 
            // xrLabel14
            // 
            this.xrLabel14.Borders = BorderSide.Top;
            this.xrLabel14.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "Quantidade")});
            this.xrLabel14.Dpi = 254F;
            this.xrLabel14.LocationFloat = new PointFloat(406.3103F, 0F);
            this.xrLabel14.Name = "xrLabel14";
            this.xrLabel14.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel14.SizeF = new SizeF(293.6826F, 48F);
            this.xrLabel14.StylePriority.UseBorders = false;
            this.xrLabel14.StylePriority.UseTextAlignment = false;
            xrSummary4.FormatString = "{0:n2}";
            xrSummary4.Running = SummaryRunning.Group;
            this.xrLabel14.Summary = xrSummary4;
            this.xrLabel14.TextAlignment = TextAlignment.TopRight;
            // 
            // detailSeriais
            // 
            this.detailSeriais.Bands.AddRange(new Band[] {
            this.Detail1,
            this.GroupHeader2});
            this.detailSeriais.DataMember = "Seriais";
            this.detailSeriais.DataSource = this.bindingSource1;
            this.detailSeriais.Dpi = 254F;
            this.detailSeriais.FormattingRules.Add(this.seriais);
            this.detailSeriais.Level = 0;
            this.detailSeriais.Name = "detailSeriais";
            this.detailSeriais.Visible = false;
            // 
            // Detail1
            // 
            this.Detail1.Controls.AddRange(new XRControl[] {
            this.xrLabel15});
            this.Detail1.Dpi = 254F;
            this.Detail1.HeightF = 45F;
            this.Detail1.KeepTogether = true;
            this.Detail1.MultiColumn.Mode = MultiColumnMode.UseColumnCount;
            this.Detail1.Name = "Detail1";
            // 
            // xrLabel15
            // 
            this.xrLabel15.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "Seriais.Serial")});
            this.xrLabel15.Dpi = 254F;
            this.xrLabel15.Font = new Font("Segoe UI", 9F);
            this.xrLabel15.LocationFloat = new PointFloat(60.85413F, 0F);
            this.xrLabel15.Name = "xrLabel15";
            this.xrLabel15.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel15.SizeF = new SizeF(639.1459F, 45F);
            this.xrLabel15.StylePriority.UseFont = false;
            // 
            // GroupHeader2
            // 
            this.GroupHeader2.Controls.AddRange(new XRControl[] {
            this.xrLabel16});
            this.GroupHeader2.Dpi = 254F;
            this.GroupHeader2.Font = new Font("Segoe UI", 10F, FontStyle.Bold);
            this.GroupHeader2.HeightF = 58.42F;
            this.GroupHeader2.Name = "GroupHeader2";
            this.GroupHeader2.StylePriority.UseFont = false;
            // 
            // xrLabel16
            // 
            this.xrLabel16.BorderColor = Color.LightGray;
            this.xrLabel16.BorderDashStyle = BorderDashStyle.Dash;
            this.xrLabel16.Borders = BorderSide.Top;
            this.xrLabel16.Dpi = 254F;
            this.xrLabel16.LocationFloat = new PointFloat(60.85413F, 0F);
            this.xrLabel16.Name = "xrLabel16";
            this.xrLabel16.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel16.SizeF = new SizeF(639.1459F, 58.42F);
            this.xrLabel16.StylePriority.UseBorderColor = false;
            this.xrLabel16.StylePriority.UseBorderDashStyle = false;
            this.xrLabel16.StylePriority.UseBorders = false;
            this.xrLabel16.Text = "Seriais vendidos";
            // 
            // bindingSource1
            // 
            this.bindingSource1.DataSource = typeof(MelriRa.Application.Main.Dto.Movimentacoes.Relatorios.ItemMovimentadoDto);
            // 
            // seriais
            // 
            this.seriais.Condition = "[Seriais][].Count() > 0";
            this.seriais.Formatting.Visible = DefaultBoolean.True;
            this.seriais.Name = "seriais";
            // 
            // detailGrade
            // 
            this.detailGrade.Bands.AddRange(new Band[] {
            this.Detail2,
            this.GroupHeader3,
            this.detailSeriaisGrade});
            this.detailGrade.DataMember = "Grades";
            this.detailGrade.DataSource = this.bindingSource1;
            this.detailGrade.Dpi = 254F;
            this.detailGrade.FormattingRules.Add(this.grades);
            this.detailGrade.Level = 1;
            this.detailGrade.Name = "detailGrade";
            this.detailGrade.Visible = false;
            // 
            // Detail2
            // 
            this.Detail2.Controls.AddRange(new XRControl[] {
            this.xrLabel20,
            this.xrLabel19,
            this.xrLabel18});
            this.Detail2.Dpi = 254F;
            this.Detail2.Font = new Font("Segoe UI", 10F);
            this.Detail2.HeightF = 45F;
            this.Detail2.KeepTogether = true;
            this.Detail2.Name = "Detail2";
            this.Detail2.StylePriority.UseFont = false;
            // 
            // xrLabel20
            // 
            this.xrLabel20.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "Grades.Quantidade", "{0:n2}")});
            this.xrLabel20.Dpi = 254F;
            this.xrLabel20.Font = new Font("Segoe UI", 9F);
            this.xrLabel20.LocationFloat = new PointFloat(583.9373F, 0F);
            this.xrLabel20.Name = "xrLabel20";
            this.xrLabel20.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel20.SizeF = new SizeF(116.0627F, 45F);
            this.xrLabel20.StylePriority.UseFont = false;
            this.xrLabel20.StylePriority.UseTextAlignment = false;
            this.xrLabel20.TextAlignment = TextAlignment.TopRight;
            // 
            // xrLabel19
            // 
            this.xrLabel19.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "Grades.Coluna")});
            this.xrLabel19.Dpi = 254F;
            this.xrLabel19.Font = new Font("Segoe UI", 9F);
            this.xrLabel19.LocationFloat = new PointFloat(335.9792F, 0F);
            this.xrLabel19.Name = "xrLabel19";
            this.xrLabel19.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel19.SizeF = new SizeF(247.9581F, 45F);
            this.xrLabel19.StylePriority.UseFont = false;
            // 
            // xrLabel18
            // 
            this.xrLabel18.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "Grades.Linha")});
            this.xrLabel18.Dpi = 254F;
            this.xrLabel18.Font = new Font("Segoe UI", 9F);
            this.xrLabel18.LocationFloat = new PointFloat(60.85413F, 0F);
            this.xrLabel18.Name = "xrLabel18";
            this.xrLabel18.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel18.SizeF = new SizeF(275.125F, 45F);
            this.xrLabel18.StylePriority.UseFont = false;
            // 
            // GroupHeader3
            // 
            this.GroupHeader3.Controls.AddRange(new XRControl[] {
            this.xrLabel23,
            this.xrLabel22,
            this.xrLabel21,
            this.xrLabel17});
            this.GroupHeader3.Dpi = 254F;
            this.GroupHeader3.Font = new Font("Segoe UI", 10F, FontStyle.Bold);
            this.GroupHeader3.HeightF = 91.84F;
            this.GroupHeader3.KeepTogether = true;
            this.GroupHeader3.Name = "GroupHeader3";
            this.GroupHeader3.StylePriority.UseFont = false;
            // 
            // xrLabel23
            // 
            this.xrLabel23.Dpi = 254F;
            this.xrLabel23.LocationFloat = new PointFloat(583.9373F, 47.83667F);
            this.xrLabel23.Name = "xrLabel23";
            this.xrLabel23.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel23.SizeF = new SizeF(116.0627F, 44.00334F);
            this.xrLabel23.StylePriority.UseTextAlignment = false;
            this.xrLabel23.Text = "Qtde";
            this.xrLabel23.TextAlignment = TextAlignment.TopRight;
            // 
            // xrLabel22
            // 
            this.xrLabel22.Dpi = 254F;
            this.xrLabel22.LocationFloat = new PointFloat(335.9792F, 47.83663F);
            this.xrLabel22.Name = "xrLabel22";
            this.xrLabel22.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel22.SizeF = new SizeF(247.9581F, 44.00337F);
            this.xrLabel22.Text = "Coluna";
            // 
            // xrLabel21
            // 
            this.xrLabel21.Dpi = 254F;
            this.xrLabel21.Font = new Font("Segoe UI", 10F, FontStyle.Bold);
            this.xrLabel21.LocationFloat = new PointFloat(60.85413F, 47.83663F);
            this.xrLabel21.Name = "xrLabel21";
            this.xrLabel21.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel21.SizeF = new SizeF(275.125F, 44.00337F);
            this.xrLabel21.StylePriority.UseFont = false;
            this.xrLabel21.Text = "Linha";
            // 
            // xrLabel17
            // 
            this.xrLabel17.BorderColor = Color.LightGray;
            this.xrLabel17.BorderDashStyle = BorderDashStyle.Dash;
            this.xrLabel17.Borders = BorderSide.Top;
            this.xrLabel17.Dpi = 254F;
            this.xrLabel17.LocationFloat = new PointFloat(60.85413F, 0F);
            this.xrLabel17.Name = "xrLabel17";
            this.xrLabel17.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel17.SizeF = new SizeF(639.1459F, 47.83667F);
            this.xrLabel17.StylePriority.UseBorderColor = false;
            this.xrLabel17.StylePriority.UseBorderDashStyle = false;
            this.xrLabel17.StylePriority.UseBorders = false;
            this.xrLabel17.Text = "Grades vendidas";
            // 
            // detailSeriaisGrade
            // 
            this.detailSeriaisGrade.Bands.AddRange(new Band[] {
            this.Detail3,
            this.GroupHeader4});
            this.detailSeriaisGrade.DataMember = "Grades.Seriais";
            this.detailSeriaisGrade.DataSource = this.bindingSource1;
            this.detailSeriaisGrade.Dpi = 254F;
            this.detailSeriaisGrade.FormattingRules.Add(this.gradeSeriais);
            this.detailSeriaisGrade.Level = 0;
            this.detailSeriaisGrade.Name = "detailSeriaisGrade";
            this.detailSeriaisGrade.Visible = false;
            // 
            // Detail3
            // 
            this.Detail3.Controls.AddRange(new XRControl[] {
            this.xrLabel25});
            this.Detail3.Dpi = 254F;
            this.Detail3.HeightF = 44.41666F;
            this.Detail3.KeepTogether = true;
            this.Detail3.Name = "Detail3";
            // 
            // xrLabel25
            // 
            this.xrLabel25.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "Grades.Seriais.Serial")});
            this.xrLabel25.Dpi = 254F;
            this.xrLabel25.Font = new Font("Segoe UI", 9F);
            this.xrLabel25.LocationFloat = new PointFloat(116.3759F, 0F);
            this.xrLabel25.Name = "xrLabel25";
            this.xrLabel25.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel25.SizeF = new SizeF(583.6241F, 44.41666F);
            this.xrLabel25.StylePriority.UseFont = false;
            // 
            // GroupHeader4
            // 
            this.GroupHeader4.Controls.AddRange(new XRControl[] {
            this.xrLabel24});
            this.GroupHeader4.Dpi = 254F;
            this.GroupHeader4.Font = new Font("Segoe UI", 10F, FontStyle.Bold);
            this.GroupHeader4.HeightF = 47.83665F;
            this.GroupHeader4.KeepTogether = true;
            this.GroupHeader4.Name = "GroupHeader4";
            this.GroupHeader4.StylePriority.UseFont = false;
            // 
            // xrLabel24
            // 
            this.xrLabel24.BorderColor = Color.LightGray;
            this.xrLabel24.BorderDashStyle = BorderDashStyle.Dash;
            this.xrLabel24.Borders = BorderSide.Top;
            this.xrLabel24.Dpi = 254F;
            this.xrLabel24.LocationFloat = new PointFloat(116.3759F, 0F);
            this.xrLabel24.Name = "xrLabel24";
            this.xrLabel24.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel24.SizeF = new SizeF(583.624F, 47.83665F);
            this.xrLabel24.StylePriority.UseBorderColor = false;
            this.xrLabel24.StylePriority.UseBorderDashStyle = false;
            this.xrLabel24.StylePriority.UseBorders = false;
            this.xrLabel24.Text = "Seriais de grade vendidos";
            // 
            // gradeSeriais
            // 
            this.gradeSeriais.Condition = "[Seriais][].Count() > 0";
            this.gradeSeriais.DataMember = "Grades";
            this.gradeSeriais.Formatting.Visible = DefaultBoolean.True;
            this.gradeSeriais.Name = "gradeSeriais";
            // 
            // grades
            // 
            this.grades.Condition = "[Grades][].Count() > 0";
            this.grades.Formatting.Visible = DefaultBoolean.True;
            this.grades.Name = "grades";
            // 
            // detailLote
            // 
            this.detailLote.Bands.AddRange(new Band[] {
            this.Detail4,
            this.GroupHeader5,
            this.DetailReport1,
            this.DetailReport});
            this.detailLote.DataMember = "Lotes";
            this.detailLote.DataSource = this.bindingSource1;
            this.detailLote.Dpi = 254F;
            this.detailLote.FormattingRules.Add(this.lotes);
            this.detailLote.Level = 3;
            this.detailLote.Name = "detailLote";
            this.detailLote.Visible = false;
            // 
            // Detail4
            // 
            this.Detail4.Controls.AddRange(new XRControl[] {
            this.xrLabel32,
            this.xrLabel31,
            this.xrLabel30});
            this.Detail4.Dpi = 254F;
            this.Detail4.Font = new Font("Segoe UI", 10F);
            this.Detail4.HeightF = 45F;
            this.Detail4.KeepTogether = true;
            this.Detail4.Name = "Detail4";
            this.Detail4.StylePriority.UseFont = false;
            // 
            // xrLabel32
            // 
            this.xrLabel32.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "Lotes.Quantidade", "{0:n2}")});
            this.xrLabel32.Dpi = 254F;
            this.xrLabel32.Font = new Font("Segoe UI", 9F);
            this.xrLabel32.LocationFloat = new PointFloat(583.9373F, 0F);
            this.xrLabel32.Name = "xrLabel32";
            this.xrLabel32.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel32.SizeF = new SizeF(116.0626F, 45F);
            this.xrLabel32.StylePriority.UseFont = false;
            this.xrLabel32.StylePriority.UseTextAlignment = false;
            this.xrLabel32.TextAlignment = TextAlignment.TopRight;
            // 
            // xrLabel31
            // 
            this.xrLabel31.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "Lotes.Validade", "{0:dd/MM/yy}")});
            this.xrLabel31.Dpi = 254F;
            this.xrLabel31.Font = new Font("Segoe UI", 9F);
            this.xrLabel31.LocationFloat = new PointFloat(380.9982F, 0F);
            this.xrLabel31.Name = "xrLabel31";
            this.xrLabel31.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel31.SizeF = new SizeF(202.939F, 45F);
            this.xrLabel31.StylePriority.UseFont = false;
            // 
            // xrLabel30
            // 
            this.xrLabel30.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "Lotes.Lote")});
            this.xrLabel30.Dpi = 254F;
            this.xrLabel30.Font = new Font("Segoe UI", 9F);
            this.xrLabel30.LocationFloat = new PointFloat(60.85413F, 0F);
            this.xrLabel30.Name = "xrLabel30";
            this.xrLabel30.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel30.SizeF = new SizeF(320.1441F, 45F);
            this.xrLabel30.StylePriority.UseFont = false;
            // 
            // GroupHeader5
            // 
            this.GroupHeader5.Controls.AddRange(new XRControl[] {
            this.xrLabel29,
            this.xrLabel28,
            this.xrLabel27,
            this.xrLabel26});
            this.GroupHeader5.Dpi = 254F;
            this.GroupHeader5.Font = new Font("Segoe UI", 10F, FontStyle.Bold);
            this.GroupHeader5.HeightF = 95.99998F;
            this.GroupHeader5.KeepTogether = true;
            this.GroupHeader5.Name = "GroupHeader5";
            this.GroupHeader5.StylePriority.UseFont = false;
            // 
            // xrLabel29
            // 
            this.xrLabel29.Dpi = 254F;
            this.xrLabel29.LocationFloat = new PointFloat(583.9373F, 48F);
            this.xrLabel29.Name = "xrLabel29";
            this.xrLabel29.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel29.SizeF = new SizeF(116.0626F, 47.99997F);
            this.xrLabel29.StylePriority.UseTextAlignment = false;
            this.xrLabel29.Text = "Qtde";
            this.xrLabel29.TextAlignment = TextAlignment.TopRight;
            // 
            // xrLabel28
            // 
            this.xrLabel28.Dpi = 254F;
            this.xrLabel28.LocationFloat = new PointFloat(380.9982F, 48F);
            this.xrLabel28.Name = "xrLabel28";
            this.xrLabel28.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel28.SizeF = new SizeF(202.939F, 47.99997F);
            this.xrLabel28.Text = "Validade";
            // 
            // xrLabel27
            // 
            this.xrLabel27.Dpi = 254F;
            this.xrLabel27.LocationFloat = new PointFloat(60.85413F, 47.99998F);
            this.xrLabel27.Name = "xrLabel27";
            this.xrLabel27.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel27.SizeF = new SizeF(320.1441F, 48F);
            this.xrLabel27.Text = "Lote";
            // 
            // xrLabel26
            // 
            this.xrLabel26.BorderColor = Color.LightGray;
            this.xrLabel26.BorderDashStyle = BorderDashStyle.Dash;
            this.xrLabel26.Borders = BorderSide.Top;
            this.xrLabel26.Dpi = 254F;
            this.xrLabel26.LocationFloat = new PointFloat(60.85413F, 0F);
            this.xrLabel26.Name = "xrLabel26";
            this.xrLabel26.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel26.SizeF = new SizeF(639.1459F, 48F);
            this.xrLabel26.StylePriority.UseBorderColor = false;
            this.xrLabel26.StylePriority.UseBorderDashStyle = false;
            this.xrLabel26.StylePriority.UseBorders = false;
            this.xrLabel26.Text = "Lotes vendidos";
            // 
            // DetailReport1
            // 
            this.DetailReport1.Bands.AddRange(new Band[] {
            this.Detail5,
            this.GroupHeader6});
            this.DetailReport1.DataMember = "Lotes.Seriais";
            this.DetailReport1.DataSource = this.bindingSource1;
            this.DetailReport1.Dpi = 254F;
            this.DetailReport1.FormattingRules.Add(this.loteSeriais);
            this.DetailReport1.Level = 0;
            this.DetailReport1.Name = "DetailReport1";
            this.DetailReport1.Visible = false;
            // 
            // Detail5
            // 
            this.Detail5.Controls.AddRange(new XRControl[] {
            this.xrLabel34});
            this.Detail5.Dpi = 254F;
            this.Detail5.HeightF = 45F;
            this.Detail5.KeepTogether = true;
            this.Detail5.Name = "Detail5";
            // 
            // xrLabel34
            // 
            this.xrLabel34.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "Lotes.Seriais.Serial")});
            this.xrLabel34.Dpi = 254F;
            this.xrLabel34.Font = new Font("Segoe UI", 9F);
            this.xrLabel34.LocationFloat = new PointFloat(116.3759F, 0F);
            this.xrLabel34.Name = "xrLabel34";
            this.xrLabel34.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel34.SizeF = new SizeF(583.6239F, 45F);
            this.xrLabel34.StylePriority.UseFont = false;
            // 
            // GroupHeader6
            // 
            this.GroupHeader6.Controls.AddRange(new XRControl[] {
            this.xrLabel33});
            this.GroupHeader6.Dpi = 254F;
            this.GroupHeader6.Font = new Font("Segoe UI", 10F, FontStyle.Bold);
            this.GroupHeader6.HeightF = 48F;
            this.GroupHeader6.KeepTogether = true;
            this.GroupHeader6.Name = "GroupHeader6";
            this.GroupHeader6.StylePriority.UseFont = false;
            // 
            // xrLabel33
            // 
            this.xrLabel33.BorderColor = Color.LightGray;
            this.xrLabel33.BorderDashStyle = BorderDashStyle.Dash;
            this.xrLabel33.Borders = BorderSide.Top;
            this.xrLabel33.Dpi = 254F;
            this.xrLabel33.LocationFloat = new PointFloat(116.3759F, 0F);
            this.xrLabel33.Name = "xrLabel33";
            this.xrLabel33.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel33.SizeF = new SizeF(583.624F, 48F);
            this.xrLabel33.StylePriority.UseBorderColor = false;
            this.xrLabel33.StylePriority.UseBorderDashStyle = false;
            this.xrLabel33.StylePriority.UseBorders = false;
            this.xrLabel33.Text = "Seriais do lote vendidos";
            // 
            // loteSeriais
            // 
            this.loteSeriais.Condition = "[Seriais][].Count() > 0";
            this.loteSeriais.DataMember = "Lotes";
            this.loteSeriais.Formatting.Visible = DefaultBoolean.True;
            this.loteSeriais.Name = "loteSeriais";
            // 
            // DetailReport
            // 
            this.DetailReport.Bands.AddRange(new Band[] {
            this.Detail6,
            this.GroupHeader7,
            this.DetailReport2});
            this.DetailReport.DataMember = "Lotes.Grades";
            this.DetailReport.DataSource = this.bindingSource1;
            this.DetailReport.Dpi = 254F;
            this.DetailReport.FormattingRules.Add(this.loteGrades);
            this.DetailReport.Level = 1;
            this.DetailReport.Name = "DetailReport";
            this.DetailReport.Visible = false;
            // 
            // Detail6
            // 
            this.Detail6.Controls.AddRange(new XRControl[] {
            this.xrLabel39,
            this.xrLabel40,
            this.xrLabel41});
            this.Detail6.Dpi = 254F;
            this.Detail6.Font = new Font("Segoe UI", 10F);
            this.Detail6.HeightF = 45F;
            this.Detail6.KeepTogether = true;
            this.Detail6.Name = "Detail6";
            this.Detail6.StylePriority.UseFont = false;
            // 
            // xrLabel39
            // 
            this.xrLabel39.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "Lotes.Grades.Linha")});
            this.xrLabel39.Dpi = 254F;
            this.xrLabel39.Font = new Font("Segoe UI", 9F);
            this.xrLabel39.LocationFloat = new PointFloat(116.3759F, 0F);
            this.xrLabel39.Name = "xrLabel39";
            this.xrLabel39.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel39.SizeF = new SizeF(219.6032F, 45F);
            this.xrLabel39.StylePriority.UseFont = false;
            // 
            // xrLabel40
            // 
            this.xrLabel40.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "Lotes.Grades.Coluna")});
            this.xrLabel40.Dpi = 254F;
            this.xrLabel40.Font = new Font("Segoe UI", 9F);
            this.xrLabel40.LocationFloat = new PointFloat(335.9792F, 0F);
            this.xrLabel40.Name = "xrLabel40";
            this.xrLabel40.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel40.SizeF = new SizeF(247.9581F, 45F);
            this.xrLabel40.StylePriority.UseFont = false;
            // 
            // xrLabel41
            // 
            this.xrLabel41.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "Lotes.Grades.Quantidade", "{0:n2}")});
            this.xrLabel41.Dpi = 254F;
            this.xrLabel41.Font = new Font("Segoe UI", 9F);
            this.xrLabel41.LocationFloat = new PointFloat(583.9373F, 0F);
            this.xrLabel41.Name = "xrLabel41";
            this.xrLabel41.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel41.SizeF = new SizeF(116.0625F, 45F);
            this.xrLabel41.StylePriority.UseFont = false;
            this.xrLabel41.StylePriority.UseTextAlignment = false;
            this.xrLabel41.TextAlignment = TextAlignment.TopRight;
            // 
            // GroupHeader7
            // 
            this.GroupHeader7.Controls.AddRange(new XRControl[] {
            this.xrLabel36,
            this.xrLabel37,
            this.xrLabel38,
            this.xrLabel35});
            this.GroupHeader7.Dpi = 254F;
            this.GroupHeader7.Font = new Font("Segoe UI", 10F, FontStyle.Bold);
            this.GroupHeader7.HeightF = 96F;
            this.GroupHeader7.KeepTogether = true;
            this.GroupHeader7.Name = "GroupHeader7";
            this.GroupHeader7.StylePriority.UseFont = false;
            // 
            // xrLabel36
            // 
            this.xrLabel36.Dpi = 254F;
            this.xrLabel36.LocationFloat = new PointFloat(116.3759F, 47.99998F);
            this.xrLabel36.Name = "xrLabel36";
            this.xrLabel36.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel36.SizeF = new SizeF(219.6032F, 48F);
            this.xrLabel36.Text = "Linha";
            // 
            // xrLabel37
            // 
            this.xrLabel37.Dpi = 254F;
            this.xrLabel37.LocationFloat = new PointFloat(335.9792F, 48.00005F);
            this.xrLabel37.Name = "xrLabel37";
            this.xrLabel37.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel37.SizeF = new SizeF(247.9581F, 47.99995F);
            this.xrLabel37.Text = "Coluna";
            // 
            // xrLabel38
            // 
            this.xrLabel38.Dpi = 254F;
            this.xrLabel38.LocationFloat = new PointFloat(583.9373F, 48.00005F);
            this.xrLabel38.Name = "xrLabel38";
            this.xrLabel38.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel38.SizeF = new SizeF(116.0625F, 47.99995F);
            this.xrLabel38.StylePriority.UseTextAlignment = false;
            this.xrLabel38.Text = "Qtde";
            this.xrLabel38.TextAlignment = TextAlignment.TopRight;
            // 
            // xrLabel35
            // 
            this.xrLabel35.BorderColor = Color.LightGray;
            this.xrLabel35.BorderDashStyle = BorderDashStyle.Dash;
            this.xrLabel35.Borders = BorderSide.Top;
            this.xrLabel35.Dpi = 254F;
            this.xrLabel35.LocationFloat = new PointFloat(116.3759F, 0F);
            this.xrLabel35.Name = "xrLabel35";
            this.xrLabel35.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel35.SizeF = new SizeF(583.6239F, 48F);
            this.xrLabel35.StylePriority.UseBorderColor = false;
            this.xrLabel35.StylePriority.UseBorderDashStyle = false;
            this.xrLabel35.StylePriority.UseBorders = false;
            this.xrLabel35.Text = "Grades do lote vendidas";
            // 
            // DetailReport2
            // 
            this.DetailReport2.Bands.AddRange(new Band[] {
            this.Detail7,
            this.GroupHeader8});
            this.DetailReport2.DataMember = "Lotes.Grades.Seriais";
            this.DetailReport2.DataSource = this.bindingSource1;
            this.DetailReport2.Dpi = 254F;
            this.DetailReport2.FormattingRules.Add(this.loteGradeSeriais);
            this.DetailReport2.Level = 0;
            this.DetailReport2.Name = "DetailReport2";
            this.DetailReport2.Visible = false;
            // 
            // Detail7
            // 
            this.Detail7.Controls.AddRange(new XRControl[] {
            this.xrLabel43});
            this.Detail7.Dpi = 254F;
            this.Detail7.Font = new Font("Segoe UI", 10F, FontStyle.Bold);
            this.Detail7.HeightF = 45F;
            this.Detail7.KeepTogether = true;
            this.Detail7.Name = "Detail7";
            this.Detail7.StylePriority.UseFont = false;
            // 
            // xrLabel43
            // 
            this.xrLabel43.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "Lotes.Grades.Seriais.Serial")});
            this.xrLabel43.Dpi = 254F;
            this.xrLabel43.Font = new Font("Segoe UI", 9F);
            this.xrLabel43.LocationFloat = new PointFloat(116.3759F, 0F);
            this.xrLabel43.Name = "xrLabel43";
            this.xrLabel43.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel43.SizeF = new SizeF(583.62F, 45F);
            this.xrLabel43.StylePriority.UseFont = false;
            // 
            // GroupHeader8
            // 
            this.GroupHeader8.Controls.AddRange(new XRControl[] {
            this.xrLabel42});
            this.GroupHeader8.Dpi = 254F;
            this.GroupHeader8.Font = new Font("Segoe UI", 10F, FontStyle.Bold);
            this.GroupHeader8.HeightF = 48F;
            this.GroupHeader8.KeepTogether = true;
            this.GroupHeader8.Name = "GroupHeader8";
            this.GroupHeader8.StylePriority.UseFont = false;
            // 
            // xrLabel42
            // 
            this.xrLabel42.BorderColor = Color.LightGray;
            this.xrLabel42.BorderDashStyle = BorderDashStyle.Dash;
            this.xrLabel42.Borders = BorderSide.Top;
            this.xrLabel42.Dpi = 254F;
            this.xrLabel42.LocationFloat = new PointFloat(116.3759F, 0F);
            this.xrLabel42.Name = "xrLabel42";
            this.xrLabel42.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel42.SizeF = new SizeF(583.62F, 48F);
            this.xrLabel42.StylePriority.UseBorderColor = false;
            this.xrLabel42.StylePriority.UseBorderDashStyle = false;
            this.xrLabel42.StylePriority.UseBorders = false;
            this.xrLabel42.Text = "Seriais de grade vendidos";
            // 
            // loteGradeSeriais
            // 
            this.loteGradeSeriais.Condition = "[Seriais][].Count() > 0";
            this.loteGradeSeriais.DataMember = "Lotes.Grades";
            this.loteGradeSeriais.Formatting.Visible = DefaultBoolean.True;
            this.loteGradeSeriais.Name = "loteGradeSeriais";
            // 
            // loteGrades
            // 
            this.loteGrades.Condition = "[Grades][].Count() > 0";
            this.loteGrades.DataMember = "Lotes";
            this.loteGrades.Formatting.Visible = DefaultBoolean.True;
            this.loteGrades.Name = "loteGrades";
            // 
            // lotes
            // 
            this.lotes.Condition = "[Lotes][].Count() > 0";
            this.lotes.Formatting.Visible = DefaultBoolean.True;
            this.lotes.Name = "lotes";
            // 
            // detailComponentes
            // 
            this.detailComponentes.Bands.AddRange(new Band[] {
            this.Detail8,
            this.GroupHeader9});
            this.detailComponentes.DataMember = "Componentes";
            this.detailComponentes.DataSource = this.bindingSource1;
            this.detailComponentes.Dpi = 254F;
            this.detailComponentes.FormattingRules.Add(this.componentes);
            this.detailComponentes.Level = 4;
            this.detailComponentes.Name = "detailComponentes";
            this.detailComponentes.Visible = false;
            // 
            // Detail8
            // 
            this.Detail8.Controls.AddRange(new XRControl[] {
            this.xrLabel53,
            this.xrLabel48,
            this.xrLabel52});
            this.Detail8.Dpi = 254F;
            this.Detail8.Font = new Font("Segoe UI", 10F);
            this.Detail8.HeightF = 45F;
            this.Detail8.Name = "Detail8";
            this.Detail8.StylePriority.UseFont = false;
            // 
            // xrLabel53
            // 
            this.xrLabel53.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "Componentes.QuantidadeVendida", "{0:0.00}")});
            this.xrLabel53.Dpi = 254F;
            this.xrLabel53.Font = new Font("Segoe UI", 9F);
            this.xrLabel53.LocationFloat = new PointFloat(583.9373F, 0F);
            this.xrLabel53.Name = "xrLabel53";
            this.xrLabel53.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel53.SizeF = new SizeF(116.0599F, 45F);
            this.xrLabel53.StylePriority.UseFont = false;
            this.xrLabel53.StylePriority.UseTextAlignment = false;
            this.xrLabel53.TextAlignment = TextAlignment.TopRight;
            // 
            // xrLabel48
            // 
            this.xrLabel48.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "Componentes.QuantidadeComposicao", "{0:0.00}")});
            this.xrLabel48.Dpi = 254F;
            this.xrLabel48.Font = new Font("Segoe UI", 9F);
            this.xrLabel48.LocationFloat = new PointFloat(339.7333F, 0F);
            this.xrLabel48.Name = "xrLabel48";
            this.xrLabel48.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel48.SizeF = new SizeF(244.204F, 45F);
            this.xrLabel48.StylePriority.UseFont = false;
            this.xrLabel48.StylePriority.UseTextAlignment = false;
            this.xrLabel48.TextAlignment = TextAlignment.TopRight;
            // 
            // xrLabel52
            // 
            this.xrLabel52.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "Componentes.Descricao")});
            this.xrLabel52.Dpi = 254F;
            this.xrLabel52.Font = new Font("Segoe UI", 9F);
            this.xrLabel52.LocationFloat = new PointFloat(105.8333F, 0F);
            this.xrLabel52.Name = "xrLabel52";
            this.xrLabel52.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel52.SizeF = new SizeF(233.9F, 45F);
            this.xrLabel52.StylePriority.UseFont = false;
            // 
            // GroupHeader9
            // 
            this.GroupHeader9.Controls.AddRange(new XRControl[] {
            this.xrLabel51,
            this.xrLabel50,
            this.xrLabel49,
            this.xrLabel47});
            this.GroupHeader9.Dpi = 254F;
            this.GroupHeader9.Font = new Font("Segoe UI", 10F, FontStyle.Bold);
            this.GroupHeader9.HeightF = 95.99998F;
            this.GroupHeader9.Name = "GroupHeader9";
            this.GroupHeader9.StylePriority.UseFont = false;
            // 
            // xrLabel51
            // 
            this.xrLabel51.Dpi = 254F;
            this.xrLabel51.LocationFloat = new PointFloat(583.9373F, 47.99998F);
            this.xrLabel51.Name = "xrLabel51";
            this.xrLabel51.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel51.SizeF = new SizeF(116.06F, 48F);
            this.xrLabel51.StylePriority.UseTextAlignment = false;
            this.xrLabel51.Text = "Qtde";
            this.xrLabel51.TextAlignment = TextAlignment.TopRight;
            // 
            // xrLabel50
            // 
            this.xrLabel50.Dpi = 254F;
            this.xrLabel50.LocationFloat = new PointFloat(339.7301F, 47.99998F);
            this.xrLabel50.Name = "xrLabel50";
            this.xrLabel50.Padding = new PaddingInfo(0, 0, 0, 0, 254F);
            this.xrLabel50.SizeF = new SizeF(244.2072F, 48F);
            this.xrLabel50.StylePriority.UsePadding = false;
            this.xrLabel50.StylePriority.UseTextAlignment = false;
            this.xrLabel50.Text = "Qtde p/ comp.";
            this.xrLabel50.TextAlignment = TextAlignment.TopRight;
            // 
            // xrLabel49
            // 
            this.xrLabel49.Dpi = 254F;
            this.xrLabel49.LocationFloat = new PointFloat(116.3759F, 48F);
            this.xrLabel49.Name = "xrLabel49";
            this.xrLabel49.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel49.SizeF = new SizeF(223.3541F, 47.99998F);
            this.xrLabel49.Text = "Descrição";
            // 
            // xrLabel47
            // 
            this.xrLabel47.BorderColor = Color.LightGray;
            this.xrLabel47.BorderDashStyle = BorderDashStyle.Dash;
            this.xrLabel47.Borders = BorderSide.Top;
            this.xrLabel47.Dpi = 254F;
            this.xrLabel47.LocationFloat = new PointFloat(116.3759F, 0F);
            this.xrLabel47.Name = "xrLabel47";
            this.xrLabel47.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel47.SizeF = new SizeF(583.62F, 48F);
            this.xrLabel47.StylePriority.UseBorderColor = false;
            this.xrLabel47.StylePriority.UseBorderDashStyle = false;
            this.xrLabel47.StylePriority.UseBorders = false;
            this.xrLabel47.Text = "Componentes";
            // 
            // componentes
            // 
            this.componentes.Condition = "[Componentes][].Count() > 0";
            this.componentes.Formatting.Visible = DefaultBoolean.True;
            this.componentes.Name = "componentes";
            // 
            // detailAbastecimentos
            // 
            this.detailAbastecimentos.Bands.AddRange(new Band[] {
            this.Detail9,
            this.GroupHeader10});
            this.detailAbastecimentos.DataMember = "Abastecimentos";
            this.detailAbastecimentos.DataSource = this.bindingSource1;
            this.detailAbastecimentos.Dpi = 254F;
            this.detailAbastecimentos.FormattingRules.Add(this.abastecimentos);
            this.detailAbastecimentos.Level = 5;
            this.detailAbastecimentos.Name = "detailAbastecimentos";
            this.detailAbastecimentos.Visible = false;
            // 
            // Detail9
            // 
            this.Detail9.Controls.AddRange(new XRControl[] {
            this.xrLabel62,
            this.xrLabel61,
            this.xrLabel60,
            this.xrLabel59});
            this.Detail9.Dpi = 254F;
            this.Detail9.Font = new Font("Segoe UI", 10F);
            this.Detail9.HeightF = 45F;
            this.Detail9.Name = "Detail9";
            this.Detail9.StylePriority.UseFont = false;
            // 
            // xrLabel62
            // 
            this.xrLabel62.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "Abastecimentos.Volume")});
            this.xrLabel62.Dpi = 254F;
            this.xrLabel62.LocationFloat = new PointFloat(531.8129F, 0F);
            this.xrLabel62.Name = "xrLabel62";
            this.xrLabel62.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel62.SizeF = new SizeF(168.18F, 45F);
            xrSummary5.FormatString = "{0:0.00}";
            xrSummary5.Running = SummaryRunning.Group;
            this.xrLabel62.Summary = xrSummary5;
            // 
            // xrLabel61
            // 
            this.xrLabel61.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "Abastecimentos.Bico")});
            this.xrLabel61.Dpi = 254F;
            this.xrLabel61.LocationFloat = new PointFloat(380.9982F, 0F);
            this.xrLabel61.Name = "xrLabel61";
            this.xrLabel61.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel61.SizeF = new SizeF(150.8147F, 45F);
            // 
            // xrLabel60
            // 
            this.xrLabel60.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "Abastecimentos.Bomba")});
            this.xrLabel60.Dpi = 254F;
            this.xrLabel60.LocationFloat = new PointFloat(239.9795F, 0F);
            this.xrLabel60.Name = "xrLabel60";
            this.xrLabel60.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel60.SizeF = new SizeF(141.0187F, 45F);
            // 
            // xrLabel59
            // 
            this.xrLabel59.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "Abastecimentos.Tanque")});
            this.xrLabel59.Dpi = 254F;
            this.xrLabel59.LocationFloat = new PointFloat(105.8333F, 0F);
            this.xrLabel59.Name = "xrLabel59";
            this.xrLabel59.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel59.SizeF = new SizeF(134.1462F, 45F);
            // 
            // GroupHeader10
            // 
            this.GroupHeader10.Controls.AddRange(new XRControl[] {
            this.xrLabel58,
            this.xrLabel57,
            this.xrLabel56,
            this.xrLabel55,
            this.xrLabel54});
            this.GroupHeader10.Dpi = 254F;
            this.GroupHeader10.Font = new Font("Segoe UI", 10F, FontStyle.Bold);
            this.GroupHeader10.HeightF = 91.84003F;
            this.GroupHeader10.Name = "GroupHeader10";
            this.GroupHeader10.StylePriority.UseFont = false;
            // 
            // xrLabel58
            // 
            this.xrLabel58.BorderColor = Color.LightGray;
            this.xrLabel58.BorderDashStyle = BorderDashStyle.Dash;
            this.xrLabel58.Borders = BorderSide.Top;
            this.xrLabel58.Dpi = 254F;
            this.xrLabel58.LocationFloat = new PointFloat(531.8129F, 48F);
            this.xrLabel58.Name = "xrLabel58";
            this.xrLabel58.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel58.SizeF = new SizeF(168.183F, 43.84003F);
            this.xrLabel58.StylePriority.UseBorderColor = false;
            this.xrLabel58.StylePriority.UseBorderDashStyle = false;
            this.xrLabel58.StylePriority.UseBorders = false;
            this.xrLabel58.Text = "Litros";
            // 
            // xrLabel57
            // 
            this.xrLabel57.BorderColor = Color.LightGray;
            this.xrLabel57.BorderDashStyle = BorderDashStyle.Dash;
            this.xrLabel57.Borders = BorderSide.Top;
            this.xrLabel57.Dpi = 254F;
            this.xrLabel57.LocationFloat = new PointFloat(380.9982F, 48F);
            this.xrLabel57.Name = "xrLabel57";
            this.xrLabel57.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel57.SizeF = new SizeF(150.8147F, 43.84003F);
            this.xrLabel57.StylePriority.UseBorderColor = false;
            this.xrLabel57.StylePriority.UseBorderDashStyle = false;
            this.xrLabel57.StylePriority.UseBorders = false;
            this.xrLabel57.Text = "Bico";
            // 
            // xrLabel56
            // 
            this.xrLabel56.BorderColor = Color.LightGray;
            this.xrLabel56.BorderDashStyle = BorderDashStyle.Dash;
            this.xrLabel56.Borders = BorderSide.Top;
            this.xrLabel56.Dpi = 254F;
            this.xrLabel56.LocationFloat = new PointFloat(239.9795F, 47.99998F);
            this.xrLabel56.Name = "xrLabel56";
            this.xrLabel56.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel56.SizeF = new SizeF(141.0187F, 43.84006F);
            this.xrLabel56.StylePriority.UseBorderColor = false;
            this.xrLabel56.StylePriority.UseBorderDashStyle = false;
            this.xrLabel56.StylePriority.UseBorders = false;
            this.xrLabel56.Text = "Bomba";
            // 
            // xrLabel55
            // 
            this.xrLabel55.BorderColor = Color.LightGray;
            this.xrLabel55.BorderDashStyle = BorderDashStyle.Dash;
            this.xrLabel55.Borders = BorderSide.Top;
            this.xrLabel55.Dpi = 254F;
            this.xrLabel55.LocationFloat = new PointFloat(105.8328F, 48F);
            this.xrLabel55.Name = "xrLabel55";
            this.xrLabel55.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel55.SizeF = new SizeF(134.1467F, 43.84003F);
            this.xrLabel55.StylePriority.UseBorderColor = false;
            this.xrLabel55.StylePriority.UseBorderDashStyle = false;
            this.xrLabel55.StylePriority.UseBorders = false;
            this.xrLabel55.Text = "Tanque";
            // 
            // xrLabel54
            // 
            this.xrLabel54.BorderColor = Color.LightGray;
            this.xrLabel54.BorderDashStyle = BorderDashStyle.Dash;
            this.xrLabel54.Borders = BorderSide.Top;
            this.xrLabel54.Dpi = 254F;
            this.xrLabel54.LocationFloat = new PointFloat(105.8328F, 0F);
            this.xrLabel54.Name = "xrLabel54";
            this.xrLabel54.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel54.SizeF = new SizeF(594.1644F, 48F);
            this.xrLabel54.StylePriority.UseBorderColor = false;
            this.xrLabel54.StylePriority.UseBorderDashStyle = false;
            this.xrLabel54.StylePriority.UseBorders = false;
            this.xrLabel54.Text = "Abastecimentos";
            // 
            // abastecimentos
            // 
            this.abastecimentos.Condition = "[Abastecimentos][].Count() > 0";
            this.abastecimentos.Formatting.Visible = DefaultBoolean.True;
            this.abastecimentos.Name = "abastecimentos";
            // 
            // DetailReport3
            // 
            this.DetailReport3.Bands.AddRange(new Band[] {
            this.Detail10,
            this.GroupHeader11,
            this.GroupFooter2});
            this.DetailReport3.DataMember = "GradesGroup";
            this.DetailReport3.DataSource = this.bindingSource1;
            this.DetailReport3.Dpi = 254F;
            this.DetailReport3.FormattingRules.Add(this.grades);
            this.DetailReport3.Level = 2;
            this.DetailReport3.Name = "DetailReport3";
            this.DetailReport3.Visible = false;
            // 
            // Detail10
            // 
            this.Detail10.Controls.AddRange(new XRControl[] {
            this.xrLabel71,
            this.xrLabel72,
            this.xrLabel73});
            this.Detail10.Dpi = 254F;
            this.Detail10.Font = new Font("Segoe UI", 10F);
            this.Detail10.HeightF = 45F;
            this.Detail10.Name = "Detail10";
            this.Detail10.StylePriority.UseFont = false;
            // 
            // xrLabel71
            // 
            this.xrLabel71.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "GradesGroup.Linha")});
            this.xrLabel71.Dpi = 254F;
            this.xrLabel71.Font = new Font("Segoe UI", 9F);
            this.xrLabel71.LocationFloat = new PointFloat(60.85413F, 0F);
            this.xrLabel71.Name = "xrLabel71";
            this.xrLabel71.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel71.SizeF = new SizeF(275.125F, 45F);
            this.xrLabel71.StylePriority.UseFont = false;
            // 
            // xrLabel72
            // 
            this.xrLabel72.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "GradesGroup.Coluna")});
            this.xrLabel72.Dpi = 254F;
            this.xrLabel72.Font = new Font("Segoe UI", 9F);
            this.xrLabel72.LocationFloat = new PointFloat(335.9792F, 0F);
            this.xrLabel72.Name = "xrLabel72";
            this.xrLabel72.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel72.SizeF = new SizeF(247.9581F, 45F);
            this.xrLabel72.StylePriority.UseFont = false;
            // 
            // xrLabel73
            // 
            this.xrLabel73.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "GradesGroup.Quantidade", "{0:n2}")});
            this.xrLabel73.Dpi = 254F;
            this.xrLabel73.Font = new Font("Segoe UI", 9F);
            this.xrLabel73.LocationFloat = new PointFloat(583.9373F, 0F);
            this.xrLabel73.Name = "xrLabel73";
            this.xrLabel73.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel73.SizeF = new SizeF(116.0626F, 45F);
            this.xrLabel73.StylePriority.UseFont = false;
            this.xrLabel73.StylePriority.UseTextAlignment = false;
            this.xrLabel73.TextAlignment = TextAlignment.TopRight;
            // 
            // GroupHeader11
            // 
            this.GroupHeader11.Controls.AddRange(new XRControl[] {
            this.xrLabel67,
            this.xrLabel68,
            this.xrLabel69,
            this.xrLabel70});
            this.GroupHeader11.Dpi = 254F;
            this.GroupHeader11.Font = new Font("Segoe UI", 9.75F);
            this.GroupHeader11.HeightF = 148.3784F;
            this.GroupHeader11.Name = "GroupHeader11";
            this.GroupHeader11.StylePriority.UseFont = false;
            // 
            // xrLabel67
            // 
            this.xrLabel67.BorderColor = Color.Black;
            this.xrLabel67.BorderDashStyle = BorderDashStyle.Solid;
            this.xrLabel67.Borders = BorderSide.Top;
            this.xrLabel67.Dpi = 254F;
            this.xrLabel67.Font = new Font("Segoe UI", 10F, FontStyle.Bold);
            this.xrLabel67.LocationFloat = new PointFloat(60.85413F, 0F);
            this.xrLabel67.Name = "xrLabel67";
            this.xrLabel67.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel67.SizeF = new SizeF(639.1458F, 100.7533F);
            this.xrLabel67.StylePriority.UseBorderColor = false;
            this.xrLabel67.StylePriority.UseBorderDashStyle = false;
            this.xrLabel67.StylePriority.UseBorders = false;
            this.xrLabel67.StylePriority.UseFont = false;
            this.xrLabel67.Text = "Grades vendidas (POR LINHA E COLUNA)";
            // 
            // xrLabel68
            // 
            this.xrLabel68.Dpi = 254F;
            this.xrLabel68.Font = new Font("Segoe UI", 9.75F, FontStyle.Bold);
            this.xrLabel68.LocationFloat = new PointFloat(60.85413F, 100.7534F);
            this.xrLabel68.Name = "xrLabel68";
            this.xrLabel68.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel68.SizeF = new SizeF(275.125F, 47.62499F);
            this.xrLabel68.StylePriority.UseFont = false;
            this.xrLabel68.Text = "Linha";
            // 
            // xrLabel69
            // 
            this.xrLabel69.Dpi = 254F;
            this.xrLabel69.Font = new Font("Segoe UI", 9.75F, FontStyle.Bold);
            this.xrLabel69.LocationFloat = new PointFloat(335.9792F, 100.7534F);
            this.xrLabel69.Name = "xrLabel69";
            this.xrLabel69.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel69.SizeF = new SizeF(247.9581F, 47.62499F);
            this.xrLabel69.StylePriority.UseFont = false;
            this.xrLabel69.Text = "Coluna";
            // 
            // xrLabel70
            // 
            this.xrLabel70.Dpi = 254F;
            this.xrLabel70.Font = new Font("Segoe UI", 9.75F, FontStyle.Bold);
            this.xrLabel70.LocationFloat = new PointFloat(583.9373F, 100.7534F);
            this.xrLabel70.Name = "xrLabel70";
            this.xrLabel70.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel70.SizeF = new SizeF(116.0627F, 47.62499F);
            this.xrLabel70.StylePriority.UseFont = false;
            this.xrLabel70.StylePriority.UseTextAlignment = false;
            this.xrLabel70.Text = "Qtde";
            this.xrLabel70.TextAlignment = TextAlignment.TopRight;
            // 
            // GroupFooter2
            // 
            this.GroupFooter2.Controls.AddRange(new XRControl[] {
            this.xrLabel74});
            this.GroupFooter2.Dpi = 254F;
            this.GroupFooter2.Font = new Font("Segoe UI", 10F, FontStyle.Bold);
            this.GroupFooter2.HeightF = 48F;
            this.GroupFooter2.Name = "GroupFooter2";
            this.GroupFooter2.StylePriority.UseFont = false;
            // 
            // xrLabel74
            // 
            this.xrLabel74.Borders = BorderSide.Bottom;
            this.xrLabel74.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "GradesGroup.Quantidade")});
            this.xrLabel74.Dpi = 254F;
            this.xrLabel74.LocationFloat = new PointFloat(60.85413F, 0F);
            this.xrLabel74.Name = "xrLabel74";
            this.xrLabel74.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel74.SizeF = new SizeF(639.1457F, 48F);
            this.xrLabel74.StylePriority.UseBorders = false;
            this.xrLabel74.StylePriority.UseTextAlignment = false;
            xrSummary6.FormatString = "{0:n2}";
            xrSummary6.Running = SummaryRunning.Group;
            this.xrLabel74.Summary = xrSummary6;
            this.xrLabel74.TextAlignment = TextAlignment.TopRight;
            // 
            // ItensVendidos40Colunas
            // 
            this.Bands.AddRange(new Band[] {
            this.Detail,
            this.TopMargin,
            this.BottomMargin,
            this.GroupHeader1,
            this.GroupFooter1,
            this.detailSeriais,
            this.detailGrade,
            this.detailLote,
            this.detailComponentes,
            this.detailAbastecimentos,
            this.DetailReport3});
            this.DataSource = this.bindingSource1;
            this.Dpi = 254F;
            this.FormattingRuleSheet.AddRange(new FormattingRule[] {
            this.seriais,
            this.grades,
            this.gradeSeriais,
            this.lotes,
            this.loteSeriais,
            this.loteGrades,
            this.loteGradeSeriais,
            this.componentes,
            this.abastecimentos});
            this.Margins = new System.Drawing.Printing.Margins(0, 0, 0, 300);
            this.PageHeight = 2970;
            this.PageWidth = 700;
            this.PaperKind = System.Drawing.Printing.PaperKind.Custom;
            this.ReportUnit = ReportUnit.TenthsOfAMillimeter;
            this.Version = "15.2";
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
        }

        #endregion

        private DetailBand Detail;
        private TopMarginBand TopMargin;
        private BottomMarginBand BottomMargin;
        private XRLabel xrLabel4;
        private XRLabel xrLabel3;
        private XRLabel xrLabel2;
        private XRLabel xrLabel1;
        private System.Windows.Forms.BindingSource bindingSource1;
        private GroupHeaderBand GroupHeader1;
        private XRLabel xrLabel10;
        private XRLabel xrLabel8;
        private XRLabel xrLabel7;
        private XRLabel xrLabel6;
        private GroupFooterBand GroupFooter1;
        private XRLabel xrLabel12;
        private XRLabel xrLabel13;
        private XRLabel xrLabel14;
        private DetailReportBand detailSeriais;
        private DetailBand Detail1;
        private XRLabel xrLabel15;
        private GroupHeaderBand GroupHeader2;
        private XRLabel xrLabel16;
        private FormattingRule seriais;
        private DetailReportBand detailGrade;
        private DetailBand Detail2;
        private XRLabel xrLabel20;
        private XRLabel xrLabel19;
        private XRLabel xrLabel18;
        private GroupHeaderBand GroupHeader3;
        private XRLabel xrLabel23;
        private XRLabel xrLabel22;
        private XRLabel xrLabel21;
        private XRLabel xrLabel17;
        private FormattingRule grades;
        private DetailReportBand detailSeriaisGrade;
        private DetailBand Detail3;
        private GroupHeaderBand GroupHeader4;
        private XRLabel xrLabel24;
        private XRLabel xrLabel25;
        private FormattingRule gradeSeriais;
        private DetailReportBand detailLote;
        private DetailBand Detail4;
        private XRLabel xrLabel32;
        private XRLabel xrLabel31;
        private XRLabel xrLabel30;
        private GroupHeaderBand GroupHeader5;
        private XRLabel xrLabel29;
        private XRLabel xrLabel28;
        private XRLabel xrLabel27;
        private XRLabel xrLabel26;
        private FormattingRule lotes;
        private DetailReportBand DetailReport1;
        private DetailBand Detail5;
        private XRLabel xrLabel34;
        private GroupHeaderBand GroupHeader6;
        private XRLabel xrLabel33;
        private FormattingRule loteSeriais;
        private DetailReportBand DetailReport;
        private DetailBand Detail6;
        private XRLabel xrLabel39;
        private XRLabel xrLabel40;
        private XRLabel xrLabel41;
        private GroupHeaderBand GroupHeader7;
        private XRLabel xrLabel36;
        private XRLabel xrLabel37;
        private XRLabel xrLabel38;
        private XRLabel xrLabel35;
        private FormattingRule loteGrades;
        private DetailReportBand DetailReport2;
        private DetailBand Detail7;
        private XRLabel xrLabel43;
        private GroupHeaderBand GroupHeader8;
        private XRLabel xrLabel42;
        private FormattingRule loteGradeSeriais;
        private XRLabel xrLabel46;
        private XRLabel xrLabel45;
        private XRLabel xrLabel44;
        private DetailReportBand detailComponentes;
        private DetailBand Detail8;
        private XRLabel xrLabel53;
        private XRLabel xrLabel48;
        private XRLabel xrLabel52;
        private GroupHeaderBand GroupHeader9;
        private XRLabel xrLabel51;
        private XRLabel xrLabel50;
        private XRLabel xrLabel49;
        private XRLabel xrLabel47;
        private FormattingRule componentes;
        private DetailReportBand detailAbastecimentos;
        private DetailBand Detail9;
        private XRLabel xrLabel62;
        private XRLabel xrLabel61;
        private XRLabel xrLabel60;
        private XRLabel xrLabel59;
        private GroupHeaderBand GroupHeader10;
        private XRLabel xrLabel58;
        private XRLabel xrLabel57;
        private XRLabel xrLabel56;
        private XRLabel xrLabel55;
        private XRLabel xrLabel54;
        private FormattingRule abastecimentos;
        private XRLabel xrLabel63;
        private XRLabel xrLabel64;
        private XRLabel xrLabel65;
        private XRLabel xrLabel66;
        private DetailReportBand DetailReport3;
        private DetailBand Detail10;
        private XRLabel xrLabel71;
        private XRLabel xrLabel72;
        private XRLabel xrLabel73;
        private GroupHeaderBand GroupHeader11;
        private XRLabel xrLabel67;
        private XRLabel xrLabel68;
        private XRLabel xrLabel69;
        private XRLabel xrLabel70;
        private GroupFooterBand GroupFooter2;
        private XRLabel xrLabel74;
        private XRLabel xrLabel77;
        private XRLabel xrLabel78;
        private XRLabel xrLabel75;
        private XRLabel xrLabel9;
        private XRLabel xrLabel5;
    }
}
