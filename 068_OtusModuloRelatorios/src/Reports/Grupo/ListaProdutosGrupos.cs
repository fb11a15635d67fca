/*
 * Builds a DevExpress report listing products grouped by group and subgroup, with price, stock and
 * total columns. The constructor lays out the bands and registers three parameter view models in
 * Parametros: a stock filter, a group selection and an ordering. ObterRelatorio reads their
 * current selections, so it must run after they are set. It fetches the products of the selected
 * group from the service and rebuilds the group/subgroup tree with only the products that pass the
 * filter, sorted as chosen. It then sets that tree as DataSource and returns this same report
 * instance. Setting Favorito publishes an event on the system event publisher.
 */
using DevExpress.XtraReports.UI;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.ViewModels.Tipos;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using MelriRa.Application.Main.Dto.Auxiliares.Configuracoes;
using MelriRa.Application.Main.Dto.Cadastros.Grupos;
using MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Dto.Relatorios;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Report;
using MelriRa.Infrastructure.Crosscutting.Report.Events;
using DevExpress.XtraPrinting;

namespace Otus.Modulo.Relatorios.Reports.Grupo
{
    /// <summary>
    /// Classe que gera o relatório por grupo,subgrupo e produtos
    /// </summary>
    public class ListaProdutosGrupos : XtraReport, IRelatorioParametros, IRelatorioGeracaoAutomatica
    {
        #region Parametros

        /// <summary>
        /// Stock filter; its selected Codigo (1–8) picks the branch of the switch in
        /// ObterRelatorio.
        /// </summary>
        private readonly ComboBoxViewModel _opcoesMostrarProdutos;
        /// <summary>
        /// Ordering choice; Codigo 1 sorts products by CodigoInterno as an integer, any other code
        /// sorts by Descricao.
        /// </summary>
        private readonly ComboBoxViewModel _ordenacoesComboBox;
        /// <summary>
        /// Group selection; its Referencia is the only argument sent to the service in
        /// ObterRelatorio.
        /// </summary>
        private readonly SelecaoViewModel<GrupoDto> _grupo;

        #endregion

        #region Construtor

        /// <summary>
        /// Fábrica do relatório
        /// </summary>
		public ListaProdutosGrupos()
		{
			// Runs before the parameters are built, so the bands and bindingSource1 already exist
			// when the constructor body continues.
			InitializeComponent();

            //Opções de exibição dos produtos
            var opcoesMostrar = new List<CodigoDescricaoDto>
            {
                new CodigoDescricaoDto { Codigo = 1, Descricao = "Com quantidade negativa" },
                new CodigoDescricaoDto { Codigo = 2, Descricao = "Com quantidade mínima atingida ou ultrapassada" },
                new CodigoDescricaoDto { Codigo = 3, Descricao = "Com quantidade mínima ultrapassada" },
                new CodigoDescricaoDto { Codigo = 4, Descricao = "Com quantidade máxima atingida ou ultrapassada" },
                new CodigoDescricaoDto { Codigo = 5, Descricao = "Com quantidade máxima ultrapassada" },
                new CodigoDescricaoDto { Codigo = 6, Descricao = "Com quantidade zerada" },
                new CodigoDescricaoDto { Codigo = 7, Descricao = "Com quantidade maior que zero" },
                new CodigoDescricaoDto { Codigo = 8, Descricao = "Todos" }
            };

            // Codes 1 to 7 each map to one case of the switch in ObterRelatorio; code 8 falls to
            // the default branch and keeps every product.
            _opcoesMostrarProdutos = new ComboBoxViewModel(new ComboBoxDto
            {
                Titulo = "Mostrar produtos",
                Opcoes = opcoesMostrar
            }, "");
            _opcoesMostrarProdutos.ComboBox.PosicionarNoUltimo();
            // Parametros is already a list here because property initializers run before the
            // constructor body; the order of the Add calls is the order of the parameters in the
            // list.
            Parametros.Add(_opcoesMostrarProdutos);

            //Dados do Grupo
            _grupo = new SelecaoViewModel<GrupoDto>(new SelecaoDto { Titulo = "Grupo" }, "GrupoListaView", true);
            // Registered between the two combo boxes, so it is the second entry of Parametros.
            Parametros.Add(_grupo);

            // Only two codes exist; any selection other than code 1 sorts by description.
            var ordenacoes = new List<CodigoDescricaoDto>
            {
                new CodigoDescricaoDto { Codigo = 1, Descricao = "Código interno" },
                new CodigoDescricaoDto { Codigo = 2, Descricao = "Descrição" }
            };

            _ordenacoesComboBox = new ComboBoxViewModel(new ComboBoxDto
            {
                Titulo = "Ordenação",
                Opcoes = ordenacoes
            }, "");
            // Nothing in the constructor positions this combo box, unlike the stock filter.
            Parametros.Add(_ordenacoesComboBox);
        }

        #endregion

        #region Propriedades

        /// <summary>
        /// Título do relatório
        /// </summary>
        public string TituloRelatorio => "Lista de produtos por grupo";

        /// <summary>
        /// SubTitulo do relatório
        /// </summary>
        public string SubTituloRelatorio => string.Empty;

        /// <summary>
        /// Se retrato
        /// </summary>
        public bool Retrato => false;

        #endregion

        #region Métodos

