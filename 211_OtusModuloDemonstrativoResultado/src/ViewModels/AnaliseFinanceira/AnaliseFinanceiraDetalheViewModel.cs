/*
 * Builds an annual financial-analysis view and report from data held by other result view models.
 * SetarViewModels walks the supplied view models and their form tabs, copies the full balancete
 * items into _balancete and turns the account balances into a list with a total row. It then
 * derives the cash-flow row and the displayed Balancete from _balancete. So SetarViewModels must
 * run before the toggle is changed or a report is printed. ImprimirExportar passes the three
 * resulting collections to the report and the print service.
 */
using System.Collections.Generic;
using System.Linq;
using MelriRa.Application.Main.Dto.Financeiros.Balancetes;
using MelriRa.Application.Main.Dto.Financeiros.Contas;
using MelriRa.Application.Main.Dto.Financeiros.FluxosCaixa;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Otus.Infraestrutura.Interfaces;
using Otus.Modulo.DemonstrativoResultado.Interfaces;
using Otus.Modulo.DemonstrativoResultado.ViewModels.FinanceiroDetalhesViewModel;
using Otus.Modulo.DemonstrativoResultado.Types;

namespace Otus.Modulo.DemonstrativoResultado.ViewModels.AnaliseFinanceira
{
    public class AnaliseFinanceiraDetalheViewModel : AnaliseBaseDetalheViewModel<ContaMovimentacaoDto>
    {

        private readonly IImpressaoRelatorioService _impressaoRelatorioService;
        /// <summary>
        /// Full, unfiltered balancete from the source tab; Balancete holds only a filtered view of
        /// these items.
        /// </summary>
        private BalanceteAnualDto _balancete;


        public AnaliseFinanceiraDetalheViewModel(IImpressaoRelatorioService impressaoRelatorioService) : base(impressaoRelatorioService)
        {
            _impressaoRelatorioService = impressaoRelatorioService;
        }


        /// <summary>
        /// True shows every item whose values are not all zero, sub-levels included; false shows
        /// only principal items. Each change runs ChangedCallback.
        /// </summary>
        public bool MostrarSubNiveisBalancete
        {
            get { return GetProperty(() => MostrarSubNiveisBalancete); }
            set { SetProperty(() => MostrarSubNiveisBalancete, value, ChangedCallback); }
        }

        /// <summary>
        /// Rebuilds Balancete from _balancete each time, not from the current Balancete, so
        /// switching the toggle off and back on restores items that an earlier filter had removed.
        /// </summary>
        private void ChangedCallback()
        {
            Balancete = MostrarSubNiveisBalancete
                    ? new BalanceteAnualDto { Itens = _balancete.Itens.Where(x => x.ValoresZerados == false) }
                    : new BalanceteAnualDto { Itens = _balancete.Itens.Where(x => x.IsPrincipal) };
        }

        public BalanceteAnualDto Balancete
        {
            get { return GetProperty(() => Balancete); }
            set { SetProperty(() => Balancete, value); }
        }

        public IList<ResumoTotais> FluxoCaixa
        {
            get { return GetProperty(() => FluxoCaixa); }
            set { SetProperty(() => FluxoCaixa, value); }
        }

        public IList<SaldoContaAnualItemDto> SaldosContas
        {
            get { return GetProperty(() => SaldosContas); }
            set { SetProperty(() => SaldosContas, value); }
        }

        /// <summary>
        /// Uses the current Balancete.Itens, so the printed balancete follows the
        /// MostrarSubNiveisBalancete filter; SaldosContas already ends with the SALDO TOTAL row.
        /// </summary>
        public override void ImprimirExportar(object obj)
        {
            Reports.AnaliseFinanceira relatorio = new Reports.AnaliseFinanceira(ObjetoImpressaoAnaliseFinanceira.Criar()
                                                             .ComBalanceteItens(Balancete.Itens)
                                                             .ComSaldosContas(SaldosContas)
                                                             .ComFluxoCaixa(FluxoCaixa));
            
            _impressaoRelatorioService.ImprimirRelatorio(relatorio);
        }

        /// <summary>
        /// Printing is always allowed, whether or not SetarViewModels has loaded data.
        /// </summary>
        public override bool PodeImprimirExportar(object arg)
        {
            return true;
        }

        public override string TituloRelatorio
        {
            get { return string.Empty; }
        }

        public override string SubTituloRelatorio
        {
            get { return string.Empty; }
        }

        public override string TagProperty
        {
            get { return string.Empty; }
        }

        public override string NomeArquivoLayoutPadrao
        {
            get { return string.Empty; }
        }

        /// <summary>
        /// Chart printing is disabled for this view.
        /// </summary>
        public override bool PodeImprimirGrafico(object arg)
        {
            return false;
        }

        /// <summary>
        /// Only the tabs of the form are searched; the x parameter of the outer lambda is not read.
        /// If several matching tabs exist, the last one processed decides the result.
        /// </summary>
        public void SetarViewModels(Lista<IViewModelDemonstrativoResultado> viewModels)
        {
            foreach (IViewModelDemonstrativoResultado viewModel in viewModels.Itens)
            {
                viewModel.ToDo<FinanceiroViewModel>(x =>
                    {
                        foreach (var aba in viewModel.Formulario.Abas)
                        {
                            aba.ViewModel.ToDo<FinanceiroBalanceteAnualPlanosContaDetalheViewModel>(a =>
                            {
                                // Wraps the source's full item set in a new DTO that holds the
                                // same Itens, so later filtering never touches the source tab's
                                // own Balancete.
                                _balancete = new BalanceteAnualDto() { Itens = a.BalanceteTodos.Itens };
                            });
                            aba.ViewModel.ToDo<FinanceiroSaldosContasAnualDetalheViewModel>(a =>
                            {
                                // A missing balance list becomes an empty one, which yields a
                                // total row of zeros.
                                ProcessarTotalRealSaldosContas(a.SaldoConta.SaldosContas.ToListEmptyWhenNull());
                            });
                        }
                    });
            }

            // Both calls come after the loop because they read _balancete, which the loop sets.
            ProcessarFluxoCaixa();
            ChangedCallback();
        }

