/*
 * Backs the payment section of a gift voucher (ValePresenteDto): the chart-of-accounts entry, the
 * cost centre, the total value and a list of Parcela installments. CriarParcelas splits ValorTotal
 * across NumeroParcelas installments, gives the rounding remainder to the last one, and keeps them
 * only if the buyer's credit limit allows it. ProjectedAsViewModel loads existing installments
 * from the DTO, and AtualizarDto writes them back. Each installment calls ParcelaOnPropertyChanged
 * when edited, which rebalances the later installments and raises AlterouParcelaEvent.
 * NumeroParcelas must be set before any installment is built, because its setter fills
 * _referencias, which is indexed by installment order.
 */
namespace Otus.Modulo.ValesPresente.ViewModels
{
    using DevExpress.Mvvm;
    using MelriRa.Application.Main.Dto.Financeiros.CentrosCusto;
    using MelriRa.Application.Main.Dto.Financeiros.EspeciesPagamento;
    using MelriRa.Application.Main.Dto.Financeiros.PlanosConta;
    using MelriRa.Application.Main.Dto.Movimentacoes.ValesPresente;
    using MelriRa.Infrastructure.Crosscutting.Dto.Financeiros.EspeciesPagamento;
    using MelriRa.Infrastructure.Crosscutting.Helper;
    using MelriRa.Infrastructure.Crosscutting.Function;
    using MelriRa.Infrastructure.Crosscutting.Module;
    using MelriRa.Infrastructure.Crosscutting.Mvvm;
    using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
    using MelriRa.Infrastructure.Crosscutting.Projection.Financeiros;
    using MelriRa.Infrastructure.Crosscutting.Right;
    using MelriRa.Infrastructure.Crosscutting.ValueObject.FinanceirosVO.Especies.Pagamentos;
    using Otus.Infraestrutura.Models.DadosSistema;
    using Otus.Infraestrutura.ViewModels;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    using System.Linq;
    using System.Runtime.CompilerServices;
    using System.Windows;
    using System.Windows.Input;

    public class PagamentoViewModel : ViewModelDtoBase<ValePresenteDto>
    {
        /// <summary>
        /// Raised at the end of ParcelaOnPropertyChanged, after later installments have been
        /// rebalanced.
        /// </summary>
        public event EventHandler AlterouParcelaEvent;

        /// <summary>
        /// Owner-supplied callback, run once at the end of every CriarParcelas call.
        /// </summary>
        private readonly Action _parcelaOnPropertyChanged;
        /// <summary>
        /// Loaded once in the constructor and shared by every Parcela created here.
        /// </summary>
        private readonly IEnumerable<EspeciePagamentoDto> _especies;
        /// <summary>
        /// Indexed by Ordem - 1, so it must hold at least NumeroParcelas items; it stays null until
        /// NumeroParcelas is first set.
        /// </summary>
        private long[] _referencias;

        public PagamentoViewModel(ValePresenteDto dto, Action parcelaOnPropertyChanged) : base(dto)
        {
            _parcelaOnPropertyChanged = parcelaOnPropertyChanged;

            // Always generates on the monthly schedule (not à vista); it is enabled only when
            // there is a positive total and at least one installment, which also keeps the
            // division in CriarParcelas away from zero.
            GerarParcelasCommand = new DelegateCommand(() => { CriarParcelas(false); },
                () => ValorTotal > 0.00m && NumeroParcelas > 0);

            Parcelas = new MelriRa.Infrastructure.Crosscutting.Mvvm.Lista<Parcela>();

            _especies = EspeciePagamentoProjection.ProjectedAsCollectionDto(EspeciePagamentoValueObjectService.ObterEspeciePagamentoParaQuitacaoRetaguarda());
        }

        /// <summary>
        /// A new parameter is built on each read; choosing an item in "PlanoContaListaView" assigns
        /// PlanoConta, whose setter refreshes the description.
        /// </summary>
        public virtual SelecaoCommandParameter<PlanoContaDto> PlanoContaSelecaoCommandParameter =>
            new SelecaoCommandParameter<PlanoContaDto>(
                "PlanoContaListaView", planoConta =>
                {
                    PlanoConta = planoConta;
                }
                );

