/*
 * Lays out a printable cash summary for a shift using the DevExpress report engine. A title band
 * prints first. Then five detail report bands, each bound through bindingSource1 to one collection
 * of a ConferenciaTurnoDto, print one row per item with its Descricao and ValorCalculado. Each
 * section's footer sums ValorCalculado and marks the section "+" for money in or "-" for money
 * out. The page footer prints TotalEmCaixa directly from the DTO; it is not computed from the
 * section sums.
 */
#region Usings

using DevExpress.Utils;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;
using System;
using System.Drawing;
using System.Drawing.Printing;
using System.Linq;

#endregion

namespace Otus.Modulo.Relatorios.Reports.Turno
{
    /// <summary>
    /// All layout is built in InitializeComponent; the class adds no other logic.
    /// </summary>
    public class ConferenciaTurnoResumoCaixa : XtraReport
    {
        private System.ComponentModel.IContainer components;
        private DetailBand Detail;
        private TopMarginBand TopMargin;
        private BottomMarginBand BottomMargin;
        private XRLabel xrLabel13;
        /// <summary>
        /// Level sets the print order of the detail report bands: Suprimentos 0,
        /// RecebimentosDeMovimentacoesAVista 1, Recebimentos 2, Pagamentos 3, Sangrias 4.
        /// </summary>
        private DetailReportBand Recebimentos;
        private DetailBand Detail1;
        private ReportHeaderBand ReportHeader;
        private XRLabel xrLabel29;
        private XRLabel xrLabel28;
        private XRLabel xrLabel42;
        private GroupFooterBand GroupFooter1;
        private XRLabel xrLabel18;
        private XRLabel xrLabel25;
        private DetailReportBand Suprimentos;
        private DetailBand Detail2;
        private XRLabel xrLabel17;
        private XRLabel xrLabel16;
        private GroupHeaderBand GroupHeader1;
        private XRLabel xrLabel40;
        private GroupFooterBand GroupFooter2;
        private XRLabel xrLabel24;
        private XRLabel xrLabel37;
        private DetailReportBand Sangrias;
        private DetailBand Detail3;
        private XRLabel xrLabel22;
        private XRLabel xrLabel23;
        private GroupHeaderBand GroupHeader2;
        private XRLabel xrLabel41;
        private GroupFooterBand GroupFooter3;
        private XRLabel xrLabel20;
        private XRLabel xrLabel27;
        private DetailReportBand Pagamentos;
        private DetailBand Detail4;
        private XRLabel xrLabel35;
        private XRLabel xrLabel34;
        private ReportHeaderBand ReportHeader1;
        private XRLabel xrLabel43;
        private GroupFooterBand GroupFooter4;
        private XRLabel xrLabel19;
        private XRLabel xrLabel26;
        /// <summary>
        /// Hides the band it is attached to when that band's collection has no items; Suprimento,
        /// Sangria and Pagamento work the same way.
        /// </summary>
        private FormattingRule Recebimento;
        private FormattingRule Suprimento;
        private FormattingRule Sangria;
        private FormattingRule Pagamento;
        private FormattingRule Contingencia;
        private FormattingRule EspecieRecebimento;
        private FormattingRule PrazoEcf;
        private FormattingRule RecebimentoPdv;
        private System.Windows.Forms.BindingSource bindingSource1;
        private FormattingRule ParcelamentoReceber;
        private FormattingRule ParcelamentoPagar;
        private PageFooterBand PageFooter;
        private XRLabel xrLabel2;
        private XRLabel xrLabel1;
        private DetailReportBand RecebimentosDeMovimentacoesAVista;
        private DetailBand Detail5;
        private XRLabel xrLabel4;
        private XRLabel xrLabel5;
        private ReportHeaderBand ReportHeader2;
        private XRLabel xrLabel3;
        private GroupFooterBand GroupFooter5;
        private XRLabel xrLabel6;
        private XRLabel xrLabel7;
        private XRLabel xrLabel8;

