/*
 * A payment-settlement screen model that builds a payment-species selector and an account list
 * from a QuitacaoDto and reacts whenever the user picks a species. Each pick runs, in order: a
 * returned-credit limit check, TEF card or QR prompts, a Shipay QR fallback, cancellation of a
 * pending mobile transaction, and, for the POS species, a new mobile transaction whose progress
 * arrives through `_mobileService` events. The selected account, date, species and parcels are
 * written back in AtualizarDto. Dispose detaches every handler the class attaches before disposing
 * the lists.
 */
using DevExpress.Mvvm.Native;
using MelriRa.Application.Main.Dto.Financeiros.Cheques;
using MelriRa.Application.Main.Dto.Financeiros.Contas;
using MelriRa.Application.Main.Dto.Financeiros.PagamentosRecebimentos;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Application.Main.Dto.Movimentacoes.ValesPresente;
using MelriRa.Infrastructure.Crosscutting.Config;
using MelriRa.Infrastructure.Crosscutting.Constant;
using MelriRa.Infrastructure.Crosscutting.Dto.Financeiros.EspeciesPagamento;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Projection.Financeiros;
using MelriRa.Infrastructure.Crosscutting.ValueObject.FinanceirosVO.Especies.Pagamentos;
using MelriRa.Infrastructure.Crosscutting.ViewModel;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.ViewModels;
using Otus.Infraestrutura.ViewModels.NavegacaoRapida;
using System;
using System.Linq;
using System.Linq.Expressions;
using System.Windows;

namespace Otus.Modulo.Quitacoes.ViewModels
{
    public abstract class QuitacaoViewModel : ViewModelDtoBase<QuitacaoDto>, IViewModelPrincipal
    {
        /// <summary>
        /// Mobile transaction reported by the "created" event; while it is non-null, picking any
        /// species other than POS asks the mobile service to cancel it.
        /// </summary>
        private TransacaoDto _emPagamento;
        private readonly IMobileService _mobileService;

        #region Constructors
        /// <summary>
        /// Parameterless constructor: it sets up no service, species or accounts.
        /// </summary>
        protected QuitacaoViewModel() { }

        protected QuitacaoViewModel(QuitacaoDto dto) : base(dto)
        {
            _mobileService = DadosSistema.GetMobileService();
            // The species selector gets a cheque factory, the settlement species list and a
            // gift-voucher callback. It is built in settlement mode.
            Especies = EspeciePagamentoViewModel.Criar()
            .ComObterCheque(ObterCheque)
            .ComEspecies(EspeciePagamentoValueObjectService.ObterEspeciePagamentoParaQuitacaoRetaguarda().ProjectedAsCollectionDto())
            .ComSelecionado(Dto.Parcelas.Count() == 1 ? Dto.Parcelas.FirstOrDefault().EspeciePagamento : null)
                .ComSetouValePresenteAction(SetouValePresente)
                .ComQuitacao(true)
                .Build();

            // Attached here and detached in Dispose; every species change goes through
            // EspeciesOnAlterouItemSelecionadoEvent.
            Especies.AlterouItemSelecionadoEvent += EspeciesOnAlterouItemSelecionadoEvent;

            Contas = new Lista<ContaDto>();
            Contas.Adicionar(dto.Contas);

            // When there is at least one parcel, the account list is positioned on the first
            // parcel's account. Otherwise it falls back to the first account.
            if (Dto.Parcelas.FirstOrDefault().IsNotNull())
            {
                Contas.Posicionar(x => x.Id == Dto.Parcelas.FirstOrDefault().Conta.Id);
            }
            else
            {
                Contas.PosicionarNoPrimeiro();
            }
        }
        #endregion

