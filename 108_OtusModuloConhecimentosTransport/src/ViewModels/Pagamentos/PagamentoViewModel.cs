/*
 * Edits the payment part of a ConhecimentoTransporteEletronicoDto: the payment form, the
 * instalments, the chart-of-accounts and cost-centre choice, and which party is billed.
 * ProjectedAsViewModel builds the payment-form list and loads the saved instalments from the DTO.
 * Setting TotalFinanceiro, usually through Totalizar, then runs ValidarParcelas, and changing the
 * selected form runs GerarParcelas, so instalments are rebuilt from the total. Edits to one
 * instalment spread the remaining amount over the later ones, and a credit-limit check can undo a
 * term sale. The _processandoParcelas flag stops these handlers from re-entering each other, and
 * AtualizarDto writes the result back to the DTO.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Windows.Input;
using DevExpress.Mvvm;
using Otus.Infraestrutura.ViewModels;
using MelriRa.Application.Main.Dto.Auxiliares.Autorizacoes;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Application.Main.Dto.ConhecimentosTransporteEletronico;
using MelriRa.Application.Main.Dto.Financeiros.CentrosCusto;
using MelriRa.Application.Main.Dto.Financeiros.Contas;
using MelriRa.Application.Main.Dto.Financeiros.Formas;
using MelriRa.Application.Main.Dto.Financeiros.PagamentosRecebimentos;
using MelriRa.Application.Main.Dto.Financeiros.PlanosConta;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Dto.Financeiros.EspeciesPagamento;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Function;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model.Sistemas;
using MelriRa.Infrastructure.Crosscutting.Module;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.Projection.Financeiros;
using MelriRa.Infrastructure.Crosscutting.Right;
using MelriRa.Infrastructure.Crosscutting.ValueObject;
using MelriRa.Infrastructure.Crosscutting.ValueObject.FinanceirosVO.Especies.Pagamentos;
using Otus.Infraestrutura.Models;
using Otus.Modulo.ConhecimentosTransporteEletronico.ViewModels.Tipos;
using Otus.Modulo.ConhecimentosTransporteEletronico.ViewModels.ViewModelsPadroes;

namespace Otus.Modulo.ConhecimentosTransporteEletronico.ViewModels.Pagamentos
{
    public class PagamentoViewModel : ViewModelDtoBase<ConhecimentoTransporteEletronicoDto>
    {
        /// <summary>
        /// Re-entrancy guard. While true, ParcelasOnPropertyChanged and VerificarLimiteCredito
        /// return at once, so bulk changes to instalments are not redistributed or credit-checked
        /// one value at a time.
        /// </summary>
        private bool _processandoParcelas;
        /// <summary>
        /// Static copy of TotalFinanceiro, kept so the static ValidarParcelas validator can read
        /// the total. Being static, it holds the last value set by any instance.
        /// </summary>
        private static decimal _totalFinanceiro;
        /// <summary>
        /// Set by SetarFormaPagamento. Once true, every later change of the total regenerates
        /// instalments from the selected payment form.
        /// </summary>
        private bool _setouFormaPagamento;

        private readonly IEnumerable<EspeciePagamentoDto> _especiesPagamentoDto;
        private readonly Func<AutorizacaoDto> _permitirUsarValeTrocaAcimaCreditoCliente;

        public PagamentoViewModel(ConhecimentoTransporteEletronicoDto dto, Func<AutorizacaoDto> permitirUsarValeTrocaAcimaCreditoCliente) : base(dto)
        {
            // The payment species are projected once into an array, and the same array is handed
            // to every Parcela this view model creates.
            _especiesPagamentoDto = EspeciePagamentoProjection.ProjectedAsCollectionDto(ValueObjectService<EspeciePagamento, EspeciePagamentoValueObjectRepository>.ValueObjectRepository.Dados).ToArray();
            _permitirUsarValeTrocaAcimaCreditoCliente = permitirUsarValeTrocaAcimaCreditoCliente;

            Parcelas = new Parcelas();
            // The command only runs for instalment counts above zero, as PodeGerarParcelas
            // decides.
            GerarParcelasPorNumeroDeParcelasCommand = new DelegateCommand<int>(GerarParcelas, PodeGerarParcelas);
        }

        /// <summary>
        /// Called when the billed-party combo changes. Each instalment is moved to the newly chosen
        /// person, except for the "outros serviços" type, which always bills the Tomador.
        /// </summary>
        private void PessoaFinanceiroOnAlterouItemSelecionadoEvent(object sender, KeyValuePair<string, MelriRa.Infrastructure.Crosscutting.Enum.PessoaFinanceiroCte> keyValuePair)
        {
            foreach (var parcela in Parcelas.Itens)
            {
                var pessoadto = !Dto.IsCteOutrosServicos ? RetornarPessoaFinanceiro() : Dto.Tomador;
                parcela.SetarPessoa(pessoadto);
            }
        }

        /// <summary>
        /// Maps the selected billed-party value to the matching person on the DTO. Before
        /// PessoaFinanceiro is built, the null-conditional makes the switch match no case. A null
        /// or PessoaDtoNull result in any case falls back to the Remetente, so callers always get
        /// the Remetente as a last resort.
        /// </summary>
        private PessoaDto RetornarPessoaFinanceiro()
        {
            PessoaDto pessoa= null;
            switch (PessoaFinanceiro?.ItemSelecionado.Value)
            {
                case MelriRa.Infrastructure.Crosscutting.Enum.PessoaFinanceiroCte.Destinatario:
                    pessoa = Dto.Destinatario;
                    break;
                case MelriRa.Infrastructure.Crosscutting.Enum.PessoaFinanceiroCte.Remetente:
                    pessoa = Dto.Remetente;
                    break;
                case MelriRa.Infrastructure.Crosscutting.Enum.PessoaFinanceiroCte.Expedidor:
                    pessoa = Dto.Expedidor;
                    break;
                case MelriRa.Infrastructure.Crosscutting.Enum.PessoaFinanceiroCte.Recebedor:
                    pessoa = Dto.Recebedor;
                    break;
                case MelriRa.Infrastructure.Crosscutting.Enum.PessoaFinanceiroCte.Tomador:
                    pessoa = Dto.Tomador;
                    break;
            }
            if (pessoa.IsNotNull() && !pessoa.IsExactlyObject<PessoaDtoNull>())
                return pessoa;
            return Dto.Remetente;
        }

        public Lista<KeyValuePair<string, TipoFaturamentoCte>> TipoFaturamento { get; set; }
        public Lista<KeyValuePair<string, PessoaFinanceiroCte>> PessoaFinanceiro { get; set; }

        public ICommand GerarParcelasPorNumeroDeParcelasCommand { get; set; }


        /// <summary>
        /// A new parameter is built on each read. The callback stores the chosen plan in
        /// PlanoConta, and that setter refreshes PlanoContaDescricao.
        /// </summary>
        public virtual SelecaoCommandParameter<PlanoContaDto> PlanoContaSelecaoCommandParameter
        {
            get
            {
                return new SelecaoCommandParameter<PlanoContaDto>("PlanoContaListaView",
                    planoConta => {
                        PlanoConta = planoConta;
                    }, true);
            }
        }

        /// <summary>
        /// Works the same way as PlanoContaSelecaoCommandParameter, but for the cost centre.
        /// </summary>
        public virtual SelecaoCommandParameter<CentroCustoDto> CentroCustoSelecaoCommandParameter
        {
            get
            {
                return new SelecaoCommandParameter<CentroCustoDto>("CentroCustoListaView",
                    centroCusto => {
                        CentroCusto = centroCusto;
                    }, true);
            }
        }

        /// <summary>
        /// Gives "code - description" for a real plan and an empty string otherwise, so the
        /// Required rule flags a missing or null-object plan.
        /// </summary>
        [Required(AllowEmptyStrings = false, ErrorMessage = "O campo 'Plano de conta' é obrigatório")]
        public string PlanoContaDescricao
        {
            get
            {
                if (PlanoConta != null && !PlanoConta.Is<PlanoContaDtoNull>())
                    return string.Format("{0} - {1}", PlanoConta.CodigoUnico, PlanoConta.Descricao);

                return string.Empty;
            }
        }

        public PlanoContaDto PlanoConta
        {
            get { return GetProperty(() => PlanoConta); }
            set
            {
                // The change callback raises PlanoContaDescricao so the required-field validation
                // is checked again when the plan changes.
                SetProperty(() => PlanoConta, value,
                    () => {
                        RaisePropertyChanged(() => PlanoContaDescricao);
                    });
            }
        }

        /// <summary>
        /// Works the same way as PlanoContaDescricao: empty when the cost centre is null or a
        /// CentroCustoDtoNull, which fails the Required rule.
        /// </summary>
        [Required(AllowEmptyStrings = false, ErrorMessage = "O campo 'Centro de custo' é obrigatório")]
        public string CentroCustoDescricao
        {
            get
            {
                if (CentroCusto != null && !CentroCusto.Is<CentroCustoDtoNull>())
                    return string.Format("{0} - {1}", CentroCusto.CodigoUnico, CentroCusto.Descricao);

                return string.Empty;
            }
        }

        public CentroCustoDto CentroCusto
        {
            get { return GetProperty(() => CentroCusto); }
            set
            {
                SetProperty(() => CentroCusto, value,
                    () => {
                        RaisePropertyChanged(() => CentroCustoDescricao);
                    });
            }
        }


        public LimiteCreditoViewModel LimiteCredito
        {
            get { return GetProperty(() => LimiteCredito); }
            set { SetProperty(() => LimiteCredito, value); }
        }

        /// <summary>
        /// Total the instalments must add up to. The static copy is updated before SetProperty, so
        /// the ValidarParcelas callback and the static validator both already see the new value.
        /// The callback runs on a change of value.
        /// </summary>
        public decimal TotalFinanceiro
        {
            get { return GetProperty(() => TotalFinanceiro); }
            set
            {
                _totalFinanceiro = value;
                SetProperty(() => TotalFinanceiro, value, ValidarParcelas);
            }
        }

        public Parcelas Parcelas
        {
            get { return GetProperty(()=> Parcelas); }
            set { SetProperty(() => Parcelas, value); }
        }

        /// <summary>
        /// Static validator. It fails on a null value. It passes when the total is zero, or when
        /// the total is positive and the value's Valid flag is set. A negative total always fails.
        /// </summary>
        public static ValidationResult ValidarParcelas(object value, ValidationContext context)
        {
            if ((ViewModelValidationBase)value != null &&
                (_totalFinanceiro > 0 && ((Validation)(ViewModelValidationBase)value).Valid || _totalFinanceiro == 0))
                return ValidationResult.Success;

            return new ValidationResult(string.Empty);
        }

        public Lista<FormaPagamentoDto> FormasPagamento
        {
            get { return GetProperty(()=> FormasPagamento); }
            set { SetProperty(() => FormasPagamento, value); }
        }

        public NumeroParcelasViewModel NumeroParcelasViewModel
        {
            get { return GetProperty(()=> NumeroParcelasViewModel); }
            set { SetProperty(() => NumeroParcelasViewModel, value); }
        }

        /// <summary>
        /// The 0..0 range makes any nonzero gap an error. For example, a total of 100.00 with
        /// instalments adding up to 99.99 gives 0.01 and fails.
        /// </summary>
        [Range(0d, 0d, ErrorMessage = "Total das parcelas difere do total da movimentação")]
        public decimal Diferenca
        {
            get { return TotalFinanceiro - TotalParcelas; }
        }
        protected decimal TotalParcelas
        {
            get { return (Parcelas.Itens.Sum(x => x.Valor)); }
        }
        public FormaPagamentoDto FormaPagamento { get; set; }

        /// <summary>
        /// True only when the current user may run the Gerencial, Administrador or
        /// AdministradorIndustria functions.
        /// </summary>
        public bool FormaPagamentoVisivel
        {
            get { return DadosSistema.PodeExecutarFuncao(typeof(Gerencial), typeof(Administrador), typeof(AdministradorIndustria)); }
        }

        /// <summary>
        /// Runs after TotalFinanceiro changes. It rebuilds the credit-limit view model for the
        /// current billed party and regenerates from the selected form when one was set from
        /// outside. It forces a single cash instalment when DeveGerarParcelaAVista allows, and
        /// clears instalments for a zero or negative total.
        /// </summary>
        private void ValidarParcelas()
        {
            LimiteCredito = new LimiteCreditoViewModel(RetornarPessoaFinanceiro());

            if (_setouFormaPagamento)
            {
               
                GerarParcelas();
            }

            if (this.DeveGerarParcelaAVista())
                GerarParcelas(1);

            if (TotalFinanceiro <= 0)
                Parcelas.RemoverParcelas();

            RaisePropertyChanged(() => Diferenca);
        }

        /// <summary>
        /// Rebuilds the instalments as numeroParcelas equal shares of TotalFinanceiro. The rounding
        /// remainder goes onto the first one: 100.00 in 3 gives 33.33 each, leaving 0.01, so the
        /// first becomes 33.34. When the schedule is not a single instalment due today, it then
        /// checks the billed party's credit limit.
        /// </summary>
        public void GerarParcelas(int numeroParcelas)
        {
            
            try
            {
                _processandoParcelas = true;

                ContaDto cbxContaParcela1 = null;
                EspeciePagamentoDto cbxEspeciePagamementoParcela = null;

                // For a single instalment, the account and species picked on the current first
                // instalment are saved, so a rebuild keeps the user's choice.
                if (numeroParcelas.Equals(1))
                {
                    cbxContaParcela1 = Parcelas.Itens.FirstOrDefault()?.Contas.ItemSelecionado;
                    cbxEspeciePagamementoParcela = Parcelas.Itens.FirstOrDefault()?.Especies.ItemSelecionado;
                }

                // Instalments are removed first, so a zero total leaves an empty list and
                // Diferenca equal to 0.
                Parcelas.RemoverParcelas();
                if (TotalFinanceiro == 0)
                {
                    RaisePropertyChanged(() => Diferenca);
                    return;
                }

                var vencimento = ObterPrimeiroVencimento();
                // One reference per instalment; referencias[i - 1] belongs to instalment i.
                var referencias = MelriRa.Infrastructure.Crosscutting.Function.Referencia.GerarSequencia(numeroParcelas).ToArray();
                for (var i = 1; i <= numeroParcelas; i++)   
                {
                    Parcelas.AdicionarParcela(CriarParcela(ref vencimento, i, numeroParcelas, referencias[i - 1]));
                }

                var parcela = Parcelas.Itens.FirstOrDefault();

                if (parcela != null)
                {
                    if (cbxEspeciePagamementoParcela.IsNotNull())
                    {
                        parcela.Especies.ItemSelecionado = cbxEspeciePagamementoParcela;
                    }

                    if (cbxContaParcela1.IsNotNull())
                    {
                        parcela.Contas.ItemSelecionado = cbxContaParcela1;
                    }

                    // Adding Diferenca here absorbs the rounding gap, so the total of the
                    // instalments equals TotalFinanceiro.
                    parcela.Valor += Diferenca;
                }

                RaisePropertyChanged(() => Diferenca);

                // The guard is lowered before the credit check, so edits from here on are
                // redistributed again.
                _processandoParcelas = false;
                // A single instalment due today counts as a cash sale and skips the credit-limit
                // check.
                if (numeroParcelas == 1 && Parcelas.Itens.First().Vencimento.Date == DateTime.Today)
                    return;

                var Destinatario = !Dto.IsCteOutrosServicos ? RetornarPessoaFinanceiro() : Dto.Tomador;

                // Without a positive limit the balance is taken as 0, so the check below does not
                // fire. Example: limit 1000, balance 300, total 500 gives -200, which triggers the
                // check.
                var saldoLimiteCredito = Destinatario.Cliente.LimiteCredito > 0 ? Destinatario.Cliente.SaldoLimiteCredito - TotalFinanceiro : 0;

               
                if (Destinatario.Cliente.LimiteCredito > 0 && saldoLimiteCredito < 0)
                {
                    // If the user does not confirm the limit message, the payment form is moved
                    // back to the first entry after 200 ms and the instalments are rebuilt through
                    // the parameterless GerarParcelas.
                    if (DialogoFactory.MostrarDialogoConfirmaInformacaoOculta("Limite: " + Destinatario.Cliente.LimiteCredito.FormatarCampoValor(2, 0, false) + Environment.NewLine + "Saldo: " + Destinatario.Cliente.SaldoLimiteCredito.FormatarCampoValor(2, 0, false), "Situação 2. Verifique!", false) != System.Windows.MessageBoxResult.OK)
                    {
                        this.DormirAsync(200, x => FormasPagamento.PosicionarNoPrimeiro());

                        GerarParcelas();
                        return;
                    }

                    // After confirmation, a user with the permission to exceed the credit limit
                    // keeps the generated instalments. Anyone else gets the same reset as a
                    // cancel.
                    if (MelriRa.Infrastructure.Crosscutting.Helper.HelperObject.IsNotNull(Otus.Infraestrutura.Models.DadosSistema.AutenticacaoService.Instancia
                            .VerificarPermissao<
                                MovimentacaoSaida,
                                PermitirUltrapassarLimiteCredito>()))
                    {
                        return;
                    }
                    else
                    {
                        this.DormirAsync(200, x => FormasPagamento.PosicionarNoPrimeiro());
                        GerarParcelas();
                    }
                }
            }
            catch (Exception ex)
            {


                // Any exception while generating is shown to the user in a dialog rather than
                // thrown to the caller.
                DialogoFactory.MostrarDialogoConfirma(ex.Message, false, System.Windows.HorizontalAlignment.Center); ;
            }
        }
        /// <summary>
        /// Picks the base date for the first instalment. With an interval list it is now plus the
        /// first interval in days. Without a payment form, or when the form does not use a
        /// reference month, it is the emission date, or today if that date is unset. Otherwise it
        /// is the form's day and month, in next year when the current month is already past that
        /// month: in November with month 3, that gives March of the following year.
        /// </summary>
        private DateTime ObterPrimeiroVencimento()
        {
            if (FormaPagamento.IsNotNull() && FormaPagamento.Intervalo.Any())
                return DateTime.Now.AddDays(MelriRa.Infrastructure.Crosscutting.Helper.HelperObject.ToInt(FormaPagamento.Intervalo.FirstOrDefault()));
            
            if (FormaPagamento.IsNull() || !FormaPagamento.IsMesReferenciaPrimeiroVencimento)
                return Dto.DataHoraEmissao == DateTime.MinValue ? DateTime.Today : Dto.DataHoraEmissao;

            var ano = DateTime.Today.Year;
            if (DateTime.Today.Month > FormaPagamento.MesPrimeiroVencimento)
                ano++;

            // The business-day adjustment only applies when the financial setting to avoid weekend
            // due dates is on.
            return DadosSistema.ConfiguracaoDto.Financeiro.EvitarVencimentosEmFinaisDeSemanaAoGerarParcelamento.Valor ?
                new DateTime(ano, FormaPagamento.MesPrimeiroVencimento, FormaPagamento.DiaPrimeiroVencimento).ObterDataEmDiaUtil() :
                new DateTime(ano, FormaPagamento.MesPrimeiroVencimento, FormaPagamento.DiaPrimeiroVencimento);
        }

        /// <summary>
        /// Builds instalment ordemParcela of numeroParcelas, each worth TotalFinanceiro /
        /// numeroParcelas rounded to two places. The vencimento passed by ref moves forward inside
        /// ObterDataVencimento, so calls in order build a chained schedule. The Parcela is given
        /// VerificarLimiteCredito and ParcelasOnPropertyChanged as callbacks, which link it back to
        /// this view model.
        /// </summary>
        private Parcela CriarParcela(ref DateTime vencimento, int ordemParcela, int numeroParcelas, long referencia)
        {
            var pessoa = !Dto.IsCteOutrosServicos ? RetornarPessoaFinanceiro() : Dto.Tomador;
            var valorParcela = HelperDecimal.ArredondarParaDuasCasasDecimais(TotalFinanceiro / numeroParcelas);
            var parcela = new Parcela(pessoa, _especiesPagamentoDto, Dto.Contas, true, Dto.DataHoraEmissao, VerificarLimiteCredito, null, ParcelasOnPropertyChanged, _permitirUsarValeTrocaAcimaCreditoCliente, Dto.IsTransient() && !Dto.Duplicando)
            {
                Descricao = "Gerado pelo sistema.",
                Ordem = ordemParcela,
                Vencimento = ObterDataVencimento(ref vencimento, ordemParcela),
                Valor = valorParcela,
                TaxaJuros = FormaPagamento?.TaxaJuro ?? 0,
                Referencia = referencia
            }; 

            // When a default CT-e account is configured, the account whose description matches it
            // is selected. Otherwise the first account is used.
            if (!string.IsNullOrEmpty(Otus.Infraestrutura.Models.DadosSistema.ConfiguracaoDto.Saida.ContaPadraoCte.Valor))
                parcela.Contas.Posicionar(x => x.Descricao.Equals(Otus.Infraestrutura.Models.DadosSistema.ConfiguracaoDto.Saida.ContaPadraoCte.Valor));
            else
                parcela.Contas.PosicionarNoPrimeiro();

            return parcela;
        }

        /// <summary>
        /// Works out the due date of one instalment. With an interval list, instalment 1 keeps the
        /// base date, and instalment n is now plus interval n in days: with intervals 30, 60, 90,
        /// instalment 2 falls 60 days from now. Without a list, the ref date moves forward, so each
        /// instalment starts from the previous one.
        /// </summary>
        private DateTime ObterDataVencimento(ref DateTime vencimento, int ordemParcela)
        {
            if (FormaPagamento?.Intervalo.Any() == true)
            {
                if (ordemParcela == 1)
                    return DadosSistema.ConfiguracaoDto.Financeiro.EvitarVencimentosEmFinaisDeSemanaAoGerarParcelamento.Valor ? vencimento.ObterDataEmDiaUtil() : vencimento;

                var intervalo = FormaPagamento.Intervalo.ElementAt((ordemParcela - 1));
                return DadosSistema.ConfiguracaoDto.Financeiro.EvitarVencimentosEmFinaisDeSemanaAoGerarParcelamento.Valor ? DateTime.Now.AddDays(MelriRa.Infrastructure.Crosscutting.Helper.HelperObject.ToInt(intervalo)).ObterDataEmDiaUtil() : DateTime.Now.AddDays(MelriRa.Infrastructure.Crosscutting.Helper.HelperObject.ToInt(intervalo)); ;
            }

            var diaAcerto = (!Dto.IsCteOutrosServicos ? RetornarPessoaFinanceiro() : Dto.Tomador).DiaAcerto;
            // Defaults without a payment form: no extra days for the first instalment, 30 days
            // between instalments, no reference month.
            var diasPrimeiraParcela = FormaPagamento?.DiasPrimeiraParcela ?? 0;
            var intervaloPrazo = FormaPagamento?.DiasIntervalo ?? 30;
            var mesPrimeiroVencimento = FormaPagamento?.MesPrimeiroVencimento ?? 0;

            // The first instalment with no extra days keeps the base date, and the ref value is
            // left as it is.
            if (ordemParcela == 1 && diasPrimeiraParcela == 0)
                return vencimento;

            var vencimentoBase = vencimento;
            // Example: base 10 Jan, 0 first-instalment days, 30-day interval. Instalment 1 is 10
            // Jan, instalment 2 is 9 Feb, and instalment 3 is 11 Mar, because vencimento builds up
            // through the ref.
            vencimento = vencimento.AddDays(ordemParcela == 1 ? diasPrimeiraParcela : intervaloPrazo);

            // A person with no settlement day keeps the plain date arithmetic.
            if (diaAcerto == 0)
                return vencimento;

            if (ordemParcela == 1 && mesPrimeiroVencimento == 0 && intervaloPrazo == 0)
                vencimento = vencimento.AddMonths(1);

            // The date is moved to the person's settlement day, relative to the date before this
            // step. It is written back through the ref, so the next instalment builds on the
            // adjusted date.
            vencimento = vencimento.ObterVencimentoNoDiaAcerto(diaAcerto, vencimentoBase);
            return vencimento;
        }

        /// <summary>
        /// Handles a change to any instalment. The instalments after the edited one share what
        /// remains of the total equally, and the last of them takes the rounding gap. Example:
        /// total 300 in three 100s, and the first is set to 120. The other two become 90 each and
        /// Diferenca returns to 0.
        /// </summary>
        private void ParcelasOnPropertyChanged(object sender, PropertyChangedEventArgs propertyChangedEventArgs)
        {
            var parcelaAlterada = sender as Parcela;

            // The guard is raised before values are set, so the changes made here do not bring
            // this handler back in again.
            if (this._processandoParcelas)
                return;
            _processandoParcelas = true;

            if (Diferenca == 0)
            {
                _processandoParcelas = false;
                return;
            }
            // If the sender is not a Parcela, the lifted comparisons with null are false, so both
            // selections are empty and nothing is redistributed.
            var parcelas = HelperIEnumerable.ToListEmptyWhenNull(Parcelas.Itens.Where(a => a.Ordem > parcelaAlterada?.Ordem));

            var valor = Parcelas.Itens.Where(a => a.Ordem <= parcelaAlterada?.Ordem).ToListEmptyWhenNull().Sum(a => a.Valor);

            foreach (var parcela in parcelas)
            {
                parcela.Valor = ((TotalFinanceiro - valor) / parcelas.Count).ArredondarParaDuasCasasDecimais();

                if (parcela.Ordem == parcelas.LastOrDefault()?.Ordem)
                    parcela.Valor += Diferenca;
            }

            _processandoParcelas = false;
            RaisePropertyChanged(() => Diferenca);
            RaisePropertyChanged(() => Valid);
        }

        /// <summary>
        /// Only a change of the selected payment form rebuilds the instalments. Other property
        /// changes on the list are ignored.
        /// </summary>
        private void FormasPagamentoOnPropertyChanged(object sender, PropertyChangedEventArgs propertyChangedEventArgs)
        {    
            if (!propertyChangedEventArgs.PropertyName.Equals("ItemSelecionado"))
                return;
            GerarParcelas();
        }


        /// <summary>
        /// Selects the first form when none is selected. Null or the "Nenhuma" entry means manual
        /// mode: FormaPagamento is cleared, and the count comes from a NumeroParcelasViewModel
        /// seeded with the DTO's instalment count. A real form sets FormaPagamento and uses its
        /// QuantidadeParcela.
        /// </summary>
        private void GerarParcelas()
        {
            if (!this.FormasPagamento.PossuiItemSelecionado)
                this.FormasPagamento.PosicionarNoPrimeiro();

            this.NumeroParcelasViewModel = FormasPagamento.ItemSelecionado.IsNull() || FormasPagamento.ItemSelecionado.Id.Equals("Nenhuma") ? new NumeroParcelasViewModel(Dto.Parcelas.Count()) : null;
            this.FormaPagamento = FormasPagamento.ItemSelecionado.IsNull() || FormasPagamento.ItemSelecionado.Id.Equals("Nenhuma") ? null : FormasPagamento.ItemSelecionado;
            this.GerarParcelas(NumeroParcelasViewModel?.NumeroParcelas ?? FormasPagamento.ItemSelecionado.QuantidadeParcela);
        }

        /// <summary>
        /// True for a positive total when there are no instalments yet, or when there is exactly
        /// one, due today, whose species code is not 4, 2 or 7.
        /// </summary>
        private bool DeveGerarParcelaAVista()
        {
            return (Parcelas.IsNull() || !Parcelas.Itens.Any() || (Parcelas.Itens.Count == 1 &&
                   Parcelas.Itens.First().Vencimento.Date == DateTime.Today &&
                   Parcelas.Itens.First().Especies.ItemSelecionado.Codigo != 4 &&
                   Parcelas.Itens.First().Especies.ItemSelecionado.Codigo != 2 &&
                   Parcelas.Itens.First().Especies.ItemSelecionado.Codigo != 7)) && TotalFinanceiro > 0;
        }

        /// <summary>
        /// Takes the total from the DTO's amount receivable when the fiscal operation moves the
        /// financials, and uses 0 otherwise. Both paths raise Parcelas so the grid refreshes.
        /// </summary>
        public void Totalizar()
        {
            if (Dto.OperacaoFiscal.MovimentaFinanceiro)
            {
                TotalFinanceiro = Dto.ValorReceber;
                RaisePropertyChanged(() => Parcelas);
            }
            else
            {
                TotalFinanceiro = 0;
                RaisePropertyChanged(() => Parcelas);
            }
        }

        private bool PodeGerarParcelas(int numeroParcelas)
        {
            return numeroParcelas > 0;
        }

        /// <summary>
        /// Callback passed to each Parcela. It sums only the instalments due after today, so
        /// same-day amounts are left out. If LimiteCredito rejects that sum, the form is moved back
        /// to the first entry after 200 ms and the instalments are rebuilt.
        /// </summary>
        private void VerificarLimiteCredito()
        {
            if (_processandoParcelas)
                return;

            var valorTotalDuplicatas = Parcelas.Itens.Where(p => p.Vencimento > DateTime.Today).Sum(p => p.Valor);

           
            if (LimiteCredito?.Validar(valorTotalDuplicatas) == false)
            {
                this.DormirAsync(200, x => FormasPagamento?.PosicionarNoPrimeiro());

                GerarParcelas();
            }

            RaisePropertyChanged(() => Valid);
        }

        /// <summary>
        /// Selects the form with the given id and sets the flag, so the next change of the total
        /// regenerates instalments from that form.
        /// </summary>
        public void SetarFormaPagamento(string idFormaPagamento)
        {
            if (FormasPagamento.IsNull())
                return;

            FormasPagamento?.Posicionar(f => f.Id == idFormaPagamento);
            _setouFormaPagamento = true;
        }

        /// <summary>
        /// Copies the payment form and instalments of a referenced movement. The form falls back to
        /// the first entry when the movement's form is a FormaPagamentoDtoNull. With no payments on
        /// the movement, the current instalments are kept.
        /// </summary>
        public void SetarInformacoesMovimentacoesReferenciada(MovimentacaoDto dto)
        {
            FormasPagamento.PosicionarNoPrimeiro();

            if (dto.FormaPagamento.IsNot<FormaPagamentoDtoNull>())
            {
                FormasPagamento.Posicionar(f => f.Id == dto.FormaPagamento.Id);
            }

            if (!dto.PagamentosRecebimentos.Any())
            {
                return;
            }

            this.Parcelas.RemoverParcelas();
            foreach (var item in dto.PagamentosRecebimentos)
            {
                this.Parcelas.Adicionar(this.ProjectAsParcela(item));
            }

            // The count shown in the manual instalment-count view model is matched to the
            // instalments just copied.
            this.NumeroParcelasViewModel.NumeroParcelas = this.Parcelas.Numero;

            RaisePropertyChanged(() => Valid);
        }

        /// <summary>
        /// Runs before the methods that use FormasPagamento, TipoFaturamento or PessoaFinanceiro,
        /// because it creates these lists. The "Nenhuma" entry is added at the top only for users
        /// allowed to enter the payment form by hand. The other forms follow, sorted by
        /// description.
        /// </summary>
        public override void ProjectedAsViewModel()
        {
            var parcelas = HelperIEnumerable.ToListEmptyWhenNull(Dto.Parcelas);
            FormasPagamento = new Lista<FormaPagamentoDto>();

            if (DadosSistema.VerificarPermissao<MovimentacaoSaida, PermitirInformarFormaPagamentoManual>())
            {
                FormasPagamento.Adicionar(new FormaPagamentoDto() { Id = "Nenhuma", Descricao = "Nenhuma" });
            }

            FormasPagamento.Adicionar(Dto.FormasPagamento.OrderBy(x => x.Descricao));
            FormasPagamento.PosicionarNoPrimeiro();

            // Saved instalments are loaded with the guard raised, so adding them does not start
            // redistribution.
            _processandoParcelas = true;
            Parcelas.RemoverParcelas();
            foreach (var parcela in parcelas)
            {
                Parcelas.Adicionar(ProjectAsParcela(parcela));
            }
            _processandoParcelas = false;

            this.NumeroParcelasViewModel = FormasPagamento.ItemSelecionado.IsNull() || FormasPagamento.ItemSelecionado.Id.Equals("Nenhuma") ? new NumeroParcelasViewModel(Dto.Parcelas.Count()) : null;

            // Plan and cost centre come from the first saved instalment, or from the DTO when that
            // instalment is missing or its value is null.
            PlanoConta = parcelas.FirstOrDefault()?.PlanoConta ?? Dto.PlanoConta;
            CentroCusto = parcelas.FirstOrDefault()?.CentroCusto ?? Dto.CentroCusto;
            // The handler is attached before the saved form is selected, so a selection change
            // raised by that step goes through FormasPagamentoOnPropertyChanged.
            FormasPagamento.PropertyChanged += FormasPagamentoOnPropertyChanged;

            if (Dto.FormaPagamento.IsNot<FormaPagamentoDtoNull>())
                FormasPagamento.Posicionar(f => f.Id == Dto.FormaPagamento.Id);

            if (this.DeveGerarParcelaAVista())
                GerarParcelas(1);

            // Focus and the Parcelas refresh run 100 ms later, after the view has bound.
            this.DormirAsync(100, (o) =>
            {
                this.RecuperarFoco();
                this.RaisePropertyChanged(() => this.Parcelas);
            });


            TipoFaturamento = new Lista<KeyValuePair<string, TipoFaturamentoCte>>();
            TipoFaturamento.Adicionar(HelperEnum.ObterParDeValores<TipoFaturamentoCte>());
            TipoFaturamento.Posicionar(x => x.Value == Dto.TipoFaturamento);

            PessoaFinanceiro = new Lista<KeyValuePair<string, PessoaFinanceiroCte>>();
            PessoaFinanceiro.Adicionar(HelperEnum.ObterParDeValores<PessoaFinanceiroCte>());

            // The handler is attached before the saved billed party is selected, so that first
            // selection also passes through PessoaFinanceiroOnAlterouItemSelecionadoEvent.
            PessoaFinanceiro.AlterouItemSelecionadoEvent += PessoaFinanceiroOnAlterouItemSelecionadoEvent;
            PessoaFinanceiro.Posicionar(x => x.Value == Dto.PessoaFinanceiro);
        }

        /// <summary>
        /// Rebuilds a Parcela from a saved payment, keeping its description, order, value, due
        /// date, species and account, and wires it to the same callbacks as generated instalments.
        /// </summary>
        private Parcela ProjectAsParcela(PagamentoRecebimentoDto dto)
        {
            var parcela = new Parcela(!Dto.IsCteOutrosServicos ? RetornarPessoaFinanceiro() : Dto.Tomador, _especiesPagamentoDto, Dto.Contas, true, Dto.DataHoraEmissao, VerificarLimiteCredito, dto.EspeciePagamento, ParcelasOnPropertyChanged, _permitirUsarValeTrocaAcimaCreditoCliente, Dto.IsTransient() && !Dto.Duplicando)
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
        /// Writes the billing type, the billed party and the instalments back. Each instalment gets
        /// the plan and cost centre, together with whether the billing type is CentroCusto. DTOs of
        /// any other type are left unchanged.
        /// </summary>
        public override void AtualizarDto<T>(ref T dto)
        {


            var cte = dto as ConhecimentoTransporteEletronicoDto;
            if (cte.IsNull())
                return;

            cte.TipoFaturamento = TipoFaturamento.ItemSelecionado.Value;
            cte.PessoaFinanceiro = PessoaFinanceiro.ItemSelecionado.Value;

            cte.Parcelas=Parcelas.Itens.Select(parcela =>parcela.ObterDto(TipoFaturamento.ItemSelecionado.Value == MelriRa.Infrastructure.Crosscutting.Enum.TipoFaturamentoCte.CentroCusto, PlanoConta, CentroCusto)).ToList();

            base.AtualizarDto(ref cte);
        }

        /// <summary>
        /// Adds each instalment's own pendencies to the base list. A null Parcelas returns the base
        /// list only.
        /// </summary>
        public override string[] Pendencies
        {
            get
            {
                var pendencies = new List<string>();

                pendencies.AddRange(base.Pendencies);

                if (Parcelas.IsNull())
                    return pendencies.ToArray();

                foreach (var validation in Parcelas.Itens)
                {
                    pendencies.AddRange((validation as Validation).Pendencies);
                }

                return pendencies.ToArray();
            }
        }

        /// <summary>
        /// Disposes the instalments and detaches the payment-form handler before the base clean-up.
        /// </summary>
        public override void Dispose()
        {
            (Parcelas as ViewModelValidationBase)?.Dispose();
            FormasPagamento.PropertyChanged -= FormasPagamentoOnPropertyChanged;
            base.Dispose();
        }

        /// <summary>
        /// Matches the billed party to the tomador chosen in the CT-e type combo: Expedidor,
        /// Recebedor and Destinatario map to themselves, Cliente maps to Tomador, and any other
        /// value maps to Remetente. A sender of another type, or one without a
        /// ConhecimentoTransporteEletronicoPadraoViewModel, is ignored.
        /// </summary>
        public void CteViewModelOnAlterouTomador(object sender, EventArgs e)
        {
            var tiposCteViewModel = sender as TiposCteComboboxViewModel;

            if (!tiposCteViewModel.IsNotNull())
                return;

            var cteViewModel = tiposCteViewModel?.ViewModel as ConhecimentoTransporteEletronicoPadraoViewModel;

            if (!cteViewModel.IsNotNull())
                return;

            switch (cteViewModel.Tomadores.ItemSelecionado.Value)
            {
                case MelriRa.Infrastructure.Crosscutting.Enum.TipoTomador.Expedidor:
                    PessoaFinanceiro.Posicionar(x => x.Value.Equals(MelriRa.Infrastructure.Crosscutting.Enum.PessoaFinanceiroCte.Expedidor));
                    break;
                case MelriRa.Infrastructure.Crosscutting.Enum.TipoTomador.Recebedor:
                    PessoaFinanceiro.Posicionar(x => x.Value.Equals(MelriRa.Infrastructure.Crosscutting.Enum.PessoaFinanceiroCte.Recebedor));
                    break;
                case MelriRa.Infrastructure.Crosscutting.Enum.TipoTomador.Destinatario:
                    PessoaFinanceiro.Posicionar(x => x.Value.Equals(MelriRa.Infrastructure.Crosscutting.Enum.PessoaFinanceiroCte.Destinatario));
                    break;
                case MelriRa.Infrastructure.Crosscutting.Enum.TipoTomador.Cliente:
                    PessoaFinanceiro.Posicionar(x => x.Value.Equals(MelriRa.Infrastructure.Crosscutting.Enum.PessoaFinanceiroCte.Tomador));
                    break;
                default:
                    PessoaFinanceiro.Posicionar(x => x.Value.Equals(MelriRa.Infrastructure.Crosscutting.Enum.PessoaFinanceiroCte.Remetente));
                    break;
            }


        }
    }
}
