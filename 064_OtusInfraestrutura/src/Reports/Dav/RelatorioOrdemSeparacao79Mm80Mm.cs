/*
 * Prints a separation order for one movement on a narrow roll. The constructor deep-copies the
 * movement and stores the items and print settings. Processar then merges items that share a
 * product id, binds the copy as the only data row, fills the sector banner, picks logo or emitter
 * text, applies margin and roll settings, and renders. InitializeComponent lays out the header, an
 * item list bound to "Itens" showing only non-cancelled rows, a totals band and a footer.
 * Processar must be called after construction before the report is printed.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.Linq;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.Models.DadosSistema;

namespace Otus.Infraestrutura.Reports.Dav
{
    public class RelatorioOrdemSeparacao79Mm80Mm : XtraReport, IRelatorio
    {
        #region Propriedades

        /// <summary>
        /// Deep copy made in the constructor, so replacing its Itens in Processar leaves the
        /// caller's movement untouched.
        /// </summary>
        private readonly MovimentacaoDto _movimentacaoDto;
        private readonly IEnumerable<ItemDto> _itens;
        private readonly string _ambienteImpressao;
        private readonly string _quantidadeAgrupamentos;
        /// <summary>
        /// Left margin in the report's tenths of a millimetre; it replaces the designer value of
        /// 50.
        /// </summary>
        private readonly int _margemEsquerdaImpressoraNaoFiscal;
        private readonly bool _rollPaper;
        public int Id { get; set; }

        public string Descricao
        {
            get { return "Ordem de separação de itens"; }
        }

        public IParametros Parametros { get; set; }

        public bool ExibirNoModuloRelatorios
        {
            // Keeps this report out of the reports module listing.
            get { return false; }
        }

        #endregion

        #region Controles

        private IContainer components;
        private DetailBand Detail;
        private TopMarginBand TopMargin;
        private BottomMarginBand BottomMargin;
        private System.Windows.Forms.BindingSource bindingSource;
        private DetailReportBand DetalheDaVenda;
        private DetailBand bandaItens;
        private ReportHeaderBand bandCabecalho;
        private XRLabel xrLabel18;
        private XRLabel xrLabel16;
        private GroupHeaderBand cabecalhoItens;
        private XRLabel lblTituloQuantidade;
        private XRLabel xrLabel23;
        private XRLabel xrLabel22;
        private XRRichText xrRichText11;
        private XRLabel consumidor;
        private XRLabel lblTitulo;
        private XRPictureBox logotipoEmitente;
        private XRRichText xrRichText13;
        private XRRichText xrRichText9;
        private XRRichText lblNomeFantasia;
        private XRRichText xrRichText19;
        private XRRichText xrRichText18;
        private GroupFooterBand GroupFooter1;
        private XRLabel xrLabel1;
        private XRLabel xrLabel2;
        private XRLabel xrLabel40;
        private XRLabel xrLabel41;
        private DetailReportBand DetailReport;
        private DetailBand Detail1;
        private XRRichText xrRichText12;
        private XRPanel painelEmitente;
        private XRLabel xrLabel3;
        private XRRichText xrRichText2;
        private XRRichText xrRichText3;
        private XRRichText xrRichText4;
        private XRRichText xrRichText10;
        private XRRichText xrRichText5;
        private XRLabel lblInformacaoRestante;
        private XRLine xrLine1;
        private XRLabel lblMensagemRodape;
        private XRLabel xrLabel4;
        private XRLabel lblSetor;

        #endregion

        #region Construtor

        /// <summary>
        /// Construtor para o relatório.
        /// </summary>
        /// <param name="movimentacaoDto"></param>
        public RelatorioOrdemSeparacao79Mm80Mm(MovimentacaoDto movimentacaoDto, IEnumerable<ItemDto> itens, string ambienteImpressao, string quantidadeAgrupamentos, int margemEsquerdaImpressoraNaoFiscal, bool rollPaper)
        {
            // The copy is what later makes the Itens assignment in Processar safe for the caller's
            // object.
            _movimentacaoDto = NClone.Clone.ObjectGraph(movimentacaoDto);
            _itens = itens;
            _ambienteImpressao = ambienteImpressao;
            _quantidadeAgrupamentos = quantidadeAgrupamentos;
            _margemEsquerdaImpressoraNaoFiscal = margemEsquerdaImpressoraNaoFiscal;
            _rollPaper = rollPaper;
            InitializeComponent();
        }

        #endregion

        #region Métodos

        /// <summary>
        /// Processa o relatório definindo os parâmetros do documento.
        /// </summary>
        /// <returns>O relatório preenchido</returns>
        public XtraReport Processar()
        {
            // Callers get null instead of a report when no movement was given, so they must check
            // the result.
            if (ReferenceEquals(_movimentacaoDto, null)) return null;

            lblMensagemRodape.Text = "Emitido por ZenriZo Tecnologia Ltda®  www.zenrizo.com.br";

            // Items with the same ProdutoServico.Id collapse into one line, e.g. two entries of
            // product 7 with 2 and 3.5 become one line with 5.5.
            var itensAgrupados = HelperIEnumerable.ToListEmptyWhenNull(_itens
                .GroupBy(x => x.ProdutoServico.Id)
                .Select(g =>
                {
                    // The kept object is the caller's first item of the group, so its Quantidade
                    // is overwritten with the group sum.
                    var item = g.First();
                    item.Quantidade = g.Sum(x => x.Quantidade);
                    return item;
                }));

            _movimentacaoDto.Itens = new List<ItemDto>(itensAgrupados);
            // A one-element list makes the header and totals print once, while the item band walks
            // the Itens of that single row.
            DataSource = new List<MovimentacaoDto> { _movimentacaoDto };

            // Ambient and grouping count are joined with one space; a null value formats as empty
            // text.
            lblSetor.Text = $"{_ambienteImpressao} {_quantidadeAgrupamentos}";
            ExibirLogotipo();
            ShowPrintMarginsWarning = false;
            ShowPrintStatusDialog = false;
            Margins.Left = _margemEsquerdaImpressoraNaoFiscal;
            RollPaper = _rollPaper;
            // Renders the pages now, so every property above must be set first; the returned
            // report is ready to print or preview.
            CreateDocument();

            return this;
        }

        /// <summary>
        /// Exibe a logomarca do emitente
        /// </summary>
        private void ExibirLogotipo()
        {
            // Hidden by default so a missing or undecodable image leaves only the emitter text
            // panel visible.
            logotipoEmitente.Visible = false;

            if (HelperObject.IsNull(EmpresaLogada.Imagem) || EmpresaLogada.Imagem.Length == 0) return;

            logotipoEmitente.Image = EmpresaLogada.Imagem.Decompress().ToImage();

            // Decompression or conversion may yield no image; the text panel then stays.
            if (logotipoEmitente.Image == null) return;

            logotipoEmitente.Visible = true;
            // Logo and emitter text share the top of the header, so only one of them is shown.
            painelEmitente.Visible = false;
        }

        /// <summary>
        /// Para não exibir o campo caso não tenha nome fantasia
        /// </summary>
        private void lblNomeFantasia_BeforePrint(object sender, PrintEventArgs e)
        {
            // Skips printing the trading-name block when it is null or empty; Pessoa and Juridica
            // must be present.
            e.Cancel = string.IsNullOrEmpty(_movimentacaoDto.Pessoa.Juridica.NomeFantasia);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Designer

        /// <summary>
        /// Units are tenths of a millimetre at 254 dpi. The page is 800 wide, which is 80 mm, and
        /// the margins of 50 and 46 leave about 704 for controls about 702 wide. DetailReport at
        /// level 1 prints the item and quantity totals once after the items.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            var resources = new ComponentResourceManager(typeof(RelatorioOrdemSeparacao79Mm80Mm));
            this.Detail = new DetailBand();
            this.TopMargin = new TopMarginBand();
            this.BottomMargin = new BottomMarginBand();
            this.DetalheDaVenda = new DetailReportBand();
            this.bandaItens = new DetailBand();
            this.xrLine1 = new XRLine();
            this.lblInformacaoRestante = new XRLabel();
            this.xrLabel18 = new XRLabel();
            this.xrLabel16 = new XRLabel();
            this.cabecalhoItens = new GroupHeaderBand();
            this.lblTituloQuantidade = new XRLabel();
            this.xrLabel23 = new XRLabel();
            this.xrLabel22 = new XRLabel();
            this.bindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.bandCabecalho = new ReportHeaderBand();
            this.lblSetor = new XRLabel();
            this.xrLabel4 = new XRLabel();
            this.xrRichText19 = new XRRichText();
            this.xrRichText18 = new XRRichText();
            this.lblNomeFantasia = new XRRichText();
            this.xrRichText13 = new XRRichText();
            this.xrRichText9 = new XRRichText();
            this.painelEmitente = new XRPanel();
            this.xrLabel3 = new XRLabel();
            this.xrRichText2 = new XRRichText();
            this.xrRichText3 = new XRRichText();
            this.xrRichText4 = new XRRichText();
            this.xrRichText10 = new XRRichText();
            this.xrRichText5 = new XRRichText();
            this.lblTitulo = new XRLabel();
            this.logotipoEmitente = new XRPictureBox();
            this.consumidor = new XRLabel();
            this.xrRichText11 = new XRRichText();
            this.GroupFooter1 = new GroupFooterBand();
            this.lblMensagemRodape = new XRLabel();
            this.xrRichText12 = new XRRichText();
            this.xrLabel40 = new XRLabel();
            this.xrLabel41 = new XRLabel();
            this.xrLabel1 = new XRLabel();
            this.xrLabel2 = new XRLabel();
            this.DetailReport = new DetailReportBand();
            this.Detail1 = new DetailBand();
            ((ISupportInitialize)this.bindingSource).BeginInit();
            ((ISupportInitialize)this.xrRichText19).BeginInit();
            ((ISupportInitialize)this.xrRichText18).BeginInit();
            ((ISupportInitialize)this.lblNomeFantasia).BeginInit();
            ((ISupportInitialize)this.xrRichText13).BeginInit();
            ((ISupportInitialize)this.xrRichText9).BeginInit();
            ((ISupportInitialize)this.xrRichText2).BeginInit();
            ((ISupportInitialize)this.xrRichText3).BeginInit();
            ((ISupportInitialize)this.xrRichText4).BeginInit();
            ((ISupportInitialize)this.xrRichText10).BeginInit();
            ((ISupportInitialize)this.xrRichText5).BeginInit();
            ((ISupportInitialize)this.xrRichText11).BeginInit();
            ((ISupportInitialize)this.xrRichText12).BeginInit();
            ((ISupportInitialize)this).BeginInit();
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
            this.TopMargin.HeightF = 0F;
            this.TopMargin.Name = "TopMargin";
            this.TopMargin.Padding = new PaddingInfo(0, 0, 0, 0, 254F);
            this.TopMargin.TextAlignment = TextAlignment.TopLeft;
            //
            // BottomMargin
            //
            this.BottomMargin.Dpi = 254F;
            this.BottomMargin.HeightF = 19.09915F;
            this.BottomMargin.Name = "BottomMargin";
            this.BottomMargin.Padding = new PaddingInfo(0, 0, 0, 0, 254F);
            this.BottomMargin.TextAlignment = TextAlignment.TopLeft;
            //
            // DetalheDaVenda
            //
            this.DetalheDaVenda.Bands.AddRange(new Band[] { this.bandaItens, this.cabecalhoItens });
            this.DetalheDaVenda.DataMember = "Itens";
            this.DetalheDaVenda.DataSource = this.bindingSource;
            this.DetalheDaVenda.Dpi = 254F;
            this.DetalheDaVenda.FilterString = "[Cancelado] = False";
            this.DetalheDaVenda.Level = 0;
            this.DetalheDaVenda.Name = "DetalheDaVenda";
            //
            // bandaItens
            //
            this.bandaItens.Controls.AddRange(new XRControl[] { this.xrLine1, this.lblInformacaoRestante, this.xrLabel18, this.xrLabel16 });
            this.bandaItens.Dpi = 254F;
            this.bandaItens.Font = new Font("Times New Roman", 7F);
            this.bandaItens.HeightF = 30F;
            this.bandaItens.Name = "bandaItens";
            this.bandaItens.StylePriority.UseFont = false;
            //
            // xrLine1
            //
            this.xrLine1.BorderDashStyle = BorderDashStyle.Dot;
            this.xrLine1.Borders = BorderSide.None;
            this.xrLine1.Dpi = 254F;
            this.xrLine1.LineStyle = System.Drawing.Drawing2D.DashStyle.Dot;
            this.xrLine1.LineWidth = 3;
            this.xrLine1.LocationFloat = new DevExpress.Utils.PointFloat(0F, 25F);
            this.xrLine1.Name = "xrLine1";
            this.xrLine1.SizeF = new SizeF(701.9989F, 5F);
            this.xrLine1.StylePriority.UseBorderDashStyle = false;
            this.xrLine1.StylePriority.UseBorders = false;
            //
            // lblInformacaoRestante
            //
            this.lblInformacaoRestante.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Itens.QuantidadeRestanteImportacaoParcial", "{0:#0.000#}") });
            this.lblInformacaoRestante.Dpi = 254F;
            this.lblInformacaoRestante.Font = new Font("Arial", 7.2F);
            this.lblInformacaoRestante.LocationFloat = new DevExpress.Utils.PointFloat(589.1934F, 0F);
            this.lblInformacaoRestante.Name = "lblInformacaoRestante";
            this.lblInformacaoRestante.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.lblInformacaoRestante.SizeF = new SizeF(112.8058F, 25F);
            this.lblInformacaoRestante.StylePriority.UseFont = false;
            this.lblInformacaoRestante.StylePriority.UseTextAlignment = false;
            this.lblInformacaoRestante.TextAlignment = TextAlignment.TopRight;
            //
            // xrLabel18
            //
            this.xrLabel18.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Itens.UnidadeMedida.Sigla") });
            this.xrLabel18.Dpi = 254F;
            this.xrLabel18.Font = new Font("Arial", 7.2F);
            this.xrLabel18.LocationFloat = new DevExpress.Utils.PointFloat(513.7428F, 0F);
            this.xrLabel18.Name = "xrLabel18";
            this.xrLabel18.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel18.SizeF = new SizeF(75.45059F, 25F);
            this.xrLabel18.StylePriority.UseFont = false;
            //
            // xrLabel16
            //
            this.xrLabel16.AutoWidth = true;
            this.xrLabel16.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Itens.DescricaoObservacaoToText") });
            this.xrLabel16.Dpi = 254F;
            this.xrLabel16.Font = new Font("Arial", 7.2F);
            this.xrLabel16.LocationFloat = new DevExpress.Utils.PointFloat(0.001153492F, 0F);
            this.xrLabel16.Multiline = true;
            this.xrLabel16.Name = "xrLabel16";
            this.xrLabel16.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel16.SizeF = new SizeF(513.7416F, 25F);
            this.xrLabel16.StylePriority.UseFont = false;
            this.xrLabel16.StylePriority.UsePadding = false;
            this.xrLabel16.StylePriority.UseTextAlignment = false;
            this.xrLabel16.TextAlignment = TextAlignment.TopLeft;
            //
            // cabecalhoItens
            //
            this.cabecalhoItens.Controls.AddRange(new XRControl[] { this.lblTituloQuantidade, this.xrLabel23, this.xrLabel22 });
            this.cabecalhoItens.Dpi = 254F;
            this.cabecalhoItens.Font = new Font("Arial", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.cabecalhoItens.HeightF = 28F;
            this.cabecalhoItens.Name = "cabecalhoItens";
            this.cabecalhoItens.StylePriority.UseFont = false;
            //
            // lblTituloQuantidade
            //
            this.lblTituloQuantidade.BorderDashStyle = BorderDashStyle.Dash;
            this.lblTituloQuantidade.Borders = BorderSide.Top;
            this.lblTituloQuantidade.Dpi = 254F;
            this.lblTituloQuantidade.Font = new Font("Arial", 6.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.lblTituloQuantidade.LocationFloat = new DevExpress.Utils.PointFloat(589.1934F, 0F);
            this.lblTituloQuantidade.Name = "lblTituloQuantidade";
            this.lblTituloQuantidade.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.lblTituloQuantidade.SizeF = new SizeF(112.8046F, 28F);
            this.lblTituloQuantidade.StylePriority.UseBorderDashStyle = false;
            this.lblTituloQuantidade.StylePriority.UseBorders = false;
            this.lblTituloQuantidade.StylePriority.UseFont = false;
            this.lblTituloQuantidade.StylePriority.UsePadding = false;
            this.lblTituloQuantidade.StylePriority.UseTextAlignment = false;
            this.lblTituloQuantidade.Text = "QTD";
            this.lblTituloQuantidade.TextAlignment = TextAlignment.BottomRight;
            //
            // xrLabel23
            //
            this.xrLabel23.BorderDashStyle = BorderDashStyle.Dash;
            this.xrLabel23.Borders = BorderSide.Top;
            this.xrLabel23.Dpi = 254F;
            this.xrLabel23.Font = new Font("Arial", 6.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.xrLabel23.LocationFloat = new DevExpress.Utils.PointFloat(513.7427F, 0F);
            this.xrLabel23.Name = "xrLabel23";
            this.xrLabel23.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel23.SizeF = new SizeF(75.45062F, 28F);
            this.xrLabel23.StylePriority.UseBorderDashStyle = false;
            this.xrLabel23.StylePriority.UseBorders = false;
            this.xrLabel23.StylePriority.UseFont = false;
            this.xrLabel23.StylePriority.UsePadding = false;
            this.xrLabel23.StylePriority.UseTextAlignment = false;
            this.xrLabel23.Text = "UND";
            this.xrLabel23.TextAlignment = TextAlignment.BottomLeft;
            //
            // xrLabel22
            //
            this.xrLabel22.BorderDashStyle = BorderDashStyle.Dash;
            this.xrLabel22.Borders = BorderSide.Top;
            this.xrLabel22.Dpi = 254F;
            this.xrLabel22.Font = new Font("Arial", 6.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.xrLabel22.LocationFloat = new DevExpress.Utils.PointFloat(0.001153492F, 0F);
            this.xrLabel22.Name = "xrLabel22";
            this.xrLabel22.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel22.SizeF = new SizeF(513.7416F, 28F);
            this.xrLabel22.StylePriority.UseBorderDashStyle = false;
            this.xrLabel22.StylePriority.UseBorders = false;
            this.xrLabel22.StylePriority.UseFont = false;
            this.xrLabel22.StylePriority.UsePadding = false;
            this.xrLabel22.StylePriority.UseTextAlignment = false;
            this.xrLabel22.Text = "DESCRIÇÃO";
            this.xrLabel22.TextAlignment = TextAlignment.BottomLeft;
            //
            // bindingSource
            //
            this.bindingSource.DataSource = typeof(MovimentacaoDto);
            //
            // bandCabecalho
            //
            this.bandCabecalho.Controls.AddRange(new XRControl[] { this.lblSetor, this.xrLabel4, this.xrRichText19, this.xrRichText18, this.lblNomeFantasia, this.xrRichText13, this.xrRichText9, this.painelEmitente, this.lblTitulo, this.logotipoEmitente, this.consumidor, this.xrRichText11 });
            this.bandCabecalho.Dpi = 254F;
            this.bandCabecalho.Font = new Font("Arial", 8F);
            this.bandCabecalho.HeightF = 504.0274F;
            this.bandCabecalho.Name = "bandCabecalho";
            this.bandCabecalho.StylePriority.UseFont = false;
            //
            // lblSetor
            //
            this.lblSetor.BackColor = Color.Gainsboro;
            this.lblSetor.BorderDashStyle = BorderDashStyle.Solid;
            this.lblSetor.Dpi = 254F;
            this.lblSetor.Font = new Font("Arial", 9F, FontStyle.Bold);
            this.lblSetor.LocationFloat = new DevExpress.Utils.PointFloat(0F, 272.9199F);
            this.lblSetor.Multiline = true;
            this.lblSetor.Name = "lblSetor";
            this.lblSetor.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.lblSetor.SizeF = new SizeF(701.9979F, 37.8365F);
            this.lblSetor.StylePriority.UseBackColor = false;
            this.lblSetor.StylePriority.UseBorderDashStyle = false;
            this.lblSetor.StylePriority.UseFont = false;
            this.lblSetor.StylePriority.UseTextAlignment = false;
            this.lblSetor.Text = "SETOR";
            this.lblSetor.TextAlignment = TextAlignment.TopCenter;
            //
            // xrLabel4
            //
            this.xrLabel4.Borders = BorderSide.None;
            this.xrLabel4.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "DataHoraEmissao", "{0:dd/MM/yyyy HH:mm}") });
            this.xrLabel4.Dpi = 254F;
            this.xrLabel4.Font = new Font("Arial", 8F);
            this.xrLabel4.LocationFloat = new DevExpress.Utils.PointFloat(127.8531F, 343.0272F);
            this.xrLabel4.Name = "xrLabel4";
            this.xrLabel4.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel4.SizeF = new SizeF(574.1456F, 32.00003F);
            this.xrLabel4.StylePriority.UseBorders = false;
            this.xrLabel4.StylePriority.UseFont = false;
            this.xrLabel4.StylePriority.UseTextAlignment = false;
            this.xrLabel4.TextAlignment = TextAlignment.MiddleLeft;
            //
            // xrRichText19
            //
            this.xrRichText19.Dpi = 254F;
            this.xrRichText19.Font = new Font("Arial", 8F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.xrRichText19.LocationFloat = new DevExpress.Utils.PointFloat(0F, 472.0273F);
            this.xrRichText19.Name = "xrRichText19";
            this.xrRichText19.SerializableRtfString = resources.GetString("xrRichText19.SerializableRtfString");
            this.xrRichText19.SizeF = new SizeF(702.0001F, 32.00006F);
            this.xrRichText19.StylePriority.UseFont = false;
            //
            // xrRichText18
            //
            this.xrRichText18.Dpi = 254F;
            this.xrRichText18.Font = new Font("Arial", 8F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.xrRichText18.LocationFloat = new DevExpress.Utils.PointFloat(0F, 440.0273F);
            this.xrRichText18.Name = "xrRichText18";
            this.xrRichText18.SerializableRtfString = resources.GetString("xrRichText18.SerializableRtfString");
            this.xrRichText18.SizeF = new SizeF(702.0001F, 32.00006F);
            this.xrRichText18.StylePriority.UseFont = false;
            //
            // lblNomeFantasia
            //
            this.lblNomeFantasia.Dpi = 254F;
            this.lblNomeFantasia.Font = new Font("Arial", 8F, FontStyle.Bold);
            this.lblNomeFantasia.LocationFloat = new DevExpress.Utils.PointFloat(0F, 435.0273F);
            this.lblNomeFantasia.Name = "lblNomeFantasia";
            this.lblNomeFantasia.SerializableRtfString = resources.GetString("lblNomeFantasia.SerializableRtfString");
            this.lblNomeFantasia.SizeF = new SizeF(701.9992F, 5F);
            this.lblNomeFantasia.StylePriority.UseFont = false;
            this.lblNomeFantasia.BeforePrint += new PrintEventHandler(this.lblNomeFantasia_BeforePrint);
            //
            // xrRichText13
            //
            this.xrRichText13.BorderDashStyle = BorderDashStyle.Solid;
            this.xrRichText13.Borders = BorderSide.None;
            this.xrRichText13.Dpi = 254F;
            this.xrRichText13.Font = new Font("Arial", 8F);
            this.xrRichText13.LocationFloat = new DevExpress.Utils.PointFloat(0F, 343.0271F);
            this.xrRichText13.Name = "xrRichText13";
            this.xrRichText13.Padding = new PaddingInfo(5, 0, 0, 0, 254F);
            this.xrRichText13.SerializableRtfString = resources.GetString("xrRichText13.SerializableRtfString");
            this.xrRichText13.SizeF = new SizeF(127.8531F, 32.00009F);
            this.xrRichText13.StylePriority.UseBorderDashStyle = false;
            this.xrRichText13.StylePriority.UseBorders = false;
            this.xrRichText13.StylePriority.UseFont = false;
            this.xrRichText13.StylePriority.UsePadding = false;
            //
            // xrRichText9
            //
            this.xrRichText9.BorderDashStyle = BorderDashStyle.Solid;
            this.xrRichText9.Borders = BorderSide.None;
            this.xrRichText9.Dpi = 254F;
            this.xrRichText9.Font = new Font("Arial", 8F, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.xrRichText9.LocationFloat = new DevExpress.Utils.PointFloat(0F, 311.0271F);
            this.xrRichText9.Name = "xrRichText9";
            this.xrRichText9.Padding = new PaddingInfo(5, 0, 0, 0, 254F);
            this.xrRichText9.SerializableRtfString = resources.GetString("xrRichText9.SerializableRtfString");
            this.xrRichText9.SizeF = new SizeF(701.9992F, 32F);
            this.xrRichText9.StylePriority.UseBorderDashStyle = false;
            this.xrRichText9.StylePriority.UseBorders = false;
            this.xrRichText9.StylePriority.UseFont = false;
            this.xrRichText9.StylePriority.UsePadding = false;
            //
            // painelEmitente
            //
            this.painelEmitente.Controls.AddRange(new XRControl[] { this.xrLabel3, this.xrRichText2, this.xrRichText3, this.xrRichText4, this.xrRichText10, this.xrRichText5 });
            this.painelEmitente.Dpi = 254F;
            this.painelEmitente.LocationFloat = new DevExpress.Utils.PointFloat(0.00109005F, 0F);
            this.painelEmitente.Name = "painelEmitente";
            this.painelEmitente.SizeF = new SizeF(701.9979F, 233.4792F);
            //
            // xrLabel3
            //
            this.xrLabel3.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Empresa.Juridica.NomeFantasia") });
            this.xrLabel3.Dpi = 254F;
            this.xrLabel3.Font = new Font("Arial", 8F, FontStyle.Bold);
            this.xrLabel3.LocationFloat = new DevExpress.Utils.PointFloat(0F, 13F);
            this.xrLabel3.Name = "xrLabel3";
            this.xrLabel3.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel3.SizeF = new SizeF(701.9979F, 35.99998F);
            this.xrLabel3.StylePriority.UseFont = false;
            this.xrLabel3.StylePriority.UseTextAlignment = false;
            this.xrLabel3.TextAlignment = TextAlignment.TopCenter;
            //
            // xrRichText2
            //
            this.xrRichText2.Dpi = 254F;
            this.xrRichText2.Font = new Font("Arial", 8F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.xrRichText2.LocationFloat = new DevExpress.Utils.PointFloat(0F, 65.51118F);
            this.xrRichText2.Name = "xrRichText2";
            this.xrRichText2.Padding = new PaddingInfo(5, 0, 0, 0, 254F);
            this.xrRichText2.SerializableRtfString = resources.GetString("xrRichText2.SerializableRtfString");
            this.xrRichText2.SizeF = new SizeF(701.9969F, 32F);
            this.xrRichText2.StylePriority.UseFont = false;
            this.xrRichText2.StylePriority.UsePadding = false;
            //
            // xrRichText3
            //
            this.xrRichText3.Dpi = 254F;
            this.xrRichText3.Font = new Font("Arial", 8F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.xrRichText3.LocationFloat = new DevExpress.Utils.PointFloat(6.055832E-05F, 101.0147F);
            this.xrRichText3.Name = "xrRichText3";
            this.xrRichText3.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrRichText3.SerializableRtfString = resources.GetString("xrRichText3.SerializableRtfString");
            this.xrRichText3.SizeF = new SizeF(701.9968F, 32.00002F);
            this.xrRichText3.StylePriority.UseFont = false;
            this.xrRichText3.StylePriority.UsePadding = false;
            //
            // xrRichText4
            //
            this.xrRichText4.Dpi = 254F;
            this.xrRichText4.Font = new Font("Arial", 8F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.xrRichText4.LocationFloat = new DevExpress.Utils.PointFloat(0F, 133.0146F);
            this.xrRichText4.Name = "xrRichText4";
            this.xrRichText4.Padding = new PaddingInfo(5, 0, 0, 0, 254F);
            this.xrRichText4.SerializableRtfString = resources.GetString("xrRichText4.SerializableRtfString");
            this.xrRichText4.SizeF = new SizeF(215.0625F, 32F);
            this.xrRichText4.StylePriority.UseFont = false;
            this.xrRichText4.StylePriority.UsePadding = false;
            //
            // xrRichText10
            //
            this.xrRichText10.Dpi = 254F;
            this.xrRichText10.Font = new Font("Arial", 8F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.xrRichText10.LocationFloat = new DevExpress.Utils.PointFloat(215.0626F, 133.0146F);
            this.xrRichText10.Name = "xrRichText10";
            this.xrRichText10.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrRichText10.SerializableRtfString = resources.GetString("xrRichText10.SerializableRtfString");
            this.xrRichText10.SizeF = new SizeF(486.9352F, 32F);
            this.xrRichText10.StylePriority.UseFont = false;
            this.xrRichText10.StylePriority.UsePadding = false;
            //
            // xrRichText5
            //
            this.xrRichText5.Dpi = 254F;
            this.xrRichText5.Font = new Font("Arial", 8F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.xrRichText5.LocationFloat = new DevExpress.Utils.PointFloat(0F, 165.0146F);
            this.xrRichText5.Name = "xrRichText5";
            this.xrRichText5.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrRichText5.SerializableRtfString = resources.GetString("xrRichText5.SerializableRtfString");
            this.xrRichText5.SizeF = new SizeF(701.9979F, 68.46458F);
            this.xrRichText5.StylePriority.UseFont = false;
            this.xrRichText5.StylePriority.UsePadding = false;
            //
            // lblTitulo
            //
            this.lblTitulo.BackColor = Color.Gainsboro;
            this.lblTitulo.BorderDashStyle = BorderDashStyle.Solid;
            this.lblTitulo.Dpi = 254F;
            this.lblTitulo.Font = new Font("Arial", 9F, FontStyle.Bold);
            this.lblTitulo.LocationFloat = new DevExpress.Utils.PointFloat(0.00110106F, 235.0834F);
            this.lblTitulo.Multiline = true;
            this.lblTitulo.Name = "lblTitulo";
            this.lblTitulo.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.lblTitulo.SizeF = new SizeF(701.9979F, 37.8365F);
            this.lblTitulo.StylePriority.UseBackColor = false;
            this.lblTitulo.StylePriority.UseBorderDashStyle = false;
            this.lblTitulo.StylePriority.UseFont = false;
            this.lblTitulo.StylePriority.UseTextAlignment = false;
            this.lblTitulo.Text = "ORDEM DE SEPARAÇÃO";
            this.lblTitulo.TextAlignment = TextAlignment.TopCenter;
            //
            // logotipoEmitente
            //
            this.logotipoEmitente.Dpi = 254F;
            this.logotipoEmitente.LocationFloat = new DevExpress.Utils.PointFloat(44.33311F, 2.107709F);
            this.logotipoEmitente.Name = "logotipoEmitente";
            this.logotipoEmitente.SizeF = new SizeF(612.6826F, 195F);
            this.logotipoEmitente.Sizing = ImageSizeMode.StretchImage;
            //
            // consumidor
            //
            this.consumidor.BorderDashStyle = BorderDashStyle.Solid;
            this.consumidor.Borders = BorderSide.Top;
            this.consumidor.Dpi = 254F;
            this.consumidor.Font = new Font("Arial", 6.75F, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.consumidor.LocationFloat = new DevExpress.Utils.PointFloat(0F, 375.0273F);
            this.consumidor.Name = "consumidor";
            this.consumidor.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.consumidor.SizeF = new SizeF(701.999F, 28F);
            this.consumidor.StylePriority.UseBorderDashStyle = false;
            this.consumidor.StylePriority.UseBorders = false;
            this.consumidor.StylePriority.UseFont = false;
            this.consumidor.StylePriority.UseTextAlignment = false;
            this.consumidor.Text = "CONSUMIDOR";
            this.consumidor.TextAlignment = TextAlignment.TopCenter;
            //
            // xrRichText11
            //
            this.xrRichText11.Dpi = 254F;
            this.xrRichText11.Font = new Font("Arial", 8F, FontStyle.Bold);
            this.xrRichText11.LocationFloat = new DevExpress.Utils.PointFloat(0F, 403.0273F);
            this.xrRichText11.Name = "xrRichText11";
            this.xrRichText11.SerializableRtfString = resources.GetString("xrRichText11.SerializableRtfString");
            this.xrRichText11.SizeF = new SizeF(701.9992F, 32.00003F);
            this.xrRichText11.StylePriority.UseFont = false;
            //
            // GroupFooter1
            //
            this.GroupFooter1.Controls.AddRange(new XRControl[] { this.lblMensagemRodape, this.xrRichText12 });
            this.GroupFooter1.Dpi = 254F;
            this.GroupFooter1.Font = new Font("Arial", 6.75F);
            this.GroupFooter1.HeightF = 121.2084F;
            this.GroupFooter1.Name = "GroupFooter1";
            this.GroupFooter1.StylePriority.UseFont = false;
            //
            // lblMensagemRodape
            //
            this.lblMensagemRodape.Borders = BorderSide.None;
            this.lblMensagemRodape.CanGrow = false;
            this.lblMensagemRodape.Dpi = 254F;
            this.lblMensagemRodape.Font = new Font("Arial", 6.75F);
            this.lblMensagemRodape.LocationFloat = new DevExpress.Utils.PointFloat(0F, 75F);
            this.lblMensagemRodape.Multiline = true;
            this.lblMensagemRodape.Name = "lblMensagemRodape";
            this.lblMensagemRodape.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.lblMensagemRodape.SizeF = new SizeF(701.9989F, 31.4108F);
            this.lblMensagemRodape.StylePriority.UseBorders = false;
            this.lblMensagemRodape.StylePriority.UseFont = false;
            this.lblMensagemRodape.StylePriority.UseTextAlignment = false;
            this.lblMensagemRodape.TextAlignment = TextAlignment.TopCenter;
            //
            // xrRichText12
            //
            this.xrRichText12.BorderDashStyle = BorderDashStyle.Dash;
            this.xrRichText12.Borders = BorderSide.Top;
            this.xrRichText12.Dpi = 254F;
            this.xrRichText12.Font = new Font("Arial", 7F);
            this.xrRichText12.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            this.xrRichText12.Name = "xrRichText12";
            this.xrRichText12.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrRichText12.SerializableRtfString = resources.GetString("xrRichText12.SerializableRtfString");
            this.xrRichText12.SizeF = new SizeF(701.9992F, 32F);
            this.xrRichText12.StylePriority.UseBorderDashStyle = false;
            this.xrRichText12.StylePriority.UseBorders = false;
            this.xrRichText12.StylePriority.UseFont = false;
            this.xrRichText12.StylePriority.UsePadding = false;
            //
            // xrLabel40
            //
            this.xrLabel40.BorderDashStyle = BorderDashStyle.Dash;
            this.xrLabel40.Borders = BorderSide.None;
            this.xrLabel40.Dpi = 254F;
            this.xrLabel40.Font = new Font("Arial", 8F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.xrLabel40.LocationFloat = new DevExpress.Utils.PointFloat(0.0002306983F, 0F);
            this.xrLabel40.Name = "xrLabel40";
            this.xrLabel40.Padding = new PaddingInfo(5, 0, 0, 0, 254F);
            this.xrLabel40.SizeF = new SizeF(400F, 32F);
            this.xrLabel40.StylePriority.UseBorderDashStyle = false;
            this.xrLabel40.StylePriority.UseBorders = false;
            this.xrLabel40.StylePriority.UseFont = false;
            this.xrLabel40.StylePriority.UsePadding = false;
            this.xrLabel40.Text = "TOTAL DE ITENS:";
            //
            // xrLabel41
            //
            this.xrLabel41.BorderDashStyle = BorderDashStyle.Dash;
            this.xrLabel41.Borders = BorderSide.None;
            this.xrLabel41.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "QuantidadeDeItensNaoCancelados") });
            this.xrLabel41.Dpi = 254F;
            this.xrLabel41.Font = new Font("Arial", 8F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.xrLabel41.LocationFloat = new DevExpress.Utils.PointFloat(400.0011F, 0F);
            this.xrLabel41.Name = "xrLabel41";
            this.xrLabel41.Padding = new PaddingInfo(0, 5, 0, 0, 254F);
            this.xrLabel41.SizeF = new SizeF(301.9992F, 32F);
            this.xrLabel41.StylePriority.UseBorderDashStyle = false;
            this.xrLabel41.StylePriority.UseBorders = false;
            this.xrLabel41.StylePriority.UseFont = false;
            this.xrLabel41.StylePriority.UsePadding = false;
            this.xrLabel41.StylePriority.UseTextAlignment = false;
            this.xrLabel41.TextAlignment = TextAlignment.TopRight;
            //
            // xrLabel1
            //
            this.xrLabel1.BorderDashStyle = BorderDashStyle.Dash;
            this.xrLabel1.Borders = BorderSide.None;
            this.xrLabel1.Dpi = 254F;
            this.xrLabel1.Font = new Font("Arial", 8F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.xrLabel1.LocationFloat = new DevExpress.Utils.PointFloat(0.000220212F, 32.00004F);
            this.xrLabel1.Name = "xrLabel1";
            this.xrLabel1.Padding = new PaddingInfo(5, 0, 0, 0, 254F);
            this.xrLabel1.SizeF = new SizeF(400F, 32F);
            this.xrLabel1.StylePriority.UseBorderDashStyle = false;
            this.xrLabel1.StylePriority.UseBorders = false;
            this.xrLabel1.StylePriority.UseFont = false;
            this.xrLabel1.StylePriority.UsePadding = false;
            this.xrLabel1.Text = "TOTAL DE QUANTIDADES:";
            //
            // xrLabel2
            //
            this.xrLabel2.BorderDashStyle = BorderDashStyle.Dash;
            this.xrLabel2.Borders = BorderSide.None;
            this.xrLabel2.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "SomaDasQuantidadesDosItensNaoCancelados", "{0:#0.000#}") });
            this.xrLabel2.Dpi = 254F;
            this.xrLabel2.Font = new Font("Arial", 8F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.xrLabel2.LocationFloat = new DevExpress.Utils.PointFloat(400.0011F, 32.00004F);
            this.xrLabel2.Name = "xrLabel2";
            this.xrLabel2.Padding = new PaddingInfo(0, 5, 0, 0, 254F);
            this.xrLabel2.SizeF = new SizeF(301.9992F, 32F);
            this.xrLabel2.StylePriority.UseBorderDashStyle = false;
            this.xrLabel2.StylePriority.UseBorders = false;
            this.xrLabel2.StylePriority.UseFont = false;
            this.xrLabel2.StylePriority.UsePadding = false;
            this.xrLabel2.StylePriority.UseTextAlignment = false;
            this.xrLabel2.TextAlignment = TextAlignment.TopRight;
            //
            // DetailReport
            //
            this.DetailReport.Bands.AddRange(new Band[] { this.Detail1 });
            this.DetailReport.DataSource = this.bindingSource;
            this.DetailReport.Dpi = 254F;
            this.DetailReport.Level = 1;
            this.DetailReport.Name = "DetailReport";
            //
            // Detail1
            //
            this.Detail1.Controls.AddRange(new XRControl[] { this.xrLabel41, this.xrLabel40, this.xrLabel2, this.xrLabel1 });
            this.Detail1.Dpi = 254F;
            this.Detail1.Font = new Font("Arial", 6.75F);
            this.Detail1.HeightF = 64.00004F;
            this.Detail1.Name = "Detail1";
            this.Detail1.StylePriority.UseFont = false;
            //
            // RelatorioOrdemSeparacao79Mm80Mm
            //
            this.Bands.AddRange(new Band[] { this.Detail, this.TopMargin, this.BottomMargin, this.DetalheDaVenda, this.bandCabecalho, this.GroupFooter1, this.DetailReport });
            this.DataSource = this.bindingSource;
            this.Dpi = 254F;
            this.Margins = new System.Drawing.Printing.Margins(50, 46, 0, 19);
            this.Padding = new PaddingInfo(5, 0, 0, 0, 254F);
            this.PageHeight = 2969;
            this.PageWidth = 800;
            this.PaperKind = System.Drawing.Printing.PaperKind.Custom;
            this.ReportUnit = ReportUnit.TenthsOfAMillimeter;
            this.Version = "15.2";
            ((ISupportInitialize)this.bindingSource).EndInit();
            ((ISupportInitialize)this.xrRichText19).EndInit();
            ((ISupportInitialize)this.xrRichText18).EndInit();
            ((ISupportInitialize)this.lblNomeFantasia).EndInit();
            ((ISupportInitialize)this.xrRichText13).EndInit();
            ((ISupportInitialize)this.xrRichText9).EndInit();
            ((ISupportInitialize)this.xrRichText2).EndInit();
            ((ISupportInitialize)this.xrRichText3).EndInit();
            ((ISupportInitialize)this.xrRichText4).EndInit();
            ((ISupportInitialize)this.xrRichText10).EndInit();
            ((ISupportInitialize)this.xrRichText5).EndInit();
            ((ISupportInitialize)this.xrRichText11).EndInit();
            ((ISupportInitialize)this.xrRichText12).EndInit();
            ((ISupportInitialize)this).EndInit();
        }

        #endregion
    }
}
