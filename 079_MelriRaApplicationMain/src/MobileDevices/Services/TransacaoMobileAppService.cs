/*
 * Exposes payment-transaction operations to a mobile client. It loads a transaction by reference
 * and appends history entries that mark it as in progress, cancelled or concluded. It also
 * attaches card payment data along with the matching card administrator's fee, stores printed
 * receipt lines, and renders base64 print reports for the fiscal document tied to a payment's NSU
 * and authorization code. Apart from Adicionar, every public method runs its synchronous
 * repository work inside Task.Factory.StartNew. Every public method wraps its outcome in ApiData
 * and catches any exception into the Exception message, so callers must inspect that field instead
 * of expecting a throw. The class keeps no mutable state of its own, and nothing here enforces an
 * order between starting, cancelling and concluding a transaction.
 */
namespace MelriRa.Application.Main.MobileDevices.Services
{
    using System;
    using System.Linq;
    using System.Threading.Tasks;
    using Core.Contracts.Cadastros.Pessoas;
    using Core.Contracts.MobileDevices;
    using Core.Contracts.MovimentacoesModulo;
    using Core.Projections.AuxiliaresProjection;
    using Core.Projections.CadastrosProjection.Pessoas;
    using Core.Projections.MovimentacoesProjection;
    using Domain.Core;
    using Domain.Main.Aggregates.AuxiliaresAgg;
    using Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes;
    using Domain.Main.Aggregates.CadastrosAgg.Pessoas;
    using Domain.Main.Aggregates.CadastrosAgg.Pessoas.Juridicas;
    using Domain.Main.Aggregates.CadastrosAgg.Pessoas.Juridicas.Emitentes;
    using Domain.Main.Aggregates.MovimentacoesAgg;
    using Domain.Main.Aggregates.MovimentacoesAgg.Saidas;
    using Domain.Main.Aggregates.MovimentacoesAgg.Transacoes;
    using Domain.Main.Services.MovimentacoesSer.Interfaces;
    using Dto;
    using Dto.Cadastros.Pessoas;
    using Dto.Movimentacoes;
    using Dto.Movimentacoes.PedidosMobile;
    using Infrastructure.Crosscutting;
    using Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Classes.CupomFiscalEletronico;
    using Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal;
    using Infrastructure.Crosscutting.Dto;
    using Infrastructure.Crosscutting.Dto.PedidosMobile;
    using Infrastructure.Crosscutting.Helper;
    using Infrastructure.Crosscutting.Interfaces;
    using Infrastructure.Crosscutting.Model.Transacoes;
    using Infrastructure.Data.Core.Interfaces;

    public class TransacaoMobileAppService : ITransacaoMobileAppService
    {
        private readonly IRepositoryBaseWrite<Transacao> _transacaoRepositoryWrite;
        private readonly IRepositoryRead<Transacao> _transacaoRepositoryRead;
        private readonly IPessoaRepositoryRead _pessoaRepositoryRead;
        private readonly ITransacaoAppService _transacaoAppService;
        /// <summary>
        /// Read only in ObterImpressao, where its habilitation file data decides whether the
        /// issuer's CNPJ is handled through the RegistroVenda print path.
        /// </summary>
        private readonly Habilitacao _habilitacao;
        private readonly IRegistroVendaMobileService _registroVendaMobileService;
        private readonly ICupomFiscalEletronicoMobileService _cupomFiscalEletronicoMobileService;
        private readonly INotaFiscalConsumidorEletronicaMobileService _notaFiscalConsumidorEletronicaMobileService;
        private readonly IMovimentacaoRepositoryRead _movimentacaoRepositoryRead;
        private readonly IConfiguracaoRepositoryRead _configuracaoRepositoryRead;
        private readonly IMovimentacaoSaidaAppService _movimentacaoSaidaAppService;

