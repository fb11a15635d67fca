/*
 * Connects stored movements to a fiscal document service and writes the results back to the
 * movement repository. Efetivation loads movements by id and transmits them in one batch. It then
 * efetivates those that came back authorized, and saves every loaded movement whether the call
 * succeeded or not. AdicionarHistorico routes a history entry by its target situation code to
 * cancellation, inutilization, efetivation or the base class. The situation query asks the service
 * for a status and hands the reply to a chain of handlers, and the first handler that returns a
 * movement decides the result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MelriRa.Application.Core.Projections.MovimentacoesProjection;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Application.Main.Resources;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.ConfiguracoesServidor;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Inutilizacoes;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.SequenciaisMovimentacoes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;
using MelriRa.Domain.Main.Services.MovimentacoesSer;
using MelriRa.Domain.Main.Services.MovimentacoesSer.Interfaces;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Exceptions;
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.Retorno;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Model;
using MelriRa.Infrastructure.Crosscutting.Model.SituacoesMovimentacao;
using MelriRa.Infrastructure.Crosscutting.Service;
using MelriRa.Infrastructure.Crosscutting.Validation;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MongoDB.Bson;

namespace MelriRa.Application.Main.MovimentacoesModulo
{
    public abstract class MovimentacaoDocumentoFiscalEletronicoBaseAppServiceBase : MovimentacaoAppServiceBase
    {
        private readonly IInutilizacaoService _inutilizacaoService;
        private readonly IConfiguracaoServidorRepositoryRead _configuracaoServidorRepositoryRead;
        private readonly IRepositoryWrite<Inutilizacao> _inutilizacaoRepositoryWrite;
        /// <summary>
        /// Protected rather than private, so derived services can call the fiscal document service
        /// directly.
        /// </summary>
        protected readonly IDocumentoFiscalEletronicoService _documentoFiscalEletronicoService;
        private readonly IConsultarSituacaoService _consultarSituacaoService;

        protected MovimentacaoDocumentoFiscalEletronicoBaseAppServiceBase(IProdutoServicoEmpresaRepositoryRead produtoServicoEmpresaRepositoryRead,
            IMovimentacaoRepositoryRead movimentacaoRepositoryRead,
            IMovimentacaoRepositoryWrite movimentacaoRepositoryWrite, ISequenciaMovimentacaoRepositoryWrite sequenciaMovimentacao,
            IDomainService<InutilizacaoService> inutilizacaoService, IConfiguracaoServidorRepositoryRead configuracaoServidorRepositoryRead, IRepositoryWrite<Inutilizacao> inutilizacaoRepositoryWrite,
            IDocumentoFiscalEletronicoService documentoFiscalEletronicoService, IConsultarSituacaoService consultarSituacaoService)
            : base(produtoServicoEmpresaRepositoryRead, movimentacaoRepositoryRead, movimentacaoRepositoryWrite, sequenciaMovimentacao)
        {
            // Only the Instancia of the injected wrapper is kept, not the wrapper itself.
            _inutilizacaoService = inutilizacaoService.Instancia;
            this._configuracaoServidorRepositoryRead = configuracaoServidorRepositoryRead;
            this._inutilizacaoRepositoryWrite = inutilizacaoRepositoryWrite;
            _documentoFiscalEletronicoService = documentoFiscalEletronicoService;
            _consultarSituacaoService = consultarSituacaoService;
        }

        public override MovimentacaoDto EfetivarSync(string id, IUsuarioIdentity usuarioIdentity)
        {
            // The private Efetivar receives this single id as a one-element params array, and only
            // the first projected DTO is used.
            var resultado = Efetivar(usuarioIdentity, id).FirstOrDefault();

            // Item lists are blanked for every type except NFSEletronica, so only that type
            // returns its items from this overload.
            if (resultado.Tipo != TipoMovimentacao.NFSEletronica)
            {
                resultado.Itens = Enumerable.Empty<ItemDtoNull>();
            }

            return resultado;
        }

        public IEnumerable<MovimentacaoDto> EfetivarSync(IEnumerable<MovimentacaoBaseDto> dto, IUsuarioIdentity usuarioIdentity)
        {
            // A null input becomes an empty list, so the non-null assertion passes, and it is the
            // Any check that rejects both null and empty input.
            var converte = dto.ToListEmptyWhenNull();

            AssertionConcern.AssertArgumentNotNull(converte, "dto");
            AssertionConcern.AssertArgumentTrue(converte.Any(), "dto");

            // Only the Id of each DTO is used; the movements themselves are reloaded from the
            // repository.
            return Efetivar(usuarioIdentity, converte.Select(x => x.Id).ToArray());
        }

        public async Task<IEnumerable<MovimentacaoDto>> Efetivar(IEnumerable<MovimentacaoBaseDto> dto, IUsuarioIdentity usuarioIdentity)
        {
            // Runs the synchronous batch on a started task so callers can await it; exceptions
            // from the batch surface at the await.
            var resultado = await Task.Factory.StartNew(() => EfetivarSync(dto, usuarioIdentity));

            return resultado;
        }

        /// <summary>
        ///     Efetiva as movimentações no SEFAZ, modifica seus status e salva no repositório.
        /// </summary>
        /// <param name="usuarioIdentity"></param>
        /// <param name="idsMovimentacao"></param>
        private IEnumerable<MovimentacaoDto> Efetivar(IUsuarioIdentity usuarioIdentity, params string[] idsMovimentacao)
        {
            // Each id is parsed as an ObjectId before the try block, so a malformed id throws
            // before anything is transmitted or saved.
            var movimentacoes = MovimentacaoRepositoryRead.GetIn(x => x.Id, idsMovimentacao.Select(ObjectId.Parse));

            try
            {
                // All movements go to the service in a single call; after it, only those whose
                // Situacao is Autorizado are efetivated, and the rest keep the situation they
                // have.
                _documentoFiscalEletronicoService.Transmitir(movimentacoes.Select(x => x.To<IDocumentoFiscalEletronico>()).ToList(), usuarioIdentity);

                foreach (var movimentacao in movimentacoes.Where(movimentacao => movimentacao.Situacao.Is<Autorizado>()))
                {
                    movimentacao.Efetivar(usuarioIdentity.NomeUsuario);
                }
            }
            catch (Exception ex)
            {
                // On any failure, each loaded movement gets a history entry with the exception
                // message and its current situation code, without changing that situation. The
                // original exception is then rethrown with its stack intact.
                foreach (var movimentacao in movimentacoes)
                {
                    movimentacao.AdicionarHistoricoSemAlterarSituacao(FluentFactory<HistoricoFactory>.Init()
                        .SetarObservacao(string.Format("Um erro inesperado ocorreu: {0}", ex.Message))
                        .SetarNomeUsuario(usuarioIdentity.NomeUsuario)
                        .SetarSituacaoMovimentacao(movimentacao.Situacao.Codigo).Criar());
                }

                throw;
            }
            finally
            {
                // Runs on success and on failure alike, so the error history written in the catch
                // block is saved before the exception reaches the caller.
                MovimentacaoRepositoryWrite.Update(movimentacoes);
            }

            // Reached only when no exception escaped, and projects the same entities that were
            // just saved.
            return MovimentacaoProjection.ProjectedAsCollectionDto(movimentacoes);
        }

        public override async Task<MovimentacaoDto> AdicionarHistorico(HistoricoDto historicoDto, IUsuarioIdentity usuarioIdentity)
        {
            AssertionConcern.AssertArgumentNotNull(historicoDto, "historicoDto");

            // Dispatch on the target code. Cancelado goes to cancellation, Inutilizada to
            // inutilization, and Efetivado efetivates the movement named by
            // MovimentacaoReferencia, ignoring the rest of the DTO. Any other code is handled by
            // the base class.
            if (historicoDto.SituacaoMovimentacao.Codigo == (int)SituacaoMovimentacaoEnum.Cancelado)
            {
                return await CancelarDocumentoFiscalEletronico(historicoDto, usuarioIdentity);
            }

            if (historicoDto.SituacaoMovimentacao.Codigo == (int)SituacaoMovimentacaoEnum.Inutilizada)
            {
                return await InutilizarDocumentoFiscalEletronico(historicoDto, usuarioIdentity);
            }

            return historicoDto.SituacaoMovimentacao.Codigo == (int) SituacaoMovimentacaoEnum.Efetivado
                ? Efetivar(usuarioIdentity, historicoDto.MovimentacaoReferencia).FirstOrDefault()
                : await base.AdicionarHistorico(historicoDto, usuarioIdentity);
        }

        protected async Task<MovimentacaoDto> CancelarDocumentoFiscalEletronico(HistoricoDto historicoDto,
            IUsuarioIdentity usuarioIdentity)
        {
            // The observation must be 15 to 255 characters long and is checked before any lookup
            // or service call; for example, a 9-character text fails here without contacting the
            // service.
            AssertionConcern.AssertArgumentLength(historicoDto.Observacao, 15, 255, string.Format(Messages.exception_Invalido, "Observação"));

            var movimentacao = MovimentacaoRepositoryRead.GetOneBy(x => x.Id, ObjectId.Parse(historicoDto.MovimentacaoReferencia));
            // The cancel request is always sent first; the movement's history is inspected only
            // afterwards.
            var retorno = _documentoFiscalEletronicoService.Cancelar(movimentacao.To<IDocumentoFiscalEletronico>(), usuarioIdentity, historicoDto.Observacao);

            // If the movement's Historico is not a HistoricoRejeicaoEvento, the requested history
            // is added through the base class. When the service returned a result, its protocol
            // and receipt date are copied into the DTO first.
            if (!movimentacao.Historico.Is<HistoricoRejeicaoEvento>())
            {
                if (!retorno.IsNotNull())
                    return await base.AdicionarHistorico(historicoDto, usuarioIdentity);

                historicoDto.ProtocoloAutorizacao = retorno.Protocolo.ToStringEmptyWhenNull();
                historicoDto.DataHoraRegistroEvento = retorno.DataHoraRecibo;

                return await base.AdicionarHistorico(historicoDto, usuarioIdentity);
            }

            // When Historico is a rejection event, the movement is saved as it stands and returned
            // without adding the requested Cancelado history.
            MovimentacaoRepositoryWrite.Update(movimentacao);
            return await Task.Factory.StartNew(() => MovimentacaoProjection.ProjectedAsDto(movimentacao));
        }

        protected async Task<MovimentacaoDto> InutilizarDocumentoFiscalEletronico(HistoricoDto historicoDto, IUsuarioIdentity usuarioIdentity)
        {
            var movimentacao =
                MovimentacaoRepositoryRead.GetOneBy(x => x.Id, ObjectId.Parse(historicoDto.MovimentacaoReferencia)) as DocumentoFiscal;

            // A document with Numero 0 gets the history entry only, and no inutilization request
            // is sent.
            if (movimentacao.Numero == 0)
            {
                return await base.AdicionarHistorico(historicoDto, usuarioIdentity);
            }

            // The inutilization is built from the observation, the movement and the user name,
            // then sent with the server configuration read for this user.
            var inutilizacao = _inutilizacaoService.ObterObjetoInutilizacao(historicoDto.Observacao, movimentacao, usuarioIdentity.NomeUsuario);
            var configuracaoServidor = _configuracaoServidorRepositoryRead.Get(usuarioIdentity); ;
            var inutilizacaoRetorno = _inutilizacaoService.Inutilizar(inutilizacao, configuracaoServidor, usuarioIdentity);
            // The returned inutilization is stored before its situation is checked, so
            // unsuccessful attempts are persisted too. In that case the exception carries the
            // returned motive, and no history is added to the movement.
            _inutilizacaoRepositoryWrite.Add(inutilizacaoRetorno);

            if (inutilizacaoRetorno.Situacao != SituacaoInutilizacao.Inutilizado)
            {
                throw new Exception(inutilizacaoRetorno.Historico.Motivo);
            }

            return await base.AdicionarHistorico(historicoDto, usuarioIdentity);
        }

        #region "Consultar Situacao"

        /// <summary>
        /// Loads the movement by its id string and delegates to the query below; unlike the DTO
        /// overload, it returns the domain entity.
        /// </summary>
        public Movimentacao ConsultarSituacao(string movimentacaoReferencia, IUsuarioIdentity usuarioIdentity)
        {
            var movimentacao = MovimentacaoRepositoryRead.GetOneBy(x => x.Id, ObjectId.Parse(movimentacaoReferencia));
            return ConsultarSituacao(usuarioIdentity, movimentacao);
        }

        public Task<MovimentacaoDto> ConsultarSituacao(MovimentacaoBaseDto dto, IUsuarioIdentity usuarioIdentity)
        {
            var movimentacao = MovimentacaoRepositoryRead.GetOneBy(x => x.Id, ObjectId.Parse(dto.Id));

            // If the caller's access key differs from the stored one, it is set on the loaded
            // movement before querying, so the query uses the caller's key.
            if (movimentacao.To<IDocumentoFiscalEletronico>().ChaveAcesso != dto.ChaveAcesso)
            {
                movimentacao.To<IDocumentoFiscalEletronico>().SetarChaveAcesso(dto.ChaveAcesso);
            }

            var resultado = ConsultarSituacao(usuarioIdentity, movimentacao);

            // The query has already run synchronously at this point; only the projection to a DTO
            // runs on the started task.
            return Task.Factory.StartNew(() => MovimentacaoProjection.ProjectedAsDto(resultado));
        }

        public Movimentacao ConsultarSituacao(IUsuarioIdentity usuarioIdentity, Movimentacao movimentacao)
        {
            var retorno = _documentoFiscalEletronicoService.ConsultarSituacao(movimentacao.To<IDocumentoFiscalEletronico>(),
                usuarioIdentity);

            // Status code 217, when the last history's observation does not contain "539", removes
            // the transmitted history and saves the movement. It then throws
            // ExceptionDuplicidadeSemChaveAcesso. The message names 'Transmitir NFCe' for a
            // NotaFiscalConsumidorEletronica and 'Transmitir NFe' otherwise.
            if (retorno.CodigoStatus == 217 && !movimentacao.Historicos.LastOrDefault().Observacao.Contains("539"))
            {
                movimentacao.RemoverHistoricoTransmitido();
                MovimentacaoRepositoryWrite.Update(movimentacao);

                string tipoDocumento = movimentacao.Is<NotaFiscalConsumidorEletronica>()
                    ? "'Transmitir NFCe'"
                    : "'Transmitir NFe'";

                throw new ExceptionDuplicidadeSemChaveAcesso
                    (string.Format("Documento fiscal eletrônico com chave de acesso {0} não foi transmitida, utilize a opção {1}",
                    movimentacao.To<IDocumentoFiscalEletronico>().ChaveAcesso, tipoDocumento));
            }

            // The reply is replaced by what the duplicate-key handler returns, and that
            // replacement is what every later handler sees.
            retorno = _consultarSituacaoService.TratarDuplicidadeComDiferencaChaveAcesso<IDocumentoFiscalEletronicoService>(_documentoFiscalEletronicoService, 
                usuarioIdentity, retorno, movimentacao);

            // Handlers are tried in order: cancellation, denial, then authorization. The first
            // non-null movement is returned, so a reply taken as a cancellation never reaches the
            // other two.
            var movimentacaoCancelada = _consultarSituacaoService.TratarCancelamento(usuarioIdentity, retorno, movimentacao);

            if (movimentacaoCancelada != null)
            {
                return movimentacaoCancelada;
            }

            var movimentacaoDenegada = _consultarSituacaoService.TratarDenegada(usuarioIdentity, retorno, movimentacao);

            if (movimentacaoDenegada != null)
            {
                return movimentacaoDenegada;
            }

            var movimentacaoAutorizada = _consultarSituacaoService.TratarAutorizada(usuarioIdentity, retorno, movimentacao);

            // When no handler recognises the reply, the exception message carries its status code
            // and motive.
            if (movimentacaoAutorizada == null)
            {
                throw new Exception(string.Format("Retorno da Consulta Situação: {0} - {1}", retorno.CodigoStatus, retorno.Motivo));
            }

            return movimentacaoAutorizada;
        }

        /// <summary>
        ///     Recria o arquivo da NFe com base no xml da Movimentacao.
        /// </summary>
        /// <param name="dto"></param>
        /// <param name="usuarioIdentity"></param>
        public void RecriarXml(MovimentacaoBaseDto dto, IUsuarioIdentity usuarioIdentity)
        {
            // Only dto.Id is used to find the movement.
            var movimentacao = MovimentacaoRepositoryRead.GetOneBy(x => x.Id, ObjectId.Parse(dto.Id));

            var retorno =
                    _documentoFiscalEletronicoService.ConsultarSituacao(movimentacao.To<IDocumentoFiscalEletronico>(),
                                                                         usuarioIdentity);

            // Unlike ConsultarSituacao, status 217 is handled here with no "539" check, and the
            // message always names 'Transmitir NFe'.
            if (retorno.CodigoStatus == 217)
            {
                movimentacao.RemoverHistoricoTransmitido();
                MovimentacaoRepositoryWrite.Update(movimentacao);

                throw new ExceptionDuplicidadeSemChaveAcesso
                (string.Format("Documento fiscal eletrônico com chave de acesso {0} não foi transmitida, utilize a opção 'Transmitir NFe'",
                movimentacao.To<IDocumentoFiscalEletronico>().ChaveAcesso));
            }

            // Any other status goes straight to rebuilding the XML with the flag set to true; the
            // query reply itself is not passed on.
            _consultarSituacaoService.RecriarArquivoXml(usuarioIdentity, movimentacao, true);

        }

        #endregion
    }
}
