/*
 * Builds a narrow DevExpress report, for a non-fiscal printer, that shows one customer's overdue
 * balance and available cashback. The constructor stores the customer and print options and builds
 * the fixed layout. Processar must then be called to bind the customer, fill the value labels,
 * choose which value groups show and render the pages. Processar calls ExibirLogotipo, which reads
 * the logged-in company to show either its logo or its name and CPF/CNPJ as text. When no customer
 * was given, Processar returns null instead of a report.
 */
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using System;
using System.Collections.Generic;
using System.Drawing;
using DevExpress.Utils;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;
using System.Drawing.Printing;
using Otus.Infraestrutura.Models;

namespace Otus.Infraestrutura.Reports
{
    /// <summary>
    /// Descriçao do relatorio
    /// </summary>
    public class RelatorioValoresCliente79Mm80Mm : XtraReport, IRelatorio
    {
        /// <summary>
        /// Cliente
        /// </summary>
        private readonly PessoaDto _pessoaDto;

        /// <summary>
        /// Saldo devedor do cliente
        /// </summary>
        private readonly decimal _saldoDevedor;

        /// <summary>
        /// Cashback do cliente
        /// </summary>
        private readonly decimal _valorCashback;
        /// <summary>
        /// Indicar se é rollPaper
        /// </summary>
        private readonly bool _rollPaper;

        /// <summary>
        /// Margem esquerda da impressora não fiscal
        /// </summary>
        private readonly int _margemEsquerdaImpressoraNaoFiscal;

        /// <summary>
        /// Indicar se o valor em atraso sera exibido no relatorio
        /// </summary>
        private readonly bool _imprimirValorAtraso;

        /// <summary>
        /// Indicar se o valor em cashback sera exibido no relatorio 
        /// </summary>
        private readonly bool _imprimirValorCashback;

        private System.ComponentModel.IContainer components;
        private DetailBand Detail;
        private TopMarginBand TopMargin;
        private BottomMarginBand BottomMargin;
        /// <summary>
        /// Design-time binding typed to PessoaDto; Processar replaces it with a one-item list
        /// holding the real customer.
        /// </summary>
        private System.Windows.Forms.BindingSource bindingSource;
        private ReportHeaderBand bandCabecalho;
        private XRLabel consumidor;
        private XRLabel lblTitulo;
        private XRLabel lblMensagemRodape;
        private GroupHeaderBand groupValorAtraso;
        private GroupHeaderBand groupValorCashback;
        private XRLabel xrLabel1;
        private XRLabel saldoDevedor;
        private XRLabel valorCashback;
        private XRLabel dataImpressao;
        private XRLabel xrLabel40;
        private XRLabel xrLabel2;
        private XRLabel xrLabel5;
        private XRLabel xrLabel7;
        private XRPictureBox logotipoEmitente;
        private XRLabel nomeEmitente;
        private XRLabel cnpjEmitente;

        /// <summary>
        /// Construtor da classe Relatorio Valores Cliente
        /// </summary>
        /// <param name="pessoa">Pessoa</param>
        /// <param name="saldoDevedor">Saldo devedor</param>
        /// <param name="valorCashback">Valor cashback</param>
        /// <param name="margemEsquerdaImpressoraNaoFiscal">Margem da impressora não fiscal</param>
        /// <param name="rollPaper">Modo rollPaper</param>
        /// <param name="imprimirValorAtraso">Imprimir valor em atraso</param>
        /// <param name="imprimirValorCashback">Imprimir valor cashback</param>
        public RelatorioValoresCliente79Mm80Mm(PessoaDto pessoa, decimal saldoDevedor, decimal valorCashback,
            int margemEsquerdaImpressoraNaoFiscal, bool rollPaper, bool imprimirValorAtraso, bool imprimirValorCashback)
        {
            _pessoaDto = pessoa;
            _saldoDevedor = saldoDevedor;
            _valorCashback = valorCashback;

            _margemEsquerdaImpressoraNaoFiscal = margemEsquerdaImpressoraNaoFiscal;
            _rollPaper = rollPaper;
            _imprimirValorAtraso = imprimirValorAtraso;
            _imprimirValorCashback = imprimirValorCashback;

            // The layout built here reads none of the stored options; they take effect only when
            // Processar runs.
            InitializeComponent();
        }

