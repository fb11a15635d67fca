/*
 * Runs a point-of-sale panel that settles receivable installments. It reads the installments
 * ticked on the search panel, lets the operator pick an account, a payment kind, a discount or
 * surcharge and the amount received, then sends a settlement to the receiving service and prints
 * receipts. Load builds the fields into Campos and wires Rx subscriptions, so that edits to the
 * amount, discount or surcharge recompute the total and show a change field or new-installment
 * fields. Picking some payment kinds hands control to card, TEF, wallet or POS panels, which later
 * call back one of the Finalizar methods. Before leaving, PreencherVariaveis snapshots the form
 * into fields that F2Method reads in place of the live fields. Limpar and FecharMethod reset state
 * for the next use.
 */
using DevExpress.Mvvm;
using DevExpress.Mvvm.POCO;
using MelriRa.Application.Core.Projections.CadastrosProjection.Pessoas;
using MelriRa.Application.Core.Projections.FinanceirosProjection.Contas;
using MelriRa.Application.Core.Projections.MovimentacoesProjection.PessoasHistorico;
using MelriRa.Application.Main.Dto.Auxiliares.Autorizacoes;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Application.Main.Dto.Financeiros.Cheques;
using MelriRa.Application.Main.Dto.Financeiros.PagamentosRecebimentos;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Distributed.Wcf.Main.Contracts.FinanceirosModulo;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.Contas;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;
using MelriRa.Infrastructure.Crosscutting.Dto.Financeiros.EspeciesPagamento;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Function;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.KeyGesture;
using MelriRa.Infrastructure.Crosscutting.Module;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Right;
using MelriRa.Infrastructure.Crosscutting.ValueObject.FinanceirosVO.Especies.Pagamentos;
using MelriRa.Infrastructure.Crosscutting.ValueObject.FinanceirosVO.Especies.Recebimentos;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Models;
using Otus.Modulo.PontoDeVendas.Aggregates;
using Otus.Modulo.PontoDeVendas.Interfaces;
using Otus.Modulo.PontoDeVendas.ViewModels.ItensInteracao;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Windows;
using System.Windows.Input;

namespace Otus.Modulo.PontoDeVendas.ViewModels.Paineis
{
    /// <summary>
    /// Panel for settling installments at the point of sale. The view fields live in Campos. Each
    /// external payment flow sets one of the boolean flags, which tells F2Method to use the
    /// snapshot fields (_valor, _desconto, _acrescimo, _vencimento, _conta, _especie) instead of
    /// the live form.
    /// </summary>
    public class PainelRecebimento : PainelInteracao<PainelRecebimento>, IItemMenuRibbon, ITitulo
    {
        #region [ Atributos ]

        /// <summary>
        /// Used to emit fiscal items, non-fiscal receipts and management reports, and to reach the
        /// ECF species list when looking up the card index.
        /// </summary>
        private readonly IEmissorService _emissorService;
        private readonly IRepositoryRead<Conta> _contaRepositoryRead;
        private readonly Seletor<IPainel> _seletor;
        private readonly IConfiguracaoClientService _configuracaoClientService;

        /// <summary>
        /// Amount the operator says was received. Its changes drive the change field, the
        /// new-installment fields and the credit check.
        /// </summary>
        private ItemInteracaoDecimalFocusable _valorRecebido;
        /// <summary>
        /// Discount and surcharge fields both wrap a decimal command value. AplicarDesconto and
        /// AplicarAcrescimo clear both before setting one, so only one of them is non-zero after
        /// either command.
        /// </summary>
        private ItemInteracaoButtonDecimal _valorDesconto;
        private ItemInteracaoButtonDecimal _valorAcrescimo;
        private InteracaoComando<decimal> _interacaoDesconto;
        private InteracaoComando<decimal> _interacaoAcrescimo;
        /// <summary>
        /// List of installments being settled. Load also uses its null state to tell whether a
        /// previous Load left fields to clear.
        /// </summary>
        private ItemInteracaoListaRecebimentoQuitacao _campoListaParcelas;

        /// <summary>
        /// Active accounts loaded in Load. Combo items are matched back to these by Id.
        /// </summary>
        private IEnumerable<Conta> _contas;
        /// <summary>
        /// Species offered for settlement, plus the card species when a TEF type is configured.
        /// Matched back from the combo by Descricao.
        /// </summary>
        private IList<EspeciePagamentoDto> _especies;
        private ItemInteracaoComboBox _comboBoxContas;
        private ItemInteracaoComboBox _comboBoxEspecies;
        /// <summary>
        /// Change, new-installment due date and new-installment value are built once in Load. They
        /// are only inserted into Campos when the amount received is above or below the total.
        /// </summary>
        private ItemInteracaoTextBlock _campoTroco;
        private ItemInteracaoData _campoVencimentoNovaParcela;
        private ItemInteracaoDecimalReadOnly _campoValorNovaParcela;

        private ConsumidorLocal _consumidor;
        /// <summary>
        /// Holds only the last subscription assigned to it in Load. Dispose releases that one.
        /// </summary>
        private IDisposable _disposable;
        /// <summary>
        /// Set when the settlement was rebuilt with cheque data. The receipt builders then print
        /// _especie's description.
        /// </summary>
        private bool _finalizadoEmCheque;
        /// <summary>
        /// Wallet flag read by F2Method to choose the snapshot and the wallet DTO built from
        /// _informacaoTransacaoCarteiraDigital. Set from outside through
        /// SetarFinalizadoEmCarteiraDigital.
        /// </summary>
        private bool _finalizadoEmCarteiraDigital;
        /// <summary>
        /// Set when the operator starts a wallet payment through the TEF manager. While true,
        /// CanF2Method stays false.
        /// </summary>
        private bool _finalizadoEmCarteiraDigitalTef;
        /// <summary>
        /// Set by VerificarTerminalPos. Makes F2Method build the payment from
        /// _pagamentoTransacaoDto.
        /// </summary>
        private bool _pagamentoViaTerminalPos;
        private readonly ISessaoService _sessaoService;

        /// <summary>
        /// Snapshot of the form taken by PreencherVariaveis before control leaves for an external
        /// payment panel. Reset after a successful settlement.
        /// </summary>
        private decimal _valor;
        private decimal _desconto;
        private decimal _acrescimo;
        private DateTime _vencimento;
        private Conta _conta;
        private EspeciePagamentoDto _especie;
        /// <summary>
        /// Results delivered by the TEF card, POS terminal and wallet callbacks.
        /// _informacaoTransacaoTef being non-null is itself one of the conditions that switch
        /// F2Method to the snapshot.
        /// </summary>
        private InformacaoTransacaoTef _informacaoTransacaoTef;
        private PagamentoTransacaoDto _pagamentoTransacaoDto;
        private InformacaoTransacaoCarteiraDigital _informacaoTransacaoCarteiraDigital;
        /// <summary>
        /// TEF type read in Load. NaoConfigurado disables the card species and VerificarCartao.
        /// </summary>
        private TipoTef _tef;
        #endregion

        #region [ Construtores ]
        /// <summary>
        /// Parameterless constructor used by Build. Dependencies stay null on instances made this
        /// way.
        /// </summary>
        public PainelRecebimento() { }

        /// <summary>
        /// Stores the services. The selector goes both to the base class and to _seletor; the code
        /// uses both references to open other panels.
        /// </summary>
        public PainelRecebimento(IWService service, IEmissorService emissorService, IRepositoryRead<Conta> contaRepositoryRead, Seletor<IPainel> seletor, ITefService tefService, IConfiguracaoClientService configuracaoClientService, ISessaoService sessaoService)
            : base(seletor)
        {
            _emissorService = emissorService;
            _contaRepositoryRead = contaRepositoryRead;
            _seletor = seletor;
            _configuracaoClientService = configuracaoClientService;
            _sessaoService = sessaoService;
            Service = service;
            TefService = tefService;
        }
        #endregion

        /// <summary>
        /// TEF service used to start card and wallet transactions and to print their receipts after
        /// settlement.
        /// </summary>
        public ITefService TefService { get; protected set; }

