/*
 * Builds a single-ticket consumption slip for 80 mm roll printers on a DevExpress report. The
 * constructor only stores the print values. Processar then fills the header labels, shows or hides
 * the QR code, validity and reference lines, and binds the one InformacaoImpresso record. It also
 * chooses between the logo image and the trade-name panel, applies the printer margins and renders
 * the document. InitializeComponent lays out the fixed bands and controls in tenths of a
 * millimetre, and Processar moves some of them at run time.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraPrinting.BarCode;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Report.Models;

namespace MelriRa.Infrastructure.Crosscutting.Report.FichaConsumo {
    public class RelatorioFichaConsumo79Mm80Mm : DevExpress.XtraReports.UI.XtraReport, IRelatorio {
        private readonly InformacaoImpresso _linhaImpresso;
        private readonly int _margemEsquerdaImpressoraNaoFiscal;
        private readonly bool _rollPaper;
        private readonly string _mensagemRodapeEtiquetaConsumo;
        private readonly string _numeroDocumento;
        private readonly bool _imprimirSenhaEtiquetaConsumo;
        private readonly int _senha;
        private readonly byte[] _empresaLogadaImagemComprimida;
        private readonly string _fantasia;

        /// <summary>
        /// Values are kept in read-only fields and read only when Processar runs;
        /// InitializeComponent is called last so every control exists before Processar touches it.
        /// </summary>
        public RelatorioFichaConsumo79Mm80Mm(InformacaoImpresso linhaImpresso, int margemEsquerdaImpressoraNaoFiscal, bool rollPaper,
            string mensagemRodapeEtiquetaConsumo, string numeroDocumento, bool imprimirSenhaEtiquetaConsumo, int senha, byte[] empresaLogadaImagemComprimida, string fantasia) {
            _linhaImpresso = linhaImpresso;
            _margemEsquerdaImpressoraNaoFiscal = margemEsquerdaImpressoraNaoFiscal;
            _mensagemRodapeEtiquetaConsumo = mensagemRodapeEtiquetaConsumo;
            _rollPaper = rollPaper;
            _numeroDocumento = numeroDocumento;
            _imprimirSenhaEtiquetaConsumo = imprimirSenhaEtiquetaConsumo;
            _senha = senha;
            _empresaLogadaImagemComprimida = empresaLogadaImagemComprimida;
            _fantasia = fantasia;

            InitializeComponent();
        }

        public int Id { get; set; }

        public string Descricao => "Ficha de consumo";

        public IParametros Parametros { get; set; }

        public bool ExibirNoModuloRelatorios => false;

        /// <summary>
        /// Returns null without touching the layout when no print record was given; otherwise it
        /// returns this same report with its document already created, so the caller can print or
        /// preview it directly.
        /// </summary>
        public DevExpress.XtraReports.UI.XtraReport Processar() {
            if (_linhaImpresso == null) return null;

            lblTitulo.Text = "TICKET";

            lblMensagemRodape.Text = "Emitido por Exemplo Sistemas Ltda®  www.exemplo-sistemas.example";

            lblFantasia.Text = _fantasia;

            mensagemRodapeEtiquetaConsumo.Text = _mensagemRodapeEtiquetaConsumo;
            if (!_numeroDocumento.IsNullOrEmpty())
                documento.Text = $@"Documento: N°{_numeroDocumento}";
            // The password line stays blank when the flag is off or the number is zero or
            // negative; for example, senha 0 prints nothing even with the flag on.
            if (_imprimirSenhaEtiquetaConsumo && _senha > 0) senha.Text = $@"Senha: {_senha}";

            // QR text enlarges the code to 300 units and pushes reference and validity down to 750
            // and 765, below it. Without text the code collapses to height 0 and both lines go
            // back to 450 and 465, their designer positions.
            if (!_linhaImpresso.TextoQrCode.IsNullOrEmpty()) {
                qrCode.Text = _linhaImpresso.TextoQrCode;
                qrCode.Height = 300;
                qrCode.Visible = true;
                // Mudar a posições dos campos
                referencia.Location = new Point(0, 750);
                validade.Location = new Point(0, 765);
            } else {
                qrCode.Visible = false;
                qrCode.Height = 0;
                // Retornar as posições dos campos
                referencia.Location = new Point(0, 450);
                validade.Location = new Point(0, 465);
            }

            // DateTime.MinValue marks an unset end date, and then the line is hidden; the start
            // date is not checked on its own. When shown, both dates use dd/MM/yyyy HH:mm, joined
            // by "à".
            if (_linhaImpresso.PeriodoVigenciaFinal != DateTime.MinValue) {
                validade.Text = $"Validade:{_linhaImpresso.PeriodoVigenciaInicial:dd/MM/yyyy HH:mm} à {_linhaImpresso.PeriodoVigenciaFinal:dd/MM/yyyy HH:mm}";
                validade.Visible = true;
            } else {
                validade.Visible = false;
            }

            if (!_linhaImpresso.Referencia.IsNullOrEmpty()) {
                referencia.Text = _linhaImpresso.Referencia;
                referencia.Visible = true;
            } else {
                referencia.Visible = false;
            }

            // Replaces the designer binding source with a one-item list, so the detail band and
            // the label bound to Informacao render exactly this record.
            DataSource = new List<InformacaoImpresso>
            {
                _linhaImpresso
            };

            ExibirLogotipo();

            ShowPrintMarginsWarning = false;
            ShowPrintStatusDialog = false;

            // Overrides the designer left margin of 48 and the roll-paper default with the
            // printer's values; CreateDocument then builds the pages with every change above in
            // place.
            Margins.Left = _margemEsquerdaImpressoraNaoFiscal;
            RollPaper = _rollPaper;

            CreateDocument();
            return this;
        }

        /// <summary>
        /// Shows the company logo in place of the trade-name panel, which occupies the same top
        /// area. The logo starts hidden, and null or empty bytes, or an image that comes back null
        /// after decompression, leave the trade-name panel visible.
        /// </summary>
        private void ExibirLogotipo() {
            logotipoEmitente.Visible = false;
            if (_empresaLogadaImagemComprimida.IsNull() || _empresaLogadaImagemComprimida.Length == 0)
                return;

            logotipoEmitente.Image =
                _empresaLogadaImagemComprimida.Decompress()
                    .ToImage();

            if (logotipoEmitente.Image == null)
                return;

            logotipoEmitente.Visible = true;
            painelEmitente.Visible = false;
        }

        /// <summary>
        /// Releases the component container holding the binding source, then lets the base report
        /// clean up its bands.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing && components != null)
                components.Dispose();

            base.Dispose(disposing);
        }


        #region Designer generated code

        /// <summary>
        /// Lays out bands at 254 dpi in tenths of a millimetre: page width 800 is 80 mm, and
        /// subtracting margins 48 and 44 leaves 708, enough for the 702-wide labels. The QR code
        /// starts about 5.3 units tall and only gets real height in Processar.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            DevExpress.XtraPrinting.BarCode.QRCodeGenerator qrCodeGenerator1 = new DevExpress.XtraPrinting.BarCode.QRCodeGenerator();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RelatorioFichaConsumo79Mm80Mm));
            this.Detail = new DevExpress.XtraReports.UI.DetailBand();
            this.mensagemRodapeEtiquetaConsumo = new DevExpress.XtraReports.UI.XRLabel();
            this.TopMargin = new DevExpress.XtraReports.UI.TopMarginBand();
            this.BottomMargin = new DevExpress.XtraReports.UI.BottomMarginBand();
            this.bandCabecalho = new DevExpress.XtraReports.UI.ReportHeaderBand();
            this.referencia = new DevExpress.XtraReports.UI.XRLabel();
            this.validade = new DevExpress.XtraReports.UI.XRLabel();
            this.qrCode = new DevExpress.XtraReports.UI.XRBarCode();
            this.senha = new DevExpress.XtraReports.UI.XRLabel();
            this.documento = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel1 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrRichText13 = new DevExpress.XtraReports.UI.XRRichText();
            this.painelEmitente = new DevExpress.XtraReports.UI.XRPanel();
            this.lblFantasia = new DevExpress.XtraReports.UI.XRLabel();
            this.lblTitulo = new DevExpress.XtraReports.UI.XRLabel();
            this.logotipoEmitente = new DevExpress.XtraReports.UI.XRPictureBox();
            this.GroupFooter1 = new DevExpress.XtraReports.UI.GroupFooterBand();
            this.lblMensagemRodape = new DevExpress.XtraReports.UI.XRLabel();
            this.DataHoraImpressao = new DevExpress.XtraReports.UI.CalculatedField();
            this.bindingSource = new System.Windows.Forms.BindingSource(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.xrRichText13)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            // 
            // Detail
            // 
            this.Detail.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.mensagemRodapeEtiquetaConsumo});
            this.Detail.Dpi = 254F;
            this.Detail.HeightF = 15.875F;
            this.Detail.Name = "Detail";
            this.Detail.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 254F);
            this.Detail.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // mensagemRodapeEtiquetaConsumo
            // 
            this.mensagemRodapeEtiquetaConsumo.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.mensagemRodapeEtiquetaConsumo.Dpi = 254F;
            this.mensagemRodapeEtiquetaConsumo.Font = new System.Drawing.Font("Arial", 8F);
            this.mensagemRodapeEtiquetaConsumo.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            this.mensagemRodapeEtiquetaConsumo.Multiline = true;
            this.mensagemRodapeEtiquetaConsumo.Name = "mensagemRodapeEtiquetaConsumo";
            this.mensagemRodapeEtiquetaConsumo.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.mensagemRodapeEtiquetaConsumo.SizeF = new System.Drawing.SizeF(702F, 5.291667F);
            this.mensagemRodapeEtiquetaConsumo.StylePriority.UseBorders = false;
            this.mensagemRodapeEtiquetaConsumo.StylePriority.UseFont = false;
            this.mensagemRodapeEtiquetaConsumo.StylePriority.UseTextAlignment = false;
            this.mensagemRodapeEtiquetaConsumo.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopCenter;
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
            this.BottomMargin.HeightF = 4.375056F;
            this.BottomMargin.Name = "BottomMargin";
            this.BottomMargin.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 254F);
            this.BottomMargin.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // bandCabecalho
            // 
            this.bandCabecalho.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.referencia,
            this.validade,
            this.qrCode,
            this.senha,
            this.documento,
            this.xrLabel1,
            this.xrRichText13,
            this.painelEmitente,
            this.lblTitulo,
            this.logotipoEmitente});
            this.bandCabecalho.Dpi = 254F;
            this.bandCabecalho.Font = new System.Drawing.Font("Arial", 8F);
            this.bandCabecalho.HeightF = 470.2917F;
            this.bandCabecalho.Name = "bandCabecalho";
            this.bandCabecalho.StylePriority.UseFont = false;
            // 
            // referencia
            // 
            this.referencia.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.referencia.Dpi = 254F;
            this.referencia.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold);
            this.referencia.LocationFloat = new DevExpress.Utils.PointFloat(0F, 450F);
            this.referencia.Multiline = true;
            this.referencia.Name = "referencia";
            this.referencia.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.referencia.SizeF = new System.Drawing.SizeF(702F, 5.291667F);
            this.referencia.StylePriority.UseBorders = false;
            this.referencia.StylePriority.UseFont = false;
            this.referencia.StylePriority.UseTextAlignment = false;
            this.referencia.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopCenter;
            // 
            // validade
            // 
            this.validade.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.validade.Dpi = 254F;
            this.validade.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold);
            this.validade.LocationFloat = new DevExpress.Utils.PointFloat(0F, 465F);
            this.validade.Multiline = true;
            this.validade.Name = "validade";
            this.validade.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.validade.SizeF = new System.Drawing.SizeF(702F, 5.291667F);
            this.validade.StylePriority.UseBorders = false;
            this.validade.StylePriority.UseFont = false;
            this.validade.StylePriority.UseTextAlignment = false;
            this.validade.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopCenter;
            // 
            // qrCode
            // 
            this.qrCode.Alignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            this.qrCode.AutoModule = true;
            this.qrCode.Dpi = 254F;
            this.qrCode.LocationFloat = new DevExpress.Utils.PointFloat(44.33321F, 435.1178F);
            this.qrCode.Module = 5.08F;
            this.qrCode.Name = "qrCode";
            this.qrCode.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 254F);
            this.qrCode.ShowText = false;
            this.qrCode.SizeF = new System.Drawing.SizeF(612.68F, 5.291656F);
            this.qrCode.StylePriority.UsePadding = false;
            this.qrCode.StylePriority.UseTextAlignment = false;
            qrCodeGenerator1.CompactionMode = DevExpress.XtraPrinting.BarCode.QRCodeCompactionMode.Byte;
            this.qrCode.Symbology = qrCodeGenerator1;
            this.qrCode.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // senha
            // 
            this.senha.BackColor = System.Drawing.Color.Transparent;
            this.senha.BorderDashStyle = DevExpress.XtraPrinting.BorderDashStyle.Solid;
            this.senha.Dpi = 254F;
            this.senha.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Bold);
            this.senha.LocationFloat = new DevExpress.Utils.PointFloat(0.00110106F, 349.9616F);
            this.senha.Multiline = true;
            this.senha.Name = "senha";
            this.senha.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.senha.SizeF = new System.Drawing.SizeF(701.9968F, 5F);
            this.senha.StylePriority.UseBackColor = false;
            this.senha.StylePriority.UseBorderDashStyle = false;
            this.senha.StylePriority.UseFont = false;
            this.senha.StylePriority.UseTextAlignment = false;
            this.senha.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopCenter;
            // 
            // documento
            // 
            this.documento.BackColor = System.Drawing.Color.Transparent;
            this.documento.BorderDashStyle = DevExpress.XtraPrinting.BorderDashStyle.Solid;
            this.documento.Dpi = 254F;
            this.documento.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold);
            this.documento.LocationFloat = new DevExpress.Utils.PointFloat(0.00110106F, 354.9616F);
            this.documento.Multiline = true;
            this.documento.Name = "documento";
            this.documento.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.documento.SizeF = new System.Drawing.SizeF(701.9968F, 32.00003F);
            this.documento.StylePriority.UseBackColor = false;
            this.documento.StylePriority.UseBorderDashStyle = false;
            this.documento.StylePriority.UseFont = false;
            this.documento.StylePriority.UseTextAlignment = false;
            this.documento.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopCenter;
            // 
            // xrLabel1
            // 
            this.xrLabel1.BackColor = System.Drawing.Color.Black;
            this.xrLabel1.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "Informacao")});
            this.xrLabel1.Dpi = 254F;
            this.xrLabel1.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.xrLabel1.ForeColor = System.Drawing.Color.White;
            this.xrLabel1.LocationFloat = new DevExpress.Utils.PointFloat(0F, 255.5032F);
            this.xrLabel1.Multiline = true;
            this.xrLabel1.Name = "xrLabel1";
            this.xrLabel1.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel1.SizeF = new System.Drawing.SizeF(701.9979F, 94.45839F);
            this.xrLabel1.StylePriority.UseBackColor = false;
            this.xrLabel1.StylePriority.UseFont = false;
            this.xrLabel1.StylePriority.UseForeColor = false;
            this.xrLabel1.StylePriority.UseTextAlignment = false;
            this.xrLabel1.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // xrRichText13
            // 
            this.xrRichText13.BorderDashStyle = DevExpress.XtraPrinting.BorderDashStyle.Solid;
            this.xrRichText13.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.xrRichText13.Dpi = 254F;
            this.xrRichText13.Font = new System.Drawing.Font("Arial", 8F);
            this.xrRichText13.LocationFloat = new DevExpress.Utils.PointFloat(0F, 386.9616F);
            this.xrRichText13.Name = "xrRichText13";
            this.xrRichText13.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 0, 0, 0, 254F);
            this.xrRichText13.SerializableRtfString = resources.GetString("xrRichText13.SerializableRtfString");
            this.xrRichText13.SizeF = new System.Drawing.SizeF(701.9992F, 32F);
            this.xrRichText13.StylePriority.UseBorderDashStyle = false;
            this.xrRichText13.StylePriority.UseBorders = false;
            this.xrRichText13.StylePriority.UseFont = false;
            this.xrRichText13.StylePriority.UsePadding = false;
            // 
            // painelEmitente
            // 
            this.painelEmitente.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.lblFantasia});
            this.painelEmitente.Dpi = 254F;
            this.painelEmitente.LocationFloat = new DevExpress.Utils.PointFloat(0.00110106F, 0F);
            this.painelEmitente.Name = "painelEmitente";
            this.painelEmitente.SizeF = new System.Drawing.SizeF(701.9979F, 199.0834F);
            // 
            // lblFantasia
            // 
            this.lblFantasia.Dpi = 254F;
            this.lblFantasia.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblFantasia.LocationFloat = new DevExpress.Utils.PointFloat(0F, 2.107712F);
            this.lblFantasia.Name = "lblFantasia";
            this.lblFantasia.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.lblFantasia.SizeF = new System.Drawing.SizeF(701.9979F, 195F);
            this.lblFantasia.StylePriority.UseFont = false;
            this.lblFantasia.StylePriority.UseTextAlignment = false;
            this.lblFantasia.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // lblTitulo
            // 
            this.lblTitulo.BackColor = System.Drawing.Color.Gainsboro;
            this.lblTitulo.BorderDashStyle = DevExpress.XtraPrinting.BorderDashStyle.Solid;
            this.lblTitulo.Dpi = 254F;
            this.lblTitulo.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Bold);
            this.lblTitulo.LocationFloat = new DevExpress.Utils.PointFloat(0.00110106F, 207.0834F);
            this.lblTitulo.Multiline = true;
            this.lblTitulo.Name = "lblTitulo";
            this.lblTitulo.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.lblTitulo.SizeF = new System.Drawing.SizeF(701.9979F, 37.8365F);
            this.lblTitulo.StylePriority.UseBackColor = false;
            this.lblTitulo.StylePriority.UseBorderDashStyle = false;
            this.lblTitulo.StylePriority.UseFont = false;
            this.lblTitulo.StylePriority.UseTextAlignment = false;
            this.lblTitulo.Text = "FICHA DE CONSUMO";
            this.lblTitulo.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopCenter;
            // 
            // logotipoEmitente
            // 
            this.logotipoEmitente.Dpi = 254F;
            this.logotipoEmitente.LocationFloat = new DevExpress.Utils.PointFloat(44.33311F, 2.107709F);
            this.logotipoEmitente.Name = "logotipoEmitente";
            this.logotipoEmitente.SizeF = new System.Drawing.SizeF(612.6826F, 195F);
            this.logotipoEmitente.Sizing = DevExpress.XtraPrinting.ImageSizeMode.StretchImage;
            // 
            // GroupFooter1
            // 
            this.GroupFooter1.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.lblMensagemRodape});
            this.GroupFooter1.Dpi = 254F;
            this.GroupFooter1.HeightF = 51.18744F;
            this.GroupFooter1.Name = "GroupFooter1";
            // 
            // lblMensagemRodape
            // 
            this.lblMensagemRodape.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.lblMensagemRodape.CanGrow = false;
            this.lblMensagemRodape.Dpi = 254F;
            this.lblMensagemRodape.Font = new System.Drawing.Font("Arial", 6.75F);
            this.lblMensagemRodape.LocationFloat = new DevExpress.Utils.PointFloat(2F, 9F);
            this.lblMensagemRodape.Multiline = true;
            this.lblMensagemRodape.Name = "lblMensagemRodape";
            this.lblMensagemRodape.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.lblMensagemRodape.SizeF = new System.Drawing.SizeF(702F, 30F);
            this.lblMensagemRodape.StylePriority.UseBorders = false;
            this.lblMensagemRodape.StylePriority.UseFont = false;
            this.lblMensagemRodape.StylePriority.UseTextAlignment = false;
            this.lblMensagemRodape.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopCenter;
            // 
            // DataHoraImpressao
            // 
            this.DataHoraImpressao.Expression = "Now()";
            this.DataHoraImpressao.Name = "DataHoraImpressao";
            // 
            // bindingSource
            // 
            this.bindingSource.DataSource = typeof(MelriRa.Infrastructure.Crosscutting.Report.Models.LinhaImpresso);
            // 
            // RelatorioFichaConsumo79Mm80Mm
            // 
            this.Bands.AddRange(new DevExpress.XtraReports.UI.Band[] {
            this.Detail,
            this.TopMargin,
            this.BottomMargin,
            this.bandCabecalho,
            this.GroupFooter1});
            this.CalculatedFields.AddRange(new DevExpress.XtraReports.UI.CalculatedField[] {
            this.DataHoraImpressao});
            this.DataSource = this.bindingSource;
            this.Dpi = 254F;
            this.Margins = new System.Drawing.Printing.Margins(48, 44, 0, 4);
            this.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 0, 0, 0, 254F);
            this.PageHeight = 2969;
            this.PageWidth = 800;
            this.PaperKind = System.Drawing.Printing.PaperKind.Custom;
            this.ReportUnit = DevExpress.XtraReports.UI.ReportUnit.TenthsOfAMillimeter;
            this.RollPaper = true;
            this.Version = "15.2";
            ((System.ComponentModel.ISupportInitialize)(this.xrRichText13)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();

        }

        #endregion

        private System.ComponentModel.IContainer components;
        private DevExpress.XtraReports.UI.DetailBand Detail;
        private DevExpress.XtraReports.UI.TopMarginBand TopMargin;
        private DevExpress.XtraReports.UI.BottomMarginBand BottomMargin;
        private System.Windows.Forms.BindingSource bindingSource;
        private DevExpress.XtraReports.UI.ReportHeaderBand bandCabecalho;
        private DevExpress.XtraReports.UI.XRLabel lblTitulo;
        private DevExpress.XtraReports.UI.XRPictureBox logotipoEmitente;
        private DevExpress.XtraReports.UI.XRRichText xrRichText13;
        private DevExpress.XtraReports.UI.XRPanel painelEmitente;
        private DevExpress.XtraReports.UI.XRLabel lblFantasia;
        private DevExpress.XtraReports.UI.GroupFooterBand GroupFooter1;
        private DevExpress.XtraReports.UI.XRLabel lblMensagemRodape;
        private DevExpress.XtraReports.UI.XRLabel xrLabel1;
        private DevExpress.XtraReports.UI.CalculatedField DataHoraImpressao;
        private DevExpress.XtraReports.UI.XRLabel mensagemRodapeEtiquetaConsumo;
        private DevExpress.XtraReports.UI.XRLabel documento;
        private DevExpress.XtraReports.UI.XRLabel senha;
        private DevExpress.XtraReports.UI.XRLabel validade;
        private DevExpress.XtraReports.UI.XRBarCode qrCode;
        private DevExpress.XtraReports.UI.XRLabel referencia;
    }
}
