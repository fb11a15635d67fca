/*
 * Builds a DevExpress report that compares future-delivery sales with their deliveries and with
 * the available stock. The constructor creates one view model per filter and adds each to
 * Parametros. ObterRelatorio then reads those same objects, calls the remote report service and
 * sorts the rows it returns. It also rebuilds the grouping and hides or shows bands for either a
 * per-product summary or a client-grouped document listing, and returns this same instance.
 * SubTituloRelatorio reads the same filters to describe the current selection.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;
using MelriRa.Application.Main.Dto.Auxiliares.Configuracoes;
using MelriRa.Application.Main.Dto.Cadastros.Grupos;
using MelriRa.Application.Main.Dto.Cadastros.NaturezasOperacao;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Application.Main.Dto.Cadastros.TributacoesEstadual;
using MelriRa.Application.Main.Dto.Movimentacoes.Relatorios;
using MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Report.Events;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.ViewModels.Tipos;

namespace Otus.Modulo.Relatorios.Reports.Movimentacao.Saida
{
   public class SaldoEstoqueEntregasFuturas : XtraReport, IRelatorioParametros
   {
      /// <summary>
      /// The constructor fills this list with the same instances held in the private fields below,
      /// so values edited through the list are the ones ObterRelatorio and SubTituloRelatorio read.
      /// </summary>
      public IList<TipoViewModelBase> Parametros { get; protected set; } = new List<TipoViewModelBase>();

      private readonly SelecaoListViewModel<OperacaoFiscalDto> _operacoesFiscais;
      private readonly ComboBoxViewModel _naturezaOperacao;
      private readonly BoleanoViewModel _filtrarDataEmissao;
      private readonly DataViewModel _dataEmissaoInicial;
      private readonly DataViewModel _dataEmissaoFinal;
      private readonly SelecaoProdutoServicoEmpresaViewModel _produto;
      private readonly SelecaoViewModel<GrupoDto> _grupo;
      private readonly ComboBoxViewModel _situacaoCobertura;
      private readonly BoleanoViewModel _exibirDocumentosPorCliente;
      /// <summary>
      /// Backing field for Favorito.
      /// </summary>
      private bool _favorito;

      private IContainer components;
      private DetailBand Detail;
      private TopMarginBand TopMargin;
      private BottomMarginBand BottomMargin;
      private PageHeaderBand PageHeader;
      private GroupHeaderBand GroupHeaderCliente;
      private GroupHeaderBand GroupHeaderProduto;
      private GroupFooterBand GroupFooterCliente;
      private ReportFooterBand ReportFooter;
      private BindingSource bindingSource1;
      private XRLabel lblTituloCodigo;
      private XRLabel lblTituloDescricao;
      private XRLabel lblTituloUnidade;
      private XRLabel lblTituloVendido;
      private XRLabel lblTituloEntregue;
      private XRLabel lblTituloSaldoEntregar;
      private XRLabel lblTituloEstoque;
      private XRLabel lblTituloSaldoCobertura;
      private XRLabel lblClienteTitulo;
      private XRLabel lblClienteTexto;
      private XRLabel lblProdutoCodigo;
      private XRLabel lblProdutoDescricao;
      private XRLabel lblProdutoUnidade;
      private XRLabel lblProdutoVendido;
      private XRLabel lblProdutoEntregue;
      private XRLabel lblProdutoSaldo;
      private XRLabel lblProdutoEstoque;
      private XRLabel lblProdutoCobertura;
      private XRLabel lblTituloMovEmissao;
      private XRLabel lblTituloMovDocumento;
      private XRLabel lblTituloMovTipo;
      private XRLabel lblTituloMovCfop;
      private XRLabel lblTituloMovQuantidade;
      private XRLabel lblTituloMovSaldo;
      private XRLabel lblMovEmissao;
      private XRLabel lblMovDocumento;
      private XRLabel lblMovTipo;
      private XRLabel lblMovCfop;
      private XRLabel lblMovQuantidade;
      private XRLabel lblMovSaldoCorrente;
      private XRLabel lblTotalClienteTitulo;
      private XRLabel lblTotalClienteVendido;
      private XRLabel lblTotalClienteEntregue;
      private XRLabel lblTotalClienteSaldo;
      private XRLabel lblTotalGeralTitulo;
      private XRLabel lblTotalGeralVendido;
      private XRLabel lblTotalGeralEntregue;
      private XRLabel lblTotalGeralSaldo;

      public SaldoEstoqueEntregasFuturas()
      {
         InitializeComponent();

         _operacoesFiscais = new SelecaoListViewModel<OperacaoFiscalDto>(new SelecaoDto { Titulo = "CFOPs de venda para entrega futura" }, "OperacaoFiscalListaView", true);
         Parametros.Add(_operacoesFiscais);

         var opcoesNatureza = new List<CodigoDescricaoDto> { new CodigoDescricaoDto { Codigo = 0, Descricao = "Todas" } };
         // The constructor blocks on .Result until the service answers. Only natures flagged
         // IsSaida are offered, after a leading "Todas" entry with code 0.
         opcoesNatureza.AddRange(DadosSistema.GetService().Canal((INaturezaOperacaoModuleService x) => x.Obter()).Result
            .Where(x => x.IsSaida).Select(x => new CodigoDescricaoDto { Codigo = x.Codigo.ToInt(), Descricao = x.Descricao }));
         _naturezaOperacao = new ComboBoxViewModel(new ComboBoxDto { Titulo = "Natureza da operação", Opcoes = opcoesNatureza });
         Parametros.Add(_naturezaOperacao);

         _filtrarDataEmissao = new BoleanoViewModel(new BoleanoDto { Titulo = "Filtrar por data de emissão da venda" });
         Parametros.Add(_filtrarDataEmissao);

         _dataEmissaoInicial = new DataViewModel(new TipoDto { Titulo = "Data de emissão inicial" });
         Parametros.Add(_dataEmissaoInicial);

         _dataEmissaoFinal = new DataViewModel(new TipoDto { Titulo = "Data de emissão final" });
         Parametros.Add(_dataEmissaoFinal);

         _produto = new SelecaoProdutoServicoEmpresaViewModel(new SelecaoDto { Titulo = "Produto" }, "ProdutoServicoListaView");
         Parametros.Add(_produto);

         _grupo = new SelecaoViewModel<GrupoDto>(new SelecaoDto { Titulo = "Grupo" }, "GrupoListaView", true);
         Parametros.Add(_grupo);

         var opcoesSituacao = new List<CodigoDescricaoDto>
         {
            new CodigoDescricaoDto { Codigo = 1, Descricao = "Todos os produtos" },
            new CodigoDescricaoDto { Codigo = 2, Descricao = "Apenas com déficit de estoque" },
            new CodigoDescricaoDto { Codigo = 3, Descricao = "Apenas com estoque suficiente" }
         };
         // ObterRelatorio and SubTituloRelatorio read ItemSelecionado on this combo without a null
         // check, so it must have a selection from construction on.
         _situacaoCobertura = new ComboBoxViewModel(new ComboBoxDto { Titulo = "Situação da cobertura", Opcoes = opcoesSituacao });
         _situacaoCobertura.ComboBox.PosicionarNoPrimeiro();
         Parametros.Add(_situacaoCobertura);

         _exibirDocumentosPorCliente = new BoleanoViewModel(new BoleanoDto { Titulo = "Exibir documentos e separar por clientes" });
         Parametros.Add(_exibirDocumentosPorCliente);
      }

      public string TituloRelatorio => "Saldo de estoque e entregas futuras";

      public string SubTituloRelatorio
      {
         get
         {
            // For two selected operations with CFOPs 5922 and 6922, this gives "CFOPs: 5922,
            // 6922.".
            string cfops = _operacoesFiscais.Lista.ToListEmptyWhenNull().Any() ? $"CFOPs: {string.Join(", ", _operacoesFiscais.Lista.Select(x => x.Cfop.Codigo))}." : "CFOPs: nenhum selecionado.";
            // The period text carries its own trailing space. When the date filter is off it
            // collapses to nothing, and the product text follows the CFOP text after a single
            // space.
            string periodo = _filtrarDataEmissao.Valor ? $"Vendas emitidas de {_dataEmissaoInicial.DataHora:dd/MM/yyyy} até {_dataEmissaoFinal.DataHora:dd/MM/yyyy}. " : string.Empty;
            string produto = string.IsNullOrEmpty(_produto.Referencia) ? "Todos os produtos com saldo a entregar." : $"Produto: {_produto.DescricaoReferencia}.";
            string situacao = $"Situação da cobertura: {_situacaoCobertura.ComboBox.ItemSelecionado.Descricao}.";
            return $"{cfops} {periodo}{produto} {situacao}";
         }
      }

      public bool Retrato => true;

      public string DescricaoDetalhada => "Concilia as vendas para entrega futura com as remessas de entrega vinculadas por chave de acesso referenciada (no item ou no cabeçalho da NF-e), apresentando por produto o total vendido, a quantidade já entregue, o saldo a entregar e o estoque disponível (estoque físico menos reservas de venda). Somente documentos cuja operação fiscal (CFOP) movimenta estoque são considerados entrega; notas vinculadas que não movimentam estoque são ignoradas. Devoluções vinculadas à venda reduzem o total vendido e devoluções vinculadas à remessa reduzem a quantidade entregue. Sem filtro de produto, são exibidos somente os produtos com saldo a entregar. Com a opção 'Exibir documentos e separar por clientes', o relatório agrupa por cliente e detalha os documentos fiscais em ordem cronológica com o saldo corrente.";

      public bool Favorito
      {
         set
         {
            _favorito = value;
            // Publishes the event on every assignment, even when the value does not change.
            DadosSistema.GetEventPublisher().Publish(new FavoritouRelatorioEvent(this, value));
         }
         get => _favorito;
      }

      /// <summary>
      /// Validates the filters, fetches the rows, configures the layout for the chosen mode and
      /// returns this report instance. It is meant to be awaited before printing.
      /// </summary>
      public async Task<XtraReport> ObterRelatorio()
      {
         var operacoesFiscais = _operacoesFiscais.Lista.ToListEmptyWhenNull();
         // Fails before any service call when no CFOP is selected.
         if (!operacoesFiscais.Any())
            throw new Exception("Selecione ao menos um CFOP de venda para entrega futura.");

         // Distinct removes repeated CFOP codes when several selected operations share the same
         // code.
         var cfops = operacoesFiscais.Select(x => x.Cfop.Codigo).Distinct().ToList();
         // A missing selection falls back to 0, the "Todas" option.
         int codigoNatureza = _naturezaOperacao.ComboBox.ItemSelecionado?.Codigo ?? 0;
         bool detalhado = _exibirDocumentosPorCliente.Valor;

         // Both dates are always sent. The separate boolean flag tells the service whether to
         // apply them.
         var dados = await DadosSistema.GetService().Canal((IMovimentacaoSaidaRelatorioModuleService service) =>
         service.ObterSaldoEstoqueEntregasFuturas(
            cfops,
            codigoNatureza,
            _filtrarDataEmissao.Valor,
            _dataEmissaoInicial.DataHora,
            _dataEmissaoFinal.DataHora,
            _produto.Referencia,
            _grupo.Referencia,
            _situacaoCobertura.ComboBox.ItemSelecionado.Codigo));

         // Product codes are compared through ToInt, so "10" sorts after "9" rather than before
         // it. In detailed mode, date and then number come last, so each product's documents
         // appear in chronological order within their group. That order is what makes a running
         // balance read correctly.
         this.DataSource = detalhado
            ? dados.OrderBy(x => x.NomePessoa).ThenBy(x => x.PessoaReferencia)
               .ThenBy(x => x.CodigoInterno.ToInt()).ThenBy(x => x.DataEmissao).ThenBy(x => x.Numero).ToList()
            : dados.OrderBy(x => x.CodigoInterno.ToInt()).ThenBy(x => x.DescricaoProduto).ToList();

         // Both groups are cleared first because this method can run again on the same instance
         // with the other mode. Without the clear, group fields from the earlier run would pile
         // up.
         GroupHeaderCliente.GroupFields.Clear();
         GroupHeaderProduto.GroupFields.Clear();
         if (detalhado)
         {
            GroupHeaderCliente.GroupFields.Add(new GroupField("NomePessoa", XRColumnSortOrder.Ascending));
            GroupHeaderCliente.GroupFields.Add(new GroupField("PessoaReferencia", XRColumnSortOrder.Ascending));

            // A product group breaks whenever the numeric code or the reference changes, so rows
            // must match on both to share a group.
            GroupHeaderProduto.GroupFields.Add(new GroupField("CodigoInternoNumerico", XRColumnSortOrder.Ascending));
            GroupHeaderProduto.GroupFields.Add(new GroupField("ProdutoServicoEmpresaReferencia", XRColumnSortOrder.Ascending));
         }
         else
         {
            // Summary mode keeps only the product grouping. Each product group then prints as a
            // single header line.
            GroupHeaderProduto.GroupFields.Add(new GroupField("CodigoInternoNumerico", XRColumnSortOrder.Ascending));
            GroupHeaderProduto.GroupFields.Add(new GroupField("ProdutoServicoEmpresaReferencia", XRColumnSortOrder.Ascending));
         }
         GroupHeaderCliente.Visible = detalhado;
         GroupFooterCliente.Visible = detalhado;
         // Detail rows exist only in detailed mode. In summary mode only the product header, with
         // its group summaries, is printed.
         Detail.Visible = detalhado;
         // 122 fits the product line (height 58) plus the movement column titles at y 68 with
         // height 50. 64 fits the product line alone.
         GroupHeaderProduto.HeightF = detalhado ? 122 : 64;
         lblTituloMovEmissao.Visible = detalhado;
         lblTituloMovDocumento.Visible = detalhado;
         lblTituloMovTipo.Visible = detalhado;
         lblTituloMovCfop.Visible = detalhado;
         lblTituloMovQuantidade.Visible = detalhado;
         lblTituloMovSaldo.Visible = detalhado;

         return this;
      }

      protected override void Dispose(bool disposing)
      {
         // components holds the BindingSource created in InitializeComponent.
         if (disposing && components != null)
            components.Dispose();
         base.Dispose(disposing);
      }

      /// <summary>
      /// Lays out the report at Dpi 254 in tenths of a millimetre on an A4 portrait page of 2100 by
      /// 2970, with zero margins. The client group header has Level 1, which places it outside the
      /// product group. The product header fields use group summaries: the quantity columns are
      /// summed per group. Stock and coverage use Max instead of a sum, so they show the largest
      /// value among the group's rows. The client footer totals run per group and the report footer
      /// totals run over the whole report. Each summary is formatted as "#,0.00##", so 1234.5
      /// prints as "1,234.50".
      /// </summary>
      private void InitializeComponent()
      {
         components = new Container();
         XRSummary xrSummary1 = new XRSummary();
         XRSummary xrSummary2 = new XRSummary();
         XRSummary xrSummary3 = new XRSummary();
         XRSummary xrSummary4 = new XRSummary();
         XRSummary xrSummary5 = new XRSummary();
         XRSummary xrSummary6 = new XRSummary();
         XRSummary xrSummary7 = new XRSummary();
         XRSummary xrSummary8 = new XRSummary();
         XRSummary xrSummary9 = new XRSummary();
         XRSummary xrSummary10 = new XRSummary();
         XRSummary xrSummary11 = new XRSummary();
         TopMargin = new TopMarginBand();
         BottomMargin = new BottomMarginBand();
         PageHeader = new PageHeaderBand();
         lblTituloCodigo = new XRLabel();
         lblTituloDescricao = new XRLabel();
         lblTituloUnidade = new XRLabel();
         lblTituloVendido = new XRLabel();
         lblTituloEntregue = new XRLabel();
         lblTituloSaldoEntregar = new XRLabel();
         lblTituloEstoque = new XRLabel();
         lblTituloSaldoCobertura = new XRLabel();
         GroupHeaderCliente = new GroupHeaderBand();
         lblClienteTitulo = new XRLabel();
         lblClienteTexto = new XRLabel();
         GroupHeaderProduto = new GroupHeaderBand();
         lblProdutoCodigo = new XRLabel();
         lblProdutoDescricao = new XRLabel();
         lblProdutoUnidade = new XRLabel();
         lblProdutoVendido = new XRLabel();
         lblProdutoEntregue = new XRLabel();
         lblProdutoSaldo = new XRLabel();
         lblProdutoEstoque = new XRLabel();
         lblProdutoCobertura = new XRLabel();
         lblTituloMovEmissao = new XRLabel();
         lblTituloMovDocumento = new XRLabel();
         lblTituloMovTipo = new XRLabel();
         lblTituloMovCfop = new XRLabel();
         lblTituloMovQuantidade = new XRLabel();
         lblTituloMovSaldo = new XRLabel();
         Detail = new DetailBand();
         lblMovEmissao = new XRLabel();
         lblMovDocumento = new XRLabel();
         lblMovTipo = new XRLabel();
         lblMovCfop = new XRLabel();
         lblMovQuantidade = new XRLabel();
         lblMovSaldoCorrente = new XRLabel();
         GroupFooterCliente = new GroupFooterBand();
         lblTotalClienteTitulo = new XRLabel();
         lblTotalClienteVendido = new XRLabel();
         lblTotalClienteEntregue = new XRLabel();
         lblTotalClienteSaldo = new XRLabel();
         ReportFooter = new ReportFooterBand();
         lblTotalGeralTitulo = new XRLabel();
         lblTotalGeralVendido = new XRLabel();
         lblTotalGeralEntregue = new XRLabel();
         lblTotalGeralSaldo = new XRLabel();
         bindingSource1 = new BindingSource(components);
         ((ISupportInitialize)bindingSource1).BeginInit();
         ((ISupportInitialize)this).BeginInit();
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
         // PageHeader
         // 
         PageHeader.Controls.AddRange(new XRControl[] {
            lblTituloCodigo,
            lblTituloDescricao,
            lblTituloUnidade,
            lblTituloVendido,
            lblTituloEntregue,
            lblTituloSaldoEntregar,
            lblTituloEstoque,
            lblTituloSaldoCobertura});
         PageHeader.Dpi = 254F;
         PageHeader.Font = new Font("Segoe UI", 10F);
         PageHeader.HeightF = 58F;
         PageHeader.Name = "PageHeader";
         PageHeader.Padding = new PaddingInfo(0, 0, 0, 0, 254F);
         PageHeader.StylePriority.UseFont = false;
         PageHeader.TextAlignment = TextAlignment.TopLeft;
         // 
         // lblTituloCodigo
         // 
         lblTituloCodigo.BorderDashStyle = BorderDashStyle.Dot;
         lblTituloCodigo.Borders = BorderSide.Bottom;
         lblTituloCodigo.Dpi = 254F;
         lblTituloCodigo.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
         lblTituloCodigo.Name = "lblTituloCodigo";
         lblTituloCodigo.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
         lblTituloCodigo.SizeF = new SizeF(190F, 58F);
         lblTituloCodigo.StylePriority.UseBorderDashStyle = false;
         lblTituloCodigo.StylePriority.UseBorders = false;
         lblTituloCodigo.Text = "Código";
         // 
         // lblTituloDescricao
         // 
         lblTituloDescricao.BorderDashStyle = BorderDashStyle.Dot;
         lblTituloDescricao.Borders = BorderSide.Bottom;
         lblTituloDescricao.Dpi = 254F;
         lblTituloDescricao.LocationFloat = new DevExpress.Utils.PointFloat(190F, 0F);
         lblTituloDescricao.Name = "lblTituloDescricao";
         lblTituloDescricao.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
         lblTituloDescricao.SizeF = new SizeF(590F, 58F);
         lblTituloDescricao.StylePriority.UseBorderDashStyle = false;
         lblTituloDescricao.StylePriority.UseBorders = false;
         lblTituloDescricao.Text = "Descrição";
         // 
         // lblTituloUnidade
         // 
         lblTituloUnidade.BorderDashStyle = BorderDashStyle.Dot;
         lblTituloUnidade.Borders = BorderSide.Bottom;
         lblTituloUnidade.Dpi = 254F;
         lblTituloUnidade.LocationFloat = new DevExpress.Utils.PointFloat(780F, 0F);
         lblTituloUnidade.Name = "lblTituloUnidade";
         lblTituloUnidade.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
         lblTituloUnidade.SizeF = new SizeF(100F, 58F);
         lblTituloUnidade.StylePriority.UseBorderDashStyle = false;
         lblTituloUnidade.StylePriority.UseBorders = false;
         lblTituloUnidade.Text = "Un";
         // 
         // lblTituloVendido
         // 
         lblTituloVendido.BorderDashStyle = BorderDashStyle.Dot;
         lblTituloVendido.Borders = BorderSide.Bottom;
         lblTituloVendido.Dpi = 254F;
         lblTituloVendido.LocationFloat = new DevExpress.Utils.PointFloat(880F, 0F);
         lblTituloVendido.Name = "lblTituloVendido";
         lblTituloVendido.Padding = new PaddingInfo(5, 10, 0, 0, 254F);
         lblTituloVendido.SizeF = new SizeF(250F, 58F);
         lblTituloVendido.StylePriority.UseBorderDashStyle = false;
         lblTituloVendido.StylePriority.UseBorders = false;
         lblTituloVendido.StylePriority.UsePadding = false;
         lblTituloVendido.StylePriority.UseTextAlignment = false;
         lblTituloVendido.Text = "Vendido";
         lblTituloVendido.TextAlignment = TextAlignment.TopRight;
         // 
         // lblTituloEntregue
         // 
         lblTituloEntregue.BorderDashStyle = BorderDashStyle.Dot;
         lblTituloEntregue.Borders = BorderSide.Bottom;
         lblTituloEntregue.Dpi = 254F;
         lblTituloEntregue.LocationFloat = new DevExpress.Utils.PointFloat(1130F, 0F);
         lblTituloEntregue.Name = "lblTituloEntregue";
         lblTituloEntregue.Padding = new PaddingInfo(5, 10, 0, 0, 254F);
         lblTituloEntregue.SizeF = new SizeF(250F, 58F);
         lblTituloEntregue.StylePriority.UseBorderDashStyle = false;
         lblTituloEntregue.StylePriority.UseBorders = false;
         lblTituloEntregue.StylePriority.UsePadding = false;
         lblTituloEntregue.StylePriority.UseTextAlignment = false;
         lblTituloEntregue.Text = "Entregue";
         lblTituloEntregue.TextAlignment = TextAlignment.TopRight;
         // 
         // lblTituloSaldoEntregar
         // 
         lblTituloSaldoEntregar.BorderDashStyle = BorderDashStyle.Dot;
         lblTituloSaldoEntregar.Borders = BorderSide.Bottom;
         lblTituloSaldoEntregar.Dpi = 254F;
         lblTituloSaldoEntregar.LocationFloat = new DevExpress.Utils.PointFloat(1380F, 0F);
         lblTituloSaldoEntregar.Name = "lblTituloSaldoEntregar";
         lblTituloSaldoEntregar.Padding = new PaddingInfo(5, 10, 0, 0, 254F);
         lblTituloSaldoEntregar.SizeF = new SizeF(240F, 58F);
         lblTituloSaldoEntregar.StylePriority.UseBorderDashStyle = false;
         lblTituloSaldoEntregar.StylePriority.UseBorders = false;
         lblTituloSaldoEntregar.StylePriority.UsePadding = false;
         lblTituloSaldoEntregar.StylePriority.UseTextAlignment = false;
         lblTituloSaldoEntregar.Text = "A entregar";
         lblTituloSaldoEntregar.TextAlignment = TextAlignment.TopRight;
         // 
         // lblTituloEstoque
         // 
         lblTituloEstoque.BorderDashStyle = BorderDashStyle.Dot;
         lblTituloEstoque.Borders = BorderSide.Bottom;
         lblTituloEstoque.Dpi = 254F;
         lblTituloEstoque.LocationFloat = new DevExpress.Utils.PointFloat(1620F, 0F);
         lblTituloEstoque.Name = "lblTituloEstoque";
         lblTituloEstoque.Padding = new PaddingInfo(5, 10, 0, 0, 254F);
         lblTituloEstoque.SizeF = new SizeF(240F, 58F);
         lblTituloEstoque.StylePriority.UseBorderDashStyle = false;
         lblTituloEstoque.StylePriority.UseBorders = false;
         lblTituloEstoque.StylePriority.UsePadding = false;
         lblTituloEstoque.StylePriority.UseTextAlignment = false;
         lblTituloEstoque.Text = "Estoque disp.";
         lblTituloEstoque.TextAlignment = TextAlignment.TopRight;
         // 
         // lblTituloSaldoCobertura
         // 
         lblTituloSaldoCobertura.BorderDashStyle = BorderDashStyle.Dot;
         lblTituloSaldoCobertura.Borders = BorderSide.Bottom;
         lblTituloSaldoCobertura.Dpi = 254F;
         lblTituloSaldoCobertura.LocationFloat = new DevExpress.Utils.PointFloat(1860F, 0F);
         lblTituloSaldoCobertura.Name = "lblTituloSaldoCobertura";
         lblTituloSaldoCobertura.Padding = new PaddingInfo(5, 10, 0, 0, 254F);
         lblTituloSaldoCobertura.SizeF = new SizeF(240F, 58F);
         lblTituloSaldoCobertura.StylePriority.UseBorderDashStyle = false;
         lblTituloSaldoCobertura.StylePriority.UseBorders = false;
         lblTituloSaldoCobertura.StylePriority.UsePadding = false;
         lblTituloSaldoCobertura.StylePriority.UseTextAlignment = false;
         lblTituloSaldoCobertura.Text = "Saldo";
         lblTituloSaldoCobertura.TextAlignment = TextAlignment.TopRight;
         // 
         // GroupHeaderCliente
         // 
         GroupHeaderCliente.Controls.AddRange(new XRControl[] {
            lblClienteTitulo,
            lblClienteTexto});
         GroupHeaderCliente.Dpi = 254F;
         GroupHeaderCliente.Font = new Font("Segoe UI", 12F);
         GroupHeaderCliente.HeightF = 58F;
         GroupHeaderCliente.Level = 1;
         GroupHeaderCliente.Name = "GroupHeaderCliente";
         GroupHeaderCliente.RepeatEveryPage = true;
         GroupHeaderCliente.StylePriority.UseFont = false;
         // 
         // lblClienteTitulo
         // 
         lblClienteTitulo.BackColor = Color.Gainsboro;
         lblClienteTitulo.Borders = BorderSide.None;
         lblClienteTitulo.Dpi = 254F;
         lblClienteTitulo.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
         lblClienteTitulo.Name = "lblClienteTitulo";
         lblClienteTitulo.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
         lblClienteTitulo.SizeF = new SizeF(180F, 58F);
         lblClienteTitulo.StylePriority.UseBackColor = false;
         lblClienteTitulo.StylePriority.UseBorders = false;
         lblClienteTitulo.StylePriority.UseTextAlignment = false;
         lblClienteTitulo.Text = "Cliente:";
         lblClienteTitulo.TextAlignment = TextAlignment.TopLeft;
         // 
         // lblClienteTexto
         // 
         lblClienteTexto.BackColor = Color.Gainsboro;
         lblClienteTexto.Borders = BorderSide.None;
         lblClienteTexto.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "ClienteTexto")});
         lblClienteTexto.Dpi = 254F;
         lblClienteTexto.LocationFloat = new DevExpress.Utils.PointFloat(180F, 0F);
         lblClienteTexto.Name = "lblClienteTexto";
         lblClienteTexto.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
         lblClienteTexto.SizeF = new SizeF(1920F, 58F);
         lblClienteTexto.StylePriority.UseBackColor = false;
         lblClienteTexto.StylePriority.UseBorders = false;
         lblClienteTexto.StylePriority.UseTextAlignment = false;
         lblClienteTexto.TextAlignment = TextAlignment.TopLeft;
         // 
         // GroupHeaderProduto
         // 
         GroupHeaderProduto.Controls.AddRange(new XRControl[] {
            lblProdutoCodigo,
            lblProdutoDescricao,
            lblProdutoUnidade,
            lblProdutoVendido,
            lblProdutoEntregue,
            lblProdutoSaldo,
            lblProdutoEstoque,
            lblProdutoCobertura,
            lblTituloMovEmissao,
            lblTituloMovDocumento,
            lblTituloMovTipo,
            lblTituloMovCfop,
            lblTituloMovQuantidade,
            lblTituloMovSaldo});
         GroupHeaderProduto.Dpi = 254F;
         GroupHeaderProduto.Font = new Font("Segoe UI", 10F);
         GroupHeaderProduto.HeightF = 122F;
         GroupHeaderProduto.Name = "GroupHeaderProduto";
         GroupHeaderProduto.StylePriority.UseFont = false;
         // 
         // lblProdutoCodigo
         // 
         lblProdutoCodigo.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "CodigoInterno")});
         lblProdutoCodigo.Dpi = 254F;
         lblProdutoCodigo.Font = new Font("Segoe UI Semibold", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
         lblProdutoCodigo.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
         lblProdutoCodigo.Name = "lblProdutoCodigo";
         lblProdutoCodigo.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
         lblProdutoCodigo.SizeF = new SizeF(190F, 58F);
         lblProdutoCodigo.StylePriority.UseFont = false;
         // 
         // lblProdutoDescricao
         // 
         lblProdutoDescricao.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "DescricaoProduto")});
         lblProdutoDescricao.Dpi = 254F;
         lblProdutoDescricao.Font = new Font("Segoe UI Semibold", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
         lblProdutoDescricao.LocationFloat = new DevExpress.Utils.PointFloat(190F, 0F);
         lblProdutoDescricao.Name = "lblProdutoDescricao";
         lblProdutoDescricao.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
         lblProdutoDescricao.SizeF = new SizeF(590F, 58F);
         lblProdutoDescricao.StylePriority.UseFont = false;
         // 
         // lblProdutoUnidade
         // 
         lblProdutoUnidade.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "Unidade")});
         lblProdutoUnidade.Dpi = 254F;
         lblProdutoUnidade.Font = new Font("Segoe UI Semibold", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
         lblProdutoUnidade.LocationFloat = new DevExpress.Utils.PointFloat(780F, 0F);
         lblProdutoUnidade.Name = "lblProdutoUnidade";
         lblProdutoUnidade.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
         lblProdutoUnidade.SizeF = new SizeF(100F, 58F);
         lblProdutoUnidade.StylePriority.UseFont = false;
         // 
         // lblProdutoVendido
         // 
         lblProdutoVendido.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "QuantidadeVendida")});
         lblProdutoVendido.Dpi = 254F;
         lblProdutoVendido.Font = new Font("Segoe UI Semibold", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
         lblProdutoVendido.LocationFloat = new DevExpress.Utils.PointFloat(880F, 0F);
         lblProdutoVendido.Name = "lblProdutoVendido";
         lblProdutoVendido.Padding = new PaddingInfo(5, 10, 0, 0, 254F);
         lblProdutoVendido.SizeF = new SizeF(250F, 58F);
         lblProdutoVendido.StylePriority.UseFont = false;
         lblProdutoVendido.StylePriority.UsePadding = false;
         lblProdutoVendido.StylePriority.UseTextAlignment = false;
         xrSummary1.FormatString = "{0:#,0.00##}";
         xrSummary1.Running = SummaryRunning.Group;
         lblProdutoVendido.Summary = xrSummary1;
         lblProdutoVendido.TextAlignment = TextAlignment.TopRight;
         // 
         // lblProdutoEntregue
         // 
         lblProdutoEntregue.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "QuantidadeEntregue")});
         lblProdutoEntregue.Dpi = 254F;
         lblProdutoEntregue.Font = new Font("Segoe UI Semibold", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
         lblProdutoEntregue.LocationFloat = new DevExpress.Utils.PointFloat(1130F, 0F);
         lblProdutoEntregue.Name = "lblProdutoEntregue";
         lblProdutoEntregue.Padding = new PaddingInfo(5, 10, 0, 0, 254F);
         lblProdutoEntregue.SizeF = new SizeF(250F, 58F);
         lblProdutoEntregue.StylePriority.UseFont = false;
         lblProdutoEntregue.StylePriority.UsePadding = false;
         lblProdutoEntregue.StylePriority.UseTextAlignment = false;
         xrSummary2.FormatString = "{0:#,0.00##}";
         xrSummary2.Running = SummaryRunning.Group;
         lblProdutoEntregue.Summary = xrSummary2;
         lblProdutoEntregue.TextAlignment = TextAlignment.TopRight;
         // 
         // lblProdutoSaldo
         // 
         lblProdutoSaldo.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "SaldoLinha")});
         lblProdutoSaldo.Dpi = 254F;
         lblProdutoSaldo.Font = new Font("Segoe UI Semibold", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
         lblProdutoSaldo.LocationFloat = new DevExpress.Utils.PointFloat(1380F, 0F);
         lblProdutoSaldo.Name = "lblProdutoSaldo";
         lblProdutoSaldo.Padding = new PaddingInfo(5, 10, 0, 0, 254F);
         lblProdutoSaldo.SizeF = new SizeF(240F, 58F);
         lblProdutoSaldo.StylePriority.UseFont = false;
         lblProdutoSaldo.StylePriority.UsePadding = false;
         lblProdutoSaldo.StylePriority.UseTextAlignment = false;
         xrSummary3.FormatString = "{0:#,0.00##}";
         xrSummary3.Running = SummaryRunning.Group;
         lblProdutoSaldo.Summary = xrSummary3;
         lblProdutoSaldo.TextAlignment = TextAlignment.TopRight;
         // 
         // lblProdutoEstoque
         // 
         lblProdutoEstoque.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "EstoqueDisponivel")});
         lblProdutoEstoque.Dpi = 254F;
         lblProdutoEstoque.Font = new Font("Segoe UI Semibold", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
         lblProdutoEstoque.LocationFloat = new DevExpress.Utils.PointFloat(1620F, 0F);
         lblProdutoEstoque.Name = "lblProdutoEstoque";
         lblProdutoEstoque.Padding = new PaddingInfo(5, 10, 0, 0, 254F);
         lblProdutoEstoque.SizeF = new SizeF(240F, 58F);
         lblProdutoEstoque.StylePriority.UseFont = false;
         lblProdutoEstoque.StylePriority.UsePadding = false;
         lblProdutoEstoque.StylePriority.UseTextAlignment = false;
         xrSummary4.Func = SummaryFunc.Max;
         xrSummary4.FormatString = "{0:#,0.00##}";
         xrSummary4.Running = SummaryRunning.Group;
         lblProdutoEstoque.Summary = xrSummary4;
         lblProdutoEstoque.TextAlignment = TextAlignment.TopRight;
         // 
         // lblProdutoCobertura
         // 
         lblProdutoCobertura.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "SaldoCobertura")});
         lblProdutoCobertura.Dpi = 254F;
         lblProdutoCobertura.Font = new Font("Segoe UI Semibold", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
         lblProdutoCobertura.LocationFloat = new DevExpress.Utils.PointFloat(1860F, 0F);
         lblProdutoCobertura.Name = "lblProdutoCobertura";
         lblProdutoCobertura.Padding = new PaddingInfo(5, 10, 0, 0, 254F);
         lblProdutoCobertura.SizeF = new SizeF(240F, 58F);
         lblProdutoCobertura.StylePriority.UseFont = false;
         lblProdutoCobertura.StylePriority.UsePadding = false;
         lblProdutoCobertura.StylePriority.UseTextAlignment = false;
         xrSummary5.Func = SummaryFunc.Max;
         xrSummary5.FormatString = "{0:#,0.00##}";
         xrSummary5.Running = SummaryRunning.Group;
         lblProdutoCobertura.Summary = xrSummary5;
         lblProdutoCobertura.TextAlignment = TextAlignment.TopRight;
         // 
         // lblTituloMovEmissao
         // 
         lblTituloMovEmissao.BorderDashStyle = BorderDashStyle.Dot;
         lblTituloMovEmissao.Borders = BorderSide.Bottom;
         lblTituloMovEmissao.Dpi = 254F;
         lblTituloMovEmissao.Font = new Font("Segoe UI", 8.25F);
         lblTituloMovEmissao.LocationFloat = new DevExpress.Utils.PointFloat(40F, 68F);
         lblTituloMovEmissao.Name = "lblTituloMovEmissao";
         lblTituloMovEmissao.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
         lblTituloMovEmissao.SizeF = new SizeF(220F, 50F);
         lblTituloMovEmissao.StylePriority.UseBorderDashStyle = false;
         lblTituloMovEmissao.StylePriority.UseBorders = false;
         lblTituloMovEmissao.StylePriority.UseFont = false;
         lblTituloMovEmissao.Text = "Emissão";
         // 
         // lblTituloMovDocumento
         // 
         lblTituloMovDocumento.BorderDashStyle = BorderDashStyle.Dot;
         lblTituloMovDocumento.Borders = BorderSide.Bottom;
         lblTituloMovDocumento.Dpi = 254F;
         lblTituloMovDocumento.Font = new Font("Segoe UI", 8.25F);
         lblTituloMovDocumento.LocationFloat = new DevExpress.Utils.PointFloat(260F, 68F);
         lblTituloMovDocumento.Name = "lblTituloMovDocumento";
         lblTituloMovDocumento.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
         lblTituloMovDocumento.SizeF = new SizeF(280F, 50F);
         lblTituloMovDocumento.StylePriority.UseBorderDashStyle = false;
         lblTituloMovDocumento.StylePriority.UseBorders = false;
         lblTituloMovDocumento.StylePriority.UseFont = false;
         lblTituloMovDocumento.Text = "Documento";
         // 
         // lblTituloMovTipo
         // 
         lblTituloMovTipo.BorderDashStyle = BorderDashStyle.Dot;
         lblTituloMovTipo.Borders = BorderSide.Bottom;
         lblTituloMovTipo.Dpi = 254F;
         lblTituloMovTipo.Font = new Font("Segoe UI", 8.25F);
         lblTituloMovTipo.LocationFloat = new DevExpress.Utils.PointFloat(540F, 68F);
         lblTituloMovTipo.Name = "lblTituloMovTipo";
         lblTituloMovTipo.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
         lblTituloMovTipo.SizeF = new SizeF(320F, 50F);
         lblTituloMovTipo.StylePriority.UseBorderDashStyle = false;
         lblTituloMovTipo.StylePriority.UseBorders = false;
         lblTituloMovTipo.StylePriority.UseFont = false;
         lblTituloMovTipo.Text = "Tipo";
         // 
         // lblTituloMovCfop
         // 
         lblTituloMovCfop.BorderDashStyle = BorderDashStyle.Dot;
         lblTituloMovCfop.Borders = BorderSide.Bottom;
         lblTituloMovCfop.Dpi = 254F;
         lblTituloMovCfop.Font = new Font("Segoe UI", 8.25F);
         lblTituloMovCfop.LocationFloat = new DevExpress.Utils.PointFloat(860F, 68F);
         lblTituloMovCfop.Name = "lblTituloMovCfop";
         lblTituloMovCfop.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
         lblTituloMovCfop.SizeF = new SizeF(150F, 50F);
         lblTituloMovCfop.StylePriority.UseBorderDashStyle = false;
         lblTituloMovCfop.StylePriority.UseBorders = false;
         lblTituloMovCfop.StylePriority.UseFont = false;
         lblTituloMovCfop.Text = "CFOP";
         // 
         // lblTituloMovQuantidade
         // 
         lblTituloMovQuantidade.BorderDashStyle = BorderDashStyle.Dot;
         lblTituloMovQuantidade.Borders = BorderSide.Bottom;
         lblTituloMovQuantidade.Dpi = 254F;
         lblTituloMovQuantidade.Font = new Font("Segoe UI", 8.25F);
         lblTituloMovQuantidade.LocationFloat = new DevExpress.Utils.PointFloat(1130F, 68F);
         lblTituloMovQuantidade.Name = "lblTituloMovQuantidade";
         lblTituloMovQuantidade.Padding = new PaddingInfo(5, 10, 0, 0, 254F);
         lblTituloMovQuantidade.SizeF = new SizeF(250F, 50F);
         lblTituloMovQuantidade.StylePriority.UseBorderDashStyle = false;
         lblTituloMovQuantidade.StylePriority.UseBorders = false;
         lblTituloMovQuantidade.StylePriority.UseFont = false;
         lblTituloMovQuantidade.StylePriority.UsePadding = false;
         lblTituloMovQuantidade.StylePriority.UseTextAlignment = false;
         lblTituloMovQuantidade.Text = "Quantidade";
         lblTituloMovQuantidade.TextAlignment = TextAlignment.TopRight;
         // 
         // lblTituloMovSaldo
         // 
         lblTituloMovSaldo.BorderDashStyle = BorderDashStyle.Dot;
         lblTituloMovSaldo.Borders = BorderSide.Bottom;
         lblTituloMovSaldo.Dpi = 254F;
         lblTituloMovSaldo.Font = new Font("Segoe UI", 8.25F);
         lblTituloMovSaldo.LocationFloat = new DevExpress.Utils.PointFloat(1380F, 68F);
         lblTituloMovSaldo.Name = "lblTituloMovSaldo";
         lblTituloMovSaldo.Padding = new PaddingInfo(5, 10, 0, 0, 254F);
         lblTituloMovSaldo.SizeF = new SizeF(240F, 50F);
         lblTituloMovSaldo.StylePriority.UseBorderDashStyle = false;
         lblTituloMovSaldo.StylePriority.UseBorders = false;
         lblTituloMovSaldo.StylePriority.UseFont = false;
         lblTituloMovSaldo.StylePriority.UsePadding = false;
         lblTituloMovSaldo.StylePriority.UseTextAlignment = false;
         lblTituloMovSaldo.Text = "Saldo";
         lblTituloMovSaldo.TextAlignment = TextAlignment.TopRight;
         // 
         // Detail
         // 
         Detail.Controls.AddRange(new XRControl[] {
            lblMovEmissao,
            lblMovDocumento,
            lblMovTipo,
            lblMovCfop,
            lblMovQuantidade,
            lblMovSaldoCorrente});
         Detail.Dpi = 254F;
         Detail.Font = new Font("Segoe UI", 10F);
         Detail.HeightF = 50F;
         Detail.Name = "Detail";
         Detail.Padding = new PaddingInfo(0, 0, 0, 0, 254F);
         Detail.StylePriority.UseFont = false;
         Detail.TextAlignment = TextAlignment.TopLeft;
         // 
         // lblMovEmissao
         // 
         lblMovEmissao.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "DataEmissao", "{0:dd/MM/yyyy}")});
         lblMovEmissao.Dpi = 254F;
         lblMovEmissao.LocationFloat = new DevExpress.Utils.PointFloat(40F, 0F);
         lblMovEmissao.Name = "lblMovEmissao";
         lblMovEmissao.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
         lblMovEmissao.SizeF = new SizeF(220F, 50F);
         // 
         // lblMovDocumento
         // 
         lblMovDocumento.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "Documento")});
         lblMovDocumento.Dpi = 254F;
         lblMovDocumento.LocationFloat = new DevExpress.Utils.PointFloat(260F, 0F);
         lblMovDocumento.Name = "lblMovDocumento";
         lblMovDocumento.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
         lblMovDocumento.SizeF = new SizeF(280F, 50F);
         // 
         // lblMovTipo
         // 
         lblMovTipo.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "TipoMovimento")});
         lblMovTipo.Dpi = 254F;
         lblMovTipo.LocationFloat = new DevExpress.Utils.PointFloat(540F, 0F);
         lblMovTipo.Name = "lblMovTipo";
         lblMovTipo.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
         lblMovTipo.SizeF = new SizeF(320F, 50F);
         // 
         // lblMovCfop
         // 
         lblMovCfop.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "Cfop")});
         lblMovCfop.Dpi = 254F;
         lblMovCfop.LocationFloat = new DevExpress.Utils.PointFloat(860F, 0F);
         lblMovCfop.Name = "lblMovCfop";
         lblMovCfop.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
         lblMovCfop.SizeF = new SizeF(150F, 50F);
         // 
         // lblMovQuantidade
         // 
         lblMovQuantidade.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "Quantidade", "{0:#,0.00##}")});
         lblMovQuantidade.Dpi = 254F;
         lblMovQuantidade.LocationFloat = new DevExpress.Utils.PointFloat(1130F, 0F);
         lblMovQuantidade.Name = "lblMovQuantidade";
         lblMovQuantidade.Padding = new PaddingInfo(5, 10, 0, 0, 254F);
         lblMovQuantidade.SizeF = new SizeF(250F, 50F);
         lblMovQuantidade.StylePriority.UsePadding = false;
         lblMovQuantidade.StylePriority.UseTextAlignment = false;
         lblMovQuantidade.TextAlignment = TextAlignment.TopRight;
         // 
         // lblMovSaldoCorrente
         // 
         lblMovSaldoCorrente.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "SaldoCorrente", "{0:#,0.00##}")});
         lblMovSaldoCorrente.Dpi = 254F;
         lblMovSaldoCorrente.LocationFloat = new DevExpress.Utils.PointFloat(1380F, 0F);
         lblMovSaldoCorrente.Name = "lblMovSaldoCorrente";
         lblMovSaldoCorrente.Padding = new PaddingInfo(5, 10, 0, 0, 254F);
         lblMovSaldoCorrente.SizeF = new SizeF(240F, 50F);
         lblMovSaldoCorrente.StylePriority.UsePadding = false;
         lblMovSaldoCorrente.StylePriority.UseTextAlignment = false;
         lblMovSaldoCorrente.TextAlignment = TextAlignment.TopRight;
         // 
         // GroupFooterCliente
         // 
         GroupFooterCliente.Controls.AddRange(new XRControl[] {
            lblTotalClienteTitulo,
            lblTotalClienteVendido,
            lblTotalClienteEntregue,
            lblTotalClienteSaldo});
         GroupFooterCliente.Dpi = 254F;
         GroupFooterCliente.Font = new Font("Segoe UI Semibold", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
         GroupFooterCliente.HeightF = 64F;
         GroupFooterCliente.Level = 1;
         GroupFooterCliente.Name = "GroupFooterCliente";
         GroupFooterCliente.StylePriority.UseFont = false;
         // 
         // lblTotalClienteTitulo
         // 
         lblTotalClienteTitulo.BorderColor = Color.LightGray;
         lblTotalClienteTitulo.Borders = BorderSide.Top;
         lblTotalClienteTitulo.Dpi = 254F;
         lblTotalClienteTitulo.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
         lblTotalClienteTitulo.Name = "lblTotalClienteTitulo";
         lblTotalClienteTitulo.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
         lblTotalClienteTitulo.SizeF = new SizeF(880F, 58F);
         lblTotalClienteTitulo.StylePriority.UseBorderColor = false;
         lblTotalClienteTitulo.StylePriority.UseBorders = false;
         lblTotalClienteTitulo.Text = "Total do cliente";
         // 
         // lblTotalClienteVendido
         // 
         lblTotalClienteVendido.BorderColor = Color.LightGray;
         lblTotalClienteVendido.Borders = BorderSide.Top;
         lblTotalClienteVendido.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "QuantidadeVendida")});
         lblTotalClienteVendido.Dpi = 254F;
         lblTotalClienteVendido.LocationFloat = new DevExpress.Utils.PointFloat(880F, 0F);
         lblTotalClienteVendido.Name = "lblTotalClienteVendido";
         lblTotalClienteVendido.Padding = new PaddingInfo(5, 10, 0, 0, 254F);
         lblTotalClienteVendido.SizeF = new SizeF(250F, 58F);
         lblTotalClienteVendido.StylePriority.UseBorderColor = false;
         lblTotalClienteVendido.StylePriority.UseBorders = false;
         lblTotalClienteVendido.StylePriority.UsePadding = false;
         lblTotalClienteVendido.StylePriority.UseTextAlignment = false;
         xrSummary6.FormatString = "{0:#,0.00##}";
         xrSummary6.Running = SummaryRunning.Group;
         lblTotalClienteVendido.Summary = xrSummary6;
         lblTotalClienteVendido.TextAlignment = TextAlignment.TopRight;
         // 
         // lblTotalClienteEntregue
         // 
         lblTotalClienteEntregue.BorderColor = Color.LightGray;
         lblTotalClienteEntregue.Borders = BorderSide.Top;
         lblTotalClienteEntregue.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "QuantidadeEntregue")});
         lblTotalClienteEntregue.Dpi = 254F;
         lblTotalClienteEntregue.LocationFloat = new DevExpress.Utils.PointFloat(1130F, 0F);
         lblTotalClienteEntregue.Name = "lblTotalClienteEntregue";
         lblTotalClienteEntregue.Padding = new PaddingInfo(5, 10, 0, 0, 254F);
         lblTotalClienteEntregue.SizeF = new SizeF(250F, 58F);
         lblTotalClienteEntregue.StylePriority.UseBorderColor = false;
         lblTotalClienteEntregue.StylePriority.UseBorders = false;
         lblTotalClienteEntregue.StylePriority.UsePadding = false;
         lblTotalClienteEntregue.StylePriority.UseTextAlignment = false;
         xrSummary7.FormatString = "{0:#,0.00##}";
         xrSummary7.Running = SummaryRunning.Group;
         lblTotalClienteEntregue.Summary = xrSummary7;
         lblTotalClienteEntregue.TextAlignment = TextAlignment.TopRight;
         // 
         // lblTotalClienteSaldo
         // 
         lblTotalClienteSaldo.BorderColor = Color.LightGray;
         lblTotalClienteSaldo.Borders = BorderSide.Top;
         lblTotalClienteSaldo.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "SaldoLinha")});
         lblTotalClienteSaldo.Dpi = 254F;
         lblTotalClienteSaldo.LocationFloat = new DevExpress.Utils.PointFloat(1380F, 0F);
         lblTotalClienteSaldo.Name = "lblTotalClienteSaldo";
         lblTotalClienteSaldo.Padding = new PaddingInfo(5, 10, 0, 0, 254F);
         lblTotalClienteSaldo.SizeF = new SizeF(240F, 58F);
         lblTotalClienteSaldo.StylePriority.UseBorderColor = false;
         lblTotalClienteSaldo.StylePriority.UseBorders = false;
         lblTotalClienteSaldo.StylePriority.UsePadding = false;
         lblTotalClienteSaldo.StylePriority.UseTextAlignment = false;
         xrSummary8.FormatString = "{0:#,0.00##}";
         xrSummary8.Running = SummaryRunning.Group;
         lblTotalClienteSaldo.Summary = xrSummary8;
         lblTotalClienteSaldo.TextAlignment = TextAlignment.TopRight;
         // 
         // ReportFooter
         // 
         ReportFooter.Controls.AddRange(new XRControl[] {
            lblTotalGeralTitulo,
            lblTotalGeralVendido,
            lblTotalGeralEntregue,
            lblTotalGeralSaldo});
         ReportFooter.Dpi = 254F;
         ReportFooter.Font = new Font("Segoe UI Semibold", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
         ReportFooter.HeightF = 70F;
         ReportFooter.Name = "ReportFooter";
         ReportFooter.StylePriority.UseFont = false;
         // 
         // lblTotalGeralTitulo
         // 
         lblTotalGeralTitulo.BorderColor = Color.LightGray;
         lblTotalGeralTitulo.Borders = BorderSide.Top;
         lblTotalGeralTitulo.BorderWidth = 2F;
         lblTotalGeralTitulo.Dpi = 254F;
         lblTotalGeralTitulo.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
         lblTotalGeralTitulo.Name = "lblTotalGeralTitulo";
         lblTotalGeralTitulo.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
         lblTotalGeralTitulo.SizeF = new SizeF(880F, 68F);
         lblTotalGeralTitulo.StylePriority.UseBorderColor = false;
         lblTotalGeralTitulo.StylePriority.UseBorders = false;
         lblTotalGeralTitulo.StylePriority.UseBorderWidth = false;
         lblTotalGeralTitulo.Text = "Total geral";
         // 
         // lblTotalGeralVendido
         // 
         lblTotalGeralVendido.BorderColor = Color.LightGray;
         lblTotalGeralVendido.Borders = BorderSide.Top;
         lblTotalGeralVendido.BorderWidth = 2F;
         lblTotalGeralVendido.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "QuantidadeVendida")});
         lblTotalGeralVendido.Dpi = 254F;
         lblTotalGeralVendido.LocationFloat = new DevExpress.Utils.PointFloat(880F, 0F);
         lblTotalGeralVendido.Name = "lblTotalGeralVendido";
         lblTotalGeralVendido.Padding = new PaddingInfo(5, 10, 0, 0, 254F);
         lblTotalGeralVendido.SizeF = new SizeF(250F, 68F);
         lblTotalGeralVendido.StylePriority.UseBorderColor = false;
         lblTotalGeralVendido.StylePriority.UseBorders = false;
         lblTotalGeralVendido.StylePriority.UseBorderWidth = false;
         lblTotalGeralVendido.StylePriority.UsePadding = false;
         lblTotalGeralVendido.StylePriority.UseTextAlignment = false;
         xrSummary9.FormatString = "{0:#,0.00##}";
         xrSummary9.Running = SummaryRunning.Report;
         lblTotalGeralVendido.Summary = xrSummary9;
         lblTotalGeralVendido.TextAlignment = TextAlignment.MiddleRight;
         // 
         // lblTotalGeralEntregue
         // 
         lblTotalGeralEntregue.BorderColor = Color.LightGray;
         lblTotalGeralEntregue.Borders = BorderSide.Top;
         lblTotalGeralEntregue.BorderWidth = 2F;
         lblTotalGeralEntregue.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "QuantidadeEntregue")});
         lblTotalGeralEntregue.Dpi = 254F;
         lblTotalGeralEntregue.LocationFloat = new DevExpress.Utils.PointFloat(1130F, 0F);
         lblTotalGeralEntregue.Name = "lblTotalGeralEntregue";
         lblTotalGeralEntregue.Padding = new PaddingInfo(5, 10, 0, 0, 254F);
         lblTotalGeralEntregue.SizeF = new SizeF(250F, 68F);
         lblTotalGeralEntregue.StylePriority.UseBorderColor = false;
         lblTotalGeralEntregue.StylePriority.UseBorders = false;
         lblTotalGeralEntregue.StylePriority.UseBorderWidth = false;
         lblTotalGeralEntregue.StylePriority.UsePadding = false;
         lblTotalGeralEntregue.StylePriority.UseTextAlignment = false;
         xrSummary10.FormatString = "{0:#,0.00##}";
         xrSummary10.Running = SummaryRunning.Report;
         lblTotalGeralEntregue.Summary = xrSummary10;
         lblTotalGeralEntregue.TextAlignment = TextAlignment.MiddleRight;
         // 
         // lblTotalGeralSaldo
         // 
         lblTotalGeralSaldo.BorderColor = Color.LightGray;
         lblTotalGeralSaldo.Borders = BorderSide.Top;
         lblTotalGeralSaldo.BorderWidth = 2F;
         lblTotalGeralSaldo.DataBindings.AddRange(new XRBinding[] {
            new XRBinding("Text", null, "SaldoLinha")});
         lblTotalGeralSaldo.Dpi = 254F;
         lblTotalGeralSaldo.LocationFloat = new DevExpress.Utils.PointFloat(1380F, 0F);
         lblTotalGeralSaldo.Name = "lblTotalGeralSaldo";
         lblTotalGeralSaldo.Padding = new PaddingInfo(5, 10, 0, 0, 254F);
         lblTotalGeralSaldo.SizeF = new SizeF(240F, 68F);
         lblTotalGeralSaldo.StylePriority.UseBorderColor = false;
         lblTotalGeralSaldo.StylePriority.UseBorders = false;
         lblTotalGeralSaldo.StylePriority.UseBorderWidth = false;
         lblTotalGeralSaldo.StylePriority.UsePadding = false;
         lblTotalGeralSaldo.StylePriority.UseTextAlignment = false;
         xrSummary11.FormatString = "{0:#,0.00##}";
         xrSummary11.Running = SummaryRunning.Report;
         lblTotalGeralSaldo.Summary = xrSummary11;
         lblTotalGeralSaldo.TextAlignment = TextAlignment.MiddleRight;
         // 
         // bindingSource1
         // 
         bindingSource1.DataSource = typeof(SaldoEstoqueEntregaFuturaDto);
         // 
         // SaldoEstoqueEntregasFuturas
         // 
         Bands.AddRange(new Band[] {
            Detail,
            TopMargin,
            BottomMargin,
            PageHeader,
            GroupHeaderCliente,
            GroupHeaderProduto,
            GroupFooterCliente,
            ReportFooter});
         DataSource = bindingSource1;
         Dpi = 254F;
         Margins = new System.Drawing.Printing.Margins(0, 0, 0, 0);
         PageHeight = 2970;
         PageWidth = 2100;
         PaperKind = System.Drawing.Printing.PaperKind.A4;
         ReportUnit = ReportUnit.TenthsOfAMillimeter;
         Version = "15.2";
         ((ISupportInitialize)bindingSource1).EndInit();
         ((ISupportInitialize)this).EndInit();
      }
   }
}
