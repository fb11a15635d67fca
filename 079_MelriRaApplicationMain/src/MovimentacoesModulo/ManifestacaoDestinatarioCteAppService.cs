/*
 * Application service that works with recipient manifestation records
 * (ManifestacaoDestinatarioCte) for the signed-in user's company, identified by
 * usuarioIdentity.IdEmpresa. It pages stored records filtered by situation, history and optionally
 * a date range. It fetches documents issued to the company through
 * IManifestacaoDestinatarioCteService and moves the company's SequenciaUltimoNSUCTe counter after
 * each manifestation it builds, and it can reset that counter to zero. It also sends disagreement
 * or cancel-disagreement events, records the answer as history before saving, and checks whether
 * an access key already belongs to a CTRC movement.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MelriRa.Application.Core.Contracts.CadastrosModulo;
using MelriRa.Application.Core.Projections;
using MelriRa.Application.Core.Projections.MovimentacoesProjection.Entradas.ManifestacoesDestinatarioCte;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Domain.Core;
using MelriRa.Domain.Core.DomainService;
using MelriRa.Domain.Core.Events;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.ConfiguracoesServidor;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.SequenciaisMovimentacoes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Entradas.CsTRCs;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Entradas.ManifestacoesDestinatarioCte;
using MelriRa.Domain.Main.Events.MovimentacoesEv;
using MelriRa.Domain.Main.Services.MovimentacoesSer.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.DocumentosResumidos;
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.Retorno;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Model.SituacoesManifestacoesDestinatarioCte;
using MelriRa.Infrastructure.Crosscutting.Validation;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MongoDB.Bson;

namespace MelriRa.Application.Main.MovimentacoesModulo
{
    /// <summary>
    /// Keeps no state beyond the injected domain service and repositories, so each call reads
    /// current data from the repositories.
    /// </summary>
    public class ManifestacaoDestinatarioCteAppService : IManifestacaoDestinatarioCteAppService, IPesquisaAvancadaAppService
    {
        /// <summary>
        /// Does the outward work: listing documents for the company's CNPJ, building manifestations
        /// from them and sending the two kinds of events.
        /// </summary>
        private readonly IManifestacaoDestinatarioCteService _manifestacaoDestinatarioCteService;
        private readonly IPessoaRepositoryRead _pessoaRepositoryRead;
        private readonly IConfiguracaoServidorRepositoryRead _configuracaoServidorRepositoryRead;
        private readonly IRepositoryRead<ManifestacaoDestinatarioCte> _manifestacaoDestinatarioCteRepositoryRead;
        private readonly IRepositoryWrite<ManifestacaoDestinatarioCte> _manifestacaoDestinatarioCteRepositoryWrite;
        private readonly IRepositoryRead<UltimaConsultaManifestacaoDestinatarioCte> _ultimaConsultaManifestacaoDestinatarioCteRepositoryRead;
        private readonly IRepositoryWrite<UltimaConsultaManifestacaoDestinatarioCte> _ultimaConsultaManifestacaoDestinatarioCteRepositoryWrite;
        /// <summary>
        /// The read and write sequence repositories are used together to load and then store the
        /// per-company SequenciaUltimoNSUCTe counter.
        /// </summary>
        private readonly ISequenciaMovimentacaoRepositoryRead _sequenciaMovimentacaoRepositoryRead;
        private readonly ISequenciaMovimentacaoRepositoryWrite _sequenciaMovimentacaoRepositoryWrite;
        /// <summary>
        /// Used only by VerificarCteJaCadastradoPorChaveAcesso.
        /// </summary>
        private readonly IMovimentacaoCtrcRepositoryRead _movimentacaoCtrcRepositoryRead;

        public ManifestacaoDestinatarioCteAppService(
            IManifestacaoDestinatarioCteService manifestacaoDestinatarioCteService,
            IPessoaRepositoryRead pessoaRepositoryRead,
            IConfiguracaoServidorRepositoryRead configuracaoServidorRepositoryRead,
            IRepositoryRead<ManifestacaoDestinatarioCte> manifestacaoDestinatarioCteRepositoryRead,
            IRepositoryWrite<ManifestacaoDestinatarioCte> manifestacaoDestinatarioCteRepositoryWrite,
            IRepositoryRead<UltimaConsultaManifestacaoDestinatarioCte> ultimaConsultaManifestacaoDestinatarioCteRepositoryRead,
            IRepositoryWrite<UltimaConsultaManifestacaoDestinatarioCte> ultimaConsultaManifestacaoDestinatarioCteRepositoryWrite,
            ISequenciaMovimentacaoRepositoryRead sequenciaMovimentacaoRepositoryRead,
            ISequenciaMovimentacaoRepositoryWrite sequenciaMovimentacaoRepositoryWrite,
            IMovimentacaoCtrcRepositoryRead movimentacaoCtrcRepositoryRead)
        {
            _manifestacaoDestinatarioCteService = manifestacaoDestinatarioCteService;
            _pessoaRepositoryRead = pessoaRepositoryRead;
            _configuracaoServidorRepositoryRead = configuracaoServidorRepositoryRead;
            _manifestacaoDestinatarioCteRepositoryRead = manifestacaoDestinatarioCteRepositoryRead;
            _manifestacaoDestinatarioCteRepositoryWrite = manifestacaoDestinatarioCteRepositoryWrite;
            _ultimaConsultaManifestacaoDestinatarioCteRepositoryRead = ultimaConsultaManifestacaoDestinatarioCteRepositoryRead;
            _ultimaConsultaManifestacaoDestinatarioCteRepositoryWrite = ultimaConsultaManifestacaoDestinatarioCteRepositoryWrite;
            _sequenciaMovimentacaoRepositoryRead = sequenciaMovimentacaoRepositoryRead;
            _sequenciaMovimentacaoRepositoryWrite = sequenciaMovimentacaoRepositoryWrite;
            _movimentacaoCtrcRepositoryRead = movimentacaoCtrcRepositoryRead;
        }

        /// <summary>
        /// pesquisaDto.Informacao must hold a PesquisaManifestacaoDestinatarioCteDto; the 'as' cast
        /// otherwise yields null and the next line throws NullReferenceException. The filter is
        /// built inside out: company plus situation first, then history, then the date range read
        /// as tipoData says. The inner DTO's own Informacao goes to Find with the filter, and rows
        /// come back newest DataHoraEmissao first, paged by Pagina and Tamanho.
        /// </summary>
        public async Task<PaginaEntityDto> PesquisarAvancado(PesquisaDto pesquisaDto, IUsuarioIdentity usuarioIdentity)
        {
            var pesquisaManifestacaoDestinatarioCteDto = pesquisaDto.Informacao as PesquisaManifestacaoDestinatarioCteDto;
            // Situation and history codes both go through the same
            // SituacoesManifestacaoDestinatarioCte lookup; only the resolved Codigo values reach
            // the specifications.
            var situacaoManifestacaoDestinatarioCte = SituacoesManifestacaoDestinatarioCte.ObterPorCodigo(pesquisaManifestacaoDestinatarioCteDto.Situacao.Codigo);
            var situacaoManifestacaoDestinatario = SituacoesManifestacaoDestinatarioCte.ObterPorCodigo(pesquisaManifestacaoDestinatarioCteDto.Historico.Codigo);
            var tipoData = pesquisaManifestacaoDestinatarioCteDto.TipoData;

            var resultadoBusca = await _manifestacaoDestinatarioCteRepositoryRead.Find(
                ManifestacaoDestinatarioCteSpecification.PorTipoData(
                    ManifestacaoDestinatarioCteSpecification.PorSituacaoHistorico(
                        ManifestacaoDestinatarioCteSpecification.PorSituacaoEEmpresa(situacaoManifestacaoDestinatarioCte.Codigo, usuarioIdentity.IdEmpresa),
                        situacaoManifestacaoDestinatario.Codigo),
                    pesquisaManifestacaoDestinatarioCteDto.DataHoraInicial,
                    pesquisaManifestacaoDestinatarioCteDto.DataHoraFinal,
                    tipoData
                ),
                pesquisaManifestacaoDestinatarioCteDto.Informacao,
                pesquisaDto.Pagina,
                (int)pesquisaDto.Tamanho,
                SortType.Descending,
                movimentacao => movimentacao.DataHoraEmissao);

            return PaginaProjection.ProjectedAsDto(resultadoBusca, ManifestacaoDestinatarioCteProjection.ProjectedAsCollectionDto(resultadoBusca.Lista));
        }

        /// <summary>
        /// Same search as PesquisarAvancado without the date-range layer, so tipoData and the start
        /// and end times in the DTO are ignored here.
        /// </summary>
        public async Task<PaginaEntityDto> PesquisarManifestacoesDestinatarioCteAsync(PesquisaDto pesquisaDto, IUsuarioIdentity usuarioIdentity)
        {
            var pesquisaManifestacaoDestinatarioCteDto = pesquisaDto.Informacao as PesquisaManifestacaoDestinatarioCteDto;
            var situacaoManifestacaoDestinatarioCte = SituacoesManifestacaoDestinatarioCte.ObterPorCodigo(pesquisaManifestacaoDestinatarioCteDto.Situacao.Codigo);
            var situacaoManifestacaoDestinatario = SituacoesManifestacaoDestinatarioCte.ObterPorCodigo(pesquisaManifestacaoDestinatarioCteDto.Historico.Codigo);

            var resultadoBusca = await _manifestacaoDestinatarioCteRepositoryRead.Find(
                ManifestacaoDestinatarioCteSpecification.PorSituacaoHistorico(
                    ManifestacaoDestinatarioCteSpecification.PorSituacaoEEmpresa(situacaoManifestacaoDestinatarioCte.Codigo, usuarioIdentity.IdEmpresa),
                    situacaoManifestacaoDestinatario.Codigo),
                pesquisaManifestacaoDestinatarioCteDto.Informacao,
                pesquisaDto.Pagina,
                (int)pesquisaDto.Tamanho,
                SortType.Descending,
                movimentacao => movimentacao.DataHoraEmissao);

            return PaginaProjection.ProjectedAsDto(resultadoBusca, ManifestacaoDestinatarioCteProjection.ProjectedAsCollectionDto(resultadoBusca.Lista));
        }

        /// <summary>
        /// Loads the company by IdEmpresa and asks the domain service for the documents issued to
        /// it. Each document is then turned into a manifestation, and the NSU counter is moved for
        /// every one that comes back. The returned list is the service's documents, not the
        /// manifestations built from them.
        /// </summary>
        public async Task<IEnumerable<ManifestacaoDestinatarioCteDto>> ConsultarDocumentos(IUsuarioIdentity usuarioIdentity)
        {
            var empresa = _pessoaRepositoryRead.GetOneBy(x => x.Id, ObjectId.Parse(usuarioIdentity.IdEmpresa));
            var documentosConsultados = await _manifestacaoDestinatarioCteService.ListarDocumentosEmitidosParaEmpresaCnpjAsync(empresa);

            // Reloads the company's SequenciaUltimoNSUCTe on every call and overwrites its counter
            // with this result's Nsu. Results are handled in list order, so the stored value ends
            // at the Nsu of the last non-null result, not the largest: results with Nsu "15" then
            // "12" leave the counter at 12.
            Action<ManifestacaoDestinatarioCte> persistir =
                resultado =>
                {
                    // GERENCIA A ULTIMO_NSU
                    var ultimoNsu =
                        (SequenciaUltimoNSUCTe)
                            _sequenciaMovimentacaoRepositoryRead.ObterPorEmpresa<SequenciaUltimoNSUCTe>(
                                HelperObjectId.TryParseReferencia(usuarioIdentity.IdEmpresa));

                    // Nsu is held as a string, so it is parsed to a 64-bit integer before the
                    // counter is set.
                    ultimoNsu.SetarContador(Int64Parser.Parse(resultado.Nsu));
                    _sequenciaMovimentacaoRepositoryWrite.Update(ultimoNsu);
                };

            // This check guards only the validation and persistence steps below.
            if (documentosConsultados != null)
            {
                // PodeAdicionarCte runs for every access key before any manifestation is built.
                // Its return value is not used, so any exception it raises stops the batch before
                // the counter is touched.
                documentosConsultados.Select(x => x.ChaveAcesso).ToList().ForEach(chaveAcesso => ManifestacaoDestinatarioCte.PodeAdicionarCte(_manifestacaoDestinatarioCteRepositoryRead, chaveAcesso));
                // ToList runs BuscarManifestacaoDestinatario for every document, with the company
                // and user name, before ForEach begins. Null results are skipped, so they never
                // move the counter.
                documentosConsultados.Select(documento => _manifestacaoDestinatarioCteService.BuscarManifestacaoDestinatario(empresa, usuarioIdentity.NomeUsuario, documento)).ToList().ForEach(resultado => { if (HelperObject.IsNotNull(resultado)) { persistir(resultado); } });
            }

            // Sorts the fetched documents newest emission first and projects them to DTOs on a
            // thread-pool task.
            return await Task.Factory.StartNew(() =>
                ManifestacaoDestinatarioCteProjection.ProjectedAsCollectionDto(
                    documentosConsultados.OrderByDescending(d => d.DataHoraEmissao)));
        }

        /// <summary>
        /// Resets the company's SequenciaUltimoNSUCTe counter to 0, the same sequence
        /// ConsultarDocumentos moves. If the repository returns null or another type, the 'as' cast
        /// gives null and SetarContador throws.
        /// </summary>
        public void ZerarNsuNfe(IUsuarioIdentity usuarioIdentity)
        {
            var ultimoNsu =
                _sequenciaMovimentacaoRepositoryRead.ObterPorEmpresa<SequenciaUltimoNSUCTe>(
                    HelperObjectId.TryParseReferencia(usuarioIdentity.IdEmpresa)) as SequenciaUltimoNSUCTe;

            ultimoNsu.SetarContador(0);
            _sequenciaMovimentacaoRepositoryWrite.Update(ultimoNsu);
        }

        /// <summary>
        /// Chooses the event by historico.Situacao.Codigo: 1 sends a disagreement, 2 cancels one.
        /// Any other code returns null without loading, sending or saving anything. The chosen
        /// sender is synchronous and is wrapped in Task.Factory.StartNew.
        /// </summary>
        public async Task<ManifestacaoDestinatarioCteDto> AdicionarHistoricoAsync(HistoricoManifestacaoDestinatarioCteDto historico, IUsuarioIdentity usuarioIdentity)
        {
            AssertionConcern.AssertArgumentNotNull(historico, "historico");
            switch (historico.Situacao.Codigo)
            {
                case 1: // ServicoEmDesacordo
                    return await Task.Factory.StartNew(() => EnviarManifestacaoDestinatarioDesacordo(historico, usuarioIdentity));
                case 2: // CancelarServicoEmDesacordo
                    return await Task.Factory.StartNew(() => EnviarManifestacaoDestinatarioCancelamentoDesacordo(historico, usuarioIdentity));
                default:
                    return null;
            }
        }

        /// <summary>
        /// Loads the company, the server configuration and the manifestation named by
        /// historico.ManifestacaoDestinatarioReferencia, then sends the event for the
        /// manifestation's access key. The service's answer is written into the manifestation's
        /// history and saved, whether the event was authorized or rejected.
        /// </summary>
        private ManifestacaoDestinatarioCteDto EnviarManifestacaoDestinatarioDesacordo(HistoricoManifestacaoDestinatarioCteDto historico, IUsuarioIdentity usuarioIdentity)
        {
            var empresa = _pessoaRepositoryRead.GetOneBy(x => x.Id, ObjectId.Parse(usuarioIdentity.IdEmpresa));
            var configuracaoServidor = _configuracaoServidorRepositoryRead.Get(usuarioIdentity);

            var manifestacaoDestinatarioCte = _manifestacaoDestinatarioCteRepositoryRead.GetOneBy(x => x.Id, ObjectId.Parse(historico.ManifestacaoDestinatarioReferencia));

            var retorno = _manifestacaoDestinatarioCteService.EnviarManifestacaoDestinatarioDesacordo(empresa, manifestacaoDestinatarioCte.ChaveAcesso, HistoricoManifestacaoDestinatarioCteProjection.Morfar(historico), configuracaoServidor);

            // The description is status, a dash and the reason, plus the user's Observacao on a
            // new line when there is one: status 7, reason "R" and observation "O" give "7-R\nO".
            var descricao = string.Format("{0}-{1}", retorno.CodigoStatus, retorno.DescricaoMotivo);
            if (!string.IsNullOrEmpty(historico.Observacao))
            {
                descricao += string.Format("\n{0}", historico.Observacao);
            }

            // An authorized event adds a ServicoEmDesacordo entry carrying the protocol number.
            // Otherwise a Rejeitado entry is added through the method that leaves the situation as
            // it was, and no protocol number is stored.
            if (retorno.EventoAutorizado)
            {
                manifestacaoDestinatarioCte.AdicionarHistorico(new ServicoEmDesacordo(), usuarioIdentity.NomeUsuario, retorno.DataHoraEvento, descricao, retorno.NumeroProtocolo);
            }
            else
            {
                manifestacaoDestinatarioCte.AdicionarHistoricoSemAlterarSituacao(
                                                                                new Rejeitado(),
                                                                                usuarioIdentity.NomeUsuario,
                                                                                retorno.DataHoraEvento == DateTime.MinValue ? DateTime.Now : retorno.DataHoraEvento,
                                                                                descricao);
            }

            // Runs in both branches, so rejected attempts also stay in the saved history.
            _manifestacaoDestinatarioCteRepositoryWrite.Update(manifestacaoDestinatarioCte);

            return ManifestacaoDestinatarioCteProjection.ProjectedAsDto(manifestacaoDestinatarioCte);
        }

        /// <summary>
        /// Same steps as EnviarManifestacaoDestinatarioDesacordo. Only the service call and the
        /// CancelarServicoEmDesacordo entry written on authorization differ.
        /// </summary>
        private ManifestacaoDestinatarioCteDto EnviarManifestacaoDestinatarioCancelamentoDesacordo(HistoricoManifestacaoDestinatarioCteDto historico, IUsuarioIdentity usuarioIdentity)
        {
            var empresa = _pessoaRepositoryRead.GetOneBy(x => x.Id, ObjectId.Parse(usuarioIdentity.IdEmpresa));
            var configuracaoServidor = _configuracaoServidorRepositoryRead.Get(usuarioIdentity);

            var manifestacaoDestinatarioCte = _manifestacaoDestinatarioCteRepositoryRead.GetOneBy(x => x.Id, ObjectId.Parse(historico.ManifestacaoDestinatarioReferencia));

            var retorno = _manifestacaoDestinatarioCteService.EnviarManifestacaoDestinatarioCancelamentoDesacordo(empresa, manifestacaoDestinatarioCte.ChaveAcesso, HistoricoManifestacaoDestinatarioCteProjection.Morfar(historico), configuracaoServidor);

            // Description format matches the disagreement path: "status-reason", then the
            // observation on its own line if given.
            var descricao = string.Format("{0}-{1}", retorno.CodigoStatus, retorno.DescricaoMotivo);
            if (!string.IsNullOrEmpty(historico.Observacao))
            {
                descricao += string.Format("\n{0}", historico.Observacao);
            }

            if (retorno.EventoAutorizado)
            {
                manifestacaoDestinatarioCte.AdicionarHistorico(new CancelarServicoEmDesacordo(), usuarioIdentity.NomeUsuario, retorno.DataHoraEvento, descricao, retorno.NumeroProtocolo);
            }
            else
            {
                manifestacaoDestinatarioCte.AdicionarHistoricoSemAlterarSituacao(
                                                                                new Rejeitado(),
                                                                                usuarioIdentity.NomeUsuario,
                                                                                retorno.DataHoraEvento == DateTime.MinValue ? DateTime.Now : retorno.DataHoraEvento,
                                                                                descricao);
            }

            // Saved whether the cancellation was authorized or rejected.
            _manifestacaoDestinatarioCteRepositoryWrite.Update(manifestacaoDestinatarioCte);

            return ManifestacaoDestinatarioCteProjection.ProjectedAsDto(manifestacaoDestinatarioCte);
        }

        /// <summary>
        /// Looks up CTRC movements with this access key and judges only the last match. If that
        /// movement is not cancelled, it raises MovimentacaoCtrcJaCadastradaEvent with it and
        /// returns the manifestation stored under the same key.
        /// </summary>
        public Task<ManifestacaoDestinatarioCteDto> VerificarCteJaCadastradoPorChaveAcesso(string chaveAcesso)
        {
            var resultado = _movimentacaoCtrcRepositoryRead.Find(MovimentacaoCtrcSpecification.PorChaveAcesso(chaveAcesso));
            // Matches that are present but whose last one is cancelled fall through to the
            // exception. Two matches, the first active and the last cancelled, therefore throw.
            if (HelperObject.IsNotNull(resultado) && resultado.Any() && !resultado.LastOrDefault().Cancelado)
            {
                DomainEvent.Raise(new MovimentacaoCtrcJaCadastradaEvent(resultado.LastOrDefault()));

                // The manifestation is looked up by the same access key, not through the CTRC
                // movement found above.
                var manifestacaoDestinatario = _manifestacaoDestinatarioCteRepositoryRead.FindOne(ManifestacaoDestinatarioCteSpecification.PorChaveAcesso(chaveAcesso));
                return Task.Factory.StartNew(() => ManifestacaoDestinatarioCteProjection.ProjectedAsDto(manifestacaoDestinatario));
            }

            // Thrown for no match, a null result, or a cancelled last match, so callers cannot
            // tell these cases apart by the exception.
            throw new Exception($"Nenhum CTRC encontrado com a chave de acesso: {chaveAcesso}!");
        }
    }
}