        public virtual SelecaoCommandParameter<CentroCustoDto> CentroCustoSelecaoCommandParameter =>
            new SelecaoCommandParameter<CentroCustoDto>(
                "CentroCustoListaView", centroCusto =>
                {
                    CentroCusto = centroCusto;
                }
                );

        /// <summary>
        /// The Required check works on this text, which is empty when no real plan is chosen, so
        /// validation fails until one is selected.
        /// </summary>
        [Required(AllowEmptyStrings = false, ErrorMessage = "O campo 'Plano de conta' é obrigatório")]
        public string PlanoContaDescricao
        {
            get
            {
                // PlanoContaDtoNull is handled like null, so a null-object plan also yields an
                // empty description.
                if (PlanoConta != null && !PlanoConta.Is<PlanoContaDtoNull>())
                {
                    return $"{PlanoConta.CodigoUnico} - {PlanoConta.Descricao}";
                }

                return string.Empty;
            }
        }

        public PlanoContaDto PlanoConta
        {
            get { return GetProperty(() => PlanoConta); }
            // Notifies the dependent description so the bound text and its Required validation
            // update.
            set { SetProperty(() => PlanoConta, value, () => RaisePropertyChanged(() => PlanoContaDescricao)); }
        }

        [Required(AllowEmptyStrings = false, ErrorMessage = "O campo 'Centro de custo' é obrigatório")]
        public string CentroCustoDescricao
        {
            get
            {
                // A CentroCustoDtoNull placeholder counts as no selection, the same as null.
                if (CentroCusto != null && !CentroCusto.Is<CentroCustoDtoNull>())
                {
                    return $"{CentroCusto.CodigoUnico} - {CentroCusto.Descricao}";
                }

                return string.Empty;
            }
        }

        public CentroCustoDto CentroCusto
        {
            get { return GetProperty(() => CentroCusto); }
            set { SetProperty(() => CentroCusto, value, () => RaisePropertyChanged(() => CentroCustoDescricao)); }
        }

        public decimal ValorTotal
        {
            get { return GetProperty(() => ValorTotal); }
            set { SetProperty(() => ValorTotal, value); }
        }

        public MelriRa.Infrastructure.Crosscutting.Mvvm.Lista<Parcela> Parcelas
        {
            get { return GetProperty(() => Parcelas); }
            set { SetProperty(() => Parcelas, value); }
        }

        /// <summary>
        /// A range of 0 to 0 makes any mismatch a validation error; for example, a total of 100
        /// with installments summing to 99.99 gives 0.01 and fails.
        /// </summary>
        [Range(0.00, 0.00, ErrorMessage = "Total das parcelas difere do valor do vale presente")]
        public decimal Diferenca
        {
            get { return ValorTotal - TotalParcelas; }
        }

        public decimal TotalParcelas
        {
            // Yields 0 when the list is null, and the sum is recomputed on every read.
            get { return Parcelas?.Itens.Sum(x => x.Valor) ?? 0.0m; }
        }

        public int NumeroParcelas
        {
            get { return GetProperty(() => NumeroParcelas); }
            set
            {
                SetProperty(() => NumeroParcelas, value, () =>
                {
                    // Regenerated on every count change, so the references always match the
                    // current number of installments.
                    _referencias = Referencia.GerarSequencia(NumeroParcelas).ToArray();
                });
            }
        }

