using System.Drawing;
using System.Drawing.Printing;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;

namespace Otus.Modulo.Relatorios.Reports.Movimentacao.Saida
{
    partial class ItensMovimentadosPorPromocao
    {
        private System.ComponentModel.IContainer components;
        private DetailBand Detail;
        private TopMarginBand TopMargin;
        private BottomMarginBand BottomMargin;
        private GroupHeaderBand GroupHeader1;
        private System.Windows.Forms.BindingSource bindingSource1;
        private XRLabel xrLabel44;
        private XRLabel xrLabel45;
        private XRLabel xrLabel46;
        private XRLabel xrLabel6;
        private XRLabel xrLabel7;
        private XRLabel xrLabel8;
        private XRLabel xrLabel9;
        private XRLabel xrLabel10;
        private XRLabel xrLabel1;
        private XRLabel xrLabel2;
        private XRLabel xrLabel3;
        private XRLabel xrLabel5;
        private XRLabel xrLabel4;
        private DetailReportBand DetailReport;
        private DetailBand Detail1;
        private GroupHeaderBand GroupHeader2;
        private XRLabel xrLabel16;
        private XRLabel xrLabel15;
        private DetailReportBand DetailReport1;
        private DetailBand Detail2;
        private GroupHeaderBand GroupHeader3;
        private XRLabel xrLabel17;
        private XRLabel xrLabel21;
        private XRLabel xrLabel22;
        private XRLabel xrLabel23;
        private XRLabel xrLabel18;
        private XRLabel xrLabel19;
        private XRLabel xrLabel20;
        private DetailReportBand DetailReport2;
        private DetailBand Detail3;
        private GroupHeaderBand GroupHeader4;
        private XRLabel xrLabel24;
        private XRLabel xrLabel25;
        private DetailReportBand DetailReport3;
        private DetailBand Detail4;
        private GroupHeaderBand GroupHeader5;
        private DetailReportBand DetailReport4;
        private DetailBand Detail5;
        private XRLabel xrLabel26;
        private XRLabel xrLabel27;
        private XRLabel xrLabel28;
        private XRLabel xrLabel29;
        private XRLabel xrLabel30;
        private XRLabel xrLabel31;
        private XRLabel xrLabel32;
        private GroupHeaderBand GroupHeader6;
        private XRLabel xrLabel33;
        private XRLabel xrLabel34;
        private DetailReportBand DetailReport5;
        private DetailBand Detail6;
        private GroupHeaderBand GroupHeader7;
        private XRLabel xrLabel36;
        private XRLabel xrLabel37;
        private XRLabel xrLabel38;
        private XRLabel xrLabel35;
        private XRLabel xrLabel39;
        private XRLabel xrLabel40;
        private XRLabel xrLabel41;
        private DetailReportBand DetailReport6;
        private DetailBand Detail7;
        private GroupHeaderBand GroupHeader8;
        private XRLabel xrLabel42;
        private XRLabel xrLabel43;
        private GroupFooterBand GroupFooter1;
        private XRLabel xrLabel14;
        private XRLabel xrLabel12;
        private XRLabel xrLabel13;
        private XRLabel xrLabel47;
        private XRLabel xrLabel48;
        private PageHeaderBand PageHeader;
        private XRLabel lblVendedor;
        private XRLabel xrLabel49;
        private XRLabel lblPromocaoDescricao;
        private XRLabel xrLabel50;
        private XRLine xrLine1;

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
            components = new System.ComponentModel.Container();
            XRSummary xrSummary1 = new XRSummary();
            XRSummary xrSummary2 = new XRSummary();
            XRSummary xrSummary3 = new XRSummary();
            Detail = new DetailBand();
            xrLabel47 = new XRLabel();
            xrLabel1 = new XRLabel();
            xrLabel2 = new XRLabel();
            xrLabel3 = new XRLabel();
            xrLabel5 = new XRLabel();
            xrLabel4 = new XRLabel();
            TopMargin = new TopMarginBand();
            BottomMargin = new BottomMarginBand();
            GroupHeader1 = new GroupHeaderBand();
            lblPromocaoDescricao = new XRLabel();
            xrLabel50 = new XRLabel();
            xrLabel48 = new XRLabel();
            xrLabel6 = new XRLabel();
            xrLabel7 = new XRLabel();
            xrLabel8 = new XRLabel();
            xrLabel9 = new XRLabel();
            xrLabel10 = new XRLabel();
            xrLabel44 = new XRLabel();
            xrLabel45 = new XRLabel();
            xrLabel46 = new XRLabel();
            DetailReport = new DetailReportBand();
            Detail1 = new DetailBand();
            xrLabel15 = new XRLabel();
            GroupHeader2 = new GroupHeaderBand();
            xrLabel16 = new XRLabel();
            bindingSource1 = new System.Windows.Forms.BindingSource(components);
            DetailReport1 = new DetailReportBand();
            Detail2 = new DetailBand();
            xrLabel18 = new XRLabel();
            xrLabel19 = new XRLabel();
            xrLabel20 = new XRLabel();
            GroupHeader3 = new GroupHeaderBand();
            xrLabel17 = new XRLabel();
            xrLabel21 = new XRLabel();
            xrLabel22 = new XRLabel();
            xrLabel23 = new XRLabel();
            DetailReport2 = new DetailReportBand();
            Detail3 = new DetailBand();
            xrLabel25 = new XRLabel();
            GroupHeader4 = new GroupHeaderBand();
            xrLabel24 = new XRLabel();
            DetailReport3 = new DetailReportBand();
            Detail4 = new DetailBand();
            xrLabel30 = new XRLabel();
            xrLabel31 = new XRLabel();
            xrLabel32 = new XRLabel();
            GroupHeader5 = new GroupHeaderBand();
            xrLabel26 = new XRLabel();
            xrLabel27 = new XRLabel();
            xrLabel28 = new XRLabel();
            xrLabel29 = new XRLabel();
            DetailReport4 = new DetailReportBand();
            Detail5 = new DetailBand();
            xrLabel34 = new XRLabel();
            GroupHeader6 = new GroupHeaderBand();
            xrLabel33 = new XRLabel();
            DetailReport5 = new DetailReportBand();
            Detail6 = new DetailBand();
            xrLabel39 = new XRLabel();
            xrLabel40 = new XRLabel();
            xrLabel41 = new XRLabel();
            GroupHeader7 = new GroupHeaderBand();
            xrLabel36 = new XRLabel();
            xrLabel37 = new XRLabel();
            xrLabel38 = new XRLabel();
            xrLabel35 = new XRLabel();
            DetailReport6 = new DetailReportBand();
            Detail7 = new DetailBand();
            xrLabel43 = new XRLabel();
            GroupHeader8 = new GroupHeaderBand();
            xrLabel42 = new XRLabel();
            GroupFooter1 = new GroupFooterBand();
            xrLine1 = new XRLine();
            xrLabel14 = new XRLabel();
            xrLabel12 = new XRLabel();
            xrLabel13 = new XRLabel();
            PageHeader = new PageHeaderBand();
            lblVendedor = new XRLabel();
            xrLabel49 = new XRLabel();
            ((System.ComponentModel.ISupportInitialize)bindingSource1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this).BeginInit();
            // 
            // Detail
            // 
            Detail.Controls.AddRange(new XRControl[] { xrLabel47, xrLabel1, xrLabel2, xrLabel3, xrLabel5, xrLabel4 });
            Detail.Dpi = 100F;
            Detail.HeightF = 23.41335F;
            Detail.Name = "Detail";
            Detail.Padding = new PaddingInfo(0, 0, 0, 0, 100F);
            Detail.TextAlignment = TextAlignment.TopLeft;
            // 
            // xrLabel47
            // 
            xrLabel47.BorderColor = Color.Black;
            xrLabel47.BorderDashStyle = BorderDashStyle.Solid;
            xrLabel47.Borders = BorderSide.None;
            xrLabel47.BorderWidth = 2F;
            xrLabel47.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "CodigoInterno") });
            xrLabel47.Dpi = 100F;
            xrLabel47.LocationFloat = new DevExpress.Utils.PointFloat(0.228246F, 0F);
            xrLabel47.Name = "xrLabel47";
            xrLabel47.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            xrLabel47.SizeF = new SizeF(84.35883F, 22.83465F);
            xrLabel47.StylePriority.UseBorderColor = false;
            xrLabel47.StylePriority.UseBorderDashStyle = false;
            xrLabel47.StylePriority.UseBorders = false;
            xrLabel47.StylePriority.UseBorderWidth = false;
            // 
            // xrLabel1
            // 
            xrLabel1.BorderColor = Color.Black;
            xrLabel1.BorderDashStyle = BorderDashStyle.Solid;
            xrLabel1.Borders = BorderSide.None;
            xrLabel1.BorderWidth = 2F;
            xrLabel1.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Descricao") });
            xrLabel1.Dpi = 100F;
            xrLabel1.LocationFloat = new DevExpress.Utils.PointFloat(84.58707F, 0F);
            xrLabel1.Name = "xrLabel1";
            xrLabel1.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            xrLabel1.SizeF = new SizeF(361.0483F, 22.83465F);
            xrLabel1.StylePriority.UseBorderColor = false;
            xrLabel1.StylePriority.UseBorderDashStyle = false;
            xrLabel1.StylePriority.UseBorders = false;
            xrLabel1.StylePriority.UseBorderWidth = false;
            // 
            // xrLabel2
            // 
            xrLabel2.BorderColor = Color.Black;
            xrLabel2.Borders = BorderSide.None;
            xrLabel2.BorderWidth = 2F;
            xrLabel2.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Quantidade", "{0:n2}") });
            xrLabel2.Dpi = 100F;
            xrLabel2.LocationFloat = new DevExpress.Utils.PointFloat(445.6354F, 0F);
            xrLabel2.Name = "xrLabel2";
            xrLabel2.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            xrLabel2.SizeF = new SizeF(85.41675F, 22.83465F);
            xrLabel2.StylePriority.UseBorderColor = false;
            xrLabel2.StylePriority.UseBorders = false;
            xrLabel2.StylePriority.UseBorderWidth = false;
            xrLabel2.StylePriority.UseTextAlignment = false;
            xrLabel2.TextAlignment = TextAlignment.TopRight;
            // 
            // xrLabel3
            // 
            xrLabel3.BorderColor = Color.Black;
            xrLabel3.Borders = BorderSide.None;
            xrLabel3.BorderWidth = 2F;
            xrLabel3.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Preco", "{0:n2}") });
            xrLabel3.Dpi = 100F;
            xrLabel3.LocationFloat = new DevExpress.Utils.PointFloat(531.0521F, 0F);
            xrLabel3.Name = "xrLabel3";
            xrLabel3.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            xrLabel3.SizeF = new SizeF(119.6779F, 22.83465F);
            xrLabel3.StylePriority.UseBorderColor = false;
            xrLabel3.StylePriority.UseBorders = false;
            xrLabel3.StylePriority.UseBorderWidth = false;
            xrLabel3.StylePriority.UseTextAlignment = false;
            xrLabel3.TextAlignment = TextAlignment.TopRight;
            // 
            // xrLabel5
            // 
            xrLabel5.BorderColor = Color.Black;
            xrLabel5.Borders = BorderSide.None;
            xrLabel5.BorderWidth = 2F;
            xrLabel5.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Desconto", "{0:n2}") });
            xrLabel5.Dpi = 100F;
            xrLabel5.LocationFloat = new DevExpress.Utils.PointFloat(650.8442F, 0F);
            xrLabel5.Name = "xrLabel5";
            xrLabel5.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            xrLabel5.SizeF = new SizeF(75.92749F, 22.83465F);
            xrLabel5.StylePriority.UseBorderColor = false;
            xrLabel5.StylePriority.UseBorders = false;
            xrLabel5.StylePriority.UseBorderWidth = false;
            xrLabel5.StylePriority.UseTextAlignment = false;
            xrLabel5.TextAlignment = TextAlignment.TopRight;
            // 
            // xrLabel4
            // 
            xrLabel4.BorderColor = Color.Black;
            xrLabel4.Borders = BorderSide.None;
            xrLabel4.BorderWidth = 2F;
            xrLabel4.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Total", "{0:n2}") });
            xrLabel4.Dpi = 100F;
            xrLabel4.LocationFloat = new DevExpress.Utils.PointFloat(726.7717F, 0F);
            xrLabel4.Name = "xrLabel4";
            xrLabel4.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            xrLabel4.SizeF = new SizeF(100F, 22.83465F);
            xrLabel4.StylePriority.UseBorderColor = false;
            xrLabel4.StylePriority.UseBorders = false;
            xrLabel4.StylePriority.UseBorderWidth = false;
            xrLabel4.StylePriority.UseTextAlignment = false;
            xrLabel4.TextAlignment = TextAlignment.TopRight;
            // 
            // TopMargin
            // 
            TopMargin.Dpi = 100F;
            TopMargin.HeightF = 0F;
            TopMargin.Name = "TopMargin";
            TopMargin.Padding = new PaddingInfo(0, 0, 0, 0, 100F);
            TopMargin.TextAlignment = TextAlignment.TopLeft;
            // 
            // BottomMargin
            // 
            BottomMargin.Dpi = 100F;
            BottomMargin.HeightF = 0F;
            BottomMargin.Name = "BottomMargin";
            BottomMargin.Padding = new PaddingInfo(0, 0, 0, 0, 100F);
            BottomMargin.TextAlignment = TextAlignment.TopLeft;
            // 
            // GroupHeader1
            // 
            GroupHeader1.Controls.AddRange(new XRControl[] { lblPromocaoDescricao, xrLabel50, xrLabel48, xrLabel6, xrLabel7, xrLabel8, xrLabel9, xrLabel10, xrLabel44, xrLabel45, xrLabel46 });
            GroupHeader1.Dpi = 100F;
            GroupHeader1.GroupFields.AddRange(new GroupField[] {
                new GroupField("CnpjEmpresa", XRColumnSortOrder.Ascending),
                new GroupField("Marca", XRColumnSortOrder.Ascending) });
            GroupHeader1.HeightF = 86.45835F;
            GroupHeader1.Name = "GroupHeader1";
            // 
            // lblPromocaoDescricao
            // 
            lblPromocaoDescricao.Borders = BorderSide.None;
            lblPromocaoDescricao.Dpi = 100F;
            lblPromocaoDescricao.Font = new Font("Segoe UI", 12F, FontStyle.Bold);
            lblPromocaoDescricao.LocationFloat = new DevExpress.Utils.PointFloat(96.04543F, 40.45833F);
            lblPromocaoDescricao.Name = "lblPromocaoDescricao";
            lblPromocaoDescricao.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            lblPromocaoDescricao.SizeF = new SizeF(730.9548F, 23F);
            lblPromocaoDescricao.StylePriority.UseBorders = false;
            lblPromocaoDescricao.StylePriority.UseFont = false;
            // 
            // xrLabel50
            // 
            xrLabel50.Borders = BorderSide.None;
            xrLabel50.Dpi = 100F;
            xrLabel50.Font = new Font("Segoe UI", 12F, FontStyle.Bold);
            xrLabel50.LocationFloat = new DevExpress.Utils.PointFloat(0F, 40.45833F);
            xrLabel50.Name = "xrLabel50";
            xrLabel50.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            xrLabel50.SizeF = new SizeF(96.04542F, 23F);
            xrLabel50.StylePriority.UseBorders = false;
            xrLabel50.StylePriority.UseFont = false;
            xrLabel50.Text = "Promoção:";
            // 
            // xrLabel48
            // 
            xrLabel48.Borders = BorderSide.Bottom;
            xrLabel48.Dpi = 100F;
            xrLabel48.Font = new Font("Segoe UI", 12F);
            xrLabel48.LocationFloat = new DevExpress.Utils.PointFloat(0F, 63.45834F);
            xrLabel48.Name = "xrLabel48";
            xrLabel48.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            xrLabel48.SizeF = new SizeF(84.58709F, 23F);
            xrLabel48.StylePriority.UseBorders = false;
            xrLabel48.StylePriority.UseFont = false;
            xrLabel48.Text = "Código";
            // 
            // xrLabel6
            // 
            xrLabel6.Borders = BorderSide.Bottom;
            xrLabel6.Dpi = 100F;
            xrLabel6.Font = new Font("Segoe UI", 12F);
            xrLabel6.LocationFloat = new DevExpress.Utils.PointFloat(84.58681F, 63.45835F);
            xrLabel6.Name = "xrLabel6";
            xrLabel6.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            xrLabel6.SizeF = new SizeF(361.0486F, 23F);
            xrLabel6.StylePriority.UseBorders = false;
            xrLabel6.StylePriority.UseFont = false;
            xrLabel6.Text = "Descrição";
            // 
            // xrLabel7
            // 
            xrLabel7.Borders = BorderSide.Bottom;
            xrLabel7.Dpi = 100F;
            xrLabel7.Font = new Font("Segoe UI", 12F);
            xrLabel7.LocationFloat = new DevExpress.Utils.PointFloat(445.6354F, 63.45834F);
            xrLabel7.Name = "xrLabel7";
            xrLabel7.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            xrLabel7.SizeF = new SizeF(85.41669F, 23F);
            xrLabel7.StylePriority.UseBorders = false;
            xrLabel7.StylePriority.UseFont = false;
            xrLabel7.StylePriority.UseTextAlignment = false;
            xrLabel7.Text = "Qtd";
            xrLabel7.TextAlignment = TextAlignment.TopRight;
            // 
            // xrLabel8
            // 
            xrLabel8.Borders = BorderSide.Bottom;
            xrLabel8.Dpi = 100F;
            xrLabel8.Font = new Font("Segoe UI", 12F);
            xrLabel8.LocationFloat = new DevExpress.Utils.PointFloat(531.0521F, 63.45835F);
            xrLabel8.Name = "xrLabel8";
            xrLabel8.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            xrLabel8.SizeF = new SizeF(119.7921F, 23F);
            xrLabel8.StylePriority.UseBorders = false;
            xrLabel8.StylePriority.UseFont = false;
            xrLabel8.StylePriority.UseTextAlignment = false;
            xrLabel8.Text = "Unitário médio";
            xrLabel8.TextAlignment = TextAlignment.TopRight;
            // 
            // xrLabel9
            // 
            xrLabel9.Borders = BorderSide.Bottom;
            xrLabel9.Dpi = 100F;
            xrLabel9.Font = new Font("Segoe UI", 12F);
            xrLabel9.LocationFloat = new DevExpress.Utils.PointFloat(650.8442F, 63.45835F);
            xrLabel9.Name = "xrLabel9";
            xrLabel9.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            xrLabel9.SizeF = new SizeF(76.04169F, 23F);
            xrLabel9.StylePriority.UseBorders = false;
            xrLabel9.StylePriority.UseFont = false;
            xrLabel9.StylePriority.UseTextAlignment = false;
            xrLabel9.Text = "Desconto";
            xrLabel9.TextAlignment = TextAlignment.TopRight;
            // 
            // xrLabel10
            // 
            xrLabel10.Borders = BorderSide.Bottom;
            xrLabel10.Dpi = 100F;
            xrLabel10.Font = new Font("Segoe UI", 12F);
            xrLabel10.LocationFloat = new DevExpress.Utils.PointFloat(726.8859F, 63.45834F);
            xrLabel10.Name = "xrLabel10";
            xrLabel10.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            xrLabel10.SizeF = new SizeF(100F, 23F);
            xrLabel10.StylePriority.UseBorders = false;
            xrLabel10.StylePriority.UseFont = false;
            xrLabel10.StylePriority.UseTextAlignment = false;
            xrLabel10.Text = "Total";
            xrLabel10.TextAlignment = TextAlignment.TopRight;
            // 
            // xrLabel44
            // 
            xrLabel44.Borders = BorderSide.Top;
            xrLabel44.Dpi = 100F;
            xrLabel44.Font = new Font("Segoe UI", 12F, FontStyle.Bold);
            xrLabel44.LocationFloat = new DevExpress.Utils.PointFloat(0.228246F, 0F);
            xrLabel44.Name = "xrLabel44";
            xrLabel44.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            xrLabel44.SizeF = new SizeF(77.08335F, 23F);
            xrLabel44.StylePriority.UseBorders = false;
            xrLabel44.StylePriority.UseFont = false;
            xrLabel44.Text = "Empresa:";
            // 
            // xrLabel45
            // 
            xrLabel45.Borders = BorderSide.Top;
            xrLabel45.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "CnpjEmpresa") });
            xrLabel45.Dpi = 100F;
            xrLabel45.Font = new Font("Segoe UI", 12F, FontStyle.Bold);
            xrLabel45.LocationFloat = new DevExpress.Utils.PointFloat(77.31161F, 0F);
            xrLabel45.Name = "xrLabel45";
            xrLabel45.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            xrLabel45.SizeF = new SizeF(202.0833F, 23F);
            xrLabel45.StylePriority.UseBorders = false;
            xrLabel45.StylePriority.UseFont = false;
            // 
            // xrLabel46
            // 
            xrLabel46.Borders = BorderSide.Top;
            xrLabel46.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Empresa") });
            xrLabel46.Dpi = 100F;
            xrLabel46.Font = new Font("Segoe UI", 12F, FontStyle.Bold);
            xrLabel46.LocationFloat = new DevExpress.Utils.PointFloat(279.3949F, 0F);
            xrLabel46.Name = "xrLabel46";
            xrLabel46.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            xrLabel46.SizeF = new SizeF(547.6051F, 23F);
            xrLabel46.StylePriority.UseBorders = false;
            xrLabel46.StylePriority.UseFont = false;
            // 
            // DetailReport
            // 
            DetailReport.Bands.AddRange(new Band[] { Detail1, GroupHeader2 });
            DetailReport.DataMember = "Seriais";
            DetailReport.DataSource = bindingSource1;
            DetailReport.Dpi = 100F;
            DetailReport.Expanded = false;
            DetailReport.Level = 0;
            DetailReport.Name = "DetailReport";
            DetailReport.ReportPrintOptions.PrintOnEmptyDataSource = false;
            // 
            // Detail1
            // 
            Detail1.Controls.AddRange(new XRControl[] { xrLabel15 });
            Detail1.Dpi = 100F;
            Detail1.HeightF = 21.65354F;
            Detail1.Name = "Detail1";
            // 
            // xrLabel15
            // 
            xrLabel15.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Seriais.Serial") });
            xrLabel15.Dpi = 100F;
            xrLabel15.Font = new Font("Segoe UI", 10F);
            xrLabel15.LocationFloat = new DevExpress.Utils.PointFloat(41.89491F, 0F);
            xrLabel15.Name = "xrLabel15";
            xrLabel15.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            xrLabel15.SizeF = new SizeF(785.1051F, 21.65354F);
            xrLabel15.StylePriority.UseFont = false;
            // 
            // GroupHeader2
            // 
            GroupHeader2.Controls.AddRange(new XRControl[] { xrLabel16 });
            GroupHeader2.Dpi = 100F;
            GroupHeader2.HeightF = 23.95833F;
            GroupHeader2.Name = "GroupHeader2";
            // 
            // xrLabel16
            // 
            xrLabel16.BorderColor = Color.LightGray;
            xrLabel16.BorderDashStyle = BorderDashStyle.Dash;
            xrLabel16.Borders = BorderSide.Top;
            xrLabel16.Dpi = 100F;
            xrLabel16.Font = new Font("Segoe UI Semibold", 10F, FontStyle.Bold);
            xrLabel16.LocationFloat = new DevExpress.Utils.PointFloat(41.89491F, 0F);
            xrLabel16.Name = "xrLabel16";
            xrLabel16.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            xrLabel16.SizeF = new SizeF(785.1051F, 23F);
            xrLabel16.StylePriority.UseBorderColor = false;
            xrLabel16.StylePriority.UseBorderDashStyle = false;
            xrLabel16.StylePriority.UseBorders = false;
            xrLabel16.StylePriority.UseFont = false;
            xrLabel16.Text = "Seriais vendidos";
            // 
            // bindingSource1
            // 
            bindingSource1.DataSource = typeof(MelriRa.Application.Main.Dto.Movimentacoes.Relatorios.ItemMovimentadoDto);
            // 
            // DetailReport1
            // 
            DetailReport1.Bands.AddRange(new Band[] { Detail2, GroupHeader3, DetailReport2 });
            DetailReport1.DataMember = "Grades";
            DetailReport1.DataSource = bindingSource1;
            DetailReport1.Dpi = 100F;
            DetailReport1.Expanded = false;
            DetailReport1.Level = 1;
            DetailReport1.Name = "DetailReport1";
            DetailReport1.ReportPrintOptions.PrintOnEmptyDataSource = false;
            // 
            // Detail2
            // 
            Detail2.Controls.AddRange(new XRControl[] { xrLabel18, xrLabel19, xrLabel20 });
            Detail2.Dpi = 100F;
            Detail2.HeightF = 21.875F;
            Detail2.Name = "Detail2";
            // 
            // xrLabel18
            // 
            xrLabel18.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Grades.Linha") });
            xrLabel18.Dpi = 100F;
            xrLabel18.LocationFloat = new DevExpress.Utils.PointFloat(41.89491F, 0F);
            xrLabel18.Name = "xrLabel18";
            xrLabel18.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            xrLabel18.SizeF = new SizeF(314.9606F, 21.65354F);
            // 
            // xrLabel19
            // 
            xrLabel19.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Grades.Coluna") });
            xrLabel19.Dpi = 100F;
            xrLabel19.LocationFloat = new DevExpress.Utils.PointFloat(356.8555F, 0F);
            xrLabel19.Name = "xrLabel19";
            xrLabel19.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            xrLabel19.SizeF = new SizeF(314.9606F, 21.65354F);
            // 
            // xrLabel20
            // 
            xrLabel20.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Grades.Quantidade", "{0:n2}") });
            xrLabel20.Dpi = 100F;
            xrLabel20.LocationFloat = new DevExpress.Utils.PointFloat(671.8161F, 0F);
            xrLabel20.Name = "xrLabel20";
            xrLabel20.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            xrLabel20.SizeF = new SizeF(155.1838F, 21.65354F);
            xrLabel20.StylePriority.UseTextAlignment = false;
            xrLabel20.TextAlignment = TextAlignment.TopRight;
            // 
            // GroupHeader3
            // 
            GroupHeader3.Controls.AddRange(new XRControl[] { xrLabel17, xrLabel21, xrLabel22, xrLabel23 });
            GroupHeader3.Dpi = 100F;
            GroupHeader3.HeightF = 47.91667F;
            GroupHeader3.Name = "GroupHeader3";
            // 
            // xrLabel17
            // 
            xrLabel17.BorderColor = Color.LightGray;
            xrLabel17.BorderDashStyle = BorderDashStyle.Dash;
            xrLabel17.Borders = BorderSide.Top;
            xrLabel17.Dpi = 100F;
            xrLabel17.Font = new Font("Segoe UI Semibold", 10F, FontStyle.Bold);
            xrLabel17.LocationFloat = new DevExpress.Utils.PointFloat(41.89491F, 0F);
            xrLabel17.Name = "xrLabel17";
            xrLabel17.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            xrLabel17.SizeF = new SizeF(785.1051F, 23F);
            xrLabel17.StylePriority.UseBorderColor = false;
            xrLabel17.StylePriority.UseBorderDashStyle = false;
            xrLabel17.StylePriority.UseBorders = false;
            xrLabel17.StylePriority.UseFont = false;
            xrLabel17.Text = "Grades vendidas";
            // 
            // xrLabel21
            // 
            xrLabel21.Dpi = 100F;
            xrLabel21.Font = new Font("Segoe UI Semibold", 10F, FontStyle.Bold);
            xrLabel21.LocationFloat = new DevExpress.Utils.PointFloat(41.89491F, 22.99999F);
            xrLabel21.Name = "xrLabel21";
            xrLabel21.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            xrLabel21.SizeF = new SizeF(144.7917F, 23F);
            xrLabel21.StylePriority.UseFont = false;
            xrLabel21.Text = "Linha";
            // 
            // xrLabel22
            // 
            xrLabel22.Dpi = 100F;
            xrLabel22.Font = new Font("Segoe UI Semibold", 10F, FontStyle.Bold);
            xrLabel22.LocationFloat = new DevExpress.Utils.PointFloat(356.8556F, 22.99999F);
            xrLabel22.Name = "xrLabel22";
            xrLabel22.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            xrLabel22.SizeF = new SizeF(144.7917F, 23F);
            xrLabel22.StylePriority.UseFont = false;
            xrLabel22.Text = "Coluna";
            // 
            // xrLabel23
            // 
            xrLabel23.Dpi = 100F;
            xrLabel23.Font = new Font("Segoe UI Semibold", 10F, FontStyle.Bold);
            xrLabel23.LocationFloat = new DevExpress.Utils.PointFloat(737.4165F, 22.99999F);
            xrLabel23.Name = "xrLabel23";
            xrLabel23.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            xrLabel23.SizeF = new SizeF(89.58337F, 23F);
            xrLabel23.StylePriority.UseFont = false;
            xrLabel23.StylePriority.UseTextAlignment = false;
            xrLabel23.Text = "Quantidade";
            xrLabel23.TextAlignment = TextAlignment.TopRight;
            // 
            // DetailReport2
            // 
            DetailReport2.Bands.AddRange(new Band[] { Detail3, GroupHeader4 });
            DetailReport2.DataMember = "Grades.Seriais";
            DetailReport2.DataSource = bindingSource1;
            DetailReport2.Dpi = 100F;
            DetailReport2.Expanded = false;
            DetailReport2.Level = 0;
            DetailReport2.Name = "DetailReport2";
            DetailReport2.ReportPrintOptions.PrintOnEmptyDataSource = false;
            // 
            // Detail3
            // 
            Detail3.Controls.AddRange(new XRControl[] { xrLabel25 });
            Detail3.Dpi = 100F;
            Detail3.HeightF = 22.91667F;
            Detail3.Name = "Detail3";
            // 
            // xrLabel25
            // 
            xrLabel25.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Grades.Seriais.Serial") });
            xrLabel25.Dpi = 100F;
            xrLabel25.Font = new Font("Segoe UI", 10F);
            xrLabel25.LocationFloat = new DevExpress.Utils.PointFloat(84.58707F, 0F);
            xrLabel25.Name = "xrLabel25";
            xrLabel25.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            xrLabel25.SizeF = new SizeF(742.413F, 21.65354F);
            xrLabel25.StylePriority.UseFont = false;
            // 
            // GroupHeader4
            // 
            GroupHeader4.Controls.AddRange(new XRControl[] { xrLabel24 });
            GroupHeader4.Dpi = 100F;
            GroupHeader4.HeightF = 23.95833F;
            GroupHeader4.Name = "GroupHeader4";
            // 
            // xrLabel24
            // 
            xrLabel24.BorderColor = Color.LightGray;
            xrLabel24.BorderDashStyle = BorderDashStyle.Dash;
            xrLabel24.Borders = BorderSide.Top;
            xrLabel24.Dpi = 100F;
            xrLabel24.Font = new Font("Segoe UI Semibold", 10F, FontStyle.Bold);
            xrLabel24.LocationFloat = new DevExpress.Utils.PointFloat(84.58707F, 0F);
            xrLabel24.Name = "xrLabel24";
            xrLabel24.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            xrLabel24.SizeF = new SizeF(742.413F, 23F);
            xrLabel24.StylePriority.UseBorderColor = false;
            xrLabel24.StylePriority.UseBorderDashStyle = false;
            xrLabel24.StylePriority.UseBorders = false;
            xrLabel24.StylePriority.UseFont = false;
            xrLabel24.Text = "Seriais de grade vendidos";
            // 
            // DetailReport3
            // 
            DetailReport3.Bands.AddRange(new Band[] { Detail4, GroupHeader5, DetailReport4, DetailReport5 });
            DetailReport3.DataMember = "Lotes";
            DetailReport3.DataSource = bindingSource1;
            DetailReport3.Dpi = 100F;
            DetailReport3.Expanded = false;
            DetailReport3.Level = 2;
            DetailReport3.Name = "DetailReport3";
            DetailReport3.ReportPrintOptions.PrintOnEmptyDataSource = false;
            // 
            // Detail4
            // 
            Detail4.Controls.AddRange(new XRControl[] { xrLabel30, xrLabel31, xrLabel32 });
            Detail4.Dpi = 100F;
            Detail4.HeightF = 21.65354F;
            Detail4.Name = "Detail4";
            // 
            // xrLabel30
            // 
            xrLabel30.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Lotes.Lote") });
            xrLabel30.Dpi = 100F;
            xrLabel30.LocationFloat = new DevExpress.Utils.PointFloat(41.89491F, 0F);
            xrLabel30.Name = "xrLabel30";
            xrLabel30.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            xrLabel30.SizeF = new SizeF(299.6884F, 21.65354F);
            // 
            // xrLabel31
            // 
            xrLabel31.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Lotes.Validade", "{0:dd/MM/yyyy}") });
            xrLabel31.Dpi = 100F;
            xrLabel31.LocationFloat = new DevExpress.Utils.PointFloat(341.5834F, 0F);
            xrLabel31.Name = "xrLabel31";
            xrLabel31.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            xrLabel31.SizeF = new SizeF(114.5833F, 21.65354F);
            // 
            // xrLabel32
            // 
            xrLabel32.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Lotes.Quantidade", "{0:n2}") });
            xrLabel32.Dpi = 100F;
            xrLabel32.LocationFloat = new DevExpress.Utils.PointFloat(726.9998F, 0F);
            xrLabel32.Name = "xrLabel32";
            xrLabel32.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            xrLabel32.SizeF = new SizeF(100F, 21.65354F);
            xrLabel32.StylePriority.UseTextAlignment = false;
            xrLabel32.TextAlignment = TextAlignment.TopRight;
            // 
            // GroupHeader5
            // 
            GroupHeader5.Controls.AddRange(new XRControl[] { xrLabel26, xrLabel27, xrLabel28, xrLabel29 });
            GroupHeader5.Dpi = 100F;
            GroupHeader5.HeightF = 45.99998F;
            GroupHeader5.Name = "GroupHeader5";
            // 
            // xrLabel26
            // 
            xrLabel26.BorderColor = Color.LightGray;
            xrLabel26.BorderDashStyle = BorderDashStyle.Dash;
            xrLabel26.Borders = BorderSide.Top;
            xrLabel26.Dpi = 100F;
            xrLabel26.Font = new Font("Segoe UI Semibold", 10F, FontStyle.Bold);
            xrLabel26.LocationFloat = new DevExpress.Utils.PointFloat(41.89491F, 0F);
            xrLabel26.Name = "xrLabel26";
            xrLabel26.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            xrLabel26.SizeF = new SizeF(785.1051F, 23F);
            xrLabel26.StylePriority.UseBorderColor = false;
            xrLabel26.StylePriority.UseBorderDashStyle = false;
            xrLabel26.StylePriority.UseBorders = false;
            xrLabel26.StylePriority.UseFont = false;
            xrLabel26.Text = "Lotes vendidos";
            // 
            // xrLabel27
            // 
            xrLabel27.Dpi = 100F;
            xrLabel27.Font = new Font("Segoe UI Semibold", 10F, FontStyle.Bold);
            xrLabel27.LocationFloat = new DevExpress.Utils.PointFloat(41.89491F, 22.99999F);
            xrLabel27.Name = "xrLabel27";
            xrLabel27.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            xrLabel27.SizeF = new SizeF(144.7917F, 23F);
            xrLabel27.StylePriority.UseFont = false;
            xrLabel27.Text = "Lote";
            // 
            // xrLabel28
            // 
            xrLabel28.Dpi = 100F;
            xrLabel28.Font = new Font("Segoe UI Semibold", 10F, FontStyle.Bold);
            xrLabel28.LocationFloat = new DevExpress.Utils.PointFloat(339.7952F, 22.99995F);
            xrLabel28.Name = "xrLabel28";
            xrLabel28.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            xrLabel28.SizeF = new SizeF(95.83331F, 23.00001F);
            xrLabel28.StylePriority.UseFont = false;
            xrLabel28.Text = "Data validade";
            // 
            // xrLabel29
            // 
            xrLabel29.Dpi = 100F;
            xrLabel29.Font = new Font("Segoe UI Semibold", 10F, FontStyle.Bold);
            xrLabel29.LocationFloat = new DevExpress.Utils.PointFloat(726.9999F, 22.99999F);
            xrLabel29.Name = "xrLabel29";
            xrLabel29.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            xrLabel29.SizeF = new SizeF(100F, 23F);
            xrLabel29.StylePriority.UseFont = false;
            xrLabel29.StylePriority.UseTextAlignment = false;
            xrLabel29.Text = "Quantidade";
            xrLabel29.TextAlignment = TextAlignment.TopRight;
            // 
            // DetailReport4
            // 
            DetailReport4.Bands.AddRange(new Band[] { Detail5, GroupHeader6 });
            DetailReport4.DataMember = "Lotes.Seriais";
            DetailReport4.DataSource = bindingSource1;
            DetailReport4.Dpi = 100F;
            DetailReport4.Expanded = false;
            DetailReport4.Level = 0;
            DetailReport4.Name = "DetailReport4";
            DetailReport4.ReportPrintOptions.PrintOnEmptyDataSource = false;
            // 
            // Detail5
            // 
            Detail5.Controls.AddRange(new XRControl[] { xrLabel34 });
            Detail5.Dpi = 100F;
            Detail5.HeightF = 100F;
            Detail5.Name = "Detail5";
            // 
            // xrLabel34
            // 
            xrLabel34.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Lotes.Seriais.Serial") });
            xrLabel34.Dpi = 100F;
            xrLabel34.Font = new Font("Segoe UI", 10F);
            xrLabel34.LocationFloat = new DevExpress.Utils.PointFloat(84.58707F, 0F);
            xrLabel34.Name = "xrLabel34";
            xrLabel34.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            xrLabel34.SizeF = new SizeF(742.413F, 21.65354F);
            xrLabel34.StylePriority.UseFont = false;
            // 
            // GroupHeader6
            // 
            GroupHeader6.Controls.AddRange(new XRControl[] { xrLabel33 });
            GroupHeader6.Dpi = 100F;
            GroupHeader6.HeightF = 23.95833F;
            GroupHeader6.Name = "GroupHeader6";
            // 
            // xrLabel33
            // 
            xrLabel33.BorderColor = Color.LightGray;
            xrLabel33.BorderDashStyle = BorderDashStyle.Dash;
            xrLabel33.Borders = BorderSide.Top;
            xrLabel33.Dpi = 100F;
            xrLabel33.Font = new Font("Segoe UI Semibold", 10F, FontStyle.Bold);
            xrLabel33.LocationFloat = new DevExpress.Utils.PointFloat(84.58707F, 0F);
            xrLabel33.Name = "xrLabel33";
            xrLabel33.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            xrLabel33.SizeF = new SizeF(742.413F, 23F);
            xrLabel33.StylePriority.UseBorderColor = false;
            xrLabel33.StylePriority.UseBorderDashStyle = false;
            xrLabel33.StylePriority.UseBorders = false;
            xrLabel33.StylePriority.UseFont = false;
            xrLabel33.Text = "Seriais do lote vendidos";
            // 
            // DetailReport5
            // 
            DetailReport5.Bands.AddRange(new Band[] { Detail6, GroupHeader7, DetailReport6 });
            DetailReport5.DataMember = "Lotes.Grades";
            DetailReport5.DataSource = bindingSource1;
            DetailReport5.Dpi = 100F;
            DetailReport5.Expanded = false;
            DetailReport5.Level = 1;
            DetailReport5.Name = "DetailReport5";
            DetailReport5.ReportPrintOptions.PrintOnEmptyDataSource = false;
            // 
            // Detail6
            // 
            Detail6.Controls.AddRange(new XRControl[] { xrLabel39, xrLabel40, xrLabel41 });
            Detail6.Dpi = 100F;
            Detail6.HeightF = 21.875F;
            Detail6.Name = "Detail6";
            // 
            // xrLabel39
            // 
            xrLabel39.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Lotes.Grades.Linha") });
            xrLabel39.Dpi = 100F;
            xrLabel39.LocationFloat = new DevExpress.Utils.PointFloat(84.58681F, 0F);
            xrLabel39.Name = "xrLabel39";
            xrLabel39.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            xrLabel39.SizeF = new SizeF(289.9771F, 21.65354F);
            // 
            // xrLabel40
            // 
            xrLabel40.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Lotes.Grades.Coluna") });
            xrLabel40.Dpi = 100F;
            xrLabel40.LocationFloat = new DevExpress.Utils.PointFloat(374.5638F, 0F);
            xrLabel40.Name = "xrLabel40";
            xrLabel40.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            xrLabel40.SizeF = new SizeF(297.2523F, 21.65354F);
            // 
            // xrLabel41
            // 
            xrLabel41.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Lotes.Grades.Quantidade", "{0:n2}") });
            xrLabel41.Dpi = 100F;
            xrLabel41.LocationFloat = new DevExpress.Utils.PointFloat(671.816F, 0F);
            xrLabel41.Name = "xrLabel41";
            xrLabel41.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            xrLabel41.SizeF = new SizeF(155.1838F, 21.65354F);
            xrLabel41.StylePriority.UseTextAlignment = false;
            xrLabel41.TextAlignment = TextAlignment.TopRight;
            // 
            // GroupHeader7
            // 
            GroupHeader7.Controls.AddRange(new XRControl[] { xrLabel36, xrLabel37, xrLabel38, xrLabel35 });
            GroupHeader7.Dpi = 100F;
            GroupHeader7.HeightF = 47.91667F;
            GroupHeader7.Name = "GroupHeader7";
            // 
            // xrLabel36
            // 
            xrLabel36.Dpi = 100F;
            xrLabel36.Font = new Font("Segoe UI Semibold", 10F, FontStyle.Bold);
            xrLabel36.LocationFloat = new DevExpress.Utils.PointFloat(82.83518F, 23.91667F);
            xrLabel36.Name = "xrLabel36";
            xrLabel36.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            xrLabel36.SizeF = new SizeF(144.7917F, 23F);
            xrLabel36.StylePriority.UseFont = false;
            xrLabel36.Text = "Linha";
            // 
            // xrLabel37
            // 
            xrLabel37.Dpi = 100F;
            xrLabel37.Font = new Font("Segoe UI Semibold", 10F, FontStyle.Bold);
            xrLabel37.LocationFloat = new DevExpress.Utils.PointFloat(372.8122F, 23.91667F);
            xrLabel37.Name = "xrLabel37";
            xrLabel37.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            xrLabel37.SizeF = new SizeF(144.7917F, 23F);
            xrLabel37.StylePriority.UseFont = false;
            xrLabel37.Text = "Coluna";
            // 
            // xrLabel38
            // 
            xrLabel38.Dpi = 100F;
            xrLabel38.Font = new Font("Segoe UI Semibold", 10F, FontStyle.Bold);
            xrLabel38.LocationFloat = new DevExpress.Utils.PointFloat(735.6647F, 23.91667F);
            xrLabel38.Name = "xrLabel38";
            xrLabel38.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            xrLabel38.SizeF = new SizeF(89.58337F, 23F);
            xrLabel38.StylePriority.UseFont = false;
            xrLabel38.StylePriority.UseTextAlignment = false;
            xrLabel38.Text = "Quantidade";
            xrLabel38.TextAlignment = TextAlignment.TopRight;
            // 
            // xrLabel35
            // 
            xrLabel35.BorderColor = Color.LightGray;
            xrLabel35.BorderDashStyle = BorderDashStyle.Dash;
            xrLabel35.Borders = BorderSide.Top;
            xrLabel35.Dpi = 100F;
            xrLabel35.Font = new Font("Segoe UI Semibold", 10F, FontStyle.Bold);
            xrLabel35.LocationFloat = new DevExpress.Utils.PointFloat(82.83518F, 0F);
            xrLabel35.Name = "xrLabel35";
            xrLabel35.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            xrLabel35.SizeF = new SizeF(742.413F, 23F);
            xrLabel35.StylePriority.UseBorderColor = false;
            xrLabel35.StylePriority.UseBorderDashStyle = false;
            xrLabel35.StylePriority.UseBorders = false;
            xrLabel35.StylePriority.UseFont = false;
            xrLabel35.Text = "Grades do lote vendidas";
            // 
            // DetailReport6
            // 
            DetailReport6.Bands.AddRange(new Band[] { Detail7, GroupHeader8 });
            DetailReport6.DataMember = "Lotes.Grades.Seriais";
            DetailReport6.DataSource = bindingSource1;
            DetailReport6.Dpi = 100F;
            DetailReport6.Expanded = false;
            DetailReport6.Level = 0;
            DetailReport6.Name = "DetailReport6";
            // 
            // Detail7
            // 
            Detail7.Controls.AddRange(new XRControl[] { xrLabel43 });
            Detail7.Dpi = 100F;
            Detail7.HeightF = 21.875F;
            Detail7.Name = "Detail7";
            // 
            // xrLabel43
            // 
            xrLabel43.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Lotes.Grades.Seriais.Serial") });
            xrLabel43.Dpi = 100F;
            xrLabel43.Font = new Font("Segoe UI", 10F);
            xrLabel43.LocationFloat = new DevExpress.Utils.PointFloat(140.1269F, 0F);
            xrLabel43.Name = "xrLabel43";
            xrLabel43.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            xrLabel43.SizeF = new SizeF(685.1213F, 21.65354F);
            xrLabel43.StylePriority.UseFont = false;
            // 
            // GroupHeader8
            // 
            GroupHeader8.Controls.AddRange(new XRControl[] { xrLabel42 });
            GroupHeader8.Dpi = 100F;
            GroupHeader8.HeightF = 23F;
            GroupHeader8.Name = "GroupHeader8";
            // 
            // xrLabel42
            // 
            xrLabel42.BorderColor = Color.LightGray;
            xrLabel42.BorderDashStyle = BorderDashStyle.Dash;
            xrLabel42.Borders = BorderSide.Top;
            xrLabel42.Dpi = 100F;
            xrLabel42.Font = new Font("Segoe UI Semibold", 10F, FontStyle.Bold);
            xrLabel42.LocationFloat = new DevExpress.Utils.PointFloat(140.1268F, 0F);
            xrLabel42.Name = "xrLabel42";
            xrLabel42.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            xrLabel42.SizeF = new SizeF(685.1213F, 23F);
            xrLabel42.StylePriority.UseBorderColor = false;
            xrLabel42.StylePriority.UseBorderDashStyle = false;
            xrLabel42.StylePriority.UseBorders = false;
            xrLabel42.StylePriority.UseFont = false;
            xrLabel42.Text = "Seriais de grade vendidos";
            // 
            // GroupFooter1
            // 
            GroupFooter1.Controls.AddRange(new XRControl[] { xrLine1, xrLabel14, xrLabel12, xrLabel13 });
            GroupFooter1.Dpi = 100F;
            GroupFooter1.HeightF = 34.45833F;
            GroupFooter1.Name = "GroupFooter1";
            // 
            // xrLine1
            // 
            xrLine1.Dpi = 100F;
            xrLine1.LocationFloat = new DevExpress.Utils.PointFloat(445.6354F, 0F);
            xrLine1.Name = "xrLine1";
            xrLine1.SizeF = new SizeF(381.3646F, 2.083333F);
            // 
            // xrLabel14
            // 
            xrLabel14.Borders = BorderSide.None;
            xrLabel14.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Quantidade") });
            xrLabel14.Dpi = 100F;
            xrLabel14.Font = new Font("Segoe UI Semibold", 10F, FontStyle.Bold);
            xrLabel14.LocationFloat = new DevExpress.Utils.PointFloat(445.6354F, 2.083333F);
            xrLabel14.Name = "xrLabel14";
            xrLabel14.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            xrLabel14.SizeF = new SizeF(85.41669F, 23F);
            xrLabel14.StylePriority.UseBorders = false;
            xrLabel14.StylePriority.UseFont = false;
            xrLabel14.StylePriority.UseTextAlignment = false;
            xrSummary1.FormatString = "{0:n2}";
            xrSummary1.Running = SummaryRunning.Group;
            xrLabel14.Summary = xrSummary1;
            xrLabel14.TextAlignment = TextAlignment.TopRight;
            // 
            // xrLabel12
            // 
            xrLabel12.Borders = BorderSide.None;
            xrLabel12.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Desconto") });
            xrLabel12.Dpi = 100F;
            xrLabel12.Font = new Font("Segoe UI Semibold", 10F, FontStyle.Bold);
            xrLabel12.LocationFloat = new DevExpress.Utils.PointFloat(650.8442F, 2.083333F);
            xrLabel12.Name = "xrLabel12";
            xrLabel12.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            xrLabel12.SizeF = new SizeF(76.04169F, 23F);
            xrLabel12.StylePriority.UseBorders = false;
            xrLabel12.StylePriority.UseFont = false;
            xrLabel12.StylePriority.UseTextAlignment = false;
            xrSummary2.FormatString = "{0:n2}";
            xrSummary2.Running = SummaryRunning.Group;
            xrLabel12.Summary = xrSummary2;
            xrLabel12.TextAlignment = TextAlignment.TopRight;
            // 
            // xrLabel13
            // 
            xrLabel13.Borders = BorderSide.None;
            xrLabel13.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Total") });
            xrLabel13.Dpi = 100F;
            xrLabel13.Font = new Font("Segoe UI Semibold", 10F, FontStyle.Bold);
            xrLabel13.LocationFloat = new DevExpress.Utils.PointFloat(726.8859F, 2.083333F);
            xrLabel13.Name = "xrLabel13";
            xrLabel13.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            xrLabel13.SizeF = new SizeF(100F, 23F);
            xrLabel13.StylePriority.UseBorders = false;
            xrLabel13.StylePriority.UseFont = false;
            xrLabel13.StylePriority.UseTextAlignment = false;
            xrSummary3.FormatString = "{0:n2}";
            xrSummary3.Running = SummaryRunning.Group;
            xrLabel13.Summary = xrSummary3;
            xrLabel13.TextAlignment = TextAlignment.TopRight;
            // 
            // PageHeader
            // 
            PageHeader.Controls.AddRange(new XRControl[] { lblVendedor, xrLabel49 });
            PageHeader.Dpi = 100F;
            PageHeader.HeightF = 24.04167F;
            PageHeader.Name = "PageHeader";
            // 
            // lblVendedor
            // 
            lblVendedor.Dpi = 100F;
            lblVendedor.Font = new Font("Segoe UI", 12F);
            lblVendedor.LocationFloat = new DevExpress.Utils.PointFloat(84.5871F, 0F);
            lblVendedor.Name = "lblVendedor";
            lblVendedor.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            lblVendedor.SizeF = new SizeF(742.1846F, 24.04167F);
            lblVendedor.StylePriority.UseFont = false;
            lblVendedor.Text = "lblVendedor";
            // 
            // xrLabel49
            // 
            xrLabel49.Dpi = 100F;
            xrLabel49.Font = new Font("Segoe UI", 12F);
            xrLabel49.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            xrLabel49.Name = "xrLabel49";
            xrLabel49.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            xrLabel49.SizeF = new SizeF(84.58709F, 24.04167F);
            xrLabel49.StylePriority.UseFont = false;
            xrLabel49.Text = "Vendedor:";
            // 
            // ItensMovimentadosPorPromocao
            // 
            Bands.AddRange(new Band[] { Detail, TopMargin, BottomMargin, GroupHeader1, DetailReport, DetailReport1, DetailReport3, GroupFooter1, PageHeader });
            DataSource = bindingSource1;
            Font = new Font("Segoe UI", 10F);
            Margins = new Margins(0, 0, 0, 0);
            PageHeight = 1169;
            PageWidth = 827;
            PaperKind = PaperKind.A4;
            Version = "15.2";
            ((System.ComponentModel.ISupportInitialize)bindingSource1).EndInit();
            ((System.ComponentModel.ISupportInitialize)this).EndInit();
        }
    }
}