        /// <summary>
        /// Obtém o relatório
        /// </summary>
        public async Task<XtraReport> ObterRelatorio()
        {
            //Obtém os dados do serviço
            var dados = await DadosSistema.GetService().Canal<IProdutoServicoRelatorioModuleService, Task<IEnumerable<ProdutoGrupoDto>>>(x => x.ObterListaProdutosGrupos(_grupo.Referencia));

            // A new tree is built instead of returning the service data, and every group and
            // subgroup is kept even when the filter leaves it with no products.
            var lista = new List<ProdutoGrupoDto>();
            //Filtros
            foreach (var grupo in dados)
            {
                //Gera a entidade
                var produtoGrupo = new ProdutoGrupoDto
                {
                    Grupo = grupo.Grupo,
                    SubGrupos = new List<ProdutoSubgrupoDto>()
                };

                // Each subgroup gets its own filtered and sorted product list.
                foreach (var produtoSubgrupo in grupo.SubGrupos)
                {
                    var subgrupo = new ProdutoSubgrupoDto
                    {
                        Subgrupo = produtoSubgrupo.Subgrupo
                    };

                    //Filtra de acordo com o parâmetro
                    List<ProdutoListaDto> produtosSubGrupo;

                    // The selection is read again for every subgroup, so all subgroups are
                    // filtered by the same code.
                    switch (_opcoesMostrarProdutos.ComboBox.ItemSelecionado.Codigo)
                    {
                        case 1://Quantidade negativa
                            produtosSubGrupo = produtoSubgrupo.Produtos.Where(produto => produto.Quantidade < 0).ToList();
                            break;
                        // Products whose minimum is zero or less never match; with
                        // QuantidadeMinima 5 and Quantidade 5 the product matches here but not in
                        // case 3.
                        case 2://Quantidade minima atingida ou ultrapassada
                            produtosSubGrupo = produtoSubgrupo.Produtos.Where(a => a.QuantidadeMinima > 0
                                                                                   && a.QuantidadeMinima >= a.Quantidade).ToList();
                            break;
                        case 3://quantidade minima ultrapassada
                            produtosSubGrupo = produtoSubgrupo.Produtos.Where(a => a.QuantidadeMinima > 0
                                                                                   && a.QuantidadeMinima > a.Quantidade).ToList();
                            break;
                        // Products whose maximum is zero or less never match; with
                        // QuantidadeMaxima 10 and Quantidade 10 the product matches here but not
                        // in case 5.
                        case 4://Quantidade maxima atingida
                            produtosSubGrupo = produtoSubgrupo.Produtos.Where(a => a.QuantidadeMaxima > 0
                                                                                   && a.Quantidade >= a.QuantidadeMaxima).ToList();
                            break;
                        case 5://Quantidade maxima ultrapassada
                            produtosSubGrupo = produtoSubgrupo.Produtos.Where(a => a.QuantidadeMaxima > 0
                                                                                   && a.Quantidade > a.QuantidadeMaxima).ToList();
                            break;
                        case 6://Zerados
                            produtosSubGrupo = produtoSubgrupo.Produtos.Where(a => a.Quantidade == 0).ToList();
                            break;
                        case 7://Maior que zero
                            produtosSubGrupo = produtoSubgrupo.Produtos.Where(a => a.Quantidade > 0).ToList();
                            break;
                        // Code 8 and any unlisted code land here and keep all products.
                        default:
                            produtosSubGrupo = produtoSubgrupo.Produtos.ToList();
                            break;
                    }

                    // With code 1, CodigoInterno values "10" and "9" sort as 9 then 10, not as
                    // text. The report binds to subgrupo.Produtos, so it shows this sorted
                    // sequence.
                    subgrupo.Produtos = _ordenacoesComboBox.ComboBox.ItemSelecionado.Codigo == 1 ? produtosSubGrupo.OrderBy(p => p.CodigoInterno.ToInt()) :
                        produtosSubGrupo.OrderBy(p => p.Descricao);

                    // The service's subgroup receives the filtered list without the sorting.
                    produtoSubgrupo.Produtos = produtosSubGrupo;

                    //Inclui o subgrupo na relação
                    produtoGrupo.SubGrupos.Add(subgrupo);
                }

                //Inclui o grupo na lista
                lista.Add(produtoGrupo);
            }

            // Replaces the bindingSource1 assigned in InitializeComponent with the rebuilt tree;
            // the band data members SubGrupos and SubGrupos.Produtos resolve against
            // ProdutoGrupoDto items.
            DataSource = lista;
            return this;
        }

        #endregion

        #region Implementação Interface

        /// <summary>
        /// Descrição detalhada do relatório
        /// </summary>
        public string DescricaoDetalhada => "Relação dos produtos cadastrados com informações de preço e estoque agrupados por grupo.";

        /// <summary>
        /// Backing field for Favorito; it starts false.
        /// </summary>
        private bool _favorito;

        /// <summary>
        /// Se o relatório é favorito
        /// </summary>
        public bool Favorito
        {
            get { return _favorito; }
            set
            {
                _favorito = value;
                // Publishes on every assignment, even when the value does not change, passing the
                // report and the new value.
                DadosSistema.GetEventPublisher().Publish(new FavoritouRelatorioEvent(this, value));
            }
        }

        #endregion

        #region IRelatorioParametros

        /// <summary>
        /// Lista de parâmetros
        /// </summary>
        public IList<TipoViewModelBase> Parametros { get; protected set; } = new List<TipoViewModelBase>();

        #endregion

        #region Designer

