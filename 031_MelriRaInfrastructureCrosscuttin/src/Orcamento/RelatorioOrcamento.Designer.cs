using DevExpress.XtraReports.UI;
using System.Drawing;
using BorderSide = DevExpress.XtraPrinting.BorderSide;
using BorderDashStyle = DevExpress.XtraPrinting.BorderDashStyle;
using TextAlignment = DevExpress.XtraPrinting.TextAlignment;
using PaddingInfo = DevExpress.XtraPrinting.PaddingInfo;
using ImageSizeMode = DevExpress.XtraPrinting.ImageSizeMode;
using PointFloat = DevExpress.Utils.PointFloat;

namespace MelriRa.Infrastructure.Crosscutting.Report.Orcamento
{
    partial class RelatorioOrcamento
    {
        private System.ComponentModel.IContainer components;
        private DetailBand Detail;
        private TopMarginBand TopMargin;
        private BottomMarginBand BottomMargin;
        private System.Windows.Forms.BindingSource bindingSource1;
        private ReportHeaderBand ReportHeader;
        private XRLabel xrLabel9;
        private XRLabel xrLabel8;
        private XRLabel xrLabel11;
        private XRLabel xrLabel12;
        private XRLabel xrLabel13;
        private XRLabel xrLabel17;
        private XRRichText dadosEmitente;
        private XRPictureBox logotipoEmitente;
        private XRLabel xrLabel76;
        private XRLabel xrLabel31;
        private XRLabel xrLabel2;
        private XRLabel xrLabel3;
        private XRLabel xrLabel4;
        private XRLabel xrLabel5;
        private XRLabel xrLabel6;
        private XRLabel xrLabel7;
        private XRLabel xrLabel20;
        private XRLabel xrLabel21;
        private XRLabel xrLabel119;
        private XRLabel xrLabel120;
        private XRLabel xrLabel15;
        private XRLabel xrLabel16;
        private XRLabel xrLabel18;
        private XRLabel xrLabel19;
        private XRLabel xrLabel94;
        private XRLabel xrLabel93;
        private XRLabel xrLabel63;
        private XRLabel xrLabel64;
        private XRLabel xrLabel10;
        private XRLabel xrLabel14;
        private XRLabel xrLabel22;
        private XRLabel xrLabel29;
        private XRLabel xrLabel57;
        private XRLabel xrLabel56;
        private XRLabel xrLabel49;
        private XRLabel xrLabel46;
        private XRLabel xrLabel41;
        private XRLabel xrLabel37;
        private XRLabel xrLabel59;
        private XRLabel xrLabel58;
        private XRLabel xrLabel60;
        private XRLabel xrLabel1;
        private XRLabel xrLabel91;
        private XRLabel xrLabel83;
        private XRLabel xrLabel81;
        private XRLabel xrLabel23;
        private XRLabel lblDescricao;
        private XRLabel xrLabel25;
        private XRLabel xrLabel26;
        private XRLabel xrLabel27;
        private XRLabel xrLabel28;
        private XRLabel xrLabel30;
        private DetailReportBand DetailReport;
        private DetailBand Detail1;
        private XRLabel xrLabel92;
        private XRLabel xrLabel84;
        private XRLabel xrLabel82;
        private XRLabel xrLabel75;
        private XRLabel descricao;
        private XRLabel xrLabel33;
        private XRLabel xrLabel34;
        private XRLabel xrLabel35;
        private XRLabel xrLabel36;
        private XRLabel xrLabel38;
        private XRLabel xrLabel24;
        private GroupFooterBand GroupFooter1;
        private XRLabel xrLabel80;
        private XRLabel xrLabel78;
        private XRLabel xrLabel77;
        private XRLabel xrLabel40;
        private XRLabel xrLabel42;
        private XRPanel xrPanel3;
        private XRLabel xrLabel67;
        private XRLabel xrLabel85;
        private XRLabel xrLabel86;
        private XRLabel xrLabel87;
        private XRLabel xrLabel88;
        private XRLabel xrLabel66;
        private XRLabel xrLabel65;
        private XRLabel xrLabel51;
        private XRLabel xrLabel50;
        private XRLabel xrLabel48;
        private XRLabel xrLabel47;
        private XRLabel xrLabel45;
        private XRLabel xrLabel44;
        private XRLabel xrLabel52;
        private XRLabel xrLabel53;
        private XRLabel xrLabel54;
        private XRLabel xrLabel55;
        private XRLabel xrLabel62;
        private XRLabel xrLabel61;
        private XRLabel xrLabel43;
        private XRLabel xrLabel39;
        private XRLabel xrLabel68;
        private XRLabel xrLabel32;
        private XRLabel lblMensagemRodape;
        private XRLabel xrLabel69;
        private XRLabel xrLabel70;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RelatorioOrcamento));
            XRSummary xrSummary1 = new XRSummary();
            XRSummary xrSummary2 = new XRSummary();
            XRSummary xrSummary3 = new XRSummary();
            XRSummary xrSummary4 = new XRSummary();
            XRSummary xrSummary5 = new XRSummary();
            XRSummary xrSummary6 = new XRSummary();
            XRSummary xrSummary7 = new XRSummary();
            XRSummary xrSummary8 = new XRSummary();
            XRSummary xrSummary9 = new XRSummary();
            this.Detail = new DetailBand();
            this.TopMargin = new TopMarginBand();
            this.BottomMargin = new BottomMarginBand();
            this.ReportHeader = new ReportHeaderBand();
            this.xrLabel9 = new XRLabel();
            this.xrLabel8 = new XRLabel();
            this.xrLabel11 = new XRLabel();
            this.xrLabel12 = new XRLabel();
            this.xrLabel13 = new XRLabel();
            this.xrLabel17 = new XRLabel();
            this.dadosEmitente = new XRRichText();
            this.logotipoEmitente = new XRPictureBox();
            this.xrLabel76 = new XRLabel();
            this.xrLabel31 = new XRLabel();
            this.xrLabel2 = new XRLabel();
            this.xrLabel3 = new XRLabel();
            this.xrLabel4 = new XRLabel();
            this.xrLabel5 = new XRLabel();
            this.xrLabel6 = new XRLabel();
            this.xrLabel7 = new XRLabel();
            this.xrLabel20 = new XRLabel();
            this.xrLabel21 = new XRLabel();
            this.xrLabel119 = new XRLabel();
            this.xrLabel120 = new XRLabel();
            this.xrLabel15 = new XRLabel();
            this.xrLabel16 = new XRLabel();
            this.xrLabel18 = new XRLabel();
            this.xrLabel19 = new XRLabel();
            this.xrLabel94 = new XRLabel();
            this.xrLabel93 = new XRLabel();
            this.xrLabel63 = new XRLabel();
            this.xrLabel64 = new XRLabel();
            this.xrLabel10 = new XRLabel();
            this.xrLabel14 = new XRLabel();
            this.xrLabel22 = new XRLabel();
            this.xrLabel29 = new XRLabel();
            this.xrLabel57 = new XRLabel();
            this.xrLabel56 = new XRLabel();
            this.xrLabel49 = new XRLabel();
            this.xrLabel46 = new XRLabel();
            this.xrLabel41 = new XRLabel();
            this.xrLabel37 = new XRLabel();
            this.xrLabel59 = new XRLabel();
            this.xrLabel58 = new XRLabel();
            this.xrLabel60 = new XRLabel();
            this.xrLabel1 = new XRLabel();
            this.xrLabel91 = new XRLabel();
            this.xrLabel83 = new XRLabel();
            this.xrLabel81 = new XRLabel();
            this.xrLabel23 = new XRLabel();
            this.lblDescricao = new XRLabel();
            this.xrLabel25 = new XRLabel();
            this.xrLabel26 = new XRLabel();
            this.xrLabel27 = new XRLabel();
            this.xrLabel28 = new XRLabel();
            this.xrLabel30 = new XRLabel();
            this.DetailReport = new DetailReportBand();
            this.Detail1 = new DetailBand();
            this.xrLabel39 = new XRLabel();
            this.xrLabel92 = new XRLabel();
            this.xrLabel84 = new XRLabel();
            this.xrLabel82 = new XRLabel();
            this.xrLabel75 = new XRLabel();
            this.descricao = new XRLabel();
            this.xrLabel33 = new XRLabel();
            this.xrLabel34 = new XRLabel();
            this.xrLabel35 = new XRLabel();
            this.xrLabel36 = new XRLabel();
            this.xrLabel38 = new XRLabel();
            this.xrLabel24 = new XRLabel();
            this.bindingSource1 = new System.Windows.Forms.BindingSource(this.components);
            this.GroupFooter1 = new GroupFooterBand();
            this.xrLabel69 = new XRLabel();
            this.xrLabel70 = new XRLabel();
            this.lblMensagemRodape = new XRLabel();
            this.xrLabel68 = new XRLabel();
            this.xrLabel32 = new XRLabel();
            this.xrLabel80 = new XRLabel();
            this.xrLabel78 = new XRLabel();
            this.xrLabel77 = new XRLabel();
            this.xrLabel40 = new XRLabel();
            this.xrLabel42 = new XRLabel();
            this.xrPanel3 = new XRPanel();
            this.xrLabel67 = new XRLabel();
            this.xrLabel85 = new XRLabel();
            this.xrLabel86 = new XRLabel();
            this.xrLabel87 = new XRLabel();
            this.xrLabel88 = new XRLabel();
            this.xrLabel66 = new XRLabel();
            this.xrLabel65 = new XRLabel();
            this.xrLabel51 = new XRLabel();
            this.xrLabel50 = new XRLabel();
            this.xrLabel48 = new XRLabel();
            this.xrLabel47 = new XRLabel();
            this.xrLabel45 = new XRLabel();
            this.xrLabel44 = new XRLabel();
            this.xrLabel52 = new XRLabel();
            this.xrLabel53 = new XRLabel();
            this.xrLabel54 = new XRLabel();
            this.xrLabel55 = new XRLabel();
            this.xrLabel62 = new XRLabel();
            this.xrLabel61 = new XRLabel();
            this.xrLabel43 = new XRLabel();
            ((System.ComponentModel.ISupportInitialize)(this.dadosEmitente)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource1)).BeginInit();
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
            // ReportHeader
            // 
            this.ReportHeader.Controls.AddRange(new XRControl[] {
            this.xrLabel9,
            this.xrLabel8,
            this.xrLabel11,
            this.xrLabel12,
            this.xrLabel13,
            this.xrLabel17,
            this.dadosEmitente,
            this.logotipoEmitente,
            this.xrLabel76,
            this.xrLabel31,
            this.xrLabel2,
            this.xrLabel3,
            this.xrLabel4,
            this.xrLabel5,
            this.xrLabel6,
            this.xrLabel7,
            this.xrLabel20,
            this.xrLabel21,
            this.xrLabel119,
            this.xrLabel120,
            this.xrLabel15,
            this.xrLabel16,
            this.xrLabel18,
            this.xrLabel19,
            this.xrLabel94,
            this.xrLabel93,
            this.xrLabel63,
            this.xrLabel64,
            this.xrLabel10,
            this.xrLabel14,
            this.xrLabel22,
            this.xrLabel29,
            this.xrLabel57,
            this.xrLabel56,
            this.xrLabel49,
            this.xrLabel46,
            this.xrLabel41,
            this.xrLabel37,
            this.xrLabel59,
            this.xrLabel58,
            this.xrLabel60,
            this.xrLabel1,
            this.xrLabel91,
            this.xrLabel83,
            this.xrLabel81,
            this.xrLabel23,
            this.lblDescricao,
            this.xrLabel25,
            this.xrLabel26,
            this.xrLabel27,
            this.xrLabel28,
            this.xrLabel30});
            this.ReportHeader.Dpi = 254F;
            this.ReportHeader.HeightF = 801.2252F;
            this.ReportHeader.Name = "ReportHeader";
            // 
            // xrLabel9
            // 
            this.xrLabel9.Borders = BorderSide.Left | BorderSide.Right | BorderSide.Bottom;
            this.xrLabel9.Dpi = 254F;
            this.xrLabel9.Font = new Font("Segoe UI", 9F, FontStyle.Bold);
            this.xrLabel9.LocationFloat = new PointFloat(0F, 81.75002F);
            this.xrLabel9.Multiline = true;
            this.xrLabel9.Name = "xrLabel9";
            this.xrLabel9.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel9.SizeF = new SizeF(1998.368F, 100F);
            this.xrLabel9.StylePriority.UseBorders = false;
            this.xrLabel9.StylePriority.UseFont = false;
            this.xrLabel9.StylePriority.UseTextAlignment = false;
            this.xrLabel9.Text = "NÃO É DOCUMENTO FISCAL - NÃO É VÁLIDO COMO RECIBO E COMO GARANTIA DE\r\nMERCADORIA - NÃO COMPROVA PAGAMENTO";
            this.xrLabel9.TextAlignment = TextAlignment.MiddleCenter;
            // 
            // xrLabel8
            // 
            this.xrLabel8.Borders = BorderSide.All;
            this.xrLabel8.Dpi = 254F;
            this.xrLabel8.Font = new Font("Segoe UI", 9F, FontStyle.Bold);
            this.xrLabel8.LocationFloat = new PointFloat(0F, 0F);
            this.xrLabel8.Multiline = true;
            this.xrLabel8.Name = "xrLabel8";
            this.xrLabel8.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel8.SizeF = new SizeF(1998.368F, 81.75F);
            this.xrLabel8.StylePriority.UseBorders = false;
            this.xrLabel8.StylePriority.UseFont = false;
            this.xrLabel8.StylePriority.UseTextAlignment = false;
            this.xrLabel8.Text = "ORÇAMENTO";
            this.xrLabel8.TextAlignment = TextAlignment.MiddleCenter;
            // 
            // xrLabel11
            // 
            this.xrLabel11.Borders = BorderSide.Left | BorderSide.Bottom;
            this.xrLabel11.Dpi = 254F;
            this.xrLabel11.Font = new Font("Segoe UI", 9.75F);
            this.xrLabel11.LocationFloat = new PointFloat(0F, 181.75F);
            this.xrLabel11.Name = "xrLabel11";
            this.xrLabel11.Padding = new PaddingInfo(10, 5, 0, 0, 254F);
            this.xrLabel11.SizeF = new SizeF(162.4283F, 68.25003F);
            this.xrLabel11.StylePriority.UseBorders = false;
            this.xrLabel11.StylePriority.UseFont = false;
            this.xrLabel11.StylePriority.UsePadding = false;
            this.xrLabel11.StylePriority.UseTextAlignment = false;
            this.xrLabel11.Text = "Emitente:";
            this.xrLabel11.TextAlignment = TextAlignment.MiddleLeft;
            // 
            // xrLabel12
            // 
            this.xrLabel12.Borders = BorderSide.Bottom;
            this.xrLabel12.CanGrow = false;
            this.xrLabel12.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "Emitente.Nome")});
            this.xrLabel12.Dpi = 254F;
            this.xrLabel12.Font = new Font("Segoe UI", 9.75F, FontStyle.Bold);
            this.xrLabel12.LocationFloat = new PointFloat(164.059F, 181.75F);
            this.xrLabel12.Name = "xrLabel12";
            this.xrLabel12.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel12.SizeF = new SizeF(1237.117F, 68.24998F);
            this.xrLabel12.StylePriority.UseBorders = false;
            this.xrLabel12.StylePriority.UseFont = false;
            this.xrLabel12.StylePriority.UseTextAlignment = false;
            this.xrLabel12.TextAlignment = TextAlignment.MiddleLeft;
            this.xrLabel12.WordWrap = false;
            // 
            // xrLabel13
            // 
            this.xrLabel13.Borders = BorderSide.Left | BorderSide.Bottom;
            this.xrLabel13.Dpi = 254F;
            this.xrLabel13.Font = new Font("Segoe UI", 9.75F);
            this.xrLabel13.LocationFloat = new PointFloat(1401.176F, 181.75F);
            this.xrLabel13.Name = "xrLabel13";
            this.xrLabel13.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel13.SizeF = new SizeF(188.7988F, 68.25F);
            this.xrLabel13.StylePriority.UseBorders = false;
            this.xrLabel13.StylePriority.UseFont = false;
            this.xrLabel13.StylePriority.UseTextAlignment = false;
            this.xrLabel13.Text = "CPF/CNPJ:";
            this.xrLabel13.TextAlignment = TextAlignment.MiddleCenter;
            // 
            // xrLabel17
            // 
            this.xrLabel17.Borders = BorderSide.Right | BorderSide.Bottom;
            this.xrLabel17.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "Emitente.CpfCnpj")});
            this.xrLabel17.Dpi = 254F;
            this.xrLabel17.Font = new Font("Segoe UI", 9.75F, FontStyle.Bold);
            this.xrLabel17.LocationFloat = new PointFloat(1589.975F, 181.7501F);
            this.xrLabel17.Name = "xrLabel17";
            this.xrLabel17.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel17.SizeF = new SizeF(408.3931F, 68.24992F);
            this.xrLabel17.StylePriority.UseBorders = false;
            this.xrLabel17.StylePriority.UseFont = false;
            this.xrLabel17.StylePriority.UseTextAlignment = false;
            this.xrLabel17.TextAlignment = TextAlignment.MiddleLeft;
            // 
            // dadosEmitente
            // 
            this.dadosEmitente.Borders = BorderSide.Left;
            this.dadosEmitente.Dpi = 254F;
            this.dadosEmitente.Font = new Font("Segoe UI Semibold", 10F);
            this.dadosEmitente.LocationFloat = new PointFloat(0F, 250F);
            this.dadosEmitente.Name = "dadosEmitente";
            this.dadosEmitente.Padding = new PaddingInfo(3, 2, 21, 21, 254F);
            this.dadosEmitente.SerializableRtfString = resources.GetString("dadosEmitente.SerializableRtfString");
            this.dadosEmitente.SizeF = new SizeF(930F, 259.9993F);
            this.dadosEmitente.StylePriority.UseBorders = false;
            this.dadosEmitente.StylePriority.UseFont = false;
            this.dadosEmitente.StylePriority.UsePadding = false;
            // 
            // logotipoEmitente
            // 
            this.logotipoEmitente.Borders = BorderSide.Left;
            this.logotipoEmitente.Dpi = 254F;
            this.logotipoEmitente.LocationFloat = new PointFloat(0F, 250.0001F);
            this.logotipoEmitente.Name = "logotipoEmitente";
            this.logotipoEmitente.SizeF = new SizeF(929.9213F, 259.9992F);
            this.logotipoEmitente.Sizing = ImageSizeMode.StretchImage;
            this.logotipoEmitente.StylePriority.UseBorders = false;
            // 
            // xrLabel76
            // 
            this.xrLabel76.Borders = BorderSide.Right | BorderSide.Bottom;
            this.xrLabel76.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "PrevisaoEntrega", "{0:dd/MM/yyyy HH:mm}")});
            this.xrLabel76.Dpi = 254F;
            this.xrLabel76.Font = new Font("Segoe UI Semibold", 9.75F);
            this.xrLabel76.LocationFloat = new PointFloat(1629.368F, 315F);
            this.xrLabel76.Name = "xrLabel76";
            this.xrLabel76.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel76.SizeF = new SizeF(369F, 65F);
            this.xrLabel76.StylePriority.UseBorders = false;
            this.xrLabel76.StylePriority.UseFont = false;
            this.xrLabel76.StylePriority.UseTextAlignment = false;
            this.xrLabel76.TextAlignment = TextAlignment.MiddleLeft;
            // 
            // xrLabel31
            // 
            this.xrLabel31.Borders = BorderSide.Bottom;
            this.xrLabel31.Dpi = 254F;
            this.xrLabel31.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.xrLabel31.LocationFloat = new PointFloat(1429.87F, 315F);
            this.xrLabel31.Name = "xrLabel31";
            this.xrLabel31.Padding = new PaddingInfo(21, 0, 0, 0, 254F);
            this.xrLabel31.SizeF = new SizeF(199.498F, 65F);
            this.xrLabel31.StylePriority.UseBorders = false;
            this.xrLabel31.StylePriority.UseFont = false;
            this.xrLabel31.StylePriority.UsePadding = false;
            this.xrLabel31.StylePriority.UseTextAlignment = false;
            this.xrLabel31.Text = "Validade:";
            this.xrLabel31.TextAlignment = TextAlignment.MiddleLeft;
            // 
            // xrLabel2
            // 
            this.xrLabel2.Borders = BorderSide.Left | BorderSide.Bottom;
            this.xrLabel2.Dpi = 254F;
            this.xrLabel2.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.xrLabel2.LocationFloat = new PointFloat(930F, 315F);
            this.xrLabel2.Name = "xrLabel2";
            this.xrLabel2.Padding = new PaddingInfo(21, 0, 0, 0, 254F);
            this.xrLabel2.SizeF = new SizeF(130.8701F, 65F);
            this.xrLabel2.StylePriority.UseBorders = false;
            this.xrLabel2.StylePriority.UseFont = false;
            this.xrLabel2.StylePriority.UsePadding = false;
            this.xrLabel2.StylePriority.UseTextAlignment = false;
            this.xrLabel2.Text = "Data:";
            this.xrLabel2.TextAlignment = TextAlignment.MiddleLeft;
            // 
            // xrLabel3
            // 
            this.xrLabel3.Borders = BorderSide.Right | BorderSide.Bottom;
            this.xrLabel3.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "DataHoraEmissao", "{0:dd/MM/yyyy HH:mm}")});
            this.xrLabel3.Dpi = 254F;
            this.xrLabel3.Font = new Font("Segoe UI Semibold", 9.75F);
            this.xrLabel3.LocationFloat = new PointFloat(1060.87F, 315F);
            this.xrLabel3.Name = "xrLabel3";
            this.xrLabel3.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel3.SizeF = new SizeF(369F, 65F);
            this.xrLabel3.StylePriority.UseBorders = false;
            this.xrLabel3.StylePriority.UseFont = false;
            this.xrLabel3.StylePriority.UseTextAlignment = false;
            this.xrLabel3.TextAlignment = TextAlignment.MiddleLeft;
            // 
            // xrLabel4
            // 
            this.xrLabel4.Borders = BorderSide.Left | BorderSide.Bottom;
            this.xrLabel4.Dpi = 254F;
            this.xrLabel4.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.xrLabel4.LocationFloat = new PointFloat(930F, 380F);
            this.xrLabel4.Name = "xrLabel4";
            this.xrLabel4.Padding = new PaddingInfo(21, 0, 0, 0, 254F);
            this.xrLabel4.SizeF = new SizeF(197.0167F, 65F);
            this.xrLabel4.StylePriority.UseBorders = false;
            this.xrLabel4.StylePriority.UseFont = false;
            this.xrLabel4.StylePriority.UsePadding = false;
            this.xrLabel4.StylePriority.UseTextAlignment = false;
            this.xrLabel4.Text = "Vendedor:";
            this.xrLabel4.TextAlignment = TextAlignment.MiddleLeft;
            // 
            // xrLabel5
            // 
            this.xrLabel5.Borders = BorderSide.Right | BorderSide.Bottom;
            this.xrLabel5.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "VendedorResponsavelNome")});
            this.xrLabel5.Dpi = 254F;
            this.xrLabel5.Font = new Font("Segoe UI Semibold", 9.75F);
            this.xrLabel5.LocationFloat = new PointFloat(1127.017F, 380F);
            this.xrLabel5.Name = "xrLabel5";
            this.xrLabel5.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel5.SizeF = new SizeF(871.3507F, 64.99997F);
            this.xrLabel5.StylePriority.UseBorders = false;
            this.xrLabel5.StylePriority.UseFont = false;
            this.xrLabel5.StylePriority.UseTextAlignment = false;
            this.xrLabel5.TextAlignment = TextAlignment.MiddleLeft;
            // 
            // xrLabel6
            // 
            this.xrLabel6.Borders = BorderSide.Left;
            this.xrLabel6.Dpi = 254F;
            this.xrLabel6.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.xrLabel6.LocationFloat = new PointFloat(930.0001F, 445F);
            this.xrLabel6.Name = "xrLabel6";
            this.xrLabel6.Padding = new PaddingInfo(21, 0, 0, 0, 254F);
            this.xrLabel6.SizeF = new SizeF(130.8701F, 65F);
            this.xrLabel6.StylePriority.UseBorders = false;
            this.xrLabel6.StylePriority.UseFont = false;
            this.xrLabel6.StylePriority.UsePadding = false;
            this.xrLabel6.StylePriority.UseTextAlignment = false;
            this.xrLabel6.Text = "Frete:";
            this.xrLabel6.TextAlignment = TextAlignment.MiddleLeft;
            // 
            // xrLabel7
            // 
            this.xrLabel7.Borders = BorderSide.Right;
            this.xrLabel7.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "ModalidadeFreteDescricao")});
            this.xrLabel7.Dpi = 254F;
            this.xrLabel7.Font = new Font("Segoe UI Semibold", 9.75F);
            this.xrLabel7.LocationFloat = new PointFloat(1060.87F, 445F);
            this.xrLabel7.Name = "xrLabel7";
            this.xrLabel7.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel7.SizeF = new SizeF(937.4973F, 65.00003F);
            this.xrLabel7.StylePriority.UseBorders = false;
            this.xrLabel7.StylePriority.UseFont = false;
            this.xrLabel7.StylePriority.UseTextAlignment = false;
            this.xrLabel7.TextAlignment = TextAlignment.MiddleLeft;
            // 
            // xrLabel20
            // 
            this.xrLabel20.Borders = BorderSide.Left | BorderSide.Bottom;
            this.xrLabel20.Dpi = 254F;
            this.xrLabel20.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.xrLabel20.LocationFloat = new PointFloat(930F, 250F);
            this.xrLabel20.Name = "xrLabel20";
            this.xrLabel20.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel20.SizeF = new SizeF(332.2382F, 65F);
            this.xrLabel20.StylePriority.UseBorders = false;
            this.xrLabel20.StylePriority.UseFont = false;
            this.xrLabel20.StylePriority.UseTextAlignment = false;
            this.xrLabel20.Text = "Nº do documento:";
            this.xrLabel20.TextAlignment = TextAlignment.MiddleCenter;
            // 
            // xrLabel21
            // 
            this.xrLabel21.Borders = BorderSide.Right | BorderSide.Bottom;
            this.xrLabel21.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "Numero", "{0:0000000000000}")});
            this.xrLabel21.Dpi = 254F;
            this.xrLabel21.Font = new Font("Segoe UI Semibold", 9.75F);
            this.xrLabel21.LocationFloat = new PointFloat(1262.238F, 250F);
            this.xrLabel21.Name = "xrLabel21";
            this.xrLabel21.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel21.SizeF = new SizeF(736.1288F, 65.00002F);
            this.xrLabel21.StylePriority.UseBorders = false;
            this.xrLabel21.StylePriority.UseFont = false;
            this.xrLabel21.StylePriority.UseTextAlignment = false;
            this.xrLabel21.Text = "xrLabel21";
            this.xrLabel21.TextAlignment = TextAlignment.MiddleLeft;
            // 
            // xrLabel119
            // 
            this.xrLabel119.Borders = BorderSide.Top | BorderSide.Bottom;
            this.xrLabel119.Dpi = 254F;
            this.xrLabel119.Font = new Font("Segoe UI", 9F);
            this.xrLabel119.LocationFloat = new PointFloat(1622.502F, 510F);
            this.xrLabel119.Name = "xrLabel119";
            this.xrLabel119.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel119.SizeF = new SizeF(54.40723F, 61.00006F);
            this.xrLabel119.StylePriority.UseBorders = false;
            this.xrLabel119.StylePriority.UseFont = false;
            this.xrLabel119.StylePriority.UseTextAlignment = false;
            this.xrLabel119.Text = "IE:";
            this.xrLabel119.TextAlignment = TextAlignment.MiddleCenter;
            // 
            // xrLabel120
            // 
            this.xrLabel120.Borders = BorderSide.Top | BorderSide.Right | BorderSide.Bottom;
            this.xrLabel120.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "Pessoa.IeNumero")});
            this.xrLabel120.Dpi = 254F;
            this.xrLabel120.Font = new Font("Segoe UI", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.xrLabel120.LocationFloat = new PointFloat(1676.925F, 510.2233F);
            this.xrLabel120.Name = "xrLabel120";
            this.xrLabel120.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel120.SizeF = new SizeF(321.4418F, 61.00006F);
            this.xrLabel120.StylePriority.UseBorders = false;
            this.xrLabel120.StylePriority.UseFont = false;
            this.xrLabel120.StylePriority.UseTextAlignment = false;
            this.xrLabel120.TextAlignment = TextAlignment.MiddleLeft;
            this.xrLabel120.WordWrap = false;
            // 
            // xrLabel15
            // 
            this.xrLabel15.Borders = BorderSide.Left | BorderSide.Top | BorderSide.Bottom;
            this.xrLabel15.Dpi = 254F;
            this.xrLabel15.Font = new Font("Segoe UI", 9.75F);
            this.xrLabel15.LocationFloat = new PointFloat(0F, 509.9993F);
            this.xrLabel15.Name = "xrLabel15";
            this.xrLabel15.Padding = new PaddingInfo(10, 5, 0, 0, 254F);
            this.xrLabel15.SizeF = new SizeF(135.8431F, 61.22318F);
            this.xrLabel15.StylePriority.UseBorders = false;
            this.xrLabel15.StylePriority.UseFont = false;
            this.xrLabel15.StylePriority.UsePadding = false;
            this.xrLabel15.StylePriority.UseTextAlignment = false;
            this.xrLabel15.Text = "Cliente:";
            this.xrLabel15.TextAlignment = TextAlignment.MiddleLeft;
            // 
            // xrLabel16
            // 
            this.xrLabel16.Borders = BorderSide.Top | BorderSide.Bottom;
            this.xrLabel16.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "Pessoa.Nome")});
            this.xrLabel16.Dpi = 254F;
            this.xrLabel16.Font = new Font("Segoe UI", 9.75F, FontStyle.Bold);
            this.xrLabel16.LocationFloat = new PointFloat(135.8431F, 509.9996F);
            this.xrLabel16.Name = "xrLabel16";
            this.xrLabel16.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel16.SizeF = new SizeF(794.0782F, 61.22287F);
            this.xrLabel16.StylePriority.UseBorders = false;
            this.xrLabel16.StylePriority.UseFont = false;
            this.xrLabel16.StylePriority.UseTextAlignment = false;
            this.xrLabel16.TextAlignment = TextAlignment.MiddleLeft;
            this.xrLabel16.WordWrap = false;
            // 
            // xrLabel18
            // 
            this.xrLabel18.Borders = BorderSide.Left | BorderSide.Top | BorderSide.Bottom;
            this.xrLabel18.Dpi = 254F;
            this.xrLabel18.Font = new Font("Segoe UI", 9.75F);
            this.xrLabel18.LocationFloat = new PointFloat(929.9213F, 510F);
            this.xrLabel18.Name = "xrLabel18";
            this.xrLabel18.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel18.SizeF = new SizeF(177.3234F, 61.22272F);
            this.xrLabel18.StylePriority.UseBorders = false;
            this.xrLabel18.StylePriority.UseFont = false;
            this.xrLabel18.StylePriority.UseTextAlignment = false;
            this.xrLabel18.Text = "CNPJ/CPF:";
            this.xrLabel18.TextAlignment = TextAlignment.MiddleCenter;
            // 
            // xrLabel19
            // 
            this.xrLabel19.Borders = BorderSide.Top | BorderSide.Right | BorderSide.Bottom;
            this.xrLabel19.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "Pessoa.CpfCnpj")});
            this.xrLabel19.Dpi = 254F;
            this.xrLabel19.Font = new Font("Segoe UI", 9.75F, FontStyle.Bold);
            this.xrLabel19.LocationFloat = new PointFloat(1107.245F, 510F);
            this.xrLabel19.Name = "xrLabel19";
            this.xrLabel19.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel19.SizeF = new SizeF(515.2572F, 61.22336F);
            this.xrLabel19.StylePriority.UseBorders = false;
            this.xrLabel19.StylePriority.UseFont = false;
            this.xrLabel19.StylePriority.UseTextAlignment = false;
            this.xrLabel19.TextAlignment = TextAlignment.MiddleLeft;
            // 
            // xrLabel94
            // 
            this.xrLabel94.Borders = BorderSide.Right | BorderSide.Bottom;
            this.xrLabel94.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "Pessoa.EmailPrincipalEndereco")});
            this.xrLabel94.Dpi = 254F;
            this.xrLabel94.Font = new Font("Segoe UI", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.xrLabel94.LocationFloat = new PointFloat(711.6802F, 571.2234F);
            this.xrLabel94.Name = "xrLabel94";
            this.xrLabel94.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel94.SizeF = new SizeF(1286.687F, 60.00116F);
            this.xrLabel94.StylePriority.UseBorders = false;
            this.xrLabel94.StylePriority.UseFont = false;
            this.xrLabel94.StylePriority.UseTextAlignment = false;
            this.xrLabel94.TextAlignment = TextAlignment.MiddleLeft;
            this.xrLabel94.WordWrap = false;
            // 
            // xrLabel93
            // 
            this.xrLabel93.Borders = BorderSide.Left | BorderSide.Bottom;
            this.xrLabel93.Dpi = 254F;
            this.xrLabel93.Font = new Font("Segoe UI", 9.75F);
            this.xrLabel93.LocationFloat = new PointFloat(571.3985F, 571.2225F);
            this.xrLabel93.Name = "xrLabel93";
            this.xrLabel93.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel93.SizeF = new SizeF(140.2816F, 60.0011F);
            this.xrLabel93.StylePriority.UseBorders = false;
            this.xrLabel93.StylePriority.UseFont = false;
            this.xrLabel93.StylePriority.UseTextAlignment = false;
            this.xrLabel93.Text = "E-mail:";
            this.xrLabel93.TextAlignment = TextAlignment.MiddleCenter;
            // 
            // xrLabel63
            // 
            this.xrLabel63.Borders = BorderSide.Left | BorderSide.Bottom;
            this.xrLabel63.Dpi = 254F;
            this.xrLabel63.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.xrLabel63.LocationFloat = new PointFloat(0F, 571.2225F);
            this.xrLabel63.Name = "xrLabel63";
            this.xrLabel63.Padding = new PaddingInfo(10, 0, 0, 0, 254F);
            this.xrLabel63.SizeF = new SizeF(186.2408F, 60F);
            this.xrLabel63.StylePriority.UseBorders = false;
            this.xrLabel63.StylePriority.UseFont = false;
            this.xrLabel63.StylePriority.UsePadding = false;
            this.xrLabel63.StylePriority.UseTextAlignment = false;
            this.xrLabel63.Text = "Telefone:";
            this.xrLabel63.TextAlignment = TextAlignment.MiddleLeft;
            // 
            // xrLabel64
            // 
            this.xrLabel64.Borders = BorderSide.Bottom;
            this.xrLabel64.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "Pessoa.TelefonePrincipalToText")});
            this.xrLabel64.Dpi = 254F;
            this.xrLabel64.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.xrLabel64.LocationFloat = new PointFloat(186.2408F, 571.2225F);
            this.xrLabel64.Name = "xrLabel64";
            this.xrLabel64.Padding = new PaddingInfo(21, 0, 0, 0, 254F);
            this.xrLabel64.SizeF = new SizeF(385.1577F, 60F);
            this.xrLabel64.StylePriority.UseBorders = false;
            this.xrLabel64.StylePriority.UseFont = false;
            this.xrLabel64.StylePriority.UsePadding = false;
            this.xrLabel64.StylePriority.UseTextAlignment = false;
            this.xrLabel64.TextAlignment = TextAlignment.MiddleLeft;
            // 
            // xrLabel10
            // 
            this.xrLabel10.Borders = BorderSide.Left | BorderSide.Bottom;
            this.xrLabel10.Dpi = 254F;
            this.xrLabel10.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.xrLabel10.LocationFloat = new PointFloat(0F, 631.2225F);
            this.xrLabel10.Name = "xrLabel10";
            this.xrLabel10.Padding = new PaddingInfo(10, 0, 0, 0, 254F);
            this.xrLabel10.SizeF = new SizeF(232.1506F, 60F);
            this.xrLabel10.StylePriority.UseBorders = false;
            this.xrLabel10.StylePriority.UseFont = false;
            this.xrLabel10.StylePriority.UsePadding = false;
            this.xrLabel10.StylePriority.UseTextAlignment = false;
            this.xrLabel10.Text = "Logradouro:";
            this.xrLabel10.TextAlignment = TextAlignment.MiddleLeft;
            // 
            // xrLabel14
            // 
            this.xrLabel14.Borders = BorderSide.Bottom;
            this.xrLabel14.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "Pessoa.EnderecoPrincipal.Logradouro")});
            this.xrLabel14.Dpi = 254F;
            this.xrLabel14.Font = new Font("Segoe UI", 9.75F);
            this.xrLabel14.LocationFloat = new PointFloat(232.1506F, 631.2245F);
            this.xrLabel14.Name = "xrLabel14";
            this.xrLabel14.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel14.SizeF = new SizeF(1063.77F, 59.99988F);
            this.xrLabel14.StylePriority.UseBorders = false;
            this.xrLabel14.StylePriority.UseFont = false;
            this.xrLabel14.StylePriority.UseTextAlignment = false;
            this.xrLabel14.TextAlignment = TextAlignment.MiddleLeft;
            // 
            // xrLabel22
            // 
            this.xrLabel22.Borders = BorderSide.Left | BorderSide.Bottom;
            this.xrLabel22.Dpi = 254F;
            this.xrLabel22.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.xrLabel22.LocationFloat = new PointFloat(1295.921F, 631.2245F);
            this.xrLabel22.Name = "xrLabel22";
            this.xrLabel22.Padding = new PaddingInfo(11, 0, 0, 0, 254F);
            this.xrLabel22.SizeF = new SizeF(167.3223F, 60F);
            this.xrLabel22.StylePriority.UseBorders = false;
            this.xrLabel22.StylePriority.UseFont = false;
            this.xrLabel22.StylePriority.UsePadding = false;
            this.xrLabel22.StylePriority.UseTextAlignment = false;
            this.xrLabel22.Text = "Número:";
            this.xrLabel22.TextAlignment = TextAlignment.MiddleLeft;
            // 
            // xrLabel29
            // 
            this.xrLabel29.Borders = BorderSide.Bottom;
            this.xrLabel29.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "Pessoa.EnderecoPrincipal.Numero")});
            this.xrLabel29.Dpi = 254F;
            this.xrLabel29.Font = new Font("Segoe UI", 9.75F);
            this.xrLabel29.LocationFloat = new PointFloat(1463.243F, 631.2246F);
            this.xrLabel29.Name = "xrLabel29";
            this.xrLabel29.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel29.SizeF = new SizeF(170.0449F, 59.99994F);
            this.xrLabel29.StylePriority.UseBorders = false;
            this.xrLabel29.StylePriority.UseFont = false;
            this.xrLabel29.StylePriority.UseTextAlignment = false;
            this.xrLabel29.TextAlignment = TextAlignment.MiddleLeft;
            // 
            // xrLabel57
            // 
            this.xrLabel57.Borders = BorderSide.Right | BorderSide.Bottom;
            this.xrLabel57.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "Pessoa.EnderecoPrincipal.Cep")});
            this.xrLabel57.Dpi = 254F;
            this.xrLabel57.Font = new Font("Segoe UI", 9.75F);
            this.xrLabel57.LocationFloat = new PointFloat(1757.315F, 631.2247F);
            this.xrLabel57.Name = "xrLabel57";
            this.xrLabel57.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel57.SizeF = new SizeF(241.0519F, 59.99994F);
            this.xrLabel57.StylePriority.UseBorders = false;
            this.xrLabel57.StylePriority.UseFont = false;
            this.xrLabel57.StylePriority.UseTextAlignment = false;
            this.xrLabel57.TextAlignment = TextAlignment.MiddleLeft;
            // 
            // xrLabel56
            // 
            this.xrLabel56.Borders = BorderSide.Left | BorderSide.Bottom;
            this.xrLabel56.Dpi = 254F;
            this.xrLabel56.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.xrLabel56.LocationFloat = new PointFloat(1633.288F, 631.2246F);
            this.xrLabel56.Name = "xrLabel56";
            this.xrLabel56.Padding = new PaddingInfo(11, 0, 0, 0, 254F);
            this.xrLabel56.SizeF = new SizeF(124.0269F, 60F);
            this.xrLabel56.StylePriority.UseBorders = false;
            this.xrLabel56.StylePriority.UseFont = false;
            this.xrLabel56.StylePriority.UsePadding = false;
            this.xrLabel56.StylePriority.UseTextAlignment = false;
            this.xrLabel56.Text = "CEP:";
            this.xrLabel56.TextAlignment = TextAlignment.MiddleLeft;
            // 
            // xrLabel49
            // 
            this.xrLabel49.Borders = BorderSide.Bottom;
            this.xrLabel49.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "Pessoa.EnderecoPrincipal.Bairro")});
            this.xrLabel49.Dpi = 254F;
            this.xrLabel49.Font = new Font("Segoe UI", 9.75F);
            this.xrLabel49.LocationFloat = new PointFloat(139.553F, 691.2244F);
            this.xrLabel49.Name = "xrLabel49";
            this.xrLabel49.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel49.SizeF = new SizeF(431.8454F, 59.99982F);
            this.xrLabel49.StylePriority.UseBorders = false;
            this.xrLabel49.StylePriority.UseFont = false;
            this.xrLabel49.StylePriority.UseTextAlignment = false;
            this.xrLabel49.TextAlignment = TextAlignment.MiddleLeft;
            // 
            // xrLabel46
            // 
            this.xrLabel46.Borders = BorderSide.Left | BorderSide.Bottom;
            this.xrLabel46.Dpi = 254F;
            this.xrLabel46.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.xrLabel46.LocationFloat = new PointFloat(0F, 691.2225F);
            this.xrLabel46.Name = "xrLabel46";
            this.xrLabel46.Padding = new PaddingInfo(10, 0, 0, 0, 254F);
            this.xrLabel46.SizeF = new SizeF(139.553F, 60F);
            this.xrLabel46.StylePriority.UseBorders = false;
            this.xrLabel46.StylePriority.UseFont = false;
            this.xrLabel46.StylePriority.UsePadding = false;
            this.xrLabel46.StylePriority.UseTextAlignment = false;
            this.xrLabel46.Text = "Bairro:";
            this.xrLabel46.TextAlignment = TextAlignment.MiddleLeft;
            // 
            // xrLabel41
            // 
            this.xrLabel41.Borders = BorderSide.Bottom;
            this.xrLabel41.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "Pessoa.EnderecoPrincipal.Complemento")});
            this.xrLabel41.Dpi = 254F;
            this.xrLabel41.Font = new Font("Segoe UI", 9.75F);
            this.xrLabel41.LocationFloat = new PointFloat(822.964F, 691.2245F);
            this.xrLabel41.Name = "xrLabel41";
            this.xrLabel41.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel41.SizeF = new SizeF(414.939F, 59.99976F);
            this.xrLabel41.StylePriority.UseBorders = false;
            this.xrLabel41.StylePriority.UseFont = false;
            this.xrLabel41.StylePriority.UseTextAlignment = false;
            this.xrLabel41.TextAlignment = TextAlignment.MiddleLeft;
            this.xrLabel41.WordWrap = false;
            // 
            // xrLabel37
            // 
            this.xrLabel37.Borders = BorderSide.Left | BorderSide.Bottom;
            this.xrLabel37.Dpi = 254F;
            this.xrLabel37.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.xrLabel37.LocationFloat = new PointFloat(571.3984F, 691.2244F);
            this.xrLabel37.Name = "xrLabel37";
            this.xrLabel37.Padding = new PaddingInfo(11, 0, 0, 0, 254F);
            this.xrLabel37.SizeF = new SizeF(251.5656F, 59.99994F);
            this.xrLabel37.StylePriority.UseBorders = false;
            this.xrLabel37.StylePriority.UseFont = false;
            this.xrLabel37.StylePriority.UsePadding = false;
            this.xrLabel37.StylePriority.UseTextAlignment = false;
            this.xrLabel37.Text = "Complemento:";
            this.xrLabel37.TextAlignment = TextAlignment.MiddleLeft;
            // 
            // xrLabel59
            // 
            this.xrLabel59.Borders = BorderSide.Bottom;
            this.xrLabel59.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "Pessoa.EnderecoPrincipal.Municipio")});
            this.xrLabel59.Dpi = 254F;
            this.xrLabel59.Font = new Font("Segoe UI", 9.75F);
            this.xrLabel59.LocationFloat = new PointFloat(1377.709F, 691.2246F);
            this.xrLabel59.Name = "xrLabel59";
            this.xrLabel59.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel59.SizeF = new SizeF(475.5758F, 60F);
            this.xrLabel59.StylePriority.UseBorders = false;
            this.xrLabel59.StylePriority.UseFont = false;
            this.xrLabel59.StylePriority.UseTextAlignment = false;
            this.xrLabel59.TextAlignment = TextAlignment.MiddleLeft;
            this.xrLabel59.WordWrap = false;
            // 
            // xrLabel58
            // 
            this.xrLabel58.Borders = BorderSide.Left | BorderSide.Bottom;
            this.xrLabel58.Dpi = 254F;
            this.xrLabel58.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.xrLabel58.LocationFloat = new PointFloat(1237.903F, 691.2245F);
            this.xrLabel58.Name = "xrLabel58";
            this.xrLabel58.Padding = new PaddingInfo(11, 0, 0, 0, 254F);
            this.xrLabel58.SizeF = new SizeF(139.8055F, 60F);
            this.xrLabel58.StylePriority.UseBorders = false;
            this.xrLabel58.StylePriority.UseFont = false;
            this.xrLabel58.StylePriority.UsePadding = false;
            this.xrLabel58.StylePriority.UseTextAlignment = false;
            this.xrLabel58.Text = "Cidade:";
            this.xrLabel58.TextAlignment = TextAlignment.MiddleLeft;
            // 
            // xrLabel60
            // 
            this.xrLabel60.Borders = BorderSide.Right | BorderSide.Bottom;
            this.xrLabel60.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "Pessoa.EnderecoPrincipal.UF")});
            this.xrLabel60.Dpi = 254F;
            this.xrLabel60.Font = new Font("Segoe UI", 9.75F);
            this.xrLabel60.LocationFloat = new PointFloat(1927.404F, 691.2249F);
            this.xrLabel60.Name = "xrLabel60";
            this.xrLabel60.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel60.SizeF = new SizeF(70.96399F, 59.99982F);
            this.xrLabel60.StylePriority.UseBorders = false;
            this.xrLabel60.StylePriority.UseFont = false;
            this.xrLabel60.StylePriority.UseTextAlignment = false;
            this.xrLabel60.TextAlignment = TextAlignment.MiddleLeft;
            // 
            // xrLabel1
            // 
            this.xrLabel1.Borders = BorderSide.Left | BorderSide.Bottom;
            this.xrLabel1.Dpi = 254F;
            this.xrLabel1.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.xrLabel1.LocationFloat = new PointFloat(1853.285F, 691.2249F);
            this.xrLabel1.Name = "xrLabel1";
            this.xrLabel1.Padding = new PaddingInfo(11, 0, 0, 0, 254F);
            this.xrLabel1.SizeF = new SizeF(73.97729F, 59.99969F);
            this.xrLabel1.StylePriority.UseBorders = false;
            this.xrLabel1.StylePriority.UseFont = false;
            this.xrLabel1.StylePriority.UsePadding = false;
            this.xrLabel1.StylePriority.UseTextAlignment = false;
            this.xrLabel1.Text = "UF:";
            this.xrLabel1.TextAlignment = TextAlignment.MiddleLeft;
            // 
            // xrLabel91
            // 
            this.xrLabel91.BackColor = Color.LightGray;
            this.xrLabel91.Borders = BorderSide.Left | BorderSide.Bottom;
            this.xrLabel91.Dpi = 254F;
            this.xrLabel91.Font = new Font("Segoe UI", 8F, FontStyle.Bold);
            this.xrLabel91.LocationFloat = new PointFloat(88.58669F, 751.2242F);
            this.xrLabel91.Name = "xrLabel91";
            this.xrLabel91.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel91.SizeF = new SizeF(165.2324F, 49.99994F);
            this.xrLabel91.StylePriority.UseBackColor = false;
            this.xrLabel91.StylePriority.UseBorders = false;
            this.xrLabel91.StylePriority.UseFont = false;
            this.xrLabel91.StylePriority.UseTextAlignment = false;
            this.xrLabel91.Text = "Código";
            this.xrLabel91.TextAlignment = TextAlignment.MiddleCenter;
            // 
            // xrLabel83
            // 
            this.xrLabel83.BackColor = Color.LightGray;
            this.xrLabel83.Borders = BorderSide.Left | BorderSide.Bottom;
            this.xrLabel83.Dpi = 254F;
            this.xrLabel83.Font = new Font("Segoe UI", 8F, FontStyle.Bold);
            this.xrLabel83.LocationFloat = new PointFloat(1691.892F, 751.2252F);
            this.xrLabel83.Name = "xrLabel83";
            this.xrLabel83.Padding = new PaddingInfo(5, 10, 0, 0, 254F);
            this.xrLabel83.SizeF = new SizeF(126.0963F, 50F);
            this.xrLabel83.StylePriority.UseBackColor = false;
            this.xrLabel83.StylePriority.UseBorders = false;
            this.xrLabel83.StylePriority.UseFont = false;
            this.xrLabel83.StylePriority.UsePadding = false;
            this.xrLabel83.StylePriority.UseTextAlignment = false;
            this.xrLabel83.Text = "Acre.";
            this.xrLabel83.TextAlignment = TextAlignment.MiddleRight;
            // 
            // xrLabel81
            // 
            this.xrLabel81.BackColor = Color.LightGray;
            this.xrLabel81.Borders = BorderSide.Left | BorderSide.Bottom;
            this.xrLabel81.Dpi = 254F;
            this.xrLabel81.Font = new Font("Segoe UI", 8F, FontStyle.Bold);
            this.xrLabel81.LocationFloat = new PointFloat(959.8055F, 751.2251F);
            this.xrLabel81.Name = "xrLabel81";
            this.xrLabel81.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel81.SizeF = new SizeF(191F, 49.99921F);
            this.xrLabel81.StylePriority.UseBackColor = false;
            this.xrLabel81.StylePriority.UseBorders = false;
            this.xrLabel81.StylePriority.UseFont = false;
            this.xrLabel81.StylePriority.UseTextAlignment = false;
            this.xrLabel81.Text = "NCM";
            this.xrLabel81.TextAlignment = TextAlignment.MiddleCenter;
            // 
            // xrLabel23
            // 
            this.xrLabel23.BackColor = Color.LightGray;
            this.xrLabel23.Borders = BorderSide.Left | BorderSide.Bottom;
            this.xrLabel23.Dpi = 254F;
            this.xrLabel23.Font = new Font("Segoe UI", 8F, FontStyle.Bold);
            this.xrLabel23.LocationFloat = new PointFloat(0F, 751.2225F);
            this.xrLabel23.Name = "xrLabel23";
            this.xrLabel23.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel23.SizeF = new SizeF(88.08485F, 49.99994F);
            this.xrLabel23.StylePriority.UseBackColor = false;
            this.xrLabel23.StylePriority.UseBorders = false;
            this.xrLabel23.StylePriority.UseFont = false;
            this.xrLabel23.StylePriority.UseTextAlignment = false;
            this.xrLabel23.Text = "Item";
            this.xrLabel23.TextAlignment = TextAlignment.MiddleCenter;
            // 
            // lblDescricao
            // 
            this.lblDescricao.BackColor = Color.LightGray;
            this.lblDescricao.Borders = BorderSide.Left | BorderSide.Bottom;
            this.lblDescricao.Dpi = 254F;
            this.lblDescricao.Font = new Font("Segoe UI", 8F, FontStyle.Bold);
            this.lblDescricao.LocationFloat = new PointFloat(253.8192F, 751.2244F);
            this.lblDescricao.Name = "lblDescricao";
            this.lblDescricao.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.lblDescricao.SizeF = new SizeF(705.9861F, 49.99994F);
            this.lblDescricao.StylePriority.UseBackColor = false;
            this.lblDescricao.StylePriority.UseBorders = false;
            this.lblDescricao.StylePriority.UseFont = false;
            this.lblDescricao.StylePriority.UseTextAlignment = false;
            this.lblDescricao.Text = "Produto";
            this.lblDescricao.TextAlignment = TextAlignment.MiddleLeft;
            // 
            // xrLabel25
            // 
            this.xrLabel25.BackColor = Color.LightGray;
            this.xrLabel25.Borders = BorderSide.Left | BorderSide.Bottom;
            this.xrLabel25.Dpi = 254F;
            this.xrLabel25.Font = new Font("Segoe UI", 8F, FontStyle.Bold);
            this.xrLabel25.LocationFloat = new PointFloat(1150.806F, 751.2251F);
            this.xrLabel25.Name = "xrLabel25";
            this.xrLabel25.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel25.SizeF = new SizeF(135.9751F, 50.00006F);
            this.xrLabel25.StylePriority.UseBackColor = false;
            this.xrLabel25.StylePriority.UseBorders = false;
            this.xrLabel25.StylePriority.UseFont = false;
            this.xrLabel25.StylePriority.UseTextAlignment = false;
            this.xrLabel25.Text = "Qtd.";
            this.xrLabel25.TextAlignment = TextAlignment.MiddleCenter;
            // 
            // xrLabel26
            // 
            this.xrLabel26.BackColor = Color.LightGray;
            this.xrLabel26.Borders = BorderSide.Left | BorderSide.Bottom;
            this.xrLabel26.Dpi = 254F;
            this.xrLabel26.Font = new Font("Segoe UI", 8F, FontStyle.Bold);
            this.xrLabel26.LocationFloat = new PointFloat(1286.781F, 751.2252F);
            this.xrLabel26.Name = "xrLabel26";
            this.xrLabel26.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel26.SizeF = new SizeF(100.889F, 50F);
            this.xrLabel26.StylePriority.UseBackColor = false;
            this.xrLabel26.StylePriority.UseBorders = false;
            this.xrLabel26.StylePriority.UseFont = false;
            this.xrLabel26.StylePriority.UseTextAlignment = false;
            this.xrLabel26.Text = "Und.";
            this.xrLabel26.TextAlignment = TextAlignment.MiddleCenter;
            // 
            // xrLabel27
            // 
            this.xrLabel27.BackColor = Color.LightGray;
            this.xrLabel27.Borders = BorderSide.Left | BorderSide.Bottom;
            this.xrLabel27.Dpi = 254F;
            this.xrLabel27.Font = new Font("Segoe UI", 8F, FontStyle.Bold);
            this.xrLabel27.LocationFloat = new PointFloat(1387.67F, 751.2252F);
            this.xrLabel27.Name = "xrLabel27";
            this.xrLabel27.Padding = new PaddingInfo(5, 10, 0, 0, 254F);
            this.xrLabel27.SizeF = new SizeF(178.1261F, 50F);
            this.xrLabel27.StylePriority.UseBackColor = false;
            this.xrLabel27.StylePriority.UseBorders = false;
            this.xrLabel27.StylePriority.UseFont = false;
            this.xrLabel27.StylePriority.UsePadding = false;
            this.xrLabel27.StylePriority.UseTextAlignment = false;
            this.xrLabel27.Text = "Valor Unit.";
            this.xrLabel27.TextAlignment = TextAlignment.MiddleRight;
            // 
            // xrLabel28
            // 
            this.xrLabel28.BackColor = Color.LightGray;
            this.xrLabel28.Borders = BorderSide.Left | BorderSide.Bottom;
            this.xrLabel28.Dpi = 254F;
            this.xrLabel28.Font = new Font("Segoe UI", 8F, FontStyle.Bold);
            this.xrLabel28.LocationFloat = new PointFloat(1565.796F, 751.2252F);
            this.xrLabel28.Name = "xrLabel28";
            this.xrLabel28.Padding = new PaddingInfo(5, 10, 0, 0, 254F);
            this.xrLabel28.SizeF = new SizeF(126.0963F, 50F);
            this.xrLabel28.StylePriority.UseBackColor = false;
            this.xrLabel28.StylePriority.UseBorders = false;
            this.xrLabel28.StylePriority.UseFont = false;
            this.xrLabel28.StylePriority.UsePadding = false;
            this.xrLabel28.StylePriority.UseTextAlignment = false;
            this.xrLabel28.Text = "Desc.";
            this.xrLabel28.TextAlignment = TextAlignment.MiddleRight;
            // 
            // xrLabel30
            // 
            this.xrLabel30.BackColor = Color.LightGray;
            this.xrLabel30.Borders = BorderSide.Left | BorderSide.Right | BorderSide.Bottom;
            this.xrLabel30.Dpi = 254F;
            this.xrLabel30.Font = new Font("Segoe UI", 8F, FontStyle.Bold);
            this.xrLabel30.LocationFloat = new PointFloat(1817.989F, 751.2252F);
            this.xrLabel30.Name = "xrLabel30";
            this.xrLabel30.Padding = new PaddingInfo(5, 10, 0, 0, 254F);
            this.xrLabel30.SizeF = new SizeF(180.3778F, 49.99994F);
            this.xrLabel30.StylePriority.UseBackColor = false;
            this.xrLabel30.StylePriority.UseBorders = false;
            this.xrLabel30.StylePriority.UseFont = false;
            this.xrLabel30.StylePriority.UsePadding = false;
            this.xrLabel30.StylePriority.UseTextAlignment = false;
            this.xrLabel30.Text = "Valor total";
            this.xrLabel30.TextAlignment = TextAlignment.MiddleRight;
            // 
            // DetailReport
            // 
            this.DetailReport.Bands.AddRange(new Band[] {
            this.Detail1});
            this.DetailReport.DataMember = "Itens";
            this.DetailReport.DataSource = this.bindingSource1;
            this.DetailReport.Dpi = 254F;
            this.DetailReport.Level = 0;
            this.DetailReport.Name = "DetailReport";
            // 
            // Detail1
            // 
            this.Detail1.Controls.AddRange(new XRControl[] {
            this.xrLabel39,
            this.xrLabel92,
            this.xrLabel84,
            this.xrLabel82,
            this.xrLabel75,
            this.descricao,
            this.xrLabel33,
            this.xrLabel34,
            this.xrLabel35,
            this.xrLabel36,
            this.xrLabel38,
            this.xrLabel24});
            this.Detail1.Dpi = 254F;
            this.Detail1.HeightF = 86.00008F;
            this.Detail1.Name = "Detail1";
            // 
            // xrLabel39
            // 
            this.xrLabel39.BorderDashStyle = BorderDashStyle.Dot;
            this.xrLabel39.Borders = BorderSide.Bottom;
            this.xrLabel39.Dpi = 254F;
            this.xrLabel39.Font = new Font("Segoe UI", 8.25F);
            this.xrLabel39.LocationFloat = new PointFloat(0.3686523F, 80.33044F);
            this.xrLabel39.Name = "xrLabel39";
            this.xrLabel39.Padding = new PaddingInfo(257, 5, 0, 0, 254F);
            this.xrLabel39.SizeF = new SizeF(1998.219F, 5.66964F);
            this.xrLabel39.StylePriority.UseBorderDashStyle = false;
            this.xrLabel39.StylePriority.UseBorders = false;
            this.xrLabel39.StylePriority.UseFont = false;
            this.xrLabel39.StylePriority.UsePadding = false;
            this.xrLabel39.StylePriority.UseTextAlignment = false;
            this.xrLabel39.TextAlignment = TextAlignment.TopLeft;
            // 
            // xrLabel92
            // 
            this.xrLabel92.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "Itens.Codigo")});
            this.xrLabel92.Dpi = 254F;
            this.xrLabel92.Font = new Font("Segoe UI", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.xrLabel92.LocationFloat = new PointFloat(88.96473F, 6.866455E-05F);
            this.xrLabel92.Name = "xrLabel92";
            this.xrLabel92.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel92.SizeF = new SizeF(165.2324F, 42.99993F);
            this.xrLabel92.StylePriority.UseFont = false;
            // 
            // xrLabel84
            // 
            this.xrLabel84.BorderDashStyle = BorderDashStyle.Solid;
            this.xrLabel84.Borders = BorderSide.None;
            this.xrLabel84.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "Itens.Acrescimo", "{0:#0.00##}")});
            this.xrLabel84.Dpi = 254F;
            this.xrLabel84.Font = new Font("Segoe UI", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.xrLabel84.LocationFloat = new PointFloat(1695.804F, 43.00008F);
            this.xrLabel84.Name = "xrLabel84";
            this.xrLabel84.Padding = new PaddingInfo(5, 10, 0, 0, 254F);
            this.xrLabel84.SizeF = new SizeF(126.0964F, 43F);
            this.xrLabel84.StylePriority.UseBorderDashStyle = false;
            this.xrLabel84.StylePriority.UseBorders = false;
            this.xrLabel84.StylePriority.UseFont = false;
            this.xrLabel84.StylePriority.UsePadding = false;
            this.xrLabel84.StylePriority.UseTextAlignment = false;
            this.xrLabel84.TextAlignment = TextAlignment.TopRight;
            // 
            // xrLabel82
            // 
            this.xrLabel82.BorderDashStyle = BorderDashStyle.Solid;
            this.xrLabel82.Borders = BorderSide.None;
            this.xrLabel82.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "Itens.NcmNbsCodigo")});
            this.xrLabel82.Dpi = 254F;
            this.xrLabel82.Font = new Font("Segoe UI", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.xrLabel82.LocationFloat = new PointFloat(963.717F, 43.00008F);
            this.xrLabel82.Name = "xrLabel82";
            this.xrLabel82.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel82.SizeF = new SizeF(191F, 43F);
            this.xrLabel82.StylePriority.UseBorderDashStyle = false;
            this.xrLabel82.StylePriority.UseBorders = false;
            this.xrLabel82.StylePriority.UseFont = false;
            this.xrLabel82.StylePriority.UseTextAlignment = false;
            this.xrLabel82.TextAlignment = TextAlignment.TopCenter;
            // 
            // xrLabel75
            // 
            this.xrLabel75.BorderDashStyle = BorderDashStyle.Solid;
            this.xrLabel75.Borders = BorderSide.Left;
            this.xrLabel75.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "Itens.Numero")});
            this.xrLabel75.Dpi = 254F;
            this.xrLabel75.Font = new Font("Segoe UI", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.xrLabel75.LocationFloat = new PointFloat(0F, 0F);
            this.xrLabel75.Name = "xrLabel75";
            this.xrLabel75.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel75.SizeF = new SizeF(88.96473F, 43F);
            this.xrLabel75.StylePriority.UseBorderDashStyle = false;
            this.xrLabel75.StylePriority.UseBorders = false;
            this.xrLabel75.StylePriority.UseFont = false;
            this.xrLabel75.StylePriority.UseTextAlignment = false;
            xrSummary1.Func = SummaryFunc.RecordNumber;
            this.xrLabel75.Summary = xrSummary1;
            this.xrLabel75.TextAlignment = TextAlignment.TopCenter;
            // 
            // descricao
            // 
            this.descricao.BorderDashStyle = BorderDashStyle.Solid;
            this.descricao.Borders = BorderSide.Right;
            this.descricao.CanGrow = false;
            this.descricao.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "Itens.Descricao")});
            this.descricao.Dpi = 254F;
            this.descricao.Font = new Font("Segoe UI", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.descricao.LocationFloat = new PointFloat(254.1971F, 6.866455E-05F);
            this.descricao.Name = "descricao";
            this.descricao.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.descricao.SizeF = new SizeF(1744.39F, 43F);
            this.descricao.StylePriority.UseBorderDashStyle = false;
            this.descricao.StylePriority.UseBorders = false;
            this.descricao.StylePriority.UseFont = false;
            this.descricao.StylePriority.UseTextAlignment = false;
            this.descricao.TextAlignment = TextAlignment.TopLeft;
            // 
            // xrLabel33
            // 
            this.xrLabel33.BorderDashStyle = BorderDashStyle.Solid;
            this.xrLabel33.Borders = BorderSide.None;
            this.xrLabel33.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "Itens.Quantidade", "{0:#0.00#}")});
            this.xrLabel33.Dpi = 254F;
            this.xrLabel33.Font = new Font("Segoe UI", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.xrLabel33.LocationFloat = new PointFloat(1154.717F, 43.00008F);
            this.xrLabel33.Name = "xrLabel33";
            this.xrLabel33.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel33.SizeF = new SizeF(135.9751F, 43F);
            this.xrLabel33.StylePriority.UseBorderDashStyle = false;
            this.xrLabel33.StylePriority.UseBorders = false;
            this.xrLabel33.StylePriority.UseFont = false;
            this.xrLabel33.StylePriority.UseTextAlignment = false;
            this.xrLabel33.Text = "xrLabel33";
            this.xrLabel33.TextAlignment = TextAlignment.TopRight;
            // 
            // xrLabel34
            // 
            this.xrLabel34.BorderDashStyle = BorderDashStyle.Solid;
            this.xrLabel34.Borders = BorderSide.None;
            this.xrLabel34.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "Itens.UnidadeMedidaSigla")});
            this.xrLabel34.Dpi = 254F;
            this.xrLabel34.Font = new Font("Segoe UI", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.xrLabel34.LocationFloat = new PointFloat(1290.692F, 43.00007F);
            this.xrLabel34.Name = "xrLabel34";
            this.xrLabel34.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel34.SizeF = new SizeF(100.889F, 43F);
            this.xrLabel34.StylePriority.UseBorderDashStyle = false;
            this.xrLabel34.StylePriority.UseBorders = false;
            this.xrLabel34.StylePriority.UseFont = false;
            this.xrLabel34.StylePriority.UseTextAlignment = false;
            this.xrLabel34.TextAlignment = TextAlignment.TopRight;
            // 
            // xrLabel35
            // 
            this.xrLabel35.BorderDashStyle = BorderDashStyle.Solid;
            this.xrLabel35.Borders = BorderSide.None;
            this.xrLabel35.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "Itens.ValorUnitario", "{0:#0.00##}")});
            this.xrLabel35.Dpi = 254F;
            this.xrLabel35.Font = new Font("Segoe UI", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.xrLabel35.LocationFloat = new PointFloat(1391.581F, 43.00008F);
            this.xrLabel35.Name = "xrLabel35";
            this.xrLabel35.Padding = new PaddingInfo(5, 10, 0, 0, 254F);
            this.xrLabel35.SizeF = new SizeF(178.126F, 43F);
            this.xrLabel35.StylePriority.UseBorderDashStyle = false;
            this.xrLabel35.StylePriority.UseBorders = false;
            this.xrLabel35.StylePriority.UseFont = false;
            this.xrLabel35.StylePriority.UsePadding = false;
            this.xrLabel35.StylePriority.UseTextAlignment = false;
            this.xrLabel35.TextAlignment = TextAlignment.TopRight;
            // 
            // xrLabel36
            // 
            this.xrLabel36.BorderDashStyle = BorderDashStyle.Solid;
            this.xrLabel36.Borders = BorderSide.None;
            this.xrLabel36.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "Itens.Desconto", "{0:#0.00##}")});
            this.xrLabel36.Dpi = 254F;
            this.xrLabel36.Font = new Font("Segoe UI", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.xrLabel36.LocationFloat = new PointFloat(1569.707F, 43.00007F);
            this.xrLabel36.Name = "xrLabel36";
            this.xrLabel36.Padding = new PaddingInfo(5, 10, 0, 0, 254F);
            this.xrLabel36.SizeF = new SizeF(126.0964F, 43F);
            this.xrLabel36.StylePriority.UseBorderDashStyle = false;
            this.xrLabel36.StylePriority.UseBorders = false;
            this.xrLabel36.StylePriority.UseFont = false;
            this.xrLabel36.StylePriority.UsePadding = false;
            this.xrLabel36.StylePriority.UseTextAlignment = false;
            this.xrLabel36.TextAlignment = TextAlignment.TopRight;
            // 
            // xrLabel38
            // 
            this.xrLabel38.BorderDashStyle = BorderDashStyle.Solid;
            this.xrLabel38.Borders = BorderSide.Right;
            this.xrLabel38.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "Itens.ValorTotal", "{0:#0.00##}")});
            this.xrLabel38.Dpi = 254F;
            this.xrLabel38.Font = new Font("Segoe UI", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.xrLabel38.LocationFloat = new PointFloat(1821.9F, 43.00008F);
            this.xrLabel38.Name = "xrLabel38";
            this.xrLabel38.Padding = new PaddingInfo(5, 10, 0, 0, 254F);
            this.xrLabel38.SizeF = new SizeF(176.6871F, 43F);
            this.xrLabel38.StylePriority.UseBorderDashStyle = false;
            this.xrLabel38.StylePriority.UseBorders = false;
            this.xrLabel38.StylePriority.UseFont = false;
            this.xrLabel38.StylePriority.UsePadding = false;
            this.xrLabel38.StylePriority.UseTextAlignment = false;
            this.xrLabel38.TextAlignment = TextAlignment.TopRight;
            // 
            // xrLabel24
            // 
            this.xrLabel24.BorderDashStyle = BorderDashStyle.Solid;
            this.xrLabel24.Borders = BorderSide.Left;
            this.xrLabel24.Dpi = 254F;
            this.xrLabel24.Font = new Font("Segoe UI", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.xrLabel24.LocationFloat = new PointFloat(0F, 43.00007F);
            this.xrLabel24.Name = "xrLabel24";
            this.xrLabel24.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel24.SizeF = new SizeF(963.7171F, 43.00001F);
            this.xrLabel24.StylePriority.UseBorderDashStyle = false;
            this.xrLabel24.StylePriority.UseBorders = false;
            this.xrLabel24.StylePriority.UseFont = false;
            this.xrLabel24.StylePriority.UseTextAlignment = false;
            this.xrLabel24.TextAlignment = TextAlignment.TopCenter;
            // 
            // bindingSource1
            // 
            this.bindingSource1.DataSource = typeof(MelriRa.Infrastructure.Crosscutting.Report.Models.Movimentacoes.MovimentacaoReport);
            // 
            // GroupFooter1
            // 
            this.GroupFooter1.Controls.AddRange(new XRControl[] {
            this.xrLabel69,
            this.xrLabel70,
            this.lblMensagemRodape,
            this.xrLabel68,
            this.xrLabel32,
            this.xrLabel80,
            this.xrLabel78,
            this.xrLabel77,
            this.xrLabel40,
            this.xrLabel42,
            this.xrPanel3,
            this.xrLabel85,
            this.xrLabel86,
            this.xrLabel87,
            this.xrLabel88,
            this.xrLabel66,
            this.xrLabel65,
            this.xrLabel51,
            this.xrLabel50,
            this.xrLabel48,
            this.xrLabel47,
            this.xrLabel45,
            this.xrLabel44,
            this.xrLabel52,
            this.xrLabel53,
            this.xrLabel54,
            this.xrLabel55,
            this.xrLabel62,
            this.xrLabel61,
            this.xrLabel43});
            this.GroupFooter1.Dpi = 254F;
            this.GroupFooter1.HeightF = 545.1198F;
            this.GroupFooter1.Name = "GroupFooter1";
            // 
            // xrLabel69
            // 
            this.xrLabel69.Borders = BorderSide.Left | BorderSide.Bottom;
            this.xrLabel69.Dpi = 254F;
            this.xrLabel69.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.xrLabel69.LocationFloat = new PointFloat(0F, 298.0005F);
            this.xrLabel69.Name = "xrLabel69";
            this.xrLabel69.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel69.SizeF = new SizeF(366.8486F, 49.65865F);
            this.xrLabel69.StylePriority.UseBorders = false;
            this.xrLabel69.StylePriority.UseFont = false;
            this.xrLabel69.StylePriority.UseTextAlignment = false;
            this.xrLabel69.Text = "Forma de pagamento:";
            this.xrLabel69.TextAlignment = TextAlignment.MiddleLeft;
            // 
            // xrLabel70
            // 
            this.xrLabel70.Borders = BorderSide.Right | BorderSide.Bottom;
            this.xrLabel70.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "FormaPagamentoDescricao")});
            this.xrLabel70.Dpi = 254F;
            this.xrLabel70.Font = new Font("Segoe UI", 9.75F);
            this.xrLabel70.LocationFloat = new PointFloat(367.136F, 298.0005F);
            this.xrLabel70.Name = "xrLabel70";
            this.xrLabel70.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel70.SizeF = new SizeF(1149.807F, 49.65866F);
            this.xrLabel70.StylePriority.UseBorders = false;
            this.xrLabel70.StylePriority.UseFont = false;
            this.xrLabel70.StylePriority.UseTextAlignment = false;
            this.xrLabel70.TextAlignment = TextAlignment.MiddleLeft;
            // 
            // lblMensagemRodape
            // 
            this.lblMensagemRodape.Borders = BorderSide.Left | BorderSide.Right | BorderSide.Bottom;
            this.lblMensagemRodape.CanGrow = false;
            this.lblMensagemRodape.Dpi = 254F;
            this.lblMensagemRodape.Font = new Font("Segoe UI", 6.75F);
            this.lblMensagemRodape.LocationFloat = new PointFloat(0F, 513.709F);
            this.lblMensagemRodape.Multiline = true;
            this.lblMensagemRodape.Name = "lblMensagemRodape";
            this.lblMensagemRodape.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.lblMensagemRodape.SizeF = new SizeF(1998.587F, 31.4108F);
            this.lblMensagemRodape.StylePriority.UseBorders = false;
            this.lblMensagemRodape.StylePriority.UseFont = false;
            this.lblMensagemRodape.StylePriority.UseTextAlignment = false;
            this.lblMensagemRodape.TextAlignment = TextAlignment.TopCenter;
            // 
            // xrLabel68
            // 
            this.xrLabel68.Borders = BorderSide.Top | BorderSide.Right | BorderSide.Bottom;
            this.xrLabel68.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "TotalServicos", "{0:#,0.00}")});
            this.xrLabel68.Dpi = 254F;
            this.xrLabel68.Font = new Font("Segoe UI", 9.75F);
            this.xrLabel68.LocationFloat = new PointFloat(1686.161F, 149.0003F);
            this.xrLabel68.Name = "xrLabel68";
            this.xrLabel68.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel68.SizeF = new SizeF(312.4261F, 49.00024F);
            this.xrLabel68.StylePriority.UseBorders = false;
            this.xrLabel68.StylePriority.UseFont = false;
            this.xrLabel68.StylePriority.UseTextAlignment = false;
            xrSummary2.FormatString = "{0:#,0.00}";
            this.xrLabel68.Summary = xrSummary2;
            this.xrLabel68.TextAlignment = TextAlignment.MiddleRight;
            // 
            // xrLabel32
            // 
            this.xrLabel32.Borders = BorderSide.Left | BorderSide.Top | BorderSide.Bottom;
            this.xrLabel32.Dpi = 254F;
            this.xrLabel32.Font = new Font("Segoe UI", 9.75F);
            this.xrLabel32.LocationFloat = new PointFloat(1166.79F, 149.0003F);
            this.xrLabel32.Name = "xrLabel32";
            this.xrLabel32.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel32.SizeF = new SizeF(519.3715F, 48.82957F);
            this.xrLabel32.StylePriority.UseBorders = false;
            this.xrLabel32.StylePriority.UseFont = false;
            this.xrLabel32.StylePriority.UsePadding = false;
            this.xrLabel32.StylePriority.UseTextAlignment = false;
            this.xrLabel32.Text = "Total dos serviços:";
            this.xrLabel32.TextAlignment = TextAlignment.MiddleRight;
            // 
            // xrLabel80
            // 
            this.xrLabel80.Borders = BorderSide.None;
            this.xrLabel80.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "SomaQuantidadesItensNaoCancelados", "{0:#0.00#}")});
            this.xrLabel80.Dpi = 254F;
            this.xrLabel80.Font = new Font("Segoe UI Semibold", 9.75F);
            this.xrLabel80.LocationFloat = new PointFloat(1101.852F, 0F);
            this.xrLabel80.Name = "xrLabel80";
            this.xrLabel80.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel80.SizeF = new SizeF(194.0686F, 50F);
            this.xrLabel80.StylePriority.UseBorders = false;
            this.xrLabel80.StylePriority.UseFont = false;
            this.xrLabel80.StylePriority.UseTextAlignment = false;
            xrSummary3.Func = SummaryFunc.RecordNumber;
            this.xrLabel80.Summary = xrSummary3;
            this.xrLabel80.TextAlignment = TextAlignment.MiddleRight;
            // 
            // xrLabel78
            // 
            this.xrLabel78.Borders = BorderSide.Top | BorderSide.Right;
            this.xrLabel78.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "NumeroItensNaoCancelados")});
            this.xrLabel78.Dpi = 254F;
            this.xrLabel78.Font = new Font("Segoe UI", 9.75F);
            this.xrLabel78.LocationFloat = new PointFloat(1686.265F, 49.99995F);
            this.xrLabel78.Name = "xrLabel78";
            this.xrLabel78.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel78.SizeF = new SizeF(312.3221F, 49.99998F);
            this.xrLabel78.StylePriority.UseBorders = false;
            this.xrLabel78.StylePriority.UseFont = false;
            this.xrLabel78.StylePriority.UseTextAlignment = false;
            xrSummary4.Func = SummaryFunc.RecordNumber;
            this.xrLabel78.Summary = xrSummary4;
            this.xrLabel78.TextAlignment = TextAlignment.MiddleRight;
            // 
            // xrLabel77
            // 
            this.xrLabel77.Borders = BorderSide.Left | BorderSide.Top;
            this.xrLabel77.Dpi = 254F;
            this.xrLabel77.Font = new Font("Segoe UI", 9.75F);
            this.xrLabel77.LocationFloat = new PointFloat(0F, 50F);
            this.xrLabel77.Name = "xrLabel77";
            this.xrLabel77.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel77.SizeF = new SizeF(1686.161F, 50F);
            this.xrLabel77.StylePriority.UseBorders = false;
            this.xrLabel77.StylePriority.UseFont = false;
            this.xrLabel77.StylePriority.UsePadding = false;
            this.xrLabel77.StylePriority.UseTextAlignment = false;
            this.xrLabel77.Text = "Quantidade de item(ns) não cancelado(s):";
            this.xrLabel77.TextAlignment = TextAlignment.MiddleRight;
            // 
            // xrLabel40
            // 
            this.xrLabel40.Borders = BorderSide.Left;
            this.xrLabel40.Dpi = 254F;
            this.xrLabel40.Font = new Font("Segoe UI Semibold", 9.75F);
            this.xrLabel40.LocationFloat = new PointFloat(0F, 0F);
            this.xrLabel40.Name = "xrLabel40";
            this.xrLabel40.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel40.SizeF = new SizeF(1101.851F, 50F);
            this.xrLabel40.StylePriority.UseBorders = false;
            this.xrLabel40.StylePriority.UseFont = false;
            this.xrLabel40.StylePriority.UseTextAlignment = false;
            xrSummary5.Func = SummaryFunc.RecordNumber;
            this.xrLabel40.Summary = xrSummary5;
            this.xrLabel40.TextAlignment = TextAlignment.MiddleRight;
            // 
            // xrLabel42
            // 
            this.xrLabel42.Borders = BorderSide.Right;
            this.xrLabel42.Dpi = 254F;
            this.xrLabel42.Font = new Font("Segoe UI Semibold", 9.75F);
            this.xrLabel42.LocationFloat = new PointFloat(1296.106F, 0F);
            this.xrLabel42.Name = "xrLabel42";
            this.xrLabel42.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel42.SizeF = new SizeF(702.4812F, 50F);
            this.xrLabel42.StylePriority.UseBorders = false;
            this.xrLabel42.StylePriority.UseFont = false;
            this.xrLabel42.StylePriority.UseTextAlignment = false;
            xrSummary6.Func = SummaryFunc.RecordNumber;
            this.xrLabel42.Summary = xrSummary6;
            this.xrLabel42.TextAlignment = TextAlignment.MiddleRight;
            // 
            // xrPanel3
            // 
            this.xrPanel3.Borders = BorderSide.Bottom;
            this.xrPanel3.Controls.AddRange(new XRControl[] {
            this.xrLabel67});
            this.xrPanel3.Dpi = 254F;
            this.xrPanel3.LocationFloat = new PointFloat(1517.23F, 298.0005F);
            this.xrPanel3.Name = "xrPanel3";
            this.xrPanel3.SizeF = new SizeF(168.931F, 215.7085F);
            this.xrPanel3.StylePriority.UseBorders = false;
            // 
            // xrLabel67
            // 
            this.xrLabel67.Borders = BorderSide.None;
            this.xrLabel67.Dpi = 254F;
            this.xrLabel67.Font = new Font("Segoe UI", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.xrLabel67.LocationFloat = new PointFloat(14.41676F, 11.77092F);
            this.xrLabel67.Name = "xrLabel67";
            this.xrLabel67.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel67.SizeF = new SizeF(119.2189F, 58.41998F);
            this.xrLabel67.StylePriority.UseBorders = false;
            this.xrLabel67.StylePriority.UseFont = false;
            this.xrLabel67.Text = "Total";
            // 
            // xrLabel85
            // 
            this.xrLabel85.Borders = BorderSide.Left | BorderSide.Top | BorderSide.Bottom;
            this.xrLabel85.Dpi = 254F;
            this.xrLabel85.Font = new Font("Segoe UI", 9.75F);
            this.xrLabel85.LocationFloat = new PointFloat(0F, 149.5123F);
            this.xrLabel85.Name = "xrLabel85";
            this.xrLabel85.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel85.SizeF = new SizeF(302.6461F, 48.82957F);
            this.xrLabel85.StylePriority.UseBorders = false;
            this.xrLabel85.StylePriority.UseFont = false;
            this.xrLabel85.StylePriority.UseTextAlignment = false;
            this.xrLabel85.Text = "Total peso bruto:";
            this.xrLabel85.TextAlignment = TextAlignment.MiddleRight;
            // 
            // xrLabel86
            // 
            this.xrLabel86.Borders = BorderSide.Top | BorderSide.Bottom;
            this.xrLabel86.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "TotalPesoBruto", "{0:#,0.000}")});
            this.xrLabel86.Dpi = 254F;
            this.xrLabel86.Font = new Font("Segoe UI", 9.75F);
            this.xrLabel86.LocationFloat = new PointFloat(302.7262F, 149.3416F);
            this.xrLabel86.Name = "xrLabel86";
            this.xrLabel86.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel86.SizeF = new SizeF(254F, 48.82957F);
            this.xrLabel86.StylePriority.UseBorders = false;
            this.xrLabel86.StylePriority.UseFont = false;
            this.xrLabel86.StylePriority.UseTextAlignment = false;
            this.xrLabel86.TextAlignment = TextAlignment.MiddleRight;
            // 
            // xrLabel87
            // 
            this.xrLabel87.Borders = BorderSide.Left | BorderSide.Top | BorderSide.Bottom;
            this.xrLabel87.Dpi = 254F;
            this.xrLabel87.Font = new Font("Segoe UI", 9.75F);
            this.xrLabel87.LocationFloat = new PointFloat(556.7262F, 149.0003F);
            this.xrLabel87.Name = "xrLabel87";
            this.xrLabel87.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel87.SizeF = new SizeF(356.0632F, 48.82957F);
            this.xrLabel87.StylePriority.UseBorders = false;
            this.xrLabel87.StylePriority.UseFont = false;
            this.xrLabel87.StylePriority.UseTextAlignment = false;
            this.xrLabel87.Text = "Total peso líquido:";
            this.xrLabel87.TextAlignment = TextAlignment.MiddleRight;
            // 
            // xrLabel88
            // 
            this.xrLabel88.Borders = BorderSide.Top | BorderSide.Bottom;
            this.xrLabel88.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "TotalPesoLiquido", "{0:#,0.000}")});
            this.xrLabel88.Dpi = 254F;
            this.xrLabel88.Font = new Font("Segoe UI", 9.75F);
            this.xrLabel88.LocationFloat = new PointFloat(912.7896F, 149.0003F);
            this.xrLabel88.Name = "xrLabel88";
            this.xrLabel88.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel88.SizeF = new SizeF(254F, 48.82956F);
            this.xrLabel88.StylePriority.UseBorders = false;
            this.xrLabel88.StylePriority.UseFont = false;
            this.xrLabel88.StylePriority.UseTextAlignment = false;
            xrSummary7.FormatString = "{0:#,0.00}";
            this.xrLabel88.Summary = xrSummary7;
            this.xrLabel88.TextAlignment = TextAlignment.MiddleRight;
            // 
            // xrLabel66
            // 
            this.xrLabel66.Borders = BorderSide.Right | BorderSide.Bottom;
            this.xrLabel66.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "TotalOutrasDespesas", "{0:#,0.00}")});
            this.xrLabel66.Dpi = 254F;
            this.xrLabel66.Font = new Font("Segoe UI", 9.75F);
            this.xrLabel66.LocationFloat = new PointFloat(1686.265F, 248.0005F);
            this.xrLabel66.Name = "xrLabel66";
            this.xrLabel66.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel66.SizeF = new SizeF(312.3221F, 49.99997F);
            this.xrLabel66.StylePriority.UseBorders = false;
            this.xrLabel66.StylePriority.UseFont = false;
            this.xrLabel66.StylePriority.UseTextAlignment = false;
            this.xrLabel66.TextAlignment = TextAlignment.MiddleRight;
            // 
            // xrLabel65
            // 
            this.xrLabel65.Borders = BorderSide.Bottom;
            this.xrLabel65.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "TotalSeguro", "{0:#,0.00}")});
            this.xrLabel65.Dpi = 254F;
            this.xrLabel65.Font = new Font("Segoe UI", 9.75F);
            this.xrLabel65.LocationFloat = new PointFloat(912.7896F, 248.0005F);
            this.xrLabel65.Name = "xrLabel65";
            this.xrLabel65.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel65.SizeF = new SizeF(253.9999F, 49.99998F);
            this.xrLabel65.StylePriority.UseBorders = false;
            this.xrLabel65.StylePriority.UseFont = false;
            this.xrLabel65.StylePriority.UseTextAlignment = false;
            this.xrLabel65.Text = "xrLabel50";
            this.xrLabel65.TextAlignment = TextAlignment.MiddleRight;
            // 
            // xrLabel51
            // 
            this.xrLabel51.Borders = BorderSide.Bottom;
            this.xrLabel51.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "TotalFrete", "{0:#,0.00}")});
            this.xrLabel51.Dpi = 254F;
            this.xrLabel51.Font = new Font("Segoe UI", 9.75F);
            this.xrLabel51.LocationFloat = new PointFloat(912.7894F, 198.0005F);
            this.xrLabel51.Name = "xrLabel51";
            this.xrLabel51.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel51.SizeF = new SizeF(254F, 50F);
            this.xrLabel51.StylePriority.UseBorders = false;
            this.xrLabel51.StylePriority.UseFont = false;
            this.xrLabel51.StylePriority.UseTextAlignment = false;
            this.xrLabel51.Text = "xrLabel48";
            this.xrLabel51.TextAlignment = TextAlignment.MiddleRight;
            // 
            // xrLabel50
            // 
            this.xrLabel50.Borders = BorderSide.Bottom;
            this.xrLabel50.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "TotalIpi", "{0:#,0.00}")});
            this.xrLabel50.Dpi = 254F;
            this.xrLabel50.Font = new Font("Segoe UI", 9.75F);
            this.xrLabel50.LocationFloat = new PointFloat(302.7262F, 198.1712F);
            this.xrLabel50.Name = "xrLabel50";
            this.xrLabel50.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel50.SizeF = new SizeF(254F, 49.8293F);
            this.xrLabel50.StylePriority.UseBorders = false;
            this.xrLabel50.StylePriority.UseFont = false;
            this.xrLabel50.StylePriority.UseTextAlignment = false;
            this.xrLabel50.Text = "xrLabel47";
            this.xrLabel50.TextAlignment = TextAlignment.MiddleRight;
            // 
            // xrLabel48
            // 
            this.xrLabel48.Borders = BorderSide.Left | BorderSide.Bottom;
            this.xrLabel48.Dpi = 254F;
            this.xrLabel48.Font = new Font("Segoe UI", 9.75F);
            this.xrLabel48.LocationFloat = new PointFloat(0F, 198.3419F);
            this.xrLabel48.Name = "xrLabel48";
            this.xrLabel48.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel48.SizeF = new SizeF(302.7262F, 49.65865F);
            this.xrLabel48.StylePriority.UseBorders = false;
            this.xrLabel48.StylePriority.UseFont = false;
            this.xrLabel48.StylePriority.UseTextAlignment = false;
            this.xrLabel48.Text = "Total IPI:";
            this.xrLabel48.TextAlignment = TextAlignment.MiddleRight;
            // 
            // xrLabel47
            // 
            this.xrLabel47.Borders = BorderSide.Left | BorderSide.Bottom;
            this.xrLabel47.Dpi = 254F;
            this.xrLabel47.Font = new Font("Segoe UI", 9.75F);
            this.xrLabel47.LocationFloat = new PointFloat(556.7267F, 198.0005F);
            this.xrLabel47.Name = "xrLabel47";
            this.xrLabel47.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel47.SizeF = new SizeF(356.0627F, 50F);
            this.xrLabel47.StylePriority.UseBorders = false;
            this.xrLabel47.StylePriority.UseFont = false;
            this.xrLabel47.StylePriority.UseTextAlignment = false;
            this.xrLabel47.Text = "Total frete:";
            this.xrLabel47.TextAlignment = TextAlignment.MiddleRight;
            // 
            // xrLabel45
            // 
            this.xrLabel45.Borders = BorderSide.Left | BorderSide.Bottom;
            this.xrLabel45.Dpi = 254F;
            this.xrLabel45.Font = new Font("Segoe UI", 9.75F);
            this.xrLabel45.LocationFloat = new PointFloat(0F, 248.0005F);
            this.xrLabel45.Name = "xrLabel45";
            this.xrLabel45.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel45.SizeF = new SizeF(912.7894F, 49.99998F);
            this.xrLabel45.StylePriority.UseBorders = false;
            this.xrLabel45.StylePriority.UseFont = false;
            this.xrLabel45.StylePriority.UseTextAlignment = false;
            this.xrLabel45.Text = "Total seguro:";
            this.xrLabel45.TextAlignment = TextAlignment.MiddleRight;
            // 
            // xrLabel44
            // 
            this.xrLabel44.Borders = BorderSide.Left | BorderSide.Bottom;
            this.xrLabel44.Dpi = 254F;
            this.xrLabel44.Font = new Font("Segoe UI", 9.75F);
            this.xrLabel44.LocationFloat = new PointFloat(1167.077F, 248.0005F);
            this.xrLabel44.Name = "xrLabel44";
            this.xrLabel44.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel44.SizeF = new SizeF(519.084F, 50F);
            this.xrLabel44.StylePriority.UseBorders = false;
            this.xrLabel44.StylePriority.UseFont = false;
            this.xrLabel44.StylePriority.UseTextAlignment = false;
            this.xrLabel44.Text = "Total outras despesas:";
            this.xrLabel44.TextAlignment = TextAlignment.MiddleRight;
            // 
            // xrLabel52
            // 
            this.xrLabel52.Borders = BorderSide.Top | BorderSide.Right;
            this.xrLabel52.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "TotalProdutos", "{0:#,0.00}")});
            this.xrLabel52.Dpi = 254F;
            this.xrLabel52.Font = new Font("Segoe UI", 9.75F);
            this.xrLabel52.LocationFloat = new PointFloat(1686.449F, 99.99993F);
            this.xrLabel52.Name = "xrLabel52";
            this.xrLabel52.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel52.SizeF = new SizeF(312.1382F, 49.00024F);
            this.xrLabel52.StylePriority.UseBorders = false;
            this.xrLabel52.StylePriority.UseFont = false;
            this.xrLabel52.StylePriority.UseTextAlignment = false;
            xrSummary8.FormatString = "{0:#,0.00}";
            this.xrLabel52.Summary = xrSummary8;
            this.xrLabel52.Text = "xrLabel52";
            this.xrLabel52.TextAlignment = TextAlignment.MiddleRight;
            // 
            // xrLabel53
            // 
            this.xrLabel53.Borders = BorderSide.Right | BorderSide.Bottom;
            this.xrLabel53.CanGrow = false;
            this.xrLabel53.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "TotalLiquido", "{0:#,0.00}")});
            this.xrLabel53.Dpi = 254F;
            this.xrLabel53.Font = new Font("Segoe UI", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.xrLabel53.LocationFloat = new PointFloat(1686.449F, 298.0005F);
            this.xrLabel53.Name = "xrLabel53";
            this.xrLabel53.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel53.SizeF = new SizeF(312.1382F, 215.7085F);
            this.xrLabel53.StylePriority.UseBorders = false;
            this.xrLabel53.StylePriority.UseFont = false;
            this.xrLabel53.StylePriority.UseTextAlignment = false;
            this.xrLabel53.TextAlignment = TextAlignment.MiddleCenter;
            // 
            // xrLabel54
            // 
            this.xrLabel54.Borders = BorderSide.Left | BorderSide.Bottom;
            this.xrLabel54.Dpi = 254F;
            this.xrLabel54.Font = new Font("Segoe UI", 9.75F);
            this.xrLabel54.LocationFloat = new PointFloat(1167.077F, 198.0005F);
            this.xrLabel54.Name = "xrLabel54";
            this.xrLabel54.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel54.SizeF = new SizeF(519.084F, 50F);
            this.xrLabel54.StylePriority.UseBorders = false;
            this.xrLabel54.StylePriority.UseFont = false;
            this.xrLabel54.StylePriority.UseTextAlignment = false;
            this.xrLabel54.Text = "Descontos:";
            this.xrLabel54.TextAlignment = TextAlignment.MiddleRight;
            // 
            // xrLabel55
            // 
            this.xrLabel55.Borders = BorderSide.Right | BorderSide.Bottom;
            this.xrLabel55.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "TotalDescontos", "{0:#,0.00}")});
            this.xrLabel55.Dpi = 254F;
            this.xrLabel55.Font = new Font("Segoe UI", 9.75F);
            this.xrLabel55.LocationFloat = new PointFloat(1686.45F, 198.0005F);
            this.xrLabel55.Name = "xrLabel55";
            this.xrLabel55.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel55.SizeF = new SizeF(312.1372F, 50F);
            this.xrLabel55.StylePriority.UseBorders = false;
            this.xrLabel55.StylePriority.UseFont = false;
            this.xrLabel55.StylePriority.UseTextAlignment = false;
            xrSummary9.FormatString = "{0:#,0.00}";
            this.xrLabel55.Summary = xrSummary9;
            this.xrLabel55.TextAlignment = TextAlignment.MiddleRight;
            // 
            // xrLabel62
            // 
            this.xrLabel62.Borders = BorderSide.Left | BorderSide.Right | BorderSide.Bottom;
            this.xrLabel62.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "Observacoes", "{0:#,0.00}")});
            this.xrLabel62.Dpi = 254F;
            this.xrLabel62.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.xrLabel62.LocationFloat = new PointFloat(0F, 397.6592F);
            this.xrLabel62.Multiline = true;
            this.xrLabel62.Name = "xrLabel62";
            this.xrLabel62.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel62.SizeF = new SizeF(1516.943F, 116.0498F);
            this.xrLabel62.StylePriority.UseBorders = false;
            this.xrLabel62.StylePriority.UseFont = false;
            this.xrLabel62.StylePriority.UseTextAlignment = false;
            this.xrLabel62.TextAlignment = TextAlignment.TopLeft;
            // 
            // xrLabel61
            // 
            this.xrLabel61.Borders = BorderSide.Left | BorderSide.Right;
            this.xrLabel61.Dpi = 254F;
            this.xrLabel61.Font = new Font("Segoe UI", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.xrLabel61.LocationFloat = new PointFloat(0F, 347.6591F);
            this.xrLabel61.Name = "xrLabel61";
            this.xrLabel61.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel61.SizeF = new SizeF(1516.943F, 50.00003F);
            this.xrLabel61.StylePriority.UseBorders = false;
            this.xrLabel61.StylePriority.UseFont = false;
            this.xrLabel61.StylePriority.UseTextAlignment = false;
            this.xrLabel61.Text = "Observações:";
            this.xrLabel61.TextAlignment = TextAlignment.TopLeft;
            // 
            // xrLabel43
            // 
            this.xrLabel43.Borders = BorderSide.Left | BorderSide.Top;
            this.xrLabel43.Dpi = 254F;
            this.xrLabel43.Font = new Font("Segoe UI", 9.75F);
            this.xrLabel43.LocationFloat = new PointFloat(0F, 99.99993F);
            this.xrLabel43.Name = "xrLabel43";
            this.xrLabel43.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel43.SizeF = new SizeF(1686.161F, 49.00023F);
            this.xrLabel43.StylePriority.UseBorders = false;
            this.xrLabel43.StylePriority.UseFont = false;
            this.xrLabel43.StylePriority.UsePadding = false;
            this.xrLabel43.StylePriority.UseTextAlignment = false;
            this.xrLabel43.Text = "Total dos produtos:";
            this.xrLabel43.TextAlignment = TextAlignment.MiddleRight;
            // 
            // RelatorioOrcamento
            // 
            this.Bands.AddRange(new Band[] {
            this.Detail,
            this.TopMargin,
            this.BottomMargin,
            this.ReportHeader,
            this.DetailReport,
            this.GroupFooter1});
            this.DataSource = this.bindingSource1;
            this.Dpi = 254F;
            this.Margins = new System.Drawing.Printing.Margins(50, 32, 50, 50);
            this.PageHeight = 2970;
            this.PageWidth = 2100;
            this.PaperKind = System.Drawing.Printing.PaperKind.A4;
            this.ReportUnit = ReportUnit.TenthsOfAMillimeter;
            this.Version = "15.2";
            ((System.ComponentModel.ISupportInitialize)(this.dadosEmitente)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
        }
    }
}
