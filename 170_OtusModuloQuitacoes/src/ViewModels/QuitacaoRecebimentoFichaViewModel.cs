/*
 * Drives the receipt settlement form and the totals panel behind it. The form view model calls the
 * inherited QuitarParcela whenever a QuitouParcelasGerenciadorPadrao event arrives. After
 * navigation returns, it offers the receipt for printing, e-mail or WhatsApp when the settled
 * installments belong to one person. TotalizacaoViewModel takes the installments once and derives
 * the gross total, interest and fines. It then recomputes total, change, remaining difference and
 * the rounding residue of a proportional discount or surcharge through AtualizarTotais whenever
 * discount, surcharge, received amount or abatement flags change. The two subclasses differ only
 * in which system permission allows discount and surcharge.
 */
using Otus.Infraestrutura.ViewModels;
using Otus.Infraestrutura.Interfaces;
using MelriRa.Application.Main.Dto.Financeiros.PagamentosRecebimentos;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using Otus.Infraestrutura.Models;
using Prism.Regions;
using DevExpress.Mvvm;
using System;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using System.Windows;
using MelriRa.Distributed.Wcf.Main.Contracts.FinanceirosModulo;
using Otus.Infraestrutura.Extensions;
using Otus.Infraestrutura.Events;
using MelriRa.Infrastructure.Crosscutting.Module;
using MelriRa.Infrastructure.Crosscutting.Right;
using System.Windows.Input;
using System.Windows.Threading;
using MelriRa.Infrastructure.Crosscutting.ViewModel;

namespace Otus.Modulo.Quitacoes.ViewModels
{
    public class QuitacaoRecebimentoFichaViewModel :
        FichaBaseQuitacao<QuitacaoDto, QuitacaoRecebimentoViewModel, IRecebimentoModuleService, RecebimentoDto>
    {
        #region Fields

        private readonly IImpressaoRelatorioService _impressaoRelatorioService;

        #endregion

        #region Ctor

        public QuitacaoRecebimentoFichaViewModel(IWService service, IImpressaoRelatorioService impressaoRelatorioService) : base(service)
        {
            _impressaoRelatorioService = impressaoRelatorioService;

            // Keeps the subscription handle returned by the publisher so Dispose can end it.
            _disposable = DadosSistema.GetEventPublisher().GetEvent<QuitouParcelasGerenciadorPadrao>(x => QuitarParcela());
        }

        private IDisposable _disposable;

        #endregion

        #region Methods

        protected override void OnParametroRetornado(object sender, NavigationContext navigationContext)
        {
            // Base handling runs before the receipt prompt, which reads Quitado.
            base.OnParametroRetornado(sender, navigationContext);

            ProcessarRecebimentosParaRecibo();
        }

        private void ProcessarRecebimentosParaRecibo()
        {
            // No receipt is offered when nothing was settled or when the installments span more
            // than one Pessoa.Id; parcels of people 5 and 7 form two groups and return here.
            if (Quitado.Parcelas.ToListEmptyWhenNull().Any() == false ||
               Quitado.Parcelas.GroupBy(x => x.Pessoa.Id).Count() > 1)
                return;

            var operacao = DialogoFactory.MostrarDialogoImprimirEnviarEmail("Qual operação deseja realizar com o recibo?");

            // Yes prints through ThreadPrincipal.Executar, No e-mails the receipt and OK shares it
            // over WhatsApp; the last two are called directly, and any other result does nothing.
            switch (operacao)
            {
                case MessageBoxResult.Yes:
                    ThreadPrincipal.Executar(() => _impressaoRelatorioService.ImprimirRecibo(Quitado));
                    break;
                case MessageBoxResult.No:
                    _impressaoRelatorioService.EnviarRecibo(Quitado);
                    break;
                case MessageBoxResult.OK:
                    _impressaoRelatorioService.CompartilharReciboWhatsApp(Quitado);
                    break;
            }
        }

        #endregion

        #region IDisposable members

        public override void Dispose()
        {
            // The null-conditional call plus the reset make a second Dispose harmless before base
            // disposal runs.
            _disposable?.Dispose();
            _disposable = null;
            
            base.Dispose();
        }

        #endregion
    }

