/*
 * Gathers the annual results shown by sibling financial, cost/profit and inventory view models and
 * turns them into monthly summary rows for a combined analysis screen and its printed report.
 * SetarViewModels is the entry point: it walks each supplied view model's tabs, copies balance
 * sheet items, account balances, receivables/payables, cost/profit summaries and inventory, and
 * runs the matching Processar methods as each source is found. After the loop it derives the
 * operating result and builds the displayed balance sheet, both from the private _balancete copy.
 * The two display flags re-filter or recompute from that stored state, so SetarViewModels must run
 * before either flag changes. ImprimirExportar then packs the current rows into the report.
 */
namespace Otus.Modulo.DemonstrativoResultado.ViewModels.AnaliseGeral
{
    #region Using Directives

    using MelriRa.Application.Main.Dto.Financeiros.Balancetes;
    using MelriRa.Application.Main.Dto.Financeiros.Contas;
    using MelriRa.Application.Main.Dto.Financeiros.FluxosCaixa;
    using MelriRa.Infrastructure.Crosscutting.Helper;
    using MelriRa.Infrastructure.Crosscutting.Mvvm;
    using Otus.Infraestrutura.Interfaces;
    using Otus.Modulo.DemonstrativoResultado.Interfaces;
    using Otus.Modulo.DemonstrativoResultado.Reports;
    using Otus.Modulo.DemonstrativoResultado.Types;
    using System.Collections.Generic;
    using System.Linq;

    #endregion Using Directives

    public class AnaliseGeralDetalheViewModel : AnaliseBaseDetalheViewModel<ContaMovimentacaoDto>
    {
        #region Construtores

        /// <summary>
        /// The service is kept in this class's own field as well as passed to the base, because
        /// ImprimirExportar calls it directly.
        /// </summary>
        public AnaliseGeralDetalheViewModel(IImpressaoRelatorioService impressaoRelatorioService)
            : base(impressaoRelatorioService)
        {
            _impressaoRelatorioService = impressaoRelatorioService;
        }

        #endregion Construtores

        #region Propriedades

        /// <summary>
        /// Chooses which balance sheet rows Balancete shows; every change reruns ChangedCallback,
        /// which filters the stored _balancete again.
        /// </summary>
        public bool MostrarSubNiveisBalancete
        {
            get { return GetProperty(() => MostrarSubNiveisBalancete); }
            set { SetProperty(() => MostrarSubNiveisBalancete, value, ChangedCallback); }
        }

        #endregion Propriedades

        #region Metodos

        /// <summary>
        /// Rebuilds Balancete from the unfiltered _balancete, so it needs SetarViewModels to have
        /// set _balancete first. When the flag is off, only principal rows stay; when it is on, the
        /// detail view keeps rows marked visible in the result statement whose values are not all
        /// zero. For example, a principal row, a visible sub-row with values and a visible sub-row
        /// of zeros give one row when off and two rows when on. The principal row appears in the
        /// second case only if it also passes that filter. Where is deferred, so Itens re-reads
        /// _balancete.Itens each time it is enumerated.
        /// </summary>
        private void ChangedCallback()
        {
            if (!MostrarSubNiveisBalancete)
            {
                Balancete = new BalanceteAnualDto
                {
                    Itens = _balancete.Itens.Where(x => x.IsPrincipal)
                };
            }
            else
            {
                Balancete = new BalanceteAnualDto
                {
                    Itens = _balancete.Itens.Where(x => x.IsVisivelDre && !x.ValoresZerados)
                };
            }
        }

        /// <summary>
        /// Turning this flag on computes the total availability row; the value is also read by
        /// ImprimirExportar to decide whether that row goes into the report.
        /// </summary>
        public bool MostrarTotalDisponibilidade
        {
            get { return GetProperty(() => MostrarTotalDisponibilidade); }
            set { SetProperty(() => MostrarTotalDisponibilidade, value, OnMostrarTotalDisponibilidade); }
        }

