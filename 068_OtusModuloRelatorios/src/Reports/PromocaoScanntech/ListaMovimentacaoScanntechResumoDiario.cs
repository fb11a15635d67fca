/*
 * Lays out a DevExpress report over PromocaoScanntechRelatorioDto rows that prints only daily and
 * overall totals. The detail band has zero height, so single rows never appear. Rows are grouped
 * by DataHora, and each group header shows the date and its summed Total. The report footer shows
 * the Total summed over the whole report.
 */
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;
using MelriRa.Application.Main.Dto.Auxiliares.PromocoesScanntech;

namespace Otus.Modulo.Relatorios.Reports.PromocaoScanntech
{
    public class ListaMovimentacaoScanntechResumoDiario : DevExpress.XtraReports.UI.XtraReport
    {
        private System.ComponentModel.IContainer components;
        private DevExpress.XtraReports.UI.DetailBand Detail;
        private DevExpress.XtraReports.UI.TopMarginBand TopMargin;
        private DevExpress.XtraReports.UI.BottomMarginBand BottomMargin;
        private BindingSource bindingSource1;
        private XRLabel xrLabel3;
        private XRLabel xrLabel4;
        /// <summary>
        /// Groups on the whole DataHora value, so two rows on the same day with different times
        /// give separate headers.
        /// </summary>
        private GroupHeaderBand GroupHeader2;
        private XRLabel xrLabel2;
        private XRLabel lblQtdeTotal2;
        private ReportFooterBand ReportFooter;
        private XRLabel xrLabel1;
        private ReportHeaderBand ReportHeader;

        public ListaMovimentacaoScanntechResumoDiario()
        {
            InitializeComponent();   
        }

