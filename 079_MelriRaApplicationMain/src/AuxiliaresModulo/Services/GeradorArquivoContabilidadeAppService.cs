/*
 * Builds accounting export files and monthly e-mail packages of electronic fiscal documents for
 * the company of the calling user. ExportarArquivo first saves the submitted parameters, then
 * dispatches by a numeric code to one of seven format services, each given a parameters entity
 * built from the same dto and bound to the company. EnviarEmail counts the month's XML files per
 * document kind, zips the folders into a temporary directory and mails every produced file with an
 * HTML summary built from those counts and from ResumoPorOrigemESituacao. The _numeroArquivos
 * field carries a running total between EnviarEmail and ObterNumeroArquivos, so it is reset before
 * any counting. ValidarXmlDocumentoFiscaisEletronicos separately reports the month's documents
 * whose XML cannot be found on disk.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using MelriRa.Application.Core.Contracts.AuxiliaresModulo;
using MelriRa.Application.Core.Projections.AuxiliaresProjection;
using MelriRa.Application.Main.Dto.Auxiliares.ArquivosContabilidade;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.ArquivosContabilidade;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Juridicas.Emitentes;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ConhecimentosTransporteEletronico;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ManifestosEletronicoDocumentoFiscal;
using MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosContabilidade.AlterdataContabil;
using MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosContabilidade.ArquivoCsv;
using MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosContabilidade.Dominio;
using MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosContabilidade.Efph;
using MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosContabilidade.FortesFiscal;
using MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosContabilidade.QuestorContabil;
using MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosContabilidade.Siescon;
using MelriRa.Infrastructure.Crosscutting.DFe.Util;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Dto.Relatorios;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Interfaces.EnvioEmail;
using MelriRa.Infrastructure.Crosscutting.Logging;
using MelriRa.Infrastructure.Crosscutting.Model.OrigensPesquisaMovimentacao;
using MelriRa.Infrastructure.Crosscutting.Model.SituacoesMovimentacao;
using MelriRa.Infrastructure.Crosscutting.Model.TiposFiltroData;
using MelriRa.Infrastructure.Crosscutting.Service.EnvioEmail;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MongoDB.Bson;

namespace MelriRa.Application.Main.AuxiliaresModulo.Services
{
    /// <summary>
    /// Application service behind IGeradorArquivoContabilidadeAppService; it holds no data of its
    /// own apart from the file counter and the shared temporary folder path.
    /// </summary>
    public class GeradorArquivoContabilidadeAppService : IGeradorArquivoContabilidadeAppService
    {
        /// <summary>
        /// Running total of files found during one EnviarEmail call; ObterNumeroArquivos adds to
        /// it, and EnviarEmail reads it to decide whether anything was found for the month.
        /// </summary>
        private int _numeroArquivos;

        private readonly IRepositoryRead<Emitente> _emitenteRepositoryRead;
        private readonly IConfiguracaoRepositoryRead _configuracaoRepositoryRead;
        private readonly IArquivoFortesFiscalService _fortesFiscalService;
        private readonly IArquivoQuestorContabilService _questorContabilService;
        private readonly IRepositoryBaseWrite<ParametrosArquivoContabilidade> _parametrosArquivoContabiliadeRepositoryWrite;
        private readonly IRepositoryRead<ParametrosArquivoContabilidade> _parametrosArquivoContabiliadeRepositoryRead;
        private readonly IArquivoCsvService _arquivoCsvService;
        private readonly IArquivoEfphService _arquivoEfphService;
        private readonly IArquivoDominioService _arquivoDominioService;
        private readonly IArquivoAlterdataContabilService _arquivoAlterdataContabilService;
        private readonly IMovimentacaoRepositoryRead _movimentacaoRepositoryRead;
        private readonly IArquivoSiesconService _arquivoSiesconService;
        private readonly IRepositoryRead<ManifestoEletronicoDocumentoFiscal> _manifestoEletronicoDocumentoFiscalRepositoryRead;
        private readonly IConhecimentoTransporteEletronicoRepositoryRead _conhecimentoTransporteEletronicoRepositoryRead;

        /// <summary>
        /// Static, so every instance and every call uses the same "tmpEmail" folder next to the
        /// running executable; EnviarEmail deletes and recreates it on each send.
        /// </summary>
        private static readonly string _pasta = Path.Combine(Path.GetDirectoryName(Process.GetCurrentProcess().MainModule.FileName), "tmpEmail");

        /// <summary>
        /// Only stores the injected repositories and per-format generator services; no work is done
        /// here.
        /// </summary>
        public GeradorArquivoContabilidadeAppService(IRepositoryRead<Emitente> emitenteRepositoryRead,
                                                     IConfiguracaoRepositoryRead configuracaoRepositoryRead,
                                                     IArquivoFortesFiscalService fortesFiscalService,
                                                     IRepositoryBaseWrite<ParametrosArquivoContabilidade> parametrosArquivoContabiliadeRepositoryWrite,
                                                     IRepositoryRead<ParametrosArquivoContabilidade> parametrosArquivoContabiliadeRepositoryRead,
                                                     IArquivoQuestorContabilService questorContabilService,
                                                     IArquivoCsvService arquivoCsvService,
                                                     IMovimentacaoRepositoryRead movimentacaoRepositoryRead,
                                                     IArquivoEfphService arquivoEfphService,
                                                     IArquivoDominioService arquivoDominioService,
                                                     IArquivoAlterdataContabilService arquivoAlterdataContabilService,
                                                     IArquivoSiesconService arquivoSiesconService,
                                                     IRepositoryRead<ManifestoEletronicoDocumentoFiscal> manifestoEletronicoDocumentoFiscalRepositoryRead,
                                                     IConhecimentoTransporteEletronicoRepositoryRead conhecimentoTransporteEletronicoRepositoryRead)
        {
            _emitenteRepositoryRead = emitenteRepositoryRead;
            _configuracaoRepositoryRead = configuracaoRepositoryRead;
            _fortesFiscalService = fortesFiscalService;
            _parametrosArquivoContabiliadeRepositoryWrite = parametrosArquivoContabiliadeRepositoryWrite;
            _parametrosArquivoContabiliadeRepositoryRead = parametrosArquivoContabiliadeRepositoryRead;
            _questorContabilService = questorContabilService;
            _arquivoCsvService = arquivoCsvService;
            _movimentacaoRepositoryRead = movimentacaoRepositoryRead;
            _arquivoEfphService = arquivoEfphService;
            _arquivoDominioService = arquivoDominioService;
            _arquivoAlterdataContabilService = arquivoAlterdataContabilService;
            _arquivoSiesconService = arquivoSiesconService;
            _manifestoEletronicoDocumentoFiscalRepositoryRead = manifestoEletronicoDocumentoFiscalRepositoryRead;
            _conhecimentoTransporteEletronicoRepositoryRead = conhecimentoTransporteEletronicoRepositoryRead;
        }

        /// <summary>
        /// Returns whatever the chosen format service returns; the parameters are persisted before
        /// generation, so they are saved even when the code matches no format.
        /// </summary>
        public async Task<IEnumerable<string>> ExportarArquivo(ParametrosArquivoContabilidadeDto dto, IUsuarioIdentity usuarioIdentity)
        {
            // Runs first and never throws, because failures inside it are logged and swallowed;
            // generation continues with the dto as received.
            await AtualizarParametrosArquivoContabilidade(dto, usuarioIdentity);

            // The company is looked up from the user identity, not from the dto, and its Id is
            // later passed to every projection.
            var empresa = _emitenteRepositoryRead.GetById(HelperObjectId.TryParseReferencia(usuarioIdentity.IdEmpresa));

            // Each code selects one format service; the case order in the switch is irrelevant
            // because each label is distinct.
            switch (dto.CodigoArquivoContabilidadePosicionado)
            {
                case 2: return ExportarArquivoFortesFiscal(dto, empresa, usuarioIdentity);
                case 3: return ExportarArquivoQuestorContabil(dto, empresa);
                case 1: return ExportarArquivoCsv(dto, empresa);
                case 4: return ExportarArquivoEfph(dto, empresa);
                case 5: return ExportarArquivoDominio(dto, empresa);
                case 6: return ExportarArquivoAlterdataContabil(dto, empresa);
                case 7: return ExportarArquivoSiescon(dto, empresa);
                // Any code outside 1 to 7 yields an empty sequence instead of an error.
                default:
                    return Enumerable.Empty<string>();
            }
        }

        /// <summary>
        /// Loads the stored export parameters for a company so a screen can prefill them.
        /// </summary>
        public ParametrosArquivoContabilidadeDto ObterParametrosExportarArquivoDto(string idEmpresa)
        {
            try
            {
                // Looks up the single parameters record scoped to the given company.
                var entity = _parametrosArquivoContabiliadeRepositoryRead.FindOne(EntityBaseEmpresaSpecification<ParametrosArquivoContabilidade>.PorEmpresa(idEmpresa));

                // With no stored record the caller receives a fresh default dto rather than null.
                return entity == null
                    ? new ParametrosArquivoContabilidadeDto()
                    : ParametrosArquivoContabilidadeProjection.ProjectedAsDto(entity);
            }
            catch (Exception)
            {
                // Any failure while reading or projecting also falls back to a default dto, so
                // this method does not throw from its body.
                return new ParametrosArquivoContabilidadeDto();
            }
        }

        /// <summary>
        /// Persists the dto as the company's parameters record, reusing the stored record's id when
        /// one exists.
        /// </summary>
        private async Task AtualizarParametrosArquivoContabilidade(ParametrosArquivoContabilidadeDto dto, IUsuarioIdentity usuarioIdentity)
        {
            try
            {
                // The lookup uses the identity's company, so a dto cannot redirect the save to
                // another company.
                var parametros = _parametrosArquivoContabiliadeRepositoryRead.FindOne(EntityBaseEmpresaSpecification<ParametrosArquivoContabilidade>.PorEmpresa(usuarioIdentity.IdEmpresa));

                // Copying the stored id onto the dto makes the written entity carry the existing
                // record's id; with no stored record the dto id is left as the caller sent it.
                if (parametros != null)
                    dto.Id = parametros.Id.ToString();

                // Projection builds the domain entity from the dto for the identity's company; the
                // dto was mutated just above, so the id copy must happen before this.
                var entity = ParametrosArquivoContabilidadeProjection.Morfar(dto, usuarioIdentity.IdEmpresa);

                await _parametrosArquivoContabiliadeRepositoryWrite.UpdateAsync(entity);
            }
            catch (Exception e)
            {
                // Errors are logged and not rethrown, so a failed save never blocks the export
                // that follows.
                LoggerFactory.CreateLog().LogError("Falha ao Atualizar Parâmetros Arquivo Contabilidade", e);
                //  Ignore
            }
        }

        /// <summary>
        /// Builds a parameters entity for the company and hands it, with the user identity, to the
        /// Fortes Fiscal generator; this format is the only one that also receives the identity.
        /// </summary>
        private IEnumerable<string> ExportarArquivoFortesFiscal(ParametrosArquivoContabilidadeDto dto, Pessoa empresa, IUsuarioIdentity usuarioIdentity)
        {
            var parametrosArquivoContabilidade = ParametrosArquivoContabilidadeProjection.Morfar(dto, empresa.Id.ToString());
            parametrosArquivoContabilidade.SetarEmpresa(empresa);

            return _fortesFiscalService.GerarArquivo(parametrosArquivoContabilidade, usuarioIdentity);
        }

        /// <summary>
        /// Same build-and-delegate pattern as the other formats, targeting the Questor Contabil
        /// generator.
        /// </summary>
        private IEnumerable<string> ExportarArquivoQuestorContabil(ParametrosArquivoContabilidadeDto dto, Pessoa empresa)
        {
            var parametrosArquivoContabilidade = ParametrosArquivoContabilidadeProjection.Morfar(dto, empresa.Id.ToString());
            parametrosArquivoContabilidade.SetarEmpresa(empresa);

            return _questorContabilService.GerarArquivo(parametrosArquivoContabilidade);
        }

        /// <summary>
        /// Builds the parameters entity bound to the company and delegates to the CSV generator.
        /// </summary>
        private IEnumerable<string> ExportarArquivoCsv(ParametrosArquivoContabilidadeDto dto, Pessoa empresa)
        {
            var parametrosArquivoContabilidade = ParametrosArquivoContabilidadeProjection.Morfar(dto, empresa.Id.ToString());
            parametrosArquivoContabilidade.SetarEmpresa(empresa);

            return _arquivoCsvService.GerarArquivo(parametrosArquivoContabilidade);
        }

        /// <summary>
        /// Builds the parameters entity bound to the company and delegates to the Efph generator.
        /// </summary>
        private IEnumerable<string> ExportarArquivoEfph(ParametrosArquivoContabilidadeDto dto, Pessoa empresa)
        {
            var parametrosArquivoContabilidade = ParametrosArquivoContabilidadeProjection.Morfar(dto, empresa.Id.ToString());
            parametrosArquivoContabilidade.SetarEmpresa(empresa);

            return _arquivoEfphService.GerarArquivo(parametrosArquivoContabilidade);
        }

        /// <summary>
        /// Builds the parameters entity bound to the company and delegates to the Dominio
        /// generator.
        /// </summary>
        private IEnumerable<string> ExportarArquivoDominio(ParametrosArquivoContabilidadeDto dto, Pessoa empresa)
        {

            var parametrosArquivoContabilidade = ParametrosArquivoContabilidadeProjection.Morfar(dto, empresa.Id.ToString());
            parametrosArquivoContabilidade.SetarEmpresa(empresa);

            return _arquivoDominioService.GerarArquivo(parametrosArquivoContabilidade);
        }

        /// <summary>
        /// Builds the parameters entity bound to the company and delegates to the Alterdata
        /// Contabil generator.
        /// </summary>
        private IEnumerable<string> ExportarArquivoAlterdataContabil(ParametrosArquivoContabilidadeDto dto, Pessoa empresa)
        {
            var parametrosArquivoContabilidade = ParametrosArquivoContabilidadeProjection.Morfar(dto, empresa.Id.ToString());
            parametrosArquivoContabilidade.SetarEmpresa(empresa);

            return _arquivoAlterdataContabilService.GerarArquivo(parametrosArquivoContabilidade);
        }

        /// <summary>
        /// Builds the parameters entity bound to the company and delegates to the Siescon
        /// generator.
        /// </summary>
        private IEnumerable<string> ExportarArquivoSiescon(ParametrosArquivoContabilidadeDto dto, Pessoa empresa)
        {
            var parametrosArquivoContabilidade = ParametrosArquivoContabilidadeProjection.Morfar(dto, empresa.Id.ToString());
            parametrosArquivoContabilidade.SetarEmpresa(empresa);

            return _arquivoSiesconService.GerarArquivo(parametrosArquivoContabilidade);
        }

        /// <summary>
        /// Lists the month's electronic documents whose authorized or cancellation XML is not found
        /// in the company's DFe folders; only the month and year of data matter.
        /// </summary>
        public async Task<IEnumerable<MovimentacaoSemXmlDto>> ValidarXmlDocumentoFiscaisEletronicos(DateTime data, string idEmpresa)
        {
            // The range spans the first to the last calendar day of data's month; DaysInMonth
            // handles month length, so a February in a leap year ends on day 29.
            var dataInicial = new DateTime(data.Year, data.Month, 1);
            var dataFinal = new DateTime(data.Year, data.Month, DateTime.DaysInMonth(data.Year, data.Month));

            // Combines the company's active movements filtered by situation code 2 or the
            // Cancelado situation, by origin code 101 or the entrada note type, and by emission
            // date within the month range.
            var notasFiscais = await _movimentacaoRepositoryRead.FindAsync(MovimentacaoSpecification.PorData(MovimentacaoSpecification.OrPorTipo<NotaFiscalEletronicaEntrada>(MovimentacaoSpecification
                                                                                                                .PorOrigem(MovimentacaoSpecification.OrPorSituacao<Cancelado>(MovimentacaoSpecification
                                                                                                                .PorSituacao(EntityEmpresaSpecification<Movimentacao>.AtivoPorEmpresa(idEmpresa), 2)), 101)), new Emissao(), dataInicial, dataFinal));

            // An empty month returns early, before the company lookup and folder access below.
            if (!notasFiscais.Any())
                return Enumerable.Empty<MovimentacaoSemXmlDto>();

            // The folder helper is rooted at the company's CPF/CNPJ, so lookups only see that
            // company's files; ObjectId.Parse throws if idEmpresa is not a valid ObjectId.
            var geradorArquivoDFe = new GeradorArquivos(_emitenteRepositoryRead.GetById(ObjectId.Parse(idEmpresa)).CpfCnpj);
            var listaRetorno = new List<MovimentacaoSemXmlDto>();

            // Only movements that are DocumentoFiscalEletronico are checked, because the access
            // key is needed to find the XML; other movement types are silently skipped.
            foreach (var movimentacao in notasFiscais.OfType<DocumentoFiscalEletronico>())
            {
                // Both flags start true and are only ever cleared, so a document is reported only
                // when a lookup below returns nothing.
                var movimentacaoDto = new MovimentacaoSemXmlDto
                {
                    Pessoa = movimentacao.Pessoa.Nome.RemoverCaracteresNaoImprimiveis(),
                    Numero = movimentacao.Numero,
                    DataEmissao = movimentacao.DataHoraEmissao,
                    Serie = movimentacao.Serie,
                    Situacao = movimentacao.Situacao.Descricao,
                    Origem = movimentacao.Tipo.RetornarDescricao(),
                    ValorTotal = movimentacao.Total,
                    PossuiXmlCancelado = true,
                    PossuiXmlAutorizado = true
                };

                // Concluded documents are checked against the authorized folder only.
                if (movimentacao.Situacao.Is<Concluido>())
                {
                    if (string.IsNullOrEmpty(geradorArquivoDFe.ObterXmlPastaAutorizado(movimentacao.ChaveAcesso)))
                        movimentacaoDto.PossuiXmlAutorizado = false;
                }
                else if (movimentacao.Situacao.Is<Cancelado>())
                {
                    // Cancelled documents are checked against the cancellation folder only;
                    // documents in any other situation keep both flags true and are never
                    // reported.
                    if (string.IsNullOrEmpty(geradorArquivoDFe.ObterXmlPastaCancelamento(movimentacao.ChaveAcesso)))
                        movimentacaoDto.PossuiXmlCancelado = false;
                }

                // A document enters the result when either expected XML is missing; a null or
                // empty path from the helper counts as missing.
                if (!movimentacaoDto.PossuiXmlAutorizado || !movimentacaoDto.PossuiXmlCancelado)
                    listaRetorno.Add(movimentacaoDto);
            }

            return listaRetorno;
        }

        /// <summary>
        /// Counts, zips and e-mails the company's DFe XML files for the month of the dto date,
        /// returning the count lines used in the e-mail body.
        /// </summary>
        public async Task<IEnumerable<string>> EnviarEmail(GeradorArquivoContabilidadeDto geradorArquivoContabilidadeDto, IUsuarioIdentity usuarioIdentity)
        {
            // The company comes from the identity; ObjectId.Parse throws when IdEmpresa is not a
            // valid ObjectId.
            var empresa = _emitenteRepositoryRead.GetById(ObjectId.Parse(usuarioIdentity.IdEmpresa));
            var geradorArquivoDFe = new GeradorArquivos(empresa.CpfCnpj);

            var informacoes = new List<string>();

            // Reset before the counting calls below, because ObterNumeroArquivos only adds to this
            // field.
            _numeroArquivos = 0;

            #region Notas fiscais eletrônicas

            // Folder names are keyed by the month formatted as a four-digit year followed by a
            // two-digit month, and the same key is computed again for each document kind.
            var pastaAutorizadosNFe = geradorArquivoDFe.ObterPastaAutorizadosAnoMes(TipoDocumento.NFe, geradorArquivoContabilidadeDto.Data.ToString("yyyyMM"));
            // Each line has the form "label: count"; the private EnviarEmail later splits these
            // strings at the last colon to build the table, so labels must not rely on a trailing
            // colon.
            informacoes.Add(string.Format("Notas fiscais eletrônicas autorizadas: {0}", ObterNumeroArquivos(pastaAutorizadosNFe, "-procNFe")));

            var pastaCanceladasNFe = geradorArquivoDFe.ObterPastaCanceladasAnoMes(TipoDocumento.NFe, geradorArquivoContabilidadeDto.Data.ToString("yyyyMM"));
            informacoes.Add(string.Format("Notas fiscais eletrônicas canceladas: {0}", ObterNumeroArquivos(pastaCanceladasNFe, "-canc")));

            #endregion Notas fiscais eletrônicas

            #region Notas fiscais de consumidor eletrônicas

            var pastaAutorizadosNFCe = geradorArquivoDFe.ObterPastaAutorizadosAnoMes(TipoDocumento.NFCe, geradorArquivoContabilidadeDto.Data.ToString("yyyyMM"));
            informacoes.Add(string.Format("Notas fiscais consumidor eletrônicas autorizadas: {0}", ObterNumeroArquivos(pastaAutorizadosNFCe, "-procNFe")));

            var pastaCanceladasNFCe = geradorArquivoDFe.ObterPastaCanceladasAnoMes(TipoDocumento.NFCe, geradorArquivoContabilidadeDto.Data.ToString("yyyyMM"));
            informacoes.Add(string.Format("Notas fiscais consumidor eletrônicas canceladas: {0}", ObterNumeroArquivos(pastaCanceladasNFCe, "-canc")));

            #endregion Notas fiscais de consumidor eletrônicas

            #region Cupons fiscais eletrônicos

            var pastaAutorizadosCFe = geradorArquivoDFe.ObterPastaAutorizadosAnoMes(TipoDocumento.CFe, geradorArquivoContabilidadeDto.Data.ToString("yyyyMM"));
            informacoes.Add(string.Format("Cupons fiscais eletrônicos autorizados: {0}", ObterNumeroArquivos(pastaAutorizadosCFe, "-CFe")));
            var pastaCanceladasCFe = geradorArquivoDFe.ObterPastaCanceladasAnoMes(TipoDocumento.CFe, geradorArquivoContabilidadeDto.Data.ToString("yyyyMM"));
            informacoes.Add(string.Format("Cupons fiscais eletrônicos cancelados: {0}", ObterNumeroArquivos(pastaCanceladasCFe, "-canc-CFe")));

            #endregion Cupons fiscais eletrônicos

            #region Notas de entrada

            var pastaXmlNotasDeEntrada = geradorArquivoDFe.ObterPastaXmlNotasDeEntradaAnoMes(geradorArquivoContabilidadeDto.Data.ToString("yyyyMM"));
            // The empty suffix makes the count include every file in the folder, since any name
            // contains the empty string.
            informacoes.Add(string.Format("Notas de entrada: {0}", ObterNumeroArquivos(pastaXmlNotasDeEntrada, "")));

            #endregion Notas de entrada

            #region Notas fiscais eletrônicas de serviço

            // Service notes are counted from the repository instead of from folders, over the same
            // first-to-last-day range.
            var dataInicial = new DateTime(geradorArquivoContabilidadeDto.Data.Year, geradorArquivoContabilidadeDto.Data.Month, 1);
            var dataFinal = new DateTime(geradorArquivoContabilidadeDto.Data.Year, geradorArquivoContabilidadeDto.Data.Month, DateTime.DaysInMonth(geradorArquivoContabilidadeDto.Data.Year, geradorArquivoContabilidadeDto.Data.Month));

            // Same situation and date filters as the XML check, but restricted to origin code 12
            // and without the entrada type alternative.
            var nfSe = await _movimentacaoRepositoryRead.FindAsync(MovimentacaoSpecification.PorData(MovimentacaoSpecification
                                                        .PorOrigem(MovimentacaoSpecification.OrPorSituacao<Cancelado>(MovimentacaoSpecification
                                                        .PorSituacao(EntityEmpresaSpecification<Movimentacao>.AtivoPorEmpresa(usuarioIdentity.IdEmpresa), 2)), 12),
                                                        new Emissao(), dataInicial, dataFinal));

            var pastaAutorizadosNFSe = geradorArquivoDFe.ObterPastaAutorizadosAnoMes(TipoDocumento.NFSe, geradorArquivoContabilidadeDto.Data.ToString("yyyyMM"));
            var pastaCanceladasNFSe = geradorArquivoDFe.ObterPastaCanceladasAnoMes(TipoDocumento.NFSe, geradorArquivoContabilidadeDto.Data.ToString("yyyyMM"));

            // When no service notes exist, no service note lines are added to the summary at all,
            // not even zero counts.
            if (nfSe.Any())
            {
                // Authorized and cancelled counts come from the situation of each record, so
                // records in other situations add to neither line.
                informacoes.Add(string.Format("Notas fiscais eletrônicas de serviço autorizadas: {0}", nfSe.Count(x => x.Situacao.Is<Concluido>())));
                informacoes.Add(string.Format("Notas fiscais eletrônicas de serviço canceladas: {0}", nfSe.Count(x => x.Situacao.Is<Cancelado>())));
                // Assigns the number of service note records to the running total, replacing the
                // sum collected from the folder counts above; the CTe and MDFe counts that follow
                // are then added on top.
                _numeroArquivos = nfSe.Count();
            }

            #endregion Notas fiscais eletrônicas de serviço

            #region Conhecimentos de transporte eletrônicos

            var pastaAutorizadosCTe = geradorArquivoDFe.ObterPastaAutorizadosAnoMes(TipoDocumento.CTe, geradorArquivoContabilidadeDto.Data.ToString("yyyyMM"));
            informacoes.Add(string.Format("Conhecimentos de transporte eletrônico autorizados: {0}", ObterNumeroArquivos(pastaAutorizadosCTe, "-procCTe")));

            var pastaCanceladasCTe = geradorArquivoDFe.ObterPastaCanceladasAnoMes(TipoDocumento.CTe, geradorArquivoContabilidadeDto.Data.ToString("yyyyMM"));
            informacoes.Add(string.Format("Conhecimentos de transporte eletrônico cancelados: {0}", ObterNumeroArquivos(pastaCanceladasCTe, "-canc")));

            var pastaXmlConhecimentoTransporteEletronicoDeEntrada = geradorArquivoDFe.ObterPastaXmlConhecimentoTransporteEletronicoDeEntradaAnoMes(geradorArquivoContabilidadeDto.Data.ToString("yyyyMM"));
            informacoes.Add(string.Format("Conhecimentos de transporte eletrônico de entrada: {0}", ObterNumeroArquivos(pastaXmlConhecimentoTransporteEletronicoDeEntrada, "")));

            #endregion Conhecimentos de transporte eletrônicos

            #region Manifestos eletrônicos de documentos fiscais

            var pastaAutorizadosMDFe = geradorArquivoDFe.ObterPastaAutorizadosAnoMes(TipoDocumento.MDFe, geradorArquivoContabilidadeDto.Data.ToString("yyyyMM"));
            informacoes.Add(string.Format("Manifestos eletrônicos de documentos fiscais autorizados: {0}", ObterNumeroArquivos(pastaAutorizadosMDFe, "-procMDFe")));

            var pastaCanceladasMDFe = geradorArquivoDFe.ObterPastaCanceladasAnoMes(TipoDocumento.MDFe, geradorArquivoContabilidadeDto.Data.ToString("yyyyMM"));
            informacoes.Add(string.Format("Manifestos eletrônicos de documentos fiscais cancelados: {0}", ObterNumeroArquivos(pastaCanceladasMDFe, "-canc")));

            #endregion Manifestos eletrônicos de documentos fiscais

            // Thrown before any folder or zip work, so no temporary files are touched when the
            // month has nothing to send.
            if (_numeroArquivos == 0)
                throw new Exception("Nenhum documento fiscal eletrônico localizado no período solicitado.");

            // Clearing the shared folder first ensures only this call's archive parts are found
            // and attached below.
            if (Directory.Exists(_pasta))
                Directory.Delete(_pasta, true);

            Directory.CreateDirectory(_pasta);

            // Archive name combines the month as two-digit month plus four-digit year and the
            // company CNPJ, placed inside the temporary folder.
            var mes = Path.Combine(_pasta, $"DFe_{geradorArquivoContabilidadeDto.Data:MMyyyy}_{empresa.Cnpj}.zip");

            // Maps each source folder to a relative path inside the archive and a suffix string;
            // keys must be distinct and non-null, since the collection initializer throws on a
            // duplicate or null key.
            var pastas = new Dictionary<string, KeyValuePair<string, string>>()
            {
                { pastaAutorizadosNFe, new KeyValuePair<string, string>(Path.Combine("NFe", "Autorizadas"), "-procNFe") },
                { pastaCanceladasNFe, new KeyValuePair<string, string>(Path.Combine("NFe", "Canceladas"), string.Empty) },
                { pastaAutorizadosNFCe, new KeyValuePair<string, string>(Path.Combine("NFCe", "Autorizadas"), "-procNFe") },
                { pastaCanceladasNFCe, new KeyValuePair<string, string>(Path.Combine("NFCe", "Canceladas"), string.Empty) },
                { pastaAutorizadosCFe, new KeyValuePair<string, string>(Path.Combine("CFe", "Autorizados"), string.Empty) },
                { pastaCanceladasCFe, new KeyValuePair<string, string>(Path.Combine("CFe", "Cancelados"), string.Empty) },
                { pastaXmlNotasDeEntrada, new KeyValuePair<string, string>(Path.Combine("NFe", "XmlNotasDeEntrada"), string.Empty) },
                { pastaAutorizadosNFSe, new KeyValuePair<string, string>(Path.Combine("NFSe", "Autorizadas"), string.Empty) },
                { pastaCanceladasNFSe, new KeyValuePair<string, string>(Path.Combine("NFSe", "Canceladas"), string.Empty) },
                { pastaAutorizadosCTe, new KeyValuePair<string, string>(Path.Combine("CTe", "Autorizados"), "-procCTe") },
                { pastaCanceladasCTe, new KeyValuePair<string, string>(Path.Combine("CTe", "Cancelados"), string.Empty) },
                { pastaXmlConhecimentoTransporteEletronicoDeEntrada, new KeyValuePair<string, string>(Path.Combine("CTe", "XmlConhecimentoTransporteEletronicoDeEntrada"), string.Empty) },
                { pastaAutorizadosMDFe, new KeyValuePair<string, string>(Path.Combine("MDFe", "Autorizados"), "-procMDFe") },
                { pastaCanceladasMDFe, new KeyValuePair<string, string>(Path.Combine("MDFe", "Canceladas"), string.Empty) }
            };

            // Compresses the mapped folders into the archive path; the output may end up as more
            // than one file in the temporary folder, which the loop below handles.
            HelperCompressao.CompactarDiretorio(mes, pastas, 10000000);

            // The movement summary is computed once and reused for every e-mail part.
            var resumoMovimentacoes = await ResumoPorOrigemESituacao(geradorArquivoContabilidadeDto.Data, usuarioIdentity.IdEmpresa);

            // Every file left in the temporary folder is treated as an attachment to send.
            var arquivosDoDiretorio = new DirectoryInfo(_pasta).GetFiles();

            // A single file goes out in one message without a part suffix or split notice.
            if (arquivosDoDiretorio.Length == 1)
            {
                foreach (var file in arquivosDoDiretorio)
                {
                    await EnviarEmail(geradorArquivoContabilidadeDto, empresa, informacoes, resumoMovimentacoes, file.FullName);
                }
            }
            else
            {
                // Otherwise each file gets its own message; three files give subjects ending in "
                // Parte 1/3", " Parte 2/3" and " Parte 3/3". With zero files this loop simply
                // sends nothing.
                var contador = 1;

                foreach (var file in arquivosDoDiretorio)
                {
                    // Parts are sent one after another, and a failure on one part stops the
                    // remaining parts.
                    await EnviarEmail(geradorArquivoContabilidadeDto, empresa, informacoes, resumoMovimentacoes, file.FullName, $" Parte {contador}/{arquivosDoDiretorio.Length}", true);
                    contador++;
                }
            }

            // The returned lines are the same count strings placed into the e-mail table.
            return informacoes;
        }

        /// <summary>
        /// Counts files in a folder whose names contain the suffix and adds the result to the
        /// running total; a missing folder counts as zero and adds nothing.
        /// </summary>
        private int ObterNumeroArquivos(string pasta, string sufixo)
        {
            // Only the top level of the folder is scanned, and matching is a substring test, so
            // "-canc" also matches a name containing "-canc-CFe".
            var numeroArquivos = Directory.Exists(pasta)
                ? new DirectoryInfo(pasta).GetFiles().Count(x => x.Name.Contains(sufixo))
                : 0;

            // This side effect is what lets EnviarEmail detect an empty month, so counts must go
            // through this method rather than be computed directly.
            _numeroArquivos += numeroArquivos;

            return numeroArquivos;
        }

        /// <summary>
        /// Sends one message with one attachment, using the company's stored SMTP settings and an
        /// HTML body built from the count lines and the movement summary.
        /// </summary>
        private async Task EnviarEmail(GeradorArquivoContabilidadeDto geradorArquivoContabilidadeDto, Pessoa emitente, IEnumerable<string> informacoes, IEnumerable<CodigoDescricaoValorDto> resumoMovimentacoes, string caminhoArquivos, string complementoAssunto = null, bool particionado = false)
        {
            // SMTP settings are loaded per company and again for each part of a split send.
            var configuracaoEmail = _configuracaoRepositoryRead.ObterConfiguracaoEmail(emitente.Id.ToString());

            // Invalid settings abort the send with a message pointing the user to the
            // configuration screen.
            if (!configuracaoEmail.Valido)
                throw new Exception("Verifique as configurações de e-mail!\nAcesse Auxiliares/Configurações/Auxiliar");

            // The subject carries the month as two-digit month and four-digit year plus the
            // company name, with the part suffix appended only when one is given.
            var assunto = string.IsNullOrEmpty(complementoAssunto)
                ? $"Documentos fiscais eletrônicos referente {geradorArquivoContabilidadeDto.Data:MM/yyyy} - {emitente.Nome}"
                : $"Documentos fiscais eletrônicos referente {geradorArquivoContabilidadeDto.Data:MM/yyyy} - {emitente.Nome} {complementoAssunto}";

            // Turns each count line into a two-column table row.
            var linhas = string.Join("", informacoes.Select(i =>
                {
                    // Splitting at the last colon keeps any colon inside the label: "Notas de
                    // entrada: 5" gives label "Notas de entrada" and value "5"; a line without a
                    // colon becomes a label with an empty value.
                    var p = i.LastIndexOf(':');
                    var rotulo = p >= 0 ? i.Substring(0, p) : i;
                    var valor = p >= 0 ? i.Substring(p + 1).Trim() : "";

                    return $"<tr>" +
                           $"<td style='{"border:1px solid #ccc;padding:5px 10px;"}'>{rotulo}</td>" +
                           $"<td style='{"border:1px solid #ccc;padding:5px 10px;text-align:right;"}'>{valor}</td>" +
                           $"</tr>";
                }));

            // Wraps the count rows in a table with Documento and Quantidade headers, using inline
            // styles only.
            var tabelaResumoOrigemESituacao = $"<table style='{"border-collapse:collapse;width:100%;font-family:Arial,sans-serif;font-size:13px;"}'>\r\n                                 " +
                                              $"<thead>" +
                                              $"<tr>" +
                                              $"<th style='{"background:#f2f2f2;border:1px solid #ccc;padding:6px 10px;text-align:left;"}'>Documento</th>" +
                                              $"<th style='{"background:#f2f2f2;border:1px solid #ccc;padding:6px 10px;text-align:left;"}'>Quantidade</th>" +
                                              $"</tr>" +
                                              $"</thead>\r\n                                 " +
                                              $"<tbody>{linhas}</tbody>\r\n                                 " +
                                              $"</table>";

            var tabelaResumoMovimentacoes = "";

            // The summary is materialized once so it is not enumerated twice; a null summary is
            // tolerated here.
            var rm = resumoMovimentacoes?.ToList();

            // With a null or empty summary the second table is left out of the body entirely.
            if (rm != null && rm.Any())
            {
                var linhasResumo = string.Join("", rm.Select(r =>
                    $"<tr>" +
                    $"<td style='{"border:1px solid #ccc;padding:5px 10px;"}'>{r.Descricao}</td>" +
                    $"<td style='{"border:1px solid #ccc;padding:5px 10px;text-align:right;"}'>{r.Valor}</td>" +
                    $"</tr>"));

                tabelaResumoMovimentacoes = $"<br/><b>Resumo de movimentações</b><br/>\r\n                " +
                                            $"<table style='{"border-collapse:collapse;width:100%;font-family:Arial,sans-serif;font-size:13px;"}'>\r\n                " +
                                            $"<thead>" +
                                            $"<tr>" +
                                            $"<th style='{"background:#f2f2f2;border:1px solid #ccc;padding:6px 10px;text-align:left;"}'>Tipo / Situação</th>" +
                                            $"<th style='{"background:#f2f2f2;border:1px solid #ccc;padding:6px 10px;text-align:left;"}'>Total</th>" +
                                            $"</tr>" +
                                            $"</thead>\r\n                " +
                                            $"<tbody>{linhasResumo}</tbody>\r\n                " +
                                            $"</table>";
            }

            // The split notice tells recipients to gather all parts in one folder before
            // extracting, matching the multi-part archive produced by the caller.
            var infoParticionado = particionado
                ? "<br/><b>Esse e-mail foi particionado. Aguarde a chegada de todos os e-mails, faça o download de todos os anexos no mesmo diretório, e descompacte o arquivo com extensão 'zip'</b>"
                : "";

            // Body order is company name and formatted CNPJ, the user's free text from Corpo, the
            // counts table, the movement summary and then the split notice.
            var informacoesArquivos = $"<p><b>Razão Social:</b> {emitente.Nome}<br/><b>CNPJ:</b> {emitente.CpfCnpjFormatado}</p>\r\n                        " +
                                      $"<p>{geradorArquivoContabilidadeDto.Corpo}</p>\r\n                        " +
                                      $"<b>Documentos fiscais eletrônicos</b><br/>\r\n                        " +
                                      $"{tabelaResumoOrigemESituacao}\r\n                        " +
                                      $"{tabelaResumoMovimentacoes}\r\n                        " +
                                      $"{infoParticionado}";

            // The blind copy goes to the sending account only when EnviarCopiaRemetente is set,
            // otherwise an empty address is passed; replies are directed to the address chosen in
            // the dto.
            var emailServiceFactory = new EnvioEmailServiceFactory().SetarServidorSmtp(configuracaoEmail.ServidorSmtp)
                                                                    .SetarAssunto(assunto)
                                                                    .SetarEmailCopiaOculta(configuracaoEmail.EnviarCopiaRemetente ? configuracaoEmail.UsuarioEmail : string.Empty, emitente.Nome)
                                                                    .SetarEmailRemetente(configuracaoEmail.UsuarioEmail, emitente.Nome)
                                                                    .SetarEmailRemetenteParaResposta(geradorArquivoContabilidadeDto.EmailResposta)
                                                                    .AdicionarDestinatarios(geradorArquivoContabilidadeDto.Email, "")
                                                                    .SetarMensagem(informacoesArquivos)
                                                                    .SetarPorta(configuracaoEmail.PortaEmail)
                                                                    .SetarSenha(configuracaoEmail.SenhaEmail)
                                                                    .SetarUsaSsl(configuracaoEmail.UsaSsl)
                                                                    .SetarIgnorarCertificadoInvalido(configuracaoEmail.IgnorarCertificadoInvalido);

            // Only one attachment per message, the single file passed in by the caller.
            emailServiceFactory.AdicionarAnexo(caminhoArquivos);

            // The configured factory must be registered as current before Create, because Create
            // builds the service from whichever factory is current.
            EmailServiceFactory.SetCurrent(emailServiceFactory);
            var serviceEmail = EmailServiceFactory.Create();

            // Disposal is in a finally block so the mail service is released even when sending
            // throws, and the exception still reaches the caller.
            try
            {
                await serviceEmail.Enviar();
            }
            finally
            {
                serviceEmail.Dispose();
            }
        }

        /// <summary>
        /// Builds the month's value summary grouped by document kind and situation, sorted by
        /// description, for display and for the e-mail body.
        /// </summary>
        public async Task<IEnumerable<CodigoDescricaoValorDto>> ResumoPorOrigemESituacao(DateTime data, string idEmpresa)
        {
            // The first-to-last-day range of data's month, the same calculation as in the XML
            // check.
            var dataInicial = new DateTime(data.Year, data.Month, 1);
            var dataFinal = new DateTime(data.Year, data.Month, DateTime.DaysInMonth(data.Year, data.Month));

            // Unlike the other queries there is no situation filter here, so movements of origin
            // code 101 or of the entrada note type appear in every situation.
            var movimentacoes = await _movimentacaoRepositoryRead.FindAsync(MovimentacaoSpecification
                .PorData(
                    MovimentacaoSpecification
                        .OrPorTipo<NotaFiscalEletronicaEntrada>(
                            MovimentacaoSpecification.PorOrigem(
                                EntityEmpresaSpecification<Movimentacao>.AtivoPorEmpresa(idEmpresa),
                                101)),
                    new Emissao(),
                    dataInicial,
                    dataFinal));

            // Groups by movement type and situation code; the description uses the first item's
            // situation text, and the value sums Total with the n2 format, so a sum of 1234.5
            // shows as "R$ 1,234.50" under an invariant culture or "R$ 1.234,50" under pt-BR.
            var movimentacoesAgrupadas = movimentacoes?.GroupBy(
                x => new
                {
                    x.Tipo,
                    x.Situacao.Codigo
                }).Select(y => new CodigoDescricaoValorDto
            {
                Descricao =
                    $"{y.Key.Tipo.RetornarDescricao()} - {y.First().Situacao.Descricao}",
                Valor = $"R$ {y.Sum(x => x.Total):n2}"
            }).ToListEmptyWhenNull();

            // Manifests of the company with emission date inside the same range.
            var manifestos = await _manifestoEletronicoDocumentoFiscalRepositoryRead.FindAsync(ManifestoEletronicoDocumentoFiscalSpecification.PorDataEmissao(ManifestoEletronicoDocumentoFiscalSpecification.PorEmpresa(idEmpresa), dataInicial, dataFinal));

            // Manifests are grouped by situation code only and summed by ValorCarga, so each
            // situation gives one row.
            var mdfesAgrupados = manifestos?.GroupBy(
                x => x.Situacao.Codigo).Select(y => new CodigoDescricaoValorDto
            {
                Descricao =
                    $"Manifesto eletrônico de documentos fiscais - {y.FirstOrDefault()?.Situacao.Descricao}",
                Valor = $"R$ {y.Sum(x => x.ValorCarga):n2}"
            }).ToListEmptyWhenNull();

            // Transport documents of the company with emission date inside the same range.
            var conheciments = await _conhecimentoTransporteEletronicoRepositoryRead.FindAsync(ConhecimentoTransporteEletronicoSpecification.PorDataEmissao(ConhecimentoTransporteEletronicoSpecification.PorEmpresa(idEmpresa), dataInicial, dataFinal));

            // Transport documents are grouped by situation code only and summed by
            // ValorPrestacaoServico.
            var ctesAgrupados = conheciments?.GroupBy(
                x => x.Situacao.Codigo).Select(y => new CodigoDescricaoValorDto
                {
                    Descricao =
                        $"Conhecimentos de transporte eletrônico - {y.FirstOrDefault()?.Situacao.Descricao}",
                    Valor = $"R$ {y.Sum(x => x.ValorPrestacaoServico):n2}"
                }).ToListEmptyWhenNull();

            // Movement rows come first, then manifests, then transport documents; a null manifest
            // or transport list is replaced by an empty one, but a null movement list makes the
            // whole result null.
            var resultado = movimentacoesAgrupadas?.Concat(mdfesAgrupados ?? new List<CodigoDescricaoValorDto>())
                .Concat(ctesAgrupados ?? new List<CodigoDescricaoValorDto>());

            // A null concatenation becomes an empty list so the checks below never see null.
            if (resultado == null)
                resultado = new List<CodigoDescricaoValorDto>();

            // An empty summary is returned as an empty sequence, which the e-mail body treats as
            // no summary table.
            if (!resultado.Any())
                return Enumerable.Empty<CodigoDescricaoValorDto>();

            // Rows are sorted by description text, so the concatenation order above does not
            // survive into the output.
            return resultado.OrderBy(x => x.Descricao);
        }
    }
}