        public TransacaoMobileAppService
        (
            IRepositoryBaseWrite<Transacao> transacaoRepositoryWrite,
            IRepositoryRead<Transacao> transacaoRepositoryRead,
            IPessoaRepositoryRead pessoaRepositoryRead,
            ITransacaoAppService transacaoAppService,
            Habilitacao habilitacao,
            IRegistroVendaMobileService registroVendaMobileService,
            INotaFiscalConsumidorEletronicaMobileService notaFiscalConsumidorEletronicaMobileService,
            IMovimentacaoRepositoryRead movimentacaoRepositoryRead,
            IConfiguracaoRepositoryRead configuracaoRepositoryRead,
            IMovimentacaoSaidaAppService movimentacaoSaidaAppService,
            ICupomFiscalEletronicoMobileService cupomFiscalEletronicoMobileService
        )
        {
            this._transacaoRepositoryWrite = transacaoRepositoryWrite;
            this._transacaoRepositoryRead = transacaoRepositoryRead;
            this._pessoaRepositoryRead = pessoaRepositoryRead;
            this._transacaoAppService = transacaoAppService;
            this._habilitacao = habilitacao;
            this._registroVendaMobileService = registroVendaMobileService;
            this._notaFiscalConsumidorEletronicaMobileService = notaFiscalConsumidorEletronicaMobileService;
            this._movimentacaoRepositoryRead = movimentacaoRepositoryRead;
            this._configuracaoRepositoryRead = configuracaoRepositoryRead;
            this._movimentacaoSaidaAppService = movimentacaoSaidaAppService;
            this._cupomFiscalEletronicoMobileService = cupomFiscalEletronicoMobileService;
        }

        /// <summary>
        /// Marks a transaction as in progress by appending a Transacionando history entry that
        /// records the user name and an observation, then persists the whole aggregate with Update.
        /// On any failure Data keeps its default false and Exception carries the message.
        /// </summary>
        public async Task<ApiData<bool>> Transacionar(string transacaoReferencia, IUsuarioIdentity usuarioIdentity)
        {
            // The lookup and update are synchronous, so they run on a pool thread through StartNew
            // and the returned task is awaited to unwrap the ApiData.
            return await Task.Factory.StartNew(() =>
            {
                var result = new ApiData<bool>();

                try
                {
                    var transacao = this._transacaoRepositoryRead.GetById(HelperObjectId.TryParseReferencia(transacaoReferencia));

                    // A missing transaction is raised as an exception so the shared catch reports
                    // it as a message rather than the caller receiving a null.
                    if (transacao.IsNull())
                    {
                        throw new Exception("Nenhuma transação localizada.");
                    }

                    transacao.AdicionarHistorico
                        (
                            FluentFactory<HistoricoTransacaoFactory>.Init()
                            .SetarSituacaoTransacao(new Transacionando())
                            .SetarNomeUsuario(usuarioIdentity.NomeUsuario)
                            .SetarObservacao("Transação iniciada")
                            .Criar()
                        );

                    this._transacaoRepositoryWrite.Update(transacao);
                    result.Data = true;
                }
                catch (Exception exception)
                {
                    result.Exception = exception.Message;
                }

                return result;
            });
        }

        /// <summary>
        /// Returns one transaction matching the awaiting-situation specification, projected to the
        /// mobile DTO. No PDV filter is applied, so when several are awaiting, which one comes back
        /// depends on the repository's FindOne.
        /// </summary>
        public async Task<ApiData<TransacaoMobileDto>> ObterTransacao()
        {
            return await Task.Factory.StartNew(() =>
            {
                var result = new ApiData<TransacaoMobileDto>();

                try
                {
                    var transacao = this._transacaoRepositoryRead.FindOne(TransacaoSpecification.PorSituacaoTransacaoAguardando());

                    if (transacao.IsNull())
                    {
                        throw new Exception("Nenhuma transação localizada.");
                    }

                    result.Data = TransacaoProjection.ProjectedAsTransacaoMobileDto(transacao);
                }
                catch (Exception exception)
                {
                    result.Exception = exception.Message;
                }

                return result;
            });
        }

        /// <summary>
        /// Same as ObterTransacao, but the awaiting specification is narrowed to the PDV number
        /// given as text and converted with ToInt.
        /// </summary>
        public async Task<ApiData<TransacaoMobileDto>> ObterTransacaoPorNumeroPdv(string numeroPdv)
        {
            return await Task.Factory.StartNew(() =>
            {
                var result = new ApiData<TransacaoMobileDto>();

                try
                {
                    var transacao = this._transacaoRepositoryRead.FindOne
                        (
                            TransacaoSpecification.PorNumeroPdv
                                (TransacaoSpecification.PorSituacaoTransacaoAguardando(), numeroPdv.ToInt())
                        );

                    if (transacao.IsNull())
                    {
                        throw new Exception("Nenhuma transação localizada.");
                    }

                    result.Data = TransacaoProjection.ProjectedAsTransacaoMobileDto(transacao);
                }
                catch (Exception exception)
                {
                    result.Exception = exception.Message;
                }

                return result;
            });
        }

