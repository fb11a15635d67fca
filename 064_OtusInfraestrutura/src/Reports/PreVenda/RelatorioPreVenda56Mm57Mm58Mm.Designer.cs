using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.Models;

namespace Otus.Infraestrutura.Reports.PreVenda
{
    public class RelatorioPreVenda56Mm57Mm58Mm : DevExpress.XtraReports.UI.XtraReport, IRelatorio
    {
        #region Atributos

        private readonly MovimentacaoDto _movimentacaoDto;
        private readonly int _margemEsquerdaImpressoraNaoFiscal;
        private readonly bool _imprimirItemResumido;
        private readonly bool _rollPaper;

        #endregion

        private IContainer components;
        private DetailBand Detail;
        private TopMarginBand TopMargin;
        private BottomMarginBand BottomMargin;
        private System.Windows.Forms.BindingSource bindingSource;
        private DetailReportBand DetalheDaVenda;
        private DetailBand bandaItens;
        private ReportHeaderBand bandCabecalho;
        private XRLabel xrLabel20;
        private XRLabel xrLabel19;
        private XRLabel xrLabel18;
        private XRLabel xrLabel17;
        private XRLabel xrLabel16;
        private XRLabel xrLabel15;
        private GroupHeaderBand cabecalhoItens;
        private XRLabel xrLabel21;
        private XRLabel lblDescontoItem;
        private XRLabel xrLabel27;
        private XRLabel xrLabel26;
        private XRLabel xrLabel25;
        private XRLabel xrLabel23;
        private XRLabel xrLabel24;
        private XRLabel xrLabel22;
        private XRRichText xrRichText11;
        private XRLabel consumidor;
        private XRLabel lblTitulo;
        private XRRichText xrRichText13;
        private XRRichText xrRichText9;
        private XRRichText xrRichText16;
        private XRRichText lblNomeFantasia;
        private XRRichText lblIE;
        private XRRichText xrRichText20;
        private XRRichText xrRichText19;
        private XRRichText xrRichText18;
        private XRLabel xrLabel12;
        private XRLabel xrLabel10;
        private GroupFooterBand GroupFooter1;
        private XRLabel xrLabel1;
        private XRLabel xrLabel40;
        private XRLabel xrLabel5;
        private XRLabel xrLabel6;
        private DetailReportBand DetailReport;
        private DetailBand Detail1;
        private XRRichText xrRichText12;
        private XRRichText lblVendedorCabecalho;
        private XRLabel lblVendedor;
        private XRLabel xrLabel13;
        private XRLabel xrLabel14;
        private XRLabel xrLabel28;
        private XRLabel xrLabel29;
        private CalculatedField calculatedField1;
        private XRLabel lblDesconto;
        private XRLabel lblTotalBrutoProdutos;
        private XRPictureBox logotipoEmitente;
        private XRPanel painelEmitente;
        private XRLabel xrLabel3;
        private XRRichText xrRichText2;
        private XRRichText xrRichText3;
        private XRRichText xrRichText10;
        private XRRichText xrRichText5;
        private DetailReportBand DetalheDaVendaResumido;
        private DetailBand bandaItensResumido;
        private GroupHeaderBand cabecalhoItensResumido;
        private XRLabel xrLabel34;
        private XRLabel xrLabel32;
        private XRLabel xrLabel31;
        private XRLabel xrLabel11;
        private XRLabel xrLabel9;
        private XRLabel xrLabel4;
        private XRLabel xrLabel39;
        private XRLabel xrLabel38;
        private XRLabel xrLabel37;
        private XRLabel xrLabel36;
        private XRLabel xrLabel35;
        private XRLabel xrLabel33;
        private XRLabel lblVendedorResumido;
        private XRLine xrLine2;
        private XRLine xrLine1;
        private XRLabel xrLabel2;
        private XRLabel xrLabel7;
        private XRLabel lblMensagemRodape;
        private XRLabel lblMensagemRodapePreVenda;
        private DetailReportBand DetailReport1;
        private DetailBand Detail2;
        private GroupHeaderBand GroupHeader1;
        private XRLabel xrLabel8;
        private XRLabel xrLabel30;
        private XRLabel xrLabel41;
        private XRLabel xrLabel42;
        private XRLabel xrLabel43;
        private XRLabel xrLabel44;
        private XRLabel lblAcrescimo;
        private XRLabel xrLabel45;
        private FormattingRule formattingRule1;
        private FormattingRule formattingRule2;

        public RelatorioPreVenda56Mm57Mm58Mm(MovimentacaoDto movimentacaoDto, int margemEsquerdaImpressoraNaoFiscal, bool imprimirItemResumido, bool rollPaper)
        {
            _movimentacaoDto = movimentacaoDto;
            _margemEsquerdaImpressoraNaoFiscal = margemEsquerdaImpressoraNaoFiscal;
            _imprimirItemResumido = imprimirItemResumido;
            _rollPaper = rollPaper;

            InitializeComponent();
        }

        #region IRelatorio

        public int Id { get; set; }

        public string Descricao { get { return "Pré-venda não fiscal"; } }

        public IParametros Parametros { get; set; }

        public bool ExibirNoModuloRelatorios { get { return false; } }

        public XtraReport Processar()
        {
            if (HelperObject.IsNull(_movimentacaoDto))
                return null;

            lblMensagemRodape.Text = "Emitido por ZenriZo Tecnologia Ltda®  www.zenrizo.example";

            DataSource = new List<MovimentacaoDto> { _movimentacaoDto };

            ExibirLogotipo();

            DetalheDaVendaResumido.Visible = _imprimirItemResumido;
            DetalheDaVenda.Visible = !DetalheDaVendaResumido.Visible;

            PreencherCamposTotais();
            PreencherMensagemRodape();

            ShowPrintMarginsWarning = false;
            ShowPrintStatusDialog = false;
            Margins.Left = _margemEsquerdaImpressoraNaoFiscal;
            RollPaper = _rollPaper;
            CreateDocument();
            return this;
        }

        private void ExibirLogotipo()
        {
            logotipoEmitente.Visible = false;

            if (HelperObject.IsNull(DadosSistema.EmpresaLogada.Imagem) || DadosSistema.EmpresaLogada.Imagem.Length == 0)
                return;

            logotipoEmitente.Image = HelperImage.ToImage(HelperImage.Decompress(DadosSistema.EmpresaLogada.Imagem));
            if (logotipoEmitente.Image == null)
                return;

            logotipoEmitente.Visible = true;
            painelEmitente.Visible = false;
        }

        private void PreencherCamposTotais()
        {
            lblDesconto.Text = _movimentacaoDto.Itens.Where(x => !x.Cancelado).Sum(x => x.TotalDesconto).FormatarCampoValor(2, 0);
            lblAcrescimo.Text = _movimentacaoDto.Itens.Where(x => !x.Cancelado).Sum(x => x.TotalOutrasDespesas).FormatarCampoValor(2, 0);
            lblTotalBrutoProdutos.Text = _movimentacaoDto.Itens.Where(x => !x.Cancelado).Sum(x => x.TotalBruto).FormatarCampoValor(2, 0);
        }

        private void PreencherMensagemRodape()
        {
            if (!string.IsNullOrEmpty(DadosSistema.ConfiguracaoDto.Saida.MensagemRodapePreVenda.Valor))
                lblMensagemRodapePreVenda.Text = DadosSistema.ConfiguracaoDto.Saida.MensagemRodapePreVenda.Valor;
        }

        #endregion

        private void lblVendedorCabecalho_BeforePrint(object sender, System.Drawing.Printing.PrintEventArgs e)
        {
            e.Cancel = !VendedorNoCabecalho();
        }

        private bool VendedorNoCabecalho()
        {
            var vendedores = _movimentacaoDto.Itens.Where(x => x.VendedorResponsavel.IsNot<PessoaDtoNull>()).GroupBy(x => x.VendedorResponsavel.Nome).ToListEmptyWhenNull();
            var vendedorNoCabecalho = vendedores.Count <= 1 && _movimentacaoDto.Itens.All(x => (x.VendedorResponsavel?.Nome ?? string.Empty) == (vendedores.FirstOrDefault()?.Key ?? string.Empty));

            if (vendedorNoCabecalho && vendedores.Count > 0)
                lblVendedorCabecalho.Text = string.Format("Vendedor: {0}", vendedores.FirstOrDefault()?.Key);

            return vendedorNoCabecalho;
        }

        private void lblVendedor_BeforePrint(object sender, System.Drawing.Printing.PrintEventArgs e)
        {
            e.Cancel = VendedorNoCabecalho();
        }

        private void lblNomeFantasia_BeforePrint(object sender, System.Drawing.Printing.PrintEventArgs e)
        {
            e.Cancel = string.IsNullOrEmpty(_movimentacaoDto.Pessoa.Juridica.NomeFantasia);
        }