        public void CriarParcelas(bool gerarParcelaAVista)
        {
            // Existing installments are discarded; every call rebuilds the list from scratch.
            Parcelas.Limpar();

            // Splitting and truncating can leave the sum below ValorTotal. For example, 100 over 3
            // installments truncated to cents gives 33.33 each, 99.99 in total, and the shortfall
            // is added further down.
            var valorUnitario = (ValorTotal / NumeroParcelas).TruncarValor();

            // Passed by ref, so each ObterDataVencimento call moves this running date forward for
            // the next installment.
            var vencimento = DateTime.Today;

            for (int i = 1; i <= NumeroParcelas; i++)
            {
                // À vista generation dates every installment today; otherwise the monthly schedule
                // is used, shifted to a business day when the financial configuration asks for it.
                var dataVencimento = gerarParcelaAVista ? vencimento :
                    (
                    ConfiguracaoDto.Financeiro.EvitarVencimentosEmFinaisDeSemanaAoGerarParcelamento.Valor ?
                    ObterDataVencimento(ref vencimento, i).ObterDataEmDiaUtil() :
                    ObterDataVencimento(ref vencimento, i)
                    );

                Parcelas.Adicionar(
                    new Parcela(i, dataVencimento, Dto.DataInclusao, valorUnitario, Dto.Contas,
                        _especies, Dto.Adquirente, _referencias[i - 1],
                        ParcelaOnPropertyChanged));
            }

            // With NumeroParcelas above zero there is at least one item, so the last installment
            // absorbs the remainder (0.01 in the 100/3 case).
            if (TotalParcelas < ValorTotal)
                Parcelas.Itens.LastOrDefault().AcrescentarValor(ValorTotal - TotalParcelas);

            // Only installments that are not à vista count against the customer's credit limit.
            var valorTotalParcelasReceber = Parcelas.Itens.Where(parcela => !parcela.IsAVista).Sum(parcela => parcela.Valor);

            if (!ValidarLimiteCredito(valorTotalParcelasReceber))
            {
                // On refusal the list is left empty, yet the notifications and callback below
                // still run.
                Parcelas.Limpar();
            }

            RaisePropertiesChanged(() => Diferenca, () => this.Valid, () => this.Pendencies);
            _parcelaOnPropertyChanged();
        }

        /// <summary>
        /// Returns true when no limit is set (0 or less) or the remaining balance covers the
        /// amount. For example, with a limit of 500, a balance of 200 and receivables of 300, the
        /// result is -100, so a dialog appears. If the user does not answer OK, it returns false;
        /// otherwise the outcome depends on the override-permission check returning a non-null
        /// result.
        /// </summary>
        public bool ValidarLimiteCredito(decimal valorRecebimentos)
        {
            var verificaSituacao = (Dto.Adquirente.Cliente.LimiteCredito > 0.00m ? Dto.Adquirente.Cliente.SaldoLimiteCredito - valorRecebimentos : 0.00m);

            if (Dto.Adquirente.Cliente.LimiteCredito <= 0.00m || verificaSituacao >= 0.00m)
            {
                return true;
            }
            else
            {
                if (DialogoFactory.MostrarDialogoConfirmaInformacaoOculta("Limite: " + Dto.Adquirente.Cliente.LimiteCredito.FormatarCampoValor() + Environment.NewLine + "Saldo: " + Dto.Adquirente.Cliente.SaldoLimiteCredito.FormatarCampoValor(), "Situação 2. Verifique!") != MessageBoxResult.OK)
                {
                    return false;
                }

                return AutenticacaoService.Instancia.VerificarPermissao<MovimentacaoSaida, PermitirUltrapassarLimiteCredito>() != null;
            }
        }

        /// <summary>
        /// With no settlement day (diaAcerto 0), the first installment is due on the running date
        /// and each later one a month after the previous one. With a settlement day, even the first
        /// one moves a month ahead and is adjusted relative to the previous date.
        /// </summary>
        private DateTime ObterDataVencimento(ref DateTime vencimento, int ordem)
        {
            var diaAcerto = Dto.Adquirente.DiaAcerto;

            if (ordem == 1 && diaAcerto == 0)
                return vencimento;

            var vencimentoAnterior = vencimento;

            // The running date keeps the plain month-added value, not the settlement-day-adjusted
            // one, so adjustments do not build up across installments.
            vencimento = vencimento.AddMonths(1);

            if (diaAcerto != 0)
                return vencimento.ObterVencimentoNoDiaAcerto(diaAcerto, vencimentoAnterior);

            return vencimento;
        }