        /// <summary>
        /// Records cancellation the same way Transacionar records its start, but with a Cancelada
        /// situation. The current situation is not checked first, so a history entry is appended
        /// whatever state the transaction is in.
        /// </summary>
        public async Task<ApiData<bool>> Cancelar(string transacaoReferencia, IUsuarioIdentity usuarioIdentity)
        {
            return await Task.Factory.StartNew(() =>
            {
                var result = new ApiData<bool>();

                try
                {
                    var transacao = this._transacaoRepositoryRead.GetById(HelperObjectId.TryParseReferencia(transacaoReferencia));

                    if (transacao.IsNull())
                    {
                        throw new Exception("Nenhuma transação localizada.");
                    }

                    transacao.AdicionarHistorico
                        (
                            FluentFactory<HistoricoTransacaoFactory>.Init()
                            .SetarSituacaoTransacao(new Cancelada())
                            .SetarNomeUsuario(usuarioIdentity.NomeUsuario)
                            .SetarObservacao("Transação cancelada através do mobile")
                            .Criar()
                        );

                    this._transacaoRepositoryWrite.Update(transacao);
                    result.Data = true;
                }
                catch (Exception exception)
                {
                    result.Exception = exception.Message;
                }

                return result;
            });
        }

        /// <summary>
        /// Concludes a transaction from the mobile DTO. It appends a Concluida history entry,
        /// resolves the card administrator, and looks up its fee. It then copies the administrator
        /// and fee into the DTO's payment, converts that payment into the domain payment and saves
        /// both changes in a single Update.
        /// </summary>
        public async Task<ApiData<bool>> Concluir(TransacaoMobileDto dto, IUsuarioIdentity usuarioIdentity)
        {
            return await Task.Factory.StartNew(() =>
            {
                var result = new ApiData<bool>();

                try
                {
                    var transacao = this._transacaoRepositoryRead.GetById(HelperObjectId.TryParseReferencia(dto.Id));

                    if (transacao.IsNull())
                    {
                        throw new Exception("Nenhuma transação localizada.");
                    }

                    transacao.AdicionarHistorico
                        (
                            FluentFactory<HistoricoTransacaoFactory>.Init()
                            .SetarSituacaoTransacao(new Concluida())
                            .SetarNomeUsuario(usuarioIdentity.NomeUsuario)
                            .SetarObservacao("Transação aprovada e concluída através do mobile")
                            .Criar()
                        );

                    // The network name and administrator reference sent by the device drive the
                    // selection rules in RetornarAdministradoraCartao.
                    var pessoa = this.RetornarAdministradoraCartao(dto.PagamentoTransacao.Rede, dto.PagamentoTransacao.AdministradoraCartaoReferencia);

                    // Stays null unless the callback below assigns it, which is why the projection
                    // further down falls back to an empty TaxaDto.
                    Taxa taxa = null;

                    pessoa.ToDo<Juridica>(juridica =>
                    {
                        // The fee is looked up by network, a debit-or-wallet flag and the
                        // installment count. A digital-wallet payment is priced as debit, so a
                        // credit flag with IsCarteiraDigital true still asks for the debit rate.
                        taxa = juridica.AdministradoraCartao.ObterTaxa(dto.PagamentoTransacao.Rede, dto.PagamentoTransacao.Debito || dto.PagamentoTransacao.IsCarteiraDigital, dto.PagamentoTransacao.QtdParcelas);
                    });

                    // The DTO must be filled with the person and fee before Morfar runs, because
                    // Morfar builds the domain payment from the DTO as it stands at that moment.
                    dto.PagamentoTransacao.Pessoa = PessoaProjection.ProjectedAsDto(pessoa);
                    dto.PagamentoTransacao.Taxa = taxa?.ProjectedAsDto() ?? new TaxaDto();
                    transacao.AdicionarPagamentoTransacao(dto.PagamentoTransacao.Morfar());

                    // History and payment are persisted together, so a failure before this line
                    // leaves neither change stored.
                    this._transacaoRepositoryWrite.Update(transacao);

                    result.Data = true;
                }
                catch (Exception exception)
                {
                    result.Exception = exception.Message;
                }

                return result;
            });
        }

