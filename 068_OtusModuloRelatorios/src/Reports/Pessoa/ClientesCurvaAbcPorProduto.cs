/*
 * Builds a landscape DevExpress report that lists the customers who bought a chosen product, brand
 * or subgroup, ranked by ABC curve, and returns the same rows as a mailing list. The constructor
 * creates the filter view models and adds them to Parametros. ObterRelatorio and
 * ObterPessoasMalaDireta first check that at least one of product, brand or subgroup is filled.
 * Both then fetch rows through ObterClientes using the current filter values. The report binds
 * those rows to the labels laid out in InitializeComponent, and the group footer shows report-wide
 * summaries.
 */
using System;
using System.Threading.Tasks;
using DevExpress.XtraReports.UI;
using System.Drawing;
using System.Collections.Generic;
using System.Linq;
using Otus.Infraestrutura.Interfaces;
using MelriRa.Distributed.Wcf.Main.Contracts;
using MelriRa.Application.Main.Dto.Cadastros.Marcas;
using MelriRa.Application.Main.Dto.Cadastros.Grupos;
using MelriRa.Infrastructure.Crosscutting.Model.OrigensPesquisaMovimentacao;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Dto.Relatorios;
using MelriRa.Infrastructure.Crosscutting.Report.Events;
using MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo;
using Otus.Infraestrutura.ViewModels.Tipos;
using MelriRa.Application.Main.Dto.Auxiliares.Configuracoes;
using Otus.Infraestrutura.Models;

namespace Otus.Modulo.Relatorios.Reports.Pessoa
{
    /// <summary>
    /// Implements both the parameter contract and the mailing-list contract over one set of filter
    /// fields, so printing and the contact export send the service identical filters.
    /// </summary>
    public class ClientesCurvaAbcPorProduto : XtraReport, IRelatorioParametros, IRelatorioMalaDireta
    {
        /// <summary>
        /// Filter values are not cached: ObterClientes, SubTituloRelatorio and
        /// DescricaoFiltroProduto read whatever is currently selected each time they run.
        /// </summary>
        private readonly DataViewModel _dataInicial;
        private readonly DataViewModel _dataFinal;
        private readonly ComboBoxViewModel _origensMovimentacoes;
        private readonly SelecaoProdutoServicoEmpresaViewModel _produtoServicoEmpresa;
        private readonly SelecaoViewModel<MarcaDto> _marca;
        private readonly SelecaoViewModel<SubGrupoDto> _subGrupo;
        private readonly ComboBoxViewModel _ordenacoesComboBox;
        /// <summary>
        /// Backing field for Favorito; write to it through the property so the change event is
        /// published.
        /// </summary>
        private bool _favorito;

        // Atributos que descrevem detalhes do relatório e o formato da página
        /// <summary>
        /// Esta propriedade informa ao parser os parametros que devem ser criados e suas respectivas propriedades.
        /// </summary>
        public IList<TipoViewModelBase> Parametros { get; protected set; } = new List<TipoViewModelBase>();

        // Construtor principal deste relatório
        public ClientesCurvaAbcPorProduto()
        {
            // A atribuição abaixo é necessária para inicializar os componentes
            // dentro desse relatório
            InitializeComponent();

            // Each view model is added to Parametros right after it is created, so the list holds
            // them in the order built here.
            _dataInicial = new DataViewModel(new TipoDto { Titulo = "Data inicial" });
            Parametros.Add(_dataInicial);

            _dataFinal = new DataViewModel(new TipoDto { Titulo = "Data final" });
            Parametros.Add(_dataFinal);

            // Product selection uses its own view model, which exposes ProdutoServicoReferencia
            // rather than the Referencia used by brand and subgroup.
            _produtoServicoEmpresa = new SelecaoProdutoServicoEmpresaViewModel(new SelecaoDto { Titulo = "Produto ou serviço" }, "ProdutoServicoListaView");
            Parametros.Add(_produtoServicoEmpresa);

            _marca = new SelecaoViewModel<MarcaDto>(new SelecaoDto { Titulo = "Marca" }, "MarcaListaView", true);
            Parametros.Add(_marca);

            _subGrupo = new SelecaoViewModel<SubGrupoDto>(new SelecaoDto { Titulo = "Subgrupo" }, "ProdutoServicoSubGrupoListaView", true);
            Parametros.Add(_subGrupo);

            // Offers only origins for the current system type and MEI flag that implement
            // IOrigemSaida or IOrigemDocumentoFiscalSaida; an origin implementing neither is
            // dropped.
            var origens = OrigensPesquisaMovimentacao.Dados
                .ObterPorSistema(DadosSistema.Sistema.Tipo, DadosSistema.HabilitadoMEI)
                .Where(x => x is IOrigemSaida || x is IOrigemDocumentoFiscalSaida)
                .Select(origem => new CodigoDescricaoDto { Codigo = origem.Codigo, Descricao = origem.Descricao }).ToList();
            _origensMovimentacoes = new ComboBoxViewModel(new ComboBoxDto { Titulo = "Origem das movimentações", Opcoes = origens }, "");
            // Preselects the last origin so the combo starts with a value that the subtitle and
            // the service call can read.
            _origensMovimentacoes.ComboBox.PosicionarNoUltimo();
            Parametros.Add(_origensMovimentacoes);

            // Codigo 1 or 2 is what ObterClientes sends as the ordering; Descricao appears only in
            // the subtitle.
            var ordenacoes = new List<CodigoDescricaoDto>
            {
                new CodigoDescricaoDto { Codigo = 1, Descricao = "Quantidade", },
                new CodigoDescricaoDto { Codigo = 2, Descricao = "Valor", },
            };
            _ordenacoesComboBox = new ComboBoxViewModel(new ComboBoxDto { Titulo = "Ordenar por", Opcoes = ordenacoes.Select(item => new CodigoDescricaoDto { Codigo = item.Codigo, Descricao = item.Descricao }), }, "");
            Parametros.Add(_ordenacoesComboBox);
        }

