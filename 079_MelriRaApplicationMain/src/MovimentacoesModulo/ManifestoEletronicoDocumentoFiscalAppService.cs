/*
 * Application service for electronic transport manifests (MDF-e). It saves and edits manifests
 * from DTOs, prepares DTOs for editing and search screens, and transmits manifests for
 * authorization in normal or contingency mode. It also sends cancellation, closing, driver and
 * payment events, queries the remote status to reconcile local history, rewrites authorized XML
 * files, and requests CIOT codes. Most remote operations follow one sequence: load the manifest
 * and the company, build a Configuracao through ObterConfiguracao, call EnviarXml before
 * ObterRetorno, turn the returned status into a history entry built by HistoricoFactory, then
 * persist with Update. Events need the access key that transmission sets on the manifest.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using MelriRa.Application.Core.Contracts.MovimentacoesModulo;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Application.Main.Dto.ManifestosEletronicoDocumentoFiscal;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ManifestosEletronicoDocumentoFiscal;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.ConfiguracoesServidor;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.SequenciaisMovimentacoes;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.Municipios;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Resources;
using MongoDB.Bson;
using MelriRa.Application.Core.Projections.CadastrosProjection;
using MelriRa.Application.Core.Projections;
using MelriRa.Application.Core.Projections.MovimentacoesProjection.ManifestosEletronicoDocumentoFiscal;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.Municipios;
using MelriRa.Application.Core.Projections.AuxiliaresProjection;
using MelriRa.Infrastructure.Crosscutting.DFe.ManifestoEletronicoDocumentoFiscal.Services.Eventos;
using MelriRa.Infrastructure.Crosscutting.DFe.Util;
using MelriRa.Infrastructure.Crosscutting.DFe.ManifestoEletronicoDocumentoFiscal.Enums;
using MelriRa.Infrastructure.Crosscutting.DFe.ManifestoEletronicoDocumentoFiscal.Classes.Eventos;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Infrastructure.Crosscutting.Model.SituacoesMovimentacao;
using MelriRa.Domain.Main.Events.MovimentacoesEv;
using MelriRa.Domain.Core.Events;
using MelriRa.Infrastructure.Crosscutting.DFe.ManifestoEletronicoDocumentoFiscal.Classes.ManifestoDocumentoFiscal.Pagamentos;
using MelriRa.Infrastructure.Crosscutting.DFe.Util.Configuracoes;
using MelriRa.Infrastructure.Crosscutting.DFe.ManifestoEletronicoDocumentoFiscal.Classes;
using MelriRa.Infrastructure.Crosscutting.DFe.ManifestoEletronicoDocumentoFiscal.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.DFe.ManifestoEletronicoDocumentoFiscal.Classes.Models;
using MelriRa.Infrastructure.Crosscutting.Validation;
using MelriRa.Infrastructure.Crosscutting.DFe.ManifestoEletronicoDocumentoFiscal.Classes.ManifestoDocumentoFiscal;
using MelriRa.Infrastructure.Crosscutting.DFe.ManifestoEletronicoDocumentoFiscal.Services;
using MelriRa.Domain.Core;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Application.Core.Projections.CadastrosProjection.Pessoas;
using MelriRa.Infrastructure.Crosscutting.Projection;

namespace MelriRa.Application.Main.MovimentacoesModulo
{
    /// <summary>
    /// Holds only the injected repositories and keeps no per-request state. Every public operation
    /// takes the caller's identity, or a company id and user name, and reads everything else from
    /// the repositories.
    /// </summary>
    public class ManifestoEletronicoDocumentoFiscalAppService : IManifestoEletronicoDocumentoFiscalAppService
    {
        private readonly ISequenciaMovimentacaoRepositoryRead _sequenciaMovimentacaoRepositoryRead;
		/// <summary>
		/// Used only by Transmitir, to draw the next SequenciaMDFe number for a manifest whose
		/// number is still zero.
		/// </summary>
		private readonly ISequenciaMovimentacaoRepositoryWrite _sequenciaMovimentacaoRepositoryWrite;
		private readonly IConfiguracaoServidorRepositoryRead _configuracaoServidorRepositoryRead;
        private readonly IPessoaRepositoryRead _pessoaRepositoryRead;
        private readonly IRepositoryRead<ManifestoEletronicoDocumentoFiscal> _manifestoEletronicoDocumentoFiscalRepositoryRead;
		private readonly IRepositoryWrite<ManifestoEletronicoDocumentoFiscal> _manifestoEletronicoDocumentoFiscalRepositoryWrite;
        private readonly IConfiguracaoRepositoryRead _configuracaoRepositoryRead;
        /// <summary>
        /// Written only by GerarCiot, which stores one record per successful CIOT response. No
        /// method here reads these records back.
        /// </summary>
        private readonly IRepositoryWrite<CodigoIdentificadorOperacaoTransporte> _codigoIdentificadorOperacaoTransporteRepositoryWrite;
		

        public ManifestoEletronicoDocumentoFiscalAppService(ISequenciaMovimentacaoRepositoryRead sequenciaMovimentacaoRepositoryRead, IRepositoryRead<ManifestoEletronicoDocumentoFiscal> manifestoEletronicoDocumentoFiscalRepositoryRead, IRepositoryWrite<ManifestoEletronicoDocumentoFiscal> manifestoEletronicoDocumentoFiscalRepositoryWrite, ISequenciaMovimentacaoRepositoryWrite sequenciaMovimentacaoRepositoryWrite, IConfiguracaoServidorRepositoryRead configuracaoServidorRepositoryRead, IPessoaRepositoryRead pessoaRepositoryRead, IConfiguracaoRepositoryRead configuracaoRepositoryRead, IRepositoryWrite<CodigoIdentificadorOperacaoTransporte> codigoIdentificadorOperacaoTransporteRepositoryWrite)
		{
		    // All dependencies are stored as given, with no null checks.
		    _sequenciaMovimentacaoRepositoryRead = sequenciaMovimentacaoRepositoryRead;
            _manifestoEletronicoDocumentoFiscalRepositoryRead = manifestoEletronicoDocumentoFiscalRepositoryRead;
            _manifestoEletronicoDocumentoFiscalRepositoryWrite = manifestoEletronicoDocumentoFiscalRepositoryWrite;
            _sequenciaMovimentacaoRepositoryWrite = sequenciaMovimentacaoRepositoryWrite;
		    _configuracaoServidorRepositoryRead = configuracaoServidorRepositoryRead;
            _pessoaRepositoryRead = pessoaRepositoryRead;
		    _configuracaoRepositoryRead = configuracaoRepositoryRead;
		    _codigoIdentificadorOperacaoTransporteRepositoryWrite = codigoIdentificadorOperacaoTransporteRepositoryWrite;
		}

        public async Task<ManifestoEletronicoDocumentoFiscalDto> Adicionar(ManifestoEletronicoDocumentoFiscalDto dto,
            IUsuarioIdentity usuarioIdentity)
        {
            // A DTO that already has an id is sent to Atualizar, so Adicionar works as a save for
            // both new and existing manifests.
            if (!dto.IsTransient()) return await Atualizar(dto, usuarioIdentity);

            // This assertion runs after dto.IsTransient() has already been called on the line
            // above.
            AssertionConcern.AssertArgumentNotNull(dto, nameof(ManifestoEletronicoDocumentoFiscalDto));
            // For a transient DTO, Morfar returns a fresh entity without reading the repository.
            var mdfe = Morfar(dto, usuarioIdentity);
            await _manifestoEletronicoDocumentoFiscalRepositoryWrite.AddAsync(mdfe);

            return mdfe.ProjectedAsDto();
        }

        public async Task<ManifestoEletronicoDocumentoFiscalDto> Atualizar(ManifestoEletronicoDocumentoFiscalDto dto,
            IUsuarioIdentity usuarioIdentity)
        {
            AssertionConcern.AssertArgumentNotNull(dto, nameof(ManifestoEletronicoDocumentoFiscalDto));
            // Atualizar accepts only DTOs that already have an id. A transient DTO fails this
            // assertion with the "invalid" message.
            AssertionConcern.AssertArgumentFalse(dto.IsTransient(), string.Format(Messages.exception_Invalido, nameof(ManifestoEletronicoDocumentoFiscalDto)));
            var mdfe = Morfar(dto, usuarioIdentity);
            await _manifestoEletronicoDocumentoFiscalRepositoryWrite.UpdateAsync(mdfe);

            return mdfe.ProjectedAsDto();
        }

        private ManifestoEletronicoDocumentoFiscal Morfar(ManifestoEletronicoDocumentoFiscalDto dto, IUsuarioIdentity usuarioIdentity)
        {
            // Converts the DTO into a domain entity, stamped with the caller's company reference
            // and user name.
            var manifestoEletronicoDocumentoFiscal = dto.Morfar(usuarioIdentity.IdEmpresa.TryParseReferencia(), usuarioIdentity.NomeUsuario);

            // New manifests have no stored counterpart to merge into, so the converted entity is
            // returned as is.
            if (dto.IsTransient()) return manifestoEletronicoDocumentoFiscal;

            // ObjectId.Parse throws when dto.Id is not a valid ObjectId string, so a malformed id
            // fails here before any write.
            var parent = _manifestoEletronicoDocumentoFiscalRepositoryRead.GetOneBy(x => x.Id, ObjectId.Parse(dto.Id));

            // When the stored manifest exists, its own Atualizar applies the converted values to
            // it, so stored state the DTO does not carry is kept. When no stored manifest is
            // found, the unsaved entity is returned and then passed to UpdateAsync.
            return parent.IsNotNull() ? parent.Atualizar(manifestoEletronicoDocumentoFiscal, usuarioIdentity.NomeUsuario) : manifestoEletronicoDocumentoFiscal;
        }

        public async Task<ManifestoEletronicoDocumentoFiscalDto> ObterDto(IUsuarioIdentity usuarioIdentity)
        {
            // Repository reads here are synchronous, so the work is run on the thread pool through
            // Task.Factory.StartNew and awaited.
            return await Task.Factory.StartNew(() =>
            {
                var empresa = _pessoaRepositoryRead.GetById(usuarioIdentity.IdEmpresa.TryParseReferencia());

                // A company with no MDF-e numbering sequence cannot issue manifests, so the form
                // is never built in that case and the exception reaches the caller.
                var sequencias = ObterSequenciasMDFe(usuarioIdentity);
                if (!sequencias.Any()) throw new Exception("Sequência de numeração para manifesto eletrônico de documento fiscal não encontrada!");

                // The default loading municipality is an IBGE code stored as a reference in the
                // company's output configuration (Saida). It is resolved to a municipality value
                // object by that code.
                var municipio = MunicipioValueObjectService.ObterMunicipioPorCodigoIbge(_configuracaoRepositoryRead.Get(usuarioIdentity.IdEmpresa).Saida.ProjectedAsDto().MunicipioCarregamentoPadraoMdfe.Referencia.ToInt());

                var manifestoEletronicoDocumentoFiscalDto = new ManifestoEletronicoDocumentoFiscalDto
                {
                    Empresa = empresa.ProjectedAsDto(),
                    SequenciasNumeracao = sequencias.ProjectedAsCollectionDto()
                };

                // If the lookup finds no municipality, MunicipiosCarregamento keeps its default
                // value and the form opens with no loading municipality.
                if (municipio.IsNotNull())
                {
                    manifestoEletronicoDocumentoFiscalDto.MunicipiosCarregamento = new List<MunicipioDto>() { municipio.ProjectedAsDto() };
                }

                return manifestoEletronicoDocumentoFiscalDto;
            });
        }

        public async Task<ManifestoEletronicoDocumentoFiscalDto> AtualizarDto(IUsuarioIdentity usuarioIdentity,
            ManifestoEletronicoDocumentoFiscalDto dto)
        {
            return await Task.Factory.StartNew(() =>
            {
                // Only dto.Id is read from the incoming DTO. Everything else is rebuilt from the
                // stored manifest.
                var manifestoEletronicoDocumentoFiscal = _manifestoEletronicoDocumentoFiscalRepositoryRead.GetById(dto.Id.TryParseReferencia());

                var empresa = _pessoaRepositoryRead.GetById(manifestoEletronicoDocumentoFiscal.EmpresaReferencia);

                var sequencias = ObterSequenciasMDFe(usuarioIdentity);
                // Same guard as ObterDto. Editing also needs the sequence list, so a company
                // without sequences cannot open an existing manifest either.
                if (!sequencias.Any()) throw new Exception("Sequência de numeração para manifesto eletrônico de documento fiscal não encontrada!");

                // Replaces the parameter with a projection of the stored entity, discarding any
                // unsaved values the caller sent.
                dto = manifestoEletronicoDocumentoFiscal.ProjectedAsDto();
                dto.Empresa = empresa.ProjectedAsDto();
                dto.SequenciasNumeracao = sequencias.ProjectedAsCollectionDto();
                // Picks from the company's sequences the one whose Id matches the manifest's
                // SequenciaMovimentacaoReferencia, so the form shows the sequence that was chosen
                // when the manifest was saved.
                dto.Sequencia = sequencias.FirstOrDefault(x => x.Id.Equals(manifestoEletronicoDocumentoFiscal.SequenciaMovimentacaoReferencia)).ProjectedAsDto();

                return dto;
            });
        }

        public async Task<PaginaEntityDto> Pesquisar(PesquisaDto pesquisaDto, IUsuarioIdentity usuarioIdentity)
        {
            // The generic search payload is cast to the MDF-e search DTO. Its Situacao code picks
            // the SituacoesMovimentacao filter, and its Informacao text is passed on as the
            // free-text term.
            var pesquisaManifestoEletronicoDocumentoFiscalDto = pesquisaDto.Informacao as PesquisaManifestoEletronicoDocumentoFiscalDto;
            var situacaoMovimentacao = SituacoesMovimentacao.ObterPorCodigo(pesquisaManifestoEletronicoDocumentoFiscalDto.Situacao.Codigo);
            // The specification restricts results to the chosen situation and the caller's
            // company. Results come newest first because ObjectId values begin with their creation
            // timestamp and are sorted descending.
            var page = await _manifestoEletronicoDocumentoFiscalRepositoryRead.Find(ManifestoEletronicoDocumentoFiscalSpecification.ObterSpecification(situacaoMovimentacao, usuarioIdentity.IdEmpresa), pesquisaManifestoEletronicoDocumentoFiscalDto.Informacao, pesquisaDto.Pagina, (int)pesquisaDto.Tamanho, SortType.Descending, x => x.Id);

            // The page metadata is projected together with the page's entities, projected as a
            // collection.
            return page.ProjectedAsDto(page.Lista.ProjectedAsCollectionDto());
        }

        #region Transmissão

        public async Task<ManifestoEletronicoDocumentoFiscalDto> Transmitir(ManifestoEletronicoDocumentoFiscalDto dto, IUsuarioIdentity usuarioIdentity)
        {
            return await Task.Factory.StartNew(() =>
            {
                // The manifest is reloaded from the repository, so only dto.Id matters. Unsaved
                // edits in the DTO are not transmitted.
                var manifestoEletronicoDocumentoFiscal = _manifestoEletronicoDocumentoFiscalRepositoryRead.GetById(dto.Id.TryParseReferencia());

                var empresa = _pessoaRepositoryRead.GetById(manifestoEletronicoDocumentoFiscal.EmpresaReferencia);

                try
                {
                    // A number is drawn only while it is still zero. A rejected manifest sent
                    // again keeps the number it already received, so the sequence is not consumed
                    // twice.
                    if (manifestoEletronicoDocumentoFiscal.Numero == 0)
                    {
                        manifestoEletronicoDocumentoFiscal.SetarNumero(_sequenciaMovimentacaoRepositoryWrite.Proximo<SequenciaMDFe>(manifestoEletronicoDocumentoFiscal.EmpresaReferencia));
                    }

                    // Server configuration is read per call and supplies the environment, the
                    // emission type, the certificate thumbprint and the proxy.
                    var configuracaoServidor = _configuracaoServidorRepositoryRead.Get(usuarioIdentity);

                    MorfarXmlETransmitir(usuarioIdentity, manifestoEletronicoDocumentoFiscal, empresa, configuracaoServidor);
                }
                finally
                {
                    // Runs in finally, so the assigned number, the access key and any history
                    // added before a failure are saved even when sending throws. The exception
                    // still reaches the caller after the update.
                    _manifestoEletronicoDocumentoFiscalRepositoryWrite.Update(manifestoEletronicoDocumentoFiscal);
                }

                return manifestoEletronicoDocumentoFiscal.ProjectedAsDto();
            });
        }

        private void MorfarXmlETransmitir(IUsuarioIdentity usuarioIdentity, ManifestoEletronicoDocumentoFiscal manifestoEletronicoDocumentoFiscal, Pessoa empresa, ConfiguracaoServidor configuracaoServidor)
        {
            // Builds the MDFe XML object from the entity, the company and the server
            // configuration.
            var mdfeXml = manifestoEletronicoDocumentoFiscal.MorfarXml(empresa, configuracaoServidor);

            // Adds the supplementary block from HashDFe.Encrypt of the numeric part of the InfMDFe
            // id. RecriarXml later reads this block's QrCodMDFe.
            mdfeXml.CriarInfMdfeSupl(HashDFe.Encrypt(mdfeXml.InfMDFe.stringId.ApenasNumeros()));

            // The access key is stored on the entity before sending, so a rejected or contingency
            // manifest still has the key used by ConsultarSituacao, RecriarXml and the event
            // methods.
            manifestoEletronicoDocumentoFiscal.SetarChaveAcesso(mdfeXml.InfMDFe.stringId.ApenasNumeros());

            // Only the value 2 takes the contingency path. Every other value goes to
            // EmissaoNormal.
            if (configuracaoServidor.NFe.TipoEmissaoMDFe.Valor == 2)
            {
                Contingencia(manifestoEletronicoDocumentoFiscal, empresa, configuracaoServidor, mdfeXml, usuarioIdentity);
                return;
            }

            EmissaoNormal(manifestoEletronicoDocumentoFiscal, empresa, configuracaoServidor, mdfeXml, usuarioIdentity);
        }

        #endregion

        #region Cancelamento
        public async Task<ManifestoEletronicoDocumentoFiscalDto> Cancelar(string mdfeReferencia,
            string justificativa, IUsuarioIdentity usuarioIdentity)
        {
            return await Task.Factory.StartNew(() =>
            {
                var empresa = _pessoaRepositoryRead.GetById(usuarioIdentity.IdEmpresa.TryParseReferencia());

                var mdfe = _manifestoEletronicoDocumentoFiscalRepositoryRead.GetById(mdfeReferencia.TryParseReferencia());

                var configuracaoServidor = _configuracaoServidorRepositoryRead.Get(usuarioIdentity);

                var configuracao = ObterConfiguracao(empresa, configuracaoServidor);

                // Event type code for cancellation. Every cancellation is sent with event sequence
                // number 1.
                const int codigoCancelamento = 110111;

                // The protocol number comes from the first history entry whose situation is
                // Autorizado.
                var historico = mdfe.Historicos.FirstOrDefault(x => x.SituacaoMovimentacao is Autorizado);

                // The event identifies the issuer by its CNPJ/CPF with separators removed and by
                // the IBGE code of the state of its main address. The event timestamp is the
                // server's local time.
                var eventoMDFe = EventoMDFe.Criar().ComInfEvento(InfEventoEnvMDFe.Criar()
                    .ComtpEvento(codigoCancelamento)
                    .ComCpfCnpj(empresa.CpfCnpj.RemoveCaracteresAlfanumerico())
                    .ComcOrgao(empresa.Carteira.EnderecoPrincipalNacional.Municipio.Uf.CodigoIbge)
                    .ComchMDFe(mdfe.ChaveAcesso)
                    .ComdhEvento(DateTime.Now)
                    .ComnSeqEvento(1)
                    .ComtbAmb((int)configuracao.TipoAmbiente)
                    .ComDetEvento(DetEvento.Criar()
                        .ComEventoContainer(EvCancMDFe.Criar()
                            .ComnProt(historico.To<HistoricoAutorizado>()?.NumeroProtocolo)
                            .ComxJust(justificativa))));

                var serv = new EnvioEventoMDFeService(configuracao, eventoMDFe, ServicoMDFe.Cancelamento);

                // EnviarXml must run before ObterRetorno, which reads the response of that send.
                serv.EnviarXml();
                var retorno = serv.ObterRetorno();


                // A returned status of 135 marks the manifest Cancelado, with the justification as
                // the observation. Only this branch raises the cancellation domain event, and it
                // does so before the update.
                if (retorno.InfEvento.cStat == 135)
                {
                    mdfe.AdicionarHistorico(FluentFactory.Init<HistoricoFactory>()
                        .SetarSituacaoMovimentacao(new Cancelado())
                        .SetarNomeUsuario(usuarioIdentity.NomeUsuario)
                        .SetarObservacao(justificativa)
                        .Criar());

                    DomainEvent.Raise(new CancelouManifestoEletronicoDocumentoFiscalEvent(mdfe));
                }
                else
                {
                    // Any other status keeps the current situation and adds a history entry
                    // flagged as an event rejection, whose observation is the status and reason
                    // joined by " - ".
                    mdfe.AdicionarHistorico(FluentFactory.Init<HistoricoFactory>()
                        .SetarSituacaoMovimentacao(mdfe.Situacao)
                        .SetarNomeUsuario(usuarioIdentity.NomeUsuario)
                        .SetarObservacao($"{retorno.InfEvento.cStat} - {retorno.InfEvento.xMotivo}")
                        .RejeicaoEvento()
                        .Criar());
                }

                // Both branches persist, so rejected attempts stay visible in the history.
                _manifestoEletronicoDocumentoFiscalRepositoryWrite.Update(mdfe);

                return mdfe.ProjectedAsDto();
            });
        }
        #endregion

        #region Encerramento
        /// <summary>
        /// Fecha o MDFe, para a situação de "Encerrado" e muda o status
        /// </summary>

        public Task<ManifestoEletronicoDocumentoFiscalDto> Encerrar(string chaveAcesso,
            string protocoloAutorizacao, IUsuarioIdentity usuarioIdentity)
        {
            // Closing works with only a key and a protocol. The local manifest is looked up by
            // access key among all manifests, but it is optional.
            return Task.Factory.StartNew(() =>
            {
                var mdfe = _manifestoEletronicoDocumentoFiscalRepositoryRead.FindOne(ManifestoEletronicoDocumentoFiscalSpecification.PorChaveAcesso(EntityBaseSpecification<ManifestoEletronicoDocumentoFiscal>.All(), chaveAcesso));
                var chave = mdfe?.ChaveAcesso ?? chaveAcesso;
                // The protocol from the stored Autorizado history takes precedence. The caller's
                // protocolAutorizacao is used only when there is no local manifest or no such
                // protocol.
                var protocolo = mdfe?.Historicos.FirstOrDefault(x => x.SituacaoMovimentacao is Autorizado).To<HistoricoAutorizado>()?.NumeroProtocolo ?? protocoloAutorizacao;

                // The closing event is sent before the null check, so a manifest with no local
                // record is still closed remotely and the caller receives a
                // ManifestoEletronicoDocumentoFiscalDtoNull.
                var retorno = EnviarEventoEncerramento(chave, protocolo, usuarioIdentity);
                if (mdfe is null)
                {
                    return new ManifestoEletronicoDocumentoFiscalDtoNull();
                }

                // Status 135 records the closing. Any other status records a rejection and leaves
                // the situation as it was.
                if (retorno.InfEvento.cStat == 135)
                {
                    EncerrarMdfe(usuarioIdentity, mdfe, retorno);
                }
                else
                {
                    AdicionarHistoricoRejeicaoEvento(usuarioIdentity, mdfe, retorno);
                }

                return mdfe.ProjectedAsDto();
            });
        }

        /// <summary>
        /// Unlike AdicionarHistoricoEventoRejeitado, this helper saves the manifest itself.
        /// </summary>
        private void AdicionarHistoricoRejeicaoEvento(IUsuarioIdentity usuarioIdentity, ManifestoEletronicoDocumentoFiscal mdfe, RetEventoMDFe retorno)
        {
            mdfe.AdicionarHistorico(FluentFactory.Init<HistoricoFactory>()
                .SetarSituacaoMovimentacao(mdfe.Situacao)
                .SetarNomeUsuario(usuarioIdentity.NomeUsuario)
                .SetarObservacao($"{retorno.InfEvento.cStat} - {retorno.InfEvento.xMotivo}")
                .RejeicaoEvento()
                .Criar());

            _manifestoEletronicoDocumentoFiscalRepositoryWrite.Update(mdfe);
        }

        /// <summary>
        /// Records Encerrado with the returned reason as the observation, persists, and only then
        /// raises the closing domain event.
        /// </summary>
        private void EncerrarMdfe(IUsuarioIdentity usuarioIdentity, ManifestoEletronicoDocumentoFiscal mdfe, RetEventoMDFe retorno)
        {
            mdfe.AdicionarHistorico(FluentFactory.Init<HistoricoFactory>()
                .SetarSituacaoMovimentacao(new Encerrado())
                .SetarNomeUsuario(usuarioIdentity.NomeUsuario)
                .SetarObservacao(retorno.InfEvento.xMotivo)
                .Criar());

            _manifestoEletronicoDocumentoFiscalRepositoryWrite.Update(mdfe);

            DomainEvent.Raise(new EncerrouManifestoEletronicoDocumentoFiscalEvent(mdfe));
        }

        private RetEventoMDFe EnviarEventoEncerramento(string chaveAcesso, string protocoloAutorizacao, IUsuarioIdentity usuarioIdentity)
        {
            // Both assertions run before any repository access or network call. An empty key or
            // protocol fails here with the "invalid" message.
            AssertionConcern.AssertArgumentFalse(string.IsNullOrEmpty(chaveAcesso), string.Format(Messages.exception_Invalido, "Chave de acesso"));

            AssertionConcern.AssertArgumentFalse(string.IsNullOrEmpty(protocoloAutorizacao), string.Format(Messages.exception_Invalido, "Número do protocolo de autorização"));

            var empresa = _pessoaRepositoryRead.GetById(usuarioIdentity.IdEmpresa.TryParseReferencia());
            var configuracaoServidor = _configuracaoServidorRepositoryRead.Get(usuarioIdentity);
            // The company is the caller's own, not read from the manifest. Its main address
            // supplies both the state code and the closing municipality.
            var configuracao = ObterConfiguracao(empresa, configuracaoServidor);

            // The key goes through ExtrairChaveDfe and the protocol is trimmed, so values typed by
            // the user can be passed directly. The closing date and the event time are both the
            // current local time.
            var evento = EventoMDFe.Criar().ComInfEvento(InfEventoEnvMDFe.Criar()
                .ComtpEvento(110112)
                .ComCpfCnpj(empresa.CpfCnpj.RemoveCaracteresAlfanumerico())
                .ComcOrgao(empresa.Carteira.EnderecoPrincipalNacional.Municipio.Uf.CodigoIbge)
                .ComchMDFe(chaveAcesso.ExtrairChaveDfe())
                .ComdhEvento(DateTime.Now)
                .ComnSeqEvento(1)
                .ComtbAmb((int)configuracao.TipoAmbiente)
                .ComDetEvento(DetEvento.Criar()
                    .ComEventoContainer(EvEncMDFe.Criar()
                        .ComnProt(protocoloAutorizacao.Trim())
                        .ComcMun(empresa.Carteira.EnderecoPrincipalNacional.Municipio.CodigoIbge)
                        .ComcUF(empresa.Carteira.EnderecoPrincipalNacional.Municipio.Uf.CodigoIbge)
                        .ComdtEnc(DateTime.Now))));

            var envioEventoService = new EnvioEventoMDFeService(configuracao, evento, ServicoMDFe.Encerramento);

            envioEventoService.EnviarXml();

            return envioEventoService.ObterRetorno();
        }
        #endregion

        /// <summary>
        /// Takes a raw company id and user name instead of an identity, so the server configuration
        /// is read by company id.
        /// </summary>
        public async Task<ManifestoEletronicoDocumentoFiscalDto> AdicionarPagamento(string mdfeReferencia, PagamentoMdfeDto pagamentoMdfeDto, string idEmpresa, string nomeUsuario)
        {
            return await Task.Factory.StartNew(() =>
            {
                var empresa = _pessoaRepositoryRead.GetById(idEmpresa.TryParseReferencia());
                var configuracaoServidor = _configuracaoServidorRepositoryRead.Get(idEmpresa);
                var configuracao = ObterConfiguracao(empresa, configuracaoServidor);
                var mdfe = _manifestoEletronicoDocumentoFiscalRepositoryRead.GetById(mdfeReferencia.TryParseReferencia());
                // The authorization protocol is read through the entity's ObterNumeroProtocolo
                // rather than from the history here.
                var numeroProtocolo = mdfe.ObterNumeroProtocolo();
                var pagamento = pagamentoMdfeDto.Morfar();
                var evento = EventoMDFe.Criar().ComInfEvento(InfEventoEnvMDFe.Criar()
                        .ComtpEvento(110116)
                        .ComCpfCnpj(empresa.CpfCnpj.RemoveCaracteresAlfanumerico())
                        .ComcOrgao(empresa.Carteira.EnderecoPrincipalNacional.Municipio.Uf.CodigoIbge)
                        .ComchMDFe(mdfe.ChaveAcesso)
                        .ComdhEvento(DateTime.Now)
                        .ComnSeqEvento(mdfe.PagamentosFreteEvento.Count() + 1)
                        .ComtbAmb((int)configuracao.TipoAmbiente)
                        .ComDetEvento(DetEvento.Criar()
                            .ComEventoContainer(EvPagtoOperMDFe.Criar()
                            .ComNumeroProtocoloMDFe(numeroProtocolo)
                            .ComInformacaoViagens(InfViagem.Criar()
                                .ComQuantidadeViagens(pagamento.QuantidadeViagens)
                                .ComNumeroReferenciaViagem(pagamento.NumeroReferenciaViagem))
                            .ComPagamentos(new List<InfPag>()
                            {
                                pagamento.Morfar(mdfe.ObterModalRodoviario().IndicadorOperacaoTransporteAltoDesempenho)
                             }))));
                var envioEventoService = new EnvioEventoMDFeService(configuracao, evento, ServicoMDFe.EventoPagamentoopera); 
                envioEventoService.EnviarXml();
                var retorno = envioEventoService.ObterRetorno();

                // On status 135 the registration is recorded in the history and the payment is
                // added to the entity. Otherwise only the rejection history is added.
                if (retorno.InfEvento.cStat == 135)
                {
                    // Uses AdicionarHistoricoSemAlterarSituacao, so registering a payment leaves
                    // the manifest's situation unchanged.
                    AdicionarHistoricoEventoRegistrado(nomeUsuario, mdfe, retorno);
                    mdfe.AdicionarPagamento(pagamento, nomeUsuario);
                }
                else
                {
                    AdicionarHistoricoEventoRejeitado(nomeUsuario, mdfe, retorno);
                }

                // Saved in both branches.
                _manifestoEletronicoDocumentoFiscalRepositoryWrite.Update(mdfe);
                return mdfe.ProjectedAsDto();
            });
        }

        /// <summary>
        /// Static and does not persist. The caller must call Update afterwards.
        /// </summary>
        private static void AdicionarHistoricoEventoRejeitado(string nomeUsuario, ManifestoEletronicoDocumentoFiscal mdfe, RetEventoMDFe retorno)
        {
            // Keeps the current situation and flags the entry as an event rejection, with "status
            // - reason" as the observation.
            mdfe.AdicionarHistorico(FluentFactory.Init<HistoricoFactory>()
                .SetarSituacaoMovimentacao(mdfe.Situacao)
                .SetarNomeUsuario(nomeUsuario)
                .SetarObservacao($"{retorno.InfEvento.cStat} - {retorno.InfEvento.xMotivo}")
                .RejeicaoEvento()
                .Criar());
        }

        private static void AdicionarHistoricoEventoRegistrado(string nomeUsuario, ManifestoEletronicoDocumentoFiscal mdfe, RetEventoMDFe retorno)
        {
            // Adds the event's reason as history without changing the situation. Like the
            // rejection helper, it leaves persisting to the caller.
            mdfe.AdicionarHistoricoSemAlterarSituacao(FluentFactory.Init<HistoricoFactory>()
                .SetarSituacaoMovimentacao(mdfe.Situacao)
                .SetarNomeUsuario(nomeUsuario)
                .SetarObservacao(retorno.InfEvento.xMotivo)
                .Criar());
        }

        public async Task<ManifestoEletronicoDocumentoFiscalDto> AdicionarCondutor(string mdfeReferencia, CondutorDto condutor, IUsuarioIdentity usuarioIdentity)
        {
            return await Task.Factory.StartNew(() =>
            {
                var empresa = _pessoaRepositoryRead.GetById(usuarioIdentity.IdEmpresa.TryParseReferencia());
                var configuracaoServidor = _configuracaoServidorRepositoryRead.Get(usuarioIdentity);
                var configuracao = ObterConfiguracao(empresa, configuracaoServidor);
                var mdfe = _manifestoEletronicoDocumentoFiscalRepositoryRead.GetById(mdfeReferencia.TryParseReferencia());
                // Every driver inclusion is sent with event sequence number 1, unlike payment
                // events, which count the earlier ones.
                var evento = EventoMDFe.Criar().ComInfEvento(InfEventoEnvMDFe.Criar()
                        .ComtpEvento(110114)
                        .ComCpfCnpj(empresa.CpfCnpj.RemoveCaracteresAlfanumerico())
                        .ComcOrgao(empresa.Carteira.EnderecoPrincipalNacional.Municipio.Uf.CodigoIbge)
                        .ComchMDFe(mdfe.ChaveAcesso)
                        .ComdhEvento(DateTime.Now)
                        .ComnSeqEvento(1)
                        .ComtbAmb((int)configuracao.TipoAmbiente)
                        .ComDetEvento(DetEvento.Criar()
                            .ComEventoContainer(EvIncCondutorMDFe.Criar()
                            .ComCondutor(Condutor.Criar()
                                .ComCpf(condutor.Documento.RemoveCaracteresAlfanumerico())
                                .ComxNome(condutor.Nome)))));
                var envioEventoService = new EnvioEventoMDFeService(configuracao, evento, ServicoMDFe.InclusaoCondutor);
                envioEventoService.EnviarXml();
                var retorno = envioEventoService.ObterRetorno();

                // The driver is added to the entity only after the event is accepted with status
                // 135.
                if (retorno.InfEvento.cStat == 135)
                {
                    AdicionarHistoricoEventoRegistrado(usuarioIdentity.NomeUsuario, mdfe, retorno);
                    mdfe.AdicionarCondutor(condutor.Morfar(), usuarioIdentity.NomeUsuario);
                }
                else
                {
                    AdicionarHistoricoEventoRejeitado(usuarioIdentity.NomeUsuario, mdfe, retorno);
                }

                _manifestoEletronicoDocumentoFiscalRepositoryWrite.Update(mdfe);
                return mdfe.ProjectedAsDto();
            });
        }

        public async Task<ImpressaoDFeDto> ObterDamdfeParaImpressao(string chaveAcesso, IUsuarioIdentity usuarioIdentity)
        {
            return await Task.Factory.StartNew(() =>
            {
                var empresa = _pessoaRepositoryRead.GetById(usuarioIdentity.IdEmpresa.TryParseReferencia());
                // Stored files are looked up by company CNPJ/CPF and access key. The authorized
                // document is tried first, then the cancelled one.
                var geradorArquivos = new GeradorArquivos(empresa.CpfCnpj);
                var docAutorizado = geradorArquivos.ObterProcMdfe(chaveAcesso) ?? string.Empty;

                if (docAutorizado.IsNullOrEmpty())
                {
                    // When neither file exists, DFe is an empty string rather than null.
                    docAutorizado = geradorArquivos.ObterProcMdfeCancelado(chaveAcesso) ?? string.Empty;
                }

                return new ImpressaoDFeDto()
                {
                    EmpresaDto = empresa.ProjectedAsDto(),
                    DFe = docAutorizado
                };
            });
        }

        public async Task<ImpressaoDFeDto> ObterDamdfeParaImpressaoContingencia(string mdfeReferencia, IUsuarioIdentity usuarioIdentity)
        {
            return await Task.Factory.StartNew(() =>
            {
                var configuracaoServidor = _configuracaoServidorRepositoryRead.Get(usuarioIdentity);
                var empresa = _pessoaRepositoryRead.GetById(usuarioIdentity.IdEmpresa.TryParseReferencia());
                // For contingency printing the XML is rebuilt from the stored entity and
                // serialized as UTF-8 as MorfarXml returns it, without the CriarInfMdfeSupl step
                // used before transmission.
                var docAutorizado = _manifestoEletronicoDocumentoFiscalRepositoryRead.GetById(mdfeReferencia.TryParseReferencia())
                    .MorfarXml(empresa, configuracaoServidor)
                    .ObjetoEmXmlString(Encoding.UTF8);

                return new ImpressaoDFeDto()
                {
                    EmpresaDto = empresa.ProjectedAsDto(),
                    DFe = docAutorizado
                };
            });
        }

        #region Consulta
        public Task<ManifestoEletronicoDocumentoFiscalDto> ConsultarSituacao(ManifestoEletronicoDocumentoFiscalDto dto, IUsuarioIdentity usuarioIdentity)
        {
            // Runs synchronously on the caller's thread, network query included. Only the final
            // projection is wrapped in a task.
            var mdfe = _manifestoEletronicoDocumentoFiscalRepositoryRead.GetOneBy(x => x.Id, ObjectId.Parse(dto.Id));

            // A manifest without an access key was never sent, so there is nothing to query.
            if (string.IsNullOrEmpty(mdfe.ChaveAcesso))
            {
                throw new Exception("Manifesto eletrônico de documento fiscal não foi transmitido, utilize a opção 'F8 - Transmitir'");
            }

            // The key sent by the caller replaces the stored one, and the query below uses that
            // replacement. It is persisted only if a later step calls Update.
            if (mdfe.ChaveAcesso != dto.ChaveAcesso)
            {
                mdfe.SetarChaveAcesso(dto.ChaveAcesso);
            }

            var empresa = _pessoaRepositoryRead.GetById(usuarioIdentity.IdEmpresa.TryParseReferencia());
            var configuracaoServidor = _configuracaoServidorRepositoryRead.Get(usuarioIdentity);
            var service = new ConsultaSituacaoMDFeService(ObterConfiguracao(empresa, configuracaoServidor), mdfe.ChaveAcesso);
            service.EnviarXml();
            var consSitMdfeResponse = service.ObterRetorno();

            // The exception message treats status 217 as "not transmitted". The Transmitido
            // history is removed and saved before the exception, so the manifest can be
            // transmitted again.
            if (consSitMdfeResponse.cStat == 217)
            {
                mdfe.RemoverHistoricoTransmitido();
                _manifestoEletronicoDocumentoFiscalRepositoryWrite.Update(mdfe);
                throw new Exception($"Manifesto eletrônico de documento fiscal com chave de acesso {mdfe.ChaveAcesso} não foi transmitido, utilize a opção 'F8 - Transmitir'");
            }

            // The handlers run in order: cancellation, then closing, then authorization. Each
            // returns null when the status is not its own and throws "no action needed" when the
            // local state already matches.
            var mdfeRetorno = TratarCancelamento(usuarioIdentity, consSitMdfeResponse, mdfe);
            if (mdfeRetorno != null)
            {
                return Task.Factory.StartNew(() =>
                {
                    return mdfeRetorno.ProjectedAsDto();
                });
            }

            mdfeRetorno = TratarEncerramento(usuarioIdentity, consSitMdfeResponse, mdfe);
            if (mdfeRetorno != null)
            {
                return Task.Factory.StartNew(() =>
                {
                    return mdfeRetorno.ProjectedAsDto();
                });
            }

            // Reached only when the status was neither cancellation nor closing. A null result
            // means the status was also not authorization, and its code and reason are thrown.
            mdfeRetorno = TratarAutorizada(usuarioIdentity, consSitMdfeResponse, mdfe, empresa, configuracaoServidor);
            if (mdfeRetorno == null)
            {
                throw new Exception($"Retorno da Consulta Situação: {consSitMdfeResponse.cStat} - {consSitMdfeResponse.xMotivo}");
            }

            // mdfeRetorno and mdfe refer to the same entity here, so projecting mdfe returns the
            // updated state.
            return Task.Factory.StartNew(() =>
            {
                return mdfe.ProjectedAsDto();
            });
        }

        private ManifestoEletronicoDocumentoFiscal TratarCancelamento(IUsuarioIdentity usuarioIdentity, RetConsSitMDFe retorno, ManifestoEletronicoDocumentoFiscal mdfe)
        {
            // Only status 101 is handled here.
            if (retorno.cStat != 101)
            {
                return null;
            }

            if (retorno.cStat == 101 && mdfe.Situacao.Is<Cancelado>())
            {
                throw new Exception("Nenhuma ação foi necessária para sincronizar a situação da movimentação");
            }

            if (mdfe.Situacao.IsNot<Cancelado>())
            {
                // Adds a history entry with situation code 4, the protocol from the query response
                // and the flag RejeicaoEvento(false), then persists.
                mdfe.AdicionarHistorico(FluentFactory.Init<HistoricoFactory>()
                    .RejeicaoEvento(false)
                    .SetarNomeUsuario(usuarioIdentity.NomeUsuario)
                    .SetarObservacao("Manifesto cancelado pela confirmação da situação")
                    .SetarSituacaoMovimentacao(4)
                    .SetarNumeroProtoloco(retorno.ProtMDFe.InfProt.nProt)
                    .Criar());

                _manifestoEletronicoDocumentoFiscalRepositoryWrite.Update(mdfe);
                return mdfe;
            }

            throw new Exception("Nenhuma ação foi necessária para sincronizar a situação da movimentação");
        }

        private ManifestoEletronicoDocumentoFiscal TratarAutorizada(IUsuarioIdentity usuarioIdentity, RetConsSitMDFe retorno, ManifestoEletronicoDocumentoFiscal mdfe, Pessoa empresa, ConfiguracaoServidor configuracao)
        {
            // Only status 100 is handled here.
            if (retorno.cStat != 100)
            {
                return null;
            }

            var update = false;

            // Already concluded with a Transmitido history means the local state matches, so the
            // call stops with an exception.
            if (mdfe.Situacao.Is<Concluido>() && mdfe.Historicos.Any(x => x.SituacaoMovimentacao.Is<Transmitido>()))
            {
                throw new Exception("O documento fiscal está autorizado e concluído no sistema");
            }

            // With no Autorizado history, one is rebuilt from the query's protocol data and the
            // configured environment, and then Transmitir runs. Any exception from these calls is
            // caught and ignored, and update is already true by then.
            if (mdfe.Situacao.IsNot<Concluido>() && retorno.cStat == 100 && !mdfe.Historicos.Any(x => x.SituacaoMovimentacao.Is<Autorizado>()))
            {
                try
                {
                    update = true;
                    mdfe.AdicionarHistorico(FluentFactory.Init<HistoricoFactory>()
                        .SetarSituacaoMovimentacao(new Autorizado())
                        .SetarNomeUsuario(usuarioIdentity.NomeUsuario)
                        .SetarObservacao($"{retorno.ProtMDFe.InfProt.cStat} - {retorno.ProtMDFe.InfProt.xMotivo}\nChave: {retorno.ProtMDFe.InfProt.chMDFe}")
                        .SetarTipoAmbiente((int)configuracao.NFe.TipoAmbiente.Tipo)
                        .SetarNumeroProtoloco(retorno.ProtMDFe.InfProt.nProt)
                        .Criar());

                    // This Transmitir overload sends the manifest again only when no authorized
                    // proc file is stored for its key.
                    Transmitir(usuarioIdentity, mdfe, empresa, configuracao);
                }
                catch (Exception)
                {
                }
            }

            // A manifest that has a Transmitido history but is not yet concluded is only
            // concluded.
            if (mdfe.Situacao.IsNot<Concluido>() && mdfe.Historicos.Any(x => x.SituacaoMovimentacao.Is<Transmitido>()))
            {
                Concluir(usuarioIdentity, mdfe);
                update = true;
            }

            // Runs after the block above, so a manifest concluded there is skipped. If a manifest
            // is still not concluded and has no Transmitido history, it is concluded and then
            // passed to Transmitir, with exceptions ignored as above.
            if (mdfe.Situacao.IsNot<Concluido>() && !mdfe.Historicos.Any(x => x.SituacaoMovimentacao.Is<Transmitido>()))
            {
                try
                {
                    update = true;
                    Concluir(usuarioIdentity, mdfe);
                    Transmitir(usuarioIdentity, mdfe, empresa, configuracao);
                }
                catch (Exception)
                {
                }
            }

            // The entity is saved once at the end, only if a branch changed it. When no branch
            // applied, "no action needed" is thrown.
            if (update) _manifestoEletronicoDocumentoFiscalRepositoryWrite.Update(mdfe);
            else
            {
                throw new Exception("Nenhuma ação foi necessária para sincronizar a situação da movimentação");
            }

            return mdfe;
        }

        private ManifestoEletronicoDocumentoFiscal TratarEncerramento(IUsuarioIdentity usuarioIdentity, RetConsSitMDFe retorno, ManifestoEletronicoDocumentoFiscal mdfe)
        {
            // Only status 132 is handled here. A manifest already Encerrado stops with "no action
            // needed".
            if (retorno.cStat == 132 && mdfe.Situacao.Is<Encerrado>())
            {
                throw new Exception("Nenhuma ação foi necessária para sincronizar a situação da movimentação");
            }

            if (retorno.cStat != 132)
            {
                return null;
            }

            if (mdfe.Situacao.IsNot<Encerrado>())
            {
                // Records Encerrado with the query's reason and saves the manifest. No domain
                // event is raised here, unlike EncerrarMdfe.
                mdfe.AdicionarHistorico(FluentFactory.Init<HistoricoFactory>()
                           .SetarSituacaoMovimentacao(new Encerrado())
                           .SetarNomeUsuario(usuarioIdentity.NomeUsuario)
                           .SetarObservacao(retorno.xMotivo)
                           .Criar());

                _manifestoEletronicoDocumentoFiscalRepositoryWrite.Update(mdfe);
                return mdfe;
            }

            throw new Exception("Nenhuma ação foi necessária para sincronizar a situação da movimentação");
        }

        /// <summary>
        /// Adds the Concluido history and raises the domain event. Static and does not persist:
        /// callers save afterwards, as Transmitir does in finally and TratarAutorizada through its
        /// update flag.
        /// </summary>
        private static void Concluir(IUsuarioIdentity usuarioIdentity, ManifestoEletronicoDocumentoFiscal mdfe)
        {
            mdfe.AdicionarHistorico(FluentFactory.Init<HistoricoFactory>()
                .SetarSituacaoMovimentacao(new Concluido())
                .SetarNomeUsuario(usuarioIdentity.NomeUsuario)
                .SetarObservacao("Concluído")
                .Criar());

            DomainEvent.Raise(new EfetivouManifestoEletronicoDocumentoFiscalEvent(mdfe));
        }

        private void Transmitir(IUsuarioIdentity usuarioIdentity, ManifestoEletronicoDocumentoFiscal mdfe, Pessoa empresa, ConfiguracaoServidor configuracao)
        {
            // An existing authorized proc file for this key means the document was already stored,
            // so nothing is sent again.
            if (!string.IsNullOrWhiteSpace(new GeradorArquivos(empresa.CpfCnpj).ObterProcMdfe(mdfe.ChaveAcesso)))
            {
                return;
            }

            MorfarXmlETransmitir(usuarioIdentity, mdfe, empresa, configuracao);
        }

        private void Contingencia(ManifestoEletronicoDocumentoFiscal manifestoEletronicoDocumentoFiscal, Pessoa empresa, ConfiguracaoServidor configuracaoServidor, MDFe mdfe, IUsuarioIdentity usuarioIdentity)
        {
            // In contingency the manifest is signed and validated locally but not sent. No status
            // is read back.
            var enviolote = new EnvioLoteMDFeService(ObterConfiguracao(empresa, configuracaoServidor), mdfe);
            enviolote.AssinarManifestoDocumentoFiscalEletronico();
            enviolote.ValidarMDFe();

            // The observation gives a deadline 168 hours after the current local time, formatted
            // as day/month/year hour:minute.
            manifestoEletronicoDocumentoFiscal.AdicionarHistorico(FluentFactory.Init<HistoricoFactory>()
                    .SetarSituacaoMovimentacao(new Contingencia())
                    .SetarNomeUsuario(usuarioIdentity.NomeUsuario)
                    .SetarObservacao($"MDF-e emitido em contingência. Autorizar até {DateTime.Now.AddHours(168):dd/MM/yyyy HH:mm}")
                .Criar());
        }

        private void EmissaoNormal(ManifestoEletronicoDocumentoFiscal manifestoEletronicoDocumentoFiscal, Pessoa empresa, ConfiguracaoServidor configuracaoServidor, MDFe mdfe, IUsuarioIdentity usuarioIdentity)
        {
            // The environment value is recorded on the history entry written below.
            var ambiente = configuracaoServidor.NFe.TipoAmbiente.Valor;
            var enviolote = new EnvioLoteMDFeService(ObterConfiguracao(empresa, configuracaoServidor), mdfe);
            enviolote.EnviarXml();
            var retorno = enviolote.ObterRetorno();

            // Any status other than 100 is recorded as Rejeitado and the method stops, so the
            // manifest is neither authorized nor concluded.
            if (retorno.cStat != 100)
            {
                AdicionarSituacaoRejeitado(manifestoEletronicoDocumentoFiscal, usuarioIdentity, retorno, ambiente);
                return;
            }

            // The Autorizado entry stores the serialized XML of the sent document. RecriarXml
            // later prefers this XML over rebuilding one from the entity.
            manifestoEletronicoDocumentoFiscal.AdicionarHistorico(FluentFactory.Init<HistoricoFactory>()
                .SetarSituacaoMovimentacao(new Autorizado())
                .SetarNomeUsuario(usuarioIdentity.NomeUsuario)
                .SetarObservacao($"{retorno.ProtMDFe.InfProt.cStat} - {retorno.ProtMDFe.InfProt.xMotivo}\nChave: {retorno.ProtMDFe.InfProt.chMDFe}")
                .SetarTipoAmbiente(ambiente)
                .SetarXml(mdfe.ObjetoEmXmlString(Encoding.UTF8))
                .SetarNumeroProtoloco(retorno.ProtMDFe.InfProt.nProt)
                .Criar());

            // Authorization is followed directly by the conclusion history and its domain event.
            Concluir(usuarioIdentity, manifestoEletronicoDocumentoFiscal);
        }

        /// <summary>
        /// Accepts any IStatusMotivo, so any response carrying a status and a reason can be
        /// recorded. The observation holds "status - reason" with the access key on a new line.
        /// </summary>
        private static void AdicionarSituacaoRejeitado(ManifestoEletronicoDocumentoFiscal manifestoEletronicoDocumentoFiscal, IUsuarioIdentity usuarioIdentity, IStatusMotivo retorno, int ambiente)
        {
            var situacao = new Rejeitado();

            manifestoEletronicoDocumentoFiscal.AdicionarHistorico(FluentFactory.Init<HistoricoFactory>()
                .SetarSituacaoMovimentacao(situacao)
                .SetarNomeUsuario(usuarioIdentity.NomeUsuario)
                .SetarObservacao($"{retorno.cStat} - {retorno.xMotivo}\nChave: {manifestoEletronicoDocumentoFiscal.ChaveAcesso}")
                .SetarTipoAmbiente(ambiente)
                .Criar());
        }

        private Configuracao ObterConfiguracao(Pessoa empresa, ConfiguracaoServidor configuracaoServidor)
        {
            // Only value 1 yields TipoEmissao.Normal. Every other value yields Contingencia.
            var tpEmiss = configuracaoServidor.NFe.TipoEmissaoMDFe.Valor == 1 ? TipoEmissao.Normal : TipoEmissao.Contingencia;

            // A new Configuracao is built on every call, from the company's state code and
            // CNPJ/CPF, the configured environment, the certificate found by thumbprint and the
            // general proxy settings.
            return Configuracao.Criar(
                uf: empresa.Carteira.EnderecoPrincipalNacional.Municipio.Uf.CodigoIbge,
                cnpj: empresa.CpfCnpj.RemoveCaracteresAlfanumerico(),
                tipoAmbiente: configuracaoServidor.NFe.TipoAmbiente.Tipo,
                tipoEmissao: tpEmiss,
                tipoDoc: TipoDocumento.MDFe,
                certificadoDigital: CertificadoDigital.Criar(thumbPrint: configuracaoServidor.NFe.CertificadoDigitalNFeThumbPrint.Valor),
                proxy: configuracaoServidor.Geral.ObterProxy());
        }

        private IEnumerable<SequenciaMovimentacao> ObterSequenciasMDFe(IUsuarioIdentity usuarioIdentity)
        {
            // Combines a company filter with the MDF-e sequence filter, so only the caller's
            // company's sequences are returned.
            return _sequenciaMovimentacaoRepositoryRead.Find(SequenciaMovimentacaoSpecification
                .PorSequenciaMdfe(EntityBaseEmpresaSpecification<SequenciaMovimentacao>.PorEmpresa(usuarioIdentity.IdEmpresa)));
        }

        /// <summary>
        /// Rewrites the stored authorized files for a manifest. It uses the same key check and
        /// status query as ConsultarSituacao, and needs an Autorizado history.
        /// </summary>
        public void RecriarXml(ManifestoEletronicoDocumentoFiscalDto dto, IUsuarioIdentity usuarioIdentity)
        {
            var mdfe = _manifestoEletronicoDocumentoFiscalRepositoryRead.GetOneBy(x => x.Id, ObjectId.Parse(dto.Id));

            if (string.IsNullOrEmpty(mdfe.ChaveAcesso))
            {
                throw new Exception("Manifesto eletrônico de documento fiscal não foi transmitido, utilize a opção 'F8 - Transmitir'");
            }

            if (mdfe.ChaveAcesso != dto.ChaveAcesso)
            {
                mdfe.SetarChaveAcesso(dto.ChaveAcesso);
            }

            var empresa = _pessoaRepositoryRead.GetById(usuarioIdentity.IdEmpresa.TryParseReferencia());

            var configuracaoServidor = _configuracaoServidorRepositoryRead.Get(usuarioIdentity);
            var service = new ConsultaSituacaoMDFeService(ObterConfiguracao(empresa, configuracaoServidor), mdfe.ChaveAcesso);
            service.EnviarXml();
            var retorno = service.ObterRetorno();

            // Status 217 is handled as in ConsultarSituacao: the Transmitido history is removed,
            // saved, and an exception is thrown.
            if (retorno.cStat == 217)
            {
                mdfe.RemoverHistoricoTransmitido();
                _manifestoEletronicoDocumentoFiscalRepositoryWrite.Update(mdfe);
                throw new Exception($"Manifesto eletrônico de documento fiscal com chave de acesso {mdfe.ChaveAcesso} não foi transmitido, utilize a opção 'F8 - Transmitir'");
            }

            var historicoAutorizado = mdfe.Historicos.FirstOrDefault(x => x.SituacaoMovimentacao.Is<Autorizado>());

            // Without an Autorizado history there is no document to rebuild. The message points
            // the user to the status query, which can restore that history.
            if (historicoAutorizado.IsNull())
                throw new Exception("Manifesto eletrônico de documento fiscal não possui histórico de autorização, utilize a opção 'Ctrl+S - Consultar situação'");

            MDFe docAutorizado;

            // When the authorized history has no stored XML, the document is rebuilt from the
            // entity with its supplementary block. Otherwise the stored XML is parsed.
            if (string.IsNullOrEmpty(historicoAutorizado.To<HistoricoAutorizado>().Xml))
            {
                var mdfeXml = mdfe.MorfarXml(empresa, configuracaoServidor);
                mdfeXml.CriarInfMdfeSupl(HashDFe.Encrypt(mdfeXml.InfMDFe.stringId.ApenasNumeros()));

                // Serializing and parsing back gives an MDFe built from XML text, like the
                // stored-XML branch.
                docAutorizado = mdfeXml.ObjetoEmXmlString(Encoding.UTF8).StringXmlToObject(typeof(MDFe)) as MDFe;
            }
            else
            {
                docAutorizado = historicoAutorizado.To<HistoricoAutorizado>().Xml.StringXmlToObject(typeof(MDFe)) as MDFe;
            }

            var gerador = new GeradorArquivos(empresa?.CpfCnpj);
            // The new document copies the InfMDFe, the QR code and the signature of the source
            // document.
            var mdfeNovo = MDFe.Criar()
                .ComInfMDFe(docAutorizado.InfMDFe)
                .CriarInfMdfeSupl(docAutorizado.InfMdFeSupl.QrCodMDFe)
                .ComSignature(docAutorizado.Signature);

            // The proc pairs the copied document with the protocol returned by the query just
            // made, not with a protocol stored locally.
            var mdfeProc = new MDFeProc()
            {
                protMDFe = retorno.ProtMDFe,
                MDFe = mdfeNovo
            };
            var nomeArquivoMDFe = mdfeNovo.ObterNomeDoArquivo(retorno.ProtMDFe.InfProt.chMDFe);
            var nomeArquivoMdfeProc = mdfeProc.ObterNomeDoArquivo(retorno.ProtMDFe.InfProt.chMDFe);

            // Two files are written under the key from the response's protocol: the plain
            // authorized document and the document wrapped with its protocol.
            gerador.GerarArquivoAutorizado(nomeArquivoMDFe, docAutorizado, TipoDocumento.MDFe, retorno.ProtMDFe.InfProt.chMDFe);
            gerador.GerarArquivoAutorizado(nomeArquivoMdfeProc, mdfeProc, TipoDocumento.MDFe, retorno.ProtMDFe.InfProt.chMDFe);
        }

        public async Task<Result<PefDeclaracaoOperacaoTransporteResponseDto>> GerarCiot(ManifestoEletronicoDocumentoFiscalDto dto, IUsuarioIdentity usuarioIdentity)
        {
            // The manifest is built from the DTO and never saved. The CIOT request uses the values
            // on screen, not the stored entity.
            var mdfe = dto.Morfar(usuarioIdentity.IdEmpresa.TryParseReferencia(), usuarioIdentity.NomeUsuario);
            var empresa = _pessoaRepositoryRead.GetById(usuarioIdentity.IdEmpresa.TryParseReferencia());
            var configuracaoServidor = _configuracaoServidorRepositoryRead.Get(usuarioIdentity);
            var configuracao = ObterConfiguracao(empresa, configuracaoServidor);
            var mdfeXml = mdfe.MorfarXml(empresa, configuracaoServidor);
            // Adds the same supplementary block as transmission before the XML is serialized for
            // the request.
            mdfeXml.CriarInfMdfeSupl(HashDFe.Encrypt(mdfeXml.InfMDFe.stringId.ApenasNumeros()));
            var service = new MdfeService();
            var mdfeParaDocument = mdfeXml.ObjetoEmXmlString(Encoding.UTF8);
            var pefDeclaracaoOptions = new PefDeclaracaoOptions
            {
                TipoOperacao = (int)dto.TipoOperacao,
                DataFimViagem = dto.DataFimViagem,
                NumeroEixosVeiculoTracao = dto.NumeroEixosVeiculoTracao,
                NumeroEixosReboque = dto.NumeroEixosReboque,
                CpfCnpjDestinatario = dto.DestinatarioDocumento,
                CodigoMunicipioOrigem = dto.MunicipiosCarregamento?.FirstOrDefault()?.CodigoIbge.ToStringOrEmpty() ?? string.Empty,
                CodigoMunicipioDestino = dto.MunicipiosDescarregamento?.LastOrDefault()?.Municipio?.CodigoIbge.ToStringOrEmpty() ?? string.Empty,
                DistanciaPercorridaKm = dto.DistanciaPercorridaKm,
                CodigoNaturezaCarga = dto.ProdutoPredominante.Ncm.Trim().CopiarTexto(4),
                IdentificadorMeioPagamento = dto.Pagamentos.FirstOrDefault()?.IdentificadorMeioPagamento.ToStringEmptyWhenNull(),
                IdentificadorPix = dto.Pagamentos.FirstOrDefault()?.IdentificadorPix.ToStringEmptyWhenNull(),
                ChavePix = dto.Pagamentos.FirstOrDefault()?.ChavePix.ToStringEmptyWhenNull(),
                IndicadoresOperacionais = new PefIndicadoresOperacionaisInput
                {
                    ComposicaoVeicular = dto.ComposicaoVeicular,
                    IndAltoDesempenho = dto.IndicadorOperacaoTransporteAltoDesempenho,
                    IndRetornoVazio = dto.RetornoVazio
                },
            };
            Result<PefDeclaracaoOperacaoTransporteResponseDto> result = await service.GerarCiotMdfeAsync(configuracao, mdfeParaDocument, CancellationToken.None, pefDeclaracaoOptions);

            // A missing Value is replaced by an empty response so the checks below can read its
            // properties.
            if (result.Value.IsNull())
            {
                result.Value = new PefDeclaracaoOperacaoTransporteResponseDto();
            }

            // A response with no transport operation id, or whose protocol starts with "E", is
            // returned without storing a record.
            if (result.Value.IdOperacaoTransporte.IsNullOrEmpty() || result.Value.Protocolo.StartsWith("E"))
            {
                return result;
            }

            // The stored record links to dto.Id and the caller's company, and keeps the codes, the
            // protocol and the operation type from the response.
            var codigoIdentificadorOperacaoTransporte = CodigoIdentificadorOperacaoTransporte.Criar()
           .ComManifestoEletronicoDocumentoFiscalReferencia(dto.Id)
           .ComIdOperacaoTransporte(result.Value.IdOperacaoTransporte)
           .ComCodigoIdentificacaoOperacao(result.Value.CodigoIdentificacaoOperacao)
           .ComCodigoVerificador(result.Value.CodigoVerificador)
           .ComProtocolo(result.Value.Protocolo)
           .ComCodigo(result.Value.Codigo)
           .ComEmpresaReferencia(usuarioIdentity.IdEmpresa.TryParseReferencia())
           .ComTipoOperacao(dto.TipoOperacao).Build();

            _codigoIdentificadorOperacaoTransporteRepositoryWrite.Add(codigoIdentificadorOperacaoTransporte);

            return result;
        }

        public ManifestoEletronicoDocumentoFiscalDto ObterPorReferenciaAsync(string mdfeReferencia)
        {
            // Runs synchronously despite its name. It projects the stored manifest found by its
            // reference.
            return _manifestoEletronicoDocumentoFiscalRepositoryRead.GetById(mdfeReferencia.TryParseReferencia()).ProjectedAsDto();
        }
        #endregion
    }
}
