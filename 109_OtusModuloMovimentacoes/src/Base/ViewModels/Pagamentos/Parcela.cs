/*
 * A single installment of a payment or receipt. It holds the amount, the due date, the payment
 * species and the account, and builds a PagamentoDto or RecebimentoDto from them. The constructor
 * builds the EspeciePagamentoViewModel and the account list, hooks their selection events, and
 * forwards every property change to the parent's callback. When a species is selected, the code
 * may check store credit, start a TEF flow, start or cancel a mobile transaction, or offer a QR
 * code. Some species raise ParcelaPosicionadaEvent right away. Dispose cancels any pending mobile
 * transaction and removes every handler and subscription that was added.
 */
using MelriRa.Application.Main.Dto.Auxiliares.Autorizacoes;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Application.Main.Dto.Financeiros.CentrosCusto;
using MelriRa.Application.Main.Dto.Financeiros.Cheques;
using MelriRa.Application.Main.Dto.Financeiros.Contas;
using MelriRa.Application.Main.Dto.Financeiros.Especie;
using MelriRa.Application.Main.Dto.Financeiros.PagamentosRecebimentos;
using MelriRa.Application.Main.Dto.Financeiros.PlanosConta;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Application.Main.Dto.Movimentacoes.ValesPresente;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.Config;
using MelriRa.Infrastructure.Crosscutting.Dto.Financeiros.EspeciesPagamento;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Function;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.ViewModel;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Otus.Infraestrutura;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.ViewModels;
using Otus.Modulo.Movimentacoes.Events;
using Prism.Events;

namespace Otus.Modulo.Movimentacoes.Base.ViewModels.Pagamentos
{
    /// <summary>
    /// Installment view model. Its validation comes from ViewModelValidationBase, and the Valor
    /// attribute rejects zero and negative amounts.
    /// </summary>
    public class Parcela : ViewModelValidationBase
    {
        /// <summary>
        /// Person whose Cliente credit totals drive the credit checks. AtualizarCreditosCashback
        /// overwrites those totals in place.
        /// </summary>
        private readonly PessoaDto _pessoaDto;
        /// <summary>
        /// Direction flag: it decides IsChequeEmitido, whether boleto data is shown, and the credit
        /// check in the species handler.
        /// </summary>
        private readonly bool _saida;
        private readonly bool _isTransient;
        private readonly DateTime _dataHoraEmissao;
        /// <summary>
        /// Callback handed to the Valor and Vencimento setters, so changing either one goes through
        /// the parent's credit-limit validation.
        /// </summary>
        private readonly Action _validarLimiteCredito;
        private readonly Action<object, System.ComponentModel.PropertyChangedEventArgs> _parcelasOnPropertyChanged;
        /// <summary>
        /// Asked for an authorization before the amount may exceed the client's credit. A null
        /// result, or AutorizacaoDtoNull, counts as refused.
        /// </summary>
        private readonly Func<AutorizacaoDto> _permitirUsarValeTrocaAcimaCreditoCliente;

