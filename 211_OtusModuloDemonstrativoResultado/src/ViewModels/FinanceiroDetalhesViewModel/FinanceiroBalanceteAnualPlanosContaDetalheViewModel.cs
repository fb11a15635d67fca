/*
 * Drives an annual trial-balance screen for one chosen account or for the "all accounts" entry.
 * The constructor loads the account list. ProjectedAsViewModel sets the defaults and builds the
 * zero-value filter list, so it must run before any result is applied. ExecutarPesquisa turns
 * AnoBase and the selected account into a full-year BalanceteBaseDto and passes it to an injected
 * callback. The matching result later comes back through SetarResultado, which filters the rows,
 * splits the totals into revenue, expense and neutral series, and builds a four-row monthly
 * summary for a second grid.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Application.Main.Dto.Financeiros.Balancetes;
using MelriRa.Application.Main.Dto.Financeiros.Contas;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Otus.Infraestrutura.Interfaces;
using Otus.Modulo.DemonstrativoResultado.Types;

namespace Otus.Modulo.DemonstrativoResultado.ViewModels.FinanceiroDetalhesViewModel
{
    /// <summary>
    /// Builds on the generic detail base typed to ContaMovimentacaoDto; its Lista is only reset to
    /// an empty list here, and the report data lives in the Balancete properties instead.
    /// </summary>
    public class FinanceiroBalanceteAnualPlanosContaDetalheViewModel : FinanceiroBaseDetalheViewModel<MelriRa.Application.Main.Dto.Financeiros.Contas.ContaMovimentacaoDto>
    {
        /// <summary>
        /// Runs the query for a parameter. Its result is not returned here; it has to be handed
        /// back through the public SetarResultado methods.
        /// </summary>
        private readonly Action<BalanceteBaseDto> _pesquisarBalancetePlanoContas;
        /// <summary>
        /// Account supplier, invoked exactly once, from the constructor.
        /// </summary>
        private readonly Func<IEnumerable<ContaDto>> _obterContas;

        public FinanceiroBalanceteAnualPlanosContaDetalheViewModel(
            Action<BalanceteBaseDto> pesquisarBalancetePlanoContas,
            Func<IEnumerable<ContaDto>> obterContas,
            IImpressaoRelatorioService impressaoRelatorioService)
            : base(impressaoRelatorioService)
        {
            _pesquisarBalancetePlanoContas = pesquisarBalancetePlanoContas;
            _obterContas = obterContas;
            // Loading accounts in the constructor ensures Contas exists and has a selection before
            // ExecutarPesquisa reads Contas.ItemSelecionado.Id.
            ObterContas();
        }

        private void ObterContas()
        {
            var contas = _obterContas();
            var todasContas = new List<ContaDto>();
            // A synthetic first entry labelled "Todas as contas" is prepended, and
            // PosicionarNoPrimeiro later selects it, so a search run without touching the selector
            // sends this entry's Id as ContaReferencia.
            todasContas.Add(new ContaDto { Id = string.Empty, Descricao = "Todas as contas" });
            // AddRange throws ArgumentNullException if the supplier returns null.
            todasContas.AddRange(contas);

            Contas = new Lista<ContaDto>();
            Contas.Adicionar(todasContas);
            Contas.PosicionarNoPrimeiro();
        }

        public DateTime AnoBase { get { return GetProperty(() => AnoBase); } set { SetProperty(() => AnoBase, value); } }

        public MelriRa.Infrastructure.Crosscutting.Mvvm.Lista<ContaDto> Contas { get { return GetProperty(() => Contas); } set { SetProperty(() => Contas, value); } }

        /// <summary>
        /// Plain auto-property with no change notification; it stays null until
        /// ProjectedAsViewModel fills it, and SetarResultado dereferences it unconditionally.
        /// </summary>
        public Lista<KeyValuePair<string, TipoFiltroZerado>> TiposFiltroZerado { get; set; }

        public bool MostrarSomenteNiveisQueSomamNoRegistroPai { get { return GetProperty(() => MostrarSomenteNiveisQueSomamNoRegistroPai); } set { SetProperty(() => MostrarSomenteNiveisQueSomamNoRegistroPai, value); } }

        /// <summary>
        /// The filtered result set by SetarResultado; it is the only balance that printing, export
        /// and the totals depend on.
        /// </summary>
        public BalanceteAnualDto Balancete { get { return GetProperty(() => Balancete); } set { SetProperty(() => Balancete, value); } }

        /// <summary>
        /// Stored exactly as received by SetarResultadoTodos, with no filtering.
        /// </summary>
        public BalanceteAnualDto BalanceteTodos { get { return GetProperty(() => BalanceteTodos); } set { SetProperty(() => BalanceteTodos, value); } }

        public BalanceteAnualDto BalanceteVisivelDre { get { return GetProperty(() => BalanceteVisivelDre); } set { SetProperty(() => BalanceteVisivelDre, value); } }

        public IEnumerable<TotalizacaoItemAnualDto> Receitas { get { return GetProperty(() => Receitas); } set { SetProperty(() => Receitas, value); } }

        public IEnumerable<TotalizacaoItemAnualDto> ReceitasGrafico { get { return GetProperty(() => ReceitasGrafico); } set { SetProperty(() => ReceitasGrafico, value); } }

        public IEnumerable<TotalizacaoItemAnualDto> Despesas { get { return GetProperty(() => Despesas); } set { SetProperty(() => Despesas, value); } }

        public IEnumerable<TotalizacaoItemAnualDto> DespesasGrafico { get { return GetProperty(() => DespesasGrafico); } set { SetProperty(() => DespesasGrafico, value); } }

        public IEnumerable<TotalizacaoItemAnualDto> Neutras { get { return GetProperty(() => Neutras); } set { SetProperty(() => Neutras, value); } }

        public IEnumerable<TotalizacaoItemAnualDto> NeutrasGrafico { get { return GetProperty(() => NeutrasGrafico); } set { SetProperty(() => NeutrasGrafico, value); } }

        public IEnumerable<ResumoTotais> ResumoTotais { get { return GetProperty(() => ResumoTotais); } set { SetProperty(() => ResumoTotais, value); } }

        /// <summary>
        /// True only when a result exists and has at least one item; a null Balancete or a null
        /// Itens list both yield false instead of throwing.
        /// </summary>
        public override bool PodeImprimirExportar(object arg)
        {
            var balancete = Balancete;
            return balancete != null && (balancete.Itens != null && balancete.Itens.Any());
        }

        public override string TituloRelatorio { get { return "Balancete anual por planos de conta"; } }

        /// <summary>
        /// Only the year part of AnoBase is printed; month and day are ignored by the yyyy format.
        /// </summary>
        public override string SubTituloRelatorio { get { return string.Format("Ano base: {0:yyyy}", AnoBase); } }

        public override string TagProperty { get { return "BalanceteAnualPlanosContaGridControl"; } }

        public string TagSegundoGridProperty { get { return "ResumoBalanceteAnualPlanosContaGridControl"; } }

        public override string NomeArquivoLayoutPadrao { get { return "BalanceteAnualPlanosConta.xml"; } }

        public override void ExecutarPesquisa()
        {
            // The range runs from midnight on 1 January to 23:59:59 on 31 December of AnoBase's
            // year, whatever month AnoBase holds. Contas.ItemSelecionado must be non-null here.
            Parametro = new BalanceteBaseDto
            {
                Consolidado = false,
                DataInicial = new DateTime(AnoBase.Year, 1, 1, 0, 0, 0),
                DataFinal = new DateTime(AnoBase.Year, 12, 31, 23, 59, 59),
                ContaReferencia = Contas.ItemSelecionado.Id,
                ValorVisivelDre = MostrarSomenteNiveisQueSomamNoRegistroPai
            };
            // Parametro is assigned before the callback runs, so code reached from the callback
            // can read the parameter that produced the request.
            _pesquisarBalancetePlanoContas(Parametro);
        }

        public BalanceteBaseDto Parametro { get; set; }

        public void SetarResultado(BalanceteAnualDto resultadoObterBalanceteAnual)
        {
            // This mutates the caller's DTO by replacing its Itens. It runs before the zero
            // filter, so both filters stack when DRE-only is on.
            if (MostrarSomenteNiveisQueSomamNoRegistroPai)
            {
                resultadoObterBalanceteAnual.Itens =
                    resultadoObterBalanceteAnual.Itens.Where(x => x.IsVisivelDre).ToListEmptyWhenNull();
            }

            // TiposFiltroZerado must already have a selected item. If its value matches none of
            // the three cases, Balancete keeps its previous value and the totals below are rebuilt
            // from that.
            switch (TiposFiltroZerado.ItemSelecionado.Value)
            {
                case TipoFiltroZerado.MostrarTodos:
                    Balancete = resultadoObterBalanceteAnual;
                    break;
                // This relies on the DTO's own ValoresZerados flag rather than checking the twelve
                // monthly values here.
                case TipoFiltroZerado.EsconderZeradosNoAno:
                    resultadoObterBalanceteAnual.Itens =
                    resultadoObterBalanceteAnual.Itens.Where(x => !x.ValoresZerados).ToListEmptyWhenNull();
                    Balancete = resultadoObterBalanceteAnual;
                    break;
                case TipoFiltroZerado.EsconderZeradosNoMes:
                    // The month comes from the system clock, not from AnoBase. In May, for
                    // example, only rows with a non-zero ValorMaio survive, whichever year was
                    // searched.
                    switch (DateTime.Now.Month)
                    {
                        case 1:
                            resultadoObterBalanceteAnual.Itens =
                                resultadoObterBalanceteAnual.Itens.Where(x => x.ValorJaneiro != 0.00m).ToListEmptyWhenNull(); Balancete = resultadoObterBalanceteAnual;
                            break;
                        case 2:
                            resultadoObterBalanceteAnual.Itens =
                                resultadoObterBalanceteAnual.Itens.Where(x => x.ValorFevereiro != 0.00m).ToListEmptyWhenNull(); Balancete = resultadoObterBalanceteAnual;
                            break;
                        case 3:
                            resultadoObterBalanceteAnual.Itens =
                                resultadoObterBalanceteAnual.Itens.Where(x => x.ValorMarco != 0.00m).ToListEmptyWhenNull(); Balancete = resultadoObterBalanceteAnual;
                            break;
                        case 4:
                            resultadoObterBalanceteAnual.Itens =
                                resultadoObterBalanceteAnual.Itens.Where(x => x.ValorAbril != 0.00m).ToListEmptyWhenNull(); Balancete = resultadoObterBalanceteAnual;
                            break;
                        case 5:
                            resultadoObterBalanceteAnual.Itens =
                                resultadoObterBalanceteAnual.Itens.Where(x => x.ValorMaio != 0.00m).ToListEmptyWhenNull(); Balancete = resultadoObterBalanceteAnual;
                            break;
                        case 6:
                            resultadoObterBalanceteAnual.Itens =
                                resultadoObterBalanceteAnual.Itens.Where(x => x.ValorJunho != 0.00m).ToListEmptyWhenNull(); Balancete = resultadoObterBalanceteAnual;
                            break;
                        case 7:
                            resultadoObterBalanceteAnual.Itens =
                                resultadoObterBalanceteAnual.Itens.Where(x => x.ValorJulho != 0.00m).ToListEmptyWhenNull(); Balancete = resultadoObterBalanceteAnual;
                            break;
                        case 8:
                            resultadoObterBalanceteAnual.Itens =
                                resultadoObterBalanceteAnual.Itens.Where(x => x.ValorAgosto != 0.00m).ToListEmptyWhenNull(); Balancete = resultadoObterBalanceteAnual;
                            break;
                        case 9:
                            resultadoObterBalanceteAnual.Itens =
                                resultadoObterBalanceteAnual.Itens.Where(x => x.ValorSetembro != 0.00m).ToListEmptyWhenNull(); Balancete = resultadoObterBalanceteAnual;
                            break;
                        case 10:
                            resultadoObterBalanceteAnual.Itens =
                                resultadoObterBalanceteAnual.Itens.Where(x => x.ValorOutubro != 0.00m).ToListEmptyWhenNull(); Balancete = resultadoObterBalanceteAnual;
                            break;
                        case 11:
                            resultadoObterBalanceteAnual.Itens =
                                resultadoObterBalanceteAnual.Itens.Where(x => x.ValorNovembro != 0.00m).ToListEmptyWhenNull(); Balancete = resultadoObterBalanceteAnual;
                            break;
                        case 12:
                            resultadoObterBalanceteAnual.Itens =
                                resultadoObterBalanceteAnual.Itens.Where(x => x.ValorDezembro != 0.00m).ToListEmptyWhenNull(); Balancete = resultadoObterBalanceteAnual;
                            break;
                    }
                    break;
            }

            // Totais is untouched by the item filters above, so the series always reflect the full
            // totals. Contains is a case-sensitive substring test, and these Where results are
            // lazy: they are re-evaluated on every enumeration.
            Receitas = Balancete.Totais.Where(x => x.Tipo.Contains("Receita"));
            // The chart copy is materialised and uses absolute values, so a total of -150 plots as
            // 150. The un-copied Receitas list keeps the sign.
            ReceitasGrafico = Receitas.Select(receita => new TotalizacaoItemAnualDto
            {
                Mes = receita.Mes,
                Tipo = receita.Tipo,
                Valor = receita.Valor < 0 ? receita.Valor * -1 : receita.Valor
            }).ToList();

            // Same split and absolute-value chart copy as for revenue, selecting totals whose Tipo
            // contains "Despesa".
            Despesas = Balancete.Totais.Where(x => x.Tipo.Contains("Despesa"));
            DespesasGrafico = Despesas.Select(despesa => new TotalizacaoItemAnualDto
            {
                Mes = despesa.Mes,
                Tipo = despesa.Tipo,
                Valor = despesa.Valor < 0 ? despesa.Valor * -1 : despesa.Valor
            }).ToList();

            // Same pattern again for totals whose Tipo contains "Neutra".
            Neutras = Balancete.Totais.Where(x => x.Tipo.Contains("Neutra"));
            NeutrasGrafico = Neutras.Select(neutra => new TotalizacaoItemAnualDto
            {
                Mes = neutra.Mes,
                Tipo = neutra.Tipo,
                Valor = neutra.Valor < 0 ? neutra.Valor * -1 : neutra.Valor
            }).ToList();

            // Must come last, because ProcessarTotais reads the Receitas, Despesas and Neutras
            // properties assigned just above.
            ResumoTotais = ProcessarTotais();
        }

        /// <summary>
        /// Kept unfiltered; neither the DRE-only flag nor the zero filter touches this copy.
        /// </summary>
        public void SetarResultadoTodos(BalanceteAnualDto resultadoObterBalanceteAnual)
        {
            BalanceteTodos = resultadoObterBalanceteAnual;
        }

        /// <summary>
        /// Stored as received, with no filtering or totals recomputation.
        /// </summary>
        public void SetarResultadoVisivelDre(BalanceteAnualDto resultadoObterBalanceteAnual)
        {
            BalanceteVisivelDre = resultadoObterBalanceteAnual;
        }

        /// <summary>
        /// Buckets each series by an exact, case-sensitive match on the Portuguese month name in
        /// Mes, including "Março" with its cedilla. Signed values are summed, not the absolute
        /// chart copies, and a month with no entries sums to 0.
        /// </summary>
        private IEnumerable<ResumoTotais> ProcessarTotais()
        {
            var resumoTotaisDtos = new List<ResumoTotais>();

            var neutra = new ResumoTotais
            {
                Tipo = TipoTitulo.Neutras.RetornarDescricao(),
                Janeiro = Neutras.Where(x => x.Mes.Equals("Janeiro")).Sum(x => x.Valor),
                Fevereiro = Neutras.Where(x => x.Mes.Equals("Fevereiro")).Sum(x => x.Valor),
                Marco = Neutras.Where(x => x.Mes.Equals("Março")).Sum(x => x.Valor),
                Abril = Neutras.Where(x => x.Mes.Equals("Abril")).Sum(x => x.Valor),
                Maio = Neutras.Where(x => x.Mes.Equals("Maio")).Sum(x => x.Valor),
                Junho = Neutras.Where(x => x.Mes.Equals("Junho")).Sum(x => x.Valor),
                Julho = Neutras.Where(x => x.Mes.Equals("Julho")).Sum(x => x.Valor),
                Agosto = Neutras.Where(x => x.Mes.Equals("Agosto")).Sum(x => x.Valor),
                Setembro = Neutras.Where(x => x.Mes.Equals("Setembro")).Sum(x => x.Valor),
                Outubro = Neutras.Where(x => x.Mes.Equals("Outubro")).Sum(x => x.Valor),
                Novembro = Neutras.Where(x => x.Mes.Equals("Novembro")).Sum(x => x.Valor),
                Dezembro = Neutras.Where(x => x.Mes.Equals("Dezembro")).Sum(x => x.Valor)
            };

            var receita = new ResumoTotais
            {
                Tipo = TipoTitulo.Receitas.RetornarDescricao(),
                Janeiro = Receitas.Where(x => x.Mes.Equals("Janeiro")).Sum(x => x.Valor),
                Fevereiro = Receitas.Where(x => x.Mes.Equals("Fevereiro")).Sum(x => x.Valor),
                Marco = Receitas.Where(x => x.Mes.Equals("Março")).Sum(x => x.Valor),
                Abril = Receitas.Where(x => x.Mes.Equals("Abril")).Sum(x => x.Valor),
                Maio = Receitas.Where(x => x.Mes.Equals("Maio")).Sum(x => x.Valor),
                Junho = Receitas.Where(x => x.Mes.Equals("Junho")).Sum(x => x.Valor),
                Julho = Receitas.Where(x => x.Mes.Equals("Julho")).Sum(x => x.Valor),
                Agosto = Receitas.Where(x => x.Mes.Equals("Agosto")).Sum(x => x.Valor),
                Setembro = Receitas.Where(x => x.Mes.Equals("Setembro")).Sum(x => x.Valor),
                Outubro = Receitas.Where(x => x.Mes.Equals("Outubro")).Sum(x => x.Valor),
                Novembro = Receitas.Where(x => x.Mes.Equals("Novembro")).Sum(x => x.Valor),
                Dezembro = Receitas.Where(x => x.Mes.Equals("Dezembro")).Sum(x => x.Valor)
            };

            var despesa = new ResumoTotais
            {
                Tipo = TipoTitulo.Despesas.RetornarDescricao(),
                Janeiro = Despesas.Where(x => x.Mes.Equals("Janeiro")).Sum(x => x.Valor),
                Fevereiro = Despesas.Where(x => x.Mes.Equals("Fevereiro")).Sum(x => x.Valor),
                Marco = Despesas.Where(x => x.Mes.Equals("Março")).Sum(x => x.Valor),
                Abril = Despesas.Where(x => x.Mes.Equals("Abril")).Sum(x => x.Valor),
                Maio = Despesas.Where(x => x.Mes.Equals("Maio")).Sum(x => x.Valor),
                Junho = Despesas.Where(x => x.Mes.Equals("Junho")).Sum(x => x.Valor),
                Julho = Despesas.Where(x => x.Mes.Equals("Julho")).Sum(x => x.Valor),
                Agosto = Despesas.Where(x => x.Mes.Equals("Agosto")).Sum(x => x.Valor),
                Setembro = Despesas.Where(x => x.Mes.Equals("Setembro")).Sum(x => x.Valor),
                Outubro = Despesas.Where(x => x.Mes.Equals("Outubro")).Sum(x => x.Valor),
                Novembro = Despesas.Where(x => x.Mes.Equals("Novembro")).Sum(x => x.Valor),
                Dezembro = Despesas.Where(x => x.Mes.Equals("Dezembro")).Sum(x => x.Valor)
            };

            // Because multiplication binds first, each month is receita - (despesa * -1), which
            // equals receita + despesa. For example, revenue 1000 and expenses -400 give 1000 -
            // 400 = 600.
            var saldo = new ResumoTotais
            {
                Tipo = TipoTitulo.Saldo.RetornarDescricao(),
                Janeiro = receita.Janeiro - despesa.Janeiro * -1,
                Fevereiro = receita.Fevereiro - despesa.Fevereiro * -1,
                Marco = receita.Marco - despesa.Marco * -1,
                Abril = receita.Abril - despesa.Abril * -1,
                Maio = receita.Maio - despesa.Maio * -1,
                Junho = receita.Junho - despesa.Junho * -1,
                Julho = receita.Julho - despesa.Julho * -1,
                Agosto = receita.Agosto - despesa.Agosto * -1,
                Setembro = receita.Setembro - despesa.Setembro * -1,
                Outubro = receita.Outubro - despesa.Outubro * -1,
                Novembro = receita.Novembro - despesa.Novembro * -1,
                Dezembro = receita.Dezembro - despesa.Dezembro * -1,
            };

            // Insertion order fixes the summary grid's row order: neutral, revenue, expense, then
            // balance.
            resumoTotaisDtos.Add(neutra);
            resumoTotaisDtos.Add(receita);
            resumoTotaisDtos.Add(despesa);
            resumoTotaisDtos.Add(saldo);

            return resumoTotaisDtos;
        }

        /// <summary>
        /// Resets the screen to its defaults: the current date as the base year, an empty Lista,
        /// DRE-only filtering on, and the first zero-filter option selected.
        /// </summary>
        public override void ProjectedAsViewModel()
        {
            base.ProjectedAsViewModel();
            AnoBase = DateTime.Now;
            Lista = new Lista<ContaMovimentacaoDto>();
            MostrarSomenteNiveisQueSomamNoRegistroPai = true;
            TiposFiltroZerado = new MelriRa.Infrastructure.Crosscutting.Mvvm.Lista<KeyValuePair<string, TipoFiltroZerado>>();
            // The options come from every value of the TipoFiltroZerado enum as name/value pairs,
            // so adding an enum member adds an option. SetarResultado, however, only handles the
            // three members it switches on.
            TiposFiltroZerado.Adicionar(HelperEnum.ObterParDeValores<TipoFiltroZerado>());
            TiposFiltroZerado.PosicionarNoPrimeiro();             
        }

        public override void ImprimirExportar(object obj)
        {
            // The summary grid's tag is passed along with the element so both grids go to the
            // report. The as-cast means an argument that is not a FrameworkElement arrives as
            // null.
            ImpressaoRelatorioService.ImprimirRelatorioComGridControl(this, obj as System.Windows.FrameworkElement, TagSegundoGridProperty);
        }

        public override void Dispose()
        {
            // TiposFiltroZerado is created in ProjectedAsViewModel, so Dispose assumes that method
            // has already run.
            TiposFiltroZerado.Dispose();
            base.Dispose();
        }
    }
}