        /// <summary>
        /// Contem o nome do relatorio que sera exibido no combobox de relatorios.
        /// </summary>
        public string TituloRelatorio => "Curva ABC de clientes por produto";

        /// <summary>
        /// Esta propriedade irá preencher o subtítulo do relatório que será exibido em alguns relatórios.
        /// </summary>
        public string SubTituloRelatorio => (
            $"{DescricaoFiltroProduto()}.\n " +
            $"Ordenado por: {_ordenacoesComboBox.ComboBox.ItemSelecionado.Descricao}. " +
            $"Filtrado por origem: {_origensMovimentacoes.ComboBox.ItemSelecionado.Descricao}. " +
            $"De {_dataInicial.DataHora:dd/MM/yyyy} até {_dataFinal.DataHora:dd/MM/yyyy}"
        );

        /// <summary>
        /// False here matches Landscape = true set in InitializeComponent.
        /// </summary>
        public bool Retrato => false;

        public string DescricaoDetalhada => "Clientes que mais compram um produto, classificados em curva ABC, com os dados de contato para campanhas direcionadas.\n" +
            "Informe o produto, a marca ou o subgrupo, e escolha se o ranking considera a quantidade ou o valor.";

        /// <summary>
        /// Diz se o relatorio esta ou nao como favorito
        /// </summary>
        public bool Favorito
        {
            get { return _favorito; }
            set
            {
                _favorito = value;
                // Publishes on every assignment, even when the value does not change.
                DadosSistema.GetEventPublisher().Publish(new FavoritouRelatorioEvent(this, value));
            }
        }

        /// <summary>
        /// Método utilizado para carregar o relatório.
        /// Ele será chamado toda vez que o botão Imprimir for acionado.
        /// </summary>
        public async Task<XtraReport> ObterRelatorio()
        {
            // Runs before the label or the service is touched, so an empty product filter throws
            // and no request is made.
            ValidarParametros();

            // Set before the data loads so the repeated group header shows the filter that
            // produced these rows.
            lblFiltroProduto.Text = DescricaoFiltroProduto();

            // Replaces the designer's bindingSource1 with the service result; label bindings
            // resolve against the ClienteCurvaAbcProdutoDto properties.
            DataSource = await ObterClientes();

            return this;
        }

        /// <summary>
        /// Uses the same validation and query as the printed report. The Select is lazy, so each
        /// row is mapped when the result is enumerated. The customer's UltimaCompra becomes
        /// UltimaVenda.
        /// </summary>
        public async Task<IEnumerable<PessoaMalaDiretaDto>> ObterPessoasMalaDireta()
        {
            ValidarParametros();

            var dados = await ObterClientes();

            return dados.Select(cliente =>
                new PessoaMalaDiretaDto
                {
                    PessoaReferencia = cliente.PessoaReferencia,
                    Nome = cliente.Nome,
                    Documento = cliente.Documento,
                    Telefone = cliente.Telefone,
                    WhatsApp = cliente.WhatsApp,
                    Email = cliente.Email,
                    UltimaVenda = cliente.UltimaCompra,
                });
        }

        /// <summary>
        /// Not async: it returns the service task straight to the awaiting caller. The whole
        /// selected origin item is sent, but only the Codigo of the ordering item. All three
        /// product filters are passed even when several are filled.
        /// </summary>
        private Task<IEnumerable<ClienteCurvaAbcProdutoDto>> ObterClientes()
        {
            return DadosSistema.GetService().Canal<IPessoaRelatorioModuleService, Task<IEnumerable<ClienteCurvaAbcProdutoDto>>>(service => service.ObterCurvaAbcClientesPorProduto(
                _dataInicial.DataHora, _dataFinal.DataHora, _origensMovimentacoes.ComboBox.ItemSelecionado,
                _produtoServicoEmpresa.ProdutoServicoReferencia, _marca.Referencia, _subGrupo.Referencia, _ordenacoesComboBox.ComboBox.ItemSelecionado.Codigo
            ));
        }