        /// <summary>
        /// The builder needs especiePagamentoDto converted to its card, gift-voucher and
        /// digital-wallet forms, plus the initially selected species. Handlers are attached only
        /// after Especies and Contas exist, so that Dispose can detach them symmetrically.
        /// </summary>
        public Parcela(TipoMovimentacao tipoMovimentacao, PessoaDto pessoaDto, IEnumerable<EspeciePagamentoDto> especies, IEnumerable<ContaDto> contas, bool saida, DateTime dataHoraEmissao, Action validarLimiteCredito, EspeciePagamentoDto especiePagamentoDto, Action<object, System.ComponentModel.PropertyChangedEventArgs> parcelasOnPropertyChanged, Func<AutorizacaoDto> permitirUsarValeTrocaAcimaCreditoCliente, bool isTransient)
        {
            _isTransient = isTransient;
            _pessoaDto = pessoaDto;
            _saida = saida;
            _dataHoraEmissao = dataHoraEmissao;
            _validarLimiteCredito = validarLimiteCredito;
            _parcelasOnPropertyChanged = parcelasOnPropertyChanged;
            _mobileService = DadosSistema.GetMobileService();
            _permitirUsarValeTrocaAcimaCreditoCliente = permitirUsarValeTrocaAcimaCreditoCliente;
            // Each AlterouPessoaEvent refreshes this installment's credit totals. The subscription
            // token is kept so Dispose can release it.
            _disposable = DadosSistema.GetEventPublisher().GetEvent<AlterouPessoaEvent>().Subscribe(@event => AtualizarCreditosCashback(@event.PessoaDto));

            // IsDav turns off the TEF, mobile and QR-code branches in the species handler, and
            // removes species with Codigo 27 from the list offered below.
            IsDav = tipoMovimentacao == TipoMovimentacao.VendaDav || tipoMovimentacao == TipoMovimentacao.VendaPreDav || tipoMovimentacao == TipoMovimentacao.DavEntrada || tipoMovimentacao == TipoMovimentacao.PreDav || tipoMovimentacao == TipoMovimentacao.DavPreDavDevolucao;

            // The filter on Codigo 27 uses EspeciePagamentoDto.Codigo, while OrdenarEspecies sorts
            // and groups by EspecieRecebimento.Codigo.
            Especies = EspeciePagamentoViewModel.Criar()
                .ComObterCheque(ObterCheque)
                .ComObterCartao(especiePagamentoDto.To<EspeciePagamentoCartaoDto>())
                .ComObterValePresente(especiePagamentoDto.To<EspeciePagamentoValePresenteDto>())
                .ComObterCarteiraDigital(especiePagamentoDto.To<EspeciePagamentoCarteiraDigitalDto>())
                .ComSelecionado(especiePagamentoDto)
                .ComEspecies(OrdenarEspecies(IsDav ? especies.Where(x => x.Codigo != 27) : especies))
                .ComTipoMovimentacao(tipoMovimentacao)
                .ComSetouValePresenteAction(SetouValePresente)
                .Build();

            Especies.AlterouItemSelecionadoEvent += EspeciesOnAlterouItemSelecionadoEvent;

            Contas = new Lista<ContaDto>();
            Contas.Adicionar(contas);
            Contas.AlterouItemSelecionadoEvent += ContasOnAlterouItemSelecionadoEvent;

            // Every property change of this installment is relayed to the parent through
            // _parcelasOnPropertyChanged.
            PropertyChanged += OnPropertyChanged;
        }

        private bool IsDav { get; }

        /// <summary>
        /// Set when the amount is capped to the client's credit, as Valor minus the credit total.
        /// Example: Valor 150 and credit 100 give 50.
        /// </summary>
        public decimal ValorRestanteCreditoLoja { get; set; }

        /// <summary>
        /// Returns the species grouped by EspecieRecebimento.Codigo in the fixed order 1, 6, 8, 4,
        /// 12, 11, 9, 2, 3, 20, 21, 24, 22, 26. A code outside that set appears in no group, so it
        /// is dropped. Example: codes 9, 1, 5 come out as 1 then 9.
        /// </summary>
        private IEnumerable<EspeciePagamentoDto> OrdenarEspecies(IEnumerable<EspeciePagamentoDto> especies)
        {
            // The sort is stable, so entries that share a code keep their input order inside each
            // group.
            var list = especies.OrderBy(x => x.EspecieRecebimento.Codigo).ToListEmptyWhenNull();
            List<EspeciePagamentoDto> dinheiro = list.Where(x => x.EspecieRecebimento.Codigo == 1).ToList();
            List<EspeciePagamentoDto> cheque = list.Where(x => x.EspecieRecebimento.Codigo == 2).ToList();
            List<EspeciePagamentoDto> chequePredado = list.Where(x => x.EspecieRecebimento.Codigo == 3).ToList();
            List<EspeciePagamentoDto> boleto = list.Where(x => x.EspecieRecebimento.Codigo == 4).ToList();
            List<EspeciePagamentoDto> boletoRetornado = list.Where(x => x.EspecieRecebimento.Codigo == 6).ToList();
            List<EspeciePagamentoDto> primeiroBoleto = list.Where(x => x.EspecieRecebimento.Codigo == 8).ToList();
            List<EspeciePagamentoDto> outrasParcelas = list.Where(x => x.EspecieRecebimento.Codigo == 12).ToList();
            List<EspeciePagamentoDto> vale = list.Where(x => x.EspecieRecebimento.Codigo == 11).ToList();
            List<EspeciePagamentoDto> cartao = list.Where(x => x.EspecieRecebimento.Codigo == 9).ToList();
            List<EspeciePagamentoDto> qrCodePix = list.Where(x => x.EspecieRecebimento.Codigo == 20).ToList();
            List<EspeciePagamentoDto> qrCodeCashback = list.Where(x => x.EspecieRecebimento.Codigo == 21).ToList();
            List<EspeciePagamentoDto> valeTroca = list.Where(x => x.EspecieRecebimento.Codigo == 22).ToList();
            List<EspeciePagamentoDto> carteiraDigital = list.Where(x => x.EspecieRecebimento.Codigo == 24).ToList();
            List<EspeciePagamentoDto> valePresente = list.Where(x => x.EspecieRecebimento.Codigo == 26).ToList();

            return dinheiro.Concat(boletoRetornado)
                .Concat(primeiroBoleto)
                .Concat(boleto)
                .Concat(outrasParcelas)
                .Concat(vale)
                .Concat(cartao)
                .Concat(cheque)
                .Concat(chequePredado)
                .Concat(qrCodePix)
                .Concat(qrCodeCashback)
                .Concat(carteiraDigital)
                .Concat(valeTroca)
                .Concat(valePresente);
        }