        /// <summary>
        /// Owns bindingSource1 and is released in Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private DetailBand Detail;
        private TopMarginBand TopMargin;
        private BottomMarginBand BottomMargin;
        private System.Windows.Forms.BindingSource bindingSource1;
        private GroupFooterBand GroupFooter2;
        private XRLine xrLine3;
        private XRLabel xrLabel20;
        private XRLabel xrLabel19;
        private XRLabel xrLabel22;
        private XRLabel xrLabel23;
        private FormattingRule formattingRule1;
        private XRLabel xrLabel21;
        private DetailReportBand DetailReport2;
        private DetailBand Detail3;
        private XRLabel lblTituloQuantidade;
        private XRLabel xrLabel14;
        private XRLabel xrLabel1;
        private XRLabel lblTituloUnidade;
        private XRLabel lblTituloVenda;
        private XRLabel lblTituloTotalVenda;
        private XRLabel xrLabel10;
        private XRLabel lblTituloQuantidadeMaxima;
        private XRLabel lblTituloCusto;
        private XRLabel lblTituloDescricao;
        private XRLabel lblTituloQuantidadeMinima;
        private XRLabel lblTituloTotalCusto;
        private DetailReportBand DetailReport3;
        private DetailBand Detail4;
        private XRLabel xrLabel13;
        private XRLabel xrLabel12;
        private XRLabel xrLabel11;
        private XRLabel xrLabel9;
        private XRLabel xrLabel8;
        private XRLabel xrLabel7;
        private XRLabel xrLabel6;
        private XRLabel xrLabel5;
        private XRLabel xrLabel4;
        private XRLabel xrLabel3;
        private XRLabel xrLabel2;
        private GroupFooterBand GroupFooter3;
        private XRLabel xrLabel17;
        private XRLabel xrLabel18;
        private XRLabel xrLabel15;
        private XRLabel xrLabel24;

