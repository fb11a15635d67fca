/*
 * Builds and keeps consistent the list of installments (Parcelas) for a movement's payment screen.
 * When a payment form is picked or the total changes, the installments are regenerated: first due
 * date, then the per-installment dates and values, then the account and payment kind to preselect,
 * with any rounding gap pushed into the first installment. ProjectedAsViewModel loads everything
 * from the MovimentacaoDto, and AtualizarDto writes the installments back. Edits the user makes to
 * one installment reach ParcelasOnPropertyChanged, which rebalances the later ones. The
 * _processandoParcelas flag keeps the many programmatic value changes from re-entering those
 * handlers.
 */
using DevExpress.Mvvm;
using DevExpress.Mvvm.Native;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using MelriRa.Application.Main.Dto.Auxiliares.Autorizacoes;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Application.Main.Dto.EntityBase;
using MelriRa.Application.Main.Dto.Financeiros.CentrosCusto;
using MelriRa.Application.Main.Dto.Financeiros.Contas;
using MelriRa.Application.Main.Dto.Financeiros.Formas;
using MelriRa.Application.Main.Dto.Financeiros.PagamentosRecebimentos;
using MelriRa.Application.Main.Dto.Financeiros.PlanosConta;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Application.Main.Dto.Movimentacoes.MovimentacoesReferenciadas;
using MelriRa.Infrastructure.Crosscutting.Dto.Financeiros.EspeciesPagamento;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Function;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model.Sistemas;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.Module;
using MelriRa.Infrastructure.Crosscutting.ValueObject;
using MelriRa.Infrastructure.Crosscutting.Projection.Financeiros;
using MelriRa.Infrastructure.Crosscutting.Right;
using MelriRa.Infrastructure.Crosscutting.ValueObject.FinanceirosVO.Especies.Pagamentos;
using Otus.Infraestrutura.Localidades;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.Movimentacoes.Base.ViewModels.Pagamentos
{
    public class PagamentoViewModel : ViewModelDtoBase<MovimentacaoDto>, IViewModelMovimentacaoReferenciada
    {
        /// <summary>
        /// Id and description of the two extra entries that ProjectedAsViewModel puts at the top of
        /// FormasPagamento when the user may enter the payment form by hand; neither maps to a real
        /// FormaPagamentoDto.
        /// </summary>
        private const string FormaPagamentoNenhuma = "Nenhuma";
        private const string FormaPagamentoPersonalizada = "Personalizada";
        /// <summary>
        /// Passed unchanged to every Parcela this view model creates; it is not called here.
        /// </summary>
        private readonly Func<AutorizacaoDto> _permitirUsarValeTrocaAcimaCreditoCliente;
        /// <summary>
        /// Re-entrancy guard: while true, ParcelasOnPropertyChanged and VerificarLimiteCredito
        /// return at once, so mass updates to installments do not trigger rebalancing or credit
        /// checks for each step.
        /// </summary>
        private bool _processandoParcelas;
        /// <summary>
        /// Static because the static validator ValidarParcelas can only read static state; it holds
        /// the value last assigned through the TotalFinanceiro setter of any instance.
        /// </summary>
        private static decimal _totalFinanceiro;
        /// <summary>
        /// Becomes true after SetarFormaPagamento; from then on every change of TotalFinanceiro
        /// regenerates the installments from the selected form.
        /// </summary>
        private bool _setouFormaPagamento;
        /// <summary>
        /// Document number captured at construction; zero counts as a new document in the last
        /// argument given to each Parcela.
        /// </summary>
        private readonly long _numeroDocumento;

        /// <summary>
        /// Payment kinds projected once from the value-object repository and handed to every
        /// Parcela as its list of choices.
        /// </summary>
        private readonly IEnumerable<EspeciePagamentoDto> _especiesPagamentoDto;
        /// <summary>
        /// Client set by SetarClienteCorrente; when null, ClienteCorrente falls back to the client
        /// of Dto.Pessoa.
        /// </summary>
        private ClienteDto _clienteCorrente;

        /// <summary>
        /// Only creates empty collections and the command; FormasPagamento and the installments are
        /// filled later by ProjectedAsViewModel, which must run before the payment-form handlers
        /// are used.
        /// </summary>
        public PagamentoViewModel(MovimentacaoDto dto, Func<AutorizacaoDto> permitirUsarValeTrocaAcimaCreditoCliente)
            : base(dto)
        {
            _especiesPagamentoDto = EspeciePagamentoProjection.ProjectedAsCollectionDto(ValueObjectService<EspeciePagamento, EspeciePagamentoValueObjectRepository>.ValueObjectRepository.Dados).ToArray();
            _permitirUsarValeTrocaAcimaCreditoCliente = permitirUsarValeTrocaAcimaCreditoCliente;
            Parcelas = new Parcelas();
            PessoasAutorizadas = new Lista<string>();
            // Regenerates exactly the given number of installments; PodeGerarParcelas disables it
            // for zero or negative counts.
            GerarParcelasPorNumeroDeParcelasCommand = new DelegateCommand<int>(GerarParcelas, PodeGerarParcelas);
            _numeroDocumento = dto.Numero;
        }

        public ICommand GerarParcelasPorNumeroDeParcelasCommand { get; set; }

        /// <summary>
        /// A new parameter object is built on every read; its callback stores the chosen plan in
        /// PlanoConta, which also refreshes PlanoContaDescricao.
        /// </summary>
        public virtual SelecaoCommandParameter<PlanoContaDto> PlanoContaSelecaoCommandParameter
        {
            get
            {
                return new SelecaoCommandParameter<PlanoContaDto>("PlanoContaListaView", planoConta => PlanoConta = planoConta, selecaoAutomaticaUnicoItemPermitido: true);
            }
        }
        public virtual SelecaoCommandParameter<CentroCustoDto> CentroCustoSelecaoCommandParameter
        {
            get
            {
                return new SelecaoCommandParameter<CentroCustoDto>("CentroCustoListaView", centroCusto => CentroCusto = centroCusto, selecaoAutomaticaUnicoItemPermitido: true);
            }
        }


        /// <summary>
        /// Empty when no plan is set or the null-object plan is set, which is what makes the
        /// Required rule fail; otherwise shows "CodigoUnico - Descricao".
        /// </summary>
        [Required(AllowEmptyStrings = false, ErrorMessage = "O campo 'Plano de conta' é obrigatório")]
        public string PlanoContaDescricao
        {
            get
            {
                return (PlanoConta != null) && (!PlanoConta.Is<PlanoContaDtoNull>()) ? string.Format("{0} - {1}", PlanoConta.CodigoUnico, PlanoConta.Descricao) : string.Empty;
            }
        }
        public PlanoContaDto PlanoConta
        {
            get { return GetProperty(() => PlanoConta); }
            // The description is computed from PlanoConta, so it must be raised here or the bound
            // text and its Required error would not refresh.
            set { SetProperty(() => PlanoConta, value, () => RaisePropertyChanged(() => PlanoContaDescricao)); }
        }

        [Required(AllowEmptyStrings = false, ErrorMessage = "O campo 'Centro de custo' é obrigatório")]
        public string CentroCustoDescricao
        {
            get
            {
                // Same rule as PlanoContaDescricao: empty string for a missing or null-object cost
                // center triggers the Required error.
                return (CentroCusto != null) && (!CentroCusto.Is<CentroCustoDtoNull>()) ? string.Format("{0} - {1}", CentroCusto.CodigoUnico, CentroCusto.Descricao) : string.Empty;
            }
        }

        public CentroCustoDto CentroCusto
        {
            get { return GetProperty(() => CentroCusto); }
            set { SetProperty(() => CentroCusto, value, () => RaisePropertyChanged(() => CentroCustoDescricao)); }
        }

        public LimiteCreditoViewModel LimiteCredito
        {
            get { return GetProperty(() => LimiteCredito); }
            set { SetProperty(() => LimiteCredito, value); }
        }

        /// <summary>
        /// Total the installments must add up to; its setter passes ValidarParcelas as the change
        /// callback, so setting a different value regenerates or clears installments.
        /// </summary>
        public decimal TotalFinanceiro
        {
            get { return GetProperty(() => TotalFinanceiro); }
            set
            {
                // Written before SetProperty so that the static validator already sees the new
                // total when the callback runs.
                _totalFinanceiro = value;
                SetProperty(() => TotalFinanceiro, value, ValidarParcelas);
            }
        }

        /// <summary>
        /// The attribute runs the static ValidarParcelas with the Parcelas object as its value.
        /// </summary>
        [CustomValidation(typeof(PagamentoViewModel), "ValidarParcelas", ErrorMessage = "Não existem parcelas.")]
        public Parcelas Parcelas
        {
            get { return GetProperty(() => Parcelas); }
            set { SetProperty(() => Parcelas, value); }
        }

        /// <summary>
        /// Fails when the Parcelas object is null; passes when the total is zero, or positive and
        /// the Parcelas object reports Valid. Any negative total fails.
        /// </summary>
        public static ValidationResult ValidarParcelas(object value, ValidationContext context)
        {
            var viewModel = (ViewModelValidationBase)value;

            if (viewModel == null)
            {
                return new ValidationResult(string.Empty);
            }

            // Example: total 150 with Parcelas.Valid false fails; total 0 passes whatever the
            // installments say.
            if ((_totalFinanceiro > decimal.Zero && viewModel.Valid) || _totalFinanceiro == decimal.Zero)
            {
                return ValidationResult.Success;
            }

            return new ValidationResult(string.Empty);
        }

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

        public ParcelamentoPersonalizadoViewModel ParcelamentoPersonalizadoViewModel
        {
            get { return GetProperty(() => ParcelamentoPersonalizadoViewModel); }
            set { SetProperty(() => ParcelamentoPersonalizadoViewModel, value); }
        }

        /// <summary>
        /// True when nothing is selected or "Nenhuma" is selected; the user then types a count of
        /// installments. It cannot be true together with ParcelamentoPersonalizadoSelecionado,
        /// because one Id cannot match both constants.
        /// </summary>
        private bool FormaPagamentoManualSelecionada
        {
            get
            {
                return FormasPagamento.ItemSelecionado.IsNull() ||
                       FormasPagamento.ItemSelecionado.Id.Equals(FormaPagamentoNenhuma);
            }
        }

        private bool ParcelamentoPersonalizadoSelecionado
        {
            get
            {
                return !FormasPagamento.ItemSelecionado.IsNull() &&
                       FormasPagamento.ItemSelecionado.Id.Equals(FormaPagamentoPersonalizada);
            }
        }

        /// <summary>
        /// Keeps the two helper view models matched to the selection: the count editor exists only
        /// for the manual entry, and the custom-plan editor only for "Personalizada". Both start
        /// from the number of payments already in the DTO.
        /// </summary>
        private void AtualizarParcelamentoManual()
        {
            NumeroParcelasViewModel = FormaPagamentoManualSelecionada
                                           ? new NumeroParcelasViewModel(Dto.PagamentosRecebimentos.Count())
                                           : null;

            if (!ParcelamentoPersonalizadoSelecionado)
            {
                ParcelamentoPersonalizadoViewModel = null;
                return;
            }

            // An existing custom-plan editor is kept, so values the user already typed survive a
            // later regeneration.
            if (ParcelamentoPersonalizadoViewModel.IsNotNull())
            {
                return;
            }

            // The first due date is the entry/exit date, or today when that date is unset
            // (MinValue); the interval starts at 30 days.
            ParcelamentoPersonalizadoViewModel =
                new ParcelamentoPersonalizadoViewModel(
                    Dto.DataHoraEntradaSaida == DateTime.MinValue
                        ? DateTime.Today
                        : Dto.DataHoraEntradaSaida, Dto.PagamentosRecebimentos.Count(), 30);
        }

        public bool PessoasAutorizadasVisivel
        {
            get { return GetProperty(() => PessoasAutorizadasVisivel); }
            set { SetProperty(() => PessoasAutorizadasVisivel, value); }
        }

        public Lista<String> PessoasAutorizadas
        {
            get { return GetProperty(() => PessoasAutorizadas); }
            set { SetProperty(() => PessoasAutorizadas, value); }
        }

        /// <summary>
        /// The range 0 to 0 accepts only an exact match. Example: total 100 and installments
        /// summing 99.99 give 0.01 and a validation error.
        /// </summary>
        [Range(0, 0, ErrorMessage = "Total das parcelas difere do total da movimentação")]
        public decimal Diferenca
        {
            get { return TotalFinanceiro - TotalParcelas; }
        }

        protected decimal TotalParcelas
        {
            // Sum of the current installment values, read each time Diferenca is read.
            get { return Parcelas.Itens.Sum(x => x.Valor); }
        }

        /// <summary>
        /// Payment form actually used for generation; null when the manual or custom entry is
        /// selected, and AtualizarDto then leaves the DTO's form unchanged.
        /// </summary>
        public FormaPagamentoDto FormaPagamento { get; set; }

        public bool FormaPagamentoVisivel
        {
            // Visible only when DadosSistema allows the function for one of the three listed
            // profile types.
            get { return DadosSistema.PodeExecutarFuncao(typeof(Gerencial), typeof(Administrador), typeof(AdministradorIndustria)); }
        }

        /// <summary>
        /// Change callback of TotalFinanceiro. The credit-limit view model is rebuilt for the
        /// movement's person first, so the regeneration and credit checks that follow use it.
        /// </summary>
        private void ValidarParcelas()
        {
            LimiteCredito = new LimiteCreditoViewModel(Dto.Pessoa);
            if (_setouFormaPagamento) GerarParcelas();

            //manter para vencimento a combinar quando a forma for a vista.
            if (DeveGerarParcelaAVista()) GerarParcelas(1);

            // A zero or negative total leaves no installments at all.
            if (TotalFinanceiro <= decimal.Zero) Parcelas.RemoverParcelas();

            RaisePropertyChanged(() => Diferenca);
        }

        /// <summary>
        /// Main generator: clears the installments, creates numeroParcelas new ones with equal
        /// rounded values, fixes the rounding gap in the first one, and then checks the client's
        /// credit limit. Any exception is shown in a dialog and not rethrown.
        /// </summary>
        public void GerarParcelas(int numeroParcelas)
        {
            try
            {
                _processandoParcelas = true;

                ContaDto conta = null;
                EspeciePagamentoDto especiePagamento = null;

                // For a single installment, the account and kind of the current first installment
                // are remembered and put back after regeneration, so switching to at-sight keeps
                // the user's choices.
                if (numeroParcelas.Equals(1))
                {
                    conta = Parcelas.Itens.FirstOrDefault()?.Contas.ItemSelecionado;
                    especiePagamento = Parcelas.Itens.FirstOrDefault()?.Especies.ItemSelecionado;
                }

                // Cleared before the zero-total check, so a zero total leaves an empty list.
                Parcelas.RemoverParcelas();

                if (TotalFinanceiro == decimal.Zero)
                {
                    RaisePropertyChanged(() => Diferenca);
                    return;
                }

                var vencimento = ObterPrimeiroVencimento();

                // One reference number per installment; installment n gets element n-1.
                var numerosReferencia = Referencia.GerarSequencia(numeroParcelas).ToArray();
                for (var ordemParcela = 1; ordemParcela <= numeroParcelas; ordemParcela++)
                {
                    var parcela = CriarParcela(ref vencimento, ordemParcela, numeroParcelas,
                        numerosReferencia[ordemParcela - 1]);
                    Parcelas.AdicionarParcela(parcela);
                }

                var primeiraParcela = Parcelas.Itens.FirstOrDefault();
                if (primeiraParcela != null)
                {
                    if (especiePagamento.IsNotNull())
                    {
                        // For kind codes 27 and 7 the remembered kind is replaced by the first
                        // kind offered by the new first installment.
                        if (especiePagamento.Codigo == 27 || especiePagamento.Codigo == 7)
                            especiePagamento = Parcelas.Itens.FirstOrDefault()?.Especies.Itens.FirstOrDefault();

                        //***Tratamento para gerar uma parcela "A vista, débito em conta" para garantir a consistência do sistema
                        if (especiePagamento.Codigo == 22)
                            primeiraParcela.Especies.AlterouItemSelecionadoEvent -=
                                primeiraParcela.EspeciesOnAlterouItemSelecionadoEvent;

                        // For code 22 the kind-changed handler of the first installment was
                        // detached just before this assignment, so selecting the kind here does
                        // not run that handler.
                        primeiraParcela.Especies.ItemSelecionado = especiePagamento;
                    }

                    if (conta.IsNotNull())
                    {
                        primeiraParcela.Contas.ItemSelecionado = conta;
                    }

                    // Diferenca is total minus the sum, so adding it makes the sum exact. Example:
                    // total 100 in 3 installments of 33.33 gives 0.01, and the first becomes
                    // 33.34.
                    primeiraParcela.Valor += Diferenca;
                }

                RaisePropertyChanged(() => Diferenca);
                // Reset here, so the credit check below and the regeneration it may start run with
                // the guard off.
                _processandoParcelas = false;

                // A single installment due today skips the credit-limit check below.
                if (numeroParcelas == 1)
                {
                    var vencimentoParcela = Parcelas.Itens.First().Vencimento.Date;
                    if (vencimentoParcela == DateTime.Today)
                    {
                        return;
                    }
                }

                // Remaining credit after this movement; treated as zero when the client has no
                // limit. Example: limit 1000, balance 200, total 350 gives -150 and triggers the
                // check.
                var saldolLmiteCredito = Dto.Pessoa.Cliente.LimiteCredito > decimal.Zero ? Dto.Pessoa.Cliente.SaldoLimiteCredito - TotalFinanceiro : decimal.Zero;

                if (Dto.Pessoa.Cliente.LimiteCredito > decimal.Zero && saldolLmiteCredito < decimal.Zero)
                {
                    // The check runs only when none of the movement's authorizations already
                    // carries right code 30.
                    if (Dto.Autorizacoes.All(x => x.Direito.Codigo != 30))
                    {
                        var result = DialogoFactory.MostrarDialogoConfirmaInformacaoOculta(string.Concat("Limite: ", Dto.Pessoa.Cliente.LimiteCredito.FormatarCampoValor(2, 0, false), Environment.NewLine, "Saldo: ", Dto.Pessoa.Cliente.SaldoLimiteCredito.FormatarCampoValor(2, 0, false)), "Situação 2. Verifique!");
                        // When the user does not confirm, the selection moves back to the first
                        // payment form after 200 ms and the installments are regenerated through
                        // the parameterless overload.
                        if (result  != System.Windows.MessageBoxResult.OK)
                        {
                            DormirAsync(200, x => FormasPagamento.PosicionarNoPrimeiro());
                            GerarParcelas();
                            return;
                        }
                        // Asks for an authorization to exceed the limit; when none is given it
                        // falls back the same way as a declined dialog, otherwise the
                        // authorization is recorded on the DTO.
                        var autorizacao = Otus.Infraestrutura.Models.DadosSistema.AutenticacaoService.Instancia.VerificarPermissao<MovimentacaoSaida, PermitirUltrapassarLimiteCredito>();
                        if (autorizacao.IsNull())
                        {
                            DormirAsync(200, x => FormasPagamento.PosicionarNoPrimeiro());
                            GerarParcelas();
                        }
                        else
                        {
                            AdicionarAutorizacoes(autorizacao);
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                DialogoFactory.MostrarDialogoConfirma(exception.Message);
            }
        }

        /// <summary>
        /// Builds a new list from the DTO's authorizations plus the new one and assigns it, so the
        /// DTO gets a new collection rather than a change made inside its old one.
        /// </summary>
        private void AdicionarAutorizacoes(AutorizacaoDto autorizacao)
        {
            var lista = new List<AutorizacaoDto>();
            lista.AddRange(Dto.Autorizacoes);
            lista.Add(autorizacao);
            Dto.Autorizacoes = lista;
        }

        /// <summary>
        /// Precedence: reserved consumer uses the entry/exit date; a custom plan uses its first due
        /// date; a form with an interval list uses now plus its first interval; a form without the
        /// month-reference flag, or no form, uses the entry/exit date; otherwise a fixed month and
        /// day.
        /// </summary>
        private DateTime ObterPrimeiroVencimento()
        {
            if (ConsumidorReservadoSistema)
            {
                return Dto.DataHoraEntradaSaida == DateTime.MinValue ? DateTime.Today : Dto.DataHoraEntradaSaida;
            }

            if (ParcelamentoPersonalizadoViewModel.IsNotNull())
            {
                return ParcelamentoPersonalizadoViewModel.PrimeiroVencimento;
            }

            if (FormaPagamento.IsNotNull() && FormaPagamento.Intervalo.Any())
            {
                return DateTime.Now.AddDays(FormaPagamento.Intervalo.FirstOrDefault().ToInt());
            }

            if (FormaPagamento.IsNull() || !FormaPagamento.IsMesReferenciaPrimeiroVencimento)
            {
                return Dto.DataHoraEntradaSaida == DateTime.MinValue ? DateTime.Today : Dto.DataHoraEntradaSaida;
            }

            // Example: today in month 11 and MesPrimeiroVencimento 3 give month 3 of next year; in
            // month 2 it stays in this year. DiaPrimeiroVencimento must exist in that month or the
            // DateTime constructor throws.
            var anoPrimeiroVencimento = DateTime.Today.Year;
            if (DateTime.Today.Month > FormaPagamento.MesPrimeiroVencimento)
            {
                anoPrimeiroVencimento = anoPrimeiroVencimento + 1;
            }
            return AjustarVencimentoDiaUtil(new DateTime(anoPrimeiroVencimento, FormaPagamento.MesPrimeiroVencimento,
                                               FormaPagamento.DiaPrimeiroVencimento));
        }

        /// <summary>
        /// Moves the date with HelperDateTime.ObterDataEmDiaUtil only when the financial setting
        /// for avoiding weekend due dates is on.
        /// </summary>
        private static DateTime AjustarVencimentoDiaUtil(DateTime vencimento)
        {
            return DadosSistema.ConfiguracaoDto.Financeiro.EvitarVencimentosEmFinaisDeSemanaAoGerarParcelamento.Valor
                       ? HelperDateTime.ObterDataEmDiaUtil(vencimento)
                       : vencimento;
        }

        /// <summary>
        /// The vencimento argument is passed by reference because ObterDataVencimento advances it,
        /// so each call starts from the date reached by the previous installment.
        /// </summary>
        private Parcela CriarParcela(ref DateTime vencimento, int ordemParcela, int numeroParcelas, long referencia)
        {
            // Every generated installment gets the same value; the remainder from rounding is
            // added to the first one by GerarParcelas.
            var valorParcela = (TotalFinanceiro / numeroParcelas).ArredondarParaDuasCasasDecimais();

            // The last constructor argument is true only for a new document (transient or number
            // zero) that is not being duplicated or invoiced and has no referenced movements; the
            // same expression is used in the other two factories.
            var parcela = new Parcela(Dto.Tipo, Dto.Pessoa, _especiesPagamentoDto, Dto.Contas, Dto.Saida, Dto.DataHoraEmissao, VerificarLimiteCredito, null, ParcelasOnPropertyChanged, _permitirUsarValeTrocaAcimaCreditoCliente, (Dto.IsTransient() || _numeroDocumento == 0) && !Dto.Duplicando && !Dto.Faturando && !Dto.MovimentacoesReferenciadas.Any())
            {
                Descricao = "Gerado pelo sistema.",
                Ordem = ordemParcela,
                Vencimento = ObterDataVencimento(ref vencimento, ordemParcela),
                Valor = valorParcela,
                TaxaJuros = FormaPagamento?.TaxaJuro ?? decimal.Zero,
                Referencia = referencia,
                PermitirAlterarVencimento = !ConsumidorReservadoSistema
            };

            PosicionarContaEEspecie(parcela);
            return parcela;
        }

        /// <summary>
        /// Same as CriarParcela, but with the due date and value given by the caller, for the extra
        /// installment that holds unused store credit.
        /// </summary>
        private Parcela CriarParcelaCreditoLoja(DateTime vencimento, int ordemParcela, long referencia, decimal valor)
        {
            var parcela = new Parcela(Dto.Tipo, Dto.Pessoa, _especiesPagamentoDto, Dto.Contas, Dto.Saida, Dto.DataHoraEmissao, VerificarLimiteCredito, null, ParcelasOnPropertyChanged, _permitirUsarValeTrocaAcimaCreditoCliente, (Dto.IsTransient() || _numeroDocumento == 0) && !Dto.Duplicando && !Dto.Faturando && !Dto.MovimentacoesReferenciadas.Any())
            {
                Descricao = "Gerado pelo sistema.",
                Ordem = ordemParcela,
                Vencimento = vencimento,
                Valor = valor,
                TaxaJuros = FormaPagamento?.TaxaJuro ?? decimal.Zero,
                Referencia = referencia,
                PermitirAlterarVencimento = !ConsumidorReservadoSistema
            };

            PosicionarContaEEspecie(parcela);
            return parcela;
        }

        /// <summary>
        /// Read on every call, so a later SetarClienteCorrente changes the defaults used by the
        /// next positioning.
        /// </summary>
        private ClienteDto ClienteCorrente => _clienteCorrente ?? Dto.Pessoa.Cliente;

        public void SetarClienteCorrente(PessoaDto pessoaDto)
        {
            // A null person, or a person with no client, clears the override and brings back
            // Dto.Pessoa.Cliente.
            _clienteCorrente = pessoaDto?.Cliente;
        }

        /// <summary>
        /// Account order: the client's reference account (outgoing movements only), then the
        /// configured default account for outgoing or incoming movements matched by description,
        /// then the first account. The client's payment kind is applied afterwards in every case.
        /// </summary>
        private void PosicionarContaEEspecie(Parcela parcela)
        {
            if (!PosicionouContaDoCliente(parcela))
            {
                if (Dto.Saida && !string.IsNullOrEmpty(DadosSistema.ConfiguracaoDto.Saida.ContaPadrao.Valor))
                {
                    parcela.Contas.Posicionar(x => x.Descricao.Equals(DadosSistema.ConfiguracaoDto.Saida.ContaPadrao.Valor));
                }
                else if (!Dto.Saida && !string.IsNullOrEmpty(DadosSistema.ConfiguracaoDto.Entrada.ContaPadrao.Valor))
                {
                    parcela.Contas.Posicionar(x => x.Descricao.Equals(DadosSistema.ConfiguracaoDto.Entrada.ContaPadrao.Valor));
                }
                else
                {
                    parcela.Contas.PosicionarNoPrimeiro();
                }
            }

            PosicionarEspeciePagamentoDoCliente(parcela);
        }

        /// <summary>
        /// Succeeds only for outgoing movements whose client has a reference account that is among
        /// the installment's accounts; otherwise it changes nothing and returns false.
        /// </summary>
        private bool PosicionouContaDoCliente(Parcela parcela)
        {
            if (!Dto.Saida || string.IsNullOrEmpty(ClienteCorrente.ContaReferencia))
            {
                return false;
            }

            if (parcela.Contas.Itens.All(x => !x.Id.Equals(ClienteCorrente.ContaReferencia)))
            {
                return false;
            }

            parcela.Contas.Posicionar(x => x.Id.Equals(ClienteCorrente.ContaReferencia));
            return true;
        }

        /// <summary>
        /// Only for outgoing movements with a positive client kind code that the installment
        /// offers; otherwise the installment's current kind stays.
        /// </summary>
        private void PosicionarEspeciePagamentoDoCliente(Parcela parcela)
        {
            if (!Dto.Saida || ClienteCorrente.CodigoEspeciePagamento <= 0)
            {
                return;
            }

            if (parcela.Especies.Itens.All(x => x.Codigo != ClienteCorrente.CodigoEspeciePagamento))
            {
                return;
            }

            parcela.Especies.Posicionar(x => x.Codigo == ClienteCorrente.CodigoEspeciePagamento);
        }

        /// <summary>
        /// Reapplies the current client's account and kind to existing installments under the
        /// guard, so the changes do not rebalance values; it does nothing when there are no
        /// installments or the client has no defaults.
        /// </summary>
        public void PosicionarPadroesDoCliente()
        {
            if (Parcelas.IsNull() || !Parcelas.Itens.Any())
            {
                return;
            }

            if (string.IsNullOrEmpty(ClienteCorrente.ContaReferencia) && ClienteCorrente.CodigoEspeciePagamento <= 0)
            {
                return;
            }

            _processandoParcelas = true;

            foreach (var parcela in Parcelas.Itens)
            {
                PosicionouContaDoCliente(parcela);
                PosicionarEspeciePagamentoDoCliente(parcela);
            }

            _processandoParcelas = false;
            RaisePropertyChanged(() => Parcelas);
        }

        /// <summary>
        /// Returns the due date for one installment and advances vencimento for the next one. The
        /// branch order mirrors ObterPrimeiroVencimento, so the first installment gets the date
        /// that method computed.
        /// </summary>
        private DateTime ObterDataVencimento(ref DateTime vencimento, int ordemParcela)
        {
            if (ConsumidorReservadoSistema)
            {
                // A reserved consumer gets the same date on every installment and cannot change it
                // (PermitirAlterarVencimento is false).
                return Dto.DataHoraEntradaSaida == DateTime.MinValue ? DateTime.Today : Dto.DataHoraEntradaSaida;
            }

            if (ParcelamentoPersonalizadoViewModel.IsNotNull())
            {
                if (ordemParcela == 1)
                {
                    return vencimento;
                }

                // vencimento keeps the unadjusted date; only the returned value is moved off the
                // weekend, so later steps count from the planned day. Example with a 15-day
                // interval: day 0, 15, 30.
                vencimento = ParcelamentoPersonalizadoViewModel.FixarDiaVencimento
                                 ? vencimento.AddMonths(1)
                                 : vencimento.AddDays(ParcelamentoPersonalizadoViewModel.IntervaloDias);
                return AjustarVencimentoDiaUtil(vencimento);
            }

            if (FormaPagamento?.Intervalo.Any() == true)
            {
                if (ordemParcela == 1)
                {
                    return AjustarVencimentoDiaUtil(vencimento);
                }

                // Each later installment counts from now by its own list entry, not from the
                // previous date; for example 30, 60, 90 give now+60 and now+90 for installments 2
                // and 3. The list needs at least as many entries as installments, or ElementAt
                // throws and the catch in GerarParcelas shows the message.
                var intervalo = FormaPagamento.Intervalo.ElementAt(ordemParcela - 1);
                return AjustarVencimentoDiaUtil(DateTime.Now.AddDays(intervalo.ToInt()));
            }

            // Without a form the defaults are 0 days to the first installment and 30 between
            // installments, and no reference month.
            var diaAcerto = Dto.Pessoa.DiaAcerto;
            var diasPrimeiraParcela = FormaPagamento?.DiasPrimeiraParcela ?? 0;
            var diasIntervalo = FormaPagamento?.DiasIntervalo ?? 30;
            var mesPrimeiroVencimento = FormaPagamento?.MesPrimeiroVencimento ?? 0;

            // The first installment falls on the base date when no first-installment offset is
            // set. Example with no form: day 0, 30, 60 from that date.
            if (ordemParcela == 1 && diasPrimeiraParcela == 0)
            {
                return vencimento;
            }

            var vencimentoAnterior = vencimento;
            // The date before adding is kept so the settlement-day adjustment can use it.
            vencimento = vencimento.AddDays(ordemParcela == 1 ? diasPrimeiraParcela : diasIntervalo);

            if (diaAcerto == 0)
            {
                return AjustarVencimentoDiaUtil(vencimento);
            }

            // With a settlement day, no reference month and a zero interval, the first installment
            // is pushed one extra month before the adjustment.
            if (ordemParcela == 1 && mesPrimeiroVencimento == 0 && diasIntervalo == 0)
            {
                vencimento = vencimento.AddMonths(1);
            }

            vencimento = vencimento.ObterVencimentoNoDiaAcerto(diaAcerto, vencimentoAnterior);
            return AjustarVencimentoDiaUtil(vencimento);
        }

        /// <summary>
        /// Runs when an installment raises PropertyChanged. Outside programmatic updates it either
        /// leaves a balanced list alone, adds an installment for leftover store credit, or spreads
        /// the rest of the total over the installments after the one the user edited.
        /// </summary>
        private void ParcelasOnPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs propertyChangedEventArgs)
        {
            var parcelaAlterada = sender as Parcela;
            // The guard is checked first, so changes made below, or during generation, end here
            // instead of recursing.
            if (_processandoParcelas) return;

            _processandoParcelas = true;

            if (Diferenca == decimal.Zero)
            {
                _processandoParcelas = false;
                RaisePropertyChanged(() => Diferenca);
                RaisePropertyChanged(() => Valid);
                return;
            }

            // Unused store credit becomes a new last installment with the edited installment's due
            // date, order count+1 and the first number of a fresh reference sequence.
            if (parcelaAlterada.ValorRestanteCreditoLoja > decimal.Zero)
            {
                var qtdParcelaAtualizada = Parcelas.Itens.Count;
                var numeroReferencia = Referencia.GerarSequencia(qtdParcelaAtualizada);
                Parcelas.AdicionarParcela(CriarParcelaCreditoLoja(parcelaAlterada.Vencimento, qtdParcelaAtualizada + 1,
                    numeroReferencia.FirstOrDefault(), parcelaAlterada.ValorRestanteCreditoLoja));

                _processandoParcelas = false;
                RaisePropertyChanged(() => Diferenca);
                RaisePropertyChanged(() => Valid);
                return;
            }

            // Installments with a higher order share what the edited one and those before it
            // leave. When the edited one is the last, this list is empty and Diferenca stays
            // non-zero.
            var parcelasAlteradas = Parcelas.Itens.Where(a => a.Ordem > parcelaAlterada?.Ordem).ToListEmptyWhenNull();
            var valorResto = Parcelas.Itens.Where(a => a.Ordem <= parcelaAlterada?.Ordem).ToListEmptyWhenNull().Sum(a => a.Valor);

            foreach (var parcela in parcelasAlteradas)
            {
                // Example: total 100, four installments, the first set to 0: the other three get
                // 100/3, so 33.33 if rounded to two places.
                parcela.Valor = ((TotalFinanceiro - valorResto) / parcelasAlteradas.Count).ArredondarParaDuasCasasDecimais();

                // Diferenca is read after the earlier ones were set, so adding it to the last
                // makes the sum exact; in the example above the last becomes 33.34.
                if (parcela.Ordem == parcelasAlteradas.LastOrDefault()?.Ordem)
                {
                    parcela.Valor += Diferenca;
                }
            }

            _processandoParcelas = false;
            RaisePropertyChanged(() => Diferenca);
            RaisePropertyChanged(() => Valid);
        }

        /// <summary>
        /// Reacts only to a change of the selected payment form; other property names are ignored.
        /// </summary>
        private void FormasPagamentoOnPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs propertyChangedEventArgs)
        {
            if (!propertyChangedEventArgs.PropertyName.Equals("ItemSelecionado")) return;
            GerarParcelas();
        }

        /// <summary>
        /// Regenerates from the selected payment form, selecting the first entry when nothing is
        /// selected, so ItemSelecionado is set for the count lookup below.
        /// </summary>
        private void GerarParcelas()
        {
            if (!FormasPagamento.PossuiItemSelecionado)
            {
                FormasPagamento.PosicionarNoPrimeiro();
            }

            AtualizarParcelamentoManual();

            // The manual and custom entries are not real forms, so FormaPagamento is null for them
            // and due dates fall back to the custom editor or the default rules.
            FormaPagamento = FormaPagamentoManualSelecionada || ParcelamentoPersonalizadoSelecionado
                                 ? null
                                 : FormasPagamento.ItemSelecionado;

            // Count precedence: the custom-plan editor, then the manual count editor, then the
            // form's QuantidadeParcela.
            GerarParcelas(ParcelamentoPersonalizadoViewModel?.NumeroParcelas ??
                          NumeroParcelasViewModel?.NumeroParcelas ?? FormasPagamento.ItemSelecionado.QuantidadeParcela);
        }

        /// <summary>
        /// Because &amp;&amp; binds tighter than ||, this is true when the total is positive and
        /// the list is null or empty, or holds one installment due today whose kind is none of the
        /// listed codes.
        /// </summary>
        private bool DeveGerarParcelaAVista()
        {
            var dataAtual = DateTime.Today;

            return
                (Parcelas.IsNull() ||
                !Parcelas.Itens.Any() ||
                Parcelas.Itens.Count == 1 &&
                Parcelas.Itens.First().Vencimento.Date == dataAtual
                && Parcelas.Itens.First().Especies.ItemSelecionado.Codigo != 4 //Gerar Carnet
                && Parcelas.Itens.First().Especies.ItemSelecionado.Codigo != 2 //Gerar Cheque
                && Parcelas.Itens.First().Especies.ItemSelecionado.Codigo != 7) // Mudanca para carteira para garantir que ao limpar pagamento o parcelamento irá ser gerado corretamente
                &&
                TotalFinanceiro > decimal.Zero;
        }

        /// <summary>
        /// Passes the person's cashback and returned-goods credit to each installment only when at
        /// least one of the two is positive.
        /// </summary>
        public void AtualizarCreditoCashbackPessoa(PessoaDto pessoaDto)
        {


            if (pessoaDto.Cliente.TotalCashback <= decimal.Zero && 
                pessoaDto.Cliente.TotalCreditoDevolucoes <= decimal.Zero)
            {
                return;
            }

            foreach (var parcela in Parcelas.Itens)
            {
                parcela.AtualizarCreditosCashback(pessoaDto);
            }
        }


        /// <summary>
        /// Replaces the credit-limit view model used by VerificarLimiteCredito with one built for
        /// the given person.
        /// </summary>
        public void AtualizarLimiteCredito(PessoaDto pessoaDto)
        {
            LimiteCredito = new LimiteCreditoViewModel(pessoaDto);
        }

        /// <summary>
        /// Copies the DTO total; when it differs, the setter callback regenerates or clears
        /// installments before the two notifications.
        /// </summary>
        public void Totalizar()
        {
            TotalFinanceiro = Dto.TotalFinanceiro;
            RaisePropertyChanged(() => Parcelas);
            RaisePropertyChanged(() => Diferenca);
        }

        /// <summary>
        /// CanExecute of the generate command: any positive count.
        /// </summary>
        private bool PodeGerarParcelas(int numeroParcelas)
        {
            return numeroParcelas > 0;
        }

        /// <summary>
        /// Callback given to each Parcela. It sums installments due after today and has
        /// LimiteCredito validate them; a false result, or no LimiteCredito at all, moves back to
        /// the first form after 200 ms and regenerates at once.
        /// </summary>
        private void VerificarLimiteCredito()
        {
            if (_processandoParcelas) return;

            var valorFinanceiroNaoVencido = LimiteCredito?.Validar(Parcelas.Itens.Where(p => p.Vencimento > DateTime.Today).Sum(p => p.Valor));
            if (valorFinanceiroNaoVencido == false || valorFinanceiroNaoVencido == null)
            {
                DormirAsync(200, x => FormasPagamento?.PosicionarNoPrimeiro());
                GerarParcelas();
            }

            RaisePropertyChanged(() => Valid);
        }

        /// <summary>
        /// Called with a form id from outside; it does nothing before ProjectedAsViewModel has
        /// built FormasPagamento. After this, every total change regenerates installments (see
        /// _setouFormaPagamento).
        /// </summary>
        public void SetarFormaPagamento(string idFormaPagamento)
        {
            if (FormasPagamento.IsNull())
            {
                return;
            }

            FormasPagamento?.Posicionar(f => f.Id == idFormaPagamento);
            _setouFormaPagamento = true;

            // Shown only for a natural person (FisicaDto) with at least one authorized name, and
            // those names are added to the list.
            PessoasAutorizadasVisivel = Dto?.Pessoa?.Fisica is FisicaDto && Dto?.Pessoa?.Fisica?.PessoasAutorizadas.Any() == true;

            PessoasAutorizadas.Adicionar(Dto.Pessoa.Fisica?.PessoasAutorizadas ?? Enumerable.Empty<string>());
        }

        /// <summary>
        /// Copies the payment form and the installments of a referenced movement, starting from the
        /// first form so the selection changes even when the referenced one has no form.
        /// </summary>
        public void SetarInformacoesMovimentacoesReferenciada(MovimentacaoDto dto)
        {
            FormasPagamento.PosicionarNoPrimeiro();
            if (dto.FormaPagamento.IsNot<FormaPagamentoDtoNull>())
            {
                FormasPagamento.Posicionar(f => f.Id == dto.FormaPagamento.Id);
            }

            // Set before the early return, and loading happens with the guard on, so adding
            // installments does not rebalance them.
            _processandoParcelas = true;

            if (!dto.PagamentosRecebimentos.Any())
                return;

            Parcelas.RemoverParcelas();
            foreach (var pagamentosRecebimentosDto in dto.PagamentosRecebimentos)
            {
                Parcelas.Adicionar(ProjectAsParcela(pagamentosRecebimentosDto));
            }

            // Keeps the manual count editor in line with the number of copied installments.
            if (NumeroParcelasViewModel.IsNotNull())
            {
                NumeroParcelasViewModel.NumeroParcelas = Parcelas.Numero;
            }

            _processandoParcelas = false;
            RaisePropertyChanged(() => Valid);
        }

        /// <summary>
        /// Initial load from Dto: builds the form list, restores the saved form, projects the
        /// stored payments into installments, sets the total, plan and cost center, and only then
        /// subscribes to form changes. A first at-sight installment is generated when needed, and
        /// focus and the list are refreshed 100 ms later.
        /// </summary>
        public override void ProjectedAsViewModel()
        {
            Gravando = false;
            var pagamentosRecebimentosDto = Dto.PagamentosRecebimentos.ToListEmptyWhenNull();
            FormasPagamento = new Lista<FormaPagamentoDto>();

            // The manual entry "Nenhuma" is offered only with the manual-form permission, and
            // "Personalizada" only for outgoing movements as well; they come before the DTO's
            // forms, sorted by description.
            if (Otus.Infraestrutura.Models.DadosSistema.VerificarPermissao<MovimentacaoSaida, PermitirInformarFormaPagamentoManual>())
            {
                FormasPagamento.Adicionar(new FormaPagamentoDto { Id = FormaPagamentoNenhuma, Descricao = FormaPagamentoNenhuma });

                if (Dto.Saida)
                {
                    FormasPagamento.Adicionar(new FormaPagamentoDto { Id = FormaPagamentoPersonalizada, Descricao = FormaPagamentoPersonalizada });
                }
            }

            FormasPagamento.Adicionar(Dto.FormasPagamento.OrderBy(x => x.Descricao));

            // With the null-object form the first entry is selected; otherwise the saved one is
            // selected and also becomes FormaPagamento for due-date rules.
            if (Dto.FormaPagamento.IsExactlyObject<FormaPagamentoDtoNull>())
            {
                FormasPagamento.PosicionarNoPrimeiro();
            }
            else
            {
                FormasPagamento.Posicionar(x => x.Id.Equals(Dto.FormaPagamento.Id));
                FormaPagamento = FormasPagamento.ItemSelecionado;
            }

            // Stored payments are projected under the guard so loading them does not rebalance
            // values or run credit checks.
            _processandoParcelas = true;

            Parcelas.RemoverParcelas();
            foreach (var pagamentoRecebimentoDto in pagamentosRecebimentosDto)
            {
                Parcelas.Adicionar(ProjectAsParcela(pagamentoRecebimentoDto));
            }

            _processandoParcelas = false;

            AtualizarParcelamentoManual();

            // May start the total callback; the installments it regenerates use the helpers set
            // just above.
            TotalFinanceiro = Dto.TotalFinanceiro;
            // Plan and cost center come from the first stored payment, or the DTO defaults when
            // there are none.
            PlanoConta = pagamentosRecebimentosDto.FirstOrDefault()?.PlanoConta ?? Dto.PlanoContaPadrao;
            CentroCusto = pagamentosRecebimentosDto.FirstOrDefault()?.CentroCusto ?? Dto.CentroCustoPadrao;
            // Subscribed after the list is filled and positioned, so the selections made above do
            // not call FormasPagamentoOnPropertyChanged.
            FormasPagamento.PropertyChanged += FormasPagamentoOnPropertyChanged;

            if (Dto.FormaPagamento.IsNot<FormaPagamentoDtoNull>())
            {
                // For a pre-sale return the selection first moves to the first entry, then to the
                // saved form.
                if (Dto.MovimentacoesReferenciadas.Any(x => x.Tipo == TipoMovimentacao.PrevendaDevolucao))
                {
                    FormasPagamento.PosicionarNoPrimeiro();
                    FormasPagamento.Posicionar(f => f.Id == Dto.FormaPagamento.Id);
                }
                else
                {
                    FormasPagamento.Posicionar(f => f.Id == Dto.FormaPagamento.Id);
                }
            }

            // A movement whose first reference is a pre-sale invoice always starts with one
            // installment, as does any case DeveGerarParcelaAVista accepts.
            if (Dto?.MovimentacoesReferenciadas?.FirstOrDefault()?.Tipo == TipoMovimentacao.PrevendaFaturamento ||
                DeveGerarParcelaAVista())
            {
                GerarParcelas(1);
            }

            PessoasAutorizadasVisivel = Dto?.Pessoa?.Fisica is FisicaDto && Dto?.Pessoa?.Fisica?.PessoasAutorizadas.Any() == true;

            PessoasAutorizadas.Adicionar(Dto.Pessoa.Fisica?.PessoasAutorizadas ?? Enumerable.Empty<string>());

            DormirAsync(100, o =>
            {
                RecuperarFoco();
                RaisePropertyChanged(() => Parcelas);
            });
        }

        /// <summary>
        /// Builds an installment from a stored payment, keeping its description, order, value, due
        /// date and kind, and selecting its account by id. Boleto line and Pix text are taken when
        /// To&lt;PagamentoDto&gt; returns an object, otherwise empty.
        /// </summary>
        private Parcela ProjectAsParcela(PagamentoRecebimentoDto dto)
        {
            var parcela = new Parcela(Dto.Tipo, Dto.Pessoa, _especiesPagamentoDto, Dto.Contas, Dto.Saida, Dto.DataHoraEmissao, VerificarLimiteCredito, dto.EspeciePagamento, ParcelasOnPropertyChanged, _permitirUsarValeTrocaAcimaCreditoCliente, (Dto.IsTransient() || _numeroDocumento == 0) && !Dto.Duplicando && !Dto.Faturando && !Dto.MovimentacoesReferenciadas.Any())
            {
                Descricao = dto.Descricao,
                Ordem = dto.Ordem,
                Valor = dto.Valor,
                Vencimento = dto.DataVencimento,
                PermitirAlterarVencimento = !ConsumidorReservadoSistema
                , LinhaDigitavelBoleto = dto.To<PagamentoDto>()?.LinhaDigitavelBoleto ?? string.Empty
                , PixCopiaECola = dto.To<PagamentoDto>()?.PixCopiaECola ?? string.Empty
            };
            parcela.Contas.Posicionar(x => x.Id == dto.Conta.Id);
            return parcela;
        }

        /// <summary>
        /// Stores the flag read by the due-date rules; it affects only installments generated after
        /// the call.
        /// </summary>
        public void BloqueiosConsumidorReservadoSistema(bool consumidorReservadoSistema)
        {
            ConsumidorReservadoSistema = consumidorReservadoSistema;
        }

        public bool ConsumidorReservadoSistema { get; set; }

        /// <summary>
        /// Collects the non-empty received payment ids from each installment's kind list, skipping
        /// installments without that list.
        /// </summary>
        public IList<string> IdsPagamentoShipayRecebidos => Parcelas.Itens.Select(parcela => parcela.Especies?.IdPagamentoShipayRecebido).Where(id => !string.IsNullOrEmpty(id)).ToList() ?? new List<string>();

        public bool Gravando
        {
            get { return GetProperty(() => Gravando); }
            set { SetProperty(() => Gravando, value); }
        }

        /// <summary>
        /// Writes the installments back as DTOs with the current plan, cost center and the target
        /// DTO's person; nothing happens when the target is not a MovimentacaoDto.
        /// </summary>
        public override void AtualizarDto<T>(ref T dto)
        {
            Gravando = true;
            var movimentacaoDto = dto as MovimentacaoDto;

            if (movimentacaoDto.IsNull())
            {
                return;
            }

            // Only a real form overwrites the DTO's form; with the manual or custom entry selected
            // it stays as it was.
            if (FormaPagamento.IsNotNull())
            {
                movimentacaoDto.FormaPagamento = FormaPagamento;
            }

            movimentacaoDto.PagamentosRecebimentos = Parcelas.Itens.Select(parcela => parcela.ObterDto(Dto.Saida, PlanoConta, CentroCusto, movimentacaoDto.Pessoa)).ToList();
            base.AtualizarDto(ref movimentacaoDto);
        }

        /// <summary>
        /// Base pendencies followed by those of each installment, in list order.
        /// </summary>
        public override string[] Pendencies
        {
            get
            {
                var pendencias = new List<string>();
                pendencias.AddRange(base.Pendencies);
                if (Parcelas.IsNull()) return pendencias.ToArray();
                foreach (var parcela in Parcelas.Itens)
                {
                    pendencias.AddRange(parcela.Pendencies);
                }
                return pendencias.ToArray();
            }
        }

        /// <summary>
        /// Disposes the installments and removes the form-change handler added in
        /// ProjectedAsViewModel before the base cleanup.
        /// </summary>
        public override void Dispose()
        {
            Parcelas?.Dispose();
            FormasPagamento.PropertyChanged -= FormasPagamentoOnPropertyChanged;
            base.Dispose();
        }
    }
}