        /// <summary>
        /// Clears every field, returns both combos to their first item, then removes every field
        /// this panel adds so that the next Load can insert them again without duplicates. It
        /// dereferences the fields Load creates, so Load must have run first; base.Limpar runs
        /// last.
        /// </summary>
        protected override void Limpar()
        {
            for (var index = 0; index < Campos.Count; index++)
            {
                Campos[index].Limpar();
            }

            // Resets selection so that a reload does not start with the previous payment kind or
            // account.
            _comboBoxContas.Valor.PosicionarNoPrimeiro();
            _comboBoxEspecies.Valor.PosicionarNoPrimeiro();

            // These fields may not be in Campos at this point, so the loop above may have missed
            // them; they are cleared explicitly.
            _campoTroco.Limpar();
            _campoValorNovaParcela.Limpar();
            _campoVencimentoNovaParcela.Limpar();
            _valorDesconto.Limpar();
            _valorAcrescimo.Limpar();

            Campos.RemoveIfExists(_campoTroco);
            Campos.RemoveIfExists(_campoVencimentoNovaParcela);
            Campos.RemoveIfExists(_campoValorNovaParcela);
            Campos.RemoveIfExists(_campoListaParcelas);
            Campos.RemoveIfExists(_valorRecebido);
            Campos.RemoveIfExists(_comboBoxContas);
            Campos.RemoveIfExists(_comboBoxEspecies);
            Campos.RemoveIfExists(_valorDesconto);
            Campos.RemoveIfExists(_valorAcrescimo);

            base.Limpar();
        }

        #region [ Propriedades ]

        /// <summary>
        /// Rebuilt on every read from the ticked items of the ItemInteracaoListaRecebimento on
        /// PainelBuscaRecebimento. Totals therefore always follow the current selection. If that
        /// panel has no such list, null is passed to Adicionar.
        /// </summary>
        private Lista<Recebimento> ListaParcelas
        {
            get
            {
                var lista = new Lista<Recebimento>();
                lista.Adicionar(Seletor.Get<PainelBuscaRecebimento>().Campos.FirstOrDefault(x => x is ItemInteracaoListaRecebimento)
                    is ItemInteracaoListaRecebimento itemListaMultipla
                    ? itemListaMultipla.Valor.Itens.Where(x => x.Selecionado)
                    : null);

                return lista;
            }
        }

        /// <summary>
        /// Sum of each installment's ValorTotal rounded to two places, minus discount, plus
        /// surcharge. Fields not yet created count as zero. Example: installments 50.00 and 30.00
        /// with a discount of 5 give 75.00.
        /// </summary>
        private decimal TotalParcelas
            => ListaParcelas.Itens.Sum(a => ((PagamentoRecebimentoDto)a.RecebimentoDto).ValorTotal.ArredondarParaDuasCasasDecimais()) - (_valorDesconto?.Valor.Dado ?? decimal.Zero) + (_valorAcrescimo?.Valor.Dado ?? decimal.Zero);

        #endregion

        #region [ Load / UnLoad ]