        /// <summary>
        /// This is the only caller of ProcessarTotalGeralDisponibilidade, so the total row reflects
        /// the data loaded at the time the flag is set. SetarViewModels does not refresh it.
        /// </summary>
        private void OnMostrarTotalDisponibilidade()
        {
            ProcessarTotalGeralDisponibilidade();
        }

        /// <summary>
        /// Unlike the other two flags, setting this one triggers no filtering or recalculation
        /// here.
        /// </summary>
        public bool MostrarReceitasFaturamento
        {
            get { return GetProperty(() => MostrarReceitasFaturamento); }
            set { SetProperty(() => MostrarReceitasFaturamento, value); }
        }

        /// <summary>
        /// The filtered copy bound to the screen and sent to the report; ChangedCallback replaces
        /// it as a whole rather than changing its items.
        /// </summary>
        public BalanceteAnualDto Balancete
        {
            get { return GetProperty(() => Balancete); }
            set { SetProperty(() => Balancete, value); }
        }

        /// <summary>
        /// Summary rows taken from the cost/profit tab; ProcessarResultadoOperacional adds up the
        /// rows whose TipoTitulo is Lucro.
        /// </summary>
        public IList<FinanceiroDetalhesViewModel.ResumoTotais> CustoLucroMercadorias
        {
            get { return GetProperty(() => CustoLucroMercadorias); }
            set { SetProperty(() => CustoLucroMercadorias, value); }
        }

        public IList<FinanceiroDetalhesViewModel.ResumoTotais> ResultadoOperacional
        {
            get { return GetProperty(() => ResultadoOperacional); }
            set { SetProperty(() => ResultadoOperacional, value); }
        }

        /// <summary>
        /// Per-account balances with a "SALDO TOTAL" row appended last, which
        /// ProcessarTotalGeralDisponibilidade reads with LastOrDefault.
        /// </summary>
        public IList<SaldoContaAnualItemDto> SaldosContas
        {
            get { return GetProperty(() => SaldosContas); }
            set { SetProperty(() => SaldosContas, value); }
        }

        public RecebimentosPagamentosAnualDto RecebimentosPagamentos
        {
            get { return GetProperty(() => RecebimentosPagamentos); }
            set { SetProperty(() => RecebimentosPagamentos, value); }
        }

        public IList<FinanceiroDetalhesViewModel.ResumoTotais> Recebimentos
        {
            get { return GetProperty(() => Recebimentos); }
            set { SetProperty(() => Recebimentos, value); }
        }

        public IList<FinanceiroDetalhesViewModel.ResumoTotais> Pagamentos
        {
            get { return GetProperty(() => Pagamentos); }
            set { SetProperty(() => Pagamentos, value); }
        }

        /// <summary>
        /// Raw inventory items from the inventory tab; ProcessarInventario reduces them to the
        /// single InventarioAnual row.
        /// </summary>
        public IEnumerable<MelriRa.Application.Main.Dto.Auxiliares.DemonstrativoResultados.InventarioAnualItemDto> Inventario
        {
            get { return GetProperty(() => Inventario); }
            set { SetProperty(() => Inventario, value); }
        }

        public IList<FinanceiroDetalhesViewModel.ResumoTotais> InventarioAnual
        {
            get { return GetProperty(() => InventarioAnual); }
            set { SetProperty(() => InventarioAnual, value); }
        }

        public IList<FinanceiroDetalhesViewModel.ResumoTotais> TotalGeralDisponibilidades
        {
            get { return GetProperty(() => TotalGeralDisponibilidades); }
            set { SetProperty(() => TotalGeralDisponibilidades, value); }
        }

