/*
 * View model for the point-of-sale payment step: it takes the sale subtotal from the fiscal
 * document panel and lets the operator spread that amount over payment items. It also applies a
 * surcharge or discount under permission and limit checks, and keeps Troco and RestaTroco current.
 * Load (directly, or through the payment-method promotion panel) reaches CallBack, which seeds
 * Subtotal, TotalBruto, currencies and payment items and runs one-shot checks for waiter
 * commission, cashback, imported table credits and the first iFood payment. Each received value
 * goes through AdicionarItem and then AtualizarTotal. The Troco setter recomputes RestaTroco, and
 * the switch to "TROCO" calls the virtual FinalizarDocumentoFiscal. Derived panels supply the
 * species list, finalization and cancellation through the empty virtual hooks, and
 * ReiniciarVariaveis or FecharMethod clear the shared flags for the next sale.
 */
using DevExpress.Mvvm;
using MelriRa.Application.Core.Projections.CadastrosProjection.Pessoas;
using MelriRa.Application.Core.Projections.MovimentacoesProjection;
using MelriRa.Application.Main.Dto.Auxiliares.Autorizacoes;
using MelriRa.Application.Main.Dto.Auxiliares.Restaurantes;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Application.Main.Dto.Movimentacoes.ValesPresente;
using MelriRa.Application.Main.Dto.PedidosIfood;
using MelriRa.Application.Main.Dto.Sat;
using MelriRa.Application.Main.Dto.TefCielo;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Impressoras;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Moedas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Juridicas;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.PessoasHistorico;
using MelriRa.Domain.Main.Aggregates.SegurancaAgg;
using MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Distributed.Wcf.Main.Contracts.MovimentacoesModule;
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model.Autoatendimentos;
using MelriRa.Infrastructure.Crosscutting.Module;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Projection;
using MelriRa.Infrastructure.Crosscutting.Right;
using MelriRa.Infrastructure.Crosscutting.ViewModel;
using MelriRa.Infrastructure.Crosscutting.ViewModel.InformacaoViewModel;
using Otus.Infraestrutura.Interfaces;
using Otus.Modulo.PontoDeVendas.Aggregates;
using Otus.Modulo.PontoDeVendas.Aggregates.Ecf;
using Otus.Modulo.PontoDeVendas.Aggregates.Scanntech;
using Otus.Modulo.PontoDeVendas.Interfaces;
using Otus.Modulo.PontoDeVendas.ViewModels.MensagensPromocionais;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using MelriRa.Application.Main.Dto.Financeiros;
using MelriRa.Infrastructure.Crosscutting.Dto.PedidosIfood;
using Otus.Infraestrutura.Models;

namespace Otus.Modulo.PontoDeVendas.ViewModels.Paineis
{
  /// <summary>
  /// Base totalization panel; the species list, the finalize step and the cancel step are empty
  /// virtual hooks here, so derived emitter panels give it its real behaviour.
  /// </summary>
  public class PainelTotalizacaoBase : PainelInformacao<PainelTotalizacaoBase, ItemPagamentoViewModel, InformacaoTotalizacaoDocumentoFiscal>, IAtalhos
  {
    /// <summary>
    /// Set when a card or digital-wallet item receives a value in AdicionarItem; derived types can
    /// read it, and only FecharMethod clears it.
    /// </summary>
    protected bool _selecionouTef;

    #region Fields
    private readonly ISessaoService _sessaoService;
    /// <summary>
    /// One-shot guards so each check started from CallBack runs at most once per sale;
    /// ReiniciarVariaveis and FecharMethod reset them, and VerificarCashback clears its own guard
    /// to run again after a donation.
    /// </summary>
    protected bool VerificouComissaoGarcom;
    protected bool VerificouCashback;
    protected bool VerificouMesaContaCredito;
    protected bool VerificouPagamentoIfood;

    /// <summary>
    /// Set when Load opens the payment-method promotion panel, so the next Load goes on to CallBack
    /// instead of opening it again; cleared on a BIN mismatch, by ReiniciarVariaveis, by
    /// FecharMethod or through SetarNavegouPainelPromocaoScanntechMeioPagamento.
    /// </summary>
    private bool _navegouPainelPromocaoScanntechMeioPagamento;

    #endregion

    #region Properties
    public IDictionary<Impressora, IEnumerable<string>> ImpressosPedido { get; protected set; } =
        new Dictionary<Impressora, IEnumerable<string>>();

    /// <summary>
    /// Builds the panel with no services, selectors or commands, so _sessaoService, SeletorEsquerdo
    /// and EmissorService stay null unless a derived type sets what it needs.
    /// </summary>
    public PainelTotalizacaoBase()
    {
    }

    /// <summary>
    /// Second selector, used here only to send the left-hand side all the way back when an operator
    /// without permission refuses the commission surcharge.
    /// </summary>
    protected readonly Seletor<IPainel> SeletorEsquerdo;

    /// <summary>
    /// Filled in Load from the output configuration and read by EspecieVisivel; it is null until
    /// the first Load.
    /// </summary>
    private List<EspeciePagamentoVisivel> _especiesVisiveis;

    /// <summary>
    /// Wires the keyboard commands: Enter and D are enabled only while the paid sum is below
    /// Subtotal, and Plus and Minus only while the typed value is above zero.
    /// </summary>
    public PainelTotalizacaoBase(IEmissorService emissorService, ISessaoService sessaoService, Seletor<IPainel> seletor, Seletor<IPainel> seletorEsquerdo) : base(seletor)
    {
      SeletorEsquerdo = seletorEsquerdo;
      _sessaoService = sessaoService;

      EmissorService = emissorService;
      EnterCommand = new DelegateCommand(() =>
      {
        // The selected item's positioning code is passed only so that AdicionarItem can check its
        // visibility.
        AdicionarItem(Lista.ItemSelecionado.EspeciePagamentoPosicionar);
      }, PodePagar);
      DCommand = new DelegateCommand(() =>
      {
        // Moves the selection to the item with positioning code 1 before adding, so D always posts
        // to that item whatever was selected.
        Lista.Posicionar(x => x.EspeciePagamentoPosicionar == 1);
        this.AdicionarItem(1);
      }, PodePagar);
      PlusCommand = new DelegateCommand(() => this.AplicarAcrescimo(), PodeAplicarDescontoAcrescimo);
      MinusCommand = new DelegateCommand(() => this.AplicarDesconto(), PodeAplicarDescontoAcrescimo);
      // Panel width follows the main window: 600 when it is at least 1280 wide, otherwise 410.
      Width = (Application.Current.MainWindow.ActualWidth >= 1280) ? 600 : 410;
    }

    public IEmissorService EmissorService { get; protected set; }

    /// <summary>
    /// Rebuilt on every read: two fixed shortcut texts followed by the Especie text of each payment
    /// item, in list order.
    /// </summary>
    public IReadOnlyCollection<string> Atalhos =>
        new List<string>
        {
          "[ End ] Acionar gaveta",
          "[ Esc ] Cancelar totalização"
        }.Concat(this.Lista.Itens.Select(x => x.Especie)).ToList();


    public Lista<IMoeda> Moedas
    {
      get => GetProperty(() => Moedas);
      set => SetProperty(() => Moedas, value);
    }


    /// <summary>
    /// Read-only wrapper over the live list, so messages added or removed later are visible through
    /// it.
    /// </summary>
    public IReadOnlyCollection<IMensagemPromocional> MensagensPromocionais =>
        new ReadOnlyCollection<IMensagemPromocional>(_mensagensPromocionais);


    /// <summary>
    /// Set in CallBack to the document subtotal plus any surcharge or discount value;
    /// OnAcrescimoDescontoChanged and the percentage mode of ObterValorDescontoAcrescimo start from
    /// it.
    /// </summary>
    public decimal TotalBruto { get; protected set; }


    public decimal Subtotal
    {
      get => GetProperty(() => Subtotal);
      protected set => SetProperty(() => Subtotal, value);
    }
    /// <summary>
    /// Setting Troco pushes the amount into every currency, notifies Moedas and recomputes
    /// RestaTroco, which can start finalization, so each AtualizarTotal call can end the sale.
    /// </summary>
    public decimal Troco
    {
      get => GetProperty(() => Troco);
      protected set
      {
        SetProperty(() => Troco, value);

        foreach (var moeda in Moedas.Itens)
          moeda.SetarValor(Troco);

        RaisePropertyChanged(() => Moedas);

        OnTrocoChanged();
      }
    }

    public string ObservacaoFormaPagamento
    {
      get => GetProperty(() => ObservacaoFormaPagamento);
      set => SetProperty(() => ObservacaoFormaPagamento, value);
    }

    /// <summary>
    /// "TROCO" only when Lista.Numero is above zero and the paid sum reaches Subtotal; for example,
    /// with a subtotal of 50, a paid sum of 60 gives TROCO and 30 gives RESTA.
    /// </summary>
    private void OnTrocoChanged() =>
        RestaTroco = Lista.Numero > 0 && (this.Lista.Itens.Sum(x => x.Valor) >= this.Subtotal) ? "TROCO" : "RESTA";

    public string RestaTroco
    {
      get => GetProperty(() => RestaTroco);
      // The DevExpress SetProperty callback runs only when the value actually changes, so repeated
      // TROCO values do not finalize twice.
      protected set => SetProperty(() => RestaTroco, value, () => OnRestaTrocoChanged(this.RestaTroco));
    }

    /// <summary>
    /// IniciouFinalizacao is set before the virtual finalize so that PodeVoltar returns false while
    /// the document is being closed.
    /// </summary>
    private void OnRestaTrocoChanged(string restaTroco)
    {
      if (restaTroco != "TROCO")
        return;

      IniciouFinalizacao = true;
      FinalizarDocumentoFiscal();
    }

    /// <summary>
    /// Excess given on a voucher item over the remaining amount, filled in AdicionarItem and passed
    /// with the payments in TerminarFinalizacaoDocumentoFiscal.
    /// </summary>
    public decimal ContraVale { get; set; }

    public ValePresenteDto ContraValePresente { get; set; }