        /// <summary>
        /// A second Load first tears down the fields from the previous one, using the installment
        /// list as the marker.
        /// </summary>
        public override void Load()
        {
            if (_campoListaParcelas.IsNotNull()) Limpar();

            #region [ Parcelas a quitar ]

            // Inserted at index 0 so the installment list stays the first field whatever was
            // already in Campos.
            _campoListaParcelas = ItemInteracaoBase<ItemInteracaoListaRecebimentoQuitacao, Lista<Recebimento>>
                .Criar()
                .ComDescricao("Parcelas a quitar")
                .ComValor(ListaParcelas)
                .Build();
            Campos.Insert(0, _campoListaParcelas);

            #endregion

            #region [ Contas ]

            // Only active accounts are offered.
            _contas = _contaRepositoryRead.Find(EntitySpecification<Conta>.Ativo());

            var lista = new Lista<IItemInteracao>();
            // One combo item per account. Each carries a ContaViewModel so PreencherVariaveis and
            // F2Method can match the chosen item back to _contas by Id.
            lista.Adicionar(_contas.Select(x => ItemInteracaoBase<ItemInteracaoConta, ContaViewModel>
                .Criar()
                .ComDescricao(x.Descricao)
                .ComValor(ContaViewModel.Criar().ComConta(x))));

            _comboBoxContas = ItemInteracaoBase<ItemInteracaoComboBox, Lista<IItemInteracao>>
                .Criar()
                .ComDescricao("Contas")
                .ComValor(lista)
                .Build();
            Campos.Add(_comboBoxContas);

            #endregion

            #region [ Espécies para pagamento ]

            // Copied into a List so the card species can be appended below.
            _especies = new List<EspeciePagamentoDto>(MelriRa.Infrastructure.Crosscutting.Projection.Financeiros.EspeciePagamentoProjection.ProjectedAsCollectionDto(EspeciePagamentoValueObjectService.ObterEspeciePagamentoParaQuitacao()));

            // Falls back to NaoConfigurado when the configuration or its Tef section is null.
            _tef = _configuracaoClientService.ObterConfiguracao()?.Tef?.Tipo ?? TipoTef.NaoConfigurado;
            
            // The card species is offered only when a TEF type is set. VerificarCartao checks the
            // same condition before starting a TEF transaction.
            if (_tef != TipoTef.NaoConfigurado)
            {
                _especies.Add(MelriRa.Application.Core.Projections.FinanceirosProjection.EspeciePagamentoProjection.ProjectedAsDto(new EspeciePagamentoECF(new Cartao(), 2, "Cartão", true)));
            }

            var listaEspecies = new Lista<IItemInteracao>();
            // Each item keeps the species description and code. Selection handlers dispatch on the
            // code, and PreencherVariaveis and F2Method match by description.
            listaEspecies.Adicionar(_especies.Select(x => ItemInteracaoBase<ItemInteracaoEspecie, Especie>
                    .Criar()
                    .ComDescricao(x.Descricao)
                    .ComValor(Especie.Criar()
                        .ComDescricao(x.Descricao)
                        .ComCodigo(x.Codigo))
                    .Build()));
            
            // Discount button. Its command opens the discount dialog; changes to its value are
            // observed further down.
            _interacaoDesconto = InteracaoComando<decimal>.Criar()
                .ComComando(new DelegateCommand(AplicarDesconto))
                .Build();

            // Read-only for users without the receiving-discount permission. The surcharge below
            // checks the same permission.
            _valorDesconto = ItemInteracaoBase<ItemInteracaoButtonDecimal, InteracaoComando<decimal>>
                .Criar()
                .ComDescricao("Desconto")
                .ComValor(_interacaoDesconto)
                .ComSomenteLeitura(!DadosSistema.VerificarPermissao<PontoDeVenda, PermitirAplicarDescontoRecebimento>())
                .Build();

            Campos.Add(_valorDesconto);

            _interacaoAcrescimo = InteracaoComando<decimal>.Criar()
                .ComComando(new DelegateCommand(AplicarAcrescimo))
                .Build();

            _valorAcrescimo = ItemInteracaoBase<ItemInteracaoButtonDecimal, InteracaoComando<decimal>>
                .Criar()
                .ComDescricao("Acréscimo")
                .ComValor(_interacaoAcrescimo)
                .ComSomenteLeitura(!DadosSistema.VerificarPermissao<PontoDeVenda, PermitirAplicarDescontoRecebimento>())
                .Build();

            Campos.Add(_valorAcrescimo);

            // Starts at the current total, so by default the operator settles exactly what was
            // selected.
            _valorRecebido = ItemInteracaoBase<ItemInteracaoDecimalFocusable, decimal>
                .Criar()
                .ComDescricao("Valor recebido")
                .ComValor(TotalParcelas)
                .Build();
            Campos.Add(_valorRecebido);

            _comboBoxEspecies = ItemInteracaoBase<ItemInteracaoComboBox, Lista<IItemInteracao>>
                .Criar()
                .ComDescricao("Espécies")
                .ComValor(listaEspecies)
                .Build();
            Campos.Add(_comboBoxEspecies);

            // Each handler checks the selected species code itself. All five run on every
            // selection change, in this order. Only the last subscription is kept in _disposable.
            _disposable = _comboBoxEspecies.Valor.WhenAlterouItemSelecionado.Subscribe(x => ValidarCreditosCliente());

            _disposable = _comboBoxEspecies.Valor.WhenAlterouItemSelecionado.Subscribe(x => VerificarCarteiraDigital());

            _disposable = _comboBoxEspecies.Valor.WhenAlterouItemSelecionado.Subscribe(x => VerificarCartao());

            _disposable = _comboBoxEspecies.Valor.WhenAlterouItemSelecionado.Subscribe(x => VerificarCartaoPos());

            _disposable = _comboBoxEspecies.Valor.WhenAlterouItemSelecionado.Subscribe(x => VerificarTerminalPos());

            // One source for several subscriptions. The unfiltered one that removes the derived
            // fields is subscribed before those that reinsert them.
            var valorRecebidoObservable = _valorRecebido.WhenPropertyChanged;
            // A new discount hides change and new-installment fields and resets the amount to the
            // new total. Re-setting the amount fires the amount subscriptions below again.
            _interacaoDesconto.WhenPropertyChanged.Subscribe(x =>
            {
                Campos.RemoveIfExists(_campoTroco);
                Campos.RemoveIfExists(_campoVencimentoNovaParcela);
                Campos.RemoveIfExists(_campoValorNovaParcela);
                _valorRecebido.Limpar();
                _valorRecebido.ComValor(TotalParcelas);
            });

            // Same reset for a surcharge change.
            _interacaoAcrescimo.WhenPropertyChanged.Subscribe(x =>
            {
                Campos.RemoveIfExists(_campoTroco);
                Campos.RemoveIfExists(_campoVencimentoNovaParcela);
                Campos.RemoveIfExists(_campoValorNovaParcela);
                _valorRecebido.Limpar();
                _valorRecebido.ComValor(TotalParcelas);
            });

            // Built but not inserted. The amount subscriptions insert them at fixed positions when
            // needed.
            _campoTroco = ItemInteracaoBase<ItemInteracaoTextBlock, string>.Criar()
                .ComDescricao("Troco")
                .Build();

            // Defaults to the latest due date among the selected installments. Max throws if no
            // installment is selected.
            _campoVencimentoNovaParcela = ItemInteracaoBase<ItemInteracaoData, DateTime>.Criar()
                .ComDescricao("Vencimento da nova parcela")
                .ComValor(ListaParcelas.Itens.Max(x => ((PagamentoRecebimentoDto)x.RecebimentoDto).DataVencimento))
                .Build();

            _campoValorNovaParcela = ItemInteracaoBase<ItemInteracaoDecimalReadOnly, decimal>.Criar()
                .ComDescricao("Valor da nova parcela")
                .Build();

            // Clears the derived fields on every amount change so that the filtered subscriptions
            // below can add back exactly one set.
            valorRecebidoObservable.Subscribe(x =>
            {
                Campos.RemoveIfExists(_campoTroco);
                Campos.RemoveIfExists(_campoVencimentoNovaParcela);
                Campos.RemoveIfExists(_campoValorNovaParcela);
            });
            // Re-checks store credit whenever the amount changes, not only when the species
            // changes.
            valorRecebidoObservable
                .Select(v => _valorRecebido.Valor)
                .Subscribe(x =>
                {
                    ValidarCreditosCliente();
                });

            // Overpayment: shows change equal to amount minus total. Example: total 75.00,
            // received 100.00 shows 25.00. The insertion index is 6 with the discount permission
            // and 5 without it.
            valorRecebidoObservable
                .Select(v => _valorRecebido.Valor)
                .Where(valor => TotalParcelas < valor)
                .Subscribe(x =>
                {
                    Campos.Insert(DadosSistema.VerificarPermissao<PontoDeVenda, PermitirAplicarDescontoRecebimento>() ? 6 : 5, _campoTroco);
                    _campoTroco.ComValor(string.Format("{0:N2}", _valorRecebido.Valor - TotalParcelas));
                });

            // Underpayment with a positive amount: shows the due date and value of a new
            // installment, but only when RetornarValorNovaParcela is positive.
            valorRecebidoObservable
                .Select(v => _valorRecebido.Valor)
                .Where(valor => TotalParcelas > valor && valor > decimal.Zero)
                .Subscribe(x =>
                {
                    var valorNovaParcela = RetornarValorNovaParcela();
                    if (valorNovaParcela > 0)
                    {
                        Campos.Insert(DadosSistema.VerificarPermissao<PontoDeVenda, PermitirAplicarDescontoRecebimento>() ? 6 : 5, _campoVencimentoNovaParcela);
                        Campos.Insert(DadosSistema.VerificarPermissao<PontoDeVenda, PermitirAplicarDescontoRecebimento>() ? 7 : 6, _campoValorNovaParcela);

                        _campoValorNovaParcela.ComValor(valorNovaParcela);
                    }
                });

            #endregion

            // Key commands. D returns to the search panel, T and O apply discount and surcharge, Q
            // settles, M opens the cheque panel, X closes.
            DCommand = new DelegateCommand(() => Seletor.Selecionar<PainelBuscaRecebimento, PainelRecebimento>());
            TCommand = new DelegateCommand(AplicarDesconto);
            OCommand = new DelegateCommand(AplicarAcrescimo);
            QCommand = new DelegateCommand(F2Method);
            MCommand = new DelegateCommand(() => _seletor.Selecionar<PainelCheque, PainelRecebimento>());
            XCommand = new DelegateCommand(FecharMethod);
        }

        /// <summary>
        /// Clears both adjustments so that the dialog is given the unadjusted total. Then it stores
        /// the dialog's discount. If the session permission check returns null, the discount drops
        /// back to 0. Any authorization obtained is recorded on the fiscal document panel's
        /// pre-document when that panel and its pre-document exist.
        /// </summary>
        private void AplicarDesconto()
        {
            _valorAcrescimo.Limpar();
            _valorDesconto.Limpar();

            // The dialog sees TotalParcelas after both adjustments were cleared, so it is offered
            // the plain installment sum.
            _valorDesconto.Valor.Dado = DialogoFactory.MostrarDialogoDesconto(TotalParcelas, 0);

            var autorizacaoDto = _sessaoService.VerificarPermissao<PontoDeVenda, PermitirAplicarDescontoRecebimento>();

            // Without an authorization, the value typed in the dialog is discarded.
            if (autorizacaoDto is null)
                _valorDesconto.Valor.Dado = 0;

            Seletor.Get<PainelDocumentoFiscal>()
                ?.PreDocumentoFiscal
                ?.AdicionarAutorizacao(autorizacaoDto);
        }

        /// <summary>
        /// Mirrors AplicarDesconto for the surcharge. It uses the same receiving-discount
        /// permission for the authorization.
        /// </summary>
        private void AplicarAcrescimo()
        {
            _valorDesconto.Limpar();
            _valorAcrescimo.Limpar();

            _valorAcrescimo.Valor.Dado = DialogoFactory.MostrarDialogoAcrescimo(TotalParcelas);

            var autorizacaoDto = _sessaoService.VerificarPermissao<PontoDeVenda, PermitirAplicarDescontoRecebimento>();

            if (autorizacaoDto is null)
                _valorAcrescimo.Valor.Dado = 0;

            Seletor.Get<PainelDocumentoFiscal>()
                ?.PreDocumentoFiscal
                ?.AdicionarAutorizacao(autorizacaoDto);
        }