        /// <summary>
        /// Picks the active card administrator for a payment. With more than one active candidate,
        /// the referenced id wins, then the first whose Redes contains the upper-cased network.
        /// Example: three administrators and an unknown reference with rede "cielo" select the
        /// first one listing "CIELO", and with no such entry the last one is used. A single
        /// candidate skips both checks and is returned directly, while none yields null.
        /// </summary>
        private Pessoa RetornarAdministradoraCartao(string rede, string administradoraCartaoReferencia)
        {
            var administradorasCartoes = this._pessoaRepositoryRead.Find(PessoaSpecifications.AdministradoraCartao(EntitySpecification<Pessoa>.Ativo()));

            Pessoa administradoraCartao = null;

            // The id and network rules apply only when there is a real choice. With exactly one
            // active administrator, LastOrDefault below returns it regardless of the reference or
            // network sent.
            if (administradorasCartoes.Count() > 1)
            {
                administradoraCartao = administradorasCartoes.FirstOrDefault(x => x.Id.Equals(HelperObjectId.TryParseReferencia(administradoraCartaoReferencia)));

                if (administradoraCartao.IsNull())
                {
                    // Each candidate is cast to Juridica here to reach its AdministradoraCartao
                    // network list.
                    administradoraCartao = administradorasCartoes.FirstOrDefault(x => ((Juridica)x).AdministradoraCartao.Redes.Contains(rede.ToUpper()));
                }
            }

            return administradoraCartao ?? administradorasCartoes.LastOrDefault();
        }

        /// <summary>
        /// Creates a transaction through the transaction app service and returns its id. Unlike the
        /// other methods it awaits the service directly instead of using StartNew.
        /// </summary>
        public async Task<ApiData<string>> Adicionar(AdicionarTransacaoDto adicionarTransacaoDto, IUsuarioIdentity usuarioIdentity)
        {
            var result = new ApiData<string>();

            try
            {
                // Only PDV number, value, self-service flag and payment type are forwarded. The
                // payment type is turned into a string that is empty when the input is null.
                var transacaoDto = new TransacaoDto
                {
                    NumeroPdv = adicionarTransacaoDto.NumeroPdv,
                    Valor = adicionarTransacaoDto.Valor,
                    IsFromAutoatendimento = adicionarTransacaoDto.IsFromAutoatendimento,
                    TipoPagamento = adicionarTransacaoDto.TipoPagamento.ToStringEmptyWhenNull(),
                };

                var retorno = await this._transacaoAppService.Adicionar(transacaoDto, usuarioIdentity);

                // A null result or the TransacaoDtoNull null-object both leave Data null with no
                // Exception, so an empty Data without an error message also means nothing was
                // created.
                if (retorno.IsNotNull() && retorno.IsNot<TransacaoDtoNull>())
                {
                    result.Data = retorno.Id;
                }
            }
            catch (Exception exception)
            {
                result.Exception = exception.Message;
            }

            return result;
        }

        /// <summary>
        /// Returns the transaction's current situation as a code and description pair for polling
        /// from the device.
        /// </summary>
        public async Task<ApiData<CodigoDescricaoDto>> ObterStatus(string id)
        {
            return await Task.Factory.StartNew(() =>
            {
                var result = new ApiData<CodigoDescricaoDto>();

                try
                {
                    var transacao = this._transacaoRepositoryRead.GetById(HelperObjectId.TryParseReferencia(id));

                    if (transacao.IsNull())
                    {
                        throw new Exception("Nenhuma transação localizada.");
                    }

                    result.Data = transacao.Situacao.ProjectedAsDto();
                }
                catch (Exception exception)
                {
                    result.Exception = exception.Message;
                }

                return result;
            });
        }

        /// <summary>
        /// Stores the receipt text the device printed, split into lines, on the transaction and
        /// persists it.
        /// </summary>
        public async Task<ApiData<bool>> SalvarImpressoComprovante(ImpressoComprovanteMobileDto impressoComprovante)
        {
            return await Task.Factory.StartNew(() =>
            {
                var result = new ApiData<bool>();

                try
                {
                    var transacao = this._transacaoRepositoryRead.GetById(HelperObjectId.TryParseReferencia(impressoComprovante.TransacaoReferencia));

                    if (transacao.IsNull())
                    {
                        throw new Exception("Nenhuma transação localizada.");
                    }

                    // The split uses Environment.NewLine exactly, so text whose line breaks differ
                    // from the server's newline stays as one element. StringSplitOptions.None
                    // keeps blank lines, which preserves the receipt's spacing.
                    transacao.AdicionarImpressoComprovante(impressoComprovante.ImpressoComprovante.Split(new[] { Environment.NewLine }, StringSplitOptions.None));

                    this._transacaoRepositoryWrite.Update(transacao);

                    result.Data = true;
                }
                catch (Exception exception)
                {
                    result.Exception = exception.Message;
                }

                return result;
            });
        }

