/*
 * Builds a printable A4 "mirror" of one electronic freight manifest (MDF-e) DTO using DevExpress
 * reporting. The constructor stores the DTO and then builds the designer layout. Processar must be
 * called afterwards. It fills the CT-e and NF-e counts and the logo, binds the DTO as a one-item
 * data source shared with three subreports, and then renders the document. Dispose releases the
 * designer's component container.
 */
using System;
using System.Linq;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;
using Otus.Infraestrutura.Models;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Report.Models;
using MelriRa.Application.Main.Dto.ManifestosEletronicoDocumentoFiscal;

namespace Otus.Modulo.ManifestosEletronicoDocumentoFiscal.Reports.EspelhoMdfe
{
    public class EspelhoManifestoDocumentoFiscal : Relatorio
    {
        /// <summary>
        /// Set once in the constructor and read only by Processar, which wraps it in a one-element
        /// list for binding.
        /// </summary>
        private readonly ManifestoEletronicoDocumentoFiscalDto _mdfeEspelhoDocumentoFiscalDto;

        private System.ComponentModel.IContainer components;
        private DetailBand Detail;
        private TopMarginBand TopMargin;
        private BottomMarginBand BottomMargin;
        private ReportHeaderBand ReportHeader;
        private System.Windows.Forms.BindingSource bindingSource;
        private CalculatedField fretePorConta;
        private CalculatedField endDestinatario;
        private CalculatedField cstCsosn;
        private CalculatedField endEntrega;
        private CalculatedField municipioEmitenteMaiusculo;
        private CalculatedField municipioTransportadoraMaiusculo;
        private XRRichText xrRichText2;
        private CalculatedField endTransportadora;
        private CalculatedField Observacoes;
        private CalculatedField endEmitente;
        private CalculatedField municipioDestinatarioMaiusculo;
        private CalculatedField endRetirada;
        private PageHeaderBand PageHeader;
        private XRPanel xrPanel1;
        private XRLabel xrLabel5;
        private XRLabel xrLabel2;
        private XRLabel lblEndereco;
        private XRLabel xrLabel20;
        private XRLabel xrLabel19;
        private XRLabel xrLabel18;
        private XRLabel xrLabel13;
        private XRLabel xrLabel12;
        private XRLabel xrLabel11;
        private XRLabel xrLabel1;
        private XRLabel xrLabel10;
        private XRLabel xrLabel4;
        private XRLabel xrLabel3;
        private XRPictureBox logotipoEmitente;
        private XRLabel xrLabel23;
        private XRLabel xrLabel40;
        private XRLabel xrLabel43;
        private XRLabel xrLabel44;
        private XRLabel xrLabel45;
        private XRLabel qtdNfe;
        private XRLabel xrLabel48;
        private XRLabel xrLabel49;
        private XRLabel xrLabel50;
        private XRLabel xrLabel51;
        private XRLabel xrLabel52;
        private XRLabel xrLabel53;
        private XRLabel xrLabel55;
        private XRLabel xrLabel56;
        private XRLabel xrLabel57;
        private XRLabel xrLabel58;
        private XRLabel xrLabel59;
        private XRLabel observacao;
        private XRLabel xrLabel6;
        private XRLabel xrLabel7;
        private XRLabel xrLabel8;
        private XRLabel reboqPlaca;
        private XRLabel reboqRntrc;
        private XRSubreport condutores;
        private XRSubreport valesPedagio;
        private XRLabel xrLabel54;
        private XRLabel xrLabel15;
        private XRLabel xrLabel30;
        private XRLabel xrLabel31;
        private XRLabel xrLabel32;
        private XRLabel xrLabel33;
        private XRLabel xrLabel34;
        private XRLabel xrLabel35;
        private XRLabel xrLabel37;
        private XRLabel xrLabel39;
        private XRLabel xrLabel41;
        private XRLabel xrLabel42;
        private XRPageInfo xrPageInfo1;
        private CalculatedField numAtual;
        private XRLabel qtdCte;
        private XRLabel xrLabel14;
        private XRLabel xrLabel9;
        private XRLabel lblMensagemRodape;
        private XRSubreport ciots;
        private XRLabel xrLabel16;
        private XRLabel xrLabel17;
        private XRLabel xrLabel21;
        private XRCrossBandLine xrCrossBandLine1;
        private XRCrossBandLine xrCrossBandLine2;

        public override string Descricao
        {
            get { return "Espelho Manifesto Eletrônico de Documentos Fiscais"; }
        }

        public override bool ExibirNoModuloRelatorios
        {
            get { return false; }
        }

        /// <summary>
        /// The field is stored before InitializeComponent runs, but nothing is bound yet: the
        /// layout's DataSource is only a type-level bindingSource until Processar replaces it.
        /// </summary>
        public EspelhoManifestoDocumentoFiscal(ManifestoEletronicoDocumentoFiscalDto mdfeEspelhoDocumentoFiscalDto)
        {
            _mdfeEspelhoDocumentoFiscalDto = mdfeEspelhoDocumentoFiscalDto;
            InitializeComponent();
        }

        public override DevExpress.XtraReports.UI.XtraReport Processar()
        {
            lblMensagemRodape.Text = "Emitido por Sistema Exemplo Ltda®  www.sistemaexemplo.example";
            ExibirLogotipo();
            // Replaces the homologation watermark text set in InitializeComponent, so every
            // rendered mirror shows only "SEM VALOR FISCAL".
            Watermark.Text = "SEM VALOR FISCAL";

            // Flattens documents across all unloading municipalities, so MunicipiosDescarregamento
            // must not be null. Anything that is not a CT-e counts as an NF-e. For example,
            // municipalities holding {CT-e, CT-e, NF-e} and {NF-e, CT-e} give qtdCte "3" and
            // qtdNfe "2". The query is deferred and enumerated once per Count.
            var documentosFiscais = _mdfeEspelhoDocumentoFiscalDto.MunicipiosDescarregamento.SelectMany(x => x.DocumentosFiscais);
            qtdCte.Text = documentosFiscais.Count(documentoFiscal => documentoFiscal.IsCte).ToString();
            qtdNfe.Text = documentosFiscais.Count(documentofiscal => !documentofiscal.IsCte).ToString();       

            // This overrides the designer bindingSource. Each subreport gets the same list, so
            // they all bind to this one DTO, and this must happen before CreateDocument.
            DataSource = new System.Collections.Generic.List<ManifestoEletronicoDocumentoFiscalDto>() { _mdfeEspelhoDocumentoFiscalDto };
            valesPedagio.ReportSource = new EspelhoMdfeValePedagio { DataSource = DataSource };
            condutores.ReportSource = new EspelhoMdfeCondutor { DataSource = DataSource };
            ciots.ReportSource = new EspelhoMdfeCiot { DataSource = DataSource };

            ShowPrintMarginsWarning = false;
            // Rendering happens here. AutoFitToPagesWidth is set on the resulting document
            // afterwards, scaling it to one page wide.
            CreateDocument();
            PrintingSystem.Document.AutoFitToPagesWidth = 1;

            return this;
        }

        private void ExibirLogotipo()
        {
            // The stored image is decompressed and converted only when the logged company has one.
            // Visibility then follows the resulting Image, so a company without a logo gets a
            // hidden picture box instead of an empty frame.
            if (MelriRa.Infrastructure.Crosscutting.Helper.HelperObject.IsNull(DadosSistema.EmpresaLogada.Imagem) == false)
                logotipoEmitente.Image = HelperImage.ToImage(HelperImage.Decompress(DadosSistema.EmpresaLogada.Imagem));

            logotipoEmitente.Visible = !HelperObject.IsNull(logotipoEmitente.Image);
        }