        /// <summary>
        /// Lets the parent collection react to changes on any installment through one shared
        /// handler.
        /// </summary>
        private void OnPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs propertyChangedEventArgs)
        {
            _parcelasOnPropertyChanged.Invoke(sender,propertyChangedEventArgs);
        }

        /// <summary>
        /// Builds a cheque pre-filled from the person, the amount and the dates. It is passed to
        /// the species builder as its cheque factory.
        /// </summary>
        private ChequeDto ObterCheque()
        {
            // PreDatado holds Vencimento only when the due day differs from the issue day.
            // Otherwise it holds DateTime.MinValue, which marks the cheque as not post-dated.
            var dto = new ChequeDto
            {
                IsChequeEmitido = !_saida,
                NomeEmissor = _pessoaDto.Nome,
                DocumentoEmissor = _pessoaDto.CpfCnpjFormatado,
                Valor = Valor,
                Emissao = _dataHoraEmissao,
                PreDatado = _dataHoraEmissao.Date != Vencimento.Date ? Vencimento : DateTime.MinValue
            };

            var chequeDto = dto;
            var conta = Contas.ItemSelecionado;

            // Bank data is filled in only when an account is selected and its agency isn't the
            // null-object AgenciaDtoNull. Otherwise the cheque keeps only emitter, amount and
            // dates.
            if (conta.IsNotNull() && conta.Agencia.IsNot<AgenciaDtoNull>())
            {
                chequeDto.Banco = conta.Agencia.Banco;
                // Joins number and check digit with a hyphen, e.g. "1234" and "5" give "1234-5".
                chequeDto.Agencia = string.Join("-", conta.Agencia.NumeroAgencia, conta.Agencia.DigitoAgencia);
                chequeDto.Conta = string.Join("-", conta.Agencia.NumeroConta, conta.Agencia.DigitoConta);
            }
            return chequeDto;
        }