    /// <summary>
    /// Strict comparison: once the paid sum equals Subtotal, the pay commands are disabled.
    /// </summary>
    protected bool PodePagar() =>
        this.Lista.Itens.Sum(x => x.Valor) < this.Subtotal;

    /// <summary>
    /// Same rule as PodePagar, but it also needs an item with positioning code 2 in the list.
    /// </summary>
    protected bool PodePagarCartao()
    {
      return PodePagar() && Lista.Existe(x => x.EspeciePagamentoPosicionar == 2);
    }


    public ICommand DCommand { get; protected set; }

    public ICommand PlusCommand { get; protected set; }
    public ICommand MinusCommand { get; protected set; }


    /// <summary>
    /// Hides the base member and reads the consumer from the fiscal document panel on every access.
    /// </summary>
    public new ConsumidorLocal Consumidor => Seletor.Get<PainelDocumentoFiscal>().Consumidor;

    public double Width
    {
      get => GetProperty(() => Width);
      set => SetProperty(() => Width, value);
    }

    /// <summary>
    /// AdicionarItem sets this to 0 before opening the currency panel and stops if it is still 0
    /// afterwards.
    /// </summary>
    public decimal ValorCalculadoCotacao { get; set; }

    #endregion

    /// <summary>
    /// Each listed code looks up its own visibility entry, and any other code falls back to the
    /// entry for code 1. A missing entry counts as visible: code 24 with no entry gives true, and
    /// code 8 uses code 1's setting.
    /// </summary>
    public bool EspecieVisivel(int codigo) =>
        codigo == 7
            ? _especiesVisiveis.FirstOrDefault(x => x.Codigo.Equals(7))?.Visivel ?? true
            : codigo == 2
            ? _especiesVisiveis.FirstOrDefault(x => x.Codigo.Equals(2))?.Visivel ?? true
            : codigo == 3
            ? _especiesVisiveis.FirstOrDefault(x => x.Codigo.Equals(3))?.Visivel ?? true
            : codigo == 4
            ? _especiesVisiveis.FirstOrDefault(x => x.Codigo.Equals(4))?.Visivel ?? true
            : codigo == 5
            ? _especiesVisiveis.FirstOrDefault(x => x.Codigo.Equals(5))?.Visivel ?? true
            : codigo == 22
            ? _especiesVisiveis.FirstOrDefault(x => x.Codigo.Equals(22))?.Visivel ?? true
            : codigo == 23
            ? _especiesVisiveis.FirstOrDefault(x => x.Codigo.Equals(23))?.Visivel ?? true
            : codigo == 27
            ? _especiesVisiveis.FirstOrDefault(x => x.Codigo.Equals(27))?.Visivel ?? true
            : codigo == 28
            ? _especiesVisiveis.FirstOrDefault(x => x.Codigo.Equals(28))?.Visivel ?? true
            : codigo == 14
            ? _especiesVisiveis.FirstOrDefault(x => x.Codigo.Equals(14))?.Visivel ?? true
            : codigo == 13
            ? _especiesVisiveis.FirstOrDefault(x => x.Codigo.Equals(13))?.Visivel ?? true
            : codigo == 25
            ? _especiesVisiveis.FirstOrDefault(x => x.Codigo.Equals(25))?.Visivel ?? true
            : codigo == 24
            ? _especiesVisiveis.FirstOrDefault(x => x.Codigo.Equals(24))?.Visivel ?? true
            : codigo == 26
            ? _especiesVisiveis.FirstOrDefault(x => x.Codigo.Equals(26))?.Visivel ?? true
            : codigo == 11
            ? _especiesVisiveis.FirstOrDefault(x => x.Codigo.Equals(11))?.Visivel ?? true
            : codigo == 29
            ? _especiesVisiveis.FirstOrDefault(x => x.Codigo.Equals(29))?.Visivel ?? true
            : _especiesVisiveis.FirstOrDefault(x => x.Codigo.Equals(1))?.Visivel ?? true;

    /// <summary>
    /// Receives one payment value for the selected item: the typed amount, or the remaining amount
    /// when the input is empty. After the per-species checks it calls SomarValor and ends in
    /// AtualizarTotal.
    /// </summary>
    public virtual void AdicionarItem(int especie)
    {
      // The parameter is used only for this visibility gate; the value is always posted to
      // Lista.ItemSelecionado.
      if (!EspecieVisivel(especie))
        return;

      // Rejects a nested or repeated call while one is running; the outer finally clears the flag
      // on every exit, including early returns.
      if (IniciouRecebimentoDeValores) return;

      IniciouRecebimentoDeValores = true;

      try
      {
        if (Lista?.ItemSelecionado is null)
          return;

        // A BIN captured for a promotion that depends on the payment method only fits card items.
        // Any other item undoes the promotion, clears the BIN and navigation flag and goes back so
        // the operator restarts finalization.
        if (!HelperString.IsNullOrEmpty(BinInformado) && !(Lista.ItemSelecionado is ICartao))
        {
          DialogoFactory.MostrarDialogoConfirma("Desconto da promoção Scanntech será removido pois é condicionada a forma de pagamento.\nReinicie a finalização da venda!");

          Seletor.Get<PainelDocumentoFiscal>()?.PreDocumentoFiscal.DesfazerAplicacaoPromocoesScanntech();
          _navegouPainelPromocaoScanntechMeioPagamento = false;
          BinInformado = null;
          this.Seletor.Voltar();
          return;
        }

        // Empty input is filled with Troco, which before full payment holds the remaining amount:
        // with a subtotal of 100 and 30 already paid, the text becomes 70.00.
        var preencheuComTroco = false;
        if (this.Informacao.TextoToDecimal == 0)
        {
          this.Informacao.Texto = Troco.ToString("n2");
          preencheuComTroco = true;
        }

        // Cash with foreign currencies configured first goes through the currency panel, using the
        // typed value as the base.
        if (Lista.ItemSelecionado is IDinheiro && Moedas.Numero > 0)
        {
          ValorCalculadoCotacao = 0;

          Seletor.Get<PainelMoeda>().SetarMoedas(Moedas.Itens);
          Seletor.Get<PainelMoeda>().SetarValor(this.Informacao.TextoToDecimal);

          this.Seletor.Selecionar<PainelMoeda, PainelTotalizacaoEmissorBase>();

          // A value still at 0 after the currency panel means nothing was confirmed, so nothing is
          // posted.
          if (ValorCalculadoCotacao == 0)
            return;

          // When the amount came from Troco, the remaining amount in local currency is kept
          // instead of the converted figure.
          if (preencheuComTroco)
            ValorCalculadoCotacao = Troco;

          this.Informacao.Texto = HelperDecimal.FormatarCampoValor(ValorCalculadoCotacao, 2, 0, false);
        }


        // A term sale needs an identified customer, so with no consumer or a generic Consumidor
        // the customer search runs; that can change Subtotal through a price-table recalculation.
        if (Lista.ItemSelecionado is IPrazo)
        {
          if (Seletor.Get<PainelDocumentoFiscal>().Consumidor is null ||
              Seletor.Get<PainelDocumentoFiscal>().Consumidor.Pessoa is MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Consumidor)
          {
            var subtotalAnterior = this.Subtotal;
            var valorInformado = this.Informacao.TextoToDecimal;

            Seletor.Selecionar<PainelBuscaConsumidor, PainelTotalizacaoEmissorBase>();

            // After the search: with cashback used and a typed value above the new subtotal, the
            // text is cleared so the remaining amount is used. After a recalculation, a value
            // equal to the old subtotal is also cleared, and any other value stops with a request
            // to finalize again. Otherwise the typed value is written back.
            if (UtilizouCashback && valorInformado > this.Subtotal)
            {
              this.Informacao.Texto = "0";
            }
            else if (Seletor.Get<PainelDocumentoFiscal>().RecalculouPrecoTabelaPreco)
            {
              if (subtotalAnterior == valorInformado)
              {
                this.Informacao.Texto = "0";
              }
              else
              {
                DialogoFactory.MostrarDialogoConfirma("O subtotal foi recalculado, finalize novamente!");
                RecuperarFoco();
                return;
              }
            }
            else
            {
              this.Informacao.Texto = valorInformado.ToString("n2");
            }
          }

          // Whatever the customer path did to the selection, the value then goes to the item with
          // positioning code 3.
          Lista.Posicionar(x => x.EspeciePagamentoPosicionar == 3);
        }

        // Worked case: subtotal 100, paid 40, typed 70 gives a remaining 60, a received 70 and
        // valorInvalido true, meaning 10 of change would result.
        var totalPago = this.Lista.Itens.Sum(x => x.Valor);
        var valorRestante = this.Subtotal - totalPago;

        var valorRecebido = this.Informacao.TextoToDecimal == 0
            ? valorRestante
            : this.Informacao.TextoToDecimal;

        var valorInvalido =
            (valorRecebido > this.Subtotal - this.Lista.Itens.Sum(x => x.Valor));

        // Digital wallet amounts can never exceed what is still owed.
        if (Lista.ItemSelecionado is ICarteiraDigital && valorInvalido)
        {
          DialogoFactory.MostrarDialogoConfirma("Operação com carteira digital deve ser limitada ao saldo restante a pagar");
          return;
        }

        // For anything other than cash, card or code 7, producing change needs the operator's
        // confirmation.
        if (HelperObject.IsNot<IDinheiro>(Lista.ItemSelecionado) && HelperObject.IsNot<ICartao>(Lista.ItemSelecionado) && Lista.ItemSelecionado.EspeciePagamento.Codigo != 7 &&
            valorInvalido)
        {
          if (DialogoFactory.MostrarDialogoSimNao("Detectado a existência de troco para espécie de recebimento diferente de Dinheiro. Continuar?") !=
              MessageBoxResult.Yes)
            return;
        }

        // For vouchers the excess becomes ContraVale (remaining 60, received 70 gives 10), and a
        // detailed voucher computes its own paid share from the typed text and the remaining
        // amount.
        if (Lista.ItemSelecionado is IVale || Lista.ItemSelecionado is IValeDetalhado)
        {
          var rest = valorRecebido > (this.Subtotal - this.Lista.Itens.Sum(x => x.Valor));
          ContraVale = rest ? ((this.Subtotal - this.Lista.Itens.Sum(x => x.Valor) - valorRecebido) * -1M) : 0;
          HelperObject.ToDo<IValeDetalhado>(this.Lista.ItemSelecionado, v => v.CalcularValorPago(this.Informacao.TextoToDecimal, valorRestante));
        }

        // POS terminal items and code 7 are capped at the remaining amount.
        if ((Lista.ItemSelecionado is ITerminalPos || Lista.ItemSelecionado.EspeciePagamento.Codigo == 7) && valorInvalido)
        {
          DialogoFactory.MostrarDialogoConfirma("Operação é limitada ao saldo restante a pagar");
          return;
        }

        try
        {
          // Card and wallet payments disable the panel before SomarValor, so it stays locked while
          // a derived type reports a TEF transaction in progress.
          if (Lista.ItemSelecionado is ICartao || Lista.ItemSelecionado is ICarteiraDigital)
          {
            _selecionouTef = true;
            Habilitado = false;
          }

          var valor = valorRecebido;

          Lista.ItemSelecionado.SomarValor(valor);
        }
        catch (Exception ex)
        {
          HelperException.ShowLastException(ex);
        }
        finally
        {
          // The base TransacaoTefEmAndamento returns false, so here the panel is always
          // re-enabled.
          if (!TransacaoTefEmAndamento())
            HabilitarPainel();
        }
      }
      finally
      {
        // Runs on every exit path, so totals and Troco are refreshed even after a validation
        // return.
        IniciouRecebimentoDeValores = false;
        AtualizarTotal();
      }
    }