        /// <summary>
        /// Disposes the container that owns bindingSource before the base report cleanup.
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
        /// Designer layout in tenths of a millimetre at 254 dpi on A4 (2100×2970). Labels bind to
        /// DTO paths or to calculated fields such as endEmitente. Two cross-band lines draw the
        /// left and right borders from ReportHeader through Detail. DetailCountOnEmptyDataSource =
        /// 0 prints no detail band for an empty source.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(EspelhoManifestoDocumentoFiscal));
            Detail = new DetailBand();
            ciots = new XRSubreport();
            xrLabel16 = new XRLabel();
            xrLabel17 = new XRLabel();
            xrLabel21 = new XRLabel();
            lblMensagemRodape = new XRLabel();
            xrLabel14 = new XRLabel();
            xrLabel9 = new XRLabel();
            xrLabel15 = new XRLabel();
            xrLabel30 = new XRLabel();
            xrLabel31 = new XRLabel();
            xrLabel32 = new XRLabel();
            xrLabel33 = new XRLabel();
            xrLabel34 = new XRLabel();
            xrLabel35 = new XRLabel();
            xrLabel37 = new XRLabel();
            xrLabel39 = new XRLabel();
            xrLabel41 = new XRLabel();
            xrLabel42 = new XRLabel();
            xrPageInfo1 = new XRPageInfo();
            xrLabel54 = new XRLabel();
            valesPedagio = new XRSubreport();
            condutores = new XRSubreport();
            xrLabel23 = new XRLabel();
            xrLabel40 = new XRLabel();
            xrLabel43 = new XRLabel();
            xrLabel44 = new XRLabel();
            xrLabel45 = new XRLabel();
            qtdCte = new XRLabel();
            qtdNfe = new XRLabel();
            xrLabel48 = new XRLabel();
            xrLabel49 = new XRLabel();
            xrLabel50 = new XRLabel();
            xrLabel51 = new XRLabel();
            xrLabel52 = new XRLabel();
            xrLabel53 = new XRLabel();
            xrLabel55 = new XRLabel();
            xrLabel56 = new XRLabel();
            xrLabel57 = new XRLabel();
            xrLabel58 = new XRLabel();
            xrLabel59 = new XRLabel();
            observacao = new XRLabel();
            xrLabel6 = new XRLabel();
            xrLabel7 = new XRLabel();
            xrLabel8 = new XRLabel();
            reboqPlaca = new XRLabel();
            reboqRntrc = new XRLabel();
            TopMargin = new TopMarginBand();
            BottomMargin = new BottomMarginBand();
            ReportHeader = new ReportHeaderBand();
            xrRichText2 = new XRRichText();
            fretePorConta = new CalculatedField();
            endDestinatario = new CalculatedField();
            cstCsosn = new CalculatedField();
            endEntrega = new CalculatedField();
            municipioEmitenteMaiusculo = new CalculatedField();
            municipioTransportadoraMaiusculo = new CalculatedField();
            endTransportadora = new CalculatedField();
            Observacoes = new CalculatedField();
            endEmitente = new CalculatedField();
            municipioDestinatarioMaiusculo = new CalculatedField();
            endRetirada = new CalculatedField();
            PageHeader = new PageHeaderBand();
            xrPanel1 = new XRPanel();
            logotipoEmitente = new XRPictureBox();
            xrLabel5 = new XRLabel();
            xrLabel2 = new XRLabel();
            lblEndereco = new XRLabel();
            xrLabel20 = new XRLabel();
            xrLabel19 = new XRLabel();
            xrLabel18 = new XRLabel();
            xrLabel13 = new XRLabel();
            xrLabel12 = new XRLabel();
            xrLabel11 = new XRLabel();
            xrLabel1 = new XRLabel();
            xrLabel10 = new XRLabel();
            xrLabel4 = new XRLabel();
            xrLabel3 = new XRLabel();
            bindingSource = new System.Windows.Forms.BindingSource(components);
            numAtual = new CalculatedField();
            xrCrossBandLine1 = new XRCrossBandLine();
            xrCrossBandLine2 = new XRCrossBandLine();
            ((System.ComponentModel.ISupportInitialize)(xrRichText2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(bindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            // 
            // Detail
            // 
            Detail.Controls.AddRange(new XRControl[] {
                ciots, xrLabel16, xrLabel17, xrLabel21, lblMensagemRodape, xrLabel14, xrLabel9, xrLabel15,
                xrLabel30, xrLabel31, xrLabel32, xrLabel33, xrLabel34, xrLabel35, xrLabel37, xrLabel39,
                xrLabel41, xrLabel42, xrPageInfo1, xrLabel54, valesPedagio, condutores, xrLabel23, xrLabel40,
                xrLabel43, xrLabel44, xrLabel45, qtdCte, qtdNfe, xrLabel48, xrLabel49, xrLabel50,
                xrLabel51, xrLabel52, xrLabel53, xrLabel55, xrLabel56, xrLabel57, xrLabel58, xrLabel59,
                observacao, xrLabel6, xrLabel7, xrLabel8, reboqPlaca, reboqRntrc });
            Detail.Dpi = 254F;
            Detail.HeightF = 1285F;
            Detail.Name = "Detail";
            Detail.Padding = new PaddingInfo(0, 0, 0, 0, 254F);
            Detail.TextAlignment = TextAlignment.TopLeft;
            // 
            // ciots
            // 
            ciots.Dpi = 254F;
            ciots.LocationFloat = new DevExpress.Utils.PointFloat(1134.061F, 749.2656F);
            ciots.Name = "ciots";
            ciots.ReportSource = new EspelhoMdfeCiot();
            ciots.SizeF = new System.Drawing.SizeF(864.9385F, 180.4929F);
            // 
            // xrLabel16
            // 
            xrLabel16.Borders = BorderSide.Top | BorderSide.Bottom;
            xrLabel16.Dpi = 254F;
            xrLabel16.Font = new System.Drawing.Font("Times New Roman", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            xrLabel16.LocationFloat = new DevExpress.Utils.PointFloat(1135.061F, 630.4255F);
            xrLabel16.Name = "xrLabel16";
            xrLabel16.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel16.SizeF = new System.Drawing.SizeF(863.9398F, 60.41998F);
            xrLabel16.StylePriority.UseBorders = false;
            xrLabel16.StylePriority.UseFont = false;
            xrLabel16.StylePriority.UseTextAlignment = false;
            xrLabel16.Text = "Conta frete";
            xrLabel16.TextAlignment = TextAlignment.MiddleLeft;
            // 
            // xrLabel17
            // 
            xrLabel17.Borders = BorderSide.Right | BorderSide.Bottom;
            xrLabel17.Dpi = 254F;
            xrLabel17.LocationFloat = new DevExpress.Utils.PointFloat(1134.061F, 690.8458F);
            xrLabel17.Name = "xrLabel17";
            xrLabel17.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel17.SizeF = new System.Drawing.SizeF(357.6875F, 58.4201F);
            xrLabel17.StylePriority.UseBorders = false;
            xrLabel17.StylePriority.UseTextAlignment = false;
            xrLabel17.Text = "Documento";
            xrLabel17.TextAlignment = TextAlignment.MiddleLeft;
            // 
            // xrLabel21
            // 
            xrLabel21.Borders = BorderSide.Bottom;
            xrLabel21.Dpi = 254F;
            xrLabel21.LocationFloat = new DevExpress.Utils.PointFloat(1489.747F, 690.8456F);
            xrLabel21.Name = "xrLabel21";
            xrLabel21.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel21.SizeF = new System.Drawing.SizeF(509.254F, 58.42004F);
            xrLabel21.StylePriority.UseBorders = false;
            xrLabel21.StylePriority.UseTextAlignment = false;
            xrLabel21.Text = "CIOT";
            xrLabel21.TextAlignment = TextAlignment.MiddleLeft;
            // 
            // lblMensagemRodape
            // 
            lblMensagemRodape.Borders = BorderSide.Top | BorderSide.Bottom;
            lblMensagemRodape.CanGrow = false;
            lblMensagemRodape.Dpi = 254F;
            lblMensagemRodape.Font = new System.Drawing.Font("Times New Roman", 6.75F);
            lblMensagemRodape.LocationFloat = new DevExpress.Utils.PointFloat(3F, 1252.974F);
            lblMensagemRodape.Multiline = true;
            lblMensagemRodape.Name = "lblMensagemRodape";
            lblMensagemRodape.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            lblMensagemRodape.SizeF = new System.Drawing.SizeF(1999F, 31.4108F);
            lblMensagemRodape.StylePriority.UseBorders = false;
            lblMensagemRodape.StylePriority.UseFont = false;
            lblMensagemRodape.StylePriority.UseTextAlignment = false;
            lblMensagemRodape.TextAlignment = TextAlignment.TopCenter;
            // 
            // xrLabel14
            // 
            xrLabel14.Borders = BorderSide.Bottom;
            xrLabel14.Dpi = 254F;
            xrLabel14.Font = new System.Drawing.Font("Times New Roman", 12F);
            xrLabel14.LocationFloat = new DevExpress.Utils.PointFloat(3F, 176.961F);
            xrLabel14.Name = "xrLabel14";
            xrLabel14.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel14.SizeF = new System.Drawing.SizeF(224.8155F, 76.57471F);
            xrLabel14.StylePriority.UseBorders = false;
            xrLabel14.StylePriority.UseFont = false;
            xrLabel14.StylePriority.UseTextAlignment = false;
            xrLabel14.Text = "58";
            xrLabel14.TextAlignment = TextAlignment.MiddleRight;
            // 
            // xrLabel9
            // 
            xrLabel9.Borders = BorderSide.Right;
            xrLabel9.Dpi = 254F;
            xrLabel9.Font = new System.Drawing.Font("Times New Roman", 12F);
            xrLabel9.LocationFloat = new DevExpress.Utils.PointFloat(3F, 121.9646F);
            xrLabel9.Multiline = true;
            xrLabel9.Name = "xrLabel9";
            xrLabel9.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel9.SizeF = new System.Drawing.SizeF(224.8155F, 55.00002F);
            xrLabel9.StylePriority.UseBorders = false;
            xrLabel9.StylePriority.UseFont = false;
            xrLabel9.Text = "Modelo\r\n";
            // 
            // xrLabel15
            // 
            xrLabel15.Borders = BorderSide.Left | BorderSide.Bottom;
            xrLabel15.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Numero") });
            xrLabel15.Dpi = 254F;
            xrLabel15.Font = new System.Drawing.Font("Times New Roman", 12F);
            xrLabel15.LocationFloat = new DevExpress.Utils.PointFloat(470.4002F, 176.9646F);
            xrLabel15.Name = "xrLabel15";
            xrLabel15.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel15.SizeF = new System.Drawing.SizeF(450.4248F, 76.57233F);
            xrLabel15.StylePriority.UseBorders = false;
            xrLabel15.StylePriority.UseFont = false;
            xrLabel15.StylePriority.UseTextAlignment = false;
            xrLabel15.TextAlignment = TextAlignment.MiddleRight;
            // 
            // xrLabel30
            // 
            xrLabel30.Borders = BorderSide.Right;
            xrLabel30.Dpi = 254F;
            xrLabel30.Font = new System.Drawing.Font("Times New Roman", 12F);
            xrLabel30.LocationFloat = new DevExpress.Utils.PointFloat(224.8155F, 121.9646F);
            xrLabel30.Name = "xrLabel30";
            xrLabel30.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel30.SizeF = new System.Drawing.SizeF(248.9824F, 55.00002F);
            xrLabel30.StylePriority.UseBorders = false;
            xrLabel30.StylePriority.UseFont = false;
            xrLabel30.Text = "Série";
            // 
            // xrLabel31
            // 
            xrLabel31.Borders = BorderSide.Right;
            xrLabel31.Dpi = 254F;
            xrLabel31.Font = new System.Drawing.Font("Times New Roman", 12F);
            xrLabel31.LocationFloat = new DevExpress.Utils.PointFloat(472.7979F, 121.9623F);
            xrLabel31.Name = "xrLabel31";
            xrLabel31.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel31.SizeF = new System.Drawing.SizeF(447.4247F, 55.00005F);
            xrLabel31.StylePriority.UseBorders = false;
            xrLabel31.StylePriority.UseFont = false;
            xrLabel31.Text = "Número";
            // 
            // xrLabel32
            // 
            xrLabel32.Borders = BorderSide.Right;
            xrLabel32.Dpi = 254F;
            xrLabel32.Font = new System.Drawing.Font("Times New Roman", 12F);
            xrLabel32.LocationFloat = new DevExpress.Utils.PointFloat(919.825F, 121.9641F);
            xrLabel32.Name = "xrLabel32";
            xrLabel32.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel32.SizeF = new System.Drawing.SizeF(128.876F, 55.00006F);
            xrLabel32.StylePriority.UseBorders = false;
            xrLabel32.StylePriority.UseFont = false;
            xrLabel32.Text = "FL";
            // 
            // xrLabel33
            // 
            xrLabel33.Borders = BorderSide.Right;
            xrLabel33.Dpi = 254F;
            xrLabel33.Font = new System.Drawing.Font("Times New Roman", 12F);
            xrLabel33.LocationFloat = new DevExpress.Utils.PointFloat(1048.701F, 121.9612F);
            xrLabel33.Name = "xrLabel33";
            xrLabel33.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel33.SizeF = new System.Drawing.SizeF(426.1119F, 55.00009F);
            xrLabel33.StylePriority.UseBorders = false;
            xrLabel33.StylePriority.UseFont = false;
            xrLabel33.Text = "Data e Hora de Emissão";
            // 
            // xrLabel34
            // 
            xrLabel34.Borders = BorderSide.Right;
            xrLabel34.Dpi = 254F;
            xrLabel34.Font = new System.Drawing.Font("Times New Roman", 12F);
            xrLabel34.LocationFloat = new DevExpress.Utils.PointFloat(1471.813F, 121.9658F);
            xrLabel34.Name = "xrLabel34";
            xrLabel34.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel34.SizeF = new System.Drawing.SizeF(251.6335F, 55.00054F);
            xrLabel34.StylePriority.UseBorders = false;
            xrLabel34.StylePriority.UseFont = false;
            xrLabel34.Text = "UF Carreg.";
            // 
            // xrLabel35
            // 
            xrLabel35.Borders = BorderSide.None;
            xrLabel35.Dpi = 254F;
            xrLabel35.Font = new System.Drawing.Font("Times New Roman", 12F);
            xrLabel35.LocationFloat = new DevExpress.Utils.PointFloat(1720.446F, 121.9612F);
            xrLabel35.Multiline = true;
            xrLabel35.Name = "xrLabel35";
            xrLabel35.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel35.SizeF = new System.Drawing.SizeF(278.5535F, 54.99945F);
            xrLabel35.StylePriority.UseBorders = false;
            xrLabel35.StylePriority.UseFont = false;
            xrLabel35.Text = "UF Descarrega.";
            // 
            // xrLabel37
            // 
            xrLabel37.Borders = BorderSide.Left | BorderSide.Bottom;
            xrLabel37.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "SequenciasNumeracao.Serie") });
            xrLabel37.Dpi = 254F;
            xrLabel37.Font = new System.Drawing.Font("Times New Roman", 12F);
            xrLabel37.LocationFloat = new DevExpress.Utils.PointFloat(224.3119F, 176.961F);
            xrLabel37.Name = "xrLabel37";
            xrLabel37.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel37.SizeF = new System.Drawing.SizeF(248.486F, 76.57471F);
            xrLabel37.StylePriority.UseBorders = false;
            xrLabel37.StylePriority.UseFont = false;
            xrLabel37.StylePriority.UseTextAlignment = false;
            xrLabel37.TextAlignment = TextAlignment.MiddleRight;
            // 
            // xrLabel39
            // 
            xrLabel39.Borders = BorderSide.Left | BorderSide.Bottom;
            xrLabel39.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "DataHoraEmissao", "{0:dd/MM/yyyy HH:mm:ss}") });
            xrLabel39.Dpi = 254F;
            xrLabel39.Font = new System.Drawing.Font("Times New Roman", 12F);
            xrLabel39.LocationFloat = new DevExpress.Utils.PointFloat(1045.701F, 176.9612F);
            xrLabel39.Name = "xrLabel39";
            xrLabel39.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel39.SizeF = new System.Drawing.SizeF(429.1119F, 76.57451F);
            xrLabel39.StylePriority.UseBorders = false;
            xrLabel39.StylePriority.UseFont = false;
            xrLabel39.StylePriority.UseTextAlignment = false;
            xrLabel39.TextAlignment = TextAlignment.MiddleRight;
            // 
            // xrLabel41
            // 
            xrLabel41.Borders = BorderSide.Left | BorderSide.Bottom;
            xrLabel41.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "MunicipiosCarregamento.UF.Sigla") });
            xrLabel41.Dpi = 254F;
            xrLabel41.Font = new System.Drawing.Font("Times New Roman", 12F);
            xrLabel41.LocationFloat = new DevExpress.Utils.PointFloat(1471.813F, 176.9609F);
            xrLabel41.Name = "xrLabel41";
            xrLabel41.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel41.SizeF = new System.Drawing.SizeF(249.6335F, 76.57446F);
            xrLabel41.StylePriority.UseBorders = false;
            xrLabel41.StylePriority.UseFont = false;
            xrLabel41.StylePriority.UseTextAlignment = false;
            xrLabel41.TextAlignment = TextAlignment.MiddleRight;
            // 
            // xrLabel42
            // 
            xrLabel42.Borders = BorderSide.Left | BorderSide.Bottom;
            xrLabel42.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "MunicipiosDescarregamento.Municipio.UF.Sigla") });
            xrLabel42.Dpi = 254F;
            xrLabel42.Font = new System.Drawing.Font("Times New Roman", 12F);
            xrLabel42.LocationFloat = new DevExpress.Utils.PointFloat(1720.446F, 176.9663F);
            xrLabel42.Name = "xrLabel42";
            xrLabel42.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel42.SizeF = new System.Drawing.SizeF(278.5548F, 76.57327F);
            xrLabel42.StylePriority.UseBorders = false;
            xrLabel42.StylePriority.UseFont = false;
            xrLabel42.StylePriority.UseTextAlignment = false;
            xrLabel42.TextAlignment = TextAlignment.MiddleRight;
            // 
            // xrPageInfo1
            // 
            xrPageInfo1.Borders = BorderSide.Left | BorderSide.Bottom;
            xrPageInfo1.Dpi = 254F;
            xrPageInfo1.Font = new System.Drawing.Font("Times New Roman", 12F);
            xrPageInfo1.LocationFloat = new DevExpress.Utils.PointFloat(917.6293F, 176.9646F);
            xrPageInfo1.Name = "xrPageInfo1";
            xrPageInfo1.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrPageInfo1.PageInfo = PageInfo.Number;
            xrPageInfo1.SizeF = new System.Drawing.SizeF(131.0718F, 76.57492F);
            xrPageInfo1.StylePriority.UseBorders = false;
            xrPageInfo1.StylePriority.UseFont = false;
            xrPageInfo1.StylePriority.UseTextAlignment = false;
            xrPageInfo1.TextAlignment = TextAlignment.MiddleRight;
            // 
            // xrLabel54
            // 
            xrLabel54.Borders = BorderSide.Right | BorderSide.Bottom;
            xrLabel54.Dpi = 254F;
            xrLabel54.Font = new System.Drawing.Font("Times New Roman", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            xrLabel54.LocationFloat = new DevExpress.Utils.PointFloat(3F, 807.6851F);
            xrLabel54.Name = "xrLabel54";
            xrLabel54.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel54.SizeF = new System.Drawing.SizeF(1132.062F, 58.41998F);
            xrLabel54.StylePriority.UseBorders = false;
            xrLabel54.StylePriority.UseFont = false;
            xrLabel54.StylePriority.UseTextAlignment = false;
            xrLabel54.Text = "Vale Pedágio";
            xrLabel54.TextAlignment = TextAlignment.MiddleLeft;
            // 
            // valesPedagio
            // 
            valesPedagio.Dpi = 254F;
            valesPedagio.LocationFloat = new DevExpress.Utils.PointFloat(3F, 866.1053F);
            valesPedagio.Name = "valesPedagio";
            valesPedagio.ReportSource = new EspelhoMdfeValePedagio();
            valesPedagio.SizeF = new System.Drawing.SizeF(1130F, 63.6532F);
            // 
            // condutores
            // 
            condutores.Dpi = 254F;
            condutores.LocationFloat = new DevExpress.Utils.PointFloat(1135.062F, 574.006F);
            condutores.Name = "condutores";
            condutores.ReportSource = new EspelhoMdfeCondutor();
            condutores.SizeF = new System.Drawing.SizeF(863.9375F, 56.41956F);
            // 
            // xrLabel23
            // 
            xrLabel23.Borders = BorderSide.Top | BorderSide.Bottom;
            xrLabel23.Dpi = 254F;
            xrLabel23.Font = new System.Drawing.Font("Times New Roman", 14F);
            xrLabel23.LocationFloat = new DevExpress.Utils.PointFloat(3F, 0F);
            xrLabel23.Multiline = true;
            xrLabel23.Name = "xrLabel23";
            xrLabel23.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel23.SizeF = new System.Drawing.SizeF(1996.311F, 121.964F);
            xrLabel23.StylePriority.UseBorders = false;
            xrLabel23.StylePriority.UseFont = false;
            xrLabel23.StylePriority.UseTextAlignment = false;
            xrLabel23.Text = "Espelho Manifesto Eletrônico de Documentos Fiscais\r\n";
            xrLabel23.TextAlignment = TextAlignment.MiddleCenter;
            // 
            // xrLabel40
            // 
            xrLabel40.Borders = BorderSide.Bottom;
            xrLabel40.Dpi = 254F;
            xrLabel40.Font = new System.Drawing.Font("Times New Roman", 14F, System.Drawing.FontStyle.Bold);
            xrLabel40.LocationFloat = new DevExpress.Utils.PointFloat(3F, 253.5395F);
            xrLabel40.Name = "xrLabel40";
            xrLabel40.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel40.SizeF = new System.Drawing.SizeF(1996.311F, 72.20575F);
            xrLabel40.StylePriority.UseBorders = false;
            xrLabel40.StylePriority.UseFont = false;
            xrLabel40.StylePriority.UseTextAlignment = false;
            xrLabel40.Text = "Modal Rodoviário de Carga";
            xrLabel40.TextAlignment = TextAlignment.BottomCenter;
            // 
            // xrLabel43
            // 
            xrLabel43.Borders = BorderSide.Right;
            xrLabel43.Dpi = 254F;
            xrLabel43.Font = new System.Drawing.Font("Times New Roman", 10F);
            xrLabel43.LocationFloat = new DevExpress.Utils.PointFloat(3F, 325.7452F);
            xrLabel43.Name = "xrLabel43";
            xrLabel43.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel43.SizeF = new System.Drawing.SizeF(228.3119F, 58.41992F);
            xrLabel43.StylePriority.UseBorders = false;
            xrLabel43.StylePriority.UseFont = false;
            xrLabel43.Text = "Qtd. CT-e";
            // 
            // xrLabel44
            // 
            xrLabel44.Borders = BorderSide.Right;
            xrLabel44.Dpi = 254F;
            xrLabel44.Font = new System.Drawing.Font("Times New Roman", 10F);
            xrLabel44.LocationFloat = new DevExpress.Utils.PointFloat(227.3113F, 325.7452F);
            xrLabel44.Name = "xrLabel44";
            xrLabel44.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel44.SizeF = new System.Drawing.SizeF(261.1672F, 58.41998F);
            xrLabel44.StylePriority.UseBorders = false;
            xrLabel44.StylePriority.UseFont = false;
            xrLabel44.Text = "Qtd. NF-e";
            // 
            // xrLabel45
            // 
            xrLabel45.Borders = BorderSide.Right;
            xrLabel45.Dpi = 254F;
            xrLabel45.Font = new System.Drawing.Font("Times New Roman", 10F);
            xrLabel45.LocationFloat = new DevExpress.Utils.PointFloat(488.4784F, 325.7452F);
            xrLabel45.Name = "xrLabel45";
            xrLabel45.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel45.SizeF = new System.Drawing.SizeF(298.9793F, 58.41998F);
            xrLabel45.StylePriority.UseBorders = false;
            xrLabel45.StylePriority.UseFont = false;
            xrLabel45.Text = "Peso Total (KG)";
            // 
            // qtdCte
            // 
            qtdCte.Borders = BorderSide.Right | BorderSide.Bottom;
            qtdCte.Dpi = 254F;
            qtdCte.Font = new System.Drawing.Font("Times New Roman", 12F);
            qtdCte.LocationFloat = new DevExpress.Utils.PointFloat(3F, 384.165F);
            qtdCte.Name = "qtdCte";
            qtdCte.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            qtdCte.SizeF = new System.Drawing.SizeF(228.3119F, 73F);
            qtdCte.StylePriority.UseBorders = false;
            qtdCte.StylePriority.UseFont = false;
            qtdCte.StylePriority.UseTextAlignment = false;
            qtdCte.TextAlignment = TextAlignment.MiddleRight;
            // 
            // qtdNfe
            // 
            qtdNfe.Borders = BorderSide.Right | BorderSide.Bottom;
            qtdNfe.Dpi = 254F;
            qtdNfe.Font = new System.Drawing.Font("Times New Roman", 12F);
            qtdNfe.LocationFloat = new DevExpress.Utils.PointFloat(227.3113F, 384.165F);
            qtdNfe.Multiline = true;
            qtdNfe.Name = "qtdNfe";
            qtdNfe.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            qtdNfe.SizeF = new System.Drawing.SizeF(261.1672F, 73F);
            qtdNfe.StylePriority.UseBorders = false;
            qtdNfe.StylePriority.UseFont = false;
            qtdNfe.StylePriority.UseTextAlignment = false;
            qtdNfe.TextAlignment = TextAlignment.MiddleRight;
            // 
            // xrLabel48
            // 
            xrLabel48.Borders = BorderSide.Right | BorderSide.Bottom;
            xrLabel48.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "TotalPesoBruto", "{0:#.00#}") });
            xrLabel48.Dpi = 254F;
            xrLabel48.Font = new System.Drawing.Font("Times New Roman", 12F);
            xrLabel48.LocationFloat = new DevExpress.Utils.PointFloat(488.4784F, 384.165F);
            xrLabel48.Name = "xrLabel48";
            xrLabel48.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel48.SizeF = new System.Drawing.SizeF(298.9793F, 73F);
            xrLabel48.StylePriority.UseBorders = false;
            xrLabel48.StylePriority.UseFont = false;
            xrLabel48.StylePriority.UseTextAlignment = false;
            xrLabel48.TextAlignment = TextAlignment.MiddleRight;
            // 
            // xrLabel49
            // 
            xrLabel49.Borders = BorderSide.Right | BorderSide.Bottom;
            xrLabel49.Dpi = 254F;
            xrLabel49.Font = new System.Drawing.Font("Times New Roman", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            xrLabel49.LocationFloat = new DevExpress.Utils.PointFloat(3F, 457.1658F);
            xrLabel49.Multiline = true;
            xrLabel49.Name = "xrLabel49";
            xrLabel49.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel49.SizeF = new System.Drawing.SizeF(1132.062F, 58.41998F);
            xrLabel49.StylePriority.UseBorders = false;
            xrLabel49.StylePriority.UseFont = false;
            xrLabel49.StylePriority.UseTextAlignment = false;
            xrLabel49.Text = "Veículo";
            xrLabel49.TextAlignment = TextAlignment.MiddleLeft;
            // 
            // xrLabel50
            // 
            xrLabel50.Borders = BorderSide.Right | BorderSide.Bottom;
            xrLabel50.Dpi = 254F;
            xrLabel50.LocationFloat = new DevExpress.Utils.PointFloat(3F, 515.5856F);
            xrLabel50.Name = "xrLabel50";
            xrLabel50.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel50.SizeF = new System.Drawing.SizeF(489.4791F, 58.42004F);
            xrLabel50.StylePriority.UseBorders = false;
            xrLabel50.StylePriority.UseTextAlignment = false;
            xrLabel50.Text = "Placa";
            xrLabel50.TextAlignment = TextAlignment.MiddleLeft;
            // 
            // xrLabel51
            // 
            xrLabel51.Borders = BorderSide.Right | BorderSide.Bottom;
            xrLabel51.Dpi = 254F;
            xrLabel51.LocationFloat = new DevExpress.Utils.PointFloat(488.4792F, 515.5856F);
            xrLabel51.Name = "xrLabel51";
            xrLabel51.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel51.SizeF = new System.Drawing.SizeF(646.5824F, 58.42004F);
            xrLabel51.StylePriority.UseBorders = false;
            xrLabel51.StylePriority.UseTextAlignment = false;
            xrLabel51.Text = "RNTRC";
            xrLabel51.TextAlignment = TextAlignment.MiddleLeft;
            // 
            // xrLabel52
            // 
            xrLabel52.Borders = BorderSide.Right | BorderSide.Bottom;
            xrLabel52.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Veiculo.Placa") });
            xrLabel52.Dpi = 254F;
            xrLabel52.LocationFloat = new DevExpress.Utils.PointFloat(3F, 574.0056F);
            xrLabel52.Name = "xrLabel52";
            xrLabel52.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel52.SizeF = new System.Drawing.SizeF(489.479F, 58.42004F);
            xrLabel52.StylePriority.UseBorders = false;
            xrLabel52.StylePriority.UseTextAlignment = false;
            xrLabel52.TextAlignment = TextAlignment.MiddleLeft;
            // 
            // xrLabel53
            // 
            xrLabel53.Borders = BorderSide.Right | BorderSide.Bottom;
            xrLabel53.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "ProprietarioVeiculo.Rntrc") });
            xrLabel53.Dpi = 254F;
            xrLabel53.LocationFloat = new DevExpress.Utils.PointFloat(488.4784F, 574.0056F);
            xrLabel53.Name = "xrLabel53";
            xrLabel53.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel53.SizeF = new System.Drawing.SizeF(646.5831F, 58.42004F);
            xrLabel53.StylePriority.UseBorders = false;
            xrLabel53.StylePriority.UseTextAlignment = false;
            xrLabel53.TextAlignment = TextAlignment.MiddleLeft;
            // 
            // xrLabel55
            // 
            xrLabel55.Borders = BorderSide.Bottom;
            xrLabel55.Dpi = 254F;
            xrLabel55.Font = new System.Drawing.Font("Times New Roman", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            xrLabel55.LocationFloat = new DevExpress.Utils.PointFloat(1134.061F, 457.1658F);
            xrLabel55.Name = "xrLabel55";
            xrLabel55.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel55.SizeF = new System.Drawing.SizeF(864.9391F, 58.41998F);
            xrLabel55.StylePriority.UseBorders = false;
            xrLabel55.StylePriority.UseFont = false;
            xrLabel55.StylePriority.UseTextAlignment = false;
            xrLabel55.Text = "Condutor";
            xrLabel55.TextAlignment = TextAlignment.MiddleLeft;
            // 
            // xrLabel56
            // 
            xrLabel56.Borders = BorderSide.Bottom;
            xrLabel56.Dpi = 254F;
            xrLabel56.LocationFloat = new DevExpress.Utils.PointFloat(1490.748F, 515.5856F);
            xrLabel56.Name = "xrLabel56";
            xrLabel56.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel56.SizeF = new System.Drawing.SizeF(508.2528F, 58.42004F);
            xrLabel56.StylePriority.UseBorders = false;
            xrLabel56.StylePriority.UseTextAlignment = false;
            xrLabel56.Text = "Nome";
            xrLabel56.TextAlignment = TextAlignment.MiddleLeft;
            // 
            // xrLabel57
            // 
            xrLabel57.Borders = BorderSide.Right | BorderSide.Bottom;
            xrLabel57.Dpi = 254F;
            xrLabel57.LocationFloat = new DevExpress.Utils.PointFloat(1134.061F, 515.5855F);
            xrLabel57.Name = "xrLabel57";
            xrLabel57.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel57.SizeF = new System.Drawing.SizeF(357.6875F, 58.4201F);
            xrLabel57.StylePriority.UseBorders = false;
            xrLabel57.StylePriority.UseTextAlignment = false;
            xrLabel57.Text = "CPF";
            xrLabel57.TextAlignment = TextAlignment.MiddleLeft;
            // 
            // xrLabel58
            // 
            xrLabel58.Borders = BorderSide.Bottom;
            xrLabel58.Dpi = 254F;
            xrLabel58.LocationFloat = new DevExpress.Utils.PointFloat(787.4576F, 325.746F);
            xrLabel58.Name = "xrLabel58";
            xrLabel58.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel58.SizeF = new System.Drawing.SizeF(1211.542F, 131.4199F);
            xrLabel58.StylePriority.UseBorders = false;
            // 
            // xrLabel59
            // 
            xrLabel59.Borders = BorderSide.Top;
            xrLabel59.Dpi = 254F;
            xrLabel59.Font = new System.Drawing.Font("Times New Roman", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            xrLabel59.LocationFloat = new DevExpress.Utils.PointFloat(3F, 929.7584F);
            xrLabel59.Name = "xrLabel59";
            xrLabel59.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel59.SizeF = new System.Drawing.SizeF(1999F, 58.41998F);
            xrLabel59.StylePriority.UseBorders = false;
            xrLabel59.StylePriority.UseFont = false;
            xrLabel59.Text = "Observações";
            // 
            // observacao
            // 
            observacao.Borders = BorderSide.None;
            observacao.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Observacoes") });
            observacao.Dpi = 254F;
            observacao.LocationFloat = new DevExpress.Utils.PointFloat(3F, 988.1785F);
            observacao.Name = "observacao";
            observacao.Padding = new PaddingInfo(50, 50, 0, 0, 254F);
            observacao.SizeF = new System.Drawing.SizeF(1999F, 264.795F);
            observacao.StylePriority.UseBorders = false;
            observacao.StylePriority.UsePadding = false;
            // 
            // xrLabel6
            // 
            xrLabel6.Borders = BorderSide.Top | BorderSide.Right | BorderSide.Bottom;
            xrLabel6.Dpi = 254F;
            xrLabel6.Font = new System.Drawing.Font("Times New Roman", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            xrLabel6.LocationFloat = new DevExpress.Utils.PointFloat(3F, 632.4259F);
            xrLabel6.Multiline = true;
            xrLabel6.Name = "xrLabel6";
            xrLabel6.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel6.SizeF = new System.Drawing.SizeF(1132.061F, 58.42004F);
            xrLabel6.StylePriority.UseBorders = false;
            xrLabel6.StylePriority.UseFont = false;
            xrLabel6.StylePriority.UseTextAlignment = false;
            xrLabel6.Text = "Veículo/Reboque\r\n";
            xrLabel6.TextAlignment = TextAlignment.MiddleLeft;
            // 
            // xrLabel7
            // 
            xrLabel7.Borders = BorderSide.Right | BorderSide.Bottom;
            xrLabel7.Dpi = 254F;
            xrLabel7.LocationFloat = new DevExpress.Utils.PointFloat(3F, 690.8458F);
            xrLabel7.Name = "xrLabel7";
            xrLabel7.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel7.SizeF = new System.Drawing.SizeF(489.4791F, 58.42004F);
            xrLabel7.StylePriority.UseBorders = false;
            xrLabel7.StylePriority.UseTextAlignment = false;
            xrLabel7.Text = "Placa";
            xrLabel7.TextAlignment = TextAlignment.MiddleLeft;
            // 
            // xrLabel8
            // 
            xrLabel8.Borders = BorderSide.Right | BorderSide.Bottom;
            xrLabel8.Dpi = 254F;
            xrLabel8.LocationFloat = new DevExpress.Utils.PointFloat(488.4791F, 690.8458F);
            xrLabel8.Name = "xrLabel8";
            xrLabel8.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel8.SizeF = new System.Drawing.SizeF(646.5824F, 58.42004F);
            xrLabel8.StylePriority.UseBorders = false;
            xrLabel8.StylePriority.UseTextAlignment = false;
            xrLabel8.Text = "RNTRC";
            xrLabel8.TextAlignment = TextAlignment.MiddleLeft;
            // 
            // reboqPlaca
            // 
            reboqPlaca.Borders = BorderSide.Right | BorderSide.Bottom;
            reboqPlaca.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Reboques.Veiculo.Placa") });
            reboqPlaca.Dpi = 254F;
            reboqPlaca.LocationFloat = new DevExpress.Utils.PointFloat(3F, 749.2656F);
            reboqPlaca.Name = "reboqPlaca";
            reboqPlaca.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            reboqPlaca.SizeF = new System.Drawing.SizeF(489.4791F, 58.42004F);
            reboqPlaca.StylePriority.UseBorders = false;
            reboqPlaca.StylePriority.UseTextAlignment = false;
            reboqPlaca.TextAlignment = TextAlignment.MiddleLeft;
            // 
            // reboqRntrc
            // 
            reboqRntrc.Borders = BorderSide.Right | BorderSide.Bottom;
            reboqRntrc.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Reboques.ProprietarioVeiculo.Rntrc") });
            reboqRntrc.Dpi = 254F;
            reboqRntrc.LocationFloat = new DevExpress.Utils.PointFloat(488.4784F, 749.2656F);
            reboqRntrc.Name = "reboqRntrc";
            reboqRntrc.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            reboqRntrc.SizeF = new System.Drawing.SizeF(646.5831F, 58.42004F);
            reboqRntrc.StylePriority.UseBorders = false;
            reboqRntrc.StylePriority.UseTextAlignment = false;
            reboqRntrc.TextAlignment = TextAlignment.MiddleLeft;
            // 
            // TopMargin
            // 
            TopMargin.Dpi = 254F;
            TopMargin.Font = new System.Drawing.Font("Times New Roman", 10F);
            TopMargin.HeightF = 50F;
            TopMargin.Name = "TopMargin";
            TopMargin.Padding = new PaddingInfo(0, 0, 0, 0, 254F);
            TopMargin.StylePriority.UseFont = false;
            TopMargin.TextAlignment = TextAlignment.TopLeft;
            // 
            // BottomMargin
            // 
            BottomMargin.Dpi = 254F;
            BottomMargin.HeightF = 142F;
            BottomMargin.Name = "BottomMargin";
            BottomMargin.Padding = new PaddingInfo(0, 0, 0, 0, 254F);
            BottomMargin.TextAlignment = TextAlignment.TopLeft;
            // 
            // ReportHeader
            // 
            ReportHeader.Controls.AddRange(new XRControl[] { xrRichText2 });
            ReportHeader.Dpi = 254F;
            ReportHeader.Font = new System.Drawing.Font("Times New Roman", 8F);
            ReportHeader.HeightF = 58.70533F;
            ReportHeader.Name = "ReportHeader";
            ReportHeader.StylePriority.UseFont = false;
            // 
            // xrRichText2
            // 
            xrRichText2.Borders = BorderSide.Top | BorderSide.Bottom;
            xrRichText2.Dpi = 254F;
            xrRichText2.Font = new System.Drawing.Font("Times New Roman", 8F);
            xrRichText2.LocationFloat = new DevExpress.Utils.PointFloat(2.999998F, 0F);
            xrRichText2.Name = "xrRichText2";
            xrRichText2.SerializableRtfString = resources.GetString("xrRichText2.SerializableRtfString");
            xrRichText2.SizeF = new System.Drawing.SizeF(1996F, 58.70533F);
            xrRichText2.StylePriority.UseBorders = false;
            // 
            // fretePorConta
            // 
            fretePorConta.Expression = resources.GetString("fretePorConta.Expression");
            fretePorConta.FieldType = FieldType.String;
            fretePorConta.Name = "fretePorConta";
            // 
            // endDestinatario
            // 
            endDestinatario.Expression = "[MunicipiosDescarregamento.DocumentosFiscais.IsCte]+','+[MunicipiosDescarregamento.DocumentosFiscais.QuantidadeUnidadesTransporte]";
            endDestinatario.FieldType = FieldType.String;
            endDestinatario.Name = "endDestinatario";
            // 
            // cstCsosn
            // 
            cstCsosn.Expression = "Iif([Empresa.Juridica.Emitente.RegimeTributario.IsRegimeNormal] == True, 'CST', 'CSOSN')";
            cstCsosn.FieldType = FieldType.String;
            cstCsosn.Name = "cstCsosn";
            // 
            // endEntrega
            // 
            endEntrega.Expression = "[Pessoa.EnderecoEntrega.Logradouro] +', '+[Pessoa.EnderecoEntrega.Numero]";
            endEntrega.FieldType = FieldType.String;
            endEntrega.Name = "endEntrega";
            // 
            // municipioEmitenteMaiusculo
            // 
            municipioEmitenteMaiusculo.Expression = "Upper([Empresa.EnderecoPrincipal.Municipio.Nome])";
            municipioEmitenteMaiusculo.Name = "municipioEmitenteMaiusculo";
            // 
            // municipioTransportadoraMaiusculo
            // 
            municipioTransportadoraMaiusculo.Expression = "Upper([Transportadora.EnderecoPrincipal.Municipio.Nome])";
            municipioTransportadoraMaiusculo.Name = "municipioTransportadoraMaiusculo";
            // 
            // endTransportadora
            // 
            endTransportadora.Expression = "[Transportadora.EnderecoPrincipal.Logradouro]+', '+[Transportadora.EnderecoPrincipal.Numero] +' '+[Transportadora.EnderecoPrincipal.Complemento]";
            endTransportadora.Name = "endTransportadora";
            // 
            // Observacoes
            // 
            Observacoes.Expression = "[InformacoesAdicionais]+' '+[InformacoesDocumentosReferenciados]+' '+[InformacoesComplementares]";
            Observacoes.Name = "Observacoes";
            // 
            // endEmitente
            // 
            endEmitente.Expression = "[Empresa.EnderecoPrincipal.Logradouro]+', '+[Empresa.EnderecoPrincipal.Numero] +' '+[Empresa.EnderecoPrincipal.Complemento]";
            endEmitente.Name = "endEmitente";
            // 
            // municipioDestinatarioMaiusculo
            // 
            municipioDestinatarioMaiusculo.Expression = "Upper([Pessoa.EnderecoPrincipal.Municipio.Nome])";
            municipioDestinatarioMaiusculo.Name = "municipioDestinatarioMaiusculo";
            // 
            // endRetirada
            // 
            endRetirada.Expression = "[DadosRetirada.Endereco.Logradouro] +', '+[DadosRetirada.Endereco.Numero]";
            endRetirada.FieldType = FieldType.String;
            endRetirada.Name = "endRetirada";
            // 
            // PageHeader
            // 
            PageHeader.Controls.AddRange(new XRControl[] { xrPanel1 });
            PageHeader.Dpi = 254F;
            PageHeader.Font = new System.Drawing.Font("Times New Roman", 8F);
            PageHeader.HeightF = 317F;
            PageHeader.Name = "PageHeader";
            PageHeader.StylePriority.UseFont = false;
            // 
            // xrPanel1
            // 
            xrPanel1.Borders = BorderSide.Top | BorderSide.Bottom;
            xrPanel1.Controls.AddRange(new XRControl[] {
                logotipoEmitente, xrLabel5, xrLabel2, lblEndereco, xrLabel20, xrLabel19, xrLabel18,
                xrLabel13, xrLabel12, xrLabel11, xrLabel1, xrLabel10, xrLabel4, xrLabel3 });
            xrPanel1.Dpi = 254F;
            xrPanel1.LocationFloat = new DevExpress.Utils.PointFloat(3F, 0F);
            xrPanel1.Name = "xrPanel1";
            xrPanel1.SizeF = new System.Drawing.SizeF(1996.311F, 314.8543F);
            xrPanel1.StylePriority.UseBorders = false;
            // 
            // logotipoEmitente
            // 
            logotipoEmitente.Borders = BorderSide.None;
            logotipoEmitente.Dpi = 254F;
            logotipoEmitente.LocationFloat = new DevExpress.Utils.PointFloat(25.00001F, 25.00001F);
            logotipoEmitente.Name = "logotipoEmitente";
            logotipoEmitente.SizeF = new System.Drawing.SizeF(612.4792F, 264.8543F);
            logotipoEmitente.Sizing = ImageSizeMode.StretchImage;
            logotipoEmitente.StylePriority.UseBorders = false;
            // 
            // xrLabel5
            // 
            xrLabel5.Borders = BorderSide.None;
            xrLabel5.Dpi = 254F;
            xrLabel5.Font = new System.Drawing.Font("Times New Roman", 12F);
            xrLabel5.LocationFloat = new DevExpress.Utils.PointFloat(681.9687F, 248.42F);
            xrLabel5.Name = "xrLabel5";
            xrLabel5.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel5.SizeF = new System.Drawing.SizeF(164.3108F, 55F);
            xrLabel5.StylePriority.UseBorders = false;
            xrLabel5.StylePriority.UseFont = false;
            xrLabel5.Text = "RNTRC:";
            // 
            // xrLabel2
            // 
            xrLabel2.Borders = BorderSide.None;
            xrLabel2.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Rntrc") });
            xrLabel2.Dpi = 254F;
            xrLabel2.Font = new System.Drawing.Font("Times New Roman", 12F);
            xrLabel2.LocationFloat = new DevExpress.Utils.PointFloat(846.2796F, 248.42F);
            xrLabel2.Name = "xrLabel2";
            xrLabel2.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel2.SizeF = new System.Drawing.SizeF(208.1478F, 55.00005F);
            xrLabel2.StylePriority.UseBorders = false;
            xrLabel2.StylePriority.UseFont = false;
            // 
            // lblEndereco
            // 
            lblEndereco.Borders = BorderSide.None;
            lblEndereco.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "endEmitente") });
            lblEndereco.Dpi = 254F;
            lblEndereco.Font = new System.Drawing.Font("Times New Roman", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            lblEndereco.LocationFloat = new DevExpress.Utils.PointFloat(681.9687F, 83.41998F);
            lblEndereco.Name = "lblEndereco";
            lblEndereco.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            lblEndereco.SizeF = new System.Drawing.SizeF(1200.853F, 54.99999F);
            lblEndereco.StylePriority.UseBorders = false;
            lblEndereco.StylePriority.UseFont = false;
            // 
            // xrLabel20
            // 
            xrLabel20.Borders = BorderSide.None;
            xrLabel20.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Empresa.EnderecoPrincipal.Cep") });
            xrLabel20.Dpi = 254F;
            xrLabel20.Font = new System.Drawing.Font("Times New Roman", 12F);
            xrLabel20.LocationFloat = new DevExpress.Utils.PointFloat(1261.406F, 138.42F);
            xrLabel20.Name = "xrLabel20";
            xrLabel20.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel20.SizeF = new System.Drawing.SizeF(248.9574F, 54.99997F);
            xrLabel20.StylePriority.UseBorders = false;
            xrLabel20.StylePriority.UseFont = false;
            // 
            // xrLabel19
            // 
            xrLabel19.Borders = BorderSide.None;
            xrLabel19.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Empresa.MunicipioNome") });
            xrLabel19.Dpi = 254F;
            xrLabel19.Font = new System.Drawing.Font("Times New Roman", 12F);
            xrLabel19.LocationFloat = new DevExpress.Utils.PointFloat(681.9687F, 138.42F);
            xrLabel19.Name = "xrLabel19";
            xrLabel19.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel19.SizeF = new System.Drawing.SizeF(475.02F, 54.99997F);
            xrLabel19.StylePriority.UseBorders = false;
            xrLabel19.StylePriority.UseFont = false;
            // 
            // xrLabel18
            // 
            xrLabel18.Borders = BorderSide.None;
            xrLabel18.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Empresa.UfSigla") });
            xrLabel18.Dpi = 254F;
            xrLabel18.Font = new System.Drawing.Font("Times New Roman", 12F);
            xrLabel18.LocationFloat = new DevExpress.Utils.PointFloat(1604.467F, 138.42F);
            xrLabel18.Name = "xrLabel18";
            xrLabel18.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel18.SizeF = new System.Drawing.SizeF(106.9791F, 55F);
            xrLabel18.StylePriority.UseBorders = false;
            xrLabel18.StylePriority.UseFont = false;
            // 
            // xrLabel13
            // 
            xrLabel13.Borders = BorderSide.None;
            xrLabel13.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Empresa.Ie.Numero") });
            xrLabel13.Dpi = 254F;
            xrLabel13.Font = new System.Drawing.Font("Times New Roman", 12F);
            xrLabel13.LocationFloat = new DevExpress.Utils.PointFloat(1377.822F, 193.42F);
            xrLabel13.Name = "xrLabel13";
            xrLabel13.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel13.SizeF = new System.Drawing.SizeF(241.2896F, 55F);
            xrLabel13.StylePriority.UseBorders = false;
            xrLabel13.StylePriority.UseFont = false;
            // 
            // xrLabel12
            // 
            xrLabel12.Borders = BorderSide.None;
            xrLabel12.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Empresa.CpfCnpjFormatado") });
            xrLabel12.Dpi = 254F;
            xrLabel12.Font = new System.Drawing.Font("Times New Roman", 12F);
            xrLabel12.LocationFloat = new DevExpress.Utils.PointFloat(901.2401F, 193.42F);
            xrLabel12.Name = "xrLabel12";
            xrLabel12.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel12.SizeF = new System.Drawing.SizeF(407.7902F, 54.99997F);
            xrLabel12.StylePriority.UseBorders = false;
            xrLabel12.StylePriority.UseFont = false;
            // 
            // xrLabel11
            // 
            xrLabel11.Borders = BorderSide.None;
            xrLabel11.Dpi = 254F;
            xrLabel11.Font = new System.Drawing.Font("Times New Roman", 12F);
            xrLabel11.LocationFloat = new DevExpress.Utils.PointFloat(1156.989F, 138.42F);
            xrLabel11.Name = "xrLabel11";
            xrLabel11.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel11.SizeF = new System.Drawing.SizeF(104.4166F, 54.99994F);
            xrLabel11.StylePriority.UseBorders = false;
            xrLabel11.StylePriority.UseFont = false;
            xrLabel11.Text = "CEP:";
            // 
            // xrLabel1
            // 
            xrLabel1.Borders = BorderSide.None;
            xrLabel1.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Empresa.Nome") });
            xrLabel1.Dpi = 254F;
            xrLabel1.Font = new System.Drawing.Font("Times New Roman", 16F);
            xrLabel1.LocationFloat = new DevExpress.Utils.PointFloat(681.9687F, 25.00001F);
            xrLabel1.Name = "xrLabel1";
            xrLabel1.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel1.SizeF = new System.Drawing.SizeF(1200.853F, 58.42002F);
            xrLabel1.StylePriority.UseBorders = false;
            xrLabel1.StylePriority.UseFont = false;
            // 
            // xrLabel10
            // 
            xrLabel10.Borders = BorderSide.None;
            xrLabel10.Dpi = 254F;
            xrLabel10.Font = new System.Drawing.Font("Times New Roman", 12F);
            xrLabel10.LocationFloat = new DevExpress.Utils.PointFloat(1510.363F, 138.42F);
            xrLabel10.Name = "xrLabel10";
            xrLabel10.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel10.SizeF = new System.Drawing.SizeF(94.10403F, 55F);
            xrLabel10.StylePriority.UseBorders = false;
            xrLabel10.StylePriority.UseFont = false;
            xrLabel10.Text = "UF:";
            // 
            // xrLabel4
            // 
            xrLabel4.Borders = BorderSide.None;
            xrLabel4.Dpi = 254F;
            xrLabel4.Font = new System.Drawing.Font("Times New Roman", 12F);
            xrLabel4.LocationFloat = new DevExpress.Utils.PointFloat(1309.031F, 193.42F);
            xrLabel4.Name = "xrLabel4";
            xrLabel4.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel4.SizeF = new System.Drawing.SizeF(68.79163F, 54.99998F);
            xrLabel4.StylePriority.UseBorders = false;
            xrLabel4.StylePriority.UseFont = false;
            xrLabel4.Text = "IE:";
            // 
            // xrLabel3
            // 
            xrLabel3.Borders = BorderSide.None;
            xrLabel3.Dpi = 254F;
            xrLabel3.Font = new System.Drawing.Font("Times New Roman", 12F);
            xrLabel3.LocationFloat = new DevExpress.Utils.PointFloat(681.9687F, 193.42F);
            xrLabel3.Name = "xrLabel3";
            xrLabel3.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel3.SizeF = new System.Drawing.SizeF(219.2713F, 54.99998F);
            xrLabel3.StylePriority.UseBorders = false;
            xrLabel3.StylePriority.UseFont = false;
            xrLabel3.Text = "CPF/CNPJ:";
            // 
            // bindingSource
            // 
            bindingSource.DataSource = typeof(ManifestoEletronicoDocumentoFiscalDto);
            // 
            // numAtual
            // 
            numAtual.Expression = "[SequenciasNumeracao.Contador] + 1";
            numAtual.Name = "numAtual";
            // 
            // xrCrossBandLine1
            // 
            xrCrossBandLine1.Dpi = 254F;
            xrCrossBandLine1.EndBand = Detail;
            xrCrossBandLine1.EndPointFloat = new DevExpress.Utils.PointFloat(0F, 1285F);
            xrCrossBandLine1.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            xrCrossBandLine1.Name = "xrCrossBandLine1";
            xrCrossBandLine1.StartBand = ReportHeader;
            xrCrossBandLine1.StartPointFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            xrCrossBandLine1.WidthF = 3.000003F;
            // 
            // xrCrossBandLine2
            // 
            xrCrossBandLine2.Dpi = 254F;
            xrCrossBandLine2.EndBand = Detail;
            xrCrossBandLine2.EndPointFloat = new DevExpress.Utils.PointFloat(1999.311F, 1285F);
            xrCrossBandLine2.LocationFloat = new DevExpress.Utils.PointFloat(1999.311F, 0F);
            xrCrossBandLine2.Name = "xrCrossBandLine2";
            xrCrossBandLine2.StartBand = ReportHeader;
            xrCrossBandLine2.StartPointFloat = new DevExpress.Utils.PointFloat(1999.311F, 0F);
            xrCrossBandLine2.WidthF = 3F;
            // 
            // EspelhoManifestoDocumentoFiscal
            // 
            Bands.AddRange(new Band[] { Detail, TopMargin, BottomMargin, ReportHeader, PageHeader });
            CalculatedFields.AddRange(new CalculatedField[] {
                fretePorConta, endDestinatario, cstCsosn, endEntrega, municipioEmitenteMaiusculo,
                municipioTransportadoraMaiusculo, endTransportadora, Observacoes, endEmitente,
                municipioDestinatarioMaiusculo, endRetirada, numAtual });
            CrossBandControls.AddRange(new XRCrossBandControl[] { xrCrossBandLine2, xrCrossBandLine1 });
            DataSource = bindingSource;
            Dpi = 254F;
            Font = new System.Drawing.Font("Times New Roman", 9F);
            Margins = new System.Drawing.Printing.Margins(50, 45, 50, 142);
            PageHeight = 2970;
            PageWidth = 2100;
            PaperKind = System.Drawing.Printing.PaperKind.A4;
            ReportPrintOptions.DetailCountOnEmptyDataSource = 0;
            ReportUnit = ReportUnit.TenthsOfAMillimeter;
            ScriptsSource = resources.GetString("$this.ScriptsSource");
            Version = "15.2";
            Watermark.Font = new System.Drawing.Font("Times New Roman", 32F, System.Drawing.FontStyle.Bold);
            Watermark.ForeColor = System.Drawing.Color.Black;
            Watermark.Text = "AMBIENTE DE HOMOLOGAÇÃO - SEM VALOR FISCAL";
            Watermark.TextTransparency = 200;
            ((System.ComponentModel.ISupportInitialize)(xrRichText2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(bindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
        }
    }
}
