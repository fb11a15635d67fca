/*
 * Builds and edits the installment list for a CTRC movement, together with its plan of account and
 * cost center. ProjectedAsViewModel loads the movement's saved installments and payment options,
 * then subscribes to FormasPagamento so that picking an option regenerates the installments
 * through GerarParcelas. Generation splits Dto.Total evenly, works out due dates from the chosen
 * FormaPagamento's intervals or day settings, and picks a default account for each installment.
 * Every installment reports its changes to ParcelasOnPropertyChanged, which spreads the remaining
 * amount over the later installments, while the shared _processandoParcelas flag silences that
 * during bulk rebuilds. AtualizarDto writes the installments back with the current PlanoConta and
 * CentroCusto.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using DevExpress.Mvvm;
using Otus.Infraestrutura.ViewModels;
using MelriRa.Application.Main.Dto.Financeiros.CentrosCusto;
using MelriRa.Application.Main.Dto.Financeiros.Contas;
using MelriRa.Application.Main.Dto.Financeiros.Formas;
using MelriRa.Application.Main.Dto.Financeiros.PagamentosRecebimentos;
using MelriRa.Application.Main.Dto.Financeiros.PlanosConta;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Dto.Financeiros.EspeciesPagamento;
using MelriRa.Infrastructure.Crosscutting.Function;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model.Sistemas;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.Projection.Financeiros;
using MelriRa.Infrastructure.Crosscutting.ValueObject;
using MelriRa.Infrastructure.Crosscutting.ValueObject.FinanceirosVO.Especies.Pagamentos;
using Otus.Infraestrutura.Models;

namespace Otus.Modulo.MovimentacoesCTRC.ViewModels.Pagamento
{
    public class PagamentoViewModel : ViewModelDtoBase<MovimentacaoCtrcDto>
    {
        /// <summary>
        /// When true, ParcelasOnPropertyChanged returns at once, so values assigned while
        /// installments are being generated or loaded do not trigger redistribution.
        /// </summary>
        private bool _processandoParcelas;

        /// <summary>
        /// Materialized once into an array and handed to every Parcela this view model creates.
        /// </summary>
        private readonly IEnumerable<EspeciePagamentoDto> _especiesPagamentoDto;

        public PagamentoViewModel(MovimentacaoCtrcDto dto) : base(dto)
        {
            _especiesPagamentoDto = ValueObjectService<EspeciePagamento, EspeciePagamentoValueObjectRepository>
                .ValueObjectRepository.Dados
                .ProjectedAsCollectionDto()
                .ToArray();

            Parcelas = new Parcelas();

            // PodeGerarParcelas enables the command only for counts greater than zero.
            GerarParcelasPorNumeroDeParcelasCommand = new DelegateCommand<int>(GerarParcelas, PodeGerarParcelas);
            RemoverParcelasCommand = new DelegateCommand(RemoverParcelas);
        }

        #region Plano de conta

        /// <summary>
        /// A new parameter is built on each read; it names the list view to open and a callback
        /// that stores the chosen plan in PlanoConta.
        /// </summary>
        public virtual SelecaoCommandParameter<PlanoContaDto> PlanoContaSelecaoCommandParameter
        {
            get
            {
                return new SelecaoCommandParameter<PlanoContaDto>
                    ("PlanoContaListaView",
                        planoConta => { PlanoConta = planoConta; });
            }
        }

        /// <summary>
        /// Yields an empty string when PlanoConta is null or the PlanoContaDtoNull null object, so
        /// the Required rule fails until a real plan is chosen; otherwise e.g. code 3 and "Vendas"
        /// give "3 - Vendas".
        /// </summary>
        [Required(AllowEmptyStrings = false, ErrorMessage = "O campo 'Plano de conta' é obrigatório")]
        public string PlanoContaDescricao
        {
            get
            {
                return PlanoConta != null && !PlanoConta.Is<PlanoContaDtoNull>()
                    ? string.Format("{0} - {1}", PlanoConta.CodigoUnico, PlanoConta.Descricao)
                    : string.Empty;
            }
        }

        public PlanoContaDto PlanoConta
        {
            get { return GetProperty(() => PlanoConta); }
            set
            {
                // Raises PlanoContaDescricao too, so the displayed text and its Required
                // validation refresh with the selection.
                SetProperty(() => PlanoConta, value,
                    () => RaisePropertyChanged(() => PlanoContaDescricao));
            }
        }

        #endregion

        #region Centro de custo

        public virtual SelecaoCommandParameter<CentroCustoDto> CentroCustoSelecaoCommandParameter
        {
            get
            {
                return new SelecaoCommandParameter<CentroCustoDto>
                    ("CentroCustoListaView",
                        centroCusto => { CentroCusto = centroCusto; });
            }
        }

        /// <summary>
        /// Same rule as PlanoContaDescricao: empty, and so invalid, until a real cost center is
        /// selected.
        /// </summary>
        [Required(AllowEmptyStrings = false, ErrorMessage = "O campo 'Centro de custo' é obrigatório")]
        public string CentroCustoDescricao
        {
            get
            {
                return CentroCusto != null && !CentroCusto.Is<CentroCustoDtoNull>()
                    ? string.Format("{0} - {1}", CentroCusto.CodigoUnico, CentroCusto.Descricao)
                    : string.Empty;
            }
        }

        public CentroCustoDto CentroCusto
        {
            get { return GetProperty(() => CentroCusto); }
            set
            {
                SetProperty(() => CentroCusto, value,
                    () => RaisePropertyChanged(() => CentroCustoDescricao));
            }
        }

        #endregion

        public Parcelas Parcelas
        {
            get { return GetProperty(() => Parcelas); }
            set { SetProperty(() => Parcelas, value); }
        }

        #region FormaPagamento
        
        public Lista<FormaPagamentoDto> FormasPagamento
        {
            get { return GetProperty(() => FormasPagamento); }
            set { SetProperty(() => FormasPagamento, value); }
        }

        public NumeroParcelasViewModel NumeroParcelasViewModel
        {
            get { return GetProperty(() => NumeroParcelasViewModel); }
            set { SetProperty(() => NumeroParcelasViewModel, value); }
        }

        /// <summary>
        /// Plain property without change notification; GerarParcelas() sets it to the selected
        /// option, or null for "Nenhuma", and the due-date and interest logic read it.
        /// </summary>
        public FormaPagamentoDto FormaPagamento { get; set; }

        public bool FormaPagamentoVisivel
        {
            get
            {
                return
                    DadosSistema.PodeExecutarFuncao
                        (typeof (Gerencial),
                            typeof (Administrador), typeof (AdministradorIndustria));
            }
        }
        
        /// <summary>
        /// When exactly one installment is requested, the first existing installment's selected
        /// account and species are remembered and reapplied to the new first installment; otherwise
        /// the rebuilt installments keep their defaults.
        /// </summary>
        public void GerarParcelas(int numeroParcelas)
        {
            try
            {
                _processandoParcelas = true;

                ContaDto contaDtoParcelaSelecionada = null;
                EspeciePagamentoDto especiePagamentoDtoSelecionado = null;

                if (numeroParcelas.Equals(1))
                {
                    contaDtoParcelaSelecionada = Parcelas.Itens.FirstOrDefault()?.Contas.ItemSelecionado;
                    especiePagamentoDtoSelecionado = Parcelas.Itens.FirstOrDefault()?.Especies.ItemSelecionado;
                }

                Parcelas.RemoverParcelas();

                DateTime vencimento = ObterPrimeiroVencimento();
                // One reference per installment, taken by index i - 1 in the loop below.
                long[] sequencia = Referencia.GerarSequencia(numeroParcelas).ToArray();

                // vencimento travels by ref so that, in the day-based path, each installment's
                // date is counted from the previous one.
                for (int i = 1; i <= numeroParcelas; i++)
                    Parcelas.AdicionarParcela(CriarParcela(ref vencimento, i, numeroParcelas, sequencia[i - 1]));

                TotalFinanceiro = Dto.Total;

                Parcela primeiraParcela = Parcelas.Itens.FirstOrDefault();

                if (primeiraParcela != null)
                {
                    if (HelperObject.IsNotNull(especiePagamentoDtoSelecionado))
                        primeiraParcela.Especies.ItemSelecionado = especiePagamentoDtoSelecionado;
                    if (HelperObject.IsNotNull(contaDtoParcelaSelecionada))
                        primeiraParcela.Contas.ItemSelecionado = contaDtoParcelaSelecionada;
                }

                _processandoParcelas = false;
            }
            catch (Exception ex)
            {
                // Any failure during generation, such as an invalid date, is shown to the user in
                // a dialog instead of propagating.
                DialogoFactory.MostrarDialogoConfirma(ex.Message, false);
            }
        }

        /// <summary>
        /// Three cases: with interval days, now plus the first interval; without a month-based
        /// option, today when DataEmissao is unset, else the selected installment's due date, else
        /// DataEmissao; otherwise a fixed month and day, moved to next year when the current month
        /// is already past, e.g. in November with month 3 and day 10 it gives March 10 of next
        /// year.
        /// </summary>
        private DateTime ObterPrimeiroVencimento()
        {
            if (FormaPagamento != null && FormaPagamento.Intervalo.Any())
                return DateTime.Now.AddDays(FormaPagamento.Intervalo.FirstOrDefault().ToInt());

            if (HelperObject.IsNull(FormaPagamento) || !FormaPagamento.IsMesReferenciaPrimeiroVencimento)
                return (Dto.DataEmissao.Equals(DateTime.MinValue)) ? DateTime.Today : Parcelas.ItemSelecionado == null ? Dto.DataEmissao : Parcelas.ItemSelecionado.Vencimento;

            int primeiroVencimentoAno = DateTime.Today.Year;

            if (DateTime.Today.Month > FormaPagamento.MesPrimeiroVencimento)
                primeiroVencimentoAno++;

            // The DateTime constructor throws when the day does not exist in that month, such as
            // 31 in April; GerarParcelas catches it.
            return new DateTime(primeiroVencimentoAno, FormaPagamento.MesPrimeiroVencimento, FormaPagamento.DiaPrimeiroVencimento);          
        }

        private Parcela CriarParcela(ref DateTime vencimento, int ordemParcela, int numeroParcelas, long referencia)
        {
            // Every installment gets the same quotient, rounded on its own, so the sum can differ
            // slightly from Dto.Total, e.g. 100 over 3 installments.
            decimal valor = (Dto.Total / numeroParcelas).ArredondarParaDuasCasasDecimais();

            var parcela
                = new Parcela(
                    Dto.Emissor,
                    _especiesPagamentoDto,
                    Dto.Contas,
                    true, Dto.DataEmissao,
                    () => { }, null,
                    ParcelasOnPropertyChanged)

                { 
                    // ObterDataVencimento may move the shared vencimento forward, so installments
                    // must be created in order.
                    Descricao = "Gerado pelo sistema.",
                    Ordem = ordemParcela,
                    Vencimento = ObterDataVencimento(ref vencimento, ordemParcela),
                    Valor = valor,
                    TaxaJuros = FormaPagamento?.TaxaJuro ?? 0,
                    Referencia = referencia
                };

            // A configured default account name selects the account whose Descricao matches it;
            // without one the first account is used.
            if (!string.IsNullOrEmpty(DadosSistema.ConfiguracaoDto.Saida.ContaPadraoCte.Valor))
                parcela.Contas.Posicionar(x => x.Descricao.Equals(DadosSistema.ConfiguracaoDto.Saida.ContaPadraoCte.Valor));
            else
                parcela.Contas.PosicionarNoPrimeiro();

            return parcela;
        }

        /// <summary>
        /// Interval path: the first installment takes the date already computed, later ones take
        /// now plus Intervalo[ordem - 1] days, optionally shifted to a business day; ElementAt
        /// throws when there are fewer intervals than installments, which GerarParcelas reports.
        /// </summary>
        private DateTime ObterDataVencimento(ref DateTime vencimento, int ordemParcela)
        {
            if (FormaPagamento?.Intervalo.Any() ?? false)
            {
                if (ordemParcela == 1)
                {
                    return DadosSistema.ConfiguracaoDto.Financeiro.EvitarVencimentosEmFinaisDeSemanaAoGerarParcelamento.Valor
                        ? vencimento.ObterDataEmDiaUtil()
                        : vencimento;
                }

                int dias = FormaPagamento.Intervalo.ElementAt(ordemParcela - 1);

                return DadosSistema.ConfiguracaoDto.Financeiro.EvitarVencimentosEmFinaisDeSemanaAoGerarParcelamento.Valor
                    ?
                        DateTime.Now.AddDays(dias.ToInt()).ObterDataEmDiaUtil()
                    :
                        DateTime.Now.AddDays(dias.ToInt());
            }
            
            // Day-based path defaults: no extra days for the first installment, a 30-day interval
            // and no fixed month.
            int diaAcerto = Dto.Emissor.DiaAcerto;
            int diasPrimeiraParcela = FormaPagamento?.DiasPrimeiraParcela ?? 0;
            int diasIntervalo = FormaPagamento?.DiasIntervalo ?? 30;
            int mesPrimeiroVencimento = FormaPagamento?.MesPrimeiroVencimento ?? 0;

            // The first installment keeps the starting date unchanged when there are no
            // first-installment days.
            if (ordemParcela == 1 && diasPrimeiraParcela == 0)
                return vencimento;

            DateTime vencimentoBase = vencimento;
            // Written back through ref, so with interval 30 from Jan 10 the installments fall on
            // Jan 10, Feb 9 and Mar 11.
            vencimento = vencimento.AddDays((ordemParcela == 1) ? diasPrimeiraParcela : diasIntervalo);

            if (diaAcerto == 0)
                return vencimento;
            
            // Only for a first installment with no fixed month and a zero interval is a month
            // added before snapping to the settlement day.
            if (ordemParcela == 1 && mesPrimeiroVencimento == 0 && diasIntervalo == 0)
                vencimento = vencimento.AddMonths(1);

            // The adjusted date is kept in vencimento, so the next installment counts from the
            // snapped date; vencimentoBase is the date before this step's advance.
            vencimento = vencimento.ObterVencimentoNoDiaAcerto(diaAcerto, vencimentoBase);

            return vencimento;
        }

        /// <summary>
        /// Any property change on an installment, not only Valor, recomputes the later ones: Total
        /// minus the sum of installments up to the changed one, split evenly. E.g. total 300 in
        /// three installments, setting the first to 120 gives 90 to each of the others; a change on
        /// the last leaves nothing to adjust.
        /// </summary>
        private void ParcelasOnPropertyChanged(object sender, PropertyChangedEventArgs propertyChangedEventArgs)
        {
            // A sender that is not a Parcela leaves this null; comparisons with a null Ordem are
            // false, so both lists come out empty.
            var parcelaAlterada = sender as Parcela;

            if (_processandoParcelas) return;

            // Set before assigning later values, since those assignments raise their own change
            // events back into this handler.
            _processandoParcelas = true;

            List<Parcela> parcelasParaAtualizar =
                Parcelas.Itens.Where(a => a.Ordem > parcelaAlterada?.Ordem).ToListEmptyWhenNull();

            decimal valorParcelas =
                Parcelas.Itens.Where(a => a.Ordem <= parcelaAlterada?.Ordem).ToListEmptyWhenNull()
                    .Sum(a => a.Valor);

            foreach (var parcela in parcelasParaAtualizar)
                parcela.Valor = ((Dto.Total - valorParcelas)/parcelasParaAtualizar.Count).ArredondarParaDuasCasasDecimais();

            _processandoParcelas = false;

            RaisePropertyChanged(() => Valid);
        }

        private void FormasPagamentoOnPropertyChanged(object sender, PropertyChangedEventArgs propertyChangedEventArgs)
        {
            // Only a change of the selected option regenerates installments.
            if (!propertyChangedEventArgs.PropertyName.Equals("ItemSelecionado")) return;

            GerarParcelas();
        }

        /// <summary>
        /// With no option or "Nenhuma" selected, the user chooses the count through
        /// NumeroParcelasViewModel, seeded with the saved count, and FormaPagamento is cleared;
        /// otherwise the count comes from the option's QuantidadeParcela.
        /// </summary>
        private void GerarParcelas()
        {
            if (!FormasPagamento.PossuiItemSelecionado)
                FormasPagamento.PosicionarNoPrimeiro();

            NumeroParcelasViewModel = HelperObject.IsNull(FormasPagamento.ItemSelecionado) ||
                                      FormasPagamento.ItemSelecionado.Id.Equals("Nenhuma")
                ? new NumeroParcelasViewModel(Dto.Parcelas.Count())
                : null;

            FormaPagamento = HelperObject.IsNull(FormasPagamento.ItemSelecionado) ||
                             FormasPagamento.ItemSelecionado.Id.Equals("Nenhuma")
                ? null
                : FormasPagamento.ItemSelecionado;

            GerarParcelas(NumeroParcelasViewModel?.NumeroParcelas ?? FormasPagamento.ItemSelecionado.QuantidadeParcela);
        }

        private void RemoverParcelas()
        {
            // Swaps in a fresh empty collection through SetProperty, so bindings see the change.
            Parcelas = new Parcelas();
        }

        public void Totalizar()
        {
            // Raises a change on Parcelas so bindings that read totals from it re-evaluate.
            RaisePropertyChanged(() => Parcelas);
        }

        private bool PodeGerarParcelas(int numeroParcelas)
        {
            return numeroParcelas > 0;
        }

        #endregion
        
        /// <summary>
        /// Order matters: the "Nenhuma" entry goes first ahead of the options sorted by
        /// description, saved installments load under the flag, and the selection handler is
        /// attached only after the initial positioning.
        /// </summary>
        public override void ProjectedAsViewModel()
        {
            var parcelas = Dto.Parcelas.ToListEmptyWhenNull();
            
            FormasPagamento = new Lista<FormaPagamentoDto>();
            FormasPagamento.Adicionar(new FormaPagamentoDto() { Id = "Nenhuma", Descricao = "Nenhuma"});
            FormasPagamento.Adicionar(Dto.FormasPagamento.OrderBy(x => x.Descricao));
            FormasPagamento.PosicionarNoPrimeiro();

            _processandoParcelas = true;
            Parcelas.RemoverParcelas();

            foreach (var parcela in parcelas)
                Parcelas.Adicionar(ProjectAsParcela(parcela));

            _processandoParcelas = false;

            TotalFinanceiro = Dto.Total;
            NumeroParcelasViewModel = new NumeroParcelasViewModel(Dto.Parcelas.Count());

            // Plan and cost center come from the first saved installment, falling back to the
            // movement's own values.
            PlanoConta = parcelas.FirstOrDefault()?.PlanoConta ?? Dto.PlanoConta;
            CentroCusto = parcelas.FirstOrDefault()?.CentroCusto ?? Dto.CentroCusto;

            FormasPagamento.PropertyChanged += FormasPagamentoOnPropertyChanged;

            // The handler is already attached here, so if this positioning changes the selection,
            // installments are regenerated from the stored option.
            if (Dto.FormaPagamento.IsNot<FormaPagamentoDtoNull>())
                FormasPagamento.Posicionar(f => f.Id == Dto.FormaPagamento.Id);

            if (!Dto.Parcelas.IsEmpty())
                Parcelas.RemoverParcelasVisivel = true;

            // The callback restores focus and raises Parcelas again once DormirAsync finishes with
            // 100.
            DormirAsync(100, o =>
            {
                RecuperarFoco();
                RaisePropertyChanged(() => Parcelas);
            });
        }

        public decimal TotalFinanceiro
        {
            get { return GetProperty(() => TotalFinanceiro); }
            set { SetProperty(() => TotalFinanceiro, value); }
        }

        /// <summary>
        /// Rebuilds a saved installment with its stored species, description, order, value and due
        /// date, then selects its account by Id.
        /// </summary>
        private Parcela ProjectAsParcela(PagamentoRecebimentoDto dto)
        {
            var parcela
                = new Parcela(
                    Dto.Emissor,
                    _especiesPagamentoDto,
                    Dto.Contas,
                    true, 
                    Dto.DataEmissao,
                    () => { },
                    dto.EspeciePagamento,
                    ParcelasOnPropertyChanged)
                {
                    Descricao = dto.Descricao,
                    Ordem = dto.Ordem,
                    Valor = dto.Valor,
                    Vencimento = dto.DataVencimento
                };

            parcela.Contas.Posicionar(x => x.Id == dto.Conta.Id);

            return parcela;
        }

        public bool PessoaFinanceiroVisivel
        {
            get { return GetProperty(() => PessoaFinanceiroVisivel); }
            set { SetProperty(() => PessoaFinanceiroVisivel, value); }
        }

        /// <summary>
        /// Returns without changes when the argument is not a MovimentacaoCtrcDto; otherwise its
        /// Parcelas are replaced by one dto per installment carrying the current plan and cost
        /// center before the base update runs.
        /// </summary>
        public override void AtualizarDto<T>(ref T dto)
        {
            var movimentacaoCtrcDto = dto as MovimentacaoCtrcDto;

            if (movimentacaoCtrcDto.IsNull()) return;

            movimentacaoCtrcDto.Parcelas =
                this.Parcelas.Itens
                    .Select(parcela => parcela.ObterDto(PlanoConta, CentroCusto))
                    .ToList();

            base.AtualizarDto(ref movimentacaoCtrcDto);
        }

        /// <summary>
        /// Combines the base pendencies with each installment's own.
        /// </summary>
        public override string[] Pendencies
        {
            get
            {
                var pendencies = new List<string>();
                pendencies.AddRange(base.Pendencies);

                if (HelperObject.IsNotNull(this.Parcelas))
                    foreach (var parcela in Parcelas.Itens)
                        pendencies.AddRange(parcela.Pendencies);

                return pendencies.ToArray();
            }
        }

        public ICommand RemoverParcelasCommand { get; set; }

        public ICommand GerarParcelasPorNumeroDeParcelasCommand { get; set; }

        /// <summary>
        /// Removes the selection handler attached in ProjectedAsViewModel after disposing the
        /// installments.
        /// </summary>
        public override void Dispose()
        {
            Parcelas?.Dispose();
            FormasPagamento.PropertyChanged -= FormasPagamentoOnPropertyChanged;

            base.Dispose();
        }
    }
}
