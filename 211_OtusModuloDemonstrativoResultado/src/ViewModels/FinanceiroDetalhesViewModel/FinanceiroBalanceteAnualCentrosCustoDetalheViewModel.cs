/*
 * Builds an annual balance sheet by cost centre for one chosen year and one account, or for all
 * accounts. The constructor loads the account list straight away, and ProjectedAsViewModel later
 * sets the year and the filter options for zero rows. ExecutarPesquisa sends a query for that year
 * through the injected callback. The caller then hands the result back through SetarResultado,
 * which filters it and stores it in Balancete. Balancete in turn decides whether printing and
 * export are enabled. ProjectedAsViewModel must run before SetarResultado and Dispose, because
 * both read TiposFiltroZerado.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using MelriRa.Application.Main.Dto.Financeiros.Balancetes;
using MelriRa.Application.Main.Dto.Financeiros.Contas;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Types;
using Otus.Infraestrutura.Interfaces;
using Otus.Modulo.DemonstrativoResultado.Types;

namespace Otus.Modulo.DemonstrativoResultado.ViewModels.FinanceiroDetalhesViewModel
{
    /// <summary>
    /// Detail view model with a search callback and an account supplier injected by its owner;
    /// results arrive from outside through SetarResultado.
    /// </summary>
    public class FinanceiroBalanceteAnualCentrosCustoDetalheViewModel : FinanceiroBaseDetalheViewModel<ContaMovimentacaoDto>
    {
        /// <summary>
        /// Callback that runs the actual query; this class never receives its return value
        /// directly.
        /// </summary>
        private readonly Action<BalanceteBaseDto> _pesquisarBalanceteCentroCustos;
        /// <summary>
        /// Supplier of the selectable accounts, called once in the constructor.
        /// </summary>
        private readonly Func<IEnumerable<ContaDto>> _obterContas;

        public FinanceiroBalanceteAnualCentrosCustoDetalheViewModel(Action<BalanceteBaseDto> pesquisarBalanceteCentroCustos, Func<IEnumerable<ContaDto>> obterContas, IImpressaoRelatorioService impressaoRelatorioService) : base(impressaoRelatorioService)
        {
            _pesquisarBalanceteCentroCustos = pesquisarBalanceteCentroCustos;
            _obterContas = obterContas;
            // Contas is filled here, not in ProjectedAsViewModel, so it already exists before the
            // view is projected.
            ObterContas();
        }

        /// <summary>
        /// Puts the supplied accounts behind a synthetic first entry and selects that entry.
        /// </summary>
        private void ObterContas()
        {
            var listBase = _obterContas.Invoke();
            // The "Todas as contas" entry has an empty Id. Leaving it selected sends an empty
            // ContaReferencia in ExecutarPesquisa.
            var lista = new List<ContaDto>
            {
                new ContaDto {Id = string.Empty, Descricao = "Todas as contas"}
            };
            lista.AddRange(listBase);

            Contas = new Lista<ContaDto>();
            Contas.Adicionar(lista);
            // Selecting the first item makes "Todas as contas" the default choice.
            Contas.PosicionarNoPrimeiro();
        }

        /// <summary>
        /// Only the year of AnoBase is used, both by the search and by the report subtitle.
        /// </summary>
        public DateTime AnoBase { get { return GetProperty(() => AnoBase); } set { SetProperty(() => AnoBase, value); } }
        public Lista<ContaDto> Contas { get { return GetProperty(() => Contas); } set { SetProperty(() => Contas, value); } }
        /// <summary>
        /// Plain auto-property, filled and positioned once in ProjectedAsViewModel; SetarResultado
        /// reads its selected item.
        /// </summary>
        public Lista<KeyValuePair<string, TipoFiltroZerado>> TiposFiltroZerado { get; set; }
        public BalanceteAnualDto Balancete { get { return GetProperty(() => Balancete); } set { SetProperty(() => Balancete, value); } }

        /// <summary>
        /// Printing and exporting depend on the last stored result.
        /// </summary>
        public override bool PodeImprimirExportar(object arg)
        {
            // True only when Balancete and its Itens are both non-null and Itens holds at least
            // one row; a null anywhere in the chain gives false.
            return Balancete?.Itens?.Any() == true;
        }

        public override string TituloRelatorio
        {
            get { return "Balancete anual por centros de custo"; }
        }

        public override string SubTituloRelatorio
        {
            // Prints only the four-digit year, for example "Ano base: 2024" when AnoBase falls in
            // 2024.
            get { return $"Ano base: {AnoBase:yyyy}"; }
        }
        public override string TagProperty
        {
            get { return "BalanceteAnualCentrosCustoGridControl"; }
        }

        public override string NomeArquivoLayoutPadrao
        {
            get { return "BalanceteAnualCentrosCusto.xml"; }
        }


        /// <summary>
        /// Charts are never offered for this view.
        /// </summary>
        public override bool PodeImprimirGrafico(object arg)
        {
            return false;
        }

        /// <summary>
        /// Builds a non-consolidated query covering the whole calendar year of AnoBase and the
        /// selected account.
        /// </summary>
        public override void ExecutarPesquisa()
        {
            // For AnoBase in year Y, the range runs from Y-01-01 00:00:00 to Y-12-31 23:59:59, so
            // the last second of the year is inclusive.
            var balanceteDto = new BalanceteBaseDto
            {
                Consolidado = false,
                DataInicial = new DateTime(AnoBase.Year, 1, 1),
                DataFinal = new DateTime(AnoBase.Year, 12, 31, 23, 59, 59),
                ContaReferencia = Contas.ItemSelecionado.Id
            };
            // Nothing is assigned here; the outcome reaches the view only when the caller later
            // invokes SetarResultado.
            _pesquisarBalanceteCentroCustos.Invoke(balanceteDto);
        }

        /// <summary>
        /// Applies the selected zero-row filter to the result and stores it in Balancete. The
        /// passed DTO's Itens is replaced in place before it is assigned.
        /// </summary>
        public void SetarResultado(BalanceteAnualDto resultadoObterBalanceteAnual)
        {
            // Requires ProjectedAsViewModel to have filled and positioned TiposFiltroZerado.
            switch (TiposFiltroZerado.ItemSelecionado.Value)
            {
                case TipoFiltroZerado.MostrarTodos:
                    Balancete = resultadoObterBalanceteAnual;
                    break;
                case TipoFiltroZerado.EsconderZeradosNoAno:
                    // Keeps only rows whose ValoresZerados flag is false.
                    resultadoObterBalanceteAnual.Itens = resultadoObterBalanceteAnual.Itens.Where(x => x.ValoresZerados == false).ToListEmptyWhenNull();
                    Balancete = resultadoObterBalanceteAnual;
                    break;
                case TipoFiltroZerado.EsconderZeradosNoMes:
                    // The month column comes from the current system clock, not from AnoBase. A
                    // search run in March keeps rows with a non-zero ValorMarco, even when the
                    // year viewed is a past one.
                    switch (DateTime.Now.Month)
                    {
                        case 1:
                            resultadoObterBalanceteAnual.Itens = resultadoObterBalanceteAnual.Itens.Where(x => x.ValorJaneiro != decimal.Zero).ToListEmptyWhenNull();
                            Balancete = resultadoObterBalanceteAnual;
                            break;
                        case 2:
                            resultadoObterBalanceteAnual.Itens = resultadoObterBalanceteAnual.Itens.Where(x => x.ValorFevereiro != decimal.Zero).ToListEmptyWhenNull();
                            Balancete = resultadoObterBalanceteAnual;
                            break;
                        case 3:
                            resultadoObterBalanceteAnual.Itens = resultadoObterBalanceteAnual.Itens.Where(x => x.ValorMarco != decimal.Zero).ToListEmptyWhenNull();
                            Balancete = resultadoObterBalanceteAnual;
                            break;
                        case 4:
                            resultadoObterBalanceteAnual.Itens = resultadoObterBalanceteAnual.Itens.Where(x => x.ValorAbril != decimal.Zero).ToListEmptyWhenNull();
                            Balancete = resultadoObterBalanceteAnual;
                            break;
                        case 5:
                            resultadoObterBalanceteAnual.Itens = resultadoObterBalanceteAnual.Itens.Where(x => x.ValorMaio != decimal.Zero).ToListEmptyWhenNull();
                            Balancete = resultadoObterBalanceteAnual;
                            break;
                        case 6:
                            resultadoObterBalanceteAnual.Itens = resultadoObterBalanceteAnual.Itens.Where(x => x.ValorJunho != decimal.Zero).ToListEmptyWhenNull();
                            Balancete = resultadoObterBalanceteAnual;
                            break;
                        case 7:
                            resultadoObterBalanceteAnual.Itens = resultadoObterBalanceteAnual.Itens.Where(x => x.ValorJulho != decimal.Zero).ToListEmptyWhenNull();
                            Balancete = resultadoObterBalanceteAnual;
                            break;
                        case 8:
                            resultadoObterBalanceteAnual.Itens = resultadoObterBalanceteAnual.Itens.Where(x => x.ValorAgosto != decimal.Zero).ToListEmptyWhenNull();
                            Balancete = resultadoObterBalanceteAnual;
                            break;
                        case 9:
                            resultadoObterBalanceteAnual.Itens = resultadoObterBalanceteAnual.Itens.Where(x => x.ValorSetembro != decimal.Zero).ToListEmptyWhenNull();
                            Balancete = resultadoObterBalanceteAnual;
                            break;
                        case 10:
                            resultadoObterBalanceteAnual.Itens = resultadoObterBalanceteAnual.Itens.Where(x => x.ValorOutubro != decimal.Zero).ToListEmptyWhenNull();
                            Balancete = resultadoObterBalanceteAnual;
                            break;
                        case 11:
                            resultadoObterBalanceteAnual.Itens = resultadoObterBalanceteAnual.Itens.Where(x => x.ValorNovembro != decimal.Zero).ToListEmptyWhenNull();
                            Balancete = resultadoObterBalanceteAnual;
                            break;
                        case 12:
                            resultadoObterBalanceteAnual.Itens = resultadoObterBalanceteAnual.Itens.Where(x => x.ValorDezembro != decimal.Zero).ToListEmptyWhenNull();
                            Balancete = resultadoObterBalanceteAnual;
                            break;
                    }
                    break;
            }
        }
        /// <summary>
        /// Resets the screen to the current year, an empty detail list and the first zero-filter
        /// option.
        /// </summary>
        public override void ProjectedAsViewModel()
        {
            base.ProjectedAsViewModel();
            AnoBase = DateTime.Now;
            // Lista is the inherited detail collection, typed by ContaMovimentacaoDto.
            Lista = new Lista<ContaMovimentacaoDto>();
            TiposFiltroZerado = new Lista<KeyValuePair<string, TipoFiltroZerado>>();
            // The filter options are the name/value pairs of TipoFiltroZerado, and the first pair
            // becomes the default.
            TiposFiltroZerado.Adicionar(HelperEnum.ObterParDeValores<TipoFiltroZerado>());
            TiposFiltroZerado.PosicionarNoPrimeiro();
        }

        public override void ImprimirExportar(object obj)
        {
            ImpressaoRelatorioService.ImprimirRelatorioComGridControl(this, obj as FrameworkElement);
        }

        /// <summary>
        /// Disposes the filter list created in ProjectedAsViewModel before the base cleanup runs.
        /// </summary>
        public override void Dispose()
        {
            TiposFiltroZerado.Dispose();
            base.Dispose();
        }
    }
}