        #region Eventos
        /// <summary>
        /// Runs each time the selected species changes. The steps are ordered: the credit check,
        /// then the TEF flag and the default amount, then the TEF or QR flows, then cancelling a
        /// pending mobile payment, then starting a POS payment. Any exception thrown along the way
        /// is shown rather than propagated.
        /// </summary>
        private void EspeciesOnAlterouItemSelecionadoEvent(object sender, EspeciePagamentoDto especiePagamentoDto)
        {
            try
            {
                if (especiePagamentoDto.Codigo == (int)EspecieSistema.CreditosDevolucao)
                {
                    // Example: with 150 received and 100 of returned credit available, the user is
                    // warned and the received amount is reset to 0 in a deferred callback.
                    if (Totalizacao.ValorRecebido > Dto.Parcelas.FirstOrDefault().Pessoa.Cliente.TotalCreditoDevolucoes)
                    {
                        DialogoFactory.MostrarDialogoConfirma($"O valor informado ultrapassa o valor de créditos disponíveis para {Dto.Parcelas.FirstOrDefault().Pessoa.Nome}.");
                        DormirAsync(500, action =>
                        {
                            Totalizacao.ValorRecebido = 0;
                        });
                    }
                }

                var tef = DadosSistema.ObterConfiguracaoClient().ObterConfiguracao().Tef;
                // The TEF flag is refreshed from configuration on every selection, because the
                // branches below may switch it off for this payment.
                Especies.SetarTefConfigurado(tef?.TefConfigurado ?? false);

                // A zero received amount is replaced by the full total, so the card, QR and POS
                // flows below receive a non-zero value.
                if (Totalizacao.ValorRecebido == 0)
                {
                    Totalizacao.PreencherValorQuitadoComTotal();
                }

                if (tef?.TefConfigurado == true)
                {
                    switch (especiePagamentoDto.Codigo)
                    {
                        case (int)EspecieSistema.CartaoCredito:
                            // Card payments use the TEF manager only if the user accepts.
                            // Declining turns TEF off for the selector instead of charging.
                            if (DialogoFactory.MostrarDialogoSimNao("Iniciar o gerenciador padrão do TEF?") == MessageBoxResult.Yes)
                            {
                                DadosSistema.ObterTefService().SetarEspeciePagamento((EspeciePagamentoViewModel)sender);
                                // The CRT request is deferred via DormirAsync (2000) and reads
                                // ValorRecebido when it runs, not when it is scheduled.
                                DormirAsync(2000, x => DadosSistema.ObterTefService().Crt(Totalizacao.ValorRecebido));
                            }
                            else
                            {
                                Especies.SetarTefConfigurado(false);
                            }
                            break;
                        case (int)EspecieSistema.QrCode:

                            // Only these TEF types offer their own QR flow through CartDigi. Any
                            // other configured type goes straight to the Shipay QR prompt.
                            if (tef.Tipo == TipoTef.TefDial || tef.Tipo == TipoTef.LibPag || tef.Tipo == TipoTef.Shipay || tef.Tipo == TipoTef.Ppc || tef.Tipo == TipoTef.ChaveTef || tef.Tipo == TipoTef.CliSiTefRede || tef.Tipo == TipoTef.Ager)
                            {
                                if (DialogoFactory.MostrarDialogoSimNao("Iniciar o gerenciador padrão do TEF?") == MessageBoxResult.Yes)
                                {
                                    DadosSistema.ObterTefService().SetarEspeciePagamento((EspeciePagamentoViewModel)sender);
                                    DormirAsync(2000, x => DadosSistema.ObterTefService().CartDigi(Totalizacao.ValorRecebido));
                                }
                                else if(!GerarQrCodeShipay())
                                {
                                    Especies.SetarTefConfigurado(false);
                                }
                            }
                            else if(!GerarQrCodeShipay())
                            {
                                Especies.SetarTefConfigurado(false);
                            }

                            break;
                    }
                }

                if (especiePagamentoDto.Codigo == (int)EspecieSistema.QrCode)
                {
                    // Handles QR when TEF is absent or not configured; the branch above already
                    // covered the configured case.
                    if (tef?.TefConfigurado != true)
                    {
                        if (!GerarQrCodeShipay())
                        {
                            Especies.SetarTefConfigurado(false);
                        }
                    }
                }

                // Picking a non-POS species while a mobile transaction is pending starts its
                // cancellation. Only a failed call is reported, and it also hides the loader.
                if (especiePagamentoDto.Codigo != (int)EspecieSistema.Pos && _emPagamento.IsNotNull())
                {
                    LoaderProcessoService.MostrarLoader("Cancelando pagamento...");
                    _mobileService.CancelarAsync(_emPagamento.Id).ContinueWith(task =>
                    {
                        // Continuations run off the UI thread, so dialogs and the loader are
                        // driven through ThreadPrincipal.Executar.
                        ThreadPrincipal.Executar(() =>
                        {
                            if (!task.IsFaulted) return;
                            LoaderProcessoService.EsconderLoader();
                            task.Exception.ShowLastException();
                        });
                    });
                }

                if (especiePagamentoDto.Codigo == (int)EspecieSistema.Pos)
                {
                    // The loader stays visible until the completion or error events, or a faulted
                    // create call, hide it.
                    LoaderProcessoService.MostrarLoader("Processando...");

                    // The handlers are attached on each POS selection and removed only in Dispose.
                    _mobileService.TransacaoCriadaEvent += MobileServiceOnTransacaoCriadaEvent;
                    _mobileService.TransacaoTransacionandoEvent += MobileServiceOnTransacaoTransacionandoEvent;
                    _mobileService.TransacaoCanceladaEvent += MobileServiceOnTransacaoCanceladaEvent;
                    _mobileService.TransacaoConcluidaEvent += MobileServiceOnTransacaoConcluidaEvent;
                    _mobileService.ErroEvent += MobileServiceOnErroEvent;

                    if (Totalizacao.ValorRecebido == 0)
                    {
                        Totalizacao.PreencherValorQuitadoComTotal();
                    }

                    // The request carries the configured POS terminal number and the received
                    // amount. The transaction itself is reported later through the events attached
                    // above.
                    _mobileService.CriarAsync(DadosSistema.NumeroPdvTerminalPos, Totalizacao.ValorRecebido).ContinueWith(task =>
                    {
                        ThreadPrincipal.Executar(() =>
                        {
                            if (!task.IsFaulted) return;
                            LoaderProcessoService.EsconderLoader();
                            task.Exception.ShowLastException();
                        });
                    });
                }
            }
            catch (Exception ex)
            {
                ex.ShowLastException();
            }
        }

