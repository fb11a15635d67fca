/*
 * Builds and drives the payment-type picker used when settling a movement. A fluent chain of
 * Com... calls stores the species, the preselection, the callbacks and the flags, and Build then
 * loads the list, picks the starting item and subscribes to selection changes. For the selected
 * code, Parametro gives the view a selection-command parameter that opens the cheque, card,
 * digital-wallet or gift-voucher screen, and each screen reports back through a callback that
 * stores its DTO in a field. ObterDto combines the selected species with the stored detail DTO,
 * printing wallet or POS receipts on the way. The Setar methods change state after Build, and two
 * of them re-raise command properties so bound views rebuild their parameters.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Infrastructure.Crosscutting.Dto.Financeiros.EspeciesPagamento;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Application.Main.Dto.Financeiros.Cheques;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Application.Main.Contracts.Services;
using MelriRa.Infrastructure.Crosscutting.Config;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Application.Main.Dto.Movimentacoes.ValesPresente;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Enum;

namespace Otus.Infraestrutura.ViewModels
{
    /// <summary>
    /// A list view model of EspeciePagamentoDto whose constructor is private, so instances come
    /// only from Criar.
    /// </summary>
    public class EspeciePagamentoViewModel : Lista<EspeciePagamentoDto>
    {
        #region Properties

        /// <summary>
        /// Species codes compared against EspeciePagamentoDto.Codigo. Both Parametro's switch and
        /// ObterDto's branches key on these, so changing one changes which screen opens and which
        /// DTO shape is returned.
        /// </summary>
        private const int CodigoCredito = 2;
        private const int CodigoCheque = 4;
        private const int CodigoDebito = 7;
        private const int CodigoValePresente = 23;
        private const int CodigoCarteiraDigital = 24;
        private const int CodigoApp = 27;

        /// <summary>
        /// Set only when a digital-wallet callback carries a non-empty IdPagamentoShipay. It is
        /// exposed through IdPagamentoShipayRecebido, which turns null into an empty string.
        /// </summary>
        private string _idPagamentoShipayRecebido;
        /// <summary>
        /// Supplies the starting cheque while none has been captured. CriarViewModelCheque invokes
        /// it directly, so ComObterCheque must be called before the cheque parameter is read while
        /// _cheque is still the null object.
        /// </summary>
        private Func<ChequeDto> _chequeAction = null;
        private IEnumerable<EspeciePagamentoDto> _especies = null;
        private TipoMovimentacao _tipoMovimentacao;
        /// <summary>
        /// Invoked after every accepted voucher selection, so ComSetouValePresenteAction must be
        /// called before a voucher can be chosen.
        /// </summary>
        private Action<ValePresenteDto> _setouValePresenteAction = null;
        private bool _tefConfigurado = false;
        private TransacaoDto _transacaoDto = null;
        private bool _posicionar = false;
        /// <summary>
        /// Static, so the amount written by SetarValor on any instance is what every instance and
        /// the static RetornarRelatorioGerencialInformacoesTransacao read. At 0 that report returns
        /// no lines.
        /// </summary>
        private static decimal _valor = 0;
        private bool _qrCodeShipay;
        private PessoaDto _pessoaDto;
        private bool _quitacao = false;
        /// <summary>
        /// Null-object defaults. The code tests concrete types with Is and IsExactlyObject, rather
        /// than testing for null, to tell whether real data was captured.
        /// </summary>
        private CartaoDto _cartao = new CartaoDtoNull();
        private TransacaoCarteiraDigitalDto _transacaoCarteiraDigital = new TransacaoCarteiraDigitalDtoNull();
        private ChequeDto _cheque = new ChequeDtoNull();
        /// <summary>
        /// Ids of the chosen gift vouchers. Each selection appends an id, and ComObterValePresente
        /// replaces the whole list with the ids already on an existing payment.
        /// </summary>
        private List<string> _valePresenteId = new List<string>();

        #endregion

        #region Construtores

        private EspeciePagamentoViewModel() : base() { }

        #endregion

        #region Commands Parameters

        public ISelecaoCommandParameter ValePresenteCommandParameter
        {
            get
            {
                // Opens ValePresenteListaView. The validator accepts only a voucher that has an
                // Efetivacao and whose Cancelamento, Movimentacao and Quitacao are all null
                // objects; anything else shows the centered message. On acceptance the id is
                // recorded before the external action runs.
                return new SelecaoValidacaoCommandParameter<ValePresenteDto>("ValePresenteListaView", valePresente =>
                {
                    _valePresenteId.Add(valePresente.Id);
                    _setouValePresenteAction(valePresente);

                }, new ValidateParameter<ValePresenteDto>(vp => vp.Cancelamento.Is<ValePresenteCancelamentoDtoNull>() && vp.Movimentacao.Is<ValePresenteMovimentacaoDtoNull>() && vp.Quitacao.Is<ValePresenteQuitacaoDtoNull>() && vp.Efetivacao.IsNot<ValePresenteEfetivacaoDtoNull>(), "Selecione um vale presente efetivado e que não tenha sido cancelado ou utilizado anteriormente.", System.Windows.HorizontalAlignment.Center), PodeNavegarListaValesPresente());
            }
        }

        public ISelecaoCommandParameter ChequeFichaCommandParameter
        {
            get
            {
                // Builds a new InclusaoChequeViewModel on every read, so the screen starts from
                // the latest captured cheque. Navigation is gated by PodeNavegarChequeFicha.
                return new SelecaoViewModelCommandParameter<ChequeDto>("InclusaoChequeFichaView", CallbackCheque, "InclusaoChequeViewModel", CriarViewModelCheque(), PodeNavegarChequeFicha());
            }
        }

        public ISelecaoCommandParameter CartaoFichaCommandParameter
        {
            get
            {
                var selecaoCommand = new SelecaoViewModelCommandParameter<CartaoDto>("InclusaoCartaoFichaView", CallbackCartao, "InclusaoCartaoViewModel", CriarViewModelCartao(), PodeNavegarCartaoFicha());
                // If the card screen is abandoned while no card has been stored, the selection
                // falls back to the first species.
                selecaoCommand.AdicionarParametro("AbandonouAlteracoesCallback", new Action(() =>
                {
                    if (_cartao.IsExactlyObject<CartaoDtoNull>())
                    {
                        base.PosicionarNoPrimeiro();
                    }
                }));
                return selecaoCommand;
            }
        }

        public ISelecaoCommandParameter CarteiraDigitalFichaCommandParameter
        {
            get
            {
                // With the QR-code flag set, the Shipay screen is used and also receives the
                // customer and the static amount. Otherwise the plain wallet screen is used and
                // gets neither.
                if (_qrCodeShipay)
                {
                    var selecaoCommand = new SelecaoViewModelCommandParameter<TransacaoCarteiraDigitalDto>("InclusaoCarteiraDigitalShipayFichaView", CallbackCarteiraDigital, "InclusaoCarteiraDigitalShipayViewModel", CriarViewModelCarteiraDigitalShipay(), PodeNavegarCarteiraDigitalFicha());
                    selecaoCommand.AdicionarParametro("AbandonouAlteracoesCallback", new Action(() =>
                    {
                        // Abandoning the Shipay screen with no transaction stored also clears the
                        // QR-code flag, so the next read of this property builds the plain screen.
                        if (_transacaoCarteiraDigital.IsExactlyObject<TransacaoCarteiraDigitalDtoNull>())
                        {
                            _qrCodeShipay = false;
                            base.PosicionarNoPrimeiro();
                        }
                    }));
                    selecaoCommand.AdicionarParametro("Pessoa", _pessoaDto);
                    selecaoCommand.AdicionarParametro("Valor", _valor);
                    return selecaoCommand;
                }
                else
                {
                    var selecaoCommand = new SelecaoViewModelCommandParameter<TransacaoCarteiraDigitalDto>("InclusaoCarteiraDigitalFichaView", CallbackCarteiraDigital, "InclusaoCarteiraDigitalViewModel", CriarViewModelCarteiraDigital(), PodeNavegarCarteiraDigitalFicha());
                    selecaoCommand.AdicionarParametro("AbandonouAlteracoesCallback", new Action(() =>
                    {
                        if (_transacaoCarteiraDigital.IsExactlyObject<TransacaoCarteiraDigitalDtoNull>())
                        {
                            base.PosicionarNoPrimeiro();
                        }
                    }));
                    return selecaoCommand;
                }
            }
        }

        public string CodigoAutorizacao
        {
            get
            {
                // Yields an empty string when _cartao is null or when it has no authorization
                // code.
                return _cartao?.CodigoAutorizacaoTransacao ?? string.Empty;
            }
        }

        #endregion

        #region Validations "Pode"

        /// <summary>
        /// True only for the cheque code, and then only when the item is not yet an
        /// EspeciePagamentoChequeDto or is one whose Cheque is still the null object. An item
        /// already carrying a real cheque cannot reopen the screen.
        /// </summary>
        private bool PodeNavegarChequeFicha()
        {
            if (ItemSelecionado?.Codigo != CodigoCheque)
                return false;

            return ItemSelecionado.Is<EspeciePagamentoChequeDto>() == false ||
                   ItemSelecionado.To<EspeciePagamentoChequeDto>().Cheque.IsNot<ChequeDtoNull>() == false;
        }

        /// <summary>
        /// Blocked for every movement type listed in IsDav. With TEF configured only debit passes;
        /// without TEF, credit or debit pass. Outside quitação, the item must also not already hold
        /// a real card. Example: with TEF on and credit selected, the first code check returns
        /// false.
        /// </summary>
        private bool PodeNavegarCartaoFicha()
        {
            if (IsDav) return false;

            if (_tefConfigurado)
            {
                //Quando utilizado o PIX, deve abrir a ficha do cartão de débito.
                if (ItemSelecionado?.Codigo != CodigoDebito) return false;
            }

            if (ItemSelecionado?.Codigo != CodigoCredito && ItemSelecionado?.Codigo != CodigoDebito) return false;

            return _quitacao || ItemSelecionado.Is<EspeciePagamentoCartaoDto>() == false ||
                   ItemSelecionado.To<EspeciePagamentoCartaoDto>().Cartao.IsNot<CartaoDtoNull>() == false;
        }

        /// <summary>
        /// Blocked for IsDav types and whenever TEF is configured. Otherwise it allows only the
        /// wallet code and, outside quitação, only while the item has no real transaction attached.
        /// </summary>
        private bool PodeNavegarCarteiraDigitalFicha()
        {
            if (IsDav) return false;

            if (_tefConfigurado)
            {
                return false;
            }
            if (ItemSelecionado?.Codigo != CodigoCarteiraDigital) return false;

            return _quitacao || ItemSelecionado.Is<EspeciePagamentoCarteiraDigitalDto>() == false ||
                   ItemSelecionado.To<EspeciePagamentoCarteiraDigitalDto>().TransacaoCarteiraDigital.IsNot<TransacaoCarteiraDigitalDtoNull>() == false;
        }

        /// <summary>
        /// Requires ItemSelecionado to be non-null. True only for the gift-voucher code.
        /// </summary>
        private bool PodeNavegarListaValesPresente()
        {
            return ItemSelecionado.Codigo == CodigoValePresente;
        }

        /// <summary>
        /// Movement types for which the card and wallet screens are never opened from here.
        /// </summary>
        private bool IsDav
        {
            get
            {
                return _tipoMovimentacao == TipoMovimentacao.Dav
                    || _tipoMovimentacao == TipoMovimentacao.DavOS
                    || _tipoMovimentacao == TipoMovimentacao.Servico
                    || _tipoMovimentacao == TipoMovimentacao.Orcamento
                    || _tipoMovimentacao == TipoMovimentacao.Venda;
            }
        }

        #endregion

        #region Callbacks

        /// <summary>
        /// Stores the cheque returned by the cheque screen. Once this is a real ChequeDto, ObterDto
        /// returns a cheque DTO whatever species is selected.
        /// </summary>
        private void CallbackCheque(ChequeDto chequeDto)
        {
            _cheque = chequeDto;
        }

        /// <summary>
        /// Stores the card returned by the card screen. With TEF configured and credit selected, it
        /// also publishes QuitouParcelasGerenciadorPadrao.
        /// </summary>
        public void CallbackCartao(CartaoDto cartaoDto)
        {
            _cartao = cartaoDto;

            if (_tefConfigurado && ItemSelecionado.Codigo == CodigoCredito)
                Models.DadosSistema.GetEventPublisher().Publish(new Events.QuitouParcelasGerenciadorPadrao());
        }

        /// <summary>
        /// Stores the transaction and keeps any non-empty Shipay payment id. With TEF configured
        /// and the wallet code selected, it publishes QuitouParcelasGerenciadorPadrao. Without TEF,
        /// a real TransacaoCarteiraDigitalDto has its receipt lines built now, with the QR-code
        /// flag deciding whether the NÃO INTEGRADO banner is left out; ObterDto prints those lines
        /// later.
        /// </summary>
        public void CallbackCarteiraDigital(TransacaoCarteiraDigitalDto transacaoCarteiraDigitalDto)
        {
            _transacaoCarteiraDigital = transacaoCarteiraDigitalDto;

            if (transacaoCarteiraDigitalDto?.IdPagamentoShipay.IsNotNullOrEmpty() == true)
            {
                _idPagamentoShipayRecebido = transacaoCarteiraDigitalDto.IdPagamentoShipay;
            }
            
            if (_tefConfigurado && ItemSelecionado.Codigo == CodigoCarteiraDigital)
                Models.DadosSistema.GetEventPublisher().Publish(new Events.QuitouParcelasGerenciadorPadrao());

            if (_tefConfigurado == false && transacaoCarteiraDigitalDto.IsExactlyObject<TransacaoCarteiraDigitalDto>())
                AdicionarImpressoCarteiraDigital(RetornarRelatorioGerencialInformacoesTransacao(transacaoCarteiraDigitalDto, _qrCodeShipay));
        }
        
        /// <summary>
        /// Receipt lines for the wallet payment, printed by ImprimirCarteiraDigital.
        /// </summary>
        protected IList<string> ImpressoCarteiraDigital { get; private set; }

        public void AdicionarImpressoCarteiraDigital(IEnumerable<string> linhas)
        {
            // Replaces, rather than appends to, any lines kept from an earlier callback.
            ImpressoCarteiraDigital = linhas.ToListEmptyWhenNull();
        }

        protected void ImprimirCarteiraDigital()
        {
            // Nothing is printed when there are no lines or when every line is null or empty.
            if (ImpressoCarteiraDigital == null || ImpressoCarteiraDigital.Any() == false || ImpressoCarteiraDigital.All(x => x.IsNullOrEmpty())) return;

            // Prints one copy per configured receipt count, so a count of 0 prints nothing.
            for (int i = 0; i < Models.DadosSistema.ConfiguracaoDto.Saida.NumeroViasComprovanteCarteiraDigital.Valor; i++)
            {
                Models.DadosSistema.GetImpressoraNaoFiscalService().Imprimir(ImpressoCarteiraDigital);
            }
        }

        /// <summary>
        /// Static receipt builder. It returns no lines when the transaction is null or the shared
        /// amount is 0. The reduced roll uses 32-character separators and passes widths 24 and 21
        /// to CopiarTexto; any other roll uses 39-character separators and widths 33 and 30.
        /// </summary>
        public static IEnumerable<string> RetornarRelatorioGerencialInformacoesTransacao(TransacaoCarteiraDigitalDto transacaoCarteiraDigitalDto, bool integrado)
        {
            if (transacaoCarteiraDigitalDto.IsNull() || _valor == 0) return Enumerable.Empty<string>();

            List<string> informacoesRelatorioGerencial;

            if (Models.DadosSistema.TamanhoBobina == TamanhoBobina.Reduzida)
            {
                informacoesRelatorioGerencial = new List<string>()
                {
                    "================================",
                    "  COMPROVANTE CARTEIRA DIGITAL  ",
                    "================================"
                };

                // integrado is the QR-code flag passed from CallbackCarteiraDigital. When it is
                // false, a three-line NÃO INTEGRADO banner follows the header.
                if (integrado == false)
                {
                    informacoesRelatorioGerencial.Add("================================");
                    informacoesRelatorioGerencial.Add("         NÃO INTEGRADO          ");
                    informacoesRelatorioGerencial.Add("================================");
                }

                informacoesRelatorioGerencial.Add("                                ");
                informacoesRelatorioGerencial.Add(string.Format("Data/hora impressão: {0:dd/MM/yyyy HH:mm}", DateTime.Now));
                informacoesRelatorioGerencial.Add(string.Format("Cód. autorização: {0}", HelperString.CopiarTexto(transacaoCarteiraDigitalDto.CodigoAutorizacaoTransacao, 24)));
                informacoesRelatorioGerencial.Add(string.Format("Descricao: {0}", HelperString.CopiarTexto(transacaoCarteiraDigitalDto.Rede, 21)));
                // The amount printed is the static _valor from SetarValor, not a field of the
                // transaction.
                informacoesRelatorioGerencial.Add(string.Format("Valor: {0}", _valor.FormatarCampoValor(2, 0)));
                informacoesRelatorioGerencial.Add("                                ");
            }
            else
            {
                // Same content as the reduced layout, with wider separators and larger widths.
                informacoesRelatorioGerencial = new List<string>()
                {
                    "=======================================",
                    "     COMPROVANTE CARTEIRA DIGITAL      ",
                    "======================================="
                };

                if (integrado == false)
                {
                    informacoesRelatorioGerencial.Add("=======================================");
                    informacoesRelatorioGerencial.Add("             NÃO INTEGRADO             ");
                    informacoesRelatorioGerencial.Add("=======================================");
                }

                informacoesRelatorioGerencial.Add("                                       ");
                informacoesRelatorioGerencial.Add(string.Format("Data/hora impressão: {0:dd/MM/yyyy HH:mm}", DateTime.Now));
                informacoesRelatorioGerencial.Add(string.Format("Cód. autorização: {0}", HelperString.CopiarTexto(transacaoCarteiraDigitalDto.CodigoAutorizacaoTransacao, 33)));
                informacoesRelatorioGerencial.Add(string.Format("Descricao: {0}", HelperString.CopiarTexto(transacaoCarteiraDigitalDto.Rede, 30)));
                informacoesRelatorioGerencial.Add(string.Format("Valor: {0}", _valor.FormatarCampoValor(2, 0)));
                informacoesRelatorioGerencial.Add("                                       ");
            }
            return informacoesRelatorioGerencial;
        }

        #endregion

        #region Builder

        private InclusaoChequeViewModel CriarViewModelCheque()
        {
            // Reopens the screen with the captured cheque, or with the cheque from _chequeAction
            // while nothing has been captured.
            return new InclusaoChequeViewModel(_cheque.Is<ChequeDtoNull>() ? _chequeAction() : _cheque);
        }

        private InclusaoCartaoViewModel CriarViewModelCartao()
        {
            // Hands over a blank CartaoDto instead of the null object while no card is stored.
            return new InclusaoCartaoViewModel(_cartao.Is<CartaoDtoNull>() ? new CartaoDto() : _cartao);
        }

        private InclusaoCarteiraDigitalViewModel CriarViewModelCarteiraDigital()
        {
            // Both wallet builders read the same _transacaoCarteiraDigital, so switching between
            // the Shipay and plain screens keeps a transaction already captured.
            return new InclusaoCarteiraDigitalViewModel(_transacaoCarteiraDigital.Is<TransacaoCarteiraDigitalDtoNull>() ? new TransacaoCarteiraDigitalDto() : _transacaoCarteiraDigital);
        }

        private InclusaoCarteiraDigitalShipayViewModel CriarViewModelCarteiraDigitalShipay()
        {
            return new InclusaoCarteiraDigitalShipayViewModel(_transacaoCarteiraDigital.Is<TransacaoCarteiraDigitalDtoNull>() ? new TransacaoCarteiraDigitalDto() : _transacaoCarteiraDigital);
        }

        /// <summary>
        /// Entry point of the fluent setup: chain the Com... calls, then finish with Build.
        /// </summary>
        public static EspeciePagamentoViewModel Criar()
        {
            return new EspeciePagamentoViewModel();
        }

        public EspeciePagamentoViewModel ComEspecies(IEnumerable<EspeciePagamentoDto> especies)
        {
            // Only stored here; Build adds these species to the list, so this must be called
            // before Build.
            _especies = especies;
            return this;
        }

        public EspeciePagamentoViewModel ComTipoMovimentacao(TipoMovimentacao tipoMovimentacao)
        {
            // Feeds IsDav, which gates the card and wallet screens.
            _tipoMovimentacao = tipoMovimentacao;
            return this;
        }

        /// <summary>
        /// Starts as the null object, so Build and CorrigirPosicionamentoAutomatico can read Codigo
        /// without a null check.
        /// </summary>
        private EspeciePagamentoDto _especiePagamentoSelecionada = new EspeciePagamentoDtoNull();
        public EspeciePagamentoViewModel ComSelecionado(EspeciePagamentoDto especiePagamentoDto)
        {
            // Null is turned into the null object. Parametro and ParametroVisivel are re-raised
            // right away.
            _especiePagamentoSelecionada = especiePagamentoDto ?? new EspeciePagamentoDtoNull();

            RaisePropertyChanged(() => Parametro);
            RaisePropertyChanged(() => ParametroVisivel);

            return this;
        }

        public EspeciePagamentoViewModel ComPosicionarSelecionado(bool posicionar)
        {
            // When true, Build positions on the preselected code regardless of that code or the
            // TEF setting.
            _posicionar = posicionar;
            return this;
        }

        public EspeciePagamentoViewModel ComObterCheque(Func<ChequeDto> chequeAction)
        {
            _chequeAction = chequeAction;
            return this;
        }

        public EspeciePagamentoViewModel ComObterCartao(EspeciePagamentoCartaoDto especiePagamentoCartaoDto)
        {
            // Ignored for null or for the null species. Otherwise the card is preloaded, so
            // CriarViewModelCartao reopens it and ObterDto can return it.
            if (especiePagamentoCartaoDto.IsNull() || especiePagamentoCartaoDto.Is<EspeciePagamentoDtoNull>()) return this;

            _cartao = especiePagamentoCartaoDto.Cartao;

            return this;
        }

        public EspeciePagamentoViewModel ComObterCarteiraDigital(EspeciePagamentoCarteiraDigitalDto especiePagamentoCarteiraDigitalDto)
        {
            // Ignored for null or for the null species. Otherwise the wallet transaction is
            // preloaded for the builders and for ObterDto.
            if (especiePagamentoCarteiraDigitalDto.IsNull() || especiePagamentoCarteiraDigitalDto.Is<EspeciePagamentoDtoNull>()) return this;

            _transacaoCarteiraDigital = especiePagamentoCarteiraDigitalDto.TransacaoCarteiraDigital;

            return this;
        }

        public EspeciePagamentoViewModel ComObterValePresente(EspeciePagamentoValePresenteDto especiePagamentoValePresente)
        {
            if (especiePagamentoValePresente.IsNull() || especiePagamentoValePresente.Is<EspeciePagamentoDtoNull>()) return this;

            // Replaces any ids collected so far with those of the existing payment; later
            // selections append to this new list.
            _valePresenteId = new List<string>();

            _valePresenteId.AddRange(especiePagamentoValePresente.ValePresenteId);

            return this;
        }

        public EspeciePagamentoViewModel ComSetouValePresenteAction(Action<ValePresenteDto> action)
        {
            _setouValePresenteAction = action;
            return this;
        }

        public EspeciePagamentoViewModel ComQuitacao(bool quitacao)
        {
            // During quitação, the card and wallet screens open even when the item already holds
            // data.
            _quitacao = quitacao;
            return this;
        }

        public void SetarTefConfigurado(bool tefConfigurado)
        {
            // The card and wallet Pode checks read this flag, so both parameters are re-raised for
            // the view to rebuild them.
            _tefConfigurado = tefConfigurado;
            RaisePropertyChanged(() => CartaoFichaCommandParameter);
            RaisePropertyChanged(() => CarteiraDigitalFichaCommandParameter);
        }

        public void SetarQrCodeShipay(bool qrCodeShipay, PessoaDto pessoa)
        {
            // Re-raises the wallet parameter so the view switches between the Shipay and plain
            // screens. pessoa is passed only to the Shipay screen.
            _qrCodeShipay = qrCodeShipay;
            _pessoaDto = pessoa;
            RaisePropertyChanged(() => CarteiraDigitalFichaCommandParameter);
        }

        public void SetarValor(decimal valor)
        {
            // Writes the static amount. Set it before a wallet callback, because at 0 the receipt
            // comes back empty.
            _valor = valor;
        }

        public void SetarTransacao(TransacaoDto transacaoDto)
        {
            _transacaoDto = transacaoDto;
            // Keeps the POS receipt lines for ImprimirTerminalPos. transacaoDto must not be null,
            // since its ImpressoComprovante is read here.
            AdicionarImpressoTerminalPos(_transacaoDto.ImpressoComprovante);
        }

        /// <summary>
        /// The order matters. Species are added first. A preselected cheque or card species then
        /// replaces the list entry with the same code, so its captured data is kept. Next the
        /// starting item is chosen, and the selection-change subscription is attached last.
        /// </summary>
        public EspeciePagamentoViewModel Build()
        {
            // Caso exista pagamentos com os dados já preenchidos da espécie de recebimento.
            Adicionar(_especies);

            if (_especiePagamentoSelecionada.Is<EspeciePagamentoChequeDto>() ||
                _especiePagamentoSelecionada.Is<EspeciePagamentoCartaoDto>())
            {
                // Matches by Codigo. Only cheque and card detail DTOs are substituted this way,
                // not wallet or voucher ones.
                Substituir(x => x.Codigo.Equals(_especiePagamentoSelecionada.Codigo), _especiePagamentoSelecionada);
            }

            // If no item is selected after loading, the first one is used and the preselection
            // logic is skipped.
            if (ItemSelecionado == null)
            {
                PosicionarNoPrimeiro();
            }
            else
            {
                // Verificação se todos percelas já foram peenchidas com a espécie de pagamento 'Cheque' 
                // caso não tiver preenchidas alerta o usuario sobre isso.
                if (Models.DadosSistema.IsAdministrador && _especiePagamentoSelecionada.Codigo == CodigoCheque)
                {
                    if (ItemSelecionado.Is<EspeciePagamentoChequeDto>() == false ||
                        ItemSelecionado.To<EspeciePagamentoChequeDto>()?.Cheque.Is<ChequeDtoNull>() == true)
                    {
                        // The dialog is shown with false as its second argument, and the selection
                        // then moves to the first item.
                        DialogoFactory.MostrarDialogoConfirma("Existem parcelas com a espécie de recebimento 'Cheque' e não foi informado dados do cheque.", false);
                        base.PosicionarNoPrimeiro();
                    }
                    else
                    {
                        CorrigirPosicionamentoAutomatico();
                    }
                }
                else
                {
                    CorrigirPosicionamentoAutomatico();
                }
            }

            // Quando alterar o item selecionado precisa atualizar as interfaces dos parâmetros, 
            // deve ser inserida a lógica para atualizar as informações de tela.
            WhenAlterouItemSelecionado.Subscribe(item =>
            {
                RaisePropertyChanged(() => ChequeFichaCommandParameter);
                RaisePropertyChanged(() => CartaoFichaCommandParameter);
                RaisePropertyChanged(() => ValePresenteCommandParameter);
                RaisePropertyChanged(() => CarteiraDigitalFichaCommandParameter);
                RaisePropertyChanged(() => Parametro);
                RaisePropertyChanged(() => ParametroVisivel);
            });

            return this;

            // Chooses the starting species. It goes to the preselected code when _posicionar is
            // set; when a real preselection is not credit, debit or wallet; or when it is one of
            // those and the TEF config says TefConfigurado is false, where a null config does not
            // count as false. Otherwise it goes to the configured default species, else to the
            // first. Example: a preselected debit with TEF on and _posicionar false goes to the
            // default species.
            void CorrigirPosicionamentoAutomatico()
            {
                var configuracaoTef = Models.DadosSistema.ObterConfiguracaoClient().ObterConfiguracao()
                    .Tef;

                if (_posicionar 
                    || _especiePagamentoSelecionada.IsNot<EspeciePagamentoDtoNull>() && (_especiePagamentoSelecionada.Codigo != CodigoCredito && _especiePagamentoSelecionada.Codigo != CodigoDebito) && _especiePagamentoSelecionada.Codigo != CodigoCarteiraDigital 
                    || (_especiePagamentoSelecionada.Codigo == CodigoCredito || _especiePagamentoSelecionada.Codigo == CodigoDebito || _especiePagamentoSelecionada.Codigo == CodigoCarteiraDigital) && configuracaoTef?.TefConfigurado == false)
                {
                    Posicionar(x => x.Codigo.Equals(_especiePagamentoSelecionada.Codigo));
                }
                else if (string.IsNullOrEmpty(Models.DadosSistema.ConfiguracaoDto.Saida.EspeciePagamentoPadrao.Valor) == false)
                {
                    // Matches on Descricao, not Codigo, so the configured text must equal a
                    // species description exactly.
                    Posicionar(x => x.Descricao.Equals(Models.DadosSistema.ConfiguracaoDto.Saida.EspeciePagamentoPadrao
                        .Valor));
                }
                else
                {
                    base.PosicionarNoPrimeiro();
                }
            }
        }

        /// <summary>
        /// POS receipt lines kept by SetarTransacao. They are printed once, unlike wallet receipts,
        /// which repeat per configured count.
        /// </summary>
        protected IList<string> ImpressoTerminalPos { get; private set; }

        public void AdicionarImpressoTerminalPos(IEnumerable<string> linhas)
        {
            ImpressoTerminalPos = linhas.ToListEmptyWhenNull();
        }

        protected void ImprimirTerminalPos()
        {
            // Skips printing when there are no lines or when all of them are null or empty.
            if (ImpressoTerminalPos == null || ImpressoTerminalPos.Any() == false || ImpressoTerminalPos.All(x => x.IsNullOrEmpty())) return;
            Models.DadosSistema.GetImpressoraNaoFiscalService().Imprimir(ImpressoTerminalPos);
        }

        public void ReposicionarEspecie(int codigoEspeciePagamento)
        {
            // Resets to the first item, then positions on the given code.
            PosicionarNoPrimeiro();
            Posicionar(x => x.Codigo == codigoEspeciePagamento);
        }

        public EspeciePagamentoDto ObterDto(PessoaDto pessoa)
        {
            // Writes the customer's name, id and formatted CPF/CNPJ into _cheque, which may still
            // be the null-object cheque, before the DTO is built. pessoa must not be null.
            _cheque.Pessoa = pessoa.Nome;
            _cheque.PessoaReferencia = pessoa.Id;
            _cheque.PessoaCpfCnpj = pessoa.CpfCnpjFormatado;

            return ObterDto();
        }

        /// <summary>
        /// Checks run in a fixed order and the first match wins: a real captured cheque; credit or
        /// debit with a real card; wallet with a real transaction; gift voucher; wallet with the
        /// null transaction; App with a real POS transaction. Anything else returns the selected
        /// item unchanged. Example: with credit selected and no card captured, every branch falls
        /// through and ItemSelecionado itself is returned.
        /// </summary>
        public EspeciePagamentoDto ObterDto()
        {
            // Checked before any species code, so a captured cheque wins even if another species
            // is now selected.
            if (_cheque.IsExactlyObject<ChequeDto>())
            {
                return new EspeciePagamentoChequeDto
                {
                    Cheque = _cheque,
                    Descricao = ItemSelecionado.Descricao,
                    Codigo = ItemSelecionado.Codigo,
                    EspecieRecebimento = ItemSelecionado.EspecieRecebimento,
                    IsUsoEcf = ItemSelecionado.IsUsoEcf
                };
            }

            if (ItemSelecionado.Codigo == CodigoCredito ||
                ItemSelecionado.Codigo == CodigoDebito)
            {
                if (_cartao.IsExactlyObject<CartaoDto>())
                {

                    return new EspeciePagamentoCartaoDto
                    {
                        Cartao = _cartao,
                        Descricao = ItemSelecionado.Descricao,
                        Codigo = ItemSelecionado.Codigo,
                        EspecieRecebimento = ItemSelecionado.EspecieRecebimento,
                        IsUsoEcf = ItemSelecionado.IsUsoEcf
                    };
                }
            }

            if (ItemSelecionado.Codigo == CodigoCarteiraDigital && _transacaoCarteiraDigital.IsExactlyObject<TransacaoCarteiraDigitalDto>())
            {
                // Prints the stored wallet receipt, if there is one, each time this DTO is
                // produced.
                ImprimirCarteiraDigital();
                return new EspeciePagamentoCarteiraDigitalDto
                {
                    TransacaoCarteiraDigital = _transacaoCarteiraDigital,
                    Descricao = ItemSelecionado.Descricao,
                    Codigo = ItemSelecionado.Codigo,
                    EspecieRecebimento = ItemSelecionado.EspecieRecebimento,
                    IsUsoEcf = ItemSelecionado.IsUsoEcf
                };
            }

            if (ItemSelecionado.Codigo == CodigoValePresente)
            {
                return new EspeciePagamentoValePresenteDto
                {
                    ValePresenteId = _valePresenteId.ToListEmptyWhenNull(),
                    Descricao = ItemSelecionado.Descricao,
                    Codigo = ItemSelecionado.Codigo,
                    EspecieRecebimento = ItemSelecionado.EspecieRecebimento,
                    IsUsoEcf = ItemSelecionado.IsUsoEcf
                };
            }

            // Reached only when the transaction is still the null object, which is passed along as
            // is.
            if (ItemSelecionado.Codigo == CodigoCarteiraDigital)
            {
                ImprimirCarteiraDigital();
                return new EspeciePagamentoCarteiraDigitalDto
                {
                    TransacaoCarteiraDigital = _transacaoCarteiraDigital,
                    Descricao = ItemSelecionado.Descricao,
                    Codigo = ItemSelecionado.Codigo,
                    EspecieRecebimento = ItemSelecionado.EspecieRecebimento,
                    IsUsoEcf = ItemSelecionado.IsUsoEcf
                };
            }

            if (ItemSelecionado.Codigo == CodigoApp && _transacaoDto.IsExactlyObject<TransacaoDto>())
            {
                // Prints the POS receipt first. The POS transaction is then mapped to a wallet DTO
                // or a card DTO depending on IsCarteiraDigital.
                ImprimirTerminalPos();
                if (_transacaoDto.PagamentoTransacao.IsCarteiraDigital)
                {
                    return new EspeciePagamentoCarteiraDigitalDto
                    {
                        TransacaoCarteiraDigital = new TransacaoCarteiraDigitalDto 
                        {
                            CodigoAutorizacaoTransacao = _transacaoDto.PagamentoTransacao.CodigoAutorizacaoTransacao.ToStringEmptyWhenNull(),
                            EndToEndId = _transacaoDto.PagamentoTransacao.EndToEndId.ToStringEmptyWhenNull(),
                            Pessoa = _transacaoDto.PagamentoTransacao.Pessoa,
                            Rede = _transacaoDto.PagamentoTransacao.Rede.ToStringEmptyWhenNull(),
                            TaxaDto = _transacaoDto.PagamentoTransacao.Taxa,
                            Tipo = _transacaoDto.TipoPagamento.ToStringEmptyWhenNull()
                        },
                        Descricao = ItemSelecionado.Descricao,
                        Codigo = ItemSelecionado.Codigo,
                        EspecieRecebimento = ItemSelecionado.EspecieRecebimento,
                        IsUsoEcf = ItemSelecionado.IsUsoEcf
                    };
                }
                
                // The card type comes from Debito: true gives TipoCartao.Debito, false gives
                // TipoCartao.Credito.
                return new EspeciePagamentoCartaoDto
                {
                    Cartao = new CartaoDto
                    {
                        CodigoAutorizacaoTransacao = _transacaoDto.PagamentoTransacao.CodigoAutorizacaoTransacao.ToStringEmptyWhenNull(),
                        Pessoa = _transacaoDto.PagamentoTransacao.Pessoa,
                        Rede = _transacaoDto.PagamentoTransacao.Rede.ToStringEmptyWhenNull(),
                        TaxaDto = _transacaoDto.PagamentoTransacao.Taxa,
                        TipoCartao = _transacaoDto.PagamentoTransacao.Debito ? TipoCartao.Debito : TipoCartao.Credito,
                    },
                    Descricao = ItemSelecionado.Descricao,
                    Codigo = ItemSelecionado.Codigo,
                    EspecieRecebimento = ItemSelecionado.EspecieRecebimento,
                    IsUsoEcf = ItemSelecionado.IsUsoEcf
                };
            }

            return ItemSelecionado;
        }

        public ISelecaoCommandParameter Parametro
        {
            get
            {
                // Builds a new parameter on each read for the selected code and returns null for
                // codes with no detail screen. ItemSelecionado must be set.
                switch (ItemSelecionado.Codigo)
                {
                    case CodigoCheque:
                        {
                            return ChequeFichaCommandParameter;
                        }

                    case CodigoValePresente:
                        {
                            return ValePresenteCommandParameter;
                        }
                    case CodigoCarteiraDigital:
                        {
                            return CarteiraDigitalFichaCommandParameter;
                        }
                    case CodigoCredito:
                    case CodigoDebito:
                        {
                            return CartaoFichaCommandParameter;
                        }
                    default:
                        {
                            return null;
                        }
                }
            }
        }

        public bool ParametroVisivel
        {
            get
            {
                // Reading this builds Parametro, and with it a new command parameter, only to test
                // it for null.
                return Parametro.IsNotNull();
            }
        }

        #endregion

        public bool TefConfigurado
        {
            get { return _tefConfigurado; }
        }

        public CartaoDto InformacoesTransacao
        {
            get { return _cartao; }
        }

        public TransacaoCarteiraDigitalDto TransacaoCarteiraDigital
        {
            get { return _transacaoCarteiraDigital; }
        }

        public string IdPagamentoShipayRecebido
        {
            // Empty string until a wallet callback delivers a non-empty Shipay id.
            get { return _idPagamentoShipayRecebido ?? string.Empty; }
        }

        public decimal Valor
        {
            // Reads the static amount, so it shows the last value set through any instance.
            get { return _valor; }
        }
    }
}