        /// <summary>
        /// Id do relatorio
        /// </summary>
        public int Id { get; set; }

        /// <summary>
        /// Descricao do relatorio
        /// </summary>
        public string Descricao => "Valores do cliente";

        /// <summary>
        /// Parametros do relatorio
        /// </summary>
        public IParametros Parametros { get; set; }

        /// <summary>
        /// Indica se v relatorio deve ser exibido no modulo de relatorios
        /// </summary>
        public bool ExibirNoModuloRelatorios => false;

        /// <summary>
        /// Metodo que processa o relatorio
        /// </summary>
        /// <returns>Relatorio processado</returns>
        public XtraReport Processar()
        {
            // Callers must check for null before printing or previewing the result.
            if (_pessoaDto == null)
                return null;

            lblMensagemRodape.Text = "Emitido por Exemplo Sistemas Ltda®  www.exemplo.example";
            // A one-item list gives the report a single data row, from which xrLabel5 and xrLabel7
            // take Nome and CpfCnpjFormatado.
            DataSource = new List<PessoaDto> { _pessoaDto };

            ExibirLogotipo();

            ShowPrintMarginsWarning = false;
            ShowPrintStatusDialog = false;
            RollPaper = _rollPaper;

            // Overrides the left margin of 50 set in InitializeComponent; the units are tenths of
            // a millimetre, so 50 means 5 mm.
            Margins.Left = _margemEsquerdaImpressoraNaoFiscal;

            dataImpressao.Text = $"Data de impressão: {DateTime.Now:d}";
            // The n2 format uses the current culture with two decimals, so under pt-BR 1234.5
            // prints as "R$ 1.234,50".
            saldoDevedor.Text = $"R$ {_saldoDevedor:n2}";
            valorCashback.Text = $"R$ {_valorCashback:n2}";

            // A group shows only when its flag is on and its amount is strictly positive, so a
            // zero or negative amount stays hidden even when printing was requested.
            groupValorAtraso.Visible = _imprimirValorAtraso && _saldoDevedor > 0;
            groupValorCashback.Visible = _imprimirValorCashback && _valorCashback > 0;

            // Renders the pages now, so all text, data and visibility must be set before this
            // call.
            CreateDocument();

            return this;
        }

        /// <summary>
        /// Carregar logotipo da empresa
        /// </summary>
        private void ExibirLogotipo()
        {
            // The company image is stored compressed and is decompressed before being turned into
            // an Image; without one, the picture box keeps its current Image.
            if (!Otus.Infraestrutura.Models.DadosSistema.EmpresaLogada.Imagem.IsNull())
                logotipoEmitente.Image =
                    HelperImage.ToImage(
                        HelperImage.Decompress(Otus.Infraestrutura.Models.DadosSistema.EmpresaLogada.Imagem));

            nomeEmitente.Text = DadosSistema.EmpresaLogada.Nome;
            // The name and CPF/CNPJ sit inside the logo's area (at heights 78 and 123 in a box 272
            // high), so they show only when there is no logo, and the logo shows only when there
            // is one.
            nomeEmitente.Visible = logotipoEmitente.Image.IsNull();

            cnpjEmitente.Text = DadosSistema.EmpresaLogada.CpfCnpjFormatado;
            cnpjEmitente.Visible = logotipoEmitente.Image.IsNull();

            logotipoEmitente.Visible = !logotipoEmitente.Image.IsNull();
        }

        protected override void Dispose(bool disposing)
        {
            // components holds the bindingSource created in InitializeComponent.
            if (disposing && components != null)
                components.Dispose();

            base.Dispose(disposing);
        }

