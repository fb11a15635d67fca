/*
 * Merges existing payment records of an outgoing transaction into a new set of instalments that
 * the user can regenerate and edit before the result is written back to the DTO.
 * ProjectedAsViewModel loads the current payments as Parcela objects, builds the payment-form list
 * with a leading "Nenhuma" entry, sets the total and then runs validation and the credit-limit
 * check. Picking a payment form, running the command, or changing the total calls GerarParcelas,
 * which splits the total evenly and assigns due dates from the form's settings. Edits to a single
 * instalment go to ParcelasOnPropertyChanged, which spreads the remainder over the later
 * instalments. The _processandoParcelas flag stops these handlers from reacting to changes the
 * view model makes itself.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using Modulo.Movimentacoes.Base.ViewModels.Pagamentos;
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Financeiros;
using MelriRa.Application.Main.Dto.Financeiros.CentrosCusto;
using MelriRa.Application.Main.Dto.Financeiros.Configuracoes;
using MelriRa.Application.Main.Dto.Financeiros.Contas;
using MelriRa.Application.Main.Dto.Financeiros.Formas;
using MelriRa.Application.Main.Dto.Financeiros.PagamentosRecebimentos;
using MelriRa.Application.Main.Dto.Financeiros.PlanosConta;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Application.Main.Dto.Movimentacoes.Itens;
using MelriRa.Infrastructure.Crosscutting.Dto.Financeiros.EspeciesPagamento;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Function;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Enum;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Threading;
using Otus.Infraestrutura.ViewModels;
using Otus.Infraestrutura.Models;
 
namespace Otus.Modulo.Movimentacoes.Saidas.ViewModels.MesclarPagamentos
{
    public class MesclarPagamentosViewModel : ViewModelDtoBase<MesclarPagamentosDto>, IViewModelPrincipal
    {
        /// <summary>
        /// Set while instalments are built or rebalanced in code, so ParcelasOnPropertyChanged and
        /// VerificarLimiteCredito return at once instead of re-entering.
        /// </summary>
        private bool _processandoParcelas;
        /// <summary>
        /// Static so that the static ValidarParcelas validator can read the total; every instance
        /// writes the same field, so the validator sees the last total assigned by any instance.
        /// </summary>
        private static decimal _totalFinanceiro;
 
        public MesclarPagamentosViewModel(MesclarPagamentosDto dto) : base(dto)
        {
            Parcelas = new Parcelas();
            // The command can run only for a positive instalment count (see PodeGerarParcelas),
            // and it regenerates the whole list.
            GerarParcelasPorNumeroDeParcelasCommand = new DelegateCommand<int>(GerarParcelas, PodeGerarParcelas);
        }
 
        public IFormulario CriarFormulario()
        {
            return new MesclarPagamentosFormulario(Dto);
        }
 
        public string ToTituloLista()
        {
            return "Mesclar pagamentos";
        }
 
        public string ToTituloFicha()
        {
            return "Mesclar pagamentos";
        }
 
        public ICommand GerarParcelasPorNumeroDeParcelasCommand { get; set; }
 
        public virtual SelecaoCommandParameter<PlanoContaDto> PlanoContaSelecaoCommandParameter
        {
            // A new parameter is built on each read, and its callback stores the chosen plan,
            // which in turn raises PlanoContaDescricao.
            get { return new SelecaoCommandParameter<PlanoContaDto>("PlanoContaListaView", planoConta => PlanoConta = planoConta, true); }
        }
 
        public virtual SelecaoCommandParameter<CentroCustoDto> CentroCustoSelecaoCommandParameter
        {
            get { return new SelecaoCommandParameter<CentroCustoDto>("CentroCustoListaView", centroCusto => CentroCusto = centroCusto, true); }
        }
 
        /// <summary>
        /// Returns empty for null or the PlanoContaDtoNull placeholder, so the Required rule fails
        /// until a real plan is chosen.
        /// </summary>
        [Required(AllowEmptyStrings = false, ErrorMessage = "O campo 'Plano de conta' é obrigatório")]
        public String PlanoContaDescricao
        {
            get
            {
                return PlanoConta == null || PlanoConta.Is<PlanoContaDtoNull>() ? String.Empty
                     : String.Format("{0} - {1}", PlanoConta.CodigoUnico, PlanoConta.Descricao);
            }
        }
        public PlanoContaDto PlanoConta
        {
            get { return GetProperty(() => PlanoConta); }
            // The description is derived from PlanoConta, so it must be raised here or the bound
            // text and its validation would go stale.
            set { SetProperty(() => PlanoConta, value, () => RaisePropertyChanged(() => PlanoContaDescricao)); }
        }
 
        /// <summary>
        /// Same pattern as PlanoContaDescricao: empty for null or CentroCustoDtoNull, which makes
        /// the Required rule fail.
        /// </summary>
        [Required(AllowEmptyStrings = false, ErrorMessage = "O campo 'Centro de custo' é obrigatório")]
        public String CentroCustoDescricao
        {
            get
            {
                return CentroCusto == null || CentroCusto.Is<CentroCustoDtoNull>() ? String.Empty
                     : String.Format("{0} - {1}", CentroCusto.CodigoUnico, CentroCusto.Descricao);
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
 
        public decimal TotalFinanceiro
        {
            get { return GetProperty(() => TotalFinanceiro); }
            // The static copy is written before SetProperty so that the ValidarParcelas callback
            // and the static validator already see the new total.
            set
            {
                _totalFinanceiro = value;
                SetProperty(() => TotalFinanceiro, value, ValidarParcelas);
            }
        }
 
        /// <summary>
        /// Validated by the static ValidarParcelas(object, ValidationContext) below, not the
        /// private parameterless overload.
        /// </summary>
        [CustomValidation(typeof(MesclarPagamentosViewModel), "ValidarParcelas", ErrorMessage = "Não existem parcelas.")]
        public Parcelas Parcelas
        {
            get { return GetProperty(() => Parcelas); }
            set { SetProperty(() => Parcelas, value); }
        }
 
        public static ValidationResult ValidarParcelas(object value, ValidationContext context)
        {
            var parcelas = (ViewModelValidationBase)value;
            // Passes when the total is zero, or when it is positive and the Parcelas object
            // reports Valid. A null value or a negative total fails.
            return parcelas != null && (_totalFinanceiro > 0 && parcelas.Valid || _totalFinanceiro == 0)
                ? ValidationResult.Success
                : new ValidationResult(String.Empty);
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
 
        /// <summary>
        /// The Range 0..0 rule makes any non-zero difference an error; for example, a total of 100
        /// with instalments summing to 99.99 gives 0.01 and fails.
        /// </summary>
        [Range(minimum: 0d, maximum: 0d, ErrorMessage = "Total das parcelas difere do total da movimentação")]
        public decimal Diferenca
        {
            get { return TotalFinanceiro - TotalParcelas; }
        }
 
        protected decimal TotalParcelas
        {
            get { return Parcelas.Itens.Sum(x => x.Valor); }
        }
 
        public FormaPagamentoDto FormaPagamento { get; set; }
 
        /// <summary>
        /// Depends only on the DadosSistema.PodeExecutarFuncao check against the three system types
        /// listed.
        /// </summary>
        public bool FormaPagamentoVisivel { get { return DadosSistema.PodeExecutarFuncao(typeof(MelriRa.Infrastructure.Crosscutting.Model.Sistemas.Gerencial), typeof(MelriRa.Infrastructure.Crosscutting.Model.Sistemas.Administrador), typeof(MelriRa.Infrastructure.Crosscutting.Model.Sistemas.AdministradorIndustria)); } }
 
        private void ValidarParcelas()
        {
            // A fresh LimiteCreditoViewModel is created on each total change, before any
            // instalments are regenerated, so later checks use the current person's limit.
            LimiteCredito = new LimiteCreditoViewModel(Dto.Pessoa);
 
            // Creates one instalment when the list is empty or holds only an unchanged cash-style
            // entry (see DeveGerarParcelaAVista).
            if (DeveGerarParcelaAVista())
            {
                GerarParcelas(1);
            }
 
            // A zero or negative total leaves no instalments, which the static validator accepts
            // when the total is zero.
            if (TotalFinanceiro <= 0)
            {
                Parcelas.RemoverParcelas();
            }
 
            RaisePropertyChanged(() => Diferenca);
        }
 
        public void GerarParcelas(int numeroParcelas)
        {
            try
            {
                _processandoParcelas = true;
                // Existing instalments are discarded first, so the count always equals
                // numeroParcelas afterwards.
                Parcelas.RemoverParcelas();
                var vencimento = ObterPrimeiroVencimento();
                var sequencias = Referencia.GerarSequencia(numeroParcelas).ToArray();
                for (int i = 1; i <= numeroParcelas; i++)
                {
                    // vencimento is passed by ref, so each instalment's date is computed from the
                    // previous one when no interval list is used.
                    Parcelas.AdicionarParcela(CriarParcela(ref vencimento, i, numeroParcelas, sequencias[i - 1]));
                }
 
                var primeiraParcela = Parcelas.Itens.FirstOrDefault();
                if (primeiraParcela != null)
                {
                    // Rounding residue goes to the first instalment. A total of 100 in 3
                    // instalments gives 33.33 each if the share rounds to two places, which leaves
                    // 0.01, so the first becomes 33.34.
                    primeiraParcela.Valor += Diferenca;
                }
 
                RaisePropertyChanged(() => Diferenca);
                // The flag is cleared before the credit check, because VerificarLimiteCredito does
                // nothing while it is set.
                _processandoParcelas = false;
                VerificarLimiteCredito();
            }
            catch (Exception e)
            {
                // Any error during generation, such as an interval list shorter than the
                // instalment count, is shown to the user as a dialog instead of being thrown.
                DialogoFactory.MostrarDialogoConfirma(e.Message, false, HorizontalAlignment.Center);
            }
        }
 
        private DateTime ObterPrimeiroVencimento()
        {
            // With an interval list, the first due date is now plus the first interval in days.
            if (FormaPagamento.IsNotNull() && FormaPagamento.Intervalo.Any())
            {
                return DateTime.Now.AddDays(FormaPagamento.Intervalo.FirstOrDefault().ToInt());
            }
 
            // Without a form, or when the form does not fix a reference month, the series starts
            // today.
            if (FormaPagamento.IsNull() || FormaPagamento.IsMesReferenciaPrimeiroVencimento == false)
                return DateTime.Today;
 
            var year = DateTime.Today.Year;
            // A reference month already passed this year moves to next year. For example, in month
            // 11 with MesPrimeiroVencimento 3, the date falls in month 3 of the following year.
            if (DateTime.Today.Month > FormaPagamento.MesPrimeiroVencimento)
                year += 1;
 
            return !DadosSistema.ConfiguracaoDto.Financeiro.EvitarVencimentosEmFinaisDeSemanaAoGerarParcelamento.Valor
                ? new DateTime(year, FormaPagamento.MesPrimeiroVencimento, FormaPagamento.DiaPrimeiroVencimento)
                : new DateTime(year, FormaPagamento.MesPrimeiroVencimento, FormaPagamento.DiaPrimeiroVencimento).ObterDataEmDiaUtil();
        }
 
        private Parcela CriarParcela(ref DateTime vencimento, int ordemParcela, int numeroParcelas, long referencia)
        {

            // Every instalment gets the same rounded share; GerarParcelas fixes the rounding
            // residue afterwards.
            var valorParcela = (TotalFinanceiro / numeroParcelas).ArredondarParaDuasCasasDecimais();
            // The Parcela receives VerificarLimiteCredito and ParcelasOnPropertyChanged as
            // callbacks, which is how edits to an instalment reach this view model.
            var parcela = new Parcela(TipoMovimentacao.Saida, Dto.Pessoa, Dto.Especies, Dto.Contas, true, DateTime.Now, VerificarLimiteCredito, defaultPropertyChanged: ParcelasOnPropertyChanged, gerarParcelasByNumeroDeParcelas: true)
            {
                Descricao = "Gerado pelo sistema.",
                Ordem = ordemParcela,
                Vencimento = ObterDataVencimento(ref vencimento, ordemParcela),
                Valor = valorParcela,
                TaxaJuros = FormaPagamento?.TaxaJuro ?? 0,
                Referencia = referencia,
                PermitirAlterarVencimento = true
            };
 
            PosicionarContaEEspecie(parcela);
            return parcela;
        }
 
        private void PosicionarContaEEspecie(Parcela parcela)
        {
            // The client's reference account is selected only if it exists among the instalment's
            // accounts; otherwise the first account is used.
            if (!string.IsNullOrEmpty(Dto.Pessoa.Cliente.ContaReferencia) &&
                parcela.Contas.Itens.Any(x => x.Id.Equals(Dto.Pessoa.Cliente.ContaReferencia)))
            {
                parcela.Contas.Posicionar(x => x.Id.Equals(Dto.Pessoa.Cliente.ContaReferencia));
            }
            else
            {
                parcela.Contas.PosicionarNoPrimeiro();
            }
 
            // The client's preferred species is applied only when it is positive and present;
            // otherwise the instalment keeps its default species.
            if (Dto.Pessoa.Cliente.CodigoEspeciePagamento > 0 &&
                parcela.Especies.Itens.Any(x => x.Codigo == Dto.Pessoa.Cliente.CodigoEspeciePagamento))
            {
                parcela.Especies.Posicionar(x => x.Codigo == Dto.Pessoa.Cliente.CodigoEspeciePagamento);
            }
        }
 
        private DateTime ObterDataVencimento(ref DateTime vencimento, int ordemParcela)
        {
            // A null FormaPagamento counts as having no interval list.
            var comIntervalo = FormaPagamento?.Intervalo.Any() ?? false;
            if (comIntervalo)
            {
                if (ordemParcela == 1)
                {
                    return DadosSistema.ConfiguracaoDto.Financeiro.EvitarVencimentosEmFinaisDeSemanaAoGerarParcelamento.Valor
                        ? vencimento.ObterDataEmDiaUtil()
                        : vencimento;
                }
 
                // Instalment n uses interval entry n-1 counted from now, not from the previous due
                // date. A list shorter than the instalment count throws, which GerarParcelas
                // catches.
                var dia = FormaPagamento.Intervalo.ElementAt(ordemParcela - 1);
                return !DadosSistema.ConfiguracaoDto.Financeiro.EvitarVencimentosEmFinaisDeSemanaAoGerarParcelamento.Valor
                    ? DateTime.Now.AddDays(dia.ToInt())
                    : DateTime.Now.AddDays(dia.ToInt()).ObterDataEmDiaUtil();
            }
 
            var diaAcerto = Dto.Pessoa.DiaAcerto;
            // Defaults without a payment form are 0 days to the first instalment and 30 days
            // between instalments.
            var diasPrimeiraParcela = FormaPagamento?.DiasPrimeiraParcela ?? 0;
            var diasIntervalo = FormaPagamento?.DiasIntervalo ?? 30;
            var mesReferenciaPrimeiroVencimento = FormaPagamento?.MesPrimeiroVencimento ?? 0;
 
            // The first instalment keeps the start date as-is, without a business-day adjustment,
            // when no first-instalment offset applies.
            if (ordemParcela == 1 && diasPrimeiraParcela == 0)
                return vencimento;
 
            var vencimentoTemp = vencimento;
            // The ref date advances, so with the defaults the instalments fall on day 0, day 30
            // and day 60 from the start.
            vencimento = vencimento.AddDays(ordemParcela == 1 ? diasPrimeiraParcela : diasIntervalo);
            if (diaAcerto == 0)
            {
                return !DadosSistema.ConfiguracaoDto.Financeiro.EvitarVencimentosEmFinaisDeSemanaAoGerarParcelamento.Valor
                    ? vencimento
                    : vencimento.ObterDataEmDiaUtil();
            }
            // With a settlement day, no reference month and a zero interval, the first instalment
            // is pushed a month ahead before it is aligned to that day.
            if (ordemParcela == 1 && mesReferenciaPrimeiroVencimento == 0 && diasIntervalo == 0)
                vencimento = vencimento.AddMonths(1);
            // The aligned date is stored back in the ref variable, so the next instalment counts
            // from it.
            vencimento = vencimento.ObterVencimentoNoDiaAcerto(diaAcerto, vencimentoTemp);
            return !DadosSistema.ConfiguracaoDto.Financeiro.EvitarVencimentosEmFinaisDeSemanaAoGerarParcelamento.Valor
                ? vencimento
                : vencimento.ObterDataEmDiaUtil();
        }
 
        private void ParcelasOnPropertyChanged(object sender, PropertyChangedEventArgs propertyChangedEventArgs)
        {
            var parcelaAlterada = sender as Parcela;
            if (_processandoParcelas)
                return;
            _processandoParcelas = true;
            // Nothing is redistributed when the instalments already match the total.
            if (Diferenca == 0)
            {
                _processandoParcelas = false;
                return;
            }
            // Only instalments ordered after the edited one are rebalanced; it and the earlier
            // ones are kept. With a null sender both lists are empty and nothing changes.
            var parcelasComVencimentoMaiorQueAAlterada = Parcelas.Itens.Where(a => a.Ordem > parcelaAlterada?.Ordem).ToListEmptyWhenNull();
            var totalParcelasComVencimentoMaiorQueAAlterada =
                Parcelas.Itens.Where(a => a.Ordem <= parcelaAlterada?.Ordem).ToListEmptyWhenNull().Sum(a => a.Valor);
            foreach (var parcela in parcelasComVencimentoMaiorQueAAlterada)
            {
                // For example, with a total of 100, instalments 33.34/33.33/33.33, and the first
                // edited to 50, the second and third each become (100-50)/2 = 25. The loop runs
                // only for a non-empty list, so Count is never zero here.
                parcela.Valor = ((TotalFinanceiro - totalParcelasComVencimentoMaiorQueAAlterada) / parcelasComVencimentoMaiorQueAAlterada.Count).ArredondarParaDuasCasasDecimais();
                // Diferenca is read live, so the last later instalment absorbs whatever rounding
                // residue remains after the earlier ones are set.
                if (parcela.Ordem == parcelasComVencimentoMaiorQueAAlterada.LastOrDefault()?.Ordem)
                    parcela.Valor += Diferenca;
            }
            _processandoParcelas = false;
            RaisePropertyChanged(() => Diferenca);
            RaisePropertyChanged(() => Valid);
        }
 
        private void FormasPagamentoOnPropertyChanged(object sender, PropertyChangedEventArgs propertyChangedEventArgs)
        {
            // Only a change of the selected form regenerates instalments; other property
            // notifications are ignored.
            if (!propertyChangedEventArgs.PropertyName.Equals(nameof(FormasPagamento.ItemSelecionado)))
                return;
 
            // The "Nenhuma" entry means no form. The count then defaults to the number of existing
            // payments, and FormaPagamento is cleared so dates use the built-in defaults.
            NumeroParcelasViewModel = FormasPagamento.ItemSelecionado.Id.Equals("Nenhuma")
                ? new NumeroParcelasViewModel(Dto.PagamentosRecebimentos.Count())
                : null;
            FormaPagamento = FormasPagamento.ItemSelecionado.Id.Equals("Nenhuma")
                ? null
                : FormasPagamento.ItemSelecionado;
            GerarParcelas(NumeroParcelasViewModel?.NumeroParcelas ?? FormasPagamento.ItemSelecionado.QuantidadeParcela);
        }
 
        private bool DeveGerarParcelaAVista()
        {
            // Requires a positive total, and either no instalments or a single one due today whose
            // species is not the APrazo type.
            return (Parcelas.IsNull() ||
                    !Parcelas.Itens.Any() ||
                    Parcelas.Itens.Count == 1 &&
                    Parcelas.Itens.First().Vencimento.Date == DateTime.Today &&
                    Parcelas.Itens.First().Especies.ItemSelecionado.Codigo != (int)MelriRa.Infrastructure.Crosscutting.Model.Enums.FormaPagamento.FormaPagamentoTipo.APrazo) &&
                   TotalFinanceiro > 0;
        }
 
        private bool PodeGerarParcelas(int numeroParcelas)
        {
            return numeroParcelas > 0;
        }
 
        private void VerificarLimiteCredito()
        {
            if (_processandoParcelas)
                return;
            // Only instalments due after today count toward the limit. A missing LimiteCredito
            // also counts as a failure.
            if (!(LimiteCredito?.Validar(Parcelas.Itens.Where(p => p.Vencimento > DateTime.Today).Sum(p => p.Valor)) ??
                false))
            {
                // On failure, the form list is moved back to its first entry, which
                // ProjectedAsViewModel adds as "Nenhuma", and the instalments are regenerated.
                DormirAsync(200, x => FormasPagamento.PosicionarNoPrimeiro());
                GerarParcelas();
            }
            RaisePropertyChanged(()=>Valid);
        }
 
        /// <summary>
        /// Mirrors FormasPagamentoOnPropertyChanged, but uses the current selection without waiting
        /// for a selection event.
        /// </summary>
        private void GerarParcelas()
        {
            NumeroParcelasViewModel = FormasPagamento.ItemSelecionado.Id.Equals("Nenhuma")
                ? new NumeroParcelasViewModel(Dto.PagamentosRecebimentos.Count())
                : null;
            FormaPagamento = FormasPagamento.ItemSelecionado.Id.Equals("Nenhuma")
                ? null
                : FormasPagamento.ItemSelecionado;
            GerarParcelas(NumeroParcelasViewModel?.NumeroParcelas ?? FormasPagamento.ItemSelecionado.QuantidadeParcela);
        }
 
        public override void ProjectedAsViewModel()
        {
            var pagamentosRecebimentos = Dto.PagamentosRecebimentos.ToListEmptyWhenNull();
            Parcelas.RemoverParcelas();
            // Loading existing payments sets instalment values, so the flag keeps the rebalance
            // and credit-check handlers quiet meanwhile.
            _processandoParcelas = true;
            foreach (var pagamentoRecebimentoDto in pagamentosRecebimentos)
            {
                Parcelas.Adicionar(ProjectAsParcela(pagamentoRecebimentoDto));
            }
 
            _processandoParcelas = false;
            FormasPagamento = new Lista<FormaPagamentoDto>();
            FormasPagamento.Adicionar(new FormaPagamentoDto
            {
                Id = "Nenhuma",
                Descricao = "Nenhuma"
            });
            FormasPagamento.Adicionar(Dto.FormasPagamento.OrderBy(x => x.Descricao));
            FormasPagamento.PosicionarNoPrimeiro();
            NumeroParcelasViewModel = new NumeroParcelasViewModel(Dto.PagamentosRecebimentos.Count());
            TotalFinanceiro = Dto.Total;
            // Plan and cost centre come from the first existing payment, falling back to the DTO
            // defaults when there are none.
            PlanoConta = pagamentosRecebimentos.FirstOrDefault()?.PlanoConta ?? Dto.PlanoContaPadrao;
            CentroCusto = pagamentosRecebimentos.FirstOrDefault()?.CentroCusto ?? Dto.CentroCustoPadrao;
            FormasPagamento.PropertyChanged += FormasPagamentoOnPropertyChanged;
            RecuperarFoco();
            ValidarParcelas();
            VerificarLimiteCredito();
        }
 
        private Parcela ProjectAsParcela(PagamentoRecebimentoDto dto)
        {
            // Unlike CriarParcela, this keeps the stored description, order, value, due date and
            // species of the existing payment.
            var parcela = new Parcela(TipoMovimentacao.Saida, Dto.Pessoa, Dto.Especies, Dto.Contas, true,
                    DateTime.Now, VerificarLimiteCredito,
                    especieDto: dto.EspeciePagamento, defaultPropertyChanged: ParcelasOnPropertyChanged, gerarParcelasByNumeroDeParcelas: true)
            {
                Descricao = dto.Descricao,
                Ordem = dto.Ordem,
                Valor = dto.Valor,
                Vencimento = dto.DataVencimento, PermitirAlterarVencimento = true
            };
            // Selects the payment's own account; dto.Conta must be non-null here.
            parcela.Contas.Posicionar(x => x.Id == dto.Conta.Id);
 
            return parcela;
        }
 
        public override void AtualizarDto<T>(ref T dto)
        {
            var mesclarPagamentosDto = dto as MesclarPagamentosDto;
            if (mesclarPagamentosDto == null)
            {
                return;
            }
 
            // Every existing payment is replaced by one DTO per current instalment, each stamped
            // with the single chosen plan and cost centre. A DTO of any other type is left
            // untouched.
            mesclarPagamentosDto.PagamentosRecebimentos = Parcelas.Itens.Select(parcela => parcela.ObterDto(true, PlanoConta, CentroCusto, mesclarPagamentosDto.Pessoa)).ToList();
        }
 
        public override string[] Pendencies
        {
            get
            {
                var pendencias = new List<String>();
                // Pendencies of the view model itself come first, followed by each instalment's
                // own pendencies in list order.
                pendencias.AddRange(base.Pendencies);
                if (Parcelas.IsNull())
                {
                    return pendencias.ToArray();
                }
                foreach (var parcela in Parcelas.Itens)
                {
                    pendencias.AddRange(parcela.Pendencies);
                }
                return pendencias.ToArray();
            }
        }
 
        public override void Dispose()
        {
            Parcelas?.Dispose();
            // Detaches the handler attached in ProjectedAsViewModel, so the form list no longer
            // calls back into this view model.
            FormasPagamento.PropertyChanged -= FormasPagamentoOnPropertyChanged;
            base.Dispose();
        }
    }
}
