/*
 * Lays out and renders a DevExpress receipt for a cancelled SAT electronic fiscal coupon on 79–80
 * mm roll paper. It works as a fluent builder. Criar returns a bare instance, the Com methods
 * store settings on it, and Build passes them to the private constructor that fills the report,
 * which Processar then renders. The constructor writes the spaced access keys, Code128 barcodes
 * and QR payloads for two coupons, the cancelled one and the cancellation. It also sets the app
 * hint, margins and logo layout. The DTO becomes a one-item list used as data source.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.Text.RegularExpressions;
using DevExpress.Utils;
using DevExpress.XtraPrinting;
using DevExpress.XtraPrinting.BarCode;
using DevExpress.XtraReports.UI;
using MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Classes.CupomFiscalEletronico;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
#pragma warning disable 108

namespace MelriRa.Infrastructure.Crosscutting.Report.ExtratoSat
{
    public class ExtratoCfeSatCancelado79Mm80Mm : XtraReport, IRelatorio
    {
        #region Propriedades
        /// <summary>
        /// Compressed logo bytes; a null or empty array, or one that doesn't decode to an image,
        /// collapses the header to the emitter panel alone.
        /// </summary>
        public byte[] EmpresaLogadaImagemComprimida;
        /// <summary>
        /// Held only on the builder instance; the constructor falls back to 50 when it is null.
        /// </summary>
        public int? MargemEsquerda { get; set; }
        /// <summary>
        /// Only the value 35 changes behaviour, selecting the app name shown in txtAplicativo.
        /// </summary>
        public int CodigoIbgeUf { get; set; }
        #endregion

        #region Componentes
        private IContainer components;
        private DetailBand Detail;
        private TopMarginBand TopMargin;
        private BottomMarginBand BottomMargin;
        private ReportHeaderBand ReportHeader;
        private System.Windows.Forms.BindingSource bindingSource1;
        private CalculatedField enderecoEmitente;
        private ReportFooterBand ReportFooter;
        private XRLabel lblChaveAcesso;
        private CalculatedField satNumero;
        private DetailReportBand DetailReport;
        private DetailBand Detail1;
        private GroupHeaderBand GroupHeader1;
        private XRLabel xrLabel12;
        private CalculatedField extratoNumero;
        private XRLabel xrLabel19;
        private XRLabel xrLabel18;
        private XRLabel xrLabel20;
        private XRLabel xrLabel15;
        private XRLine xrLine3;
        private XRBarCode qrCode;
        private CalculatedField emitCnpj;
        private XRBarCode bcChaveAcesso;
        private CalculatedField dataHoraEmissao;
        private XRPictureBox logotipoEmitente;
        private XRPanel PainelEmitente;
        private XRRichText xrRichText3;
        private XRLabel xrLabel1;
        private XRLabel lblFantasia;
        private XRLabel lblRazaoSocial;
        private XRLabel lblEndereco;
        private XRRichText xrRichText1;
        private XRLabel lblChaveAcessoCfeCancelado;
        private XRBarCode bcChaveAcessoCfeCancelado;
        private XRBarCode qrCodeCfeCancelado;
        private XRRichText xrRichText2;
        private XRLabel xrLabel2;
        private XRLabel xrLabel55;
        private XRLabel txtAplicativo;
        private XRLabel xrLabel4;
        private XRLabel xrLabel5;
        #endregion

        #region Construtores
        /// <summary>
        /// Used by Criar; produces the designer layout with no data or barcode content.
        /// </summary>
        private ExtratoCfeSatCancelado79Mm80Mm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// cFeCancDto must be non-null, since its keys are read directly before anything else.
        /// </summary>
        private ExtratoCfeSatCancelado79Mm80Mm
            (CFeCancDto cFeCancDto, int? margemEsquerda, bool rollPaper, byte[] empresaLogadaImagemComprimida, int codigoIbgeUf)
        {
            InitializeComponent();

            var chaveAcessoCfeCancelado = HelperString.ExtrairChaveDfe(cFeCancDto.ChaveAcessoCfeCancelado);

            // Inserts a space after every four characters for readability, e.g. "12345678" becomes
            // "1234 5678 ", with a trailing space when the length is a multiple of four.
            lblChaveAcessoCfeCancelado.Text = Regex.Replace(chaveAcessoCfeCancelado, ".{4}", "$0 ");
            bcChaveAcessoCfeCancelado.Text = chaveAcessoCfeCancelado;
            qrCodeCfeCancelado.Text = RetornarInformacaoQrCodeCfeCancelado(cFeCancDto);

            var chaveAcesso = HelperString.ExtrairChaveDfe(cFeCancDto.ChaveAcesso);

            lblChaveAcesso.Text = Regex.Replace(chaveAcesso, ".{4}", "$0 ");
            bcChaveAcesso.Text = chaveAcesso;
            qrCode.Text = RetornarInformacaoQrCode(cFeCancDto);

            var nomeAplicativo = codigoIbgeUf == 35 ? "De olho na nota" : "Sua nota tem valor";

            txtAplicativo.Text =
                $"Consulte o QR Code pelo aplicativo {nomeAplicativo}, disponível na AppStore(Apple) e PlayStore(Android)";

            // A single-record list so the bands bind to exactly one coupon, replacing the
            // designer's bindingSource1.
            DataSource = new List<CFeCancDto> { cFeCancDto };
            ShowPrintMarginsWarning = false;
            ShowPrintStatusDialog = false;
            RequestParameters = false;
            // Report units are tenths of a millimetre, so the default 50 gives a 5 mm left margin.
            Margins.Left = margemEsquerda ?? 50;
            RollPaper = rollPaper;
            EmpresaLogadaImagemComprimida = empresaLogadaImagemComprimida;

            // Must follow the assignment above, because ExibirLogotipo reads the field.
            ExibirLogotipo();
        }

        /// <summary>
        /// Hides the logo first, then shows it only if the bytes exist and decompress into a
        /// non-null image.
        /// </summary>
        private void ExibirLogotipo()
        {
            logotipoEmitente.Visible = false;

            if (HelperObject.IsNull(EmpresaLogadaImagemComprimida) || EmpresaLogadaImagemComprimida.Length == 0)
            {
                EsconderLogotipo();
                return;
            }

            logotipoEmitente.Image = HelperImage.ToImage(HelperImage.Decompress(EmpresaLogadaImagemComprimida));

            if (logotipoEmitente.Image == null)
            {
                EsconderLogotipo();
                return;
            }

            MostrarLogotipo();
        }

        private void MostrarLogotipo()
        {
            logotipoEmitente.Visible = true;
            // The logo takes the top 198 units, so the panel sits just below it and the header
            // doubles to 396.
            PainelEmitente.Location = new Point(0, 198);
            ReportHeader.Height = 396;
        }

        private void EsconderLogotipo()
        {
            logotipoEmitente.Visible = false;
            // Moves the panel to the top and shrinks the header, so no blank strip is left where
            // the logo would be.
            PainelEmitente.Location = new Point(0, 0);
            ReportHeader.Height = 198;
        }
        #endregion

        #region Métodos
        /// <summary>
        /// Builds the QR payload as key|yyyyMMddHHmmss|total|client document|signature. The total
        /// uses two decimals with the invariant culture, e.g. 12.5 becomes "12.50" regardless of
        /// the machine's locale.
        /// </summary>
        public string RetornarInformacaoQrCodeCfeCancelado(CFeCancDto cFeCancDto)
        {
            var chaveAcessoCfeCancelado = HelperString.ExtrairChaveDfe(cFeCancDto.ChaveAcessoCfeCancelado);
            var dataEmissao = cFeCancDto.DataEmissao.ToString("yyyyMMddHHmmss");
            var valorTotalCfe = cFeCancDto.Total.ToString("F2", System.Globalization.CultureInfo.InvariantCulture);
            var documentoCliente = HelperString.RemoveCaracteresAlfanumerico(cFeCancDto.DocumentoCliente);
            var assinaturaQrCode = cFeCancDto.AssinaturaQrCode;

            return chaveAcessoCfeCancelado + "|" + dataEmissao + "|" + valorTotalCfe + "|" + documentoCliente + "|" +
                assinaturaQrCode;
        }

        /// <summary>
        /// Same layout as the cancelled-coupon payload, but it starts with ChaveAcesso; date,
        /// total, document and signature are shared.
        /// </summary>
        public string RetornarInformacaoQrCode(CFeCancDto cFeCancDto)
        {
            var chaveAcesso = HelperString.ExtrairChaveDfe(cFeCancDto.ChaveAcesso);
            var dataEmissao = cFeCancDto.DataEmissao.ToString("yyyyMMddHHmmss");
            var valorTotalCfe = cFeCancDto.Total.ToString("F2", System.Globalization.CultureInfo.InvariantCulture);
            var documentoCliente = HelperString.RemoveCaracteresAlfanumerico(cFeCancDto.DocumentoCliente);
            var assinaturaQrCode = cFeCancDto.AssinaturaQrCode;

            return chaveAcesso + "|" + dataEmissao + "|" + valorTotalCfe + "|" + documentoCliente + "|" +
                assinaturaQrCode;
        }

        public static ExtratoCfeSatCancelado79Mm80Mm Criar()
        {
            return new ExtratoCfeSatCancelado79Mm80Mm();
        }

        /// <summary>
        /// Stores the DTO itself in DataSource, and Build reads it back with "as". This must be
        /// called before Build, or the constructor receives null.
        /// </summary>
        public ExtratoCfeSatCancelado79Mm80Mm ComCFeCanc(CFeCancDto cFeCancDto)
        {
            DataSource = cFeCancDto;
            return this;
        }

        public ExtratoCfeSatCancelado79Mm80Mm ComMargemEsquerda(int? margemEsquerda)
        {
            MargemEsquerda = margemEsquerda;
            return this;
        }

        /// <summary>
        /// Sets RollPaper on the builder, and Build copies it to the new instance.
        /// </summary>
        public ExtratoCfeSatCancelado79Mm80Mm ComRollPaper(bool rollPaper)
        {
            RollPaper = rollPaper;
            return this;
        }

        public ExtratoCfeSatCancelado79Mm80Mm ComEmpresaLogadaImagemComprimida(byte[] empresaLogadaImagemComprimida)
        {
            EmpresaLogadaImagemComprimida = empresaLogadaImagemComprimida;
            return this;
        }

        public ExtratoCfeSatCancelado79Mm80Mm ComCodigoIbgeUf(int codigoIbgeUf)
        {
            CodigoIbgeUf = codigoIbgeUf;
            return this;
        }

        /// <summary>
        /// Returns a new, fully populated instance; the builder's own labels and barcodes stay
        /// unfilled, so callers must use the returned object.
        /// </summary>
        public ExtratoCfeSatCancelado79Mm80Mm Build()
        {
            return new ExtratoCfeSatCancelado79Mm80Mm(DataSource as CFeCancDto, MargemEsquerda, RollPaper, EmpresaLogadaImagemComprimida, CodigoIbgeUf);
        }

        /// <summary>
        /// Generates the pages with CreateDocument so the returned report is ready to preview or
        /// print.
        /// </summary>
        public XtraReport Processar()
        {
            CreateDocument();
            return this;
        }
        #endregion

        #region Membros de IRelatorio

        public int Id { get; set; }

        public string Descricao => "Extrato CF-e SAT Cancelado";

        public IParametros Parametros { get; set; }

        public bool ExibirNoModuloRelatorios => false;
        #endregion

        #region Destrutor

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Layout
        /// <summary>
        /// Dpi 254 with TenthsOfAMillimeter units makes PageWidth 797 equal to 79.7 mm.
        /// DetailReport, bound to bindingSource1, shows the cancelled-coupon section in
        /// GroupHeader1 while its detail band is empty. The calculated fields join the address, SAT
        /// serial and extract number, and add the HoraEmissao time of day to DataEmissao. The
        /// placeholder texts set here are overwritten by the data constructor.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            var resources = new ComponentResourceManager(typeof(ExtratoCfeSatCancelado79Mm80Mm));
            var code128Generator1 = new Code128Generator();
            var qrCodeGenerator1 = new QRCodeGenerator();
            var qrCodeGenerator2 = new QRCodeGenerator();
            var code128Generator2 = new Code128Generator();
            Detail = new DetailBand();
            TopMargin = new TopMarginBand();
            BottomMargin = new BottomMarginBand();
            ReportHeader = new ReportHeaderBand();
            logotipoEmitente = new XRPictureBox();
            PainelEmitente = new XRPanel();
            xrRichText3 = new XRRichText();
            xrLabel1 = new XRLabel();
            lblFantasia = new XRLabel();
            lblRazaoSocial = new XRLabel();
            lblEndereco = new XRLabel();
            xrRichText1 = new XRRichText();
            bindingSource1 = new System.Windows.Forms.BindingSource(components);
            enderecoEmitente = new CalculatedField();
            ReportFooter = new ReportFooterBand();
            xrLabel4 = new XRLabel();
            xrLabel5 = new XRLabel();
            bcChaveAcesso = new XRBarCode();
            qrCode = new XRBarCode();
            xrLine3 = new XRLine();
            xrLabel20 = new XRLabel();
            lblChaveAcesso = new XRLabel();
            satNumero = new CalculatedField();
            DetailReport = new DetailReportBand();
            Detail1 = new DetailBand();
            GroupHeader1 = new GroupHeaderBand();
            txtAplicativo = new XRLabel();
            xrLabel2 = new XRLabel();
            xrLabel55 = new XRLabel();
            xrRichText2 = new XRRichText();
            qrCodeCfeCancelado = new XRBarCode();
            bcChaveAcessoCfeCancelado = new XRBarCode();
            lblChaveAcessoCfeCancelado = new XRLabel();
            xrLabel15 = new XRLabel();
            xrLabel19 = new XRLabel();
            xrLabel18 = new XRLabel();
            xrLabel12 = new XRLabel();
            extratoNumero = new CalculatedField();
            emitCnpj = new CalculatedField();
            dataHoraEmissao = new CalculatedField();
            ((ISupportInitialize)xrRichText3).BeginInit();
            ((ISupportInitialize)xrRichText1).BeginInit();
            ((ISupportInitialize)bindingSource1).BeginInit();
            ((ISupportInitialize)xrRichText2).BeginInit();
            ((ISupportInitialize)this).BeginInit();

            Detail.Dpi = 254F;
            Detail.HeightF = 0F;
            Detail.Name = "Detail";
            Detail.Padding = new PaddingInfo(0, 0, 0, 0, 254F);
            Detail.TextAlignment = TextAlignment.TopLeft;

            TopMargin.Dpi = 254F;
            TopMargin.HeightF = 0F;
            TopMargin.Name = "TopMargin";
            TopMargin.Padding = new PaddingInfo(0, 0, 0, 0, 254F);
            TopMargin.TextAlignment = TextAlignment.TopLeft;

            BottomMargin.Dpi = 254F;
            BottomMargin.HeightF = 58F;
            BottomMargin.Name = "BottomMargin";
            BottomMargin.Padding = new PaddingInfo(0, 0, 0, 0, 254F);
            BottomMargin.TextAlignment = TextAlignment.TopLeft;

            ReportHeader.Controls.AddRange(new XRControl[] { logotipoEmitente, PainelEmitente });
            ReportHeader.Dpi = 254F;
            ReportHeader.HeightF = 396F;
            ReportHeader.Name = "ReportHeader";

            logotipoEmitente.Dpi = 254F;
            logotipoEmitente.LocationFloat = new PointFloat(42.81737F, 0F);
            logotipoEmitente.Name = "logotipoEmitente";
            logotipoEmitente.SizeF = new SizeF(612.68F, 198F);
            logotipoEmitente.Sizing = ImageSizeMode.StretchImage;

            PainelEmitente.Controls.AddRange(new XRControl[] { xrRichText3, xrLabel1, lblFantasia, lblRazaoSocial, lblEndereco, xrRichText1 });
            PainelEmitente.Dpi = 254F;
            PainelEmitente.LocationFloat = new PointFloat(0.5F, 198.0536F);
            PainelEmitente.Name = "PainelEmitente";
            PainelEmitente.SizeF = new SizeF(700F, 197F);

            xrRichText3.Dpi = 254F;
            xrRichText3.Font = new Font("Arial", 8F);
            xrRichText3.LocationFloat = new PointFloat(0F, 128F);
            xrRichText3.Name = "xrRichText3";
            xrRichText3.SerializableRtfString = resources.GetString("xrRichText3.SerializableRtfString");
            xrRichText3.SizeF = new SizeF(700F, 32F);
            xrRichText3.StylePriority.UseFont = false;

            xrLabel1.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "extratoNumero") });
            xrLabel1.Dpi = 254F;
            xrLabel1.Font = new Font("Arial", 7F, FontStyle.Bold);
            xrLabel1.LocationFloat = new PointFloat(0F, 164.9757F);
            xrLabel1.Name = "xrLabel1";
            xrLabel1.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel1.SizeF = new SizeF(700F, 32F);
            xrLabel1.StylePriority.UseFont = false;
            xrLabel1.StylePriority.UseTextAlignment = false;
            xrLabel1.Text = "xrLabel13";
            xrLabel1.TextAlignment = TextAlignment.TopCenter;

            lblFantasia.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "FantasiaEmitente") });
            lblFantasia.Dpi = 254F;
            lblFantasia.Font = new Font("Arial", 8F);
            lblFantasia.LocationFloat = new PointFloat(0.0001300175F, 0F);
            lblFantasia.Name = "lblFantasia";
            lblFantasia.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            lblFantasia.SizeF = new SizeF(700F, 32F);
            lblFantasia.StylePriority.UseFont = false;
            lblFantasia.StylePriority.UseTextAlignment = false;
            lblFantasia.TextAlignment = TextAlignment.TopCenter;

            lblRazaoSocial.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "NomeEmitente") });
            lblRazaoSocial.Dpi = 254F;
            lblRazaoSocial.Font = new Font("Arial", 8F);
            lblRazaoSocial.LocationFloat = new PointFloat(0F, 32F);
            lblRazaoSocial.Name = "lblRazaoSocial";
            lblRazaoSocial.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            lblRazaoSocial.SizeF = new SizeF(700F, 32F);
            lblRazaoSocial.StylePriority.UseFont = false;
            lblRazaoSocial.StylePriority.UseTextAlignment = false;
            lblRazaoSocial.TextAlignment = TextAlignment.TopCenter;

            lblEndereco.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "enderecoEmitente") });
            lblEndereco.Dpi = 254F;
            lblEndereco.Font = new Font("Arial", 8F);
            lblEndereco.LocationFloat = new PointFloat(0F, 64F);
            lblEndereco.Name = "lblEndereco";
            lblEndereco.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            lblEndereco.SizeF = new SizeF(700F, 32F);
            lblEndereco.StylePriority.UseFont = false;
            lblEndereco.StylePriority.UseTextAlignment = false;
            lblEndereco.TextAlignment = TextAlignment.TopCenter;

            xrRichText1.Dpi = 254F;
            xrRichText1.Font = new Font("Arial", 8F);
            xrRichText1.LocationFloat = new PointFloat(0F, 96F);
            xrRichText1.Name = "xrRichText1";
            xrRichText1.SerializableRtfString = resources.GetString("xrRichText1.SerializableRtfString");
            xrRichText1.SizeF = new SizeF(700F, 32F);
            xrRichText1.StylePriority.UseFont = false;

            bindingSource1.DataSource = typeof(CFeCancDto);

            enderecoEmitente.Expression = "Concat([LogradouroEmitente], ', ', [NumeroEmitente], ', ', [BairroEmitente], ', ', [CepEmitente], ', ', [MunicipioEmitente])";
            enderecoEmitente.Name = "enderecoEmitente";

            ReportFooter.Controls.AddRange(new XRControl[] { xrLabel4, xrLabel5, bcChaveAcesso, qrCode, xrLine3, xrLabel20, lblChaveAcesso });
            ReportFooter.Dpi = 254F;
            ReportFooter.HeightF = 577.8732F;
            ReportFooter.Name = "ReportFooter";

            xrLabel4.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "satNumero") });
            xrLabel4.Dpi = 254F;
            xrLabel4.Font = new Font("Arial", 7F);
            xrLabel4.LocationFloat = new PointFloat(323.0172F, 257.0628F);
            xrLabel4.Name = "xrLabel4";
            xrLabel4.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel4.SizeF = new SizeF(376.7679F, 34.00003F);
            xrLabel4.StylePriority.UseFont = false;
            xrLabel4.StylePriority.UseTextAlignment = false;
            xrLabel4.Text = "xrLabel10";
            xrLabel4.TextAlignment = TextAlignment.MiddleCenter;

            xrLabel5.CanGrow = false;
            xrLabel5.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "dataHoraEmissao", "{0:dd/MM/yyyy - HH:mm:ss}") });
            xrLabel5.Dpi = 254F;
            xrLabel5.Font = new Font("Arial", 7F);
            xrLabel5.LocationFloat = new PointFloat(323.0172F, 291.0628F);
            xrLabel5.Name = "xrLabel5";
            xrLabel5.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel5.SizeF = new SizeF(376.7679F, 30F);
            xrLabel5.StylePriority.UseFont = false;
            xrLabel5.StylePriority.UseTextAlignment = false;
            xrLabel5.TextAlignment = TextAlignment.MiddleCenter;

            bcChaveAcesso.AutoModule = true;
            bcChaveAcesso.Dpi = 254F;
            bcChaveAcesso.LocationFloat = new PointFloat(0F, 129.5258F);
            bcChaveAcesso.Module = 5.08F;
            bcChaveAcesso.Name = "bcChaveAcesso";
            bcChaveAcesso.Padding = new PaddingInfo(21, 20, 0, 0, 254F);
            bcChaveAcesso.ShowText = false;
            bcChaveAcesso.SizeF = new SizeF(700F, 115F);
            bcChaveAcesso.StylePriority.UsePadding = false;
            bcChaveAcesso.Symbology = code128Generator1;

            qrCode.AutoModule = true;
            qrCode.Dpi = 254F;
            qrCode.LocationFloat = new PointFloat(12.23335F, 257.0628F);
            qrCode.Module = 5.08F;
            qrCode.Name = "qrCode";
            qrCode.Padding = new PaddingInfo(0, 0, 0, 0, 254F);
            qrCode.ShowText = false;
            qrCode.SizeF = new SizeF(300F, 300F);
            qrCode.StylePriority.UsePadding = false;
            qrCode.StylePriority.UseTextAlignment = false;
            qrCodeGenerator1.CompactionMode = QRCodeCompactionMode.Byte;
            qrCodeGenerator1.ErrorCorrectionLevel = QRCodeErrorCorrectionLevel.L;
            qrCodeGenerator1.Version = QRCodeVersion.Version14;
            qrCode.Symbology = qrCodeGenerator1;
            qrCode.Text = resources.GetString("qrCode.Text");
            qrCode.TextAlignment = TextAlignment.MiddleCenter;

            xrLine3.BorderDashStyle = BorderDashStyle.Dash;
            xrLine3.Dpi = 254F;
            xrLine3.LineStyle = System.Drawing.Drawing2D.DashStyle.Dash;
            xrLine3.LineWidth = 3;
            xrLine3.LocationFloat = new PointFloat(0F, 0F);
            xrLine3.Name = "xrLine3";
            xrLine3.SizeF = new SizeF(699.785F, 9.550232F);
            xrLine3.StylePriority.UseBorderDashStyle = false;

            xrLabel20.Dpi = 254F;
            xrLabel20.Font = new Font("Arial", 7F, FontStyle.Bold);
            xrLabel20.LocationFloat = new PointFloat(0F, 9.550229F);
            xrLabel20.Name = "xrLabel20";
            xrLabel20.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel20.SizeF = new SizeF(699.7851F, 59.98508F);
            xrLabel20.StylePriority.UseFont = false;
            xrLabel20.StylePriority.UseTextAlignment = false;
            xrLabel20.Text = "DADOS DO CUPOM FISCAL ELETRÔNICO DE CANCELAMENTO";
            xrLabel20.TextAlignment = TextAlignment.MiddleCenter;

            lblChaveAcesso.Dpi = 254F;
            lblChaveAcesso.Font = new Font("Arial", 7.5F, FontStyle.Bold);
            lblChaveAcesso.LocationFloat = new PointFloat(0F, 80.53531F);
            lblChaveAcesso.Name = "lblChaveAcesso";
            lblChaveAcesso.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            lblChaveAcesso.SizeF = new SizeF(699.7851F, 34F);
            lblChaveAcesso.StylePriority.UseFont = false;
            lblChaveAcesso.StylePriority.UseTextAlignment = false;
            lblChaveAcesso.Text = "lblChaveAcesso";
            lblChaveAcesso.TextAlignment = TextAlignment.MiddleCenter;

            satNumero.Expression = "Concat('No. Serie do SAT: ',[NumeroSerie])";
            satNumero.Name = "satNumero";

            DetailReport.Bands.AddRange(new Band[] { Detail1, GroupHeader1 });
            DetailReport.DataSource = bindingSource1;
            DetailReport.Dpi = 254F;
            DetailReport.Level = 0;
            DetailReport.Name = "DetailReport";

            Detail1.Dpi = 254F;
            Detail1.Expanded = false;
            Detail1.HeightF = 0F;
            Detail1.Name = "Detail1";

            GroupHeader1.Controls.AddRange(new XRControl[] { txtAplicativo, xrLabel2, xrLabel55, xrRichText2, qrCodeCfeCancelado, bcChaveAcessoCfeCancelado, lblChaveAcessoCfeCancelado, xrLabel15, xrLabel19, xrLabel18, xrLabel12 });
            GroupHeader1.Dpi = 254F;
            GroupHeader1.HeightF = 594.144F;
            GroupHeader1.Name = "GroupHeader1";

            txtAplicativo.Dpi = 254F;
            txtAplicativo.Font = new Font("Arial", 5.9F);
            txtAplicativo.LocationFloat = new PointFloat(323.0172F, 500.1953F);
            txtAplicativo.Multiline = true;
            txtAplicativo.Name = "txtAplicativo";
            txtAplicativo.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            txtAplicativo.SizeF = new SizeF(376.7678F, 86.08447F);
            txtAplicativo.StylePriority.UseFont = false;
            txtAplicativo.StylePriority.UseTextAlignment = false;
            txtAplicativo.Text = "Consulte o QR Code pelo aplicativo De olho na nota, disponível na\r\nAppStore (Apple) e PlayStore (Android)";
            txtAplicativo.TextAlignment = TextAlignment.TopCenter;

            xrLabel2.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "satNumero") });
            xrLabel2.Dpi = 254F;
            xrLabel2.Font = new Font("Arial", 7F);
            xrLabel2.LocationFloat = new PointFloat(323.0172F, 353.3961F);
            xrLabel2.Name = "xrLabel2";
            xrLabel2.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel2.SizeF = new SizeF(376.7679F, 34.00003F);
            xrLabel2.StylePriority.UseFont = false;
            xrLabel2.StylePriority.UseTextAlignment = false;
            xrLabel2.Text = "xrLabel10";
            xrLabel2.TextAlignment = TextAlignment.MiddleCenter;

            xrLabel55.CanGrow = false;
            xrLabel55.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "dataHoraEmissao", "{0:dd/MM/yyyy - HH:mm:ss}") });
            xrLabel55.Dpi = 254F;
            xrLabel55.Font = new Font("Arial", 7F);
            xrLabel55.LocationFloat = new PointFloat(323.0172F, 387.3961F);
            xrLabel55.Name = "xrLabel55";
            xrLabel55.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel55.SizeF = new SizeF(376.7679F, 30F);
            xrLabel55.StylePriority.UseFont = false;
            xrLabel55.StylePriority.UseTextAlignment = false;
            xrLabel55.TextAlignment = TextAlignment.MiddleCenter;

            xrRichText2.Dpi = 254F;
            xrRichText2.Font = new Font("Arial", 7F);
            xrRichText2.LocationFloat = new PointFloat(323.0172F, 286.2797F);
            xrRichText2.Name = "xrRichText2";
            xrRichText2.SerializableRtfString = resources.GetString("xrRichText2.SerializableRtfString");
            xrRichText2.SizeF = new SizeF(376.7679F, 30.91608F);
            xrRichText2.StylePriority.UseFont = false;

            qrCodeCfeCancelado.AutoModule = true;
            qrCodeCfeCancelado.Dpi = 254F;
            qrCodeCfeCancelado.LocationFloat = new PointFloat(13F, 286.2797F);
            qrCodeCfeCancelado.Module = 5.08F;
            qrCodeCfeCancelado.Name = "qrCodeCfeCancelado";
            qrCodeCfeCancelado.Padding = new PaddingInfo(0, 0, 0, 0, 254F);
            qrCodeCfeCancelado.ShowText = false;
            qrCodeCfeCancelado.SizeF = new SizeF(300F, 300F);
            qrCodeCfeCancelado.StylePriority.UsePadding = false;
            qrCodeCfeCancelado.StylePriority.UseTextAlignment = false;
            qrCodeGenerator2.CompactionMode = QRCodeCompactionMode.Byte;
            qrCodeGenerator2.ErrorCorrectionLevel = QRCodeErrorCorrectionLevel.L;
            qrCodeGenerator2.Version = QRCodeVersion.Version14;
            qrCodeCfeCancelado.Symbology = qrCodeGenerator2;
            qrCodeCfeCancelado.Text = resources.GetString("qrCodeCfeCancelado.Text");
            qrCodeCfeCancelado.TextAlignment = TextAlignment.MiddleCenter;

            bcChaveAcessoCfeCancelado.AutoModule = true;
            bcChaveAcessoCfeCancelado.Dpi = 254F;
            bcChaveAcessoCfeCancelado.LocationFloat = new PointFloat(0F, 155.322F);
            bcChaveAcessoCfeCancelado.Module = 5.08F;
            bcChaveAcessoCfeCancelado.Name = "bcChaveAcessoCfeCancelado";
            bcChaveAcessoCfeCancelado.Padding = new PaddingInfo(21, 20, 0, 0, 254F);
            bcChaveAcessoCfeCancelado.ShowText = false;
            bcChaveAcessoCfeCancelado.SizeF = new SizeF(700F, 115F);
            bcChaveAcessoCfeCancelado.StylePriority.UsePadding = false;
            bcChaveAcessoCfeCancelado.Symbology = code128Generator2;

            lblChaveAcessoCfeCancelado.Dpi = 254F;
            lblChaveAcessoCfeCancelado.Font = new Font("Arial", 7.5F, FontStyle.Bold);
            lblChaveAcessoCfeCancelado.LocationFloat = new PointFloat(0F, 110.6748F);
            lblChaveAcessoCfeCancelado.Name = "lblChaveAcessoCfeCancelado";
            lblChaveAcessoCfeCancelado.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            lblChaveAcessoCfeCancelado.SizeF = new SizeF(700.5F, 34F);
            lblChaveAcessoCfeCancelado.StylePriority.UseFont = false;
            lblChaveAcessoCfeCancelado.StylePriority.UseTextAlignment = false;
            lblChaveAcessoCfeCancelado.Text = "lblChaveAcessoCfeCancelado";
            lblChaveAcessoCfeCancelado.TextAlignment = TextAlignment.MiddleCenter;

            xrLabel15.Dpi = 254F;
            xrLabel15.Font = new Font("Arial", 7F, FontStyle.Bold);
            xrLabel15.LocationFloat = new PointFloat(0F, 32.3241F);
            xrLabel15.Name = "xrLabel15";
            xrLabel15.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel15.SizeF = new SizeF(700.5F, 32.3241F);
            xrLabel15.StylePriority.UseFont = false;
            xrLabel15.StylePriority.UseTextAlignment = false;
            xrLabel15.Text = "DADOS DO CUPOM FISCAL ELETRÔNICO CANCELADO";
            xrLabel15.TextAlignment = TextAlignment.MiddleCenter;

            xrLabel19.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Total", "{0:0.00}") });
            xrLabel19.Dpi = 254F;
            xrLabel19.Font = new Font("Arial", 7F, FontStyle.Bold);
            xrLabel19.LocationFloat = new PointFloat(164.9566F, 64.64824F);
            xrLabel19.Name = "xrLabel19";
            xrLabel19.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel19.SizeF = new SizeF(147.2767F, 34F);
            xrLabel19.StylePriority.UseFont = false;
            xrLabel19.StylePriority.UseTextAlignment = false;
            xrLabel19.TextAlignment = TextAlignment.MiddleLeft;

            xrLabel18.Dpi = 254F;
            xrLabel18.Font = new Font("Arial", 7F, FontStyle.Bold);
            xrLabel18.LocationFloat = new PointFloat(19F, 64.64824F);
            xrLabel18.Name = "xrLabel18";
            xrLabel18.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel18.SizeF = new SizeF(145.9566F, 34F);
            xrLabel18.StylePriority.UseFont = false;
            xrLabel18.StylePriority.UseTextAlignment = false;
            xrLabel18.Text = "TOTAL R$:";
            xrLabel18.TextAlignment = TextAlignment.MiddleLeft;

            xrLabel12.Dpi = 254F;
            xrLabel12.Font = new Font("Arial", 7F, FontStyle.Bold);
            xrLabel12.LocationFloat = new PointFloat(0F, 0F);
            xrLabel12.Name = "xrLabel12";
            xrLabel12.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel12.SizeF = new SizeF(700.5F, 32.3241F);
            xrLabel12.StylePriority.UseFont = false;
            xrLabel12.StylePriority.UseTextAlignment = false;
            xrLabel12.Text = "CANCELAMENTO";
            xrLabel12.TextAlignment = TextAlignment.MiddleCenter;

            extratoNumero.Expression = "Concat('Extrato ', [NumeroExtrato], ' do CUPOM FISCAL ELETRÔNICO - SAT')";
            extratoNumero.Name = "extratoNumero";

            emitCnpj.Expression = resources.GetString("emitCnpj.Expression");
            emitCnpj.Name = "emitCnpj";

            dataHoraEmissao.Expression = "AddTicks([DataEmissao],GetTimeOfDay([HoraEmissao]))";
            dataHoraEmissao.Name = "dataHoraEmissao";

            Bands.AddRange(new Band[] { Detail, TopMargin, BottomMargin, ReportHeader, ReportFooter, DetailReport });
            CalculatedFields.AddRange(new CalculatedField[] { enderecoEmitente, satNumero, extratoNumero, emitCnpj, dataHoraEmissao });
            DataSource = bindingSource1;
            Dpi = 254F;
            Margins = new Margins(35, 60, 0, 58);
            PageHeight = 2794;
            PageWidth = 797;
            PaperKind = PaperKind.Custom;
            ReportUnit = ReportUnit.TenthsOfAMillimeter;
            RollPaper = true;
            Version = "15.2";

            ((ISupportInitialize)xrRichText3).EndInit();
            ((ISupportInitialize)xrRichText1).EndInit();
            ((ISupportInitialize)bindingSource1).EndInit();
            ((ISupportInitialize)xrRichText2).EndInit();
            ((ISupportInitialize)this).EndInit();
        }
        #endregion
    }
}
