/*
 * Lays out a landscape DevExpress report over a DocumentosAuxiliaresPorPeriodoDto: one row per
 * movement with nested items and defects, then accumulated, payment, situation and status
 * sections.
 */
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using DevExpress.Utils;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;
using MelriRa.Infrastructure.Crosscutting.Dto.Relatorios;
using Otus.Infraestrutura.Interfaces;

namespace Otus.Modulo.Relatorios.Reports.Movimentacao.Saida
{
    public partial class DavsOsPorPeriodo : XtraReport, IRelatorioParametros, IViewModelItemImprimirRelatorio, IRelatorioGeracaoAutomatica
    {
        /// <summary>
        /// Positions are in tenths of a millimetre at 254 dpi. Each Level value sets the order of
        /// sibling sections, and summaries with Running = Report total across the whole report.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            XRSummary xrSummary1 = new XRSummary();
            XRSummary xrSummary2 = new XRSummary();
            XRSummary xrSummary3 = new XRSummary();
            XRSummary xrSummary4 = new XRSummary();
            XRSummary xrSummary5 = new XRSummary();
            XRSummary xrSummary6 = new XRSummary();
            XRSummary xrSummary7 = new XRSummary();
            XRSummary xrSummary8 = new XRSummary();
            XRSummary xrSummary9 = new XRSummary();
            XRSummary xrSummary10 = new XRSummary();
            XRSummary xrSummary11 = new XRSummary();
            XRSummary xrSummary12 = new XRSummary();
            Detail = new DetailBand();
            TopMargin = new TopMarginBand();
            BottomMargin = new BottomMarginBand();
            DetailReport2 = new DetailReportBand();
            Detail3 = new DetailBand();
            placaSerialObjeto = new XRLabel();
            xrLabel63 = new XRLabel();
            xrLabel60 = new XRLabel();
            xrLabel25 = new XRLabel();
            xrLabel23 = new XRLabel();
            xrLabel21 = new XRLabel();
            xrLabel14 = new XRLabel();
            xrLabel12 = new XRLabel();
            xrLabel11 = new XRLabel();
            xrLabel9 = new XRLabel();
            xrLabel8 = new XRLabel();
            DetailReportItensMovimentacoes = new DetailReportBand();
            Detail4 = new DetailBand();
            xrLabel27 = new XRLabel();
            xrLabel41 = new XRLabel();
            xrLabel42 = new XRLabel();
            xrLabel43 = new XRLabel();
            xrLabel44 = new XRLabel();
            xrLabel46 = new XRLabel();
            GroupHeader3 = new GroupHeaderBand();
            xrLabel26 = new XRLabel();
            xrLabel32 = new XRLabel();
            xrLabel36 = new XRLabel();
            xrLabel37 = new XRLabel();
            xrLabel38 = new XRLabel();
            xrLabel40 = new XRLabel();
            GroupFooter2 = new GroupFooterBand();
            xrLabel64 = new XRLabel();
            xrLabel3 = new XRLabel();
            xrLabel31 = new XRLabel();
            xrLabel29 = new XRLabel();
            GroupHeader5 = new GroupHeaderBand();
            xrLabel62 = new XRLabel();
            xrLabel59 = new XRLabel();
            xrLabel24 = new XRLabel();
            xrLabel22 = new XRLabel();
            xrLabel19 = new XRLabel();
            xrLabel1 = new XRLabel();
            xrLabel2 = new XRLabel();
            xrLabel4 = new XRLabel();
            xrLabel6 = new XRLabel();
            xrLabel7 = new XRLabel();
            defeitosObjeto = new DetailReportBand();
            Detail8 = new DetailBand();
            defeitoObjeto = new XRLabel();
            GroupHeader2 = new GroupHeaderBand();
            origem = new XRLabel();
            xrLabel20 = new XRLabel();
            DetailReport = new DetailReportBand();
            Detail1 = new DetailBand();
            xrLabel58 = new XRLabel();
            xrLabel13 = new XRLabel();
            xrLabel18 = new XRLabel();
            xrLabel17 = new XRLabel();
            GroupHeader1 = new GroupHeaderBand();
            xrLabel57 = new XRLabel();
            xrLabel5 = new XRLabel();
            xrLabel10 = new XRLabel();
            xrLabel15 = new XRLabel();
            xrLabel16 = new XRLabel();
            GroupFooter4 = new GroupFooterBand();
            xrLabel75 = new XRLabel();
            xrLabel61 = new XRLabel();
            DetailReport1 = new DetailReportBand();
            Detail2 = new DetailBand();
            xrLabel34 = new XRLabel();
            xrLabel35 = new XRLabel();
            GroupHeader4 = new GroupHeaderBand();
            xrLabel28 = new XRLabel();
            xrLabel30 = new XRLabel();
            xrLabel33 = new XRLabel();
            DetailReport3 = new DetailReportBand();
            Detail5 = new DetailBand();
            xrLabel48 = new XRLabel();
            xrLabel49 = new XRLabel();
            GroupHeader6 = new GroupHeaderBand();
            xrLabel47 = new XRLabel();
            xrLabel39 = new XRLabel();
            xrLabel45 = new XRLabel();
            GroupFooter1 = new GroupFooterBand();
            xrLabel50 = new XRLabel();
            DetailReport4 = new DetailReportBand();
            Detail6 = new DetailBand();
            xrLabel54 = new XRLabel();
            xrLabel55 = new XRLabel();
            GroupHeader7 = new GroupHeaderBand();
            xrLabel51 = new XRLabel();
            xrLabel52 = new XRLabel();
            xrLabel53 = new XRLabel();
            GroupFooter3 = new GroupFooterBand();
            xrLabel56 = new XRLabel();
            DetailReport5 = new DetailReportBand();
            Detail7 = new DetailBand();
            xrLabel70 = new XRLabel();
            xrLabel71 = new XRLabel();
            xrLabel72 = new XRLabel();
            xrLabel73 = new XRLabel();
            GroupHeader8 = new GroupHeaderBand();
            xrLabel66 = new XRLabel();
            xrLabel67 = new XRLabel();
            xrLabel68 = new XRLabel();
            xrLabel69 = new XRLabel();
            xrLabel65 = new XRLabel();
            GroupFooter5 = new GroupFooterBand();
            xrLabel76 = new XRLabel();
            xrLabel74 = new XRLabel();
            bindingSource1 = new System.Windows.Forms.BindingSource(components);
            ((ISupportInitialize)bindingSource1).BeginInit();
            ((ISupportInitialize)this).BeginInit();
            // 
            // Detail
            // 
            Detail.Dpi = 254f;
            Detail.HeightF = 0f;
            Detail.Name = "Detail";
            Detail.Padding = new PaddingInfo(0, 0, 0, 0, 254f);
            Detail.TextAlignment = TextAlignment.TopLeft;
            // 
            // TopMargin
            // 
            TopMargin.Dpi = 254f;
            TopMargin.HeightF = 0f;
            TopMargin.Name = "TopMargin";
            TopMargin.Padding = new PaddingInfo(0, 0, 0, 0, 254f);
            TopMargin.TextAlignment = TextAlignment.TopLeft;
            // 
            // BottomMargin
            // 
            BottomMargin.Dpi = 254f;
            BottomMargin.HeightF = 0f;
            BottomMargin.Name = "BottomMargin";
            BottomMargin.Padding = new PaddingInfo(0, 0, 0, 0, 254f);
            BottomMargin.TextAlignment = TextAlignment.TopLeft;
            // 
            // DetailReport2
            // 
            DetailReport2.Bands.AddRange(new Band[] { Detail3, DetailReportItensMovimentacoes, GroupFooter2, GroupHeader5, defeitosObjeto });
            DetailReport2.DataMember = "Movimentacoes";
            DetailReport2.DataSource = bindingSource1;
            DetailReport2.Dpi = 254f;
            DetailReport2.Level = 0;
            DetailReport2.Name = "DetailReport2";
            DetailReport2.ReportPrintOptions.PrintOnEmptyDataSource = false;
            // 
            // Detail3
            // 
            Detail3.Controls.AddRange(new XRControl[] { placaSerialObjeto, xrLabel63, xrLabel60, xrLabel25, xrLabel23, xrLabel21, xrLabel14, xrLabel12, xrLabel11, xrLabel9, xrLabel8 });
            Detail3.Dpi = 254f;
            Detail3.HeightF = 112.6105f;
            Detail3.Name = "Detail3";
            // 
            // placaSerialObjeto
            // 
            placaSerialObjeto.Borders = BorderSide.None;
            placaSerialObjeto.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Movimentacoes.PlacaSerialObjeto") });
            placaSerialObjeto.Dpi = 254f;
            placaSerialObjeto.Font = new Font("Segoe UI", 10f);
            placaSerialObjeto.LocationFloat = new PointFloat(0f, 58.41964f);
            placaSerialObjeto.Name = "placaSerialObjeto";
            placaSerialObjeto.Padding = new PaddingInfo(15, 5, 0, 0, 254f);
            placaSerialObjeto.SizeF = new SizeF(2770f, 54.19077f);
            placaSerialObjeto.StylePriority.UseBorders = false;
            placaSerialObjeto.StylePriority.UseFont = false;
            placaSerialObjeto.StylePriority.UsePadding = false;
            placaSerialObjeto.StylePriority.UseTextAlignment = false;
            placaSerialObjeto.TextAlignment = TextAlignment.MiddleLeft;
            // 
            // xrLabel63
            // 
            xrLabel63.Borders = BorderSide.Top;
            xrLabel63.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Movimentacoes.TotalProdutos", "{0:R$ #,0.00}") });
            xrLabel63.Dpi = 254f;
            xrLabel63.Font = new Font("Segoe UI Semibold", 10f);
            xrLabel63.LocationFloat = new PointFloat(2103.619f, 0f);
            xrLabel63.Name = "xrLabel63";
            xrLabel63.Padding = new PaddingInfo(5, 5, 0, 0, 254f);
            xrLabel63.SizeF = new SizeF(208.386f, 58.42f);
            xrLabel63.StylePriority.UseBorders = false;
            xrLabel63.StylePriority.UseFont = false;
            xrLabel63.StylePriority.UseTextAlignment = false;
            xrLabel63.TextAlignment = TextAlignment.MiddleRight;
            // 
            // xrLabel60
            // 
            xrLabel60.Borders = BorderSide.Top;
            xrLabel60.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Movimentacoes.DataPrevisao", "{0:dd/MM/yyyy}") });
            xrLabel60.Dpi = 254f;
            xrLabel60.Font = new Font("Segoe UI Semibold", 10f);
            xrLabel60.LocationFloat = new PointFloat(524.7277f, 0f);
            xrLabel60.Name = "xrLabel60";
            xrLabel60.Padding = new PaddingInfo(5, 5, 0, 0, 254f);
            xrLabel60.SizeF = new SizeF(235.748f, 58.42f);
            xrLabel60.StylePriority.UseBorders = false;
            xrLabel60.StylePriority.UseFont = false;
            xrLabel60.StylePriority.UseTextAlignment = false;
            xrLabel60.TextAlignment = TextAlignment.MiddleCenter;
            // 
            // xrLabel25
            // 
            xrLabel25.Borders = BorderSide.Top;
            xrLabel25.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Movimentacoes.Vendedor") });
            xrLabel25.Dpi = 254f;
            xrLabel25.Font = new Font("Segoe UI Semibold", 10f);
            xrLabel25.LocationFloat = new PointFloat(1590.326f, 0f);
            xrLabel25.Name = "xrLabel25";
            xrLabel25.Padding = new PaddingInfo(5, 5, 0, 0, 254f);
            xrLabel25.SizeF = new SizeF(275.1666f, 58.42f);
            xrLabel25.StylePriority.UseBorders = false;
            xrLabel25.StylePriority.UseFont = false;
            xrLabel25.StylePriority.UseTextAlignment = false;
            xrLabel25.TextAlignment = TextAlignment.MiddleLeft;
            // 
            // xrLabel23
            // 
            xrLabel23.Borders = BorderSide.Top;
            xrLabel23.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Movimentacoes.Atendimento") });
            xrLabel23.Dpi = 254f;
            xrLabel23.Font = new Font("Segoe UI Semibold", 10f);
            xrLabel23.LocationFloat = new PointFloat(1865.493f, 0f);
            xrLabel23.Name = "xrLabel23";
            xrLabel23.Padding = new PaddingInfo(5, 5, 0, 0, 254f);
            xrLabel23.SizeF = new SizeF(238.1256f, 58.42f);
            xrLabel23.StylePriority.UseBorders = false;
            xrLabel23.StylePriority.UseFont = false;
            xrLabel23.StylePriority.UseTextAlignment = false;
            xrLabel23.Text = "xrLabel23";
            xrLabel23.TextAlignment = TextAlignment.MiddleLeft;
            // 
            // xrLabel21
            // 
            xrLabel21.Borders = BorderSide.Top;
            xrLabel21.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Movimentacoes.Status") });
            xrLabel21.Dpi = 254f;
            xrLabel21.Font = new Font("Segoe UI Semibold", 10f);
            xrLabel21.LocationFloat = new PointFloat(1226.977f, 0f);
            xrLabel21.Name = "xrLabel21";
            xrLabel21.Padding = new PaddingInfo(5, 5, 0, 0, 254f);
            xrLabel21.SizeF = new SizeF(363.3492f, 58.42f);
            xrLabel21.StylePriority.UseBorders = false;
            xrLabel21.StylePriority.UseFont = false;
            xrLabel21.StylePriority.UseTextAlignment = false;
            xrLabel21.TextAlignment = TextAlignment.MiddleLeft;
            // 
            // xrLabel14
            // 
            xrLabel14.Borders = BorderSide.Top;
            xrLabel14.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Movimentacoes.Total", "{0:R$ #,0.00}") });
            xrLabel14.Dpi = 254f;
            xrLabel14.Font = new Font("Segoe UI Semibold", 10f);
            xrLabel14.LocationFloat = new PointFloat(2518.38f, 0f);
            xrLabel14.Name = "xrLabel14";
            xrLabel14.Padding = new PaddingInfo(5, 13, 0, 0, 254f);
            xrLabel14.SizeF = new SizeF(251.6199f, 58.42f);
            xrLabel14.StylePriority.UseBorders = false;
            xrLabel14.StylePriority.UseFont = false;
            xrLabel14.StylePriority.UsePadding = false;
            xrLabel14.StylePriority.UseTextAlignment = false;
            xrLabel14.TextAlignment = TextAlignment.MiddleRight;
            // 
            // xrLabel12
            // 
            xrLabel12.Borders = BorderSide.Top;
            xrLabel12.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Movimentacoes.TotalServicos", "{0:R$ #,0.00}") });
            xrLabel12.Dpi = 254f;
            xrLabel12.Font = new Font("Segoe UI Semibold", 10f);
            xrLabel12.LocationFloat = new PointFloat(2312.005f, 0f);
            xrLabel12.Name = "xrLabel12";
            xrLabel12.Padding = new PaddingInfo(5, 5, 0, 0, 254f);
            xrLabel12.SizeF = new SizeF(206.375f, 58.42f);
            xrLabel12.StylePriority.UseBorders = false;
            xrLabel12.StylePriority.UseFont = false;
            xrLabel12.StylePriority.UseTextAlignment = false;
            xrLabel12.TextAlignment = TextAlignment.MiddleRight;
            // 
            // xrLabel11
            // 
            xrLabel11.Borders = BorderSide.Top;
            xrLabel11.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Movimentacoes.Cliente") });
            xrLabel11.Dpi = 254f;
            xrLabel11.Font = new Font("Segoe UI Semibold", 10f);
            xrLabel11.LocationFloat = new PointFloat(760.4758f, 0f);
            xrLabel11.Name = "xrLabel11";
            xrLabel11.Padding = new PaddingInfo(5, 5, 0, 0, 254f);
            xrLabel11.SizeF = new SizeF(466.5014f, 58.42f);
            xrLabel11.StylePriority.UseBorders = false;
            xrLabel11.StylePriority.UseFont = false;
            xrLabel11.StylePriority.UseTextAlignment = false;
            xrLabel11.TextAlignment = TextAlignment.MiddleLeft;
            // 
            // xrLabel9
            // 
            xrLabel9.Borders = BorderSide.Top;
            xrLabel9.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Movimentacoes.Data") });
            xrLabel9.Dpi = 254f;
            xrLabel9.Font = new Font("Segoe UI Semibold", 10f);
            xrLabel9.LocationFloat = new PointFloat(183.1462f, 0f);
            xrLabel9.Name = "xrLabel9";
            xrLabel9.Padding = new PaddingInfo(5, 5, 0, 0, 254f);
            xrLabel9.SizeF = new SizeF(341.5814f, 58.42f);
            xrLabel9.StylePriority.UseBorders = false;
            xrLabel9.StylePriority.UseFont = false;
            xrLabel9.StylePriority.UseTextAlignment = false;
            xrLabel9.TextAlignment = TextAlignment.MiddleCenter;
            // 
            // xrLabel8
            // 
            xrLabel8.Borders = BorderSide.Top;
            xrLabel8.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Movimentacoes.Numero") });
            xrLabel8.Dpi = 254f;
            xrLabel8.Font = new Font("Segoe UI Semibold", 10f);
            xrLabel8.LocationFloat = new PointFloat(2.645833f, 0f);
            xrLabel8.Name = "xrLabel8";
            xrLabel8.Padding = new PaddingInfo(13, 5, 0, 0, 254f);
            xrLabel8.SizeF = new SizeF(180.5004f, 58.42f);
            xrLabel8.StylePriority.UseBorders = false;
            xrLabel8.StylePriority.UseFont = false;
            xrLabel8.StylePriority.UsePadding = false;
            xrLabel8.StylePriority.UseTextAlignment = false;
            xrLabel8.TextAlignment = TextAlignment.MiddleLeft;
            // 
            // DetailReportItensMovimentacoes
            // 
            DetailReportItensMovimentacoes.Bands.AddRange(new Band[] { Detail4, GroupHeader3 });
            DetailReportItensMovimentacoes.DataMember = "Movimentacoes.Itens";
            DetailReportItensMovimentacoes.DataSource = bindingSource1;
            DetailReportItensMovimentacoes.Dpi = 254f;
            DetailReportItensMovimentacoes.Expanded = false;
            DetailReportItensMovimentacoes.Level = 1;
            DetailReportItensMovimentacoes.Name = "DetailReportItensMovimentacoes";
            DetailReportItensMovimentacoes.BeforePrint += new PrintEventHandler(DetailReportItensMovimentacoes_BeforePrint);
            // 
            // Detail4
            // 
            Detail4.Controls.AddRange(new XRControl[] { xrLabel27, xrLabel41, xrLabel42, xrLabel43, xrLabel44, xrLabel46 });
            Detail4.Dpi = 254f;
            Detail4.HeightF = 51f;
            Detail4.Name = "Detail4";
            // 
            // xrLabel27
            // 
            xrLabel27.BorderColor = Color.Gainsboro;
            xrLabel27.Borders = BorderSide.Bottom;
            xrLabel27.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Movimentacoes.Itens.Vendedor") });
            xrLabel27.Dpi = 254f;
            xrLabel27.LocationFloat = new PointFloat(1558.578f, 0f);
            xrLabel27.Name = "xrLabel27";
            xrLabel27.Padding = new PaddingInfo(5, 5, 0, 0, 254f);
            xrLabel27.SizeF = new SizeF(545.0414f, 50.8f);
            xrLabel27.StylePriority.UseBorderColor = false;
            xrLabel27.StylePriority.UseBorders = false;
            xrLabel27.StylePriority.UseTextAlignment = false;
            xrLabel27.TextAlignment = TextAlignment.TopLeft;
            // 
            // xrLabel41
            // 
            xrLabel41.BorderColor = Color.Gainsboro;
            xrLabel41.Borders = BorderSide.Bottom;
            xrLabel41.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Movimentacoes.Itens.CodigoInterno") });
            xrLabel41.Dpi = 254f;
            xrLabel41.LocationFloat = new PointFloat(59.79583f, 0f);
            xrLabel41.Name = "xrLabel41";
            xrLabel41.Padding = new PaddingInfo(5, 5, 0, 0, 254f);
            xrLabel41.SizeF = new SizeF(275.1674f, 50.8f);
            xrLabel41.StylePriority.UseBorderColor = false;
            xrLabel41.StylePriority.UseBorders = false;
            // 
            // xrLabel42
            // 
            xrLabel42.BorderColor = Color.Gainsboro;
            xrLabel42.Borders = BorderSide.Bottom;
            xrLabel42.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Movimentacoes.Itens.Descricao") });
            xrLabel42.Dpi = 254f;
            xrLabel42.LocationFloat = new PointFloat(334.9632f, 0f);
            xrLabel42.Name = "xrLabel42";
            xrLabel42.Padding = new PaddingInfo(5, 5, 0, 0, 254f);
            xrLabel42.SizeF = new SizeF(1223.614f, 50.8f);
            xrLabel42.StylePriority.UseBorderColor = false;
            xrLabel42.StylePriority.UseBorders = false;
            // 
            // xrLabel43
            // 
            xrLabel43.BorderColor = Color.Gainsboro;
            xrLabel43.Borders = BorderSide.Bottom;
            xrLabel43.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Movimentacoes.Itens.Quantidade", "{0: #,0.000}") });
            xrLabel43.Dpi = 254f;
            xrLabel43.LocationFloat = new PointFloat(2103.619f, 0f);
            xrLabel43.Name = "xrLabel43";
            xrLabel43.Padding = new PaddingInfo(5, 5, 0, 0, 254f);
            xrLabel43.SizeF = new SizeF(211.6667f, 50.8f);
            xrLabel43.StylePriority.UseBorderColor = false;
            xrLabel43.StylePriority.UseBorders = false;
            xrLabel43.StylePriority.UseTextAlignment = false;
            xrLabel43.TextAlignment = TextAlignment.TopCenter;
            // 
            // xrLabel44
            // 
            xrLabel44.BorderColor = Color.Gainsboro;
            xrLabel44.Borders = BorderSide.Bottom;
            xrLabel44.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Movimentacoes.Itens.Preco", "{0:R$ #,0.00}") });
            xrLabel44.Dpi = 254f;
            xrLabel44.LocationFloat = new PointFloat(2315.286f, 0f);
            xrLabel44.Name = "xrLabel44";
            xrLabel44.Padding = new PaddingInfo(5, 5, 0, 0, 254f);
            xrLabel44.SizeF = new SizeF(206.375f, 50.8f);
            xrLabel44.StylePriority.UseBorderColor = false;
            xrLabel44.StylePriority.UseBorders = false;
            xrLabel44.StylePriority.UseTextAlignment = false;
            xrLabel44.TextAlignment = TextAlignment.TopRight;
            // 
            // xrLabel46
            // 
            xrLabel46.BorderColor = Color.Gainsboro;
            xrLabel46.Borders = BorderSide.Bottom;
            xrLabel46.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Movimentacoes.Itens.Total", "{0:R$ #,0.00}") });
            xrLabel46.Dpi = 254f;
            xrLabel46.LocationFloat = new PointFloat(2521.661f, 0f);
            xrLabel46.Name = "xrLabel46";
            xrLabel46.Padding = new PaddingInfo(5, 5, 0, 0, 254f);
            xrLabel46.SizeF = new SizeF(248.339f, 50.8f);
            xrLabel46.StylePriority.UseBorderColor = false;
            xrLabel46.StylePriority.UseBorders = false;
            xrLabel46.StylePriority.UseTextAlignment = false;
            xrLabel46.TextAlignment = TextAlignment.TopRight;
            // 
            // GroupHeader3
            // 
            GroupHeader3.Controls.AddRange(new XRControl[] { xrLabel26, xrLabel32, xrLabel36, xrLabel37, xrLabel38, xrLabel40 });
            GroupHeader3.Dpi = 254f;
            GroupHeader3.Font = new Font("Segoe UI Semibold", 10f);
            GroupHeader3.HeightF = 53f;
            GroupHeader3.Name = "GroupHeader3";
            GroupHeader3.StylePriority.UseFont = false;
            // 
            // xrLabel26
            // 
            xrLabel26.BorderColor = Color.LightGray;
            xrLabel26.Borders = BorderSide.Bottom;
            xrLabel26.Dpi = 254f;
            xrLabel26.LocationFloat = new PointFloat(1558.577f, 0f);
            xrLabel26.Name = "xrLabel26";
            xrLabel26.Padding = new PaddingInfo(5, 5, 0, 0, 254f);
            xrLabel26.SizeF = new SizeF(545.0415f, 53f);
            xrLabel26.StylePriority.UseBorderColor = false;
            xrLabel26.StylePriority.UseBorders = false;
            xrLabel26.StylePriority.UseTextAlignment = false;
            xrLabel26.Text = "Vendedor";
            xrLabel26.TextAlignment = TextAlignment.TopLeft;
            // 
            // xrLabel32
            // 
            xrLabel32.BorderColor = Color.LightGray;
            xrLabel32.Borders = BorderSide.Bottom;
            xrLabel32.Dpi = 254f;
            xrLabel32.LocationFloat = new PointFloat(59.79583f, 0f);
            xrLabel32.Name = "xrLabel32";
            xrLabel32.Padding = new PaddingInfo(5, 5, 0, 0, 254f);
            xrLabel32.SizeF = new SizeF(275.1674f, 53f);
            xrLabel32.StylePriority.UseBorderColor = false;
            xrLabel32.StylePriority.UseBorders = false;
            xrLabel32.Text = "Código";
            // 
            // xrLabel36
            // 
            xrLabel36.BorderColor = Color.LightGray;
            xrLabel36.Borders = BorderSide.Bottom;
            xrLabel36.Dpi = 254f;
            xrLabel36.LocationFloat = new PointFloat(334.9632f, 0f);
            xrLabel36.Name = "xrLabel36";
            xrLabel36.Padding = new PaddingInfo(5, 5, 0, 0, 254f);
            xrLabel36.SizeF = new SizeF(1223.614f, 53f);
            xrLabel36.StylePriority.UseBorderColor = false;
            xrLabel36.StylePriority.UseBorders = false;
            xrLabel36.StylePriority.UseTextAlignment = false;
            xrLabel36.Text = "Descrição";
            xrLabel36.TextAlignment = TextAlignment.TopLeft;
            // 
            // xrLabel37
            // 
            xrLabel37.BorderColor = Color.LightGray;
            xrLabel37.Borders = BorderSide.Bottom;
            xrLabel37.Dpi = 254f;
            xrLabel37.LocationFloat = new PointFloat(2103.619f, 0f);
            xrLabel37.Name = "xrLabel37";
            xrLabel37.Padding = new PaddingInfo(5, 5, 0, 0, 254f);
            xrLabel37.SizeF = new SizeF(211.6667f, 53f);
            xrLabel37.StylePriority.UseBorderColor = false;
            xrLabel37.StylePriority.UseBorders = false;
            xrLabel37.StylePriority.UseTextAlignment = false;
            xrLabel37.Text = "Qtde";
            xrLabel37.TextAlignment = TextAlignment.TopCenter;
            // 
            // xrLabel38
            // 
            xrLabel38.BorderColor = Color.LightGray;
            xrLabel38.Borders = BorderSide.Bottom;
            xrLabel38.Dpi = 254f;
            xrLabel38.LocationFloat = new PointFloat(2315.286f, 0f);
            xrLabel38.Name = "xrLabel38";
            xrLabel38.Padding = new PaddingInfo(5, 5, 0, 0, 254f);
            xrLabel38.SizeF = new SizeF(206.375f, 53f);
            xrLabel38.StylePriority.UseBorderColor = false;
            xrLabel38.StylePriority.UseBorders = false;
            xrLabel38.StylePriority.UseTextAlignment = false;
            xrLabel38.Text = "Preço";
            xrLabel38.TextAlignment = TextAlignment.TopRight;
            // 
            // xrLabel40
            // 
            xrLabel40.BorderColor = Color.LightGray;
            xrLabel40.Borders = BorderSide.Bottom;
            xrLabel40.Dpi = 254f;
            xrLabel40.LocationFloat = new PointFloat(2521.661f, 0f);
            xrLabel40.Name = "xrLabel40";
            xrLabel40.Padding = new PaddingInfo(5, 5, 0, 0, 254f);
            xrLabel40.SizeF = new SizeF(248.339f, 53f);
            xrLabel40.StylePriority.UseBorderColor = false;
            xrLabel40.StylePriority.UseBorders = false;
            xrLabel40.StylePriority.UseTextAlignment = false;
            xrLabel40.Text = "Total";
            xrLabel40.TextAlignment = TextAlignment.TopRight;
            // 
            // GroupFooter2
            // 
            GroupFooter2.Controls.AddRange(new XRControl[] { xrLabel64, xrLabel3, xrLabel31, xrLabel29 });
            GroupFooter2.Dpi = 254f;
            GroupFooter2.Expanded = false;
            GroupFooter2.HeightF = 109.22f;
            GroupFooter2.Name = "GroupFooter2";
            // 
            // xrLabel64
            // 
            xrLabel64.Borders = BorderSide.Top;
            xrLabel64.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Movimentacoes.TotalProdutos") });
            xrLabel64.Dpi = 254f;
            xrLabel64.Font = new Font("Segoe UI Semibold", 10f, FontStyle.Bold);
            xrLabel64.LocationFloat = new PointFloat(2103.619f, 50.58f);
            xrLabel64.Name = "xrLabel64";
            xrLabel64.Padding = new PaddingInfo(5, 5, 0, 0, 254f);
            xrLabel64.SizeF = new SizeF(208.386f, 58.42f);
            xrLabel64.StylePriority.UseBorders = false;
            xrLabel64.StylePriority.UseFont = false;
            xrLabel64.StylePriority.UseTextAlignment = false;
            xrSummary1.FormatString = "{0:R$ #,0.00}";
            xrSummary1.Running = SummaryRunning.Report;
            xrLabel64.Summary = xrSummary1;
            xrLabel64.TextAlignment = TextAlignment.TopRight;
            // 
            // xrLabel3
            // 
            xrLabel3.BackColor = Color.Transparent;
            xrLabel3.Borders = BorderSide.Top;
            xrLabel3.Dpi = 254f;
            xrLabel3.Font = new Font("Segoe UI Semibold", 10f, FontStyle.Bold);
            xrLabel3.LocationFloat = new PointFloat(1955.241f, 50.58f);
            xrLabel3.Name = "xrLabel3";
            xrLabel3.Padding = new PaddingInfo(5, 13, 0, 0, 254f);
            xrLabel3.SizeF = new SizeF(148.3773f, 58.42003f);
            xrLabel3.StylePriority.UseBackColor = false;
            xrLabel3.StylePriority.UseBorders = false;
            xrLabel3.StylePriority.UseFont = false;
            xrLabel3.StylePriority.UsePadding = false;
            xrLabel3.StylePriority.UseTextAlignment = false;
            xrLabel3.Text = "Totais:";
            xrLabel3.TextAlignment = TextAlignment.TopLeft;
            // 
            // xrLabel31
            // 
            xrLabel31.Borders = BorderSide.Top;
            xrLabel31.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Movimentacoes.TotalServicos") });
            xrLabel31.Dpi = 254f;
            xrLabel31.Font = new Font("Segoe UI Semibold", 10f, FontStyle.Bold);
            xrLabel31.LocationFloat = new PointFloat(2312.005f, 50.58f);
            xrLabel31.Name = "xrLabel31";
            xrLabel31.Padding = new PaddingInfo(5, 5, 0, 0, 254f);
            xrLabel31.SizeF = new SizeF(206.375f, 58.42f);
            xrLabel31.StylePriority.UseBorders = false;
            xrLabel31.StylePriority.UseFont = false;
            xrLabel31.StylePriority.UseTextAlignment = false;
            xrSummary2.FormatString = "{0:R$ #,0.00}";
            xrSummary2.Running = SummaryRunning.Report;
            xrLabel31.Summary = xrSummary2;
            xrLabel31.TextAlignment = TextAlignment.TopRight;
            // 
            // xrLabel29
            // 
            xrLabel29.Borders = BorderSide.Top;
            xrLabel29.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Movimentacoes.Total") });
            xrLabel29.Dpi = 254f;
            xrLabel29.Font = new Font("Segoe UI Semibold", 10f, FontStyle.Bold);
            xrLabel29.LocationFloat = new PointFloat(2518.38f, 50.58f);
            xrLabel29.Name = "xrLabel29";
            xrLabel29.Padding = new PaddingInfo(5, 5, 0, 0, 254f);
            xrLabel29.SizeF = new SizeF(251.6199f, 58.41999f);
            xrLabel29.StylePriority.UseBorders = false;
            xrLabel29.StylePriority.UseFont = false;
            xrLabel29.StylePriority.UseTextAlignment = false;
            xrSummary3.FormatString = "{0:R$ #,0.00}";
            xrSummary3.Running = SummaryRunning.Report;
            xrLabel29.Summary = xrSummary3;
            xrLabel29.TextAlignment = TextAlignment.TopRight;
            // 
            // GroupHeader5
            // 
            GroupHeader5.Controls.AddRange(new XRControl[] { xrLabel62, xrLabel59, xrLabel24, xrLabel22, xrLabel19, xrLabel1, xrLabel2, xrLabel4, xrLabel6, xrLabel7 });
            GroupHeader5.Dpi = 254f;
            GroupHeader5.HeightF = 53f;
            GroupHeader5.Name = "GroupHeader5";
            // 
            // xrLabel62
            // 
            xrLabel62.BackColor = Color.LightGray;
            xrLabel62.Borders = BorderSide.Top;
            xrLabel62.Dpi = 254f;
            xrLabel62.Font = new Font("Segoe UI", 11f);
            xrLabel62.LocationFloat = new PointFloat(2103.619f, 0f);
            xrLabel62.Name = "xrLabel62";
            xrLabel62.Padding = new PaddingInfo(5, 5, 0, 0, 254f);
            xrLabel62.SizeF = new SizeF(208.386f, 53f);
            xrLabel62.StylePriority.UseBackColor = false;
            xrLabel62.StylePriority.UseBorders = false;
            xrLabel62.StylePriority.UseFont = false;
            xrLabel62.StylePriority.UseTextAlignment = false;
            xrLabel62.Text = "Produtos";
            xrLabel62.TextAlignment = TextAlignment.TopRight;
            // 
            // xrLabel59
            // 
            xrLabel59.BackColor = Color.LightGray;
            xrLabel59.Borders = BorderSide.Top;
            xrLabel59.Dpi = 254f;
            xrLabel59.Font = new Font("Segoe UI", 11f);
            xrLabel59.LocationFloat = new PointFloat(524.7277f, 0f);
            xrLabel59.Name = "xrLabel59";
            xrLabel59.Padding = new PaddingInfo(5, 5, 0, 0, 254f);
            xrLabel59.SizeF = new SizeF(235.748f, 53f);
            xrLabel59.StylePriority.UseBackColor = false;
            xrLabel59.StylePriority.UseBorders = false;
            xrLabel59.StylePriority.UseFont = false;
            xrLabel59.StylePriority.UseTextAlignment = false;
            xrLabel59.Text = "Previsão";
            xrLabel59.TextAlignment = TextAlignment.TopCenter;
            // 
            // xrLabel24
            // 
            xrLabel24.BackColor = Color.LightGray;
            xrLabel24.Borders = BorderSide.Top;
            xrLabel24.Dpi = 254f;
            xrLabel24.Font = new Font("Segoe UI", 11f);
            xrLabel24.LocationFloat = new PointFloat(1590.326f, 0f);
            xrLabel24.Name = "xrLabel24";
            xrLabel24.Padding = new PaddingInfo(5, 5, 0, 0, 254f);
            xrLabel24.SizeF = new SizeF(275.1666f, 53f);
            xrLabel24.StylePriority.UseBackColor = false;
            xrLabel24.StylePriority.UseBorders = false;
            xrLabel24.StylePriority.UseFont = false;
            xrLabel24.StylePriority.UseTextAlignment = false;
            xrLabel24.Text = "Vendedor";
            xrLabel24.TextAlignment = TextAlignment.TopLeft;
            // 
            // xrLabel22
            // 
            xrLabel22.BackColor = Color.LightGray;
            xrLabel22.Borders = BorderSide.Top;
            xrLabel22.Dpi = 254f;
            xrLabel22.Font = new Font("Segoe UI", 11f);
            xrLabel22.LocationFloat = new PointFloat(1865.493f, 0f);
            xrLabel22.Name = "xrLabel22";
            xrLabel22.Padding = new PaddingInfo(5, 5, 0, 0, 254f);
            xrLabel22.SizeF = new SizeF(238.1255f, 53f);
            xrLabel22.StylePriority.UseBackColor = false;
            xrLabel22.StylePriority.UseBorders = false;
            xrLabel22.StylePriority.UseFont = false;
            xrLabel22.StylePriority.UseTextAlignment = false;
            xrLabel22.Text = "Atendimento";
            xrLabel22.TextAlignment = TextAlignment.TopLeft;
            // 
            // xrLabel19
            // 
            xrLabel19.BackColor = Color.LightGray;
            xrLabel19.Borders = BorderSide.Top;
            xrLabel19.Dpi = 254f;
            xrLabel19.Font = new Font("Segoe UI", 11f);
            xrLabel19.LocationFloat = new PointFloat(1226.977f, 0f);
            xrLabel19.Name = "xrLabel19";
            xrLabel19.Padding = new PaddingInfo(5, 5, 0, 0, 254f);
            xrLabel19.SizeF = new SizeF(363.3492f, 53f);
            xrLabel19.StylePriority.UseBackColor = false;
            xrLabel19.StylePriority.UseBorders = false;
            xrLabel19.StylePriority.UseFont = false;
            xrLabel19.StylePriority.UseTextAlignment = false;
            xrLabel19.Text = "Status";
            xrLabel19.TextAlignment = TextAlignment.TopLeft;
            // 
            // xrLabel1
            // 
            xrLabel1.BackColor = Color.LightGray;
            xrLabel1.Borders = BorderSide.Top;
            xrLabel1.Dpi = 254f;
            xrLabel1.Font = new Font("Segoe UI", 11f);
            xrLabel1.LocationFloat = new PointFloat(0f, 0f);
            xrLabel1.Name = "xrLabel1";
            xrLabel1.Padding = new PaddingInfo(13, 5, 0, 0, 254f);
            xrLabel1.SizeF = new SizeF(183.1463f, 53f);
            xrLabel1.StylePriority.UseBackColor = false;
            xrLabel1.StylePriority.UseBorders = false;
            xrLabel1.StylePriority.UseFont = false;
            xrLabel1.StylePriority.UsePadding = false;
            xrLabel1.Text = "Número";
            // 
            // xrLabel2
            // 
            xrLabel2.BackColor = Color.LightGray;
            xrLabel2.Borders = BorderSide.Top;
            xrLabel2.Dpi = 254f;
            xrLabel2.Font = new Font("Segoe UI", 11f);
            xrLabel2.LocationFloat = new PointFloat(183.1463f, 0f);
            xrLabel2.Name = "xrLabel2";
            xrLabel2.Padding = new PaddingInfo(5, 5, 0, 0, 254f);
            xrLabel2.SizeF = new SizeF(341.5814f, 53f);
            xrLabel2.StylePriority.UseBackColor = false;
            xrLabel2.StylePriority.UseBorders = false;
            xrLabel2.StylePriority.UseFont = false;
            xrLabel2.StylePriority.UseTextAlignment = false;
            xrLabel2.Text = "Data/Hora";
            xrLabel2.TextAlignment = TextAlignment.TopCenter;
            // 
            // xrLabel4
            // 
            xrLabel4.BackColor = Color.LightGray;
            xrLabel4.Borders = BorderSide.Top;
            xrLabel4.Dpi = 254f;
            xrLabel4.Font = new Font("Segoe UI", 11f);
            xrLabel4.LocationFloat = new PointFloat(760.4756f, 0f);
            xrLabel4.Name = "xrLabel4";
            xrLabel4.Padding = new PaddingInfo(5, 5, 0, 0, 254f);
            xrLabel4.SizeF = new SizeF(466.5015f, 53f);
            xrLabel4.StylePriority.UseBackColor = false;
            xrLabel4.StylePriority.UseBorders = false;
            xrLabel4.StylePriority.UseFont = false;
            xrLabel4.Text = "Cliente";
            // 
            // xrLabel6
            // 
            xrLabel6.BackColor = Color.LightGray;
            xrLabel6.Borders = BorderSide.Top;
            xrLabel6.Dpi = 254f;
            xrLabel6.Font = new Font("Segoe UI", 11f);
            xrLabel6.LocationFloat = new PointFloat(2312.005f, 0f);
            xrLabel6.Name = "xrLabel6";
            xrLabel6.Padding = new PaddingInfo(5, 5, 0, 0, 254f);
            xrLabel6.SizeF = new SizeF(206.375f, 53f);
            xrLabel6.StylePriority.UseBackColor = false;
            xrLabel6.StylePriority.UseBorders = false;
            xrLabel6.StylePriority.UseFont = false;
            xrLabel6.StylePriority.UseTextAlignment = false;
            xrLabel6.Text = "Serviços";
            xrLabel6.TextAlignment = TextAlignment.TopRight;
            // 
            // xrLabel7
            // 
            xrLabel7.BackColor = Color.LightGray;
            xrLabel7.Borders = BorderSide.Top;
            xrLabel7.Dpi = 254f;
            xrLabel7.Font = new Font("Segoe UI", 11f);
            xrLabel7.LocationFloat = new PointFloat(2518.38f, 0f);
            xrLabel7.Name = "xrLabel7";
            xrLabel7.Padding = new PaddingInfo(5, 13, 0, 0, 254f);
            xrLabel7.SizeF = new SizeF(251.6199f, 53f);
            xrLabel7.StylePriority.UseBackColor = false;
            xrLabel7.StylePriority.UseBorders = false;
            xrLabel7.StylePriority.UseFont = false;
            xrLabel7.StylePriority.UsePadding = false;
            xrLabel7.StylePriority.UseTextAlignment = false;
            xrLabel7.Text = "Total";
            xrLabel7.TextAlignment = TextAlignment.TopRight;
            // 
            // defeitosObjeto
            // 
            defeitosObjeto.Bands.AddRange(new Band[] { Detail8 });
            defeitosObjeto.DataMember = "Movimentacoes.DefeitosObjeto";
            defeitosObjeto.Dpi = 254f;
            defeitosObjeto.Level = 0;
            defeitosObjeto.Name = "defeitosObjeto";
            defeitosObjeto.BeforePrint += new PrintEventHandler(defeitosObjeto_BeforePrint);
            // 
            // Detail8
            // 
            Detail8.Controls.AddRange(new XRControl[] { defeitoObjeto });
            Detail8.Dpi = 254f;
            Detail8.HeightF = 50.8f;
            Detail8.Name = "Detail8";
            // 
            // defeitoObjeto
            // 
            defeitoObjeto.Borders = BorderSide.None;
            defeitoObjeto.CanGrow = false;
            defeitoObjeto.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Movimentacoes.DefeitosObjeto.Descricao") });
            defeitoObjeto.Dpi = 254f;
            defeitoObjeto.Font = new Font("Segoe UI", 9f, FontStyle.Italic);
            defeitoObjeto.LocationFloat = new PointFloat(1226.977f, 0f);
            defeitoObjeto.Name = "defeitoObjeto";
            defeitoObjeto.Padding = new PaddingInfo(5, 5, 0, 0, 254f);
            defeitoObjeto.SizeF = new SizeF(1540.377f, 50.8f);
            defeitoObjeto.StylePriority.UseBorders = false;
            defeitoObjeto.StylePriority.UseFont = false;
            defeitoObjeto.StylePriority.UseTextAlignment = false;
            defeitoObjeto.TextAlignment = TextAlignment.MiddleLeft;
            // 
            // GroupHeader2
            // 
            GroupHeader2.Controls.AddRange(new XRControl[] { origem, xrLabel20 });
            GroupHeader2.Dpi = 254f;
            GroupHeader2.Font = new Font("Segoe UI", 11f);
            GroupHeader2.HeightF = 89f;
            GroupHeader2.Name = "GroupHeader2";
            GroupHeader2.StylePriority.UseFont = false;
            // 
            // origem
            // 
            origem.Dpi = 254f;
            origem.LocationFloat = new PointFloat(162.6658f, 25.40002f);
            origem.Name = "origem";
            origem.Padding = new PaddingInfo(5, 5, 0, 0, 254f);
            origem.SizeF = new SizeF(812.2709f, 63.49999f);
            origem.StylePriority.UseTextAlignment = false;
            origem.Text = "DAV-OS";
            origem.TextAlignment = TextAlignment.MiddleLeft;
            // 
            // xrLabel20
            // 
            xrLabel20.Dpi = 254f;
            xrLabel20.Font = new Font("Segoe UI Semibold", 11f);
            xrLabel20.LocationFloat = new PointFloat(2.645834f, 25.4f);
            xrLabel20.Name = "xrLabel20";
            xrLabel20.Padding = new PaddingInfo(5, 5, 0, 0, 254f);
            xrLabel20.SizeF = new SizeF(160.02f, 63.5f);
            xrLabel20.StylePriority.UseFont = false;
            xrLabel20.StylePriority.UseTextAlignment = false;
            xrLabel20.Text = "Origem:";
            xrLabel20.TextAlignment = TextAlignment.MiddleLeft;
            // 
            // DetailReport
            // 
            DetailReport.Bands.AddRange(new Band[] { Detail1, GroupHeader1, GroupFooter4 });
            DetailReport.DataMember = "ItensAcumulados";
            DetailReport.DataSource = bindingSource1;
            DetailReport.Dpi = 254f;
            DetailReport.Expanded = false;
            DetailReport.Level = 1;
            DetailReport.Name = "DetailReport";
            DetailReport.BeforePrint += new PrintEventHandler(DetailReport_BeforePrint);
            // 
            // Detail1
            // 
            Detail1.Controls.AddRange(new XRControl[] { xrLabel58, xrLabel13, xrLabel18, xrLabel17 });
            Detail1.Dpi = 254f;
            Detail1.HeightF = 53f;
            Detail1.Name = "Detail1";
            // 
            // xrLabel58
            // 
            xrLabel58.BorderColor = Color.LightGray;
            xrLabel58.Borders = BorderSide.Bottom;
            xrLabel58.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "ItensAcumulados.Quantidade", "{0:n3}") });
            xrLabel58.Dpi = 254f;
            xrLabel58.LocationFloat = new PointFloat(1882.894f, 0f);
            xrLabel58.Name = "xrLabel58";
            xrLabel58.Padding = new PaddingInfo(5, 5, 0, 0, 254f);
            xrLabel58.SizeF = new SizeF(234.0426f, 53f);
            xrLabel58.StylePriority.UseBorderColor = false;
            xrLabel58.StylePriority.UseBorders = false;
            xrLabel58.StylePriority.UseTextAlignment = false;
            xrLabel58.TextAlignment = TextAlignment.TopCenter;
            // 
            // xrLabel13
            // 
            xrLabel13.BorderColor = Color.LightGray;
            xrLabel13.Borders = BorderSide.Bottom;
            xrLabel13.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "ItensAcumulados.Total", "{0:n2}") });
            xrLabel13.Dpi = 254f;
            xrLabel13.LocationFloat = new PointFloat(2116.937f, 0f);
            xrLabel13.Name = "xrLabel13";
            xrLabel13.Padding = new PaddingInfo(5, 5, 0, 0, 254f);
            xrLabel13.SizeF = new SizeF(234.0413f, 53f);
            xrLabel13.StylePriority.UseBorderColor = false;
            xrLabel13.StylePriority.UseBorders = false;
            xrLabel13.StylePriority.UseTextAlignment = false;
            xrLabel13.TextAlignment = TextAlignment.TopRight;
            // 
            // xrLabel18
            // 
            xrLabel18.BorderColor = Color.LightGray;
            xrLabel18.Borders = BorderSide.Bottom;
            xrLabel18.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "ItensAcumulados.Descricao") });
            xrLabel18.Dpi = 254f;
            xrLabel18.LocationFloat = new PointFloat(673.1306f, 0f);
            xrLabel18.Name = "xrLabel18";
            xrLabel18.Padding = new PaddingInfo(5, 5, 0, 0, 254f);
            xrLabel18.SizeF = new SizeF(1209.763f, 53f);
            xrLabel18.StylePriority.UseBorderColor = false;
            xrLabel18.StylePriority.UseBorders = false;
            // 
            // xrLabel17
            // 
            xrLabel17.BorderColor = Color.LightGray;
            xrLabel17.Borders = BorderSide.Bottom;
            xrLabel17.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "ItensAcumulados.CodigoInterno") });
            xrLabel17.Dpi = 254f;
            xrLabel17.LocationFloat = new PointFloat(397.9632f, 0f);
            xrLabel17.Name = "xrLabel17";
            xrLabel17.Padding = new PaddingInfo(5, 5, 0, 0, 254f);
            xrLabel17.SizeF = new SizeF(275.1674f, 53f);
            xrLabel17.StylePriority.UseBorderColor = false;
            xrLabel17.StylePriority.UseBorders = false;
            // 
            // GroupHeader1
            // 
            GroupHeader1.Controls.AddRange(new XRControl[] { xrLabel57, xrLabel5, xrLabel10, xrLabel15, xrLabel16 });
            GroupHeader1.Dpi = 254f;
            GroupHeader1.HeightF = 163.0001f;
            GroupHeader1.Name = "GroupHeader1";
            // 
            // xrLabel57
            // 
            xrLabel57.BackColor = Color.LightGray;
            xrLabel57.Borders = BorderSide.Top;
            xrLabel57.Dpi = 254f;
            xrLabel57.Font = new Font("Segoe UI", 11f);
            xrLabel57.LocationFloat = new PointFloat(1882.894f, 110.0001f);
            xrLabel57.Name = "xrLabel57";
            xrLabel57.Padding = new PaddingInfo(5, 5, 0, 0, 254f);
            xrLabel57.SizeF = new SizeF(234.0422f, 53.00001f);
            xrLabel57.StylePriority.UseBackColor = false;
            xrLabel57.StylePriority.UseBorders = false;
            xrLabel57.StylePriority.UseFont = false;
            xrLabel57.StylePriority.UseTextAlignment = false;
            xrLabel57.Text = "Quantidade";
            xrLabel57.TextAlignment = TextAlignment.TopCenter;
            // 
            // xrLabel5
            // 
            xrLabel5.Dpi = 254f;
            xrLabel5.Font = new Font("Segoe UI Semibold", 12f);
            xrLabel5.LocationFloat = new PointFloat(2.645833f, 25.39993f);
            xrLabel5.Name = "xrLabel5";
            xrLabel5.Padding = new PaddingInfo(5, 5, 0, 0, 254f);
            xrLabel5.SizeF = new SizeF(2767.354f, 63.5f);
            xrLabel5.StylePriority.UseFont = false;
            xrLabel5.StylePriority.UseTextAlignment = false;
            xrLabel5.Text = "Agrupado por item concluído";
            xrLabel5.TextAlignment = TextAlignment.MiddleCenter;
            // 
            // xrLabel10
            // 
            xrLabel10.BackColor = Color.LightGray;
            xrLabel10.Borders = BorderSide.Top;
            xrLabel10.Dpi = 254f;
            xrLabel10.Font = new Font("Segoe UI", 11f);
            xrLabel10.LocationFloat = new PointFloat(397.9632f, 110.0001f);
            xrLabel10.Name = "xrLabel10";
            xrLabel10.Padding = new PaddingInfo(13, 5, 0, 0, 254f);
            xrLabel10.SizeF = new SizeF(275.1674f, 53.00001f);
            xrLabel10.StylePriority.UseBackColor = false;
            xrLabel10.StylePriority.UseBorders = false;
            xrLabel10.StylePriority.UseFont = false;
            xrLabel10.StylePriority.UsePadding = false;
            xrLabel10.Text = "Código";
            // 
            // xrLabel15
            // 
            xrLabel15.BackColor = Color.LightGray;
            xrLabel15.Borders = BorderSide.Top;
            xrLabel15.Dpi = 254f;
            xrLabel15.Font = new Font("Segoe UI", 11f);
            xrLabel15.LocationFloat = new PointFloat(673.1306f, 110.0001f);
            xrLabel15.Name = "xrLabel15";
            xrLabel15.Padding = new PaddingInfo(5, 5, 0, 0, 254f);
            xrLabel15.SizeF = new SizeF(1209.763f, 53.00001f);
            xrLabel15.StylePriority.UseBackColor = false;
            xrLabel15.StylePriority.UseBorders = false;
            xrLabel15.StylePriority.UseFont = false;
            xrLabel15.StylePriority.UseTextAlignment = false;
            xrLabel15.Text = "Descrição";
            xrLabel15.TextAlignment = TextAlignment.TopLeft;
            // 
            // xrLabel16
            // 
            xrLabel16.BackColor = Color.LightGray;
            xrLabel16.Borders = BorderSide.Top;
            xrLabel16.Dpi = 254f;
            xrLabel16.Font = new Font("Segoe UI", 11f);
            xrLabel16.LocationFloat = new PointFloat(2116.936f, 110.0001f);
            xrLabel16.Name = "xrLabel16";
            xrLabel16.Padding = new PaddingInfo(5, 5, 0, 0, 254f);
            xrLabel16.SizeF = new SizeF(234.0422f, 53.00001f);
            xrLabel16.StylePriority.UseBackColor = false;
            xrLabel16.StylePriority.UseBorders = false;
            xrLabel16.StylePriority.UseFont = false;
            xrLabel16.StylePriority.UseTextAlignment = false;
            xrLabel16.Text = "Total";
            xrLabel16.TextAlignment = TextAlignment.TopRight;
            // 
            // GroupFooter4
            // 
            GroupFooter4.Controls.AddRange(new XRControl[] { xrLabel75, xrLabel61 });
            GroupFooter4.Dpi = 254f;
            GroupFooter4.HeightF = 53f;
            GroupFooter4.Name = "GroupFooter4";
            // 
            // xrLabel75
            // 
            xrLabel75.BorderColor = Color.LightGray;
            xrLabel75.Borders = BorderSide.Bottom;
            xrLabel75.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "ItensAcumulados.Total") });
            xrLabel75.Dpi = 254f;
            xrLabel75.LocationFloat = new PointFloat(2116.937f, 0f);
            xrLabel75.Name = "xrLabel75";
            xrLabel75.Padding = new PaddingInfo(5, 5, 0, 0, 254f);
            xrLabel75.SizeF = new SizeF(234.0413f, 53f);
            xrLabel75.StylePriority.UseBorderColor = false;
            xrLabel75.StylePriority.UseBorders = false;
            xrLabel75.StylePriority.UseTextAlignment = false;
            xrSummary4.FormatString = "{0: #,0.00}";
            xrSummary4.Running = SummaryRunning.Report;
            xrLabel75.Summary = xrSummary4;
            xrLabel75.TextAlignment = TextAlignment.TopRight;
            // 
            // xrLabel61
            // 
            xrLabel61.BorderColor = Color.LightGray;
            xrLabel61.Borders = BorderSide.Bottom;
            xrLabel61.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "ItensAcumulados.Quantidade") });
            xrLabel61.Dpi = 254f;
            xrLabel61.LocationFloat = new PointFloat(1882.894f, 0f);
            xrLabel61.Name = "xrLabel61";
            xrLabel61.Padding = new PaddingInfo(5, 5, 0, 0, 254f);
            xrLabel61.SizeF = new SizeF(234.0425f, 53f);
            xrLabel61.StylePriority.UseBorderColor = false;
            xrLabel61.StylePriority.UseBorders = false;
            xrLabel61.StylePriority.UseTextAlignment = false;
            xrSummary5.FormatString = "{0: #,0.000}";
            xrSummary5.Running = SummaryRunning.Report;
            xrLabel61.Summary = xrSummary5;
            xrLabel61.TextAlignment = TextAlignment.TopCenter;
            // 
            // DetailReport1
            // 
            DetailReport1.Bands.AddRange(new Band[] { Detail2, GroupHeader4 });
            DetailReport1.DataMember = "ResumoPagamentos";
            DetailReport1.DataSource = bindingSource1;
            DetailReport1.Dpi = 254f;
            DetailReport1.Expanded = false;
            DetailReport1.Level = 3;
            DetailReport1.Name = "DetailReport1";
            // 
            // Detail2
            // 
            Detail2.Controls.AddRange(new XRControl[] { xrLabel34, xrLabel35 });
            Detail2.Dpi = 254f;
            Detail2.HeightF = 53f;
            Detail2.Name = "Detail2";
            // 
            // xrLabel34
            // 
            xrLabel34.BorderColor = Color.LightGray;
            xrLabel34.Borders = BorderSide.Bottom;
            xrLabel34.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "ResumoPagamentos.Total", "{0:n2}") });
            xrLabel34.Dpi = 254f;
            xrLabel34.LocationFloat = new PointFloat(1686.998f, 0f);
            xrLabel34.Name = "xrLabel34";
            xrLabel34.Padding = new PaddingInfo(5, 5, 0, 0, 254f);
            xrLabel34.SizeF = new SizeF(428.6256f, 53f);
            xrLabel34.StylePriority.UseBorderColor = false;
            xrLabel34.StylePriority.UseBorders = false;
            xrLabel34.StylePriority.UseTextAlignment = false;
            xrSummary6.FormatString = "{0:n2}";
            xrLabel34.Summary = xrSummary6;
            xrLabel34.TextAlignment = TextAlignment.MiddleRight;
            // 
            // xrLabel35
            // 
            xrLabel35.BorderColor = Color.LightGray;
            xrLabel35.Borders = BorderSide.Bottom;
            xrLabel35.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "ResumoPagamentos.Descricao") });
            xrLabel35.Dpi = 254f;
            xrLabel35.LocationFloat = new PointFloat(654.3766f, 0f);
            xrLabel35.Name = "xrLabel35";
            xrLabel35.Padding = new PaddingInfo(5, 5, 0, 0, 254f);
            xrLabel35.SizeF = new SizeF(1032.621f, 53f);
            xrLabel35.StylePriority.UseBorderColor = false;
            xrLabel35.StylePriority.UseBorders = false;
            xrLabel35.StylePriority.UseTextAlignment = false;
            xrLabel35.TextAlignment = TextAlignment.MiddleLeft;
            // 
            // GroupHeader4
            // 
            GroupHeader4.Controls.AddRange(new XRControl[] { xrLabel28, xrLabel30, xrLabel33 });
            GroupHeader4.Dpi = 254f;
            GroupHeader4.HeightF = 153.5f;
            GroupHeader4.Name = "GroupHeader4";
            // 
            // xrLabel28
            // 
            xrLabel28.Dpi = 254f;
            xrLabel28.Font = new Font("Segoe UI Semibold", 12f);
            xrLabel28.LocationFloat = new PointFloat(2.645833f, 14.41667f);
            xrLabel28.Name = "xrLabel28";
            xrLabel28.Padding = new PaddingInfo(5, 5, 0, 0, 254f);
            xrLabel28.SizeF = new SizeF(2767.354f, 63.5f);
            xrLabel28.StylePriority.UseFont = false;
            xrLabel28.StylePriority.UseTextAlignment = false;
            xrLabel28.Text = "Totalização dos pagamentos";
            xrLabel28.TextAlignment = TextAlignment.MiddleCenter;
            // 
            // xrLabel30
            // 
            xrLabel30.BackColor = Color.LightGray;
            xrLabel30.Borders = BorderSide.Top;
            xrLabel30.Dpi = 254f;
            xrLabel30.Font = new Font("Segoe UI", 11f);
            xrLabel30.LocationFloat = new PointFloat(654.3764f, 100.5f);
            xrLabel30.Name = "xrLabel30";
            xrLabel30.Padding = new PaddingInfo(5, 5, 0, 0, 254f);
            xrLabel30.SizeF = new SizeF(1032.621f, 52.99999f);
            xrLabel30.StylePriority.UseBackColor = false;
            xrLabel30.StylePriority.UseBorders = false;
            xrLabel30.StylePriority.UseFont = false;
            xrLabel30.StylePriority.UseTextAlignment = false;
            xrLabel30.Text = "Forma de pagamento";
            xrLabel30.TextAlignment = TextAlignment.TopLeft;
            // 
            // xrLabel33
            // 
            xrLabel33.BackColor = Color.LightGray;
            xrLabel33.Borders = BorderSide.Top;
            xrLabel33.Dpi = 254f;
            xrLabel33.Font = new Font("Segoe UI", 11f);
            xrLabel33.LocationFloat = new PointFloat(1686.998f, 100.5f);
            xrLabel33.Name = "xrLabel33";
            xrLabel33.Padding = new PaddingInfo(13, 5, 0, 0, 254f);
            xrLabel33.SizeF = new SizeF(428.6257f, 52.99999f);
            xrLabel33.StylePriority.UseBackColor = false;
            xrLabel33.StylePriority.UseBorders = false;
            xrLabel33.StylePriority.UseFont = false;
            xrLabel33.StylePriority.UsePadding = false;
            xrLabel33.StylePriority.UseTextAlignment = false;
            xrLabel33.Text = "Total";
            xrLabel33.TextAlignment = TextAlignment.MiddleRight;
            // 
            // DetailReport3
            // 
            DetailReport3.Bands.AddRange(new Band[] { Detail5, GroupHeader6, GroupFooter1 });
            DetailReport3.DataMember = "ResumoSituacoes";
            DetailReport3.DataSource = bindingSource1;
            DetailReport3.Dpi = 254f;
            DetailReport3.Expanded = false;
            DetailReport3.Level = 4;
            DetailReport3.Name = "DetailReport3";
            DetailReport3.BeforePrint += new PrintEventHandler(DetailReport3_BeforePrint);
            // 
            // Detail5
            // 
            Detail5.Controls.AddRange(new XRControl[] { xrLabel48, xrLabel49 });
            Detail5.Dpi = 254f;
            Detail5.HeightF = 53f;
            Detail5.Name = "Detail5";
            // 
            // xrLabel48
            // 
            xrLabel48.BorderColor = Color.LightGray;
            xrLabel48.Borders = BorderSide.Bottom;
            xrLabel48.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "ResumoSituacoes.Situacao") });
            xrLabel48.Dpi = 254f;
            xrLabel48.LocationFloat = new PointFloat(654.3765f, 0f);
            xrLabel48.Name = "xrLabel48";
            xrLabel48.Padding = new PaddingInfo(5, 5, 0, 0, 254f);
            xrLabel48.SizeF = new SizeF(1032.621f, 53f);
            xrLabel48.StylePriority.UseBorderColor = false;
            xrLabel48.StylePriority.UseBorders = false;
            xrLabel48.StylePriority.UseTextAlignment = false;
            xrLabel48.TextAlignment = TextAlignment.MiddleLeft;
            // 
            // xrLabel49
            // 
            xrLabel49.BorderColor = Color.LightGray;
            xrLabel49.Borders = BorderSide.Bottom;
            xrLabel49.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "ResumoSituacoes.Quantidade") });
            xrLabel49.Dpi = 254f;
            xrLabel49.LocationFloat = new PointFloat(1686.998f, 0f);
            xrLabel49.Name = "xrLabel49";
            xrLabel49.Padding = new PaddingInfo(5, 5, 0, 0, 254f);
            xrLabel49.SizeF = new SizeF(428.6256f, 53f);
            xrLabel49.StylePriority.UseBorderColor = false;
            xrLabel49.StylePriority.UseBorders = false;
            xrLabel49.StylePriority.UseTextAlignment = false;
            xrSummary7.FormatString = "{0:n2}";
            xrLabel49.Summary = xrSummary7;
            xrLabel49.TextAlignment = TextAlignment.MiddleRight;
            // 
            // GroupHeader6
            // 
            GroupHeader6.Controls.AddRange(new XRControl[] { xrLabel47, xrLabel39, xrLabel45 });
            GroupHeader6.Dpi = 254f;
            GroupHeader6.HeightF = 153.5f;
            GroupHeader6.Name = "GroupHeader6";
            // 
            // xrLabel47
            // 
            xrLabel47.BackColor = Color.LightGray;
            xrLabel47.Borders = BorderSide.Top;
            xrLabel47.Dpi = 254f;
            xrLabel47.Font = new Font("Segoe UI", 11f);
            xrLabel47.LocationFloat = new PointFloat(1687.311f, 100.5f);
            xrLabel47.Name = "xrLabel47";
            xrLabel47.Padding = new PaddingInfo(13, 5, 0, 0, 254f);
            xrLabel47.SizeF = new SizeF(428.6257f, 52.99999f);
            xrLabel47.StylePriority.UseBackColor = false;
            xrLabel47.StylePriority.UseBorders = false;
            xrLabel47.StylePriority.UseFont = false;
            xrLabel47.StylePriority.UsePadding = false;
            xrLabel47.StylePriority.UseTextAlignment = false;
            xrLabel47.Text = "Qtde registros";
            xrLabel47.TextAlignment = TextAlignment.MiddleRight;
            // 
            // xrLabel39
            // 
            xrLabel39.Dpi = 254f;
            xrLabel39.Font = new Font("Segoe UI Semibold", 12f);
            xrLabel39.LocationFloat = new PointFloat(2.645834f, 14.42f);
            xrLabel39.Name = "xrLabel39";
            xrLabel39.Padding = new PaddingInfo(5, 5, 0, 0, 254f);
            xrLabel39.SizeF = new SizeF(2767.354f, 63.5f);
            xrLabel39.StylePriority.UseFont = false;
            xrLabel39.StylePriority.UseTextAlignment = false;
            xrLabel39.Text = "Agrupamento por Situação";
            xrLabel39.TextAlignment = TextAlignment.MiddleCenter;
            // 
            // xrLabel45
            // 
            xrLabel45.BackColor = Color.LightGray;
            xrLabel45.Borders = BorderSide.Top;
            xrLabel45.Dpi = 254f;
            xrLabel45.Font = new Font("Segoe UI", 11f);
            xrLabel45.LocationFloat = new PointFloat(654.38f, 100.5f);
            xrLabel45.Name = "xrLabel45";
            xrLabel45.Padding = new PaddingInfo(5, 5, 0, 0, 254f);
            xrLabel45.SizeF = new SizeF(1032.621f, 52.99999f);
            xrLabel45.StylePriority.UseBackColor = false;
            xrLabel45.StylePriority.UseBorders = false;
            xrLabel45.StylePriority.UseFont = false;
            xrLabel45.StylePriority.UseTextAlignment = false;
            xrLabel45.Text = "Situação";
            xrLabel45.TextAlignment = TextAlignment.TopLeft;
            // 
            // GroupFooter1
            // 
            GroupFooter1.Controls.AddRange(new XRControl[] { xrLabel50 });
            GroupFooter1.Dpi = 254f;
            GroupFooter1.HeightF = 66.14584f;
            GroupFooter1.Name = "GroupFooter1";
            // 
            // xrLabel50
            // 
            xrLabel50.BorderColor = Color.LightGray;
            xrLabel50.Borders = BorderSide.Bottom;
            xrLabel50.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "ResumoSituacoes.Quantidade") });
            xrLabel50.Dpi = 254f;
            xrLabel50.LocationFloat = new PointFloat(1686.998f, 0f);
            xrLabel50.Name = "xrLabel50";
            xrLabel50.Padding = new PaddingInfo(5, 5, 0, 0, 254f);
            xrLabel50.SizeF = new SizeF(428.6256f, 53f);
            xrLabel50.StylePriority.UseBorderColor = false;
            xrLabel50.StylePriority.UseBorders = false;
            xrLabel50.StylePriority.UseTextAlignment = false;
            xrSummary8.Running = SummaryRunning.Report;
            xrLabel50.Summary = xrSummary8;
            xrLabel50.TextAlignment = TextAlignment.MiddleRight;
            // 
            // DetailReport4
            // 
            DetailReport4.Bands.AddRange(new Band[] { Detail6, GroupHeader7, GroupFooter3 });
            DetailReport4.DataMember = "ResumoStatus";
            DetailReport4.DataSource = bindingSource1;
            DetailReport4.Dpi = 254f;
            DetailReport4.Expanded = false;
            DetailReport4.Level = 5;
            DetailReport4.Name = "DetailReport4";
            DetailReport4.BeforePrint += new PrintEventHandler(DetailReport3_BeforePrint);
            // 
            // Detail6
            // 
            Detail6.Controls.AddRange(new XRControl[] { xrLabel54, xrLabel55 });
            Detail6.Dpi = 254f;
            Detail6.HeightF = 53f;
            Detail6.Name = "Detail6";
            // 
            // xrLabel54
            // 
            xrLabel54.BorderColor = Color.LightGray;
            xrLabel54.Borders = BorderSide.Bottom;
            xrLabel54.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "ResumoStatus.Situacao") });
            xrLabel54.Dpi = 254f;
            xrLabel54.LocationFloat = new PointFloat(654.3765f, 0f);
            xrLabel54.Name = "xrLabel54";
            xrLabel54.Padding = new PaddingInfo(5, 5, 0, 0, 254f);
            xrLabel54.SizeF = new SizeF(1032.621f, 53f);
            xrLabel54.StylePriority.UseBorderColor = false;
            xrLabel54.StylePriority.UseBorders = false;
            xrLabel54.StylePriority.UseTextAlignment = false;
            xrLabel54.TextAlignment = TextAlignment.MiddleLeft;
            // 
            // xrLabel55
            // 
            xrLabel55.BorderColor = Color.LightGray;
            xrLabel55.Borders = BorderSide.Bottom;
            xrLabel55.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "ResumoStatus.Quantidade") });
            xrLabel55.Dpi = 254f;
            xrLabel55.LocationFloat = new PointFloat(1686.998f, 0f);
            xrLabel55.Name = "xrLabel55";
            xrLabel55.Padding = new PaddingInfo(5, 5, 0, 0, 254f);
            xrLabel55.SizeF = new SizeF(428.6256f, 53f);
            xrLabel55.StylePriority.UseBorderColor = false;
            xrLabel55.StylePriority.UseBorders = false;
            xrLabel55.StylePriority.UseTextAlignment = false;
            xrSummary9.FormatString = "{0:n2}";
            xrLabel55.Summary = xrSummary9;
            xrLabel55.TextAlignment = TextAlignment.MiddleRight;
            // 
            // GroupHeader7
            // 
            GroupHeader7.Controls.AddRange(new XRControl[] { xrLabel51, xrLabel52, xrLabel53 });
            GroupHeader7.Dpi = 254f;
            GroupHeader7.HeightF = 153.5f;
            GroupHeader7.Name = "GroupHeader7";
            // 
            // xrLabel51
            // 
            xrLabel51.Dpi = 254f;
            xrLabel51.Font = new Font("Segoe UI Semibold", 12f);
            xrLabel51.LocationFloat = new PointFloat(2.645996f, 14.42f);
            xrLabel51.Name = "xrLabel51";
            xrLabel51.Padding = new PaddingInfo(5, 5, 0, 0, 254f);
            xrLabel51.SizeF = new SizeF(2767.354f, 63.5f);
            xrLabel51.StylePriority.UseFont = false;
            xrLabel51.StylePriority.UseTextAlignment = false;
            xrLabel51.Text = "Agrupamento por Status";
            xrLabel51.TextAlignment = TextAlignment.MiddleCenter;
            // 
            // xrLabel52
            // 
            xrLabel52.BackColor = Color.LightGray;
            xrLabel52.Borders = BorderSide.Top;
            xrLabel52.Dpi = 254f;
            xrLabel52.Font = new Font("Segoe UI", 11f);
            xrLabel52.LocationFloat = new PointFloat(654.3768f, 100.5f);
            xrLabel52.Name = "xrLabel52";
            xrLabel52.Padding = new PaddingInfo(5, 5, 0, 0, 254f);
            xrLabel52.SizeF = new SizeF(1032.621f, 52.99999f);
            xrLabel52.StylePriority.UseBackColor = false;
            xrLabel52.StylePriority.UseBorders = false;
            xrLabel52.StylePriority.UseFont = false;
            xrLabel52.StylePriority.UseTextAlignment = false;
            xrLabel52.Text = "Status";
            xrLabel52.TextAlignment = TextAlignment.TopLeft;
            // 
            // xrLabel53
            // 
            xrLabel53.BackColor = Color.LightGray;
            xrLabel53.Borders = BorderSide.Top;
            xrLabel53.Dpi = 254f;
            xrLabel53.Font = new Font("Segoe UI", 11f);
            xrLabel53.LocationFloat = new PointFloat(1686.998f, 100.5f);
            xrLabel53.Name = "xrLabel53";
            xrLabel53.Padding = new PaddingInfo(13, 5, 0, 0, 254f);
            xrLabel53.SizeF = new SizeF(428.6257f, 52.99999f);
            xrLabel53.StylePriority.UseBackColor = false;
            xrLabel53.StylePriority.UseBorders = false;
            xrLabel53.StylePriority.UseFont = false;
            xrLabel53.StylePriority.UsePadding = false;
            xrLabel53.StylePriority.UseTextAlignment = false;
            xrLabel53.Text = "Qtde registros";
            xrLabel53.TextAlignment = TextAlignment.MiddleRight;
            // 
            // GroupFooter3
            // 
            GroupFooter3.Controls.AddRange(new XRControl[] { xrLabel56 });
            GroupFooter3.Dpi = 254f;
            GroupFooter3.HeightF = 66.14584f;
            GroupFooter3.Name = "GroupFooter3";
            // 
            // xrLabel56
            // 
            xrLabel56.BorderColor = Color.LightGray;
            xrLabel56.Borders = BorderSide.Bottom;
            xrLabel56.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "ResumoStatus.Quantidade") });
            xrLabel56.Dpi = 254f;
            xrLabel56.LocationFloat = new PointFloat(1686.998f, 0f);
            xrLabel56.Name = "xrLabel56";
            xrLabel56.Padding = new PaddingInfo(5, 5, 0, 0, 254f);
            xrLabel56.SizeF = new SizeF(428.6256f, 53f);
            xrLabel56.StylePriority.UseBorderColor = false;
            xrLabel56.StylePriority.UseBorders = false;
            xrLabel56.StylePriority.UseTextAlignment = false;
            xrSummary10.Running = SummaryRunning.Report;
            xrLabel56.Summary = xrSummary10;
            xrLabel56.TextAlignment = TextAlignment.MiddleRight;
            // 
            // DetailReport5
            // 
            DetailReport5.Bands.AddRange(new Band[] { Detail7, GroupHeader8, GroupFooter5 });
            DetailReport5.DataMember = "ItensAcumuladosCancelados";
            DetailReport5.DataSource = bindingSource1;
            DetailReport5.Dpi = 254f;
            DetailReport5.Expanded = false;
            DetailReport5.Level = 2;
            DetailReport5.Name = "DetailReport5";
            DetailReport5.BeforePrint += new PrintEventHandler(DetailReport5_BeforePrint);
            // 
            // Detail7
            // 
            Detail7.Controls.AddRange(new XRControl[] { xrLabel70, xrLabel71, xrLabel72, xrLabel73 });
            Detail7.Dpi = 254f;
            Detail7.HeightF = 53f;
            Detail7.Name = "Detail7";
            // 
            // xrLabel70
            // 
            xrLabel70.BorderColor = Color.LightGray;
            xrLabel70.Borders = BorderSide.Bottom;
            xrLabel70.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "ItensAcumuladosCancelados.CodigoInterno") });
            xrLabel70.Dpi = 254f;
            xrLabel70.LocationFloat = new PointFloat(408.4923f, 0f);
            xrLabel70.Name = "xrLabel70";
            xrLabel70.Padding = new PaddingInfo(5, 5, 0, 0, 254f);
            xrLabel70.SizeF = new SizeF(275.1674f, 53f);
            xrLabel70.StylePriority.UseBorderColor = false;
            xrLabel70.StylePriority.UseBorders = false;
            // 
            // xrLabel71
            // 
            xrLabel71.BorderColor = Color.LightGray;
            xrLabel71.Borders = BorderSide.Bottom;
            xrLabel71.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "ItensAcumuladosCancelados.Descricao") });
            xrLabel71.Dpi = 254f;
            xrLabel71.LocationFloat = new PointFloat(683.6597f, 0f);
            xrLabel71.Name = "xrLabel71";
            xrLabel71.Padding = new PaddingInfo(5, 5, 0, 0, 254f);
            xrLabel71.SizeF = new SizeF(1199.235f, 53f);
            xrLabel71.StylePriority.UseBorderColor = false;
            xrLabel71.StylePriority.UseBorders = false;
            // 
            // xrLabel72
            // 
            xrLabel72.BorderColor = Color.LightGray;
            xrLabel72.Borders = BorderSide.Bottom;
            xrLabel72.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "ItensAcumuladosCancelados.Total", "{0:n2}") });
            xrLabel72.Dpi = 254f;
            xrLabel72.LocationFloat = new PointFloat(2116.936f, 0f);
            xrLabel72.Name = "xrLabel72";
            xrLabel72.Padding = new PaddingInfo(5, 5, 0, 0, 254f);
            xrLabel72.SizeF = new SizeF(234.0422f, 53f);
            xrLabel72.StylePriority.UseBorderColor = false;
            xrLabel72.StylePriority.UseBorders = false;
            xrLabel72.StylePriority.UseTextAlignment = false;
            xrLabel72.TextAlignment = TextAlignment.TopRight;
            // 
            // xrLabel73
            // 
            xrLabel73.BorderColor = Color.LightGray;
            xrLabel73.Borders = BorderSide.Bottom;
            xrLabel73.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "ItensAcumuladosCancelados.Quantidade", "{0:n3}") });
            xrLabel73.Dpi = 254f;
            xrLabel73.LocationFloat = new PointFloat(1882.895f, 0f);
            xrLabel73.Name = "xrLabel73";
            xrLabel73.Padding = new PaddingInfo(5, 5, 0, 0, 254f);
            xrLabel73.SizeF = new SizeF(234.0413f, 53f);
            xrLabel73.StylePriority.UseBorderColor = false;
            xrLabel73.StylePriority.UseBorders = false;
            xrLabel73.StylePriority.UseTextAlignment = false;
            xrLabel73.TextAlignment = TextAlignment.TopCenter;
            // 
            // GroupHeader8
            // 
            GroupHeader8.Controls.AddRange(new XRControl[] { xrLabel66, xrLabel67, xrLabel68, xrLabel69, xrLabel65 });
            GroupHeader8.Dpi = 254f;
            GroupHeader8.HeightF = 160.5f;
            GroupHeader8.Name = "GroupHeader8";
            // 
            // xrLabel66
            // 
            xrLabel66.BackColor = Color.LightGray;
            xrLabel66.Borders = BorderSide.Top;
            xrLabel66.Dpi = 254f;
            xrLabel66.Font = new Font("Segoe UI", 11f);
            xrLabel66.LocationFloat = new PointFloat(2116.937f, 107.5f);
            xrLabel66.Name = "xrLabel66";
            xrLabel66.Padding = new PaddingInfo(5, 5, 0, 0, 254f);
            xrLabel66.SizeF = new SizeF(234.0422f, 53.00001f);
            xrLabel66.StylePriority.UseBackColor = false;
            xrLabel66.StylePriority.UseBorders = false;
            xrLabel66.StylePriority.UseFont = false;
            xrLabel66.StylePriority.UseTextAlignment = false;
            xrLabel66.Text = "Total";
            xrLabel66.TextAlignment = TextAlignment.TopRight;
            // 
            // xrLabel67
            // 
            xrLabel67.BackColor = Color.LightGray;
            xrLabel67.Borders = BorderSide.Top;
            xrLabel67.Dpi = 254f;
            xrLabel67.Font = new Font("Segoe UI", 11f);
            xrLabel67.LocationFloat = new PointFloat(683.6599f, 107.5f);
            xrLabel67.Name = "xrLabel67";
            xrLabel67.Padding = new PaddingInfo(5, 5, 0, 0, 254f);
            xrLabel67.SizeF = new SizeF(1199.235f, 53.00001f);
            xrLabel67.StylePriority.UseBackColor = false;
            xrLabel67.StylePriority.UseBorders = false;
            xrLabel67.StylePriority.UseFont = false;
            xrLabel67.StylePriority.UseTextAlignment = false;
            xrLabel67.Text = "Descrição";
            xrLabel67.TextAlignment = TextAlignment.TopLeft;
            // 
            // xrLabel68
            // 
            xrLabel68.BackColor = Color.LightGray;
            xrLabel68.Borders = BorderSide.Top;
            xrLabel68.Dpi = 254f;
            xrLabel68.Font = new Font("Segoe UI", 11f);
            xrLabel68.LocationFloat = new PointFloat(408.4924f, 107.5f);
            xrLabel68.Name = "xrLabel68";
            xrLabel68.Padding = new PaddingInfo(13, 5, 0, 0, 254f);
            xrLabel68.SizeF = new SizeF(275.1674f, 53.00001f);
            xrLabel68.StylePriority.UseBackColor = false;
            xrLabel68.StylePriority.UseBorders = false;
            xrLabel68.StylePriority.UseFont = false;
            xrLabel68.StylePriority.UsePadding = false;
            xrLabel68.Text = "Código";
            // 
            // xrLabel69
            // 
            xrLabel69.BackColor = Color.LightGray;
            xrLabel69.Borders = BorderSide.Top;
            xrLabel69.Dpi = 254f;
            xrLabel69.Font = new Font("Segoe UI", 11f);
            xrLabel69.LocationFloat = new PointFloat(1882.895f, 107.5f);
            xrLabel69.Name = "xrLabel69";
            xrLabel69.Padding = new PaddingInfo(5, 5, 0, 0, 254f);
            xrLabel69.SizeF = new SizeF(234.0413f, 53.00001f);
            xrLabel69.StylePriority.UseBackColor = false;
            xrLabel69.StylePriority.UseBorders = false;
            xrLabel69.StylePriority.UseFont = false;
            xrLabel69.StylePriority.UseTextAlignment = false;
            xrLabel69.Text = "Quantidade";
            xrLabel69.TextAlignment = TextAlignment.TopCenter;
            // 
            // xrLabel65
            // 
            xrLabel65.Dpi = 254f;
            xrLabel65.Font = new Font("Segoe UI Semibold", 12f);
            xrLabel65.LocationFloat = new PointFloat(0f, 24.99993f);
            xrLabel65.Name = "xrLabel65";
            xrLabel65.Padding = new PaddingInfo(5, 5, 0, 0, 254f);
            xrLabel65.SizeF = new SizeF(2767.354f, 63.5f);
            xrLabel65.StylePriority.UseFont = false;
            xrLabel65.StylePriority.UseTextAlignment = false;
            xrLabel65.Text = "Agrupado por item cancelado";
            xrLabel65.TextAlignment = TextAlignment.MiddleCenter;
            // 
            // GroupFooter5
            // 
            GroupFooter5.Controls.AddRange(new XRControl[] { xrLabel76, xrLabel74 });
            GroupFooter5.Dpi = 254f;
            GroupFooter5.HeightF = 53f;
            GroupFooter5.Name = "GroupFooter5";
            // 
            // xrLabel76
            // 
            xrLabel76.BorderColor = Color.LightGray;
            xrLabel76.Borders = BorderSide.Bottom;
            xrLabel76.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "ItensAcumuladosCancelados.Total") });
            xrLabel76.Dpi = 254f;
            xrLabel76.LocationFloat = new PointFloat(2116.937f, 0f);
            xrLabel76.Name = "xrLabel76";
            xrLabel76.Padding = new PaddingInfo(5, 5, 0, 0, 254f);
            xrLabel76.SizeF = new SizeF(234.042f, 53f);
            xrLabel76.StylePriority.UseBorderColor = false;
            xrLabel76.StylePriority.UseBorders = false;
            xrLabel76.StylePriority.UseTextAlignment = false;
            xrSummary11.FormatString = "{0: #,0.00}";
            xrSummary11.Running = SummaryRunning.Report;
            xrLabel76.Summary = xrSummary11;
            xrLabel76.TextAlignment = TextAlignment.TopRight;
            // 
            // xrLabel74
            // 
            xrLabel74.BorderColor = Color.LightGray;
            xrLabel74.Borders = BorderSide.Bottom;
            xrLabel74.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "ItensAcumuladosCancelados.Quantidade") });
            xrLabel74.Dpi = 254f;
            xrLabel74.LocationFloat = new PointFloat(1882.895f, 0f);
            xrLabel74.Name = "xrLabel74";
            xrLabel74.Padding = new PaddingInfo(5, 5, 0, 0, 254f);
            xrLabel74.SizeF = new SizeF(234.0425f, 53f);
            xrLabel74.StylePriority.UseBorderColor = false;
            xrLabel74.StylePriority.UseBorders = false;
            xrLabel74.StylePriority.UseTextAlignment = false;
            xrSummary12.FormatString = "{0: #,0.000}";
            xrSummary12.Running = SummaryRunning.Report;
            xrLabel74.Summary = xrSummary12;
            xrLabel74.TextAlignment = TextAlignment.TopCenter;
            // 
            // bindingSource1
            // 
            bindingSource1.DataSource = typeof(DocumentosAuxiliaresPorPeriodoDto);
            // 
            // DavsOsPorPeriodo
            // 
            Bands.AddRange(new Band[] { Detail, TopMargin, BottomMargin, DetailReport2, GroupHeader2, DetailReport, DetailReport1, DetailReport3, DetailReport4, DetailReport5 });
            DataSource = bindingSource1;
            Dpi = 254f;
            Font = new Font("Segoe UI", 10f);
            Landscape = true;
            Margins = new Margins(0, 0, 0, 0);
            PageHeight = 2101;
            PageWidth = 2770;
            PaperKind = PaperKind.Custom;
            ReportUnit = ReportUnit.TenthsOfAMillimeter;
            Version = "15.2";
            ((ISupportInitialize)bindingSource1).EndInit();
            ((ISupportInitialize)this).EndInit();
        }
    }
}
