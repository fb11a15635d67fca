/*
 * Builds and renders a delivery receipt for a single MovimentacaoDto on narrow roll paper. The
 * caller constructs the report with the movement, a left margin and a roll-paper flag, then calls
 * Processar. Processar binds the movement as a one-item data source, shows either the logo or the
 * text issuer panel, and shows either the pets band or the objects band depending on a system-wide
 * flag. It then fills the configured footer message and generates the document. While printing,
 * BeforePrint handlers hide the trade-name, state-registration and delivery-date rows whose values
 * are empty.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Infraestrutura.Reports.DavOs
{
    public class RelatorioComprovanteEntregaOrdemServico79Mm80Mm : XtraReport, IRelatorio
    {
        /// <summary>
        /// When null, Processar returns null without building anything.
        /// </summary>
        private readonly MelriRa.Application.Main.Dto.Movimentacoes.MovimentacaoDto _movimentacaoDto;
        /// <summary>
        /// Left margin in report units (tenths of a millimetre); Processar writes it over the 50
        /// set by the designer.
        /// </summary>
        private readonly int _margemEsquerdaImpressoraNaoFiscal;
        /// <summary>
        /// Replaces the designer's RollPaper = true when Processar runs.
        /// </summary>
        private readonly bool _rollPaper;

        private IContainer components;
        private DetailBand Detail;
        private TopMarginBand TopMargin;
        private BottomMarginBand BottomMargin;
        private BindingSource bindingSource;
        private ReportHeaderBand bandCabecalho;
        private XRRichText xrRichText11;
        private XRLabel consumidor;
        private XRLabel lblTitulo;
        private XRPictureBox logotipoEmitente;
        private XRRichText xrRichText13;
        private XRRichText xrRichText9;
        private XRRichText xrRichText16;
        private XRRichText lblNomeFantasia;
        private XRRichText lblIE;
        private XRRichText xrRichText20;
        private XRRichText xrRichText19;
        private XRRichText xrRichText18;
        private GroupFooterBand GroupFooter1;
        private XRRichText xrRichText12;
        private XRLabel lblMensagemRodapeDavOs;
        private XRPanel painelEmitente;
        private XRLabel xrLabel3;
        private XRRichText xrRichText2;
        private XRRichText xrRichText3;
        private XRRichText xrRichText4;
        private XRRichText xrRichText10;
        private XRRichText xrRichText5;
        private XRRichText xrRichText21;
        private XRRichText xrRichText22;
        private XRRichText xrRichText23;
        private XRRichText lblDataHoraEntrega;
        private DetailReportBand objetos;
        private DetailBand Detail3;
        private XRRichText xrRichText24;
        private XRLabel xrLabel43;
        private XRRichText xrRichText17;
        private XRLabel lblMensagemRodape;
        private DetailReportBand animais;
        private DetailBand Detail1;
        private XRRichText xrRichText1;
        private GroupHeaderBand GroupHeader2;
        private XRLabel xrLabel2;
        private GroupHeaderBand GroupHeader1;
        private XRLabel xrLabel1;

        public int Id { get; set; }

        public string Descricao
        {
            get
            {
                return "Dav-OS não fiscal";
            }
        }

        public IParametros Parametros { get; set; }

        public bool ExibirNoModuloRelatorios
        {
            get
            {
                return false;
            }
        }

        public RelatorioComprovanteEntregaOrdemServico79Mm80Mm(MelriRa.Application.Main.Dto.Movimentacoes.MovimentacaoDto movimentacaoDto,
                                                               int margemEsquerdaImpressoraNaoFiscal, bool rollPaper)
        {
            _movimentacaoDto = movimentacaoDto;
            _margemEsquerdaImpressoraNaoFiscal = margemEsquerdaImpressoraNaoFiscal;
            _rollPaper = rollPaper;
            InitializeComponent();
        }

        public XtraReport Processar()
        {
            // Read before the null check, so it is fetched even when no report is produced.
            var isPet = Models.DadosSistema.IsPet;

            if (_movimentacaoDto == null)
            {
                return null;
            }

            lblMensagemRodape.Text = "Emitido por ZenriZo Tecnologia Ltda®  www.zenrizo.example";

            // A one-item list makes the header and footer bands print once, for this movement
            // only.
            DataSource = new System.Collections.Generic.List<MovimentacaoDto> { _movimentacaoDto };

            ExibirLogotipo();

            // The two bands get opposite values, so exactly one of them prints.
            animais.Visible = isPet;
            objetos.Visible = !isPet;

            PreencherMensagemRodape();

            ShowPrintMarginsWarning = false;
            ShowPrintStatusDialog = false;
            Margins.Left = _margemEsquerdaImpressoraNaoFiscal;
            RollPaper = _rollPaper;

            // Must run last, since the document is laid out from the margins, visibility and texts
            // set above.
            CreateDocument();

            return this;
        }

        private void ExibirLogotipo()
        {
            // Starts hidden, so an empty, missing or undecodable image leaves the text issuer
            // panel visible.
            logotipoEmitente.Visible = false;

            if(HelperObject.IsNull(Models.DadosSistema.EmpresaLogada.Imagem) || Models.DadosSistema.EmpresaLogada.Imagem.Length == 0)
            {
                return;
            }

            // The stored bytes are decompressed first and then turned into an image.
            logotipoEmitente.Image = HelperImage.ToImage(HelperImage.Decompress(Models.DadosSistema.EmpresaLogada.Imagem));

            if (logotipoEmitente.Image == null)
            {
                return;
            }

            logotipoEmitente.Visible = true;
            // The logo (y 2, height 195) overlaps the panel (y 0, height about 228), so only one
            // of them may show.
            painelEmitente.Visible = false;
        }

        private void PreencherMensagemRodape()
        {
            // With an empty setting, the label keeps its designer text, which is none.
            if (!string.IsNullOrEmpty(Models.DadosSistema.ConfiguracaoDto.Saida.MensagemRodapeDavOs.Valor))
            {
                lblMensagemRodapeDavOs.Text = Models.DadosSistema.ConfiguracaoDto.Saida.MensagemRodapeDavOs.Valor;
            }
        }

        private void lblNomeFantasia_BeforePrint(object sender, PrintEventArgs e)
        {
            // Cancel skips this control for the current print; Pessoa and Juridica are
            // dereferenced without a null check.
            e.Cancel = string.IsNullOrEmpty(_movimentacaoDto.Pessoa.Juridica.NomeFantasia);
        }

        private void lblIE_BeforePrint(object sender, PrintEventArgs e)
        {
            e.Cancel = string.IsNullOrEmpty(_movimentacaoDto.Pessoa.Ie.Numero);
        }

        private void lblDataHoraEntrega_BeforePrint(object sender, PrintEventArgs e)
        {
            // DateTime.MinValue is taken to mean that no delivery date was recorded.
            e.Cancel = _movimentacaoDto.DataHoraEntrega == DateTime.MinValue;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Dpi 254 together with ReportUnit TenthsOfAMillimeter makes every size here tenths of a
        /// millimetre. A PageWidth of 800 minus the 50 and 46 margins leaves 704, which is roughly
        /// the 702 width used by most controls. The rich-text contents come from the resource file.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            var resources = new ComponentResourceManager(typeof(RelatorioComprovanteEntregaOrdemServico79Mm80Mm));
            Detail = new DetailBand();
            TopMargin = new TopMarginBand();
            BottomMargin = new BottomMarginBand();
            bindingSource = new BindingSource(components);
            bandCabecalho = new ReportHeaderBand();
            lblDataHoraEntrega = new XRRichText();
            xrRichText23 = new XRRichText();
            xrRichText22 = new XRRichText();
            xrRichText21 = new XRRichText();
            xrRichText17 = new XRRichText();
            xrRichText20 = new XRRichText();
            xrRichText19 = new XRRichText();
            xrRichText18 = new XRRichText();
            lblIE = new XRRichText();
            xrRichText16 = new XRRichText();
            lblNomeFantasia = new XRRichText();
            xrRichText13 = new XRRichText();
            xrRichText9 = new XRRichText();
            painelEmitente = new XRPanel();
            xrLabel3 = new XRLabel();
            xrRichText2 = new XRRichText();
            xrRichText3 = new XRRichText();
            xrRichText4 = new XRRichText();
            xrRichText10 = new XRRichText();
            xrRichText5 = new XRRichText();
            lblTitulo = new XRLabel();
            logotipoEmitente = new XRPictureBox();
            consumidor = new XRLabel();
            xrRichText11 = new XRRichText();
            GroupFooter1 = new GroupFooterBand();
            lblMensagemRodape = new XRLabel();
            xrRichText12 = new XRRichText();
            lblMensagemRodapeDavOs = new XRLabel();
            objetos = new DetailReportBand();
            Detail3 = new DetailBand();
            xrLabel43 = new XRLabel();
            xrRichText24 = new XRRichText();
            GroupHeader2 = new GroupHeaderBand();
            xrLabel2 = new XRLabel();
            animais = new DetailReportBand();
            Detail1 = new DetailBand();
            xrRichText1 = new XRRichText();
            GroupHeader1 = new GroupHeaderBand();
            xrLabel1 = new XRLabel();
            ((ISupportInitialize)bindingSource).BeginInit();
            ((ISupportInitialize)lblDataHoraEntrega).BeginInit();
            ((ISupportInitialize)xrRichText23).BeginInit();
            ((ISupportInitialize)xrRichText22).BeginInit();
            ((ISupportInitialize)xrRichText21).BeginInit();
            ((ISupportInitialize)xrRichText17).BeginInit();
            ((ISupportInitialize)xrRichText20).BeginInit();
            ((ISupportInitialize)xrRichText19).BeginInit();
            ((ISupportInitialize)xrRichText18).BeginInit();
            ((ISupportInitialize)lblIE).BeginInit();
            ((ISupportInitialize)xrRichText16).BeginInit();
            ((ISupportInitialize)lblNomeFantasia).BeginInit();
            ((ISupportInitialize)xrRichText13).BeginInit();
            ((ISupportInitialize)xrRichText9).BeginInit();
            ((ISupportInitialize)xrRichText2).BeginInit();
            ((ISupportInitialize)xrRichText3).BeginInit();
            ((ISupportInitialize)xrRichText4).BeginInit();
            ((ISupportInitialize)xrRichText10).BeginInit();
            ((ISupportInitialize)xrRichText5).BeginInit();
            ((ISupportInitialize)xrRichText11).BeginInit();
            ((ISupportInitialize)xrRichText12).BeginInit();
            ((ISupportInitialize)xrRichText24).BeginInit();
            ((ISupportInitialize)xrRichText1).BeginInit();
            ((ISupportInitialize)this).BeginInit();
            // 
            // Detail
            // 
            Detail.Dpi = 254F;
            Detail.HeightF = 0F;
            Detail.Name = "Detail";
            Detail.Padding = new PaddingInfo(0, 0, 0, 0, 254F);
            Detail.TextAlignment = TextAlignment.TopLeft;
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
            BottomMargin.HeightF = 19.09915F;
            BottomMargin.Name = "BottomMargin";
            BottomMargin.Padding = new PaddingInfo(0, 0, 0, 0, 254F);
            BottomMargin.TextAlignment = TextAlignment.TopLeft;
            // 
            // bindingSource
            // 
            bindingSource.DataSource = typeof(MovimentacaoDto);
            // 
            // bandCabecalho
            // 
            bandCabecalho.Controls.AddRange(new XRControl[]
            {
                lblDataHoraEntrega,
                xrRichText23,
                xrRichText22,
                xrRichText21,
                xrRichText17,
                xrRichText20,
                xrRichText19,
                xrRichText18,
                lblIE,
                xrRichText16,
                lblNomeFantasia,
                xrRichText13,
                xrRichText9,
                painelEmitente,
                lblTitulo,
                logotipoEmitente,
                consumidor,
                xrRichText11
            });
            bandCabecalho.Dpi = 254F;
            bandCabecalho.Font = new System.Drawing.Font("Arial", 8F);
            bandCabecalho.HeightF = 657.2296F;
            bandCabecalho.Name = "bandCabecalho";
            bandCabecalho.StylePriority.UseFont = false;
            // 
            // lblDataHoraEntrega
            // 
            lblDataHoraEntrega.BorderDashStyle = BorderDashStyle.Solid;
            lblDataHoraEntrega.Borders = BorderSide.None;
            lblDataHoraEntrega.Dpi = 254F;
            lblDataHoraEntrega.Font = new System.Drawing.Font("Arial", 8F);
            lblDataHoraEntrega.LocationFloat = new PointFloat(0F, 395.2295F);
            lblDataHoraEntrega.Name = "lblDataHoraEntrega";
            lblDataHoraEntrega.Padding = new PaddingInfo(5, 0, 0, 0, 254F);
            lblDataHoraEntrega.SerializableRtfString = resources.GetString("lblDataHoraEntrega.SerializableRtfString");
            lblDataHoraEntrega.SizeF = new SizeF(702F, 5F);
            lblDataHoraEntrega.StylePriority.UseBorderDashStyle = false;
            lblDataHoraEntrega.StylePriority.UseBorders = false;
            lblDataHoraEntrega.StylePriority.UseFont = false;
            lblDataHoraEntrega.StylePriority.UsePadding = false;
            lblDataHoraEntrega.BeforePrint += new PrintEventHandler(lblDataHoraEntrega_BeforePrint);
            // 
            // xrRichText23
            // 
            xrRichText23.BorderDashStyle = BorderDashStyle.Solid;
            xrRichText23.Borders = BorderSide.None;
            xrRichText23.Dpi = 254F;
            xrRichText23.Font = new System.Drawing.Font("Arial", 8F);
            xrRichText23.LocationFloat = new PointFloat(0F, 363.2295F);
            xrRichText23.Name = "xrRichText23";
            xrRichText23.Padding = new PaddingInfo(5, 0, 0, 0, 254F);
            xrRichText23.SerializableRtfString = resources.GetString("xrRichText23.SerializableRtfString");
            xrRichText23.SizeF = new SizeF(701.9992F, 32F);
            xrRichText23.StylePriority.UseBorderDashStyle = false;
            xrRichText23.StylePriority.UseBorders = false;
            xrRichText23.StylePriority.UseFont = false;
            xrRichText23.StylePriority.UsePadding = false;
            // 
            // xrRichText22
            // 
            xrRichText22.BorderDashStyle = BorderDashStyle.Solid;
            xrRichText22.Borders = BorderSide.None;
            xrRichText22.Dpi = 254F;
            xrRichText22.Font = new System.Drawing.Font("Arial", 8F);
            xrRichText22.LocationFloat = new PointFloat(0F, 331.2295F);
            xrRichText22.Name = "xrRichText22";
            xrRichText22.Padding = new PaddingInfo(5, 0, 0, 0, 254F);
            xrRichText22.SerializableRtfString = resources.GetString("xrRichText22.SerializableRtfString");
            xrRichText22.SizeF = new SizeF(701.9992F, 32F);
            xrRichText22.StylePriority.UseBorderDashStyle = false;
            xrRichText22.StylePriority.UseBorders = false;
            xrRichText22.StylePriority.UseFont = false;
            xrRichText22.StylePriority.UsePadding = false;
            // 
            // xrRichText21
            // 
            xrRichText21.BorderDashStyle = BorderDashStyle.Solid;
            xrRichText21.Borders = BorderSide.None;
            xrRichText21.Dpi = 254F;
            xrRichText21.Font = new System.Drawing.Font("Arial", 8F);
            xrRichText21.LocationFloat = new PointFloat(0F, 432.2294F);
            xrRichText21.Name = "xrRichText21";
            xrRichText21.Padding = new PaddingInfo(5, 0, 0, 0, 254F);
            xrRichText21.SerializableRtfString = resources.GetString("xrRichText21.SerializableRtfString");
            xrRichText21.SizeF = new SizeF(701.9992F, 31.99988F);
            xrRichText21.StylePriority.UseBorderDashStyle = false;
            xrRichText21.StylePriority.UseBorders = false;
            xrRichText21.StylePriority.UseFont = false;
            xrRichText21.StylePriority.UsePadding = false;
            // 
            // xrRichText17
            // 
            xrRichText17.BorderDashStyle = BorderDashStyle.Solid;
            xrRichText17.Borders = BorderSide.None;
            xrRichText17.Dpi = 254F;
            xrRichText17.Font = new System.Drawing.Font("Arial", 8F);
            xrRichText17.LocationFloat = new PointFloat(0F, 400.2295F);
            xrRichText17.Name = "xrRichText17";
            xrRichText17.Padding = new PaddingInfo(5, 0, 0, 0, 254F);
            xrRichText17.SerializableRtfString = resources.GetString("xrRichText17.SerializableRtfString");
            xrRichText17.SizeF = new SizeF(701.9992F, 31.99988F);
            xrRichText17.StylePriority.UseBorderDashStyle = false;
            xrRichText17.StylePriority.UseBorders = false;
            xrRichText17.StylePriority.UseFont = false;
            xrRichText17.StylePriority.UsePadding = false;
            // 
            // xrRichText20
            // 
            xrRichText20.Dpi = 254F;
            xrRichText20.Font = new System.Drawing.Font("Arial", 8F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            xrRichText20.LocationFloat = new PointFloat(0.0001614888F, 625.2295F);
            xrRichText20.Name = "xrRichText20";
            xrRichText20.SerializableRtfString = resources.GetString("xrRichText20.SerializableRtfString");
            xrRichText20.SizeF = new SizeF(702.0001F, 32.00006F);
            xrRichText20.StylePriority.UseFont = false;
            // 
            // xrRichText19
            // 
            xrRichText19.Dpi = 254F;
            xrRichText19.Font = new System.Drawing.Font("Arial", 8F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            xrRichText19.LocationFloat = new PointFloat(0F, 593.2295F);
            xrRichText19.Name = "xrRichText19";
            xrRichText19.SerializableRtfString = resources.GetString("xrRichText19.SerializableRtfString");
            xrRichText19.SizeF = new SizeF(702.0001F, 32.00006F);
            xrRichText19.StylePriority.UseFont = false;
            // 
            // xrRichText18
            // 
            xrRichText18.Dpi = 254F;
            xrRichText18.Font = new System.Drawing.Font("Arial", 8F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            xrRichText18.LocationFloat = new PointFloat(0F, 561.2295F);
            xrRichText18.Name = "xrRichText18";
            xrRichText18.SerializableRtfString = resources.GetString("xrRichText18.SerializableRtfString");
            xrRichText18.SizeF = new SizeF(702.0001F, 32.00006F);
            xrRichText18.StylePriority.UseFont = false;
            // 
            // lblIE
            // 
            lblIE.Dpi = 254F;
            lblIE.Font = new System.Drawing.Font("Arial", 8F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            lblIE.LocationFloat = new PointFloat(450.0011F, 529.2295F);
            lblIE.Name = "lblIE";
            lblIE.SerializableRtfString = resources.GetString("lblIE.SerializableRtfString");
            lblIE.SizeF = new SizeF(251.9981F, 32F);
            lblIE.StylePriority.UseFont = false;
            lblIE.BeforePrint += new PrintEventHandler(lblIE_BeforePrint);
            // 
            // xrRichText16
            // 
            xrRichText16.Dpi = 254F;
            xrRichText16.Font = new System.Drawing.Font("Arial", 8F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            xrRichText16.LocationFloat = new PointFloat(0F, 529.2295F);
            xrRichText16.Name = "xrRichText16";
            xrRichText16.SerializableRtfString = resources.GetString("xrRichText16.SerializableRtfString");
            xrRichText16.SizeF = new SizeF(450.0011F, 32F);
            xrRichText16.StylePriority.UseFont = false;
            // 
            // lblNomeFantasia
            // 
            lblNomeFantasia.Dpi = 254F;
            lblNomeFantasia.Font = new System.Drawing.Font("Arial", 8F, FontStyle.Bold);
            lblNomeFantasia.LocationFloat = new PointFloat(0F, 524.2295F);
            lblNomeFantasia.Name = "lblNomeFantasia";
            lblNomeFantasia.SerializableRtfString = resources.GetString("lblNomeFantasia.SerializableRtfString");
            lblNomeFantasia.SizeF = new SizeF(701.9992F, 5F);
            lblNomeFantasia.StylePriority.UseFont = false;
            lblNomeFantasia.BeforePrint += new PrintEventHandler(lblNomeFantasia_BeforePrint);
            // 
            // xrRichText13
            // 
            xrRichText13.BorderDashStyle = BorderDashStyle.Solid;
            xrRichText13.Borders = BorderSide.None;
            xrRichText13.Dpi = 254F;
            xrRichText13.Font = new System.Drawing.Font("Arial", 8F);
            xrRichText13.LocationFloat = new PointFloat(0F, 299.2295F);
            xrRichText13.Name = "xrRichText13";
            xrRichText13.Padding = new PaddingInfo(5, 0, 0, 0, 254F);
            xrRichText13.SerializableRtfString = resources.GetString("xrRichText13.SerializableRtfString");
            xrRichText13.SizeF = new SizeF(701.9992F, 32F);
            xrRichText13.StylePriority.UseBorderDashStyle = false;
            xrRichText13.StylePriority.UseBorders = false;
            xrRichText13.StylePriority.UseFont = false;
            xrRichText13.StylePriority.UsePadding = false;
            // 
            // xrRichText9
            // 
            xrRichText9.BorderDashStyle = BorderDashStyle.Solid;
            xrRichText9.Borders = BorderSide.None;
            xrRichText9.Dpi = 254F;
            xrRichText9.Font = new System.Drawing.Font("Arial", 8F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            xrRichText9.LocationFloat = new PointFloat(0F, 267.2296F);
            xrRichText9.Name = "xrRichText9";
            xrRichText9.Padding = new PaddingInfo(5, 0, 0, 0, 254F);
            xrRichText9.SerializableRtfString = resources.GetString("xrRichText9.SerializableRtfString");
            xrRichText9.SizeF = new SizeF(701.9992F, 32F);
            xrRichText9.StylePriority.UseBorderDashStyle = false;
            xrRichText9.StylePriority.UseBorders = false;
            xrRichText9.StylePriority.UseFont = false;
            xrRichText9.StylePriority.UsePadding = false;
            // 
            // painelEmitente
            // 
            painelEmitente.Controls.AddRange(new XRControl[]
            {
                xrLabel3,
                xrRichText2,
                xrRichText3,
                xrRichText4,
                xrRichText10,
                xrRichText5
            });
            painelEmitente.Dpi = 254F;
            painelEmitente.LocationFloat = new PointFloat(0.00109005F, 0F);
            painelEmitente.Name = "painelEmitente";
            painelEmitente.SizeF = new SizeF(701.9979F, 227.8542F);
            // 
            // xrLabel3
            // 
            xrLabel3.DataBindings.AddRange(new XRBinding[]
            {
                new XRBinding("Text", null, "Empresa.Juridica.NomeFantasia")
            });
            xrLabel3.Dpi = 254F;
            xrLabel3.Font = new System.Drawing.Font("Arial", 8F, FontStyle.Bold);
            xrLabel3.LocationFloat = new PointFloat(0F, 13F);
            xrLabel3.Name = "xrLabel3";
            xrLabel3.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel3.SizeF = new SizeF(701.9979F, 35.99998F);
            xrLabel3.StylePriority.UseFont = false;
            xrLabel3.StylePriority.UseTextAlignment = false;
            xrLabel3.TextAlignment = TextAlignment.TopCenter;
            // 
            // xrRichText2
            // 
            xrRichText2.Dpi = 254F;
            xrRichText2.Font = new System.Drawing.Font("Arial", 8F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            xrRichText2.LocationFloat = new PointFloat(0F, 65.51118F);
            xrRichText2.Name = "xrRichText2";
            xrRichText2.Padding = new PaddingInfo(5, 0, 0, 0, 254F);
            xrRichText2.SerializableRtfString = resources.GetString("xrRichText2.SerializableRtfString");
            xrRichText2.SizeF = new SizeF(701.9977F, 32F);
            xrRichText2.StylePriority.UseFont = false;
            xrRichText2.StylePriority.UsePadding = false;
            // 
            // xrRichText3
            // 
            xrRichText3.Dpi = 254F;
            xrRichText3.Font = new System.Drawing.Font("Arial", 8F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            xrRichText3.LocationFloat = new PointFloat(0F, 97.51117F);
            xrRichText3.Name = "xrRichText3";
            xrRichText3.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrRichText3.SerializableRtfString = resources.GetString("xrRichText3.SerializableRtfString");
            xrRichText3.SizeF = new SizeF(701.9977F, 32F);
            xrRichText3.StylePriority.UseFont = false;
            xrRichText3.StylePriority.UsePadding = false;
            // 
            // xrRichText4
            // 
            xrRichText4.Dpi = 254F;
            xrRichText4.Font = new System.Drawing.Font("Arial", 8F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            xrRichText4.LocationFloat = new PointFloat(0F, 129.5112F);
            xrRichText4.Name = "xrRichText4";
            xrRichText4.Padding = new PaddingInfo(5, 0, 0, 0, 254F);
            xrRichText4.SerializableRtfString = resources.GetString("xrRichText4.SerializableRtfString");
            xrRichText4.SizeF = new SizeF(215.0625F, 32F);
            xrRichText4.StylePriority.UseFont = false;
            xrRichText4.StylePriority.UsePadding = false;
            // 
            // xrRichText10
            // 
            xrRichText10.Dpi = 254F;
            xrRichText10.Font = new System.Drawing.Font("Arial", 8F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            xrRichText10.LocationFloat = new PointFloat(215.0626F, 129.5112F);
            xrRichText10.Name = "xrRichText10";
            xrRichText10.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrRichText10.SerializableRtfString = resources.GetString("xrRichText10.SerializableRtfString");
            xrRichText10.SizeF = new SizeF(486.9352F, 32F);
            xrRichText10.StylePriority.UseFont = false;
            xrRichText10.StylePriority.UsePadding = false;
            // 
            // xrRichText5
            // 
            xrRichText5.Dpi = 254F;
            xrRichText5.Font = new System.Drawing.Font("Arial", 8F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            xrRichText5.LocationFloat = new PointFloat(0F, 161.5112F);
            xrRichText5.Name = "xrRichText5";
            xrRichText5.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrRichText5.SerializableRtfString = resources.GetString("xrRichText5.SerializableRtfString");
            xrRichText5.SizeF = new SizeF(701.9979F, 68.46458F);
            xrRichText5.StylePriority.UseFont = false;
            xrRichText5.StylePriority.UsePadding = false;
            // 
            // lblTitulo
            // 
            lblTitulo.BackColor = System.Drawing.Color.Gainsboro;
            lblTitulo.BorderDashStyle = BorderDashStyle.Solid;
            lblTitulo.Dpi = 254F;
            lblTitulo.Font = new System.Drawing.Font("Arial", 9F, FontStyle.Bold);
            lblTitulo.LocationFloat = new PointFloat(0.00110106F, 229.0834F);
            lblTitulo.Multiline = true;
            lblTitulo.Name = "lblTitulo";
            lblTitulo.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            lblTitulo.SizeF = new SizeF(701.9979F, 37.8365F);
            lblTitulo.StylePriority.UseBackColor = false;
            lblTitulo.StylePriority.UseBorderDashStyle = false;
            lblTitulo.StylePriority.UseFont = false;
            lblTitulo.StylePriority.UseTextAlignment = false;
            lblTitulo.Text = "COMPROVANTE DE ENTREGA";
            lblTitulo.TextAlignment = TextAlignment.TopCenter;
            // 
            // logotipoEmitente
            // 
            logotipoEmitente.Dpi = 254F;
            logotipoEmitente.LocationFloat = new PointFloat(44.33311F, 2.107709F);
            logotipoEmitente.Name = "logotipoEmitente";
            logotipoEmitente.SizeF = new SizeF(612.6826F, 195F);
            logotipoEmitente.Sizing = ImageSizeMode.StretchImage;
            // 
            // consumidor
            // 
            consumidor.BorderDashStyle = BorderDashStyle.Dash;
            consumidor.Borders = BorderSide.Top;
            consumidor.Dpi = 254F;
            consumidor.Font = new System.Drawing.Font("Arial", 6.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            consumidor.LocationFloat = new PointFloat(0.0001614888F, 464.2293F);
            consumidor.Name = "consumidor";
            consumidor.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            consumidor.SizeF = new SizeF(701.999F, 28F);
            consumidor.StylePriority.UseBorderDashStyle = false;
            consumidor.StylePriority.UseBorders = false;
            consumidor.StylePriority.UseFont = false;
            consumidor.StylePriority.UseTextAlignment = false;
            consumidor.Text = "CONSUMIDOR";
            consumidor.TextAlignment = TextAlignment.TopCenter;
            // 
            // xrRichText11
            // 
            xrRichText11.Dpi = 254F;
            xrRichText11.Font = new System.Drawing.Font("Arial", 8F, FontStyle.Bold);
            xrRichText11.LocationFloat = new PointFloat(0F, 492.2293F);
            xrRichText11.Name = "xrRichText11";
            xrRichText11.SerializableRtfString = resources.GetString("xrRichText11.SerializableRtfString");
            xrRichText11.SizeF = new SizeF(701.9992F, 32.00003F);
            xrRichText11.StylePriority.UseFont = false;
            // 
            // GroupFooter1
            // 
            GroupFooter1.Controls.AddRange(new XRControl[]
            {
                lblMensagemRodape,
                xrRichText12,
                lblMensagemRodapeDavOs
            });
            GroupFooter1.Dpi = 254F;
            GroupFooter1.Font = new System.Drawing.Font("Arial", 6.75F);
            GroupFooter1.HeightF = 165.8095F;
            GroupFooter1.Name = "GroupFooter1";
            GroupFooter1.StylePriority.UseFont = false;
            // 
            // lblMensagemRodape
            // 
            lblMensagemRodape.Borders = BorderSide.None;
            lblMensagemRodape.CanGrow = false;
            lblMensagemRodape.Dpi = 254F;
            lblMensagemRodape.Font = new System.Drawing.Font("Arial", 6.75F);
            lblMensagemRodape.LocationFloat = new PointFloat(0F, 120.3986F);
            lblMensagemRodape.Multiline = true;
            lblMensagemRodape.Name = "lblMensagemRodape";
            lblMensagemRodape.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            lblMensagemRodape.SizeF = new SizeF(701.9989F, 31.4108F);
            lblMensagemRodape.StylePriority.UseBorders = false;
            lblMensagemRodape.StylePriority.UseFont = false;
            lblMensagemRodape.StylePriority.UseTextAlignment = false;
            lblMensagemRodape.TextAlignment = TextAlignment.TopCenter;
            // 
            // xrRichText12
            // 
            xrRichText12.BorderDashStyle = BorderDashStyle.Dash;
            xrRichText12.Borders = BorderSide.Top;
            xrRichText12.Dpi = 254F;
            xrRichText12.Font = new System.Drawing.Font("Arial", 7F);
            xrRichText12.LocationFloat = new PointFloat(0F, 25F);
            xrRichText12.Name = "xrRichText12";
            xrRichText12.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrRichText12.SerializableRtfString = resources.GetString("xrRichText12.SerializableRtfString");
            xrRichText12.SizeF = new SizeF(701.9992F, 32F);
            xrRichText12.StylePriority.UseBorderDashStyle = false;
            xrRichText12.StylePriority.UseBorders = false;
            xrRichText12.StylePriority.UseFont = false;
            xrRichText12.StylePriority.UsePadding = false;
            // 
            // lblMensagemRodapeDavOs
            // 
            lblMensagemRodapeDavOs.BorderDashStyle = BorderDashStyle.Dash;
            lblMensagemRodapeDavOs.Borders = BorderSide.Top;
            lblMensagemRodapeDavOs.Dpi = 254F;
            lblMensagemRodapeDavOs.Font = new System.Drawing.Font("Arial", 7F);
            lblMensagemRodapeDavOs.LocationFloat = new PointFloat(0.00110106F, 57F);
            lblMensagemRodapeDavOs.Name = "lblMensagemRodapeDavOs";
            lblMensagemRodapeDavOs.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            lblMensagemRodapeDavOs.SizeF = new SizeF(702.0003F, 28F);
            lblMensagemRodapeDavOs.StylePriority.UseBorderDashStyle = false;
            lblMensagemRodapeDavOs.StylePriority.UseBorders = false;
            lblMensagemRodapeDavOs.StylePriority.UseFont = false;
            lblMensagemRodapeDavOs.StylePriority.UsePadding = false;
            lblMensagemRodapeDavOs.StylePriority.UseTextAlignment = false;
            lblMensagemRodapeDavOs.TextAlignment = TextAlignment.BottomLeft;
            // 
            // objetos
            // 
            objetos.Bands.AddRange(new Band[]
            {
                Detail3,
                GroupHeader2
            });
            objetos.DataMember = "Objetos";
            objetos.DataSource = bindingSource;
            objetos.Dpi = 254F;
            objetos.Expanded = false;
            objetos.Level = 1;
            objetos.Name = "objetos";
            // 
            // Detail3
            // 
            Detail3.Controls.AddRange(new XRControl[]
            {
                xrLabel43,
                xrRichText24
            });
            Detail3.Dpi = 254F;
            Detail3.HeightF = 58.99988F;
            Detail3.Name = "Detail3";
            // 
            // xrLabel43
            // 
            xrLabel43.AutoWidth = true;
            xrLabel43.DataBindings.AddRange(new XRBinding[]
            {
                new XRBinding("Text", null, "Objetos.DadosCompletosToText")
            });
            xrLabel43.Dpi = 254F;
            xrLabel43.Font = new System.Drawing.Font("Arial", 8F);
            xrLabel43.LocationFloat = new PointFloat(0F, 31.99988F);
            xrLabel43.Multiline = true;
            xrLabel43.Name = "xrLabel43";
            xrLabel43.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel43.SizeF = new SizeF(702F, 27F);
            xrLabel43.StylePriority.UseFont = false;
            xrLabel43.StylePriority.UsePadding = false;
            xrLabel43.StylePriority.UseTextAlignment = false;
            xrLabel43.TextAlignment = TextAlignment.TopLeft;
            // 
            // xrRichText24
            // 
            xrRichText24.BorderDashStyle = BorderDashStyle.Dot;
            xrRichText24.Borders = BorderSide.Top;
            xrRichText24.Dpi = 254F;
            xrRichText24.Font = new System.Drawing.Font("Arial", 8F);
            xrRichText24.LocationFloat = new PointFloat(0F, 0F);
            xrRichText24.Name = "xrRichText24";
            xrRichText24.Padding = new PaddingInfo(5, 0, 0, 0, 254F);
            xrRichText24.SerializableRtfString = resources.GetString("xrRichText24.SerializableRtfString");
            xrRichText24.SizeF = new SizeF(701.9992F, 31.99988F);
            xrRichText24.StylePriority.UseBorderDashStyle = false;
            xrRichText24.StylePriority.UseBorders = false;
            xrRichText24.StylePriority.UseFont = false;
            xrRichText24.StylePriority.UsePadding = false;
            // 
            // GroupHeader2
            // 
            GroupHeader2.Controls.AddRange(new XRControl[]
            {
                xrLabel2
            });
            GroupHeader2.Dpi = 254F;
            GroupHeader2.HeightF = 28F;
            GroupHeader2.Name = "GroupHeader2";
            // 
            // xrLabel2
            // 
            xrLabel2.BorderDashStyle = BorderDashStyle.Dash;
            xrLabel2.Borders = BorderSide.Top;
            xrLabel2.Dpi = 254F;
            xrLabel2.Font = new System.Drawing.Font("Arial", 6.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            xrLabel2.LocationFloat = new PointFloat(0F, 0F);
            xrLabel2.Name = "xrLabel2";
            xrLabel2.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel2.SizeF = new SizeF(701.999F, 28F);
            xrLabel2.StylePriority.UseBorderDashStyle = false;
            xrLabel2.StylePriority.UseBorders = false;
            xrLabel2.StylePriority.UseFont = false;
            xrLabel2.StylePriority.UseTextAlignment = false;
            xrLabel2.Text = "OBJETOS";
            xrLabel2.TextAlignment = TextAlignment.TopCenter;
            // 
            // animais
            // 
            animais.Bands.AddRange(new Band[]
            {
                Detail1,
                GroupHeader1
            });
            animais.DataMember = "Animais";
            animais.DataSource = bindingSource;
            animais.Dpi = 254F;
            animais.Level = 0;
            animais.Name = "animais";
            // 
            // Detail1
            // 
            Detail1.Controls.AddRange(new XRControl[]
            {
                xrRichText1
            });
            Detail1.Dpi = 254F;
            Detail1.HeightF = 39.93738F;
            Detail1.Name = "Detail1";
            // 
            // xrRichText1
            // 
            xrRichText1.BorderDashStyle = BorderDashStyle.Dot;
            xrRichText1.Borders = BorderSide.Top;
            xrRichText1.Dpi = 254F;
            xrRichText1.Font = new System.Drawing.Font("Arial", 8F);
            xrRichText1.LocationFloat = new PointFloat(0F, 0F);
            xrRichText1.Name = "xrRichText1";
            xrRichText1.Padding = new PaddingInfo(5, 16, 0, 0, 254F);
            xrRichText1.SerializableRtfString = resources.GetString("xrRichText1.SerializableRtfString");
            xrRichText1.SizeF = new SizeF(701.9989F, 39.93738F);
            xrRichText1.StylePriority.UseBorderDashStyle = false;
            xrRichText1.StylePriority.UseBorders = false;
            xrRichText1.StylePriority.UseFont = false;
            xrRichText1.StylePriority.UsePadding = false;
            // 
            // GroupHeader1
            // 
            GroupHeader1.Controls.AddRange(new XRControl[]
            {
                xrLabel1
            });
            GroupHeader1.Dpi = 254F;
            GroupHeader1.HeightF = 28F;
            GroupHeader1.Name = "GroupHeader1";
            // 
            // xrLabel1
            // 
            xrLabel1.BorderDashStyle = BorderDashStyle.Dash;
            xrLabel1.Borders = BorderSide.Top;
            xrLabel1.Dpi = 254F;
            xrLabel1.Font = new System.Drawing.Font("Arial", 6.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            xrLabel1.LocationFloat = new PointFloat(0F, 0F);
            xrLabel1.Name = "xrLabel1";
            xrLabel1.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel1.SizeF = new SizeF(701.999F, 28F);
            xrLabel1.StylePriority.UseBorderDashStyle = false;
            xrLabel1.StylePriority.UseBorders = false;
            xrLabel1.StylePriority.UseFont = false;
            xrLabel1.StylePriority.UseTextAlignment = false;
            xrLabel1.Text = "PETS";
            xrLabel1.TextAlignment = TextAlignment.TopCenter;
            // 
            // RelatorioComprovanteEntregaOrdemServico79Mm80Mm
            // 
            Bands.AddRange(new Band[]
            {
                Detail,
                TopMargin,
                BottomMargin,
                bandCabecalho,
                GroupFooter1,
                objetos,
                animais
            });
            DataSource = bindingSource;
            Dpi = 254F;
            Margins = new System.Drawing.Printing.Margins(50, 46, 0, 19);
            Padding = new PaddingInfo(5, 0, 0, 0, 254F);
            PageHeight = 2969;
            PageWidth = 800;
            PaperKind = System.Drawing.Printing.PaperKind.Custom;
            ReportUnit = DevExpress.XtraReports.UI.ReportUnit.TenthsOfAMillimeter;
            RollPaper = true;
            Version = "15.2";
            ((ISupportInitialize)bindingSource).EndInit();
            ((ISupportInitialize)lblDataHoraEntrega).EndInit();
            ((ISupportInitialize)xrRichText23).EndInit();
            ((ISupportInitialize)xrRichText22).EndInit();
            ((ISupportInitialize)xrRichText21).EndInit();
            ((ISupportInitialize)xrRichText17).EndInit();
            ((ISupportInitialize)xrRichText20).EndInit();
            ((ISupportInitialize)xrRichText19).EndInit();
            ((ISupportInitialize)xrRichText18).EndInit();
            ((ISupportInitialize)lblIE).EndInit();
            ((ISupportInitialize)xrRichText16).EndInit();
            ((ISupportInitialize)lblNomeFantasia).EndInit();
            ((ISupportInitialize)xrRichText13).EndInit();
            ((ISupportInitialize)xrRichText9).EndInit();
            ((ISupportInitialize)xrRichText2).EndInit();
            ((ISupportInitialize)xrRichText3).EndInit();
            ((ISupportInitialize)xrRichText4).EndInit();
            ((ISupportInitialize)xrRichText10).EndInit();
            ((ISupportInitialize)xrRichText5).EndInit();
            ((ISupportInitialize)xrRichText11).EndInit();
            ((ISupportInitialize)xrRichText12).EndInit();
            ((ISupportInitialize)xrRichText24).EndInit();
            ((ISupportInitialize)xrRichText1).EndInit();
            ((ISupportInitialize)this).EndInit();
        }
    }
}