        /// <summary>
        /// Warns and empties the amount when species code 22 is selected for a known consumer and
        /// the amount is positive and above the consumer's available return credit. Example: credit
        /// 40, amount 50 shows the message and clears the amount after 500 ms. Any other case
        /// returns silently.
        /// </summary>
        protected void ValidarCreditosCliente()
        {
            var credito = _consumidor?.TotalCreditoDevolucoes ?? decimal.Zero;

            // Returns early with no consumer, no species combo yet (Load subscribes before the
            // credit check could matter), no selection, a code other than 22, or an amount within
            // the credit.
            if (_consumidor.IsNull() || _comboBoxEspecies.IsNull() || !_comboBoxEspecies.Valor.PossuiItemSelecionado || ((ItemInteracaoEspecie)_comboBoxEspecies.Valor.ItemSelecionado).Valor.Codigo != 22
                || _valorRecebido.Valor <= credito || _valorRecebido.Valor <= 0) return;

            DialogoFactory.MostrarDialogoConfirma($"O valor informado ultrapassa o valor de créditos disponíveis para {_consumidor.Nome}.", false, HorizontalAlignment.Center);

            DormirAsync(500, action => _valorRecebido.Limpar());
        }
        /// <summary>
        /// Handles species code 24. When TEF is configured with one of the listed types and the
        /// operator accepts, it starts a wallet transaction in the TEF manager and stops.
        /// Otherwise, with Shipay configured and the operator accepting a QR code, it opens the
        /// Shipay panel. Otherwise it opens the generic wallet panel. Declining the TEF prompt
        /// falls through to the Shipay or generic branch.
        /// </summary>
        private void VerificarCarteiraDigital()
        {
            // Read once for the type comparison below; the configuration is fetched again for the
            // TefConfigurado check.
            var tef = DadosSistema.ObterConfiguracaoClient().ObterConfiguracao().Tef;

            if (_comboBoxEspecies.Valor.PossuiItemSelecionado && ((ItemInteracaoEspecie)_comboBoxEspecies.Valor.ItemSelecionado).Valor.Codigo == 24)
            {
                if (DadosSistema.ObterConfiguracaoClient().ObterConfiguracao().Tef?.TefConfigurado ?? false)
                {
                    if (tef.Tipo == TipoTef.Gertec || tef.Tipo == TipoTef.PayGo || tef.Tipo == TipoTef.TefDial || tef.Tipo == TipoTef.SiTef || tef.Tipo == TipoTef.WinSiTef || tef.Tipo == TipoTef.PayGoWeb || tef.Tipo == TipoTef.Scope)
                    {
                        if (DialogoFactory.MostrarDialogoSimNao("Iniciar o gerenciador padrão do TEF?", false, 0, HorizontalAlignment.Center) == MessageBoxResult.Yes)
                        {
                            // The flag is set before the snapshot. CanF2Method then blocks manual
                            // settlement until FinalizarPagamentoCarteiraDigital clears it.
                            _finalizadoEmCarteiraDigitalTef = true;
                            PreencherVariaveis();

                            var indiceEspecieEcf = 0;

                            _emissorService.ToDo<IEcfService>(ecf =>
                            {
                                indiceEspecieEcf = ecf.Especies
                                                      .Where(especie => especie.PermiteVinculado)
                                                      .ToArray()
                                                      .FindIndex(x => x.Descricao.Equals("Cartao"));
                            });

                            // The amount received is passed in both amount positions.
                            TefService.CartDigi(_valorRecebido.Valor, _valorRecebido.Valor, 0, false, indiceEspecieEcf, true);

                            return;
                        }
                    }
                }
            }

            if (_comboBoxEspecies.Valor.PossuiItemSelecionado && ((ItemInteracaoEspecie)_comboBoxEspecies.Valor.ItemSelecionado).Valor.Codigo == 24
                && DadosSistema.ShipayConfigurado && DialogoFactory.MostrarDialogoSimNao("Gerar QR Code para pagamento?",
                               false, 0, HorizontalAlignment.Center) == MessageBoxResult.Yes)
            {
                // Snapshot first, since the form may change while the Shipay panel is open.
                PreencherVariaveis();
                _seletor.Get<PainelBuscaCarteiraDigitalShipay>().SetarPessoaEValor(_consumidor, _valorRecebido.Valor);
                _seletor.Selecionar<PainelBuscaCarteiraDigitalShipay>();
            }
            else if (_comboBoxEspecies.Valor.PossuiItemSelecionado && ((ItemInteracaoEspecie)_comboBoxEspecies.Valor.ItemSelecionado).Valor.Codigo == 24)
            {
                PreencherVariaveis();
                Seletor.Get<PainelBuscaCarteiraDigital>().SetarValor(_valorRecebido.Valor);
                Seletor.Get<PainelBuscaCarteiraDigital>().SetarIsRecebimento(true);
                Seletor.Selecionar<PainelBuscaCarteiraDigital, PainelRecebimento>();
            }
        }

        /// <summary>
        /// Copies the live form into the snapshot fields that F2Method and the receipts read after
        /// an external payment. The account is matched by comparing Id strings, and the species by
        /// description; either ends up null when nothing matches or nothing is selected.
        /// </summary>
        private void PreencherVariaveis()
        {
            _valor = _valorRecebido.Valor;
            _desconto = _valorDesconto.Valor.Dado;
            _acrescimo = _valorAcrescimo.Valor.Dado;
            _vencimento = _campoVencimentoNovaParcela.Valor;
            _conta = _contas.FirstOrDefault(a => a.Id.ToString() == ((_comboBoxContas.Valor.ItemSelecionado as ItemInteracaoConta)?.Valor.Id.ToString()));
            _especie = _especies.FirstOrDefault(a => a.Descricao == ((_comboBoxEspecies.Valor.ItemSelecionado as ItemInteracaoEspecie)?.Valor.Descricao));
        }

        /// <summary>
        /// Starts a TEF card transaction for species code 2, only when a TEF type is configured.
        /// The result comes back through FinalizarPagamentoCartao. The index lookup works as in
        /// VerificarCarteiraDigital.
        /// </summary>
        private void VerificarCartao()
        {
            if (_comboBoxEspecies.Valor.PossuiItemSelecionado && ((ItemInteracaoEspecie)_comboBoxEspecies.Valor.ItemSelecionado).Valor.Codigo == 2 && _tef != TipoTef.NaoConfigurado)
            {
                PreencherVariaveis();
                var indiceEspecieEcf = 0;

                _emissorService.ToDo<IEcfService>(ecf =>
                {
                    indiceEspecieEcf = ecf.Especies
                        .Where(especie => especie.PermiteVinculado)
                        .ToArray()
                        .FindIndex(x => x.Descricao.Equals("Cartao"));
                });

                TefService.Crt(_valorRecebido.Valor, _valorRecebido.Valor, 0, false, indiceEspecieEcf, true);
            }
        }

        /// <summary>
        /// Species code 7 opens the card administrator panel with the amount, marked as a
        /// receiving. This branch does not set any flag here.
        /// </summary>
        private void VerificarCartaoPos()
        {
            if (_comboBoxEspecies.Valor.PossuiItemSelecionado && ((ItemInteracaoEspecie)_comboBoxEspecies.Valor.ItemSelecionado).Valor.Codigo == 7)
            {
                PreencherVariaveis();
                Seletor.Get<PainelBuscaAdministradoraCartao>().SetarValor(_valorRecebido.Valor);
                Seletor.Get<PainelBuscaAdministradoraCartao>().SetarIsRecebimento(true);
                Seletor.Selecionar<PainelBuscaAdministradoraCartao, PainelRecebimento>();
            }
        }

        /// <summary>
        /// Species code 27 marks the payment as POS-terminal and snapshots the form. It then opens
        /// the terminal panel, which reports back through FinalizarPagamentoTerminalPos or
        /// SetarPagamentoNaoFinalizadoViaTerminalPos.
        /// </summary>
        private void VerificarTerminalPos()
        {
            if (_comboBoxEspecies.Valor.PossuiItemSelecionado && ((ItemInteracaoEspecie)_comboBoxEspecies.Valor.ItemSelecionado).Valor.Codigo == 27)
            {
                _pagamentoViaTerminalPos = true;
                PreencherVariaveis();
                _seletor.Get<PainelBuscaMeioPagamentoTerminalPos>().SetarValor(_valorRecebido.Valor);
                _seletor.Get<PainelBuscaMeioPagamentoTerminalPos>().SetarRecebimento(true);
                _seletor.Selecionar<PainelBuscaMeioPagamentoTerminalPos>();
            }
        }

        /// <summary>
        /// Called when the POS payment did not finish. It drops the POS flag and the snapshotted
        /// species, so F2Method goes back to the live form.
        /// </summary>
        public void SetarPagamentoNaoFinalizadoViaTerminalPos()
        {
            _pagamentoViaTerminalPos = false;
            _especie = null;
        }