    /// <summary>
    /// Payment totals, where discount and surcharge are gated by
    /// DadosSistema.PodeAplicarDescontoAcrescimoPagamento.
    /// </summary>
    public class TotalizacaoPagamentoViewModel : TotalizacaoViewModel
    {
        #region Ctor

        public TotalizacaoPagamentoViewModel(IEnumerable<PagamentoRecebimentoDto> parcelas, bool valoresTravados = false) : base(parcelas, valoresTravados)
        {
        }

        #endregion

        #region Properties

        public override bool PodeAplicarDescontoAcrescimoRecebimentoPagamento => DadosSistema.PodeAplicarDescontoAcrescimoPagamento;

        #endregion
    }

    /// <summary>
    /// Receipt totals, where discount and surcharge are gated by
    /// DadosSistema.PodeAplicarDescontoAcrescimoRecebimento.
    /// </summary>
    public class TotalizacaoRecebimentoViewModel : TotalizacaoViewModel
    {
        #region Ctor

        public TotalizacaoRecebimentoViewModel(IEnumerable<PagamentoRecebimentoDto> parcelas, bool valoresTravados = false) : base(parcelas, valoresTravados)
        {
        }

        #endregion

        #region Properties

        public override bool PodeAplicarDescontoAcrescimoRecebimentoPagamento => DadosSistema.PodeAplicarDescontoAcrescimoRecebimento;

        #endregion
    }

    /// <summary>
    /// Totals for installments taken once in the constructor and re-read on every recalculation.
    /// The list must not be empty, because Max over due dates throws on an empty sequence, and
    /// every item needs a non-null Pessoa.
    /// </summary>
    public abstract class TotalizacaoViewModel : BindableBase, IDisposable
    {
        #region Fields

        /// <summary>
        /// Rounding residue left by the last CalcularDescontoAcrescimo, consumed once by
        /// AjustarDiferenca.
        /// </summary>
        protected decimal _valorAjusteDiferencaTotal;
        private readonly IEnumerable<PagamentoRecebimentoDto> _parcelas;

        #endregion

        #region Ctor

        protected TotalizacaoViewModel(IEnumerable<PagamentoRecebimentoDto> parcelas, bool valoresTravados = false)
        {
            _parcelas = parcelas;
            ValoresTravados = valoresTravados;
            // More than one distinct Pessoa.Id locks the received amount to the total through
            // ValorQuitadoSomenteLeitura.
            ClientesDiferentes = _parcelas
                .GroupBy(x => x.Pessoa.Id)
                .Count() > 1;

            TotalBruto = parcelas.Sum(x => x.ValorTotal.ArredondarParaDuasCasasDecimais());
            // Where To<RecebimentoDto>() returns null, the item contributes 0 interest or fine.
            TotalJuro = parcelas.Sum(x => x.To<RecebimentoDto>()?.Juro ?? 0);
            TotalMulta = parcelas.Sum(x => x.To<RecebimentoDto>()?.Multa ?? 0);
            TotalJurosMultas = TotalJuro + TotalMulta;
            TotaisJurosMultasVisiveis = TotalJurosMultas > 0;
            AbaterMultaJuroVisiveis = DadosSistema.VerificarPermissao<Recebimento, PermitirAbaterMultaEJuro>();
            
            // The due date proposed for a remaining balance starts at the latest due date among
            // the installments.
            NovoVencimento = parcelas.Max(x => x.DataVencimento);
            // Runs before the commands exist; with both abatement flags still false it recomputes
            // the same TotalBruto just set.
            AtualizarTotais();

            PreencherValorQuitadoComTotalCommand = new DelegateCommand(PreencherValorQuitadoComTotal);
            CalcularDescontoCommand = new DelegateCommand(CalcularDesconto);
            CalcularAcrescimoCommand = new DelegateCommand(CalcularAcrescimo);
        }