    /// <summary>
    /// Hook for derived types that run TEF; returning true keeps the panel disabled after
    /// AdicionarItem.
    /// </summary>
    protected virtual bool TransacaoTefEmAndamento()
    {
      return false;
    }

    public void HabilitarPainel()
    {
      Habilitado = true;
      RecuperarFoco();
    }

    public bool Habilitado
    {
      get => GetProperty(() => Habilitado);
      set => SetProperty(() => Habilitado, value);
    }

    /// <summary>
    /// Used as CanExecute for Plus and Minus; as a side effect, a non-positive value clears the
    /// input each time the command state is queried.
    /// </summary>
    private bool PodeAplicarDescontoAcrescimo()
    {
      var podeAplicar = Informacao.TextoToDecimal > 0;

      if (!podeAplicar)
        Informacao.Limpar();

      return podeAplicar;
    }

    /// <summary>
    /// Applies a surcharge after a permission check, where a null result means no authorization.
    /// The authorization is recorded on the pre-document before the remaining checks, so it stays
    /// even when the surcharge is then rejected.
    /// </summary>
    public void AplicarAcrescimo(decimal valorAcrescimo = 0)
    {
      var permissaoDoMaiorDesconto = _sessaoService.VerificarPermissao<PontoDeVenda, PermitirDescontoAcrescimo>();
      if (permissaoDoMaiorDesconto == null)
        return;

      Seletor.Get<PainelDocumentoFiscal>()?.PreDocumentoFiscal?.AdicionarAutorizacao(permissaoDoMaiorDesconto);

      if (TotalIcmsDesonerado > 0)
      {
        DialogoFactory.MostrarDialogoConfirma("Acréscimo não pode ser aplicado na totalização da venda que possui ICMS desonerado");
        return;
      }

      // An explicit positive argument takes priority over the typed or percentage value.
      var valorAcrescimoDescontoInformado = valorAcrescimo > 0
          ? valorAcrescimo
          : ObterValorDescontoAcrescimo();

      // somente permite descontos possíveis
      if (valorAcrescimoDescontoInformado >= Subtotal || valorAcrescimoDescontoInformado <= decimal.Zero)
      {
        PainelMensagem.AlterarMensagemTimerComRetornoDaMensagemAnterior("Acréscimo inválido", 5);
        Informacao.Limpar();
        return;
      }

      // se possuir promocão Scanntech ativa na venda não pode aplicar acréscimo
      if (Seletor.Get<PainelDocumentoFiscal>()?.PreDocumentoFiscal.Itens.Any(x => x.AplicouPromocaoScanntech) == true)
      {
        PainelMensagem.AlterarMensagemTimerComRetornoDaMensagemAnterior("Acréscimo inválido pois possui promoção Scanntech ativada na venda", 5);
        Informacao.Limpar();
        return;
      }

      // Merges with an existing adjustment. A discount is netted: discount 10 with surcharge 4
      // leaves a discount of 6, and with surcharge 15 leaves a surcharge of 5. An existing
      // surcharge adds up: 5 plus 3 gives 8.
      if (PossuiAcrescimoDesconto)
      {
        if (this.AcrescimoDesconto.Sigla.Equals("d"))
        {
          var valor = valorAcrescimoDescontoInformado - this.AcrescimoDesconto.Valor;
          AcrescimoDesconto = valor < 0
              ? Desconto.Criar().ComValor(valor * -1).ComAutorizacao(permissaoDoMaiorDesconto)
              : Acrescimo.Criar().ComValor(valor).ComAutorizacao(permissaoDoMaiorDesconto);

          return;
        }

        var soma = this.AcrescimoDesconto.Valor + valorAcrescimoDescontoInformado;
        AcrescimoDesconto = Acrescimo.Criar().ComValor(soma).ComAutorizacao(permissaoDoMaiorDesconto);
        return;
      }

      this.AcrescimoDesconto = Acrescimo.Criar().ComValor(valorAcrescimoDescontoInformado).ComAutorizacao(permissaoDoMaiorDesconto);
    }


    /// <summary>
    /// Surcharge with a supplied authorization and no permission prompt or promotion check; it
    /// replaces any current adjustment instead of merging, and marks the commission as subsidized.
    /// The commission dialog calls it with a null authorization.
    /// </summary>
    public void SomarAcrescimo(decimal valorAcrescimo, AutorizacaoDto autorizacao)
    {
      if (TotalIcmsDesonerado > 0)
      {
        DialogoFactory.MostrarDialogoConfirma("Acréscimo não pode ser aplicado na totalização da venda que possui ICMS desonerado");
        return;
      }

      var valorAcrescimoDescontoInformado = valorAcrescimo > 0
          ? valorAcrescimo
          : ObterValorDescontoAcrescimo();

      // somente permite descontos possíveis
      if (valorAcrescimoDescontoInformado >= Subtotal || valorAcrescimoDescontoInformado <= 0)
      {
        PainelMensagem.AlterarMensagemTimerComRetornoDaMensagemAnterior("Acréscimo inválido", 5);
        Informacao.Limpar();
        return;
      }

      this.AcrescimoDesconto = Acrescimo.Criar().ComValor(valorAcrescimoDescontoInformado).ComAutorizacao(autorizacao);
      Seletor.Get<PainelDocumentoFiscal>()?.PreDocumentoFiscal.SetarComissaoSubsidiada(true);
    }