        /// <summary>
        /// Libera os recursos utilizados
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // components is null only if InitializeComponent never ran; it is released only when
            // disposing is true.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Units are tenths of a millimetre at 254 dpi on A4 landscape (2970 by 2100) with zero
        /// margins. Detail prints the group name. DetailReport2, bound to SubGrupos, prints the
        /// subgroup name and the column titles. The nested DetailReport3, bound to
        /// SubGrupos.Produtos, prints one row per product. GroupFooter3 prints per-subgroup
        /// summaries of CustoTotal and VendaTotal, and GroupFooter2 prints the same summaries per
        /// group, all formatted to two decimals.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            XRSummary xrSummary1 = new XRSummary();
            XRSummary xrSummary2 = new XRSummary();
            XRSummary xrSummary3 = new XRSummary();
            XRSummary xrSummary4 = new XRSummary();
            this.Detail = new DetailBand();
            this.xrLabel21 = new XRLabel();
            this.TopMargin = new TopMarginBand();
            this.BottomMargin = new BottomMarginBand();
            this.formattingRule1 = new FormattingRule();
            this.bindingSource1 = new System.Windows.Forms.BindingSource(this.components);
            this.GroupFooter2 = new GroupFooterBand();
            this.xrLabel22 = new XRLabel();
            this.xrLabel23 = new XRLabel();
            this.xrLine3 = new XRLine();
            this.xrLabel20 = new XRLabel();
            this.xrLabel19 = new XRLabel();
            this.DetailReport2 = new DetailReportBand();
            this.Detail3 = new DetailBand();
            this.xrLabel15 = new XRLabel();
            this.lblTituloQuantidade = new XRLabel();
            this.xrLabel14 = new XRLabel();
            this.xrLabel1 = new XRLabel();
            this.lblTituloUnidade = new XRLabel();
            this.lblTituloVenda = new XRLabel();
            this.lblTituloTotalVenda = new XRLabel();
            this.xrLabel10 = new XRLabel();
            this.lblTituloQuantidadeMaxima = new XRLabel();
            this.lblTituloCusto = new XRLabel();
            this.lblTituloDescricao = new XRLabel();
            this.lblTituloQuantidadeMinima = new XRLabel();
            this.lblTituloTotalCusto = new XRLabel();
            this.DetailReport3 = new DetailReportBand();
            this.Detail4 = new DetailBand();
            this.xrLabel24 = new XRLabel();
            this.xrLabel13 = new XRLabel();
            this.xrLabel12 = new XRLabel();
            this.xrLabel11 = new XRLabel();
            this.xrLabel9 = new XRLabel();
            this.xrLabel8 = new XRLabel();
            this.xrLabel7 = new XRLabel();
            this.xrLabel6 = new XRLabel();
            this.xrLabel5 = new XRLabel();
            this.xrLabel4 = new XRLabel();
            this.xrLabel3 = new XRLabel();
            this.xrLabel2 = new XRLabel();
            this.GroupFooter3 = new GroupFooterBand();
            this.xrLabel17 = new XRLabel();
            this.xrLabel18 = new XRLabel();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            // 
            // Detail
            // 
            this.Detail.Controls.AddRange(new XRControl[] {
            this.xrLabel21});
            this.Detail.Dpi = 254F;
            this.Detail.HeightF = 124.7708F;
            this.Detail.Name = "Detail";
            this.Detail.Padding = new PaddingInfo(0, 0, 0, 0, 254F);
            this.Detail.TextAlignment = TextAlignment.TopLeft;
            // 
            // xrLabel21
            // 
            this.xrLabel21.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "Grupo")});
            this.xrLabel21.Dpi = 254F;
            this.xrLabel21.Font = new System.Drawing.Font("Segoe UI Semibold", 16F);
            this.xrLabel21.LocationFloat = new DevExpress.Utils.PointFloat(0F, 11.04168F);
            this.xrLabel21.Name = "xrLabel21";
            this.xrLabel21.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel21.SizeF = new System.Drawing.SizeF(2227.792F, 103.3992F);
            this.xrLabel21.StylePriority.UseFont = false;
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
            this.BottomMargin.HeightF = 0F;
            this.BottomMargin.Name = "BottomMargin";
            this.BottomMargin.Padding = new PaddingInfo(0, 0, 0, 0, 254F);
            this.BottomMargin.TextAlignment = TextAlignment.TopLeft;
            // 
            // formattingRule1
            // 
            this.formattingRule1.Condition = "[CamposPersonalizados].Count()>0";
            this.formattingRule1.DataMember = "Produtos";
            this.formattingRule1.Formatting.Visible = DevExpress.Utils.DefaultBoolean.True;
            this.formattingRule1.Name = "formattingRule1";
            // 
            // bindingSource1
            // 
            this.bindingSource1.DataSource = typeof(ProdutoGrupoDto);
            // 
            // GroupFooter2
            // 
            this.GroupFooter2.Controls.AddRange(new XRControl[] {
            this.xrLabel22,
            this.xrLabel23,
            this.xrLine3,
            this.xrLabel20,
            this.xrLabel19});
            this.GroupFooter2.Dpi = 254F;
            this.GroupFooter2.HeightF = 150.8125F;
            this.GroupFooter2.Name = "GroupFooter2";
            // 
            // xrLabel22
            // 
            this.xrLabel22.Borders = BorderSide.None;
            this.xrLabel22.Dpi = 254F;
            this.xrLabel22.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.xrLabel22.LocationFloat = new DevExpress.Utils.PointFloat(2094.421F, 24.2708F);
            this.xrLabel22.Name = "xrLabel22";
            this.xrLabel22.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel22.SizeF = new System.Drawing.SizeF(436F, 56.75F);
            this.xrLabel22.StylePriority.UseBorders = false;
            this.xrLabel22.StylePriority.UseFont = false;
            this.xrLabel22.StylePriority.UseTextAlignment = false;
            this.xrLabel22.Text = "Total de Custos";
            this.xrLabel22.TextAlignment = TextAlignment.TopRight;
            // 
            // xrLabel23
            // 
            this.xrLabel23.Borders = BorderSide.None;
            this.xrLabel23.Dpi = 254F;
            this.xrLabel23.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.xrLabel23.LocationFloat = new DevExpress.Utils.PointFloat(2530.421F, 24.2708F);
            this.xrLabel23.Name = "xrLabel23";
            this.xrLabel23.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel23.SizeF = new System.Drawing.SizeF(436F, 56.75F);
            this.xrLabel23.StylePriority.UseBorders = false;
            this.xrLabel23.StylePriority.UseFont = false;
            this.xrLabel23.StylePriority.UseTextAlignment = false;
            this.xrLabel23.Text = "Total de Vendas";
            this.xrLabel23.TextAlignment = TextAlignment.TopRight;
            // 
            // xrLine3
            // 
            this.xrLine3.Dpi = 254F;
            this.xrLine3.LineWidth = 3;
            this.xrLine3.LocationFloat = new DevExpress.Utils.PointFloat(2094.421F, 81.02089F);
            this.xrLine3.Name = "xrLine3";
            this.xrLine3.SizeF = new System.Drawing.SizeF(872.5784F, 5.336128F);
            // 
            // xrLabel20
            // 
            this.xrLabel20.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "SubGrupos.Produtos.VendaTotal")});
            this.xrLabel20.Dpi = 254F;
            this.xrLabel20.Font = new System.Drawing.Font("Segoe UI Semibold", 12F);
            this.xrLabel20.LocationFloat = new DevExpress.Utils.PointFloat(2530.421F, 87.31252F);
            this.xrLabel20.Name = "xrLabel20";
            this.xrLabel20.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel20.SizeF = new System.Drawing.SizeF(436.5793F, 63.49998F);
            this.xrLabel20.StylePriority.UseFont = false;
            this.xrLabel20.StylePriority.UseTextAlignment = false;
            xrSummary1.FormatString = "{0:n2}";
            xrSummary1.Running = SummaryRunning.Group;
            this.xrLabel20.Summary = xrSummary1;
            this.xrLabel20.TextAlignment = TextAlignment.TopRight;
            // 
            // xrLabel19
            // 
            this.xrLabel19.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "SubGrupos.Produtos.CustoTotal")});
            this.xrLabel19.Dpi = 254F;
            this.xrLabel19.Font = new System.Drawing.Font("Segoe UI Semibold", 12F);
            this.xrLabel19.LocationFloat = new DevExpress.Utils.PointFloat(2094.421F, 87.31252F);
            this.xrLabel19.Name = "xrLabel19";
            this.xrLabel19.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel19.SizeF = new System.Drawing.SizeF(435.9998F, 63.49998F);
            this.xrLabel19.StylePriority.UseFont = false;
            this.xrLabel19.StylePriority.UseTextAlignment = false;
            xrSummary2.FormatString = "{0:n2}";
            xrSummary2.Running = SummaryRunning.Group;
            this.xrLabel19.Summary = xrSummary2;
            this.xrLabel19.TextAlignment = TextAlignment.TopRight;
            // 
            // DetailReport2
            // 
            this.DetailReport2.Bands.AddRange(new Band[] {
            this.Detail3,
            this.DetailReport3});
            this.DetailReport2.DataMember = "SubGrupos";
            this.DetailReport2.DataSource = this.bindingSource1;
            this.DetailReport2.Dpi = 254F;
            this.DetailReport2.Level = 0;
            this.DetailReport2.Name = "DetailReport2";
            // 
            // Detail3
            // 
            this.Detail3.Controls.AddRange(new XRControl[] {
            this.xrLabel15,
            this.lblTituloQuantidade,
            this.xrLabel14,
            this.xrLabel1,
            this.lblTituloUnidade,
            this.lblTituloVenda,
            this.lblTituloTotalVenda,
            this.xrLabel10,
            this.lblTituloQuantidadeMaxima,
            this.lblTituloCusto,
            this.lblTituloDescricao,
            this.lblTituloQuantidadeMinima,
            this.lblTituloTotalCusto});
            this.Detail3.Dpi = 254F;
            this.Detail3.HeightF = 115.3958F;
            this.Detail3.Name = "Detail3";
            // 
            // xrLabel15
            // 
            this.xrLabel15.Borders = BorderSide.Bottom;
            this.xrLabel15.Dpi = 254F;
            this.xrLabel15.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.xrLabel15.LocationFloat = new DevExpress.Utils.PointFloat(1638.521F, 58.64581F);
            this.xrLabel15.Multiline = true;
            this.xrLabel15.Name = "xrLabel15";
            this.xrLabel15.Padding = new PaddingInfo(0, 0, 0, 0, 254F);
            this.xrLabel15.SizeF = new System.Drawing.SizeF(188.7494F, 56.75001F);
            this.xrLabel15.StylePriority.UseBorders = false;
            this.xrLabel15.StylePriority.UseFont = false;
            this.xrLabel15.StylePriority.UsePadding = false;
            this.xrLabel15.StylePriority.UseTextAlignment = false;
            this.xrLabel15.Text = "Margem";
            this.xrLabel15.TextAlignment = TextAlignment.TopCenter;
            // 
            // lblTituloQuantidade
            // 
            this.lblTituloQuantidade.Borders = BorderSide.Bottom;
            this.lblTituloQuantidade.Dpi = 254F;
            this.lblTituloQuantidade.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.lblTituloQuantidade.LocationFloat = new DevExpress.Utils.PointFloat(1827.27F, 58.64581F);
            this.lblTituloQuantidade.Name = "lblTituloQuantidade";
            this.lblTituloQuantidade.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.lblTituloQuantidade.SizeF = new System.Drawing.SizeF(227.0417F, 56.75001F);
            this.lblTituloQuantidade.StylePriority.UseBorders = false;
            this.lblTituloQuantidade.StylePriority.UseFont = false;
            this.lblTituloQuantidade.StylePriority.UseTextAlignment = false;
            this.lblTituloQuantidade.Text = "Qtde";
            this.lblTituloQuantidade.TextAlignment = TextAlignment.TopCenter;
            // 
            // xrLabel14
            // 
            this.xrLabel14.Borders = BorderSide.Bottom;
            this.xrLabel14.Dpi = 254F;
            this.xrLabel14.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.xrLabel14.LocationFloat = new DevExpress.Utils.PointFloat(221.3954F, 58.64581F);
            this.xrLabel14.Name = "xrLabel14";
            this.xrLabel14.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel14.SizeF = new System.Drawing.SizeF(304.2709F, 56.75001F);
            this.xrLabel14.StylePriority.UseBorders = false;
            this.xrLabel14.StylePriority.UseFont = false;
            this.xrLabel14.Text = "Barras";
            // 
            // xrLabel1
            // 
            this.xrLabel1.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "SubGrupos.Subgrupo")});
            this.xrLabel1.Dpi = 254F;
            this.xrLabel1.Font = new System.Drawing.Font("Segoe UI Semibold", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.xrLabel1.LocationFloat = new DevExpress.Utils.PointFloat(1.499634F, 0F);
            this.xrLabel1.Name = "xrLabel1";
            this.xrLabel1.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel1.SizeF = new System.Drawing.SizeF(2227.792F, 58.42F);
            this.xrLabel1.StylePriority.UseFont = false;
            // 
            // lblTituloUnidade
            // 
            this.lblTituloUnidade.Borders = BorderSide.Bottom;
            this.lblTituloUnidade.Dpi = 254F;
            this.lblTituloUnidade.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.lblTituloUnidade.LocationFloat = new DevExpress.Utils.PointFloat(1114.541F, 58.64581F);
            this.lblTituloUnidade.Name = "lblTituloUnidade";
            this.lblTituloUnidade.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.lblTituloUnidade.SizeF = new System.Drawing.SizeF(101.229F, 56.75001F);
            this.lblTituloUnidade.StylePriority.UseBorders = false;
            this.lblTituloUnidade.StylePriority.UseFont = false;
            this.lblTituloUnidade.StylePriority.UseTextAlignment = false;
            this.lblTituloUnidade.Text = "Un";
            this.lblTituloUnidade.TextAlignment = TextAlignment.TopCenter;
            // 
            // lblTituloVenda
            // 
            this.lblTituloVenda.Borders = BorderSide.Bottom;
            this.lblTituloVenda.Dpi = 254F;
            this.lblTituloVenda.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.lblTituloVenda.LocationFloat = new DevExpress.Utils.PointFloat(1438.521F, 58.64581F);
            this.lblTituloVenda.Name = "lblTituloVenda";
            this.lblTituloVenda.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.lblTituloVenda.SizeF = new System.Drawing.SizeF(200F, 56.75001F);
            this.lblTituloVenda.StylePriority.UseBorders = false;
            this.lblTituloVenda.StylePriority.UseFont = false;
            this.lblTituloVenda.StylePriority.UseTextAlignment = false;
            this.lblTituloVenda.Text = " Venda";
            this.lblTituloVenda.TextAlignment = TextAlignment.TopRight;
            // 
            // lblTituloTotalVenda
            // 
            this.lblTituloTotalVenda.Borders = BorderSide.Bottom;
            this.lblTituloTotalVenda.Dpi = 254F;
            this.lblTituloTotalVenda.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.lblTituloTotalVenda.LocationFloat = new DevExpress.Utils.PointFloat(2691.792F, 58.64581F);
            this.lblTituloTotalVenda.Name = "lblTituloTotalVenda";
            this.lblTituloTotalVenda.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.lblTituloTotalVenda.SizeF = new System.Drawing.SizeF(276.7087F, 56.75001F);
            this.lblTituloTotalVenda.StylePriority.UseBorders = false;
            this.lblTituloTotalVenda.StylePriority.UseFont = false;
            this.lblTituloTotalVenda.StylePriority.UseTextAlignment = false;
            this.lblTituloTotalVenda.Text = "Total Venda";
            this.lblTituloTotalVenda.TextAlignment = TextAlignment.TopRight;
            // 
            // xrLabel10
            // 
            this.xrLabel10.Borders = BorderSide.Bottom;
            this.xrLabel10.Dpi = 254F;
            this.xrLabel10.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.xrLabel10.LocationFloat = new DevExpress.Utils.PointFloat(1.499634F, 58.64581F);
            this.xrLabel10.Name = "xrLabel10";
            this.xrLabel10.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel10.SizeF = new System.Drawing.SizeF(219.8958F, 56.75F);
            this.xrLabel10.StylePriority.UseBorders = false;
            this.xrLabel10.StylePriority.UseFont = false;
            this.xrLabel10.StylePriority.UseTextAlignment = false;
            this.xrLabel10.Text = "Código";
            this.xrLabel10.TextAlignment = TextAlignment.TopLeft;
            // 
            // lblTituloQuantidadeMaxima
            // 
            this.lblTituloQuantidadeMaxima.Borders = BorderSide.Bottom;
            this.lblTituloQuantidadeMaxima.Dpi = 254F;
            this.lblTituloQuantidadeMaxima.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.lblTituloQuantidadeMaxima.LocationFloat = new DevExpress.Utils.PointFloat(2229.083F, 58.64581F);
            this.lblTituloQuantidadeMaxima.Name = "lblTituloQuantidadeMaxima";
            this.lblTituloQuantidadeMaxima.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.lblTituloQuantidadeMaxima.SizeF = new System.Drawing.SizeF(174.7708F, 56.75F);
            this.lblTituloQuantidadeMaxima.StylePriority.UseBorders = false;
            this.lblTituloQuantidadeMaxima.StylePriority.UseFont = false;
            this.lblTituloQuantidadeMaxima.StylePriority.UseTextAlignment = false;
            this.lblTituloQuantidadeMaxima.Text = "Máxima";
            this.lblTituloQuantidadeMaxima.TextAlignment = TextAlignment.TopCenter;
            // 
            // lblTituloCusto
            // 
            this.lblTituloCusto.Borders = BorderSide.Bottom;
            this.lblTituloCusto.Dpi = 254F;
            this.lblTituloCusto.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.lblTituloCusto.LocationFloat = new DevExpress.Utils.PointFloat(1215.77F, 58.64581F);
            this.lblTituloCusto.Multiline = true;
            this.lblTituloCusto.Name = "lblTituloCusto";
            this.lblTituloCusto.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.lblTituloCusto.SizeF = new System.Drawing.SizeF(222.7506F, 56.75001F);
            this.lblTituloCusto.StylePriority.UseBorders = false;
            this.lblTituloCusto.StylePriority.UseFont = false;
            this.lblTituloCusto.StylePriority.UseTextAlignment = false;
            this.lblTituloCusto.Text = "Custo";
            this.lblTituloCusto.TextAlignment = TextAlignment.TopRight;
            // 
            // lblTituloDescricao
            // 
            this.lblTituloDescricao.Borders = BorderSide.Bottom;
            this.lblTituloDescricao.Dpi = 254F;
            this.lblTituloDescricao.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.lblTituloDescricao.LocationFloat = new DevExpress.Utils.PointFloat(525.6663F, 58.64581F);
            this.lblTituloDescricao.Name = "lblTituloDescricao";
            this.lblTituloDescricao.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.lblTituloDescricao.SizeF = new System.Drawing.SizeF(588.8748F, 56.75001F);
            this.lblTituloDescricao.StylePriority.UseBorders = false;
            this.lblTituloDescricao.StylePriority.UseFont = false;
            this.lblTituloDescricao.StylePriority.UseTextAlignment = false;
            this.lblTituloDescricao.Text = "Descrição";
            this.lblTituloDescricao.TextAlignment = TextAlignment.TopLeft;
            // 
            // lblTituloQuantidadeMinima
            // 
            this.lblTituloQuantidadeMinima.Borders = BorderSide.Bottom;
            this.lblTituloQuantidadeMinima.Dpi = 254F;
            this.lblTituloQuantidadeMinima.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.lblTituloQuantidadeMinima.LocationFloat = new DevExpress.Utils.PointFloat(2054.312F, 58.64581F);
            this.lblTituloQuantidadeMinima.Name = "lblTituloQuantidadeMinima";
            this.lblTituloQuantidadeMinima.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.lblTituloQuantidadeMinima.SizeF = new System.Drawing.SizeF(174.7708F, 56.75001F);
            this.lblTituloQuantidadeMinima.StylePriority.UseBorders = false;
            this.lblTituloQuantidadeMinima.StylePriority.UseFont = false;
            this.lblTituloQuantidadeMinima.StylePriority.UseTextAlignment = false;
            this.lblTituloQuantidadeMinima.Text = "Mínima";
            this.lblTituloQuantidadeMinima.TextAlignment = TextAlignment.TopCenter;
            // 
            // lblTituloTotalCusto
            // 
            this.lblTituloTotalCusto.Borders = BorderSide.Bottom;
            this.lblTituloTotalCusto.Dpi = 254F;
            this.lblTituloTotalCusto.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.lblTituloTotalCusto.LocationFloat = new DevExpress.Utils.PointFloat(2403.854F, 58.64581F);
            this.lblTituloTotalCusto.Name = "lblTituloTotalCusto";
            this.lblTituloTotalCusto.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.lblTituloTotalCusto.SizeF = new System.Drawing.SizeF(287.9375F, 56.75F);
            this.lblTituloTotalCusto.StylePriority.UseBorders = false;
            this.lblTituloTotalCusto.StylePriority.UseFont = false;
            this.lblTituloTotalCusto.StylePriority.UseTextAlignment = false;
            this.lblTituloTotalCusto.Text = "Total Custo";
            this.lblTituloTotalCusto.TextAlignment = TextAlignment.TopRight;
            // 
            // DetailReport3
            // 
            this.DetailReport3.Bands.AddRange(new Band[] {
            this.Detail4,
            this.GroupFooter3});
            this.DetailReport3.DataMember = "SubGrupos.Produtos";
            this.DetailReport3.DataSource = this.bindingSource1;
            this.DetailReport3.Dpi = 254F;
            this.DetailReport3.Level = 0;
            this.DetailReport3.Name = "DetailReport3";
            // 
            // Detail4
            // 
            this.Detail4.Controls.AddRange(new XRControl[] {
            this.xrLabel24,
            this.xrLabel13,
            this.xrLabel12,
            this.xrLabel11,
            this.xrLabel9,
            this.xrLabel8,
            this.xrLabel7,
            this.xrLabel6,
            this.xrLabel5,
            this.xrLabel4,
            this.xrLabel3,
            this.xrLabel2});
            this.Detail4.Dpi = 254F;
            this.Detail4.HeightF = 58.42F;
            this.Detail4.Name = "Detail4";
            // 
            // xrLabel24
            // 
            this.xrLabel24.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "SubGrupos.Produtos.PercentualLucro", "{0:n2}%")});
            this.xrLabel24.Dpi = 254F;
            this.xrLabel24.LocationFloat = new DevExpress.Utils.PointFloat(1638.521F, 0F);
            this.xrLabel24.Name = "xrLabel24";
            this.xrLabel24.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel24.SizeF = new System.Drawing.SizeF(188.7495F, 58.42F);
            this.xrLabel24.StylePriority.UseTextAlignment = false;
            this.xrLabel24.TextAlignment = TextAlignment.TopCenter;
            // 
            // xrLabel13
            // 
            this.xrLabel13.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "SubGrupos.Produtos.VendaTotal", "{0:n2}")});
            this.xrLabel13.Dpi = 254F;
            this.xrLabel13.LocationFloat = new DevExpress.Utils.PointFloat(2691.792F, 0F);
            this.xrLabel13.Name = "xrLabel13";
            this.xrLabel13.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel13.SizeF = new System.Drawing.SizeF(276.7085F, 58.42F);
            this.xrLabel13.StylePriority.UseTextAlignment = false;
            this.xrLabel13.TextAlignment = TextAlignment.TopRight;
            // 
            // xrLabel12
            // 
            this.xrLabel12.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "SubGrupos.Produtos.CustoTotal")});
            this.xrLabel12.Dpi = 254F;
            this.xrLabel12.LocationFloat = new DevExpress.Utils.PointFloat(2403.854F, 0F);
            this.xrLabel12.Name = "xrLabel12";
            this.xrLabel12.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel12.SizeF = new System.Drawing.SizeF(287.9375F, 58.42F);
            this.xrLabel12.StylePriority.UseTextAlignment = false;
            this.xrLabel12.TextAlignment = TextAlignment.TopRight;
            // 
            // xrLabel11
            // 
            this.xrLabel11.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "SubGrupos.Produtos.QuantidadeMaxima", "{0:n3}")});
            this.xrLabel11.Dpi = 254F;
            this.xrLabel11.LocationFloat = new DevExpress.Utils.PointFloat(2229.083F, 0F);
            this.xrLabel11.Name = "xrLabel11";
            this.xrLabel11.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel11.SizeF = new System.Drawing.SizeF(174.7708F, 58.42F);
            this.xrLabel11.StylePriority.UseTextAlignment = false;
            this.xrLabel11.TextAlignment = TextAlignment.TopCenter;
            // 
            // xrLabel9
            // 
            this.xrLabel9.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "SubGrupos.Produtos.QuantidadeMinima", "{0:n3}")});
            this.xrLabel9.Dpi = 254F;
            this.xrLabel9.LocationFloat = new DevExpress.Utils.PointFloat(2054.312F, 0F);
            this.xrLabel9.Name = "xrLabel9";
            this.xrLabel9.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel9.SizeF = new System.Drawing.SizeF(174.7705F, 58.42F);
            this.xrLabel9.StylePriority.UseTextAlignment = false;
            this.xrLabel9.TextAlignment = TextAlignment.TopCenter;
            // 
            // xrLabel8
            // 
            this.xrLabel8.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "SubGrupos.Produtos.Quantidade", "{0:n3}")});
            this.xrLabel8.Dpi = 254F;
            this.xrLabel8.LocationFloat = new DevExpress.Utils.PointFloat(1827.27F, 0F);
            this.xrLabel8.Name = "xrLabel8";
            this.xrLabel8.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel8.SizeF = new System.Drawing.SizeF(227.0417F, 58.42F);
            this.xrLabel8.StylePriority.UseTextAlignment = false;
            this.xrLabel8.TextAlignment = TextAlignment.TopCenter;
            // 
            // xrLabel7
            // 
            this.xrLabel7.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "SubGrupos.Produtos.PrecoVenda", "{0:n2}")});
            this.xrLabel7.Dpi = 254F;
            this.xrLabel7.LocationFloat = new DevExpress.Utils.PointFloat(1438.521F, 0F);
            this.xrLabel7.Name = "xrLabel7";
            this.xrLabel7.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel7.SizeF = new System.Drawing.SizeF(200.0001F, 58.42F);
            this.xrLabel7.StylePriority.UseTextAlignment = false;
            this.xrLabel7.TextAlignment = TextAlignment.TopRight;
            // 
            // xrLabel6
            // 
            this.xrLabel6.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "SubGrupos.Produtos.PrecoCusto", "{0:n2}")});
            this.xrLabel6.Dpi = 254F;
            this.xrLabel6.LocationFloat = new DevExpress.Utils.PointFloat(1215.77F, 0F);
            this.xrLabel6.Name = "xrLabel6";
            this.xrLabel6.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel6.SizeF = new System.Drawing.SizeF(222.7504F, 58.42F);
            this.xrLabel6.StylePriority.UseTextAlignment = false;
            this.xrLabel6.TextAlignment = TextAlignment.TopRight;
            // 
            // xrLabel5
            // 
            this.xrLabel5.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "SubGrupos.Produtos.UnidadeMedida")});
            this.xrLabel5.Dpi = 254F;
            this.xrLabel5.LocationFloat = new DevExpress.Utils.PointFloat(1114.541F, 0F);
            this.xrLabel5.Name = "xrLabel5";
            this.xrLabel5.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel5.SizeF = new System.Drawing.SizeF(101.229F, 58.42F);
            this.xrLabel5.StylePriority.UseTextAlignment = false;
            this.xrLabel5.TextAlignment = TextAlignment.TopCenter;
            // 
            // xrLabel4
            // 
            this.xrLabel4.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "SubGrupos.Produtos.Descricao")});
            this.xrLabel4.Dpi = 254F;
            this.xrLabel4.LocationFloat = new DevExpress.Utils.PointFloat(525.6663F, 0F);
            this.xrLabel4.Name = "xrLabel4";
            this.xrLabel4.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel4.SizeF = new System.Drawing.SizeF(588.8747F, 58.42F);
            // 
            // xrLabel3
            // 
            this.xrLabel3.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "SubGrupos.Produtos.CodigoBarras")});
            this.xrLabel3.Dpi = 254F;
            this.xrLabel3.LocationFloat = new DevExpress.Utils.PointFloat(221.3955F, 0F);
            this.xrLabel3.Name = "xrLabel3";
            this.xrLabel3.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel3.SizeF = new System.Drawing.SizeF(304.2708F, 58.42F);
            // 
            // xrLabel2
            // 
            this.xrLabel2.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "SubGrupos.Produtos.CodigoInterno")});
            this.xrLabel2.Dpi = 254F;
            this.xrLabel2.LocationFloat = new DevExpress.Utils.PointFloat(1.499756F, 0F);
            this.xrLabel2.Name = "xrLabel2";
            this.xrLabel2.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel2.SizeF = new System.Drawing.SizeF(219.8957F, 58.42F);
            // 
            // GroupFooter3
            // 
            this.GroupFooter3.Controls.AddRange(new XRControl[] {
            this.xrLabel17,
            this.xrLabel18});
            this.GroupFooter3.Dpi = 254F;
            this.GroupFooter3.HeightF = 58.42F;
            this.GroupFooter3.Name = "GroupFooter3";
            // 
            // xrLabel17
            // 
            this.xrLabel17.Borders = BorderSide.Top;
            this.xrLabel17.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "SubGrupos.Produtos.CustoTotal")});
            this.xrLabel17.Dpi = 254F;
            this.xrLabel17.Font = new System.Drawing.Font("Segoe UI Semibold", 10F);
            this.xrLabel17.LocationFloat = new DevExpress.Utils.PointFloat(2403.854F, 0F);
            this.xrLabel17.Name = "xrLabel17";
            this.xrLabel17.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel17.SizeF = new System.Drawing.SizeF(287.9375F, 58.42F);
            this.xrLabel17.StylePriority.UseBorders = false;
            this.xrLabel17.StylePriority.UseFont = false;
            this.xrLabel17.StylePriority.UseTextAlignment = false;
            xrSummary3.FormatString = "{0:n2}";
            xrSummary3.Running = SummaryRunning.Group;
            this.xrLabel17.Summary = xrSummary3;
            this.xrLabel17.TextAlignment = TextAlignment.TopRight;
            // 
            // xrLabel18
            // 
            this.xrLabel18.Borders = BorderSide.Top;
            this.xrLabel18.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "SubGrupos.Produtos.VendaTotal")});
            this.xrLabel18.Dpi = 254F;
            this.xrLabel18.Font = new System.Drawing.Font("Segoe UI Semibold", 10F);
            this.xrLabel18.LocationFloat = new DevExpress.Utils.PointFloat(2691.792F, 0F);
            this.xrLabel18.Name = "xrLabel18";
            this.xrLabel18.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
            this.xrLabel18.SizeF = new System.Drawing.SizeF(276.7085F, 58.42F);
            this.xrLabel18.StylePriority.UseBorders = false;
            this.xrLabel18.StylePriority.UseFont = false;
            this.xrLabel18.StylePriority.UseTextAlignment = false;
            xrSummary4.FormatString = "{0:n2}";
            xrSummary4.Running = SummaryRunning.Group;
            this.xrLabel18.Summary = xrSummary4;
            this.xrLabel18.TextAlignment = TextAlignment.TopRight;
            // 
            // ListaProdutosGrupos
            // 
            this.Bands.AddRange(new Band[] {
            this.Detail,
            this.TopMargin,
            this.BottomMargin,
            this.GroupFooter2,
            this.DetailReport2});
            this.DataSource = this.bindingSource1;
            this.Dpi = 254F;
            this.Font = new System.Drawing.Font("Segoe UI", 10F);
            this.FormattingRuleSheet.AddRange(new FormattingRule[] {
            this.formattingRule1});
            this.Landscape = true;
            this.Margins = new System.Drawing.Printing.Margins(0, 0, 0, 0);
            this.PageHeight = 2100;
            this.PageWidth = 2970;
            this.PaperKind = System.Drawing.Printing.PaperKind.A4;
            this.ReportUnit = ReportUnit.TenthsOfAMillimeter;
            this.Version = "15.2";
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
        }

        #endregion
    }
}