        /// <summary>
        /// Runs on every species change. The amount is pushed into the species, the store-credit
        /// rules for code 22 are applied, and outside DAV the TEF, mobile or QR-code flows may
        /// start. ParcelaPosicionadaEvent is raised last, except for species whose flow finishes
        /// later. Any exception is caught and shown instead of being propagated.
        /// </summary>
        public void EspeciesOnAlterouItemSelecionadoEvent(object sender, EspeciePagamentoDto especiePagamentoDto)
        {
            try
            {
                Especies.SetarValor(Valor);

                // ExibirDadosBoleto depends on the selected species, so the view is told to
                // re-read it.
                RaisePropertyChanged(() => ExibirDadosBoleto);

                if (especiePagamentoDto.Codigo == 22)
                {
                    // The Target of the event delegate is the object whose method was subscribed,
                    // the last one if several are. Casting it to Parcelas reaches the sibling
                    // installments, and the result is null when nobody subscribed or the target is
                    // something else.
                    var parcelas = ParcelaPosicionadaEvent?.Target as Parcelas;
                    // Sums the other installments that also use code 22, skipping this one by
                    // Referencia. With no parent found the sum is zero.
                    decimal valeTroca = parcelas?.Itens.Where(x => x.Especies.ItemSelecionado.Codigo == 22 && x.Referencia != Referencia).Sum(x => x.Valor) ?? decimal.Zero;
                    if (valeTroca > decimal.Zero && _pessoaDto.Cliente.TotalCreditoDevolucoes > decimal.Zero)
                    {
                        // If the siblings already use up all of the client's credit, the user must
                        // confirm and be authorized. Otherwise the amount is capped. Example:
                        // siblings 30, credit 100, Valor 150 give ValorRestanteCreditoLoja 50 and
                        // Valor 100.
                        if (valeTroca >= _pessoaDto.Cliente.TotalCreditoDevolucoes)
                            ValidarCreditoLoja();
                        else
                        {
                            ValorRestanteCreditoLoja = Valor - _pessoaDto.Cliente.TotalCreditoDevolucoes;
                            Valor = Valor < _pessoaDto.Cliente.TotalCreditoDevolucoes ? Valor : _pessoaDto.Cliente.TotalCreditoDevolucoes;
                        }
                    }
                    else if (_saida && _pessoaDto.Cliente.IsNot<ClienteDtoNull>() && Valor > _pessoaDto.Cliente.TotalCreditoDevolucoes)
                        ValidarCreditoLoja();
                }

                var configuracaoTef = DadosSistema.ObterConfiguracaoClient().ObterConfiguracao().Tef;

                // The TEF flag is pushed into the species before branching, so the cases below can
                // turn it off again when the user declines.
                Especies.SetarTefConfigurado(configuracaoTef?.TefConfigurado == true);

                // The TEF prompts below run only outside DAV and only when TEF is configured. Code
                // 2 always asks first. Code 24 asks only for the seven listed TipoTef values, and
                // for any other type it goes straight to the QR-code offer.
                if (!IsDav)
                {
                    if (configuracaoTef?.TefConfigurado == true)
                    {
                        switch (especiePagamentoDto.Codigo)
                        {
                            case 2:
                                if (DialogoFactory.MostrarDialogoSimNao("Iniciar o gerenciador padrão do TEF?") == MessageBoxResult.Yes)
                                {
                                    DadosSistema.ObterTefService().SetarEspeciePagamento((EspeciePagamentoViewModel)sender);

                                    // The TEF call is deferred through DormirAsync with 2000,
                                    // using the Valor current when the lambda runs.
                                    DormirAsync(2000, x => DadosSistema.ObterTefService().Crt(Valor));
                                }
                                else
                                    Especies.SetarTefConfigurado(false);
                                break;
                            case 24:
                                if (configuracaoTef.Tipo != TipoTef.TecBan
                                    && configuracaoTef.Tipo != TipoTef.Sitef
                                    && configuracaoTef.Tipo != TipoTef.PayGo
                                    && configuracaoTef.Tipo != TipoTef.WebSitef
                                    && configuracaoTef.Tipo != TipoTef.WebSitefAtiva
                                    && configuracaoTef.Tipo != TipoTef.WebSitefApp
                                    && configuracaoTef.Tipo != TipoTef.WebSitefAtivaApp)
                                {
                                    if (!GerarQrCodeShipay())
                                        Especies.SetarTefConfigurado(false);
                                    break;
                                }
                                // If the user declines TEF here, the QR-code offer is made
                                // instead. TEF is marked off only if that offer is also declined.
                                if (DialogoFactory.MostrarDialogoSimNao("Iniciar o gerenciador padrão do TEF?") == MessageBoxResult.Yes)
                                {
                                    DadosSistema.ObterTefService().SetarEspeciePagamento((EspeciePagamentoViewModel)sender);

                                    DormirAsync(2000, x => DadosSistema.ObterTefService().CartDigi(Valor));
                                }
                                else if (!GerarQrCodeShipay())
                                    Especies.SetarTefConfigurado(false);
                                break;
                        }
                    }
                }

                // Choosing any species other than 27 while a mobile transaction is open cancels
                // it. A failed cancellation hides the loader and shows the exception, and a
                // successful one does nothing further here.
                if (!IsDav && especiePagamentoDto.Codigo != 27 && _emPagamento.IsNotNull())
                {
                    LoaderProcessoService.MostrarLoader("Cancelando pagamento...");
                    // The continuation returns to the UI thread through ThreadPrincipal before it
                    // touches the loader or shows errors.
                    _mobileService.CancelarAsync(_emPagamento.Id).ContinueWith(task => ThreadPrincipal.Executar(() =>
                    {
                        if (!task.IsFaulted)
                            return;

                        LoaderProcessoService.EsconderLoader();
                        task.Exception.ShowLastException();
                    }));
                }

                // Code 27 starts a mobile transaction: the five service events are hooked before
                // CriarAsync, so no callback is missed. The transaction stays in _emPagamento from
                // the moment it is created until it completes.
                if (!IsDav && especiePagamentoDto.Codigo == 27)
                {
                    LoaderProcessoService.MostrarLoader("Processando...");
                    _mobileService.TransacaoCriadaEvent += MobileServiceOnTransacaoCriadaEvent;
                    _mobileService.TransacaoTransacionandoEvent += MobileServiceOnTransacaoTransacionandoEvent;
                    _mobileService.TransacaoCanceladaEvent += MobileServiceOnTransacaoCanceladaEvent;
                    _mobileService.TransacaoConcluidaEvent += MobileServiceOnTransacaoConcluidaEvent;
                    _mobileService.ErroEvent += MobileServiceOnErroEvent;
                    _mobileService.CriarAsync(DadosSistema.NumeroPdvTerminalPos, Valor).ContinueWith(task => ThreadPrincipal.Executar(() =>
                    {
                        if (!task.IsFaulted)
                            return;

                        LoaderProcessoService.EsconderLoader();
                        task.Exception.ShowLastException();
                    }));
                }

                // When TEF isn't configured, code 24 falls back to the QR-code offer. If that is
                // declined, TEF is marked off.
                if (!IsDav && especiePagamentoDto.Codigo == 24 && configuracaoTef?.TefConfigurado != true)
                {
                    if (!GerarQrCodeShipay())
                        Especies.SetarTefConfigurado(false);
                }

                // These five codes finish later (TEF, mobile, QR code, or, for 4 and 7,
                // elsewhere), so ParcelaPosicionadaEvent is not raised here for them.
                if (especiePagamentoDto.Codigo == 4 || especiePagamentoDto.Codigo == 2 || especiePagamentoDto.Codigo == 7 || especiePagamentoDto.Codigo == 24 || especiePagamentoDto.Codigo == 27)
                    return;
                OnParcelaPosicionadaEvent();
            }
            catch (Exception exception)
            {
                exception.ShowLastException();
            }
        }