        /// <summary>
        /// When total availability is hidden, an empty list is passed instead of
        /// TotalGeralDisponibilidades, so the report leaves that row out even if an earlier
        /// computation left one behind. Balancete.Itens is the filtered set, so the report shows
        /// the same balance sheet rows the screen currently shows.
        /// </summary>
        public override void ImprimirExportar(object obj)
        {
            IList<FinanceiroDetalhesViewModel.ResumoTotais> totalGeralDisponibilidade = MostrarTotalDisponibilidade ? TotalGeralDisponibilidades : new List<FinanceiroDetalhesViewModel.ResumoTotais>();
            var relatorio = new Reports.AnaliseGeral(ObjetoImpressaoAnaliseGeral.Criar()
                .ComBalanceteItens(Balancete.Itens)
                .ComSaldosContas(SaldosContas)
                .ComCustoLucroMercadorias(CustoLucroMercadorias)
                .ComInventarioAnual(InventarioAnual)
                .ComResultadoOperacional(ResultadoOperacional)
                .ComPagamentos(Pagamentos)
                .ComRecebimentos(Recebimentos)
                .ComTotalGeralDisponibilidades(totalGeralDisponibilidade));

            _impressaoRelatorioService.ImprimirRelatorio(relatorio);
        }

        /// <summary>
        /// Report export is always allowed, even before SetarViewModels has loaded data.
        /// </summary>
        public override bool PodeImprimirExportar(object arg)
        {
            return true;
        }

        /// <summary>
        /// Title, subtitle, tag and layout name all return empty text. ImprimirExportar does not
        /// pass them to the report it builds.
        /// </summary>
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

        public void SetarViewModels(Lista<IViewModelDemonstrativoResultado> viewModels)
        {
            foreach (IViewModelDemonstrativoResultado viewModel in viewModels.Itens)
            {
                viewModel.ToDo((FinanceiroDetalhesViewModel.FinanceiroViewModel x) =>
                {
                    foreach (var aba in viewModel.Formulario.Abas)
                    {
                        aba.ViewModel.ToDo((FinanceiroDetalhesViewModel.FinanceiroBalanceteAnualPlanosContaDetalheViewModel a) =>
                        {
                            // Only the unfiltered copy is stored here; Balancete itself is built
                            // by ChangedCallback after the loop.
                            _balancete = new BalanceteAnualDto() { Itens = a.BalanceteVisivelDre.Itens };
                        });
                        aba.ViewModel.ToDo((FinanceiroDetalhesViewModel.FinanceiroSaldosContasAnualDetalheViewModel a) =>
                        {
                            // The total row is computed from this list and appended to it before
                            // it is published as SaldosContas.
                            ProcessarTotalRealSaldosContas(a.SaldoConta.SaldosContas.ToListEmptyWhenNull());
                        });
                        aba.ViewModel.ToDo((FinanceiroDetalhesViewModel.FinanceiroRecebimentoPagamentoAnualDetalheViewModel a) =>
                        {
                            // Recebimentos and Pagamentos are derived right after assignment
                            // because both read this property.
                            RecebimentosPagamentos = a.RecebimentosPagamentosAnual;
                            ProcessarRecebimentos();
                            ProcessarPagamentos();
                        });
                    }
                });
                viewModel.ToDo((CustoLucroDetalhesViewModel.CustoLucroMercadoriaViewModel x) =>
                {
                    foreach (var aba in viewModel.Formulario.Abas)
                    {
                        aba.ViewModel.ToDo((CustoLucroDetalhesViewModel.CustoLucroMercadoriaAnualDetalheViewModel a) =>
                        {
                            CustoLucroMercadorias = a.Resumos;
                        });
                    }
                });
                viewModel.ToDo((InventarioDetalhesViewModel.InventarioViewModel x) =>
                {
                    foreach (var aba in viewModel.Formulario.Abas)
                    {
                        aba.ViewModel.ToDo((InventarioDetalhesViewModel.InventarioAnualDetalheViewModel a) =>
                        {
                            Inventario = a.Lista.Itens;
                            // The inventory summary is derived right away from the items just
                            // assigned.
                            ProcessarInventario();
                        });
                    }
                });
            }

            // Runs after the loop because it combines cost/profit rows and _balancete, and these
            // come from different view models in any order.
            ProcessarResultadoOperacional();
            // Builds the displayed Balancete from the new _balancete using the current value of
            // MostrarSubNiveisBalancete.
            ChangedCallback();
        }

