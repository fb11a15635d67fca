/*
 * Models one installment of a gift-voucher sale payment, holding its order, due date, value,
 * selected account and a payment-species selector, either built fresh or loaded from an existing
 * PagamentoRecebimentoDto. Picking a species in the selector can start a TEF flow for credit card
 * or digital wallet, or a mobile payment through IMobileService. The mobile service's events show
 * notifications, record the pending transaction and pass the approved one to Especies, and
 * switching to another species cancels a pending mobile transaction. The selector calls
 * ObterCheque to fill cheque data, ObterDto turns the installment into a RecebimentoDto, and
 * Dispose detaches every handler the class attached.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Windows;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Application.Main.Dto.Financeiros.Cheques;
using MelriRa.Application.Main.Dto.Financeiros.Contas;
using MelriRa.Application.Main.Dto.Financeiros.PagamentosRecebimentos;
using MelriRa.Application.Main.Dto.Financeiros.PlanosConta;
using MelriRa.Application.Main.Dto.Financeiros.CentrosCusto;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.Config;
using MelriRa.Infrastructure.Crosscutting.Dto.Financeiros.EspeciesPagamento;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.ViewModel;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.ValesPresente.ViewModels
{
    public class Parcela : ViewModelValidationBase
    {
        /// <summary>
        /// Emission date for cheques built by ObterCheque; compared with Vencimento to decide
        /// whether the cheque is post-dated.
        /// </summary>
        private readonly DateTime _chequeDataEmissao;
        private readonly PessoaDto _pessoa;
        /// <summary>
        /// Copied into Referencia of the DTO produced by ObterDto.
        /// </summary>
        private readonly long _referencia;
        /// <summary>
        /// Owner callback that receives this installment's Ordem from the Valor setter.
        /// </summary>
        private readonly Action<int> _parcelaOnPropertyChanged;
        /// <summary>
        /// Mobile transaction reported as created and not yet cleared; if the user switches to
        /// another species while it is set, it is cancelled.
        /// </summary>
        private TransacaoDto _emPagamento;
        private readonly IMobileService _mobileService;


        public Parcela(int ordem, DateTime vencimento, DateTime chequeDataEmissao, decimal valor, IEnumerable<ContaDto> contas, IEnumerable<EspeciePagamentoDto> especies, PessoaDto pessoa, long referencia, Action<int> parcelaOnPropertyChanged)
        {
            // DateTime.MinValue means no emission date was supplied, so today is used instead.
            _chequeDataEmissao = chequeDataEmissao == DateTime.MinValue ? DateTime.Today : chequeDataEmissao;
            _pessoa = pessoa;
            _referencia = referencia;
            _parcelaOnPropertyChanged = parcelaOnPropertyChanged;
            _mobileService = DadosSistema.GetMobileService();

            // Ordem is assigned before Valor because the Valor setter passes Ordem to the owner
            // callback.
            Ordem = ordem;
            Valor = valor;
            Vencimento = vencimento;
            Contas = new Lista<ContaDto>();
            Contas.Adicionar(contas);
            // A new installment starts with the first account selected.
            Contas.PosicionarNoPrimeiro();

            if (Especies.IsNotNull())
                Especies.AlterouItemSelecionadoEvent -= EspeciesOnAlterouItemSelecionadoEvent;
            // The selector gets ObterCheque as a delegate, so cheque data is built on demand from
            // the current value, due date and selected account, not at construction time.
            Especies = EspeciePagamentoViewModel.Criar()
                .ComObterCheque(ObterCheque)
                .ComObterCartao(especies.To<EspeciePagamentoCartaoDto>())
                .ComObterCarteiraDigital(especies.To<EspeciePagamentoCarteiraDigitalDto>())
                .ComSelecionado(especies.FirstOrDefault())
                .ComEspecies(OrdenarEspecies(especies))
                .ComTipoMovimentacao(TipoMovimentacao.ValePresentePagarReceber)
                .Build();
            Especies.AlterouItemSelecionadoEvent += EspeciesOnAlterouItemSelecionadoEvent;
        }
        public Parcela(PagamentoRecebimentoDto parcela, PessoaDto pessoa, IEnumerable<ContaDto> contas, IEnumerable<EspeciePagamentoDto> especies, long referencia, Action<int> parcelaOnPropertyChanged)
        {
            // For an existing record the inclusion date serves as the cheque emission date, with
            // no MinValue fallback.
            _chequeDataEmissao = parcela.DataInclusao;
            _pessoa = pessoa;
            _referencia = referencia;
            _parcelaOnPropertyChanged = parcelaOnPropertyChanged;
            _mobileService = DadosSistema.GetMobileService();

            Ordem = parcela.Ordem;
            Valor = parcela.Valor;
            Vencimento = parcela.DataVencimento;
            Contas = new Lista<ContaDto>();
            Contas.Adicionar(contas);
            // Restores the account saved on the record by matching its Id.
            Contas.Posicionar(conta => conta.Id == parcela.Conta.Id);

            if (Especies.IsNotNull())
                Especies.AlterouItemSelecionadoEvent -= EspeciesOnAlterouItemSelecionadoEvent;
            // Unlike a new installment, the saved species is preselected and positioned, and the
            // digital-wallet data comes from the saved species instead of the available list.
            Especies = EspeciePagamentoViewModel.Criar()
                .ComObterCheque(ObterCheque)
                .ComObterCartao(especies.To<EspeciePagamentoCartaoDto>())
                .ComObterCarteiraDigital(parcela.EspeciePagamento.To<EspeciePagamentoCarteiraDigitalDto>())
                .ComSelecionado(parcela.EspeciePagamento)
                .ComEspecies(OrdenarEspecies(especies))
                .ComPosicionarSelecionado(true)
                .ComTipoMovimentacao(TipoMovimentacao.ValePresentePagarReceber)
                .Build();
            Especies.AlterouItemSelecionadoEvent += EspeciesOnAlterouItemSelecionadoEvent;
        }

        /// <summary>
        /// Runs each time the selected species changes: it refreshes the TEF flag, may start a TEF
        /// operation, cancels a pending mobile payment when leaving the mobile species, and starts
        /// a new mobile payment when entering it.
        /// </summary>
        private void EspeciesOnAlterouItemSelecionadoEvent(object sender, EspeciePagamentoDto especiePagamentoDto)
        {
            try
            {
                // Configuration is read on every selection change, so a change in the TEF setup
                // applies to the next pick.
                var tefConfiguracao = DadosSistema.ObterConfiguracaoClient().ObterConfiguracao().Tef;
                // With no TEF configuration the flag is set to false.
                Especies.SetarTefConfigurado(tefConfiguracao?.TefConfigurado ?? false);
                if (tefConfiguracao?.TefConfigurado == true)
                {
                    switch (especiePagamentoDto.Codigo)
                    {
                        case (int)EspeciePagamento.CartaoCredito:
                            var result = DialogoFactory.MostrarDialogoSimNao("Iniciar o gerenciador padrão do TEF?");
                            if (result == MessageBoxResult.Yes)
                            {
                                // The TEF service is told which selector to update before the
                                // credit operation is started for this installment's Valor.
                                DadosSistema.ObterTefService().SetarEspeciePagamento((EspeciePagamentoViewModel)sender);
                                // The credit call is deferred through DormirAsync with 2000 rather
                                // than made right away.
                                DormirAsync(2000, x =>
                                {
                                    DadosSistema.ObterTefService().Crt(Valor);
                                });
                            }
                            else
                            {
                                // Declining the prompt clears the TEF flag on the selector for
                                // this choice.
                                Especies.SetarTefConfigurado(false);
                            }
                            break;
                        case (int)EspeciePagamento.CarteiraDigital:
                            // Digital wallet goes through TEF only for the TEF types listed here;
                            // any other type skips this block and leaves the flag as set above.
                            if (tefConfiguracao.Tipo == TipoTef.CianetPayGo ||
                                tefConfiguracao.Tipo == TipoTef.Omini ||
                                tefConfiguracao.Tipo == TipoTef.SimpliqueUno ||
                                tefConfiguracao.Tipo == TipoTef.Stone ||
                                tefConfiguracao.Tipo == TipoTef.TotemGo ||
                                tefConfiguracao.Tipo == TipoTef.Sipag ||
                                tefConfiguracao.Tipo == TipoTef.Rede)
                            {
                                var result2 = DialogoFactory.MostrarDialogoSimNao("Iniciar o gerenciador padrão do TEF?");
                                if (result2 == MessageBoxResult.Yes)
                                {
                                    DadosSistema.ObterTefService().SetarEspeciePagamento((EspeciePagamentoViewModel)sender);
                                    DormirAsync(2000, x =>
                                    {
                                        DadosSistema.ObterTefService().CartDigi(Valor);
                                    });
                                }
                                else
                                {
                                    Especies.SetarTefConfigurado(false);
                                }
                            }
                            break;
                    }
                }

                // A pending mobile transaction is cancelled as soon as any other species is
                // chosen.
                if (especiePagamentoDto.Codigo != (int)EspeciePagamento.MobileCreditoDebito && _emPagamento.IsNotNull())
                {
                    LoaderProcessoService.MostrarLoader("Cancelando pagamento...");
                    _mobileService.CancelarAsync(_emPagamento.Id).ContinueWith(task =>
                    {
                        ThreadPrincipal.Executar(() =>
                        {
                            // The continuation reacts only to failure; on success it neither hides
                            // the loader nor shows anything here.
                            if (!task.IsFaulted) return;
                            LoaderProcessoService.EsconderLoader();
                            HelperException.ShowLastException(task.Exception);
                        });
                    });
                }

                if (especiePagamentoDto.Codigo == (int)EspeciePagamento.MobileCreditoDebito)
                {
                    LoaderProcessoService.MostrarLoader("Processando...");
                    // Mobile events are attached at this point and removed only in Dispose.
                    _mobileService.TransacaoCriadaEvent += MobileServiceOnTransacaoCriadaEvent;
                    _mobileService.TransacaoTransacionandoEvent += MobileServiceOnTransacaoTransacionandoEvent;
                    _mobileService.TransacaoCanceladaEvent += MobileServiceOnTransacaoCanceladaEvent;
                    _mobileService.TransacaoConcluidaEvent += MobileServiceOnTransacaoConcluidaEvent;
                    _mobileService.ErroEvent += MobileServiceOnErroEvent;
                    // Creation is keyed by the terminal number and this installment's Valor; the
                    // created transaction arrives later through TransacaoCriadaEvent.
                    _mobileService.CriarAsync(DadosSistema.NumeroPdvTerminalPos, Valor)
                        .ContinueWith(task =>
                        {
                            ThreadPrincipal.Executar(() =>
                            {
                                if (!task.IsFaulted) return;
                                LoaderProcessoService.EsconderLoader();
                                HelperException.ShowLastException(task.Exception);
                            });
                        });
                }
            }
            catch (Exception ex)
            {
                // Catches only synchronous failures; errors from the async calls are handled in
                // their continuations.
                HelperException.ShowLastException(ex);
            }
        }

        private void MobileServiceOnTransacaoCriadaEvent(object o, TransacaoDto transacaoDto)
        {
            DadosSistema.GetNotificacao().MostrarNotificacao("Verifique o dispositivo mobile");
            // Stored so a later switch to another species can cancel this transaction.
            _emPagamento = transacaoDto;
        }

        private void MobileServiceOnTransacaoTransacionandoEvent(object o, TransacaoDto transacaoDto)
        {
            DadosSistema.GetNotificacao().MostrarNotificacao("Pagamento sendo processado");
        }

        private void MobileServiceOnTransacaoCanceladaEvent(object o, TransacaoDto transacaoDto)
        {
            DialogoFactory.MostrarDialogoConfirma(string.Format("O pagamento foi cancelado. ID do pagamento: {0}.", transacaoDto.Id));
        }

        private void MobileServiceOnTransacaoConcluidaEvent(object o, TransacaoDto transacaoDto)
        {
            DadosSistema.GetNotificacao().MostrarNotificacao("Pagamento aprovado");
            // Hands the approved transaction to the selector, which is null-checked before use.
            Especies?.SetarTransacao(transacaoDto);
            LoaderProcessoService.EsconderLoader();
        }

        private void MobileServiceOnErroEvent(object sender, Exception exception)
        {
            LoaderProcessoService.EsconderLoader();
            HelperException.ShowLastException(exception);
        }

        /// <summary>
        /// An installment due today counts as paid up front; ObterDto applies the same rule to
        /// AVista.
        /// </summary>
        public bool IsAVista => Vencimento.Date == DateTime.Today;

        public int Ordem
        {
            get => GetProperty(() => Ordem);
            set => SetProperty(() => Ordem, value);
        }

        public DateTime Vencimento
        {
            get { return GetProperty(() => Vencimento); }
            set { SetProperty(() => Vencimento, value); }
        }

        public Lista<ContaDto> Contas
        {
            get { return GetProperty(() => Contas); }
            set { SetProperty(() => Contas, value); }
        }

        /// <summary>
        /// Validation rejects zero and negative values.
        /// </summary>
        [NaoPermitirValorMenorIgualZeroAttribute(ErrorMessage = "O Valor da parcela deve ser maior que zero.")]
        public decimal Valor
        {
            get => GetProperty(() => Valor);
            // After setting the value, the setter passes this installment's Ordem to the owner
            // callback.
            set => SetProperty(() => Valor, value, () => _parcelaOnPropertyChanged(Ordem));
        }

        public EspeciePagamentoViewModel Especies
        {
            get => GetProperty(() => Especies);
            set => SetProperty(() => Especies, value);
        }

        /// <summary>
        /// Adds to the current value through the Valor setter, so validation and the owner callback
        /// apply; a negative argument lowers the value.
        /// </summary>
        public void AcrescentarValor(decimal valor)
        {
            Valor += valor;
        }

        #region Helpers

        /// <summary>
        /// Lists species in a fixed order by receiving code: cash, cheque, boleto, gift voucher,
        /// crediario return, credit return, credit card, debit card, voucher sale, then agreement.
        /// Any species whose receiving code matches none of these ten is left out. Within one code,
        /// the stable OrderBy keeps the input order.
        /// </summary>
        private IEnumerable<EspeciePagamentoDto> OrdenarEspecies(IEnumerable<EspeciePagamentoDto> especies)
        {
            var order =
                especies.OrderBy(x => x.EspecieRecebimento.Codigo)
                    .ToListEmptyWhenNull();
            var dinheiro = order.Where(x => x.EspecieRecebimento.Codigo == (int)EspeciePagamento.Dinheiro).ToList();
            var cheque = order.Where(x => x.EspecieRecebimento.Codigo == (int)EspeciePagamento.Cheque).ToList();
            var cartaoDebito = order.Where(x => x.EspecieRecebimento.Codigo == (int)EspeciePagamento.CartaoDebito).ToList();
            var boleto = order.Where(x => x.EspecieRecebimento.Codigo == (int)EspeciePagamento.Boleto).ToList();
            var cartaoCredito = order.Where(x => x.EspecieRecebimento.Codigo == (int)EspeciePagamento.CartaoCredito).ToList();
            var cartaoPresente = order.Where(x => x.EspecieRecebimento.Codigo == (int)EspeciePagamento.ValePresente).ToList();
            var devolucaoCredito = order.Where(x => x.EspecieRecebimento.Codigo == (int) EspeciePagamento.DevolucaoCredito).ToList();
            var devolucaoCreciario = order.Where(x => x.EspecieRecebimento.Codigo == (int) EspeciePagamento.DevolucaoCrediario).ToList();
            var vendaVoucher = order.Where(x => x.EspecieRecebimento.Codigo == (int)EspeciePagamento.VendaVoucher).ToList();
            var convenio = order.Where(x => x.EspecieRecebimento.Codigo == (int)EspeciePagamento.Convenio).ToList();

            
            return dinheiro.Concat(cheque)
                .Concat(boleto)
                .Concat(cartaoPresente)
                .Concat(devolucaoCreciario)
                .Concat(devolucaoCredito)
                .Concat(cartaoCredito)
                .Concat(cartaoDebito)
                .Concat(vendaVoucher)
                .Concat(convenio);
        }

        /// <summary>
        /// Builds the cheque offered by the selector from the stored person, the current Valor and
        /// the dates, adding bank details only when the selected account has a real agency.
        /// </summary>
        private ChequeDto ObterCheque()
        {
            var result = new ChequeDto
            {
                IsChequeEmitido = false,
                NomeEmissor = _pessoa.Nome,
                DocumentoEmissor = _pessoa.CpfCnpjFormatado,
                Valor = Valor,
                Emissao = _chequeDataEmissao,
                PreDatado = _chequeDataEmissao.Date != Vencimento.Date ? Vencimento : DateTime.MinValue
            };

            var result1 = result;
            var contaDto = Contas.ItemSelecionado;
            // AgenciaDtoNull marks an account with no agency, and in that case the bank fields are
            // left unset.
            if (contaDto.Agencia.IsNot<AgenciaDtoNull>())
            {
                result1.Banco = contaDto.Agencia.Banco;
                // Number and check digit are joined with a dash, so agency 1234 and digit 5 give
                // "1234-5".
                result1.Agencia = string.Join("-", contaDto.Agencia.NumeroAgencia, contaDto.Agencia.DigitoAgencia);
                result1.Conta = string.Join("-", contaDto.Agencia.NumeroConta, contaDto.Agencia.DigitoConta);
            }

            return result1;
        }

        /// <summary>
        /// The species DTO is built with the stored _pessoa, while the fiscal-document name and
        /// reference for card and digital-wallet cases come from the pessoaDto argument.
        /// </summary>
        public PagamentoRecebimentoDto ObterDto(PlanoContaDto planoConta, CentroCustoDto centroCusto, PessoaDto pessoaDto)
        {
            var item = new RecebimentoDto
            {
                Conta = Contas.ItemSelecionado,
                EspeciePagamento = Especies.ObterDto(_pessoa),
                Ordem = Ordem,
                Valor = Valor,
                DataVencimento = Vencimento,
                Descricao = "Venda de vale presente",
                CentroCusto = centroCusto,
                PlanoConta = planoConta,
                AVista = Vencimento.Date.Equals(DateTime.Today),
            };

            // These settings run after construction; card and digital-wallet species overwrite the
            // default description with the authorization code and copy network, fee and person,
            // and any other species keeps "Venda de vale presente".
            item.ToDo(recebimentoDto =>
            {
                recebimentoDto.Juro = DadosSistema.ConfiguracaoDto.Financeiro.PercentualJuro.Valor;
                recebimentoDto.Referencia = _referencia;
                item.EspeciePagamento.ToDo<EspeciePagamentoCartaoDto>(cartao =>
                {
                    recebimentoDto.Descricao = $"Código autorização: {cartao.Cartao.CodigoAutorizacaoTransacao}";
                    recebimentoDto.DescricaoRede = cartao.Cartao.Rede;
                    recebimentoDto.Taxa = cartao.Cartao.TaxaDto;
                    recebimentoDto.PessoaDocumentoFiscalNome = pessoaDto.Nome;
                    recebimentoDto.PessoaDocumentoFiscalReferencia = pessoaDto.Id;
                    recebimentoDto.Pessoa = cartao.Cartao.Pessoa;
                });
                item.EspeciePagamento.ToDo<EspeciePagamentoCarteiraDigitalDto>(carteiraDigital =>
                {
                    recebimentoDto.Descricao = $"Código autorização: {carteiraDigital.TransacaoCarteiraDigital.CodigoAutorizacaoTransacao}";
                    recebimentoDto.DescricaoRede = carteiraDigital.TransacaoCarteiraDigital.Rede;
                    recebimentoDto.Taxa = carteiraDigital.TransacaoCarteiraDigital.TaxaDto;
                    recebimentoDto.PessoaDocumentoFiscalNome = pessoaDto.Nome;
                    recebimentoDto.PessoaDocumentoFiscalReferencia = pessoaDto.Id;
                    recebimentoDto.Pessoa = carteiraDigital.TransacaoCarteiraDigital.Pessoa;
                    // Only the digital-wallet case sets this flag.
                    recebimentoDto.IsCarteiraDigital = true;
                });
            });

            return item;
        }

        #endregion

        /// <summary>
        /// Detaches the same five mobile handlers added on a mobile selection and the selector
        /// handler, and drops any pending transaction before the base class disposes.
        /// </summary>
        public override void Dispose()
        {
            _mobileService.TransacaoCriadaEvent -= MobileServiceOnTransacaoCriadaEvent;
            _mobileService.TransacaoTransacionandoEvent -= MobileServiceOnTransacaoTransacionandoEvent;
            _mobileService.TransacaoCanceladaEvent -= MobileServiceOnTransacaoCanceladaEvent;
            _mobileService.TransacaoConcluidaEvent -= MobileServiceOnTransacaoConcluidaEvent;
            _mobileService.ErroEvent -= MobileServiceOnErroEvent;
            _emPagamento = null;
            Especies.AlterouItemSelecionadoEvent -= EspeciesOnAlterouItemSelecionadoEvent;
            base.Dispose();
        }
    }
}