        /// <summary>
        /// All sizes are in tenths of a millimetre at 254 Dpi. The 800-wide page minus the 50 and
        /// 46 side margins leaves 704, which matches the width of the full-width controls.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            Detail = new DetailBand();
            dataImpressao = new XRLabel();
            lblMensagemRodape = new XRLabel();
            TopMargin = new TopMarginBand();
            BottomMargin = new BottomMarginBand();
            bandCabecalho = new ReportHeaderBand();
            logotipoEmitente = new XRPictureBox();
            xrLabel40 = new XRLabel();
            xrLabel2 = new XRLabel();
            xrLabel5 = new XRLabel();
            xrLabel7 = new XRLabel();
            consumidor = new XRLabel();
            lblTitulo = new XRLabel();
            groupValorAtraso = new GroupHeaderBand();
            saldoDevedor = new XRLabel();
            groupValorCashback = new GroupHeaderBand();
            valorCashback = new XRLabel();
            xrLabel1 = new XRLabel();
            bindingSource = new System.Windows.Forms.BindingSource(components);
            nomeEmitente = new XRLabel();
            cnpjEmitente = new XRLabel();
            ((System.ComponentModel.ISupportInitialize)bindingSource).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this).BeginInit();

            // Detail
            Detail.Controls.AddRange(new XRControl[] { dataImpressao, lblMensagemRodape });
            Detail.Dpi = 254f;
            Detail.HeightF = 141.6539f;
            Detail.Name = "Detail";
            Detail.Padding = new PaddingInfo(0, 0, 0, 0, 254f);
            Detail.TextAlignment = TextAlignment.TopLeft;

