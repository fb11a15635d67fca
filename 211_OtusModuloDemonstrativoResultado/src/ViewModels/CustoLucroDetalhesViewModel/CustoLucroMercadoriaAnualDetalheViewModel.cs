/*
 * Drives a yearly cost-and-profit-of-goods screen. The user picks a year and a valuation basis,
 * and ExecutarPesquisa asks for confirmation and then passes a full-year query DTO to a callback
 * supplied at construction. The caller later pushes rows back through SetarResultado, which
 * rebuilds the chart items, the grid list and five per-month summary rows. ProjectedAsViewModel
 * must run before a search, because it creates Lista, sets AnoBase and preselects a valuation
 * option. Dispose releases the chart list after the base cleanup.
 */
using Otus.Infraestrutura.Interfaces;
using Otus.Modulo.DemonstrativoResultado.Types;
using Otus.Modulo.DemonstrativoResultado.ViewModels.FinanceiroDetalhesViewModel;
using MelriRa.Application.Main.Dto.Auxiliares.DemonstrativoResultados;
using MelriRa.Infrastructure.Crosscutting.Dto.Relatorios;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace Otus.Modulo.DemonstrativoResultado.ViewModels.CustoLucroDetalhesViewModel
{
    /// <summary>
    /// Closes the base generic over LucroProdutoVendidoDemonstrativoResultadoDto, so the inherited
    /// Lista holds those rows; the base receives the print service and uses the report title,
    /// subtitle, tag and layout-file overrides declared here.
    /// </summary>
    public class
        CustoLucroMercadoriaAnualDetalheViewModel : CustoLucroMercadoriaBaseDetalheViewModel<LucroProdutoVendidoDemonstrativoResultadoDto
        >
    {
        /// <summary>
        /// Only the Year component is ever read, both by the subtitle and by the date range built
        /// in ExecutarPesquisa, so the day and time held here never affect a query.
        /// </summary>
        public DateTime AnoBase
        {
            get => GetProperty(() => AnoBase);
            set => SetProperty(() => AnoBase, value);
        }

        /// <summary>
        /// ExecutarPesquisa reads ItemSelecionado.Value from this list, so it needs a selected
        /// entry; ProjectedAsViewModel fills it from the enum and positions it on
        /// PrecoMedioPonderado.
        /// </summary>
        public Lista<KeyValuePair<string, ValorEscriturarInventario>> ValoresBaseCalculoCusto
        {
            get => GetProperty(() => ValoresBaseCalculoCusto);
            set => SetProperty(() => ValoresBaseCalculoCusto, value);
        }

        /// <summary>
        /// Fire-and-forget hook with no return value; whoever invokes it is expected to deliver the
        /// resulting rows later through SetarResultado.
        /// </summary>
        private readonly Action<CustoLucroMercadoriaDto> _pesquisarCustoLucroMercadoria;

        public CustoLucroMercadoriaAnualDetalheViewModel(Action<CustoLucroMercadoriaDto> pesquisarCustoLucroMercadoria, IImpressaoRelatorioService impressaoRelatorioService) : base(impressaoRelatorioService)
        {
            _pesquisarCustoLucroMercadoria = pesquisarCustoLucroMercadoria;
        }

        /// <summary>
        /// Null-conditional lifted comparison: when Lista is null the left side is null and the
        /// test yields false, so printing and exporting stay disabled instead of throwing.
        /// </summary>
        public override bool PodeImprimirExportar(object arg)
        {
            return Lista?.Numero > 0;
        }

        public override string TituloRelatorio => "Custo/Lucro das mercadorias";

        /// <summary>
        /// The yyyy format prints just the four-digit year of AnoBase after the label.
        /// </summary>
        public override string SubTituloRelatorio => $"Ano base: {AnoBase:yyyy}";

        public override string TagProperty => "CustoLucroMercadoriaAnualGridControl";

        public override string NomeArquivoLayoutPadrao => "CustoLucroMercadoriaAnual.xml";


        public override void ExecutarPesquisa()
        {
            // Any answer other than Yes, including closing the dialog, returns before the DTO is
            // built, so the callback is not invoked.
            var result = DialogoFactory.MostrarDialogoSimNao($"Esse processo pode demorar vários minutos. Continuar?");
            if (result != MessageBoxResult.Yes)
                return;

            // Spans the whole calendar year of AnoBase, from the first of January at 00:00:00 to
            // the thirty-first of December at 23:59:59, whatever day AnoBase itself holds.
            var item = new CustoLucroMercadoriaDto
            {
                DataInicial = new DateTime(AnoBase.Year, 1, 1, 00, 00, 00),
                DataFinal = new DateTime(AnoBase.Year, 12, 31, 23, 59, 59),
                ValorEscriturar = ValoresBaseCalculoCusto.ItemSelecionado.Value
            };

            // Control leaves the view model here; the grid and summaries change only when
            // SetarResultado is called with the results.
            _pesquisarCustoLucroMercadoria(item);
        }

        /// <summary>
        /// Replaces Grafico and Lista with new instances instead of clearing them, so bound
        /// controls get a property change. The source is enumerated twice, once through the Select
        /// for the chart and once for the grid, so a lazy sequence runs twice. The chart takes the
        /// return-adjusted sale and profit values, while the grid keeps the raw rows.
        /// </summary>
        public void SetarResultado(IEnumerable<LucroProdutoVendidoDemonstrativoResultadoDto> resultado)
        {
            Grafico = new Lista<GraficoItem>();
            Grafico.Adicionar(resultado.Select(x => new GraficoItem
            {
                Mes = x.Mes,
                CustoTotal = x.CustoTotal,
                VendaTotal = x.VendaTotalMenosDevolucao,
                ValorLucro = x.ValorLucroMenosDevolucao,
                Devolucao = x.Devolucao
            }));

            Lista = new Lista<LucroProdutoVendidoDemonstrativoResultadoDto>();
            Lista.Adicionar(resultado);

            // Processar reads Lista.Itens, so the list must be filled before it is called; moving
            // this pair above the Adicionar calls would produce all-zero summaries.
            Lista.PosicionarNoPrimeiro();
            Processar();
        }

        /// <summary>
        /// Rebuilds five summary rows: gross sales, returns, cost, profit percentage and profit net
        /// of returns. Each month cell sums the rows whose Mes equals that exact Portuguese month
        /// name, including the cedilla in Março. A row whose Mes is spelled differently lands in no
        /// month but is still counted in TotalInformado. The sales row uses gross VendaTotal,
        /// whereas the chart uses VendaTotalMenosDevolucao. In the percentage row, percentages are
        /// summed, so two January rows of 10 and 5 give 15, and no TotalInformado is set for it.
        /// </summary>
        private void Processar()
        {
            Resumos = new List<ResumoTotais>
            {
                #region VendaTotal

                new ResumoTotais
                {
                    TipoTitulo = TipoTitulo.VendaTotal,
                    Tipo = HelperEnum.RetornarDescricao(TipoTitulo.VendaTotal),
                    Janeiro = Lista.Itens.Where(x => x.Mes.Equals("Janeiro")).Sum(x => x.VendaTotal),
                    Fevereiro = Lista.Itens.Where(x => x.Mes.Equals("Fevereiro")).Sum(x => x.VendaTotal),
                    Marco = Lista.Itens.Where(x => x.Mes.Equals("Março")).Sum(x => x.VendaTotal),
                    Abril = Lista.Itens.Where(x => x.Mes.Equals("Abril")).Sum(x => x.VendaTotal),
                    Maio = Lista.Itens.Where(x => x.Mes.Equals("Maio")).Sum(x => x.VendaTotal),
                    Junho = Lista.Itens.Where(x => x.Mes.Equals("Junho")).Sum(x => x.VendaTotal),
                    Julho = Lista.Itens.Where(x => x.Mes.Equals("Julho")).Sum(x => x.VendaTotal),
                    Agosto = Lista.Itens.Where(x => x.Mes.Equals("Agosto")).Sum(x => x.VendaTotal),
                    Setembro = Lista.Itens.Where(x => x.Mes.Equals("Setembro")).Sum(x => x.VendaTotal),
                    Outubro = Lista.Itens.Where(x => x.Mes.Equals("Outubro")).Sum(x => x.VendaTotal),
                    Novembro = Lista.Itens.Where(x => x.Mes.Equals("Novembro")).Sum(x => x.VendaTotal),
                    Dezembro = Lista.Itens.Where(x => x.Mes.Equals("Dezembro")).Sum(x => x.VendaTotal),
                    TotalInformado = Lista.Itens.Sum(x => x.VendaTotal)
                },

                #endregion

                #region Devolução

                new ResumoTotais
                {
                    TipoTitulo = TipoTitulo.Devolucao,
                    Tipo = HelperEnum.RetornarDescricao(TipoTitulo.Devolucao),
                    Janeiro = Lista.Itens.Where(x => x.Mes.Equals("Janeiro")).Sum(x => x.Devolucao),
                    Fevereiro = Lista.Itens.Where(x => x.Mes.Equals("Fevereiro")).Sum(x => x.Devolucao),
                    Marco = Lista.Itens.Where(x => x.Mes.Equals("Março")).Sum(x => x.Devolucao),
                    Abril = Lista.Itens.Where(x => x.Mes.Equals("Abril")).Sum(x => x.Devolucao),
                    Maio = Lista.Itens.Where(x => x.Mes.Equals("Maio")).Sum(x => x.Devolucao),
                    Junho = Lista.Itens.Where(x => x.Mes.Equals("Junho")).Sum(x => x.Devolucao),
                    Julho = Lista.Itens.Where(x => x.Mes.Equals("Julho")).Sum(x => x.Devolucao),
                    Agosto = Lista.Itens.Where(x => x.Mes.Equals("Agosto")).Sum(x => x.Devolucao),
                    Setembro = Lista.Itens.Where(x => x.Mes.Equals("Setembro")).Sum(x => x.Devolucao),
                    Outubro = Lista.Itens.Where(x => x.Mes.Equals("Outubro")).Sum(x => x.Devolucao),
                    Novembro = Lista.Itens.Where(x => x.Mes.Equals("Novembro")).Sum(x => x.Devolucao),
                    Dezembro = Lista.Itens.Where(x => x.Mes.Equals("Dezembro")).Sum(x => x.Devolucao),
                    TotalInformado = Lista.Itens.Sum(x => x.Devolucao)
                },

                #endregion

                #region Custo

                new ResumoTotais
                {
                    TipoTitulo = TipoTitulo.Custo,
                    Tipo = HelperEnum.RetornarDescricao(TipoTitulo.Custo),
                    Janeiro = Lista.Itens.Where(x => x.Mes.Equals("Janeiro")).Sum(x => x.CustoTotal),
                    Fevereiro = Lista.Itens.Where(x => x.Mes.Equals("Fevereiro")).Sum(x => x.CustoTotal),
                    Marco = Lista.Itens.Where(x => x.Mes.Equals("Março")).Sum(x => x.CustoTotal),
                    Abril = Lista.Itens.Where(x => x.Mes.Equals("Abril")).Sum(x => x.CustoTotal),
                    Maio = Lista.Itens.Where(x => x.Mes.Equals("Maio")).Sum(x => x.CustoTotal),
                    Junho = Lista.Itens.Where(x => x.Mes.Equals("Junho")).Sum(x => x.CustoTotal),
                    Julho = Lista.Itens.Where(x => x.Mes.Equals("Julho")).Sum(x => x.CustoTotal),
                    Agosto = Lista.Itens.Where(x => x.Mes.Equals("Agosto")).Sum(x => x.CustoTotal),
                    Setembro = Lista.Itens.Where(x => x.Mes.Equals("Setembro")).Sum(x => x.CustoTotal),
                    Outubro = Lista.Itens.Where(x => x.Mes.Equals("Outubro")).Sum(x => x.CustoTotal),
                    Novembro = Lista.Itens.Where(x => x.Mes.Equals("Novembro")).Sum(x => x.CustoTotal),
                    Dezembro = Lista.Itens.Where(x => x.Mes.Equals("Dezembro")).Sum(x => x.CustoTotal),
                    TotalInformado = Lista.Itens.Sum(x => x.CustoTotal)
                },

                #endregion

                #region % Lucro

                new ResumoTotais
                {
                    TipoTitulo = TipoTitulo.PercentualLucro,
                    Tipo = HelperEnum.RetornarDescricao(TipoTitulo.PercentualLucro),
                    Janeiro = Lista.Itens.Where(x => x.Mes.Equals("Janeiro")).Sum(x => x.PercentualLucro),
                    Fevereiro = Lista.Itens.Where(x => x.Mes.Equals("Fevereiro")).Sum(x => x.PercentualLucro),
                    Marco = Lista.Itens.Where(x => x.Mes.Equals("Março")).Sum(x => x.PercentualLucro),
                    Abril = Lista.Itens.Where(x => x.Mes.Equals("Abril")).Sum(x => x.PercentualLucro),
                    Maio = Lista.Itens.Where(x => x.Mes.Equals("Maio")).Sum(x => x.PercentualLucro),
                    Junho = Lista.Itens.Where(x => x.Mes.Equals("Junho")).Sum(x => x.PercentualLucro),
                    Julho = Lista.Itens.Where(x => x.Mes.Equals("Julho")).Sum(x => x.PercentualLucro),
                    Agosto = Lista.Itens.Where(x => x.Mes.Equals("Agosto")).Sum(x => x.PercentualLucro),
                    Setembro = Lista.Itens.Where(x => x.Mes.Equals("Setembro")).Sum(x => x.PercentualLucro),
                    Outubro = Lista.Itens.Where(x => x.Mes.Equals("Outubro")).Sum(x => x.PercentualLucro),
                    Novembro = Lista.Itens.Where(x => x.Mes.Equals("Novembro")).Sum(x => x.PercentualLucro),
                    Dezembro = Lista.Itens.Where(x => x.Mes.Equals("Dezembro")).Sum(x => x.PercentualLucro),
                },

                #endregion

                #region Lucro

                new ResumoTotais
                {
                    TipoTitulo = TipoTitulo.Lucro,
                    Tipo = HelperEnum.RetornarDescricao(TipoTitulo.Lucro),
                    Janeiro = Lista.Itens.Where(x => x.Mes.Equals("Janeiro")).Sum(x => x.ValorLucroMenosDevolucao),
                    Fevereiro = Lista.Itens.Where(x => x.Mes.Equals("Fevereiro")).Sum(x => x.ValorLucroMenosDevolucao),
                    Marco = Lista.Itens.Where(x => x.Mes.Equals("Março")).Sum(x => x.ValorLucroMenosDevolucao),
                    Abril = Lista.Itens.Where(x => x.Mes.Equals("Abril")).Sum(x => x.ValorLucroMenosDevolucao),
                    Maio = Lista.Itens.Where(x => x.Mes.Equals("Maio")).Sum(x => x.ValorLucroMenosDevolucao),
                    Junho = Lista.Itens.Where(x => x.Mes.Equals("Junho")).Sum(x => x.ValorLucroMenosDevolucao),
                    Julho = Lista.Itens.Where(x => x.Mes.Equals("Julho")).Sum(x => x.ValorLucroMenosDevolucao),
                    Agosto = Lista.Itens.Where(x => x.Mes.Equals("Agosto")).Sum(x => x.ValorLucroMenosDevolucao),
                    Setembro = Lista.Itens.Where(x => x.Mes.Equals("Setembro")).Sum(x => x.ValorLucroMenosDevolucao),
                    Outubro = Lista.Itens.Where(x => x.Mes.Equals("Outubro")).Sum(x => x.ValorLucroMenosDevolucao),
                    Novembro = Lista.Itens.Where(x => x.Mes.Equals("Novembro")).Sum(x => x.ValorLucroMenosDevolucao),
                    Dezembro = Lista.Itens.Where(x => x.Mes.Equals("Dezembro")).Sum(x => x.ValorLucroMenosDevolucao),
                    TotalInformado = Lista.Itens.Sum(x => x.ValorLucroMenosDevolucao)
                },

                #endregion
            };
        }

        /// <summary>
        /// Replaced wholesale on each Processar call, so a view binding to it sees a new list
        /// rather than per-row updates.
        /// </summary>
        public IList<ResumoTotais> Resumos
        {
            get => GetProperty(() => Resumos);
            set => SetProperty(() => Resumos, value);
        }

        /// <summary>
        /// Holds one chart item per result row, not one per month; the rows are not grouped here,
        /// so two rows for the same month produce two items.
        /// </summary>
        public Lista<GraficoItem> Grafico
        {
            get => GetProperty(() => Grafico);
            set => SetProperty(() => Grafico, value);
        }

        /// <summary>
        /// Runs the base initialization first, then creates an empty Lista so PodeImprimirExportar
        /// starts disabled. AnoBase defaults to the current moment, which means the current year.
        /// The valuation list is filled with every enum value and description pair and positioned
        /// on PrecoMedioPonderado, so ItemSelecionado is set before the first search.
        /// </summary>
        public override void ProjectedAsViewModel()
        {
            base.ProjectedAsViewModel();
            Lista = new Lista<LucroProdutoVendidoDemonstrativoResultadoDto>();
            AnoBase = DateTime.Now;

            ValoresBaseCalculoCusto = new Lista<KeyValuePair<string, ValorEscriturarInventario>>();
            ValoresBaseCalculoCusto.Adicionar(HelperEnum.ObterParDeValores<ValorEscriturarInventario>());
            ValoresBaseCalculoCusto.Posicionar(a => a.Value == ValorEscriturarInventario.PrecoMedioPonderado);
        }

        /// <summary>
        /// Base cleanup runs first. The null-conditional call covers the case where no result was
        /// ever set, and clearing the property afterwards drops the disposed list from any binding.
        /// </summary>
        public override void Dispose()
        {
            base.Dispose();
            Grafico?.Dispose();
            Grafico = null;
        }
    }
}