        /// <summary>
        /// Disposing components also disposes bindingSource1, because it was created inside that
        /// container.
        /// </summary>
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
        /// Both summaries use "{0:0.00##}", keeping two to four decimals: 12.5 prints "12.50" and
        /// 3.14159 prints "3.1416".
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            DevExpress.XtraReports.UI.XRSummary xrSummary1 = new DevExpress.XtraReports.UI.XRSummary();
            DevExpress.XtraReports.UI.XRSummary xrSummary2 = new DevExpress.XtraReports.UI.XRSummary();
            Detail = new DevExpress.XtraReports.UI.DetailBand();
            TopMargin = new DevExpress.XtraReports.UI.TopMarginBand();
            BottomMargin = new DevExpress.XtraReports.UI.BottomMarginBand();
            bindingSource1 = new BindingSource(components);
            xrLabel3 = new DevExpress.XtraReports.UI.XRLabel();
            xrLabel4 = new DevExpress.XtraReports.UI.XRLabel();
            GroupHeader2 = new DevExpress.XtraReports.UI.GroupHeaderBand();
            xrLabel2 = new DevExpress.XtraReports.UI.XRLabel();
            lblQtdeTotal2 = new DevExpress.XtraReports.UI.XRLabel();
            ReportFooter = new DevExpress.XtraReports.UI.ReportFooterBand();
            xrLabel1 = new DevExpress.XtraReports.UI.XRLabel();
            ReportHeader = new DevExpress.XtraReports.UI.ReportHeaderBand();
            ((System.ComponentModel.ISupportInitialize)(bindingSource1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            // 
            // Detail
            // 
            Detail.Dpi = 100F;
            Detail.Font = new Font("Segoe UI", 11F);
            Detail.HeightF = 0F;
            Detail.Name = "Detail";
            Detail.Padding = new PaddingInfo(0, 0, 0, 0, 100F);
            Detail.StylePriority.UseFont = false;
            Detail.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // TopMargin
            // 
            TopMargin.Dpi = 100F;
            TopMargin.HeightF = 0F;
            TopMargin.Name = "TopMargin";
            TopMargin.Padding = new PaddingInfo(0, 0, 0, 0, 100F);
            TopMargin.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // BottomMargin
            // 
            BottomMargin.Dpi = 100F;
            BottomMargin.HeightF = 10.41667F;
            BottomMargin.Name = "BottomMargin";
            BottomMargin.Padding = new PaddingInfo(0, 0, 0, 0, 100F);
            BottomMargin.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // bindingSource1
            // 
            bindingSource1.DataSource = typeof(PromocaoScanntechRelatorioDto);
            // 
            // xrLabel3
            // 
            xrLabel3.BorderColor = Color.Black;
            xrLabel3.BorderDashStyle = DevExpress.XtraPrinting.BorderDashStyle.Dash;
            xrLabel3.Borders = DevExpress.XtraPrinting.BorderSide.Bottom;
            xrLabel3.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "Total")});
            xrLabel3.Dpi = 100F;
            xrLabel3.LocationFloat = new DevExpress.Utils.PointFloat(375.0003F, 0F);
            xrLabel3.Name = "xrLabel3";
            xrLabel3.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            xrLabel3.SizeF = new SizeF(186.4584F, 23F);
            xrLabel3.StylePriority.UseBorderColor = false;
            xrLabel3.StylePriority.UseBorderDashStyle = false;
            xrLabel3.StylePriority.UseBorders = false;
            xrLabel3.StylePriority.UseTextAlignment = false;
            xrSummary1.FormatString = "{0:0.00##}";
            xrSummary1.Running = DevExpress.XtraReports.UI.SummaryRunning.Group;
            xrLabel3.Summary = xrSummary1;
            xrLabel3.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            // 
            // xrLabel4
            // 
            xrLabel4.BorderDashStyle = DevExpress.XtraPrinting.BorderDashStyle.Dash;
            xrLabel4.Borders = DevExpress.XtraPrinting.BorderSide.Bottom;
            xrLabel4.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "DataHora", "{0:dd/MM/yyyy}")});
            xrLabel4.Dpi = 100F;
            xrLabel4.LocationFloat = new DevExpress.Utils.PointFloat(214.5835F, 0F);
            xrLabel4.Name = "xrLabel4";
            xrLabel4.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            xrLabel4.SizeF = new SizeF(160.4168F, 23F);
            xrLabel4.StylePriority.UseBorderDashStyle = false;
            xrLabel4.StylePriority.UseBorders = false;
            xrLabel4.StylePriority.UseTextAlignment = false;
            xrLabel4.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // GroupHeader2
            // 
            GroupHeader2.Controls.AddRange(new XRControl[] {
            xrLabel4,
            xrLabel3});
            GroupHeader2.Dpi = 100F;
            GroupHeader2.Font = new Font("Segoe UI", 11F, FontStyle.Bold);
            GroupHeader2.GroupFields.AddRange(new GroupField[] {
            new GroupField("DataHora", XRColumnSortOrder.Ascending)});
            GroupHeader2.HeightF = 23F;
            GroupHeader2.Name = "GroupHeader2";
            GroupHeader2.StylePriority.UseFont = false;
            // 
            // xrLabel2
            // 
            xrLabel2.Borders = DevExpress.XtraPrinting.BorderSide.Bottom;
            xrLabel2.Dpi = 100F;
            xrLabel2.Font = new Font("Segoe UI Semibold", 14F);
            xrLabel2.LocationFloat = new DevExpress.Utils.PointFloat(375.0003F, 0F);
            xrLabel2.Name = "xrLabel2";
            xrLabel2.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            xrLabel2.SizeF = new SizeF(186.4584F, 23F);
            xrLabel2.StylePriority.UseBorders = false;
            xrLabel2.StylePriority.UseFont = false;
            xrLabel2.StylePriority.UseTextAlignment = false;
            xrLabel2.Text = "Total";
            xrLabel2.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            // 
            // lblQtdeTotal2
            // 
            lblQtdeTotal2.Borders = DevExpress.XtraPrinting.BorderSide.Bottom;
            lblQtdeTotal2.Dpi = 100F;
            lblQtdeTotal2.Font = new Font("Segoe UI Semibold", 14F);
            lblQtdeTotal2.LocationFloat = new DevExpress.Utils.PointFloat(214.5835F, 0F);
            lblQtdeTotal2.Name = "lblQtdeTotal2";
            lblQtdeTotal2.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            lblQtdeTotal2.SizeF = new SizeF(160.4168F, 23F);
            lblQtdeTotal2.StylePriority.UseBorders = false;
            lblQtdeTotal2.StylePriority.UseFont = false;
            lblQtdeTotal2.StylePriority.UseTextAlignment = false;
            lblQtdeTotal2.Text = "Data de emissão";
            lblQtdeTotal2.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // ReportFooter
            // 
            ReportFooter.Controls.AddRange(new XRControl[] {
            xrLabel1});
            ReportFooter.Dpi = 100F;
            ReportFooter.Font = new Font("Segoe UI Semibold", 9.75F);
            ReportFooter.HeightF = 33.33333F;
            ReportFooter.Name = "ReportFooter";
            ReportFooter.StylePriority.UseFont = false;
            // 
            // xrLabel1
            // 
            xrLabel1.BorderColor = Color.Black;
            xrLabel1.BorderDashStyle = DevExpress.XtraPrinting.BorderDashStyle.Dash;
            xrLabel1.Borders = DevExpress.XtraPrinting.BorderSide.None;
            xrLabel1.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "Total")});
            xrLabel1.Dpi = 100F;
            xrLabel1.Font = new Font("Segoe UI Semibold", 16F);
            xrLabel1.LocationFloat = new DevExpress.Utils.PointFloat(375.0003F, 0.333341F);
            xrLabel1.Name = "xrLabel1";
            xrLabel1.Padding = new PaddingInfo(2, 2, 0, 0, 100F);
            xrLabel1.SizeF = new SizeF(186.4584F, 32.99999F);
            xrLabel1.StylePriority.UseBorderColor = false;
            xrLabel1.StylePriority.UseBorderDashStyle = false;
            xrLabel1.StylePriority.UseBorders = false;
            xrLabel1.StylePriority.UseFont = false;
            xrLabel1.StylePriority.UseTextAlignment = false;
            xrSummary2.FormatString = "{0:0.00##}";
            xrSummary2.Running = DevExpress.XtraReports.UI.SummaryRunning.Report;
            xrLabel1.Summary = xrSummary2;
            xrLabel1.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            // 
            // ReportHeader
            // 
            ReportHeader.Controls.AddRange(new XRControl[] {
            xrLabel2,
            lblQtdeTotal2});
            ReportHeader.Dpi = 100F;
            ReportHeader.HeightF = 23F;
            ReportHeader.Name = "ReportHeader";
            // 
            // ListaMovimentacaoScanntechResumoDiario
            // 
            Bands.AddRange(new Band[] {
            Detail,
            TopMargin,
            BottomMargin,
            GroupHeader2,
            ReportFooter,
            ReportHeader});
            DataSource = bindingSource1;
            Margins = new Margins(0, 0, 0, 10);
            PageHeight = 1169;
            PageWidth = 827;
            PaperKind = PaperKind.A4;
            Version = "15.2";
            ((System.ComponentModel.ISupportInitialize)(bindingSource1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();

        }

        #endregion
    }
}
