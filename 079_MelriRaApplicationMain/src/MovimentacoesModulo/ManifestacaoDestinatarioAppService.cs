/*
 * Links stored recipient manifestations (ManifestacaoDestinatario) to the electronic invoice
 * services. It pages through stored records using nested specifications, pulls document summaries
 * from INotaFiscalEletronicaService and saves the ones not yet stored, checks a document's
 * situation, sends manifestation events, downloads XML and lists records by period. Changes always
 * follow the same order: load the record through the read repository, append a history entry, then
 * write it back with Update. Each new record takes its sequence text from the company's
 * SequenciaUltimoNSUNFe, which ZerarNsuNfe sets back to zero. Results leave as DTOs built by
 * ManifestacaoDestinatarioProjection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MongoDB.Bson;
using MelriRa.Application.Core.Projections;
using MelriRa.Application.Core.Projections.MovimentacoesProjection.Entradas.ManifestacoesDestinatario;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Domain.Core;
using MelriRa.Domain.Core.Events;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.ConfiguracoesServidor;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.SequenciaisMovimentacoes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Entradas;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Entradas.ManifestacoesDestinatario;
using MelriRa.Domain.Main.Events.MovimentacoesEv;
using MelriRa.Domain.Main.Services.MovimentacoesSer.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Dto.Relatorios;
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.Retorno;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Model.SituacoesManifestacoesDestinatario;
using MelriRa.Infrastructure.Crosscutting.Validation;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MelriRa.Infrastructure.Data.Core.Specification;

namespace MelriRa.Application.Main.MovimentacoesModulo
{
    /// <summary>
    /// Implements both the manifestation contract and the advanced-search contract. Its only state
    /// is the injected repositories and services in readonly fields, so an instance keeps no data
    /// from one call to the next.
    /// </summary>
    public class ManifestacaoDestinatarioAppService : MelriRa.Application.Core.Contracts.CadastrosModulo.IManifestacaoDestinatarioAppService, MelriRa.Application.Core.Contracts.CadastrosModulo.IPesquisaAvancadaAppService
    {
        #region Atributos

        /// <summary>
        /// Domain service that sends manifestation events and downloads the NFe XML for a stored
        /// access key.
        /// </summary>
        private readonly IManifestacaoDestinatarioService _manifestacaoDestinatarioService;
        private readonly IPessoaRepositoryRead _pessoaRepositoryRead;
        private readonly IConfiguracaoServidorRepositoryRead _configuracaoServidorRepositoryRead;
        private readonly IRepositoryRead<ManifestacaoDestinatario> _manifestacaoDestinatarioRepositoryRead;
        private readonly IRepositoryWrite<ManifestacaoDestinatario> _manifestacaoDestinatarioRepositoryWrite;

        /// <summary>
        /// Read and write access to the UltimaConsultaManifestacaoDestinatario entries;
        /// ConsultarDocumentos adds one entry for each new document it saves.
        /// </summary>
        private readonly IRepositoryRead<UltimaConsultaManifestacaoDestinatario> _ultimaConsultaManifestacaoDestinatarioRepositoryRead;
        private readonly IRepositoryWrite<UltimaConsultaManifestacaoDestinatario> _ultimaConsultaManifestacaoDestinatarioRepositoryWrite;
        /// <summary>
        /// Remote service that ConsultarDocumentos uses for summary queries and ConsultarSituacao
        /// uses for situation checks.
        /// </summary>
        private readonly INotaFiscalEletronicaService _documentoFiscalEletronicoService;


        /// <summary>
        /// Company-scoped sequence access, used by ConsultarDocumentos and ZerarNsuNfe.
        /// </summary>
        private readonly ISequenciaMovimentacaoRepositoryRead _sequenciaMovimentacaoRepositoryRead;
        private readonly ISequenciaMovimentacaoRepositoryWrite _sequenciaMovimentacaoRepositoryWrite;

        /// <summary>
        /// Used only to find purchase notes by access key in
        /// VerificarNotaJaCadastradaPorChaveAcesso.
        /// </summary>
        private readonly IMovimentacaoRepositoryRead _movimentacaoRepositoryRead;

        #endregion

        #region Construtor

        public ManifestacaoDestinatarioAppService(IManifestacaoDestinatarioService manifestacaoDestinatarioService,
            IPessoaRepositoryRead pessoaRepositoryRead, IConfiguracaoServidorRepositoryRead configuracaoServidorRepositoryRead,
            IRepositoryRead<ManifestacaoDestinatario> manifestacaoDestinatarioRepositoryRead, IRepositoryWrite<ManifestacaoDestinatario> manifestacaoDestinatarioRepositoryWrite,
            INotaFiscalEletronicaService documentoFiscalEletronicoService, IRepositoryRead<UltimaConsultaManifestacaoDestinatario> ultimaConsultaManifestacaoDestinatarioRepositoryRead,
            IRepositoryWrite<UltimaConsultaManifestacaoDestinatario> ultimaConsultaManifestacaoDestinatarioRepositoryWrite, ISequenciaMovimentacaoRepositoryRead sequenciaMovimentacaoRepositoryRead,
            ISequenciaMovimentacaoRepositoryWrite sequenciaMovimentacaoRepositoryWrite, IMovimentacaoRepositoryRead movimentacaoRepositoryRead)
        {
            _manifestacaoDestinatarioService = manifestacaoDestinatarioService;
            _pessoaRepositoryRead = pessoaRepositoryRead;
            _configuracaoServidorRepositoryRead = configuracaoServidorRepositoryRead;
            _manifestacaoDestinatarioRepositoryRead = manifestacaoDestinatarioRepositoryRead;
            _manifestacaoDestinatarioRepositoryWrite = manifestacaoDestinatarioRepositoryWrite;
            _documentoFiscalEletronicoService = documentoFiscalEletronicoService;
            _ultimaConsultaManifestacaoDestinatarioRepositoryRead = ultimaConsultaManifestacaoDestinatarioRepositoryRead;
            _ultimaConsultaManifestacaoDestinatarioRepositoryWrite = ultimaConsultaManifestacaoDestinatarioRepositoryWrite;
            _sequenciaMovimentacaoRepositoryRead = sequenciaMovimentacaoRepositoryRead;
            _sequenciaMovimentacaoRepositoryWrite = sequenciaMovimentacaoRepositoryWrite;
            _movimentacaoRepositoryRead = movimentacaoRepositoryRead;
        }
        #endregion

        #region Métodos

        #region IPesquisaAvancadaAppService
        /// <summary>
        /// Método de pesquisa padrão
        /// </summary>
        /// <param name="pesquisaDto">Objeto de pesquisa</param>
        /// <param name="usuarioIdentity">usuário identity</param>
        /// <returns>Página de dados pesquisada</returns>
        public async Task<PaginaEntityDto> PesquisarAvancado(PesquisaDto pesquisaDto, IUsuarioIdentity usuarioIdentity)
        {
            // The payload is cast with as, so it must be a PesquisaManifestacaoDestinatarioDto.
            // Its Situacao and Historico are read on the next lines with no null check.
            var pesquisaManifestacaoDestinatarioDto = pesquisaDto.Informacao as PesquisaManifestacaoDestinatarioDto;
            // Both codes pass through ObterPorCodigo, and only the Codigo of each result goes into
            // the filter.
            var situacao = SituacoesManifestacaoDestinatario.ObterPorCodigo(pesquisaManifestacaoDestinatarioDto.Situacao.Codigo);
            var historico = SituacoesManifestacaoDestinatario.ObterPorCodigo(pesquisaManifestacaoDestinatarioDto.Historico.Codigo);

            var tipoData = pesquisaManifestacaoDestinatarioDto.TipoData;

            // Specifications nest from the inside out: situation and company, then history code,
            // then the date window of the chosen tipoData. Find also receives the free text
            // Informacao, the page number and the page size, and sorts by DataHoraEmissao, newest
            // first.
            var retorno = await _manifestacaoDestinatarioRepositoryRead.Find(
                ManifestacaoDestinatarioSpecification.PorTipoData(
                ManifestacaoDestinatarioSpecification.PorSituacaoHistorico(
                ManifestacaoDestinatarioSpecification.PorSituacaoEEmpresa(situacao.Codigo, usuarioIdentity.IdEmpresa),
                historico.Codigo), pesquisaManifestacaoDestinatarioDto.DataHoraInicial, pesquisaManifestacaoDestinatarioDto.DataHoraFinal, tipoData),
                pesquisaManifestacaoDestinatarioDto.Informacao, pesquisaDto.Pagina, (int)pesquisaDto.Tamanho, Infrastructure.Crosscutting.Enum.SortType.Descending,
                movimentacao => movimentacao.DataHoraEmissao);

            // ProjectedAsDto keeps the paging data from retorno and replaces its entity list with
            // projected DTOs.
            return retorno.ProjectedAsDto(ManifestacaoDestinatarioProjection.ProjectedAsCollectionDto(retorno.Lista));
        }

        /// <summary>
        /// Método de pesquisa padrão
        /// </summary>
        /// <param name="pesquisaDto">Objeto de pesquisa</param>
        /// <param name="usuarioIdentity">usuário identity</param>
        /// <returns>Página de dados pesquisada</returns>
        public async Task<PaginaEntityDto> PesquisarManifestacoesDestinatarioAsync(PesquisaDto pesquisaDto, IUsuarioIdentity usuarioIdentity)
        {
            // Same query as PesquisarAvancado except that it leaves out the PorTipoData date
            // window, so every emission date matches.
            var pesquisaManifestacaoDestinatarioDto = pesquisaDto.Informacao as PesquisaManifestacaoDestinatarioDto;
            var situacao = SituacoesManifestacaoDestinatario.ObterPorCodigo(pesquisaManifestacaoDestinatarioDto.Situacao.Codigo);
            var historico = SituacoesManifestacaoDestinatario.ObterPorCodigo(pesquisaManifestacaoDestinatarioDto.Historico.Codigo);

            var retorno = await _manifestacaoDestinatarioRepositoryRead.Find(
                ManifestacaoDestinatarioSpecification.PorSituacaoHistorico(
                ManifestacaoDestinatarioSpecification.PorSituacaoEEmpresa(situacao.Codigo, usuarioIdentity.IdEmpresa),
                historico.Codigo),
                pesquisaManifestacaoDestinatarioDto.Informacao, pesquisaDto.Pagina, (int)pesquisaDto.Tamanho, Infrastructure.Crosscutting.Enum.SortType.Descending,
                movimentacao => movimentacao.DataHoraEmissao);

            return retorno.ProjectedAsDto(ManifestacaoDestinatarioProjection.ProjectedAsCollectionDto(retorno.Lista));
        }
        #endregion

        #region IManifestacaoDestinatarioAppService
        public async Task<IEnumerable<ManifestacaoDestinatarioDto>> ConsultarDocumentos(IUsuarioIdentity usuarioIdentity)
        {
            // IdEmpresa must parse as an ObjectId, because ObjectId.Parse throws on invalid text.
            // The company Pessoa and the server configuration are passed together to the remote
            // summary query.
            var empresa = _pessoaRepositoryRead.GetOneBy(x => x.Id, ObjectId.Parse(usuarioIdentity.IdEmpresa));
            var configuracao = _configuracaoServidorRepositoryRead.Get(usuarioIdentity);

            var consultaDocumento = _documentoFiscalEletronicoService.ConsultarDocumentosNFePorDestinatario(empresa, configuracao);

            // Status 137 returns null rather than an empty list, so callers must handle a null
            // result.
            if (consultaDocumento.CodigoStatus == 137)
            {
                return null;
            }

            if (consultaDocumento.CodigoStatus == 656)
            {
                // The wait time comes from two characters starting at index 17 of DescricaoMotivo.
                // If those characters are "05", aguardar is 5 and the message ends "Aguarde 5
                // minutos...". Substring throws when the text is shorter than 19 characters, and
                // Convert.ToInt32 throws when the characters are not digits.
                var aguardar = Convert.ToInt32(consultaDocumento.DescricaoMotivo.Substring(17, 2));
                throw new Exception(string.Format("{0}-{1}\nAguarde {2} minutos...", consultaDocumento.CodigoStatus, consultaDocumento.DescricaoMotivo, aguardar));
            }

            if (consultaDocumento.CodigoStatus == 138)
            {
                // Status 138 restarts the whole consultation by recursion with the same user, so
                // company and configuration are loaded again on each pass.
                return await ConsultarDocumentos(usuarioIdentity);
            }

            // Loads every stored manifestation whose access key appears among the returned
            // summaries.
            var documentosConsultados = _manifestacaoDestinatarioRepositoryRead.Find(ManifestacaoDestinatarioSpecification.VerificarDocumentosJaConsultados(consultaDocumento.DocumentosResumidosFacade.Select(x => x.ChaveAcesso).ToList()));
            // When the count of stored matches equals the count of summaries, the documents are
            // treated as already stored. They are returned newest first, and nothing is written.
            if (consultaDocumento.DocumentosResumidosFacade.Count().Equals(documentosConsultados.Count()))
            {
                return await Task.Factory.StartNew(() => ManifestacaoDestinatarioProjection.ProjectedAsCollectionDto(documentosConsultados.OrderByDescending(d => d.DataHoraEmissao)));
            }

            foreach (var resultado in consultaDocumento.DocumentosResumidosFacade)
            {
                // Each summary is checked again by access key, so documents stored on an earlier
                // run are skipped and not duplicated.
                var jaConsultado = _manifestacaoDestinatarioRepositoryRead.FindOne(ManifestacaoDestinatarioSpecification.VerificarDocumentoExiste(resultado.ChaveAcesso));

                if (HelperObject.IsNotNull(jaConsultado))
                {
                    continue;
                }

                // The company's SequenciaUltimoNSUNFe is read inside the loop, once for each new
                // document. Its ObterProximoNumeroMovimentacaoString becomes the value of the new
                // UltimaConsulta entry.
                var ultimaMovimentacao = _sequenciaMovimentacaoRepositoryRead.ObterPorEmpresa<SequenciaUltimoNSUNFe>(ObjectId.Parse(usuarioIdentity.IdEmpresa))
                    as SequenciaUltimoNSUNFe;

                var ultimaConsulta = new UltimaConsultaManifestacaoDestinatario(ultimaMovimentacao.ObterProximoNumeroMovimentacaoString);

                // The UltimaConsulta entry is stored before the manifestation, whose constructor
                // takes its Id as a reference.
                _ultimaConsultaManifestacaoDestinatarioRepositoryWrite.Add(ultimaConsulta);

                // A new record starts in the Desconhecido situation and gets a matching history
                // entry. That entry carries the summary's emission date, converted by
                // HelperString.ConverterDataHora, and an empty note.
                var manifestacaoDestinatario = new ManifestacaoDestinatario(ultimaConsulta.Id, resultado, new Desconhecido());
                manifestacaoDestinatario.AdicionarHistorico(new Desconhecido(), usuarioIdentity.NomeUsuario,
                    HelperString.ConverterDataHora(resultado.DataHoraEmissao), string.Empty);

                _manifestacaoDestinatarioRepositoryWrite.Add(manifestacaoDestinatario);
            }

            // Queries again after the inserts so the result holds both earlier and new records.
            // Unlike the early return above, this list is not sorted.
            var documentosJaConsultados = _manifestacaoDestinatarioRepositoryRead.Find(ManifestacaoDestinatarioSpecification.VerificarDocumentosJaConsultados(consultaDocumento.DocumentosResumidosFacade.Select(x => x.ChaveAcesso).ToList()));
            return ManifestacaoDestinatarioProjection.ProjectedAsCollectionDto(documentosJaConsultados);
        }

        public Task<ManifestacaoDestinatarioDto> ConsultarSituacao(string id, string chaveAcesso, int codigoIbge, string cnpj, IUsuarioIdentity usuarioIdentity)
        {
            // The remote situation is fetched first, then the stored record by id, parsed with
            // TryParseReferencia.
            var retorno = _documentoFiscalEletronicoService.ConsultarSituacao(chaveAcesso, codigoIbge, cnpj, usuarioIdentity);
            var manifestacaoDestinatario = _manifestacaoDestinatarioRepositoryRead.GetOneBy(x => x.Id, HelperObjectId.TryParseReferencia(id));

            // TratarCancelamento can return the record unchanged, the record with a cancellation
            // added, or null, and the projection receives whichever it returns.
            var manifestacaoDestinatarioRetorno = TratarCancelamento(retorno, manifestacaoDestinatario, usuarioIdentity);
            return Task.Factory.StartNew(() => ManifestacaoDestinatarioProjection.ProjectedAsDto(manifestacaoDestinatarioRetorno));
        }

        /// <summary>
        /// é por empresa
        /// </summary>
        /// <param name="usuarioIdentity"></param>
        public void ZerarNsuNfe(IUsuarioIdentity usuarioIdentity)
        {
            // Sets the company's sequence counter to 0 and saves it, so the next
            // ConsultarDocumentos run reads the reset counter.
            var sequenciaMovimentacao = _sequenciaMovimentacaoRepositoryRead.ObterPorEmpresa<SequenciaUltimoNSUNFe>(HelperObjectId.TryParseReferencia(usuarioIdentity.IdEmpresa)) as SequenciaUltimoNSUNFe;
            sequenciaMovimentacao.SetarContador(0);
            _sequenciaMovimentacaoRepositoryWrite.Update(sequenciaMovimentacao);
        }

        private ManifestacaoDestinatario TratarCancelamento(IRetornoConsultaSituacaoFacade retorno, ManifestacaoDestinatario manifestacaoDestinatario, IUsuarioIdentity usuarioIdentity)
        {
            // Any status other than 101 returns the stored record unchanged, with no write.
            if (retorno.CodigoStatus != 101)
            {
                return manifestacaoDestinatario;
            }

            // All returns true on an empty list, so null is returned both when there are no events
            // and when no event has status 135 or 155.
            var verificaEventos = retorno.RetornoEnvioEventoFacade.All(a => a.CodigoStatus != 135 && a.CodigoStatus != 155);
            if (verificaEventos)
            {
                return null;
            }

            // The variable is true when the current situation is not yet CompraCancelada, so a
            // record already cancelled is not given a second cancellation entry.
            var contemTagCancelada = manifestacaoDestinatario.Situacao.IsNot<CompraCancelada>();

            if (contemTagCancelada)
            {
                // The first event with status 135 or 155 supplies the receipt time and protocol.
                // The check above guarantees that such an event exists.
                var eventoReferencia = retorno.RetornoEnvioEventoFacade.FirstOrDefault(a => a.CodigoStatus == 135 || a.CodigoStatus == 155);

                manifestacaoDestinatario.AdicionarHistorico(new CompraCancelada(), usuarioIdentity.NomeUsuario,
                    eventoReferencia.DataHoraRecibo, "Cancelada pela confirmação da situação", eventoReferencia.Protocolo);
                // The record is written only when a cancellation entry was added; otherwise it is
                // returned as loaded.
                _manifestacaoDestinatarioRepositoryWrite.Update(manifestacaoDestinatario);
                return manifestacaoDestinatario;
            }
            return manifestacaoDestinatario;
        }

        /// <summary>
        /// envia historico da manifestação desejada
        /// </summary>
        /// <param name="historico">dto que utilizamos para salvar um historico</param>
        /// <param name="usuarioIdentity">usuario logado</param>
        /// <returns></returns>
        public async Task<ManifestacaoDestinatarioDto> AdicionarHistoricoAsync(HistoricoManifestacaoDestinatarioDto historico, IUsuarioIdentity usuarioIdentity)
        {
            // A null historico is rejected before Situacao.Codigo is read.
            AssertionConcern.AssertArgumentNotNull(historico, "historico");

            // Code 6 goes to DownloadXml, and every other code is sent as a manifestation event.
            // Both run synchronously inside Task.Factory.StartNew.
            switch (historico.Situacao.Codigo)
            {
                case 6:
                    //DownloadXml
                    return await Task.Factory.StartNew(() => DownloadXml(historico, usuarioIdentity));
                default:
                    //Envia evento da manifestação
                    return await Task.Factory.StartNew(() => EnviarManifestacaoDestinatario(historico, usuarioIdentity));
            }
        }

        private ManifestacaoDestinatarioDto EnviarManifestacaoDestinatario(HistoricoManifestacaoDestinatarioDto historico, IUsuarioIdentity usuarioIdentity)
        {
            // ManifestacaoDestinatarioReferencia must parse as an ObjectId. The record's access
            // key and the morphed history are sent together with the company and configuration.
            var empresa = _pessoaRepositoryRead.GetOneBy(x => x.Id, ObjectId.Parse(usuarioIdentity.IdEmpresa));
            var configuracao = _configuracaoServidorRepositoryRead.Get(usuarioIdentity);
            var manifestacaoDestinatario = _manifestacaoDestinatarioRepositoryRead.GetOneBy(x => x.Id, ObjectId.Parse(historico.ManifestacaoDestinatarioReferencia));
            // Morfar turns the incoming DTO into the domain history that the service needs to
            // build the event.
            var enviado = _manifestacaoDestinatarioService.EnviarManifestacaoDestinatario(empresa, manifestacaoDestinatario.ChaveAcesso, HistoricoManifestacaoDestinatarioProjection.Morfar(historico), configuracao);

            // The note starts with status and reason joined by a dash, and the user's note follows
            // on a new line. For example, status 1, reason A and note B give "1-A\nB".
            var observacao = string.Format("{0}-{1}", enviado.CodigoStatus, enviado.DescricaoMotivo);

            if (!string.IsNullOrEmpty(historico.Observacao))
            {
                observacao += string.Format("\n{0}", historico.Observacao);
            }

            // An authorized event changes the situation to the one mapped from its event type code
            // and stores the protocol. A rejection only records a Rejeitado entry, with no
            // protocol.
            if (enviado.EventoAutorizado)
            {
                manifestacaoDestinatario.AdicionarHistorico(SituacoesManifestacaoDestinatario.ObterPorCodigoEvento(enviado.TipoEvento.ToInt()),
                    usuarioIdentity.NomeUsuario, enviado.DataHoraEvento, observacao, enviado.NumeroProtocolo);
            }
            else
            {
                manifestacaoDestinatario.AdicionarHistoricoSemAlterarSituacao(new Rejeitado(), usuarioIdentity.NomeUsuario, enviado.DataHoraEvento, observacao, null);
            }

            // The record is saved in both branches, so rejected attempts stay visible in the
            // history.
            _manifestacaoDestinatarioRepositoryWrite.Update(manifestacaoDestinatario);

            return ManifestacaoDestinatarioProjection.ProjectedAsDto(manifestacaoDestinatario);
        }

        private ManifestacaoDestinatarioDto DownloadXml(HistoricoManifestacaoDestinatarioDto historico, IUsuarioIdentity usuarioIdentity)
        {
            var empresa = _pessoaRepositoryRead.GetOneBy(x => x.Id, ObjectId.Parse(usuarioIdentity.IdEmpresa));
            var configuracao = _configuracaoServidorRepositoryRead.Get(usuarioIdentity);
            var manifestacaoDestinatario = _manifestacaoDestinatarioRepositoryRead.GetOneBy(x => x.Id, ObjectId.Parse(historico.ManifestacaoDestinatarioReferencia));

            // The protocol returned by the download is kept in a history entry stamped with local
            // DateTime.Now, and the situation is left unchanged.
            var protocolo = _manifestacaoDestinatarioService.EfetuarDownloadXmlNFe(empresa, manifestacaoDestinatario.ChaveAcesso, configuracao);

            manifestacaoDestinatario.AdicionarHistoricoSemAlterarSituacao(new DownloadXml(), usuarioIdentity.NomeUsuario,
                   DateTime.Now, "Efetuado o download do xml da NFe", protocolo);

            _manifestacaoDestinatarioRepositoryWrite.Update(manifestacaoDestinatario);

            return ManifestacaoDestinatarioProjection.ProjectedAsDto(manifestacaoDestinatario);
        }

        public Task<ManifestacaoDestinatarioDto> VerificarNotaJaCadastradaPorChaveAcesso(string chaveAcesso)
        {
            // Finds purchase notes with this access key. Only the last one's situation counts, and
            // its code must not be 4.
            var movimentacoes = _movimentacaoRepositoryRead.Find(MovimentacaoSpecification.NotaFiscalCompraPorChaveAcesso(chaveAcesso));

            if (HelperObject.IsNotNull(movimentacoes) && movimentacoes.Any() && movimentacoes.LastOrDefault().Situacao.Codigo != 4)
            {
                // The last movement is cast to NotaFiscalCompra, and the domain event is raised
                // before the manifestation is looked up.
                var evento = new NotaFiscalCompraJaCadastradaEvent((NotaFiscalCompra)movimentacoes.LastOrDefault());
                DomainEvent.Raise(evento);

                // The lookup by access key can find no record, and the projection receives
                // whatever FindOne returns.
                var manifestacaoDestinatario = _manifestacaoDestinatarioRepositoryRead.FindOne(ManifestacaoDestinatarioSpecification.PorChaveAcesso(chaveAcesso));

                return Task.Factory.StartNew(() => ManifestacaoDestinatarioProjection.ProjectedAsDto(manifestacaoDestinatario));
            }

            // Reached when there are no movements or when the last one has situation code 4.
            throw new Exception(string.Format("Nenhuma nota fiscal de compra encontrada com a chave de acesso: {0}!", chaveAcesso));
        }

        public IEnumerable<ManifestacaoDestinatarioRelatorioDto> ObterManifestacoesDestinatarioPorPeriodo(DateTime dataInicial, DateTime dataFinal, bool consolidado, IUsuarioIdentity usuarioIdentity)
        {
            // TrueSpecification applies no company filter, so consolidated reports cover every
            // company's records.
            ISpecification<ManifestacaoDestinatario> specEmpresa = new TrueSpecification<ManifestacaoDestinatario>();

            if (!consolidado)
            {
                specEmpresa = EntityBaseEmpresaSpecification<ManifestacaoDestinatario>.PorEmpresa(usuarioIdentity.IdEmpresa);
            }

            // dataFinal passes through ToFinalDia before the emission-date filter, while
            // dataInicial is used as given.
            var specData = ManifestacaoDestinatarioSpecification.PorDataEmissao(specEmpresa, dataInicial, dataFinal.ToFinalDia());

            return ManifestacaoDestinatarioProjection.ProjectedAsCollectionManifestacaoDestinatarioRelatorioDto(_manifestacaoDestinatarioRepositoryRead.Find(specData));
        }

        #endregion
        #endregion
    }
}
