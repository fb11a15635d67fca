/*
 * Builds a landscape A4 DevExpress report that lists products grouped by state tax classification,
 * with NCM and CEST columns. The constructor creates three user parameters (quantity filter, tax
 * classification selection, sort order) and adds them to Parametros. ObterRelatorio then reads
 * those selections and fetches the groups from a remote service. It filters and sorts each group's
 * products, then binds the result as the report's DataSource. In the layout, the Detail band
 * prints the group name and column headings, and the nested DetailReport over "Produtos" prints
 * one row per product.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.Linq;
using System.Threading.Tasks;
using DevExpress.Utils;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;
using MelriRa.Application.Main.Dto.Auxiliares.Configuracoes;
using MelriRa.Application.Main.Dto.Cadastros.TributacoesEstadual;
using MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Dto.Relatorios;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Report.Events;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.ViewModels.Tipos;

namespace Otus.Modulo.Relatorios.Reports.ProdutoServico {
  public class ListaProdutosTributacoesEstaduaisComCestENcm : XtraReport, IRelatorioParametros, IRelatorioGeracaoAutomatica {
    private readonly ComboBoxViewModel _opcoesMostrarProdutos;
    private readonly ComboBoxViewModel _ordenacoesComboBox;
    private readonly SelecaoViewModel<TributacaoEstadualDto> _tributacaoEstadual;

    /// <summary>
    /// Parameters are added in a fixed order: quantity filter, tax classification selection, then
    /// ordering.
    /// </summary>
    public IList<TipoViewModelBase> Parametros { get; protected set; } = new List<TipoViewModelBase>();

    public ListaProdutosTributacoesEstaduaisComCestENcm() {
      InitializeComponent();

      var opcoes = new List<CodigoDescricaoDto> {
        new CodigoDescricaoDto {Codigo = 1, Descricao = "Com quantidade negativa"},
        new CodigoDescricaoDto {Codigo = 2, Descricao = "Com quantidade mínima atingida ou ultrapassada"},
        new CodigoDescricaoDto {Codigo = 3, Descricao = "Com quantidade mínima ultrapassada"},
        new CodigoDescricaoDto {Codigo = 4, Descricao = "Com quantidade máxima atingida ou ultrapassada"},
        new CodigoDescricaoDto {Codigo = 5, Descricao = "Com quantidade máxima ultrapassada"},
        new CodigoDescricaoDto {Codigo = 6, Descricao = "Com quantidade zerada"},
        new CodigoDescricaoDto {Codigo = 7, Descricao = "Com quantidade maior que zero"},
        new CodigoDescricaoDto {Codigo = 8, Descricao = "Todos"},
      };

      var comboBoxDto = new ComboBoxDto {Titulo = "Mostrar produtos", Opcoes = opcoes};

      _opcoesMostrarProdutos = new ComboBoxViewModel(comboBoxDto, "");
      _opcoesMostrarProdutos.ComboBox.PosicionarNoUltimo();

      Parametros.Add(_opcoesMostrarProdutos);

      // Its Referencia is passed to the service call in ObterRelatorio to choose which
      // classifications are fetched.
      _tributacaoEstadual = new SelecaoViewModel<TributacaoEstadualDto>(new SelecaoDto {Titulo = "Tributação estadual"}, "TributacaoEstadualListaView", true);

      Parametros.Add(_tributacaoEstadual);

      var opcoesOrdenarPor = new List<CodigoDescricaoDto> {
        new CodigoDescricaoDto {Codigo = 1, Descricao = "Código interno"},
        new CodigoDescricaoDto {Codigo = 2, Descricao = "Descrição"},
        new CodigoDescricaoDto {Codigo = 3, Descricao = "NCM"},
        new CodigoDescricaoDto {Codigo = 4, Descricao = "CEST"},
      };

      var opcoesOrdenarPorDto = new ComboBoxDto {Titulo = "Ordenação", Opcoes = opcoesOrdenarPor};

      _ordenacoesComboBox = new ComboBoxViewModel(opcoesOrdenarPorDto, "");

      Parametros.Add(_ordenacoesComboBox);
    }

    public string TituloRelatorio {
      get { return "Lista de produtos por tributação estadual com NCM e CEST"; }
    }

    public string SubTituloRelatorio {
      get { return string.Empty; }
    }

    public bool Retrato {
      get { return false; }
    }

    public async Task<XtraReport> ObterRelatorio() {
      // Each returned element is one tax classification carrying its own product list.
      var produtoTributacaos = await DadosSistema.GetService().Canal<IProdutoServicoRelatorioModuleService, Task<IEnumerable<ProdutoTributacaoDto>>>(x => x.ObterListaProdutosTributacaoEstadual(_tributacaoEstadual.Referencia));

      var lista = new List<ProdutoTributacaoDto>();

      foreach (var produtoTributacao in produtoTributacaos) {
        // A new DTO is built per group, and only Tributacao is copied. The filtered list goes into
        // the copy, so the service's Produtos collections are left as they came.
        var produtoTributacaoGrafico = new ProdutoTributacaoDto {Tributacao = produtoTributacao.Tributacao};

        List<ProdutoListaDto> produtosTributacaoEstadual;

        // Products whose QuantidadeMinima or QuantidadeMaxima is zero or less never pass filters 2
        // to 5. For example, with QuantidadeMinima 5 and Quantidade 5, code 2 keeps the product (5
        // >= 5) but code 3 drops it (5 > 5 is false).
        switch (_opcoesMostrarProdutos.ComboBox.ItemSelecionado.Codigo) {
          case 1:
            produtosTributacaoEstadual = produtoTributacao.Produtos.Where(produto => produto.Quantidade < 0m).ToList();
            break;
          case 2:
            produtosTributacaoEstadual = produtoTributacao.Produtos.Where(a => (a.QuantidadeMinima > 0) && (a.QuantidadeMinima >= a.Quantidade)).ToList();
            break;
          case 3:
            produtosTributacaoEstadual = produtoTributacao.Produtos.Where(a => (a.QuantidadeMinima > 0) && (a.QuantidadeMinima > a.Quantidade)).ToList();
            break;
          case 4:
            produtosTributacaoEstadual = produtoTributacao.Produtos.Where(a => (a.QuantidadeMaxima > 0) && (a.Quantidade >= a.QuantidadeMaxima)).ToList();
            break;
          case 5:
            produtosTributacaoEstadual = produtoTributacao.Produtos.Where(a => (a.QuantidadeMaxima > 0) && (a.Quantidade > a.QuantidadeMaxima)).ToList();
            break;
          case 6:
            produtosTributacaoEstadual = produtoTributacao.Produtos.Where(a => (a.Quantidade == 0)).ToList();
            break;
          case 7:
            produtosTributacaoEstadual = produtoTributacao.Produtos.Where(a => (a.Quantidade > 0)).ToList();
            break;
          default:
            produtosTributacaoEstadual = produtoTributacao.Produtos.ToList();
            break;
        }

        // Sorting is applied after filtering, so only the kept products are ordered.
        produtoTributacaoGrafico.Produtos = Ordenar(produtosTributacaoEstadual).ToListEmptyWhenNull();

        lista.Add(produtoTributacaoGrafico);
      }

      // The designer-assigned binding source is replaced by the built list, and the same instance
      // is returned as the finished report.
      DataSource = lista;
      return this;
    }

    /// <summary>
    /// Code 1 parses CodigoInterno with ToInt, so "10" sorts after "9" instead of before it as
    /// plain text would. Code 4 strips CEST to digits before parsing. Any other code keeps the
    /// order from the service. OrderBy is lazy and is only evaluated by the caller's
    /// ToListEmptyWhenNull.
    /// </summary>
    private IEnumerable<ProdutoListaDto> Ordenar(IEnumerable<ProdutoListaDto> lista) {
      switch (_ordenacoesComboBox.ComboBox.ItemSelecionado.Codigo) {
        case 1:
          return lista.OrderBy(p => p.CodigoInterno.ToInt());
        case 2:
          return lista.OrderBy(p => p.Descricao);
        case 4:
          return lista.OrderBy(p => p.CodigoEspecificadorSubstituicaoTributaria.ApenasNumeros().ToInt());
        case 3:
          return lista.OrderBy(p => p.NcmNbs.ToInt());
        default:
          return lista;
      }
    }

    public string DescricaoDetalhada {
      get { return "Relação de produtos agrupados por tributação estadual com informação de NCM e CEST."; }
    }

    private bool _favorito;

    public bool Favorito {
      get { return _favorito; }
      // Every assignment publishes FavoritouRelatorioEvent, even when the value is unchanged.
      set {
        _favorito = value;

        DadosSistema.GetEventPublisher().Publish(new FavoritouRelatorioEvent(this, value));
      }
    }

    #region Componentes designer

    private const int OrdenarCodigoInterno = 1;
    private const int OrdenarDescricao = 2;
    private const int OrdenarNCM = 3;
    private const int OrdenarCEST = 4;

    private IContainer components;
    private DetailBand Detail;
    private TopMarginBand TopMargin;
    private BottomMarginBand BottomMargin;
    private System.Windows.Forms.BindingSource bindingSource1;
    private XRLabel xrLabel1;
    private XRLabel xrLabel10;
    private XRLabel xrLabel14;
    private XRLabel lblTituloDescricao;
    private XRLabel lblTituloUnidade;
    private XRLabel lblTituloCusto;
    private XRLabel lblTituloVenda;
    private XRLabel lblTituloQuantidade;
    private DetailReportBand DetailReport;
    private DetailBand Detail1;
    private XRLabel xrLabel7;
    private XRLabel xrLabel6;
    private XRLabel xrLabel5;
    private XRLabel xrLabel4;
    private XRLabel xrLabel3;
    private XRLabel xrLabel2;
    private XRLabel xrLabel8;
    private FormattingRule formattingRule1;
    private XRLabel xrLabel11;
    private XRLabel xrLabel9;
    private XRLine xrLine2;
    private XRLabel xrLabel13;
    private XRLabel xrLabel12;

    /// <summary>
    /// Disposes the designer container that owns bindingSource1.
    /// </summary>
    protected override void Dispose(bool disposing) {
      if (disposing && components != null) {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    /// <summary>
    /// Sizes are in tenths of a millimetre at Dpi 254, so PageWidth 2970 by PageHeight 2100 is A4
    /// in landscape, with zero margins. Each heading in Detail shares its x position and width with
    /// the matching product label in Detail1 so the columns line up. For example, NCM sits at
    /// 2422.125 with width 242.9169 in both bands.
    /// </summary>
    private void InitializeComponent() {
      components = new Container();
      Detail = new DetailBand();
      xrLabel11 = new XRLabel();
      xrLabel9 = new XRLabel();
      xrLine2 = new XRLine();
      xrLabel10 = new XRLabel();
      xrLabel14 = new XRLabel();
      lblTituloDescricao = new XRLabel();
      lblTituloUnidade = new XRLabel();
      lblTituloCusto = new XRLabel();
      lblTituloVenda = new XRLabel();
      lblTituloQuantidade = new XRLabel();
      xrLabel1 = new XRLabel();
      TopMargin = new TopMarginBand();
      BottomMargin = new BottomMarginBand();
      DetailReport = new DetailReportBand();
      Detail1 = new DetailBand();
      xrLabel13 = new XRLabel();
      xrLabel12 = new XRLabel();
      xrLabel8 = new XRLabel();
      xrLabel7 = new XRLabel();
      xrLabel6 = new XRLabel();
      xrLabel5 = new XRLabel();
      xrLabel4 = new XRLabel();
      xrLabel3 = new XRLabel();
      xrLabel2 = new XRLabel();
      bindingSource1 = new System.Windows.Forms.BindingSource(components);
      formattingRule1 = new FormattingRule();
      ((ISupportInitialize) bindingSource1).BeginInit();
      ((ISupportInitialize) this).BeginInit();
      // 
      // Detail
      // 
      Detail.Controls.AddRange(new XRControl[] {xrLabel11, xrLabel9, xrLine2, xrLabel10, xrLabel14, lblTituloDescricao, lblTituloUnidade, lblTituloCusto, lblTituloVenda, lblTituloQuantidade, xrLabel1});
      Detail.Dpi = 254F;
      Detail.HeightF = 124.7708F;
      Detail.Name = "Detail";
      Detail.Padding = new PaddingInfo(0, 0, 0, 0, 254F);
      Detail.TextAlignment = TextAlignment.TopLeft;
      // 
      // xrLabel11
      // 
      xrLabel11.Borders = BorderSide.None;
      xrLabel11.Dpi = 254F;
      xrLabel11.Font = new Font("Segoe UI", 12F);
      xrLabel11.LocationFloat = new PointFloat(2422.125F, 60.04163F);
      xrLabel11.Name = "xrLabel11";
      xrLabel11.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
      xrLabel11.SizeF = new SizeF(242.9169F, 56.75001F);
      xrLabel11.StylePriority.UseBorders = false;
      xrLabel11.StylePriority.UseFont = false;
      xrLabel11.StylePriority.UseTextAlignment = false;
      xrLabel11.Text = "NCM";
      xrLabel11.TextAlignment = TextAlignment.TopCenter;
      // 
      // xrLabel9
      // 
      xrLabel9.Borders = BorderSide.None;
      xrLabel9.Dpi = 254F;
      xrLabel9.Font = new Font("Segoe UI", 12F);
      xrLabel9.LocationFloat = new PointFloat(2665.042F, 60.04163F);
      xrLabel9.Name = "xrLabel9";
      xrLabel9.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
      xrLabel9.SizeF = new SizeF(279.959F, 56.75001F);
      xrLabel9.StylePriority.UseBorders = false;
      xrLabel9.StylePriority.UseFont = false;
      xrLabel9.StylePriority.UseTextAlignment = false;
      xrLabel9.Text = "CEST";
      xrLabel9.TextAlignment = TextAlignment.TopCenter;
      // 
      // xrLine2
      // 
      xrLine2.Dpi = 254F;
      xrLine2.LineWidth = 3;
      xrLine2.LocationFloat = new PointFloat(0F, 117.5F);
      xrLine2.Name = "xrLine2";
      xrLine2.SizeF = new SizeF(2967F, 7.27084F);
      // 
      // xrLabel10
      // 
      xrLabel10.Borders = BorderSide.None;
      xrLabel10.Dpi = 254F;
      xrLabel10.Font = new Font("Segoe UI", 12F);
      xrLabel10.LocationFloat = new PointFloat(0F, 60.04164F);
      xrLabel10.Name = "xrLabel10";
      xrLabel10.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
      xrLabel10.SizeF = new SizeF(219.8958F, 56.75F);
      xrLabel10.StylePriority.UseBorders = false;
      xrLabel10.StylePriority.UseFont = false;
      xrLabel10.StylePriority.UseTextAlignment = false;
      xrLabel10.Text = "Código";
      xrLabel10.TextAlignment = TextAlignment.TopLeft;
      // 
      // xrLabel14
      // 
      xrLabel14.Borders = BorderSide.None;
      xrLabel14.Dpi = 254F;
      xrLabel14.Font = new Font("Segoe UI", 12F);
      xrLabel14.LocationFloat = new PointFloat(222.0829F, 60.04164F);
      xrLabel14.Name = "xrLabel14";
      xrLabel14.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
      xrLabel14.SizeF = new SizeF(304.2709F, 56.75001F);
      xrLabel14.StylePriority.UseBorders = false;
      xrLabel14.StylePriority.UseFont = false;
      xrLabel14.Text = "Barras";
      // 
      // lblTituloDescricao
      // 
      lblTituloDescricao.Borders = BorderSide.None;
      lblTituloDescricao.Dpi = 254F;
      lblTituloDescricao.Font = new Font("Segoe UI", 12F);
      lblTituloDescricao.LocationFloat = new PointFloat(526.3538F, 60.04164F);
      lblTituloDescricao.Name = "lblTituloDescricao";
      lblTituloDescricao.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
      lblTituloDescricao.SizeF = new SizeF(1115.645F, 56.75001F);
      lblTituloDescricao.StylePriority.UseBorders = false;
      lblTituloDescricao.StylePriority.UseFont = false;
      lblTituloDescricao.StylePriority.UseTextAlignment = false;
      lblTituloDescricao.Text = "Descrição";
      lblTituloDescricao.TextAlignment = TextAlignment.TopLeft;
      // 
      // lblTituloUnidade
      // 
      lblTituloUnidade.Borders = BorderSide.None;
      lblTituloUnidade.Dpi = 254F;
      lblTituloUnidade.Font = new Font("Segoe UI", 12F);
      lblTituloUnidade.LocationFloat = new PointFloat(1641.999F, 60.04164F);
      lblTituloUnidade.Name = "lblTituloUnidade";
      lblTituloUnidade.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
      lblTituloUnidade.SizeF = new SizeF(114.4581F, 56.75001F);
      lblTituloUnidade.StylePriority.UseBorders = false;
      lblTituloUnidade.StylePriority.UseFont = false;
      lblTituloUnidade.StylePriority.UseTextAlignment = false;
      lblTituloUnidade.Text = "Un";
      lblTituloUnidade.TextAlignment = TextAlignment.TopCenter;
      // 
      // lblTituloCusto
      // 
      lblTituloCusto.Borders = BorderSide.None;
      lblTituloCusto.Dpi = 254F;
      lblTituloCusto.Font = new Font("Segoe UI", 12F);
      lblTituloCusto.LocationFloat = new PointFloat(1756.457F, 60.04164F);
      lblTituloCusto.Multiline = true;
      lblTituloCusto.Name = "lblTituloCusto";
      lblTituloCusto.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
      lblTituloCusto.SizeF = new SizeF(222.7506F, 56.75001F);
      lblTituloCusto.StylePriority.UseBorders = false;
      lblTituloCusto.StylePriority.UseFont = false;
      lblTituloCusto.StylePriority.UseTextAlignment = false;
      lblTituloCusto.Text = "Custo";
      lblTituloCusto.TextAlignment = TextAlignment.TopRight;
      // 
      // lblTituloVenda
      // 
      lblTituloVenda.Borders = BorderSide.None;
      lblTituloVenda.Dpi = 254F;
      lblTituloVenda.Font = new Font("Segoe UI", 12F);
      lblTituloVenda.LocationFloat = new PointFloat(1979.208F, 60.04164F);
      lblTituloVenda.Name = "lblTituloVenda";
      lblTituloVenda.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
      lblTituloVenda.SizeF = new SizeF(200F, 56.75001F);
      lblTituloVenda.StylePriority.UseBorders = false;
      lblTituloVenda.StylePriority.UseFont = false;
      lblTituloVenda.StylePriority.UseTextAlignment = false;
      lblTituloVenda.Text = " Venda";
      lblTituloVenda.TextAlignment = TextAlignment.TopRight;
      // 
      // lblTituloQuantidade
      // 
      lblTituloQuantidade.Borders = BorderSide.None;
      lblTituloQuantidade.Dpi = 254F;
      lblTituloQuantidade.Font = new Font("Segoe UI", 12F);
      lblTituloQuantidade.LocationFloat = new PointFloat(2179.208F, 60.04164F);
      lblTituloQuantidade.Name = "lblTituloQuantidade";
      lblTituloQuantidade.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
      lblTituloQuantidade.SizeF = new SizeF(242.9169F, 56.75001F);
      lblTituloQuantidade.StylePriority.UseBorders = false;
      lblTituloQuantidade.StylePriority.UseFont = false;
      lblTituloQuantidade.StylePriority.UseTextAlignment = false;
      lblTituloQuantidade.Text = "Qtde";
      lblTituloQuantidade.TextAlignment = TextAlignment.TopCenter;
      // 
      // xrLabel1
      // 
      xrLabel1.DataBindings.AddRange(new XRBinding[] {new XRBinding("Text", null, "Tributacao")});
      xrLabel1.Dpi = 254F;
      xrLabel1.Font = new Font("Segoe UI Semibold", 12F, FontStyle.Regular, GraphicsUnit.Point, 0);
      xrLabel1.LocationFloat = new PointFloat(0F, 0F);
      xrLabel1.Name = "xrLabel1";
      xrLabel1.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
      xrLabel1.SizeF = new SizeF(2227.792F, 58.42F);
      xrLabel1.StylePriority.UseFont = false;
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
      DetailReport.Bands.AddRange(new Band[] {Detail1});
      DetailReport.DataMember = "Produtos";
      DetailReport.DataSource = bindingSource1;
      DetailReport.Dpi = 254F;
      DetailReport.Level = 0;
      DetailReport.Name = "DetailReport";
      // 
      // Detail1
      // 
      Detail1.Controls.AddRange(new XRControl[] {xrLabel13, xrLabel12, xrLabel8, xrLabel7, xrLabel6, xrLabel5, xrLabel4, xrLabel3, xrLabel2});
      Detail1.Dpi = 254F;
      Detail1.HeightF = 60.85417F;
      Detail1.Name = "Detail1";
      // 
      // xrLabel13
      // 
      xrLabel13.DataBindings.AddRange(new XRBinding[] {new XRBinding("Text", null, "Produtos.CodigoEspecificadorSubstituicaoTributaria")});
      xrLabel13.Dpi = 254F;
      xrLabel13.LocationFloat = new PointFloat(2665.042F, 0F);
      xrLabel13.Name = "xrLabel13";
      xrLabel13.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
      xrLabel13.SizeF = new SizeF(279.9585F, 58.42F);
      xrLabel13.StylePriority.UseTextAlignment = false;
      xrLabel13.TextAlignment = TextAlignment.TopCenter;
      // 
      // xrLabel12
      // 
      xrLabel12.DataBindings.AddRange(new XRBinding[] {new XRBinding("Text", null, "Produtos.NcmNbs")});
      xrLabel12.Dpi = 254F;
      xrLabel12.LocationFloat = new PointFloat(2422.125F, 0F);
      xrLabel12.Name = "xrLabel12";
      xrLabel12.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
      xrLabel12.SizeF = new SizeF(242.9169F, 58.42F);
      xrLabel12.StylePriority.UseTextAlignment = false;
      xrLabel12.TextAlignment = TextAlignment.TopCenter;
      // 
      // xrLabel8
      // 
      xrLabel8.DataBindings.AddRange(new XRBinding[] {new XRBinding("Text", null, "Produtos.Quantidade", "{0:n3}")});
      xrLabel8.Dpi = 254F;
      xrLabel8.LocationFloat = new PointFloat(2179.208F, 0F);
      xrLabel8.Name = "xrLabel8";
      xrLabel8.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
      xrLabel8.SizeF = new SizeF(242.9169F, 58.42F);
      xrLabel8.StylePriority.UseTextAlignment = false;
      xrLabel8.Text = "xrLabel8";
      xrLabel8.TextAlignment = TextAlignment.TopCenter;
      // 
      // xrLabel7
      // 
      xrLabel7.DataBindings.AddRange(new XRBinding[] {new XRBinding("Text", null, "Produtos.PrecoVenda", "{0:n2}")});
      xrLabel7.Dpi = 254F;
      xrLabel7.LocationFloat = new PointFloat(1979.208F, 0F);
      xrLabel7.Name = "xrLabel7";
      xrLabel7.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
      xrLabel7.SizeF = new SizeF(200.0001F, 58.42F);
      xrLabel7.StylePriority.UseTextAlignment = false;
      xrLabel7.Text = "xrLabel7";
      xrLabel7.TextAlignment = TextAlignment.TopRight;
      // 
      // xrLabel6
      // 
      xrLabel6.DataBindings.AddRange(new XRBinding[] {new XRBinding("Text", null, "Produtos.PrecoCusto", "{0:n2}")});
      xrLabel6.Dpi = 254F;
      xrLabel6.LocationFloat = new PointFloat(1756.457F, 0F);
      xrLabel6.Name = "xrLabel6";
      xrLabel6.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
      xrLabel6.SizeF = new SizeF(222.7504F, 58.42F);
      xrLabel6.StylePriority.UseTextAlignment = false;
      xrLabel6.Text = "xrLabel6";
      xrLabel6.TextAlignment = TextAlignment.TopRight;
      // 
      // xrLabel5
      // 
      xrLabel5.DataBindings.AddRange(new XRBinding[] {new XRBinding("Text", null, "Produtos.UnidadeMedida")});
      xrLabel5.Dpi = 254F;
      xrLabel5.LocationFloat = new PointFloat(1641.999F, 0F);
      xrLabel5.Name = "xrLabel5";
      xrLabel5.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
      xrLabel5.SizeF = new SizeF(114.4581F, 58.42F);
      xrLabel5.StylePriority.UseTextAlignment = false;
      xrLabel5.Text = "xrLabel5";
      xrLabel5.TextAlignment = TextAlignment.TopCenter;
      // 
      // xrLabel4
      // 
      xrLabel4.DataBindings.AddRange(new XRBinding[] {new XRBinding("Text", null, "Produtos.Descricao")});
      xrLabel4.Dpi = 254F;
      xrLabel4.LocationFloat = new PointFloat(526.3538F, 0F);
      xrLabel4.Name = "xrLabel4";
      xrLabel4.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
      xrLabel4.SizeF = new SizeF(1115.645F, 58.42F);
      xrLabel4.Text = "xrLabel4";
      // 
      // xrLabel3
      // 
      xrLabel3.DataBindings.AddRange(new XRBinding[] {new XRBinding("Text", null, "Produtos.CodigoBarras")});
      xrLabel3.Dpi = 254F;
      xrLabel3.LocationFloat = new PointFloat(222.0829F, 0F);
      xrLabel3.Name = "xrLabel3";
      xrLabel3.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
      xrLabel3.SizeF = new SizeF(304.2708F, 58.42F);
      xrLabel3.Text = "xrLabel3";
      // 
      // xrLabel2
      // 
      xrLabel2.DataBindings.AddRange(new XRBinding[] {new XRBinding("Text", null, "Produtos.CodigoInterno")});
      xrLabel2.Dpi = 254F;
      xrLabel2.LocationFloat = new PointFloat(0F, 0F);
      xrLabel2.Name = "xrLabel2";
      xrLabel2.Padding = new PaddingInfo(5, 5, 0, 0, 254F);
      xrLabel2.SizeF = new SizeF(219.8958F, 58.42F);
      xrLabel2.Text = "xrLabel2";
      // 
      // bindingSource1
      // 
      bindingSource1.DataSource = typeof(ProdutoTributacaoDto);
      // 
      // formattingRule1
      // 
      formattingRule1.Condition = "[CamposPersonalizados].Count()>0";
      formattingRule1.DataMember = "Produtos";
      formattingRule1.Formatting.Visible = DefaultBoolean.True;
      formattingRule1.Name = "formattingRule1";
      // 
      // ListaProdutosTributacoesEstaduaisComCestENcm
      // 
      Bands.AddRange(new Band[] {Detail, TopMargin, BottomMargin, DetailReport});
      DataSource = bindingSource1;
      Dpi = 254F;
      Font = new Font("Segoe UI", 10F);
      FormattingRuleSheet.AddRange(new FormattingRule[] {formattingRule1});
      Landscape = true;
      Margins = new Margins(0, 0, 0, 0);
      PageHeight = 2100;
      PageWidth = 2970;
      PaperKind = PaperKind.A4;
      ReportUnit = ReportUnit.TenthsOfAMillimeter;
      Version = "15.2";
      ((ISupportInitialize) bindingSource1).EndInit();
      ((ISupportInitialize) this).EndInit();
    }

    #endregion
  }
}