        #endregion

        #region Methods

        /// <summary>
        /// The ValorRecebido setter then triggers a full recalculation.
        /// </summary>
        public void PreencherValorQuitadoComTotal() => ValorRecebido = Total;

        /// <summary>
        /// The dialog receives the gross total, and its result becomes the discount, which fires
        /// OnDescontoChanged.
        /// </summary>
        private void CalcularDesconto() =>
            Desconto = DialogoFactory.MostrarDialogoDesconto(TotalBruto);

        private void CalcularAcrescimo() =>
            Acrescimo = DialogoFactory.MostrarDialogoAcrescimo(TotalBruto);

        #endregion

        #region Events

        /// <summary>
        /// Discount and surcharge exclude each other, so a nonzero surcharge zeroes the discount.
        /// When the discount actually changes, its own setter callback also recalculates, so totals
        /// can be recomputed twice.
        /// </summary>
        private void OnAcrescimoChanged()
        {
            if (Acrescimo == 0)
            {
                AtualizarTotais();
                return;
            }

            Desconto = 0;
            RaisePropertyChanged(() => Desconto);
            AtualizarTotais();
        }

        /// <summary>
        /// Mirror of OnAcrescimoChanged: a nonzero discount clears the surcharge.
        /// </summary>
        protected void OnDescontoChanged()
        {
            if (Desconto == 0)
            {
                AtualizarTotais();
                return;
            }

            Acrescimo = 0;
            RaisePropertyChanged(() => Acrescimo);
            AtualizarTotais();
        }

        #endregion

        #region Propeties

        public bool ClientesDiferentes { get; set; }
        public bool TotaisJurosMultasVisiveis { get => GetProperty(() => TotaisJurosMultasVisiveis); set => SetProperty(() => TotaisJurosMultasVisiveis, value); }
        public bool AbaterMultaJuroVisiveis { get => GetProperty(() => AbaterMultaJuroVisiveis); set => SetProperty(() => AbaterMultaJuroVisiveis, value); }

        public decimal TotalJurosMultas { get => GetProperty(() => TotalJurosMultas); set => SetProperty(() => TotalJurosMultas, value); }
        public decimal TotalJuro { get => GetProperty(() => TotalJuro); set => SetProperty(() => TotalJuro, value); }
        public decimal TotalMulta { get => GetProperty(() => TotalMulta); set => SetProperty(() => TotalMulta, value); }