        /// <summary>
        /// Builds one "SALDO TOTAL" row whose month values are the sums of ValorReal over all
        /// accounts. For example, January balances of 100 and -30 give a January total of 70. An
        /// empty list yields a row of zeros. The row is added to the list passed in, and
        /// SaldosContas gets a new list from ToList that contains the accounts followed by the
        /// total.
        /// </summary>
        private void ProcessarTotalRealSaldosContas(IList<SaldoContaAnualItemDto> saldosContas)
        {
            var valorTotalSaldo = new SaldoContaAnualItemDto()
            {
                Descricao = "SALDO TOTAL",
                ValorJaneiro = new SaldoContaAnualMesDto() { ValorReal = saldosContas.Sum(x => x.ValorJaneiro.ValorReal) },
                ValorFevereiro = new SaldoContaAnualMesDto() { ValorReal = saldosContas.Sum(x => x.ValorFevereiro.ValorReal) },
                ValorMarco = new SaldoContaAnualMesDto() { ValorReal = saldosContas.Sum(x => x.ValorMarco.ValorReal) },
                ValorAbril = new SaldoContaAnualMesDto() { ValorReal = saldosContas.Sum(x => x.ValorAbril.ValorReal) },
                ValorMaio = new SaldoContaAnualMesDto() { ValorReal = saldosContas.Sum(x => x.ValorMaio.ValorReal) },
                ValorJunho = new SaldoContaAnualMesDto() { ValorReal = saldosContas.Sum(x => x.ValorJunho.ValorReal) },
                ValorJulho = new SaldoContaAnualMesDto() { ValorReal = saldosContas.Sum(x => x.ValorJulho.ValorReal) },
                ValorAgosto = new SaldoContaAnualMesDto() { ValorReal = saldosContas.Sum(x => x.ValorAgosto.ValorReal) },
                ValorSetembro = new SaldoContaAnualMesDto() { ValorReal = saldosContas.Sum(x => x.ValorSetembro.ValorReal) },
                ValorOutubro = new SaldoContaAnualMesDto() { ValorReal = saldosContas.Sum(x => x.ValorOutubro.ValorReal) },
                ValorNovembro = new SaldoContaAnualMesDto() { ValorReal = saldosContas.Sum(x => x.ValorNovembro.ValorReal) },
                ValorDezembro = new SaldoContaAnualMesDto() { ValorReal = saldosContas.Sum(x => x.ValorDezembro.ValorReal) }
            };
            saldosContas.Add(valorTotalSaldo);

            SaldosContas = saldosContas.ToList();
        }

