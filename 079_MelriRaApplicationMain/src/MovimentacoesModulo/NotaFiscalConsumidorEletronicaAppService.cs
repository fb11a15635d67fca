/*
 * Builds NFC-e movements from DTOs and transmits them, in the normal mode or in offline
 * contingency depending on the server configuration's emission type, with an optional automatic
 * fallback to contingency. Every transmission goes through EfetivarNotaFiscalConsumidorEletronica,
 * which saves the entity and then, on a background thread, effectuates it once its situation is
 * Autorizado. Batch methods retransmit contingency and rejected documents with a flag that turns
 * the fallbacks off. Other methods let a client sign and send the XML itself: this class numbers
 * and signs the document, then applies the SOAP response the client returns for authorization or
 * cancellation. Repositories and services are injected and shared with the base class, and Morfar
 * must run before a DTO-based document can be effectuated or signed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using MongoDB.Bson;
using MelriRa.Application.Core.Contracts.CadastrosModulo;
using MelriRa.Application.Core.Projections.MovimentacoesProjection;
using MelriRa.Application.Core.Projections.MovimentacoesProjection.PessoasHistorico;
using MelriRa.Application.Core.Projections.MovimentacoesProjection.Saidas;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Domain.Core;
using MelriRa.Domain.Core.Events;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.ConfiguracoesServidor;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Inutilizacoes;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.SequenciaisMovimentacoes;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Turnos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Fisicas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.PessoasHistorico;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.RegistrosPafEcf;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;
using MelriRa.Domain.Main.Events.MovimentacoesEv;
using MelriRa.Domain.Main.Services.MovimentacoesSer;
using MelriRa.Domain.Main.Services.MovimentacoesSer.Interfaces;
using MelriRa.Domain.Main.Strategy.DocumentosFiscaisEletronicos;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes;
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.ConsultaSituacaoLoteNotaFiscal;
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.Eventos;
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.EnvioLoteNotaFiscal;
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal;
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.Soap;
using MelriRa.Infrastructure.Crosscutting.DFe.Util;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Exceptions;
using MelriRa.Infrastructure.Crosscutting.Function;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Logging;
using MelriRa.Infrastructure.Crosscutting.Model;
using MelriRa.Infrastructure.Crosscutting.Model.SituacoesMovimentacao;
using MelriRa.Infrastructure.Crosscutting.NetFramework.Logging;
using MelriRa.Infrastructure.Crosscutting.RegistrosPafEcf.Classes;
using MelriRa.Infrastructure.Crosscutting.Service;
using MelriRa.Infrastructure.Data.Core.Interfaces;

namespace MelriRa.Application.Main.MovimentacoesModulo
{
    /// <summary>
    /// Extends the shared electronic-fiscal-document base service. Members used here but not
    /// declared in this class come from that base: MovimentacaoRepositoryRead,
    /// ProdutoServicoEmpresaRepositoryRead, _documentoFiscalEletronicoService and
    /// ConsultarSituacao. The constructor hands the base several of the same repositories.
    /// </summary>
    public class NotaFiscalConsumidorEletronicaAppService
        : MovimentacaoDocumentoFiscalEletronicoBaseAppServiceBase, INotaFiscalConsumidorEletronicaAppService
    {
        /// <summary>
        /// Per-user output configuration. It supplies the NFC-e sequence reference and the
        /// configured list of people allowed to obtain the XML.
        /// </summary>
        private readonly IConfiguracaoRepositoryRead _configuracaoRepository;
        private readonly ISequenciaMovimentacaoRepositoryRead _sequenciaMovimentacaoRepositoryRead;
        /// <summary>
        /// Draws the next number in ObterXmlNfceAssinado when a document still has number 0. The
        /// same instance is also handed to the base class.
        /// </summary>
        private readonly ISequenciaMovimentacaoRepositoryWrite _sequenciaMovimentacaoRepositoryWrite;

        private readonly IConfiguracaoServidorRepositoryRead _configuracaoServidorRepositoryRead;
        /// <summary>
        /// The same object the base receives as its document service. This typed reference exposes
        /// the NFC-e-only operations: offline contingency emission and signed XML generation for
        /// authorization and cancellation.
        /// </summary>
        private readonly INotaFiscalConsumidorEletronicaService _notaFiscalConsumidorEletronicaService;
        private readonly IPessoaRepositoryRead _pessoaRepositoryRead;
        /// <summary>
        /// Also passed to the base. Every save in this class goes through this field's Update,
        /// including the saves made from background threads.
        /// </summary>
        private readonly IMovimentacaoRepositoryWrite _movimentacaoRepositoryWrite;
        /// <summary>
        /// The turn and turn-launch readers are used only by ObterNfceComPendenciasTurno.
        /// </summary>
        private readonly ITurnoRepositoryRead _turnoRepositoryRead;
        private readonly IRepositoryRead<TurnoLancamento> _turnoLancamentoRepositoryRead;
        /// <summary>
        /// Write side for the server configuration, used only by AlterarTipoEmissao to store the
        /// toggled emission type.
        /// </summary>
        private readonly IRepositoryBaseWrite<ConfiguracaoServidor> _configuracaoServidorRepositoryWrite;
        /// <summary>
        /// The PAF-ECF register reader and writer are used only by GerarRegistroE2.
        /// </summary>
        private readonly IRegistroPafEcfRepositoryRead _registroPafEcfRepositoryRead;
        private readonly IRegistroPafEcfRepositoryWrite _registroPafEcfRepositoryWrite;

        public NotaFiscalConsumidorEletronicaAppService(
            IProdutoServicoEmpresaRepositoryRead produtoServicoEmpresaRepositoryRead,
            IConfiguracaoRepositoryRead configuracaoRepository,
            IMovimentacaoRepositoryRead movimentacaoRepositoryRead,
            IMovimentacaoRepositoryWrite movimentacaoRepositoryWrite,
            ISequenciaMovimentacaoRepositoryRead sequenciaMovimentacaoRepositoryRead,
            ISequenciaMovimentacaoRepositoryWrite sequenciaMovimentacaoRepositoryWrite,
            IDomainService<InutilizacaoService> inutilizacaoService,
            IConfiguracaoServidorRepositoryRead configuracaoServidorRepositoryRead,
            IRepositoryBaseWrite<ConfiguracaoServidor> configuracaoServidorRepositoryWrite,
            IRepositoryWrite<Inutilizacao> inutilizacaoRepositoryWrite,
            INotaFiscalConsumidorEletronicaService documentoFiscalEletronicoService,
            IPessoaRepositoryRead pessoaRepositoryRead,
            ITurnoRepositoryRead turnoRepositoryRead,
            IRepositoryRead<TurnoLancamento> turnoLancamentoRepositoryRead,
            IRegistroPafEcfRepositoryRead registroPafEcfRepositoryRead,
            IRegistroPafEcfRepositoryWrite registroPafEcfRepositoryWrite,
            IConsultarSituacaoService consultarSituacaoService)
            : base(
                produtoServicoEmpresaRepositoryRead,
                movimentacaoRepositoryRead,
                movimentacaoRepositoryWrite,
                sequenciaMovimentacaoRepositoryWrite,
                inutilizacaoService,
                configuracaoServidorRepositoryRead,
                inutilizacaoRepositoryWrite,
                documentoFiscalEletronicoService,
                consultarSituacaoService)
        {
            _configuracaoRepository = configuracaoRepository;
            _movimentacaoRepositoryWrite = movimentacaoRepositoryWrite;
            _sequenciaMovimentacaoRepositoryRead = sequenciaMovimentacaoRepositoryRead;
            _sequenciaMovimentacaoRepositoryWrite = sequenciaMovimentacaoRepositoryWrite;
            _configuracaoServidorRepositoryRead = configuracaoServidorRepositoryRead;
            _configuracaoServidorRepositoryWrite = configuracaoServidorRepositoryWrite;
            _notaFiscalConsumidorEletronicaService = documentoFiscalEletronicoService;
            _pessoaRepositoryRead = pessoaRepositoryRead;
            _turnoRepositoryRead = turnoRepositoryRead;
            _turnoLancamentoRepositoryRead = turnoLancamentoRepositoryRead;
            _registroPafEcfRepositoryRead = registroPafEcfRepositoryRead;
            _registroPafEcfRepositoryWrite = registroPafEcfRepositoryWrite;

            // Installs a trace-source log factory as the current one each time an instance is
            // built. The LoggerFactory.CreateLog calls in the catch blocks below rely on a current
            // factory being set.
            LoggerFactory.SetCurrent(new TraceSourceLogFactory());
        }

        /// <summary>
        /// Turns a DTO into a domain movement. First it fills the DTO's list of CPF/CNPJ values
        /// authorized to obtain the XML. It then projects the DTO with the output configuration and
        /// NFC-e sequence. For a stored document, it merges that projection into the persisted
        /// entity.
        /// </summary>
        protected override Movimentacao Morfar(MovimentacaoDto dto, IUsuarioIdentity usuarioIdentity)
        {
            var configuracao = _configuracaoRepository.Get(usuarioIdentity);
            // The sequence is found through the ReferenciaObjectId kept in the output
            // configuration. It is passed to the projection together with the configuration.
            var sequenciaMovimentacao = _sequenciaMovimentacaoRepositoryRead
                .GetOneBy(x => x.Id, configuracao.Saida.SequenciaMovimentacaoNFCe.ReferenciaObjectId);

            // ToListEmptyWhenNull turns a null query result into an empty list, so the Any check
            // below sees an empty list rather than null.
            var pessoasFisicasAtivas = _pessoaRepositoryRead
                .Find(PessoaSpecifications.AtivoPorTipoCadastro(true, TipoPessoaCadastro.Fisica))
                .ToListEmptyWhenNull();

            // Gathers accountant CNPJs, the individuals' own CPF/CNPJ and configured entries.
            // Duplicates are allowed here and removed when the list is assigned to the DTO.
            var configSeramExportadosParaXml = new List<string>();
            if (pessoasFisicasAtivas.Any())
            {
                // Contabilista is optional. The null-conditional gives null for individuals
                // without one, and the Where drops those entries.
                configSeramExportadosParaXml.AddRange(pessoasFisicasAtivas
                    .Select(a => a.To<Fisica>().Contabilista?.CnpjContabilidade)
                    .Where(a => a.IsNotNull()));

                configSeramExportadosParaXml.AddRange(pessoasFisicasAtivas
                    .Select(a => a.CpfCnpj)
                    .Where(a => a.IsNotNull()));
            }

            // Configured entries are appended whether or not any active individuals were found.
            // Cast<string> throws InvalidCastException if a stored value is not a string.
            configSeramExportadosParaXml.AddRange(configuracao.Saida.ListaPessoasAutorizadasAcessarXml.Valor.Cast<string>());

            // Distinct keeps the first occurrence of each value. For example, an accountant CNPJ
            // that is also in the configured list ends up only once.
            dto.ListaCpfCnpjAutorizacaoObterXmlNfe = new List<string>(configSeramExportadosParaXml).Distinct();

            // The projection receives the DTO with the authorized list already set, so that
            // assignment has to happen before this call.
            var notaFiscalConsumidorEletronica = NotaFiscalConsumidorEletronicaProjection
                .MorfarNotaFiscalConsumidorEletronica(dto, usuarioIdentity.NomeUsuario, configuracao, sequenciaMovimentacao);

            // New documents skip the repository lookup and are returned exactly as projected.
            if (dto.IsTransient())
            {
                return notaFiscalConsumidorEletronica;
            }

            // ObjectId.Parse throws a FormatException when dto.Id is not a valid ObjectId string.
            var nfceExistente = MovimentacaoRepositoryRead.GetOneBy(x => x.Id, ObjectId.Parse(dto.Id));
            // An id that matches no stored movement falls back to the freshly projected entity.
            if (nfceExistente.IsNull())
            {
                return notaFiscalConsumidorEletronica;
            }

            // A stored document is changed through its own Atualizar, which gets the projection
            // and the user name. Atualizar's result is returned instead of the projection.
            return nfceExistente.Atualizar(notaFiscalConsumidorEletronica, usuarioIdentity.NomeUsuario);
        }

        /// <summary>
        /// Returns the configured NFC-e emission type after checking that a certificate thumbprint
        /// is configured. Only when that type is 1 does it build a fiscal-document strategy and run
        /// the service status query; a failure there propagates to the caller.
        /// </summary>
        public int ConsultarStatusServicoTipoDeEmissaoSelecionado(IUsuarioIdentity usuarioIdentity)
        {
            try
            {
                var configuracaoServidor = _configuracaoServidorRepositoryRead.Get(usuarioIdentity);

                // An empty or null thumbprint stops the method before any company lookup or
                // network call.
                if (string.IsNullOrEmpty(configuracaoServidor.NFe.CertificadoDigitalNFeThumbPrint.Valor))
                {
                    throw new Exception("Certificado digital não foi informado nas configurações do servidor");
                }

                var empresa = _pessoaRepositoryRead.GetOneBy(x => x.Id, ObjectId.Parse(usuarioIdentity.IdEmpresa));

                // Any other value, such as 9 (AlterarTipoEmissao switches between 1 and 9), skips
                // the status query and is returned directly.
                if (configuracaoServidor.NFe.TipoEmissaoNFCe.Valor == 1)
                {
                    // The builder collects the company CNPJ, the state IBGE code from the main
                    // address, environment, thumbprint, decrypted PIN, proxy and layout flags.
                    // Criar produces the strategy, and ConsultarSituacaoServico runs the query.
                    FluentFactory<DocumentoFiscalStrategyFactory>.Init()
                        .SetarCnpjEmpresa(empresa.CpfCnpj)
                        .SetarCodigoIbgeUfEmpresa(empresa.Carteira.EnderecoPrincipalNacional.Municipio.Uf.CodigoIbge)
                        .SetarTipoAmbiente(configuracaoServidor.NFe.TipoAmbiente.Valor)
                        .SetarTipoDocumento(TipoDocumento.NFCe)
                        .SetarTipoEmissao(configuracaoServidor.NFe.TipoEmissaoNFe.Valor)
                        .SetarTumbPrint(configuracaoServidor.NFe.CertificadoDigitalNFeThumbPrint.Valor)
                        .SetarPin(configuracaoServidor.NFe.Pin.ValorDescifrado)
                        .SetarEmpresaReferencia(configuracaoServidor.EmpresaReferencia.ToString())
                        .SetarProxy(configuracaoServidor.Geral.ObterProxy())
                        .SetarGerarNovosCodigosPagamentoNt2020006(configuracaoServidor.NFe.GerarNovosCodigosPagamentoNt2020006)
                        .SetarGerarQRVersao3Nt2025001(configuracaoServidor.NFe.GerarQRVersao3Nt2025001)
                        .SetarGerarCamposReferenteReformaTributariaConsumo(configuracaoServidor.NFe.GerarCamposReferenteReformaTributariaConsumo)
                        .Criar()
                        .ConsultarSituacaoServico();
                }                

                return configuracaoServidor.NFe.TipoEmissaoNFCe.Valor;
            }
            catch (Exception ex)
            {
                // Errors are logged and rethrown with a bare throw, so callers still receive the
                // original exception and its stack trace.
                var logger = LoggerFactory.CreateLog();
                logger.LogError(ex.Message, ex);
                throw;
            }
        }

        /// <summary>
        /// Flips the stored NFC-e emission type between 1 and 9 and saves the server configuration.
        /// Any other stored value throws NotImplementedException before anything is written.
        /// </summary>
        public void AlterarTipoEmissao(IUsuarioIdentity usuarioIdentity)
        {
            var configuracaoServidor = _configuracaoServidorRepositoryRead.Get(usuarioIdentity);

            switch (configuracaoServidor.NFe.TipoEmissaoNFCe.Valor)
            {
                case 9:
                    configuracaoServidor.NFe.TipoEmissaoNFCe.SetarValor(1);
                    break;
                case 1:
                    configuracaoServidor.NFe.TipoEmissaoNFCe.SetarValor(9);
                    break;
                default:
                    throw new NotImplementedException();
            }

            _configuracaoServidorRepositoryWrite.Update(configuracaoServidor);
        }

        /// <summary>
        /// Projects the DTO, creates the PAF-ECF E2 register when it applies, and transmits through
        /// EfetivarNotaFiscalConsumidorEletronica. It returns the DTO with the gzip-compressed,
        /// Base64-encoded authorized XML.
        /// </summary>
        public MovimentacaoDto EfetivarPreDocumento(MovimentacaoDto dto, IUsuarioIdentity usuarioIdentity)
        {
            try
            {
                var notaFiscalConsumidorEletronica = Morfar(dto, usuarioIdentity);
                // GerarRegistroE2 catches and logs its own errors, so a failure there never stops
                // the transmission that follows.
                GerarRegistroE2(notaFiscalConsumidorEletronica);

                // The server configuration decides, inside the effectuation step, between normal
                // and contingency transmission.
                var configServidorSequenciaMovimentacao = _configuracaoServidorRepositoryRead.Get(usuarioIdentity);

                EfetivarNotaFiscalConsumidorEletronica(notaFiscalConsumidorEletronica, configServidorSequenciaMovimentacao, usuarioIdentity);

                // The background thread started during effectuation is not awaited here. The
                // projection is taken as soon as the synchronous part returns.
                var retorno = MovimentacaoProjection.ProjectedAsDto(notaFiscalConsumidorEletronica);
                return PreencherXmlTextoAutorizadoNfceCompactadoGZip(retorno);
            }
            catch (Exception e)
            {
                // On failure, the stored movement is looked up by the DTO id. Without one there is
                // nothing to recover, and the original exception is rethrown.
                var idFiltro = HelperObjectId.TryParseReferencia(dto.Id);
                var movimentacaoExistente = MovimentacaoRepositoryRead.GetOneBy(x => x.Id, idFiltro);

                if (movimentacaoExistente == null)
                {
                    throw;
                }

                // Logs the failure with the stored document number before deciding whether it can
                // be recovered.
                LoggerFactory.CreateLog().LogError(string.Format("Falha ao efetivar NFC-e #{0}", movimentacaoExistente.Numero), e);

                // The one recovered case is a message containing "não pode ser atualizado." on a
                // document already Concluido with at least one Autorizado history entry. That
                // document is returned with its authorized XML instead of an error. Every other
                // case rethrows.
                if (e.Message.Contains("não pode ser atualizado.") && movimentacaoExistente.Situacao is Concluido)
                {
                    if (movimentacaoExistente.Historicos.Any(x => x.SituacaoMovimentacao is Autorizado))
                    {
                        var retorno = MovimentacaoProjection.ProjectedAsDto(movimentacaoExistente);
                        return PreencherXmlTextoAutorizadoNfceCompactadoGZip(retorno);
                    }
                }

                throw;
            }
        }

        /// <summary>
        /// Ensures a PAF-ECF E2 register exists for the company and emission date, but only for
        /// companies whose main address is in "SC". It never throws to its caller.
        /// </summary>
        private void GerarRegistroE2(Movimentacao notaFiscalConsumidorEletronica)
        {
            try
            {
                // Equals is an ordinal, case-sensitive comparison, so only the exact abbreviation
                // "SC" continues.
                if (!notaFiscalConsumidorEletronica.Empresa.EnderecoPrincipal.Municipio.Uf.Sigla.Equals("SC"))
                {
                    return;
                }

                // The specification chain starts from all PAF-ECF records and narrows to this
                // company, then to this emission date, then to the RegistroE2 type.
                var possuiRegistroE2 = RegistroPafEcfSpecifications
                    .PorTipoRegistro<RegistroE2>(
                        RegistroPafEcfSpecifications
                            .PorDataMovimento(
                                RegistroPafEcfSpecifications
                                    .PorEmpresa(EntityBaseSpecification<RegistroPafEcf>.All(),
                                        notaFiscalConsumidorEletronica.EmpresaReferencia),
                                notaFiscalConsumidorEletronica.DataHoraEmissao));

                if (_registroPafEcfRepositoryRead.PossuiRegistro(possuiRegistroE2))
                {
                    return;
                }

                // Written only when the query above found no matching register, so repeated
                // emissions on the same date produce one register.
                _registroPafEcfRepositoryWrite.GerarRegistroE2(notaFiscalConsumidorEletronica.EmpresaReferencia, notaFiscalConsumidorEletronica.DataHoraEmissao);
            }
            catch (Exception e)
            {
                // Any exception, including a null anywhere along the address chain, is logged and
                // swallowed.
                LoggerFactory.CreateLog().LogError("Ocorreu um erro ao gerar o Registro E2", e);
            }
        }

        /// <summary>
        /// Reads the processed NFe XML for the DTO's access key from the files kept under the
        /// company's CPF/CNPJ. It compresses the XML with gzip, stores it as Base64 on the DTO, and
        /// returns the same DTO instance so calls can be chained.
        /// </summary>
        public MovimentacaoDto PreencherXmlTextoAutorizadoNfceCompactadoGZip(MovimentacaoDto dto)
        {
            var geradorArquivos = new GeradorArquivos(dto.Empresa.CpfCnpj);
            var xmlNfeProc = geradorArquivos.ObterProcNfe(dto.ChaveAcesso);
            dto.XmlTextoAutorizadoNfceCompactadoGZip = HelperString.CodificarStringParaBase64CompactoGzip(xmlNfeProc);
            return dto;
        }

        /// <summary>
        /// Same steps as the method above, but reads the cancelled processed XML. It writes into
        /// the same DTO property used for the authorized XML.
        /// </summary>
        public MovimentacaoDto PreencherXmlTextoAutorizadoNfceCanceladaCompactadoGZip(MovimentacaoDto dto)
        {
            var geradorArquivos = new GeradorArquivos(dto.Empresa.CpfCnpj);
            var xmlNfeProc = geradorArquivos.ObterProcNfeCancelada(dto.ChaveAcesso);
            dto.XmlTextoAutorizadoNfceCompactadoGZip = HelperString.CodificarStringParaBase64CompactoGzip(xmlNfeProc);
            return dto;
        }

        /// <summary>
        /// Transmits one NFC-e and always saves it in the finally block, then starts a background
        /// thread that effectuates it if it is Autorizado. The batch methods set
        /// efetivandoDocumentosEmitidosEmContingencia, which disables both automatic contingency
        /// fallbacks below.
        /// </summary>
        private void EfetivarNotaFiscalConsumidorEletronica(Movimentacao notaFiscalConsumidorEletronica, ConfiguracaoServidor configuracaoServidor, IUsuarioIdentity usuarioIdentity, bool efetivandoDocumentosEmitidosEmContingencia = false)
        {
            // One GerarLog instance is shared with the background thread, so all entries for this
            // document go through the same object.
            var gerarLog = new GerarLog();

            try
            {
                // Type 1 goes to the normal service. Any other value goes straight to contingency
                // emission in the else branch.
                if (configuracaoServidor.NFe.TipoEmissaoNFCe.Valor == 1)
                {
                    gerarLog.GravarLog("Transmitindo no ambiente normal");
                    TransmitirAmbienteNormal(notaFiscalConsumidorEletronica, usuarioIdentity);

                    // Fallback after a completed but unauthorized normal transmission needs the
                    // configuration switch. It is also skipped when the batch flag is set.
                    if (notaFiscalConsumidorEletronica.Situacao.IsNot<Autorizado>() &&
                        configuracaoServidor.NFe.TransmitirNfceEmContingenciaAutomaticamente &&
                        !efetivandoDocumentosEmitidosEmContingencia)
                    {
                        // A document with a code 14 history is one TransmitirAmbienteContingencia
                        // refuses to emit again, so such documents are not retried here.
                        if (notaFiscalConsumidorEletronica.Historicos.All(h => h.SituacaoMovimentacao.Codigo != 14))
                        {
                            // The rejection id is the trimmed text before the first '-' of the
                            // latest history observation. For example, "X - motivo" yields "X". An
                            // observation without '-' yields its whole trimmed text.
                            var idRejeicao = notaFiscalConsumidorEletronica.Historico.Observacao.Split('-')[0].Trim();
                            // A missing configured list becomes an empty array. Then no rejection
                            // qualifies, and the document keeps the situation left by the normal
                            // transmission.
                            var rejeicoesParaTransmitirEmContingenciaAutomaticamente = configuracaoServidor.NFe.RejeicoesParaTransmitirNfceEmContingenciaAutomaticamente
                                .Valor?.Cast<string>().ToArray() ?? new string[0];

                            // Only rejection ids listed in the configuration trigger contingency
                            // emission, and it is flagged as automatic.
                            if (idRejeicao.In(rejeicoesParaTransmitirEmContingenciaAutomaticamente))
                            {
                                TransmitirAmbienteContingencia(notaFiscalConsumidorEletronica, usuarioIdentity, true);
                            }
                        }
                    }
                }
                else
                {
                    // No fallback exists on this branch. Errors from contingency emission go to
                    // the catch below.
                    gerarLog.GravarLog("Transmitindo no ambiente contingência");
                    TransmitirAmbienteContingencia(notaFiscalConsumidorEletronica, usuarioIdentity);
                }
            }
            catch (Exception e)
            {
                // Logs the innermost exception's message, which is more specific than the wrapping
                // exception's.
                gerarLog.GravarLog(string.Format("Erro 1: {0}", HelperException.GetLastException(e).Message));

                // Without automatic contingency the original exception is rethrown. The finally
                // block still saves the entity before it leaves the method.
                if (!configuracaoServidor.NFe.TransmitirNfceEmContingenciaAutomaticamente) throw;

                // When automatic contingency is on and the batch flag is set, the exception ends
                // here without a rethrow, so batch callers see no error from this step.
                if (!efetivandoDocumentosEmitidosEmContingencia)
                {
                    try
                    {
                        // Before falling back, the base ConsultarSituacao asks for the document's
                        // current status. Contingency emission runs only if the returned movement
                        // has no Autorizado history.
                        var notaFiscalConsumidorEletronicaVerificadaNoSefaz = ConsultarSituacao(usuarioIdentity, notaFiscalConsumidorEletronica);
                        if (!notaFiscalConsumidorEletronicaVerificadaNoSefaz.Historicos.Any(x => x.SituacaoMovimentacao.Is<Autorizado>()))
                        {
                            TransmitirAmbienteContingencia(notaFiscalConsumidorEletronica, usuarioIdentity, true);
                        }

                        gerarLog.GravarLog("Transmitiu em contingência 1");
                    }
                    catch (ExceptionDuplicidadeSemChaveAcesso)
                    {
                        // A duplicity error without an access key goes straight to contingency
                        // emission without further checks.
                        gerarLog.GravarLog("Erro duplicidade sem chave de acesso");
                        TransmitirAmbienteContingencia(notaFiscalConsumidorEletronica, usuarioIdentity, true);
                        gerarLog.GravarLog("Transmitiu em contingência 2");
                    }
                    catch (Exception e2)
                    {
                        gerarLog.GravarLog(string.Format("Erro 2: {0}", HelperException.GetLastException(e2).Message));

                        // A message containing any of these three texts means the status query
                        // already settled the document, so no contingency emission follows. Any
                        // other failure emits in contingency. Exceptions thrown by the contingency
                        // calls inside these catch blocks leave the method.
                        if (!e2.Message.Contains("Nenhuma ação foi necessária")
                            && !e2.Message.Contains("Retorno da Consulta Situação")
                            && !e2.Message.Contains(
                                "O documento fiscal está autorizado e concluído no sistema. Realizado o download do XML"))
                        {
                            TransmitirAmbienteContingencia(notaFiscalConsumidorEletronica, usuarioIdentity, true);
                            gerarLog.GravarLog("Transmitiu em contingência 3");
                        }
                    }
                }
            }
            finally
            {
                // This save runs on every path, including while an exception is propagating, so
                // histories written during transmission are always persisted.
                _movimentacaoRepositoryWrite.Update(notaFiscalConsumidorEletronica);

                // Effectuation runs on a lowest-priority background thread that this method does
                // not wait for. Because it is a background thread, it does not keep the process
                // alive at shutdown.
                var xThread = new Thread(() =>
                {
                    // The situation is checked inside the thread. A document that is not
                    // authorized gets only the synchronous save above.
                    if (notaFiscalConsumidorEletronica.Situacao.Is<Autorizado>())
                    {
                        try
                        {
                            gerarLog.GravarLog(string.Format("Efetivando NFC-e {0}. Versão {1}",
                                notaFiscalConsumidorEletronica.Numero, notaFiscalConsumidorEletronica.Versao));

                            // Efetivar and the contingency effectuation domain event run before
                            // the second save. A failure in either is only logged, and the save in
                            // the finally block still runs.
                            notaFiscalConsumidorEletronica.Efetivar(usuarioIdentity.NomeUsuario);
                            DomainEvent.Raise(new EfetivouNotaFiscalConsumidorEletronicaContingenciaEvent((NotaFiscalConsumidorEletronica)notaFiscalConsumidorEletronica));

                            gerarLog.GravarLog(string.Format("Efetivou NFC-e {0}. Versão {1}",
                                notaFiscalConsumidorEletronica.Numero, notaFiscalConsumidorEletronica.Versao));
                        }
                        catch (Exception ex)
                        {
                            gerarLog.GravarLog(string.Format("ERRO: {0} {1}", notaFiscalConsumidorEletronica.Numero,
                                HelperException.GetLastException(ex).Message));
                        }
                        finally
                        {
                            gerarLog.GravarLog(string.Format("Salvando NFC-e {0}. Versão {1}",
                                notaFiscalConsumidorEletronica.Numero, notaFiscalConsumidorEletronica.Versao));

                            try
                            {
                                // Saves the effectuated state and then publishes the effectuation
                                // event. If To<NotaFiscalConsumidorEletronica>() yields null,
                                // publishing is skipped. Errors are only logged, because nothing
                                // on this thread would catch them.
                                _movimentacaoRepositoryWrite.Update(notaFiscalConsumidorEletronica);
                                notaFiscalConsumidorEletronica.To<NotaFiscalConsumidorEletronica>()?.PublicarEventoDeEfetivacao();

                                gerarLog.GravarLog(string.Format("Salvou NFC-e {0}. Versão {1}",
                                    notaFiscalConsumidorEletronica.Numero, notaFiscalConsumidorEletronica.Versao));
                            }
                            catch (Exception e2)
                            {
                                gerarLog.GravarLog(string.Format("ERRO: {0}", HelperException.GetLastException(e2).Message));
                            }
                        }
                    }
                })
                { IsBackground = true, Priority = ThreadPriority.Lowest };

                xThread.Start();
            }
        }

        /// <summary>
        /// Emits the document in offline contingency through the NFC-e service, passing the
        /// automatic flag through. It throws ExceptionJaEmitidaEmContingencia when any history
        /// already carries code 14.
        /// </summary>
        private void TransmitirAmbienteContingencia(
            Movimentacao notaFiscalConsumidorEletronica, 
            IUsuarioIdentity usuarioIdentity,
            bool emitidaEmContingenciaAutomaticamente = false)
        {
            if (notaFiscalConsumidorEletronica.Historicos.Any(h => h.SituacaoMovimentacao.Codigo == 14))
            {
                // Counts entries whose situation is exactly Aguardando. For example, with three
                // such entries the last one is removed and two remain; with one, nothing is
                // removed before the throw.
                var quantidadeHistoricosAguardando = notaFiscalConsumidorEletronica.Historicos.Count(c => c.SituacaoMovimentacao.IsExactlyObject<Aguardando>());
                if (quantidadeHistoricosAguardando > 1)
                {
                    notaFiscalConsumidorEletronica.RemoverUltimoHistoricoAguardando();
                }

                throw new ExceptionJaEmitidaEmContingencia("Nota fiscal de consumidor eletrônica já emitida em contingência.");
            }

            // The movement is viewed as IDocumentoFiscalEletronico. The service records its
            // results on that same entity.
            _notaFiscalConsumidorEletronicaService.EmitirEmContingenciaOffline(
                notaFiscalConsumidorEletronica.To<IDocumentoFiscalEletronico>(),
                usuarioIdentity, emitidaEmContingenciaAutomaticamente);
        }

        /// <summary>
        /// Sends the document as a one-element batch through the base document service. Callers
        /// read the outcome afterwards from the entity's Situacao and Historicos.
        /// </summary>
        private void TransmitirAmbienteNormal(Movimentacao notaFiscalConsumidorEletronica,
            IUsuarioIdentity usuarioIdentity)
        {
            var movimentacoes = new List<IDocumentoFiscalEletronico> { notaFiscalConsumidorEletronica.To<IDocumentoFiscalEletronico>() };

            _documentoFiscalEletronicoService.Transmitir(movimentacoes, usuarioIdentity);
        }

        /// <summary>
        /// Retransmits every contingency document of the user's company. Exact NFC-e instances
        /// first have their emitter, company and items refreshed from current records. It returns a
        /// summary for each document that got through, and rejected documents have their XML files
        /// moved.
        /// </summary>
        public IEnumerable<ResumoNfceTransmitidaDto> EfetivarDocumentosEmitidosEmContingencia(
            IUsuarioIdentity usuarioIdentity)
        {
            // Filters on the user's company, on origin from manual fiscal-document transmission,
            // and on the contingency situation. QuantidadeDocumentosEmitidosEmContingencia counts
            // with the same filter.
            var filtroSpec = MovimentacaoSpecification.PorSituacaoContingencia(MovimentacaoSpecification.PorOrigem(
                EntityBaseEmpresaSpecification<Movimentacao>.PorEmpresa(usuarioIdentity.IdEmpresa),
                ModulosSistema.TransmissaoDocumentosFiscaisEletronicosManual));

            var notasFiscaisConsumidorEletronica = MovimentacaoRepositoryRead.Find(filtroSpec);

            // File paths use the first document's company CPF/CNPJ, passed through
            // RemoveCaracteresAlfanumerico. Every document shares the company filter above.
            var geradorArquivos = new GeradorArquivos(HelperString.RemoveCaracteresAlfanumerico(notasFiscaisConsumidorEletronica.FirstOrDefault().Empresa.CpfCnpj));

            var listaResumo = new List<ResumoNfceTransmitidaDto>();
            var configuracaoServidor = _configuracaoServidorRepositoryRead.Get(usuarioIdentity);

            // PreencherPagamentosRecebimentos fills payments and receipts on the loaded documents.
            // The loop works on the collection it returns.
            var movimentacoes = MovimentacaoRepositoryRead.PreencherPagamentosRecebimentos(notasFiscaisConsumidorEletronica.ToArray());

            foreach (var notaFiscalConsumidorEletronica in movimentacoes)
            {
                try
                {
                    // Only exact NFC-e instances get the refresh. Any other movement type is
                    // transmitted with its stored data.
                    if (notaFiscalConsumidorEletronica.IsExactlyObject<NotaFiscalConsumidorEletronica>())
                    {
                        var pesIdEmitente = notaFiscalConsumidorEletronica.Pessoa.PessoaReferencia;
                        var emitenteAtualizado = _pessoaRepositoryRead.GetById(pesIdEmitente);

                        var itemRef = notaFiscalConsumidorEletronica.Itens.Select(x => x.ProdutoServicoEmpresaReferencia).ToListEmptyWhenNull();
                        // AggregateInSync loads the current product/service records for the item
                        // references, which AtualizarItens then applies to the document.
                        var aggItem = ProdutoServicoEmpresaRepositoryRead.AggregateInSync(itemRef);

                        var empresaAtualizada = _pessoaRepositoryRead.GetById(HelperObjectId.TryParseReferencia(usuarioIdentity.IdEmpresa));

                        notaFiscalConsumidorEletronica.To<NotaFiscalConsumidorEletronica>()
                            .AtualizarPessoa(PessoaHistoricoProjection.MorfarPessoaHistorico(emitenteAtualizado));

                        notaFiscalConsumidorEletronica.To<NotaFiscalConsumidorEletronica>()
                            .AtualizarEmpresa((EmpresaHistorico)PessoaHistoricoProjection.MorfarPessoaHistorico(empresaAtualizada));

                        notaFiscalConsumidorEletronica.To<NotaFiscalConsumidorEletronica>()
                            .AtualizarItens(aggItem);

                    }

                    // The batch flag turns off the automatic contingency fallbacks inside
                    // effectuation, and it makes an error swallowed there when automatic
                    // contingency is configured.
                    EfetivarNotaFiscalConsumidorEletronica(notaFiscalConsumidorEletronica, configuracaoServidor, usuarioIdentity, efetivandoDocumentosEmitidosEmContingencia: true);

                    // The summary's history is the observation of the last entry with situation
                    // code 13 or 6, or an empty string when there is none.
                    listaResumo.Add(new ResumoNfceTransmitidaDto
                    {
                        MovimentacaoReferencia =
                            notaFiscalConsumidorEletronica.Id.ToStringEmptyWhenDefault(),
                        Numero = notaFiscalConsumidorEletronica.Numero,
                        Serie =
                            notaFiscalConsumidorEletronica.To<NotaFiscalConsumidorEletronica>()
                                .Serie.ToStringEmptyWhenNull(),
                        DataHoraEmissao = notaFiscalConsumidorEletronica.DataHoraEmissao,
                        Situacao =
                            notaFiscalConsumidorEletronica.Situacao.Descricao.ToStringEmptyWhenNull(),
                        Historico = notaFiscalConsumidorEletronica.Historicos
                            .LastOrDefault(h => h.SituacaoMovimentacao.Codigo == 13 || h.SituacaoMovimentacao.Codigo == 6)
                            ?.Observacao.ToStringEmptyWhenNull() ?? string.Empty
                    });

                    // MoverArquivosXml returns at once unless the document ended up Rejeitado.
                    MoverArquivosXml(geradorArquivos, notaFiscalConsumidorEletronica);
                }
                catch (Exception)
                {
                }
            }

            // Has one entry per document that got through effectuation. Documents whose processing
            // threw are dropped by the empty catch above.
            return listaResumo;
        }

        /// <summary>
        /// For rejected documents only, moves the NFe and procNFe XML files named after the access
        /// key. They go from the authorized folder to the rejected-contingency folder for the
        /// emission year and month. All errors are ignored.
        /// </summary>
        private static void MoverArquivosXml(GeradorArquivos geradorArquivos, Movimentacao movimentacao)
        {
            if (movimentacao.Situacao.IsNot<Rejeitado>())
            {
                return;
            }

            try
            {
                var fileName = movimentacao.ObterChaveAcesso();
                var arquivoNfe = string.Format("{0}-NFe.xml", fileName);
                var arquivoNfeProc = string.Format("{0}-procNFe.xml", fileName);
                // A six-character string: the four-digit year followed by the two-digit month.
                var anoMes = movimentacao.DataHoraEmissao.ToString("yyyyMM");

                var pastaAutorizados = geradorArquivos.ObterPastaAutorizadosAnoMes(TipoDocumento.NFCe, anoMes);
                var pastaRejeitados = geradorArquivos.ObterPastaContingenciasRejeitadas(TipoDocumento.NFCe, anoMes);

                // Both files use the same source and destination folders. An exception on the
                // first move skips the second.
                geradorArquivos.MoverXml(pastaAutorizados, pastaRejeitados, arquivoNfe);
                geradorArquivos.MoverXml(pastaAutorizados, pastaRejeitados, arquivoNfeProc);
            }
            catch (Exception)
            {
                // ignored
            }
        }

        /// <summary>
        /// Counts with the same company, origin and contingency filter used by
        /// EfetivarDocumentosEmitidosEmContingencia.
        /// </summary>
        public int QuantidadeDocumentosEmitidosEmContingencia(IUsuarioIdentity usuarioIdentity)
        {
            var filtroSpec = MovimentacaoSpecification.PorSituacaoContingencia(MovimentacaoSpecification.PorOrigem(
                EntityBaseEmpresaSpecification<Movimentacao>.PorEmpresa(usuarioIdentity.IdEmpresa),
                ModulosSistema.TransmissaoDocumentosFiscaisEletronicosManual));

            // The repository's count is cast to int before it is returned.
            return (int)MovimentacaoRepositoryRead.Count(filtroSpec);
        }

        /// <summary>
        /// Reloads a stored NFC-e by id and refreshes its emitter, items and company from current
        /// records. It checks that payments match the financial total, then transmits it and
        /// returns the DTO with the compressed authorized XML.
        /// </summary>
        public MovimentacaoDto EfetivarPreDocumentoComAtualizacao(string movimentacaoReferencia, IUsuarioIdentity usuarioIdentity, bool efetivandoDocumentosEmitidosEmContingencia = false)
        {
            var movimentacao = MovimentacaoRepositoryRead.GetOneBy(x => x.Id, ObjectId.Parse(movimentacaoReferencia));
            var notaFiscalConsumidorEletronica = movimentacao as NotaFiscalConsumidorEletronica;
            // The emitter comes from the document's own person reference; the company comes from
            // the user identity.
            var pesIdEmitente = notaFiscalConsumidorEletronica.Pessoa.PessoaReferencia;
            var emitenteAtualizado = _pessoaRepositoryRead.GetById(pesIdEmitente);

            var itemRef = notaFiscalConsumidorEletronica.Itens.Select(x => x.ProdutoServicoEmpresaReferencia).ToListEmptyWhenNull();
            var aggItem = ProdutoServicoEmpresaRepositoryRead.AggregateInSync(itemRef);

            var empresaAtualizada = _pessoaRepositoryRead.GetById(HelperObjectId.TryParseReferencia(usuarioIdentity.IdEmpresa));

            notaFiscalConsumidorEletronica.AtualizarPessoa(PessoaHistoricoProjection.MorfarPessoaHistorico(emitenteAtualizado));

            notaFiscalConsumidorEletronica.AtualizarEmpresa((EmpresaHistorico)PessoaHistoricoProjection.MorfarPessoaHistorico(empresaAtualizada));

            notaFiscalConsumidorEletronica.AtualizarItens(aggItem);

            // If TotalFinanceiro differs from TotalPagamentoRecebimento, the method stops before
            // any transmission or save. This check runs after the refresh above.
            if (!notaFiscalConsumidorEletronica.TotalFinanceiro.Equals(notaFiscalConsumidorEletronica.TotalPagamentoRecebimento))
                throw new Exception("Soma das parcelas difere do total.");

            var configuracaoServidor = _configuracaoServidorRepositoryRead.Get(usuarioIdentity);
            // The flag from the caller passes through, so batch callers disable the automatic
            // contingency fallbacks.
            EfetivarNotaFiscalConsumidorEletronica(notaFiscalConsumidorEletronica, configuracaoServidor, usuarioIdentity, efetivandoDocumentosEmitidosEmContingencia);

            var retorno = MovimentacaoProjection.ProjectedAsDto(notaFiscalConsumidorEletronica);
            return PreencherXmlTextoAutorizadoNfceCompactadoGZip(retorno);
        }

        /// <summary>
        /// Projects the DTO, gives it a number if it has none, and asks the NFC-e service for the
        /// signed XML. It returns a summary with the access key and the XML for the client to
        /// transmit.
        /// </summary>
        public ResumoNfceAssinadaDto ObterXmlNfceAssinado(MovimentacaoDto dto, IUsuarioIdentity usuarioIdentity)
        {
            var notaFiscalConsumidorEletronica = Morfar(dto, usuarioIdentity);
            var sequenciaMovimentacaoReferencia = _configuracaoRepository.Get(usuarioIdentity).Saida.SequenciaMovimentacaoNFCe.Referencia;
            string arquivoXml;
            try
            {
                // Number 0 is the unnumbered case. The next value is drawn from the configured
                // NFC-e sequence, cast to int and set on the document before signing.
                if (notaFiscalConsumidorEletronica.Numero == 0)
                {
                    var sequenciaMovimentacao = (int)_sequenciaMovimentacaoRepositoryWrite.Proximo(ObjectId.Parse(sequenciaMovimentacaoReferencia));
                    notaFiscalConsumidorEletronica.SetarNumero(sequenciaMovimentacao);
                }

                // The service builds and signs the XML from the document's current state,
                // including any number set just above.
                arquivoXml = _notaFiscalConsumidorEletronicaService.GerarXmlNfceAssinado(
                    notaFiscalConsumidorEletronica.To<IDocumentoFiscalEletronico>(),
                    usuarioIdentity);
            }
            finally
            {
                // Saved in finally, so a number drawn from the sequence is persisted even when XML
                // generation throws.
                _movimentacaoRepositoryWrite.Update(notaFiscalConsumidorEletronica);
            }

            // ChaveAcesso is read after generation, and Valor is the document's Total.
            return new ResumoNfceAssinadaDto
            {
                Id = notaFiscalConsumidorEletronica.Id.ToString(),
                Numero = notaFiscalConsumidorEletronica.Numero,
                Versao = notaFiscalConsumidorEletronica.Versao,
                ChaveAcesso = notaFiscalConsumidorEletronica.To<DocumentoFiscalEletronico>().ChaveAcesso,
                Valor = notaFiscalConsumidorEletronica.Total,
                ArquivoXmlAssinado = arquivoXml
            };
        }

        /// <summary>
        /// Applies the authorization response the client got for a signed NFC-e. On success it
        /// writes the authorized files, records an Autorizado history and effectuates in the
        /// background. Otherwise it records a Rejeitado history.
        /// </summary>
        public MovimentacaoDto EfetivarNfceComBaseNoXmlEnviado(MovimentacaoDto dto, string xmlNfce, IUsuarioIdentity usuarioIdentity)
        {
            var notaFiscalConsumidorEletronica = Morfar(dto, usuarioIdentity);
            // The access key from the DTO is stored and saved before the response is parsed, so it
            // is persisted even when the XML turns out invalid.
            notaFiscalConsumidorEletronica.To<DocumentoFiscalEletronico>().SetarChaveAcesso(dto.ChaveAcesso);
            _movimentacaoRepositoryWrite.Update(notaFiscalConsumidorEletronica);

            // The response is deserialized as a SOAP Envelope. A missing nfeAutorizacaoLoteResult
            // yields null through the null-conditional and leads to "Xml inválido".
            var resultadoEnvioLoteNfCe = ((Envelope)HelperXml.StringXmlToObject(xmlNfce, typeof(Envelope))).soap12Body.nfeAutorizacaoLoteResult?.retEnviNFe;

            if (resultadoEnvioLoteNfCe == null)
            {
                throw new Exception("Xml inválido");
            }

            string xmlProtocolado = string.Empty;
            // The authorized path needs batch status 104 and status 100 on the first protocol. Any
            // other combination records a rejection.
            if (resultadoEnvioLoteNfCe.cStat == 104 && resultadoEnvioLoteNfCe.protNFe?.FirstOrDefault()?.infProt?.cStat == 100)
            {
                NFe nfe = new NFe();
                var geradorArquivos = new GeradorArquivos(notaFiscalConsumidorEletronica?.Empresa?.CpfCnpj);
                InfProt protNFe = resultadoEnvioLoteNfCe.protNFe?.FirstOrDefault()?.infProt;

                // A blank NFe instance is used only to compute the file name from the access key.
                // The real NFe is then read from the processing folder under that name.
                var nomeArquivoEnvi = nfe.ObterNomeDoArquivo(protNFe.chNFe);
                nfe = geradorArquivos.LerArquivoProcessamento<NFe>(nomeArquivoEnvi);

                // The processed NFe pairs the first protocol from the response with the NFe read
                // from the processing folder.
                var nfeProc = new NFeProc() { protNFe = resultadoEnvioLoteNfCe.protNFe?.FirstOrDefault(), NFe = nfe };

                var nomeArquivoNfe = nfe.ObterNomeDoArquivo(protNFe.chNFe);
                var nomeArquivoNfeProc = nfeProc.ObterNomeDoArquivo(protNFe.chNFe);

                // The NFe and the NFeProc are both written as authorized files, keyed by the
                // digits of the access key. The processing file is removed only after both are
                // written.
                geradorArquivos.GerarArquivoAutorizado(nomeArquivoNfe, nfe, TipoDocumento.NFCe, HelperString.ApenasNumeros(protNFe.chNFe));
                geradorArquivos.GerarArquivoAutorizado(nomeArquivoNfeProc, nfeProc, TipoDocumento.NFCe, HelperString.ApenasNumeros(protNFe.chNFe));
                geradorArquivos.RemoverArquivoProcessamento(nomeArquivoEnvi);

                // The UTF-8 serialized NFeProc is stored in the history and also returned,
                // compressed, to the caller.
                xmlProtocolado = HelperXml.ObjetoEmXmlString(nfeProc, Encoding.UTF8);

                // The observation reads "cStat - xMotivo MensagemSefaz", then a line with the
                // access key. The protocol number, XML and environment go into the history as
                // well.
                notaFiscalConsumidorEletronica.AdicionarHistorico(FluentFactory<HistoricoFactory>.Init()
                    .SetarNomeUsuario(usuarioIdentity.NomeUsuario)
                    .SetarSituacaoMovimentacao(SituacoesMovimentacao.Autorizado)
                    .SetarObservacao(string.Format("{0} - {1} {2}\nChave: {3}", protNFe.cStat, protNFe.xMotivo, protNFe.MensagemSefaz, protNFe.chNFe))
                    .SetarNumeroProtoloco(protNFe.nProt)
                    .SetarXml(xmlProtocolado)
                    .SetarTipoAmbiente(protNFe.tpAmb)
                    .Criar());

                _movimentacaoRepositoryWrite.Update(notaFiscalConsumidorEletronica);

                // Efetivar, save and event publication run on a lowest-priority background thread
                // after the authorized history has been saved.
                var xThread = new Thread(() =>
                {
                    notaFiscalConsumidorEletronica.Efetivar(usuarioIdentity.NomeUsuario);
                    _movimentacaoRepositoryWrite.Update(notaFiscalConsumidorEletronica);
                    notaFiscalConsumidorEletronica.To<NotaFiscalConsumidorEletronica>()?.PublicarEventoDeEfetivacao();
                })
                { IsBackground = true, Priority = ThreadPriority.Lowest };

                xThread.Start();
            }
            else
            {
                // The rejection history records the first protocol's code, reason and message,
                // followed by its access key. Parts missing from the response format as empty
                // text.
                var historicoTransmissao = FluentFactory<HistoricoFactory>.Init()
                    .SetarNomeUsuario(usuarioIdentity.NomeUsuario)
                    .SetarSituacaoMovimentacao(SituacoesMovimentacao.Rejeitado)
                    .SetarObservacao(string.Format("{0} - {1} {2}", resultadoEnvioLoteNfCe.protNFe?.FirstOrDefault()?.infProt.cStat, resultadoEnvioLoteNfCe.protNFe?.FirstOrDefault()?.infProt.xMotivo, resultadoEnvioLoteNfCe.protNFe?.FirstOrDefault()?.infProt.MensagemSefaz) +
                                                     string.Format("\nChave: {0}", resultadoEnvioLoteNfCe.protNFe?.FirstOrDefault()?.infProt.chNFe))
                    .Criar();
                notaFiscalConsumidorEletronica.AdicionarHistorico(historicoTransmissao);

                _movimentacaoRepositoryWrite.Update(notaFiscalConsumidorEletronica);
            }

            var movimentacao = MovimentacaoProjection.ProjectedAsDto(notaFiscalConsumidorEletronica);
            movimentacao.XmlTextoAutorizadoNfceCompactadoGZip = HelperString.CodificarStringParaBase64CompactoGzip(xmlProtocolado);
            return movimentacao;
        }

        /// <summary>
        /// Loads the stored document and asks the NFC-e service for a signed cancellation XML,
        /// using the history observation as justification. The summary has no access key.
        /// </summary>
        public ResumoNfceAssinadaDto ObterXmlCancelamentoNfceAssinado(HistoricoDto historicoDto, IUsuarioIdentity usuarioIdentity)
        {
            var notaFiscalConsumidorEletronica = MovimentacaoRepositoryRead.GetOneBy(x => x.Id, ObjectId.Parse(historicoDto.MovimentacaoReferencia));
            string xmlCancelamento = _notaFiscalConsumidorEletronicaService.GerarXmlCancelamentoNfceAssinado(
                notaFiscalConsumidorEletronica.To<IDocumentoFiscalEletronico>(), usuarioIdentity, historicoDto.Observacao);

            return new ResumoNfceAssinadaDto
            {
                Id = notaFiscalConsumidorEletronica.Id.ToString(),
                Numero = notaFiscalConsumidorEletronica.Numero,
                Versao = notaFiscalConsumidorEletronica.Versao,
                Valor = notaFiscalConsumidorEletronica.Total,
                ArquivoXmlAssinado = xmlCancelamento
            };
        }

        /// <summary>
        /// Applies a cancellation event response. A success writes the cancellation files and adds
        /// a situation code 4 history. A failure adds a rejection history that keeps the current
        /// situation. Both paths save the document.
        /// </summary>
        public MovimentacaoDto AtualizarSituacaoNfceCancelada(string movimentacaoReferencia, string xmlCancelamentoNfce, IUsuarioIdentity usuarioIdentity)
        {
            var resultadoCancelamentoNfce = ((Envelope)HelperXml.StringXmlToObject(xmlCancelamentoNfce, typeof(Envelope))).soap12Body.nfeRecepcaoEventoResult?.retEnvEvento;

            if (resultadoCancelamentoNfce == null)
            {
                throw new Exception("Xml inválido");
            }

            var nfce = MovimentacaoRepositoryRead.GetOneBy(x => x.Id, ObjectId.Parse(movimentacaoReferencia));
            // The event's own status and reason take precedence. Without retEvento.infEvento, the
            // batch-level values are used.
            int codigoRetorno = resultadoCancelamentoNfce.retEvento?.infEvento?.cStat ?? resultadoCancelamentoNfce.cStat;
            string motivoRetorno = resultadoCancelamentoNfce.retEvento?.infEvento?.xMotivo ?? resultadoCancelamentoNfce.xMotivo;

            // Only status 135 or 155 takes the cancellation path. Every other status leaves the
            // situation unchanged.
            if (codigoRetorno == 135 || codigoRetorno == 155)
            {
                var geradorArquivos = new GeradorArquivos(nfce?.Empresa?.CpfCnpj);
                var evento = new EnvEvento();

                // The processing file name is built from event type 110111 and the access key. The
                // event stored there is read back to assemble the ProcEventoNFe.
                var pathEnvioCancelamento = evento.ObterNomeDoArquivo(
                    110111, resultadoCancelamentoNfce.retEvento?.infEvento.chNFe);
                evento.evento = geradorArquivos.LerArquivoProcessamento<Evento>(pathEnvioCancelamento);

                var procEventoNFe = new ProcEventoNFe
                {
                    evento = evento.evento,
                    retEvento = resultadoCancelamentoNfce.retEvento
                };

                // The processed-event file name combines the event type, access key and event
                // sequence number.
                var arquivoProcEvento = resultadoCancelamentoNfce.ObterNomeDoArquivo(
                    evento.evento.infEvento.tpEvento,
                    resultadoCancelamentoNfce.retEvento.infEvento.chNFe,
                    resultadoCancelamentoNfce.retEvento.infEvento.nSeqEvento);

                // Writes the processed event as the cancelled file for this access key; the
                // processing file is removed afterwards.
                geradorArquivos.GerarArquivoCancelado(
                    resultadoCancelamentoNfce.retEvento.infEvento.chNFe,
                    arquivoProcEvento, procEventoNFe, TipoDocumento.NFCe);

                geradorArquivos.RemoverArquivoProcessamento(pathEnvioCancelamento);

                // The new history sets situation code 4 with the observation "Cancelamento de
                // NFC-e".
                var historicoCancelamentoPorSubstituicao = FluentFactory<HistoricoFactory>.Init()
                    .SetarNomeUsuario(usuarioIdentity.NomeUsuario)
                    .SetarObservacao("Cancelamento de NFC-e")
                    .SetarSituacaoMovimentacao(SituacoesMovimentacao.ObterPorCodigo(4))
                    .Criar();

                nfce.AdicionarHistorico(historicoCancelamentoPorSubstituicao);
            }
            else
            {
                // The rejection is recorded without changing the situation. It is flagged with
                // RejeicaoEvento and carries "code - reason".
                nfce.AdicionarHistoricoSemAlterarSituacao(FluentFactory<HistoricoFactory>.Init()
                    .SetarNomeUsuario(usuarioIdentity.NomeUsuario)
                    .SetarSituacaoMovimentacao(nfce.Situacao)
                    .SetarObservacao(string.Format("{0} - {1}", codigoRetorno, motivoRetorno))
                    .RejeicaoEvento(true)
                    .Criar());
            }

            // Saved on both paths before the DTO is projected.
            _movimentacaoRepositoryWrite.Update(nfce);

            return MovimentacaoProjection.ProjectedAsDto(nfce);
        }

        /// <summary>
        /// Refreshes only the items of a stored NFC-e from current product/service records and
        /// saves it. No transmission happens here.
        /// </summary>
        public MovimentacaoDto AtualizarPreDocumento(string movimentacaoReferencia, IUsuarioIdentity usuarioIdentity)
        {
            var movimentacao = MovimentacaoRepositoryRead.GetOneBy(x => x.Id, ObjectId.Parse(movimentacaoReferencia));
            var notaFiscalConsumidorEletronica = movimentacao as NotaFiscalConsumidorEletronica;

            var itemRef = notaFiscalConsumidorEletronica.Itens.Select(x => x.ProdutoServicoEmpresaReferencia).ToListEmptyWhenNull();
            var aggItem = ProdutoServicoEmpresaRepositoryRead.AggregateInSync(itemRef);

            notaFiscalConsumidorEletronica.AtualizarItens(aggItem);

            _movimentacaoRepositoryWrite.Update(notaFiscalConsumidorEletronica);

            return MovimentacaoProjection.ProjectedAsDto(notaFiscalConsumidorEletronica);
        }

        /// <summary>
        /// Cancels a document by substitution through the base document service, using the
        /// justification and the substitute access key.
        /// </summary>
        public async Task<MovimentacaoDto> CancelarDocumentoPorSubstituicao(CancelamentoPorSubstituicaoDto cancelamento, IUsuarioIdentity usuarioIdentity)
        {
            var movimentacao = MovimentacaoRepositoryRead.GetOneBy(x => x.Id, ObjectId.Parse(cancelamento.MovimentacaoCancelar.Id));

            _documentoFiscalEletronicoService.Cancelar(
                movimentacao.To<IDocumentoFiscalEletronico>(), usuarioIdentity,
                cancelamento.Justificativa, cancelamento.ChaveAcessoSubstituta);

            // The code 4 cancellation history is added only when the document's current Historico
            // is not a HistoricoRejeicaoEvento.
            if (!movimentacao.Historico.Is<HistoricoRejeicaoEvento>())
            {
                var historicoCancelamentoPorSubstituicao = FluentFactory<HistoricoFactory>.Init()
                    .SetarNomeUsuario(usuarioIdentity.NomeUsuario)
                    .SetarObservacao(string.Format("Cancelamento por substituição efetuado. Motivo: {0}", cancelamento.Justificativa))
                    .SetarSituacaoMovimentacao(SituacoesMovimentacao.ObterPorCodigo(4))
                    .Criar();

                movimentacao.AdicionarHistorico(historicoCancelamentoPorSubstituicao);
            }

            _movimentacaoRepositoryWrite.Update(movimentacao);

            // All repository and service work above runs synchronously before the first await.
            // Only the DTO projection runs on the started task.
            return await Task.Factory.StartNew(() => MovimentacaoProjection.ProjectedAsDto(movimentacao));
        }

        /// <summary>
        /// Lists NFC-e documents with pending issues for a turn. These are documents that are still
        /// waiting, rejected, transmitted or authorized. It also lists concluded or cancelled
        /// documents whose authorized or cancellation XML file cannot be found.
        /// </summary>
        public async Task<IEnumerable<MovimentacaoBaseDto>> ObterNfceComPendenciasTurno(string turnoId, DateTime dataHoraInicial, DateTime dataHoraFinal, string nomeUsuario, string idEmpresa)
        {
            var dtos = new List<MovimentacaoBaseDto>();

            // The turn's user reference is used to find that user's NFC-e turn launches in the
            // time range.
            var pesIdUsuario = _turnoRepositoryRead.GetById(HelperObjectId.TryParseReferencia(turnoId)).UsuarioReferencia;
            var turnoMovimentacoes = await _turnoLancamentoRepositoryRead.FindAsync(
                TurnoLancamentoSpecification.PorTipoNotaFiscalConsumidorEletronica(
                    TurnoLancamentoSpecification.PorDataInicialDataFinal(
                        TurnoLancamentoSpecification.PorUsuario(pesIdUsuario), dataHoraInicial, dataHoraFinal)));

            // A turn with no NFC-e launches in the range returns an empty list without querying
            // movements.
            if (!turnoMovimentacoes.Any())
            {
                return dtos;
            }

            // Matches movements referenced by the turn launches, or NFC-e documents by this user
            // name emitted in the range, all within the company.
            var movimentacoesAguardandoTransmissao = await MovimentacaoRepositoryRead.FindAsync(
                MovimentacaoSpecification.Or(
                    MovimentacaoSpecification.PorIdContidoNaLista(
                        EntityBaseEmpresaSpecification<Movimentacao>.PorEmpresa(idEmpresa),
                        turnoMovimentacoes.Select(t => t.OrigemReferencia)),
                    MovimentacaoSpecification.And(
                        MovimentacaoSpecification.PorTipo<NotaFiscalConsumidorEletronica>(
                            MovimentacaoSpecification.PorNomeUsuario(
                                EntityBaseEmpresaSpecification<Movimentacao>.PorEmpresa(idEmpresa),
                                nomeUsuario)),
                        MovimentacaoSpecification.PorDataHoraEmissao(dataHoraInicial, dataHoraFinal))));

            // Of those, only movements in Aguardando, Rejeitado, Transmitido or Autorizado are
            // reported.
            dtos.AddRange(MovimentacaoProjection.ProjectedAsCollectionDto(
                movimentacoesAguardandoTransmissao.Where(
                    movimentacao => movimentacao.Situacao is Aguardando || movimentacao.Situacao is Rejeitado ||
                                    movimentacao.Situacao is Transmitido || movimentacao.Situacao is Autorizado)));

            // The second query uses the same launch-reference branch, or movements by this user in
            // the range that are Cancelado or Concluido.
            var movimentacoesArquivosNaoEncontrados = await MovimentacaoRepositoryRead.FindAsync(
                MovimentacaoSpecification.Or(
                    MovimentacaoSpecification.PorIdContidoNaLista(
                        EntityBaseEmpresaSpecification<Movimentacao>.PorEmpresa(idEmpresa),
                        turnoMovimentacoes.Select(t => t.OrigemReferencia)),
                    MovimentacaoSpecification.And(
                        MovimentacaoSpecification.And(
                            MovimentacaoSpecification.PorNomeUsuario(
                                EntityBaseEmpresaSpecification<Movimentacao>.PorEmpresa(idEmpresa),
                                nomeUsuario),
                            MovimentacaoSpecification.PorDataHoraEmissao(dataHoraInicial, dataHoraFinal)),
                        MovimentacaoSpecification.Or(
                            MovimentacaoSpecification.PorSituacao<Cancelado>(),
                            MovimentacaoSpecification.PorSituacao<Concluido>()))));

            if (movimentacoesArquivosNaoEncontrados.Any())
            {
                // The company record's CPF/CNPJ selects where the XML files are looked up.
                var pessoaNome = _pessoaRepositoryRead.GetById(HelperObjectId.TryParseReferencia(idEmpresa));
                var geradorArquivos = new GeradorArquivos(pessoaNome.CpfCnpj);
                // Only DocumentoFiscalEletronico instances are checked. A Concluido document with
                // no authorized XML file, or a Cancelado one with no cancellation XML file, is
                // reported.
                foreach (var movimentacaoArquivo in movimentacoesArquivosNaoEncontrados.OfType<DocumentoFiscalEletronico>())
                {
                    var dto = MovimentacaoProjection.ProjectedAsDto(movimentacaoArquivo);
                    if (movimentacaoArquivo.Situacao.Is<Concluido>())
                    {
                        if (string.IsNullOrEmpty(geradorArquivos.ObterXmlPastaAutorizado(movimentacaoArquivo.ChaveAcesso)))
                        {
                            dtos.Add(dto);
                        }
                    }
                    else if (movimentacaoArquivo.Situacao.Is<Cancelado>())
                    {
                        if (string.IsNullOrEmpty(geradorArquivos.ObterXmlPastaCancelamento(movimentacaoArquivo.ChaveAcesso)))
                        {
                            dtos.Add(dto);
                        }
                    }
                }
            }

            return dtos;
        }

        public bool VerificarExistenciaMovimentacaoAguardandoComAbastecimento(string idAbastecimento, IUsuarioIdentity usuarioIdentity)
        {
            // Builders nest from the inside out: company and manual-transmission origin, then the
            // Aguardando situation, then Transmitido and Concluido alternatives, then the
            // abastecimento id.
            var filtroSpec = MovimentacaoSpecification.PorIdAbastecimento(
                MovimentacaoSpecification.OrPorSituacao<Concluido>(
                    MovimentacaoSpecification.OrPorSituacao<Transmitido>(
                        MovimentacaoSpecification.PorSituacaoAguardando(
                            MovimentacaoSpecification.PorOrigem(
                                EntityBaseEmpresaSpecification<Movimentacao>.PorEmpresa(usuarioIdentity.IdEmpresa),
                                ModulosSistema.TransmissaoDocumentosFiscaisEletronicosManual)))),
                idAbastecimento);

            // True when any movement matches the combined filter.
            return MovimentacaoRepositoryRead.Find(filtroSpec).Any();
        }

        public MovimentacaoDto ObterNfceControleContingencia(string controleContingencia)
        {
            // Takes the first movement linked to the contingency control reference.
            var notaFiscalConsumidorEletronica = MovimentacaoRepositoryRead
                .Find(MovimentacaoSpecification.PorControleContingencia(HelperObjectId.TryParseReferencia(controleContingencia)))
                .FirstOrDefault();

            // Returns null when no movement is linked to that reference.
            if (!notaFiscalConsumidorEletronica.IsNotNull())
            {
                return null;
            }

            var retorno = MovimentacaoProjection.ProjectedAsDto(notaFiscalConsumidorEletronica);
            return PreencherXmlTextoAutorizadoNfceCompactadoGZip(retorno);
        }

        public SituacaoMovimentacaoDto ObterSituacaoAtualizada(string referenciaMovimentacao)
        {
            // Returns only the stored movement's current situation, projected to a DTO.
            var movimentacao = MovimentacaoRepositoryRead.GetById(HelperObjectId.TryParseReferencia(referenciaMovimentacao));
            return SituacaoMovimentacaoProjection.ProjectedAsDto(movimentacao.Situacao);
        }

        public IEnumerable<ResumoNfceTransmitidaDto> EfetivarDocumentosRejeitados(IEnumerable<string> idsMovimentacoes, IUsuarioIdentity usuarioIdentity)
        {
            // Select is lazy, so ObjectId.Parse runs when GetIn enumerates the ids. An invalid id
            // throws FormatException before any document is processed.
            var idsRef = idsMovimentacoes.Select(ObjectId.Parse);
            var movimentacoesRejeitadas = MovimentacaoRepositoryRead.GetIn(x => x.Id, idsRef).ToList();

            // With no matching documents, an empty sequence is returned without further work.
            if (!movimentacoesRejeitadas.Any())
            {
                return Enumerable.Empty<ResumoNfceTransmitidaDto>();
            }

            var retorno = new List<ResumoNfceTransmitidaDto>();

            // PreencherPagamentosRecebimentos fills payments and receipts on the loaded documents.
            // The loop iterates its result.
            var movimentacoes = MovimentacaoRepositoryRead.PreencherPagamentosRecebimentos(movimentacoesRejeitadas.ToArray());

            foreach (var movimentacao in movimentacoes)
            {
                try
                {
                    // EfetivarPreDocumentoComAtualizacao reloads the document by id. These
                    // instances supply only the id and, in the summary, the series.
                    var movimentacaoAtualizada = EfetivarPreDocumentoComAtualizacao(movimentacao.Id.ToString(), usuarioIdentity, efetivandoDocumentosEmitidosEmContingencia: true);

                    retorno.Add(new ResumoNfceTransmitidaDto
                    {
                        MovimentacaoReferencia = movimentacaoAtualizada.Id.ToStringEmptyWhenNull(),
                        Numero = movimentacaoAtualizada.Numero,
                        Serie = movimentacao.To<NotaFiscalConsumidorEletronica>()?.Serie.ToStringEmptyWhenNull() ?? string.Empty,
                        DataHoraEmissao = movimentacaoAtualizada.DataHoraEmissao,
                        Situacao = movimentacaoAtualizada.Situacao.Descricao.ToStringEmptyWhenNull(),
                        Historico = movimentacaoAtualizada.Historicos
                            .LastOrDefault(h => h.SituacaoMovimentacao.Codigo == 13 || h.SituacaoMovimentacao.Codigo == 6)
                            ?.Observacao.ToStringEmptyWhenNull() ?? string.Empty
                    });

                    // Pauses two seconds after each successful document. For example, ten
                    // successes add at least twenty seconds.
                    Thread.Sleep(2000);
                }
                catch (Exception ex)
                {
                    // On failure, the entry uses the state from before the attempt and the
                    // exception message as history, so each loaded document yields one entry.
                    retorno.Add(new ResumoNfceTransmitidaDto
                    {
                        MovimentacaoReferencia = movimentacao.Id.ToStringEmptyWhenDefault(),
                        Numero = movimentacao.Numero,
                        Serie = movimentacao.To<NotaFiscalConsumidorEletronica>()?.Serie.ToStringEmptyWhenNull() ?? string.Empty,
                        DataHoraEmissao = movimentacao.DataHoraEmissao,
                        Situacao = movimentacao.Situacao.Descricao.ToStringEmptyWhenNull(),
                        Historico = ex.Message.ToStringEmptyWhenNull()
                    });
                }
            }

            return retorno;
        }

        public IEnumerable<ResumoNfceTransmitidaDto> ObterMovimentacoesRejeitadas(IUsuarioIdentity usuarioIdentity)
        {
            // Selects rejected documents, except duplicity rejections, of the user's company that
            // came from manual fiscal-document transmission.
            var filtro = MovimentacaoSpecification.PorSituacaoRejeitadoExcetoDuplicidade(
                MovimentacaoSpecification.PorOrigem(
                    EntityBaseEmpresaSpecification<Movimentacao>.PorEmpresa(usuarioIdentity.IdEmpresa),
                    ModulosSistema.TransmissaoDocumentosFiscaisEletronicosManual));

            // Sorts by emission date, newest first, and keeps at most 50.
            var movimentacoesRejeitadas = MovimentacaoRepositoryRead.Find(filtro)
                .OrderByDescending(x => x.DataHoraEmissao)
                .Take(50)
                .ToList();

            // Each summary includes the Total as Valor. Its history is the observation of the last
            // entry with situation code 6, or empty when there is none.
            return movimentacoesRejeitadas
                .Select(movimentacao =>
                    new ResumoNfceTransmitidaDto
                    {
                        MovimentacaoReferencia = movimentacao.Id.ToStringEmptyWhenDefault(),
                        Numero = movimentacao.Numero,
                        Serie = movimentacao.To<NotaFiscalConsumidorEletronica>()?.Serie.ToStringEmptyWhenNull() ?? string.Empty,
                        DataHoraEmissao = movimentacao.DataHoraEmissao,
                        Situacao = movimentacao.Situacao.Descricao.ToStringEmptyWhenNull(),
                        Valor = movimentacao.Total,
                        Historico = movimentacao.Historicos
                            .LastOrDefault(h => h.SituacaoMovimentacao.Codigo == 6)
                            ?.Observacao.ToStringEmptyWhenNull() ?? string.Empty
                    })
                .ToListEmptyWhenNull();
        }
    }
}