        /// <summary>
        /// Returns true only when Shipay is configured and the user accepts. In that case the
        /// selector is set to the received amount, TEF is turned off and the Shipay QR is enabled
        /// for the first parcel's person. Callers switch TEF off when it returns false.
        /// </summary>
        private bool GerarQrCodeShipay()
        {
            if (DadosSistema.ShipayConfigurado && DialogoFactory.MostrarDialogoSimNao("Gerar QR Code para pagamento?") == MessageBoxResult.Yes)
            {
                Especies.SetarValor(Totalizacao.ValorRecebido);
                Especies.SetarTefConfigurado(false);
                Especies.SetarQrCodeShipay(true, Dto.Parcelas.FirstOrDefault().Pessoa);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Remembers the created transaction so that a later species change can cancel it.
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
        /// <summary>
        /// Only informs the user and leaves the loader untouched.
        /// </summary>
        private void MobileServiceOnTransacaoCanceladaEvent(object o, TransacaoDto transacaoDto)
        {
            DialogoFactory.MostrarDialogoConfirma($"O pagamento foi cancelado. ID do pagamento: {transacaoDto.Id}.");
        }

        /// <summary>
        /// Hands the approved transaction to the species selector, then hides the loader.
        /// </summary>
        private void MobileServiceOnTransacaoConcluidaEvent(object o, TransacaoDto transacaoDto)
        {
            DadosSistema.GetNotificacao().MostrarNotificacao("Pagamento aprovado");
            Especies?.SetarTransacao(transacaoDto);
            LoaderProcessoService.EsconderLoader();
        }
        private void MobileServiceOnErroEvent(object sender, Exception exception)
        {
            LoaderProcessoService.EsconderLoader();
            HelperException.ShowLastException(exception);
        }

        /// <summary>
        /// Runs deferred via DormirAsync (500) after a gift voucher is chosen. Example: a voucher
        /// of 100 against 80 asks whether to continue, and "no" resets the selector to its first
        /// species. A voucher of 50 against 80 only informs the user, then resets. Equal values
        /// keep the voucher.
        /// </summary>
        private void SetouValePresente(ValePresenteDto valePresente)
        {
            DormirAsync(500, o =>
            {
                if (valePresente.Valor > Totalizacao.ValorRecebido) //Validação para andamento no pagamento qunado valor do VP é maior que a quitação
                {
                    if (DialogoFactory.MostrarDialogoSimNao($"O valor do vale presente é maior que o valor da parcela.\nVale Presente: {valePresente.Valor:c2}\nParcela: {Totalizacao.ValorRecebido:c2}\nDeseja continuar?") != MessageBoxResult.Yes)
                    {
                        Especies.PosicionarNoPrimeiro();
                        return;
                    }
                }
                else if (valePresente.Valor < Totalizacao.ValorRecebido)
                {
                    DialogoFactory.MostrarDialogoConfirma($"O valor do vale presente é menor que o valor da parcela.\nVale Presente: {valePresente.Valor:c2}\nParcela: {Totalizacao.ValorRecebido:c2}");
                    Especies.PosicionarNoPrimeiro();
                }
            });
        }

        #endregion

        #region PropertyCommandParameter

        /// <summary>
        /// Builds the cheque draft offered by the species selector, using the settled total as the
        /// cheque value.
        /// </summary>
        private MelriRa.Application.Main.Dto.Financeiros.Cheques.ChequeDto ObterCheque()
        {
            var cheque = new ChequeDto
            {
                IsChequeEmitido = Parcelas.ItemSelecionado.Is<PagamentoDto>(),
                Valor = Totalizacao.ValorQuitado
            };
            // The person fields stay empty when no parcel is selected.
            if (Parcelas.PossuiItemSelecionado)
            {
                cheque.Pessoa = Parcelas.ItemSelecionado.Pessoa.Nome;
                cheque.PessoaReferencia = Parcelas.ItemSelecionado.Pessoa.Id;
                cheque.PessoaCpfCnpj = Parcelas.ItemSelecionado.Pessoa.CpfCnpjFormatado;
            }
            if (cheque.IsChequeEmitido)
            {
                cheque.NomeEmissor = Parcelas.ItemSelecionado.Empresa.Nome;
                cheque.DocumentoEmissor = Parcelas.ItemSelecionado.Empresa.CpfCnpjFormatado;
            }
            return cheque;
        }

        /// <summary>
        /// A new parameter is built on every read, each time with a fresh empty ContaDto.
        /// </summary>
        public SelecaoCommandParameter<ContaDto> ContaCommandParameter => CadastrarConta();

        private SelecaoCommandParameter<ContaDto> CadastrarConta()
        {
            var conta = new ContaDto();

            var commandParameter = new SelecaoCommandParameter<ContaDto>("ContaFichaAdicionarView", SetarConta, true);

            // The account view model is resolved by qualified type name at runtime. If the type
            // cannot be found, the parameter carries no "ContaViewModel" entry.
            Type type = Type.GetType(QualifiedNames.ContaViewModel);
            if (type != null)
                commandParameter.AdicionarParametro("ContaViewModel", Activator.CreateInstance(type, conta) as IViewModelPrincipal);

            return commandParameter;
        }

        /// <summary>
        /// Called with the account produced by the form. It is added only if no account with the
        /// same Id exists, and is then selected either way, so no duplicates appear.
        /// </summary>
        private void SetarConta(ContaDto conta)
        {
            if (Contas.Itens.All(x => x.Id != conta.Id))
            {
                Contas.Adicionar(conta);
            }
            Contas.Posicionar(x => x.Id == conta.Id);
        }
        #endregion

        #region Propriedades

        public Lista<PagamentoRecebimentoDto> Parcelas
        {
            get { return GetProperty(() => Parcelas); }
            set { SetProperty(() => Parcelas, value); }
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

        public bool PermiteAlterarDataRecebimentoPagamento
        {
            // Locked values block date editing regardless of what the subclass allows.
            get { return !Dto.ValoresTravados && PodeAlterarDataRecebimentoPagamento; }
        }

        public DateTime DataPagamentoRecebimento
        {
            get { return GetProperty(() => DataPagamentoRecebimento); }
            set { SetProperty(() => DataPagamentoRecebimento, value); }
        }

        public virtual String TituloCampoDataPagamentoRecebimento { get; set; }

        public TotalizacaoViewModel Totalizacao
        {
            get { return GetProperty(() => Totalizacao); }
            set { SetProperty(() => Totalizacao, value); }
        }

        public abstract bool PodeAlterarDataRecebimentoPagamento { get; }
        #endregion

        #region Métodos
        /// <summary>
        /// Removes the returned-credit species from the selector's items.
        /// </summary>
        protected void RemoverEspecieValeCredito()
        {
            Especies.Remover(Especies.Itens.FirstOrDefault(especie => especie.Codigo == (int)EspecieSistema.CreditosDevolucao));
        }

        /// <summary>
        /// Copies the date and the parcels. Repositioning the species is scheduled only when some
        /// parcel uses a movement-exchange species.
        /// </summary>
        public override void ProjectedAsViewModel()
        {
            DataPagamentoRecebimento = Dto.DataHora;

            Parcelas = new Lista<PagamentoRecebimentoDto>();
            Parcelas.Adicionar(Dto.Parcelas);

            if (!Dto.Parcelas.Any(x => x.EspeciePagamento.Codigo.In((int)EspecieSistema.TrocaMovimentoCredito, (int)EspecieSistema.TrocaMovimentoDebito)))
                return;

            // The decision rests on the first parcel only. A credit exchange is repositioned only
            // when its species is a card DTO; every other first-parcel species is always
            // repositioned, deferred via DormirAsync (500).
            if (Dto.Parcelas.FirstOrDefault().EspeciePagamento.Codigo == (int)EspecieSistema.TrocaMovimentoCredito)
            {
                if (Dto.Parcelas.FirstOrDefault().EspeciePagamento.Is<EspeciePagamentoCartaoDto>())
                {
                    DormirAsync(500, x => Especies.ReposicionarEspecie(Dto.Parcelas.FirstOrDefault().EspeciePagamento.Codigo));
                }
            }
            else
            {
                DormirAsync(500, x => Especies.ReposicionarEspecie(Dto.Parcelas.FirstOrDefault().EspeciePagamento.Codigo));
            }
        }

        /// <summary>
        /// Does nothing for DTOs that are not QuitacaoDto. Otherwise it writes the selected
        /// account, date, species DTO and parcel items, then lets Totalizacao and the base class
        /// add their fields.
        /// </summary>
        public override void AtualizarDto<T>(ref T dto)
        {
            var obj = dto as QuitacaoDto;

            if (obj == null)
                return;

            obj.Conta = Contas.ItemSelecionado;
            obj.DataHora = DataPagamentoRecebimento;
            obj.EspeciePagamento = Especies.ObterDto();
            obj.Parcelas = Parcelas.Itens;

            Totalizacao.AtualizarDto(ref obj);

            base.AtualizarDto(ref obj);
        }

        /// <summary>
        /// Performs the same returned-credit limit check as the selection handler, but guards
        /// against a missing selector or an empty selection first.
        /// </summary>
        protected void ValidarCreditosCliente()
        {
            if (Especies.IsNotNull()
                && Especies.PossuiItemSelecionado
                && Especies.ItemSelecionado.Codigo == (int)EspecieSistema.CreditosDevolucao
                && Totalizacao.ValorRecebido > Dto.Parcelas.FirstOrDefault().Pessoa.Cliente.TotalCreditoDevolucoes)
            {
                DialogoFactory.MostrarDialogoConfirma($"O valor informado ultrapassa o valor de créditos disponíveis para {Dto.Parcelas.FirstOrDefault().Pessoa.Nome}.");
                DormirAsync(500, action =>
                {
                    Totalizacao.ValorRecebido = 0;
                });
            }
        }

        /// <summary>
        /// Stays false until a Totalizacao is assigned; after that, its own validation decides.
        /// </summary>
        public override bool Valido => Totalizacao.IsNotNull() && Totalizacao.Valido;

        public string ToTituloLista()
        {
            return "Quitação de parcela";
        }

        public virtual string ToTituloFicha()
        {
            return "Quitação de parcelas";
        }
        #endregion

        #region Dispose
        /// <summary>
        /// The mobile handlers are removed first and the pending transaction is cleared, so later
        /// events or cancellations cannot reach this instance.
        /// </summary>
        public override void Dispose()
        {
            _mobileService.TransacaoCriadaEvent -= MobileServiceOnTransacaoCriadaEvent;
            _mobileService.TransacaoTransacionandoEvent -= MobileServiceOnTransacaoTransacionandoEvent;
            _mobileService.TransacaoCanceladaEvent -= MobileServiceOnTransacaoCanceladaEvent;
            _mobileService.TransacaoConcluidaEvent -= MobileServiceOnTransacaoConcluidaEvent;
            _mobileService.ErroEvent -= MobileServiceOnErroEvent;

            _emPagamento = null;

            // The species handler is detached before the selector is disposed and released.
            Especies.AlterouItemSelecionadoEvent -= EspeciesOnAlterouItemSelecionadoEvent;

            Parcelas.Dispose();
            Parcelas = null;
            Contas.Dispose();
            Contas = null;
            Especies.Dispose();
            Especies = null;

            base.Dispose();
        }
        #endregion
    }
}