        /// <summary>
        /// Set by the wallet flow before FinalizarPagamentoCarteiraDigital. F2Method only takes the
        /// wallet branch while this is true.
        /// </summary>
        public void SetarFinalizadoEmCarteiraDigital(bool finalizadoEmCarteiraDigital)
        {
            _finalizadoEmCarteiraDigital = finalizadoEmCarteiraDigital;
        }

        /// <summary>
        /// Adds the unrounded ValorTotal of each installment in list order until the running sum
        /// reaches the amount received. It returns that sum minus the amount, minus discount, plus
        /// surcharge. Example: installments 50, 30, 20 and amount 60 stop at 80 and return 20; the
        /// untouched last installment is not included.
        /// </summary>
        private decimal RetornarValorNovaParcela()
        {
            var valor = default(decimal);
            foreach (var recebimento in ListaParcelas.Itens)
            {
                valor += ((PagamentoRecebimentoDto)recebimento.RecebimentoDto).ValorTotal;
                if (valor >= _valorRecebido.Valor)
                {
                    return valor - _valorRecebido.Valor - _valorDesconto.Valor.Dado + _valorAcrescimo.Valor.Dado;
                }
            }

            // Reached only when the amount exceeds the whole sum. With no adjustments the result
            // is then negative, so the caller shows no new-installment fields.
            return valor - _valorRecebido.Valor - _valorDesconto.Valor.Dado + _valorAcrescimo.Valor.Dado;
        }

        /// <summary>
        /// Leaving the panel removes its fields so that the next Load starts from an empty form.
        /// </summary>
        public override void UnLoad()
        {
            Limpar();
        }

        public override bool PodeVoltar()
        {
            return true;
        }

        #endregion

        #region [ Implementação de DisposableObject ]

        /// <summary>
        /// Releases the subscription held in _disposable and nulls it so that a second Dispose does
        /// nothing.
        /// </summary>
        public override void Dispose()
        {
            _disposable?.Dispose();
            _disposable = null;
        }

        #endregion

        #region [ Implementação de @interface/PainelBase ]

        /// <summary>
        /// Caption of the confirm button.
        /// </summary>
        public override string DescricaoDoBotao
            => "Quitar";

        /// <summary>
        /// Settling needs a positive amount, a species other than code 2, and no TEF wallet payment
        /// in progress. Code 2 settles through the TEF callback instead. The selected-item cast
        /// assumes a species is selected.
        /// </summary>
        protected override bool CanF2Method()
            => _valorRecebido.Valor > decimal.Zero && ((ItemInteracaoEspecie)_comboBoxEspecies.Valor.ItemSelecionado).Valor.Codigo != 2 && !_finalizadoEmCarteiraDigitalTef;

        /// <summary>
        /// Callback from the wallet flow. It stores the transaction, settles, prints the TEF
        /// receipt after 300 ms, clears both wallet flags and gives focus back to the fiscal
        /// document panel. SetarFinalizadoEmCarteiraDigital(true) must come first for F2Method to
        /// use this transaction.
        /// </summary>
        public void FinalizarPagamentoCarteiraDigital(InformacaoTransacaoCarteiraDigital informacaoTransacaoCarteiraDigital)
        {
            _informacaoTransacaoCarteiraDigital = informacaoTransacaoCarteiraDigital;
            F2Method();

            DormirSync(300, () => TefService.Imprimir());
            _finalizadoEmCarteiraDigital = false;
            _finalizadoEmCarteiraDigitalTef = false;
            Seletor.Get<PainelDocumentoFiscal>().Informacao.ControlarFoco();
        }

        /// <summary>
        /// Callback from the TEF card flow. A non-null _informacaoTransacaoTef makes F2Method use
        /// the snapshot and build a card species from it; F2Method nulls it again after a
        /// successful settlement.
        /// </summary>
        public void FinalizarPagamentoCartao(InformacaoTransacaoTef informacaoTransacaoTef)
        {
            _informacaoTransacaoTef = informacaoTransacaoTef;
            F2Method();

            DormirSync(300, () => TefService.Imprimir());
            Seletor.Get<PainelDocumentoFiscal>().Informacao.ControlarFoco();
        }

        /// <summary>
        /// Callback from the POS terminal. It relies on _pagamentoViaTerminalPos set by
        /// VerificarTerminalPos, settles, prints the closing management reports and clears the
        /// flag.
        /// </summary>
        public void FinalizarPagamentoTerminalPos(PagamentoTransacaoDto pagamentoTransacao)
        {
            _pagamentoTransacaoDto = pagamentoTransacao;
            F2Method();
            _emissorService.ImprimirRelatoriosGerenciaisFinalizacao();
            _pagamentoViaTerminalPos = false;
        }