            // dataImpressao
            dataImpressao.BorderDashStyle = BorderDashStyle.Dash;
            dataImpressao.Borders = BorderSide.None;
            dataImpressao.Dpi = 254f;
            dataImpressao.Font = new Font("Arial", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
            dataImpressao.LocationFloat = new PointFloat(0f, 45.85902f);
            dataImpressao.Name = "dataImpressao";
            dataImpressao.Padding = new PaddingInfo(5, 5, 0, 0, 254f);
            dataImpressao.SizeF = new SizeF(704f, 45.64275f);
            dataImpressao.StylePriority.UseBorderDashStyle = false;
            dataImpressao.StylePriority.UseBorders = false;
            dataImpressao.StylePriority.UseFont = false;
            dataImpressao.StylePriority.UsePadding = false;
            dataImpressao.StylePriority.UseTextAlignment = false;
            dataImpressao.TextAlignment = TextAlignment.MiddleCenter;

            // lblMensagemRodape
            lblMensagemRodape.Borders = BorderSide.None;
            lblMensagemRodape.CanGrow = false;
            lblMensagemRodape.Dpi = 254f;
            lblMensagemRodape.Font = new Font("Arial", 6.75f);
            lblMensagemRodape.LocationFloat = new PointFloat(3.099442E-06f, 110.2431f);
            lblMensagemRodape.Multiline = true;
            lblMensagemRodape.Name = "lblMensagemRodape";
            lblMensagemRodape.Padding = new PaddingInfo(5, 5, 0, 0, 254f);
            lblMensagemRodape.SizeF = new SizeF(703.9979f, 31.41081f);
            lblMensagemRodape.StylePriority.UseBorders = false;
            lblMensagemRodape.StylePriority.UseFont = false;
            lblMensagemRodape.StylePriority.UseTextAlignment = false;
            lblMensagemRodape.TextAlignment = TextAlignment.TopCenter;

            // TopMargin
            TopMargin.Dpi = 254f;
            TopMargin.HeightF = 0f;
            TopMargin.Name = "TopMargin";
            TopMargin.Padding = new PaddingInfo(0, 0, 0, 0, 254f);
            TopMargin.TextAlignment = TextAlignment.TopLeft;

            // BottomMargin
            BottomMargin.Dpi = 254f;
            BottomMargin.HeightF = 19f;
            BottomMargin.Name = "BottomMargin";
            BottomMargin.Padding = new PaddingInfo(0, 0, 0, 0, 254f);
            BottomMargin.TextAlignment = TextAlignment.TopLeft;

            // bandCabecalho
            bandCabecalho.Controls.AddRange(new XRControl[]
            {
                nomeEmitente, cnpjEmitente, logotipoEmitente, xrLabel40, xrLabel2, xrLabel5, xrLabel7, consumidor
            });
            bandCabecalho.Dpi = 254f;
            bandCabecalho.Font = new Font("Arial", 8f);
            bandCabecalho.HeightF = 420.5409f;
            bandCabecalho.Name = "bandCabecalho";
            bandCabecalho.StylePriority.UseFont = false;

            // logotipoEmitente
            logotipoEmitente.Borders = BorderSide.None;
            logotipoEmitente.Dpi = 254f;
            logotipoEmitente.LocationFloat = new PointFloat(0.4097376f, 0f);
            logotipoEmitente.Name = "logotipoEmitente";
            logotipoEmitente.SizeF = new SizeF(703.588f, 272.3542f);
            logotipoEmitente.Sizing = ImageSizeMode.StretchImage;
            logotipoEmitente.StylePriority.UseBorders = false;

            // xrLabel40
            xrLabel40.BorderDashStyle = BorderDashStyle.Dash;
            xrLabel40.Borders = BorderSide.None;
            xrLabel40.Dpi = 254f;
            xrLabel40.Font = new Font("Arial", 8f, FontStyle.Regular, GraphicsUnit.Point, 0);
            xrLabel40.LocationFloat = new PointFloat(14.41706f, 332.7284f);
            xrLabel40.Name = "xrLabel40";
            xrLabel40.Padding = new PaddingInfo(5, 0, 0, 0, 254f);
            xrLabel40.SizeF = new SizeF(109.938f, 32f);
            xrLabel40.StylePriority.UseBorderDashStyle = false;
            xrLabel40.StylePriority.UseBorders = false;
            xrLabel40.StylePriority.UseFont = false;
            xrLabel40.StylePriority.UsePadding = false;
            xrLabel40.Text = "NOME:";

            // xrLabel2
            xrLabel2.BorderDashStyle = BorderDashStyle.Dash;
            xrLabel2.Borders = BorderSide.None;
            xrLabel2.Dpi = 254f;
            xrLabel2.Font = new Font("Arial", 8f, FontStyle.Regular, GraphicsUnit.Point, 0);
            xrLabel2.LocationFloat = new PointFloat(14.41706f, 364.7284f);
            xrLabel2.Name = "xrLabel2";
            xrLabel2.Padding = new PaddingInfo(5, 0, 0, 0, 254f);
            xrLabel2.SizeF = new SizeF(156.2389f, 32f);
            xrLabel2.StylePriority.UseBorderDashStyle = false;
            xrLabel2.StylePriority.UseBorders = false;
            xrLabel2.StylePriority.UseFont = false;
            xrLabel2.StylePriority.UsePadding = false;
            xrLabel2.Text = "CPF/CNPJ:";

            // xrLabel5
            xrLabel5.BorderDashStyle = BorderDashStyle.Dash;
            xrLabel5.Borders = BorderSide.None;
            xrLabel5.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Nome") });
            xrLabel5.Dpi = 254f;
            xrLabel5.Font = new Font("Arial", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
            xrLabel5.LocationFloat = new PointFloat(124.3551f, 332.7284f);
            xrLabel5.Name = "xrLabel5";
            xrLabel5.Padding = new PaddingInfo(5, 0, 0, 0, 254f);
            xrLabel5.SizeF = new SizeF(579.6429f, 32f);
            xrLabel5.StylePriority.UseBorderDashStyle = false;
            xrLabel5.StylePriority.UseBorders = false;
            xrLabel5.StylePriority.UseFont = false;
            xrLabel5.StylePriority.UsePadding = false;

            // xrLabel7
            xrLabel7.BorderDashStyle = BorderDashStyle.Dash;
            xrLabel7.Borders = BorderSide.None;
            xrLabel7.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "CpfCnpjFormatado") });
            xrLabel7.Dpi = 254f;
            xrLabel7.Font = new Font("Arial", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
            xrLabel7.LocationFloat = new PointFloat(170.656f, 364.7284f);
            xrLabel7.Name = "xrLabel7";
            xrLabel7.Padding = new PaddingInfo(5, 0, 0, 0, 254f);
            xrLabel7.SizeF = new SizeF(533.3422f, 32.00003f);
            xrLabel7.StylePriority.UseBorderDashStyle = false;
            xrLabel7.StylePriority.UseBorders = false;
            xrLabel7.StylePriority.UseFont = false;
            xrLabel7.StylePriority.UsePadding = false;

            // consumidor
            consumidor.BackColor = Color.Gainsboro;
            consumidor.BorderDashStyle = BorderDashStyle.Solid;
            consumidor.Borders = BorderSide.None;
            consumidor.Dpi = 254f;
            consumidor.Font = new Font("Arial", 9f, FontStyle.Bold);
            consumidor.LocationFloat = new PointFloat(0f, 272.3542f);
            consumidor.Name = "consumidor";
            consumidor.Padding = new PaddingInfo(5, 5, 0, 0, 254f);
            consumidor.SizeF = new SizeF(703.9978f, 50.37413f);
            consumidor.StylePriority.UseBackColor = false;
            consumidor.StylePriority.UseBorderDashStyle = false;
            consumidor.StylePriority.UseBorders = false;
            consumidor.StylePriority.UseFont = false;
            consumidor.StylePriority.UseTextAlignment = false;
            consumidor.Text = "CLIENTE";
            consumidor.TextAlignment = TextAlignment.MiddleCenter;

            // lblTitulo
            lblTitulo.BackColor = Color.Gainsboro;
            lblTitulo.BorderDashStyle = BorderDashStyle.Solid;
            lblTitulo.Borders = BorderSide.None;
            lblTitulo.Dpi = 254f;
            lblTitulo.Font = new Font("Arial", 9f, FontStyle.Bold);
            lblTitulo.LocationFloat = new PointFloat(0.4097304f, 0f);
            lblTitulo.Multiline = true;
            lblTitulo.Name = "lblTitulo";
            lblTitulo.Padding = new PaddingInfo(5, 5, 0, 0, 254f);
            lblTitulo.SizeF = new SizeF(703.5881f, 49.44812f);
            lblTitulo.StylePriority.UseBackColor = false;
            lblTitulo.StylePriority.UseBorderDashStyle = false;
            lblTitulo.StylePriority.UseBorders = false;
            lblTitulo.StylePriority.UseFont = false;
            lblTitulo.StylePriority.UseTextAlignment = false;
            lblTitulo.Text = "SALDO DEVEDOR";
            lblTitulo.TextAlignment = TextAlignment.MiddleCenter;

            // groupValorAtraso
            groupValorAtraso.Controls.AddRange(new XRControl[] { saldoDevedor, lblTitulo });
            groupValorAtraso.Dpi = 254f;
            groupValorAtraso.HeightF = 136.3411f;
            groupValorAtraso.Level = 1;
            groupValorAtraso.Name = "groupValorAtraso";

            // saldoDevedor
            saldoDevedor.Dpi = 254f;
            saldoDevedor.Font = new Font("Arial", 9.75f, FontStyle.Bold, GraphicsUnit.Point, 0);
            saldoDevedor.LocationFloat = new PointFloat(0.4097274f, 49.44811f);
            saldoDevedor.Name = "saldoDevedor";
            saldoDevedor.Padding = new PaddingInfo(5, 16, 0, 0, 254f);
            saldoDevedor.SizeF = new SizeF(703.588f, 86.89299f);
            saldoDevedor.StylePriority.UseFont = false;
            saldoDevedor.StylePriority.UsePadding = false;
            saldoDevedor.StylePriority.UseTextAlignment = false;
            saldoDevedor.TextAlignment = TextAlignment.MiddleCenter;

            // groupValorCashback
            groupValorCashback.Controls.AddRange(new XRControl[] { valorCashback, xrLabel1 });
            groupValorCashback.Dpi = 254f;
            groupValorCashback.HeightF = 136.6212f;
            groupValorCashback.Name = "groupValorCashback";

            // valorCashback
            valorCashback.Dpi = 254f;
            valorCashback.Font = new Font("Arial", 9.75f, FontStyle.Bold, GraphicsUnit.Point, 0);
            valorCashback.LocationFloat = new PointFloat(0f, 48.57774f);
            valorCashback.Name = "valorCashback";
            valorCashback.Padding = new PaddingInfo(5, 16, 0, 0, 254f);
            valorCashback.SizeF = new SizeF(703.9981f, 88.04347f);
            valorCashback.StylePriority.UseFont = false;
            valorCashback.StylePriority.UsePadding = false;
            valorCashback.StylePriority.UseTextAlignment = false;
            valorCashback.TextAlignment = TextAlignment.MiddleCenter;

            // xrLabel1
            xrLabel1.BackColor = Color.Gainsboro;
            xrLabel1.BorderDashStyle = BorderDashStyle.Solid;
            xrLabel1.Borders = BorderSide.None;
            xrLabel1.Dpi = 254f;
            xrLabel1.Font = new Font("Arial", 9f, FontStyle.Bold);
            xrLabel1.LocationFloat = new PointFloat(0.4097304f, 0f);
            xrLabel1.Multiline = true;
            xrLabel1.Name = "xrLabel1";
            xrLabel1.Padding = new PaddingInfo(5, 5, 0, 0, 254f);
            xrLabel1.SizeF = new SizeF(703.5903f, 48.57776f);
            xrLabel1.StylePriority.UseBackColor = false;
            xrLabel1.StylePriority.UseBorderDashStyle = false;
            xrLabel1.StylePriority.UseBorders = false;
            xrLabel1.StylePriority.UseFont = false;
            xrLabel1.StylePriority.UseTextAlignment = false;
            xrLabel1.Text = "CASHBACK DISPONÍVEL";
            xrLabel1.TextAlignment = TextAlignment.MiddleCenter;

            // bindingSource
            bindingSource.DataSource = typeof(PessoaDto);

            // nomeEmitente
            nomeEmitente.BorderDashStyle = BorderDashStyle.Solid;
            nomeEmitente.Borders = BorderSide.None;
            nomeEmitente.Dpi = 254f;
            nomeEmitente.Font = new Font("Segoe UI Semibold", 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
            nomeEmitente.LocationFloat = new PointFloat(0.4097376f, 77.95793f);
            nomeEmitente.Name = "nomeEmitente";
            nomeEmitente.Padding = new PaddingInfo(5, 5, 0, 0, 254f);
            nomeEmitente.SizeF = new SizeF(703.588f, 45.00002f);
            nomeEmitente.StylePriority.UseBorderDashStyle = false;
            nomeEmitente.StylePriority.UseBorders = false;
            nomeEmitente.StylePriority.UseFont = false;
            nomeEmitente.StylePriority.UseTextAlignment = false;
            nomeEmitente.Text = "nomeEmitente";
            nomeEmitente.TextAlignment = TextAlignment.TopCenter;
            nomeEmitente.Visible = false;

            // cnpjEmitente
            cnpjEmitente.Dpi = 254f;
            cnpjEmitente.Font = new Font("Segoe UI Semibold", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
            cnpjEmitente.LocationFloat = new PointFloat(0.4097376f, 122.9579f);
            cnpjEmitente.Name = "cnpjEmitente";
            cnpjEmitente.Padding = new PaddingInfo(5, 5, 0, 0, 254f);
            cnpjEmitente.SizeF = new SizeF(703.1877f, 45f);
            cnpjEmitente.StylePriority.UseFont = false;
            cnpjEmitente.StylePriority.UseTextAlignment = false;
            cnpjEmitente.Text = "cnpjEmitente";
            cnpjEmitente.TextAlignment = TextAlignment.TopCenter;
            cnpjEmitente.Visible = false;

            // RelatorioValoresCliente79Mm80Mm
            Bands.AddRange(new Band[]
            {
                Detail, TopMargin, BottomMargin, bandCabecalho, groupValorAtraso, groupValorCashback
            });
            DataSource = bindingSource;
            Dpi = 254f;
            Margins = new Margins(50, 46, 0, 19);
            Padding = new PaddingInfo(5, 0, 0, 0, 254f);
            PageHeight = 2969;
            PageWidth = 800;
            PaperKind = PaperKind.Custom;
            ReportUnit = ReportUnit.TenthsOfAMillimeter;
            Version = "15.2";
            ((System.ComponentModel.ISupportInitialize)bindingSource).EndInit();
            ((System.ComponentModel.ISupportInitialize)this).EndInit();
        }
    }
}