        /// <summary>
        /// Returns false without any change when the QR-code service isn't configured or the user
        /// says no. On yes, it switches the species to the QR-code mode for this person and returns
        /// true.
        /// </summary>
        private bool GerarQrCodeShipay()
        {
            if (!DadosSistema.ShipayConfigurado || DialogoFactory.MostrarDialogoSimNao("Gerar QR Code para pagamento?") != MessageBoxResult.Yes)
                return false;

            Especies.SetarTefConfigurado(false);
            Especies.SetarQrCodeShipay(true, _pessoaDto);
            return true;
        }

        /// <summary>
        /// Stores the created transaction so that a later species change or Dispose can cancel it
        /// by Id.
        /// </summary>
        private void MobileServiceOnTransacaoCriadaEvent(object o, TransacaoDto transacaoDto)
        {
            DadosSistema.GetNotificacao().MostrarNotificacao("Verifique o dispositivo mobile");
            _emPagamento = transacaoDto;
        }

        private void MobileServiceOnTransacaoTransacionandoEvent(object o, TransacaoDto transacaoDto)
        {
            DadosSistema.GetNotificacao().MostrarNotificacao("Pagamento sendo processado");
        }

        private void MobileServiceOnTransacaoCanceladaEvent(object o, TransacaoDto transacaoDto)
        {
            DialogoFactory.MostrarDialogoConfirma($"O pagamento foi cancelado. ID do pagamento: {transacaoDto.Id}.");
        }

        /// <summary>
        /// Hands the approved transaction to the species, clears the pending transaction and hides
        /// the loader. After this, switching species no longer triggers a cancellation.
        /// </summary>
        private void MobileServiceOnTransacaoConcluidaEvent(object o, TransacaoDto transacaoDto)
        {
            DadosSistema.GetNotificacao().MostrarNotificacao("Pagamento aprovado");
            Especies?.SetarTransacao(transacaoDto);
            _emPagamento = null;
            LoaderProcessoService.EsconderLoader();
        }

        private void MobileServiceOnErroEvent(object sender, Exception exception)
        {
            LoaderProcessoService.EsconderLoader();
            exception.ShowLastException();
        }

        /// <summary>
        /// Asks the user to confirm going past the client's credit, then asks for an authorization.
        /// A refusal at either step moves the species back to the first entry through DormirAsync.
        /// An authorized request caps Valor at the credit, e.g. 150 against 100 gives Valor 100 and
        /// a remainder of 50.
        /// </summary>
        public void ValidarCreditoLoja()
        {
            bool isYes = DialogoFactory.MostrarDialogoSimNao($"O total de crédito do cliente é {_pessoaDto.Cliente.TotalCreditoDevolucoes:C}. Deseja continuar?") == MessageBoxResult.Yes;
            if (isYes)
            {
                AutorizacaoDto permitirUsarVale = _permitirUsarValeTrocaAcimaCreditoCliente?.Invoke();
                if (permitirUsarVale.Is<AutorizacaoDtoNull>() || permitirUsarVale.IsNull())
                {
                    DormirAsync(100, o => Especies.PosicionarNoPrimeiro());
                    return;
                }
               
                // With zero credit there is nothing to cap against, so an authorized amount stays
                // unchanged.
                if (_pessoaDto.Cliente.TotalCreditoDevolucoes > decimal.Zero)
                {
                    ValorRestanteCreditoLoja = Valor - _pessoaDto.Cliente.TotalCreditoDevolucoes;
                    Valor = Valor < _pessoaDto.Cliente.TotalCreditoDevolucoes ? Valor : _pessoaDto.Cliente.TotalCreditoDevolucoes;
                }
            }
            else
                DormirAsync(100, o => Especies.PosicionarNoPrimeiro());
        }

