/*
 * Builds an 80 mm roll-paper packing list ("ROMANEIO") for one movement DTO with DevExpress
 * XtraReports. The constructor stores the DTO and printer settings, and then InitializeComponent
 * lays out the bands in tenths of a millimetre. Processar must then be called: it binds the DTO,
 * chooses between logo and issuer text, and shows or hides the delivery address, then applies
 * margin and paper mode before rendering. During rendering, BeforePrint handlers hide or shift
 * controls based on the sellers of the items, whether the user is an administrator, and whether
 * the customer has a trade name and an IE.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.Linq;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.Models;
using DevExpress.XtraReports.UI;
using System.Windows.Forms;

namespace Otus.Infraestrutura.Reports.Dav
{
    /// <summary>
    /// Implements IRelatorio; Id and Parametros can be set from outside but nothing in this class
    /// reads them.
    /// </summary>
    public class RelatorioRomaneioDav79Mm80Mm : XtraReport, IRelatorio
    {
        #region Atributos

        /// <summary>
        /// Every handler and private method dereferences this DTO, so all of them depend on the
        /// null check in Processar.
        /// </summary>
        private readonly MovimentacaoDto _movimentacaoDto;
        /// <summary>
        /// Copied into Margins.Left in Processar, replacing the designer's left margin of 50 tenths
        /// of a millimetre.
        /// </summary>
        private readonly int _margemEsquerdaImpressoraNaoFiscal;
        private readonly bool _rollPaper;

        #endregion

        #region Componentes

        private IContainer components;
        private DetailBand Detail;
        private TopMarginBand TopMargin;
        private BottomMarginBand BottomMargin;
        private BindingSource bindingSource;
        private DetailReportBand DetalheDaVenda;
        private DetailBand bandaItens;
        private ReportHeaderBand bandCabecalho;
        private XRLabel xrLabel18;
        private XRLabel xrLabel17;
        private XRLabel xrLabel16;
        private XRLabel xrLabel15;
        private GroupHeaderBand cabecalhoItens;
        private XRLabel xrLabel21;
        private XRLabel lblTituloQuantidade;
        private XRLabel lblTituloRestante;
        private XRLabel lblTituloEntregue;
        private XRLabel xrLabel23;
        private XRLabel xrLabel22;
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
        private XRLabel xrLabel12;
        private XRLabel xrLabel10;
        private GroupFooterBand GroupFooter1;
        private XRLabel xrLabel1;
        private XRLabel xrLabel2;
        private XRLabel xrLabel40;
        private XRLabel xrLabel41;
        private DetailReportBand DetailReport;
        private DetailBand Detail1;
        private XRRichText xrRichText12;
        private XRRichText lblVendedorCabecalho;
        private XRPanel painelEmitente;
        private XRLabel xrLabel3;
        private XRRichText xrRichText2;
        private XRRichText xrRichText3;
        private XRRichText xrRichText4;
        private XRRichText xrRichText10;
        private XRRichText xrRichText5;
        private XRLabel lblVendedor;
        private XRLabel lblInformacaoRestante;
        private XRLabel lblInformacaoEntregue;
        private XRRichText lblEnderecoEntrega;
        private XRLine xrLine1;
        private XRRichText xrRichText1;
        private XRLabel lblMensagemRodape;
        private XRLabel xrLabel4;

        #endregion

        #region Ctor

        /// <summary>
        /// Fields are assigned before InitializeComponent, but none of them are used until
        /// Processar.
        /// </summary>
        public RelatorioRomaneioDav79Mm80Mm(MovimentacaoDto movimentacaoDto, int margemEsquerdaImpressoraNaoFiscal, bool rollPaper)
        {
            _movimentacaoDto = movimentacaoDto;
            _margemEsquerdaImpressoraNaoFiscal = margemEsquerdaImpressoraNaoFiscal;
            _rollPaper = rollPaper;
            InitializeComponent();
        }

        #endregion

        #region Propriedades

        public int Id { get; set; }
        public string Descricao { get { return "Romaneio Dav não fiscal"; } }
        public IParametros Parametros { get; set; }
        public bool ExibirNoModuloRelatorios { get { return false; } }

        #endregion

        #region Métodos Publicas

        /// <summary>
        /// Returns null when there is no DTO; otherwise returns this report with its document
        /// already generated, ready to print or preview.
        /// </summary>
        public XtraReport Processar()
        {
            if (_movimentacaoDto == null)
            {
                return null;
            }

            lblMensagemRodape.Text = "Emitido por Fornecedor Software S/A®  www.fornecedor.example";
            // A one-element list gives the report a single root record; both nested detail bands
            // bind to its Itens and its totals.
            DataSource = new List<MovimentacaoDto> { _movimentacaoDto };
            ExibirLogotipo();
            ExibirEnderecoEntrega();

            ShowPrintMarginsWarning = false;
            ShowPrintStatusDialog = false;
            
            // Works because InitializeComponent already ran; only the left edge changes, so the
            // right, top and bottom margins stay at 46, 0 and 19.
            Margins.Left = _margemEsquerdaImpressoraNaoFiscal;
            RollPaper = _rollPaper;

            // Must come last: the BeforePrint handlers and all the settings above take effect only
            // while the document is generated here.
            CreateDocument();
            return this;
        }

        #endregion

        #region Métodos Privados

        /// <summary>
        /// The logo appears only when the company image bytes are present and decompress into an
        /// image. In that case the text issuer panel is hidden so the two do not overlap. If the
        /// bytes are null or empty, or no image results, the panel stays visible.
        /// </summary>
        private void ExibirLogotipo()
        {
            logotipoEmitente.Visible = false;
            if (HelperObject.IsNull(DadosSistema.EmpresaLogada.Imagem) || DadosSistema.EmpresaLogada.Imagem.Length == 0)
            {
                return;
            }

            logotipoEmitente.Image = HelperImage.Decompress(DadosSistema.EmpresaLogada.Imagem).ToImage();

            if (logotipoEmitente.Image == null)
            {
                return;
            }

            logotipoEmitente.Visible = true;
            painelEmitente.Visible = false;
        }

        private void ExibirEnderecoEntrega()
        {
            if (_movimentacaoDto.Pessoa.EnderecoEntrega.Is<EnderecoDtoNull>())
            {
                return;
            }

            // Shows the label only when the delivery address text differs from the main address,
            // so the same address is not printed twice.
            if (_movimentacaoDto.Pessoa.EnderecoEntregaPrincipal.ToText != _movimentacaoDto.Pessoa.EnderecoPrincipal.ToText)
            {
                lblEnderecoEntrega.Visible = true;
            }
        }

        private void lblVendedorCabecalho_BeforePrint(object sender, PrintEventArgs e)
        {
            // This handler and the one on lblVendedor are exact complements: a seller prints
            // either once in the header or on each item row.
            e.Cancel = !VendedorNoCabecalho();
        }

        /// <summary>
        /// Result: true when at most one seller name exists and every item matches it. An item with
        /// a null seller counts as an empty name. Example: sellers A, A, A gives one group, true,
        /// and the header reads "Vendedor: A". Sellers A, A and a null one gives one group, but the
        /// null item's empty name does not match A, so the result is false. The method is
        /// re-evaluated for each item row.
        /// </summary>
        private bool VendedorNoCabecalho()
        {
            var vendedores = _movimentacaoDto.Itens
                .Where(x => x.VendedorResponsavel.IsNot<PessoaDtoNull>())
                .GroupBy(x => x.VendedorResponsavel.Nome)
                .ToList()
                .ToListEmptyWhenNull();

            bool todosItensMesmoVendedor = vendedores.Count <= 1 && _movimentacaoDto.Itens.All(x => (x.VendedorResponsavel?.Nome ?? string.Empty) == (vendedores.FirstOrDefault()?.Key ?? string.Empty));

            if (todosItensMesmoVendedor && vendedores.Count > 0)
            {
                lblVendedorCabecalho.Text = string.Format("Vendedor: {0}", vendedores.FirstOrDefault()?.Key);
            }

            return todosItensMesmoVendedor;
        }

        private void lblVendedor_BeforePrint(object sender, PrintEventArgs e)
        {
            e.Cancel = VendedorNoCabecalho();
        }

        private void lblNomeFantasia_BeforePrint(object sender, PrintEventArgs e)
        {
            e.Cancel = string.IsNullOrEmpty(_movimentacaoDto.Pessoa.Juridica.NomeFantasia);
        }

        private void lblIE_BeforePrint(object sender, PrintEventArgs e)
        {
            e.Cancel = string.IsNullOrEmpty(_movimentacaoDto.Pessoa.Ie.Numero);
        }

        private void lblTituloEntregue_BeforePrint(object sender, PrintEventArgs e)
        {
            // Shared by the ENTREGUE and RESTANTE titles and their item values, so both columns
            // print only for administrators.
            e.Cancel = !DadosSistema.IsAdministrador;
        }

        private void lblTituloQuantidade_BeforePrint(object sender, PrintEventArgs e)
        {
            if (DadosSistema.IsAdministrador)
            {
                return;
            }

            var lblTitulo = sender as XRLabel;
            if (lblTitulo.IsNotNull())
            {
                // For non-administrators this moves the QTD title, and the item quantity that
                // shares this handler, into the RESTANTE column at x 548, which is hidden for
                // them.
                lblTitulo.Left = 548;
            }
        }
        #endregion

        #region Designer

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// DetalheDaVenda lists only items whose Cancelado is false. DetailReport, at level 1,
        /// prints the totals after the items.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(RelatorioRomaneioDav79Mm80Mm));
            this.Detail = new DetailBand();
            this.TopMargin = new TopMarginBand();
            this.BottomMargin = new BottomMarginBand();
            this.DetalheDaVenda = new DetailReportBand();
            this.bandaItens = new DetailBand();
            this.xrLine1 = new XRLine();
            this.lblInformacaoRestante = new XRLabel();
            this.lblInformacaoEntregue = new XRLabel();
            this.lblVendedor = new XRLabel();
            this.xrLabel12 = new XRLabel();
            this.xrLabel18 = new XRLabel();
            this.xrLabel17 = new XRLabel();
            this.xrLabel16 = new XRLabel();
            this.xrLabel15 = new XRLabel();
            this.cabecalhoItens = new GroupHeaderBand();
            this.xrLabel10 = new XRLabel();
            this.lblTituloQuantidade = new XRLabel();
            this.lblTituloRestante = new XRLabel();
            this.lblTituloEntregue = new XRLabel();
            this.xrLabel23 = new XRLabel();
            this.xrLabel22 = new XRLabel();
            this.xrLabel21 = new XRLabel();
            this.bindingSource = new BindingSource(this.components);
            this.bandCabecalho = new ReportHeaderBand();
            this.xrLabel4 = new XRLabel();
            this.xrRichText1 = new XRRichText();
            this.lblEnderecoEntrega = new XRRichText();
            this.lblVendedorCabecalho = new XRRichText();
            this.xrRichText20 = new XRRichText();
            this.xrRichText19 = new XRRichText();
            this.xrRichText18 = new XRRichText();
            this.lblIE = new XRRichText();
            this.xrRichText16 = new XRRichText();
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
            ((ISupportInitialize)(this.bindingSource)).BeginInit();
            ((ISupportInitialize)(this.xrRichText1)).BeginInit();
            ((ISupportInitialize)(this.lblEnderecoEntrega)).BeginInit();
            ((ISupportInitialize)(this.lblVendedorCabecalho)).BeginInit();
            ((ISupportInitialize)(this.xrRichText20)).BeginInit();
            ((ISupportInitialize)(this.xrRichText19)).BeginInit();
            ((ISupportInitialize)(this.xrRichText18)).BeginInit();
            ((ISupportInitialize)(this.lblIE)).BeginInit();
            ((ISupportInitialize)(this.xrRichText16)).BeginInit();
            ((ISupportInitialize)(this.lblNomeFantasia)).BeginInit();
            ((ISupportInitialize)(this.xrRichText13)).BeginInit();
            ((ISupportInitialize)(this.xrRichText9)).BeginInit();
            ((ISupportInitialize)(this.xrRichText2)).BeginInit();
            ((ISupportInitialize)(this.xrRichText3)).BeginInit();
            ((ISupportInitialize)(this.xrRichText4)).BeginInit();
            ((ISupportInitialize)(this.xrRichText10)).BeginInit();
            ((ISupportInitialize)(this.xrRichText5)).BeginInit();
            ((ISupportInitialize)(this.xrRichText11)).BeginInit();
            ((ISupportInitialize)(this.xrRichText12)).BeginInit();
            ((ISupportInitialize)(this)).BeginInit();
            // 
            // Detail
            // 
            this.Detail.Dpi = 254F;
            this.Detail.HeightF = 0F;
            this.Detail.Name = "Detail";
            this.Detail.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 254F);
            this.Detail.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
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
            this.BottomMargin.HeightF = 19.09915F;
            this.BottomMargin.Name = "BottomMargin";
            this.BottomMargin.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 254F);
            this.BottomMargin.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // DetalheDaVenda
            // 
            this.DetalheDaVenda.Bands.AddRange(new Band[] {
            this.bandaItens,
            this.cabecalhoItens});
            this.DetalheDaVenda.DataMember = "Itens";
            this.DetalheDaVenda.DataSource = this.bindingSource;
            this.DetalheDaVenda.Dpi = 254F;
            this.DetalheDaVenda.FilterString = "[Cancelado] = False";
            this.DetalheDaVenda.Level = 0;
            this.DetalheDaVenda.Name = "DetalheDaVenda";
            // 
            // bandaItens
            // 
            this.bandaItens.Controls.AddRange(new XRControl[] {
            this.xrLine1,
            this.lblInformacaoRestante,
            this.lblInformacaoEntregue,
            this.lblVendedor,
            this.xrLabel12,
            this.xrLabel18,
            this.xrLabel17,
            this.xrLabel16,
            this.xrLabel15});
            this.bandaItens.Dpi = 254F;
            this.bandaItens.Font = new Font("Times New Roman", 7F);
            this.bandaItens.HeightF = 60.00002F;
            this.bandaItens.Name = "bandaItens";
            this.bandaItens.StylePriority.UseFont = false;
            // 
            // xrLine1
            // 
            this.xrLine1.BorderDashStyle = DevExpress.XtraPrinting.BorderDashStyle.Dot;
            this.xrLine1.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.xrLine1.Dpi = 254F;
            this.xrLine1.LineStyle = System.Drawing.Drawing2D.DashStyle.Dot;
            this.xrLine1.LineWidth = 3;
            this.xrLine1.LocationFloat = new DevExpress.Utils.PointFloat(0F, 55.00002F);
            this.xrLine1.Name = "xrLine1";
            this.xrLine1.SizeF = new SizeF(701.9989F, 5F);
            this.xrLine1.StylePriority.UseBorderDashStyle = false;
            this.xrLine1.StylePriority.UseBorders = false;
            // 
            // lblInformacaoRestante
            // 
            this.lblInformacaoRestante.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "Itens.QuantidadeRestanteImportacaoParcial", "{0:#0.000#}")});
            this.lblInformacaoRestante.Dpi = 254F;
            this.lblInformacaoRestante.Font = new Font("Arial", 7.2F);
            this.lblInformacaoRestante.LocationFloat = new DevExpress.Utils.PointFloat(548.6252F, 24.99997F);
            this.lblInformacaoRestante.Name = "lblInformacaoRestante";
            this.lblInformacaoRestante.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.lblInformacaoRestante.SizeF = new SizeF(153.374F, 25F);
            this.lblInformacaoRestante.StylePriority.UseFont = false;
            this.lblInformacaoRestante.StylePriority.UseTextAlignment = false;
            this.lblInformacaoRestante.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            this.lblInformacaoRestante.BeforePrint += new PrintEventHandler(this.lblTituloEntregue_BeforePrint);
            // 
            // lblInformacaoEntregue
            // 
            this.lblInformacaoEntregue.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "Itens.QuantidadeImportadaImportacaoParcial", "{0:#0.000#}")});
            this.lblInformacaoEntregue.Dpi = 254F;
            this.lblInformacaoEntregue.Font = new Font("Arial", 7.2F);
            this.lblInformacaoEntregue.LocationFloat = new DevExpress.Utils.PointFloat(376.1679F, 24.99997F);
            this.lblInformacaoEntregue.Name = "lblInformacaoEntregue";
            this.lblInformacaoEntregue.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.lblInformacaoEntregue.SizeF = new SizeF(153.374F, 25F);
            this.lblInformacaoEntregue.StylePriority.UseFont = false;
            this.lblInformacaoEntregue.StylePriority.UseTextAlignment = false;
            this.lblInformacaoEntregue.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            this.lblInformacaoEntregue.BeforePrint += new PrintEventHandler(this.lblTituloEntregue_BeforePrint);
            // 
            // lblVendedor
            // 
            this.lblVendedor.AutoWidth = true;
            this.lblVendedor.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "Itens.VendedorToText")});
            this.lblVendedor.Dpi = 254F;
            this.lblVendedor.Font = new Font("Arial", 7.2F);
            this.lblVendedor.LocationFloat = new DevExpress.Utils.PointFloat(0F, 50.00002F);
            this.lblVendedor.Multiline = true;
            this.lblVendedor.Name = "lblVendedor";
            this.lblVendedor.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.lblVendedor.SizeF = new SizeF(702F, 5F);
            this.lblVendedor.StylePriority.UseFont = false;
            this.lblVendedor.StylePriority.UsePadding = false;
            this.lblVendedor.StylePriority.UseTextAlignment = false;
            this.lblVendedor.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            this.lblVendedor.BeforePrint += new PrintEventHandler(this.lblVendedor_BeforePrint);
            // 
            // xrLabel12
            // 
            this.xrLabel12.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "Itens.Numero", "{0:000}")});
            this.xrLabel12.Dpi = 254F;
            this.xrLabel12.Font = new Font("Arial", 7.2F);
            this.xrLabel12.LocationFloat = new DevExpress.Utils.PointFloat(0.0002306983F, 0F);
            this.xrLabel12.Name = "xrLabel12";
            this.xrLabel12.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel12.SizeF = new SizeF(65.00651F, 25F);
            this.xrLabel12.StylePriority.UseFont = false;
            this.xrLabel12.StylePriority.UseTextAlignment = false;
            this.xrLabel12.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // xrLabel18
            // 
            this.xrLabel18.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "Itens.UnidadeMedida.Sigla")});
            this.xrLabel18.Dpi = 254F;
            this.xrLabel18.Font = new Font("Arial", 7.2F);
            this.xrLabel18.LocationFloat = new DevExpress.Utils.PointFloat(0.001153492F, 24.99997F);
            this.xrLabel18.Name = "xrLabel18";
            this.xrLabel18.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel18.SizeF = new SizeF(75.45059F, 25F);
            this.xrLabel18.StylePriority.UseFont = false;
            // 
            // xrLabel17
            // 
            this.xrLabel17.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "Itens.Quantidade", "{0:#0.000#}")});
            this.xrLabel17.Dpi = 254F;
            this.xrLabel17.Font = new Font("Arial", 7.2F);
            this.xrLabel17.LocationFloat = new DevExpress.Utils.PointFloat(203.0637F, 24.99997F);
            this.xrLabel17.Name = "xrLabel17";
            this.xrLabel17.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel17.SizeF = new SizeF(153.374F, 25F);
            this.xrLabel17.StylePriority.UseFont = false;
            this.xrLabel17.StylePriority.UseTextAlignment = false;
            this.xrLabel17.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            this.xrLabel17.BeforePrint += new PrintEventHandler(this.lblTituloQuantidade_BeforePrint);
            // 
            // xrLabel16
            // 
            this.xrLabel16.AutoWidth = true;
            this.xrLabel16.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "Itens.DescricaoObservacaoToText")});
            this.xrLabel16.Dpi = 254F;
            this.xrLabel16.Font = new Font("Arial", 7.2F);
            this.xrLabel16.LocationFloat = new DevExpress.Utils.PointFloat(175.8978F, 0F);
            this.xrLabel16.Multiline = true;
            this.xrLabel16.Name = "xrLabel16";
            this.xrLabel16.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel16.SizeF = new SizeF(526.1014F, 25F);
            this.xrLabel16.StylePriority.UseFont = false;
            this.xrLabel16.StylePriority.UsePadding = false;
            this.xrLabel16.StylePriority.UseTextAlignment = false;
            this.xrLabel16.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // xrLabel15
            // 
            this.xrLabel15.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "Itens.ProdutoServico.CodigoInterno")});
            this.xrLabel15.Dpi = 254F;
            this.xrLabel15.Font = new Font("Arial", 7.2F);
            this.xrLabel15.LocationFloat = new DevExpress.Utils.PointFloat(65.00673F, 0F);
            this.xrLabel15.Name = "xrLabel15";
            this.xrLabel15.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel15.SizeF = new SizeF(110.8911F, 25F);
            this.xrLabel15.StylePriority.UseFont = false;
            this.xrLabel15.StylePriority.UseTextAlignment = false;
            this.xrLabel15.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // cabecalhoItens
            // 
            this.cabecalhoItens.Controls.AddRange(new XRControl[] {
            this.xrLabel10,
            this.lblTituloQuantidade,
            this.lblTituloRestante,
            this.lblTituloEntregue,
            this.xrLabel23,
            this.xrLabel22,
            this.xrLabel21});
            this.cabecalhoItens.Dpi = 254F;
            this.cabecalhoItens.Font = new Font("Arial", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.cabecalhoItens.HeightF = 56.00003F;
            this.cabecalhoItens.Name = "cabecalhoItens";
            this.cabecalhoItens.StylePriority.UseFont = false;
            // 
            // xrLabel10
            // 
            this.xrLabel10.BorderDashStyle = DevExpress.XtraPrinting.BorderDashStyle.Dash;
            this.xrLabel10.Borders = DevExpress.XtraPrinting.BorderSide.Top;
            this.xrLabel10.Dpi = 254F;
            this.xrLabel10.Font = new Font("Arial", 6.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.xrLabel10.LocationFloat = new DevExpress.Utils.PointFloat(0.000220212F, 0F);
            this.xrLabel10.Name = "xrLabel10";
            this.xrLabel10.Padding = new DevExpress.XtraPrinting.PaddingInfo(2, 0, 0, 0, 254F);
            this.xrLabel10.SizeF = new SizeF(65.00651F, 28F);
            this.xrLabel10.StylePriority.UseBorderDashStyle = false;
            this.xrLabel10.StylePriority.UseBorders = false;
            this.xrLabel10.StylePriority.UseFont = false;
            this.xrLabel10.StylePriority.UsePadding = false;
            this.xrLabel10.StylePriority.UseTextAlignment = false;
            this.xrLabel10.Text = "ITEM";
            this.xrLabel10.TextAlignment = DevExpress.XtraPrinting.TextAlignment.BottomLeft;
            // 
            // lblTituloQuantidade
            // 
            this.lblTituloQuantidade.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.lblTituloQuantidade.Dpi = 254F;
            this.lblTituloQuantidade.Font = new Font("Arial", 6.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.lblTituloQuantidade.LocationFloat = new DevExpress.Utils.PointFloat(203.0637F, 27.99999F);
            this.lblTituloQuantidade.Name = "lblTituloQuantidade";
            this.lblTituloQuantidade.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.lblTituloQuantidade.SizeF = new SizeF(153.374F, 28F);
            this.lblTituloQuantidade.StylePriority.UseBorders = false;
            this.lblTituloQuantidade.StylePriority.UseFont = false;
            this.lblTituloQuantidade.StylePriority.UsePadding = false;
            this.lblTituloQuantidade.StylePriority.UseTextAlignment = false;
            this.lblTituloQuantidade.Text = "QTD";
            this.lblTituloQuantidade.TextAlignment = DevExpress.XtraPrinting.TextAlignment.BottomRight;
            this.lblTituloQuantidade.BeforePrint += new PrintEventHandler(this.lblTituloQuantidade_BeforePrint);
            // 
            // lblTituloRestante
            // 
            this.lblTituloRestante.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.lblTituloRestante.Dpi = 254F;
            this.lblTituloRestante.Font = new Font("Arial", 6.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.lblTituloRestante.LocationFloat = new DevExpress.Utils.PointFloat(548.6249F, 28.00003F);
            this.lblTituloRestante.Name = "lblTituloRestante";
            this.lblTituloRestante.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.lblTituloRestante.SizeF = new SizeF(153.374F, 28F);
            this.lblTituloRestante.StylePriority.UseBorders = false;
            this.lblTituloRestante.StylePriority.UseFont = false;
            this.lblTituloRestante.StylePriority.UsePadding = false;
            this.lblTituloRestante.StylePriority.UseTextAlignment = false;
            this.lblTituloRestante.Text = "RESTANTE";
            this.lblTituloRestante.TextAlignment = DevExpress.XtraPrinting.TextAlignment.BottomRight;
            this.lblTituloRestante.BeforePrint += new PrintEventHandler(this.lblTituloEntregue_BeforePrint);
            // 
            // lblTituloEntregue
            // 
            this.lblTituloEntregue.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.lblTituloEntregue.Dpi = 254F;
            this.lblTituloEntregue.Font = new Font("Arial", 6.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.lblTituloEntregue.LocationFloat = new DevExpress.Utils.PointFloat(376.1679F, 28.00003F);
            this.lblTituloEntregue.Name = "lblTituloEntregue";
            this.lblTituloEntregue.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.lblTituloEntregue.SizeF = new SizeF(153.374F, 28F);
            this.lblTituloEntregue.StylePriority.UseBorders = false;
            this.lblTituloEntregue.StylePriority.UseFont = false;
            this.lblTituloEntregue.StylePriority.UsePadding = false;
            this.lblTituloEntregue.StylePriority.UseTextAlignment = false;
            this.lblTituloEntregue.Text = "ENTREGUE";
            this.lblTituloEntregue.TextAlignment = DevExpress.XtraPrinting.TextAlignment.BottomRight;
            this.lblTituloEntregue.BeforePrint += new PrintEventHandler(this.lblTituloEntregue_BeforePrint);
            // 
            // xrLabel23
            // 
            this.xrLabel23.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.xrLabel23.Dpi = 254F;
            this.xrLabel23.Font = new Font("Arial", 6.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.xrLabel23.LocationFloat = new DevExpress.Utils.PointFloat(0.00110106F, 28F);
            this.xrLabel23.Name = "xrLabel23";
            this.xrLabel23.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel23.SizeF = new SizeF(75.45062F, 28F);
            this.xrLabel23.StylePriority.UseBorders = false;
            this.xrLabel23.StylePriority.UseFont = false;
            this.xrLabel23.StylePriority.UsePadding = false;
            this.xrLabel23.StylePriority.UseTextAlignment = false;
            this.xrLabel23.Text = "UND";
            this.xrLabel23.TextAlignment = DevExpress.XtraPrinting.TextAlignment.BottomLeft;
            // 
            // xrLabel22
            // 
            this.xrLabel22.BorderDashStyle = DevExpress.XtraPrinting.BorderDashStyle.Dash;
            this.xrLabel22.Borders = DevExpress.XtraPrinting.BorderSide.Top;
            this.xrLabel22.Dpi = 254F;
            this.xrLabel22.Font = new Font("Arial", 6.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.xrLabel22.LocationFloat = new DevExpress.Utils.PointFloat(175.8978F, 0F);
            this.xrLabel22.Name = "xrLabel22";
            this.xrLabel22.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel22.SizeF = new SizeF(526.1014F, 28F);
            this.xrLabel22.StylePriority.UseBorderDashStyle = false;
            this.xrLabel22.StylePriority.UseBorders = false;
            this.xrLabel22.StylePriority.UseFont = false;
            this.xrLabel22.StylePriority.UsePadding = false;
            this.xrLabel22.StylePriority.UseTextAlignment = false;
            this.xrLabel22.Text = "DESCRIÇÃO";
            this.xrLabel22.TextAlignment = DevExpress.XtraPrinting.TextAlignment.BottomLeft;
            // 
            // xrLabel21
            // 
            this.xrLabel21.BorderDashStyle = DevExpress.XtraPrinting.BorderDashStyle.Dash;
            this.xrLabel21.Borders = DevExpress.XtraPrinting.BorderSide.Top;
            this.xrLabel21.Dpi = 254F;
            this.xrLabel21.Font = new Font("Arial", 6.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.xrLabel21.LocationFloat = new DevExpress.Utils.PointFloat(65.00671F, 0F);
            this.xrLabel21.Name = "xrLabel21";
            this.xrLabel21.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 0, 0, 0, 254F);
            this.xrLabel21.SizeF = new SizeF(110.8911F, 28F);
            this.xrLabel21.StylePriority.UseBorderDashStyle = false;
            this.xrLabel21.StylePriority.UseBorders = false;
            this.xrLabel21.StylePriority.UseFont = false;
            this.xrLabel21.StylePriority.UsePadding = false;
            this.xrLabel21.StylePriority.UseTextAlignment = false;
            this.xrLabel21.Text = "CÓDIGO";
            this.xrLabel21.TextAlignment = DevExpress.XtraPrinting.TextAlignment.BottomLeft;
            // 
            // bindingSource
            // 
            this.bindingSource.DataSource = typeof(MovimentacaoDto);
            // 
            // bandCabecalho
            // 
            this.bandCabecalho.Controls.AddRange(new XRControl[] {
            this.xrLabel4,
            this.xrRichText1,
            this.lblEnderecoEntrega,
            this.lblVendedorCabecalho,
            this.xrRichText20,
            this.xrRichText19,
            this.xrRichText18,
            this.lblIE,
            this.xrRichText16,
            this.lblNomeFantasia,
            this.xrRichText13,
            this.xrRichText9,
            this.painelEmitente,
            this.lblTitulo,
            this.logotipoEmitente,
            this.consumidor,
            this.xrRichText11});
            this.bandCabecalho.Dpi = 254F;
            this.bandCabecalho.Font = new Font("Arial", 8F);
            this.bandCabecalho.HeightF = 649.875F;
            this.bandCabecalho.Name = "bandCabecalho";
            this.bandCabecalho.StylePriority.UseFont = false;
            // 
            // xrLabel4
            // 
            this.xrLabel4.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.xrLabel4.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "DataHoraEmissao", "{0:dd/MM/yyyy HH:mm}")});
            this.xrLabel4.Dpi = 254F;
            this.xrLabel4.Font = new Font("Arial", 8F);
            this.xrLabel4.LocationFloat = new DevExpress.Utils.PointFloat(127.8531F, 307.2297F);
            this.xrLabel4.Name = "xrLabel4";
            this.xrLabel4.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel4.SizeF = new SizeF(574.1456F, 32.00003F);
            this.xrLabel4.StylePriority.UseBorders = false;
            this.xrLabel4.StylePriority.UseFont = false;
            this.xrLabel4.StylePriority.UseTextAlignment = false;
            this.xrLabel4.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // xrRichText1
            // 
            this.xrRichText1.BorderDashStyle = DevExpress.XtraPrinting.BorderDashStyle.Solid;
            this.xrRichText1.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.xrRichText1.Dpi = 254F;
            this.xrRichText1.Font = new Font("Arial", 8F);
            this.xrRichText1.LocationFloat = new DevExpress.Utils.PointFloat(0F, 339.2296F);
            this.xrRichText1.Name = "xrRichText1";
            this.xrRichText1.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 0, 0, 0, 254F);
            this.xrRichText1.SerializableRtfString = resources.GetString("xrRichText1.SerializableRtfString");
            this.xrRichText1.SizeF = new SizeF(701.999F, 41.39825F);
            this.xrRichText1.StylePriority.UseBorderDashStyle = false;
            this.xrRichText1.StylePriority.UseBorders = false;
            this.xrRichText1.StylePriority.UseFont = false;
            this.xrRichText1.StylePriority.UsePadding = false;
            // 
            // lblEnderecoEntrega
            // 
            this.lblEnderecoEntrega.Dpi = 254F;
            this.lblEnderecoEntrega.Font = new Font("Arial", 8F, FontStyle.Bold);
            this.lblEnderecoEntrega.LocationFloat = new DevExpress.Utils.PointFloat(0F, 629F);
            this.lblEnderecoEntrega.Name = "lblEnderecoEntrega";
            this.lblEnderecoEntrega.SerializableRtfString = resources.GetString("lblEnderecoEntrega.SerializableRtfString");
            this.lblEnderecoEntrega.SizeF = new SizeF(702F, 5F);
            this.lblEnderecoEntrega.StylePriority.UseFont = false;
            this.lblEnderecoEntrega.Visible = false;
            // 
            // lblVendedorCabecalho
            // 
            this.lblVendedorCabecalho.BorderDashStyle = DevExpress.XtraPrinting.BorderDashStyle.Solid;
            this.lblVendedorCabecalho.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.lblVendedorCabecalho.Dpi = 254F;
            this.lblVendedorCabecalho.Font = new Font("Arial", 8F);
            this.lblVendedorCabecalho.LocationFloat = new DevExpress.Utils.PointFloat(0F, 380.6278F);
            this.lblVendedorCabecalho.Name = "lblVendedorCabecalho";
            this.lblVendedorCabecalho.SerializableRtfString = resources.GetString("lblVendedorCabecalho.SerializableRtfString");
            this.lblVendedorCabecalho.SizeF = new SizeF(701.9992F, 5.512146F);
            this.lblVendedorCabecalho.StylePriority.UseBorderDashStyle = false;
            this.lblVendedorCabecalho.StylePriority.UseBorders = false;
            this.lblVendedorCabecalho.StylePriority.UseFont = false;
            this.lblVendedorCabecalho.BeforePrint += new PrintEventHandler(this.lblVendedorCabecalho_BeforePrint);
            // 
            // xrRichText20
            // 
            this.xrRichText20.Dpi = 254F;
            this.xrRichText20.Font = new Font("Arial", 8F, FontStyle.Bold);
            this.xrRichText20.LocationFloat = new DevExpress.Utils.PointFloat(0F, 572F);
            this.xrRichText20.Name = "xrRichText20";
            this.xrRichText20.SerializableRtfString = resources.GetString("xrRichText20.SerializableRtfString");
            this.xrRichText20.SizeF = new SizeF(702.0001F, 32.00006F);
            this.xrRichText20.StylePriority.UseFont = false;
            // 
            // xrRichText19
            // 
            this.xrRichText19.Dpi = 254F;
            this.xrRichText19.Font = new Font("Arial", 8F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.xrRichText19.LocationFloat = new DevExpress.Utils.PointFloat(0F, 515.1403F);
            this.xrRichText19.Name = "xrRichText19";
            this.xrRichText19.SerializableRtfString = resources.GetString("xrRichText19.SerializableRtfString");
            this.xrRichText19.SizeF = new SizeF(702.0001F, 32.00006F);
            this.xrRichText19.StylePriority.UseFont = false;
            // 
            // xrRichText18
            // 
            this.xrRichText18.Dpi = 254F;
            this.xrRichText18.Font = new Font("Arial", 8F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.xrRichText18.LocationFloat = new DevExpress.Utils.PointFloat(0F, 483.1403F);
            this.xrRichText18.Name = "xrRichText18";
            this.xrRichText18.SerializableRtfString = resources.GetString("xrRichText18.SerializableRtfString");
            this.xrRichText18.SizeF = new SizeF(702.0001F, 32.00006F);
            this.xrRichText18.StylePriority.UseFont = false;
            // 
            // lblIE
            // 
            this.lblIE.Dpi = 254F;
            this.lblIE.Font = new Font("Arial", 8F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.lblIE.LocationFloat = new DevExpress.Utils.PointFloat(467.0029F, 451.1402F);
            this.lblIE.Name = "lblIE";
            this.lblIE.SerializableRtfString = resources.GetString("lblIE.SerializableRtfString");
            this.lblIE.SizeF = new SizeF(234.9958F, 32F);
            this.lblIE.StylePriority.UseFont = false;
            this.lblIE.BeforePrint += new PrintEventHandler(this.lblIE_BeforePrint);
            // 
            // xrRichText16
            // 
            this.xrRichText16.Dpi = 254F;
            this.xrRichText16.Font = new Font("Arial", 8F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.xrRichText16.LocationFloat = new DevExpress.Utils.PointFloat(0F, 451.1402F);
            this.xrRichText16.Name = "xrRichText16";
            this.xrRichText16.SerializableRtfString = resources.GetString("xrRichText16.SerializableRtfString");
            this.xrRichText16.SizeF = new SizeF(467.0029F, 32.00009F);
            this.xrRichText16.StylePriority.UseFont = false;
            // 
            // lblNomeFantasia
            // 
            this.lblNomeFantasia.Dpi = 254F;
            this.lblNomeFantasia.Font = new Font("Arial", 8F, FontStyle.Bold);
            this.lblNomeFantasia.LocationFloat = new DevExpress.Utils.PointFloat(0F, 446.1403F);
            this.lblNomeFantasia.Name = "lblNomeFantasia";
            this.lblNomeFantasia.SerializableRtfString = resources.GetString("lblNomeFantasia.SerializableRtfString");
            this.lblNomeFantasia.SizeF = new SizeF(701.9992F, 5F);
            this.lblNomeFantasia.StylePriority.UseFont = false;
            this.lblNomeFantasia.BeforePrint += new PrintEventHandler(this.lblNomeFantasia_BeforePrint);
            // 
            // xrRichText13
            // 
            this.xrRichText13.BorderDashStyle = DevExpress.XtraPrinting.BorderDashStyle.Solid;
            this.xrRichText13.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.xrRichText13.Dpi = 254F;
            this.xrRichText13.Font = new Font("Arial", 8F);
            this.xrRichText13.LocationFloat = new DevExpress.Utils.PointFloat(0F, 307.2296F);
            this.xrRichText13.Name = "xrRichText13";
            this.xrRichText13.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 0, 0, 0, 254F);
            this.xrRichText13.SerializableRtfString = resources.GetString("xrRichText13.SerializableRtfString");
            this.xrRichText13.SizeF = new SizeF(127.8531F, 32.00009F);
            this.xrRichText13.StylePriority.UseBorderDashStyle = false;
            this.xrRichText13.StylePriority.UseBorders = false;
            this.xrRichText13.StylePriority.UseFont = false;
            this.xrRichText13.StylePriority.UsePadding = false;
            // 
            // xrRichText9
            // 
            this.xrRichText9.BorderDashStyle = DevExpress.XtraPrinting.BorderDashStyle.Solid;
            this.xrRichText9.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.xrRichText9.Dpi = 254F;
            this.xrRichText9.Font = new Font("Arial", 8F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.xrRichText9.LocationFloat = new DevExpress.Utils.PointFloat(0F, 275.2296F);
            this.xrRichText9.Name = "xrRichText9";
            this.xrRichText9.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 0, 0, 0, 254F);
            this.xrRichText9.SerializableRtfString = resources.GetString("xrRichText9.SerializableRtfString");
            this.xrRichText9.SizeF = new SizeF(701.9992F, 32F);
            this.xrRichText9.StylePriority.UseBorderDashStyle = false;
            this.xrRichText9.StylePriority.UseBorders = false;
            this.xrRichText9.StylePriority.UseFont = false;
            this.xrRichText9.StylePriority.UsePadding = false;
            // 
            // painelEmitente
            // 
            this.painelEmitente.Controls.AddRange(new XRControl[] {
            this.xrLabel3,
            this.xrRichText2,
            this.xrRichText3,
            this.xrRichText4,
            this.xrRichText10,
            this.xrRichText5});
            this.painelEmitente.Dpi = 254F;
            this.painelEmitente.LocationFloat = new DevExpress.Utils.PointFloat(0.00109005F, 0F);
            this.painelEmitente.Name = "painelEmitente";
            this.painelEmitente.SizeF = new SizeF(701.9979F, 233.4792F);
            // 
            // xrLabel3
            // 
            this.xrLabel3.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "Empresa.Juridica.NomeFantasia")});
            this.xrLabel3.Dpi = 254F;
            this.xrLabel3.Font = new Font("Arial", 8F, FontStyle.Bold);
            this.xrLabel3.LocationFloat = new DevExpress.Utils.PointFloat(0F, 13F);
            this.xrLabel3.Name = "xrLabel3";
            this.xrLabel3.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel3.SizeF = new SizeF(701.9979F, 35.99998F);
            this.xrLabel3.StylePriority.UseFont = false;
            this.xrLabel3.StylePriority.UseTextAlignment = false;
            this.xrLabel3.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopCenter;
            // 
            // xrRichText2
            // 
            this.xrRichText2.Dpi = 254F;
            this.xrRichText2.Font = new Font("Arial", 8F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.xrRichText2.LocationFloat = new DevExpress.Utils.PointFloat(0F, 65.51118F);
            this.xrRichText2.Name = "xrRichText2";
            this.xrRichText2.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 0, 0, 0, 254F);
            this.xrRichText2.SerializableRtfString = resources.GetString("xrRichText2.SerializableRtfString");
            this.xrRichText2.SizeF = new SizeF(701.9976F, 32F);
            this.xrRichText2.StylePriority.UseFont = false;
            this.xrRichText2.StylePriority.UsePadding = false;
            // 
            // xrRichText3
            // 
            this.xrRichText3.Dpi = 254F;
            this.xrRichText3.Font = new Font("Arial", 8F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.xrRichText3.LocationFloat = new DevExpress.Utils.PointFloat(0F, 97.51117F);
            this.xrRichText3.Name = "xrRichText3";
            this.xrRichText3.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrRichText3.SerializableRtfString = resources.GetString("xrRichText3.SerializableRtfString");
            this.xrRichText3.SizeF = new SizeF(701.9976F, 32.00002F);
            this.xrRichText3.StylePriority.UseFont = false;
            this.xrRichText3.StylePriority.UsePadding = false;
            // 
            // xrRichText4
            // 
            this.xrRichText4.Dpi = 254F;
            this.xrRichText4.Font = new Font("Arial", 8F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.xrRichText4.LocationFloat = new DevExpress.Utils.PointFloat(0F, 129.5112F);
            this.xrRichText4.Name = "xrRichText4";
            this.xrRichText4.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 0, 0, 0, 254F);
            this.xrRichText4.SerializableRtfString = resources.GetString("xrRichText4.SerializableRtfString");
            this.xrRichText4.SizeF = new SizeF(215.0625F, 32F);
            this.xrRichText4.StylePriority.UseFont = false;
            this.xrRichText4.StylePriority.UsePadding = false;
            // 
            // xrRichText10
            // 
            this.xrRichText10.Dpi = 254F;
            this.xrRichText10.Font = new Font("Arial", 8F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.xrRichText10.LocationFloat = new DevExpress.Utils.PointFloat(215.0626F, 129.5112F);
            this.xrRichText10.Name = "xrRichText10";
            this.xrRichText10.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrRichText10.SerializableRtfString = resources.GetString("xrRichText10.SerializableRtfString");
            this.xrRichText10.SizeF = new SizeF(486.9352F, 32F);
            this.xrRichText10.StylePriority.UseFont = false;
            this.xrRichText10.StylePriority.UsePadding = false;
            // 
            // xrRichText5
            // 
            this.xrRichText5.Dpi = 254F;
            this.xrRichText5.Font = new Font("Arial", 8F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.xrRichText5.LocationFloat = new DevExpress.Utils.PointFloat(0F, 161.5112F);
            this.xrRichText5.Name = "xrRichText5";
            this.xrRichText5.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrRichText5.SerializableRtfString = resources.GetString("xrRichText5.SerializableRtfString");
            this.xrRichText5.SizeF = new SizeF(701.9979F, 68.46458F);
            this.xrRichText5.StylePriority.UseFont = false;
            this.xrRichText5.StylePriority.UsePadding = false;
            // 
            // lblTitulo
            // 
            this.lblTitulo.BackColor = Color.Gainsboro;
            this.lblTitulo.BorderDashStyle = DevExpress.XtraPrinting.BorderDashStyle.Solid;
            this.lblTitulo.Dpi = 254F;
            this.lblTitulo.Font = new Font("Arial", 9F, FontStyle.Bold);
            this.lblTitulo.LocationFloat = new DevExpress.Utils.PointFloat(0.00110106F, 237.0834F);
            this.lblTitulo.Multiline = true;
            this.lblTitulo.Name = "lblTitulo";
            this.lblTitulo.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.lblTitulo.SizeF = new SizeF(701.9979F, 37.8365F);
            this.lblTitulo.StylePriority.UseBackColor = false;
            this.lblTitulo.StylePriority.UseBorderDashStyle = false;
            this.lblTitulo.StylePriority.UseFont = false;
            this.lblTitulo.StylePriority.UseTextAlignment = false;
            this.lblTitulo.Text = "ROMANEIO";
            this.lblTitulo.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopCenter;
            // 
            // logotipoEmitente
            // 
            this.logotipoEmitente.Dpi = 254F;
            this.logotipoEmitente.LocationFloat = new DevExpress.Utils.PointFloat(44.33311F, 2.107709F);
            this.logotipoEmitente.Name = "logotipoEmitente";
            this.logotipoEmitente.SizeF = new SizeF(612.6826F, 195F);
            this.logotipoEmitente.Sizing = DevExpress.XtraPrinting.ImageSizeMode.StretchImage;
            // 
            // consumidor
            // 
            this.consumidor.BorderDashStyle = DevExpress.XtraPrinting.BorderDashStyle.Solid;
            this.consumidor.Borders = DevExpress.XtraPrinting.BorderSide.Top;
            this.consumidor.Dpi = 254F;
            this.consumidor.Font = new Font("Arial", 6.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.consumidor.LocationFloat = new DevExpress.Utils.PointFloat(0F, 386.14F);
            this.consumidor.Name = "consumidor";
            this.consumidor.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.consumidor.SizeF = new SizeF(701.999F, 28F);
            this.consumidor.StylePriority.UseBorderDashStyle = false;
            this.consumidor.StylePriority.UseBorders = false;
            this.consumidor.StylePriority.UseFont = false;
            this.consumidor.StylePriority.UseTextAlignment = false;
            this.consumidor.Text = "CONSUMIDOR";
            this.consumidor.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopCenter;
            // 
            // xrRichText11
            // 
            this.xrRichText11.Dpi = 254F;
            this.xrRichText11.Font = new Font("Arial", 8F, FontStyle.Bold);
            this.xrRichText11.LocationFloat = new DevExpress.Utils.PointFloat(0F, 414.14F);
            this.xrRichText11.Name = "xrRichText11";
            this.xrRichText11.SerializableRtfString = resources.GetString("xrRichText11.SerializableRtfString");
            this.xrRichText11.SizeF = new SizeF(701.9992F, 32.00003F);
            this.xrRichText11.StylePriority.UseFont = false;
            // 
            // GroupFooter1
            // 
            this.GroupFooter1.Controls.AddRange(new XRControl[] {
            this.lblMensagemRodape,
            this.xrRichText12});
            this.GroupFooter1.Dpi = 254F;
            this.GroupFooter1.Font = new Font("Arial", 6.75F);
            this.GroupFooter1.HeightF = 121.2084F;
            this.GroupFooter1.Name = "GroupFooter1";
            this.GroupFooter1.StylePriority.UseFont = false;
            // 
            // lblMensagemRodape
            // 
            this.lblMensagemRodape.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.lblMensagemRodape.CanGrow = false;
            this.lblMensagemRodape.Dpi = 254F;
            this.lblMensagemRodape.Font = new Font("Arial", 6.75F);
            this.lblMensagemRodape.LocationFloat = new DevExpress.Utils.PointFloat(0F, 75F);
            this.lblMensagemRodape.Multiline = true;
            this.lblMensagemRodape.Name = "lblMensagemRodape";
            this.lblMensagemRodape.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.lblMensagemRodape.SizeF = new SizeF(701.9989F, 31.4108F);
            this.lblMensagemRodape.StylePriority.UseBorders = false;
            this.lblMensagemRodape.StylePriority.UseFont = false;
            this.lblMensagemRodape.StylePriority.UseTextAlignment = false;
            this.lblMensagemRodape.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopCenter;
            // 
            // xrRichText12
            // 
            this.xrRichText12.BorderDashStyle = DevExpress.XtraPrinting.BorderDashStyle.Dash;
            this.xrRichText12.Borders = DevExpress.XtraPrinting.BorderSide.Top;
            this.xrRichText12.Dpi = 254F;
            this.xrRichText12.Font = new Font("Arial", 7F);
            this.xrRichText12.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            this.xrRichText12.Name = "xrRichText12";
            this.xrRichText12.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrRichText12.SerializableRtfString = resources.GetString("xrRichText12.SerializableRtfString");
            this.xrRichText12.SizeF = new SizeF(701.9992F, 32F);
            this.xrRichText12.StylePriority.UseBorderDashStyle = false;
            this.xrRichText12.StylePriority.UseBorders = false;
            this.xrRichText12.StylePriority.UseFont = false;
            this.xrRichText12.StylePriority.UsePadding = false;
            // 
            // xrLabel40
            // 
            this.xrLabel40.BorderDashStyle = DevExpress.XtraPrinting.BorderDashStyle.Dash;
            this.xrLabel40.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.xrLabel40.Dpi = 254F;
            this.xrLabel40.Font = new Font("Arial", 8F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.xrLabel40.LocationFloat = new DevExpress.Utils.PointFloat(0.0002306983F, 0F);
            this.xrLabel40.Name = "xrLabel40";
            this.xrLabel40.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 0, 0, 0, 254F);
            this.xrLabel40.SizeF = new SizeF(400F, 32F);
            this.xrLabel40.StylePriority.UseBorderDashStyle = false;
            this.xrLabel40.StylePriority.UseBorders = false;
            this.xrLabel40.StylePriority.UseFont = false;
            this.xrLabel40.StylePriority.UsePadding = false;
            this.xrLabel40.Text = "TOTAL DE ITENS:";
            // 
            // xrLabel41
            // 
            this.xrLabel41.BorderDashStyle = DevExpress.XtraPrinting.BorderDashStyle.Dash;
            this.xrLabel41.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.xrLabel41.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "QuantidadeDeItensNaoCancelados")});
            this.xrLabel41.Dpi = 254F;
            this.xrLabel41.Font = new Font("Arial", 8F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.xrLabel41.LocationFloat = new DevExpress.Utils.PointFloat(400.0011F, 0F);
            this.xrLabel41.Name = "xrLabel41";
            this.xrLabel41.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 5, 0, 0, 254F);
            this.xrLabel41.SizeF = new SizeF(301.9992F, 32F);
            this.xrLabel41.StylePriority.UseBorderDashStyle = false;
            this.xrLabel41.StylePriority.UseBorders = false;
            this.xrLabel41.StylePriority.UseFont = false;
            this.xrLabel41.StylePriority.UsePadding = false;
            this.xrLabel41.StylePriority.UseTextAlignment = false;
            this.xrLabel41.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            // 
            // xrLabel1
            // 
            this.xrLabel1.BorderDashStyle = DevExpress.XtraPrinting.BorderDashStyle.Dash;
            this.xrLabel1.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.xrLabel1.Dpi = 254F;
            this.xrLabel1.Font = new Font("Arial", 8F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.xrLabel1.LocationFloat = new DevExpress.Utils.PointFloat(0.000220212F, 32.00004F);
            this.xrLabel1.Name = "xrLabel1";
            this.xrLabel1.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 0, 0, 0, 254F);
            this.xrLabel1.SizeF = new SizeF(400F, 32F);
            this.xrLabel1.StylePriority.UseBorderDashStyle = false;
            this.xrLabel1.StylePriority.UseBorders = false;
            this.xrLabel1.StylePriority.UseFont = false;
            this.xrLabel1.StylePriority.UsePadding = false;
            this.xrLabel1.Text = "TOTAL DE QUANTIDADES:";
            // 
            // xrLabel2
            // 
            this.xrLabel2.BorderDashStyle = DevExpress.XtraPrinting.BorderDashStyle.Dash;
            this.xrLabel2.Borders = DevExpress.XtraPrinting.BorderSide.None;
            this.xrLabel2.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "SomaDasQuantidadesDosItensNaoCancelados", "{0:#0.000#}")});
            this.xrLabel2.Dpi = 254F;
            this.xrLabel2.Font = new Font("Arial", 8F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.xrLabel2.LocationFloat = new DevExpress.Utils.PointFloat(400.0011F, 32.00004F);
            this.xrLabel2.Name = "xrLabel2";
            this.xrLabel2.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 5, 0, 0, 254F);
            this.xrLabel2.SizeF = new SizeF(301.9992F, 32F);
            this.xrLabel2.StylePriority.UseBorderDashStyle = false;
            this.xrLabel2.StylePriority.UseBorders = false;
            this.xrLabel2.StylePriority.UseFont = false;
            this.xrLabel2.StylePriority.UsePadding = false;
            this.xrLabel2.StylePriority.UseTextAlignment = false;
            this.xrLabel2.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            // 
            // DetailReport
            // 
            this.DetailReport.Bands.AddRange(new Band[] {
            this.Detail1});
            this.DetailReport.DataSource = this.bindingSource;
            this.DetailReport.Dpi = 254F;
            this.DetailReport.Level = 1;
            this.DetailReport.Name = "DetailReport";
            // 
            // Detail1
            // 
            this.Detail1.Controls.AddRange(new XRControl[] {
            this.xrLabel41,
            this.xrLabel40,
            this.xrLabel2,
            this.xrLabel1});
            this.Detail1.Dpi = 254F;
            this.Detail1.Font = new Font("Arial", 6.75F);
            this.Detail1.HeightF = 64.00004F;
            this.Detail1.Name = "Detail1";
            this.Detail1.StylePriority.UseFont = false;
            // 
            // RelatorioRomaneioDav79Mm80Mm
            // 
            this.Bands.AddRange(new Band[] {
            this.Detail,
            this.TopMargin,
            this.BottomMargin,
            this.DetalheDaVenda,
            this.bandCabecalho,
            this.GroupFooter1,
            this.DetailReport});
            this.DataSource = this.bindingSource;
            this.Dpi = 254F;
            this.Margins = new Margins(50, 46, 0, 19);
            this.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 0, 0, 0, 254F);
            this.PageHeight = 2969;
            this.PageWidth = 800;
            this.PaperKind = PaperKind.Custom;
            this.ReportUnit = ReportUnit.TenthsOfAMillimeter;
            this.Version = "15.2";
            ((ISupportInitialize)(this.bindingSource)).EndInit();
            ((ISupportInitialize)(this.xrRichText1)).EndInit();
            ((ISupportInitialize)(this.lblEnderecoEntrega)).EndInit();
            ((ISupportInitialize)(this.lblVendedorCabecalho)).EndInit();
            ((ISupportInitialize)(this.xrRichText20)).EndInit();
            ((ISupportInitialize)(this.xrRichText19)).EndInit();
            ((ISupportInitialize)(this.xrRichText18)).EndInit();
            ((ISupportInitialize)(this.lblIE)).EndInit();
            ((ISupportInitialize)(this.xrRichText16)).EndInit();
            ((ISupportInitialize)(this.lblNomeFantasia)).EndInit();
            ((ISupportInitialize)(this.xrRichText13)).EndInit();
            ((ISupportInitialize)(this.xrRichText9)).EndInit();
            ((ISupportInitialize)(this.xrRichText2)).EndInit();
            ((ISupportInitialize)(this.xrRichText3)).EndInit();
            ((ISupportInitialize)(this.xrRichText4)).EndInit();
            ((ISupportInitialize)(this.xrRichText10)).EndInit();
            ((ISupportInitialize)(this.xrRichText5)).EndInit();
            ((ISupportInitialize)(this.xrRichText11)).EndInit();
            ((ISupportInitialize)(this.xrRichText12)).EndInit();
            ((ISupportInitialize)(this)).EndInit();
        }

        #endregion
    }
}