        /// <summary>
        /// Asks the service for a fresh settlement DTO and fills it. Any external-payment flag or
        /// TEF info switches every value to the snapshot; otherwise it reads the live form. It may
        /// detour through the cheque panel, then calls QuitarPontoDeVendaAsync, prints the result,
        /// resets the snapshot and closes all panels.
        /// </summary>
        protected override void F2Method()
        {
            var quitacaoDto = Service
                .Canal<IRecebimentoModuleService, QuitacaoDto>(x => x.ObterQuitacaoDto());

            // The account comes from the snapshot for external payments, because the combo may
            // have changed while the other panel was open.
            quitacaoDto.Conta = _finalizadoEmCarteiraDigital || _pagamentoViaTerminalPos || _informacaoTransacaoTef.IsNotNull() ? ContaProjection.ProjectedAsDto(_conta) : ContaProjection.ProjectedAsDto(_contas.FirstOrDefault(a => a.Id.ToString() == ((_comboBoxContas.Valor.ItemSelecionado as ItemInteracaoConta)?.Valor.Id.ToString())));
            quitacaoDto.DataVencimentoNovaParcela = _finalizadoEmCarteiraDigital || _pagamentoViaTerminalPos || _informacaoTransacaoTef.IsNotNull() ? _vencimento : _campoVencimentoNovaParcela.Valor;
            quitacaoDto.Parcelas = ListaParcelas.Itens.Select(a => a.RecebimentoDto);
            // From the live form, the settled value is capped at the total. Example: total 75.00
            // and amount 100.00 settle 75.00, with the difference shown as change.
            quitacaoDto.ValorQuitado = _finalizadoEmCarteiraDigital || _pagamentoViaTerminalPos || _informacaoTransacaoTef.IsNotNull() ? _valor : _valorRecebido.Valor <= TotalParcelas ? _valorRecebido.Valor : TotalParcelas;
            quitacaoDto.Desconto = _finalizadoEmCarteiraDigital || _pagamentoViaTerminalPos || _informacaoTransacaoTef.IsNotNull() ? _desconto : _valorDesconto.Valor.Dado;
            quitacaoDto.Acrescimo = _finalizadoEmCarteiraDigital || _pagamentoViaTerminalPos || _informacaoTransacaoTef.IsNotNull() ? _acrescimo : _valorAcrescimo.Valor.Dado;
            // Chosen in this order: wallet flag gives a wallet DTO from the wallet transaction;
            // POS flag gives a card or wallet DTO from _pagamentoTransacaoDto, depending on
            // IsCarteiraDigital; TEF info gives a card DTO; otherwise the species comes from the
            // combo by description. Every branch except the last reads _especie.
            quitacaoDto.EspeciePagamento = !_finalizadoEmCarteiraDigital ? !_pagamentoViaTerminalPos
                ? _informacaoTransacaoTef?.IsNotNull() ?? false ? new EspeciePagamentoCartaoDto
                {
                    Codigo = _especie.Codigo,
                    Descricao = _especie.Descricao.ToStringEmptyWhenNull(),
                    EspecieRecebimento = _especie.EspecieRecebimento,
                    IsUsoEcf = _especie.IsUsoEcf,
                    ToText = _especie.ToText,
                    Cartao = new CartaoDto
                    {
                        TipoCartao = _informacaoTransacaoTef.Debito ? TipoCartao.Debito : TipoCartao.Credito,
                        CodigoAutorizacaoTransacao = _informacaoTransacaoTef.CodigoAutorizacaoTransacao.ToStringEmptyWhenNull(),
                        Rede = _informacaoTransacaoTef.Rede.ToStringEmptyWhenNull(),
                        Pessoa = PessoaHistoricoProjection.ProjectedPessoaHistoricoAsDto(_informacaoTransacaoTef.Pessoa),
                        TaxaDto = AdministradoraCartaoProjection.ProjectedAsDto(_informacaoTransacaoTef.Taxa)
                    }
                } : _especies.FirstOrDefault(a => a.Descricao == ((_comboBoxEspecies.Valor.ItemSelecionado as ItemInteracaoEspecie)?.Valor.Descricao)) : !_pagamentoTransacaoDto.IsCarteiraDigital ? (EspeciePagamentoDto)new EspeciePagamentoCartaoDto
                {
                    Codigo = _especie.Codigo,
                    Descricao = _especie.Descricao.ToStringEmptyWhenNull(),
                    EspecieRecebimento = _especie.EspecieRecebimento,
                    IsUsoEcf = _especie.IsUsoEcf,
                    ToText = _especie.ToText,
                    Cartao = new CartaoDto
                    {
                        TipoCartao = _pagamentoTransacaoDto.Debito ? TipoCartao.Debito : TipoCartao.Credito,
                        CodigoAutorizacaoTransacao = _pagamentoTransacaoDto.CodigoAutorizacaoTransacao.ToStringEmptyWhenNull(),
                        Rede = _pagamentoTransacaoDto.Rede.ToStringEmptyWhenNull(),
                        Pessoa = _pagamentoTransacaoDto.Pessoa,
                        TaxaDto = _pagamentoTransacaoDto.Taxa ?? new TaxaDtoNull()
                    }
                } : new EspeciePagamentoCarteiraDigitalDto
                {
                    Codigo = _especie.Codigo,
                    Descricao = _especie.Descricao.ToStringEmptyWhenNull(),
                    EspecieRecebimento = _especie.EspecieRecebimento,
                    IsUsoEcf = _especie.IsUsoEcf,
                    ToText = _especie.ToText,
                    TransacaoCarteiraDigital = new TransacaoCarteiraDigitalDto
                    {
                        Tipo = _pagamentoTransacaoDto.Rede.ToStringEmptyWhenNull(),
                        CodigoAutorizacaoTransacao = _pagamentoTransacaoDto.CodigoAutorizacaoTransacao.ToStringEmptyWhenNull(),
                        Rede = _pagamentoTransacaoDto.Rede.ToStringEmptyWhenNull(),
                        Pessoa = _pagamentoTransacaoDto.Pessoa,
                        TaxaDto = _pagamentoTransacaoDto.Taxa ?? new TaxaDtoNull()
                    }
                } : new EspeciePagamentoCarteiraDigitalDto
                {
                    Codigo = _especie.Codigo,
                    Descricao = _especie.Descricao.ToStringEmptyWhenNull(),
                    EspecieRecebimento = _especie.EspecieRecebimento,
                    IsUsoEcf = _especie.IsUsoEcf,
                    ToText = _especie.ToText,
                    TransacaoCarteiraDigital = new TransacaoCarteiraDigitalDto
                    {
                        Tipo = _informacaoTransacaoCarteiraDigital.Rede.ToStringEmptyWhenNull(),
                        CodigoAutorizacaoTransacao = _informacaoTransacaoCarteiraDigital.CodigoAutorizacao.ToStringEmptyWhenNull(),
                        Rede = _informacaoTransacaoCarteiraDigital.Rede.ToStringEmptyWhenNull(),
                        Pessoa = PessoaHistoricoProjection.ProjectedPessoaHistoricoAsDto(_informacaoTransacaoCarteiraDigital.Pessoa),
                        TaxaDto = AdministradoraCartaoProjection.ProjectedAsDto(_informacaoTransacaoCarteiraDigital.Taxa) ?? new TaxaDtoNull(),
                        EndToEndId = _informacaoTransacaoCarteiraDigital.EndToEndId.ToStringEmptyWhenNull(),
                        PspPagador = _informacaoTransacaoCarteiraDigital.PspPagador.ToStringEmptyWhenNull()
                    }
                };

            // External payments also emit a fiscal item for the settled value, passing every flag
            // and transaction so the emitter can tell which one applies.
            if (_finalizadoEmCarteiraDigital || _pagamentoViaTerminalPos || _informacaoTransacaoTef.IsNotNull())
            {
                _emissorService.EmitirDocumentoFiscalItemFinanceiro(quitacaoDto.ValorQuitado, _finalizadoEmCarteiraDigital, _finalizadoEmCarteiraDigitalTef,
                    _pagamentoViaTerminalPos, _informacaoTransacaoCarteiraDigital, _informacaoTransacaoTef, _pagamentoTransacaoDto);
            }

            // When the species is described as "Cheque", Cheque is reset to the null object and
            // the cheque panel is opened. SetarCheque replaces it with real data.
            if (((_comboBoxEspecies.Valor.ItemSelecionado as ItemInteracaoEspecie)?.Valor.Descricao) == "Cheque")
            {
                Cheque = new ChequeDtoNull();
                Seletor.Get<PainelCheque>().SetarValorCheque(_valorRecebido.Valor);
                Seletor.Selecionar<PainelCheque, PainelRecebimento>();

                // If no cheque was supplied, settlement stops here without calling the service,
                // and the form stays as it is.
                if (Cheque.IsNot<ChequeDtoNull>())
                {
                    // Rebuilds the chosen species as a cheque species, keeping its code, texts and
                    // flags and adding the cheque.
                    var especieCheque = new EspeciePagamentoChequeDto
                    {
                        Descricao = quitacaoDto.EspeciePagamento.Descricao,
                        Codigo = quitacaoDto.EspeciePagamento.Codigo,
                        Cheque = Cheque,
                        ToText = quitacaoDto.EspeciePagamento.ToText,
                        EspecieRecebimento = quitacaoDto.EspeciePagamento.EspecieRecebimento,
                        IsUsoEcf = quitacaoDto.EspeciePagamento.IsUsoEcf
                    };

                    quitacaoDto.EspeciePagamento = especieCheque;
                    // Storing the cheque species and flag makes the receipts print its
                    // description.
                    _especie = especieCheque;
                    _finalizadoEmCheque = true;
                }
                else
                {
                    return;
                }
            }

            // On failure the message is shown and the snapshot stays in place, so the operator can
            // try again.
            try
            {
                // The receipt is given the live amount received, not the capped ValorQuitado.
                Service.Canal<IRecebimentoModuleService>(x => ImprimirComprovante(x.QuitarPontoDeVendaAsync(quitacaoDto), _valorRecebido.Valor));
                _informacaoTransacaoTef = null;
                _valor = default(decimal);
                _desconto = default(decimal);
                _acrescimo = default(decimal);
                _vencimento = DateTime.MinValue;
                _conta = null;
                _especie = null;
                Seletor.FecharTudo();
            }
            catch (Exception cfe)
            {
                DialogoFactory.MostrarDialogoConfirma(cfe.Message, false, HorizontalAlignment.Center);
            }
        }
        /// <summary>
        /// Called by the cheque panel to hand back the cheque that F2Method checks after opening
        /// that panel.
        /// </summary>
        public void SetarCheque(ChequeDto cheque)
        {
            Cheque = cheque;
        }