        /// <summary>
        /// For a transient installment, choosing an account whose agency has a boleto configuration
        /// moves the species to code 8, unless code 10 is already selected. ParcelaPosicionadaEvent
        /// is raised in every case.
        /// </summary>
        private void ContasOnAlterouItemSelecionadoEvent(object sender, ContaDto contaDto)
        {
            if (_isTransient && !contaDto.Agencia.Boleto.Is<BoletoDtoNull>() && !Especies.ItemSelecionado.Codigo.Equals(10))
            {
                Especies.Posicionar(x => x.Codigo.Equals(8));
            }

            OnParcelaPosicionadaEvent();
        }

        #region Propriedades

        public int Ordem
        {
            get { return GetProperty(() => Ordem); }
            set { SetProperty(() => Ordem, value); }
        }

        public DateTime Vencimento
        {
            get { return GetProperty(() => Vencimento); }
            // Changing the due date also runs the parent's credit-limit validation, through the
            // callback given to SetProperty.
            set { SetProperty(() => Vencimento, value, _validarLimiteCredito); }
        }

        public bool PermitirAlterarVencimento
        {
            get { return GetProperty(() => PermitirAlterarVencimento); }
            set { SetProperty(() => PermitirAlterarVencimento, value); }
        }

        /// <summary>
        /// Each change runs the credit-limit callback. The attribute reports zero or negative
        /// values as validation errors.
        /// </summary>
        [NaoPermitirValorMenorIgualZeroAttribute(ErrorMessage = "O 'Valor da parcela' deve ser maior que zero.")]
        public decimal Valor
        {
            get { return GetProperty(() => Valor); }
            set { SetProperty(() => Valor, value, _validarLimiteCredito); }
        }

        public EspeciePagamentoViewModel Especies
        {
            get { return GetProperty(() => Especies); }
            set { SetProperty(() => Especies, value); }
        }

        public Lista<ContaDto> Contas
        {
            get { return GetProperty(() => Contas); }
            set { SetProperty(() => Contas, value); }
        }

        /// <summary>
        /// True only for entries (_saida false) whose selected species is code 8 or 10. ObterDto
        /// uses it to decide whether the boleto and PIX fields are copied.
        /// </summary>
        public bool ExibirDadosBoleto
        {
            get
            {
                if (!_saida)
                {
                    return Especies?.ItemSelecionado?.Codigo == 8 || Especies?.ItemSelecionado?.Codigo == 10;
                }

                return false;
            }
        }

        public string LinhaDigitavelBoleto
        {
            get { return GetProperty(() => LinhaDigitavelBoleto); }
            // NormalizarBoleto is passed as the setter callback, so typed text is reformatted and
            // validated.
            set { SetProperty(() => LinhaDigitavelBoleto, value, NormalizarBoleto); }
        }

        /// <summary>
        /// Barcode derived from the digitable line. It is empty when normalization fails.
        /// </summary>
        public string CodigoBarrasBoleto { get; private set; }

        public string PixCopiaECola
        {
            get { return GetProperty(() => PixCopiaECola); }
            set { SetProperty(() => PixCopiaECola, value, ValidarPix); }
        }

        public bool BoletoInvalido
        {
            get { return GetProperty(() => BoletoInvalido); }
            private set { SetProperty(() => BoletoInvalido, value); }
        }

        public bool PixInvalido
        {
            get { return GetProperty(() => PixInvalido); }
            private set { SetProperty(() => PixInvalido, value); }
        }