        public decimal Acrescimo { get => GetProperty(() => Acrescimo); set => SetProperty(() => Acrescimo, value, OnAcrescimoChanged); }
        public decimal Desconto { get => GetProperty(() => Desconto); set => SetProperty(() => Desconto, value, OnDescontoChanged); }
        public decimal ValorRecebido { get => GetProperty(() => ValorRecebido); set => SetProperty(() => ValorRecebido, value, AtualizarTotais); }
        public DateTime NovoVencimento { get => GetProperty(() => NovoVencimento); set => SetProperty(() => NovoVencimento, value); }
        public decimal Diferenca { get => GetProperty(() => Diferenca); set => SetProperty(() => Diferenca, value); }
        public decimal Troco { get => GetProperty(() => Troco); set => SetProperty(() => Troco, value); }
        /// <summary>
        /// Net amount due; gross 150 with discount 10 gives 140. Because it is computed,
        /// AtualizarTotais raises its change notice by hand.
        /// </summary>
        public virtual decimal Total => TotalBruto - Desconto + Acrescimo;
        public decimal TotalBruto { get => GetProperty(() => TotalBruto); set => SetProperty(() => TotalBruto, value); }
        public bool AbaterMulta { get => GetProperty(() => AbaterMulta); set => SetProperty(() => AbaterMulta, value, AtualizarTotais); }
        public bool AbaterJuro { get => GetProperty(() => AbaterJuro); set => SetProperty(() => AbaterJuro, value, AtualizarTotais); }
        public ICommand PreencherValorQuitadoComTotalCommand { get; set; }
        public ICommand CalcularDescontoCommand { get; set; }
        public ICommand CalcularAcrescimoCommand { get; set; }
        /// <summary>
        /// Visible only for a partial payment that leaves a positive remainder to be given a new
        /// due date.
        /// </summary>
        public Visibility MostrarNovoVencimento => Diferenca > 0 && Total > ValorRecebido && ValorRecebido > 0 ? Visibility.Visible : Visibility.Collapsed;
        /// <summary>
        /// Caps the settled amount at the total; receiving 160 on a total of 140 settles 140, and
        /// the extra 20 shows as Troco.
        /// </summary>
        public decimal ValorQuitado => ValorRecebido <= Total ? ValorRecebido : Total;
        /// <summary>
        /// Valid when something was received and the discount is below the gross total.
        /// </summary>
        public bool Valido => ValorRecebido > 0 && Desconto < TotalBruto;
        public bool ValoresTravados { get; }
        public bool PermiteAplicarDescontoAcrescimo => !ValoresTravados && PodeAplicarDescontoAcrescimoRecebimentoPagamento;
        public abstract bool PodeAplicarDescontoAcrescimoRecebimentoPagamento { get; }
        /// <summary>
        /// Locked values or several clients make AtualizarTotais force ValorRecebido to equal
        /// Total.
        /// </summary>
        public bool ValorQuitadoSomenteLeitura => ValoresTravados || ClientesDiferentes;

        #endregion

        #region Methods

        /// <summary>
        /// Central recalculation, reached from the constructor and from the setters of Acrescimo,
        /// Desconto, ValorRecebido, AbaterJuro and AbaterMulta. Gross total is the sum of rounded
        /// installment values minus interest and fines when their abatement is on.
        /// </summary>
        protected void AtualizarTotais()
        {
            TotalBruto = _parcelas.Sum(x => x.ValorTotal.ArredondarParaDuasCasasDecimais()) - 
                (AbaterJuro ? _parcelas.Sum(x => x.To<RecebimentoDto>()?.Juro ?? 0) : 0) - 
                (AbaterMulta ? _parcelas.Sum(x => x.To<RecebimentoDto>()?.Multa ?? 0) : 0);

            RaisePropertyChanged(() => Total);
            RaisePropertyChanged(() => ValorQuitado);
            var tipoDiferenca = ValorRecebido - Total;

            // Change is only the positive excess: receiving 150 on a total of 140 gives 10, while
            // receiving 100 gives 0.
            Troco = tipoDiferenca >= 0 ? tipoDiferenca : 0;
            Diferenca = RetornarValorNovaParcela();
            CalcularDescontoAcrescimo();

            // Setting ValorRecebido re-enters this method through its setter; the inner pass finds
            // the value already equal to Total, so the setter changes nothing and the recursion
            // stops.
            if (ValorQuitadoSomenteLeitura)
                ValorRecebido = Total;

            RaisePropertyChanged(() => MostrarNovoVencimento);
            RaisePropertyChanged(() => Valido);
            RaisePropertyChanged(() => Diferenca);
        }