        /// <summary>
        /// Builds a base64 print report for the sale linked to a card payment, found by NSU and
        /// authorization code. The issuer is the user's company, and the document type is chosen in
        /// order: CF-e when the point of sale has any SAT, then RegistroVenda when the CNPJ
        /// qualifies through the habilitation data, and NFC-e otherwise.
        /// </summary>
        public async Task<ApiData<Impressao>> ObterImpressao(ObterImpressaoMobileDto obterImpressaoMobileDto, IUsuarioIdentity usuarioIdentity)
        {
            return await Task.Factory.StartNew(() =>
            {
                var result = new ApiData<Impressao>();

                try
                {
                    // The company person is read through an `as Emitente` cast, and its
                    // PontoDeVenda and CpfCnpj are used to choose the branch below.
                    var emitente = this._pessoaRepositoryRead.GetById(HelperObjectId.TryParseReferencia(usuarioIdentity.IdEmpresa)) as Emitente;

                    // The configuration is loaded up front, but only the NFC-e rendering uses it.
                    var configuracao = this._configuracaoRepositoryRead.Get(usuarioIdentity.IdEmpresa);

                    var impressao = new Impressao();

                    if (emitente.PontoDeVenda.Sats.Any())
                    {
                        var movimentacao = this._movimentacaoRepositoryRead.FindOne(MovimentacaoSpecification.PorCupomFiscalEletronicoENsuECodigoAutorizacaoTransacao(obterImpressaoMobileDto.Nsu, obterImpressaoMobileDto.CodigoAutorizacaoTransacao));

                        // The SAT branch obtains the stored CF-e XML text through the
                        // outgoing-movement app service and projects it to a CFe DTO before
                        // rendering.
                        var cupom = this._movimentacaoSaidaAppService.ObterXmlTextoSatImpressao(movimentacao.Id.ToString(), usuarioIdentity).ProjectedAsCFeDto();

                        impressao.RelatorioBase64 = this._cupomFiscalEletronicoMobileService.ObterImpressoBase64(cupom, emitente, obterImpressaoMobileDto.LarguraImpressoMobile);
                    }
                    else if (this._habilitacao.DadosArquivoHabilitacao.IsMeiPorCnpj(emitente.CpfCnpj))
                    {
                        var movimentacao = this._movimentacaoRepositoryRead
                            .FindOne(MovimentacaoSpecification.PorRegistroVendaENsuECodigoAutorizacaoTransacao(obterImpressaoMobileDto.Nsu, obterImpressaoMobileDto.CodigoAutorizacaoTransacao));

                        if (movimentacao.IsNull())
                        {
                            throw new Exception("Movimentação não localizada");
                        }

                        // The found movement is cast to RegistroVenda because the specification
                        // only matches movements of that kind.
                        impressao.RelatorioBase64 = this._registroVendaMobileService.ObterImpressoBase64(emitente, (RegistroVenda)movimentacao, obterImpressaoMobileDto.LarguraImpressoMobile);
                    }
                    else
                    {
                        var movimentacao = this._movimentacaoRepositoryRead
                            .FindOne
                            (
                                MovimentacaoSpecification.PorNotaFiscalConsumidorEletronicaENsuECodigoAutorizacaoTransacao(obterImpressaoMobileDto.Nsu, obterImpressaoMobileDto.CodigoAutorizacaoTransacao)
                            );

                        if (movimentacao.IsNull())
                        {
                            throw new Exception("Movimentação não localizada");
                        }

                        // The NFC-e print needs the processed NFe document, so it is rebuilt from
                        // the movement first and then rendered with the configuration, the issuer
                        // and the device's print width.
                        var notaFiscal = this._notaFiscalConsumidorEletronicaMobileService.ObterNFeProc((NotaFiscalConsumidorEletronica)movimentacao);
                        impressao.RelatorioBase64 = this._notaFiscalConsumidorEletronicaMobileService.ObterImpressoBase64(notaFiscal, configuracao, emitente, obterImpressaoMobileDto.LarguraImpressoMobile);
                    }

                    result.Data = impressao;
                }
                catch (Exception exception)
                {
                    result.Exception = exception.Message;
                }

                return result;
            });
        }

        /// <summary>
        /// Returns the full transaction DTO by id. The not-found check is applied to the projection
        /// result rather than to the entity, so the error message is raised when the projection
        /// yields null.
        /// </summary>
        public async Task<ApiData<TransacaoDto>> ObterPorIdTransacao(string id)
        {
            return await Task.Factory.StartNew(() =>
            {
                var result = new ApiData<TransacaoDto>();

                try
                {
                    var transacao = this._transacaoRepositoryRead.GetById(HelperObjectId.TryParseReferencia(id));

                    var transacaoDto = transacao.ProjectedAsDto();

                    if (transacaoDto.IsNull())
                    {
                        throw new Exception("Nenhuma transação localizada.");
                    }

                    result.Data = transacaoDto;
                }
                catch (Exception exception)
                {
                    result.Exception = exception.Message;
                }

                return result;
            });
        }
    }
}