        /// <summary>
        /// Each month is the sum of the Lucro rows in CustoLucroMercadorias plus the sum of the
        /// principal balance sheet rows for that month. For example, a January profit of 500 and
        /// principal values of 200 and -350 give 350. The method also reads _balancete.Itens, so it
        /// expects the balance sheet tab to have been loaded.
        /// </summary>
        private void ProcessarResultadoOperacional()
        {
            // Without cost/profit data, the method returns early and ResultadoOperacional keeps
            // its previous value.
            if (CustoLucroMercadorias.IsNull())
            {
                return;
            }

            ResultadoOperacional = new List<FinanceiroDetalhesViewModel.ResumoTotais>
            {
                new FinanceiroDetalhesViewModel.ResumoTotais
                {
                    Tipo = TipoTitulo.ResultadoOperacional.RetornarDescricao(),
                    Janeiro = CustoLucroMercadorias.Where(b => b.TipoTitulo == TipoTitulo.Lucro).Sum(x => x.Janeiro) + _balancete.Itens.Where(x => x.IsPrincipal).Sum(x => x.ValorJaneiro),
                    Fevereiro = CustoLucroMercadorias.Where(b => b.TipoTitulo == TipoTitulo.Lucro).Sum(x => x.Fevereiro) + _balancete.Itens.Where(x => x.IsPrincipal).Sum(x => x.ValorFevereiro),
                    Marco = CustoLucroMercadorias.Where(b => b.TipoTitulo == TipoTitulo.Lucro).Sum(x => x.Marco) + _balancete.Itens.Where(x => x.IsPrincipal).Sum(x => x.ValorMarco),
                    Abril = CustoLucroMercadorias.Where(b => b.TipoTitulo == TipoTitulo.Lucro).Sum(x => x.Abril) + _balancete.Itens.Where(x => x.IsPrincipal).Sum(x => x.ValorAbril),
                    Maio = CustoLucroMercadorias.Where(b => b.TipoTitulo == TipoTitulo.Lucro).Sum(x => x.Maio) + _balancete.Itens.Where(x => x.IsPrincipal).Sum(x => x.ValorMaio),
                    Junho = CustoLucroMercadorias.Where(b => b.TipoTitulo == TipoTitulo.Lucro).Sum(x => x.Junho) + _balancete.Itens.Where(x => x.IsPrincipal).Sum(x => x.ValorJunho),
                    Julho = CustoLucroMercadorias.Where(b => b.TipoTitulo == TipoTitulo.Lucro).Sum(x => x.Julho) + _balancete.Itens.Where(x => x.IsPrincipal).Sum(x => x.ValorJulho),
                    Agosto = CustoLucroMercadorias.Where(b => b.TipoTitulo == TipoTitulo.Lucro).Sum(x => x.Agosto) + _balancete.Itens.Where(x => x.IsPrincipal).Sum(x => x.ValorAgosto),
                    Setembro = CustoLucroMercadorias.Where(b => b.TipoTitulo == TipoTitulo.Lucro).Sum(x => x.Setembro) + _balancete.Itens.Where(x => x.IsPrincipal).Sum(x => x.ValorSetembro),
                    Outubro = CustoLucroMercadorias.Where(b => b.TipoTitulo == TipoTitulo.Lucro).Sum(x => x.Outubro) + _balancete.Itens.Where(x => x.IsPrincipal).Sum(x => x.ValorOutubro),
                    Novembro = CustoLucroMercadorias.Where(b => b.TipoTitulo == TipoTitulo.Lucro).Sum(x => x.Novembro) + _balancete.Itens.Where(x => x.IsPrincipal).Sum(x => x.ValorNovembro),
                    Dezembro = CustoLucroMercadorias.Where(b => b.TipoTitulo == TipoTitulo.Lucro).Sum(x => x.Dezembro) + _balancete.Itens.Where(x => x.IsPrincipal).Sum(x => x.ValorDezembro)
                }
            };
        }