        public ChequeDto Cheque { get; set; }
        /// <summary>
        /// Uses only installments with a positive settled value, and prints nothing if there are
        /// none. The customer and species come from the first one. After the non-fiscal receipt,
        /// configuration picks either one report per installment with Situacao code 3 or a single
        /// combined report.
        /// </summary>
        private void ImprimirComprovante(QuitadoDto quitado, decimal valorRecebido)
        {
            var parcelas = quitado.Parcelas.Where(x => x.ValorQuitacao > decimal.Zero).ToListEmptyWhenNull();
            if (!parcelas.Any()) return;

            // After the Any check this is not null unless the list holds null entries.
            var parcela = parcelas.FirstOrDefault();
            if (parcela is null) return;

            var consumidor = ConsumidorLocal.Criar().ComPessoa(parcela.Pessoa);
            var descricaoEspecie = parcela.EspeciePagamento.Descricao;

            // The receipt gets both the amount received and the sum actually settled, so they can
            // differ when there was change.
            _emissorService.EmitirComprovanteNaoFiscalRecebimento(consumidor, descricaoEspecie, valorRecebido, parcelas.Sum(x => x.ValorQuitacao));
            // Per-document mode passes the result's SaldoDevedor to every report.
            if (DadosSistema.ConfiguracaoDto.Financeiro.ImprimirUmReciboPorDocumentoQuitado.Valor)
            {
                foreach (var parcelaLoop in quitado.Parcelas.Where(x => x.Situacao.Codigo == 3))
                {
                    _emissorService.ImprimirRelatorioGerencialRecebimento(GerarImpressoRecebimento(parcelaLoop, quitado.SaldoDevedor));
                }
            }
            else
            {
                _emissorService.ImprimirRelatorioGerencialRecebimento(GerarImpressoRecebimento(quitado));
            }
        }
        /// <summary>
        /// Builds a receipt covering every installment in the result. A 32-column layout is used
        /// for 32-column paper without an ECF; every other case gets 39 columns, with each
        /// installment on one line.
        /// </summary>
        private IEnumerable<string> GerarImpressoRecebimento(QuitadoDto quitado)
        {
            var impresso = new List<string>();
            var valorPorExtenso = Conversoes.DecimalPorExtenso(quitado.Parcelas.Sum(x => x.ValorQuitacao));
            // POS payments print the transaction's DANFE description. Wallet, TEF, TEF wallet or
            // cheque settlements print the snapshotted species when there is one. Everything else
            // prints the species selected in the combo.
            var especiePagamento = _pagamentoViaTerminalPos ? _pagamentoTransacaoDto.DescricaoDanfe : ((_finalizadoEmCarteiraDigital || _finalizadoEmCarteiraDigitalTef || _informacaoTransacaoTef.IsNotNull() || _finalizadoEmCheque) && _especie.IsNotNull() ? _especie.Descricao : ((_comboBoxEspecies.Valor.ItemSelecionado as ItemInteracaoEspecie)?.Valor.Descricao));

            if (DadosSistema.TamanhoBobina == TamanhoBobina.c32 &&
                _emissorService.IsNot<IEcfService>())
            {
                var pessoa = quitado.Parcelas.FirstOrDefault()?.Pessoa;
                impresso.Add("                                ");
                impresso.Add(DadosSistema.EmpresaLogada.Nome);
                impresso.Add(DadosSistema.EmpresaLogada.CpfCnpjFormatado);
                impresso.Add("                                ");
                impresso.Add("----------- RECIBO -------------");
                impresso.Add("                                ");
                impresso.Add("Recebi(emos) de:                ");
                // Tax id and name. Longer than the width, it is split into a first chunk of the
                // column width and a second chunk starting right after it.
                var nomePessoa = $"{pessoa?.CpfCnpj} - {pessoa?.Nome}";

                if (nomePessoa.Length > 32)
                {
                    impresso.Add(nomePessoa.CopiarTexto(0, 32));
                    impresso.Add(nomePessoa.CopiarTexto(32, 32));
                }
                else
                {
                    impresso.Add(nomePessoa.CopiarTexto(0, 32));
                }
                impresso.Add($"A importância de: {quitado.Parcelas.Sum(x => x.ValorQuitacao):C2}");
                impresso.Add($"[ {valorPorExtenso} ] em {especiePagamento}");
                impresso.Add("                                ");
                impresso.Add("Ref. ao pgto da(s) parcela(s):");
                // Only installments with Situacao code 3 are listed. In the 32-column layout the
                // document number and the values go on separate lines.
                foreach (var parcelaLoop in quitado.Parcelas.Where(x => x.Situacao.Codigo == 3))
                {
                    impresso.Add("...............................");
                    impresso.Add($"Documento: {parcelaLoop.Documento} - {parcelaLoop.Ordem}");
                    // Juros, discount, surcharge and fine come from converting the installment to
                    // RecebimentoDto. A partial-payment note is added when its last history text
                    // says so.
                    impresso.Add($"Val.: {parcelaLoop.ValorQuitacao:C2} " +
                                           $"Venc.: {parcelaLoop.DataVencimento:dd/MM/yyyy} " +
                                           $"Juro: {parcelaLoop.To<RecebimentoDto>().ValorJuroQuitado:C2} " +
                                           $"Desc.: {parcelaLoop.To<RecebimentoDto>().Desconto:C2} " +
                                           $"Acresc.: {parcelaLoop.To<RecebimentoDto>().Acrescimo:C2} " +
                                           $"Multa: {parcelaLoop.To<RecebimentoDto>().ValorMultaQuitado:C2}" +
                                           (parcelaLoop.UltimoHistoricoToText.Contains("Quitado parcialmente") ? "(Parcela quitada parcialmente)" : string.Empty));
                }

                impresso.Add("                                ");
                impresso.Add("Data do pagamento:              ");
                impresso.Add(DateTime.Now.ToLongDateString());
                impresso.Add("                                ");
                // When the configuration turns off the debit balance, the receipt ends after the
                // payment date.
                if (!DadosSistema.ConfiguracaoDto.Financeiro.ImprimirSaldoDevedorRecibo.Valor)
                    return impresso;

                impresso.Add($"Saldo devedor: {quitado.SaldoDevedor:C2}");
                impresso.Add("                                ");
            }
            else
            {
                // Same content as the 32-column branch, padded to 39 columns, with each
                // installment's document and values joined on one line.
                var pessoa = quitado.Parcelas.FirstOrDefault()?.Pessoa;
                impresso.Add("                                       ");
                impresso.Add(DadosSistema.EmpresaLogada.Nome);
                impresso.Add(DadosSistema.EmpresaLogada.CpfCnpjFormatado);
                impresso.Add("                                       ");
                impresso.Add("--------------- RECIBO ----------------");
                impresso.Add("                                       ");
                impresso.Add("Recebi(emos) de:                      ");
                var nomePessoa = $"{pessoa?.CpfCnpj} - {pessoa?.Nome}";

                if (nomePessoa.Length > 39)
                {
                    impresso.Add(nomePessoa.CopiarTexto(0, 39));
                    impresso.Add(nomePessoa.CopiarTexto(39, 39));
                }
                else
                {
                    impresso.Add(nomePessoa.CopiarTexto(0, 39));
                }
                impresso.Add($"A importância de: {quitado.Parcelas.Sum(x => x.ValorQuitacao):C2}");
                impresso.Add($"[ {valorPorExtenso} ] em {especiePagamento}");
                impresso.Add("                                       ");
                impresso.Add("Referente ao pgto da(s) parcela(s):");
                foreach (var parcelaLoop in quitado.Parcelas.Where(x => x.Situacao.Codigo == 3))
                {
                    impresso.Add("...............................");
                    impresso.Add($"Documento: {parcelaLoop.Documento} - {parcelaLoop.Ordem} " +
                                           $"Val.: {parcelaLoop.ValorQuitacao:C2} " +
                                           $"Venc.: {parcelaLoop.DataVencimento:dd/MM/yyyy} " +
                                           $"Juro: {parcelaLoop.To<RecebimentoDto>().ValorJuroQuitado:C2} " +
                                           $"Desc.: {parcelaLoop.To<RecebimentoDto>().Desconto:C2} " +
                                           $"Acresc.: {parcelaLoop.To<RecebimentoDto>().Acrescimo:C2} " +
                                           $"Multa: {parcelaLoop.To<RecebimentoDto>().ValorMultaQuitado:C2}" +
                                           (parcelaLoop.UltimoHistoricoToText.Contains("Quitado parcialmente") ? "(Parcela quitada parcialmente)" : string.Empty));
                }

                impresso.Add("                                       ");
                impresso.Add("Data do pagamento:                     ");
                impresso.Add(DateTime.Now.ToLongDateString());
                impresso.Add("                                       ");
                if (!DadosSistema.ConfiguracaoDto.Financeiro.ImprimirSaldoDevedorRecibo.Valor)
                    return impresso;

                impresso.Add($"Saldo devedor: {quitado.SaldoDevedor:C2}");
                impresso.Add("                                       ");
            }

            return impresso;
        }