        /// <summary>
        /// Adds a SALDO TOTAL row whose monthly ValorReal is the sum of every account for that
        /// month. Example: January values of 100 and -30 give a January total of 70. Only ValorReal
        /// is filled on the total's months. On an empty list every Sum returns 0.
        /// </summary>
        private void ProcessarTotalRealSaldosContas(IList<SaldoContaAnualItemDto> saldosContas)
        {
            SaldoContaAnualItemDto totalizadorSaldos = new SaldoContaAnualItemDto
                {
                    Descricao = "SALDO TOTAL",
                    ValorJaneiro = new SaldoContaAnualMesDto { ValorReal = saldosContas.Sum(x => x.ValorJaneiro.ValorReal) },
                    ValorFevereiro = new SaldoContaAnualMesDto { ValorReal = saldosContas.Sum(x => x.ValorFevereiro.ValorReal) },
                    ValorMarco = new SaldoContaAnualMesDto { ValorReal = saldosContas.Sum(x => x.ValorMarco.ValorReal) },
                    ValorAbril = new SaldoContaAnualMesDto { ValorReal = saldosContas.Sum(x => x.ValorAbril.ValorReal) },
                    ValorMaio = new SaldoContaAnualMesDto { ValorReal = saldosContas.Sum(x => x.ValorMaio.ValorReal) },
                    ValorJunho = new SaldoContaAnualMesDto { ValorReal = saldosContas.Sum(x => x.ValorJunho.ValorReal) },
                    ValorJulho = new SaldoContaAnualMesDto { ValorReal = saldosContas.Sum(x => x.ValorJulho.ValorReal) },
                    ValorAgosto = new SaldoContaAnualMesDto { ValorReal = saldosContas.Sum(x => x.ValorAgosto.ValorReal) },
                    ValorSetembro = new SaldoContaAnualMesDto { ValorReal = saldosContas.Sum(x => x.ValorSetembro.ValorReal) },
                    ValorOutubro = new SaldoContaAnualMesDto { ValorReal = saldosContas.Sum(x => x.ValorOutubro.ValorReal) },
                    ValorNovembro = new SaldoContaAnualMesDto { ValorReal = saldosContas.Sum(x => x.ValorNovembro.ValorReal) },
                    ValorDezembro = new SaldoContaAnualMesDto { ValorReal = saldosContas.Sum(x => x.ValorDezembro.ValorReal) }
                };
            
            // Adds the total to the list that was passed in, after the sums, so the total is not
            // counted in itself and shows as the last row.
            saldosContas.Add(totalizadorSaldos);

            // Copies the list into a new instance before assigning it to the bound property.
            SaldosContas = new List<SaldoContaAnualItemDto>(saldosContas);
        }

        /// <summary>
        /// Builds a single cash-flow row in which each month is the sum of the principal balancete
        /// items for that month. Example: principal January values of 500 and -200 give a January
        /// value of 300. Items that are not principal are excluded from the sums.
        /// </summary>
        private void ProcessarFluxoCaixa()
        {
            FluxoCaixa = new List<ResumoTotais>
                {
                    new ResumoTotais
                        {
                            // The row label comes from the description of the FluxoCaixa enum
                            // value.
                            Tipo = HelperEnum.RetornarDescricao(TipoTitulo.FluxoCaixa),
                            Janeiro = _balancete.Itens.Where(x => x.IsPrincipal).Sum(x => x.ValorJaneiro),
                            Fevereiro = _balancete.Itens.Where(x => x.IsPrincipal).Sum(x => x.ValorFevereiro),
                            Marco = _balancete.Itens.Where(x => x.IsPrincipal).Sum(x => x.ValorMarco),
                            Abril = _balancete.Itens.Where(x => x.IsPrincipal).Sum(x => x.ValorAbril),
                            Maio = _balancete.Itens.Where(x => x.IsPrincipal).Sum(x => x.ValorMaio),
                            Junho = _balancete.Itens.Where(x => x.IsPrincipal).Sum(x => x.ValorJunho),
                            Julho = _balancete.Itens.Where(x => x.IsPrincipal).Sum(x => x.ValorJulho),
                            Agosto = _balancete.Itens.Where(x => x.IsPrincipal).Sum(x => x.ValorAgosto),
                            Setembro = _balancete.Itens.Where(x => x.IsPrincipal).Sum(x => x.ValorSetembro),
                            Outubro = _balancete.Itens.Where(x => x.IsPrincipal).Sum(x => x.ValorOutubro),
                            Novembro = _balancete.Itens.Where(x => x.IsPrincipal).Sum(x => x.ValorNovembro),
                            Dezembro = _balancete.Itens.Where(x => x.IsPrincipal).Sum(x => x.ValorDezembro)
                        }
                };
        }

        /// <summary>
        /// No search runs here, because the data arrives through SetarViewModels.
        /// </summary>
        public override void ExecutarPesquisa() { }

        /// <summary>
        /// The base class is disposed first, and then the collections are dropped. Going through
        /// the property setters also reports the null values to any bindings.
        /// </summary>
        public override void Dispose()
        {
            base.Dispose();

            Balancete = null;
            _balancete = null;
            FluxoCaixa = null;
            SaldosContas = null;
        }
    }
}