        /// <summary>
        /// Builds one open-receivables row by matching each monthly entry's Mes text exactly
        /// against Portuguese month names, including "Março" with its cedilla. A month with no
        /// matching entry sums to 0, and duplicate entries for a month add together. For example,
        /// two "Maio" entries of 120 and 80 give 200 in Maio.
        /// </summary>
        private void ProcessarRecebimentos()
        {
            // Without receivables/payables data, Recebimentos keeps its previous value.
            if (RecebimentosPagamentos.IsNull())
            {
                return;
            }

            Recebimentos = new List<FinanceiroDetalhesViewModel.ResumoTotais>
            {
                new FinanceiroDetalhesViewModel.ResumoTotais
                {
                    Tipo = TipoTitulo.ContaReceberAberto.RetornarDescricao(),
                    Janeiro = RecebimentosPagamentos.ValoresMensais.Where(x => x.Mes.Equals("Janeiro")).Sum(x => x.ValorTotalReceberPendentes),
                    Fevereiro = RecebimentosPagamentos.ValoresMensais.Where(x => x.Mes.Equals("Fevereiro")).Sum(x => x.ValorTotalReceberPendentes),
                    Marco = RecebimentosPagamentos.ValoresMensais.Where(x => x.Mes.Equals("Março")).Sum(x => x.ValorTotalReceberPendentes),
                    Abril = RecebimentosPagamentos.ValoresMensais.Where(x => x.Mes.Equals("Abril")).Sum(x => x.ValorTotalReceberPendentes),
                    Maio = RecebimentosPagamentos.ValoresMensais.Where(x => x.Mes.Equals("Maio")).Sum(x => x.ValorTotalReceberPendentes),
                    Junho = RecebimentosPagamentos.ValoresMensais.Where(x => x.Mes.Equals("Junho")).Sum(x => x.ValorTotalReceberPendentes),
                    Julho = RecebimentosPagamentos.ValoresMensais.Where(x => x.Mes.Equals("Julho")).Sum(x => x.ValorTotalReceberPendentes),
                    Agosto = RecebimentosPagamentos.ValoresMensais.Where(x => x.Mes.Equals("Agosto")).Sum(x => x.ValorTotalReceberPendentes),
                    Setembro = RecebimentosPagamentos.ValoresMensais.Where(x => x.Mes.Equals("Setembro")).Sum(x => x.ValorTotalReceberPendentes),
                    Outubro = RecebimentosPagamentos.ValoresMensais.Where(x => x.Mes.Equals("Outubro")).Sum(x => x.ValorTotalReceberPendentes),
                    Novembro = RecebimentosPagamentos.ValoresMensais.Where(x => x.Mes.Equals("Novembro")).Sum(x => x.ValorTotalReceberPendentes),
                    Dezembro = RecebimentosPagamentos.ValoresMensais.Where(x => x.Mes.Equals("Dezembro")).Sum(x => x.ValorTotalReceberPendentes)
                }
            };
        }

        /// <summary>
        /// Uses the same month-name matching as ProcessarRecebimentos but sums pending payables,
        /// and produces the open-payables row.
        /// </summary>
        private void ProcessarPagamentos()
        {
            if (RecebimentosPagamentos.IsNull())
            {
                return;
            }

            Pagamentos = new List<FinanceiroDetalhesViewModel.ResumoTotais>
            {
                new FinanceiroDetalhesViewModel.ResumoTotais
                {
                    Tipo = TipoTitulo.ContaPagarAberto.RetornarDescricao(),
                    Janeiro = RecebimentosPagamentos.ValoresMensais.Where(x => x.Mes.Equals("Janeiro")).Sum(x => x.ValorTotalPagarPendentes),
                    Fevereiro = RecebimentosPagamentos.ValoresMensais.Where(x => x.Mes.Equals("Fevereiro")).Sum(x => x.ValorTotalPagarPendentes),
                    Marco = RecebimentosPagamentos.ValoresMensais.Where(x => x.Mes.Equals("Março")).Sum(x => x.ValorTotalPagarPendentes),
                    Abril = RecebimentosPagamentos.ValoresMensais.Where(x => x.Mes.Equals("Abril")).Sum(x => x.ValorTotalPagarPendentes),
                    Maio = RecebimentosPagamentos.ValoresMensais.Where(x => x.Mes.Equals("Maio")).Sum(x => x.ValorTotalPagarPendentes),
                    Junho = RecebimentosPagamentos.ValoresMensais.Where(x => x.Mes.Equals("Junho")).Sum(x => x.ValorTotalPagarPendentes),
                    Julho = RecebimentosPagamentos.ValoresMensais.Where(x => x.Mes.Equals("Julho")).Sum(x => x.ValorTotalPagarPendentes),
                    Agosto = RecebimentosPagamentos.ValoresMensais.Where(x => x.Mes.Equals("Agosto")).Sum(x => x.ValorTotalPagarPendentes),
                    Setembro = RecebimentosPagamentos.ValoresMensais.Where(x => x.Mes.Equals("Setembro")).Sum(x => x.ValorTotalPagarPendentes),
                    Outubro = RecebimentosPagamentos.ValoresMensais.Where(x => x.Mes.Equals("Outubro")).Sum(x => x.ValorTotalPagarPendentes),
                    Novembro = RecebimentosPagamentos.ValoresMensais.Where(x => x.Mes.Equals("Novembro")).Sum(x => x.ValorTotalPagarPendentes),
                    Dezembro = RecebimentosPagamentos.ValoresMensais.Where(x => x.Mes.Equals("Dezembro")).Sum(x => x.ValorTotalPagarPendentes)
                }
            };
        }