        /// <summary>
        /// Describes only the first filled filter, in this priority: product, then brand, then
        /// subgroup. For example, with brand and subgroup both set, the text is "Marca: …" although
        /// the service still receives both filters.
        /// </summary>
        private string DescricaoFiltroProduto()
        {
            if (!string.IsNullOrWhiteSpace(_produtoServicoEmpresa.ProdutoServicoReferencia))
                return $"Produto: {_produtoServicoEmpresa.DescricaoReferencia}";

            if (!string.IsNullOrWhiteSpace(_marca.Referencia))
                return $"Marca: {_marca.DescricaoReferencia}";

            if (!string.IsNullOrWhiteSpace(_subGrupo.Referencia))
                return $"Subgrupo: {_subGrupo.DescricaoReferencia}";

            // Reachable through SubTituloRelatorio, which does not validate; the two load methods
            // validate first.
            return string.Empty;
        }

        /// <summary>
        /// Blank and whitespace-only references both count as missing; filling any one of the three
        /// is enough.
        /// </summary>
        private void ValidarParametros()
        {
            if (string.IsNullOrWhiteSpace(_produtoServicoEmpresa.ProdutoServicoReferencia) &&
                string.IsNullOrWhiteSpace(_marca.Referencia) &&
                string.IsNullOrWhiteSpace(_subGrupo.Referencia))
            {
                // A plain Exception carrying a user-facing message; callers of ObterRelatorio and
                // ObterPessoasMalaDireta receive it before any service call.
                throw new Exception("Informe o produto, a marca ou o subgrupo que será analisado.");
            }
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Releases the designer container only on explicit disposal, then lets the base report
            // dispose its bands.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            DevExpress.XtraReports.UI.XRSummary xrSummary1 = new DevExpress.XtraReports.UI.XRSummary();
            DevExpress.XtraReports.UI.XRSummary xrSummary2 = new DevExpress.XtraReports.UI.XRSummary();
            DevExpress.XtraReports.UI.XRSummary xrSummary3 = new DevExpress.XtraReports.UI.XRSummary();
            this.Detail = new DevExpress.XtraReports.UI.DetailBand();
            this.lblNome = new DevExpress.XtraReports.UI.XRLabel();
            this.lblTelefone = new DevExpress.XtraReports.UI.XRLabel();
            this.lblEmail = new DevExpress.XtraReports.UI.XRLabel();
            this.lblUltimaCompra = new DevExpress.XtraReports.UI.XRLabel();
            this.lblQuantidade = new DevExpress.XtraReports.UI.XRLabel();
            this.lblTotal = new DevExpress.XtraReports.UI.XRLabel();
            this.lblCompras = new DevExpress.XtraReports.UI.XRLabel();
            this.lblPercentualAcumulado = new DevExpress.XtraReports.UI.XRLabel();
            this.lblAbc = new DevExpress.XtraReports.UI.XRLabel();
            this.TopMargin = new DevExpress.XtraReports.UI.TopMarginBand();
            this.BottomMargin = new DevExpress.XtraReports.UI.BottomMarginBand();
            this.GroupHeader1 = new DevExpress.XtraReports.UI.GroupHeaderBand();
            this.lblFiltroProduto = new DevExpress.XtraReports.UI.XRLabel();
            this.lblTituloNome = new DevExpress.XtraReports.UI.XRLabel();
            this.lblTituloTelefone = new DevExpress.XtraReports.UI.XRLabel();
            this.lblTituloEmail = new DevExpress.XtraReports.UI.XRLabel();
            this.lblTituloUltimaCompra = new DevExpress.XtraReports.UI.XRLabel();
            this.lblTituloQuantidade = new DevExpress.XtraReports.UI.XRLabel();
            this.lblTituloTotal = new DevExpress.XtraReports.UI.XRLabel();
            this.lblTituloCompras = new DevExpress.XtraReports.UI.XRLabel();
            this.lblTituloPercentualAcumulado = new DevExpress.XtraReports.UI.XRLabel();
            this.lblTituloAbc = new DevExpress.XtraReports.UI.XRLabel();
            this.GroupFooter1 = new DevExpress.XtraReports.UI.GroupFooterBand();
            this.lblTotalQuantidade = new DevExpress.XtraReports.UI.XRLabel();
            this.lblTotalGeral = new DevExpress.XtraReports.UI.XRLabel();
            this.lblTotalCompras = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel1 = new DevExpress.XtraReports.UI.XRLabel();
            this.xrLabel2 = new DevExpress.XtraReports.UI.XRLabel();
            this.bindingSource1 = new System.Windows.Forms.BindingSource(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            // 
            // Detail
            // 
            this.Detail.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrLabel2,
            this.lblNome,
            this.lblTelefone,
            this.lblEmail,
            this.lblUltimaCompra,
            this.lblQuantidade,
            this.lblTotal,
            this.lblCompras,
            this.lblPercentualAcumulado,
            this.lblAbc});
            this.Detail.Dpi = 254F;
            this.Detail.Font = new System.Drawing.Font("Segoe UI", 10F);
            this.Detail.HeightF = 50F;
            this.Detail.Name = "Detail";
            this.Detail.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 254F);
            this.Detail.StylePriority.UseFont = false;
            this.Detail.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // lblNome
            // 
            this.lblNome.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "Nome")});
            this.lblNome.Dpi = 254F;
            this.lblNome.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            this.lblNome.Name = "lblNome";
            this.lblNome.Padding = new DevExpress.XtraPrinting.PaddingInfo(15, 5, 0, 0, 254F);
            this.lblNome.SizeF = new System.Drawing.SizeF(526.3957F, 50F);
            this.lblNome.StylePriority.UsePadding = false;
            this.lblNome.WordWrap = false;
            // 
            // lblTelefone
            // 
            this.lblTelefone.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "Telefone")});
            this.lblTelefone.Dpi = 254F;
            this.lblTelefone.LocationFloat = new DevExpress.Utils.PointFloat(849.1876F, 0F);
            this.lblTelefone.Name = "lblTelefone";
            this.lblTelefone.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.lblTelefone.SizeF = new System.Drawing.SizeF(271.1667F, 50F);
            this.lblTelefone.WordWrap = false;
            // 
            // lblEmail
            // 
            this.lblEmail.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "Email")});
            this.lblEmail.Dpi = 254F;
            this.lblEmail.LocationFloat = new DevExpress.Utils.PointFloat(1120.354F, 0F);
            this.lblEmail.Name = "lblEmail";
            this.lblEmail.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.lblEmail.SizeF = new System.Drawing.SizeF(419.4165F, 50F);
            this.lblEmail.WordWrap = false;
            // 
            // lblUltimaCompra
            // 
            this.lblUltimaCompra.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "UltimaCompra", "{0:dd/MM/yyyy}")});
            this.lblUltimaCompra.Dpi = 254F;
            this.lblUltimaCompra.LocationFloat = new DevExpress.Utils.PointFloat(1539.771F, 0F);
            this.lblUltimaCompra.Name = "lblUltimaCompra";
            this.lblUltimaCompra.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.lblUltimaCompra.SizeF = new System.Drawing.SizeF(251.4585F, 50F);
            this.lblUltimaCompra.StylePriority.UseTextAlignment = false;
            this.lblUltimaCompra.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopCenter;
            // 
            // lblQuantidade
            // 
            this.lblQuantidade.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "Quantidade", "{0:n3}")});
            this.lblQuantidade.Dpi = 254F;
            this.lblQuantidade.LocationFloat = new DevExpress.Utils.PointFloat(1791.229F, 0F);
            this.lblQuantidade.Name = "lblQuantidade";
            this.lblQuantidade.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.lblQuantidade.SizeF = new System.Drawing.SizeF(204.3956F, 50F);
            this.lblQuantidade.StylePriority.UseTextAlignment = false;
            this.lblQuantidade.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            // 
            // lblTotal
            // 
            this.lblTotal.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "Total", "{0:n2}")});
            this.lblTotal.Dpi = 254F;
            this.lblTotal.LocationFloat = new DevExpress.Utils.PointFloat(1995.625F, 0F);
            this.lblTotal.Name = "lblTotal";
            this.lblTotal.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.lblTotal.SizeF = new System.Drawing.SizeF(247.1254F, 50F);
            this.lblTotal.StylePriority.UseTextAlignment = false;
            this.lblTotal.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            // 
            // lblCompras
            // 
            this.lblCompras.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "Compras")});
            this.lblCompras.Dpi = 254F;
            this.lblCompras.LocationFloat = new DevExpress.Utils.PointFloat(2242.75F, 0F);
            this.lblCompras.Name = "lblCompras";
            this.lblCompras.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.lblCompras.SizeF = new System.Drawing.SizeF(209.9587F, 50F);
            this.lblCompras.StylePriority.UseTextAlignment = false;
            this.lblCompras.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopCenter;
            // 
            // lblPercentualAcumulado
            // 
            this.lblPercentualAcumulado.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "PercentualAcumulado", "{0:n2}")});
            this.lblPercentualAcumulado.Dpi = 254F;
            this.lblPercentualAcumulado.LocationFloat = new DevExpress.Utils.PointFloat(2452.709F, 0F);
            this.lblPercentualAcumulado.Name = "lblPercentualAcumulado";
            this.lblPercentualAcumulado.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.lblPercentualAcumulado.SizeF = new System.Drawing.SizeF(205.5405F, 50F);
            this.lblPercentualAcumulado.StylePriority.UseTextAlignment = false;
            this.lblPercentualAcumulado.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopCenter;
            // 
            // lblAbc
            // 
            this.lblAbc.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "ABC")});
            this.lblAbc.Dpi = 254F;
            this.lblAbc.LocationFloat = new DevExpress.Utils.PointFloat(2658.25F, 0F);
            this.lblAbc.Name = "lblAbc";
            this.lblAbc.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.lblAbc.SizeF = new System.Drawing.SizeF(111.7495F, 50F);
            this.lblAbc.StylePriority.UseTextAlignment = false;
            this.lblAbc.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopCenter;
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
            this.BottomMargin.HeightF = 0F;
            this.BottomMargin.Name = "BottomMargin";
            this.BottomMargin.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 254F);
            this.BottomMargin.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // GroupHeader1
            // 
            this.GroupHeader1.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrLabel1,
            this.lblFiltroProduto,
            this.lblTituloNome,
            this.lblTituloTelefone,
            this.lblTituloEmail,
            this.lblTituloUltimaCompra,
            this.lblTituloQuantidade,
            this.lblTituloTotal,
            this.lblTituloCompras,
            this.lblTituloPercentualAcumulado,
            this.lblTituloAbc});
            this.GroupHeader1.Dpi = 254F;
            this.GroupHeader1.Font = new System.Drawing.Font("Segoe UI", 10F, System.Drawing.FontStyle.Bold);
            this.GroupHeader1.HeightF = 148.2084F;
            this.GroupHeader1.Name = "GroupHeader1";
            this.GroupHeader1.RepeatEveryPage = true;
            this.GroupHeader1.StylePriority.UseFont = false;
            // 
            // lblFiltroProduto
            // 
            this.lblFiltroProduto.Dpi = 254F;
            this.lblFiltroProduto.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Bold);
            this.lblFiltroProduto.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            this.lblFiltroProduto.Name = "lblFiltroProduto";
            this.lblFiltroProduto.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.lblFiltroProduto.SizeF = new System.Drawing.SizeF(2770F, 68F);
            this.lblFiltroProduto.StylePriority.UseFont = false;
            this.lblFiltroProduto.WordWrap = false;
            // 
            // lblTituloNome
            // 
            this.lblTituloNome.BackColor = System.Drawing.Color.Gainsboro;
            this.lblTituloNome.Borders = DevExpress.XtraPrinting.BorderSide.Top | DevExpress.XtraPrinting.BorderSide.Bottom;
            this.lblTituloNome.Dpi = 254F;
            this.lblTituloNome.LocationFloat = new DevExpress.Utils.PointFloat(0F, 78F);
            this.lblTituloNome.Name = "lblTituloNome";
            this.lblTituloNome.Padding = new DevExpress.XtraPrinting.PaddingInfo(15, 5, 0, 0, 254F);
            this.lblTituloNome.SizeF = new System.Drawing.SizeF(526.3957F, 70.20837F);
            this.lblTituloNome.StylePriority.UseBackColor = false;
            this.lblTituloNome.StylePriority.UseBorders = false;
            this.lblTituloNome.StylePriority.UsePadding = false;
            this.lblTituloNome.StylePriority.UseTextAlignment = false;
            this.lblTituloNome.Text = "CLIENTE";
            this.lblTituloNome.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // lblTituloTelefone
            // 
            this.lblTituloTelefone.BackColor = System.Drawing.Color.Gainsboro;
            this.lblTituloTelefone.Borders = DevExpress.XtraPrinting.BorderSide.Top | DevExpress.XtraPrinting.BorderSide.Bottom;
            this.lblTituloTelefone.Dpi = 254F;
            this.lblTituloTelefone.LocationFloat = new DevExpress.Utils.PointFloat(849.1876F, 78F);
            this.lblTituloTelefone.Name = "lblTituloTelefone";
            this.lblTituloTelefone.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.lblTituloTelefone.SizeF = new System.Drawing.SizeF(271.1667F, 70.20836F);
            this.lblTituloTelefone.StylePriority.UseBackColor = false;
            this.lblTituloTelefone.StylePriority.UseBorders = false;
            this.lblTituloTelefone.StylePriority.UseTextAlignment = false;
            this.lblTituloTelefone.Text = "TELEFONE";
            this.lblTituloTelefone.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // lblTituloEmail
            // 
            this.lblTituloEmail.BackColor = System.Drawing.Color.Gainsboro;
            this.lblTituloEmail.Borders = DevExpress.XtraPrinting.BorderSide.Top | DevExpress.XtraPrinting.BorderSide.Bottom;
            this.lblTituloEmail.Dpi = 254F;
            this.lblTituloEmail.LocationFloat = new DevExpress.Utils.PointFloat(1120.354F, 78F);
            this.lblTituloEmail.Name = "lblTituloEmail";
            this.lblTituloEmail.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.lblTituloEmail.SizeF = new System.Drawing.SizeF(419.4166F, 70.20837F);
            this.lblTituloEmail.StylePriority.UseBackColor = false;
            this.lblTituloEmail.StylePriority.UseBorders = false;
            this.lblTituloEmail.StylePriority.UseTextAlignment = false;
            this.lblTituloEmail.Text = "E-MAIL";
            this.lblTituloEmail.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // lblTituloUltimaCompra
            // 
            this.lblTituloUltimaCompra.BackColor = System.Drawing.Color.Gainsboro;
            this.lblTituloUltimaCompra.Borders = DevExpress.XtraPrinting.BorderSide.Top | DevExpress.XtraPrinting.BorderSide.Bottom;
            this.lblTituloUltimaCompra.Dpi = 254F;
            this.lblTituloUltimaCompra.LocationFloat = new DevExpress.Utils.PointFloat(1539.771F, 78F);
            this.lblTituloUltimaCompra.Name = "lblTituloUltimaCompra";
            this.lblTituloUltimaCompra.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.lblTituloUltimaCompra.SizeF = new System.Drawing.SizeF(251.4584F, 70.20837F);
            this.lblTituloUltimaCompra.StylePriority.UseBackColor = false;
            this.lblTituloUltimaCompra.StylePriority.UseBorders = false;
            this.lblTituloUltimaCompra.StylePriority.UseTextAlignment = false;
            this.lblTituloUltimaCompra.Text = "ÚLT. COMPRA";
            this.lblTituloUltimaCompra.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // lblTituloQuantidade
            // 
            this.lblTituloQuantidade.BackColor = System.Drawing.Color.Gainsboro;
            this.lblTituloQuantidade.Borders = DevExpress.XtraPrinting.BorderSide.Top | DevExpress.XtraPrinting.BorderSide.Bottom;
            this.lblTituloQuantidade.Dpi = 254F;
            this.lblTituloQuantidade.LocationFloat = new DevExpress.Utils.PointFloat(1791.229F, 78F);
            this.lblTituloQuantidade.Name = "lblTituloQuantidade";
            this.lblTituloQuantidade.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.lblTituloQuantidade.SizeF = new System.Drawing.SizeF(204.3958F, 70.20837F);
            this.lblTituloQuantidade.StylePriority.UseBackColor = false;
            this.lblTituloQuantidade.StylePriority.UseBorders = false;
            this.lblTituloQuantidade.StylePriority.UseTextAlignment = false;
            this.lblTituloQuantidade.Text = "QTD.";
            this.lblTituloQuantidade.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            // 
            // lblTituloTotal
            // 
            this.lblTituloTotal.BackColor = System.Drawing.Color.Gainsboro;
            this.lblTituloTotal.Borders = DevExpress.XtraPrinting.BorderSide.Top | DevExpress.XtraPrinting.BorderSide.Bottom;
            this.lblTituloTotal.Dpi = 254F;
            this.lblTituloTotal.LocationFloat = new DevExpress.Utils.PointFloat(1995.625F, 78F);
            this.lblTituloTotal.Name = "lblTituloTotal";
            this.lblTituloTotal.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.lblTituloTotal.SizeF = new System.Drawing.SizeF(247.1254F, 70.20837F);
            this.lblTituloTotal.StylePriority.UseBackColor = false;
            this.lblTituloTotal.StylePriority.UseBorders = false;
            this.lblTituloTotal.StylePriority.UseTextAlignment = false;
            this.lblTituloTotal.Text = "VALOR";
            this.lblTituloTotal.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            // 
            // lblTituloCompras
            // 
            this.lblTituloCompras.BackColor = System.Drawing.Color.Gainsboro;
            this.lblTituloCompras.Borders = DevExpress.XtraPrinting.BorderSide.Top | DevExpress.XtraPrinting.BorderSide.Bottom;
            this.lblTituloCompras.Dpi = 254F;
            this.lblTituloCompras.LocationFloat = new DevExpress.Utils.PointFloat(2242.75F, 78F);
            this.lblTituloCompras.Name = "lblTituloCompras";
            this.lblTituloCompras.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.lblTituloCompras.SizeF = new System.Drawing.SizeF(209.9585F, 70.20837F);
            this.lblTituloCompras.StylePriority.UseBackColor = false;
            this.lblTituloCompras.StylePriority.UseBorders = false;
            this.lblTituloCompras.StylePriority.UseTextAlignment = false;
            this.lblTituloCompras.Text = "COMPRAS";
            this.lblTituloCompras.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleRight;
            // 
            // lblTituloPercentualAcumulado
            // 
            this.lblTituloPercentualAcumulado.BackColor = System.Drawing.Color.Gainsboro;
            this.lblTituloPercentualAcumulado.Borders = DevExpress.XtraPrinting.BorderSide.Top | DevExpress.XtraPrinting.BorderSide.Bottom;
            this.lblTituloPercentualAcumulado.Dpi = 254F;
            this.lblTituloPercentualAcumulado.LocationFloat = new DevExpress.Utils.PointFloat(2452.709F, 78F);
            this.lblTituloPercentualAcumulado.Name = "lblTituloPercentualAcumulado";
            this.lblTituloPercentualAcumulado.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.lblTituloPercentualAcumulado.SizeF = new System.Drawing.SizeF(205.5408F, 70.20837F);
            this.lblTituloPercentualAcumulado.StylePriority.UseBackColor = false;
            this.lblTituloPercentualAcumulado.StylePriority.UseBorders = false;
            this.lblTituloPercentualAcumulado.StylePriority.UseTextAlignment = false;
            this.lblTituloPercentualAcumulado.Text = "% ACUM.";
            this.lblTituloPercentualAcumulado.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // lblTituloAbc
            // 
            this.lblTituloAbc.BackColor = System.Drawing.Color.Gainsboro;
            this.lblTituloAbc.Borders = DevExpress.XtraPrinting.BorderSide.Top | DevExpress.XtraPrinting.BorderSide.Bottom;
            this.lblTituloAbc.Dpi = 254F;
            this.lblTituloAbc.LocationFloat = new DevExpress.Utils.PointFloat(2658.25F, 78F);
            this.lblTituloAbc.Name = "lblTituloAbc";
            this.lblTituloAbc.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.lblTituloAbc.SizeF = new System.Drawing.SizeF(111.7495F, 70.20837F);
            this.lblTituloAbc.StylePriority.UseBackColor = false;
            this.lblTituloAbc.StylePriority.UseBorders = false;
            this.lblTituloAbc.StylePriority.UseTextAlignment = false;
            this.lblTituloAbc.Text = "ABC";
            this.lblTituloAbc.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleCenter;
            // 
            // GroupFooter1
            // 
            this.GroupFooter1.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.lblTotalQuantidade,
            this.lblTotalGeral,
            this.lblTotalCompras});
            this.GroupFooter1.Dpi = 254F;
            this.GroupFooter1.Font = new System.Drawing.Font("Segoe UI", 10F, System.Drawing.FontStyle.Bold);
            this.GroupFooter1.HeightF = 68.4617F;
            this.GroupFooter1.Name = "GroupFooter1";
            this.GroupFooter1.StylePriority.UseFont = false;
            // 
            // lblTotalQuantidade
            // 
            this.lblTotalQuantidade.Borders = DevExpress.XtraPrinting.BorderSide.Top;
            this.lblTotalQuantidade.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "Quantidade")});
            this.lblTotalQuantidade.Dpi = 254F;
            this.lblTotalQuantidade.Font = new System.Drawing.Font("Segoe UI", 10F, System.Drawing.FontStyle.Bold);
            this.lblTotalQuantidade.LocationFloat = new DevExpress.Utils.PointFloat(1775.354F, 10.0417F);
            this.lblTotalQuantidade.Name = "lblTotalQuantidade";
            this.lblTotalQuantidade.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.lblTotalQuantidade.SizeF = new System.Drawing.SizeF(204.3956F, 58.42F);
            this.lblTotalQuantidade.StylePriority.UseBorders = false;
            this.lblTotalQuantidade.StylePriority.UseFont = false;
            this.lblTotalQuantidade.StylePriority.UseTextAlignment = false;
            xrSummary1.FormatString = "{0:n3}";
            xrSummary1.Running = DevExpress.XtraReports.UI.SummaryRunning.Report;
            this.lblTotalQuantidade.Summary = xrSummary1;
            this.lblTotalQuantidade.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            // 
            // lblTotalGeral
            // 
            this.lblTotalGeral.Borders = DevExpress.XtraPrinting.BorderSide.Top;
            this.lblTotalGeral.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "Total")});
            this.lblTotalGeral.Dpi = 254F;
            this.lblTotalGeral.Font = new System.Drawing.Font("Segoe UI", 10F, System.Drawing.FontStyle.Bold);
            this.lblTotalGeral.LocationFloat = new DevExpress.Utils.PointFloat(1979.75F, 10.0417F);
            this.lblTotalGeral.Name = "lblTotalGeral";
            this.lblTotalGeral.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.lblTotalGeral.SizeF = new System.Drawing.SizeF(263.0002F, 58.42F);
            this.lblTotalGeral.StylePriority.UseBorders = false;
            this.lblTotalGeral.StylePriority.UseFont = false;
            this.lblTotalGeral.StylePriority.UseTextAlignment = false;
            xrSummary2.FormatString = "{0:n2}";
            xrSummary2.Running = DevExpress.XtraReports.UI.SummaryRunning.Report;
            this.lblTotalGeral.Summary = xrSummary2;
            this.lblTotalGeral.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopRight;
            // 
            // lblTotalCompras
            // 
            this.lblTotalCompras.Borders = DevExpress.XtraPrinting.BorderSide.Top;
            this.lblTotalCompras.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "Compras")});
            this.lblTotalCompras.Dpi = 254F;
            this.lblTotalCompras.Font = new System.Drawing.Font("Segoe UI", 10F, System.Drawing.FontStyle.Bold);
            this.lblTotalCompras.LocationFloat = new DevExpress.Utils.PointFloat(2242.75F, 10.0417F);
            this.lblTotalCompras.Name = "lblTotalCompras";
            this.lblTotalCompras.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.lblTotalCompras.SizeF = new System.Drawing.SizeF(209.9585F, 58.42F);
            this.lblTotalCompras.StylePriority.UseBorders = false;
            this.lblTotalCompras.StylePriority.UseFont = false;
            this.lblTotalCompras.StylePriority.UseTextAlignment = false;
            xrSummary3.FormatString = "{0:n0}";
            xrSummary3.Running = DevExpress.XtraReports.UI.SummaryRunning.Report;
            this.lblTotalCompras.Summary = xrSummary3;
            this.lblTotalCompras.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopCenter;
            // 
            // xrLabel1
            // 
            this.xrLabel1.BackColor = System.Drawing.Color.Gainsboro;
            this.xrLabel1.Borders = DevExpress.XtraPrinting.BorderSide.Top | DevExpress.XtraPrinting.BorderSide.Bottom;
            this.xrLabel1.Dpi = 254F;
            this.xrLabel1.LocationFloat = new DevExpress.Utils.PointFloat(526.3957F, 78F);
            this.xrLabel1.Name = "xrLabel1";
            this.xrLabel1.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel1.SizeF = new System.Drawing.SizeF(322.7919F, 70.20837F);
            this.xrLabel1.StylePriority.UseBackColor = false;
            this.xrLabel1.StylePriority.UseBorders = false;
            this.xrLabel1.StylePriority.UsePadding = false;
            this.xrLabel1.StylePriority.UseTextAlignment = false;
            this.xrLabel1.Text = "DOCUMENTO";
            this.xrLabel1.TextAlignment = DevExpress.XtraPrinting.TextAlignment.MiddleLeft;
            // 
            // xrLabel2
            // 
            this.xrLabel2.DataBindings.AddRange(new DevExpress.XtraReports.UI.XRBinding[] {
            new DevExpress.XtraReports.UI.XRBinding("Text", null, "Documento")});
            this.xrLabel2.Dpi = 254F;
            this.xrLabel2.LocationFloat = new DevExpress.Utils.PointFloat(526.3956F, 0F);
            this.xrLabel2.Name = "xrLabel2";
            this.xrLabel2.Padding = new DevExpress.XtraPrinting.PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel2.SizeF = new System.Drawing.SizeF(322.7919F, 50F);
            this.xrLabel2.StylePriority.UsePadding = false;
            this.xrLabel2.WordWrap = false;
            // 
            // bindingSource1
            // 
            this.bindingSource1.DataSource = typeof(MelriRa.Infrastructure.Crosscutting.Dto.Relatorios.ClienteCurvaAbcProdutoDto);
            // 
            // ClientesCurvaAbcPorProduto
            // 
            this.Bands.AddRange(new DevExpress.XtraReports.UI.Band[] {
            this.Detail,
            this.TopMargin,
            this.BottomMargin,
            this.GroupHeader1,
            this.GroupFooter1});
            this.DataSource = this.bindingSource1;
            this.Dpi = 254F;
            this.Landscape = true;
            this.Margins = new System.Drawing.Printing.Margins(0, 0, 0, 0);
            this.PageHeight = 4318;
            this.PageWidth = 2770;
            this.PaperKind = System.Drawing.Printing.PaperKind.Custom;
            this.ReportUnit = DevExpress.XtraReports.UI.ReportUnit.TenthsOfAMillimeter;
            this.Version = "15.2";
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
        }

        /// <summary>
        /// Owns bindingSource1 and is disposed in Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private DevExpress.XtraReports.UI.DetailBand Detail;
        private DevExpress.XtraReports.UI.TopMarginBand TopMargin;
        private DevExpress.XtraReports.UI.BottomMarginBand BottomMargin;
        /// <summary>
        /// Gives the designer the ClienteCurvaAbcProdutoDto schema; ObterRelatorio overwrites
        /// DataSource at runtime.
        /// </summary>
        private System.Windows.Forms.BindingSource bindingSource1;
        /// <summary>
        /// RepeatEveryPage repeats the filter line and the column titles at the top of each page.
        /// </summary>
        private DevExpress.XtraReports.UI.GroupHeaderBand GroupHeader1;
        private DevExpress.XtraReports.UI.GroupFooterBand GroupFooter1;
        private DevExpress.XtraReports.UI.XRLabel lblNome;
        private DevExpress.XtraReports.UI.XRLabel lblTelefone;
        private DevExpress.XtraReports.UI.XRLabel lblEmail;
        private DevExpress.XtraReports.UI.XRLabel lblUltimaCompra;
        private DevExpress.XtraReports.UI.XRLabel lblQuantidade;
        private DevExpress.XtraReports.UI.XRLabel lblTotal;
        private DevExpress.XtraReports.UI.XRLabel lblCompras;
        private DevExpress.XtraReports.UI.XRLabel lblPercentualAcumulado;
        private DevExpress.XtraReports.UI.XRLabel lblAbc;
        private DevExpress.XtraReports.UI.XRLabel lblFiltroProduto;
        private DevExpress.XtraReports.UI.XRLabel lblTituloNome;
        private DevExpress.XtraReports.UI.XRLabel lblTituloTelefone;
        private DevExpress.XtraReports.UI.XRLabel lblTituloEmail;
        private DevExpress.XtraReports.UI.XRLabel lblTituloUltimaCompra;
        private DevExpress.XtraReports.UI.XRLabel lblTituloQuantidade;
        private DevExpress.XtraReports.UI.XRLabel lblTituloTotal;
        private DevExpress.XtraReports.UI.XRLabel lblTituloCompras;
        private DevExpress.XtraReports.UI.XRLabel lblTituloPercentualAcumulado;
        private DevExpress.XtraReports.UI.XRLabel lblTituloAbc;
        /// <summary>
        /// The footer totals use summaries that run over the whole report, formatted n3, n2 and n0
        /// to match the quantity, value and purchase columns.
        /// </summary>
        private DevExpress.XtraReports.UI.XRLabel lblTotalQuantidade;
        private DevExpress.XtraReports.UI.XRLabel lblTotalGeral;
        private DevExpress.XtraReports.UI.XRLabel lblTotalCompras;
        /// <summary>
        /// xrLabel2 shows each row's Documento value, and xrLabel1 is its DOCUMENTO column title.
        /// </summary>
        private DevExpress.XtraReports.UI.XRLabel xrLabel2;
        private DevExpress.XtraReports.UI.XRLabel xrLabel1;

        #endregion
    }
}