        public ConferenciaTurnoResumoCaixa()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Releases the components container, which owns bindingSource1 because it was created with
        /// that container.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Units are tenths of a millimetre, matching Dpi 254 (254 units per inch). So PageWidth
        /// 1700 and PageHeight 2970 give a 170 mm by 297 mm page.
        /// </summary>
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
            this.xrLabel13 = new XRLabel();
            this.TopMargin = new TopMarginBand();
            this.BottomMargin = new BottomMarginBand();
            this.Recebimentos = new DetailReportBand();
            this.Detail1 = new DetailBand();
            this.xrLabel29 = new XRLabel();
            this.xrLabel28 = new XRLabel();
            this.ReportHeader = new ReportHeaderBand();
            this.xrLabel42 = new XRLabel();
            this.GroupFooter1 = new GroupFooterBand();
            this.xrLabel25 = new XRLabel();
            this.xrLabel18 = new XRLabel();
            this.bindingSource1 = new System.Windows.Forms.BindingSource(this.components);
            this.Recebimento = new FormattingRule();
            this.Suprimentos = new DetailReportBand();
            this.Detail2 = new DetailBand();
            this.xrLabel8 = new XRLabel();
            this.xrLabel17 = new XRLabel();
            this.xrLabel16 = new XRLabel();
            this.GroupHeader1 = new GroupHeaderBand();
            this.xrLabel40 = new XRLabel();
            this.GroupFooter2 = new GroupFooterBand();
            this.xrLabel24 = new XRLabel();
            this.xrLabel37 = new XRLabel();
            this.Suprimento = new FormattingRule();
            this.Sangrias = new DetailReportBand();
            this.Detail3 = new DetailBand();
            this.xrLabel22 = new XRLabel();
            this.xrLabel23 = new XRLabel();
            this.GroupHeader2 = new GroupHeaderBand();
            this.xrLabel41 = new XRLabel();
            this.GroupFooter3 = new GroupFooterBand();
            this.xrLabel20 = new XRLabel();
            this.xrLabel27 = new XRLabel();
            this.Sangria = new FormattingRule();
            this.Pagamentos = new DetailReportBand();
            this.Detail4 = new DetailBand();
            this.xrLabel35 = new XRLabel();
            this.xrLabel34 = new XRLabel();
            this.ReportHeader1 = new ReportHeaderBand();
            this.xrLabel43 = new XRLabel();
            this.GroupFooter4 = new GroupFooterBand();
            this.xrLabel19 = new XRLabel();
            this.xrLabel26 = new XRLabel();
            this.Pagamento = new FormattingRule();
            this.Contingencia = new FormattingRule();
            this.EspecieRecebimento = new FormattingRule();
            this.PrazoEcf = new FormattingRule();
            this.RecebimentoPdv = new FormattingRule();
            this.ParcelamentoReceber = new FormattingRule();
            this.ParcelamentoPagar = new FormattingRule();
            this.PageFooter = new PageFooterBand();
            this.xrLabel2 = new XRLabel();
            this.xrLabel1 = new XRLabel();
            this.RecebimentosDeMovimentacoesAVista = new DetailReportBand();
            this.Detail5 = new DetailBand();
            this.xrLabel4 = new XRLabel();
            this.xrLabel5 = new XRLabel();
            this.ReportHeader2 = new ReportHeaderBand();
            this.xrLabel3 = new XRLabel();
            this.GroupFooter5 = new GroupFooterBand();
            this.xrLabel6 = new XRLabel();
            this.xrLabel7 = new XRLabel();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            // 
            // Detail
            // 
            this.Detail.Controls.AddRange(new XRControl[] { this.xrLabel13 });
            this.Detail.Dpi = 254F;
            this.Detail.HeightF = 108.4792F;
            this.Detail.Name = "Detail";
            this.Detail.Padding = new PaddingInfo(0, 0, 0, 0, 254F);
            this.Detail.TextAlignment = TextAlignment.TopLeft;
            // 
            // xrLabel13
            // 
            this.xrLabel13.Borders = BorderSide.None;
            this.xrLabel13.Dpi = 254F;
            this.xrLabel13.Font = new Font("Segoe UI Semibold", 11F);
            this.xrLabel13.LocationFloat = new PointFloat(0F, 25.00001F);
            this.xrLabel13.Name = "xrLabel13";
            this.xrLabel13.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel13.SizeF = new SizeF(1679.528F, 49.99998F);
            this.xrLabel13.StylePriority.UseBorders = false;
            this.xrLabel13.StylePriority.UseFont = false;
            this.xrLabel13.StylePriority.UseTextAlignment = false;
            this.xrLabel13.Text = "RESUMO DO CAIXA";
            this.xrLabel13.TextAlignment = TextAlignment.TopCenter;
            // 
            // TopMargin
            // 
            this.TopMargin.Dpi = 254F;
            this.TopMargin.HeightF = 5F;
            this.TopMargin.Name = "TopMargin";
            this.TopMargin.Padding = new PaddingInfo(0, 0, 0, 0, 254F);
            this.TopMargin.TextAlignment = TextAlignment.TopLeft;
            // 
            // BottomMargin
            // 
            this.BottomMargin.Dpi = 254F;
            this.BottomMargin.HeightF = 0F;
            this.BottomMargin.Name = "BottomMargin";
            this.BottomMargin.Padding = new PaddingInfo(0, 0, 0, 0, 254F);
            this.BottomMargin.TextAlignment = TextAlignment.TopLeft;
            // 
            // Recebimentos
            // 
            this.Recebimentos.Bands.AddRange(new Band[] { this.Detail1, this.ReportHeader, this.GroupFooter1 });
            this.Recebimentos.DataMember = "Recebimentos";
            this.Recebimentos.DataSource = this.bindingSource1;
            this.Recebimentos.Dpi = 254F;
            this.Recebimentos.FormattingRules.Add(this.Recebimento);
            this.Recebimentos.Level = 2;
            this.Recebimentos.Name = "Recebimentos";
            // 
            // Detail1
            // 
            this.Detail1.Controls.AddRange(new XRControl[] { this.xrLabel29, this.xrLabel28 });
            this.Detail1.Dpi = 254F;
            this.Detail1.HeightF = 50F;
            this.Detail1.Name = "Detail1";
            // 
            // xrLabel29
            // 
            this.xrLabel29.BorderDashStyle = BorderDashStyle.Dot;
            this.xrLabel29.Borders = BorderSide.None;
            this.xrLabel29.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Recebimentos.ValorCalculado", "{0:n2}") });
            this.xrLabel29.Dpi = 254F;
            this.xrLabel29.Font = new Font("Segoe UI", 10F);
            this.xrLabel29.LocationFloat = new PointFloat(1281.034F, 0F);
            this.xrLabel29.Name = "xrLabel29";
            this.xrLabel29.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel29.SizeF = new SizeF(334.9998F, 50F);
            this.xrLabel29.StylePriority.UseBorderDashStyle = false;
            this.xrLabel29.StylePriority.UseBorders = false;
            this.xrLabel29.StylePriority.UseFont = false;
            this.xrLabel29.StylePriority.UseTextAlignment = false;
            this.xrLabel29.Text = "xrLabel29";
            this.xrLabel29.TextAlignment = TextAlignment.MiddleRight;
            // 
            // xrLabel28
            // 
            this.xrLabel28.BorderDashStyle = BorderDashStyle.Dot;
            this.xrLabel28.Borders = BorderSide.None;
            this.xrLabel28.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Recebimentos.Descricao") });
            this.xrLabel28.Dpi = 254F;
            this.xrLabel28.Font = new Font("Segoe UI", 10F);
            this.xrLabel28.LocationFloat = new PointFloat(255.4301F, 0F);
            this.xrLabel28.Name = "xrLabel28";
            this.xrLabel28.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel28.SizeF = new SizeF(1025.604F, 50F);
            this.xrLabel28.StylePriority.UseBorderDashStyle = false;
            this.xrLabel28.StylePriority.UseBorders = false;
            this.xrLabel28.StylePriority.UseFont = false;
            this.xrLabel28.StylePriority.UseTextAlignment = false;
            this.xrLabel28.Text = "xrLabel28";
            this.xrLabel28.TextAlignment = TextAlignment.MiddleLeft;
            // 
            // ReportHeader
            // 
            this.ReportHeader.Controls.AddRange(new XRControl[] { this.xrLabel42 });
            this.ReportHeader.Dpi = 254F;
            this.ReportHeader.HeightF = 50F;
            this.ReportHeader.Name = "ReportHeader";
            // 
            // xrLabel42
            // 
            this.xrLabel42.BorderDashStyle = BorderDashStyle.Dot;
            this.xrLabel42.Borders = BorderSide.Bottom;
            this.xrLabel42.Dpi = 254F;
            this.xrLabel42.Font = new Font("Segoe UI", 11F);
            this.xrLabel42.LocationFloat = new PointFloat(178.12F, 0F);
            this.xrLabel42.Multiline = true;
            this.xrLabel42.Name = "xrLabel42";
            this.xrLabel42.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel42.SizeF = new SizeF(1501.414F, 50F);
            this.xrLabel42.StylePriority.UseBorderDashStyle = false;
            this.xrLabel42.StylePriority.UseBorders = false;
            this.xrLabel42.StylePriority.UseFont = false;
            this.xrLabel42.StylePriority.UseTextAlignment = false;
            this.xrLabel42.Text = "Valores que entraram no caixa de recebimentos realizados";
            this.xrLabel42.TextAlignment = TextAlignment.MiddleLeft;
            // 
            // GroupFooter1
            // 
            this.GroupFooter1.Controls.AddRange(new XRControl[] { this.xrLabel25, this.xrLabel18 });
            this.GroupFooter1.Dpi = 254F;
            this.GroupFooter1.HeightF = 100F;
            this.GroupFooter1.Name = "GroupFooter1";
            // 
            // xrLabel25
            // 
            this.xrLabel25.Borders = BorderSide.Top;
            this.xrLabel25.Dpi = 254F;
            this.xrLabel25.Font = new Font("Segoe UI Semibold", 11F);
            this.xrLabel25.LocationFloat = new PointFloat(1628.414F, 0F);
            this.xrLabel25.Name = "xrLabel25";
            this.xrLabel25.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel25.SizeF = new SizeF(51.11987F, 65F);
            this.xrLabel25.StylePriority.UseBorders = false;
            this.xrLabel25.StylePriority.UseFont = false;
            this.xrLabel25.StylePriority.UseTextAlignment = false;
            this.xrLabel25.Text = "+";
            this.xrLabel25.TextAlignment = TextAlignment.BottomCenter;
            // 
            // xrLabel18
            // 
            this.xrLabel18.BorderDashStyle = BorderDashStyle.Solid;
            this.xrLabel18.Borders = BorderSide.Top;
            this.xrLabel18.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Recebimentos.ValorCalculado") });
            this.xrLabel18.Dpi = 254F;
            this.xrLabel18.Font = new Font("Segoe UI Semibold", 11F);
            this.xrLabel18.LocationFloat = new PointFloat(1267.632F, 0F);
            this.xrLabel18.Name = "xrLabel18";
            this.xrLabel18.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel18.SizeF = new SizeF(360.7823F, 65F);
            this.xrLabel18.StylePriority.UseBorderDashStyle = false;
            this.xrLabel18.StylePriority.UseBorders = false;
            this.xrLabel18.StylePriority.UseFont = false;
            this.xrLabel18.StylePriority.UseTextAlignment = false;
            xrSummary1.FormatString = "{0:c2}";
            xrSummary1.Running = SummaryRunning.Report;
            this.xrLabel18.Summary = xrSummary1;
            this.xrLabel18.TextAlignment = TextAlignment.BottomRight;
            // 
            // bindingSource1
            // 
            this.bindingSource1.AllowNew = true;
            this.bindingSource1.DataSource = typeof(MelriRa.Infrastructure.Crosscutting.Dto.Relatorios.ConferenciaTurnoDto);
            // 
            // Recebimento
            // 
            this.Recebimento.Condition = "[Recebimentos].Count() == 0";
            this.Recebimento.Formatting.Visible = DefaultBoolean.False;
            this.Recebimento.Name = "Recebimento";
            // 
            // Suprimentos
            // 
            this.Suprimentos.Bands.AddRange(new Band[] { this.Detail2, this.GroupHeader1, this.GroupFooter2 });
            this.Suprimentos.DataMember = "Suprimentos";
            this.Suprimentos.DataSource = this.bindingSource1;
            this.Suprimentos.Dpi = 254F;
            this.Suprimentos.FormattingRules.Add(this.Suprimento);
            this.Suprimentos.Level = 0;
            this.Suprimentos.Name = "Suprimentos";
            // 
            // Detail2
            // 
            this.Detail2.Controls.AddRange(new XRControl[] { this.xrLabel8, this.xrLabel17, this.xrLabel16 });
            this.Detail2.Dpi = 254F;
            this.Detail2.HeightF = 50F;
            this.Detail2.Name = "Detail2";
            // 
            // xrLabel8
            // 
            this.xrLabel8.BorderDashStyle = BorderDashStyle.Dot;
            this.xrLabel8.Borders = BorderSide.None;
            this.xrLabel8.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Suprimentos.Observacao") });
            this.xrLabel8.Dpi = 254F;
            this.xrLabel8.Font = new Font("Segoe UI", 10F);
            this.xrLabel8.LocationFloat = new PointFloat(467.4404F, 0F);
            this.xrLabel8.Name = "xrLabel8";
            this.xrLabel8.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel8.SizeF = new SizeF(813.5936F, 50F);
            this.xrLabel8.StylePriority.UseBorderDashStyle = false;
            this.xrLabel8.StylePriority.UseBorders = false;
            this.xrLabel8.StylePriority.UseFont = false;
            this.xrLabel8.StylePriority.UseTextAlignment = false;
            this.xrLabel8.TextAlignment = TextAlignment.MiddleLeft;
            // 
            // xrLabel17
            // 
            this.xrLabel17.BorderDashStyle = BorderDashStyle.Dot;
            this.xrLabel17.Borders = BorderSide.None;
            this.xrLabel17.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Suprimentos.ValorCalculado", "{0:n2}") });
            this.xrLabel17.Dpi = 254F;
            this.xrLabel17.Font = new Font("Segoe UI", 10F);
            this.xrLabel17.LocationFloat = new PointFloat(1281.034F, 0F);
            this.xrLabel17.Name = "xrLabel17";
            this.xrLabel17.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel17.SizeF = new SizeF(334.9999F, 50F);
            this.xrLabel17.StylePriority.UseBorderDashStyle = false;
            this.xrLabel17.StylePriority.UseBorders = false;
            this.xrLabel17.StylePriority.UseFont = false;
            this.xrLabel17.StylePriority.UseTextAlignment = false;
            this.xrLabel17.Text = "xrLabel17";
            this.xrLabel17.TextAlignment = TextAlignment.MiddleRight;
            // 
            // xrLabel16
            // 
            this.xrLabel16.BorderDashStyle = BorderDashStyle.Dot;
            this.xrLabel16.Borders = BorderSide.None;
            this.xrLabel16.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Suprimentos.Descricao") });
            this.xrLabel16.Dpi = 254F;
            this.xrLabel16.Font = new Font("Segoe UI", 10F);
            this.xrLabel16.LocationFloat = new PointFloat(255.4301F, 0F);
            this.xrLabel16.Name = "xrLabel16";
            this.xrLabel16.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel16.SizeF = new SizeF(212.0103F, 50F);
            this.xrLabel16.StylePriority.UseBorderDashStyle = false;
            this.xrLabel16.StylePriority.UseBorders = false;
            this.xrLabel16.StylePriority.UseFont = false;
            this.xrLabel16.StylePriority.UseTextAlignment = false;
            this.xrLabel16.Text = "xrLabel16";
            this.xrLabel16.TextAlignment = TextAlignment.MiddleLeft;
            // 
            // GroupHeader1
            // 
            this.GroupHeader1.Controls.AddRange(new XRControl[] { this.xrLabel40 });
            this.GroupHeader1.Dpi = 254F;
            this.GroupHeader1.HeightF = 50F;
            this.GroupHeader1.Name = "GroupHeader1";
            // 
            // xrLabel40
            // 
            this.xrLabel40.BorderDashStyle = BorderDashStyle.Dot;
            this.xrLabel40.Borders = BorderSide.Bottom;
            this.xrLabel40.Dpi = 254F;
            this.xrLabel40.Font = new Font("Segoe UI", 11F);
            this.xrLabel40.LocationFloat = new PointFloat(178.12F, 0F);
            this.xrLabel40.Name = "xrLabel40";
            this.xrLabel40.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel40.SizeF = new SizeF(1501.414F, 50F);
            this.xrLabel40.StylePriority.UseBorderDashStyle = false;
            this.xrLabel40.StylePriority.UseBorders = false;
            this.xrLabel40.StylePriority.UseFont = false;
            this.xrLabel40.StylePriority.UseTextAlignment = false;
            this.xrLabel40.Text = "Suprimentos";
            this.xrLabel40.TextAlignment = TextAlignment.MiddleLeft;
            // 
            // GroupFooter2
            // 
            this.GroupFooter2.Controls.AddRange(new XRControl[] { this.xrLabel24, this.xrLabel37 });
            this.GroupFooter2.Dpi = 254F;
            this.GroupFooter2.HeightF = 100F;
            this.GroupFooter2.Name = "GroupFooter2";
            // 
            // xrLabel24
            // 
            this.xrLabel24.BorderDashStyle = BorderDashStyle.Solid;
            this.xrLabel24.Borders = BorderSide.Top;
            this.xrLabel24.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Suprimentos.ValorCalculado") });
            this.xrLabel24.Dpi = 254F;
            this.xrLabel24.Font = new Font("Segoe UI Semibold", 11F);
            this.xrLabel24.LocationFloat = new PointFloat(1267.632F, 0F);
            this.xrLabel24.Name = "xrLabel24";
            this.xrLabel24.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel24.SizeF = new SizeF(360.7823F, 65F);
            this.xrLabel24.StylePriority.UseBorderDashStyle = false;
            this.xrLabel24.StylePriority.UseBorders = false;
            this.xrLabel24.StylePriority.UseFont = false;
            this.xrLabel24.StylePriority.UseTextAlignment = false;
            xrSummary2.FormatString = "{0:c2}";
            xrSummary2.Running = SummaryRunning.Report;
            this.xrLabel24.Summary = xrSummary2;
            this.xrLabel24.Text = "xrLabel24";
            this.xrLabel24.TextAlignment = TextAlignment.BottomRight;
            // 
            // xrLabel37
            // 
            this.xrLabel37.Borders = BorderSide.Top;
            this.xrLabel37.Dpi = 254F;
            this.xrLabel37.Font = new Font("Segoe UI Semibold", 11F);
            this.xrLabel37.LocationFloat = new PointFloat(1628.419F, 0F);
            this.xrLabel37.Name = "xrLabel37";
            this.xrLabel37.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel37.SizeF = new SizeF(51.11987F, 65F);
            this.xrLabel37.StylePriority.UseBorders = false;
            this.xrLabel37.StylePriority.UseFont = false;
            this.xrLabel37.StylePriority.UseTextAlignment = false;
            this.xrLabel37.Text = "+";
            this.xrLabel37.TextAlignment = TextAlignment.BottomCenter;
            // 
            // Suprimento
            // 
            this.Suprimento.Condition = "[Suprimentos].Count() == 0";
            this.Suprimento.Formatting.Visible = DefaultBoolean.False;
            this.Suprimento.Name = "Suprimento";
            // 
            // Sangrias
            // 
            this.Sangrias.Bands.AddRange(new Band[] { this.Detail3, this.GroupHeader2, this.GroupFooter3 });
            this.Sangrias.DataMember = "Sangrias";
            this.Sangrias.DataSource = this.bindingSource1;
            this.Sangrias.Dpi = 254F;
            this.Sangrias.FormattingRules.Add(this.Sangria);
            this.Sangrias.Level = 4;
            this.Sangrias.Name = "Sangrias";
            // 
            // Detail3
            // 
            this.Detail3.Controls.AddRange(new XRControl[] { this.xrLabel22, this.xrLabel23 });
            this.Detail3.Dpi = 254F;
            this.Detail3.HeightF = 50F;
            this.Detail3.Name = "Detail3";
            // 
            // xrLabel22
            // 
            this.xrLabel22.BorderDashStyle = BorderDashStyle.Dot;
            this.xrLabel22.Borders = BorderSide.None;
            this.xrLabel22.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Sangrias.Descricao") });
            this.xrLabel22.Dpi = 254F;
            this.xrLabel22.Font = new Font("Segoe UI", 10F);
            this.xrLabel22.LocationFloat = new PointFloat(255.4301F, 0F);
            this.xrLabel22.Name = "xrLabel22";
            this.xrLabel22.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel22.SizeF = new SizeF(1025.604F, 50F);
            this.xrLabel22.StylePriority.UseBorderDashStyle = false;
            this.xrLabel22.StylePriority.UseBorders = false;
            this.xrLabel22.StylePriority.UseFont = false;
            this.xrLabel22.StylePriority.UseTextAlignment = false;
            this.xrLabel22.Text = "xrLabel22";
            this.xrLabel22.TextAlignment = TextAlignment.MiddleLeft;
            // 
            // xrLabel23
            // 
            this.xrLabel23.BorderDashStyle = BorderDashStyle.Dot;
            this.xrLabel23.Borders = BorderSide.None;
            this.xrLabel23.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Sangrias.ValorCalculado", "{0:n2}") });
            this.xrLabel23.Dpi = 254F;
            this.xrLabel23.Font = new Font("Segoe UI", 10F);
            this.xrLabel23.LocationFloat = new PointFloat(1281.034F, 0F);
            this.xrLabel23.Name = "xrLabel23";
            this.xrLabel23.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel23.SizeF = new SizeF(334.9998F, 50F);
            this.xrLabel23.StylePriority.UseBorderDashStyle = false;
            this.xrLabel23.StylePriority.UseBorders = false;
            this.xrLabel23.StylePriority.UseFont = false;
            this.xrLabel23.StylePriority.UseTextAlignment = false;
            this.xrLabel23.Text = "xrLabel23";
            this.xrLabel23.TextAlignment = TextAlignment.MiddleRight;
            // 
            // GroupHeader2
            // 
            this.GroupHeader2.Controls.AddRange(new XRControl[] { this.xrLabel41 });
            this.GroupHeader2.Dpi = 254F;
            this.GroupHeader2.HeightF = 50F;
            this.GroupHeader2.Name = "GroupHeader2";
            // 
            // xrLabel41
            // 
            this.xrLabel41.BorderDashStyle = BorderDashStyle.Dot;
            this.xrLabel41.Borders = BorderSide.Bottom;
            this.xrLabel41.Dpi = 254F;
            this.xrLabel41.Font = new Font("Segoe UI", 11F);
            this.xrLabel41.LocationFloat = new PointFloat(178.12F, 0F);
            this.xrLabel41.Name = "xrLabel41";
            this.xrLabel41.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel41.SizeF = new SizeF(1501.408F, 50F);
            this.xrLabel41.StylePriority.UseBorderDashStyle = false;
            this.xrLabel41.StylePriority.UseBorders = false;
            this.xrLabel41.StylePriority.UseFont = false;
            this.xrLabel41.StylePriority.UseTextAlignment = false;
            this.xrLabel41.Text = "Sangrias";
            this.xrLabel41.TextAlignment = TextAlignment.MiddleLeft;
            // 
            // GroupFooter3
            // 
            this.GroupFooter3.Controls.AddRange(new XRControl[] { this.xrLabel20, this.xrLabel27 });
            this.GroupFooter3.Dpi = 254F;
            this.GroupFooter3.HeightF = 100F;
            this.GroupFooter3.Name = "GroupFooter3";
            // 
            // xrLabel20
            // 
            this.xrLabel20.BorderDashStyle = BorderDashStyle.Solid;
            this.xrLabel20.Borders = BorderSide.Top;
            this.xrLabel20.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Sangrias.ValorCalculado") });
            this.xrLabel20.Dpi = 254F;
            this.xrLabel20.Font = new Font("Segoe UI Semibold", 11F);
            this.xrLabel20.LocationFloat = new PointFloat(1267.632F, 0F);
            this.xrLabel20.Name = "xrLabel20";
            this.xrLabel20.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel20.SizeF = new SizeF(360.7782F, 65F);
            this.xrLabel20.StylePriority.UseBorderDashStyle = false;
            this.xrLabel20.StylePriority.UseBorders = false;
            this.xrLabel20.StylePriority.UseFont = false;
            this.xrLabel20.StylePriority.UseTextAlignment = false;
            xrSummary3.FormatString = "{0:c2}";
            xrSummary3.Running = SummaryRunning.Report;
            this.xrLabel20.Summary = xrSummary3;
            this.xrLabel20.Text = "xrLabel20";
            this.xrLabel20.TextAlignment = TextAlignment.BottomRight;
            // 
            // xrLabel27
            // 
            this.xrLabel27.Borders = BorderSide.Top;
            this.xrLabel27.Dpi = 254F;
            this.xrLabel27.Font = new Font("Segoe UI Semibold", 11F);
            this.xrLabel27.LocationFloat = new PointFloat(1628.411F, 0F);
            this.xrLabel27.Name = "xrLabel27";
            this.xrLabel27.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel27.SizeF = new SizeF(51.11987F, 65F);
            this.xrLabel27.StylePriority.UseBorders = false;
            this.xrLabel27.StylePriority.UseFont = false;
            this.xrLabel27.StylePriority.UseTextAlignment = false;
            this.xrLabel27.Text = "-";
            this.xrLabel27.TextAlignment = TextAlignment.BottomCenter;
            // 
            // Sangria
            // 
            this.Sangria.Condition = "[Sangrias].Count() == 0";
            this.Sangria.Formatting.Visible = DefaultBoolean.False;
            this.Sangria.Name = "Sangria";
            // 
            // Pagamentos
            // 
            this.Pagamentos.Bands.AddRange(new Band[] { this.Detail4, this.ReportHeader1, this.GroupFooter4 });
            this.Pagamentos.DataMember = "Pagamentos";
            this.Pagamentos.DataSource = this.bindingSource1;
            this.Pagamentos.Dpi = 254F;
            this.Pagamentos.FormattingRules.Add(this.Pagamento);
            this.Pagamentos.Level = 3;
            this.Pagamentos.Name = "Pagamentos";
            // 
            // Detail4
            // 
            this.Detail4.Controls.AddRange(new XRControl[] { this.xrLabel35, this.xrLabel34 });
            this.Detail4.Dpi = 254F;
            this.Detail4.HeightF = 50F;
            this.Detail4.Name = "Detail4";
            // 
            // xrLabel35
            // 
            this.xrLabel35.BorderDashStyle = BorderDashStyle.Dot;
            this.xrLabel35.Borders = BorderSide.None;
            this.xrLabel35.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Pagamentos.ValorCalculado", "{0:n2}") });
            this.xrLabel35.Dpi = 254F;
            this.xrLabel35.Font = new Font("Segoe UI", 10F);
            this.xrLabel35.LocationFloat = new PointFloat(1281.034F, 0F);
            this.xrLabel35.Name = "xrLabel35";
            this.xrLabel35.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel35.SizeF = new SizeF(334.9998F, 50F);
            this.xrLabel35.StylePriority.UseBorderDashStyle = false;
            this.xrLabel35.StylePriority.UseBorders = false;
            this.xrLabel35.StylePriority.UseFont = false;
            this.xrLabel35.StylePriority.UseTextAlignment = false;
            this.xrLabel35.Text = "xrLabel35";
            this.xrLabel35.TextAlignment = TextAlignment.MiddleRight;
            // 
            // xrLabel34
            // 
            this.xrLabel34.BorderDashStyle = BorderDashStyle.Dot;
            this.xrLabel34.Borders = BorderSide.None;
            this.xrLabel34.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Pagamentos.Descricao") });
            this.xrLabel34.Dpi = 254F;
            this.xrLabel34.Font = new Font("Segoe UI", 10F);
            this.xrLabel34.LocationFloat = new PointFloat(255.4301F, 0F);
            this.xrLabel34.Name = "xrLabel34";
            this.xrLabel34.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel34.SizeF = new SizeF(1025.604F, 50F);
            this.xrLabel34.StylePriority.UseBorderDashStyle = false;
            this.xrLabel34.StylePriority.UseBorders = false;
            this.xrLabel34.StylePriority.UseFont = false;
            this.xrLabel34.StylePriority.UseTextAlignment = false;
            this.xrLabel34.Text = "xrLabel34";
            this.xrLabel34.TextAlignment = TextAlignment.MiddleLeft;
            // 
            // ReportHeader1
            // 
            this.ReportHeader1.Controls.AddRange(new XRControl[] { this.xrLabel43 });
            this.ReportHeader1.Dpi = 254F;
            this.ReportHeader1.HeightF = 50F;
            this.ReportHeader1.Name = "ReportHeader1";
            // 
            // xrLabel43
            // 
            this.xrLabel43.BorderDashStyle = BorderDashStyle.Dot;
            this.xrLabel43.Borders = BorderSide.Bottom;
            this.xrLabel43.Dpi = 254F;
            this.xrLabel43.Font = new Font("Segoe UI", 11F);
            this.xrLabel43.LocationFloat = new PointFloat(178.126F, 0F);
            this.xrLabel43.Name = "xrLabel43";
            this.xrLabel43.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel43.SizeF = new SizeF(1501.408F, 50F);
            this.xrLabel43.StylePriority.UseBorderDashStyle = false;
            this.xrLabel43.StylePriority.UseBorders = false;
            this.xrLabel43.StylePriority.UseFont = false;
            this.xrLabel43.StylePriority.UseTextAlignment = false;
            this.xrLabel43.Text = "Valores que saíram do caixa de pagamentos realizados";
            this.xrLabel43.TextAlignment = TextAlignment.MiddleLeft;
            // 
            // GroupFooter4
            // 
            this.GroupFooter4.Controls.AddRange(new XRControl[] { this.xrLabel19, this.xrLabel26 });
            this.GroupFooter4.Dpi = 254F;
            this.GroupFooter4.HeightF = 100F;
            this.GroupFooter4.Name = "GroupFooter4";
            // 
            // xrLabel19
            // 
            this.xrLabel19.BorderDashStyle = BorderDashStyle.Solid;
            this.xrLabel19.Borders = BorderSide.Top;
            this.xrLabel19.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Pagamentos.ValorCalculado") });
            this.xrLabel19.Dpi = 254F;
            this.xrLabel19.Font = new Font("Segoe UI Semibold", 11F);
            this.xrLabel19.LocationFloat = new PointFloat(1267.632F, 0F);
            this.xrLabel19.Name = "xrLabel19";
            this.xrLabel19.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel19.SizeF = new SizeF(360.7782F, 65F);
            this.xrLabel19.StylePriority.UseBorderDashStyle = false;
            this.xrLabel19.StylePriority.UseBorders = false;
            this.xrLabel19.StylePriority.UseFont = false;
            this.xrLabel19.StylePriority.UseTextAlignment = false;
            xrSummary4.FormatString = "{0:c2}";
            xrSummary4.Running = SummaryRunning.Report;
            this.xrLabel19.Summary = xrSummary4;
            this.xrLabel19.Text = "xrLabel19";
            this.xrLabel19.TextAlignment = TextAlignment.BottomRight;
            // 
            // xrLabel26
            // 
            this.xrLabel26.Borders = BorderSide.Top;
            this.xrLabel26.Dpi = 254F;
            this.xrLabel26.Font = new Font("Segoe UI Semibold", 11F);
            this.xrLabel26.LocationFloat = new PointFloat(1628.415F, 0F);
            this.xrLabel26.Name = "xrLabel26";
            this.xrLabel26.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel26.SizeF = new SizeF(51.11987F, 65F);
            this.xrLabel26.StylePriority.UseBorders = false;
            this.xrLabel26.StylePriority.UseFont = false;
            this.xrLabel26.StylePriority.UseTextAlignment = false;
            this.xrLabel26.Text = "-";
            this.xrLabel26.TextAlignment = TextAlignment.BottomCenter;
            // 
            // Pagamento
            // 
            this.Pagamento.Condition = "[Pagamentos].Count() == 0";
            this.Pagamento.Formatting.Visible = DefaultBoolean.False;
            this.Pagamento.Name = "Pagamento";
            // 
            // Contingencia
            // 
            this.Contingencia.Condition = "[Contingencias].Count() == 0";
            this.Contingencia.Formatting.Visible = DefaultBoolean.False;
            this.Contingencia.Name = "Contingencia";
            // 
            // EspecieRecebimento
            // 
            this.EspecieRecebimento.Condition = "[EspeciesRecebimento].Count() == 0";
            this.EspecieRecebimento.Formatting.Visible = DefaultBoolean.False;
            this.EspecieRecebimento.Name = "EspecieRecebimento";
            // 
            // PrazoEcf
            // 
            this.PrazoEcf.Condition = "[PrazoNoEcf].Count() == 0";
            this.PrazoEcf.Formatting.Visible = DefaultBoolean.False;
            this.PrazoEcf.Name = "PrazoEcf";
            // 
            // RecebimentoPdv
            // 
            this.RecebimentoPdv.Condition = "[RecebimentosPeloPdv].Count() == 0";
            this.RecebimentoPdv.Formatting.Visible = DefaultBoolean.False;
            this.RecebimentoPdv.Name = "RecebimentoPdv";
            // 
            // ParcelamentoReceber
            // 
            this.ParcelamentoReceber.Condition = "[ParcelamentosReceber].Count() == 0";
            this.ParcelamentoReceber.Formatting.Visible = DefaultBoolean.False;
            this.ParcelamentoReceber.Name = "ParcelamentoReceber";
            // 
            // ParcelamentoPagar
            // 
            this.ParcelamentoPagar.Condition = "[ParcelamentosPagar].Count() == 0";
            this.ParcelamentoPagar.Formatting.Visible = DefaultBoolean.False;
            this.ParcelamentoPagar.Name = "ParcelamentoPagar";
            // 
            // PageFooter
            // 
            this.PageFooter.Controls.AddRange(new XRControl[] { this.xrLabel2, this.xrLabel1 });
            this.PageFooter.Dpi = 254F;
            this.PageFooter.HeightF = 119.0625F;
            this.PageFooter.Name = "PageFooter";
            // 
            // xrLabel2
            // 
            this.xrLabel2.BorderDashStyle = BorderDashStyle.Solid;
            this.xrLabel2.Borders = BorderSide.Top;
            this.xrLabel2.Dpi = 254F;
            this.xrLabel2.Font = new Font("Segoe UI Semibold", 13F);
            this.xrLabel2.LocationFloat = new PointFloat(869.5363F, 24.99993F);
            this.xrLabel2.Name = "xrLabel2";
            this.xrLabel2.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel2.SizeF = new SizeF(398.0953F, 65F);
            this.xrLabel2.StylePriority.UseBorderDashStyle = false;
            this.xrLabel2.StylePriority.UseBorders = false;
            this.xrLabel2.StylePriority.UseFont = false;
            this.xrLabel2.StylePriority.UseTextAlignment = false;
            this.xrLabel2.Text = "TOTAL EM CAIXA:";
            this.xrLabel2.TextAlignment = TextAlignment.MiddleRight;
            // 
            // xrLabel1
            // 
            this.xrLabel1.BorderDashStyle = BorderDashStyle.Solid;
            this.xrLabel1.Borders = BorderSide.Top;
            this.xrLabel1.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "TotalEmCaixa", "{0:c2}") });
            this.xrLabel1.Dpi = 254F;
            this.xrLabel1.Font = new Font("Segoe UI Semibold", 11F);
            this.xrLabel1.LocationFloat = new PointFloat(1267.632F, 24.99993F);
            this.xrLabel1.Name = "xrLabel1";
            this.xrLabel1.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel1.SizeF = new SizeF(411.9071F, 65F);
            this.xrLabel1.StylePriority.UseBorderDashStyle = false;
            this.xrLabel1.StylePriority.UseBorders = false;
            this.xrLabel1.StylePriority.UseFont = false;
            this.xrLabel1.StylePriority.UseTextAlignment = false;
            xrSummary5.FormatString = "{0:c2}";
            this.xrLabel1.Summary = xrSummary5;
            this.xrLabel1.TextAlignment = TextAlignment.MiddleRight;
            // 
            // RecebimentosDeMovimentacoesAVista
            // 
            this.RecebimentosDeMovimentacoesAVista.Bands.AddRange(new Band[] { this.Detail5, this.ReportHeader2, this.GroupFooter5 });
            this.RecebimentosDeMovimentacoesAVista.DataMember = "RecebimentosDeMovimentacoesAVista";
            this.RecebimentosDeMovimentacoesAVista.DataSource = this.bindingSource1;
            this.RecebimentosDeMovimentacoesAVista.Dpi = 254F;
            this.RecebimentosDeMovimentacoesAVista.Level = 1;
            this.RecebimentosDeMovimentacoesAVista.Name = "RecebimentosDeMovimentacoesAVista";
            // 
            // Detail5
            // 
            this.Detail5.Controls.AddRange(new XRControl[] { this.xrLabel4, this.xrLabel5 });
            this.Detail5.Dpi = 254F;
            this.Detail5.HeightF = 50F;
            this.Detail5.Name = "Detail5";
            // 
            // xrLabel4
            // 
            this.xrLabel4.BorderDashStyle = BorderDashStyle.Dot;
            this.xrLabel4.Borders = BorderSide.None;
            this.xrLabel4.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "RecebimentosDeMovimentacoesAVista.Descricao") });
            this.xrLabel4.Dpi = 254F;
            this.xrLabel4.Font = new Font("Segoe UI", 10F);
            this.xrLabel4.LocationFloat = new PointFloat(255.4301F, 0F);
            this.xrLabel4.Name = "xrLabel4";
            this.xrLabel4.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel4.SizeF = new SizeF(1025.604F, 50F);
            this.xrLabel4.StylePriority.UseBorderDashStyle = false;
            this.xrLabel4.StylePriority.UseBorders = false;
            this.xrLabel4.StylePriority.UseFont = false;
            this.xrLabel4.StylePriority.UseTextAlignment = false;
            this.xrLabel4.TextAlignment = TextAlignment.MiddleLeft;
            // 
            // xrLabel5
            // 
            this.xrLabel5.BorderDashStyle = BorderDashStyle.Dot;
            this.xrLabel5.Borders = BorderSide.None;
            this.xrLabel5.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "RecebimentosDeMovimentacoesAVista.ValorCalculado", "{0:n2}") });
            this.xrLabel5.Dpi = 254F;
            this.xrLabel5.Font = new Font("Segoe UI", 10F);
            this.xrLabel5.LocationFloat = new PointFloat(1281.034F, 0F);
            this.xrLabel5.Name = "xrLabel5";
            this.xrLabel5.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel5.SizeF = new SizeF(334.9998F, 50F);
            this.xrLabel5.StylePriority.UseBorderDashStyle = false;
            this.xrLabel5.StylePriority.UseBorders = false;
            this.xrLabel5.StylePriority.UseFont = false;
            this.xrLabel5.StylePriority.UseTextAlignment = false;
            this.xrLabel5.TextAlignment = TextAlignment.MiddleRight;
            // 
            // ReportHeader2
            // 
            this.ReportHeader2.Controls.AddRange(new XRControl[] { this.xrLabel3 });
            this.ReportHeader2.Dpi = 254F;
            this.ReportHeader2.HeightF = 50F;
            this.ReportHeader2.Name = "ReportHeader2";
            // 
            // xrLabel3
            // 
            this.xrLabel3.BorderDashStyle = BorderDashStyle.Dot;
            this.xrLabel3.Borders = BorderSide.Bottom;
            this.xrLabel3.Dpi = 254F;
            this.xrLabel3.Font = new Font("Segoe UI", 11F);
            this.xrLabel3.LocationFloat = new PointFloat(178.121F, 0F);
            this.xrLabel3.Multiline = true;
            this.xrLabel3.Name = "xrLabel3";
            this.xrLabel3.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel3.SizeF = new SizeF(1501.414F, 50F);
            this.xrLabel3.StylePriority.UseBorderDashStyle = false;
            this.xrLabel3.StylePriority.UseBorders = false;
            this.xrLabel3.StylePriority.UseFont = false;
            this.xrLabel3.StylePriority.UseTextAlignment = false;
            this.xrLabel3.Text = "Valores que entraram no caixa de vendas à vista";
            this.xrLabel3.TextAlignment = TextAlignment.MiddleLeft;
            // 
            // GroupFooter5
            // 
            this.GroupFooter5.Controls.AddRange(new XRControl[] { this.xrLabel6, this.xrLabel7 });
            this.GroupFooter5.Dpi = 254F;
            this.GroupFooter5.HeightF = 100.5417F;
            this.GroupFooter5.Name = "GroupFooter5";
            // 
            // xrLabel6
            // 
            this.xrLabel6.BorderDashStyle = BorderDashStyle.Solid;
            this.xrLabel6.Borders = BorderSide.Top;
            this.xrLabel6.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "RecebimentosDeMovimentacoesAVista.ValorCalculado") });
            this.xrLabel6.Dpi = 254F;
            this.xrLabel6.Font = new Font("Segoe UI Semibold", 11F);
            this.xrLabel6.LocationFloat = new PointFloat(1267.632F, 0F);
            this.xrLabel6.Name = "xrLabel6";
            this.xrLabel6.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel6.SizeF = new SizeF(360.7823F, 65F);
            this.xrLabel6.StylePriority.UseBorderDashStyle = false;
            this.xrLabel6.StylePriority.UseBorders = false;
            this.xrLabel6.StylePriority.UseFont = false;
            this.xrLabel6.StylePriority.UseTextAlignment = false;
            xrSummary6.FormatString = "{0:c2}";
            xrSummary6.Running = SummaryRunning.Report;
            this.xrLabel6.Summary = xrSummary6;
            this.xrLabel6.TextAlignment = TextAlignment.BottomRight;
            // 
            // xrLabel7
            // 
            this.xrLabel7.Borders = BorderSide.Top;
            this.xrLabel7.Dpi = 254F;
            this.xrLabel7.Font = new Font("Segoe UI Semibold", 11F);
            this.xrLabel7.LocationFloat = new PointFloat(1628.414F, 0F);
            this.xrLabel7.Name = "xrLabel7";
            this.xrLabel7.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel7.SizeF = new SizeF(51.11987F, 65F);
            this.xrLabel7.StylePriority.UseBorders = false;
            this.xrLabel7.StylePriority.UseFont = false;
            this.xrLabel7.StylePriority.UseTextAlignment = false;
            this.xrLabel7.Text = "+";
            this.xrLabel7.TextAlignment = TextAlignment.BottomCenter;
            // 
            // ConferenciaTurnoResumoCaixa
            // 
            this.Bands.AddRange(new Band[] {
                this.Detail,
                this.TopMargin,
                this.BottomMargin,
                this.Recebimentos,
                this.Suprimentos,
                this.Sangrias,
                this.Pagamentos,
                this.PageFooter,
                this.RecebimentosDeMovimentacoesAVista });
            this.DataSource = this.bindingSource1;
            this.Dpi = 254F;
            this.FormattingRuleSheet.AddRange(new FormattingRule[] {
                this.Contingencia,
                this.EspecieRecebimento,
                this.Pagamento,
                this.PrazoEcf,
                this.Recebimento,
                this.RecebimentoPdv,
                this.Sangria,
                this.Suprimento,
                this.ParcelamentoPagar,
                this.ParcelamentoReceber });
            this.Margins = new Margins(0, 13, 5, 0);
            this.PageHeight = 2970;
            this.PageWidth = 1700;
            this.PaperKind = PaperKind.Custom;
            this.ReportUnit = ReportUnit.TenthsOfAMillimeter;
            this.Version = "15.2";
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
        }
    }
}