        /// <summary>
        /// Converts the digitable line with CodigoBoleto. On failure it clears the barcode and
        /// flags the boleto as invalid only if text was entered, so an empty field is not an error.
        /// On success it stores the barcode, validates the line and writes back the formatted line.
        /// </summary>
        private void NormalizarBoleto()
        {
            if (_normalizandoBoleto)
                return;

            if (!CodigoBoleto.TentarNormalizar(LinhaDigitavelBoleto, out var linhaDigitavel, out var codigoBarras))
            {
                CodigoBarrasBoleto = string.Empty;
                BoletoInvalido = !string.IsNullOrWhiteSpace(LinhaDigitavelBoleto);
                return;
            }

            CodigoBarrasBoleto = codigoBarras;
            BoletoInvalido = !CodigoBoleto.Valido(linhaDigitavel);
            // Writing the formatted line goes through the same setter callback. The flag makes
            // that nested run return immediately instead of normalizing the formatted text again.
            _normalizandoBoleto = true;
            LinhaDigitavelBoleto = CodigoBoleto.Formatar(linhaDigitavel);
            _normalizandoBoleto = false;
        }

        private void ValidarPix()
        {
            PixCopiaECola = CodigoPix.Normalizar(PixCopiaECola);
            // An empty PIX code is not flagged. Only non-empty text that fails CodigoPix.Valido
            // sets PixInvalido.
            PixInvalido = !string.IsNullOrEmpty(PixCopiaECola) && !CodigoPix.Valido(PixCopiaECola);
        }

        #endregion

        /// <summary>
        /// Only the cashback and returns-credit totals are copied, into the existing
        /// _pessoaDto.Cliente. The rest of the person held here is kept.
        /// </summary>
        public void AtualizarCreditosCashback(PessoaDto pessoaDto)
        {
            _pessoaDto.Cliente.TotalCashback = pessoaDto.Cliente.TotalCashback;
            _pessoaDto.Cliente.TotalCreditoDevolucoes = pessoaDto.Cliente.TotalCreditoDevolucoes;
        }

        /// <summary>
        /// Verifica se este recebimento/pagamento é feito a vista
        /// </summary>
        public bool IsAvista => Vencimento.Date == System.DateTime.Now.Date;
        public string Descricao { get; set; }

        public decimal TaxaJuros { get; set; }
        public long Referencia { get; set; }

        /// <summary>
        /// Raised when the installment has settled on a species or account. The species handler
        /// also uses its Target to find the owning Parcelas.
        /// </summary>
        public event EventHandler ParcelaPosicionadaEvent;

