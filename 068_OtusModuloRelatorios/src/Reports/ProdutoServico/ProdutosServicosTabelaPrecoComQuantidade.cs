/*
 * Builds a landscape pivot-grid report that lists each product or service with its stock quantity
 * and sale price, plus one column per price table holding that table's price. The constructor
 * fills Parametros with four parameter view models: product type, item type, price tables and
 * ordering. The caller fills these in before calling ObterRelatorio. ObterRelatorio reads them,
 * fetches rows from the remote report service, and passes them to Ordenar, which stamps every row
 * of a product with the same Ordem index. The grid's custom sort on the code field then compares
 * those Ordem values, so the printed row order follows the chosen ordering.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.Linq;
using System.Threading.Tasks;
using DevExpress.Data;
using DevExpress.DataAccess.ObjectBinding;
using DevExpress.Utils;
using DevExpress.XtraPivotGrid;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;
using DevExpress.XtraReports.UI.PivotGrid;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Models;
using MelriRa.Application.Main.Dto.Auxiliares.Configuracoes;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Application.Main.Dto.Cadastros.TabelasPreco;
using MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo;
using MelriRa.Infrastructure.Crosscutting.Report.Events;
using MelriRa.Infrastructure.Crosscutting.ValueObject;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.TiposItem;
using Otus.Infraestrutura.ViewModels.Tipos;

namespace Otus.Modulo.Relatorios.Reports.ProdutoServico
{
    /// <summary>
    /// Classe ProdutosServicosTabelaPrecoComQuantidade.
    /// Implementa os <see cref="DevExpress.XtraReports.UI.XtraReport" />
    /// Implementa os <see cref="Otus.Infraestrutura.Interfaces.IRelatorioParametros" />
    /// </summary>
    /// <seealso cref="DevExpress.XtraReports.UI.XtraReport" />
    /// <seealso cref="Otus.Infraestrutura.Interfaces.IRelatorioParametros" />
    public class ProdutosServicosTabelaPrecoComQuantidade : DevExpress.XtraReports.UI.XtraReport, IRelatorioParametros, IViewModelItemImprimirRelatorio, IViewModelImprimir, IDisposable, IRelatorioGeracaoAutomatica
    {
        /// <summary>
        /// The _tipos produto servico
        /// </summary>
        private readonly ComboBoxViewModel _tiposProdutoServico;
        /// <summary>
        /// The _tabela preco
        /// </summary>
        private readonly SelecaoListViewModel<TabelaPrecoDto> _tabelaPreco;
        /// <summary>
        /// The _ordenacao
        /// </summary>
        private readonly ComboBoxViewModel _ordenacao;
        /// <summary>
        /// The _tipo itens
        /// </summary>
        private readonly ComboBoxViewModel _tipoItensComboBox;

        /// <summary>
        /// Codes for the ordering combo, also used as the switch cases in Ordenar; OrdemDescricao
        /// and any unknown code fall to the default branch, which sorts by description.
        /// </summary>
        private const int OrdemDescricao = 0;
        private const int OrdemCodigoInterno = 1;
        private const int OrdemPrecoVendaOrdemCrescente = 2;
        private const int OrdemPrecoVendaOrdemDecrescente = 3;

        /// <summary>
        /// Owns objectDataSource1 so that Dispose can release it.
        /// </summary>
        private IContainer components;
        private DetailBand Detail;
        private TopMarginBand TopMargin;
        private BottomMarginBand BottomMargin;
        private ObjectDataSource objectDataSource1;
        /// <summary>
        /// Pivot grid bound first to objectDataSource1 at design time, then to the ordered row list
        /// in ObterRelatorio.
        /// </summary>
        private XRPivotGrid grid;
        private XRPivotGridField fieldCodigoInterno1;
        private XRPivotGridField fieldDescricao1;
        private XRPivotGridField fieldQuantidade;
        private XRPivotGridField fieldPrecoVenda1;
        private XRPivotGridField fieldTabelaPrecoDescricao1;
        private XRPivotGridField fieldTabelaPrecoPreco1;

        /// <summary>
        /// Gets or sets the parametros.
        /// </summary>
        /// <value>The parametros.</value>
        public IList<TipoViewModelBase> Parametros { get; set; } = new List<TipoViewModelBase>();

        /// <summary>
        /// Initializes a new instance of the <see cref="ProdutosServicosTabelaPrecoComQuantidade" /> class.
        /// </summary>
        public ProdutosServicosTabelaPrecoComQuantidade()
        {
            InitializeComponent();

            // Codigo keeps the enum's integer value so ObterRelatorio can cast the selected code
            // back to TipoProdutoServico.
            var tipos = HelperEnum.ObterParDeValores<TipoProdutoServico>()
               .Select(x => new CodigoDescricaoDto
               {
                   Codigo = (int)x.Value,
                   Descricao = x.Key
               });

            _tiposProdutoServico = new ComboBoxViewModel(new ComboBoxDto { Titulo = "Tipo", Opcoes = tipos }, "");
            Parametros.Add(_tiposProdutoServico);


            var gruposItemList = ValueObjectService<TipoItem, TipoItemValueObjectRepository>.ObterTodos()
                .Select(x => new CodigoDescricaoDto
                {
                    Codigo = x.Codigo,
                    Descricao = x.Descricao
                }).ToList();

            // The -1 entry is appended after the fetched item types, so it is the last option; the
            // code -1 is passed to the service unchanged.
            gruposItemList.Add(new CodigoDescricaoDto { Codigo = -1, Descricao = "Todos" });

            _tipoItensComboBox = new ComboBoxViewModel(new ComboBoxDto { Titulo = "Tipo item", Opcoes = gruposItemList }, "");
            _tipoItensComboBox.ComboBox.PosicionarNoUltimo();

            Parametros.Add(_tipoItensComboBox);

            // The Id of every entry in this list is sent to the service; the list may be empty.
            _tabelaPreco = new SelecaoListViewModel<TabelaPrecoDto>(new SelecaoDto { Titulo = "Tabela de preço" }, "TabelaPrecoListaView", true);
            Parametros.Add(_tabelaPreco);

            var tiposOrdenacao = new[]
            {
                new CodigoDescricaoDto {Codigo = OrdemDescricao, Descricao = "Descrição"},
                new CodigoDescricaoDto {Codigo = OrdemCodigoInterno, Descricao = "Código interno"},
                new CodigoDescricaoDto {Codigo = OrdemPrecoVendaOrdemCrescente, Descricao = "Preço de venda (crescente)"},
                new CodigoDescricaoDto {Codigo = OrdemPrecoVendaOrdemDecrescente, Descricao = "Preço de venda (decrescente)"}
            };

            _ordenacao = new ComboBoxViewModel(new ComboBoxDto { Titulo = "Ordenação", Opcoes = tiposOrdenacao }, "");
            Parametros.Add(_ordenacao);
        }

        /// <summary>
        /// Gets the titulo relatorio.
        /// </summary>
        /// <value>The titulo relatorio.</value>
        public string TituloRelatorio => "Lista de tabelas de preço com quantidade";

        /// <summary>
        /// Gets the sub titulo relatorio.
        /// </summary>
        /// <value>The sub titulo relatorio.</value>
        public string SubTituloRelatorio => $"Tipo: {_tiposProdutoServico.ComboBox.ItemSelecionado.Descricao}";

        /// <summary>
        /// Gets a value indicating whether [retrato].
        /// </summary>
        /// <value><c>true</c> if [retrato]; otherwise, <c>false</c>.</value>
        public bool Retrato => false;

        /// <summary>
        /// Gets the descricao detalhada.
        /// </summary>
        /// <value>The descricao detalhada.</value>
        public string DescricaoDetalhada =>
            "Listagem com os preços das tabelas de preço por produto, mostrando a quantidade em estoque. " +
            "Caso não informar tabela de preço, irá gerar de todas as tabelas de preços ativas.";

        /// <summary>
        /// Backing field for Favorito.
        /// </summary>
        private bool _favorito;
        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="ProdutosServicosTabelaPrecoComQuantidade" /> is favorito.
        /// </summary>
        /// <value><c>true</c> if favorito; otherwise, <c>false</c>.</value>
        public bool Favorito
        {
            get { return _favorito; }
            set
            {
                _favorito = value;
                // Every assignment publishes the event, even when the value does not change.
                DadosSistema.GetEventPublisher().Publish(new FavoritouRelatorioEvent(this, value));
            }
        }

        /// <summary>
        /// Obters the relatorio.
        /// </summary>
        /// <returns>Task&lt;XtraReport&gt;.</returns>
        public async Task<XtraReport> ObterRelatorio()
        {
            // Each combo must have an ItemSelecionado here, otherwise reading Codigo fails; the
            // same applies to SubTituloRelatorio.
            var rows = await DadosSistema.GetService()
                .Canal((IProdutoServicoRelatorioModuleService x) => x.ObterRelatorioProdutosServicosTabelaPreco(_tabelaPreco.Lista.Select(i => i.Id), (TipoProdutoServico)_tiposProdutoServico.ComboBox.ItemSelecionado.Codigo, _tipoItensComboBox.ComboBox.ItemSelecionado.Codigo));

            // Subscribed before the data source is assigned, because fieldCodigoInterno1 uses
            // PivotSortMode.Custom and depends on this handler for its row order.
            grid.CustomFieldSort += GridOnCustomFieldSort;

            // Replaces the designer's objectDataSource1 with the in-memory list whose Ordem values
            // are already set.
            grid.DataSource = Ordenar(rows);

            // Sizes the columns to the loaded data before the report is returned.
            grid.BestFit();
            return this;
        }

        /// <summary>
        /// Ordenars the specified lista.
        /// </summary>
        /// <param name="lista">The lista.</param>
        /// <returns>IEnumerable&lt;RelatorioProdutoServicoTabelaPrecoDto&gt;.</returns>
        private IEnumerable<RelatorioProdutoServicoTabelaPrecoDto> Ordenar(IEnumerable<RelatorioProdutoServicoTabelaPrecoDto> lista)
        {
            // One group per CodigoInterno; a product priced in several tables has one row per
            // table in its group.
            var codidosInternos = lista.GroupBy(x => x.CodigoInterno).ToListEmptyWhenNull();
            switch (_ordenacao.ComboBox.ItemSelecionado.Codigo)
            {
                // Keys are converted with ToInt so codes sort numerically: groups "10" and "2"
                // become 2 then 10, so the "2" rows get Ordem 0 and both "10" rows get Ordem 1.
                case OrdemCodigoInterno:
                    return codidosInternos
                        .OrderBy(x => x.Key.ToInt())
                        .SelectMany((item, i) => item.Select(x =>
                        {
                            // Mutates the DTOs in place, and every row in a group gets the group's
                            // position i, so the pivot keeps a product's rows together.
                            x.Ordem = i;
                            return x;
                        })).ToList();
                case OrdemPrecoVendaOrdemCrescente:
                    // PrecoVenda is taken from the first row of each group; a group always has at
                    // least one row, so FirstOrDefault is never null here.
                    return codidosInternos
                        .OrderBy(x => x.FirstOrDefault().PrecoVenda)
                        .SelectMany((item, i) => item.Select(x =>
                        {
                            x.Ordem = i;
                            return x;
                        })).ToList();
                case OrdemPrecoVendaOrdemDecrescente:
                    return codidosInternos
                        .OrderByDescending(x => x.FirstOrDefault().PrecoVenda)
                        .SelectMany((item, i) => item.Select(x =>
                        {
                            x.Ordem = i;
                            return x;
                        })).ToList();
                // Handles OrdemDescricao and any code not matched above, sorting groups by the
                // first row's Descricao.
                default:
                    return codidosInternos
                        .OrderBy(x => x.FirstOrDefault().Descricao)
                        .SelectMany((item, i) => item.Select(x =>
                        {
                            x.Ordem = i;
                            return x;
                        })).ToList();
            }
        }

        /// <summary>
        /// Gridons the custom field sort.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="PivotGridCustomFieldSortEventArgs"/> instance containing the event data.</param>
        private void GridOnCustomFieldSort(object sender, PivotGridCustomFieldSortEventArgs e)
        {
            // Reads Ordem from the underlying rows by column name, so this string must match the
            // DTO property name.
            var v1 = e.GetListSourceColumnValue(e.ListSourceRowIndex1, "Ordem");
            var v2 = e.GetListSourceColumnValue(e.ListSourceRowIndex2, "Ordem");

            // Comparer.Default compares the two boxed Ordem values; Handled tells the grid to use
            // this result instead of its own value comparison.
            e.Result = Comparer.Default.Compare(v1, v2);
            e.Handled = true;
        }

        /// <summary>
        /// Releases the resources used by the report.
        /// </summary>
        /// <param name="disposing"><c>true</c> to release managed resources.</param>
        protected override void Dispose(bool disposing)
        {
            // components holds objectDataSource1, so disposing it releases the data source along
            // with the report.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. CodigoInterno, Descricao, Quantidade and PrecoVenda are row fields,
        /// TabelaPrecoDescricao is the column field, and TabelaPrecoPreco fills the cells, so each
        /// price table becomes a column. All totals and grand totals are hidden. Units are tenths
        /// of a millimetre at 254 dpi, on a custom landscape page of 2770 by 2100 with zero
        /// margins. Only the code field uses custom sorting.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            Detail = new DetailBand();
            grid = new XRPivotGrid();
            objectDataSource1 = new ObjectDataSource(components);
            fieldCodigoInterno1 = new XRPivotGridField();
            fieldDescricao1 = new XRPivotGridField();
            fieldQuantidade = new XRPivotGridField();
            fieldPrecoVenda1 = new XRPivotGridField();
            fieldTabelaPrecoDescricao1 = new XRPivotGridField();
            fieldTabelaPrecoPreco1 = new XRPivotGridField();
            TopMargin = new TopMarginBand();
            BottomMargin = new BottomMarginBand();
            ((ISupportInitialize)objectDataSource1).BeginInit();
            ((ISupportInitialize)this).BeginInit();
            // 
            // Detail
            // 
            Detail.Controls.AddRange(new XRControl[] { grid });
            Detail.Dpi = 254F;
            Detail.HeightF = 129.6458F;
            Detail.MultiColumn.Mode = MultiColumnMode.UseColumnCount;
            Detail.Name = "Detail";
            Detail.Padding = new PaddingInfo(0, 0, 0, 0, 254F);
            Detail.TextAlignment = TextAlignment.TopLeft;
            // 
            // grid
            // 
            grid.Appearance.Cell.BackColor = Color.White;
            grid.Appearance.Cell.BorderColor = Color.Black;
            grid.Appearance.Cell.Font = new Font("Segoe UI", 10F);
            grid.Appearance.Cell.ForeColor = Color.Black;
            grid.Appearance.CustomTotalCell.Font = new Font("Segoe UI Semibold", 11F);
            grid.Appearance.FieldHeader.BackColor = Color.White;
            grid.Appearance.FieldHeader.BorderColor = Color.Black;
            grid.Appearance.FieldHeader.Font = new Font("Segoe UI Semibold", 11F);
            grid.Appearance.FieldHeader.ForeColor = Color.Black;
            grid.Appearance.FieldHeader.TextHorizontalAlignment = HorzAlignment.Center;
            grid.Appearance.FieldHeader.TextVerticalAlignment = VertAlignment.Center;
            grid.Appearance.FieldHeader.Trimming = StringTrimming.Character;
            grid.Appearance.FieldHeader.WordWrap = true;
            grid.Appearance.FieldValue.BackColor = Color.White;
            grid.Appearance.FieldValue.BorderColor = Color.Black;
            grid.Appearance.FieldValue.Font = new Font("Segoe UI", 10F);
            grid.Appearance.FieldValue.ForeColor = Color.Black;
            grid.Appearance.FieldValue.TextHorizontalAlignment = HorzAlignment.Center;
            grid.Appearance.FieldValue.TextVerticalAlignment = VertAlignment.Center;
            grid.Appearance.FieldValueGrandTotal.BackColor = Color.White;
            grid.Appearance.FieldValueGrandTotal.BorderColor = Color.Black;
            grid.Appearance.FieldValueGrandTotal.Font = new Font("Segoe UI Semibold", 11F);
            grid.Appearance.FieldValueGrandTotal.ForeColor = Color.Black;
            grid.Appearance.FieldValueTotal.BackColor = Color.White;
            grid.Appearance.FieldValueTotal.BorderColor = Color.Black;
            grid.Appearance.FieldValueTotal.Font = new Font("Segoe UI Semibold", 11F);
            grid.Appearance.FieldValueTotal.ForeColor = Color.Black;
            grid.Appearance.GrandTotalCell.BackColor = Color.White;
            grid.Appearance.GrandTotalCell.BorderColor = Color.Black;
            grid.Appearance.GrandTotalCell.Font = new Font("Segoe UI Semibold", 11F);
            grid.Appearance.GrandTotalCell.ForeColor = Color.Black;
            grid.Appearance.Lines.BackColor = Color.White;
            grid.Appearance.Lines.BorderColor = Color.Black;
            grid.Appearance.Lines.Font = new Font("Segoe UI Semibold", 11F);
            grid.Appearance.Lines.ForeColor = Color.Black;
            grid.Appearance.TotalCell.Font = new Font("Segoe UI Semibold", 11F);
            grid.Appearance.TotalCell.ForeColor = Color.Transparent;
            grid.DataSource = objectDataSource1;
            grid.Dpi = 254F;
            grid.Fields.AddRange(new XRPivotGridField[] { fieldCodigoInterno1, fieldDescricao1, fieldQuantidade, fieldPrecoVenda1, fieldTabelaPrecoDescricao1, fieldTabelaPrecoPreco1 });
            grid.LocationFloat = new PointFloat(0F, 0F);
            grid.Name = "grid";
            grid.OptionsPrint.FilterSeparatorBarPadding = 3;
            grid.OptionsPrint.PrintColumnHeaders = DefaultBoolean.False;
            grid.OptionsPrint.PrintDataHeaders = DefaultBoolean.False;
            grid.OptionsPrint.PrintFilterHeaders = DefaultBoolean.False;
            grid.OptionsPrint.PrintHeadersOnEveryPage = true;
            grid.OptionsPrint.PrintHorzLines = DefaultBoolean.True;
            grid.OptionsPrint.PrintRowHeaders = DefaultBoolean.True;
            grid.OptionsPrint.PrintVertLines = DefaultBoolean.True;
            grid.OptionsView.ShowColumnGrandTotalHeader = false;
            grid.OptionsView.ShowColumnGrandTotals = false;
            grid.OptionsView.ShowRowGrandTotalHeader = false;
            grid.OptionsView.ShowRowGrandTotals = false;
            grid.OptionsView.ShowRowTotals = false;
            grid.SizeF = new SizeF(2745F, 129.6458F);
            // 
            // objectDataSource1
            // 
            objectDataSource1.DataSource = typeof(RelatorioProdutoServicoTabelaPrecoDto);
            objectDataSource1.Name = "objectDataSource1";
            // 
            // fieldCodigoInterno1
            // 
            fieldCodigoInterno1.Appearance.FieldValue.TextHorizontalAlignment = HorzAlignment.Near;
            fieldCodigoInterno1.Area = PivotArea.RowArea;
            fieldCodigoInterno1.AreaIndex = 0;
            fieldCodigoInterno1.Caption = "Código";
            fieldCodigoInterno1.FieldName = "CodigoInterno";
            fieldCodigoInterno1.Name = "fieldCodigoInterno1";
            fieldCodigoInterno1.SortMode = PivotSortMode.Custom;
            fieldCodigoInterno1.TotalsVisibility = PivotTotalsVisibility.None;
            // 
            // fieldDescricao1
            // 
            fieldDescricao1.Appearance.FieldValue.TextHorizontalAlignment = HorzAlignment.Near;
            fieldDescricao1.Area = PivotArea.RowArea;
            fieldDescricao1.AreaIndex = 1;
            fieldDescricao1.Caption = "Descrição";
            fieldDescricao1.FieldName = "Descricao";
            fieldDescricao1.MinWidth = 100;
            fieldDescricao1.Name = "fieldDescricao1";
            fieldDescricao1.TotalsVisibility = PivotTotalsVisibility.None;
            fieldDescricao1.Width = 200;
            // 
            // fieldQuantidade
            // 
            fieldQuantidade.Appearance.FieldValue.TextHorizontalAlignment = HorzAlignment.Far;
            fieldQuantidade.Area = PivotArea.RowArea;
            fieldQuantidade.AreaIndex = 2;
            fieldQuantidade.Caption = "Quantidade";
            fieldQuantidade.CellFormat.FormatType = FormatType.Numeric;
            fieldQuantidade.FieldName = "Quantidade";
            fieldQuantidade.Name = "fieldQuantidade";
            fieldQuantidade.TotalsVisibility = PivotTotalsVisibility.None;
            fieldQuantidade.UnboundType = UnboundColumnType.Decimal;
            fieldQuantidade.ValueFormat.FormatType = FormatType.Numeric;
            fieldQuantidade.Width = 85;
            // 
            // fieldPrecoVenda1
            // 
            fieldPrecoVenda1.Appearance.FieldValue.TextHorizontalAlignment = HorzAlignment.Far;
            fieldPrecoVenda1.Area = PivotArea.RowArea;
            fieldPrecoVenda1.AreaIndex = 3;
            fieldPrecoVenda1.Caption = "Venda";
            fieldPrecoVenda1.CellFormat.FormatString = "0.00##";
            fieldPrecoVenda1.CellFormat.FormatType = FormatType.Numeric;
            fieldPrecoVenda1.FieldName = "PrecoVenda";
            fieldPrecoVenda1.Name = "fieldPrecoVenda1";
            fieldPrecoVenda1.TotalsVisibility = PivotTotalsVisibility.None;
            fieldPrecoVenda1.UnboundType = UnboundColumnType.Decimal;
            fieldPrecoVenda1.ValueFormat.FormatString = "0.00##";
            fieldPrecoVenda1.ValueFormat.FormatType = FormatType.Numeric;
            fieldPrecoVenda1.Width = 80;
            // 
            // fieldTabelaPrecoDescricao1
            // 
            fieldTabelaPrecoDescricao1.Appearance.FieldValue.BackColor = Color.White;
            fieldTabelaPrecoDescricao1.Appearance.FieldValue.BorderColor = Color.Black;
            fieldTabelaPrecoDescricao1.Appearance.FieldValue.Font = new Font("Segoe UI Semibold", 11F);
            fieldTabelaPrecoDescricao1.Appearance.FieldValue.ForeColor = Color.Black;
            fieldTabelaPrecoDescricao1.Appearance.FieldValue.TextHorizontalAlignment = HorzAlignment.Center;
            fieldTabelaPrecoDescricao1.Appearance.FieldValue.TextVerticalAlignment = VertAlignment.Center;
            fieldTabelaPrecoDescricao1.Appearance.FieldValue.WordWrap = true;
            fieldTabelaPrecoDescricao1.Area = PivotArea.ColumnArea;
            fieldTabelaPrecoDescricao1.AreaIndex = 0;
            fieldTabelaPrecoDescricao1.FieldName = "TabelaPrecoDescricao";
            fieldTabelaPrecoDescricao1.Name = "fieldTabelaPrecoDescricao1";
            fieldTabelaPrecoDescricao1.Options.ShowGrandTotal = false;
            fieldTabelaPrecoDescricao1.Options.ShowTotals = false;
            fieldTabelaPrecoDescricao1.TotalsVisibility = PivotTotalsVisibility.None;
            fieldTabelaPrecoDescricao1.UnboundType = UnboundColumnType.String;
            // 
            // fieldTabelaPrecoPreco1
            // 
            fieldTabelaPrecoPreco1.Area = PivotArea.DataArea;
            fieldTabelaPrecoPreco1.AreaIndex = 0;
            fieldTabelaPrecoPreco1.CellFormat.FormatString = "0.00##";
            fieldTabelaPrecoPreco1.CellFormat.FormatType = FormatType.Numeric;
            fieldTabelaPrecoPreco1.FieldName = "TabelaPrecoPreco";
            fieldTabelaPrecoPreco1.Name = "fieldTabelaPrecoPreco1";
            fieldTabelaPrecoPreco1.TotalsVisibility = PivotTotalsVisibility.None;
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
            // ProdutosServicosTabelaPrecoComQuantidade
            // 
            Bands.AddRange(new Band[] { Detail, TopMargin, BottomMargin });
            ComponentStorage.AddRange(new IComponent[] { objectDataSource1 });
            DataSource = objectDataSource1;
            Dpi = 254F;
            Font = new Font("Segoe UI", 10F);
            Landscape = true;
            Margins = new Margins(0, 0, 0, 0);
            PageHeight = 2100;
            PageWidth = 2770;
            PaperKind = PaperKind.Custom;
            ReportUnit = ReportUnit.TenthsOfAMillimeter;
            Version = "15.2";
            VerticalContentSplitting = VerticalContentSplitting.Smart;
            ((ISupportInitialize)objectDataSource1).EndInit();
            ((ISupportInitialize)this).EndInit();
        }
    }
}