        public override void ProjectedAsViewModel()
        {
            // Set first so _referencias exists before the loop indexes it by parcela.Ordem; with
            // no stored installments the count defaults to 1.
            NumeroParcelas = Dto.Parcelas.Any() ? Dto.Parcelas.Count() : 1;

            CentroCusto = Dto.CentroCusto;
            PlanoConta = Dto.PlanoConta;
            ValorTotal = Dto.Valor;

            // Appends to the current list without clearing it.
            foreach (var parcela in Dto.Parcelas)
            {
                Parcelas.Adicionar(
                    new Parcela(parcela, Dto.Adquirente, Dto.Contas, _especies, _referencias[parcela.Ordem - 1],
                        ParcelaOnPropertyChanged));
            }

            RaisePropertiesChanged(() => Diferenca, () => this.Valid, () => this.Pendencies);
        }

        /// <summary>
        /// Called by an installment with its order after an edit. If the totals already match,
        /// nothing happens. Otherwise each later installment gets an equal rounded share of the
        /// remainder, and the last one also receives Diferenca. Because TotalParcelas and Diferenca
        /// are read live, each iteration sees the values already set earlier in the loop. When the
        /// edited installment is the last one, nothing is rebalanced, but the event still fires.
        /// </summary>
        private void ParcelaOnPropertyChanged(int ordem)
        {
            if (Diferenca == 0.00m)
                return;

            var parcelas = Parcelas.Itens.Where(a => a.Ordem > ordem).ToListEmptyWhenNull();
            var sumParcelasAnteriores = Parcelas.Itens.Where(a => a.Ordem <= ordem).ToListEmptyWhenNull().Sum(a => a.Valor);
            foreach (var parcela in parcelas)
            {
                parcela.Valor = ((TotalParcelas - sumParcelasAnteriores) / parcelas.Count()).ArredondarParaDuasCasasDecimais();
                if (parcela.Ordem == parcelas.LastOrDefault()?.Ordem)
                {
                    // Adding the live Diferenca brings the total of all installments back to
                    // exactly ValorTotal.
                    parcela.Valor += Diferenca;
                }
            }

            RaisePropertiesChanged(() => Diferenca, () => this.Valid, () => this.Pendencies);

            OnAlterouParcelaEvent();
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            var model = dto as ValePresenteDto;

            // Each installment's DTO is built with the currently selected plan, cost centre and
            // acquirer.
            model.Parcelas = Parcelas.Itens.Select(parcela => parcela.ObterDto(PlanoConta, CentroCusto, Dto.Adquirente)).ToList();

            base.AtualizarDto(ref model);
        }

        public ICommand GerarParcelasCommand { get; set; }

        public void SetarValorTotal(decimal valor)
        {
            ValorTotal = valor;

            // All is true on an empty list, so a new voucher with no installments, or with only à
            // vista ones, gets regenerated à vista installments dated today.
            if (Dto.IsTransient() && Parcelas.IsNotNull() && Parcelas.Itens.All(parcela => parcela.IsAVista))
            {
                CriarParcelas(true);
            }

            RaisePropertyChanged(() => Diferenca);
        }

        public override string[] Pendencies
        {
            get
            {
                var pendencies = new List<string>();

                // Combines the view model's own pendencies with those of every installment, so one
                // invalid installment makes the whole payment pending.
                pendencies.AddRange(base.Pendencies);

                if (Parcelas.IsNull())
                    return pendencies.ToArray();

                foreach (var parcela in Parcelas.Itens)
                    pendencies.AddRange(parcela.Pendencies);

                return pendencies.ToArray();
            }
        }

        protected virtual void OnAlterouParcelaEvent()
        {
            AlterouParcelaEvent?.Invoke(this, EventArgs.Empty);
        }
    }
}