    /// <summary>
    /// Applies a discount and returns true when one was set. A true descontoPrioritario, used by
    /// cashback, lets an over-limit value through with only a notice. Otherwise exceeding the limit
    /// needs the operator's consent and an authorization for selling above the discount limit.
    /// </summary>
    public bool AplicarDesconto(bool descontoPrioritario = false)
    {
      var autorizacoesUsuario = _sessaoService.VerificarPermissao<PontoDeVenda, PermitirDescontoAcrescimo>();
      if (autorizacoesUsuario is null)
        return false;

      Seletor.Get<PainelDocumentoFiscal>()?.PreDocumentoFiscal?.AdicionarAutorizacao(autorizacoesUsuario);

      // verifica se a venda possui icms desonerado
      if (TotalIcmsDesonerado > 0)
      {
        DialogoFactory.MostrarDialogoConfirma(
            "Desconto não pode ser aplicado na totalização da venda que possui ICMS desonerado");
        return false;
      }

      var valorAcrescimoDescontoInformado = ObterValorDescontoAcrescimo();

      // Default limit comes from the document panel and is replaced below when the user has a
      // percentage limit.
      var limiteDesconto = Seletor.Get<PainelDocumentoFiscal>()!.ValorLimiteDesconto;
      var produtos = Seletor.Get<PainelDocumentoFiscal>().PreDocumentoFiscal.Itens.Where(x => x.Ativo);
      var valorDescontoVenda = produtos.Sum(x => x.Desconto);

      // Only a current discount counts against the limits; a surcharge here adds nothing.
      var totalDescontoEsseItem = 0M;
      if (this.PossuiAcrescimoDesconto)
      {
        var acrescimoDesconto = this.AcrescimoDesconto;
        if (acrescimoDesconto.Sigla.Equals("d"))
          totalDescontoEsseItem += acrescimoDesconto.Valor;
      }

      var limiteUsuario = DadosSistema.LimiteDescontoUsuario;
      // Both caps are net of the current totalization discount and the item discounts. With active
      // items at 100 and 50, a user limit of 10% gives 15, and product limits of 5% and 40% give
      // 25. With discounts of 2 and 3 already applied these become 10 and 20, so the limit is 20.
      var valorMaximoDescontoDoUsuario = produtos.Sum(x => x.TotalBruto * limiteUsuario / 100) - totalDescontoEsseItem - valorDescontoVenda;

      var valorMaximoDescontoDosProdutos = Seletor.Get<PainelDocumentoFiscal>()!.PreDocumentoFiscal.Itens
          .Where(x => x.Ativo).Sum(x => (x.TotalBruto * x.LimiteDesconto) / 100) - totalDescontoEsseItem - valorDescontoVenda;

      if (limiteUsuario > 0)
        limiteDesconto = valorMaximoDescontoDoUsuario > valorMaximoDescontoDosProdutos ? valorMaximoDescontoDoUsuario : valorMaximoDescontoDosProdutos;

      // somente permite descontos possíveis
      if (Subtotal < valorAcrescimoDescontoInformado || valorAcrescimoDescontoInformado <= 0 || valorAcrescimoDescontoInformado > limiteDesconto)
      {
        var continuar = false;
        if (descontoPrioritario)
        {
          DialogoFactory.MostrarDialogoConfirma("Atenção! Desconto de cashback ultrapassa o limite de desconto, porém, ele é prioritário.");
          // A priority discount stamps every item, active or not, with an above-limit
          // authorization in the current user's name.
          foreach (var itemDocumentoFiscal in Seletor.Get<PainelDocumentoFiscal>().PreDocumentoFiscal?.Itens)
          {
            itemDocumentoFiscal.Autorizacao = new AutorizacaoDto
            {
              Data = DateTime.Now,
              Direito = DireitoProjection.ProjectedAsDto(new PermitirVenderAcimaDoLimiteDeDesconto()),
              NomeUsuario = DadosSistema.NomeUsuario
            };
          }

          continuar = true;
        }
        else
        {
          var aceitarLimite =
              DialogoFactory.MostrarDialogoSimNaoInformacaoOculta(
                  $"Limite de desconto máximo para a venda é de: {HelperDecimal.FormatarCampoValor(limiteDesconto, 2, 0, false)}",
                  "Limite de desconto atingido. Continuar?");
          if (aceitarLimite.Equals(MessageBoxResult.Yes))
          {
            var autorizacaoLimite =
                _sessaoService.VerificarPermissao<MovimentacaoSaida, PermitirVenderAcimaDoLimiteDeDesconto>();

            Seletor.Get<PainelDocumentoFiscal>()?.PreDocumentoFiscal?.AdicionarAutorizacao(autorizacoesUsuario);

            if (HelperObject.IsNotNull(autorizacaoLimite))
            {
              // The limit is recomputed with the authorizer's percentage over active items and net
              // of existing discounts. The discount then continues when the authorizer's right is
              // a real one (not DireitoDtoNull) or the new limit covers the value.
              limiteDesconto = produtos
                  .Sum(x => x.TotalBruto * autorizacaoLimite.LimiteDesconto / 100) - totalDescontoEsseItem - valorDescontoVenda;

              if (!((autorizacaoLimite.Direito).GetType() == typeof(DireitoDtoNull)) || limiteDesconto >= valorAcrescimoDescontoInformado)
              {
                if ((autorizacaoLimite.Direito).GetType() != typeof(DireitoDtoNull))
                {
                  foreach (var itemDocumentoFiscal in Seletor.Get<PainelDocumentoFiscal>().PreDocumentoFiscal?.Itens)
                  {
                    itemDocumentoFiscal.Autorizacao = new AutorizacaoDto
                    {
                      Data = DateTime.Now,
                      Direito = DireitoProjection.ProjectedAsDto(new PermitirVenderAcimaDoLimiteDeDesconto()),
                      NomeUsuario = DadosSistema.NomeUsuario
                    };
                  }
                }

                continuar = true;
              }
              else
              {
                DialogoFactory.MostrarDialogoConfirma($"Excedido o limite de desconto do usuario informado : {autorizacaoLimite.LimiteDesconto}%");
              }
            }
          }
        }

        // Any path that did not set continuar clears the input and refuses.
        if (continuar == false)
        {
          Informacao.Limpar();
          return false;
        }
      }

      // Sum of active items without a promotion id; the discount must stay strictly below it to be
      // applied.
      var valorProdutosSemDesconto = Seletor.Get<PainelDocumentoFiscal>()?.PreDocumentoFiscal?.Itens?
          .Where(x => x.Ativo && HelperString.IsNullOrEmpty(x.IdPromocaoScanntech)).Sum(a => a.Total);
      if (valorProdutosSemDesconto > ObterValorDescontoAcrescimo())
      {
        decimal valorAuxiliar;
        // Merges with an existing adjustment. A surcharge is netted: surcharge 5 with discount 8
        // leaves a discount of 3, and with discount 2 leaves a surcharge of 3. An existing
        // discount adds up.
        if (this.PossuiAcrescimoDesconto)
        {
          var acrescimoDesconto = this.AcrescimoDesconto;
          if (acrescimoDesconto.Sigla.Equals("a"))
          {
            valorAuxiliar = acrescimoDesconto.Valor - valorAcrescimoDescontoInformado;
            AcrescimoDesconto = valorAuxiliar < 0
                ? Desconto.Criar().ComValor(valorAuxiliar * -1).ComAutorizacao(autorizacoesUsuario)
                : Acrescimo.Criar().ComValor(valorAuxiliar).ComAutorizacao(autorizacoesUsuario);
            return true;
          }

          valorAuxiliar = acrescimoDesconto.Valor + valorAcrescimoDescontoInformado;
          AcrescimoDesconto = Desconto.Criar().ComValor(valorAuxiliar).ComAutorizacao(autorizacoesUsuario);
          return true;
        }

        AcrescimoDesconto = Desconto.Criar().ComValor(ObterValorDescontoAcrescimo()).ComAutorizacao(autorizacoesUsuario);
        return true;
      }

      // When the typed number is exactly 100 and the computed value equals that sum, a discount of
      // 0.01 is set instead of the full amount.
      if (Informacao.TextoToDecimal == 100)
      {
        if (valorProdutosSemDesconto == ObterValorDescontoAcrescimo())
        {
          AcrescimoDesconto = Desconto.Criar().ComValor(new decimal(0.01)).ComAutorizacao(autorizacoesUsuario);
          return true;
        }
      }

      DialogoFactory.MostrarDialogoConfirma(
          "Não pode ser aplicado pois o desconto é maior que a soma dos itens que ainda não possuem desconto");
      Informacao.Limpar();
      return false;
    }

    /// <summary>
    /// Turns the input into an amount truncated to two decimals; in percentage mode the base is
    /// TotalBruto plus the absolute current adjustment. With TotalBruto 200, a current ValorCalculo
    /// of -20 and 10 typed, the result is 220 times 10 over 100, which is 22.00.
    /// </summary>
    public decimal ObterValorDescontoAcrescimo()
    {
      var valorAcrescimoDescontoInformado = Informacao.TextoToDecimal;

      if (!this.Informacao.DescontoAcrescimoPercentual)
        return HelperDecimal.TruncarDuasCasasDecimais(valorAcrescimoDescontoInformado);

      var ajuste = (this.AcrescimoDesconto?.ValorCalculo ?? 0) > 0 ? this.AcrescimoDesconto?.ValorCalculo ?? 0 : (this.AcrescimoDesconto?.ValorCalculo ?? 0) * -1;
      valorAcrescimoDescontoInformado = decimal.Round(((this.TotalBruto + ajuste) *
          Informacao.TextoToDecimal) / 100, 2);

      return HelperDecimal.TruncarDuasCasasDecimais(valorAcrescimoDescontoInformado);
    }

    /// <summary>
    /// Each change recomputes Subtotal and runs AtualizarTotal through OnAcrescimoDescontoChanged.
    /// </summary>
    public AcrescimoDesconto AcrescimoDesconto
    {
      get => GetProperty(() => this.AcrescimoDesconto);
      set => SetProperty(() => this.AcrescimoDesconto, value, OnAcrescimoDescontoChanged);
    }

    /// <summary>
    /// An adjustment whose Valor is zero counts as absent for merging and discount limits.
    /// </summary>
    public bool PossuiAcrescimoDesconto =>
        HelperObject.IsNotNull(this.AcrescimoDesconto) && this.AcrescimoDesconto.Valor > 0;

    private void OnAcrescimoDescontoChanged()
    {
      // With a null AcrescimoDesconto the lifted sum is null, so Subtotal becomes 0 rather than
      // TotalBruto.
      this.Subtotal = (this.TotalBruto + this.AcrescimoDesconto?.ValorCalculo) ?? 0;

      AtualizarTotal();
    }

    /// <summary>
    /// Entry point when the panel opens. It enables the panel and loads species visibility, then
    /// either goes straight to CallBack or first shows the payment-method promotion panel, which
    /// receives CallBack to continue later.
    /// </summary>
    public override void Load()
    {
      HabilitarPainel();

      _especiesVisiveis = new List<EspeciePagamentoVisivel>();
      if (DadosSistema.ConfiguracaoDto != null)
        _especiesVisiveis.AddRange(DadosSistema.ConfiguracaoDto.Saida.ListaEspeciePagamentoVisivel.Valor.OfType<EspeciePagamentoVisivel>());


      // With no TEF type configured (the enum default) or an ECF emitter, promotions that depend
      // on the payment method are skipped.
      if ((DadosSistema.ObterConfiguracaoClient()?.ObterConfiguracao()?.Tef?.Tipo ?? default(TipoTef)) == default(TipoTef) ||
          EmissorService is IEcfService)
      {
        CallBack();
        return;
      }

      var promocoesScanntechMeioPagamento = Seletor.Get<PainelDocumentoFiscal>()?.PreDocumentoFiscal
        ?.RetornarPromocoesScanntechMeioPagamento();
      if (!_navegouPainelPromocaoScanntechMeioPagamento && promocoesScanntechMeioPagamento != null && promocoesScanntechMeioPagamento.Any())
      {
        // Distinct barcodes of active items with a barcode, matched below against every product
        // barcode in the promotion conditions.
        var codigosBarrasItensPreDocumento = Seletor.Get<PainelDocumentoFiscal>()
                  ?.PreDocumentoFiscal.Itens.Where(x => x.Ativo && !string.IsNullOrEmpty(x.ProdutoServicoLocal.Barras))
                  .Select(a => a.ProdutoServicoLocal.Barras).GroupBy(b => b).Select(b => b.Key).ToList() ?? new List<string>();

        var codigosBarrasPromocoesElegiveis = promocoesScanntechMeioPagamento
                  .SelectMany(x => x.Detalhe.Condicao.Itens.SelectMany(y => y.Produtos.Select(z => z.CodigoBarras)));

        // No shared barcode means no promotion can apply, so payment starts directly.
        if (codigosBarrasItensPreDocumento?.Intersect(codigosBarrasPromocoesElegiveis)?.Any() != true)
        {
          CallBack();
          return;
        }

        // Resets the eligible list before navigating, so CallBack processes only what the
        // promotion panel selects.
        PromocoesScanntechElegiveis = new List<PromocaoScanntech>();
        _navegouPainelPromocaoScanntechMeioPagamento = true;
        Seletor.Get<PainelPromocaoScanntechMeioPagamento>().SetarPromocoesScanntechMeioPagamento(promocoesScanntechMeioPagamento);
        Seletor.Get<PainelPromocaoScanntechMeioPagamento>().SetarCallBack(CallBack);
        Seletor.Selecionar<PainelPromocaoScanntechMeioPagamento, PainelTotalizacaoBase>();
        return;
      }

      CallBack();
    }