        /// <summary>
        /// Collapses all inventory items into one stock-total row by adding each month's Total
        /// across items. For example, two items with March totals of 1,000 and 250 give 1,250. An
        /// empty sequence gives zeros.
        /// </summary>
        private void ProcessarInventario()
        {
            if (Inventario.IsNull())
            {
                return;
            }

            InventarioAnual = new List<FinanceiroDetalhesViewModel.ResumoTotais>
            {
                new FinanceiroDetalhesViewModel.ResumoTotais
                {
                    Tipo = TipoTitulo.TotalEstoque.RetornarDescricao(),
                    Janeiro = Inventario.Sum(x => x.InventarioJaneiro.Total),
                    Fevereiro = Inventario.Sum(x => x.InventarioFevereiro.Total),
                    Marco = Inventario.Sum(x => x.InventarioMarco.Total),
                    Abril = Inventario.Sum(x => x.InventarioAbril.Total),
                    Maio = Inventario.Sum(x => x.InventarioMaio.Total),
                    Junho = Inventario.Sum(x => x.InventarioJunho.Total),
                    Julho = Inventario.Sum(x => x.InventarioJulho.Total),
                    Agosto = Inventario.Sum(x => x.InventarioAgosto.Total),
                    Setembro = Inventario.Sum(x => x.InventarioSetembro.Total),
                    Outubro = Inventario.Sum(x => x.InventarioOutubro.Total),
                    Novembro = Inventario.Sum(x => x.InventarioNovembro.Total),
                    Dezembro = Inventario.Sum(x => x.InventarioDezembro.Total)
                }
            };
        }

