/*
 * Builds a portrait report on a 2100 by 2970 page in tenths of a millimetre, bound by type to a
 * CT-e OS record; its detail bands print in Level order.
 */
namespace Otus.Infraestrutura.Reports.Dacte.DacteOsRetrato
{
    using System.ComponentModel;
    using System.Drawing;
    using System.Drawing.Printing;
    using DevExpress.Utils;
    using DevExpress.XtraPrinting;
    using DevExpress.XtraPrinting.BarCode;
    using DevExpress.XtraReports.UI;
    using MelriRa.Infrastructure.Crosscutting.Report.Models;

    public partial class RelatorioDacteOsRetrato : Relatorio
    {
        public RelatorioDacteOsRetrato()
        {
            // Creates every band, control and calculated field, so it must run before the report
            // is given data or rendered.
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.components = new Container();
            QRCodeGenerator qrCodeGenerator1 = new QRCodeGenerator();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(RelatorioDacteOsRetrato));
            Code128Generator code128Generator1 = new Code128Generator();
            this.Detail = new DetailBand();
            this.TopMargin = new TopMarginBand();
            this.BottomMargin = new BottomMarginBand();
            this.bindingSource1 = new System.Windows.Forms.BindingSource(this.components);
            this.PageHeader = new PageHeaderBand();
            this.xrLabel4 = new XRLabel();
            this.xrLabel160 = new XRLabel();
            this.Percurso = new XRSubreport();
            this.qrCode = new XRBarCode();
            this.xrLabel15 = new XRLabel();
            this.xrRichText4 = new XRRichText();
            this.lblTipoServico = new XRLabel();
            this.xrLabel149 = new XRLabel();
            this.xrLabel147 = new XRLabel();
            this.xrPageInfo1 = new XRPageInfo();
            this.xrLabel146 = new XRLabel();
            this.xrLabel145 = new XRLabel();
            this.xrLabel144 = new XRLabel();
            this.xrLabel143 = new XRLabel();
            this.xrLabel139 = new XRLabel();
            this.xrLabel138 = new XRLabel();
            this.xrLabel137 = new XRLabel();
            this.xrRichText3 = new XRRichText();
            this.xrLabel124 = new XRLabel();
            this.xrLabel3 = new XRLabel();
            this.xrLabel2 = new XRLabel();
            this.xrLabel1 = new XRLabel();
            this.xrBarCode1 = new XRBarCode();
            this.xrLabel10 = new XRLabel();
            this.xrLabel9 = new XRLabel();
            this.xrLabel7 = new XRLabel();
            this.xrLabel14 = new XRLabel();
            this.xrRichText1 = new XRRichText();
            this.xrLabel151 = new XRLabel();
            this.xrLabel11 = new XRLabel();
            this.dadosEmitente = new XRRichText();
            this.logotipoEmitente = new XRPictureBox();
            this.xrLabel5 = new XRLabel();
            this.xrLabel68 = new XRLabel();
            this.xrLabel6 = new XRLabel();
            this.xrLabel8 = new XRLabel();
            this.xrRichText2 = new XRRichText();
            this.xrLine6 = new XRLine();
            this.xrLine5 = new XRLine();
            this.xrLine4 = new XRLine();
            this.xrLine3 = new XRLine();
            this.xrLabel122 = new XRLabel();
            this.xrLabel121 = new XRLabel();
            this.xrLabel120 = new XRLabel();
            this.canhotoIdentificacaoEmitente = new XRRichText();
            this.canhotoIdentificacaoRecebedor = new XRLabel();
            this.canhotoDataRecebimento = new XRLabel();
            this.xrLine1 = new XRLine();
            this.ReportHeader = new ReportHeaderBand();
            this.Tomador = new DetailReportBand();
            this.Detail1 = new DetailBand();
            this.xrRichText8 = new XRRichText();
            this.ServicoPrestado = new DetailReportBand();
            this.Detail2 = new DetailBand();
            this.xrLabel17 = new XRLabel();
            this.xrLabel16 = new XRLabel();
            this.xrLabel13 = new XRLabel();
            this.xrLabel12 = new XRLabel();
            this.xrLabel56 = new XRLabel();
            this.Valores = new DetailReportBand();
            this.Detail3 = new DetailBand();
            this.xrLabel50 = new XRLabel();
            this.xrLabel49 = new XRLabel();
            this.xrLabel48 = new XRLabel();
            this.xrLabel47 = new XRLabel();
            this.xrLabel46 = new XRLabel();
            this.xrLabel45 = new XRLabel();
            this.xrLabel30 = new XRLabel();
            this.xrLabel31 = new XRLabel();
            this.xrLabel32 = new XRLabel();
            this.xrLabel33 = new XRLabel();
            this.componentes = new XRSubreport();
            this.GroupFooter1 = new GroupFooterBand();
            this.xrLine12 = new XRLine();
            this.GroupHeader1 = new GroupHeaderBand();
            this.xrLabel29 = new XRLabel();
            this.xrCrossBandLine10 = new XRCrossBandLine();
            this.xrCrossBandLine1 = new XRCrossBandLine();
            this.xrCrossBandLine2 = new XRCrossBandLine();
            this.xrCrossBandLine3 = new XRCrossBandLine();
            this.Imposto = new DetailReportBand();
            this.Detail4 = new DetailBand();
            this.xrLabel44 = new XRLabel();
            this.xrLabel43 = new XRLabel();
            this.xrLabel42 = new XRLabel();
            this.xrLabel41 = new XRLabel();
            this.xrLabel40 = new XRLabel();
            this.xrLabel39 = new XRLabel();
            this.xrLabel38 = new XRLabel();
            this.xrLabel37 = new XRLabel();
            this.xrLabel36 = new XRLabel();
            this.xrLabel35 = new XRLabel();
            this.xrLabel34 = new XRLabel();
            this.Observacoes = new DetailReportBand();
            this.Detail5 = new DetailBand();
            this.xrLabel74 = new XRLabel();
            this.xrLabel73 = new XRLabel();
            this.Seguro = new DetailReportBand();
            this.Detail6 = new DetailBand();
            this.xrLabel18 = new XRLabel();
            this.xrLabel19 = new XRLabel();
            this.xrLabel20 = new XRLabel();
            this.xrLabel21 = new XRLabel();
            this.xrLabel22 = new XRLabel();
            this.xrLabel23 = new XRLabel();
            this.xrLabel24 = new XRLabel();
            this.Modal = new DetailReportBand();
            this.Detail7 = new DetailBand();
            this.xrLabel25 = new XRLabel();
            this.xrLabel26 = new XRLabel();
            this.xrLabel27 = new XRLabel();
            this.lblNre = new XRLabel();
            this.lblTaf = new XRLabel();
            this.Veiculo = new SubBand();
            this.lblAlgumaCois = new XRLabel();
            this.xrLabel28 = new XRLabel();
            this.xrLabel51 = new XRLabel();
            this.xrLabel52 = new XRLabel();
            this.xrLabel54 = new XRLabel();
            this.xrLabel55 = new XRLabel();
            this.lblPlaca = new XRLabel();
            this.lblRenavam = new XRLabel();
            this.lblCpfCnpjProprietario = new XRLabel();
            this.lblVeiculoTaf = new XRLabel();
            this.lblVeiculoNre = new XRLabel();
            this.ReportFooter = new ReportFooterBand();
            this.lblMensagemRodape = new XRLabel();
            this.xrTable1 = new XRTable();
            this.xrTableRow1 = new XRTableRow();
            this.xrTableCell1 = new XRTableCell();
            this.xrTableCell2 = new XRTableCell();
            this.xrLabel70 = new XRLabel();
            this.xrLabel71 = new XRLabel();
            this.chaveDeAcesso = new CalculatedField();
            this.emitenteCnpj = new CalculatedField();
            this.responsavelSeguro = new CalculatedField();
            this.tipoCte = new CalculatedField();
            this.tipoServico = new CalculatedField();
            this.inicioPretacao = new CalculatedField();
            this.fimPrestacao = new CalculatedField();
            ((ISupportInitialize)(this.bindingSource1)).BeginInit();
            ((ISupportInitialize)(this.xrRichText4)).BeginInit();
            ((ISupportInitialize)(this.xrRichText3)).BeginInit();
            ((ISupportInitialize)(this.xrRichText1)).BeginInit();
            ((ISupportInitialize)(this.dadosEmitente)).BeginInit();
            ((ISupportInitialize)(this.xrRichText2)).BeginInit();
            ((ISupportInitialize)(this.canhotoIdentificacaoEmitente)).BeginInit();
            ((ISupportInitialize)(this.xrRichText8)).BeginInit();
            ((ISupportInitialize)(this.xrTable1)).BeginInit();
            ((ISupportInitialize)(this)).BeginInit();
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
            // bindingSource1
            // 
            this.bindingSource1.DataSource = typeof(MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Classes.CTeOSProc);
            // 
            // PageHeader
            // 
            this.PageHeader.Controls.AddRange(new XRControl[] {
                this.xrLabel4,
                this.xrLabel160,
                this.Percurso,
                this.qrCode,
                this.xrLabel15,
                this.xrRichText4,
                this.lblTipoServico,
                this.xrLabel149,
                this.xrLabel147,
                this.xrPageInfo1,
                this.xrLabel146,
                this.xrLabel145,
                this.xrLabel144,
                this.xrLabel143,
                this.xrLabel139,
                this.xrLabel138,
                this.xrLabel137,
                this.xrRichText3,
                this.xrLabel124,
                this.xrLabel3,
                this.xrLabel2,
                this.xrLabel1,
                this.xrBarCode1,
                this.xrLabel10,
                this.xrLabel9,
                this.xrLabel7,
                this.xrLabel14,
                this.xrRichText1,
                this.xrLabel151,
                this.xrLabel11,
                this.dadosEmitente,
                this.logotipoEmitente,
                this.xrLabel5,
                this.xrLabel68,
                this.xrLabel6,
                this.xrLabel8});
            this.PageHeader.Dpi = 254F;
            this.PageHeader.HeightF = 692.0522F;
            this.PageHeader.Name = "PageHeader";
            // 
            // xrLabel4
            // 
            this.xrLabel4.Borders = BorderSide.Left | BorderSide.Right | BorderSide.Bottom;
            this.xrLabel4.Dpi = 254F;
            this.xrLabel4.Font = new Font("Times New Roman", 8F);
            this.xrLabel4.LocationFloat = new PointFloat(0.08375888F, 605.0521F);
            this.xrLabel4.Multiline = true;
            this.xrLabel4.Name = "xrLabel4";
            this.xrLabel4.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel4.SizeF = new SizeF(369.7754F, 87.00012F);
            this.xrLabel4.StylePriority.UseBorders = false;
            this.xrLabel4.StylePriority.UseFont = false;
            this.xrLabel4.Text = "INÍCIO DA PRESTAÇÃO";
            // 
            // xrLabel160
            // 
            this.xrLabel160.Borders = BorderSide.Left | BorderSide.Right | BorderSide.Bottom;
            this.xrLabel160.Dpi = 254F;
            this.xrLabel160.Font = new Font("Times New Roman", 8F);
            this.xrLabel160.LocationFloat = new PointFloat(1627.007F, 605.0522F);
            this.xrLabel160.Multiline = true;
            this.xrLabel160.Name = "xrLabel160";
            this.xrLabel160.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel160.SizeF = new SizeF(370.9932F, 87F);
            this.xrLabel160.StylePriority.UseBorders = false;
            this.xrLabel160.StylePriority.UseFont = false;
            this.xrLabel160.Text = "TÉRMINO DA PRESTAÇÃO";
            // 
            // Percurso
            // 
            this.Percurso.Dpi = 254F;
            this.Percurso.LocationFloat = new PointFloat(370.3333F, 605.0522F);
            this.Percurso.Name = "Percurso";
            this.Percurso.ReportSource = new RelatorioParcialDacteRetratoPercurso();
            this.Percurso.SizeF = new SizeF(1257F, 85.00005F);
            // 
            // qrCode
            // 
            this.qrCode.AutoModule = true;
            this.qrCode.Borders = BorderSide.None;
            this.qrCode.Dpi = 254F;
            this.qrCode.LocationFloat = new PointFloat(1739.027F, 342.4765F);
            this.qrCode.Module = 5.08F;
            this.qrCode.Name = "qrCode";
            this.qrCode.Padding = new PaddingInfo(0, 0, 0, 0, 254F);
            this.qrCode.ShowText = false;
            this.qrCode.SizeF = new SizeF(256.1925F, 250F);
            this.qrCode.StylePriority.UseBorders = false;
            this.qrCode.StylePriority.UsePadding = false;
            this.qrCode.StylePriority.UseTextAlignment = false;
            qrCodeGenerator1.CompactionMode = QRCodeCompactionMode.Byte;
            qrCodeGenerator1.ErrorCorrectionLevel = QRCodeErrorCorrectionLevel.M;
            qrCodeGenerator1.Version = QRCodeVersion.Version14;
            this.qrCode.Symbology = qrCodeGenerator1;
            this.qrCode.Text = "https://dfe-portal.svrs.rs.gov.br/mdfe/qrCode?chMDFe=42190811222333000181581110000016351000000010&tpAmb=2";
            this.qrCode.TextAlignment = TextAlignment.MiddleCenter;
            // 
            // xrLabel15
            // 
            this.xrLabel15.Borders = BorderSide.None;
            this.xrLabel15.Dpi = 254F;
            this.xrLabel15.Font = new Font("Times New Roman", 5F, FontStyle.Bold);
            this.xrLabel15.LocationFloat = new PointFloat(894.0269F, 412.9999F);
            this.xrLabel15.Multiline = true;
            this.xrLabel15.Name = "xrLabel15";
            this.xrLabel15.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel15.SizeF = new SizeF(835.5998F, 95.21558F);
            this.xrLabel15.StylePriority.UseBorders = false;
            this.xrLabel15.StylePriority.UseFont = false;
            this.xrLabel15.StylePriority.UseTextAlignment = false;
            this.xrLabel15.Text = "Consulta de autenticidade no portal nacional do CT-e, no site da Sefaz Autorizadora, ou em http://www.cte.fazenda.gov.br/portal";
            this.xrLabel15.TextAlignment = TextAlignment.MiddleCenter;
            // 
            // xrRichText4
            // 
            this.xrRichText4.Dpi = 254F;
            this.xrRichText4.Font = new Font("Times New Roman", 10F);
            this.xrRichText4.LocationFloat = new PointFloat(17.71423F, 380.0957F);
            this.xrRichText4.Name = "xrRichText4";
            this.xrRichText4.SerializableRtfString = resources.GetString("xrRichText4.SerializableRtfString");
            this.xrRichText4.SizeF = new SizeF(868.1971F, 212.381F);
            this.xrRichText4.StylePriority.UseFont = false;
            // 
            // lblTipoServico
            // 
            this.lblTipoServico.Dpi = 254F;
            this.lblTipoServico.Font = new Font("Times New Roman", 10F);
            this.lblTipoServico.LocationFloat = new PointFloat(453.6978F, 272.0385F);
            this.lblTipoServico.Name = "lblTipoServico";
            this.lblTipoServico.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.lblTipoServico.SizeF = new SizeF(432.2135F, 50.31805F);
            this.lblTipoServico.StylePriority.UseFont = false;
            this.lblTipoServico.StylePriority.UseTextAlignment = false;
            this.lblTipoServico.TextAlignment = TextAlignment.MiddleLeft;
            // 
            // xrLabel149
            // 
            this.xrLabel149.DataBindings.AddRange(new XRBinding[] {
                new XRBinding("Text", null, "CTe.InfCte.Ide.DataHoraEmissao", "{0:dd/MM/yyyy HH:mm}")});
            this.xrLabel149.Dpi = 254F;
            this.xrLabel149.Font = new Font("Times New Roman", 10F);
            this.xrLabel149.LocationFloat = new PointFloat(1593.321F, 186.6669F);
            this.xrLabel149.Name = "xrLabel149";
            this.xrLabel149.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel149.SizeF = new SizeF(395.7056F, 51.7916F);
            this.xrLabel149.StylePriority.UseFont = false;
            this.xrLabel149.StylePriority.UseTextAlignment = false;
            this.xrLabel149.TextAlignment = TextAlignment.MiddleCenter;
            // 
            // xrLabel147
            // 
            this.xrLabel147.Borders = BorderSide.Right | BorderSide.Bottom;
            this.xrLabel147.Dpi = 254F;
            this.xrLabel147.Font = new Font("Times New Roman", 8F);
            this.xrLabel147.LocationFloat = new PointFloat(1581.317F, 142F);
            this.xrLabel147.Name = "xrLabel147";
            this.xrLabel147.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel147.SizeF = new SizeF(416.6827F, 100F);
            this.xrLabel147.StylePriority.UseBorders = false;
            this.xrLabel147.StylePriority.UseFont = false;
            this.xrLabel147.Text = "DATA/HORA EMISSÃO";
            // 
            // xrPageInfo1
            // 
            this.xrPageInfo1.Dpi = 254F;
            this.xrPageInfo1.Font = new Font("Times New Roman", 10F, FontStyle.Bold);
            this.xrPageInfo1.LocationFloat = new PointFloat(1491.811F, 184.4898F);
            this.xrPageInfo1.Name = "xrPageInfo1";
            this.xrPageInfo1.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrPageInfo1.SizeF = new SizeF(64.97522F, 51.7916F);
            this.xrPageInfo1.StylePriority.UseFont = false;
            this.xrPageInfo1.StylePriority.UseTextAlignment = false;
            this.xrPageInfo1.TextAlignment = TextAlignment.TopCenter;
            // 
            // xrLabel146
            // 
            this.xrLabel146.Borders = BorderSide.Right | BorderSide.Bottom;
            this.xrLabel146.Dpi = 254F;
            this.xrLabel146.Font = new Font("Times New Roman", 8F);
            this.xrLabel146.LocationFloat = new PointFloat(1481.449F, 142.0001F);
            this.xrLabel146.Name = "xrLabel146";
            this.xrLabel146.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel146.SizeF = new SizeF(99.86816F, 100F);
            this.xrLabel146.StylePriority.UseBorders = false;
            this.xrLabel146.StylePriority.UseFont = false;
            this.xrLabel146.Text = "FL";
            // 
            // xrLabel145
            // 
            this.xrLabel145.DataBindings.AddRange(new XRBinding[] {
                new XRBinding("Text", null, "CTe.InfCte.Ide.NumeroCt")});
            this.xrLabel145.Dpi = 254F;
            this.xrLabel145.Font = new Font("Times New Roman", 10F, FontStyle.Bold);
            this.xrLabel145.LocationFloat = new PointFloat(1196.571F, 183.1253F);
            this.xrLabel145.Name = "xrLabel145";
            this.xrLabel145.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel145.SizeF = new SizeF(265.0587F, 51.79158F);
            this.xrLabel145.StylePriority.UseFont = false;
            this.xrLabel145.StylePriority.UseTextAlignment = false;
            this.xrLabel145.TextAlignment = TextAlignment.MiddleCenter;
            // 
            // xrLabel144
            // 
            this.xrLabel144.DataBindings.AddRange(new XRBinding[] {
                new XRBinding("Text", null, "CTe.InfCte.Ide.Serie", "{0:000}")});
            this.xrLabel144.Dpi = 254F;
            this.xrLabel144.Font = new Font("Times New Roman", 10F, FontStyle.Bold);
            this.xrLabel144.LocationFloat = new PointFloat(1046.062F, 186.6669F);
            this.xrLabel144.Name = "xrLabel144";
            this.xrLabel144.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel144.SizeF = new SizeF(125.214F, 51.79158F);
            this.xrLabel144.StylePriority.UseFont = false;
            this.xrLabel144.StylePriority.UseTextAlignment = false;
            this.xrLabel144.TextAlignment = TextAlignment.MiddleCenter;
            // 
            // xrLabel143
            // 
            this.xrLabel143.Borders = BorderSide.Right | BorderSide.Bottom;
            this.xrLabel143.Dpi = 254F;
            this.xrLabel143.Font = new Font("Times New Roman", 8F);
            this.xrLabel143.LocationFloat = new PointFloat(1183.098F, 142F);
            this.xrLabel143.Name = "xrLabel143";
            this.xrLabel143.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel143.SizeF = new SizeF(298.3507F, 100F);
            this.xrLabel143.StylePriority.UseBorders = false;
            this.xrLabel143.StylePriority.UseFont = false;
            this.xrLabel143.Text = "NÚMERO";
            // 
            // xrLabel139
            // 
            this.xrLabel139.Borders = BorderSide.Right | BorderSide.Bottom;
            this.xrLabel139.Dpi = 254F;
            this.xrLabel139.Font = new Font("Times New Roman", 8F);
            this.xrLabel139.LocationFloat = new PointFloat(1034.027F, 142F);
            this.xrLabel139.Name = "xrLabel139";
            this.xrLabel139.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel139.SizeF = new SizeF(149.0714F, 100F);
            this.xrLabel139.StylePriority.UseBorders = false;
            this.xrLabel139.StylePriority.UseFont = false;
            this.xrLabel139.Text = "SÉRIE";
            // 
            // xrLabel138
            // 
            this.xrLabel138.DataBindings.AddRange(new XRBinding[] {
                new XRBinding("Text", null, "CTe.InfCte.Ide.Modelo")});
            this.xrLabel138.Dpi = 254F;
            this.xrLabel138.Font = new Font("Times New Roman", 10F, FontStyle.Bold);
            this.xrLabel138.LocationFloat = new PointFloat(898.1271F, 186.6669F);
            this.xrLabel138.Name = "xrLabel138";
            this.xrLabel138.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel138.SizeF = new SizeF(132.0599F, 51.7916F);
            this.xrLabel138.StylePriority.UseFont = false;
            this.xrLabel138.StylePriority.UseTextAlignment = false;
            this.xrLabel138.TextAlignment = TextAlignment.MiddleCenter;
            // 
            // xrLabel137
            // 
            this.xrLabel137.Borders = BorderSide.Right | BorderSide.Bottom;
            this.xrLabel137.Dpi = 254F;
            this.xrLabel137.Font = new Font("Times New Roman", 8F);
            this.xrLabel137.LocationFloat = new PointFloat(894.0269F, 142F);
            this.xrLabel137.Name = "xrLabel137";
            this.xrLabel137.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel137.SizeF = new SizeF(139.9998F, 100F);
            this.xrLabel137.StylePriority.UseBorders = false;
            this.xrLabel137.StylePriority.UseFont = false;
            this.xrLabel137.Text = "MODELO";
            // 
            // xrRichText3
            // 
            this.xrRichText3.Borders = BorderSide.Top | BorderSide.Right | BorderSide.Bottom;
            this.xrRichText3.Dpi = 254F;
            this.xrRichText3.Font = new Font("Times New Roman", 8F);
            this.xrRichText3.LocationFloat = new PointFloat(1753.027F, 0F);
            this.xrRichText3.Name = "xrRichText3";
            this.xrRichText3.SerializableRtfString = resources.GetString("xrRichText3.SerializableRtfString");
            this.xrRichText3.SizeF = new SizeF(244.9733F, 142F);
            this.xrRichText3.StylePriority.UseBorders = false;
            // 
            // xrLabel124
            // 
            this.xrLabel124.DataBindings.AddRange(new XRBinding[] {
                new XRBinding("Text", null, "protCTe.InfProt.dhRecbto", "{0:dd/MM/yyyy HH:mm:ss}")});
            this.xrLabel124.Dpi = 254F;
            this.xrLabel124.Font = new Font("Times New Roman", 9F, FontStyle.Bold);
            this.xrLabel124.LocationFloat = new PointFloat(1350.377F, 542.4767F);
            this.xrLabel124.Name = "xrLabel124";
            this.xrLabel124.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel124.SizeF = new SizeF(369.4468F, 49.99994F);
            this.xrLabel124.StylePriority.UseFont = false;
            this.xrLabel124.StylePriority.UseTextAlignment = false;
            this.xrLabel124.TextAlignment = TextAlignment.MiddleCenter;
            // 
            // xrLabel3
            // 
            this.xrLabel3.DataBindings.AddRange(new XRBinding[] {
                new XRBinding("Text", null, "chaveDeAcesso")});
            this.xrLabel3.Dpi = 254F;
            this.xrLabel3.Font = new Font("Times New Roman", 9F, FontStyle.Bold);
            this.xrLabel3.LocationFloat = new PointFloat(898.1271F, 357.0386F);
            this.xrLabel3.Name = "xrLabel3";
            this.xrLabel3.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel3.SizeF = new SizeF(823.6967F, 49.77948F);
            this.xrLabel3.StylePriority.UseFont = false;
            this.xrLabel3.StylePriority.UseTextAlignment = false;
            this.xrLabel3.Text = "xrLabel3";
            this.xrLabel3.TextAlignment = TextAlignment.MiddleLeft;
            // 
            // xrLabel2
            // 
            this.xrLabel2.DataBindings.AddRange(new XRBinding[] {
                new XRBinding("Text", null, "protCTe.InfProt.nProt")});
            this.xrLabel2.Dpi = 254F;
            this.xrLabel2.Font = new Font("Times New Roman", 9F, FontStyle.Bold);
            this.xrLabel2.LocationFloat = new PointFloat(910.7109F, 542.4767F);
            this.xrLabel2.Name = "xrLabel2";
            this.xrLabel2.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel2.SizeF = new SizeF(423.3157F, 50F);
            this.xrLabel2.StylePriority.UseFont = false;
            this.xrLabel2.StylePriority.UseTextAlignment = false;
            this.xrLabel2.TextAlignment = TextAlignment.MiddleLeft;
            // 
            // xrLabel1
            // 
            this.xrLabel1.DataBindings.AddRange(new XRBinding[] {
                new XRBinding("Text", null, "tipoCte")});
            this.xrLabel1.Dpi = 254F;
            this.xrLabel1.Font = new Font("Times New Roman", 10F);
            this.xrLabel1.LocationFloat = new PointFloat(14.2139F, 272.0385F);
            this.xrLabel1.Name = "xrLabel1";
            this.xrLabel1.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel1.SizeF = new SizeF(432.2135F, 50.31802F);
            this.xrLabel1.StylePriority.UseFont = false;
            this.xrLabel1.StylePriority.UseTextAlignment = false;
            this.xrLabel1.TextAlignment = TextAlignment.MiddleLeft;
            // 
            // xrBarCode1
            // 
            this.xrBarCode1.AutoModule = true;
            this.xrBarCode1.DataBindings.AddRange(new XRBinding[] {
                new XRBinding("Text", null, "protCTe.InfProt.chCTe")});
            this.xrBarCode1.Dpi = 254F;
            this.xrBarCode1.LocationFloat = new PointFloat(929.5803F, 249F);
            this.xrBarCode1.Name = "xrBarCode1";
            this.xrBarCode1.Padding = new PaddingInfo(25, 25, 0, 0, 254F);
            this.xrBarCode1.ShowText = false;
            this.xrBarCode1.SizeF = new SizeF(1034.301F, 73.35651F);
            this.xrBarCode1.StylePriority.UseTextAlignment = false;
            code128Generator1.CharacterSet = Code128Charset.CharsetAuto;
            this.xrBarCode1.Symbology = code128Generator1;
            this.xrBarCode1.Text = "42171211222333000181550150000075611000000010";
            this.xrBarCode1.TextAlignment = TextAlignment.BottomCenter;
            // 
            // xrLabel10
            // 
            this.xrLabel10.Borders = BorderSide.Left | BorderSide.Right | BorderSide.Bottom;
            this.xrLabel10.Dpi = 254F;
            this.xrLabel10.LocationFloat = new PointFloat(0F, 243F);
            this.xrLabel10.Multiline = true;
            this.xrLabel10.Name = "xrLabel10";
            this.xrLabel10.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel10.SizeF = new SizeF(450.0267F, 84.99998F);
            this.xrLabel10.StylePriority.UseBorders = false;
            this.xrLabel10.StylePriority.UseTextAlignment = false;
            this.xrLabel10.Text = "TIPO DO CT-e";
            this.xrLabel10.TextAlignment = TextAlignment.TopLeft;
            // 
            // xrLabel9
            // 
            this.xrLabel9.Borders = BorderSide.Top | BorderSide.Bottom;
            this.xrLabel9.Dpi = 254F;
            this.xrLabel9.LocationFloat = new PointFloat(894.0269F, 508.2154F);
            this.xrLabel9.Multiline = true;
            this.xrLabel9.Name = "xrLabel9";
            this.xrLabel9.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel9.SizeF = new SizeF(835.5999F, 96.83676F);
            this.xrLabel9.StylePriority.UseBorders = false;
            this.xrLabel9.Text = "PROTOCOLO DE AUTORIZAÇÃO DE USO";
            // 
            // xrLabel7
            // 
            this.xrLabel7.Borders = BorderSide.Right | BorderSide.Bottom;
            this.xrLabel7.Dpi = 254F;
            this.xrLabel7.LocationFloat = new PointFloat(894.0267F, 242.0001F);
            this.xrLabel7.Multiline = true;
            this.xrLabel7.Name = "xrLabel7";
            this.xrLabel7.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel7.SizeF = new SizeF(1103.973F, 85.99986F);
            this.xrLabel7.StylePriority.UseBorders = false;
            // 
            // xrLabel14
            // 
            this.xrLabel14.Borders = BorderSide.Bottom;
            this.xrLabel14.Dpi = 254F;
            this.xrLabel14.LocationFloat = new PointFloat(894.0266F, 328.0001F);
            this.xrLabel14.Multiline = true;
            this.xrLabel14.Name = "xrLabel14";
            this.xrLabel14.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel14.SizeF = new SizeF(835.6001F, 86F);
            this.xrLabel14.StylePriority.UseBorders = false;
            this.xrLabel14.StylePriority.UseFont = false;
            this.xrLabel14.Text = "CHAVE DE ACESSO";
            // 
            // xrRichText1
            // 
            this.xrRichText1.Borders = BorderSide.Top | BorderSide.Right | BorderSide.Bottom;
            this.xrRichText1.Dpi = 254F;
            this.xrRichText1.Font = new Font("Times New Roman", 8F);
            this.xrRichText1.LocationFloat = new PointFloat(894.0266F, 0F);
            this.xrRichText1.Name = "xrRichText1";
            this.xrRichText1.SerializableRtfString = resources.GetString("xrRichText1.SerializableRtfString");
            this.xrRichText1.SizeF = new SizeF(859F, 142.0001F);
            this.xrRichText1.StylePriority.UseBorders = false;
            // 
            // xrLabel151
            // 
            this.xrLabel151.Borders = BorderSide.Right | BorderSide.Bottom;
            this.xrLabel151.Dpi = 254F;
            this.xrLabel151.LocationFloat = new PointFloat(450.0267F, 242F);
            this.xrLabel151.Multiline = true;
            this.xrLabel151.Name = "xrLabel151";
            this.xrLabel151.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel151.SizeF = new SizeF(444F, 86F);
            this.xrLabel151.StylePriority.UseBorders = false;
            this.xrLabel151.Text = "TIPO DO SERVIÇO";
            // 
            // xrLabel11
            // 
            this.xrLabel11.Borders = BorderSide.Left | BorderSide.Right | BorderSide.Bottom;
            this.xrLabel11.Dpi = 254F;
            this.xrLabel11.LocationFloat = new PointFloat(0F, 328.0001F);
            this.xrLabel11.Multiline = true;
            this.xrLabel11.Name = "xrLabel11";
            this.xrLabel11.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel11.SizeF = new SizeF(895.7903F, 277.0519F);
            this.xrLabel11.StylePriority.UseBorders = false;
            this.xrLabel11.Text = "CFOP - NATUREZA DA OPERAÇÃO";
            // 
            // dadosEmitente
            // 
            this.dadosEmitente.Dpi = 254F;
            this.dadosEmitente.Font = new Font("Times New Roman", 8F);
            this.dadosEmitente.LocationFloat = new PointFloat(17.71418F, 47.31793F);
            this.dadosEmitente.Name = "dadosEmitente";
            this.dadosEmitente.SerializableRtfString = resources.GetString("dadosEmitente.SerializableRtfString");
            this.dadosEmitente.SizeF = new SizeF(860.584F, 188.9635F);
            this.dadosEmitente.StylePriority.UseFont = false;
            // 
            // logotipoEmitente
            // 
            this.logotipoEmitente.Dpi = 254F;
            this.logotipoEmitente.LocationFloat = new PointFloat(16.21429F, 47.31793F);
            this.logotipoEmitente.Name = "logotipoEmitente";
            this.logotipoEmitente.SizeF = new SizeF(860.5839F, 188.9635F);
            this.logotipoEmitente.Sizing = ImageSizeMode.StretchImage;
            // 
            // xrLabel5
            // 
            this.xrLabel5.Borders = BorderSide.All;
            this.xrLabel5.Dpi = 254F;
            this.xrLabel5.LocationFloat = new PointFloat(0F, 0F);
            this.xrLabel5.Multiline = true;
            this.xrLabel5.Name = "xrLabel5";
            this.xrLabel5.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel5.SizeF = new SizeF(894.0267F, 242F);
            this.xrLabel5.StylePriority.UseBorders = false;
            this.xrLabel5.Text = "IDENTIFICAÇÃO DO EMITENTE";
            // 
            // xrLabel68
            // 
            this.xrLabel68.Borders = BorderSide.Left | BorderSide.Right | BorderSide.Bottom;
            this.xrLabel68.Dpi = 254F;
            this.xrLabel68.LocationFloat = new PointFloat(1729.627F, 328.0001F);
            this.xrLabel68.Multiline = true;
            this.xrLabel68.Name = "xrLabel68";
            this.xrLabel68.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel68.SizeF = new SizeF(268.3729F, 277.052F);
            this.xrLabel68.StylePriority.UseBorders = false;
            this.xrLabel68.StylePriority.UseFont = false;
            // 
            // xrLabel6
            // 
            this.xrLabel6.DataBindings.AddRange(new XRBinding[] {
                new XRBinding("Text", null, "inicioPretacao")});
            this.xrLabel6.Dpi = 254F;
            this.xrLabel6.LocationFloat = new PointFloat(14.13276F, 636.1234F);
            this.xrLabel6.Name = "xrLabel6";
            this.xrLabel6.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel6.SizeF = new SizeF(317.5F, 47.83667F);
            // 
            // xrLabel8
            // 
            this.xrLabel8.DataBindings.AddRange(new XRBinding[] {
                new XRBinding("Text", null, "fimPrestacao")});
            this.xrLabel8.Dpi = 254F;
            this.xrLabel8.LocationFloat = new PointFloat(1646.027F, 634.1234F);
            this.xrLabel8.Name = "xrLabel8";
            this.xrLabel8.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel8.SizeF = new SizeF(326.1262F, 47.83667F);
            // 
            // xrRichText2
            // 
            this.xrRichText2.Borders = BorderSide.Right | BorderSide.Bottom;
            this.xrRichText2.Dpi = 254F;
            this.xrRichText2.Font = new Font("Times New Roman", 6F, FontStyle.Bold);
            this.xrRichText2.LocationFloat = new PointFloat(1408.5F, 45.3125F);
            this.xrRichText2.Name = "xrRichText2";
            this.xrRichText2.Padding = new PaddingInfo(10, 0, 0, 0, 254F);
            this.xrRichText2.SerializableRtfString = resources.GetString("xrRichText2.SerializableRtfString");
            this.xrRichText2.SizeF = new SizeF(589.5F, 120F);
            this.xrRichText2.StylePriority.UseBorders = false;
            this.xrRichText2.StylePriority.UseFont = false;
            this.xrRichText2.StylePriority.UsePadding = false;
            // 
            // xrLine6
            // 
            this.xrLine6.Dpi = 254F;
            this.xrLine6.LocationFloat = new PointFloat(1184.07F, 155.7423F);
            this.xrLine6.Name = "xrLine6";
            this.xrLine6.SizeF = new SizeF(182.4548F, 5.570175F);
            // 
            // xrLine5
            // 
            this.xrLine5.Dpi = 254F;
            this.xrLine5.LocationFloat = new PointFloat(1184.07F, 97.02077F);
            this.xrLine5.Name = "xrLine5";
            this.xrLine5.SizeF = new SizeF(182.4548F, 5.570175F);
            // 
            // xrLine4
            // 
            this.xrLine4.Dpi = 254F;
            this.xrLine4.LocationFloat = new PointFloat(884.854F, 156.0208F);
            this.xrLine4.Name = "xrLine4";
            this.xrLine4.SizeF = new SizeF(286.8958F, 5.291668F);
            // 
            // xrLine3
            // 
            this.xrLine3.Dpi = 254F;
            this.xrLine3.LocationFloat = new PointFloat(884.854F, 97.02077F);
            this.xrLine3.Name = "xrLine3";
            this.xrLine3.SizeF = new SizeF(286.8958F, 5.570175F);
            // 
            // xrLabel122
            // 
            this.xrLabel122.Borders = BorderSide.Left | BorderSide.Right | BorderSide.Bottom;
            this.xrLabel122.Dpi = 254F;
            this.xrLabel122.Font = new Font("Times New Roman", 5F);
            this.xrLabel122.LocationFloat = new PointFloat(837.4951F, 105.3125F);
            this.xrLabel122.Name = "xrLabel122";
            this.xrLabel122.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel122.SizeF = new SizeF(571.0048F, 60F);
            this.xrLabel122.StylePriority.UseBorders = false;
            this.xrLabel122.StylePriority.UseFont = false;
            this.xrLabel122.StylePriority.UseTextAlignment = false;
            this.xrLabel122.Text = "INÍCIO DA PRESTAÇÃO - DATA/HORA";
            this.xrLabel122.TextAlignment = TextAlignment.TopCenter;
            // 
            // xrLabel121
            // 
            this.xrLabel121.Borders = BorderSide.Left | BorderSide.Right;
            this.xrLabel121.Dpi = 254F;
            this.xrLabel121.Font = new Font("Times New Roman", 5F);
            this.xrLabel121.LocationFloat = new PointFloat(837.4951F, 45.3125F);
            this.xrLabel121.Name = "xrLabel121";
            this.xrLabel121.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel121.SizeF = new SizeF(571.0048F, 60F);
            this.xrLabel121.StylePriority.UseBorders = false;
            this.xrLabel121.StylePriority.UseFont = false;
            this.xrLabel121.StylePriority.UseTextAlignment = false;
            this.xrLabel121.Text = "TÉRMINO DA PRESTAÇÃO - DATA/HORA";
            this.xrLabel121.TextAlignment = TextAlignment.TopCenter;
            // 
            // xrLabel120
            // 
            this.xrLabel120.Borders = BorderSide.Left | BorderSide.Bottom;
            this.xrLabel120.Dpi = 254F;
            this.xrLabel120.Font = new Font("Times New Roman", 5F);
            this.xrLabel120.LocationFloat = new PointFloat(0F, 105.3125F);
            this.xrLabel120.Name = "xrLabel120";
            this.xrLabel120.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel120.SizeF = new SizeF(400F, 60F);
            this.xrLabel120.StylePriority.UseBorders = false;
            this.xrLabel120.StylePriority.UseFont = false;
            this.xrLabel120.Text = "RG";
            // 
            // canhotoIdentificacaoEmitente
            // 
            this.canhotoIdentificacaoEmitente.Borders = BorderSide.All;
            this.canhotoIdentificacaoEmitente.Dpi = 254F;
            this.canhotoIdentificacaoEmitente.Font = new Font("Times New Roman", 7F, FontStyle.Bold);
            this.canhotoIdentificacaoEmitente.LocationFloat = new PointFloat(0F, 0F);
            this.canhotoIdentificacaoEmitente.Name = "canhotoIdentificacaoEmitente";
            this.canhotoIdentificacaoEmitente.SerializableRtfString = resources.GetString("canhotoIdentificacaoEmitente.SerializableRtfString");
            this.canhotoIdentificacaoEmitente.SizeF = new SizeF(1998F, 45.3125F);
            this.canhotoIdentificacaoEmitente.StylePriority.UseBorders = false;
            this.canhotoIdentificacaoEmitente.StylePriority.UseFont = false;
            // 
            // canhotoIdentificacaoRecebedor
            // 
            this.canhotoIdentificacaoRecebedor.Borders = BorderSide.Left | BorderSide.Bottom;
            this.canhotoIdentificacaoRecebedor.Dpi = 254F;
            this.canhotoIdentificacaoRecebedor.Font = new Font("Times New Roman", 5F);
            this.canhotoIdentificacaoRecebedor.LocationFloat = new PointFloat(398.4999F, 45.3125F);
            this.canhotoIdentificacaoRecebedor.Name = "canhotoIdentificacaoRecebedor";
            this.canhotoIdentificacaoRecebedor.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.canhotoIdentificacaoRecebedor.SizeF = new SizeF(438.9954F, 120F);
            this.canhotoIdentificacaoRecebedor.StylePriority.UseBorders = false;
            this.canhotoIdentificacaoRecebedor.StylePriority.UseFont = false;
            this.canhotoIdentificacaoRecebedor.StylePriority.UseTextAlignment = false;
            this.canhotoIdentificacaoRecebedor.Text = "ASSINATURA/CARIMBO";
            this.canhotoIdentificacaoRecebedor.TextAlignment = TextAlignment.BottomCenter;
            // 
            // canhotoDataRecebimento
            // 
            this.canhotoDataRecebimento.Borders = BorderSide.Left | BorderSide.Bottom;
            this.canhotoDataRecebimento.Dpi = 254F;
            this.canhotoDataRecebimento.Font = new Font("Times New Roman", 5F);
            this.canhotoDataRecebimento.LocationFloat = new PointFloat(0F, 45.3125F);
            this.canhotoDataRecebimento.Name = "canhotoDataRecebimento";
            this.canhotoDataRecebimento.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.canhotoDataRecebimento.SizeF = new SizeF(400F, 60F);
            this.canhotoDataRecebimento.StylePriority.UseBorders = false;
            this.canhotoDataRecebimento.StylePriority.UseFont = false;
            this.canhotoDataRecebimento.Text = "NOME";
            // 
            // xrLine1
            // 
            this.xrLine1.Dpi = 254F;
            this.xrLine1.LineStyle = System.Drawing.Drawing2D.DashStyle.Dash;
            this.xrLine1.LineWidth = 3;
            this.xrLine1.LocationFloat = new PointFloat(0F, 184.3303F);
            this.xrLine1.Name = "xrLine1";
            this.xrLine1.SizeF = new SizeF(1998F, 5.669647F);
            // 
            // ReportHeader
            // 
            this.ReportHeader.Controls.AddRange(new XRControl[] {
                this.canhotoIdentificacaoEmitente,
                this.canhotoIdentificacaoRecebedor,
                this.canhotoDataRecebimento,
                this.xrLabel120,
                this.xrLabel121,
                this.xrLabel122,
                this.xrLine3,
                this.xrLine4,
                this.xrLine5,
                this.xrLine6,
                this.xrRichText2,
                this.xrLine1});
            this.ReportHeader.Dpi = 254F;
            this.ReportHeader.HeightF = 190F;
            this.ReportHeader.Name = "ReportHeader";
            // 
            // Tomador
            // 
            this.Tomador.Bands.AddRange(new Band[] {
                this.Detail1});
            this.Tomador.Dpi = 254F;
            this.Tomador.Level = 0;
            this.Tomador.Name = "Tomador";
            // 
            // Detail1
            // 
            this.Detail1.Controls.AddRange(new XRControl[] {
                this.xrRichText8});
            this.Detail1.Dpi = 254F;
            this.Detail1.HeightF = 152.9514F;
            this.Detail1.Name = "Detail1";
            // 
            // xrRichText8
            // 
            this.xrRichText8.Borders = BorderSide.All;
            this.xrRichText8.CanShrink = true;
            this.xrRichText8.Dpi = 254F;
            this.xrRichText8.Font = new Font("Times New Roman", 10F);
            this.xrRichText8.LocationFloat = new PointFloat(0.08374046F, 25F);
            this.xrRichText8.Name = "xrRichText8";
            this.xrRichText8.Padding = new PaddingInfo(10, 0, 0, 0, 254F);
            this.xrRichText8.SerializableRtfString = resources.GetString("xrRichText8.SerializableRtfString");
            this.xrRichText8.SizeF = new SizeF(1997.917F, 127.9514F);
            this.xrRichText8.StylePriority.UseBorders = false;
            this.xrRichText8.StylePriority.UseFont = false;
            this.xrRichText8.StylePriority.UsePadding = false;
            // 
            // ServicoPrestado
            // 
            this.ServicoPrestado.Bands.AddRange(new Band[] {
                this.Detail2});
            this.ServicoPrestado.Dpi = 254F;
            this.ServicoPrestado.Expanded = false;
            this.ServicoPrestado.Level = 1;
            this.ServicoPrestado.Name = "ServicoPrestado";
            // 
            // Detail2
            // 
            this.Detail2.Controls.AddRange(new XRControl[] {
                this.xrLabel17,
                this.xrLabel16,
                this.xrLabel13,
                this.xrLabel12,
                this.xrLabel56});
            this.Detail2.Dpi = 254F;
            this.Detail2.HeightF = 155.9026F;
            this.Detail2.Name = "Detail2";
            // 
            // xrLabel17
            // 
            this.xrLabel17.DataBindings.AddRange(new XRBinding[] {
                new XRBinding("Text", null, "CTe.InfCte.InfCTeNorm.InformacaoServico.InformacaoQuantidade.Quantidade", "{0:n2}")});
            this.xrLabel17.Dpi = 254F;
            this.xrLabel17.Font = new Font("Times New Roman", 8F);
            this.xrLabel17.LocationFloat = new PointFloat(1810.36F, 101.7041F);
            this.xrLabel17.Name = "xrLabel17";
            this.xrLabel17.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel17.SizeF = new SizeF(180.6329F, 40.7811F);
            this.xrLabel17.StylePriority.UseFont = false;
            this.xrLabel17.StylePriority.UseTextAlignment = false;
            this.xrLabel17.Text = "xrLabel17";
            this.xrLabel17.TextAlignment = TextAlignment.TopRight;
            // 
            // xrLabel16
            // 
            this.xrLabel16.Borders = BorderSide.Right | BorderSide.Bottom;
            this.xrLabel16.Dpi = 254F;
            this.xrLabel16.Font = new Font("Times New Roman", 8F);
            this.xrLabel16.LocationFloat = new PointFloat(1796.888F, 65.90256F);
            this.xrLabel16.Multiline = true;
            this.xrLabel16.Name = "xrLabel16";
            this.xrLabel16.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel16.SizeF = new SizeF(201.1112F, 90.00002F);
            this.xrLabel16.StylePriority.UseBorders = false;
            this.xrLabel16.StylePriority.UseFont = false;
            this.xrLabel16.Text = "QUANTIDADE";
            // 
            // xrLabel13
            // 
            this.xrLabel13.DataBindings.AddRange(new XRBinding[] {
                new XRBinding("Text", null, "CTe.InfCte.InfCTeNorm.InformacaoServico.DescricaoServico")});
            this.xrLabel13.Dpi = 254F;
            this.xrLabel13.Font = new Font("Times New Roman", 8F);
            this.xrLabel13.LocationFloat = new PointFloat(8.806967F, 101.7041F);
            this.xrLabel13.Name = "xrLabel13";
            this.xrLabel13.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel13.SizeF = new SizeF(1760.321F, 40.78111F);
            this.xrLabel13.StylePriority.UseFont = false;
            this.xrLabel13.Text = "xrLabel13";
            // 
            // xrLabel12
            // 
            this.xrLabel12.Borders = BorderSide.Left | BorderSide.Bottom;
            this.xrLabel12.Dpi = 254F;
            this.xrLabel12.Font = new Font("Times New Roman", 8F);
            this.xrLabel12.LocationFloat = new PointFloat(1.390304F, 65.90256F);
            this.xrLabel12.Multiline = true;
            this.xrLabel12.Name = "xrLabel12";
            this.xrLabel12.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel12.SizeF = new SizeF(1795.498F, 89.99998F);
            this.xrLabel12.StylePriority.UseBorders = false;
            this.xrLabel12.StylePriority.UseFont = false;
            this.xrLabel12.Text = "SERVIÇO PRESTADO";
            // 
            // xrLabel56
            // 
            this.xrLabel56.Borders = BorderSide.All;
            this.xrLabel56.Dpi = 254F;
            this.xrLabel56.Font = new Font("Times New Roman", 8F, FontStyle.Bold);
            this.xrLabel56.LocationFloat = new PointFloat(1.390304F, 24.99986F);
            this.xrLabel56.Multiline = true;
            this.xrLabel56.Name = "xrLabel56";
            this.xrLabel56.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel56.SizeF = new SizeF(1996.61F, 40.90269F);
            this.xrLabel56.StylePriority.UseBorders = false;
            this.xrLabel56.StylePriority.UseFont = false;
            this.xrLabel56.StylePriority.UseTextAlignment = false;
            this.xrLabel56.Text = "INFORMAÇÕES DA PRESTAÇÃO DO SERVIÇO";
            this.xrLabel56.TextAlignment = TextAlignment.MiddleCenter;
            // 
            // Valores
            // 
            this.Valores.Bands.AddRange(new Band[] {
                this.Detail3,
                this.GroupFooter1,
                this.GroupHeader1});
            this.Valores.Dpi = 254F;
            this.Valores.Level = 2;
            this.Valores.Name = "Valores";
            // 
            // Detail3
            // 
            this.Detail3.Controls.AddRange(new XRControl[] {
                this.xrLabel50,
                this.xrLabel49,
                this.xrLabel48,
                this.xrLabel47,
                this.xrLabel46,
                this.xrLabel45,
                this.xrLabel30,
                this.xrLabel31,
                this.xrLabel32,
                this.xrLabel33,
                this.componentes});
            this.Detail3.Dpi = 254F;
            this.Detail3.HeightF = 162.6819F;
            this.Detail3.Name = "Detail3";
            // 
            // xrLabel50
            // 
            this.xrLabel50.Borders = BorderSide.None;
            this.xrLabel50.Dpi = 254F;
            this.xrLabel50.Font = new Font("Times New Roman", 8F);
            this.xrLabel50.LocationFloat = new PointFloat(1368.715F, 0F);
            this.xrLabel50.Name = "xrLabel50";
            this.xrLabel50.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel50.SizeF = new SizeF(243.8267F, 34.50167F);
            this.xrLabel50.StylePriority.UseBorders = false;
            this.xrLabel50.StylePriority.UseFont = false;
            this.xrLabel50.StylePriority.UseTextAlignment = false;
            this.xrLabel50.Text = "VALOR";
            this.xrLabel50.TextAlignment = TextAlignment.TopRight;
            // 
            // xrLabel49
            // 
            this.xrLabel49.Dpi = 254F;
            this.xrLabel49.Font = new Font("Times New Roman", 8F);
            this.xrLabel49.LocationFloat = new PointFloat(1076.139F, 0F);
            this.xrLabel49.Name = "xrLabel49";
            this.xrLabel49.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel49.SizeF = new SizeF(292.576F, 34.50167F);
            this.xrLabel49.StylePriority.UseFont = false;
            this.xrLabel49.StylePriority.UseTextAlignment = false;
            this.xrLabel49.Text = "NOME";
            this.xrLabel49.TextAlignment = TextAlignment.TopLeft;
            // 
            // xrLabel48
            // 
            this.xrLabel48.Borders = BorderSide.None;
            this.xrLabel48.Dpi = 254F;
            this.xrLabel48.Font = new Font("Times New Roman", 8F);
            this.xrLabel48.LocationFloat = new PointFloat(834.8627F, 0F);
            this.xrLabel48.Name = "xrLabel48";
            this.xrLabel48.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel48.SizeF = new SizeF(236.8665F, 34.50167F);
            this.xrLabel48.StylePriority.UseBorders = false;
            this.xrLabel48.StylePriority.UseFont = false;
            this.xrLabel48.StylePriority.UseTextAlignment = false;
            this.xrLabel48.Text = "VALOR";
            this.xrLabel48.TextAlignment = TextAlignment.TopRight;
            // 
            // xrLabel47
            // 
            this.xrLabel47.Dpi = 254F;
            this.xrLabel47.Font = new Font("Times New Roman", 8F);
            this.xrLabel47.LocationFloat = new PointFloat(540.4639F, 0F);
            this.xrLabel47.Name = "xrLabel47";
            this.xrLabel47.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel47.SizeF = new SizeF(294.399F, 34.50167F);
            this.xrLabel47.StylePriority.UseFont = false;
            this.xrLabel47.StylePriority.UseTextAlignment = false;
            this.xrLabel47.Text = "NOME";
            this.xrLabel47.TextAlignment = TextAlignment.TopLeft;
            // 
            // xrLabel46
            // 
            this.xrLabel46.Borders = BorderSide.None;
            this.xrLabel46.Dpi = 254F;
            this.xrLabel46.Font = new Font("Times New Roman", 8F);
            this.xrLabel46.LocationFloat = new PointFloat(300.2775F, 0F);
            this.xrLabel46.Name = "xrLabel46";
            this.xrLabel46.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel46.SizeF = new SizeF(235.2316F, 34.50167F);
            this.xrLabel46.StylePriority.UseBorders = false;
            this.xrLabel46.StylePriority.UseFont = false;
            this.xrLabel46.StylePriority.UseTextAlignment = false;
            this.xrLabel46.Text = "VALOR";
            this.xrLabel46.TextAlignment = TextAlignment.TopRight;
            // 
            // xrLabel45
            // 
            this.xrLabel45.Borders = BorderSide.None;
            this.xrLabel45.Dpi = 254F;
            this.xrLabel45.Font = new Font("Times New Roman", 8F);
            this.xrLabel45.LocationFloat = new PointFloat(5.669642F, 0F);
            this.xrLabel45.Name = "xrLabel45";
            this.xrLabel45.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel45.SizeF = new SizeF(294.6079F, 34.50167F);
            this.xrLabel45.StylePriority.UseBorders = false;
            this.xrLabel45.StylePriority.UseFont = false;
            this.xrLabel45.StylePriority.UseTextAlignment = false;
            this.xrLabel45.Text = "NOME";
            this.xrLabel45.TextAlignment = TextAlignment.TopLeft;
            // 
            // xrLabel30
            // 
            this.xrLabel30.Borders = BorderSide.Right | BorderSide.Bottom;
            this.xrLabel30.Dpi = 254F;
            this.xrLabel30.Font = new Font("Times New Roman", 8F);
            this.xrLabel30.LocationFloat = new PointFloat(1618.085F, 0F);
            this.xrLabel30.Multiline = true;
            this.xrLabel30.Name = "xrLabel30";
            this.xrLabel30.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel30.SizeF = new SizeF(379.9144F, 85F);
            this.xrLabel30.StylePriority.UseBorders = false;
            this.xrLabel30.StylePriority.UseFont = false;
            this.xrLabel30.Text = "VALOR TOTAL SERVIÇO";
            // 
            // xrLabel31
            // 
            this.xrLabel31.DataBindings.AddRange(new XRBinding[] {
                new XRBinding("Text", null, "CTe.InfCte.VPrest.ValorTotalPrestacao", "{0:c2}")});
            this.xrLabel31.Dpi = 254F;
            this.xrLabel31.Font = new Font("Times New Roman", 9.75F);
            this.xrLabel31.LocationFloat = new PointFloat(1626.472F, 31.68192F);
            this.xrLabel31.Name = "xrLabel31";
            this.xrLabel31.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel31.SizeF = new SizeF(346.5282F, 48F);
            this.xrLabel31.StylePriority.UseFont = false;
            this.xrLabel31.StylePriority.UseTextAlignment = false;
            this.xrLabel31.TextAlignment = TextAlignment.MiddleRight;
            // 
            // xrLabel32
            // 
            this.xrLabel32.Borders = BorderSide.Right;
            this.xrLabel32.Dpi = 254F;
            this.xrLabel32.Font = new Font("Times New Roman", 8F);
            this.xrLabel32.LocationFloat = new PointFloat(1617.587F, 85F);
            this.xrLabel32.Multiline = true;
            this.xrLabel32.Name = "xrLabel32";
            this.xrLabel32.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel32.SizeF = new SizeF(380.4136F, 77F);
            this.xrLabel32.StylePriority.UseBorders = false;
            this.xrLabel32.StylePriority.UseFont = false;
            this.xrLabel32.Text = "VALOR A RECEBER";
            // 
            // xrLabel33
            // 
            this.xrLabel33.DataBindings.AddRange(new XRBinding[] {
                new XRBinding("Text", null, "CTe.InfCte.VPrest.ValorReceber", "{0:c2}")});
            this.xrLabel33.Dpi = 254F;
            this.xrLabel33.Font = new Font("Times New Roman", 9.75F);
            this.xrLabel33.LocationFloat = new PointFloat(1626.473F, 114.6819F);
            this.xrLabel33.Name = "xrLabel33";
            this.xrLabel33.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel33.SizeF = new SizeF(355.1561F, 48F);
            this.xrLabel33.StylePriority.UseFont = false;
            this.xrLabel33.StylePriority.UseTextAlignment = false;
            this.xrLabel33.TextAlignment = TextAlignment.MiddleRight;
            // 
            // componentes
            // 
            this.componentes.Dpi = 254F;
            this.componentes.LocationFloat = new PointFloat(5.669642F, 27.62997F);
            this.componentes.Name = "componentes";
            this.componentes.ReportSource = new Otus.Infraestrutura.Reports.Dacte.DacteRetrato.RelatorioParcialDacteRetratoComponentes();
            this.componentes.SizeF = new SizeF(1609.404F, 135.0519F);
            // 
            // GroupFooter1
            // 
            this.GroupFooter1.Controls.AddRange(new XRControl[] {
                this.xrLine12});
            this.GroupFooter1.Dpi = 254F;
            this.GroupFooter1.HeightF = 5.570176F;
            this.GroupFooter1.Name = "GroupFooter1";
            // 
            // xrLine12
            // 
            this.xrLine12.Dpi = 254F;
            this.xrLine12.LineWidth = 3;
            this.xrLine12.LocationFloat = new PointFloat(0F, 0F);
            this.xrLine12.Name = "xrLine12";
            this.xrLine12.SizeF = new SizeF(1998F, 5.570176F);
            // 
            // GroupHeader1
            // 
            this.GroupHeader1.Controls.AddRange(new XRControl[] {
                this.xrLabel29});
            this.GroupHeader1.Dpi = 254F;
            this.GroupHeader1.HeightF = 65.02081F;
            this.GroupHeader1.Name = "GroupHeader1";
            // 
            // xrLabel29
            // 
            this.xrLabel29.Borders = BorderSide.All;
            this.xrLabel29.Dpi = 254F;
            this.xrLabel29.Font = new Font("Times New Roman", 8F, FontStyle.Bold);
            this.xrLabel29.LocationFloat = new PointFloat(0F, 24.99997F);
            this.xrLabel29.Multiline = true;
            this.xrLabel29.Name = "xrLabel29";
            this.xrLabel29.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel29.SizeF = new SizeF(1998F, 40.02084F);
            this.xrLabel29.StylePriority.UseBorders = false;
            this.xrLabel29.StylePriority.UseFont = false;
            this.xrLabel29.StylePriority.UseTextAlignment = false;
            this.xrLabel29.Text = "COMPONENTES DO VALOR DA PRESTAÇÃO DO SERVIÇO";
            this.xrLabel29.TextAlignment = TextAlignment.MiddleCenter;
            // 
            // xrCrossBandLine10
            // 
            this.xrCrossBandLine10.Dpi = 254F;
            this.xrCrossBandLine10.EndBand = this.Detail3;
            this.xrCrossBandLine10.EndPointFloat = new PointFloat(0F, 161.5059F);
            this.xrCrossBandLine10.LocationFloat = new PointFloat(0F, 0F);
            this.xrCrossBandLine10.Name = "xrCrossBandLine10";
            this.xrCrossBandLine10.StartBand = this.Detail3;
            this.xrCrossBandLine10.StartPointFloat = new PointFloat(0F, 0F);
            this.xrCrossBandLine10.WidthF = 3F;
            // 
            // xrCrossBandLine1
            // 
            this.xrCrossBandLine1.Dpi = 254F;
            this.xrCrossBandLine1.EndBand = this.Detail3;
            this.xrCrossBandLine1.EndPointFloat = new PointFloat(536.5092F, 160.9179F);
            this.xrCrossBandLine1.LocationFloat = new PointFloat(536.5092F, 0F);
            this.xrCrossBandLine1.Name = "xrCrossBandLine1";
            this.xrCrossBandLine1.StartBand = this.Detail3;
            this.xrCrossBandLine1.StartPointFloat = new PointFloat(536.5092F, 0F);
            this.xrCrossBandLine1.WidthF = 3F;
            // 
            // xrCrossBandLine2
            // 
            this.xrCrossBandLine2.Dpi = 254F;
            this.xrCrossBandLine2.EndBand = this.Detail3;
            this.xrCrossBandLine2.EndPointFloat = new PointFloat(1071.729F, 162.3878F);
            this.xrCrossBandLine2.LocationFloat = new PointFloat(1071.729F, 0F);
            this.xrCrossBandLine2.Name = "xrCrossBandLine2";
            this.xrCrossBandLine2.StartBand = this.Detail3;
            this.xrCrossBandLine2.StartPointFloat = new PointFloat(1071.729F, 0F);
            this.xrCrossBandLine2.WidthF = 3F;
            // 
            // xrCrossBandLine3
            // 
            this.xrCrossBandLine3.Dpi = 254F;
            this.xrCrossBandLine3.EndBand = this.Detail3;
            this.xrCrossBandLine3.EndPointFloat = new PointFloat(1615.5F, 162.3878F);
            this.xrCrossBandLine3.LocationFloat = new PointFloat(1615.5F, 0F);
            this.xrCrossBandLine3.Name = "xrCrossBandLine3";
            this.xrCrossBandLine3.StartBand = this.Detail3;
            this.xrCrossBandLine3.StartPointFloat = new PointFloat(1615.5F, 0F);
            this.xrCrossBandLine3.WidthF = 3F;
            // 
            // Imposto
            // 
            this.Imposto.Bands.AddRange(new Band[] {
                this.Detail4});
            this.Imposto.Dpi = 254F;
            this.Imposto.Expanded = false;
            this.Imposto.Level = 3;
            this.Imposto.Name = "Imposto";
            // 
            // Detail4
            // 
            this.Detail4.Controls.AddRange(new XRControl[] {
                this.xrLabel44,
                this.xrLabel43,
                this.xrLabel42,
                this.xrLabel41,
                this.xrLabel40,
                this.xrLabel39,
                this.xrLabel38,
                this.xrLabel37,
                this.xrLabel36,
                this.xrLabel35,
                this.xrLabel34});
            this.Detail4.Dpi = 254F;
            this.Detail4.HeightF = 150.0209F;
            this.Detail4.Name = "Detail4";
            // 
            // xrLabel44
            // 
            this.xrLabel44.DataBindings.AddRange(new XRBinding[] {
                new XRBinding("Text", null, "CTe.InfCte.Imp.ICMS.TipoICMS.PercentualReducaoBaseCalculoDacte", "{0:n2}")});
            this.xrLabel44.Dpi = 254F;
            this.xrLabel44.Font = new Font("Times New Roman", 10F);
            this.xrLabel44.LocationFloat = new PointFloat(1733.249F, 99.70283F);
            this.xrLabel44.Name = "xrLabel44";
            this.xrLabel44.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel44.SizeF = new SizeF(254.9641F, 50.31806F);
            this.xrLabel44.StylePriority.UseFont = false;
            this.xrLabel44.StylePriority.UseTextAlignment = false;
            this.xrLabel44.TextAlignment = TextAlignment.MiddleRight;
            // 
            // xrLabel43
            // 
            this.xrLabel43.DataBindings.AddRange(new XRBinding[] {
                new XRBinding("Text", null, "CTe.InfCte.Imp.ICMS.TipoICMS.ValorIcmsDacte", "{0:n2}")});
            this.xrLabel43.Dpi = 254F;
            this.xrLabel43.Font = new Font("Times New Roman", 10F);
            this.xrLabel43.LocationFloat = new PointFloat(1453.046F, 99.70283F);
            this.xrLabel43.Name = "xrLabel43";
            this.xrLabel43.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel43.SizeF = new SizeF(264.697F, 50.31806F);
            this.xrLabel43.StylePriority.UseFont = false;
            this.xrLabel43.StylePriority.UseTextAlignment = false;
            this.xrLabel43.TextAlignment = TextAlignment.MiddleRight;
            // 
            // xrLabel42
            // 
            this.xrLabel42.DataBindings.AddRange(new XRBinding[] {
                new XRBinding("Text", null, "CTe.InfCte.Imp.ICMS.TipoICMS.AliquotaIcmsDacte", "{0:n2}")});
            this.xrLabel42.Dpi = 254F;
            this.xrLabel42.Font = new Font("Times New Roman", 10F);
            this.xrLabel42.LocationFloat = new PointFloat(1176.394F, 99.70283F);
            this.xrLabel42.Name = "xrLabel42";
            this.xrLabel42.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel42.SizeF = new SizeF(262.552F, 50.31806F);
            this.xrLabel42.StylePriority.UseFont = false;
            this.xrLabel42.StylePriority.UseTextAlignment = false;
            this.xrLabel42.TextAlignment = TextAlignment.MiddleRight;
            // 
            // xrLabel41
            // 
            this.xrLabel41.DataBindings.AddRange(new XRBinding[] {
                new XRBinding("Text", null, "CTe.InfCte.Imp.ICMS.TipoICMS.ValorBaseCalculoDacte", "{0:n2}")});
            this.xrLabel41.Dpi = 254F;
            this.xrLabel41.Font = new Font("Times New Roman", 10F);
            this.xrLabel41.LocationFloat = new PointFloat(896.0455F, 99.70283F);
            this.xrLabel41.Name = "xrLabel41";
            this.xrLabel41.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel41.SizeF = new SizeF(262.552F, 50.31806F);
            this.xrLabel41.StylePriority.UseFont = false;
            this.xrLabel41.StylePriority.UseTextAlignment = false;
            this.xrLabel41.TextAlignment = TextAlignment.MiddleRight;
            // 
            // xrLabel40
            // 
            this.xrLabel40.DataBindings.AddRange(new XRBinding[] {
                new XRBinding("Text", null, "CTe.InfCte.Imp.ICMS.TipoICMS.DescricaoCSTDacte")});
            this.xrLabel40.Dpi = 254F;
            this.xrLabel40.Font = new Font("Times New Roman", 10F);
            this.xrLabel40.LocationFloat = new PointFloat(14.13275F, 99.70283F);
            this.xrLabel40.Name = "xrLabel40";
            this.xrLabel40.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel40.SizeF = new SizeF(869.6971F, 50.31805F);
            this.xrLabel40.StylePriority.UseFont = false;
            this.xrLabel40.StylePriority.UseTextAlignment = false;
            this.xrLabel40.TextAlignment = TextAlignment.MiddleLeft;
            // 
            // xrLabel39
            // 
            this.xrLabel39.Borders = BorderSide.Right | BorderSide.Bottom;
            this.xrLabel39.Dpi = 254F;
            this.xrLabel39.Font = new Font("Times New Roman", 8F);
            this.xrLabel39.LocationFloat = new PointFloat(1727.545F, 65.02084F);
            this.xrLabel39.Multiline = true;
            this.xrLabel39.Name = "xrLabel39";
            this.xrLabel39.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel39.SizeF = new SizeF(270.4554F, 85F);
            this.xrLabel39.StylePriority.UseBorders = false;
            this.xrLabel39.StylePriority.UseFont = false;
            this.xrLabel39.Text = "% RED BC CALC";
            // 
            // xrLabel38
            // 
            this.xrLabel38.Borders = BorderSide.Right | BorderSide.Bottom;
            this.xrLabel38.Dpi = 254F;
            this.xrLabel38.Font = new Font("Times New Roman", 8F);
            this.xrLabel38.LocationFloat = new PointFloat(1172.546F, 65.02084F);
            this.xrLabel38.Multiline = true;
            this.xrLabel38.Name = "xrLabel38";
            this.xrLabel38.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel38.SizeF = new SizeF(277.5F, 85F);
            this.xrLabel38.StylePriority.UseBorders = false;
            this.xrLabel38.StylePriority.UseFont = false;
            this.xrLabel38.Text = "ALIQUOTA ICMS";
            // 
            // xrLabel37
            // 
            this.xrLabel37.Borders = BorderSide.Right | BorderSide.Bottom;
            this.xrLabel37.Dpi = 254F;
            this.xrLabel37.Font = new Font("Times New Roman", 8F);
            this.xrLabel37.LocationFloat = new PointFloat(1450.046F, 65.02084F);
            this.xrLabel37.Multiline = true;
            this.xrLabel37.Name = "xrLabel37";
            this.xrLabel37.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel37.SizeF = new SizeF(277.5F, 85F);
            this.xrLabel37.StylePriority.UseBorders = false;
            this.xrLabel37.StylePriority.UseFont = false;
            this.xrLabel37.Text = "VALOR ICMS";
            // 
            // xrLabel36
            // 
            this.xrLabel36.Borders = BorderSide.Right | BorderSide.Bottom;
            this.xrLabel36.Dpi = 254F;
            this.xrLabel36.Font = new Font("Times New Roman", 8F);
            this.xrLabel36.LocationFloat = new PointFloat(894.0265F, 65.0209F);
            this.xrLabel36.Multiline = true;
            this.xrLabel36.Name = "xrLabel36";
            this.xrLabel36.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel36.SizeF = new SizeF(278.519F, 84.99999F);
            this.xrLabel36.StylePriority.UseBorders = false;
            this.xrLabel36.StylePriority.UseFont = false;
            this.xrLabel36.Text = "BASE DE CALCULO";
            // 
            // xrLabel35
            // 
            this.xrLabel35.Borders = BorderSide.Left | BorderSide.Right | BorderSide.Bottom;
            this.xrLabel35.Dpi = 254F;
            this.xrLabel35.Font = new Font("Times New Roman", 8F);
            this.xrLabel35.LocationFloat = new PointFloat(0F, 65.0209F);
            this.xrLabel35.Multiline = true;
            this.xrLabel35.Name = "xrLabel35";
            this.xrLabel35.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel35.SizeF = new SizeF(894.0267F, 84.99999F);
            this.xrLabel35.StylePriority.UseBorders = false;
            this.xrLabel35.StylePriority.UseFont = false;
            this.xrLabel35.Text = "CLASSIFICAÇÃO TRIBUTÁRIA DO SERVIÇO";
            // 
            // xrLabel34
            // 
            this.xrLabel34.Borders = BorderSide.All;
            this.xrLabel34.Dpi = 254F;
            this.xrLabel34.Font = new Font("Times New Roman", 8F, FontStyle.Bold);
            this.xrLabel34.LocationFloat = new PointFloat(0F, 24.99998F);
            this.xrLabel34.Multiline = true;
            this.xrLabel34.Name = "xrLabel34";
            this.xrLabel34.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel34.SizeF = new SizeF(1998F, 40.02083F);
            this.xrLabel34.StylePriority.UseBorders = false;
            this.xrLabel34.StylePriority.UseFont = false;
            this.xrLabel34.StylePriority.UseTextAlignment = false;
            this.xrLabel34.Text = "INFORMAÇÕES RELATIVAS AO IMPOSTO";
            this.xrLabel34.TextAlignment = TextAlignment.MiddleCenter;
            // 
            // Observacoes
            // 
            this.Observacoes.Bands.AddRange(new Band[] {
                this.Detail5});
            this.Observacoes.Dpi = 254F;
            this.Observacoes.Expanded = false;
            this.Observacoes.Level = 4;
            this.Observacoes.Name = "Observacoes";
            // 
            // Detail5
            // 
            this.Detail5.Controls.AddRange(new XRControl[] {
                this.xrLabel74,
                this.xrLabel73});
            this.Detail5.Dpi = 254F;
            this.Detail5.HeightF = 97.48264F;
            this.Detail5.Name = "Detail5";
            // 
            // xrLabel74
            // 
            this.xrLabel74.Borders = BorderSide.Left | BorderSide.Right | BorderSide.Bottom;
            this.xrLabel74.CanShrink = true;
            this.xrLabel74.DataBindings.AddRange(new XRBinding[] {
                new XRBinding("Text", null, "CTe.InfCte.Compl.xObs")});
            this.xrLabel74.Dpi = 254F;
            this.xrLabel74.Font = new Font("Times New Roman", 10F);
            this.xrLabel74.LocationFloat = new PointFloat(0.08375888F, 62.48261F);
            this.xrLabel74.Name = "xrLabel74";
            this.xrLabel74.NullValueText = " ";
            this.xrLabel74.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel74.SizeF = new SizeF(1997.916F, 35.00002F);
            this.xrLabel74.StylePriority.UseBorders = false;
            this.xrLabel74.StylePriority.UseFont = false;
            this.xrLabel74.StylePriority.UseTextAlignment = false;
            this.xrLabel74.TextAlignment = TextAlignment.TopLeft;
            // 
            // xrLabel73
            // 
            this.xrLabel73.Borders = BorderSide.All;
            this.xrLabel73.Dpi = 254F;
            this.xrLabel73.Font = new Font("Times New Roman", 8F, FontStyle.Bold);
            this.xrLabel73.LocationFloat = new PointFloat(0.08375888F, 22.46181F);
            this.xrLabel73.Multiline = true;
            this.xrLabel73.Name = "xrLabel73";
            this.xrLabel73.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel73.SizeF = new SizeF(1997.916F, 40.02083F);
            this.xrLabel73.StylePriority.UseBorders = false;
            this.xrLabel73.StylePriority.UseFont = false;
            this.xrLabel73.StylePriority.UseTextAlignment = false;
            this.xrLabel73.Text = "OBSERVAÇÕES GERAIS";
            this.xrLabel73.TextAlignment = TextAlignment.MiddleCenter;
            // 
            // Seguro
            // 
            this.Seguro.Bands.AddRange(new Band[] {
                this.Detail6});
            this.Seguro.Dpi = 254F;
            this.Seguro.Expanded = false;
            this.Seguro.Level = 5;
            this.Seguro.Name = "Seguro";
            // 
            // Detail6
            // 
            this.Detail6.Controls.AddRange(new XRControl[] {
                this.xrLabel18,
                this.xrLabel19,
                this.xrLabel20,
                this.xrLabel21,
                this.xrLabel22,
                this.xrLabel23,
                this.xrLabel24});
            this.Detail6.Dpi = 254F;
            this.Detail6.HeightF = 150.0208F;
            this.Detail6.Name = "Detail6";
            // 
            // xrLabel18
            // 
            this.xrLabel18.Borders = BorderSide.All;
            this.xrLabel18.Dpi = 254F;
            this.xrLabel18.Font = new Font("Times New Roman", 8F, FontStyle.Bold);
            this.xrLabel18.LocationFloat = new PointFloat(1.390311F, 24.99971F);
            this.xrLabel18.Multiline = true;
            this.xrLabel18.Name = "xrLabel18";
            this.xrLabel18.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel18.SizeF = new SizeF(1996.61F, 40.02084F);
            this.xrLabel18.StylePriority.UseBorders = false;
            this.xrLabel18.StylePriority.UseFont = false;
            this.xrLabel18.StylePriority.UseTextAlignment = false;
            this.xrLabel18.Text = "SEGURO DA VIAGEM";
            this.xrLabel18.TextAlignment = TextAlignment.MiddleCenter;
            // 
            // xrLabel19
            // 
            this.xrLabel19.Borders = BorderSide.Left | BorderSide.Right | BorderSide.Bottom;
            this.xrLabel19.Dpi = 254F;
            this.xrLabel19.Font = new Font("Times New Roman", 8F);
            this.xrLabel19.LocationFloat = new PointFloat(1.390311F, 65.02057F);
            this.xrLabel19.Multiline = true;
            this.xrLabel19.Name = "xrLabel19";
            this.xrLabel19.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel19.SizeF = new SizeF(368.9429F, 84.99998F);
            this.xrLabel19.StylePriority.UseBorders = false;
            this.xrLabel19.StylePriority.UseFont = false;
            this.xrLabel19.Text = "RESPONSÁVEL";
            // 
            // xrLabel20
            // 
            this.xrLabel20.DataBindings.AddRange(new XRBinding[] {
                new XRBinding("Text", null, "responsavelSeguro")});
            this.xrLabel20.Dpi = 254F;
            this.xrLabel20.LocationFloat = new PointFloat(7.891044F, 97.84328F);
            this.xrLabel20.Name = "xrLabel20";
            this.xrLabel20.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel20.SizeF = new SizeF(348.494F, 41.41107F);
            this.xrLabel20.Text = "xrLabel20";
            // 
            // xrLabel21
            // 
            this.xrLabel21.Borders = BorderSide.Right | BorderSide.Bottom;
            this.xrLabel21.Dpi = 254F;
            this.xrLabel21.Font = new Font("Times New Roman", 8F);
            this.xrLabel21.LocationFloat = new PointFloat(370.3333F, 65.02057F);
            this.xrLabel21.Multiline = true;
            this.xrLabel21.Name = "xrLabel21";
            this.xrLabel21.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel21.SizeF = new SizeF(1070.477F, 84.99998F);
            this.xrLabel21.StylePriority.UseBorders = false;
            this.xrLabel21.StylePriority.UseFont = false;
            this.xrLabel21.Text = "NOME DA SEGURADORA";
            // 
            // xrLabel22
            // 
            this.xrLabel22.DataBindings.AddRange(new XRBinding[] {
                new XRBinding("Text", null, "CTe.InfCte.InfCTeNorm.InformacoesSeguroCarga.NomeSeguradora")});
            this.xrLabel22.Dpi = 254F;
            this.xrLabel22.LocationFloat = new PointFloat(382.7682F, 97.84328F);
            this.xrLabel22.Name = "xrLabel22";
            this.xrLabel22.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel22.SizeF = new SizeF(1038.301F, 41.41106F);
            this.xrLabel22.Text = "xrLabel22";
            // 
            // xrLabel23
            // 
            this.xrLabel23.Borders = BorderSide.Right | BorderSide.Bottom;
            this.xrLabel23.Dpi = 254F;
            this.xrLabel23.Font = new Font("Times New Roman", 8F);
            this.xrLabel23.LocationFloat = new PointFloat(1440.809F, 65.02078F);
            this.xrLabel23.Multiline = true;
            this.xrLabel23.Name = "xrLabel23";
            this.xrLabel23.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel23.SizeF = new SizeF(557.1901F, 84.99999F);
            this.xrLabel23.StylePriority.UseBorders = false;
            this.xrLabel23.StylePriority.UseFont = false;
            this.xrLabel23.Text = "NÚMERO DA APÓLICE";
            // 
            // xrLabel24
            // 
            this.xrLabel24.DataBindings.AddRange(new XRBinding[] {
                new XRBinding("Text", null, "CTe.InfCte.InfCTeNorm.InformacoesSeguroCarga.NumeroApolice")});
            this.xrLabel24.Dpi = 254F;
            this.xrLabel24.LocationFloat = new PointFloat(1451.91F, 97.84328F);
            this.xrLabel24.Name = "xrLabel24";
            this.xrLabel24.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel24.SizeF = new SizeF(528.2018F, 41.41105F);
            this.xrLabel24.Text = "xrLabel24";
            // 
            // Modal
            // 
            this.Modal.Bands.AddRange(new Band[] {
                this.Detail7});
            this.Modal.Dpi = 254F;
            this.Modal.Expanded = false;
            this.Modal.Level = 6;
            this.Modal.Name = "Modal";
            // 
            // Detail7
            // 
            this.Detail7.Controls.AddRange(new XRControl[] {
                this.xrLabel25,
                this.xrLabel26,
                this.xrLabel27,
                this.lblNre,
                this.lblTaf});
            this.Detail7.Dpi = 254F;
            this.Detail7.HeightF = 150.0208F;
            this.Detail7.Name = "Detail7";
            this.Detail7.SubBands.AddRange(new SubBand[] {
                this.Veiculo});
            // 
            // xrLabel25
            // 
            this.xrLabel25.Borders = BorderSide.All;
            this.xrLabel25.Dpi = 254F;
            this.xrLabel25.Font = new Font("Times New Roman", 8F, FontStyle.Bold);
            this.xrLabel25.LocationFloat = new PointFloat(1.153015F, 25F);
            this.xrLabel25.Multiline = true;
            this.xrLabel25.Name = "xrLabel25";
            this.xrLabel25.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel25.SizeF = new SizeF(1995.694F, 40.02084F);
            this.xrLabel25.StylePriority.UseBorders = false;
            this.xrLabel25.StylePriority.UseFont = false;
            this.xrLabel25.StylePriority.UseTextAlignment = false;
            this.xrLabel25.Text = "INFORMAÇÕES ESPECÍFICAS DO MODAL RODOVIÁRIO";
            this.xrLabel25.TextAlignment = TextAlignment.MiddleCenter;
            // 
            // xrLabel26
            // 
            this.xrLabel26.Borders = BorderSide.Left | BorderSide.Right | BorderSide.Bottom;
            this.xrLabel26.Dpi = 254F;
            this.xrLabel26.Font = new Font("Times New Roman", 8F);
            this.xrLabel26.LocationFloat = new PointFloat(1.153015F, 65.02084F);
            this.xrLabel26.Multiline = true;
            this.xrLabel26.Name = "xrLabel26";
            this.xrLabel26.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel26.SizeF = new SizeF(927.1307F, 84.99998F);
            this.xrLabel26.StylePriority.UseBorders = false;
            this.xrLabel26.StylePriority.UseFont = false;
            this.xrLabel26.Text = "TERMO DE AUTORIZAÇÃO DE FRETAMENTO";
            // 
            // xrLabel27
            // 
            this.xrLabel27.Borders = BorderSide.Right | BorderSide.Bottom;
            this.xrLabel27.Dpi = 254F;
            this.xrLabel27.Font = new Font("Times New Roman", 8F);
            this.xrLabel27.LocationFloat = new PointFloat(928.2837F, 65.02084F);
            this.xrLabel27.Multiline = true;
            this.xrLabel27.Name = "xrLabel27";
            this.xrLabel27.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel27.SizeF = new SizeF(1068.563F, 85.00001F);
            this.xrLabel27.StylePriority.UseBorders = false;
            this.xrLabel27.StylePriority.UseFont = false;
            this.xrLabel27.Text = "NÚMERO DE REGISTRO ESTADUAL";
            // 
            // lblNre
            // 
            this.lblNre.Dpi = 254F;
            this.lblNre.LocationFloat = new PointFloat(945.4267F, 105.6009F);
            this.lblNre.Name = "lblNre";
            this.lblNre.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.lblNre.SizeF = new SizeF(1034.448F, 33.41998F);
            this.lblNre.Text = "lblNre";
            // 
            // lblTaf
            // 
            this.lblTaf.Dpi = 254F;
            this.lblTaf.LocationFloat = new PointFloat(15.76013F, 105.6009F);
            this.lblTaf.Name = "lblTaf";
            this.lblTaf.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.lblTaf.SizeF = new SizeF(880.4751F, 33.41998F);
            this.lblTaf.Text = "xrLabel53";
            // 
            // Veiculo
            // 
            this.Veiculo.Controls.AddRange(new XRControl[] {
                this.lblAlgumaCois,
                this.xrLabel28,
                this.xrLabel51,
                this.xrLabel52,
                this.xrLabel54,
                this.xrLabel55,
                this.lblPlaca,
                this.lblRenavam,
                this.lblCpfCnpjProprietario,
                this.lblVeiculoTaf,
                this.lblVeiculoNre});
            this.Veiculo.Dpi = 254F;
            this.Veiculo.HeightF = 254F;
            this.Veiculo.Name = "Veiculo";
            // 
            // lblAlgumaCois
            // 
            this.lblAlgumaCois.Borders = BorderSide.Right | BorderSide.Bottom;
            this.lblAlgumaCois.Dpi = 254F;
            this.lblAlgumaCois.Font = new Font("Times New Roman", 8F);
            this.lblAlgumaCois.LocationFloat = new PointFloat(928.2836F, 147.0105F);
            this.lblAlgumaCois.Multiline = true;
            this.lblAlgumaCois.Name = "lblAlgumaCois";
            this.lblAlgumaCois.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.lblAlgumaCois.SizeF = new SizeF(1068.563F, 85F);
            this.lblAlgumaCois.StylePriority.UseBorders = false;
            this.lblAlgumaCois.StylePriority.UseFont = false;
            this.lblAlgumaCois.Text = "NÚMERO DE REGISTRO ESTADUAL";
            // 
            // xrLabel28
            // 
            this.xrLabel28.Borders = BorderSide.Left | BorderSide.Right | BorderSide.Bottom;
            this.xrLabel28.Dpi = 254F;
            this.xrLabel28.Font = new Font("Times New Roman", 8F);
            this.xrLabel28.LocationFloat = new PointFloat(1.153015F, 147.0105F);
            this.xrLabel28.Multiline = true;
            this.xrLabel28.Name = "xrLabel28";
            this.xrLabel28.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel28.SizeF = new SizeF(927.1307F, 84.99998F);
            this.xrLabel28.StylePriority.UseBorders = false;
            this.xrLabel28.StylePriority.UseFont = false;
            this.xrLabel28.Text = "TERMO DE AUTORIZAÇÃO DE FRETAMENTO";
            // 
            // xrLabel51
            // 
            this.xrLabel51.Borders = BorderSide.Left | BorderSide.Right | BorderSide.Bottom;
            this.xrLabel51.Dpi = 254F;
            this.xrLabel51.Font = new Font("Times New Roman", 8F);
            this.xrLabel51.LocationFloat = new PointFloat(1.32111F, 62.01035F);
            this.xrLabel51.Multiline = true;
            this.xrLabel51.Name = "xrLabel51";
            this.xrLabel51.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel51.SizeF = new SizeF(368.7747F, 84.99998F);
            this.xrLabel51.StylePriority.UseBorders = false;
            this.xrLabel51.StylePriority.UseFont = false;
            this.xrLabel51.Text = "PLACA";
            // 
            // xrLabel52
            // 
            this.xrLabel52.Borders = BorderSide.All;
            this.xrLabel52.Dpi = 254F;
            this.xrLabel52.Font = new Font("Times New Roman", 8F, FontStyle.Bold);
            this.xrLabel52.LocationFloat = new PointFloat(1.153015F, 21.98952F);
            this.xrLabel52.Multiline = true;
            this.xrLabel52.Name = "xrLabel52";
            this.xrLabel52.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel52.SizeF = new SizeF(1995.694F, 40.02085F);
            this.xrLabel52.StylePriority.UseBorders = false;
            this.xrLabel52.StylePriority.UseFont = false;
            this.xrLabel52.StylePriority.UseTextAlignment = false;
            this.xrLabel52.Text = "DADOS DO VEÍCULO";
            this.xrLabel52.TextAlignment = TextAlignment.MiddleCenter;
            // 
            // xrLabel54
            // 
            this.xrLabel54.Borders = BorderSide.Right | BorderSide.Bottom;
            this.xrLabel54.Dpi = 254F;
            this.xrLabel54.Font = new Font("Times New Roman", 8F);
            this.xrLabel54.LocationFloat = new PointFloat(928.2836F, 62.01038F);
            this.xrLabel54.Multiline = true;
            this.xrLabel54.Name = "xrLabel54";
            this.xrLabel54.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel54.SizeF = new SizeF(1068.563F, 84.99997F);
            this.xrLabel54.StylePriority.UseBorders = false;
            this.xrLabel54.StylePriority.UseFont = false;
            this.xrLabel54.Text = "CPF/CNPJ DO PROPRIETÁRIO";
            // 
            // xrLabel55
            // 
            this.xrLabel55.Borders = BorderSide.Right | BorderSide.Bottom;
            this.xrLabel55.Dpi = 254F;
            this.xrLabel55.Font = new Font("Times New Roman", 8F);
            this.xrLabel55.LocationFloat = new PointFloat(370.0958F, 62.01049F);
            this.xrLabel55.Multiline = true;
            this.xrLabel55.Name = "xrLabel55";
            this.xrLabel55.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel55.SizeF = new SizeF(558.1877F, 84.99998F);
            this.xrLabel55.StylePriority.UseBorders = false;
            this.xrLabel55.StylePriority.UseFont = false;
            this.xrLabel55.Text = "RENAVAM";
            // 
            // lblPlaca
            // 
            this.lblPlaca.Dpi = 254F;
            this.lblPlaca.LocationFloat = new PointFloat(7.653748F, 102.2736F);
            this.lblPlaca.Name = "lblPlaca";
            this.lblPlaca.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.lblPlaca.SizeF = new SizeF(348.494F, 33.41998F);
            this.lblPlaca.Text = "xrLabel53";
            // 
            // lblRenavam
            // 
            this.lblRenavam.Dpi = 254F;
            this.lblRenavam.LocationFloat = new PointFloat(382.5309F, 102.2736F);
            this.lblRenavam.Name = "lblRenavam";
            this.lblRenavam.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.lblRenavam.SizeF = new SizeF(534.1445F, 33.41998F);
            this.lblRenavam.Text = "xrLabel53";
            // 
            // lblCpfCnpjProprietario
            // 
            this.lblCpfCnpjProprietario.Dpi = 254F;
            this.lblCpfCnpjProprietario.LocationFloat = new PointFloat(940.7054F, 102.2736F);
            this.lblCpfCnpjProprietario.Name = "lblCpfCnpjProprietario";
            this.lblCpfCnpjProprietario.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.lblCpfCnpjProprietario.SizeF = new SizeF(1034.448F, 33.41998F);
            this.lblCpfCnpjProprietario.Text = "xrLabel53";
            // 
            // lblVeiculoTaf
            // 
            this.lblVeiculoTaf.Dpi = 254F;
            this.lblVeiculoTaf.LocationFloat = new PointFloat(7.653748F, 186.4593F);
            this.lblVeiculoTaf.Name = "lblVeiculoTaf";
            this.lblVeiculoTaf.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.lblVeiculoTaf.SizeF = new SizeF(909.0217F, 33.41998F);
            this.lblVeiculoTaf.Text = "xrLabel53";
            // 
            // lblVeiculoNre
            // 
            this.lblVeiculoNre.Dpi = 254F;
            this.lblVeiculoNre.LocationFloat = new PointFloat(940.7054F, 186.4593F);
            this.lblVeiculoNre.Name = "lblVeiculoNre";
            this.lblVeiculoNre.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.lblVeiculoNre.SizeF = new SizeF(1034.448F, 33.41998F);
            this.lblVeiculoNre.Text = "xrLabel53";
            // 
            // ReportFooter
            // 
            this.ReportFooter.Controls.AddRange(new XRControl[] {
                this.lblMensagemRodape,
                this.xrTable1,
                this.xrLabel70,
                this.xrLabel71});
            this.ReportFooter.Dpi = 254F;
            this.ReportFooter.HeightF = 232.0951F;
            this.ReportFooter.Name = "ReportFooter";
            // 
            // lblMensagemRodape
            // 
            this.lblMensagemRodape.Borders = BorderSide.Left | BorderSide.Right | BorderSide.Bottom;
            this.lblMensagemRodape.CanGrow = false;
            this.lblMensagemRodape.Dpi = 254F;
            this.lblMensagemRodape.Font = new Font("Times New Roman", 6.75F);
            this.lblMensagemRodape.LocationFloat = new PointFloat(0.237915F, 200.6843F);
            this.lblMensagemRodape.Multiline = true;
            this.lblMensagemRodape.Name = "lblMensagemRodape";
            this.lblMensagemRodape.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.lblMensagemRodape.SizeF = new SizeF(1997.761F, 31.4108F);
            this.lblMensagemRodape.StylePriority.UseBorders = false;
            this.lblMensagemRodape.StylePriority.UseFont = false;
            this.lblMensagemRodape.StylePriority.UseTextAlignment = false;
            this.lblMensagemRodape.TextAlignment = TextAlignment.TopCenter;
            // 
            // xrTable1
            // 
            this.xrTable1.Borders = BorderSide.Left | BorderSide.Right | BorderSide.Bottom;
            this.xrTable1.Dpi = 254F;
            this.xrTable1.LocationFloat = new PointFloat(0.08375971F, 61.92597F);
            this.xrTable1.Name = "xrTable1";
            this.xrTable1.Rows.AddRange(new XRTableRow[] {
                this.xrTableRow1});
            this.xrTable1.SizeF = new SizeF(1997.915F, 138.7584F);
            this.xrTable1.StylePriority.UseBorders = false;
            // 
            // xrTableRow1
            // 
            this.xrTableRow1.Cells.AddRange(new XRTableCell[] {
                this.xrTableCell1,
                this.xrTableCell2});
            this.xrTableRow1.Dpi = 254F;
            this.xrTableRow1.Name = "xrTableRow1";
            this.xrTableRow1.Weight = 0.8162255279322026D;
            // 
            // xrTableCell1
            // 
            this.xrTableCell1.Borders = BorderSide.Left | BorderSide.Right | BorderSide.Bottom;
            this.xrTableCell1.DataBindings.AddRange(new XRBinding[] {
                new XRBinding("Text", null, "CTe.InfCte.Compl.ObsContFiscoTexto")});
            this.xrTableCell1.Dpi = 254F;
            this.xrTableCell1.ForeColor = Color.Black;
            this.xrTableCell1.Name = "xrTableCell1";
            this.xrTableCell1.StylePriority.UseBorders = false;
            this.xrTableCell1.StylePriority.UseForeColor = false;
            this.xrTableCell1.Weight = 2.3669205684534678D;
            // 
            // xrTableCell2
            // 
            this.xrTableCell2.Borders = BorderSide.Right | BorderSide.Bottom;
            this.xrTableCell2.Dpi = 254F;
            this.xrTableCell2.Name = "xrTableCell2";
            this.xrTableCell2.StylePriority.UseBorders = false;
            this.xrTableCell2.Weight = 0.9228063535964747D;
            // 
            // xrLabel70
            // 
            this.xrLabel70.Borders = BorderSide.All;
            this.xrLabel70.Dpi = 254F;
            this.xrLabel70.Font = new Font("Times New Roman", 8F, FontStyle.Bold);
            this.xrLabel70.LocationFloat = new PointFloat(0.08375888F, 21.90495F);
            this.xrLabel70.Multiline = true;
            this.xrLabel70.Name = "xrLabel70";
            this.xrLabel70.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel70.SizeF = new SizeF(1437.477F, 40.02084F);
            this.xrLabel70.StylePriority.UseBorders = false;
            this.xrLabel70.StylePriority.UseFont = false;
            this.xrLabel70.StylePriority.UseTextAlignment = false;
            this.xrLabel70.Text = "USO EXCLUSIVO DO EMISSOR DO CT-e";
            this.xrLabel70.TextAlignment = TextAlignment.MiddleCenter;
            // 
            // xrLabel71
            // 
            this.xrLabel71.Borders = BorderSide.Top | BorderSide.Right | BorderSide.Bottom;
            this.xrLabel71.Dpi = 254F;
            this.xrLabel71.Font = new Font("Times New Roman", 8F, FontStyle.Bold);
            this.xrLabel71.LocationFloat = new PointFloat(1437.561F, 21.90495F);
            this.xrLabel71.Multiline = true;
            this.xrLabel71.Name = "xrLabel71";
            this.xrLabel71.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel71.SizeF = new SizeF(560.438F, 40.02083F);
            this.xrLabel71.StylePriority.UseBorders = false;
            this.xrLabel71.StylePriority.UseFont = false;
            this.xrLabel71.StylePriority.UseTextAlignment = false;
            this.xrLabel71.Text = "RESERVADO AO FISCO";
            this.xrLabel71.TextAlignment = TextAlignment.MiddleCenter;
            // 
            // chaveDeAcesso
            // 
            this.chaveDeAcesso.Expression = resources.GetString("chaveDeAcesso.Expression");
            this.chaveDeAcesso.Name = "chaveDeAcesso";
            // 
            // emitenteCnpj
            // 
            this.emitenteCnpj.Expression = resources.GetString("emitenteCnpj.Expression");
            this.emitenteCnpj.Name = "emitenteCnpj";
            // 
            // responsavelSeguro
            // 
            this.responsavelSeguro.Expression = "Iif([CTe.InfCte.InfCTeNorm.InformacoesSeguroCarga.ResponsavelSeguro] == 4, 'Emitente do CT-e', 'Tomador do serviço')";
            this.responsavelSeguro.Name = "responsavelSeguro";
            // 
            // tipoCte
            // 
            this.tipoCte.Expression = resources.GetString("tipoCte.Expression");
            this.tipoCte.Name = "tipoCte";
            // 
            // tipoServico
            // 
            this.tipoServico.Expression = "Iif([CTe.InfCte.Ide.TipoServico] == 4 , '4-Transporte de pessoas' , \r\n  Iif([CTe.InfCte.Ide.TipoServico] == 5 , '5-Transporte de valores' ,  '6-Excesso de bagagem'))";
            this.tipoServico.Name = "tipoServico";
            // 
            // inicioPretacao
            // 
            this.inicioPretacao.Expression = "Concat([CTe.InfCte.Ide.NomeMunicipioInicioPrestacao], ' - ', [CTe.InfCte.Ide.UfInicioPrestacao])";
            this.inicioPretacao.Name = "inicioPretacao";
            // 
            // fimPrestacao
            // 
            this.fimPrestacao.Expression = "Concat([CTe.InfCte.Ide.NomeMunicipioFimPrestacao], ' - ', [CTe.InfCte.Ide.UfFimPrestacao])";
            this.fimPrestacao.Name = "fimPrestacao";
            // 
            // RelatorioDacteOsRetrato
            // 
            this.Bands.AddRange(new Band[] {
                this.Detail,
                this.TopMargin,
                this.BottomMargin,
                this.PageHeader,
                this.ReportHeader,
                this.Tomador,
                this.ServicoPrestado,
                this.Valores,
                this.Imposto,
                this.Observacoes,
                this.Seguro,
                this.Modal,
                this.ReportFooter});
            this.CalculatedFields.AddRange(new CalculatedField[] {
                this.chaveDeAcesso,
                this.emitenteCnpj,
                this.responsavelSeguro,
                this.tipoCte,
                this.tipoServico,
                this.inicioPretacao,
                this.fimPrestacao});
            this.CrossBandControls.AddRange(new XRCrossBandControl[] {
                this.xrCrossBandLine3,
                this.xrCrossBandLine2,
                this.xrCrossBandLine1,
                this.xrCrossBandLine10});
            this.DataSource = this.bindingSource1;
            this.Dpi = 254F;
            this.Margins = new Margins(51, 51, 50, 50);
            this.PageHeight = 2970;
            this.PageWidth = 2100;
            this.PaperKind = PaperKind.Custom;
            this.ReportUnit = ReportUnit.TenthsOfAMillimeter;
            this.Version = "15.2";
            ((ISupportInitialize)(this.bindingSource1)).EndInit();
            ((ISupportInitialize)(this.xrRichText4)).EndInit();
            ((ISupportInitialize)(this.xrRichText3)).EndInit();
            ((ISupportInitialize)(this.xrRichText1)).EndInit();
            ((ISupportInitialize)(this.dadosEmitente)).EndInit();
            ((ISupportInitialize)(this.xrRichText2)).EndInit();
            ((ISupportInitialize)(this.canhotoIdentificacaoEmitente)).EndInit();
            ((ISupportInitialize)(this.xrRichText8)).EndInit();
            ((ISupportInitialize)(this.xrTable1)).EndInit();
            ((ISupportInitialize)(this)).EndInit();
        }
    }
}