        private void lblIE_BeforePrint(object sender, System.Drawing.Printing.PrintEventArgs e)
        {
            e.Cancel = string.IsNullOrEmpty(_movimentacaoDto.Pessoa.Ie.Numero);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();

            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new Container();
            var resources = new ComponentResourceManager(typeof(RelatorioPreVenda56Mm57Mm58Mm));
            Detail = new DetailBand();
            TopMargin = new TopMarginBand();
            BottomMargin = new BottomMarginBand();
            DetalheDaVenda = new DetailReportBand();
            bandaItens = new DetailBand();
            xrLabel2 = new XRLabel();
            xrLine2 = new XRLine();
            lblVendedor = new XRLabel();
            xrLabel12 = new XRLabel();
            lblDescontoItem = new XRLabel();
            xrLabel20 = new XRLabel();
            xrLabel19 = new XRLabel();
            xrLabel18 = new XRLabel();
            xrLabel17 = new XRLabel();
            xrLabel16 = new XRLabel();
            xrLabel15 = new XRLabel();
            cabecalhoItens = new GroupHeaderBand();
            xrLabel10 = new XRLabel();
            xrLabel27 = new XRLabel();
            xrLabel26 = new XRLabel();
            xrLabel25 = new XRLabel();
            xrLabel23 = new XRLabel();
            xrLabel24 = new XRLabel();
            xrLabel22 = new XRLabel();
            xrLabel21 = new XRLabel();
            bindingSource = new System.Windows.Forms.BindingSource(components);
            bandCabecalho = new ReportHeaderBand();
            painelEmitente = new XRPanel();
            xrLabel3 = new XRLabel();
            xrRichText2 = new XRRichText();
            xrRichText3 = new XRRichText();
            xrRichText10 = new XRRichText();
            xrRichText5 = new XRRichText();
            lblVendedorCabecalho = new XRRichText();
            xrRichText20 = new XRRichText();
            xrRichText19 = new XRRichText();
            xrRichText18 = new XRRichText();
            lblIE = new XRRichText();
            xrRichText16 = new XRRichText();
            lblNomeFantasia = new XRRichText();
            xrRichText13 = new XRRichText();
            xrRichText9 = new XRRichText();
            lblTitulo = new XRLabel();
            consumidor = new XRLabel();
            xrRichText11 = new XRRichText();
            logotipoEmitente = new XRPictureBox();
            GroupFooter1 = new GroupFooterBand();
            lblMensagemRodapePreVenda = new XRLabel();
            lblMensagemRodape = new XRLabel();
            xrRichText12 = new XRRichText();
            xrLabel40 = new XRLabel();
            xrLabel1 = new XRLabel();
            xrLabel5 = new XRLabel();
            xrLabel6 = new XRLabel();
            DetailReport = new DetailReportBand();
            Detail1 = new DetailBand();
            lblAcrescimo = new XRLabel();
            xrLabel45 = new XRLabel();
            lblDesconto = new XRLabel();
            lblTotalBrutoProdutos = new XRLabel();
            xrLabel13 = new XRLabel();
            xrLabel14 = new XRLabel();
            xrLabel28 = new XRLabel();
            xrLabel29 = new XRLabel();
            calculatedField1 = new CalculatedField();
            DetalheDaVendaResumido = new DetailReportBand();
            bandaItensResumido = new DetailBand();
            xrLabel7 = new XRLabel();
            xrLine1 = new XRLine();
            xrLabel39 = new XRLabel();
            xrLabel38 = new XRLabel();
            xrLabel37 = new XRLabel();
            xrLabel36 = new XRLabel();
            xrLabel35 = new XRLabel();
            xrLabel33 = new XRLabel();
            lblVendedorResumido = new XRLabel();
            cabecalhoItensResumido = new GroupHeaderBand();
            xrLabel34 = new XRLabel();
            xrLabel32 = new XRLabel();
            xrLabel31 = new XRLabel();
            xrLabel11 = new XRLabel();
            xrLabel9 = new XRLabel();
            xrLabel4 = new XRLabel();
            DetailReport1 = new DetailReportBand();
            Detail2 = new DetailBand();
            xrLabel42 = new XRLabel();
            xrLabel43 = new XRLabel();
            xrLabel44 = new XRLabel();
            GroupHeader1 = new GroupHeaderBand();
            xrLabel8 = new XRLabel();
            xrLabel30 = new XRLabel();
            xrLabel41 = new XRLabel();
            formattingRule1 = new FormattingRule();
            formattingRule2 = new FormattingRule();
            ((ISupportInitialize)bindingSource).BeginInit();
            ((ISupportInitialize)xrRichText2).BeginInit();
            ((ISupportInitialize)xrRichText3).BeginInit();
            ((ISupportInitialize)xrRichText10).BeginInit();
            ((ISupportInitialize)xrRichText5).BeginInit();
            ((ISupportInitialize)lblVendedorCabecalho).BeginInit();
            ((ISupportInitialize)xrRichText20).BeginInit();
            ((ISupportInitialize)xrRichText19).BeginInit();
            ((ISupportInitialize)xrRichText18).BeginInit();
            ((ISupportInitialize)lblIE).BeginInit();
            ((ISupportInitialize)xrRichText16).BeginInit();
            ((ISupportInitialize)lblNomeFantasia).BeginInit();
            ((ISupportInitialize)xrRichText13).BeginInit();
            ((ISupportInitialize)xrRichText9).BeginInit();
            ((ISupportInitialize)xrRichText11).BeginInit();
            ((ISupportInitialize)xrRichText12).BeginInit();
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
            BottomMargin.HeightF = 8.437469F;
            BottomMargin.Name = "BottomMargin";
            BottomMargin.Padding = new PaddingInfo(0, 0, 0, 0, 254F);
            BottomMargin.TextAlignment = TextAlignment.TopLeft;
            //
            // DetalheDaVenda
            //
            DetalheDaVenda.Bands.AddRange(new Band[] { bandaItens, cabecalhoItens });
            DetalheDaVenda.DataMember = "Itens";
            DetalheDaVenda.DataSource = bindingSource;
            DetalheDaVenda.Dpi = 254F;
            DetalheDaVenda.FilterString = "[Cancelado] = False";
            DetalheDaVenda.Level = 0;
            DetalheDaVenda.Name = "DetalheDaVenda";
            //
            // bandaItens
            //
            bandaItens.Controls.AddRange(new XRControl[] { xrLabel2, xrLine2, lblVendedor, xrLabel12, lblDescontoItem, xrLabel20, xrLabel19, xrLabel18, xrLabel17, xrLabel16, xrLabel15 });
            bandaItens.Dpi = 254F;
            bandaItens.Font = new Font("Times New Roman", 7F);
            bandaItens.HeightF = 64.99995F;
            bandaItens.Name = "bandaItens";
            bandaItens.StylePriority.UseFont = false;
            //
            // xrLabel2
            //
            xrLabel2.AutoWidth = true;
            xrLabel2.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Itens.Estoque.InformacoesEstoqueRelatorio") });
            xrLabel2.Dpi = 254F;
            xrLabel2.Font = new Font("Arial", 6.75F);
            xrLabel2.LocationFloat = new DevExpress.Utils.PointFloat(0F, 49.99995F);
            xrLabel2.Multiline = true;
            xrLabel2.Name = "xrLabel2";
            xrLabel2.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel2.SizeF = new SizeF(500.001F, 5F);
            xrLabel2.StylePriority.UseFont = false;
            xrLabel2.StylePriority.UsePadding = false;
            xrLabel2.StylePriority.UseTextAlignment = false;
            xrLabel2.TextAlignment = TextAlignment.TopLeft;
            //
            // xrLine2
            //
            xrLine2.BorderDashStyle = BorderDashStyle.Dot;
            xrLine2.Borders = BorderSide.None;
            xrLine2.Dpi = 254F;
            xrLine2.LineStyle = System.Drawing.Drawing2D.DashStyle.Dot;
            xrLine2.LineWidth = 3;
            xrLine2.LocationFloat = new DevExpress.Utils.PointFloat(0F, 59.99995F);
            xrLine2.Name = "xrLine2";
            xrLine2.SizeF = new SizeF(500.0018F, 5F);
            xrLine2.StylePriority.UseBorderDashStyle = false;
            xrLine2.StylePriority.UseBorders = false;
            //
            // lblVendedor
            //
            lblVendedor.AutoWidth = true;
            lblVendedor.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Itens.VendedorToText") });
            lblVendedor.Dpi = 254F;
            lblVendedor.Font = new Font("Arial", 6.75F);
            lblVendedor.LocationFloat = new DevExpress.Utils.PointFloat(0F, 54.99995F);
            lblVendedor.Multiline = true;
            lblVendedor.Name = "lblVendedor";
            lblVendedor.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            lblVendedor.SizeF = new SizeF(500.001F, 5F);
            lblVendedor.StylePriority.UseFont = false;
            lblVendedor.StylePriority.UsePadding = false;
            lblVendedor.StylePriority.UseTextAlignment = false;
            lblVendedor.TextAlignment = TextAlignment.TopLeft;
            lblVendedor.BeforePrint += new System.Drawing.Printing.PrintEventHandler(lblVendedor_BeforePrint);
            //
            // xrLabel12
            //
            xrLabel12.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Itens.Numero", "{0:000}") });
            xrLabel12.Dpi = 254F;
            xrLabel12.Font = new Font("Arial", 6.75F);
            xrLabel12.LocationFloat = new DevExpress.Utils.PointFloat(0.0002018611F, 0F);
            xrLabel12.Name = "xrLabel12";
            xrLabel12.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel12.SizeF = new SizeF(65.00651F, 25F);
            xrLabel12.StylePriority.UseFont = false;
            xrLabel12.StylePriority.UseTextAlignment = false;
            xrLabel12.TextAlignment = TextAlignment.TopLeft;
            //
            // lblDescontoItem
            //
            lblDescontoItem.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Itens.TotalDesconto", "{0:#0.00#}") });
            lblDescontoItem.Dpi = 254F;
            lblDescontoItem.Font = new Font("Arial", 6.75F);
            lblDescontoItem.LocationFloat = new DevExpress.Utils.PointFloat(281.8041F, 24.99998F);
            lblDescontoItem.Name = "lblDescontoItem";
            lblDescontoItem.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            lblDescontoItem.SizeF = new SizeF(92.88022F, 25F);
            lblDescontoItem.StylePriority.UseFont = false;
            lblDescontoItem.StylePriority.UseTextAlignment = false;
            lblDescontoItem.TextAlignment = TextAlignment.TopRight;
            //
            // xrLabel20
            //
            xrLabel20.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Itens.TotalLiquido", "{0:n2}") });
            xrLabel20.Dpi = 254F;
            xrLabel20.Font = new Font("Arial", 6.75F);
            xrLabel20.LocationFloat = new DevExpress.Utils.PointFloat(374.6844F, 24.99995F);
            xrLabel20.Name = "xrLabel20";
            xrLabel20.Padding = new PaddingInfo(5, 16, 0, 0, 254F);
            xrLabel20.SizeF = new SizeF(125.3166F, 25F);
            xrLabel20.StylePriority.UseFont = false;
            xrLabel20.StylePriority.UsePadding = false;
            xrLabel20.StylePriority.UseTextAlignment = false;
            xrLabel20.TextAlignment = TextAlignment.TopRight;
            //
            // xrLabel19
            //
            xrLabel19.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Itens.PrecoUnitario", "{0:#0.00#}") });
            xrLabel19.Dpi = 254F;
            xrLabel19.Font = new Font("Arial", 6.75F);
            xrLabel19.LocationFloat = new DevExpress.Utils.PointFloat(154.7312F, 24.99998F);
            xrLabel19.Name = "xrLabel19";
            xrLabel19.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel19.SizeF = new SizeF(127.0729F, 25F);
            xrLabel19.StylePriority.UseFont = false;
            xrLabel19.StylePriority.UseTextAlignment = false;
            xrLabel19.TextAlignment = TextAlignment.TopRight;
            //
            // xrLabel18
            //
            xrLabel18.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Itens.UnidadeMedida.Sigla") });
            xrLabel18.Dpi = 254F;
            xrLabel18.Font = new Font("Arial", 6.75F);
            xrLabel18.LocationFloat = new DevExpress.Utils.PointFloat(89.86387F, 25F);
            xrLabel18.Name = "xrLabel18";
            xrLabel18.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel18.SizeF = new SizeF(64.8673F, 25F);
            xrLabel18.StylePriority.UseFont = false;
            //
            // xrLabel17
            //
            xrLabel17.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Itens.Quantidade", "{0:#0.000#}") });
            xrLabel17.Dpi = 254F;
            xrLabel17.Font = new Font("Arial", 6.75F);
            xrLabel17.LocationFloat = new DevExpress.Utils.PointFloat(0F, 24.99998F);
            xrLabel17.Name = "xrLabel17";
            xrLabel17.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel17.SizeF = new SizeF(89.86387F, 25F);
            xrLabel17.StylePriority.UseFont = false;
            xrLabel17.StylePriority.UseTextAlignment = false;
            xrLabel17.TextAlignment = TextAlignment.TopLeft;
            //
            // xrLabel16
            //
            xrLabel16.AutoWidth = true;
            xrLabel16.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Itens.DescricaoObservacaoToText") });
            xrLabel16.Dpi = 254F;
            xrLabel16.Font = new Font("Arial", 6.75F);
            xrLabel16.LocationFloat = new DevExpress.Utils.PointFloat(175.8978F, 0F);
            xrLabel16.Multiline = true;
            xrLabel16.Name = "xrLabel16";
            xrLabel16.Padding = new PaddingInfo(5, 16, 0, 0, 254F);
            xrLabel16.SizeF = new SizeF(324.1032F, 25F);
            xrLabel16.StylePriority.UseFont = false;
            xrLabel16.StylePriority.UsePadding = false;
            xrLabel16.StylePriority.UseTextAlignment = false;
            xrLabel16.TextAlignment = TextAlignment.TopLeft;
            //
            // xrLabel15
            //
            xrLabel15.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Itens.ProdutoServico.CodigoInterno") });
            xrLabel15.Dpi = 254F;
            xrLabel15.Font = new Font("Arial", 6.75F);
            xrLabel15.LocationFloat = new DevExpress.Utils.PointFloat(65.00673F, 0F);
            xrLabel15.Name = "xrLabel15";
            xrLabel15.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel15.SizeF = new SizeF(110.8911F, 25F);
            xrLabel15.StylePriority.UseFont = false;
            xrLabel15.StylePriority.UseTextAlignment = false;
            xrLabel15.TextAlignment = TextAlignment.TopLeft;
            //
            // cabecalhoItens
            //
            cabecalhoItens.Controls.AddRange(new XRControl[] { xrLabel10, xrLabel27, xrLabel26, xrLabel25, xrLabel23, xrLabel24, xrLabel22, xrLabel21 });
            cabecalhoItens.Dpi = 254F;
            cabecalhoItens.Font = new Font("Arial", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
            cabecalhoItens.HeightF = 56.00001F;
            cabecalhoItens.Name = "cabecalhoItens";
            cabecalhoItens.StylePriority.UseFont = false;
            //
            // xrLabel10
            //
            xrLabel10.BorderDashStyle = BorderDashStyle.Dash;
            xrLabel10.Borders = BorderSide.Top;
            xrLabel10.Dpi = 254F;
            xrLabel10.Font = new Font("Arial", 6.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
            xrLabel10.LocationFloat = new DevExpress.Utils.PointFloat(0.000220212F, 0F);
            xrLabel10.Name = "xrLabel10";
            xrLabel10.Padding = new PaddingInfo(5, 0, 0, 0, 254F);
            xrLabel10.SizeF = new SizeF(65.00651F, 28F);
            xrLabel10.StylePriority.UseBorderDashStyle = false;
            xrLabel10.StylePriority.UseBorders = false;
            xrLabel10.StylePriority.UseFont = false;
            xrLabel10.StylePriority.UsePadding = false;
            xrLabel10.StylePriority.UseTextAlignment = false;
            xrLabel10.Text = "ITEM";
            xrLabel10.TextAlignment = TextAlignment.BottomLeft;
            //
            // xrLabel27
            //
            xrLabel27.Borders = BorderSide.None;
            xrLabel27.Dpi = 254F;
            xrLabel27.Font = new Font("Arial", 6.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
            xrLabel27.LocationFloat = new DevExpress.Utils.PointFloat(374.6844F, 28.00001F);
            xrLabel27.Name = "xrLabel27";
            xrLabel27.Padding = new PaddingInfo(5, 16, 0, 0, 254F);
            xrLabel27.SizeF = new SizeF(125.3166F, 28F);
            xrLabel27.StylePriority.UseBorders = false;
            xrLabel27.StylePriority.UseFont = false;
            xrLabel27.StylePriority.UsePadding = false;
            xrLabel27.StylePriority.UseTextAlignment = false;
            xrLabel27.Text = "TOTAL";
            xrLabel27.TextAlignment = TextAlignment.BottomRight;
            //
            // xrLabel26
            //
            xrLabel26.Borders = BorderSide.None;
            xrLabel26.Dpi = 254F;
            xrLabel26.Font = new Font("Arial", 6.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
            xrLabel26.LocationFloat = new DevExpress.Utils.PointFloat(281.8041F, 28.00001F);
            xrLabel26.Name = "xrLabel26";
            xrLabel26.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel26.SizeF = new SizeF(92.88022F, 28F);
            xrLabel26.StylePriority.UseBorders = false;
            xrLabel26.StylePriority.UseFont = false;
            xrLabel26.StylePriority.UsePadding = false;
            xrLabel26.StylePriority.UseTextAlignment = false;
            xrLabel26.Text = "DESC.";
            xrLabel26.TextAlignment = TextAlignment.BottomRight;
            //
            // xrLabel25
            //
            xrLabel25.Borders = BorderSide.None;
            xrLabel25.Dpi = 254F;
            xrLabel25.Font = new Font("Arial", 6.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
            xrLabel25.LocationFloat = new DevExpress.Utils.PointFloat(154.7312F, 28.00001F);
            xrLabel25.Name = "xrLabel25";
            xrLabel25.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel25.SizeF = new SizeF(127.0729F, 28F);
            xrLabel25.StylePriority.UseBorders = false;
            xrLabel25.StylePriority.UseFont = false;
            xrLabel25.StylePriority.UsePadding = false;
            xrLabel25.StylePriority.UseTextAlignment = false;
            xrLabel25.Text = "UNITÁRIO";
            xrLabel25.TextAlignment = TextAlignment.BottomRight;
            //
            // xrLabel23
            //
            xrLabel23.Borders = BorderSide.None;
            xrLabel23.Dpi = 254F;
            xrLabel23.Font = new Font("Arial", 6.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
            xrLabel23.LocationFloat = new DevExpress.Utils.PointFloat(89.86387F, 28F);
            xrLabel23.Name = "xrLabel23";
            xrLabel23.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel23.SizeF = new SizeF(64.8673F, 28F);
            xrLabel23.StylePriority.UseBorders = false;
            xrLabel23.StylePriority.UseFont = false;
            xrLabel23.StylePriority.UsePadding = false;
            xrLabel23.StylePriority.UseTextAlignment = false;
            xrLabel23.Text = "UND";
            xrLabel23.TextAlignment = TextAlignment.BottomLeft;
            //
            // xrLabel24
            //
            xrLabel24.Borders = BorderSide.None;
            xrLabel24.Dpi = 254F;
            xrLabel24.Font = new Font("Arial", 6.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
            xrLabel24.LocationFloat = new DevExpress.Utils.PointFloat(0F, 28F);
            xrLabel24.Name = "xrLabel24";
            xrLabel24.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel24.SizeF = new SizeF(89.86387F, 28F);
            xrLabel24.StylePriority.UseBorders = false;
            xrLabel24.StylePriority.UseFont = false;
            xrLabel24.StylePriority.UsePadding = false;
            xrLabel24.StylePriority.UseTextAlignment = false;
            xrLabel24.Text = "QTD";
            xrLabel24.TextAlignment = TextAlignment.BottomLeft;
            //
            // xrLabel22
            //
            xrLabel22.BorderDashStyle = BorderDashStyle.Dash;
            xrLabel22.Borders = BorderSide.Top;
            xrLabel22.Dpi = 254F;
            xrLabel22.Font = new Font("Arial", 6.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
            xrLabel22.LocationFloat = new DevExpress.Utils.PointFloat(175.8978F, 0F);
            xrLabel22.Name = "xrLabel22";
            xrLabel22.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel22.SizeF = new SizeF(324.1032F, 28F);
            xrLabel22.StylePriority.UseBorderDashStyle = false;
            xrLabel22.StylePriority.UseBorders = false;
            xrLabel22.StylePriority.UseFont = false;
            xrLabel22.StylePriority.UsePadding = false;
            xrLabel22.StylePriority.UseTextAlignment = false;
            xrLabel22.Text = "DESCRIÇÃO";
            xrLabel22.TextAlignment = TextAlignment.BottomLeft;
            //
            // xrLabel21
            //
            xrLabel21.BorderDashStyle = BorderDashStyle.Dash;
            xrLabel21.Borders = BorderSide.Top;
            xrLabel21.Dpi = 254F;
            xrLabel21.Font = new Font("Arial", 6.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
            xrLabel21.LocationFloat = new DevExpress.Utils.PointFloat(65.00671F, 0F);
            xrLabel21.Name = "xrLabel21";
            xrLabel21.Padding = new PaddingInfo(5, 0, 0, 0, 254F);
            xrLabel21.SizeF = new SizeF(110.8911F, 28F);
            xrLabel21.StylePriority.UseBorderDashStyle = false;
            xrLabel21.StylePriority.UseBorders = false;
            xrLabel21.StylePriority.UseFont = false;
            xrLabel21.StylePriority.UsePadding = false;
            xrLabel21.StylePriority.UseTextAlignment = false;
            xrLabel21.Text = "CÓDIGO";
            xrLabel21.TextAlignment = TextAlignment.BottomLeft;
            //
            // bindingSource
            //
            bindingSource.DataSource = typeof(MovimentacaoDto);
            //
            // bandCabecalho
            //
            bandCabecalho.Controls.AddRange(new XRControl[] { painelEmitente, lblVendedorCabecalho, xrRichText20, xrRichText19, xrRichText18, lblIE, xrRichText16, lblNomeFantasia, xrRichText13, xrRichText9, lblTitulo, consumidor, xrRichText11, logotipoEmitente });
            bandCabecalho.Dpi = 254F;
            bandCabecalho.Font = new Font("Arial", 8F);
            bandCabecalho.HeightF = 550.8768F;
            bandCabecalho.Name = "bandCabecalho";
            bandCabecalho.StylePriority.UseFont = false;
            //
            // painelEmitente
            //
            painelEmitente.Controls.AddRange(new XRControl[] { xrLabel3, xrRichText2, xrRichText3, xrRichText10, xrRichText5 });
            painelEmitente.Dpi = 254F;
            painelEmitente.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            painelEmitente.Name = "painelEmitente";
            painelEmitente.SizeF = new SizeF(500F, 199.0834F);
            //
            // xrLabel3
            //
            xrLabel3.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Empresa.Juridica.NomeFantasia") });
            xrLabel3.Dpi = 254F;
            xrLabel3.Font = new Font("Arial", 8F, FontStyle.Bold);
            xrLabel3.LocationFloat = new DevExpress.Utils.PointFloat(0F, 13F);
            xrLabel3.Name = "xrLabel3";
            xrLabel3.Padding = new PaddingInfo(5, 16, 0, 0, 254F);
            xrLabel3.SizeF = new SizeF(500F, 35.99998F);
            xrLabel3.StylePriority.UseFont = false;
            xrLabel3.StylePriority.UsePadding = false;
            xrLabel3.StylePriority.UseTextAlignment = false;
            xrLabel3.TextAlignment = TextAlignment.TopCenter;
            //
            // xrRichText2
            //
            xrRichText2.Dpi = 254F;
            xrRichText2.Font = new Font("Arial", 8F, FontStyle.Regular, GraphicsUnit.Point, 0);
            xrRichText2.LocationFloat = new DevExpress.Utils.PointFloat(0F, 49F);
            xrRichText2.Name = "xrRichText2";
            xrRichText2.Padding = new PaddingInfo(5, 0, 0, 0, 254F);
            xrRichText2.SerializableRtfString = resources.GetString("xrRichText2.SerializableRtfString");
            xrRichText2.SizeF = new SizeF(500F, 32F);
            xrRichText2.StylePriority.UseFont = false;
            xrRichText2.StylePriority.UsePadding = false;
            //
            // xrRichText3
            //
            xrRichText3.Dpi = 254F;
            xrRichText3.Font = new Font("Arial", 8F, FontStyle.Regular, GraphicsUnit.Point, 0);
            xrRichText3.LocationFloat = new DevExpress.Utils.PointFloat(0.001119412F, 81.00002F);
            xrRichText3.Name = "xrRichText3";
            xrRichText3.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrRichText3.SerializableRtfString = resources.GetString("xrRichText3.SerializableRtfString");
            xrRichText3.SizeF = new SizeF(499.9989F, 32.00001F);
            xrRichText3.StylePriority.UseFont = false;
            xrRichText3.StylePriority.UsePadding = false;
            //
            // xrRichText10
            //
            xrRichText10.Dpi = 254F;
            xrRichText10.Font = new Font("Arial", 8F, FontStyle.Regular, GraphicsUnit.Point, 0);
            xrRichText10.LocationFloat = new DevExpress.Utils.PointFloat(0F, 113F);
            xrRichText10.Name = "xrRichText10";
            xrRichText10.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrRichText10.SerializableRtfString = resources.GetString("xrRichText10.SerializableRtfString");
            xrRichText10.SizeF = new SizeF(500F, 32F);
            xrRichText10.StylePriority.UseFont = false;
            xrRichText10.StylePriority.UsePadding = false;
            //
            // xrRichText5
            //
            xrRichText5.Dpi = 254F;
            xrRichText5.Font = new Font("Arial", 8F, FontStyle.Regular, GraphicsUnit.Point, 0);
            xrRichText5.LocationFloat = new DevExpress.Utils.PointFloat(0F, 145F);
            xrRichText5.Name = "xrRichText5";
            xrRichText5.Padding = new PaddingInfo(5, 16, 0, 0, 254F);
            xrRichText5.SerializableRtfString = resources.GetString("xrRichText5.SerializableRtfString");
            xrRichText5.SizeF = new SizeF(500F, 52.10768F);
            xrRichText5.StylePriority.UseFont = false;
            xrRichText5.StylePriority.UsePadding = false;
            //
            // lblVendedorCabecalho
            //
            lblVendedorCabecalho.BorderDashStyle = BorderDashStyle.Solid;
            lblVendedorCabecalho.Borders = BorderSide.None;
            lblVendedorCabecalho.Dpi = 254F;
            lblVendedorCabecalho.Font = new Font("Arial", 8F);
            lblVendedorCabecalho.LocationFloat = new DevExpress.Utils.PointFloat(0F, 302.2296F);
            lblVendedorCabecalho.Name = "lblVendedorCabecalho";
            lblVendedorCabecalho.SerializableRtfString = resources.GetString("lblVendedorCabecalho.SerializableRtfString");
            lblVendedorCabecalho.SizeF = new SizeF(500F, 5.512146F);
            lblVendedorCabecalho.StylePriority.UseBorderDashStyle = false;
            lblVendedorCabecalho.StylePriority.UseBorders = false;
            lblVendedorCabecalho.StylePriority.UseFont = false;
            lblVendedorCabecalho.BeforePrint += new System.Drawing.Printing.PrintEventHandler(lblVendedorCabecalho_BeforePrint);
            //
            // xrRichText20
            //
            xrRichText20.Dpi = 254F;
            xrRichText20.Font = new Font("Arial", 8F, FontStyle.Bold);
            xrRichText20.LocationFloat = new DevExpress.Utils.PointFloat(0.0001614888F, 498.742F);
            xrRichText20.Name = "xrRichText20";
            xrRichText20.Padding = new PaddingInfo(5, 16, 0, 0, 254F);
            xrRichText20.SerializableRtfString = resources.GetString("xrRichText20.SerializableRtfString");
            xrRichText20.SizeF = new SizeF(499.9999F, 32.00006F);
            xrRichText20.StylePriority.UseFont = false;
            xrRichText20.StylePriority.UsePadding = false;
            //
            // xrRichText19
            //
            xrRichText19.Dpi = 254F;
            xrRichText19.Font = new Font("Arial", 8F, FontStyle.Regular, GraphicsUnit.Point, 0);
            xrRichText19.LocationFloat = new DevExpress.Utils.PointFloat(0F, 441.7419F);
            xrRichText19.Name = "xrRichText19";
            xrRichText19.Padding = new PaddingInfo(5, 16, 0, 0, 254F);
            xrRichText19.SerializableRtfString = resources.GetString("xrRichText19.SerializableRtfString");
            xrRichText19.SizeF = new SizeF(500F, 32.00006F);
            xrRichText19.StylePriority.UseFont = false;
            xrRichText19.StylePriority.UsePadding = false;
            //
            // xrRichText18
            //
            xrRichText18.Dpi = 254F;
            xrRichText18.Font = new Font("Arial", 8F, FontStyle.Regular, GraphicsUnit.Point, 0);
            xrRichText18.LocationFloat = new DevExpress.Utils.PointFloat(0F, 409.7419F);
            xrRichText18.Name = "xrRichText18";
            xrRichText18.SerializableRtfString = resources.GetString("xrRichText18.SerializableRtfString");
            xrRichText18.SizeF = new SizeF(500F, 32.00006F);
            xrRichText18.StylePriority.UseFont = false;
            //
            // lblIE
            //
            lblIE.Dpi = 254F;
            lblIE.Font = new Font("Arial", 8F, FontStyle.Regular, GraphicsUnit.Point, 0);
            lblIE.LocationFloat = new DevExpress.Utils.PointFloat(0F, 404.7419F);
            lblIE.Name = "lblIE";
            lblIE.SerializableRtfString = resources.GetString("lblIE.SerializableRtfString");
            lblIE.SizeF = new SizeF(499.9989F, 5F);
            lblIE.StylePriority.UseFont = false;
            lblIE.BeforePrint += new System.Drawing.Printing.PrintEventHandler(lblIE_BeforePrint);
            //
            // xrRichText16
            //
            xrRichText16.Dpi = 254F;
            xrRichText16.Font = new Font("Arial", 8F, FontStyle.Regular, GraphicsUnit.Point, 0);
            xrRichText16.LocationFloat = new DevExpress.Utils.PointFloat(0F, 372.7418F);
            xrRichText16.Name = "xrRichText16";
            xrRichText16.SerializableRtfString = resources.GetString("xrRichText16.SerializableRtfString");
            xrRichText16.SizeF = new SizeF(499.9989F, 32.00003F);
            xrRichText16.StylePriority.UseFont = false;
            //
            // lblNomeFantasia
            //
            lblNomeFantasia.Dpi = 254F;
            lblNomeFantasia.Font = new Font("Arial", 8F, FontStyle.Regular, GraphicsUnit.Point, 0);
            lblNomeFantasia.LocationFloat = new DevExpress.Utils.PointFloat(0F, 367.7418F);
            lblNomeFantasia.Name = "lblNomeFantasia";
            lblNomeFantasia.SerializableRtfString = resources.GetString("lblNomeFantasia.SerializableRtfString");
            lblNomeFantasia.SizeF = new SizeF(500F, 5F);
            lblNomeFantasia.StylePriority.UseFont = false;
            lblNomeFantasia.BeforePrint += new System.Drawing.Printing.PrintEventHandler(lblNomeFantasia_BeforePrint);
            //
            // xrRichText13
            //
            xrRichText13.BorderDashStyle = BorderDashStyle.Solid;
            xrRichText13.Borders = BorderSide.None;
            xrRichText13.Dpi = 254F;
            xrRichText13.Font = new Font("Arial", 8F);
            xrRichText13.LocationFloat = new DevExpress.Utils.PointFloat(0F, 270.2296F);
            xrRichText13.Name = "xrRichText13";
            xrRichText13.Padding = new PaddingInfo(5, 0, 0, 0, 254F);
            xrRichText13.SerializableRtfString = resources.GetString("xrRichText13.SerializableRtfString");
            xrRichText13.SizeF = new SizeF(500F, 32F);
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
            xrRichText9.Font = new Font("Arial", 8F, FontStyle.Bold, GraphicsUnit.Point, 0);
            xrRichText9.LocationFloat = new DevExpress.Utils.PointFloat(0F, 238.2296F);
            xrRichText9.Name = "xrRichText9";
            xrRichText9.Padding = new PaddingInfo(5, 0, 0, 0, 254F);
            xrRichText9.SerializableRtfString = resources.GetString("xrRichText9.SerializableRtfString");
            xrRichText9.SizeF = new SizeF(500F, 32F);
            xrRichText9.StylePriority.UseBorderDashStyle = false;
            xrRichText9.StylePriority.UseBorders = false;
            xrRichText9.StylePriority.UseFont = false;
            xrRichText9.StylePriority.UsePadding = false;
            //
            // lblTitulo
            //
            lblTitulo.BackColor = Color.Gainsboro;
            lblTitulo.BorderDashStyle = BorderDashStyle.Solid;
            lblTitulo.Dpi = 254F;
            lblTitulo.Font = new Font("Arial", 9F, FontStyle.Bold);
            lblTitulo.LocationFloat = new DevExpress.Utils.PointFloat(0.00110106F, 200.0834F);
            lblTitulo.Multiline = true;
            lblTitulo.Name = "lblTitulo";
            lblTitulo.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            lblTitulo.SizeF = new SizeF(499.9989F, 37.8365F);
            lblTitulo.StylePriority.UseBackColor = false;
            lblTitulo.StylePriority.UseBorderDashStyle = false;
            lblTitulo.StylePriority.UseFont = false;
            lblTitulo.StylePriority.UseTextAlignment = false;
            lblTitulo.Text = "PRÉ-VENDA";
            lblTitulo.TextAlignment = TextAlignment.TopCenter;
            //
            // consumidor
            //
            consumidor.BorderDashStyle = BorderDashStyle.Dash;
            consumidor.Borders = BorderSide.Top;
            consumidor.Dpi = 254F;
            consumidor.Font = new Font("Arial", 6.75F, FontStyle.Bold, GraphicsUnit.Point, 0);
            consumidor.LocationFloat = new DevExpress.Utils.PointFloat(0F, 307.7418F);
            consumidor.Name = "consumidor";
            consumidor.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            consumidor.SizeF = new SizeF(500F, 28F);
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
            xrRichText11.Font = new Font("Arial", 8F, FontStyle.Regular, GraphicsUnit.Point, 0);
            xrRichText11.LocationFloat = new DevExpress.Utils.PointFloat(0F, 335.7418F);
            xrRichText11.Name = "xrRichText11";
            xrRichText11.Padding = new PaddingInfo(5, 16, 0, 0, 254F);
            xrRichText11.SerializableRtfString = resources.GetString("xrRichText11.SerializableRtfString");
            xrRichText11.SizeF = new SizeF(500F, 32.00003F);
            xrRichText11.StylePriority.UseFont = false;
            xrRichText11.StylePriority.UsePadding = false;
            //
            // logotipoEmitente
            //
            logotipoEmitente.Dpi = 254F;
            logotipoEmitente.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            logotipoEmitente.Name = "logotipoEmitente";
            logotipoEmitente.SizeF = new SizeF(499.9989F, 195F);
            logotipoEmitente.Sizing = ImageSizeMode.StretchImage;
            //
            // GroupFooter1
            //
            GroupFooter1.Controls.AddRange(new XRControl[] { lblMensagemRodapePreVenda, lblMensagemRodape, xrRichText12 });
            GroupFooter1.Dpi = 254F;
            GroupFooter1.Font = new Font("Arial", 6.75F);
            GroupFooter1.HeightF = 134.4375F;
            GroupFooter1.Name = "GroupFooter1";
            GroupFooter1.StylePriority.UseFont = false;
            //
            // lblMensagemRodapePreVenda
            //
            lblMensagemRodapePreVenda.BorderDashStyle = BorderDashStyle.Dash;
            lblMensagemRodapePreVenda.Borders = BorderSide.Top;
            lblMensagemRodapePreVenda.Dpi = 254F;
            lblMensagemRodapePreVenda.Font = new Font("Arial", 7F);
            lblMensagemRodapePreVenda.LocationFloat = new DevExpress.Utils.PointFloat(0F, 40.00002F);
            lblMensagemRodapePreVenda.Name = "lblMensagemRodapePreVenda";
            lblMensagemRodapePreVenda.Padding = new PaddingInfo(5, 16, 0, 0, 254F);
            lblMensagemRodapePreVenda.SizeF = new SizeF(500F, 28F);
            lblMensagemRodapePreVenda.StylePriority.UseBorderDashStyle = false;
            lblMensagemRodapePreVenda.StylePriority.UseBorders = false;
            lblMensagemRodapePreVenda.StylePriority.UseFont = false;
            lblMensagemRodapePreVenda.StylePriority.UsePadding = false;
            lblMensagemRodapePreVenda.StylePriority.UseTextAlignment = false;
            lblMensagemRodapePreVenda.TextAlignment = TextAlignment.BottomLeft;
            //
            // lblMensagemRodape
            //
            lblMensagemRodape.Borders = BorderSide.None;
            lblMensagemRodape.Dpi = 254F;
            lblMensagemRodape.Font = new Font("Arial", 6.75F);
            lblMensagemRodape.LocationFloat = new DevExpress.Utils.PointFloat(0.00289917F, 87.43753F);
            lblMensagemRodape.Multiline = true;
            lblMensagemRodape.Name = "lblMensagemRodape";
            lblMensagemRodape.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            lblMensagemRodape.SizeF = new SizeF(499.9989F, 30F);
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
            xrRichText12.Font = new Font("Arial", 7F);
            xrRichText12.LocationFloat = new DevExpress.Utils.PointFloat(0F, 3.000014F);
            xrRichText12.Name = "xrRichText12";
            xrRichText12.Padding = new PaddingInfo(5, 16, 0, 0, 254F);
            xrRichText12.SerializableRtfString = resources.GetString("xrRichText12.SerializableRtfString");
            xrRichText12.SizeF = new SizeF(500.001F, 32F);
            xrRichText12.StylePriority.UseBorderDashStyle = false;
            xrRichText12.StylePriority.UseBorders = false;
            xrRichText12.StylePriority.UseFont = false;
            xrRichText12.StylePriority.UsePadding = false;
            //
            // xrLabel40
            //
            xrLabel40.BorderDashStyle = BorderDashStyle.Dash;
            xrLabel40.Borders = BorderSide.Top;
            xrLabel40.Dpi = 254F;
            xrLabel40.Font = new Font("Arial", 8F, FontStyle.Regular, GraphicsUnit.Point, 0);
            xrLabel40.LocationFloat = new DevExpress.Utils.PointFloat(0F, 78.00005F);
            xrLabel40.Name = "xrLabel40";
            xrLabel40.Padding = new PaddingInfo(5, 0, 0, 0, 254F);
            xrLabel40.SizeF = new SizeF(340.1458F, 32F);
            xrLabel40.StylePriority.UseBorderDashStyle = false;
            xrLabel40.StylePriority.UseBorders = false;
            xrLabel40.StylePriority.UseFont = false;
            xrLabel40.StylePriority.UsePadding = false;
            xrLabel40.Text = "TOTAL DA PRÉ-VENDA:";
            //
            // xrLabel1
            //
            xrLabel1.BorderDashStyle = BorderDashStyle.Dash;
            xrLabel1.Borders = BorderSide.None;
            xrLabel1.Dpi = 254F;
            xrLabel1.Font = new Font("Arial", 8F, FontStyle.Regular, GraphicsUnit.Point, 0);
            xrLabel1.LocationFloat = new DevExpress.Utils.PointFloat(0.000220212F, 110.0001F);
            xrLabel1.Name = "xrLabel1";
            xrLabel1.Padding = new PaddingInfo(5, 0, 0, 0, 254F);
            xrLabel1.SizeF = new SizeF(340.1456F, 32F);
            xrLabel1.StylePriority.UseBorderDashStyle = false;
            xrLabel1.StylePriority.UseBorders = false;
            xrLabel1.StylePriority.UseFont = false;
            xrLabel1.StylePriority.UsePadding = false;
            xrLabel1.Text = "DESCONTO:";
            //
            // xrLabel5
            //
            xrLabel5.BorderDashStyle = BorderDashStyle.Dash;
            xrLabel5.Borders = BorderSide.None;
            xrLabel5.Dpi = 254F;
            xrLabel5.Font = new Font("Arial", 8F, FontStyle.Bold);
            xrLabel5.LocationFloat = new DevExpress.Utils.PointFloat(0.00110106F, 174.0001F);
            xrLabel5.Name = "xrLabel5";
            xrLabel5.Padding = new PaddingInfo(5, 0, 0, 0, 254F);
            xrLabel5.SizeF = new SizeF(340.1447F, 32F);
            xrLabel5.StylePriority.UseBorderDashStyle = false;
            xrLabel5.StylePriority.UseBorders = false;
            xrLabel5.StylePriority.UseFont = false;
            xrLabel5.StylePriority.UsePadding = false;
            xrLabel5.Text = "TOTAL:";
            //
            // xrLabel6
            //
            xrLabel6.BorderDashStyle = BorderDashStyle.Dash;
            xrLabel6.Borders = BorderSide.None;
            xrLabel6.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Total", "{0:n2}") });
            xrLabel6.Dpi = 254F;
            xrLabel6.Font = new Font("Arial", 8F, FontStyle.Bold);
            xrLabel6.LocationFloat = new DevExpress.Utils.PointFloat(340.1458F, 174.0001F);
            xrLabel6.Name = "xrLabel6";
            xrLabel6.Padding = new PaddingInfo(5, 16, 0, 0, 254F);
            xrLabel6.SizeF = new SizeF(159.8552F, 32F);
            xrLabel6.StylePriority.UseBorderDashStyle = false;
            xrLabel6.StylePriority.UseBorders = false;
            xrLabel6.StylePriority.UseFont = false;
            xrLabel6.StylePriority.UsePadding = false;
            xrLabel6.StylePriority.UseTextAlignment = false;
            xrLabel6.TextAlignment = TextAlignment.TopRight;
            //
            // DetailReport
            //
            DetailReport.Bands.AddRange(new Band[] { Detail1 });
            DetailReport.DataSource = bindingSource;
            DetailReport.Dpi = 254F;
            DetailReport.Level = 2;
            DetailReport.Name = "DetailReport";
            //
            // Detail1
            //
            Detail1.Controls.AddRange(new XRControl[] { lblAcrescimo, xrLabel45, lblDesconto, lblTotalBrutoProdutos, xrLabel13, xrLabel14, xrLabel28, xrLabel29, xrLabel40, xrLabel1, xrLabel6, xrLabel5 });
            Detail1.Dpi = 254F;
            Detail1.Font = new Font("Arial", 6.75F);
            Detail1.HeightF = 206.0001F;
            Detail1.Name = "Detail1";
            Detail1.StylePriority.UseFont = false;
            //
            // lblAcrescimo
            //
            lblAcrescimo.BorderDashStyle = BorderDashStyle.Dash;
            lblAcrescimo.Borders = BorderSide.None;
            lblAcrescimo.Dpi = 254F;
            lblAcrescimo.Font = new Font("Arial", 8F, FontStyle.Regular, GraphicsUnit.Point, 0);
            lblAcrescimo.LocationFloat = new DevExpress.Utils.PointFloat(340.1467F, 142F);
            lblAcrescimo.Name = "lblAcrescimo";
            lblAcrescimo.Padding = new PaddingInfo(5, 16, 0, 0, 254F);
            lblAcrescimo.SizeF = new SizeF(159.8552F, 32F);
            lblAcrescimo.StylePriority.UseBorderDashStyle = false;
            lblAcrescimo.StylePriority.UseBorders = false;
            lblAcrescimo.StylePriority.UseFont = false;
            lblAcrescimo.StylePriority.UsePadding = false;
            lblAcrescimo.StylePriority.UseTextAlignment = false;
            lblAcrescimo.TextAlignment = TextAlignment.TopRight;
            //
            // xrLabel45
            //
            xrLabel45.BorderDashStyle = BorderDashStyle.Dash;
            xrLabel45.Borders = BorderSide.None;
            xrLabel45.Dpi = 254F;
            xrLabel45.Font = new Font("Arial", 8F, FontStyle.Regular, GraphicsUnit.Point, 0);
            xrLabel45.LocationFloat = new DevExpress.Utils.PointFloat(0.00110106F, 142.0001F);
            xrLabel45.Name = "xrLabel45";
            xrLabel45.Padding = new PaddingInfo(5, 0, 0, 0, 254F);
            xrLabel45.SizeF = new SizeF(340.1456F, 32F);
            xrLabel45.StylePriority.UseBorderDashStyle = false;
            xrLabel45.StylePriority.UseBorders = false;
            xrLabel45.StylePriority.UseFont = false;
            xrLabel45.StylePriority.UsePadding = false;
            xrLabel45.Text = "ACRÉSCIMO:";
            //
            // lblDesconto
            //
            lblDesconto.BorderDashStyle = BorderDashStyle.Dash;
            lblDesconto.Borders = BorderSide.None;
            lblDesconto.Dpi = 254F;
            lblDesconto.Font = new Font("Arial", 8F, FontStyle.Regular, GraphicsUnit.Point, 0);
            lblDesconto.LocationFloat = new DevExpress.Utils.PointFloat(340.1458F, 110F);
            lblDesconto.Name = "lblDesconto";
            lblDesconto.Padding = new PaddingInfo(5, 16, 0, 0, 254F);
            lblDesconto.SizeF = new SizeF(159.8552F, 32F);
            lblDesconto.StylePriority.UseBorderDashStyle = false;
            lblDesconto.StylePriority.UseBorders = false;
            lblDesconto.StylePriority.UseFont = false;
            lblDesconto.StylePriority.UsePadding = false;
            lblDesconto.StylePriority.UseTextAlignment = false;
            lblDesconto.TextAlignment = TextAlignment.TopRight;
            //
            // lblTotalBrutoProdutos
            //
            lblTotalBrutoProdutos.BorderDashStyle = BorderDashStyle.Dash;
            lblTotalBrutoProdutos.Borders = BorderSide.Top;
            lblTotalBrutoProdutos.Dpi = 254F;
            lblTotalBrutoProdutos.Font = new Font("Arial", 8F, FontStyle.Regular, GraphicsUnit.Point, 0);
            lblTotalBrutoProdutos.LocationFloat = new DevExpress.Utils.PointFloat(340.1458F, 78.00008F);
            lblTotalBrutoProdutos.Name = "lblTotalBrutoProdutos";
            lblTotalBrutoProdutos.Padding = new PaddingInfo(5, 16, 0, 0, 254F);
            lblTotalBrutoProdutos.SizeF = new SizeF(159.8552F, 32F);
            lblTotalBrutoProdutos.StylePriority.UseBorderDashStyle = false;
            lblTotalBrutoProdutos.StylePriority.UseBorders = false;
            lblTotalBrutoProdutos.StylePriority.UseFont = false;
            lblTotalBrutoProdutos.StylePriority.UsePadding = false;
            lblTotalBrutoProdutos.StylePriority.UseTextAlignment = false;
            lblTotalBrutoProdutos.TextAlignment = TextAlignment.TopRight;
            //
            // xrLabel13
            //
            xrLabel13.BorderDashStyle = BorderDashStyle.Dash;
            xrLabel13.Borders = BorderSide.None;
            xrLabel13.Dpi = 254F;
            xrLabel13.Font = new Font("Arial", 8F, FontStyle.Regular, GraphicsUnit.Point, 0);
            xrLabel13.LocationFloat = new DevExpress.Utils.PointFloat(0.9999799F, 0F);
            xrLabel13.Name = "xrLabel13";
            xrLabel13.Padding = new PaddingInfo(5, 0, 0, 0, 254F);
            xrLabel13.SizeF = new SizeF(339.1458F, 32F);
            xrLabel13.StylePriority.UseBorderDashStyle = false;
            xrLabel13.StylePriority.UseBorders = false;
            xrLabel13.StylePriority.UseFont = false;
            xrLabel13.StylePriority.UsePadding = false;
            xrLabel13.Text = "TOTAL DE ITENS:";
            //
            // xrLabel14
            //
            xrLabel14.BorderDashStyle = BorderDashStyle.Dash;
            xrLabel14.Borders = BorderSide.None;
            xrLabel14.Dpi = 254F;
            xrLabel14.Font = new Font("Arial", 8F, FontStyle.Regular, GraphicsUnit.Point, 0);
            xrLabel14.LocationFloat = new DevExpress.Utils.PointFloat(1.00002F, 32.00002F);
            xrLabel14.Name = "xrLabel14";
            xrLabel14.Padding = new PaddingInfo(5, 0, 0, 0, 254F);
            xrLabel14.SizeF = new SizeF(339.1458F, 32F);
            xrLabel14.StylePriority.UseBorderDashStyle = false;
            xrLabel14.StylePriority.UseBorders = false;
            xrLabel14.StylePriority.UseFont = false;
            xrLabel14.StylePriority.UsePadding = false;
            xrLabel14.Text = "TOTAL DE QTDES:";
            //
            // xrLabel28
            //
            xrLabel28.BorderDashStyle = BorderDashStyle.Dash;
            xrLabel28.Borders = BorderSide.None;
            xrLabel28.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "QuantidadeDeItensNaoCancelados") });
            xrLabel28.Dpi = 254F;
            xrLabel28.Font = new Font("Arial", 8F, FontStyle.Regular, GraphicsUnit.Point, 0);
            xrLabel28.LocationFloat = new DevExpress.Utils.PointFloat(340.1458F, 0F);
            xrLabel28.Name = "xrLabel28";
            xrLabel28.Padding = new PaddingInfo(5, 16, 0, 0, 254F);
            xrLabel28.SizeF = new SizeF(159.8552F, 32F);
            xrLabel28.StylePriority.UseBorderDashStyle = false;
            xrLabel28.StylePriority.UseBorders = false;
            xrLabel28.StylePriority.UseFont = false;
            xrLabel28.StylePriority.UsePadding = false;
            xrLabel28.StylePriority.UseTextAlignment = false;
            xrLabel28.TextAlignment = TextAlignment.TopRight;
            //
            // xrLabel29
            //
            xrLabel29.BorderDashStyle = BorderDashStyle.Dash;
            xrLabel29.Borders = BorderSide.None;
            xrLabel29.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "SomaDasQuantidadesDosItensNaoCancelados", "{0:#0.000#}") });
            xrLabel29.Dpi = 254F;
            xrLabel29.Font = new Font("Arial", 8F, FontStyle.Regular, GraphicsUnit.Point, 0);
            xrLabel29.LocationFloat = new DevExpress.Utils.PointFloat(340.1458F, 32.00005F);
            xrLabel29.Name = "xrLabel29";
            xrLabel29.Padding = new PaddingInfo(5, 16, 0, 0, 254F);
            xrLabel29.SizeF = new SizeF(159.8552F, 32F);
            xrLabel29.StylePriority.UseBorderDashStyle = false;
            xrLabel29.StylePriority.UseBorders = false;
            xrLabel29.StylePriority.UseFont = false;
            xrLabel29.StylePriority.UsePadding = false;
            xrLabel29.StylePriority.UseTextAlignment = false;
            xrLabel29.TextAlignment = TextAlignment.TopRight;
            //
            // calculatedField1
            //
            calculatedField1.Expression = "[].Sum([Itens.TotalBruto])";
            calculatedField1.Name = "calculatedField1";
            //
            // DetalheDaVendaResumido
            //
            DetalheDaVendaResumido.Bands.AddRange(new Band[] { bandaItensResumido, cabecalhoItensResumido });
            DetalheDaVendaResumido.DataMember = "Itens";
            DetalheDaVendaResumido.DataSource = bindingSource;
            DetalheDaVendaResumido.Dpi = 254F;
            DetalheDaVendaResumido.FilterString = "[Cancelado] = False";
            DetalheDaVendaResumido.Level = 1;
            DetalheDaVendaResumido.Name = "DetalheDaVendaResumido";
            DetalheDaVendaResumido.Visible = false;
            //
            // bandaItensResumido
            //
            bandaItensResumido.Controls.AddRange(new XRControl[] { xrLabel7, xrLine1, xrLabel39, xrLabel38, xrLabel37, xrLabel36, xrLabel35, xrLabel33, lblVendedorResumido });
            bandaItensResumido.Dpi = 254F;
            bandaItensResumido.HeightF = 65F;
            bandaItensResumido.Name = "bandaItensResumido";
            //
            // xrLabel7
            //
            xrLabel7.AutoWidth = true;
            xrLabel7.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Itens.Estoque.InformacoesEstoqueRelatorio") });
            xrLabel7.Dpi = 254F;
            xrLabel7.Font = new Font("Arial", 6.75F);
            xrLabel7.LocationFloat = new DevExpress.Utils.PointFloat(0F, 50F);
            xrLabel7.Multiline = true;
            xrLabel7.Name = "xrLabel7";
            xrLabel7.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel7.SizeF = new SizeF(500.001F, 5F);
            xrLabel7.StylePriority.UseFont = false;
            xrLabel7.StylePriority.UsePadding = false;
            xrLabel7.StylePriority.UseTextAlignment = false;
            xrLabel7.TextAlignment = TextAlignment.TopLeft;
            //
            // xrLine1
            //
            xrLine1.BorderDashStyle = BorderDashStyle.Dot;
            xrLine1.Borders = BorderSide.None;
            xrLine1.Dpi = 254F;
            xrLine1.LineStyle = System.Drawing.Drawing2D.DashStyle.Dot;
            xrLine1.LineWidth = 3;
            xrLine1.LocationFloat = new DevExpress.Utils.PointFloat(0F, 60F);
            xrLine1.Name = "xrLine1";
            xrLine1.SizeF = new SizeF(500.0018F, 5F);
            xrLine1.StylePriority.UseBorderDashStyle = false;
            xrLine1.StylePriority.UseBorders = false;
            //
            // xrLabel39
            //
            xrLabel39.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Itens.TotalLiquido", "{0:n2}") });
            xrLabel39.Dpi = 254F;
            xrLabel39.Font = new Font("Arial", 6.75F);
            xrLabel39.LocationFloat = new DevExpress.Utils.PointFloat(374.6833F, 25F);
            xrLabel39.Name = "xrLabel39";
            xrLabel39.Padding = new PaddingInfo(5, 16, 0, 0, 254F);
            xrLabel39.SizeF = new SizeF(125.3196F, 25F);
            xrLabel39.StylePriority.UseFont = false;
            xrLabel39.StylePriority.UsePadding = false;
            xrLabel39.StylePriority.UseTextAlignment = false;
            xrLabel39.TextAlignment = TextAlignment.TopRight;
            //
            // xrLabel38
            //
            xrLabel38.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Itens.PrecoUnitario", "{0:#0.00#}") });
            xrLabel38.Dpi = 254F;
            xrLabel38.Font = new Font("Arial", 6.75F);
            xrLabel38.LocationFloat = new DevExpress.Utils.PointFloat(154.7302F, 25F);
            xrLabel38.Name = "xrLabel38";
            xrLabel38.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel38.SizeF = new SizeF(127.0729F, 25F);
            xrLabel38.StylePriority.UseFont = false;
            xrLabel38.StylePriority.UseTextAlignment = false;
            xrLabel38.TextAlignment = TextAlignment.TopRight;
            //
            // xrLabel37
            //
            xrLabel37.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Itens.UnidadeMedida.Sigla") });
            xrLabel37.Dpi = 254F;
            xrLabel37.Font = new Font("Arial", 6.75F);
            xrLabel37.LocationFloat = new DevExpress.Utils.PointFloat(89.86287F, 25F);
            xrLabel37.Name = "xrLabel37";
            xrLabel37.Padding = new PaddingInfo(5, 0, 0, 0, 254F);
            xrLabel37.SizeF = new SizeF(64.86729F, 25F);
            xrLabel37.StylePriority.UseFont = false;
            xrLabel37.StylePriority.UsePadding = false;
            xrLabel37.StylePriority.UseTextAlignment = false;
            xrLabel37.TextAlignment = TextAlignment.TopCenter;
            //
            // xrLabel36
            //
            xrLabel36.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Itens.Quantidade", "{0:#0.000#}") });
            xrLabel36.Dpi = 254F;
            xrLabel36.Font = new Font("Arial", 6.75F);
            xrLabel36.LocationFloat = new DevExpress.Utils.PointFloat(0.005065918F, 25F);
            xrLabel36.Name = "xrLabel36";
            xrLabel36.Padding = new PaddingInfo(5, 0, 0, 0, 254F);
            xrLabel36.SizeF = new SizeF(89.8578F, 25F);
            xrLabel36.StylePriority.UseFont = false;
            xrLabel36.StylePriority.UsePadding = false;
            xrLabel36.StylePriority.UseTextAlignment = false;
            xrLabel36.TextAlignment = TextAlignment.TopRight;
            //
            // xrLabel35
            //
            xrLabel35.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Itens.ProdutoServico.Descricao") });
            xrLabel35.Dpi = 254F;
            xrLabel35.Font = new Font("Arial", 6.75F);
            xrLabel35.LocationFloat = new DevExpress.Utils.PointFloat(89.86287F, 0F);
            xrLabel35.Name = "xrLabel35";
            xrLabel35.Padding = new PaddingInfo(5, 16, 0, 0, 254F);
            xrLabel35.SizeF = new SizeF(410.1389F, 25F);
            xrLabel35.StylePriority.UseFont = false;
            xrLabel35.StylePriority.UsePadding = false;
            xrLabel35.StylePriority.UseTextAlignment = false;
            xrLabel35.TextAlignment = TextAlignment.TopLeft;
            xrLabel35.TextTrimming = StringTrimming.EllipsisCharacter;
            xrLabel35.WordWrap = false;
            //
            // xrLabel33
            //
            xrLabel33.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Itens.ProdutoServico.CodigoInterno") });
            xrLabel33.Dpi = 254F;
            xrLabel33.Font = new Font("Arial", 6.75F);
            xrLabel33.LocationFloat = new DevExpress.Utils.PointFloat(0.003070831F, 0F);
            xrLabel33.Name = "xrLabel33";
            xrLabel33.Padding = new PaddingInfo(5, 0, 0, 0, 254F);
            xrLabel33.SizeF = new SizeF(89.8598F, 25F);
            xrLabel33.StylePriority.UseFont = false;
            xrLabel33.StylePriority.UsePadding = false;
            xrLabel33.StylePriority.UseTextAlignment = false;
            xrLabel33.TextAlignment = TextAlignment.TopLeft;
            //
            // lblVendedorResumido
            //
            lblVendedorResumido.AutoWidth = true;
            lblVendedorResumido.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "Itens.VendedorToText") });
            lblVendedorResumido.Dpi = 254F;
            lblVendedorResumido.Font = new Font("Arial", 6.75F);
            lblVendedorResumido.LocationFloat = new DevExpress.Utils.PointFloat(0.002868652F, 55F);
            lblVendedorResumido.Multiline = true;
            lblVendedorResumido.Name = "lblVendedorResumido";
            lblVendedorResumido.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            lblVendedorResumido.SizeF = new SizeF(500F, 5F);
            lblVendedorResumido.StylePriority.UseFont = false;
            lblVendedorResumido.StylePriority.UsePadding = false;
            lblVendedorResumido.StylePriority.UseTextAlignment = false;
            lblVendedorResumido.TextAlignment = TextAlignment.TopLeft;
            lblVendedorResumido.BeforePrint += new System.Drawing.Printing.PrintEventHandler(lblVendedor_BeforePrint);
            //
            // cabecalhoItensResumido
            //
            cabecalhoItensResumido.Controls.AddRange(new XRControl[] { xrLabel34, xrLabel32, xrLabel31, xrLabel11, xrLabel9, xrLabel4 });
            cabecalhoItensResumido.Dpi = 254F;
            cabecalhoItensResumido.HeightF = 56F;
            cabecalhoItensResumido.Name = "cabecalhoItensResumido";
            //
            // xrLabel34
            //
            xrLabel34.BorderDashStyle = BorderDashStyle.Dash;
            xrLabel34.Borders = BorderSide.None;
            xrLabel34.Dpi = 254F;
            xrLabel34.Font = new Font("Arial", 6.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
            xrLabel34.LocationFloat = new DevExpress.Utils.PointFloat(374.6822F, 28F);
            xrLabel34.Name = "xrLabel34";
            xrLabel34.Padding = new PaddingInfo(5, 16, 0, 0, 254F);
            xrLabel34.SizeF = new SizeF(125.3196F, 28F);
            xrLabel34.StylePriority.UseBorderDashStyle = false;
            xrLabel34.StylePriority.UseBorders = false;
            xrLabel34.StylePriority.UseFont = false;
            xrLabel34.StylePriority.UsePadding = false;
            xrLabel34.StylePriority.UseTextAlignment = false;
            xrLabel34.Text = " TOTAL";
            xrLabel34.TextAlignment = TextAlignment.BottomRight;
            //
            // xrLabel32
            //
            xrLabel32.BorderDashStyle = BorderDashStyle.Dash;
            xrLabel32.Borders = BorderSide.None;
            xrLabel32.Dpi = 254F;
            xrLabel32.Font = new Font("Arial", 6.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
            xrLabel32.LocationFloat = new DevExpress.Utils.PointFloat(154.7291F, 28F);
            xrLabel32.Name = "xrLabel32";
            xrLabel32.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel32.SizeF = new SizeF(127.0729F, 28F);
            xrLabel32.StylePriority.UseBorderDashStyle = false;
            xrLabel32.StylePriority.UseBorders = false;
            xrLabel32.StylePriority.UseFont = false;
            xrLabel32.StylePriority.UsePadding = false;
            xrLabel32.StylePriority.UseTextAlignment = false;
            xrLabel32.Text = "VL UNIT.";
            xrLabel32.TextAlignment = TextAlignment.BottomRight;
            //
            // xrLabel31
            //
            xrLabel31.BorderDashStyle = BorderDashStyle.Dash;
            xrLabel31.Borders = BorderSide.None;
            xrLabel31.Dpi = 254F;
            xrLabel31.Font = new Font("Arial", 6.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
            xrLabel31.LocationFloat = new DevExpress.Utils.PointFloat(89.8618F, 28F);
            xrLabel31.Name = "xrLabel31";
            xrLabel31.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel31.SizeF = new SizeF(64.86729F, 28F);
            xrLabel31.StylePriority.UseBorderDashStyle = false;
            xrLabel31.StylePriority.UseBorders = false;
            xrLabel31.StylePriority.UseFont = false;
            xrLabel31.StylePriority.UsePadding = false;
            xrLabel31.StylePriority.UseTextAlignment = false;
            xrLabel31.Text = "UN";
            xrLabel31.TextAlignment = TextAlignment.BottomCenter;
            //
            // xrLabel11
            //
            xrLabel11.BorderDashStyle = BorderDashStyle.Dash;
            xrLabel11.Borders = BorderSide.None;
            xrLabel11.Dpi = 254F;
            xrLabel11.Font = new Font("Arial", 6.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
            xrLabel11.LocationFloat = new DevExpress.Utils.PointFloat(0.003997803F, 28F);
            xrLabel11.Name = "xrLabel11";
            xrLabel11.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            xrLabel11.SizeF = new SizeF(89.8578F, 28F);
            xrLabel11.StylePriority.UseBorderDashStyle = false;
            xrLabel11.StylePriority.UseBorders = false;
            xrLabel11.StylePriority.UseFont = false;
            xrLabel11.StylePriority.UsePadding = false;
            xrLabel11.StylePriority.UseTextAlignment = false;
            xrLabel11.Text = "QTD";
            xrLabel11.TextAlignment = TextAlignment.BottomLeft;
            //
            // xrLabel9
            //
            xrLabel9.BorderDashStyle = BorderDashStyle.Dash;
            xrLabel9.Borders = BorderSide.Top;
            xrLabel9.Dpi = 254F;
            xrLabel9.Font = new Font("Arial", 6.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
            xrLabel9.LocationFloat = new DevExpress.Utils.PointFloat(89.864F, 0F);
            xrLabel9.Name = "xrLabel9";
            xrLabel9.Padding = new PaddingInfo(5, 0, 0, 0, 254F);
            xrLabel9.SizeF = new SizeF(410.1389F, 28F);
            xrLabel9.StylePriority.UseBorderDashStyle = false;
            xrLabel9.StylePriority.UseBorders = false;
            xrLabel9.StylePriority.UseFont = false;
            xrLabel9.StylePriority.UsePadding = false;
            xrLabel9.StylePriority.UseTextAlignment = false;
            xrLabel9.Text = "DESCRIÇÃO";
            xrLabel9.TextAlignment = TextAlignment.BottomLeft;
            //
            // xrLabel4
            //
            xrLabel4.BorderDashStyle = BorderDashStyle.Dash;
            xrLabel4.Borders = BorderSide.Top;
            xrLabel4.Dpi = 254F;
            xrLabel4.Font = new Font("Arial", 6.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
            xrLabel4.LocationFloat = new DevExpress.Utils.PointFloat(0.003997803F, 0F);
            xrLabel4.Name = "xrLabel4";
            xrLabel4.Padding = new PaddingInfo(5, 0, 0, 0, 254F);
            xrLabel4.SizeF = new SizeF(89.86F, 28F);
            xrLabel4.StylePriority.UseBorderDashStyle = false;
            xrLabel4.StylePriority.UseBorders = false;
            xrLabel4.StylePriority.UseFont = false;
            xrLabel4.StylePriority.UsePadding = false;
            xrLabel4.StylePriority.UseTextAlignment = false;
            xrLabel4.Text = "CÓD.";
            xrLabel4.TextAlignment = TextAlignment.BottomLeft;
            //
            // DetailReport1
            //
            DetailReport1.Bands.AddRange(new Band[] { Detail2, GroupHeader1 });
            DetailReport1.DataMember = "PagamentosRecebimentos";
            DetailReport1.DataSource = bindingSource;
            DetailReport1.Dpi = 254F;
            DetailReport1.FormattingRules.Add(formattingRule1);
            DetailReport1.FormattingRules.Add(formattingRule2);
            DetailReport1.Level = 3;
            DetailReport1.Name = "DetailReport1";
            //
            // Detail2
            //
            Detail2.Controls.AddRange(new XRControl[] { xrLabel42, xrLabel43, xrLabel44 });
            Detail2.Dpi = 254F;
            Detail2.HeightF = 25F;
            Detail2.Name = "Detail2";
            //
            // xrLabel42
            //
            xrLabel42.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "PagamentosRecebimentos.Ordem") });
            xrLabel42.Dpi = 254F;
            xrLabel42.Font = new Font("Arial", 6.75F);
            xrLabel42.LocationFloat = new DevExpress.Utils.PointFloat(1.000992F, 0F);
            xrLabel42.Name = "xrLabel42";
            xrLabel42.Padding = new PaddingInfo(5, 0, 0, 0, 254F);
            xrLabel42.SizeF = new SizeF(136.4326F, 25F);
            xrLabel42.StylePriority.UseFont = false;
            xrLabel42.StylePriority.UsePadding = false;
            xrLabel42.StylePriority.UseTextAlignment = false;
            xrLabel42.TextAlignment = TextAlignment.TopCenter;
            //
            // xrLabel43
            //
            xrLabel43.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "PagamentosRecebimentos.DataVencimento", "{0:dd/MM/yyyy}") });
            xrLabel43.Dpi = 254F;
            xrLabel43.Font = new Font("Arial", 6.75F);
            xrLabel43.LocationFloat = new DevExpress.Utils.PointFloat(137.4336F, 0F);
            xrLabel43.Name = "xrLabel43";
            xrLabel43.Padding = new PaddingInfo(5, 0, 0, 0, 254F);
            xrLabel43.SizeF = new SizeF(202.7133F, 25F);
            xrLabel43.StylePriority.UseFont = false;
            xrLabel43.StylePriority.UsePadding = false;
            xrLabel43.StylePriority.UseTextAlignment = false;
            xrLabel43.TextAlignment = TextAlignment.TopCenter;
            //
            // xrLabel44
            //
            xrLabel44.DataBindings.AddRange(new XRBinding[] { new XRBinding("Text", null, "PagamentosRecebimentos.Valor", "{0:n2}") });
            xrLabel44.Dpi = 254F;
            xrLabel44.Font = new Font("Arial", 6.75F);
            xrLabel44.LocationFloat = new DevExpress.Utils.PointFloat(340.1469F, 0F);
            xrLabel44.Name = "xrLabel44";
            xrLabel44.Padding = new PaddingInfo(5, 16, 0, 0, 254F);
            xrLabel44.SizeF = new SizeF(160.8553F, 25F);
            xrLabel44.StylePriority.UseFont = false;
            xrLabel44.StylePriority.UsePadding = false;
            xrLabel44.StylePriority.UseTextAlignment = false;
            xrLabel44.TextAlignment = TextAlignment.TopRight;
            //
            // GroupHeader1
            //
            GroupHeader1.Controls.AddRange(new XRControl[] { xrLabel8, xrLabel30, xrLabel41 });
            GroupHeader1.Dpi = 254F;
            GroupHeader1.HeightF = 28F;
            GroupHeader1.Name = "GroupHeader1";
            //
            // xrLabel8
            //
            xrLabel8.BorderDashStyle = BorderDashStyle.Dash;
            xrLabel8.Borders = BorderSide.Top;
            xrLabel8.Dpi = 254F;
            xrLabel8.Font = new Font("Arial", 6.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
            xrLabel8.LocationFloat = new DevExpress.Utils.PointFloat(340.1458F, 0F);
            xrLabel8.Name = "xrLabel8";
            xrLabel8.Padding = new PaddingInfo(5, 16, 0, 0, 254F);
            xrLabel8.SizeF = new SizeF(160.8553F, 28F);
            xrLabel8.StylePriority.UseBorderDashStyle = false;
            xrLabel8.StylePriority.UseBorders = false;
            xrLabel8.StylePriority.UseFont = false;
            xrLabel8.StylePriority.UsePadding = false;
            xrLabel8.StylePriority.UseTextAlignment = false;
            xrLabel8.Text = "VALOR";
            xrLabel8.TextAlignment = TextAlignment.BottomRight;
            //
            // xrLabel30
            //
            xrLabel30.BorderDashStyle = BorderDashStyle.Dash;
            xrLabel30.Borders = BorderSide.Top;
            xrLabel30.Dpi = 254F;
            xrLabel30.Font = new Font("Arial", 6.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
            xrLabel30.LocationFloat = new DevExpress.Utils.PointFloat(137.4325F, 0F);
            xrLabel30.Name = "xrLabel30";
            xrLabel30.Padding = new PaddingInfo(5, 0, 0, 0, 254F);
            xrLabel30.SizeF = new SizeF(202.7132F, 28F);
            xrLabel30.StylePriority.UseBorderDashStyle = false;
            xrLabel30.StylePriority.UseBorders = false;
            xrLabel30.StylePriority.UseFont = false;
            xrLabel30.StylePriority.UsePadding = false;
            xrLabel30.StylePriority.UseTextAlignment = false;
            xrLabel30.Text = "VENCIMENTO";
            xrLabel30.TextAlignment = TextAlignment.BottomCenter;
            //
            // xrLabel41
            //
            xrLabel41.BorderDashStyle = BorderDashStyle.Dash;
            xrLabel41.Borders = BorderSide.Top;
            xrLabel41.Dpi = 254F;
            xrLabel41.Font = new Font("Arial", 6.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
            xrLabel41.LocationFloat = new DevExpress.Utils.PointFloat(1.000992F, 0F);
            xrLabel41.Name = "xrLabel41";
            xrLabel41.Padding = new PaddingInfo(5, 0, 0, 0, 254F);
            xrLabel41.SizeF = new SizeF(136.4315F, 28F);
            xrLabel41.StylePriority.UseBorderDashStyle = false;
            xrLabel41.StylePriority.UseBorders = false;
            xrLabel41.StylePriority.UseFont = false;
            xrLabel41.StylePriority.UsePadding = false;
            xrLabel41.StylePriority.UseTextAlignment = false;
            xrLabel41.Text = "PARCELA";
            xrLabel41.TextAlignment = TextAlignment.BottomCenter;
            //
            // formattingRule1
            //
            formattingRule1.Condition = "[PagamentosRecebimentos][].Count() > 0";
            formattingRule1.Formatting.Visible = DevExpress.Utils.DefaultBoolean.True;
            formattingRule1.Name = "formattingRule1";
            //
            // formattingRule2
            //
            formattingRule2.Condition = "[PagamentosRecebimentos][].Count() == 0";
            formattingRule2.Formatting.Visible = DevExpress.Utils.DefaultBoolean.False;
            formattingRule2.Name = "formattingRule2";
            //
            // RelatorioPreVenda56Mm57Mm58Mm
            //
            Bands.AddRange(new Band[] { Detail, TopMargin, BottomMargin, DetalheDaVenda, bandCabecalho, GroupFooter1, DetailReport, DetalheDaVendaResumido, DetailReport1 });
            CalculatedFields.AddRange(new CalculatedField[] { calculatedField1 });
            DataSource = bindingSource;
            Dpi = 254F;
            FormattingRuleSheet.AddRange(new FormattingRule[] { formattingRule1, formattingRule2 });
            Margins = new System.Drawing.Printing.Margins(35, 0, 0, 8);
            Padding = new PaddingInfo(5, 0, 0, 0, 254F);
            PageHeight = 2969;
            PageWidth = 570;
            PaperKind = System.Drawing.Printing.PaperKind.Custom;
            ReportUnit = ReportUnit.TenthsOfAMillimeter;
            RollPaper = true;
            Version = "15.2";
            ((ISupportInitialize)bindingSource).EndInit();
            ((ISupportInitialize)xrRichText2).EndInit();
            ((ISupportInitialize)xrRichText3).EndInit();
            ((ISupportInitialize)xrRichText10).EndInit();
            ((ISupportInitialize)xrRichText5).EndInit();
            ((ISupportInitialize)lblVendedorCabecalho).EndInit();
            ((ISupportInitialize)xrRichText20).EndInit();
            ((ISupportInitialize)xrRichText19).EndInit();
            ((ISupportInitialize)xrRichText18).EndInit();
            ((ISupportInitialize)lblIE).EndInit();
            ((ISupportInitialize)xrRichText16).EndInit();
            ((ISupportInitialize)lblNomeFantasia).EndInit();
            ((ISupportInitialize)xrRichText13).EndInit();
            ((ISupportInitialize)xrRichText9).EndInit();
            ((ISupportInitialize)xrRichText11).EndInit();
            ((ISupportInitialize)xrRichText12).EndInit();
            ((ISupportInitialize)this).EndInit();
        }
    }
}