        /// <summary>
        /// Walks installments in order, summing rounded values until the sum reaches the received
        /// amount. It returns that sum minus the received amount and discount, plus surcharge,
        /// minus interest and fine abatements over the whole list. With 100, 50 and 30 and 120
        /// received, 150 is the first sum to reach 120, so 30 is returned and the last installment
        /// is left out. If the sum never reaches the received amount the result is negative;
        /// receiving 200 gives -20.
        /// </summary>
        private decimal RetornarValorNovaParcela()
        {
            var vlrBruto = 0M;

            foreach (var parcela in _parcelas)
            {
                vlrBruto += parcela.ValorTotal.ArredondarParaDuasCasasDecimais();

                if (vlrBruto >= ValorRecebido)
                    return vlrBruto - ValorRecebido - Desconto + Acrescimo -
                        (AbaterJuro ? _parcelas.Sum(x => x.To<RecebimentoDto>()?.Juro ?? 0) : 0) -
                        (AbaterMulta ? _parcelas.Sum(x => x.To<RecebimentoDto>()?.Multa ?? 0) : 0);
            }
            return vlrBruto - ValorRecebido - Desconto + Acrescimo - 
                (AbaterJuro ? _parcelas.Sum(x => x.To<RecebimentoDto>()?.Juro ?? 0) : 0) -
                (AbaterMulta ? _parcelas.Sum(x => x.To<RecebimentoDto>()?.Multa ?? 0) : 0);
        }

        #endregion

        #region Desconto Acrescimo Ajustado

        /// <summary>
        /// Splits the active surcharge, or else the discount, across installments in proportion to
        /// each rounded value over TotalBruto and stores the rounding residue. For example, 10 over
        /// 33.33, 33.33 and 33.34 with TotalBruto 100 gives 3.33 each, a sum of 9.99 and a residue
        /// of 0.01.
        /// </summary>
        private void CalcularDescontoAcrescimo()
        {
            var acrescimoDesconto = Acrescimo > 0 ? Acrescimo : Desconto;
            // Reset first so that AjustarDiferenca passes each share through unchanged in this
            // pass and a stale residue never carries over.
            _valorAjusteDiferencaTotal = 0;

            if (acrescimoDesconto > 0)
            {
                var parcelas = _parcelas.Select(x => Calcular(x.ValorTotal.ArredondarParaDuasCasasDecimais(), acrescimoDesconto, TotalBruto)).ToArray();
                var totalIndividual = parcelas.Sum();
                _valorAjusteDiferencaTotal = acrescimoDesconto - totalIndividual;
            }
        }

        private decimal Calcular(decimal valorParcela, decimal acrescimoDesconto, decimal totalParcelas)
        {
            // Rounded to cents; a TotalBruto of zero with a nonzero adjustment raises
            // DivideByZeroException.
            decimal valorCalculado = Math.Round(acrescimoDesconto * valorParcela / totalParcelas, 2);
            return AjustarDiferenca(valorCalculado);
        }

        /// <summary>
        /// With a residue pending, the first share greater than it absorbs the whole residue and
        /// clears it, so residue 0.01 turns 3.33 into 3.34. Shares not exceeding the residue, and
        /// every share once it is zero, pass unchanged.
        /// </summary>
        private decimal AjustarDiferenca(decimal valorCalculado)
        {
            if (_valorAjusteDiferencaTotal == 0)
                return valorCalculado;

            if (valorCalculado <= _valorAjusteDiferencaTotal)
                return valorCalculado;

            var valorRetorno = valorCalculado + _valorAjusteDiferencaTotal;
            _valorAjusteDiferencaTotal = 0;
            return valorRetorno;
        }

        #endregion

        #region AtualizarDto

        /// <summary>
        /// Copies the adjustments, the capped settled amount, the new due date and the abatement
        /// flags into the DTO; Troco and Diferenca are not copied.
        /// </summary>
        public virtual void AtualizarDto(ref QuitacaoDto quitacaoDto)
        {
            quitacaoDto.Desconto = Desconto;
            quitacaoDto.Acrescimo = Acrescimo;
            quitacaoDto.ValorQuitado = ValorQuitado;
            quitacaoDto.DataVencimentoNovaParcela = NovoVencimento;
            quitacaoDto.AbaterJuro = AbaterJuro;
            quitacaoDto.AbaterMulta = AbaterMulta;
        }

        #endregion

        #region IDisposable members

        /// <summary>
        /// Nothing to release at this level; subclasses may override.
        /// </summary>
        public virtual void Dispose()
        {
            
        }

        #endregion
    }
}