    /// <summary>
    /// These setters store what AdicionarItem and CallBack read: eligible promotions, the card BIN,
    /// which makes AdicionarItem refuse non-card items, and the debit flag.
    /// </summary>
    public void SetarMeioPagamentoElegivelParaPromocao(IList<PromocaoScanntech> promocoesScanntechElegiveis)
    {
      PromocoesScanntechElegiveis = promocoesScanntechElegiveis;
    }

    public void SetarBinInformado(string bin)
    {
      BinInformado = bin;
    }

    public void SetarDebito(bool debito)
    {
      Debito = debito;
    }

    public IList<PromocaoScanntech> PromocoesScanntechElegiveis { get; set; }
    public string BinInformado { get; set; }
    public bool Debito { get; set; }

    /// <summary>
    /// Prepares a sale for payment. Promotions are processed first, so the document subtotal
    /// already reflects them when it is copied into Subtotal and TotalBruto.
    /// </summary>
    private void CallBack()
    {
      Seletor.Get<PainelDocumentoFiscal>()?.PreDocumentoFiscal?.ProcessarPromocoesScanntech(PromocoesScanntechElegiveis);

      // Currencies are rebuilt from the system list on every call, with no value until Troco is
      // set.
      Moedas = new Lista<IMoeda>();
      foreach (var m in DadosSistema.Moedas)
        this.Moedas.Adicionar(Moeda.Criar().ComDescricao(m.Descricao).ComCotacao(m.Cotacao).Build());

      if (Seletor.Get<Interfaces.IPainelDocumentoFiscal>() is { } painelDocumentoFiscal)
        this.Subtotal = this.TotalBruto = painelDocumentoFiscal.Subtotal + (this.AcrescimoDesconto?.ValorCalculo ?? 0);

      // Species are added only to an empty list, so a repeated CallBack keeps the items already
      // built.
      if (Lista.Itens.Any() == false)
        AdicionarEspeciesPagamento();

      AdicionarMensagemPromocional(OperadorMensagemPromocional.Criar().ComOperador(_sessaoService.Sessao.NomeUsuario));

      Lista.PosicionarNoPrimeiro();
      AtualizarTotal();

      // The one-shot checks run after the first AtualizarTotal, so they see a current Subtotal and
      // Troco.
      VerificarComissaoGarcom();

      VerificarCashback();

      VerificarMesaContaCredito();

      // A discount or other expenses already on the pre-document become the totalization
      // adjustment; when both are positive, the surcharge wins because it is assigned last. Other
      // expenses are then zeroed on the document so they are not counted twice.
      if (Seletor.Get<PainelDocumentoFiscal>()?.PreDocumentoFiscal.Desconto > 0)
      {
        this.AcrescimoDesconto = Desconto.Criar().ComValor(Seletor.Get<PainelDocumentoFiscal>()?.PreDocumentoFiscal.Desconto ?? 0);
      }

      if (Seletor.Get<PainelDocumentoFiscal>()?.PreDocumentoFiscal.OutrasDespesas > 0)
      {
        this.AcrescimoDesconto = Acrescimo.Criar().ComValor(Seletor.Get<PainelDocumentoFiscal>()?.PreDocumentoFiscal.OutrasDespesas ?? 0);
        Seletor.Get<PainelDocumentoFiscal>()?.PreDocumentoFiscal.SetarOutrasDespesas(0);
      }

      this.ObservacaoFormaPagamento = Seletor.Get<PainelDocumentoFiscal>()?.PreDocumentoFiscal.ObservacaoFormaPagamento;

      PosicionarPagamentoIfood();

      this.Informacao?.ControlarFoco();
    }

    /// <summary>
    /// Runs once per sale and only fills the input for the first iFood payment; the operator still
    /// confirms it.
    /// </summary>
    private void PosicionarPagamentoIfood()
    {
      if (VerificouPagamentoIfood)
        return;

      VerificouPagamentoIfood = true;

      var pagamentoIfood = Seletor.Get<PainelDocumentoFiscal>()?.PreDocumentoFiscal?.PagamentosIfood?.FirstOrDefault();
      // Skipped when there is no such payment, it is not positive, or anything has already been
      // paid.
      if (HelperObject.IsNull(pagamentoIfood) || pagamentoIfood.Valor <= 0 || Lista.Itens.Sum(x => x.Valor) > 0)
        return;

      var especie = ObterEspeciePagamentoIfood(pagamentoIfood.Metodo);
      if (!Lista.Itens.Any(x => x.EspeciePagamentoPosicionar == especie))
        return;

      // For cash with TrocoPara above the remaining amount, TrocoPara is typed so change results:
      // remaining 80 and TrocoPara 100 gives 100, leaving 20 of change. Otherwise the smaller of
      // payment and remaining is used, so 90 against 80 gives 80.
      var valorRestante = Math.Max(Subtotal - Lista.Itens.Sum(x => x.Valor), 0);
      var valorQueSeraLancado = especie == 1 && pagamentoIfood.TrocoPara > valorRestante
          ? pagamentoIfood.TrocoPara
          : Math.Min(pagamentoIfood.Valor, valorRestante);

      Lista.Posicionar(x => x.EspeciePagamentoPosicionar == especie);
      Informacao.Texto = HelperDecimal.FormatarCampoValor(valorQueSeraLancado, 2, 0, false);
    }

    /// <summary>
    /// Matching ignores case and surrounding spaces; a null or unknown method gives 0, which is
    /// then looked up like any other positioning code.
    /// </summary>
    private static int ObterEspeciePagamentoIfood(string metodo) =>
      metodo?.Trim().ToUpperInvariant() switch
      {
        "CASH" => 1,
        "CREDIT" => 7,
        "DEBIT" => 7,
        "FOOD_VOUCHER" => 5,
        "MEAL_VOUCHER" => 5,
        "DIGITAL_WALLET" => 7,
        "WALLET" => 7,
        "PIX" => 24,
        _ => 0
      };