        protected virtual void OnParcelaPosicionadaEvent()
        {
            ParcelaPosicionadaEvent?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// A mobile transaction still pending outside DAV is cancelled first. Then every handler
        /// added in the constructor and in the species handler is removed, the AlterouPessoaEvent
        /// subscription is disposed, and the base cleanup runs last.
        /// </summary>
        public override void Dispose()
        {
            if (!IsDav && _emPagamento.IsNotNull())
            {
                LoaderProcessoService.MostrarLoader("Cancelando pagamento...");
                _mobileService.CancelarAsync(_emPagamento.Id).ContinueWith(task => ThreadPrincipal.Executar(() =>
                {
                    if (!task.IsFaulted)
                        return;

                    LoaderProcessoService.EsconderLoader();
                    task.Exception.ShowLastException();
                }));
            }

            PropertyChanged -= OnPropertyChanged;
            Especies.AlterouItemSelecionadoEvent -= EspeciesOnAlterouItemSelecionadoEvent;
            Contas.AlterouItemSelecionadoEvent -= ContasOnAlterouItemSelecionadoEvent;
            Especies.Dispose();
            _mobileService.TransacaoCriadaEvent -= MobileServiceOnTransacaoCriadaEvent;
            _mobileService.TransacaoTransacionandoEvent -= MobileServiceOnTransacaoTransacionandoEvent;
            _mobileService.TransacaoCanceladaEvent -= MobileServiceOnTransacaoCanceladaEvent;
            _mobileService.TransacaoConcluidaEvent -= MobileServiceOnTransacaoConcluidaEvent;
            _mobileService.ErroEvent -= MobileServiceOnErroEvent;
            _emPagamento = null;
            _disposable?.Dispose();
            _disposable = null;
            Especies.SetarValor(decimal.Zero);
            base.Dispose();
        }

        /// <summary>
        /// dtoSaida false builds a PagamentoDto and true builds a RecebimentoDto, independently of
        /// the _saida given to the constructor. AVista is true when the due date is today.
        /// </summary>
        public PagamentoRecebimentoDto ObterDto(bool dtoSaida, PlanoContaDto planoConta, CentroCustoDto centroCusto, PessoaDto pessoaDto)
        {
            var dto = !dtoSaida
                ? (PagamentoRecebimentoDto)new PagamentoDto()
                : new RecebimentoDto();

            dto.Conta = Contas.ItemSelecionado;
            dto.EspeciePagamento = Especies.ObterDto(_pessoaDto);
            dto.Ordem = Ordem;
            dto.Valor = Valor;
            dto.DataVencimento = Vencimento;
            dto.Descricao = Descricao;
            dto.PlanoConta = planoConta;
            dto.CentroCusto = centroCusto;
            dto.AVista = Vencimento.Date.Equals(System.DateTime.Today);

            // The boleto and PIX fields are filled only when ExibirDadosBoleto is true. Otherwise
            // they are empty strings, and the digitable line is stored as digits only.
            dto.ToDo<PagamentoDto>(pagamento =>
            {
                pagamento.LinhaDigitavelBoleto = ExibirDadosBoleto ? CodigoBoleto.SomenteNumeros(LinhaDigitavelBoleto) : string.Empty;
                pagamento.CodigoBarrasBoleto = ExibirDadosBoleto ? CodigoBarrasBoleto.ToStringEmptyWhenNull() : string.Empty;
                pagamento.PixCopiaECola = ExibirDadosBoleto ? PixCopiaECola.ToStringEmptyWhenNull() : string.Empty;
            });

            // Receipts also carry the interest rate and Referencia. When the species is a card or
            // a digital wallet, the authorization code, network, fee and fiscal person are taken
            // from that transaction, and IsCartao or IsCarteiraDigital is set.
            dto.ToDo<RecebimentoDto>(x =>
            {
                x.PercentualJuro = TaxaJuros;
                x.Referencia = Referencia;
                dto.EspeciePagamento.ToDo<EspeciePagamentoCartaoDto>(cartao =>
                {
                    x.Descricao = string.Format("Código autorização: {0}",cartao.Cartao.CodigoAutorizacaoTransacao);
                    x.DescricaoRede = cartao.Cartao.Rede;
                    x.Taxa = cartao.Cartao.TaxaDto;
                    x.PessoaDocumentoFiscalNome = pessoaDto.Nome;
                    x.PessoaDocumentoFiscalReferencia = pessoaDto.Id;
                    x.Pessoa = cartao.Cartao.Pessoa;
                    x.IsCarteiraDigital = false;
                    x.IsCartao = true;
                });
                dto.EspeciePagamento.ToDo<EspeciePagamentoCarteiraDigitalDto>(carteiraDigital =>
                {
                    x.Descricao = string.Format("Código autorização: {0}", carteiraDigital.TransacaoCarteiraDigital.CodigoAutorizacaoTransacao);
                    x.DescricaoRede = carteiraDigital.TransacaoCarteiraDigital.Rede;
                    x.Taxa = carteiraDigital.TransacaoCarteiraDigital.TaxaDto;
                    x.PessoaDocumentoFiscalNome = pessoaDto.Nome;
                    x.PessoaDocumentoFiscalReferencia = pessoaDto.Id;
                    x.Pessoa = carteiraDigital.TransacaoCarteiraDigital.Pessoa;
                    x.IsCarteiraDigital = true;
                    x.IsCartao = false;
                });
            });

            return dto;
        }

        /// <summary>
        /// Mobile transaction being paid. It is set on creation, and cleared on completion and in
        /// Dispose.
        /// </summary>
        private TransacaoDto _emPagamento;
        /// <summary>
        /// Re-entry guard for NormalizarBoleto.
        /// </summary>
        private bool _normalizandoBoleto;
        private readonly IMobileService _mobileService;
        private IDisposable _disposable;

        /// <summary>
        /// Compares the selected gift voucher with the amount, deferred through DormirAsync with
        /// 500. A larger voucher needs a confirmation, and declining moves the species back to the
        /// first entry. A smaller voucher is always rejected with a notice and the same move. An
        /// equal voucher is accepted silently.
        /// </summary>
        private void SetouValePresente(ValePresenteDto valePresente)
        {
            DormirAsync(500, o =>
            {
                if (valePresente.Valor > Valor)
                {
                    if (DialogoFactory.MostrarDialogoSimNao(string.Format("O valor do vale presente é maior que o valor da parcela.\nVale Presente: {0:c2}\nParcela: {1:c2}\nDeseja continuar?", valePresente.Valor, Valor)) != MessageBoxResult.Yes)
                    {
                        Especies.PosicionarNoPrimeiro();
                    }
                }
                else if (valePresente.Valor < Valor)
                {
                    DialogoFactory.MostrarDialogoConfirma(string.Format("O valor do vale presente é menor que o valor da parcela.\nVale Presente: {0:c2}\nParcela: {1:c2}", valePresente.Valor, Valor));
                    Especies.PosicionarNoPrimeiro();
                }
            });
        }
    }
}
