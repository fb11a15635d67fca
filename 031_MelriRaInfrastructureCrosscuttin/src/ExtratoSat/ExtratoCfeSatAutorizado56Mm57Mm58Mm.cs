/*
 * Builds a printable extract of an authorized CF-e SAT as a DevExpress report sized for roll paper
 * 570 tenths of a millimetre wide. Creation is two-step: Criar returns a bare instance, the Com*
 * methods store settings on it, and Build passes those settings to the private constructor to make
 * a second, fully configured instance. That constructor fills the labels, the barcode and the QR
 * code that can't be bound, and switches the logo layout. InitializeComponent binds the bands to a
 * single CFeDto. Products, payments and fiscal observations each print in their own band.
 * Processar renders the built instance.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraPrinting;
using DevExpress.XtraPrinting.BarCode;
using DevExpress.XtraReports.UI;
using MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Classes.CupomFiscalEletronico;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Image = System.Drawing.Image;

namespace MelriRa.Infrastructure.Crosscutting.Report.ExtratoSat
{
    public sealed class ExtratoCfeSatAutorizado56Mm57Mm58Mm : DevExpress.XtraReports.UI.XtraReport, IRelatorio
    {
        /// <summary>
        /// Compressed logo bytes. ExibirLogotipo decompresses them, so set this before that call,
        /// as both the constructor and the builder chain do.
        /// </summary>
        public byte[] EmpresaLogadaImagemComprimida;
        /// <summary>
        /// Used only by Criar, so the builder instance keeps the designer defaults and never
        /// processes any CFe data.
        /// </summary>
        private ExtratoCfeSatAutorizado56Mm57Mm58Mm()
        {
            InitializeComponent();
        }

        private ExtratoCfeSatAutorizado56Mm57Mm58Mm(CFeDto cFeDto, int? margemEsquerda, bool empresaSimplesNacional, bool rollPaper, byte[] empresaLogadaImagemComprimida, int codigoIbgeUf)
        {
            InitializeComponent();

            // The extracted key feeds both the spaced label and the plain barcode below, so both
            // always show the same digits.
            var chaveDfe = HelperString.ExtrairChaveDfe(cFeDto.ChaveAcesso);

            // Each run of four characters gets a trailing space, for example "12345678" becomes
            // "1234 5678 ". A tail shorter than four characters is left as is, so "123456" becomes
            // "1234 56".
            lblChaveAcesso.Text = Regex.Replace(chaveDfe, ".{4}", "$0 ");
            // The barcode takes the unspaced key, because the spaces in the label would change the
            // encoded value.
            bcChaveAcesso.Text = chaveDfe;
            // Replaces the placeholder text that the designer loads from resources.
            qrCode.Text = cFeDto.RetornarInformacaoQrCode();
            // The fiscal-observation band prints only when the DTO has at least one observation.
            detailObsFisco.Visible = cFeDto.ObservacoesFisco.Any();
            obsSimplesNacional.Visible = empresaSimplesNacional;
            // Only text containing "SENHA:" is searched, and the label takes the segment after the
            // first '*'. "OBS *SENHA: 42* FIM" splits into ["OBS ", "SENHA: 42", " FIM"] and shows
            // "SENHA: 42". Text without a '*' leaves the label empty.
            if (cFeDto.InformacaoAdicional.Texto.Contains("SENHA:"))
            {
                var labelSenha = cFeDto.InformacaoAdicional.Texto.Split('*');
                if (labelSenha.Length > 1)
                {
                    lblSenha.Text = labelSenha[1].Trim();
                    lblSenha.Text = labelSenha[1];
                }
            }

            // Only the UF code 35 selects the first app name; every other code gets the second.
            var nomeAplicativoNfce = codigoIbgeUf == 35 ? "De olho na nota" : "Sua nota tem valor";

            // Overrides the fixed designer text, so the app name follows the UF.
            txtAplicativo.Text = $"Consulte o QR Code pelo aplicativo {nomeAplicativoNfce}, disponível na AppStore(Apple) e PlayStore(Android)";
            // Wrapped in a one-item list so the report renders exactly one record; the bands reach
            // Produtos, Pagamentos and ObservacoesFisco through it.
            DataSource = new List<CFeDto>
            {
                cFeDto
            };

            // These three settings turn off the margin warning, the print status dialog and the
            // parameter prompt.
            ShowPrintMarginsWarning = false;
            ShowPrintStatusDialog = false;
            RequestParameters = false;
            // The report unit is tenths of a millimetre, so a null margin gives 30 (3 mm),
            // replacing the designer's 7.
            Margins.Left = margemEsquerda ?? 30;
            RollPaper = rollPaper;
            EmpresaLogadaImagemComprimida = empresaLogadaImagemComprimida;

            // This must follow the assignment above, because ExibirLogotipo reads
            // EmpresaLogadaImagemComprimida.
            ExibirLogotipo();

            lblMensagemRodape.Text = "Emitido por Fornecedor Exemplo Ltda®  www.fornecedor.example";
        }

        /// <summary>
        /// Starts hidden, then shows the logo only when the bytes are non-empty and decompress to a
        /// non-null image. Every other path ends in EsconderLogotipo, so the header never keeps a
        /// blank logo area.
        /// </summary>
        void ExibirLogotipo()
        {
            logotipoEmitente.Visible = false;// por segurança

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

        /// <summary>
        /// The logo takes the top 198 units (placed at y 13, about 171.5 tall). The emitter panel
        /// moves below it, and the header grows to 396, which is 198 plus the panel's 198.
        /// </summary>
        private void MostrarLogotipo()
        {
            logotipoEmitente.Visible = true;
            PainelEmitente.Location = new Point(0, 198);
            ReportHeader1.Height = 396;
        }

        /// <summary>
        /// The panel moves to the top and the header shrinks to the panel's own height of 198,
        /// which removes the logo gap.
        /// </summary>
        private void EsconderLogotipo()
        {
            logotipoEmitente.Visible = false;
            PainelEmitente.Location = new Point(0, 0);
            ReportHeader1.Height = 198;
        }

        /// <summary>
        /// Entry point of the builder chain; the returned object only collects settings.
        /// </summary>
        public static ExtratoCfeSatAutorizado56Mm57Mm58Mm Criar()
        {
            var retorno = new ExtratoCfeSatAutorizado56Mm57Mm58Mm();
            return retorno;
        }

        /// <summary>
        /// The DTO is stored in DataSource until Build reads it back with "as CFeDto". Without this
        /// call Build passes null, and the constructor dereferences it at once.
        /// </summary>
        public ExtratoCfeSatAutorizado56Mm57Mm58Mm ComCFe(CFeDto cFeDto)
        {
            DataSource = cFeDto;
            return this;
        }

        /// <summary>
        /// These Com* setters only store values. Nothing takes effect until Build copies them into
        /// the new instance.
        /// </summary>
        public ExtratoCfeSatAutorizado56Mm57Mm58Mm ComMargemEsquerda(int? margemEsquerda)
        {
            MargemEsquerda = margemEsquerda;
            return this;
        }

        public ExtratoCfeSatAutorizado56Mm57Mm58Mm ComRollPaper(bool rollPaper)
        {
            RollPaper = rollPaper;
            return this;
        }

        public ExtratoCfeSatAutorizado56Mm57Mm58Mm ComEmpresaSimplesNacional(bool empresaSimplesNacional)
        {
            EmpresaSimplesNacional = empresaSimplesNacional;
            return this;
        }

        public ExtratoCfeSatAutorizado56Mm57Mm58Mm ComEmpresaLogadaImagemComprimida(byte[] empresaLogadaImagemComprimida)
        {
            EmpresaLogadaImagemComprimida = empresaLogadaImagemComprimida;
            return this;
        }

        public ExtratoCfeSatAutorizado56Mm57Mm58Mm ComCodigoIbgeUf(int codigoIbgeUf)
        {
            CodigoIbgeUf = codigoIbgeUf;
            return this;
        }

        /// <summary>
        /// Returns a new report; the builder instance stays unconfigured, so callers must keep and
        /// process the returned object.
        /// </summary>
        public ExtratoCfeSatAutorizado56Mm57Mm58Mm Build()
        {
            return new ExtratoCfeSatAutorizado56Mm57Mm58Mm(DataSource as CFeDto, MargemEsquerda, EmpresaSimplesNacional, RollPaper, EmpresaLogadaImagemComprimida, CodigoIbgeUf);
        }

        /// <summary>
        /// CreateDocument generates the pages from the current DataSource and settings; call it on
        /// the object that Build returned.
        /// </summary>
        public XtraReport Processar()
        {
            CreateDocument();
            return this;
        }

        public int Id { get; set; }
        public string Descricao => "Extrato CFe SAT";
        public IParametros Parametros { get; set; }
        public bool ExibirNoModuloRelatorios => false;
        public bool EmpresaSimplesNacional { get; set; }
        public int? MargemEsquerda { get; set; }
        public int CodigoIbgeUf { get; set; }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private IContainer components;
        private DetailBand Detail;
        private TopMarginBand TopMargin;
        private BottomMarginBand BottomMargin;
        private BindingSource bindingSource1;
        private DetailReportBand DetailReport;
        private DetailBand Detail1;
        private CalculatedField enderecoEmitente;
        private CalculatedField satNumero;
        private CalculatedField extratoNumero;
        private XRLabel xrLabel18;
        private XRLabel xrLabel17;
        private XRLabel xrLabel24;
        private XRLabel xrLabel21;
        private XRLabel xrLabel20;
        private XRLabel xrLabel31;
        private XRLabel xrLabel22;
        private ReportHeaderBand ReportHeader1;
        private GroupHeaderBand GroupHeader1;
        private DetailReportBand DetailReport1;
        private DetailBand Detail2;
        private XRLabel xrLabel42;
        private XRLabel xrLabel41;
        private GroupHeaderBand GroupHeader2;
        private GroupFooterBand GroupFooter2;
        private ReportFooterBand ReportFooter1;
        private XRLabel lblChaveAcesso;
        private CalculatedField meioPagamento;
        private CalculatedField enderecoEntrega;
        private DetailReportBand DetailReport3;
        private XRLabel xrLabel43;
        private DetailReportBand DetailReport4;
        private DetailBand obsSimplesNacional;
        private XRLabel xrLabel44;
        private DetailBand detailObsFisco;
        /// <summary>
        /// Filled from CFeDto.RetornarInformacaoQrCode in the constructor. The generator is fixed
        /// to byte mode, level M and version 14.
        /// </summary>
        private XRBarCode qrCode;
        private XRBarCode bcChaveAcesso;
        private CalculatedField cnpjEmitente;
        private FormattingRule descontoItemMaiorQueZero;
        private FormattingRule descontoItemMenorIgualZero;
        private CalculatedField totalLiquido;
        private CalculatedField vDesc;
        private SubBand SubBand2;
        private FormattingRule acrescimoItemMaiorQueZero;
        private FormattingRule acrescimoItemMenorIgualZero;
        private FormattingRule descontoSubtotalMaiorQueZero;
        private FormattingRule descontoSubtotalMenorIgualZero;
        private FormattingRule acrescimoSubtotalMaiorQueZero;
        private FormattingRule acrescimoSubtotalMenorIgualZero;
        private XRLabel xrLabel36;
        private XRLabel xrLabel49;
        private SubBand SubBand3;
        private XRLabel xrLabel38;
        private XRLabel xrLabel39;
        private SubBand SubBand4;
        private XRLabel xrLabel63;
        private XRLabel xrLabel64;
        private SubBand SubBand5;
        private XRLabel xrLabel40;
        private XRLabel xrLabel37;
        private XRLabel xrLabel45;
        private XRLabel xrLabel33;
        private SubBand SubBand6;
        private XRLabel xrLabel51;
        private XRLabel xrLabel52;
        private SubBand SubBand7;
        private XRLabel xrLabel53;
        private FormattingRule trocoMaiorQueZero;
        private FormattingRule trocoMenorIgualZero;
        private XRLabel xrLabel50;
        private SubBand SubBand8;
        private FormattingRule descricaoMaiorQueVinteDois;
        private FormattingRule descricaoMenorIgualVinteDois;
        private XRLabel xrLabel19;
        private XRLabel xrLabel65;
        private XRLabel xrLabel67;
        private XRLabel xrLabel68;
        private XRLabel xrLabel69;
        private XRLabel xrLabel70;
        private XRLabel xrLabel71;
        private XRLabel xrLabel7;
        private XRLabel xrLabel58;
        private XRLabel xrLabel12;
        private XRLabel xrLabel4;
        private SubBand SubBand9;
        private XRLabel xrLabel59;
        private XRLabel xrLabel60;
        private XRLabel xrLabel61;
        private XRLabel xrLabel62;
        private CalculatedField codigoDescricao;
        private CalculatedField codigoDescricao22;
        private CalculatedField codigoDescricao48;
        private CalculatedField codigoDescricaoResto;
        private CalculatedField dataHoraEmissao;
        private SubBand SubBand10;
        private XRLabel xrLabel35;
        private XRLabel xrLabel46;
        private XRLabel xrLabel47;
        private XRLabel xrLabel48;
        private XRLabel xrLabel34;
        private FormattingRule entregaNaoInformado;
        private XRLabel lblInfCpl;
        private SubBand SubBand11;
        private XRLabel xrLabel27;
        private XRLabel xrLabel11;
        private FormattingRule contemObsFiscoDet;
        private FormattingRule naoContemObsFiscoDet;
        private XRPanel PainelEmitente;
        private XRRichText xrRichText3;
        private XRLabel xrLabel5;
        private XRLabel lblFantasia;
        private XRLabel lblRazaoSocial;
        private XRLabel lblEndereco;
        private XRRichText xrRichText4;
        private XRPictureBox logotipoEmitente;
        private XRLine xrLine4;
        private XRLabel xrLabel1;
        private XRLine xrLine6;
        private XRLabel xrLabel15;
        private XRLabel xrLabel3;
        private XRLabel xrLabel14;
        private XRRichText xrRichText2;
        private XRLabel xrLabel55;
        private XRLabel xrLabel10;
        private XRLabel txtAplicativo;
        private XRLabel xrLabel6;
        private CalculatedField ValorAproximadoImpostos;
        private XRLabel lblMensagemRodape;
        private XRLabel lblSenha;

        /// <summary>
        /// Everything is laid out at 254 DPI in tenths of a millimetre. Paired formatting rules
        /// show the item discount, item surcharge and subtotal rows, and the change row, only for
        /// values above zero. totalLiquido is ValorTotal - ValorDesconto + ValorAcrescimo, so 10.00
        /// - 1.00 + 0.50 = 9.50. codigoDescricao prefers CodigoBarras over Codigo. The delivery
        /// sub-band hides when NomeCliente equals 'NAO INFORMADO'.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(ExtratoCfeSatAutorizado56Mm57Mm58Mm));
            XRSummary xrSummary1 = new XRSummary();
            XRSummary xrSummary2 = new XRSummary();
            Code128Generator code128Generator1 = new Code128Generator();
            QRCodeGenerator qrCodeGenerator1 = new QRCodeGenerator();
            Detail = new DetailBand();
            TopMargin = new TopMarginBand();
            BottomMargin = new BottomMarginBand();
            DetailReport = new DetailReportBand();
            Detail1 = new DetailBand();
            SubBand2 = new SubBand();
            xrLabel1 = new XRLabel();
            xrLabel19 = new XRLabel();
            xrLabel65 = new XRLabel();
            xrLabel67 = new XRLabel();
            xrLabel68 = new XRLabel();
            xrLabel69 = new XRLabel();
            xrLabel70 = new XRLabel();
            xrLabel71 = new XRLabel();
            descricaoMaiorQueVinteDois = new FormattingRule();
            SubBand8 = new SubBand();
            xrLabel7 = new XRLabel();
            xrLabel58 = new XRLabel();
            xrLabel12 = new XRLabel();
            xrLabel4 = new XRLabel();
            descontoItemMaiorQueZero = new FormattingRule();
            descontoItemMenorIgualZero = new FormattingRule();
            SubBand9 = new SubBand();
            xrLabel59 = new XRLabel();
            xrLabel60 = new XRLabel();
            xrLabel61 = new XRLabel();
            xrLabel62 = new XRLabel();
            acrescimoItemMaiorQueZero = new FormattingRule();
            acrescimoItemMenorIgualZero = new FormattingRule();
            SubBand11 = new SubBand();
            xrLabel27 = new XRLabel();
            xrLabel11 = new XRLabel();
            contemObsFiscoDet = new FormattingRule();
            naoContemObsFiscoDet = new FormattingRule();
            GroupHeader1 = new GroupHeaderBand();
            xrLabel50 = new XRLabel();
            xrLine4 = new XRLine();
            xrLabel17 = new XRLabel();
            xrLabel18 = new XRLabel();
            xrLabel20 = new XRLabel();
            xrLabel21 = new XRLabel();
            xrLabel24 = new XRLabel();
            xrLabel22 = new XRLabel();
            xrLabel31 = new XRLabel();
            bindingSource1 = new BindingSource(components);
            descricaoMenorIgualVinteDois = new FormattingRule();
            enderecoEmitente = new CalculatedField();
            satNumero = new CalculatedField();
            extratoNumero = new CalculatedField();
            ReportHeader1 = new ReportHeaderBand();
            logotipoEmitente = new XRPictureBox();
            PainelEmitente = new XRPanel();
            xrRichText3 = new XRRichText();
            xrLabel5 = new XRLabel();
            lblFantasia = new XRLabel();
            lblRazaoSocial = new XRLabel();
            lblEndereco = new XRLabel();
            xrRichText4 = new XRRichText();
            DetailReport1 = new DetailReportBand();
            Detail2 = new DetailBand();
            xrLabel42 = new XRLabel();
            xrLabel41 = new XRLabel();
            GroupHeader2 = new GroupHeaderBand();
            xrLabel36 = new XRLabel();
            xrLabel49 = new XRLabel();
            SubBand3 = new SubBand();
            xrLabel38 = new XRLabel();
            xrLabel39 = new XRLabel();
            descontoSubtotalMaiorQueZero = new FormattingRule();
            descontoSubtotalMenorIgualZero = new FormattingRule();
            SubBand4 = new SubBand();
            xrLabel63 = new XRLabel();
            xrLabel64 = new XRLabel();
            acrescimoSubtotalMaiorQueZero = new FormattingRule();
            acrescimoSubtotalMenorIgualZero = new FormattingRule();
            SubBand5 = new SubBand();
            xrLabel40 = new XRLabel();
            xrLabel37 = new XRLabel();
            xrLabel45 = new XRLabel();
            xrLabel33 = new XRLabel();
            SubBand6 = new SubBand();
            xrLabel51 = new XRLabel();
            xrLabel52 = new XRLabel();
            trocoMaiorQueZero = new FormattingRule();
            trocoMenorIgualZero = new FormattingRule();
            SubBand7 = new SubBand();
            xrLabel53 = new XRLabel();
            GroupFooter2 = new GroupFooterBand();
            lblInfCpl = new XRLabel();
            SubBand10 = new SubBand();
            xrLabel35 = new XRLabel();
            xrLine6 = new XRLine();
            xrLabel46 = new XRLabel();
            xrLabel47 = new XRLabel();
            xrLabel48 = new XRLabel();
            xrLabel34 = new XRLabel();
            entregaNaoInformado = new FormattingRule();
            ReportFooter1 = new ReportFooterBand();
            lblSenha = new XRLabel();
            lblMensagemRodape = new XRLabel();
            txtAplicativo = new XRLabel();
            xrLabel6 = new XRLabel();
            xrLabel55 = new XRLabel();
            xrLabel10 = new XRLabel();
            xrRichText2 = new XRRichText();
            xrLabel15 = new XRLabel();
            xrLabel3 = new XRLabel();
            xrLabel14 = new XRLabel();
            bcChaveAcesso = new XRBarCode();
            qrCode = new XRBarCode();
            lblChaveAcesso = new XRLabel();
            meioPagamento = new CalculatedField();
            enderecoEntrega = new CalculatedField();
            DetailReport3 = new DetailReportBand();
            detailObsFisco = new DetailBand();
            xrLabel43 = new XRLabel();
            DetailReport4 = new DetailReportBand();
            obsSimplesNacional = new DetailBand();
            xrLabel44 = new XRLabel();
            cnpjEmitente = new CalculatedField();
            totalLiquido = new CalculatedField();
            vDesc = new CalculatedField();
            codigoDescricao = new CalculatedField();
            codigoDescricao22 = new CalculatedField();
            codigoDescricao48 = new CalculatedField();
            codigoDescricaoResto = new CalculatedField();
            dataHoraEmissao = new CalculatedField();
            ValorAproximadoImpostos = new CalculatedField();
            ((ISupportInitialize)bindingSource1).BeginInit();
            ((ISupportInitialize)xrRichText3).BeginInit();
            ((ISupportInitialize)xrRichText4).BeginInit();
            ((ISupportInitialize)xrRichText2).BeginInit();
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
            BottomMargin.HeightF = 0F;
            BottomMargin.Name = "BottomMargin";
            BottomMargin.Padding = new PaddingInfo(0, 0, 0, 0, 254F);
            BottomMargin.TextAlignment = TextAlignment.TopLeft;
            // 
            // DetailReport
            // 
            DetailReport.Bands.AddRange(new Band[] { Detail1, GroupHeader1 });
            DetailReport.DataMember = "Produtos";
            DetailReport.DataSource = bindingSource1;
            DetailReport.Dpi = 254F;
            DetailReport.Level = 0;
            DetailReport.Name = "DetailReport";
            // 
            // Detail1
            // 
            Detail1.Dpi = 254F;
            Detail1.Font = new Font("Times New Roman", 7F);
            Detail1.HeightF = 0F;
            Detail1.Name = "Detail1";
            Detail1.StylePriority.UseFont = false;
            Detail1.SubBands.AddRange(new SubBand[] { SubBand2, SubBand8, SubBand9, SubBand11 });
            // 
            // SubBand2
            // 
            SubBand2.Controls.AddRange(new XRControl[] { xrLabel1, xrLabel19, xrLabel65, xrLabel67, xrLabel68, xrLabel69, xrLabel70, xrLabel71 });
            SubBand2.Dpi = 254F;
            SubBand2.FormattingRules.Add(descricaoMaiorQueVinteDois);
            SubBand2.HeightF = 61F;
            SubBand2.Name = "SubBand2";
            // 
            // xrLabel1
            // 
            xrLabel1.CanShrink = true;
            xrLabel1.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Produtos.Observacao") });
            xrLabel1.Dpi = 254F;
            xrLabel1.Font = new Font("Arial", 6.25F);
            xrLabel1.LocationFloat = new PointFloat(0F, 56F);
            xrLabel1.Name = "xrLabel1";
            xrLabel1.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel1.SizeF = new SizeF(499.995F, 5F);
            xrLabel1.StylePriority.UseFont = false;
            // 
            // xrLabel19
            // 
            xrLabel19.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Produtos.NumeroItem", "{0:000}") });
            xrLabel19.Dpi = 254F;
            xrLabel19.Font = new Font("Arial", 6.25F);
            xrLabel19.LocationFloat = new PointFloat(0.0002826054F, 0F);
            xrLabel19.Name = "xrLabel19";
            xrLabel19.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel19.SizeF = new SizeF(80.47F, 28F);
            xrLabel19.StylePriority.UseFont = false;
            xrLabel19.StylePriority.UseTextAlignment = false;
            xrLabel19.TextAlignment = TextAlignment.MiddleLeft;
            // 
            // xrLabel65
            // 
            xrLabel65.CanGrow = false;
            xrLabel65.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Produtos.codigoDescricao48") });
            xrLabel65.Dpi = 254F;
            xrLabel65.Font = new Font("Arial", 6.25F);
            xrLabel65.LocationFloat = new PointFloat(80.46976F, 0F);
            xrLabel65.Name = "xrLabel65";
            xrLabel65.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel65.SizeF = new SizeF(419.53F, 28F);
            xrLabel65.StylePriority.UseFont = false;
            xrLabel65.StylePriority.UseTextAlignment = false;
            xrLabel65.TextAlignment = TextAlignment.MiddleLeft;
            // 
            // xrLabel67
            // 
            xrLabel67.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Produtos.Quantidade", "{0:0.000}") });
            xrLabel67.Dpi = 254F;
            xrLabel67.Font = new Font("Arial", 6.25F);
            xrLabel67.LocationFloat = new PointFloat(0F, 28F);
            xrLabel67.Name = "xrLabel67";
            xrLabel67.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel67.SizeF = new SizeF(68.72028F, 28F);
            xrLabel67.StylePriority.UseFont = false;
            xrLabel67.StylePriority.UseTextAlignment = false;
            xrLabel67.TextAlignment = TextAlignment.MiddleLeft;
            // 
            // xrLabel68
            // 
            xrLabel68.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Produtos.UnidadeMedida") });
            xrLabel68.Dpi = 254F;
            xrLabel68.Font = new Font("Arial", 6.25F);
            xrLabel68.LocationFloat = new PointFloat(68.72518F, 28F);
            xrLabel68.Name = "xrLabel68";
            xrLabel68.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel68.SizeF = new SizeF(50.96F, 28F);
            xrLabel68.StylePriority.UseFont = false;
            xrLabel68.StylePriority.UseTextAlignment = false;
            xrLabel68.TextAlignment = TextAlignment.MiddleLeft;
            // 
            // xrLabel69
            // 
            xrLabel69.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Produtos.PrecoUnitario", "{0:0.000}") });
            xrLabel69.Dpi = 254F;
            xrLabel69.Font = new Font("Arial", 6.25F);
            xrLabel69.ForeColor = Color.Black;
            xrLabel69.LocationFloat = new PointFloat(119.6863F, 28F);
            xrLabel69.Name = "xrLabel69";
            xrLabel69.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel69.SizeF = new SizeF(121.8476F, 28F);
            xrLabel69.StylePriority.UseFont = false;
            xrLabel69.StylePriority.UseForeColor = false;
            xrLabel69.StylePriority.UseTextAlignment = false;
            xrLabel69.TextAlignment = TextAlignment.MiddleRight;
            // 
            // xrLabel70
            // 
            xrLabel70.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Produtos.Imposto.ValorImpostoAproximado", "{0:#0.00}") });
            xrLabel70.Dpi = 254F;
            xrLabel70.Font = new Font("Arial", 6.25F);
            xrLabel70.LocationFloat = new PointFloat(241.5339F, 28F);
            xrLabel70.Name = "xrLabel70";
            xrLabel70.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel70.SizeF = new SizeF(120.38F, 28F);
            xrLabel70.StylePriority.UseFont = false;
            xrLabel70.StylePriority.UseTextAlignment = false;
            xrLabel70.TextAlignment = TextAlignment.MiddleRight;
            // 
            // xrLabel71
            // 
            xrLabel71.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Produtos.ValorTotal", "{0:#0.00}") });
            xrLabel71.Dpi = 254F;
            xrLabel71.Font = new Font("Arial", 6.25F);
            xrLabel71.LocationFloat = new PointFloat(361.915F, 28F);
            xrLabel71.Name = "xrLabel71";
            xrLabel71.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel71.SizeF = new SizeF(138.08F, 28F);
            xrLabel71.StylePriority.UseFont = false;
            xrLabel71.StylePriority.UseTextAlignment = false;
            xrLabel71.TextAlignment = TextAlignment.MiddleRight;
            // 
            // descricaoMaiorQueVinteDois
            // 
            descricaoMaiorQueVinteDois.Condition = "Len([codigoDescricao]) > 22";
            descricaoMaiorQueVinteDois.DataMember = "Produtos";
            descricaoMaiorQueVinteDois.Formatting.Visible = DefaultBoolean.True;
            descricaoMaiorQueVinteDois.Name = "descricaoMaiorQueVinteDois";
            // 
            // SubBand8
            // 
            SubBand8.Controls.AddRange(new XRControl[] { xrLabel7, xrLabel58, xrLabel12, xrLabel4 });
            SubBand8.Dpi = 254F;
            SubBand8.FormattingRules.Add(descontoItemMaiorQueZero);
            SubBand8.FormattingRules.Add(descontoItemMenorIgualZero);
            SubBand8.HeightF = 28F;
            SubBand8.Name = "SubBand8";
            // 
            // xrLabel7
            // 
            xrLabel7.Dpi = 254F;
            xrLabel7.Font = new Font("Arial", 6.25F);
            xrLabel7.LocationFloat = new PointFloat(0.0002826054F, 0F);
            xrLabel7.Name = "xrLabel7";
            xrLabel7.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel7.SizeF = new SizeF(237.0138F, 28F);
            xrLabel7.StylePriority.UseFont = false;
            xrLabel7.StylePriority.UseTextAlignment = false;
            xrLabel7.Text = "desconto sobre item:";
            xrLabel7.TextAlignment = TextAlignment.MiddleLeft;
            // 
            // xrLabel58
            // 
            xrLabel58.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Produtos.NumeroItem") });
            xrLabel58.Dpi = 254F;
            xrLabel58.Font = new Font("Arial", 6.25F);
            xrLabel58.LocationFloat = new PointFloat(237.0141F, 0F);
            xrLabel58.Name = "xrLabel58";
            xrLabel58.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel58.SizeF = new SizeF(70.47F, 28F);
            xrLabel58.StylePriority.UseFont = false;
            xrLabel58.StylePriority.UseTextAlignment = false;
            xrLabel58.TextAlignment = TextAlignment.MiddleLeft;
            // 
            // xrLabel12
            // 
            xrLabel12.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Produtos.vDesc", "{0:#0.00}") });
            xrLabel12.Dpi = 254F;
            xrLabel12.Font = new Font("Arial", 6.25F);
            xrLabel12.LocationFloat = new PointFloat(307.4841F, 0F);
            xrLabel12.Name = "xrLabel12";
            xrLabel12.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel12.SizeF = new SizeF(78.27234F, 28F);
            xrLabel12.StylePriority.UseFont = false;
            xrLabel12.StylePriority.UseTextAlignment = false;
            xrLabel12.TextAlignment = TextAlignment.MiddleRight;
            // 
            // xrLabel4
            // 
            xrLabel4.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Produtos.totalLiquido", "{0:#0.00}") });
            xrLabel4.Dpi = 254F;
            xrLabel4.Font = new Font("Arial", 6.25F);
            xrLabel4.LocationFloat = new PointFloat(395.2493F, 0F);
            xrLabel4.Name = "xrLabel4";
            xrLabel4.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel4.SizeF = new SizeF(104.746F, 28F);
            xrLabel4.StylePriority.UseFont = false;
            xrLabel4.StylePriority.UseTextAlignment = false;
            xrLabel4.TextAlignment = TextAlignment.MiddleRight;
            // 
            // descontoItemMaiorQueZero
            // 
            descontoItemMaiorQueZero.Condition = "[ValorDesconto] > 0";
            descontoItemMaiorQueZero.DataMember = "Produtos";
            descontoItemMaiorQueZero.Formatting.Visible = DefaultBoolean.True;
            descontoItemMaiorQueZero.Name = "descontoItemMaiorQueZero";
            // 
            // descontoItemMenorIgualZero
            // 
            descontoItemMenorIgualZero.Condition = "[ValorDesconto] <= 0";
            descontoItemMenorIgualZero.DataMember = "Produtos";
            descontoItemMenorIgualZero.Formatting.Visible = DefaultBoolean.False;
            descontoItemMenorIgualZero.Name = "descontoItemMenorIgualZero";
            // 
            // SubBand9
            // 
            SubBand9.Controls.AddRange(new XRControl[] { xrLabel59, xrLabel60, xrLabel61, xrLabel62 });
            SubBand9.Dpi = 254F;
            SubBand9.FormattingRules.Add(acrescimoItemMaiorQueZero);
            SubBand9.FormattingRules.Add(acrescimoItemMenorIgualZero);
            SubBand9.HeightF = 28F;
            SubBand9.Name = "SubBand9";
            // 
            // xrLabel59
            // 
            xrLabel59.Dpi = 254F;
            xrLabel59.Font = new Font("Arial", 6.25F);
            xrLabel59.LocationFloat = new PointFloat(0.0002826054F, 0F);
            xrLabel59.Name = "xrLabel59";
            xrLabel59.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel59.SizeF = new SizeF(237.0138F, 28F);
            xrLabel59.StylePriority.UseFont = false;
            xrLabel59.StylePriority.UseTextAlignment = false;
            xrLabel59.Text = "acréscimo sobre item:";
            xrLabel59.TextAlignment = TextAlignment.MiddleLeft;
            // 
            // xrLabel60
            // 
            xrLabel60.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Produtos.NumeroItem") });
            xrLabel60.Dpi = 254F;
            xrLabel60.Font = new Font("Arial", 6.25F);
            xrLabel60.LocationFloat = new PointFloat(237.0141F, 0F);
            xrLabel60.Name = "xrLabel60";
            xrLabel60.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel60.SizeF = new SizeF(70.47F, 28F);
            xrLabel60.StylePriority.UseFont = false;
            xrLabel60.StylePriority.UseTextAlignment = false;
            xrLabel60.TextAlignment = TextAlignment.MiddleLeft;
            // 
            // xrLabel61
            // 
            xrLabel61.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Produtos.ValorAcrescimo", "{0:#0.00}") });
            xrLabel61.Dpi = 254F;
            xrLabel61.Font = new Font("Arial", 6.25F);
            xrLabel61.LocationFloat = new PointFloat(307.4841F, 0F);
            xrLabel61.Name = "xrLabel61";
            xrLabel61.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel61.SizeF = new SizeF(78.27234F, 28F);
            xrLabel61.StylePriority.UseFont = false;
            xrLabel61.StylePriority.UseTextAlignment = false;
            xrLabel61.TextAlignment = TextAlignment.MiddleRight;
            // 
            // xrLabel62
            // 
            xrLabel62.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Produtos.totalLiquido", "{0:#0.00}") });
            xrLabel62.Dpi = 254F;
            xrLabel62.Font = new Font("Arial", 6.25F);
            xrLabel62.LocationFloat = new PointFloat(395.2493F, 0F);
            xrLabel62.Name = "xrLabel62";
            xrLabel62.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel62.SizeF = new SizeF(104.746F, 28F);
            xrLabel62.StylePriority.UseFont = false;
            xrLabel62.StylePriority.UseTextAlignment = false;
            xrLabel62.TextAlignment = TextAlignment.MiddleRight;
            // 
            // acrescimoItemMaiorQueZero
            // 
            acrescimoItemMaiorQueZero.Condition = "[ValorAcrescimo] > 0";
            acrescimoItemMaiorQueZero.DataMember = "Produtos";
            acrescimoItemMaiorQueZero.Formatting.Visible = DefaultBoolean.True;
            acrescimoItemMaiorQueZero.Name = "acrescimoItemMaiorQueZero";
            // 
            // acrescimoItemMenorIgualZero
            // 
            acrescimoItemMenorIgualZero.Condition = "[ValorAcrescimo] <= 0";
            acrescimoItemMenorIgualZero.DataMember = "Produtos";
            acrescimoItemMenorIgualZero.Formatting.Visible = DefaultBoolean.False;
            acrescimoItemMenorIgualZero.Name = "acrescimoItemMenorIgualZero";
            // 
            // SubBand11
            // 
            SubBand11.Controls.AddRange(new XRControl[] { xrLabel27, xrLabel11 });
            SubBand11.Dpi = 254F;
            SubBand11.FormattingRules.Add(contemObsFiscoDet);
            SubBand11.FormattingRules.Add(naoContemObsFiscoDet);
            SubBand11.HeightF = 29F;
            SubBand11.Name = "SubBand11";
            // 
            // xrLabel27
            // 
            xrLabel27.AnchorHorizontal = HorizontalAnchorStyles.Both;
            xrLabel27.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Produtos.ObsFiscoDet.xTextoDet") });
            xrLabel27.Dpi = 254F;
            xrLabel27.Font = new Font("Arial", 6.25F);
            xrLabel27.LocationFloat = new PointFloat(192.5293F, 0F);
            xrLabel27.Name = "xrLabel27";
            xrLabel27.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel27.SizeF = new SizeF(307.4657F, 29F);
            xrLabel27.StylePriority.UseFont = false;
            xrLabel27.StylePriority.UseTextAlignment = false;
            xrLabel27.TextAlignment = TextAlignment.MiddleLeft;
            // 
            // xrLabel11
            // 
            xrLabel11.AutoWidth = true;
            xrLabel11.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Produtos.ObsFiscoDet.xCampoDet") });
            xrLabel11.Dpi = 254F;
            xrLabel11.Font = new Font("Arial", 6.25F);
            xrLabel11.LocationFloat = new PointFloat(0.0002826054F, 0F);
            xrLabel11.Multiline = true;
            xrLabel11.Name = "xrLabel11";
            xrLabel11.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel11.SizeF = new SizeF(192.529F, 29F);
            xrLabel11.StylePriority.UseFont = false;
            xrLabel11.StylePriority.UseTextAlignment = false;
            xrLabel11.TextAlignment = TextAlignment.MiddleLeft;
            xrLabel11.WordWrap = false;
            // 
            // contemObsFiscoDet
            // 
            contemObsFiscoDet.Condition = "!IsNullOrEmpty([xTextoDet])";
            contemObsFiscoDet.DataMember = "Produtos.ObsFiscoDet";
            contemObsFiscoDet.Formatting.Visible = DefaultBoolean.True;
            contemObsFiscoDet.Name = "contemObsFiscoDet";
            // 
            // naoContemObsFiscoDet
            // 
            naoContemObsFiscoDet.Condition = "IsNullOrEmpty([xTextoDet])";
            naoContemObsFiscoDet.DataMember = "Produtos.ObsFiscoDet";
            naoContemObsFiscoDet.Formatting.Visible = DefaultBoolean.False;
            naoContemObsFiscoDet.Name = "naoContemObsFiscoDet";
            // 
            // GroupHeader1
            // 
            GroupHeader1.Controls.AddRange(new XRControl[] { xrLabel50, xrLine4, xrLabel17, xrLabel18, xrLabel20, xrLabel21, xrLabel24, xrLabel22, xrLabel31 });
            GroupHeader1.Dpi = 254F;
            GroupHeader1.HeightF = 53.29166F;
            GroupHeader1.Name = "GroupHeader1";
            // 
            // xrLabel50
            // 
            xrLabel50.BackColor = Color.Transparent;
            xrLabel50.BorderDashStyle = BorderDashStyle.Solid;
            xrLabel50.Borders = BorderSide.None;
            xrLabel50.Dpi = 254F;
            xrLabel50.Font = new Font("Arial", 6.25F);
            xrLabel50.LocationFloat = new PointFloat(144.7578F, 0F);
            xrLabel50.Name = "xrLabel50";
            xrLabel50.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel50.SizeF = new SizeF(355.2372F, 24F);
            xrLabel50.StylePriority.UseBackColor = false;
            xrLabel50.StylePriority.UseBorderDashStyle = false;
            xrLabel50.StylePriority.UseBorders = false;
            xrLabel50.StylePriority.UseFont = false;
            xrLabel50.StylePriority.UseTextAlignment = false;
            xrLabel50.Text = "DESC";
            xrLabel50.TextAlignment = TextAlignment.MiddleLeft;
            // 
            // xrLine4
            // 
            xrLine4.BorderDashStyle = BorderDashStyle.Dash;
            xrLine4.Dpi = 254F;
            xrLine4.LineStyle = System.Drawing.Drawing2D.DashStyle.Dash;
            xrLine4.LocationFloat = new PointFloat(0F, 48F);
            xrLine4.Name = "xrLine4";
            xrLine4.SizeF = new SizeF(500F, 5.291664F);
            xrLine4.StylePriority.UseBorderDashStyle = false;
            // 
            // xrLabel17
            // 
            xrLabel17.Borders = BorderSide.Right;
            xrLabel17.Dpi = 254F;
            xrLabel17.Font = new Font("Arial", 6.25F);
            xrLabel17.LocationFloat = new PointFloat(0F, 0F);
            xrLabel17.Name = "xrLabel17";
            xrLabel17.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel17.SizeF = new SizeF(68.72028F, 24F);
            xrLabel17.StylePriority.UseBorders = false;
            xrLabel17.StylePriority.UseFont = false;
            xrLabel17.StylePriority.UseTextAlignment = false;
            xrLabel17.Text = "#";
            xrLabel17.TextAlignment = TextAlignment.MiddleCenter;
            // 
            // xrLabel18
            // 
            xrLabel18.BackColor = Color.Transparent;
            xrLabel18.BorderDashStyle = BorderDashStyle.Solid;
            xrLabel18.Borders = BorderSide.Right;
            xrLabel18.Dpi = 254F;
            xrLabel18.Font = new Font("Arial", 6.25F);
            xrLabel18.LocationFloat = new PointFloat(68.72028F, 0F);
            xrLabel18.Name = "xrLabel18";
            xrLabel18.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel18.SizeF = new SizeF(76.03751F, 24F);
            xrLabel18.StylePriority.UseBackColor = false;
            xrLabel18.StylePriority.UseBorderDashStyle = false;
            xrLabel18.StylePriority.UseBorders = false;
            xrLabel18.StylePriority.UseFont = false;
            xrLabel18.StylePriority.UseTextAlignment = false;
            xrLabel18.Text = " COD ";
            xrLabel18.TextAlignment = TextAlignment.MiddleLeft;
            // 
            // xrLabel20
            // 
            xrLabel20.Borders = BorderSide.Right;
            xrLabel20.Dpi = 254F;
            xrLabel20.Font = new Font("Arial", 6.25F);
            xrLabel20.LocationFloat = new PointFloat(0.0002844406F, 24F);
            xrLabel20.Name = "xrLabel20";
            xrLabel20.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel20.SizeF = new SizeF(68.72F, 24F);
            xrLabel20.StylePriority.UseBorders = false;
            xrLabel20.StylePriority.UseFont = false;
            xrLabel20.StylePriority.UseTextAlignment = false;
            xrLabel20.Text = " QTD ";
            xrLabel20.TextAlignment = TextAlignment.MiddleLeft;
            // 
            // xrLabel21
            // 
            xrLabel21.Borders = BorderSide.Right;
            xrLabel21.Dpi = 254F;
            xrLabel21.Font = new Font("Arial", 6.25F);
            xrLabel21.LocationFloat = new PointFloat(120.1665F, 24F);
            xrLabel21.Name = "xrLabel21";
            xrLabel21.Padding = new PaddingInfo(5, 0, 0, 0, 254F);
            xrLabel21.SizeF = new SizeF(116.8476F, 24F);
            xrLabel21.StylePriority.UseBorders = false;
            xrLabel21.StylePriority.UseFont = false;
            xrLabel21.StylePriority.UsePadding = false;
            xrLabel21.StylePriority.UseTextAlignment = false;
            xrLabel21.Text = " VL UN R$";
            xrLabel21.TextAlignment = TextAlignment.MiddleCenter;
            // 
            // xrLabel24
            // 
            xrLabel24.Dpi = 254F;
            xrLabel24.Font = new Font("Arial", 6.25F);
            xrLabel24.LocationFloat = new PointFloat(364.915F, 24F);
            xrLabel24.Name = "xrLabel24";
            xrLabel24.Padding = new PaddingInfo(5, 0, 0, 0, 254F);
            xrLabel24.SizeF = new SizeF(135.08F, 24F);
            xrLabel24.StylePriority.UseFont = false;
            xrLabel24.StylePriority.UsePadding = false;
            xrLabel24.StylePriority.UseTextAlignment = false;
            xrLabel24.Text = " VL ITEM R$";
            xrLabel24.TextAlignment = TextAlignment.MiddleCenter;
            // 
            // xrLabel22
            // 
            xrLabel22.Borders = BorderSide.Right;
            xrLabel22.Dpi = 254F;
            xrLabel22.Font = new Font("Arial", 6.25F);
            xrLabel22.LocationFloat = new PointFloat(237.0141F, 24F);
            xrLabel22.Name = "xrLabel22";
            xrLabel22.Padding = new PaddingInfo(5, 0, 0, 0, 254F);
            xrLabel22.SizeF = new SizeF(127.9009F, 24F);
            xrLabel22.StylePriority.UseBorders = false;
            xrLabel22.StylePriority.UseFont = false;
            xrLabel22.StylePriority.UsePadding = false;
            xrLabel22.StylePriority.UseTextAlignment = false;
            xrLabel22.Text = " VL TR R$ *";
            xrLabel22.TextAlignment = TextAlignment.MiddleCenter;
            // 
            // xrLabel31
            // 
            xrLabel31.Borders = BorderSide.Right;
            xrLabel31.Dpi = 254F;
            xrLabel31.Font = new Font("Arial", 6.25F);
            xrLabel31.LocationFloat = new PointFloat(68.72028F, 23.99999F);
            xrLabel31.Name = "xrLabel31";
            xrLabel31.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel31.SizeF = new SizeF(51.44622F, 24F);
            xrLabel31.StylePriority.UseBorders = false;
            xrLabel31.StylePriority.UseFont = false;
            xrLabel31.StylePriority.UseTextAlignment = false;
            xrLabel31.Text = "UN ";
            xrLabel31.TextAlignment = TextAlignment.MiddleCenter;
            // 
            // bindingSource1
            // 
            bindingSource1.DataSource = typeof(CFeDto);
            // 
            // descricaoMenorIgualVinteDois
            // 
            descricaoMenorIgualVinteDois.Condition = "Len([codigoDescricao]) <= 22";
            descricaoMenorIgualVinteDois.DataMember = "Produtos";
            descricaoMenorIgualVinteDois.Formatting.Visible = DefaultBoolean.True;
            descricaoMenorIgualVinteDois.Name = "descricaoMenorIgualVinteDois";
            // 
            // enderecoEmitente
            // 
            enderecoEmitente.DisplayName = "enderecoEmitente";
            enderecoEmitente.Expression = "Concat([LogradouroEmitente], ', ', [NumeroEmitente], ', ', [BairroEmitente], ', ', [CepEmitente], ', ', [MunicipioEmitente])";
            enderecoEmitente.Name = "enderecoEmitente";
            // 
            // satNumero
            // 
            satNumero.Expression = "Concat('SAT No.: ',[NumeroSerie])";
            satNumero.Name = "satNumero";
            // 
            // extratoNumero
            // 
            extratoNumero.Expression = "Concat('Extrato ', [NumeroExtrato], ' do CUPOM FISCAL ELETRÔNICO - SAT')";
            extratoNumero.Name = "extratoNumero";
            // 
            // ReportHeader1
            // 
            ReportHeader1.Controls.AddRange(new XRControl[] { logotipoEmitente, PainelEmitente });
            ReportHeader1.Dpi = 254F;
            ReportHeader1.Font = new Font("Arial", 6F);
            ReportHeader1.HeightF = 396F;
            ReportHeader1.Name = "ReportHeader1";
            ReportHeader1.StylePriority.UseFont = false;
            // 
            // logotipoEmitente
            // 
            logotipoEmitente.Dpi = 254F;
            logotipoEmitente.LocationFloat = new PointFloat(42.21556F, 13F);
            logotipoEmitente.Name = "logotipoEmitente";
            logotipoEmitente.SizeF = new SizeF(409.51F, 171.5417F);
            logotipoEmitente.Sizing = ImageSizeMode.StretchImage;
            // 
            // PainelEmitente
            // 
            PainelEmitente.Controls.AddRange(new XRControl[] { xrRichText3, xrLabel5, lblFantasia, lblRazaoSocial, lblEndereco, xrRichText4 });
            PainelEmitente.Dpi = 254F;
            PainelEmitente.LocationFloat = new PointFloat(0F, 198F);
            PainelEmitente.Name = "PainelEmitente";
            PainelEmitente.SizeF = new SizeF(500F, 198F);
            // 
            // xrRichText3
            // 
            xrRichText3.Dpi = 254F;
            xrRichText3.Font = new Font("Arial", 8F);
            xrRichText3.LocationFloat = new PointFloat(0F, 128F);
            xrRichText3.Name = "xrRichText3";
            xrRichText3.SerializableRtfString = resources.GetString("xrRichText3.SerializableRtfString");
            xrRichText3.SizeF = new SizeF(500.7987F, 32F);
            xrRichText3.StylePriority.UseFont = false;
            // 
            // xrLabel5
            // 
            xrLabel5.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "extratoNumero") });
            xrLabel5.Dpi = 254F;
            xrLabel5.Font = new Font("Arial", 7F, FontStyle.Bold);
            xrLabel5.LocationFloat = new PointFloat(0F, 165.9757F);
            xrLabel5.Name = "xrLabel5";
            xrLabel5.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel5.SizeF = new SizeF(500.7987F, 32F);
            xrLabel5.StylePriority.UseFont = false;
            xrLabel5.StylePriority.UseTextAlignment = false;
            xrLabel5.Text = "xrLabel13";
            xrLabel5.TextAlignment = TextAlignment.TopCenter;
            // 
            // lblFantasia
            // 
            lblFantasia.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "FantasiaEmitente") });
            lblFantasia.Dpi = 254F;
            lblFantasia.Font = new Font("Arial", 8F);
            lblFantasia.LocationFloat = new PointFloat(0.0001300175F, 0F);
            lblFantasia.Name = "lblFantasia";
            lblFantasia.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            lblFantasia.SizeF = new SizeF(500F, 32F);
            lblFantasia.StylePriority.UseFont = false;
            lblFantasia.StylePriority.UseTextAlignment = false;
            lblFantasia.TextAlignment = TextAlignment.TopCenter;
            // 
            // lblRazaoSocial
            // 
            lblRazaoSocial.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "NomeEmitente") });
            lblRazaoSocial.Dpi = 254F;
            lblRazaoSocial.Font = new Font("Arial", 8F);
            lblRazaoSocial.LocationFloat = new PointFloat(0F, 32F);
            lblRazaoSocial.Name = "lblRazaoSocial";
            lblRazaoSocial.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            lblRazaoSocial.SizeF = new SizeF(500.7987F, 32F);
            lblRazaoSocial.StylePriority.UseFont = false;
            lblRazaoSocial.StylePriority.UseTextAlignment = false;
            lblRazaoSocial.TextAlignment = TextAlignment.TopCenter;
            // 
            // lblEndereco
            // 
            lblEndereco.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "enderecoEmitente") });
            lblEndereco.Dpi = 254F;
            lblEndereco.Font = new Font("Arial", 8F);
            lblEndereco.LocationFloat = new PointFloat(0F, 64F);
            lblEndereco.Name = "lblEndereco";
            lblEndereco.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            lblEndereco.SizeF = new SizeF(500.7987F, 32F);
            lblEndereco.StylePriority.UseFont = false;
            lblEndereco.StylePriority.UseTextAlignment = false;
            lblEndereco.TextAlignment = TextAlignment.TopCenter;
            // 
            // xrRichText4
            // 
            xrRichText4.Dpi = 254F;
            xrRichText4.Font = new Font("Arial", 8F);
            xrRichText4.LocationFloat = new PointFloat(0F, 96F);
            xrRichText4.Name = "xrRichText4";
            xrRichText4.SerializableRtfString = resources.GetString("xrRichText4.SerializableRtfString");
            xrRichText4.SizeF = new SizeF(500.7987F, 32F);
            xrRichText4.StylePriority.UseFont = false;
            // 
            // DetailReport1
            // 
            DetailReport1.Bands.AddRange(new Band[] { Detail2, GroupHeader2, GroupFooter2 });
            DetailReport1.DataMember = "Pagamentos";
            DetailReport1.DataSource = bindingSource1;
            DetailReport1.Dpi = 254F;
            DetailReport1.Level = 1;
            DetailReport1.Name = "DetailReport1";
            // 
            // Detail2
            // 
            Detail2.Controls.AddRange(new XRControl[] { xrLabel42, xrLabel41 });
            Detail2.Dpi = 254F;
            Detail2.HeightF = 28F;
            Detail2.Name = "Detail2";
            // 
            // xrLabel42
            // 
            xrLabel42.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Pagamentos.Valor", "{0:#0.00}") });
            xrLabel42.Dpi = 254F;
            xrLabel42.Font = new Font("Arial", 6.25F);
            xrLabel42.LocationFloat = new PointFloat(311.977F, 0F);
            xrLabel42.Name = "xrLabel42";
            xrLabel42.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel42.SizeF = new SizeF(188.02F, 28F);
            xrLabel42.StylePriority.UseFont = false;
            xrLabel42.StylePriority.UseTextAlignment = false;
            xrLabel42.TextAlignment = TextAlignment.MiddleRight;
            // 
            // xrLabel41
            // 
            xrLabel41.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Pagamentos.Descricao") });
            xrLabel41.Dpi = 254F;
            xrLabel41.Font = new Font("Arial", 6.25F);
            xrLabel41.LocationFloat = new PointFloat(0F, 0F);
            xrLabel41.Name = "xrLabel41";
            xrLabel41.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel41.SizeF = new SizeF(311.977F, 28F);
            xrLabel41.StylePriority.UseFont = false;
            xrLabel41.StylePriority.UseTextAlignment = false;
            xrLabel41.TextAlignment = TextAlignment.MiddleLeft;
            // 
            // GroupHeader2
            // 
            GroupHeader2.Controls.AddRange(new XRControl[] { xrLabel36, xrLabel49 });
            GroupHeader2.Dpi = 254F;
            GroupHeader2.HeightF = 42.00003F;
            GroupHeader2.Name = "GroupHeader2";
            GroupHeader2.SubBands.AddRange(new SubBand[] { SubBand3, SubBand4, SubBand5, SubBand6, SubBand7 });
            // 
            // xrLabel36
            // 
            xrLabel36.Dpi = 254F;
            xrLabel36.Font = new Font("Arial", 6.25F);
            xrLabel36.LocationFloat = new PointFloat(0.0002838671F, 14.00002F);
            xrLabel36.Name = "xrLabel36";
            xrLabel36.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel36.SizeF = new SizeF(263.6807F, 28F);
            xrLabel36.StylePriority.UseFont = false;
            xrLabel36.StylePriority.UseTextAlignment = false;
            xrLabel36.Text = "Total bruto de itens";
            xrLabel36.TextAlignment = TextAlignment.MiddleLeft;
            // 
            // xrLabel49
            // 
            xrLabel49.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "TotalBruto", "{0:#0.00}") });
            xrLabel49.Dpi = 254F;
            xrLabel49.Font = new Font("Arial", 6.25F);
            xrLabel49.LocationFloat = new PointFloat(263.681F, 14.00002F);
            xrLabel49.Name = "xrLabel49";
            xrLabel49.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel49.SizeF = new SizeF(236.3229F, 28F);
            xrLabel49.StylePriority.UseFont = false;
            xrLabel49.StylePriority.UseTextAlignment = false;
            xrLabel49.TextAlignment = TextAlignment.MiddleRight;
            // 
            // SubBand3
            // 
            SubBand3.Controls.AddRange(new XRControl[] { xrLabel38, xrLabel39 });
            SubBand3.Dpi = 254F;
            SubBand3.FormattingRules.Add(descontoSubtotalMaiorQueZero);
            SubBand3.FormattingRules.Add(descontoSubtotalMenorIgualZero);
            SubBand3.HeightF = 28F;
            SubBand3.Name = "SubBand3";
            // 
            // xrLabel38
            // 
            xrLabel38.Dpi = 254F;
            xrLabel38.Font = new Font("Arial", 6.25F);
            xrLabel38.LocationFloat = new PointFloat(0.0002838671F, 0F);
            xrLabel38.Name = "xrLabel38";
            xrLabel38.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel38.SizeF = new SizeF(263.6807F, 28F);
            xrLabel38.StylePriority.UseFont = false;
            xrLabel38.StylePriority.UseTextAlignment = false;
            xrLabel38.Text = "Desconto sobre subtotal";
            xrLabel38.TextAlignment = TextAlignment.MiddleLeft;
            // 
            // xrLabel39
            // 
            xrLabel39.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "DescontoSubtotal", "{0:#0.00}") });
            xrLabel39.Dpi = 254F;
            xrLabel39.Font = new Font("Arial", 6.25F);
            xrLabel39.LocationFloat = new PointFloat(263.6811F, 0F);
            xrLabel39.Name = "xrLabel39";
            xrLabel39.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel39.SizeF = new SizeF(236.3229F, 28F);
            xrLabel39.StylePriority.UseFont = false;
            xrLabel39.StylePriority.UseTextAlignment = false;
            xrLabel39.TextAlignment = TextAlignment.MiddleRight;
            // 
            // descontoSubtotalMaiorQueZero
            // 
            descontoSubtotalMaiorQueZero.Condition = "[DescontoSubtotal] > 0";
            descontoSubtotalMaiorQueZero.Formatting.Visible = DefaultBoolean.True;
            descontoSubtotalMaiorQueZero.Name = "descontoSubtotalMaiorQueZero";
            // 
            // descontoSubtotalMenorIgualZero
            // 
            descontoSubtotalMenorIgualZero.Condition = "[DescontoSubtotal] <= 0";
            descontoSubtotalMenorIgualZero.Formatting.Visible = DefaultBoolean.False;
            descontoSubtotalMenorIgualZero.Name = "descontoSubtotalMenorIgualZero";
            // 
            // SubBand4
            // 
            SubBand4.Controls.AddRange(new XRControl[] { xrLabel63, xrLabel64 });
            SubBand4.Dpi = 254F;
            SubBand4.FormattingRules.Add(acrescimoSubtotalMaiorQueZero);
            SubBand4.FormattingRules.Add(acrescimoSubtotalMenorIgualZero);
            SubBand4.HeightF = 28F;
            SubBand4.Name = "SubBand4";
            // 
            // xrLabel63
            // 
            xrLabel63.Dpi = 254F;
            xrLabel63.Font = new Font("Arial", 6.25F);
            xrLabel63.LocationFloat = new PointFloat(0.0002838671F, 0F);
            xrLabel63.Name = "xrLabel63";
            xrLabel63.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel63.SizeF = new SizeF(263.6808F, 28F);
            xrLabel63.StylePriority.UseFont = false;
            xrLabel63.StylePriority.UseTextAlignment = false;
            xrLabel63.Text = "Acréscimo sobre subtotal";
            xrLabel63.TextAlignment = TextAlignment.MiddleLeft;
            // 
            // xrLabel64
            // 
            xrLabel64.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "AcrescimoSubtotal", "{0:#0.00}") });
            xrLabel64.Dpi = 254F;
            xrLabel64.Font = new Font("Arial", 6.25F);
            xrLabel64.LocationFloat = new PointFloat(263.6809F, 0F);
            xrLabel64.Name = "xrLabel64";
            xrLabel64.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel64.SizeF = new SizeF(236.3229F, 28F);
            xrLabel64.StylePriority.UseFont = false;
            xrLabel64.StylePriority.UseTextAlignment = false;
            xrLabel64.TextAlignment = TextAlignment.MiddleRight;
            // 
            // acrescimoSubtotalMaiorQueZero
            // 
            acrescimoSubtotalMaiorQueZero.Condition = "[AcrescimoSubtotal] > 0";
            acrescimoSubtotalMaiorQueZero.Formatting.Visible = DefaultBoolean.True;
            acrescimoSubtotalMaiorQueZero.Name = "acrescimoSubtotalMaiorQueZero";
            // 
            // acrescimoSubtotalMenorIgualZero
            // 
            acrescimoSubtotalMenorIgualZero.Condition = "[AcrescimoSubtotal] <= 0";
            acrescimoSubtotalMenorIgualZero.Formatting.Visible = DefaultBoolean.False;
            acrescimoSubtotalMenorIgualZero.Name = "acrescimoSubtotalMenorIgualZero";
            // 
            // SubBand5
            // 
            SubBand5.Controls.AddRange(new XRControl[] { xrLabel40, xrLabel37, xrLabel45, xrLabel33 });
            SubBand5.Dpi = 254F;
            SubBand5.HeightF = 74F;
            SubBand5.Name = "SubBand5";
            // 
            // xrLabel40
            // 
            xrLabel40.Dpi = 254F;
            xrLabel40.Font = new Font("Arial", 8F, FontStyle.Bold);
            xrLabel40.LocationFloat = new PointFloat(0.0002838671F, 0F);
            xrLabel40.Name = "xrLabel40";
            xrLabel40.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel40.SizeF = new SizeF(263.6808F, 32F);
            xrLabel40.StylePriority.UseFont = false;
            xrLabel40.StylePriority.UseTextAlignment = false;
            xrLabel40.Text = "TOTAL R$";
            xrLabel40.TextAlignment = TextAlignment.MiddleLeft;
            // 
            // xrLabel37
            // 
            xrLabel37.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Total", "{0:#0.00}") });
            xrLabel37.Dpi = 254F;
            xrLabel37.Font = new Font("Arial", 8F, FontStyle.Bold);
            xrLabel37.LocationFloat = new PointFloat(263.681F, 0F);
            xrLabel37.Name = "xrLabel37";
            xrLabel37.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel37.SizeF = new SizeF(236.3229F, 32F);
            xrLabel37.StylePriority.UseFont = false;
            xrLabel37.StylePriority.UseTextAlignment = false;
            xrLabel37.TextAlignment = TextAlignment.MiddleRight;
            // 
            // xrLabel45
            // 
            xrLabel45.Dpi = 254F;
            xrLabel45.Font = new Font("Arial", 6.25F);
            xrLabel45.LocationFloat = new PointFloat(0.0002838671F, 46F);
            xrLabel45.Name = "xrLabel45";
            xrLabel45.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel45.SizeF = new SizeF(263.6808F, 28F);
            xrLabel45.StylePriority.UseFont = false;
            xrLabel45.StylePriority.UseTextAlignment = false;
            xrLabel45.Text = "VALOR RECEBIDO R$";
            xrLabel45.TextAlignment = TextAlignment.MiddleLeft;
            // 
            // xrLabel33
            // 
            xrLabel33.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "ValorRecebido", "{0:#0.00}") });
            xrLabel33.Dpi = 254F;
            xrLabel33.Font = new Font("Arial", 6.25F);
            xrLabel33.LocationFloat = new PointFloat(263.681F, 46F);
            xrLabel33.Name = "xrLabel33";
            xrLabel33.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel33.SizeF = new SizeF(236.319F, 28F);
            xrLabel33.StylePriority.UseFont = false;
            xrLabel33.StylePriority.UseTextAlignment = false;
            xrSummary1.FormatString = "{0:#0.00}";
            xrLabel33.Summary = xrSummary1;
            xrLabel33.TextAlignment = TextAlignment.MiddleRight;
            // 
            // SubBand6
            // 
            SubBand6.Controls.AddRange(new XRControl[] { xrLabel51, xrLabel52 });
            SubBand6.Dpi = 254F;
            SubBand6.FormattingRules.Add(trocoMaiorQueZero);
            SubBand6.FormattingRules.Add(trocoMenorIgualZero);
            SubBand6.HeightF = 42F;
            SubBand6.Name = "SubBand6";
            // 
            // xrLabel51
            // 
            xrLabel51.Dpi = 254F;
            xrLabel51.Font = new Font("Arial", 6.25F);
            xrLabel51.LocationFloat = new PointFloat(0.0002838671F, 13.99997F);
            xrLabel51.Name = "xrLabel51";
            xrLabel51.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel51.SizeF = new SizeF(263.6807F, 28F);
            xrLabel51.StylePriority.UseFont = false;
            xrLabel51.StylePriority.UseTextAlignment = false;
            xrLabel51.Text = "TROCO R$";
            xrLabel51.TextAlignment = TextAlignment.MiddleLeft;
            // 
            // xrLabel52
            // 
            xrLabel52.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Troco", "{0:#0.00}") });
            xrLabel52.Dpi = 254F;
            xrLabel52.Font = new Font("Arial", 6.25F);
            xrLabel52.LocationFloat = new PointFloat(263.6809F, 13.99997F);
            xrLabel52.Name = "xrLabel52";
            xrLabel52.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel52.SizeF = new SizeF(236.323F, 28F);
            xrLabel52.StylePriority.UseFont = false;
            xrLabel52.StylePriority.UseTextAlignment = false;
            xrSummary2.FormatString = "{0:#0.00}";
            xrLabel52.Summary = xrSummary2;
            xrLabel52.TextAlignment = TextAlignment.MiddleRight;
            // 
            // trocoMaiorQueZero
            // 
            trocoMaiorQueZero.Condition = "[Troco] > 0";
            trocoMaiorQueZero.Formatting.Visible = DefaultBoolean.True;
            trocoMaiorQueZero.Name = "trocoMaiorQueZero";
            // 
            // trocoMenorIgualZero
            // 
            trocoMenorIgualZero.Condition = "[Troco] <=  0";
            trocoMenorIgualZero.Formatting.Visible = DefaultBoolean.False;
            trocoMenorIgualZero.Name = "trocoMenorIgualZero";
            // 
            // SubBand7
            // 
            SubBand7.Controls.AddRange(new XRControl[] { xrLabel53 });
            SubBand7.Dpi = 254F;
            SubBand7.HeightF = 28F;
            SubBand7.Name = "SubBand7";
            // 
            // xrLabel53
            // 
            xrLabel53.Dpi = 254F;
            xrLabel53.Font = new Font("Arial", 6.25F);
            xrLabel53.LocationFloat = new PointFloat(0F, 0F);
            xrLabel53.Name = "xrLabel53";
            xrLabel53.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel53.SizeF = new SizeF(500.0039F, 28F);
            xrLabel53.StylePriority.UseFont = false;
            xrLabel53.StylePriority.UseTextAlignment = false;
            xrLabel53.Text = "MEIOS DE PAGAMENTO";
            xrLabel53.TextAlignment = TextAlignment.MiddleLeft;
            // 
            // GroupFooter2
            // 
            GroupFooter2.Controls.AddRange(new XRControl[] { lblInfCpl });
            GroupFooter2.Dpi = 254F;
            GroupFooter2.Font = new Font("Times New Roman", 7F);
            GroupFooter2.HeightF = 28F;
            GroupFooter2.Name = "GroupFooter2";
            GroupFooter2.StylePriority.UseFont = false;
            GroupFooter2.SubBands.AddRange(new SubBand[] { SubBand10 });
            // 
            // lblInfCpl
            // 
            lblInfCpl.Borders = BorderSide.None;
            lblInfCpl.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "InformacaoAdicional.Texto") });
            lblInfCpl.Dpi = 254F;
            lblInfCpl.Font = new Font("Arial", 6.25F);
            lblInfCpl.LocationFloat = new PointFloat(0.8037415F, 0F);
            lblInfCpl.Multiline = true;
            lblInfCpl.Name = "lblInfCpl";
            lblInfCpl.Padding = new PaddingInfo(5, 0, 0, 0, 254F);
            lblInfCpl.SizeF = new SizeF(499.1913F, 28F);
            lblInfCpl.StylePriority.UseBorders = false;
            lblInfCpl.StylePriority.UseFont = false;
            lblInfCpl.StylePriority.UsePadding = false;
            lblInfCpl.StylePriority.UseTextAlignment = false;
            lblInfCpl.TextAlignment = TextAlignment.MiddleLeft;
            // 
            // SubBand10
            // 
            SubBand10.Controls.AddRange(new XRControl[] { xrLabel35, xrLine6, xrLabel46, xrLabel47, xrLabel48, xrLabel34 });
            SubBand10.Dpi = 254F;
            SubBand10.FormattingRules.Add(entregaNaoInformado);
            SubBand10.HeightF = 89.29169F;
            SubBand10.Name = "SubBand10";
            // 
            // xrLabel35
            // 
            xrLabel35.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "enderecoEntrega") });
            xrLabel35.Dpi = 254F;
            xrLabel35.Font = new Font("Arial", 6.25F);
            xrLabel35.LocationFloat = new PointFloat(119.6863F, 56.00007F);
            xrLabel35.Name = "xrLabel35";
            xrLabel35.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel35.SizeF = new SizeF(380.314F, 28F);
            xrLabel35.StylePriority.UseFont = false;
            xrLabel35.StylePriority.UseTextAlignment = false;
            xrLabel35.Text = "xrLabel35";
            xrLabel35.TextAlignment = TextAlignment.MiddleLeft;
            // 
            // xrLine6
            // 
            xrLine6.BorderDashStyle = BorderDashStyle.Dash;
            xrLine6.Dpi = 254F;
            xrLine6.LocationFloat = new PointFloat(0F, 84.00003F);
            xrLine6.Name = "xrLine6";
            xrLine6.SizeF = new SizeF(500.0039F, 5.291664F);
            xrLine6.StylePriority.UseBorderDashStyle = false;
            // 
            // xrLabel46
            // 
            xrLabel46.Borders = BorderSide.Top;
            xrLabel46.Dpi = 254F;
            xrLabel46.Font = new Font("Arial", 6.25F);
            xrLabel46.LocationFloat = new PointFloat(0F, 0F);
            xrLabel46.Name = "xrLabel46";
            xrLabel46.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel46.SizeF = new SizeF(500F, 28F);
            xrLabel46.StylePriority.UseBorders = false;
            xrLabel46.StylePriority.UseFont = false;
            xrLabel46.StylePriority.UseTextAlignment = false;
            xrLabel46.Text = "DADOS PARA ENTREGA";
            xrLabel46.TextAlignment = TextAlignment.MiddleLeft;
            // 
            // xrLabel47
            // 
            xrLabel47.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "NomeCliente") });
            xrLabel47.Dpi = 254F;
            xrLabel47.Font = new Font("Arial", 6.25F);
            xrLabel47.LocationFloat = new PointFloat(144.7578F, 27.99996F);
            xrLabel47.Name = "xrLabel47";
            xrLabel47.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel47.SizeF = new SizeF(355.2426F, 28F);
            xrLabel47.StylePriority.UseFont = false;
            xrLabel47.StylePriority.UseTextAlignment = false;
            xrLabel47.TextAlignment = TextAlignment.MiddleLeft;
            // 
            // xrLabel48
            // 
            xrLabel48.Dpi = 254F;
            xrLabel48.Font = new Font("Arial", 6.25F);
            xrLabel48.LocationFloat = new PointFloat(0.0002844406F, 27.99996F);
            xrLabel48.Name = "xrLabel48";
            xrLabel48.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel48.SizeF = new SizeF(144.7575F, 28F);
            xrLabel48.StylePriority.UseFont = false;
            xrLabel48.StylePriority.UseTextAlignment = false;
            xrLabel48.Text = "Destinatário:";
            xrLabel48.TextAlignment = TextAlignment.MiddleLeft;
            // 
            // xrLabel34
            // 
            xrLabel34.Dpi = 254F;
            xrLabel34.Font = new Font("Arial", 6.25F);
            xrLabel34.LocationFloat = new PointFloat(0.0002844406F, 56.00007F);
            xrLabel34.Name = "xrLabel34";
            xrLabel34.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel34.SizeF = new SizeF(119.6849F, 28F);
            xrLabel34.StylePriority.UseFont = false;
            xrLabel34.StylePriority.UseTextAlignment = false;
            xrLabel34.Text = "Endereço:";
            xrLabel34.TextAlignment = TextAlignment.MiddleLeft;
            // 
            // entregaNaoInformado
            // 
            entregaNaoInformado.Condition = "[NomeCliente] == 'NAO INFORMADO'";
            entregaNaoInformado.Formatting.Visible = DefaultBoolean.False;
            entregaNaoInformado.Name = "entregaNaoInformado";
            // 
            // ReportFooter1
            // 
            ReportFooter1.Controls.AddRange(new XRControl[] { lblSenha, lblMensagemRodape, txtAplicativo, xrLabel6, xrLabel55, xrLabel10, xrRichText2, xrLabel15, xrLabel3, xrLabel14, bcChaveAcesso, qrCode, lblChaveAcesso });
            ReportFooter1.Dpi = 254F;
            ReportFooter1.HeightF = 842.9156F;
            ReportFooter1.Name = "ReportFooter1";
            // 
            // lblSenha
            // 
            lblSenha.BorderDashStyle = BorderDashStyle.Dash;
            lblSenha.Borders = BorderSide.None;
            lblSenha.Dpi = 254F;
            lblSenha.Font = new Font("Arial", 14F, FontStyle.Bold);
            lblSenha.LocationFloat = new PointFloat(0F, 779.2756F);
            lblSenha.Name = "lblSenha";
            lblSenha.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            lblSenha.SizeF = new SizeF(500.004F, 5F);
            lblSenha.StylePriority.UseBorderDashStyle = false;
            lblSenha.StylePriority.UseBorders = false;
            lblSenha.StylePriority.UseFont = false;
            lblSenha.StylePriority.UsePadding = false;
            lblSenha.StylePriority.UseTextAlignment = false;
            lblSenha.TextAlignment = TextAlignment.TopCenter;
            // 
            // lblMensagemRodape
            // 
            lblMensagemRodape.Borders = BorderSide.None;
            lblMensagemRodape.Dpi = 254F;
            lblMensagemRodape.Font = new Font("Arial", 6.75F);
            lblMensagemRodape.LocationFloat = new PointFloat(0F, 793.2756F);
            lblMensagemRodape.Multiline = true;
            lblMensagemRodape.Name = "lblMensagemRodape";
            lblMensagemRodape.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            lblMensagemRodape.SizeF = new SizeF(499.9953F, 31.4108F);
            lblMensagemRodape.StylePriority.UseBorders = false;
            lblMensagemRodape.StylePriority.UseFont = false;
            lblMensagemRodape.StylePriority.UseTextAlignment = false;
            lblMensagemRodape.TextAlignment = TextAlignment.TopCenter;
            // 
            // txtAplicativo
            // 
            txtAplicativo.Dpi = 254F;
            txtAplicativo.Font = new Font("Arial", 6.3F);
            txtAplicativo.LocationFloat = new PointFloat(95.71443F, 647.0151F);
            txtAplicativo.Multiline = true;
            txtAplicativo.Name = "txtAplicativo";
            txtAplicativo.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            txtAplicativo.SizeF = new SizeF(405.0843F, 86.08447F);
            txtAplicativo.StylePriority.UseFont = false;
            txtAplicativo.StylePriority.UseTextAlignment = false;
            txtAplicativo.Text = "Consulte o QR Code pelo aplicativo De olho na nota, disponível na\r\nAppStore (Apple) e PlayStore (Android)";
            txtAplicativo.TextAlignment = TextAlignment.TopCenter;
            // 
            // xrLabel6
            // 
            xrLabel6.Dpi = 254F;
            xrLabel6.Font = new Font("Arial", 6.3F);
            xrLabel6.LocationFloat = new PointFloat(94.91068F, 744.6385F);
            xrLabel6.Multiline = true;
            xrLabel6.Name = "xrLabel6";
            xrLabel6.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel6.SizeF = new SizeF(405.0843F, 27.60486F);
            xrLabel6.StylePriority.UseFont = false;
            xrLabel6.StylePriority.UseTextAlignment = false;
            xrLabel6.Text = "* Valor aproximado dos tributos do item";
            xrLabel6.TextAlignment = TextAlignment.TopCenter;
            // 
            // xrLabel55
            // 
            xrLabel55.CanGrow = false;
            xrLabel55.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "dataHoraEmissao", "{0:dd/MM/yyyy - HH:mm:ss}") });
            xrLabel55.Dpi = 254F;
            xrLabel55.Font = new Font("Arial", 6.25F);
            xrLabel55.LocationFloat = new PointFloat(94.91068F, 587.8062F);
            xrLabel55.Name = "xrLabel55";
            xrLabel55.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel55.SizeF = new SizeF(405.0843F, 30F);
            xrLabel55.StylePriority.UseFont = false;
            xrLabel55.StylePriority.UseTextAlignment = false;
            xrLabel55.TextAlignment = TextAlignment.MiddleCenter;
            // 
            // xrLabel10
            // 
            xrLabel10.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "satNumero") });
            xrLabel10.Dpi = 254F;
            xrLabel10.Font = new Font("Arial", 6.25F);
            xrLabel10.LocationFloat = new PointFloat(94.91068F, 553.8063F);
            xrLabel10.Name = "xrLabel10";
            xrLabel10.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel10.SizeF = new SizeF(405.0843F, 33.99994F);
            xrLabel10.StylePriority.UseFont = false;
            xrLabel10.StylePriority.UseTextAlignment = false;
            xrLabel10.Text = "xrLabel10";
            xrLabel10.TextAlignment = TextAlignment.MiddleCenter;
            // 
            // xrRichText2
            // 
            xrRichText2.Dpi = 254F;
            xrRichText2.Font = new Font("Arial", 6.3F);
            xrRichText2.LocationFloat = new PointFloat(94.91068F, 434.5899F);
            xrRichText2.Name = "xrRichText2";
            xrRichText2.SerializableRtfString = resources.GetString("xrRichText2.SerializableRtfString");
            xrRichText2.SizeF = new SizeF(405.0933F, 119.2164F);
            xrRichText2.StylePriority.UseFont = false;
            // 
            // xrLabel15
            // 
            xrLabel15.Dpi = 254F;
            xrLabel15.Font = new Font("Arial", 6.25F);
            xrLabel15.LocationFloat = new PointFloat(0F, 29.55628F);
            xrLabel15.Name = "xrLabel15";
            xrLabel15.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel15.SizeF = new SizeF(385.7565F, 29.55636F);
            xrLabel15.StylePriority.UseFont = false;
            xrLabel15.StylePriority.UseTextAlignment = false;
            xrLabel15.Text = "(conforme Lei Federal 12.741/2012)";
            xrLabel15.TextAlignment = TextAlignment.MiddleLeft;
            // 
            // xrLabel3
            // 
            xrLabel3.Dpi = 254F;
            xrLabel3.Font = new Font("Arial", 6.25F);
            xrLabel3.LocationFloat = new PointFloat(0F, 0F);
            xrLabel3.Name = "xrLabel3";
            xrLabel3.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel3.SizeF = new SizeF(385.7565F, 29.55636F);
            xrLabel3.StylePriority.UseFont = false;
            xrLabel3.StylePriority.UseTextAlignment = false;
            xrLabel3.Text = "Valor aprox. dos tributos deste cupom";
            xrLabel3.TextAlignment = TextAlignment.MiddleLeft;
            // 
            // xrLabel14
            // 
            xrLabel14.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "ValorAproximadoImpostos", "{0:#0.00}") });
            xrLabel14.Dpi = 254F;
            xrLabel14.Font = new Font("Arial", 6.25F);
            xrLabel14.LocationFloat = new PointFloat(385.7565F, 0F);
            xrLabel14.Name = "xrLabel14";
            xrLabel14.Padding = new PaddingInfo(0, 16, 0, 0, 254F);
            xrLabel14.SizeF = new SizeF(114.2385F, 29.55636F);
            xrLabel14.StylePriority.UseFont = false;
            xrLabel14.StylePriority.UsePadding = false;
            xrLabel14.StylePriority.UseTextAlignment = false;
            xrLabel14.TextAlignment = TextAlignment.MiddleRight;
            // 
            // bcChaveAcesso
            // 
            bcChaveAcesso.AutoModule = true;
            bcChaveAcesso.BarCodeOrientation = BarCodeOrientation.RotateLeft;
            bcChaveAcesso.Dpi = 254F;
            bcChaveAcesso.Font = new Font("Arial", 9.75F);
            bcChaveAcesso.LocationFloat = new PointFloat(0F, 72.24335F);
            bcChaveAcesso.Module = 5.08F;
            bcChaveAcesso.Name = "bcChaveAcesso";
            bcChaveAcesso.Padding = new PaddingInfo(0, 0, 11, 10, 254F);
            bcChaveAcesso.ShowText = false;
            bcChaveAcesso.SizeF = new SizeF(90F, 700F);
            bcChaveAcesso.StylePriority.UseFont = false;
            bcChaveAcesso.StylePriority.UsePadding = false;
            bcChaveAcesso.StylePriority.UseTextAlignment = false;
            bcChaveAcesso.Symbology = code128Generator1;
            // 
            // qrCode
            // 
            qrCode.AutoModule = true;
            qrCode.Dpi = 254F;
            qrCode.LocationFloat = new PointFloat(144.7578F, 119.3232F);
            qrCode.Module = 5.08F;
            qrCode.Name = "qrCode";
            qrCode.Padding = new PaddingInfo(0, 0, 0, 0, 254F);
            qrCode.ShowText = false;
            qrCode.SizeF = new SizeF(300F, 300F);
            qrCode.StylePriority.UsePadding = false;
            qrCode.StylePriority.UseTextAlignment = false;
            qrCodeGenerator1.CompactionMode = QRCodeCompactionMode.Byte;
            qrCodeGenerator1.ErrorCorrectionLevel = QRCodeErrorCorrectionLevel.M;
            qrCodeGenerator1.Version = QRCodeVersion.Version14;
            qrCode.Symbology = qrCodeGenerator1;
            qrCode.Text = resources.GetString("qrCode.Text");
            qrCode.TextAlignment = TextAlignment.MiddleCenter;
            // 
            // lblChaveAcesso
            // 
            lblChaveAcesso.Dpi = 254F;
            lblChaveAcesso.Font = new Font("Arial", 6.25F, FontStyle.Bold);
            lblChaveAcesso.LocationFloat = new PointFloat(94.91069F, 72.24335F);
            lblChaveAcesso.Name = "lblChaveAcesso";
            lblChaveAcesso.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            lblChaveAcesso.SizeF = new SizeF(405.0843F, 34F);
            lblChaveAcesso.StylePriority.UseFont = false;
            lblChaveAcesso.StylePriority.UseTextAlignment = false;
            lblChaveAcesso.Text = "lblChaveAcesso";
            lblChaveAcesso.TextAlignment = TextAlignment.MiddleCenter;
            // 
            // meioPagamento
            // 
            meioPagamento.DataMember = "InfCFe.Pgto.MP";
            meioPagamento.Expression = resources.GetString("meioPagamento.Expression");
            meioPagamento.Name = "meioPagamento";
            // 
            // enderecoEntrega
            // 
            enderecoEntrega.Expression = "Concat([LogradouroEntrega], ', ', [NumeroEntrega], ' ', Iif(IsNullOrEmpty([ComplementoEntrega]), '', [ComplementoEntrega]), ' ', [BairroEntrega], ', ', [MunicipioEntrega], '-', [UfEntrega])";
            enderecoEntrega.Name = "enderecoEntrega";
            // 
            // DetailReport3
            // 
            DetailReport3.Bands.AddRange(new Band[] { detailObsFisco });
            DetailReport3.DataMember = "ObservacoesFisco";
            DetailReport3.DataSource = bindingSource1;
            DetailReport3.Dpi = 254F;
            DetailReport3.Level = 2;
            DetailReport3.Name = "DetailReport3";
            // 
            // detailObsFisco
            // 
            detailObsFisco.Controls.AddRange(new XRControl[] { xrLabel43 });
            detailObsFisco.Dpi = 254F;
            detailObsFisco.HeightF = 28F;
            detailObsFisco.Name = "detailObsFisco";
            // 
            // xrLabel43
            // 
            xrLabel43.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "ObservacoesFisco.Texto") });
            xrLabel43.Dpi = 254F;
            xrLabel43.Font = new Font("Arial", 6.25F);
            xrLabel43.LocationFloat = new PointFloat(0.8037415F, 0F);
            xrLabel43.Name = "xrLabel43";
            xrLabel43.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel43.SizeF = new SizeF(499.1913F, 28F);
            xrLabel43.StylePriority.UseFont = false;
            xrLabel43.StylePriority.UseTextAlignment = false;
            xrLabel43.TextAlignment = TextAlignment.MiddleLeft;
            // 
            // DetailReport4
            // 
            DetailReport4.Bands.AddRange(new Band[] { obsSimplesNacional });
            DetailReport4.Dpi = 254F;
            DetailReport4.Level = 3;
            DetailReport4.Name = "DetailReport4";
            // 
            // obsSimplesNacional
            // 
            obsSimplesNacional.Controls.AddRange(new XRControl[] { xrLabel44 });
            obsSimplesNacional.Dpi = 254F;
            obsSimplesNacional.HeightF = 57.10416F;
            obsSimplesNacional.Name = "obsSimplesNacional";
            // 
            // xrLabel44
            // 
            xrLabel44.Dpi = 254F;
            xrLabel44.Font = new Font("Arial", 6.25F);
            xrLabel44.LocationFloat = new PointFloat(0F, 0F);
            xrLabel44.Name = "xrLabel44";
            xrLabel44.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel44.SizeF = new SizeF(500.004F, 57.10416F);
            xrLabel44.StylePriority.UseFont = false;
            xrLabel44.StylePriority.UseTextAlignment = false;
            xrLabel44.Text = "\"ICMS a ser recolhido conforme LC123/2006 - Simples Nacional\"";
            xrLabel44.TextAlignment = TextAlignment.MiddleCenter;
            // 
            // cnpjEmitente
            // 
            cnpjEmitente.DisplayName = "cnpjEmitente";
            cnpjEmitente.Expression = resources.GetString("cnpjEmitente.Expression");
            cnpjEmitente.Name = "cnpjEmitente";
            // 
            // totalLiquido
            // 
            totalLiquido.DataMember = "Produtos";
            totalLiquido.DisplayName = "totalLiquido";
            totalLiquido.Expression = "[ValorTotal] - [ValorDesconto] + [ValorAcrescimo]";
            totalLiquido.Name = "totalLiquido";
            // 
            // vDesc
            // 
            vDesc.DataMember = "Produtos";
            vDesc.DisplayName = "vdesc";
            vDesc.Expression = "([ValorDesconto] * -1)";
            vDesc.Name = "vDesc";
            // 
            // codigoDescricao
            // 
            codigoDescricao.DataMember = "Produtos";
            codigoDescricao.Expression = "Iif(Len([CodigoBarras]) > 0, Concat([CodigoBarras], '  ', [Descricao]) , Concat([Codigo], '  ', [Descricao]))";
            codigoDescricao.Name = "codigoDescricao";
            // 
            // codigoDescricao22
            // 
            codigoDescricao22.DataMember = "Produtos";
            codigoDescricao22.DisplayName = "codigoDescricao22";
            codigoDescricao22.Expression = "Iif(Len([codigoDescricao]) > 22, Substring([codigoDescricao], 0 , 22) , [codigoDescricao])";
            codigoDescricao22.Name = "codigoDescricao22";
            // 
            // codigoDescricao48
            // 
            codigoDescricao48.DataMember = "Produtos";
            codigoDescricao48.Expression = "Iif(Len([codigoDescricao]) > 48, Substring([codigoDescricao], 0 , 48) , [codigoDescricao])";
            codigoDescricao48.Name = "codigoDescricao48";
            // 
            // codigoDescricaoResto
            // 
            codigoDescricaoResto.DataMember = "Produtos";
            codigoDescricaoResto.Expression = "Iif(Len([codigoDescricao]) > 48, Substring([codigoDescricao], 48) , ' ')";
            codigoDescricaoResto.Name = "codigoDescricaoResto";
            // 
            // dataHoraEmissao
            // 
            dataHoraEmissao.Expression = "AddTicks([DataEmissao],GetTimeOfDay([HoraEmissao]))";
            dataHoraEmissao.Name = "dataHoraEmissao";
            // 
            // ValorAproximadoImpostos
            // 
            ValorAproximadoImpostos.Expression = "[Produtos].Sum([Imposto.ValorImpostoAproximado])";
            ValorAproximadoImpostos.Name = "ValorAproximadoImpostos";
            // 
            // ExtratoCfeSatAutorizado56Mm57Mm58Mm
            // 
            Bands.AddRange(new Band[] { Detail, TopMargin, BottomMargin, DetailReport, ReportHeader1, DetailReport1, ReportFooter1, DetailReport3, DetailReport4 });
            CalculatedFields.AddRange(new CalculatedField[] { enderecoEmitente, satNumero, extratoNumero, meioPagamento, enderecoEntrega, cnpjEmitente, totalLiquido, vDesc, codigoDescricao, codigoDescricao22, codigoDescricao48, codigoDescricaoResto, dataHoraEmissao, ValorAproximadoImpostos });
            DataSource = bindingSource1;
            Dpi = 254F;
            FormattingRuleSheet.AddRange(new FormattingRule[] { descontoItemMaiorQueZero, descontoItemMenorIgualZero, acrescimoItemMaiorQueZero, acrescimoItemMenorIgualZero, descontoSubtotalMaiorQueZero, descontoSubtotalMenorIgualZero, acrescimoSubtotalMaiorQueZero, acrescimoSubtotalMenorIgualZero, trocoMaiorQueZero, trocoMenorIgualZero, descricaoMaiorQueVinteDois, descricaoMenorIgualVinteDois, entregaNaoInformado, contemObsFiscoDet, naoContemObsFiscoDet });
            Margins = new System.Drawing.Printing.Margins(7, 0, 0, 0);
            PageHeight = 2969;
            PageWidth = 570;
            PaperKind = System.Drawing.Printing.PaperKind.Custom;
            ReportUnit = ReportUnit.TenthsOfAMillimeter;
            RollPaper = true;
            SnapToGrid = false;
            Version = "15.2";
            ((ISupportInitialize)bindingSource1).EndInit();
            ((ISupportInitialize)xrRichText3).EndInit();
            ((ISupportInitialize)xrRichText4).EndInit();
            ((ISupportInitialize)xrRichText2).EndInit();
            ((ISupportInitialize)this).EndInit();
        }
    }
}