    /// <summary>
    /// Offers the customer's cashback once per sale: use it as a discount, decline it, or donate it
    /// (the OK result). It is offered only when the truncated balance is positive, the
    /// configuration asks for it and the balance reaches the configured threshold.
    /// </summary>
    private void VerificarCashback()
    {
      try
      {
        if (VerificouCashback)
          return;

        var totalCashback = HelperDecimal.TruncarDuasCasasDecimais(Consumidor?.TotalCashback ?? 0);
        if (totalCashback <= 0 || !DadosSistema.ConfiguracaoDto.Saida.SolicitarUtilizarCashbackAcimaValorEstipuladoDocumentoFiscal.Valor ||
            totalCashback < DadosSistema.ConfiguracaoDto.Saida.ValorEstipuladoSolicitarCashbackDocumentoFiscal.Valor)
          return;
        var mensagemAdicionalCashback = string.Empty;
        mensagemAdicionalCashback += $"O total de cashback do cliente é {totalCashback:C2}.\n";
        if (DadosSistema.ConfiguracaoDto.Saida.LimitarUtilizacaoValorCashback.Valor &&
            DadosSistema.ConfiguracaoDto.Saida.PercentualLimiteValorUtilizacaoCashBack.Valor > 0)
        {
          // Limit type 1 takes a percentage of Subtotal and type 2 a percentage of the balance;
          // the result is capped at the balance. A message is shown only when the percentage
          // figure is the binding one.
          switch (DadosSistema.ConfiguracaoDto.Saida.TiposLimiteValorCashback.Valor)
          {
            case 1:
              totalCashback = HelperDecimal.TruncarDuasCasasDecimais(Subtotal * DadosSistema.ConfiguracaoDto.Saida.PercentualLimiteValorUtilizacaoCashBack.Valor / 100);
              break;

            case 2:
              totalCashback = HelperDecimal.TruncarDuasCasasDecimais(totalCashback * DadosSistema.ConfiguracaoDto.Saida.PercentualLimiteValorUtilizacaoCashBack.Valor / 100);
              break;
          }

          if (totalCashback > (Consumidor?.TotalCashback ?? 0))
            totalCashback = Consumidor?.TotalCashback ?? 0;
          else
            mensagemAdicionalCashback +=
                $"Máximo de cashback a ser utilizado nessa compra é {DadosSistema.ConfiguracaoDto.Saida.PercentualLimiteValorUtilizacaoCashBack.Valor}%, " +
                $"correspondente a {totalCashback:C2}.\n";
        }

        // Keeps 0.01 per active item: with Subtotal 10, a cashback of 15 and 3 active items, 9.97
        // is offered.
        if (Subtotal <= totalCashback)
        {
          totalCashback = Subtotal - ((new decimal(0.01) * Seletor.Get<PainelDocumentoFiscal>()?.PreDocumentoFiscal?.Itens?.Where(x => x.Ativo).Count()) ?? 0);
          mensagemAdicionalCashback += $"O valor mínimo do item deverá ser de R$ 0,01.\n";
        }

        var resultadoDialogoCashback = DialogoFactory.MostrarDialogoSimNaoDoar($"{mensagemAdicionalCashback}\nDeseja utilizar o cashback até completar o desconto?");
        // The flag is set before the answer is handled, so a denied permission still counts as
        // checked.
        VerificouCashback = true;

        switch (resultadoDialogoCashback)
        {
          case MessageBoxResult.Yes:
            {
              var permissaoCashback = DadosSistema.AutenticacaoService.Instancia.VerificarPermissao<PontoDeVenda, PermitirDescontarCashback>();
              if (permissaoCashback is null)
                return;

              Seletor.Get<PainelDocumentoFiscal>()?.PreDocumentoFiscal?.AdicionarAutorizacao(permissaoCashback);

              // The amount is typed with three decimals and applied as a priority discount, which
              // bypasses the discount limit.
              Informacao.Texto = HelperDecimal.FormatarCampoValor(totalCashback, 3, 0, false);
              AplicarDesconto(true);
              UtilizouCashback = true;
              ValorCashbackUtilizado = totalCashback;
              Informacao.ControlarFoco();
            }
            break;

          case MessageBoxResult.No:
            {
              Informacao.ControlarFoco();
              UtilizouCashback = false;
              ValorCashbackUtilizado = 0;
            }
            return;

          case MessageBoxResult.OK:
            {
              var pessoasReceptorasDoacaoCashback = DadosSistema.GetService().Canal<IPessoaModuleService,
                  IEnumerable<PessoaDto>>(service => service.ObterPessoasReceptorasDoacaoCashBack());

              if (pessoasReceptorasDoacaoCashback.Any())
              {
                var cashbackTruncado = HelperDecimal.TruncarDuasCasasDecimais(Consumidor?.TotalCashback ?? 0);
                var valorDoacaoCashback = cashbackTruncado;
                // Repeats until the value is above zero and within the available cashback, or the
                // dialog is not confirmed. After a rejected entry the value resets to the full
                // balance: with 12.50 available, typing 20 brings the prompt back at 12.50 with an
                // error line.
                while (true)
                {
                  var mensagemAdicional = "";
                  var cashbackDisponivel = Consumidor == null
                      ? (decimal?)null
                      : HelperDecimal.TruncarDuasCasasDecimais(Consumidor.TotalCashback);
                  if (valorDoacaoCashback != cashbackDisponivel)
                  {
                    valorDoacaoCashback = HelperDecimal.TruncarDuasCasasDecimais(Consumidor?.TotalCashback ?? 0);
                    mensagemAdicional = "Valor informado é inválido!\n\n";
                  }

                  resultadoDialogoCashback = DialogoFactory.MostrarDialogoEntradaDecimal(ref valorDoacaoCashback, "Valor",
                      $"{mensagemAdicional}Informe o valor a ser doado.\nCashback disponivel R$ {cashbackDisponivel:C2}.");

                  if (resultadoDialogoCashback != MessageBoxResult.OK)
                    return;

                  if (valorDoacaoCashback > 0 && valorDoacaoCashback <= cashbackDisponivel)
                    break;
                }

                // A single receiver is used directly; otherwise the operator picks one, and a null
                // pick skips the transfer.
                var pessoaDestino = pessoasReceptorasDoacaoCashback.Count() == 1
                    ? pessoasReceptorasDoacaoCashback.FirstOrDefault()
                    : DialogoFactory.MostrarDialogoComboBox("Selecione uma pessoa para doação do cashback", "Pessoas",
                        pessoasReceptorasDoacaoCashback,
                        "Nome");

                var pessoaOrigem = DadosSistema.GetService().Canal<IPessoaModuleService, PessoaDto>(service => service.ObterPessoaPorId(Consumidor.Pessoa?.Id.ToString()));
                if (HelperObject.IsNotNull(pessoaDestino))
                {
                  TransferirCashback(new TransferenciaCashbackDto
                  {
                    PessoaDestinoReferencia = pessoaDestino,
                    PessoaOrigemReferencia = pessoaOrigem,
                    Valor = valorDoacaoCashback,
                    Doacao = true
                  });
                }
              }
              else
              {
                DialogoFactory.MostrarDialogoConfirma(
                    "Nenhuma pessoa para doação do cashback foi localizada");
              }

              // After refreshing the customer, any cashback left restarts the check recursively so
              // it can still be used or donated.
              Consumidor.AtualizarClienteDto();
              Informacao.ControlarFoco();
              UtilizouCashback = false;

              ValorCashbackUtilizado = 0M;

              if (Consumidor.TotalCashback > decimal.Zero)
              {
                VerificouCashback = false;
                VerificarCashback();
              }

              VerificouCashback = true;
            }
            break;
        }
      }
      catch (Exception e)
      {
        Console.WriteLine(e);
        throw;
      }
    }

    /// <summary>
    /// Transfers cashback after its own permission check and adds a free-text promotional message
    /// naming the recipient. Errors are shown, preferring the inner exception message, and not
    /// rethrown.
    /// </summary>
    public void TransferirCashback(TransferenciaCashbackDto transferenciaCashbackDto)
    {
      try
      {
        var autorizacoesUsuario = DadosSistema.AutenticacaoService.Instancia
            .VerificarPermissao<PontoDeVenda, PermitirTransferirCashback>();
        if (autorizacoesUsuario is null)
          return;

        Seletor.Get<PainelDocumentoFiscal>()
            ?.PreDocumentoFiscal?.AdicionarAutorizacao(autorizacoesUsuario);

        DadosSistema.GetService().Canal<IGestaoCashbackModuleService>(service =>
            service.TransferirCashback(transferenciaCashbackDto));

        Seletor.Get<PainelTotalizacaoBase>().AdicionarMensagemPromocional(TextoLivreMensagemPromocional
            .Criar().ComLinha1($"Cashback doado para {transferenciaCashbackDto.PessoaDestinoReferencia.Nome}"));

        DialogoFactory.MostrarDialogoConfirma("Doação de cashback realizada com sucesso");
      }
      catch (Exception e)
      {
        DialogoFactory.MostrarDialogoConfirma(e.InnerException?.Message ?? e.Message);
      }
    }

    public bool UtilizouCashback
    {
      get => GetProperty(() => UtilizouCashback);
      set => SetProperty(() => UtilizouCashback, value);
    }

    public decimal ValorCashbackUtilizado
    {
      get => GetProperty(() => ValorCashbackUtilizado);
      set => SetProperty(() => ValorCashbackUtilizado, value);
    }

    /// <summary>
    /// Sum over active items only; 0 when there is no document or no items, and any positive value
    /// blocks both surcharge and discount.
    /// </summary>
    public decimal TotalIcmsDesonerado => Seletor.Get<PainelDocumentoFiscal>()?.PreDocumentoFiscal?.Itens?
        .Where(x => x.Ativo).Sum(x => x.ValorIcmsDesonerado) ?? 0;

    /// <summary>
    /// Drops the totalization adjustment and the document tickets only when leaving back to the
    /// fiscal document panel while going back is allowed.
    /// </summary>
    public override void UnLoad()
    {
      if (PodeVoltar() && HelperObject.IsNotNull(AcrescimoDesconto) && Seletor.Painel is PainelDocumentoFiscal)
      {
        this.AcrescimoDesconto = null;
        Seletor.Get<PainelDocumentoFiscal>()?.PreDocumentoFiscal?.LimparTickets();
      }
    }
    /// <summary>
    /// Restaurant or hotel only: groups items with a seller that has a history by seller, product
    /// commission percentage and commission base, then offers the commission and cover charge as a
    /// surcharge.
    /// </summary>
    private void VerificarComissaoGarcom()
    {
      if (!DadosSistema.IsRestauranteOuHotel) return;

      if (VerificouComissaoGarcom ) return;
      var preDocumentoFiscal = Seletor.Get<PainelDocumentoFiscal>().PreDocumentoFiscal;
      var itens = preDocumentoFiscal.Itens.Where(x => HelperObject.IsNotNull(x.Vendedor)
                                                      && HelperObject.IsNotNull(x.Vendedor.PessoaHistorico)).ToList();
      var comissoes = itens.GroupBy(
        g => new
        {
          g.Vendedor.Id,
          g.Vendedor.Nome,
          g.ProdutoServicoLocal.ProdutoServicoHistorico.PercentualComissao,
          BaseCalculoComissao = HelperObject.To<FisicaHistorico>(g.Vendedor.PessoaHistorico).Vendedor.BaseCalculoComissao
        }).Select(arg => new ItemComissaoLocal(arg.Key.Id, arg.Key.Nome, arg.Key.PercentualComissao, arg.Key.BaseCalculoComissao,
        itens.Where(x => HelperObject.IsNotNull(x.Vendedor) && x.Vendedor.Id == arg.Key.Id
                                                            && x.ProdutoServicoLocal.ProdutoServicoHistorico.PercentualComissao == arg.Key.PercentualComissao))).ToList();

      // With no commission and no cover charge it returns without setting the guard, so a later
      // CallBack checks again.
      if (!comissoes.Any() || comissoes.Sum(a => a.ValorComissao) <= 0)
      {
        if (DadosSistema.ConfiguracaoDto.Saida.CouvertArtistico.Valor <= 0)
          return;
      }
      // People count is the number of imported tables or accounts, 1 when there are none recorded,
      // and a count of 0 is passed as 1.
      int numeroPessoas = preDocumentoFiscal.NumerosMesasContasClientesImportadas?.Count() ?? 1;

      var subtotal = Subtotal;
      var valor = 0M;
      if (DialogoFactory.MostrarDialogoConfirmaAcrescimos(ref valor, "Adicionar acréscimos no documento fiscal?", subtotal, comissoes.Sum(x => x.ValorComissao), numeroPessoas == 0 ? 1 : numeroPessoas, 
            DadosSistema.ConfiguracaoDto.Saida.CouvertArtistico.Valor, VerificarPermissaoOptarPorNaoSomarComissao(), DadosSistema.VerificarPermissao<PontoDeVenda, PermitirOptarPorNaoSomarComissao>(), false) == MessageBoxResult.OK)
      {
        // The amount chosen in the dialog replaces any current adjustment through SomarAcrescimo.
        SomarAcrescimo(valor, null);
      }
      else
      {
        var autorizacaoPodeOptarPorNaoSomarComissao =
            _sessaoService.VerificarPermissao<PontoDeVenda, PermitirOptarPorNaoSomarComissao>();
        // Refusing the surcharge without permission closes totalization, goes back, and after 500
        // ms sends the left selector all the way back.
        if (autorizacaoPodeOptarPorNaoSomarComissao == null)
        {
          FecharMethod();
      Seletor.Voltar();
          DormirAsync(500, x => SeletorEsquerdo.VoltarTudo());
          return;
        }

        Seletor.Get<PainelDocumentoFiscal>()?.PreDocumentoFiscal?.AdicionarAutorizacao(autorizacaoPodeOptarPorNaoSomarComissao);
        Seletor.Get<PainelDocumentoFiscal>()?.PreDocumentoFiscal.SetarComissaoSubsidiada(false);
      }

      VerificouComissaoGarcom = true;
      this.Informacao.ControlarFoco();
    }
    /// <summary>
    /// Returns a deferred check so the dialog can ask for the permission only when the operator
    /// opts out.
    /// </summary>
    public Func<bool> VerificarPermissaoOptarPorNaoSomarComissao()
    {
      return () => _sessaoService.VerificarPermissao<PontoDeVenda, PermitirOptarPorNaoSomarComissao>() != null;
    }