        /// <summary>
        /// Receipt for a single installment, used when configured to print one per settled
        /// document. The amount in words and the balance come from the arguments, not from the
        /// whole result.
        /// </summary>
        private IEnumerable<string> GerarImpressoRecebimento(PagamentoRecebimentoDto parcela, decimal saldoDevedor)
        {
            var impresso = new List<string>();
            var valorPorExtenso = Conversoes.DecimalPorExtenso(parcela.ValorQuitacao);
            var especiePagamento = _pagamentoViaTerminalPos ? _pagamentoTransacaoDto.DescricaoDanfe : ((_finalizadoEmCarteiraDigital || _finalizadoEmCarteiraDigitalTef || _informacaoTransacaoTef.IsNotNull() || _finalizadoEmCheque) && _especie.IsNotNull() ? _especie.Descricao : ((_comboBoxEspecies.Valor.ItemSelecionado as ItemInteracaoEspecie)?.Valor.Descricao));

            // Same layout choice as the combined receipt: 32 columns only for 32-column paper
            // without an ECF.
            if (DadosSistema.TamanhoBobina == TamanhoBobina.c32 &&
                _emissorService.IsNot<IEcfService>())
            {
                var pessoa = parcela.Pessoa;
                impresso.Add("                                ");
                impresso.Add(DadosSistema.EmpresaLogada.Nome);
                impresso.Add(DadosSistema.EmpresaLogada.CpfCnpjFormatado);
                impresso.Add("                                ");
                impresso.Add("----------- RECIBO -------------");
                impresso.Add("                                ");
                impresso.Add("Recebi(emos) de:                ");

                var nomePessoa = $"{pessoa?.CpfCnpj} - {pessoa?.Nome}";

                if (nomePessoa.Length > 32)
                {
                    impresso.Add(nomePessoa.CopiarTexto(0, 32));
                    impresso.Add(nomePessoa.CopiarTexto(32, 32));
                }
                else
                {
                    impresso.Add(nomePessoa.CopiarTexto(0, 32));
                }
                impresso.Add($"A importância de: {parcela.ValorQuitacao:C2}");
                impresso.Add($"[ {valorPorExtenso} ] em {especiePagamento}");
                impresso.Add("                                ");
                impresso.Add("Ref. ao pgto da(s) parcela(s):");
                impresso.Add("...............................");
                // In this layout the document and order number have no spaces around the hyphen,
                // unlike the other three layouts.
                impresso.Add($"Documento: {parcela.Documento}-{parcela.Ordem}");
                impresso.Add($"Val.: {parcela.ValorQuitacao:C2} " +
                                       $"Venc.: {parcela.DataVencimento:dd/MM/yyyy} " +
                                       $"Juro: {parcela.To<RecebimentoDto>().ValorJuroQuitado:C2} " +
                                       $"Desc.: {parcela.To<RecebimentoDto>().Desconto:C2} " +
                                       $"Acresc.: {parcela.To<RecebimentoDto>().Acrescimo:C2} " +
                                       $"Multa: {parcela.To<RecebimentoDto>().ValorMultaQuitado:C2}");
                impresso.Add("                                ");
                impresso.Add("Data do pagamento:              ");
                impresso.Add(DateTime.Now.ToLongDateString());
                impresso.Add("                                ");
                if (!DadosSistema.ConfiguracaoDto.Financeiro.ImprimirSaldoDevedorRecibo.Valor)
                    return impresso;

                impresso.Add($"Saldo devedor: {saldoDevedor:C2}");
                impresso.Add("                                ");
            }
            else
            {
                var pessoa = parcela.Pessoa;
                impresso.Add("                                       ");
                impresso.Add(DadosSistema.EmpresaLogada.Nome);
                impresso.Add(DadosSistema.EmpresaLogada.CpfCnpjFormatado);
                impresso.Add("                                       ");
                impresso.Add("--------------- RECIBO ----------------");
                impresso.Add("                                       ");
                impresso.Add("Recebi(emos) de:                      ");

                var nomePessoa = $"{pessoa?.CpfCnpj} - {pessoa?.Nome}";

                if (nomePessoa.Length > 39)
                {
                    impresso.Add(nomePessoa.CopiarTexto(0, 39));
                    impresso.Add(nomePessoa.CopiarTexto(39, 39));
                }
                else
                {
                    impresso.Add(nomePessoa.CopiarTexto(0, 39));
                }
                impresso.Add($"A importância de: {parcela.ValorQuitacao:C2}");
                impresso.Add($"[ {valorPorExtenso} ] em {especiePagamento}");
                impresso.Add("                                       ");
                // The 39-column single-installment layout writes document and values on one line,
                // with no partial-payment note.
                impresso.Add("Referente ao pgto da(s) parcela(s):");
                impresso.Add("...............................");
                impresso.Add($"Documento: {parcela.Documento} - {parcela.Ordem} " +
                                       $"Val.: {parcela.ValorQuitacao:C2} " +
                                       $"Venc.: {parcela.DataVencimento:dd/MM/yyyy} " +
                                       $"Juro: {parcela.To<RecebimentoDto>().ValorJuroQuitado:C2} " +
                                       $"Desc.: {parcela.To<RecebimentoDto>().Desconto:C2} " +
                                       $"Acresc.: {parcela.To<RecebimentoDto>().Acrescimo:C2} " +
                                       $"Multa: {parcela.To<RecebimentoDto>().ValorMultaQuitado:C2}");
                impresso.Add("                                       ");
                impresso.Add("Data do pagamento:                     ");
                impresso.Add(DateTime.Now.ToLongDateString());
                impresso.Add("                                       ");
                if (!DadosSistema.ConfiguracaoDto.Financeiro.ImprimirSaldoDevedorRecibo.Valor)
                    return impresso;

                impresso.Add($"Saldo devedor: {saldoDevedor:C2}");
                impresso.Add("                                       ");
            }

            return impresso;
        }

        /// <summary>
        /// Clears the external-payment flags before closing so that a later settlement does not
        /// reuse the stale snapshot path. The snapshot values themselves are left as they are.
        /// </summary>
        public override void FecharMethod()
        {
            _finalizadoEmCarteiraDigital = false;
            _finalizadoEmCarteiraDigitalTef = false;
            _pagamentoViaTerminalPos = false;
            base.FecharMethod();
        }

        #endregion

        #region [ Implementação de @interface/IBuilder<PainelBase<PainelRecebimento>> ]

        /// <summary>
        /// Makes a new instance through the parameterless constructor, so it has no injected
        /// services.
        /// </summary>
        public override PainelRecebimento Build()
            => new PainelRecebimento();

        #endregion

        #region [ Implementação de @interface/IPainelComServico ]

        /// <summary>
        /// Channel to the remote modules. F2Method uses it to get and submit the settlement.
        /// </summary>
        public IWService Service { get; protected set; }

        #endregion

        #region [ Implementação de @interface/ITitulo ]

        public override string Titulo
            => "Recebimentos";

        #endregion

        #region [ Implementação de @interface/IItemMenuRibbon ]

        /// <summary>
        /// Menu shortcut is the R key.
        /// </summary>
        public KeyGestureCustom Key
            => new KeyGestureControl(System.Windows.Input.Key.R);

        public string ToolTip => Titulo;

        #endregion

        #region [ Métodos Públicos/Privados ]

        /// <summary>
        /// Consumer whose return credit is checked for species code 22 and who is passed to the
        /// Shipay panel. Until it is set, the credit check does nothing.
        /// </summary>
        public void SetarConsumidor(ConsumidorLocal consumidor)
        {
            _consumidor = consumidor;
        }

        /// <summary>
        /// Key commands bound at the end of Load. They are null until Load runs.
        /// </summary>
        public ICommand DCommand { get; set; }
        public ICommand TCommand { get; set; }
        public ICommand OCommand { get; set; }
        public ICommand QCommand { get; set; }
        public ICommand MCommand { get; set; }
        public ICommand XCommand { get; set; }

        #endregion
    }
}