        /// <summary>
        /// Each month is the last account row's real balance, plus receivables, minus payables,
        /// plus stock. For example, 1,000 + 300 − 200 + 400 gives 1,500. It relies on SaldosContas
        /// ending with the total row added by ProcessarTotalRealSaldosContas. It also reads
        /// Recebimentos, Pagamentos and InventarioAnual, so the matching sources must already have
        /// been loaded.
        /// </summary>
        private void ProcessarTotalGeralDisponibilidade()
        {
            // A hidden total is not recomputed, and any earlier TotalGeralDisponibilidades is left
            // as it is; ImprimirExportar excludes it through the same flag.
            if (!MostrarTotalDisponibilidade)
            {
                return;
            }

            var saldoConta = SaldosContas.LastOrDefault();

            TotalGeralDisponibilidades = new List<FinanceiroDetalhesViewModel.ResumoTotais>
            {
                new FinanceiroDetalhesViewModel.ResumoTotais
                {
                    Tipo = TipoTitulo.TotalDisponibilidade.RetornarDescricao(),
                    Janeiro = saldoConta.ValorJaneiro.ValorReal + Recebimentos.Sum(x => x.Janeiro) - Pagamentos.Sum(x => x.Janeiro) + InventarioAnual.Sum(x => x.Janeiro),
                    Fevereiro = saldoConta.ValorFevereiro.ValorReal + Recebimentos.Sum(x => x.Fevereiro) - Pagamentos.Sum(x => x.Fevereiro) + InventarioAnual.Sum(x => x.Fevereiro),
                    Marco = saldoConta.ValorMarco.ValorReal + Recebimentos.Sum(x => x.Marco) - Pagamentos.Sum(x => x.Marco) + InventarioAnual.Sum(x => x.Marco),
                    Abril = saldoConta.ValorAbril.ValorReal + Recebimentos.Sum(x => x.Abril) - Pagamentos.Sum(x => x.Abril) + InventarioAnual.Sum(x => x.Abril),
                    Maio = saldoConta.ValorMaio.ValorReal + Recebimentos.Sum(x => x.Maio) - Pagamentos.Sum(x => x.Maio) + InventarioAnual.Sum(x => x.Maio),
                    Junho = saldoConta.ValorJunho.ValorReal + Recebimentos.Sum(x => x.Junho) - Pagamentos.Sum(x => x.Junho) + InventarioAnual.Sum(x => x.Junho),
                    Julho = saldoConta.ValorJulho.ValorReal + Recebimentos.Sum(x => x.Julho) - Pagamentos.Sum(x => x.Julho) + InventarioAnual.Sum(x => x.Julho),
                    Agosto = saldoConta.ValorAgosto.ValorReal + Recebimentos.Sum(x => x.Agosto) - Pagamentos.Sum(x => x.Agosto) + InventarioAnual.Sum(x => x.Agosto),
                    Setembro = saldoConta.ValorSetembro.ValorReal + Recebimentos.Sum(x => x.Setembro) - Pagamentos.Sum(x => x.Setembro) + InventarioAnual.Sum(x => x.Setembro),
                    Outubro = saldoConta.ValorOutubro.ValorReal + Recebimentos.Sum(x => x.Outubro) - Pagamentos.Sum(x => x.Outubro) + InventarioAnual.Sum(x => x.Outubro),
                    Novembro = saldoConta.ValorNovembro.ValorReal + Recebimentos.Sum(x => x.Novembro) - Pagamentos.Sum(x => x.Novembro) + InventarioAnual.Sum(x => x.Novembro),
                    Dezembro = saldoConta.ValorDezembro.ValorReal + Recebimentos.Sum(x => x.Dezembro) - Pagamentos.Sum(x => x.Dezembro) + InventarioAnual.Sum(x => x.Dezembro)
                }
            };
        }

        /// <summary>
        /// No search runs here; all data arrives through SetarViewModels.
        /// </summary>
        public override void ExecutarPesquisa()
        {
        }

        /// <summary>
        /// Chart printing is turned off for this view, while PodeImprimirExportar always allows
        /// report export.
        /// </summary>
        public override bool PodeImprimirGrafico(object arg)
        {
            return false;
        }

        /// <summary>
        /// Drops the references to all loaded and derived data after the base cleanup. After this,
        /// the flags and ImprimirExportar have nothing to work from, so the instance should not be
        /// used again.
        /// </summary>
        public override void Dispose()
        {
            base.Dispose();
            Balancete = null;
            _balancete = null;
            CustoLucroMercadorias = null;
            ResultadoOperacional = null;
            SaldosContas = null;
            Recebimentos = null;
            Pagamentos = null;
            Inventario = null;
            InventarioAnual = null;
            TotalGeralDisponibilidades = null;
        }

        #endregion Metodos

        /// <summary>
        /// Kept here so ImprimirExportar can send the report it builds.
        /// </summary>
        private readonly IImpressaoRelatorioService _impressaoRelatorioService;
        /// <summary>
        /// Unfiltered balance sheet items from the balance sheet tab. Balancete is always derived
        /// from this field, and the operating result reads its principal rows.
        /// </summary>
        private BalanceteAnualDto _balancete;
    }
}