    /// <summary>
    /// Fetches unused credits for the imported tables or accounts and posts them as payments. The
    /// guard is set before the await, so a second CallBack does not request again, and the results
    /// are handled on the main thread.
    /// </summary>
    private async void VerificarMesaContaCredito()
    {
      if (!DadosSistema.IsRestauranteOuHotel)
        return;

      var numerosMesasContasImportadas = Seletor.Get<PainelDocumentoFiscal>().PreDocumentoFiscal?.NumerosMesasContasClientesImportadas;
      if (HelperObject.IsNull(numerosMesasContasImportadas) || !numerosMesasContasImportadas.Any())
        return;

      if (VerificouMesaContaCredito)
        return;

      VerificouMesaContaCredito = true;

      await DadosSistema.GetService()
          .Canal<IRestauranteModuleService, Task<IEnumerable<MesaContaCreditoDto>>>(x =>
              x.ObterMesaContaCreditoNaoUtilizado(numerosMesasContasImportadas, true))
          .ContinueWith(task =>
          {
            ThreadPrincipal.Executar(() =>
            {
              if (task.IsFaulted)
              {
                HelperException.ShowLastException(task.Exception);
                return;
              }

              if (!task.Result.Any())
                return;

              DialogoFactory.MostrarDialogoConfirma(
                  $"Existem créditos adicionados na {DadosSistema.TipoRestaurante}.\nOs mesmos serão lançados automaticamente.");

              foreach (var mesaContaCredito in task.Result)
              {
                // Each receipt code maps to a positioning code: 1 posts cash through
                // AdicionarItem, 3 card, 5 POS card, 21 digital wallet, 25 the wallet checked
                // below, and 22 POS terminal. A missing card or wallet item releases that credit
                // and goes back all the way.
                switch (mesaContaCredito.EspecieRecebimento.Codigo)
                {
                  case 1:
                    Lista.Posicionar(x => x.EspeciePagamentoPosicionar == 1);
                    Informacao.Texto = HelperDecimal.FormatarCampoValor(mesaContaCredito.Valor, 2, 0, false);
                    AdicionarItem(Lista.ItemSelecionado.EspeciePagamento.Codigo);
                    break;

                  case 3:
                    Lista.Posicionar(x => x.EspeciePagamentoPosicionar == 2);
                    Informacao.Texto =
                        HelperDecimal.FormatarCampoValor(mesaContaCredito.Valor, 2, 0, false);

                    if (Lista.Itens.Any(x => HelperObject.Is<ICartao>(x)))
                    {
                      HelperObject.To<ICartao>(Lista.ItemSelecionado)
                          .AdicionarCartaoResposta(ItemPagamentoProjection.Morfar(mesaContaCredito.PagamentoTransacaoCartao));
                    }
                    else
                    {
                      DadosSistema.GetService().Canal<IRestauranteModuleService>(x => x.SetarMesaContaCreditoParaNaoUtilizado(mesaContaCredito.Id));

                      DialogoFactory.MostrarDialogoConfirma("Nenhuma espécie Cartão foi encontrada");
                      Seletor.VoltarTudo();
                      return;
                    }

                    break;

                  case 5:
                    Lista.Posicionar(x => x.EspeciePagamentoPosicionar == 7);
                    var redePosDto = mesaContaCredito.PagamentoTransacaoCartaoPos;

                    var redePos = RedePosLocal
                        .Criar()
                        .ComPessoa(PessoaProjection.Morfar(redePosDto.Pessoa))
                        .ComDescricao(redePosDto.Descricao)
                        .ComOperacaoRedePos((OperacaoRedePos)(redePosDto.OperacaoRedePos == 3 ? 3 : 4))
                        .ComCodigoAutorizacao(redePosDto.CodigoAutorizacao)
                        .ComCodigoPagamentoNsu(redePosDto.CodigoPagamentoNsu)
                        .ComTaxas(new List<Taxa> { AdministradoraCartaoProjection.Morfar(redePosDto.Taxa) }).Build();

                    redePos.SomarValor(redePosDto.Valor);

                    Informacao.Texto =
                        HelperDecimal.FormatarCampoValor(mesaContaCredito.Valor, 2, 0, false);

                    redePos.SetarTaxaSelecionada(new TaxaViewModel(
                        AdministradoraCartaoProjection.Morfar(
                            redePosDto.Taxa), redePosDto.Taxa.Descricao));
                    HelperObject.To<ICartaoPos>(Lista.ItemSelecionado)
                        .Adicionar(redePos);

                    break;

                  case 21:
                    Lista.Posicionar(x => x.EspeciePagamentoPosicionar == 24);
                    Informacao.Texto =
                        HelperDecimal.FormatarCampoValor(mesaContaCredito.Valor, 2, 0, false);

                    HelperObject.To<ICarteiraDigital>(Lista.ItemSelecionado)
                        .AdicionarCartaoResposta(
                            ItemPagamentoProjection.Morfar(mesaContaCredito
                                .PagamentoTransacaoCarteiraDigital));

                    break;

                  case 25:
                    Lista.Posicionar(x => x.EspeciePagamentoPosicionar == 25);
                    Informacao.Texto =
                        HelperDecimal.FormatarCampoValor(mesaContaCredito.Valor, 2, 0, false);
                    
                    // Posicionar can leave another item selected when no item has positioning code
                    // 25, so the selection is checked before casting.
                    if (Lista.ItemSelecionado.EspeciePagamentoPosicionar.Equals(25))
                    {
                      HelperObject.To<ICarteiraDigital>(Lista.ItemSelecionado)
                          .AdicionarCartaoResposta(
                              ItemPagamentoProjection.Morfar(mesaContaCredito
                                  .PagamentoTransacaoCarteiraDigitalShipay));
                    }
                    else
                    {
                      DadosSistema.GetService().Canal<IRestauranteModuleService>(x => x.SetarMesaContaCreditoParaNaoUtilizado(mesaContaCredito.Id));

                      DialogoFactory.MostrarDialogoConfirma("Nenhuma espécie Carteira Digital - SHIPAY foi encontrada");
                      Seletor.VoltarTudo();
                      return;
                    }
                    break;

                  case 22:
                    Lista.Posicionar(x => x.EspeciePagamentoPosicionar == 27);
                    Informacao.Texto =
                        HelperDecimal.FormatarCampoValor(mesaContaCredito.Valor, 2, 0, false);

                    HelperObject.To<ITerminalPos>(Lista.ItemSelecionado)
                        .AdicionarPagamentoTransacao(
                            mesaContaCredito.PagamentoTransacaoTerminalPos);
                    break;
                }

                // After each credit the selection returns to positioning code 1 and totals are
                // refreshed, which also clears the input.
                Informacao.Texto = HelperDecimal.FormatarCampoValor(mesaContaCredito.Valor, 2, 0, false);
                Lista.Posicionar(x => x.EspeciePagamentoPosicionar == 1);
                AtualizarTotal();
              }

              // The credit ids are stored so FecharMethod can reopen them if payment is abandoned.
              Seletor.Get<PainelDocumentoFiscal>().PreDocumentoFiscal.SetarReferenciasCreditoMesaConta(
                  task.Result.Select(x => x.Id));
              Informacao.ControlarFoco();
            });
          });
    }

    #region MensagensPromocionais

    private readonly IList<IMensagemPromocional> _mensagensPromocionais = new List<IMensagemPromocional>();

    /// <summary>
    /// Null is ignored. The five listed types replace any existing message of the same type, and
    /// then a message is added only if no existing message has the same type name. Existing
    /// fuel-reference and table messages never block, so those can repeat.
    /// </summary>
    public void AdicionarMensagemPromocional(IMensagemPromocional mensagemPromocional)
    {
      if (mensagemPromocional == null)
        return;

      RemoverMensagemPromocional<TextoLivreMensagemPromocional>(mensagemPromocional);
      RemoverMensagemPromocional<TributoMensagemPromocional>(mensagemPromocional);
      RemoverMensagemPromocional<VendedorMensagemPromocional>(mensagemPromocional);
      RemoverMensagemPromocional<ObservacaoMensagemPromocional>(mensagemPromocional);
      RemoverMensagemPromocional<ObservacaoPostoMensagemPromocional>(mensagemPromocional);
      if (_mensagensPromocionais.All(x =>
              x.GetType().Name != mensagemPromocional.GetType().Name ||
              x.GetType() == typeof(ReferenciaSistemaAbastecimentoMensagemPromocional) ||
              x.GetType() == typeof(MesaContaMensagemPromocional)))
      {
        _mensagensPromocionais.Add(mensagemPromocional);
      }
    }

    /// <summary>
    /// The argument only gates by type: nothing happens unless it is a T, and then the first stored
    /// T is removed.
    /// </summary>
    public void RemoverMensagemPromocional<T>(IMensagemPromocional mensagemPromocional)
    {
      if (!HelperObject.Is<T>(mensagemPromocional))
        return;

      var msg = _mensagensPromocionais.FirstOrDefault(x => HelperObject.Is<T>(x));
      if (msg != null)
        _mensagensPromocionais.Remove(msg);
    }

    public void LimparMensagensPromocionais()
    {
      _mensagensPromocionais.Clear();
    }

    #endregion

