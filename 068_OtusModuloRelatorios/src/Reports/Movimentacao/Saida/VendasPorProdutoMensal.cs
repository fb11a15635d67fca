/*
 * Builds a landscape pivot report of product sales per month. The constructor registers the
 * period, product, ordering and low-stock filter parameters. ObterRelatorio checks the product
 * choice, fetches rows from IMovimentacaoSaidaRelatorioModuleService and binds them to the pivot
 * grid. Before binding, Ordenar shortens descriptions, groups rows by internal code, optionally
 * filters them, computes each product's monthly average and stamps a rank in Ordem.
 * GridOnCustomFieldSort then orders the custom-sorted grid fields by that rank. ObterRelatorio
 * must run after the parameters are filled, since Ordenar and GetMeses read their current values.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using DevExpress.Data.PivotGrid;
using DevExpress.PivotGrid.Printing;
using DevExpress.XtraReports.UI;
using DevExpress.XtraReports.UI.PivotGrid;
using MelriRa.Application.Main.Dto.Auxiliares.Configuracoes;
using MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Dto.Relatorios;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Report.Events;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.ViewModels.Tipos;

namespace Otus.Modulo.Relatorios.Reports.Movimentacao.Saida
{
    /// <summary>
    /// Implements IRelatorioParametros: the host reads the title, subtitle, orientation,
    /// description and Parametros, then calls ObterRelatorio, which returns this same instance
    /// filled with data.
    /// </summary>
    public class VendasPorProdutoMensal : XtraReport, IRelatorioParametros
    {
        #region Fields
        private readonly DataViewModel _dataInicial;
        private readonly DataViewModel _dataFinal;
        private readonly ComboBoxViewModel _ordenacao;
        private readonly BoleanoViewModel _apenasItensComEstoqueAbaixoDaMedia;
        private readonly SelecaoProdutoServicoEmpresaViewModel _produtoServicoEmpresa;
        private bool _favorito;

        /// <summary>
        /// Codes of the six ordering options offered in _ordenacao. Ordenar switches on the
        /// selected code, and OrdemDescricao is handled by its default branch.
        /// </summary>
        private const int OrdemDescricao = 0;
        private const int OrdemCodigoInterno = 1;
        private const int OrdemMediaMaiorParaMenor = 2;
        private const int OrdemMediaMenorParaMaior = 3;
        private const int OrdemTotalMaiorParaMenor = 4;
        private const int OrdemTotalMenorParaMaior = 5;

        private System.ComponentModel.IContainer components;
        private DetailBand Detail;
        private TopMarginBand TopMargin;
        private BottomMarginBand BottomMargin;
        private DevExpress.DataAccess.ObjectBinding.ObjectDataSource objectDataSource1;
        private XRPivotGrid xrPivotGrid1;
        private XRPivotGridField fieldCodigoInterno1;
        private XRPivotGridField fieldDescricao1;
        private XRPivotGridField fieldMesAno1;
        private XRPivotGridField fieldData1;
        private XRPivotGridField fieldQuantidade1;
        private XRPivotGridField fieldTotalVenda1;
        private XRPivotGridField fieldOrdem1;
        private XRPivotGridField fieldMedia1;
        private FormattingRule formattingRule1;
        private FormattingRule formattingRule2;
        private XRPivotGridField fieldAtual1;
        #endregion

        #region ObterParametros
        /// <summary>
        /// Filled once by the constructor. The same view model instances are also kept in the
        /// private fields, so ObterRelatorio and Ordenar read the values the user set through this
        /// list.
        /// </summary>
        public IList<TipoViewModelBase> Parametros { get; protected set; } = new List<TipoViewModelBase>();
        #endregion

        public VendasPorProdutoMensal()
        {
            InitializeComponent();

            // Parametros do relatorio
            _dataInicial = new DataViewModel(new TipoDto { Titulo = "Data inicial" });
            Parametros.Add(_dataInicial);

            _dataFinal = new DataViewModel(new TipoDto { Titulo = "Data final" });
            Parametros.Add(_dataFinal);

            _produtoServicoEmpresa = new SelecaoProdutoServicoEmpresaViewModel(new SelecaoDto { Titulo = "Produto" }, "ProdutoServicoListaView");
            Parametros.Add(_produtoServicoEmpresa);

            CodigoDescricaoDto[] listaOrdenacao =
            {
                new CodigoDescricaoDto {Codigo = OrdemDescricao, Descricao = "Descrição"},
                new CodigoDescricaoDto {Codigo = OrdemCodigoInterno, Descricao = "Código interno"},
                new CodigoDescricaoDto {Codigo = OrdemMediaMaiorParaMenor, Descricao = "Média mês (maior para menor)"},
                new CodigoDescricaoDto {Codigo = OrdemMediaMenorParaMaior, Descricao = "Média mês (menor para maior)"},
                new CodigoDescricaoDto {Codigo = OrdemTotalMaiorParaMenor, Descricao = "Total (maior para menor)"},
                new CodigoDescricaoDto {Codigo = OrdemTotalMenorParaMaior, Descricao = "Total (menor para maior)"},
            };
            _ordenacao = new ComboBoxViewModel(new ComboBoxDto { Titulo = "Ordenação", Opcoes = listaOrdenacao });
            Parametros.Add(_ordenacao);

            _apenasItensComEstoqueAbaixoDaMedia = new BoleanoViewModel(new BoleanoDto { Titulo = "Exibir apenas itens com estoque atual abaixo da média de vendas" });
            Parametros.Add(_apenasItensComEstoqueAbaixoDaMedia);
        }

        #region IRelatorioParametros
        public string TituloRelatorio
        {
            get { return "Vendas por produto mensal"; }
        }

        public string SubTituloRelatorio
        {
            // Both dates are formatted day/month/year from the current parameter values, so the
            // subtitle follows whatever period the user chose.
            get { return $"De {_dataInicial.DataHora:dd/MM/yyyy} até {_dataFinal.DataHora:dd/MM/yyyy}"; }
        }

        public bool Retrato
        {
            get { return false; }
        }

        public string DescricaoDetalhada
        {
            get {
                return "Relação de produtos vendidos separados por mês com filtro por período. Caso o impresso exceda o tamanho da folha exporte o relatório para melhor visualização.\n" +
                        "* Média mês: quantidade média vendida no período informado\n" +
                        "* Estoque: estoque atual do produto";
            }
        }

        public bool Favorito
        {
            get { return _favorito; }
            // Every assignment publishes FavoritouRelatorioEvent with the new value, even when the
            // value does not change.
            set
            {
                _favorito = value;
                DadosSistema.GetEventPublisher().Publish(new FavoritouRelatorioEvent(this, value));
            }
        }
        #endregion

        public async Task<XtraReport> ObterRelatorio()
        {
            // An empty Referencia means no product filter. A filled one must be a product,
            // otherwise the exception stops the report before the service is called.
            if(!string.IsNullOrEmpty(_produtoServicoEmpresa.Referencia) && !_produtoServicoEmpresa.IsProduto)
            {
                throw new Exception("Selecione um cadastro do tipo 'Produto'.");
            }

            // The start date is cut to midnight with Date, and the end date goes through
            // ToFinalDia. The selected reference is sent as a one-item list.
            IEnumerable<VendasPorProdutoMensalDto> lista = await DadosSistema.GetService()
                .Canal<IMovimentacaoSaidaRelatorioModuleService, Task<IEnumerable<VendasPorProdutoMensalDto>>>(service => 
                    service.ObterVendasPorProdutoMensal(_dataInicial.DataHora.Date, _dataFinal.DataHora.ToFinalDia(), new List<string> { _produtoServicoEmpresa.ProdutoServicoReferencia }));

            // The handler must be attached before binding: CodigoInterno and MediaMes use custom
            // sort mode and are ordered only through it. BestFit then sizes the columns to the
            // bound data.
            xrPivotGrid1.CustomFieldSort += GridOnCustomFieldSort;
            xrPivotGrid1.DataSource = Ordenar(lista);
            xrPivotGrid1.BestFit();

            return this;
        }
        /// <summary>
        /// Counts calendar months from start to end inclusive, ignoring days and argument order.
        /// Example: start in month 11 of one year and end in month 2 of the next gives 12*(-1) + 11
        /// - 2 = -3. Its absolute value is 3, so the method returns 4. Two dates in the same month
        /// give 1.
        /// </summary>
        public static int GetMeses(DateTime startDate, DateTime endDate)
        {
            int months = Math.Abs((12 * (startDate.Year - endDate.Year) + startDate.Month - endDate.Month));
            if (months < 0)
                return (months * -1) + 1;
            else if (months == 0)
                return months + 1;
            else
                return months + 1;
        }
        /// <summary>
        /// Returns a flat list in which every row of a product carries that product's rank in
        /// Ordem. Each row also gets MediaMes, the product's total quantity divided by the months
        /// in the period. Example: quantities 10, 20 and 30 over a 3-month period give MediaMes 20
        /// on all three rows.
        /// </summary>
        private IEnumerable<VendasPorProdutoMensalDto> Ordenar(IEnumerable<VendasPorProdutoMensalDto> lista)
        {
            int meses = GetMeses(_dataInicial.DataHora, _dataFinal.DataHora);
            var listaAgrupada = lista.Select(x =>
                {
                    // Descriptions longer than 30 characters become CopiarTexto(30) plus an
                    // ellipsis. The row object is changed in place and returned, so the grouped
                    // rows carry the short text.
                    x.Descricao = x.Descricao.Length > 30 ? x.Descricao.CopiarTexto(30) + "..." : x.Descricao;
                    return x;
                })
                .GroupBy(x => x.CodigoInterno)
                .ToListEmptyWhenNull();

            // When the flag is set, only products whose average sold quantity per row exceeds
            // their average current stock are kept. Both averages are taken over the product's
            // rows.
            var listaFiltrada = _apenasItensComEstoqueAbaixoDaMedia.Valor
                ? listaAgrupada.Where(x => x.Average(a => a.Quantidade) > x.Average(a => a.EstoqueAtual))
                : listaAgrupada;

            // Each branch ranks the product groups, then uses Select's index i as Ordem, so ranks
            // run 0, 1, 2… in the chosen order.
            switch (_ordenacao.ComboBox.ItemSelecionado.Codigo)
            {
                case OrdemCodigoInterno:
                    // Key is the internal code; ToInt makes it sort by number, so code 10 follows
                    // 9 rather than 1.
                    return listaFiltrada
                            .OrderBy(x => x.Key.ToInt())
                            .Select((item, i) => item.Select(x =>
                            {
                                x.Ordem = i;
                                x.MediaMes = item.Sum(y => y.Quantidade) / meses;
                                return x;
                            })).SelectMany(s => s).ToList();

                case OrdemMediaMaiorParaMenor:
                    // MediaMes must be set before sorting because the sort key reads it. All rows
                    // of a group share one value, so Average(MediaMes) is just that value.
                    return listaFiltrada
                            .Select((item, i) => item.Select(x =>
                            {
                                x.MediaMes = item.Sum(y => y.Quantidade) / meses;
                                return x;
                            }))
                            .OrderByDescending(x=>x.Average(s=>s.MediaMes))
                            .Select((item, i) => item.Select(x =>
                            {
                                x.Ordem = i;
                                return x;
                            })).SelectMany(s => s).ToList();

                case OrdemMediaMenorParaMaior:
                    // Same two passes as the descending case, with ascending order.
                    return listaFiltrada
                            .Select((item, i) => item.Select(x =>
                            {
                                x.MediaMes = item.Sum(y => y.Quantidade) / meses;
                                return x;
                            }))
                            .OrderBy(x => x.Average(s => s.MediaMes))
                            .Select((item, i) => item.Select(x =>
                            {
                                x.Ordem = i;
                                return x;
                            })).SelectMany(s => s).ToList();

                case OrdemTotalMaiorParaMenor:
                    // Ranks products by the average TotalVenda across their rows.
                    return listaFiltrada
                        .OrderByDescending(x => x.Average(s => s.TotalVenda))
                        .Select((item, i) => item.Select(x =>
                        {
                            x.Ordem = i;
                            x.MediaMes = item.Sum(y => y.Quantidade) / meses;
                            return x;
                        })).SelectMany(s => s).ToList();

                case OrdemTotalMenorParaMaior:
                    return listaFiltrada
                        .OrderBy(x => x.Average(s => s.TotalVenda))
                        .Select((item, i) => item.Select(x =>
                        {
                            x.Ordem = i;
                            x.MediaMes = item.Sum(y => y.Quantidade) / meses;
                            return x;
                        })).SelectMany(s => s).ToList();

                default:
                    // Covers OrdemDescricao and any other code. Products are ranked by their first
                    // row's already shortened Descricao, and the stable OrderBy keeps products
                    // with equal text in grouping order.
                    return listaFiltrada
                        .OrderBy(x => x.FirstOrDefault().Descricao)
                        .Select((item, i) => item.Select(x =>
                        {
                            x.Ordem = i;
                            x.MediaMes = item.Sum(y => y.Quantidade) / meses;
                            return x;
                        })).SelectMany(s => s).ToList();
            }
        }

        /// <summary>
        /// Compares two list rows by their Ordem values using Comparer.Default and marks the event
        /// handled. The grid therefore uses the rank from Ordenar instead of its own value
        /// comparison.
        /// </summary>
        private void GridOnCustomFieldSort(object sender, PivotGridCustomFieldSortEventArgs e)
        {
            object first = e.GetListSourceColumnValue(e.ListSourceRowIndex1, "Ordem");
            object second = e.GetListSourceColumnValue(e.ListSourceRowIndex2, "Ordem");

            e.Result = Comparer.Default.Compare(first, second);
            e.Handled = true;
        }

        /// <summary>
        /// Releases the designer container, and with it the object data source, before the base
        /// report cleans up.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Designer
        /// <summary>
        /// Places one pivot grid in the detail band. Code and description are row fields, and Data
        /// is the column field shown with the year-month format Y. Quantidade, MediaMes,
        /// EstoqueAtual and TotalVenda are data fields, the last three summarised by average. Ordem
        /// and MesAno get no area; the sort handler reads Ordem straight from the list source. The
        /// page is custom landscape, 2770 by 2100 tenths of a millimetre, with zero margins.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.Detail = new DevExpress.XtraReports.UI.DetailBand();
            this.xrPivotGrid1 = new DevExpress.XtraReports.UI.XRPivotGrid();
            this.fieldCodigoInterno1 = new DevExpress.XtraReports.UI.PivotGrid.XRPivotGridField();
            this.fieldDescricao1 = new DevExpress.XtraReports.UI.PivotGrid.XRPivotGridField();
            this.fieldMesAno1 = new DevExpress.XtraReports.UI.PivotGrid.XRPivotGridField();
            this.fieldData1 = new DevExpress.XtraReports.UI.PivotGrid.XRPivotGridField();
            this.fieldQuantidade1 = new DevExpress.XtraReports.UI.PivotGrid.XRPivotGridField();
            this.fieldTotalVenda1 = new DevExpress.XtraReports.UI.PivotGrid.XRPivotGridField();
            this.fieldOrdem1 = new DevExpress.XtraReports.UI.PivotGrid.XRPivotGridField();
            this.fieldMedia1 = new DevExpress.XtraReports.UI.PivotGrid.XRPivotGridField();
            this.fieldAtual1 = new DevExpress.XtraReports.UI.PivotGrid.XRPivotGridField();
            this.formattingRule1 = new DevExpress.XtraReports.UI.FormattingRule();
            this.formattingRule2 = new DevExpress.XtraReports.UI.FormattingRule();
            this.TopMargin = new DevExpress.XtraReports.UI.TopMarginBand();
            this.BottomMargin = new DevExpress.XtraReports.UI.BottomMarginBand();
            this.objectDataSource1 = new DevExpress.DataAccess.ObjectBinding.ObjectDataSource(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.objectDataSource1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            // 
            // Detail
            // 
            this.Detail.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] {
            this.xrPivotGrid1});
            this.Detail.Dpi = 254F;
            this.Detail.Font = new System.Drawing.Font("Segoe UI", 10F);
            this.Detail.HeightF = 177.2709F;
            this.Detail.Name = "Detail";
            this.Detail.Padding = new DevExpress.XtraPrinting.PaddingInfo(0, 0, 0, 0, 254F);
            this.Detail.StylePriority.UseFont = false;
            this.Detail.TextAlignment = DevExpress.XtraPrinting.TextAlignment.TopLeft;
            // 
            // xrPivotGrid1
            // 
            this.xrPivotGrid1.Dpi = 254F;
            this.xrPivotGrid1.Fields.AddRange(new DevExpress.XtraReports.UI.PivotGrid.XRPivotGridField[] {
            this.fieldCodigoInterno1,
            this.fieldDescricao1,
            this.fieldMesAno1,
            this.fieldData1,
            this.fieldQuantidade1,
            this.fieldTotalVenda1,
            this.fieldOrdem1,
            this.fieldMedia1,
            this.fieldAtual1});
            this.xrPivotGrid1.FormattingRules.Add(this.formattingRule1);
            this.xrPivotGrid1.FormattingRules.Add(this.formattingRule2);
            this.xrPivotGrid1.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            this.xrPivotGrid1.Name = "xrPivotGrid1";
            this.xrPivotGrid1.OptionsPrint.FilterSeparatorBarPadding = 3;
            this.xrPivotGrid1.OptionsView.ShowColumnGrandTotalHeader = false;
            this.xrPivotGrid1.OptionsView.ShowColumnHeaders = false;
            this.xrPivotGrid1.OptionsView.ShowDataHeaders = false;
            this.xrPivotGrid1.OptionsView.ShowFilterHeaders = false;
            this.xrPivotGrid1.OptionsView.ShowFilterSeparatorBar = false;
            this.xrPivotGrid1.OptionsView.ShowRowGrandTotalHeader = false;
            this.xrPivotGrid1.OptionsView.ShowRowGrandTotals = false;
            this.xrPivotGrid1.SizeF = new System.Drawing.SizeF(2770F, 177.2709F);
            // 
            // fieldCodigoInterno1
            // 
            this.fieldCodigoInterno1.Appearance.FieldHeader.BackColor = System.Drawing.Color.Transparent;
            this.fieldCodigoInterno1.Appearance.FieldHeader.Font = new System.Drawing.Font("Segoe UI Semibold", 10F);
            this.fieldCodigoInterno1.Appearance.FieldValue.BackColor = System.Drawing.Color.Transparent;
            this.fieldCodigoInterno1.Appearance.FieldValue.Font = new System.Drawing.Font("Segoe UI", 10F);
            this.fieldCodigoInterno1.Area = DevExpress.XtraPivotGrid.PivotArea.RowArea;
            this.fieldCodigoInterno1.AreaIndex = 0;
            this.fieldCodigoInterno1.Caption = "Código interno";
            this.fieldCodigoInterno1.FieldName = "CodigoInterno";
            this.fieldCodigoInterno1.Name = "fieldCodigoInterno1";
            this.fieldCodigoInterno1.SortMode = DevExpress.XtraPivotGrid.PivotSortMode.Custom;
            // 
            // fieldDescricao1
            // 
            this.fieldDescricao1.Appearance.FieldHeader.BackColor = System.Drawing.Color.Transparent;
            this.fieldDescricao1.Appearance.FieldHeader.Font = new System.Drawing.Font("Segoe UI Semibold", 10F);
            this.fieldDescricao1.Appearance.FieldValue.BackColor = System.Drawing.Color.Transparent;
            this.fieldDescricao1.Appearance.FieldValue.Font = new System.Drawing.Font("Segoe UI", 10F);
            this.fieldDescricao1.Area = DevExpress.XtraPivotGrid.PivotArea.RowArea;
            this.fieldDescricao1.AreaIndex = 1;
            this.fieldDescricao1.Caption = "Descrição";
            this.fieldDescricao1.FieldName = "Descricao";
            this.fieldDescricao1.Name = "fieldDescricao1";
            // 
            // fieldMesAno1
            // 
            this.fieldMesAno1.AreaIndex = 0;
            this.fieldMesAno1.FieldName = "MesAno";
            this.fieldMesAno1.Name = "fieldMesAno1";
            // 
            // fieldData1
            // 
            this.fieldData1.Appearance.FieldValue.BackColor = System.Drawing.Color.Transparent;
            this.fieldData1.Appearance.FieldValue.Font = new System.Drawing.Font("Segoe UI Semibold", 10F);
            this.fieldData1.Appearance.FieldValue.TextHorizontalAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.fieldData1.Area = DevExpress.XtraPivotGrid.PivotArea.ColumnArea;
            this.fieldData1.AreaIndex = 0;
            this.fieldData1.FieldName = "Data";
            this.fieldData1.Name = "fieldData1";
            this.fieldData1.ValueFormat.FormatString = "Y";
            this.fieldData1.ValueFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            // 
            // fieldQuantidade1
            // 
            this.fieldQuantidade1.Appearance.Cell.BackColor = System.Drawing.Color.Transparent;
            this.fieldQuantidade1.Appearance.Cell.Font = new System.Drawing.Font("Segoe UI", 10F);
            this.fieldQuantidade1.Appearance.FieldHeader.BackColor = System.Drawing.Color.Transparent;
            this.fieldQuantidade1.Appearance.FieldHeader.Font = new System.Drawing.Font("Segoe UI Semibold", 10F);
            this.fieldQuantidade1.Appearance.FieldHeader.TextHorizontalAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.fieldQuantidade1.Appearance.FieldValue.BackColor = System.Drawing.Color.Transparent;
            this.fieldQuantidade1.Appearance.FieldValue.Font = new System.Drawing.Font("Segoe UI Semibold", 10F);
            this.fieldQuantidade1.Appearance.FieldValue.TextHorizontalAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.fieldQuantidade1.Appearance.FieldValueTotal.BackColor = System.Drawing.Color.Transparent;
            this.fieldQuantidade1.Appearance.FieldValueTotal.Font = new System.Drawing.Font("Segoe UI Semibold", 10F);
            this.fieldQuantidade1.Appearance.FieldValueTotal.TextHorizontalAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.fieldQuantidade1.Area = DevExpress.XtraPivotGrid.PivotArea.DataArea;
            this.fieldQuantidade1.AreaIndex = 0;
            this.fieldQuantidade1.Caption = "Qtde";
            this.fieldQuantidade1.CellFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.fieldQuantidade1.FieldName = "Quantidade";
            this.fieldQuantidade1.GrandTotalCellFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.fieldQuantidade1.Name = "fieldQuantidade1";
            this.fieldQuantidade1.Options.ShowTotals = false;
            this.fieldQuantidade1.TotalCellFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            // 
            // fieldTotalVenda1
            // 
            this.fieldTotalVenda1.Appearance.Cell.BackColor = System.Drawing.Color.Transparent;
            this.fieldTotalVenda1.Appearance.Cell.Font = new System.Drawing.Font("Segoe UI", 10F);
            this.fieldTotalVenda1.Appearance.FieldHeader.Font = new System.Drawing.Font("Segoe UI Semibold", 10F);
            this.fieldTotalVenda1.Appearance.FieldHeader.TextHorizontalAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.fieldTotalVenda1.Appearance.FieldValue.BackColor = System.Drawing.Color.Transparent;
            this.fieldTotalVenda1.Appearance.FieldValue.Font = new System.Drawing.Font("Segoe UI Semibold", 10F);
            this.fieldTotalVenda1.Appearance.FieldValue.TextHorizontalAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.fieldTotalVenda1.Appearance.FieldValueTotal.BackColor = System.Drawing.Color.Transparent;
            this.fieldTotalVenda1.Appearance.FieldValueTotal.Font = new System.Drawing.Font("Segoe UI Semibold", 10F);
            this.fieldTotalVenda1.Appearance.FieldValueTotal.TextHorizontalAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.fieldTotalVenda1.Area = DevExpress.XtraPivotGrid.PivotArea.DataArea;
            this.fieldTotalVenda1.AreaIndex = 3;
            this.fieldTotalVenda1.Caption = "Total";
            this.fieldTotalVenda1.FieldName = "TotalVenda";
            this.fieldTotalVenda1.Name = "fieldTotalVenda1";
            this.fieldTotalVenda1.SummaryType = PivotSummaryType.Average;
            // 
            // fieldOrdem1
            // 
            this.fieldOrdem1.AreaIndex = 1;
            this.fieldOrdem1.FieldName = "Ordem";
            this.fieldOrdem1.Name = "fieldOrdem1";
            // 
            // fieldMedia1
            // 
            this.fieldMedia1.Appearance.Cell.BackColor = System.Drawing.Color.Transparent;
            this.fieldMedia1.Appearance.Cell.Font = new System.Drawing.Font("Segoe UI", 10F);
            this.fieldMedia1.Appearance.FieldHeader.BackColor = System.Drawing.Color.Transparent;
            this.fieldMedia1.Appearance.FieldHeader.Font = new System.Drawing.Font("Segoe UI Semibold", 10F);
            this.fieldMedia1.Appearance.FieldHeader.TextHorizontalAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.fieldMedia1.Appearance.FieldValue.BackColor = System.Drawing.Color.Transparent;
            this.fieldMedia1.Appearance.FieldValue.Font = new System.Drawing.Font("Segoe UI Semibold", 10F);
            this.fieldMedia1.Appearance.FieldValue.TextHorizontalAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.fieldMedia1.Area = DevExpress.XtraPivotGrid.PivotArea.DataArea;
            this.fieldMedia1.AreaIndex = 1;
            this.fieldMedia1.Caption = "Média mês";
            this.fieldMedia1.CellFormat.FormatString = "n2";
            this.fieldMedia1.CellFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.fieldMedia1.FieldName = "MediaMes";
            this.fieldMedia1.Name = "fieldMedia1";
            this.fieldMedia1.Options.ShowCustomTotals = false;
            this.fieldMedia1.Options.ShowTotals = false;
            this.fieldMedia1.Options.ShowValues = false;
            this.fieldMedia1.SortMode = DevExpress.XtraPivotGrid.PivotSortMode.Custom;
            this.fieldMedia1.SummaryType = PivotSummaryType.Average;
            this.fieldMedia1.TotalCellFormat.FormatString = "n2";
            this.fieldMedia1.TotalCellFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            // 
            // fieldAtual1
            // 
            this.fieldAtual1.Appearance.Cell.BackColor = System.Drawing.Color.Transparent;
            this.fieldAtual1.Appearance.Cell.Font = new System.Drawing.Font("Segoe UI", 10F);
            this.fieldAtual1.Appearance.FieldHeader.BackColor = System.Drawing.Color.Transparent;
            this.fieldAtual1.Appearance.FieldHeader.Font = new System.Drawing.Font("Segoe UI Semibold", 10F);
            this.fieldAtual1.Appearance.FieldHeader.TextHorizontalAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.fieldAtual1.Appearance.FieldValue.BackColor = System.Drawing.Color.Transparent;
            this.fieldAtual1.Appearance.FieldValue.Font = new System.Drawing.Font("Segoe UI Semibold", 10F);
            this.fieldAtual1.Appearance.FieldValue.TextHorizontalAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.fieldAtual1.Area = DevExpress.XtraPivotGrid.PivotArea.DataArea;
            this.fieldAtual1.AreaIndex = 2;
            this.fieldAtual1.Caption = "Estoque";
            this.fieldAtual1.CellFormat.FormatString = "n2";
            this.fieldAtual1.CellFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.fieldAtual1.FieldName = "EstoqueAtual";
            this.fieldAtual1.GrandTotalCellFormat.FormatString = "n2";
            this.fieldAtual1.GrandTotalCellFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.fieldAtual1.Name = "fieldAtual1";
            this.fieldAtual1.Options.ShowCustomTotals = false;
            this.fieldAtual1.Options.ShowTotals = false;
            this.fieldAtual1.Options.ShowValues = false;
            this.fieldAtual1.SummaryType = PivotSummaryType.Average;
            this.fieldAtual1.TotalCellFormat.FormatString = "n2";
            this.fieldAtual1.TotalCellFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            // 
            // formattingRule1
            // 
            this.formattingRule1.Condition = "[EstoqueAtual]<[].Avg([Quantidade])";
            this.formattingRule1.Formatting.BackColor = System.Drawing.Color.Gainsboro;
            this.formattingRule1.Name = "formattingRule1";
            // 
            // formattingRule2
            // 
            this.formattingRule2.Condition = "[EstoqueAtual] >= [].Avg([Quantidade])";
            this.formattingRule2.Formatting.BackColor = System.Drawing.Color.Gainsboro;
            this.formattingRule2.Name = "formattingRule2";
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
            // objectDataSource1
            // 
            this.objectDataSource1.DataSource = typeof(VendasPorProdutoMensalDto);
            this.objectDataSource1.Name = "objectDataSource1";
            // 
            // VendasPorProdutoMensal
            // 
            this.Bands.AddRange(new DevExpress.XtraReports.UI.Band[] {
            this.Detail,
            this.TopMargin,
            this.BottomMargin});
            this.ComponentStorage.AddRange(new System.ComponentModel.IComponent[] {
            this.objectDataSource1});
            this.DataSource = this.objectDataSource1;
            this.Dpi = 254F;
            this.FormattingRuleSheet.AddRange(new DevExpress.XtraReports.UI.FormattingRule[] {
            this.formattingRule1,
            this.formattingRule2});
            this.Landscape = true;
            this.Margins = new System.Drawing.Printing.Margins(0, 0, 0, 0);
            this.PageHeight = 2100;
            this.PageWidth = 2770;
            this.PaperKind = System.Drawing.Printing.PaperKind.Custom;
            this.ReportUnit = DevExpress.XtraReports.UI.ReportUnit.TenthsOfAMillimeter;
            this.Version = "15.2";
            ((System.ComponentModel.ISupportInitialize)(this.objectDataSource1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
        }
        #endregion
    }
}
