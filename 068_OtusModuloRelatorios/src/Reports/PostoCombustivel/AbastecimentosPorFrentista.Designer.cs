using System;
using System.ComponentModel;
using System.Drawing.Printing;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;

namespace Otus.Modulo.Relatorios.Reports.PostoCombustivel
{
    public partial class AbastecimentosPorFrentista
    {
        private IContainer components = null;

        private DetailBand Detail;
        private TopMarginBand TopMargin;
        private BottomMarginBand BottomMargin;
        private GroupHeaderBand GroupHeader1;
        private XRLabel xrLabel9;
        private XRLabel xrLabel8;
        private XRLabel lblFrentista;
        private XRLabel xrLabel7;
        private XRLabel xrLabel6;
        private XRLabel xrLabel5;
        private XRLabel xrLabel4;
        private XRLabel xrLabel3;
        private XRLabel xrLabel2;
        private XRLabel xrLabel10;
        private ReportFooterBand ReportFooter;
        private XRLabel xrLabel18;
        private XRLabel xrLabel17;
        private XRLabel xrLabel16;
        private XRLabel xrLabel15;
        private XRLabel xrLabel14;
        private XRLabel xrLabel13;
        private XRLabel xrLabel12;
        private XRLabel xrLabel11;
        private XRLabel xrLabel22;
        private XRLabel xrLabel20;
        private global::System.Windows.Forms.BindingSource bindingSource1;
        private GroupFooterBand GroupFooter1;
        private XRLabel xrLabel1;
        private XRLabel xrLabel21;
        private XRLabel xrLabel24;
        private XRLabel xrLabel19;
        private XRLabel xrLabel23;
        private XRLabel xrLabel26;
        private XRLabel xrLabel25;
        private XRLabel xrLabel28;
        private XRLabel xrLabel27;
        private XRLabel xrLabel30;
        private XRLabel xrLabel29;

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
            this.components = new global::System.ComponentModel.Container();
            DevExpress.XtraReports.UI.XRSummary xrSummary1 = new DevExpress.XtraReports.UI.XRSummary();
            DevExpress.XtraReports.UI.XRSummary xrSummary2 = new DevExpress.XtraReports.UI.XRSummary();
            DevExpress.XtraReports.UI.XRSummary xrSummary3 = new DevExpress.XtraReports.UI.XRSummary();
            DevExpress.XtraReports.UI.XRSummary xrSummary4 = new DevExpress.XtraReports.UI.XRSummary();
            DevExpress.XtraReports.UI.XRSummary xrSummary5 = new DevExpress.XtraReports.UI.XRSummary();
            DevExpress.XtraReports.UI.XRSummary xrSummary6 = new DevExpress.XtraReports.UI.XRSummary();
            DevExpress.XtraReports.UI.XRSummary xrSummary7 = new DevExpress.XtraReports.UI.XRSummary();
            DevExpress.XtraReports.UI.XRSummary xrSummary8 = new DevExpress.XtraReports.UI.XRSummary();
            Detail = new DetailBand();
            xrLabel26 = new XRLabel();
            xrLabel24 = new XRLabel();
            xrLabel19 = new XRLabel();
            xrLabel18 = new XRLabel();
            xrLabel17 = new XRLabel();
            xrLabel16 = new XRLabel();
            xrLabel15 = new XRLabel();
            xrLabel14 = new XRLabel();
            xrLabel13 = new XRLabel();
            xrLabel12 = new XRLabel();
            xrLabel11 = new XRLabel();
            TopMargin = new TopMarginBand();
            BottomMargin = new BottomMarginBand();
            GroupHeader1 = new GroupHeaderBand();
            xrLabel25 = new XRLabel();
            xrLabel23 = new XRLabel();
            xrLabel9 = new XRLabel();
            xrLabel8 = new XRLabel();
            lblFrentista = new XRLabel();
            xrLabel7 = new XRLabel();
            xrLabel6 = new XRLabel();
            xrLabel5 = new XRLabel();
            xrLabel4 = new XRLabel();
            xrLabel3 = new XRLabel();
            xrLabel2 = new XRLabel();
            xrLabel10 = new XRLabel();
            ReportFooter = new ReportFooterBand();
            xrLabel30 = new XRLabel();
            xrLabel29 = new XRLabel();
            xrLabel22 = new XRLabel();
            xrLabel20 = new XRLabel();
            GroupFooter1 = new GroupFooterBand();
            xrLabel28 = new XRLabel();
            xrLabel27 = new XRLabel();
            xrLabel1 = new XRLabel();
            xrLabel21 = new XRLabel();
            bindingSource1 = new System.Windows.Forms.BindingSource(components);
            ((System.ComponentModel.ISupportInitialize)(bindingSource1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            // 
            // Detail
            // 
            Detail.Controls.AddRange(new XRControl[] { xrLabel26, xrLabel24, xrLabel19, xrLabel18, xrLabel17, xrLabel16, xrLabel15, xrLabel14, xrLabel13, xrLabel12, xrLabel11 });
            Detail.Dpi = 254F;
            Detail.Font = new System.Drawing.Font("Segoe UI", 10F);
            Detail.HeightF = 55F;
            Detail.Name = "Detail";
            Detail.Padding = new PaddingInfo(0, 0, 0, 0, 254F);
            Detail.StylePriority.UseFont = false;
            Detail.TextAlignment = TextAlignment.TopLeft;
            xrLabel26.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Total", "{0:0.00#}") });
            xrLabel26.Dpi = 254F;
            xrLabel26.LocationFloat = new DevExpress.Utils.PointFloat(2182.145F, 0F);
            xrLabel26.Name = "xrLabel26";
            xrLabel26.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel26.SizeF = new System.Drawing.SizeF(200F, 55F);
            xrLabel26.StylePriority.UseTextAlignment = false;
            xrLabel26.Text = "xrLabel26";
            xrLabel26.TextAlignment = TextAlignment.TopRight;
            // 
            // xrLabel24
            // 
            xrLabel24.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "ValorPago", "{0:0.00#}") });
            xrLabel24.Dpi = 254F;
            xrLabel24.LocationFloat = new DevExpress.Utils.PointFloat(2570F, 0F);
            xrLabel24.Name = "xrLabel24";
            xrLabel24.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel24.SizeF = new System.Drawing.SizeF(200F, 55F);
            xrLabel24.StylePriority.UseTextAlignment = false;
            xrLabel24.Text = "xrLabel24";
            xrLabel24.TextAlignment = TextAlignment.TopRight;
            // 
            // xrLabel19
            // 
            xrLabel19.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Desconto", "{0:n2}") });
            xrLabel19.Dpi = 254F;
            xrLabel19.LocationFloat = new DevExpress.Utils.PointFloat(2382.145F, 0F);
            xrLabel19.Name = "xrLabel19";
            xrLabel19.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel19.SizeF = new System.Drawing.SizeF(187.8545F, 55F);
            xrLabel19.StylePriority.UseTextAlignment = false;
            xrLabel19.Text = "xrLabel19";
            xrLabel19.TextAlignment = TextAlignment.TopRight;
            // 
            // xrLabel18
            // 
            xrLabel18.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Preco", "{0:0.00#}") });
            xrLabel18.Dpi = 254F;
            xrLabel18.LocationFloat = new DevExpress.Utils.PointFloat(1785.27F, 0F);
            xrLabel18.Name = "xrLabel18";
            xrLabel18.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel18.SizeF = new System.Drawing.SizeF(198.437F, 55F);
            xrLabel18.StylePriority.UseTextAlignment = false;
            xrLabel18.TextAlignment = TextAlignment.TopRight;
            // 
            // xrLabel17
            // 
            xrLabel17.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Litros", "{0:0.00#}") });
            xrLabel17.Dpi = 254F;
            xrLabel17.LocationFloat = new DevExpress.Utils.PointFloat(1983.707F, 0F);
            xrLabel17.Name = "xrLabel17";
            xrLabel17.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel17.SizeF = new System.Drawing.SizeF(198.4377F, 55F);
            xrLabel17.StylePriority.UseTextAlignment = false;
            xrLabel17.TextAlignment = TextAlignment.TopRight;
            // 
            // xrLabel16
            // 
            xrLabel16.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "SituacaoAbastecimento") });
            xrLabel16.Dpi = 254F;
            xrLabel16.LocationFloat = new DevExpress.Utils.PointFloat(1487.269F, 0F);
            xrLabel16.Name = "xrLabel16";
            xrLabel16.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel16.SizeF = new System.Drawing.SizeF(298.0007F, 55F);
            xrLabel16.StylePriority.UseTextAlignment = false;
            xrLabel16.TextAlignment = TextAlignment.TopCenter;
            // 
            // xrLabel15
            // 
            xrLabel15.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "EncerranteFinal", "{0:0.000}") });
            xrLabel15.Dpi = 254F;
            xrLabel15.LocationFloat = new DevExpress.Utils.PointFloat(1237.269F, 0F);
            xrLabel15.Name = "xrLabel15";
            xrLabel15.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel15.SizeF = new System.Drawing.SizeF(250.0001F, 55F);
            xrLabel15.StylePriority.UseTextAlignment = false;
            xrLabel15.TextAlignment = TextAlignment.TopCenter;
            // 
            // xrLabel14
            // 
            xrLabel14.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "EncerranteInicial", "{0:0.000}") });
            xrLabel14.Dpi = 254F;
            xrLabel14.LocationFloat = new DevExpress.Utils.PointFloat(987.2687F, 0F);
            xrLabel14.Name = "xrLabel14";
            xrLabel14.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel14.SizeF = new System.Drawing.SizeF(250F, 55F);
            xrLabel14.StylePriority.UseTextAlignment = false;
            xrLabel14.TextAlignment = TextAlignment.TopCenter;
            // 
            // xrLabel13
            // 
            xrLabel13.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "DataHora", "{0:dd/MM/yyyy HH:mm}") });
            xrLabel13.Dpi = 254F;
            xrLabel13.LocationFloat = new DevExpress.Utils.PointFloat(690.9352F, 0F);
            xrLabel13.Name = "xrLabel13";
            xrLabel13.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel13.SizeF = new System.Drawing.SizeF(296.3334F, 55F);
            xrLabel13.StylePriority.UseTextAlignment = false;
            xrLabel13.TextAlignment = TextAlignment.TopCenter;
            // 
            // xrLabel12
            // 
            xrLabel12.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Combustivel") });
            xrLabel12.Dpi = 254F;
            xrLabel12.LocationFloat = new DevExpress.Utils.PointFloat(105.8333F, 0F);
            xrLabel12.Name = "xrLabel12";
            xrLabel12.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel12.SizeF = new System.Drawing.SizeF(585.1019F, 55F);
            // 
            // xrLabel11
            // 
            xrLabel11.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "NumeroDoBicoNoSoftware") });
            xrLabel11.Dpi = 254F;
            xrLabel11.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            xrLabel11.Name = "xrLabel11";
            xrLabel11.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel11.SizeF = new System.Drawing.SizeF(105.8333F, 55F);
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
            BottomMargin.HeightF = 0F;
            BottomMargin.Name = "BottomMargin";
            BottomMargin.Padding = new PaddingInfo(0, 0, 0, 0, 254F);
            BottomMargin.TextAlignment = TextAlignment.TopLeft;
            // 
            // GroupHeader1
            // 
            GroupHeader1.Controls.AddRange(new XRControl[] { xrLabel25, xrLabel23, xrLabel9, xrLabel8, lblFrentista, xrLabel7, xrLabel6, xrLabel5, xrLabel4, xrLabel3, xrLabel2, xrLabel10 });
            GroupHeader1.Dpi = 254F;
            GroupHeader1.GroupFields.AddRange(new GroupField[] { new GroupField("Frentista", XRColumnSortOrder.Ascending) });
            GroupHeader1.HeightF = 116.84F;
            GroupHeader1.Name = "GroupHeader1";
            // 
            // xrLabel25
            // 
            xrLabel25.Borders = DevExpress.XtraPrinting.BorderSide.Bottom;
            xrLabel25.Dpi = 254F;
            xrLabel25.Font = new System.Drawing.Font("Segoe UI", 12F);
            xrLabel25.LocationFloat = new DevExpress.Utils.PointFloat(2182.145F, 58.42004F);
            xrLabel25.Name = "xrLabel25";
            xrLabel25.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel25.SizeF = new System.Drawing.SizeF(200F, 58.41999F);
            xrLabel25.StylePriority.UseBorders = false;
            xrLabel25.StylePriority.UseFont = false;
            xrLabel25.StylePriority.UseTextAlignment = false;
            xrLabel25.Text = "Total";
            xrLabel25.TextAlignment = TextAlignment.MiddleRight;
            // 
            // xrLabel23
            // 
            xrLabel23.Borders = DevExpress.XtraPrinting.BorderSide.Bottom;
            xrLabel23.Dpi = 254F;
            xrLabel23.Font = new System.Drawing.Font("Segoe UI", 12F);
            xrLabel23.LocationFloat = new DevExpress.Utils.PointFloat(2382.145F, 58.42001F);
            xrLabel23.Name = "xrLabel23";
            xrLabel23.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel23.SizeF = new System.Drawing.SizeF(187.8545F, 58.41999F);
            xrLabel23.StylePriority.UseBorders = false;
            xrLabel23.StylePriority.UseFont = false;
            xrLabel23.StylePriority.UseTextAlignment = false;
            xrLabel23.Text = "Desconto";
            xrLabel23.TextAlignment = TextAlignment.MiddleRight;
            // 
            // xrLabel9
            // 
            xrLabel9.Borders = DevExpress.XtraPrinting.BorderSide.Bottom;
            xrLabel9.Dpi = 254F;
            xrLabel9.Font = new System.Drawing.Font("Segoe UI", 12F);
            xrLabel9.LocationFloat = new DevExpress.Utils.PointFloat(1237.269F, 58.42F);
            xrLabel9.Name = "xrLabel9";
            xrLabel9.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel9.SizeF = new System.Drawing.SizeF(250F, 58.42F);
            xrLabel9.StylePriority.UseBorders = false;
            xrLabel9.StylePriority.UseFont = false;
            xrLabel9.StylePriority.UseTextAlignment = false;
            xrLabel9.Text = "EF";
            xrLabel9.TextAlignment = TextAlignment.MiddleCenter;
            // 
            // xrLabel8
            // 
            xrLabel8.Borders = DevExpress.XtraPrinting.BorderSide.Bottom;
            xrLabel8.Dpi = 254F;
            xrLabel8.Font = new System.Drawing.Font("Segoe UI", 12F);
            xrLabel8.LocationFloat = new DevExpress.Utils.PointFloat(987.2687F, 58.42001F);
            xrLabel8.Name = "xrLabel8";
            xrLabel8.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel8.SizeF = new System.Drawing.SizeF(250F, 58.42001F);
            xrLabel8.StylePriority.UseBorders = false;
            xrLabel8.StylePriority.UseFont = false;
            xrLabel8.StylePriority.UseTextAlignment = false;
            xrLabel8.Text = "EI";
            xrLabel8.TextAlignment = TextAlignment.MiddleCenter;
            // 
            // lblFrentista
            // 
            lblFrentista.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Frentista") });
            lblFrentista.Dpi = 254F;
            lblFrentista.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Bold);
            lblFrentista.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            lblFrentista.Name = "lblFrentista";
            lblFrentista.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            lblFrentista.SizeF = new System.Drawing.SizeF(1798F, 58.42F);
            lblFrentista.StylePriority.UseFont = false;
            lblFrentista.StylePriority.UseTextAlignment = false;
            lblFrentista.TextAlignment = TextAlignment.MiddleLeft;
            // 
            // xrLabel7
            // 
            xrLabel7.Borders = DevExpress.XtraPrinting.BorderSide.Bottom;
            xrLabel7.Dpi = 254F;
            xrLabel7.Font = new System.Drawing.Font("Segoe UI", 12F);
            xrLabel7.LocationFloat = new DevExpress.Utils.PointFloat(2570F, 58.42001F);
            xrLabel7.Name = "xrLabel7";
            xrLabel7.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel7.SizeF = new System.Drawing.SizeF(200F, 58.42001F);
            xrLabel7.StylePriority.UseBorders = false;
            xrLabel7.StylePriority.UseFont = false;
            xrLabel7.StylePriority.UseTextAlignment = false;
            xrLabel7.Text = "Pago";
            xrLabel7.TextAlignment = TextAlignment.MiddleRight;
            // 
            // xrLabel6
            // 
            xrLabel6.Borders = DevExpress.XtraPrinting.BorderSide.Bottom;
            xrLabel6.Dpi = 254F;
            xrLabel6.Font = new System.Drawing.Font("Segoe UI", 12F);
            xrLabel6.LocationFloat = new DevExpress.Utils.PointFloat(1785.27F, 58.42001F);
            xrLabel6.Name = "xrLabel6";
            xrLabel6.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel6.SizeF = new System.Drawing.SizeF(198.437F, 58.42001F);
            xrLabel6.StylePriority.UseBorders = false;
            xrLabel6.StylePriority.UseFont = false;
            xrLabel6.StylePriority.UseTextAlignment = false;
            xrLabel6.Text = "Preço/L";
            xrLabel6.TextAlignment = TextAlignment.MiddleRight;
            // 
            // xrLabel5
            // 
            xrLabel5.Borders = DevExpress.XtraPrinting.BorderSide.Bottom;
            xrLabel5.Dpi = 254F;
            xrLabel5.Font = new System.Drawing.Font("Segoe UI", 12F);
            xrLabel5.LocationFloat = new DevExpress.Utils.PointFloat(1983.707F, 58.42001F);
            xrLabel5.Name = "xrLabel5";
            xrLabel5.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel5.SizeF = new System.Drawing.SizeF(198.4377F, 58.42001F);
            xrLabel5.StylePriority.UseBorders = false;
            xrLabel5.StylePriority.UseFont = false;
            xrLabel5.StylePriority.UseTextAlignment = false;
            xrLabel5.Text = "Litros";
            xrLabel5.TextAlignment = TextAlignment.MiddleRight;
            // 
            // xrLabel4
            // 
            xrLabel4.Borders = DevExpress.XtraPrinting.BorderSide.Bottom;
            xrLabel4.Dpi = 254F;
            xrLabel4.Font = new System.Drawing.Font("Segoe UI", 12F);
            xrLabel4.LocationFloat = new DevExpress.Utils.PointFloat(690.9353F, 58.42F);
            xrLabel4.Name = "xrLabel4";
            xrLabel4.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel4.SizeF = new System.Drawing.SizeF(296.3334F, 58.42F);
            xrLabel4.StylePriority.UseBorders = false;
            xrLabel4.StylePriority.UseFont = false;
            xrLabel4.StylePriority.UseTextAlignment = false;
            xrLabel4.Text = "Data/Hora";
            xrLabel4.TextAlignment = TextAlignment.MiddleCenter;
            // 
            // xrLabel3
            // 
            xrLabel3.Borders = DevExpress.XtraPrinting.BorderSide.Bottom;
            xrLabel3.Dpi = 254F;
            xrLabel3.Font = new System.Drawing.Font("Segoe UI", 12F);
            xrLabel3.LocationFloat = new DevExpress.Utils.PointFloat(105.8333F, 58.42001F);
            xrLabel3.Name = "xrLabel3";
            xrLabel3.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel3.SizeF = new System.Drawing.SizeF(585.102F, 58.42001F);
            xrLabel3.StylePriority.UseBorders = false;
            xrLabel3.StylePriority.UseFont = false;
            xrLabel3.StylePriority.UseTextAlignment = false;
            xrLabel3.Text = "Produto";
            xrLabel3.TextAlignment = TextAlignment.MiddleLeft;
            // 
            // xrLabel2
            // 
            xrLabel2.Borders = DevExpress.XtraPrinting.BorderSide.Bottom;
            xrLabel2.Dpi = 254F;
            xrLabel2.Font = new System.Drawing.Font("Segoe UI", 12F);
            xrLabel2.LocationFloat = new DevExpress.Utils.PointFloat(0F, 58.42F);
            xrLabel2.Name = "xrLabel2";
            xrLabel2.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel2.SizeF = new System.Drawing.SizeF(105.8333F, 58.42F);
            xrLabel2.StylePriority.UseBorders = false;
            xrLabel2.StylePriority.UseFont = false;
            xrLabel2.StylePriority.UseTextAlignment = false;
            xrLabel2.Text = "Bico";
            xrLabel2.TextAlignment = TextAlignment.MiddleLeft;
            // 
            // xrLabel10
            // 
            xrLabel10.Borders = DevExpress.XtraPrinting.BorderSide.Bottom;
            xrLabel10.Dpi = 254F;
            xrLabel10.Font = new System.Drawing.Font("Segoe UI", 12F);
            xrLabel10.LocationFloat = new DevExpress.Utils.PointFloat(1487.269F, 58.42001F);
            xrLabel10.Name = "xrLabel10";
            xrLabel10.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel10.SizeF = new System.Drawing.SizeF(298.0007F, 58.42001F);
            xrLabel10.StylePriority.UseBorders = false;
            xrLabel10.StylePriority.UseFont = false;
            xrLabel10.StylePriority.UseTextAlignment = false;
            xrLabel10.Text = "Status";
            xrLabel10.TextAlignment = TextAlignment.MiddleCenter;
            // 
            // ReportFooter
            // 
            ReportFooter.Controls.AddRange(new XRControl[] { xrLabel30, xrLabel29, xrLabel22, xrLabel20 });
            ReportFooter.Dpi = 254F;
            ReportFooter.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Bold);
            ReportFooter.HeightF = 94.00333F;
            ReportFooter.Name = "ReportFooter";
            ReportFooter.StylePriority.UseFont = false;
            // 
            // xrLabel30
            // 
            xrLabel30.Borders = DevExpress.XtraPrinting.BorderSide.Top;
            xrLabel30.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "ValorPago") });
            xrLabel30.Dpi = 254F;
            xrLabel30.LocationFloat = new DevExpress.Utils.PointFloat(2582.145F, 25.00001F);
            xrLabel30.Name = "xrLabel30";
            xrLabel30.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel30.SizeF = new System.Drawing.SizeF(187.8552F, 69.00333F);
            xrLabel30.StylePriority.UseBorders = false;
            xrLabel30.StylePriority.UseTextAlignment = false;
            xrSummary1.FormatString = "{0:#.00#}";
            xrSummary1.Running = SummaryRunning.Group;
            xrLabel30.Summary = xrSummary1;
            xrLabel30.TextAlignment = TextAlignment.TopRight;
            // 
            // xrLabel29
            // 
            xrLabel29.Borders = DevExpress.XtraPrinting.BorderSide.Top;
            xrLabel29.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Desconto") });
            xrLabel29.Dpi = 254F;
            xrLabel29.LocationFloat = new DevExpress.Utils.PointFloat(2382.145F, 25.00001F);
            xrLabel29.Name = "xrLabel29";
            xrLabel29.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel29.SizeF = new System.Drawing.SizeF(200F, 69.00333F);
            xrLabel29.StylePriority.UseBorders = false;
            xrLabel29.StylePriority.UseTextAlignment = false;
            xrSummary2.FormatString = "{0:0.00##}";
            xrSummary2.Running = SummaryRunning.Group;
            xrLabel29.Summary = xrSummary2;
            xrLabel29.TextAlignment = TextAlignment.TopRight;
            // 
            // xrLabel22
            // 
            xrLabel22.Borders = DevExpress.XtraPrinting.BorderSide.Top;
            xrLabel22.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Litros") });
            xrLabel22.Dpi = 254F;
            xrLabel22.LocationFloat = new DevExpress.Utils.PointFloat(1983.707F, 25.00001F);
            xrLabel22.Name = "xrLabel22";
            xrLabel22.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel22.SizeF = new System.Drawing.SizeF(198.4377F, 69.00333F);
            xrLabel22.StylePriority.UseBorders = false;
            xrLabel22.StylePriority.UseTextAlignment = false;
            xrSummary3.FormatString = "{0:#.00#}";
            xrSummary3.Running = SummaryRunning.Group;
            xrLabel22.Summary = xrSummary3;
            xrLabel22.TextAlignment = TextAlignment.TopRight;
            // 
            // xrLabel20
            // 
            xrLabel20.Borders = DevExpress.XtraPrinting.BorderSide.Top;
            xrLabel20.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Total") });
            xrLabel20.Dpi = 254F;
            xrLabel20.LocationFloat = new DevExpress.Utils.PointFloat(2182.145F, 25.00001F);
            xrLabel20.Name = "xrLabel20";
            xrLabel20.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel20.SizeF = new System.Drawing.SizeF(200F, 69.00333F);
            xrLabel20.StylePriority.UseBorders = false;
            xrLabel20.StylePriority.UseTextAlignment = false;
            xrSummary4.FormatString = "{0:#.00#}";
            xrSummary4.Running = SummaryRunning.Group;
            xrLabel20.Summary = xrSummary4;
            xrLabel20.TextAlignment = TextAlignment.TopRight;
            // 
            // GroupFooter1
            // 
            GroupFooter1.Controls.AddRange(new XRControl[] { xrLabel28, xrLabel27, xrLabel1, xrLabel21 });
            GroupFooter1.Dpi = 254F;
            GroupFooter1.Font = new System.Drawing.Font("Segoe UI", 11F);
            GroupFooter1.HeightF = 105.8333F;
            GroupFooter1.Name = "GroupFooter1";
            GroupFooter1.StylePriority.UseFont = false;
            // 
            // xrLabel28
            // 
            xrLabel28.Borders = DevExpress.XtraPrinting.BorderSide.Top;
            xrLabel28.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "ValorPago") });
            xrLabel28.Dpi = 254F;
            xrLabel28.LocationFloat = new DevExpress.Utils.PointFloat(2570F, 13.12339F);
            xrLabel28.Name = "xrLabel28";
            xrLabel28.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel28.SizeF = new System.Drawing.SizeF(200F, 69.00333F);
            xrLabel28.StylePriority.UseBorders = false;
            xrLabel28.StylePriority.UseTextAlignment = false;
            xrSummary5.FormatString = "{0:#.00#}";
            xrSummary5.Running = SummaryRunning.Report;
            xrLabel28.Summary = xrSummary5;
            xrLabel28.TextAlignment = TextAlignment.TopRight;
            // 
            // xrLabel27
            // 
            xrLabel27.Borders = DevExpress.XtraPrinting.BorderSide.Top;
            xrLabel27.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Desconto") });
            xrLabel27.Dpi = 254F;
            xrLabel27.LocationFloat = new DevExpress.Utils.PointFloat(2382.145F, 13.12339F);
            xrLabel27.Name = "xrLabel27";
            xrLabel27.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel27.SizeF = new System.Drawing.SizeF(187.8545F, 69.00333F);
            xrLabel27.StylePriority.UseBorders = false;
            xrLabel27.StylePriority.UseTextAlignment = false;
            xrSummary6.FormatString = "{0:0.00##}";
            xrSummary6.Running = SummaryRunning.Report;
            xrLabel27.Summary = xrSummary6;
            xrLabel27.TextAlignment = TextAlignment.TopRight;
            // 
            // xrLabel1
            // 
            xrLabel1.Borders = DevExpress.XtraPrinting.BorderSide.Top;
            xrLabel1.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Litros") });
            xrLabel1.Dpi = 254F;
            xrLabel1.LocationFloat = new DevExpress.Utils.PointFloat(1983.707F, 13.12339F);
            xrLabel1.Name = "xrLabel1";
            xrLabel1.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel1.SizeF = new System.Drawing.SizeF(198.4377F, 69.00333F);
            xrLabel1.StylePriority.UseBorders = false;
            xrLabel1.StylePriority.UseTextAlignment = false;
            xrSummary7.FormatString = "{0:#.00#}";
            xrSummary7.Running = SummaryRunning.Report;
            xrLabel1.Summary = xrSummary7;
            xrLabel1.TextAlignment = TextAlignment.TopRight;
            // 
            // xrLabel21
            // 
            xrLabel21.Borders = DevExpress.XtraPrinting.BorderSide.Top;
            xrLabel21.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Total") });
            xrLabel21.Dpi = 254F;
            xrLabel21.LocationFloat = new DevExpress.Utils.PointFloat(2182.145F, 13.12339F);
            xrLabel21.Name = "xrLabel21";
            xrLabel21.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel21.SizeF = new System.Drawing.SizeF(200F, 69.00333F);
            xrLabel21.StylePriority.UseBorders = false;
            xrLabel21.StylePriority.UseTextAlignment = false;
            xrSummary8.FormatString = "{0:#.00#}";
            xrSummary8.Running = SummaryRunning.Report;
            xrLabel21.Summary = xrSummary8;
            xrLabel21.TextAlignment = TextAlignment.TopRight;
            // 
            // bindingSource1
            // 
            bindingSource1.DataSource = typeof(MelriRa.Application.Main.Dto.Movimentacoes.Relatorios.AbastecimentoRelatorioDto);
            // 
            // AbastecimentosPorFrentista
            // 
            Bands.AddRange(new Band[] { Detail, TopMargin, BottomMargin, GroupHeader1, ReportFooter, GroupFooter1 });
            DataSource = bindingSource1;
            Dpi = 254F;
            Landscape = true;
            Margins = new System.Drawing.Printing.Margins(0, 0, 0, 0);
            PageHeight = 2159;
            PageWidth = 2770;
            PaperKind = System.Drawing.Printing.PaperKind.Custom;
            ReportUnit = ReportUnit.TenthsOfAMillimeter;
            Version = "15.2";
            ((System.ComponentModel.ISupportInitialize)(bindingSource1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();

        }
    }
}