    /// <summary>
    /// Works out the gap between Subtotal and the paid sum and stores its absolute value in Troco.
    /// Before full payment that is the remaining amount, and after an overpayment it is the change.
    /// </summary>
    public void AtualizarTotal()
    {
      var transfereValor = Subtotal - Lista.Itens.Sum(x => x.Valor);

      decimal troco = transfereValor < 0 ? transfereValor * -1 : transfereValor;
      if (DadosSistema.ConfiguracaoDto.Saida.AlertarUsuarioTrocoAcimaEstipulado.Valor &&
          troco > DadosSistema.ConfiguracaoDto.Saida.TrocoEstipuladoAlertar.Valor)
      {
        // An overpayment above the configured alert zeroes every item and recomputes. With a
        // subtotal of 50, a threshold of 100 and 200 in cash, the 150 of change is refused and 50
        // shows as remaining again.
        if (Lista.Itens.Any(x => x.Valor > 0) && transfereValor < 0)
        {
          DialogoFactory.MostrarDialogoConfirma("Valor de troco elevado.");

          foreach (var item in Lista.Itens)
            item.Zerar();

          RaisePropertyChanged(() => Lista);

          AtualizarTotal();
          return;
        }
      }

      // Setting Troco can start finalization, so the input is cleared only after it.
      Troco = troco;

      this.Informacao.Limpar();
    }

    /// <summary>
    /// Once finalization has started, going back is refused. Before that it is allowed only while
    /// every item outside the listed kinds has a zero value, so any value on a card, wallet or
    /// terminal item blocks it.
    /// </summary>
    public override bool PodeVoltar()
    {
      if (!IniciouFinalizacao)
        return (Lista.Itens
            .Where(a => (HelperObject.IsNot<IDinheiro>(a) && HelperObject.IsNot<IDepositoBancario>(a) &&
                         HelperObject.IsNot<ITed>(a) && HelperObject.IsNot<ICreditoLoja>(a) &&
                         HelperObject.IsNot<IValePresente>(a) && HelperObject.IsNot<IValeDetalhado>(a) &&
                         HelperObject.IsNot<IPrazo>(a) && HelperObject.IsNot<ICheque>(a) &&
                         HelperObject.IsNot<ICartaoPos>(a) && HelperObject.IsNot<IDoc>(a)))
            .All(x => x.Valor == 0));

      return false;
    }

    /// <summary>
    /// IniciouRecebimentoDeValores guards AdicionarItem against re-entry; IniciouFinalizacao is set
    /// when RestaTroco turns to TROCO and blocks PodeVoltar.
    /// </summary>
    public bool IniciouRecebimentoDeValores { get; set; }
    public bool IniciouFinalizacao { get; set; }

    protected virtual void AdicionarEspeciesPagamento()
    {
    }

    /// <summary>
    /// Called when RestaTroco changes to TROCO; derived types close the document here, typically
    /// ending with TerminarFinalizacaoDocumentoFiscal.
    /// </summary>
    protected virtual void FinalizarDocumentoFiscal()
    {
    }

    /// <summary>
    /// Clears per-sale state. The list is emptied before the adjustment is nulled, so the total
    /// chain it triggers sees no payments.
    /// </summary>
    protected virtual void ReiniciarVariaveis()
    {
      _navegouPainelPromocaoScanntechMeioPagamento = false;
      BinInformado = null;
      Debito = false;

      IniciouFinalizacao = false;
      IniciouRecebimentoDeValores = false;

      HabilitarPainel();

      ContraVale = 0M;
      ContraValePresente = null;

      Lista.Limpar();

      this.AcrescimoDesconto = null;

      // Blanked after that chain so that the next transition to TROCO counts as a change and fires
      // finalization again.
      RestaTroco = string.Empty;
      Subtotal = 0;

      LimparMensagensPromocionais();

      ObservacaoFormaPagamento = null;
      VerificouComissaoGarcom = false;
      VerificouCashback = false;
      UtilizouCashback = false;
      ValorCashbackUtilizado = 0M;
      VerificouMesaContaCredito = false;
      VerificouPagamentoIfood = false;
      // When the document has tickets, its own adjustment and tickets are removed as well.
      if (Seletor.Get<PainelDocumentoFiscal>()?.PreDocumentoFiscal?.Tickets?.Any() == true)
      {
        Seletor.Get<PainelDocumentoFiscal>()?.PreDocumentoFiscal?.RemoverAcrescimoDesconto();
        Seletor.Get<PainelDocumentoFiscal>()?.PreDocumentoFiscal?.LimparTickets();
      }
    }


    /// <summary>
    /// Order matters: payments with ContraVale, observation, adjustment and cashback usage are set
    /// on the pre-document before Efetivar, and only then is the document panel finalized.
    /// </summary>
    protected virtual void TerminarFinalizacaoDocumentoFiscal()
    {
      var pdf = Seletor.Get<PainelDocumentoFiscal>().PreDocumentoFiscal;
      pdf.SetarPagamentos(ContraVale, Lista.Itens.ToArray());

      PreencherObservacaoComMensagemPromocional(pdf);

      pdf.SetarAcrescimoDesconto(this.AcrescimoDesconto);

      pdf.SetarUtilizouCashback(UtilizouCashback, ValorCashbackUtilizado);

      pdf.Efetivar(EmissorService.Tipo);

      Seletor.Get<Interfaces.IPainelDocumentoFiscal>().FinalizarDocumentoFiscal();

      // The title shows change in local currency followed by each currency as Descricao: Valor
      // with two decimals, separated by three spaces.
      var trocoMoedas = string.Format("TROCO: Real: {0:n2}   ", Troco);
      var moedas = Moedas.Itens.Any()
          ? string.Join("   ", Moedas.Itens.Select(x => $"{x.Descricao}: {x.Valor:n2}"))
          : string.Empty;
      trocoMoedas += moedas;

      PainelTitulo.AlterarTituloTimer(trocoMoedas);

      // State is reset before going back, so the next sale starts clean when the document panel
      // regains focus.
      ReiniciarVariaveis();

      this.Seletor.Voltar();

      Seletor.Get<PainelDocumentoFiscal>().Informacao.ControlarFoco();

      if(DadosSistema.PodeAbrirImportacaoMesaContaAoFinalizarDocumentoFiscal())
        Seletor.Selecionar<PainelImportarMesaConta>();
    }

    /// <summary>
    /// Clears both flags even when permission is then denied. After permission it runs the cancel
    /// hook, finalizes and resets; any error is shown and stops the remaining steps.
    /// </summary>
    public virtual void Cancelar()
    {
      this.IniciouFinalizacao = false;
      this.IniciouRecebimentoDeValores = false;

      var validarPermissao = _sessaoService.VerificarPermissao<PontoDeVenda, PermitirCancelarDocumentoFiscal>();

      if (validarPermissao == null)
        return;
      try
      {
        LoaderProcessoService.EsconderLoader();

        Seletor.Get<PainelDocumentoFiscal>()?.PreDocumentoFiscal?.AdicionarAutorizacao(validarPermissao);
        ExecutarCancelamento();
        Seletor.Get<Interfaces.IPainelDocumentoFiscal>().FinalizarDocumentoFiscal();
        PainelTitulo.ForcarLimparTitulo();
        ReiniciarVariaveis();
        this.Seletor.Voltar();
      }
      catch (Exception exception)
      {
        DialogoFactory.MostrarDialogoConfirma(exception.Message);
      }
    }

    protected virtual void ExecutarCancelamento()
    {
    }

    /// <summary>
    /// While going back is allowed, imported table credits are reopened on the service. The
    /// observation message and the emitter's installments are always cleared, and after the base
    /// close the list and per-sale flags are reset, including _selecionouTef.
    /// </summary>
    public override void FecharMethod()
    {
      if (PodeVoltar())
      {
        if (Seletor.Get<PainelDocumentoFiscal>()?.PreDocumentoFiscal?.ReferenciasCreditoMesaConta != null &&
            Seletor.Get<PainelDocumentoFiscal>()?.PreDocumentoFiscal?.ReferenciasCreditoMesaConta?.Any() == true)
          DadosSistema.GetService().Canal<IRestauranteModuleService>(x =>
              x.ReabrirCreditosMesasContas(Seletor.Get<PainelDocumentoFiscal>().PreDocumentoFiscal
                  .ReferenciasCreditoMesaConta));
      }

      this.RemoverMensagemPromocional<ObservacaoMensagemPromocional>(ObservacaoMensagemPromocional.Criar());

      Seletor.Get<PainelTotalizacaoEmissorBase>().LimparParcelas();

      base.FecharMethod();

      Lista.Limpar();
      _navegouPainelPromocaoScanntechMeioPagamento = false;
      BinInformado = null;
      Debito = false;
      VerificouComissaoGarcom = false;
      VerificouCashback = false;
      UtilizouCashback = false;
      ValorCashbackUtilizado = 0M;
      VerificouMesaContaCredito = false;
      VerificouPagamentoIfood = false;
      _selecionouTef = false;
    }

    /// <summary>
    /// Every promotional message except tax messages contributes its lines, joined by newlines, to
    /// the document observation.
    /// </summary>
    protected void PreencherObservacaoComMensagemPromocional(PreDocumentoFiscal preDocumentoFiscal)
    {
      preDocumentoFiscal.SetarObservacao(string.Join(Environment.NewLine,
          MensagensPromocionais.Where(x => (!(x is TributoMensagemPromocional))).SelectMany(x => x.Linhas)));
    }

    public PreDocumentoFiscal ObterPreDocumentoFiscal()
    {
      return Seletor.Get<PainelDocumentoFiscal>().PreDocumentoFiscal;
    }

    /// <summary>
    /// Lets other panels mark whether the promotion panel was already shown, which controls whether
    /// Load opens it again.
    /// </summary>
    public void SetarNavegouPainelPromocaoScanntechMeioPagamento(bool navegouPainelPromocaoScanntechMeioPagamento)
    {
      this._navegouPainelPromocaoScanntechMeioPagamento = navegouPainelPromocaoScanntechMeioPagamento;
    }

    #region Events

    /// <summary>
    /// Returns focus to the input after the selection changes, so the next typed amount goes to the
    /// new item.
    /// </summary>
    protected override void ListaOnAlterouItemSelecionadoEvent(object sender, ItemPagamentoViewModel item)
    {
      base.ListaOnAlterouItemSelecionadoEvent(sender, item);
      this.Informacao?.ControlarFoco();
    }

    #endregion
  }
}
