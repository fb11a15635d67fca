/*
 * Queries CT-e documents for a company, starting from its stored NSU counter, saves the new
 * counter, and sends the recipient's disagreement and disagreement-cancellation events for an
 * access key. Each public method builds the emitter configuration with SetarConfiguracaoEmitente,
 * wraps it in a DocumentoFiscalServiceFacade and passes it, with a request facade, to a strategy
 * service that does the sending. The two sequence repositories are the shared state: the read one
 * loads the counter, and the write one saves it and supplies lot numbers for events.
 */
using System;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.ConfiguracoesServidor;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.SequenciaisMovimentacoes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Entradas.ManifestacoesDestinatarioCte;
using MelriRa.Domain.Main.Services.MovimentacoesSer.Interfaces;
using MelriRa.Domain.Main.Strategy.DocumentosFiscaisEletronicos;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.Configuracoes;
using MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.Eventos;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Exceptions;
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.Configuracoes;
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.Eventos;
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.Retorno;
using MelriRa.Infrastructure.Crosscutting.Function;
using MelriRa.Infrastructure.Crosscutting.Log;
using MelriRa.Infrastructure.Crosscutting.Model.SituacoesManifestacoesDestinatarioCte;

namespace MelriRa.Domain.Main.Services.MovimentacoesSer
{
    [DoNotVirtualize]
    public class ManifestacaoDestinatarioCteService : IManifestacaoDestinatarioCteService
    {
        /// <summary>
        /// The read repository loads the per-company NSU sequence. The write repository persists it
        /// and also issues the next lot number for manifestation events.
        /// </summary>
        private readonly ISequenciaMovimentacaoRepositoryRead _sequenciaMovimentacaoRepositoryRead;
        private readonly ISequenciaMovimentacaoRepositoryWrite _sequenciaMovimentacaoRepositoryWrite;

        public ManifestacaoDestinatarioCteService(ISequenciaMovimentacaoRepositoryRead sequenciaMovimentacaoRepositoryRead, ISequenciaMovimentacaoRepositoryWrite sequenciaMovimentacaoRepositoryWrite)
        {
            _sequenciaMovimentacaoRepositoryRead = sequenciaMovimentacaoRepositoryRead;
            _sequenciaMovimentacaoRepositoryWrite = sequenciaMovimentacaoRepositoryWrite;
        }

        /// <summary>
        /// Takes the UF IBGE code from the company's main national address and the CPF/CNPJ from
        /// the company, and everything else from the server NFe and general settings. The
        /// certificate is found from the thumbprint and the reference company. A null anywhere in
        /// the address chain throws NullReferenceException before the facade is built.
        /// </summary>
        private IConfiguracaoFacade SetarConfiguracaoEmitente(Pessoa empresa, ConfiguracaoServidor configuracaoServidor)
        {
            return FluentFactory<ConfiguracaoFacadeFactory>.Init()
                .SetarCodigoUfEmitente(empresa.Carteira.EnderecoPrincipalNacional.Municipio.Uf.CodigoIbge)
                .SetarCnpjEmitente(empresa.CpfCnpj)
                .SetarTipoAmbiente(configuracaoServidor.NFe.TipoAmbiente.Valor)
                .SetarTipoEmissao(configuracaoServidor.NFe.TipoEmissaoNFCe.Valor)
                .SetarTipoDocumento(TipoDocumento.Nfe)
                .SetarCSC(configuracaoServidor.NFe.CSCCodigoSegurancaContribuinteNFCe.Valor)
                .SetarIdentificadoCSC(configuracaoServidor.NFe.IdentificadorCSCNFCe.Valor)
                .SetarCertificadoDigital(CertificadoDigitalFacadeFactory.Criar(configuracaoServidor.NFe.CertificadoDigitalNFeThumbPrint.Valor, configuracaoServidor.EmpresaReferencia.ToString()))
                .SetarProxy(configuracaoServidor.Geral.ObterProxy())
                .SetarGerarNovosCodigosPagamentoNt2020006(configuracaoServidor.NFe.GerarNovosCodigosPagamentoNt2020006)
                .Criar();
        }

        public IConsultaDocumentoRetornoCteFacade ConsultarDocumentos(Pessoa empresa, ConfiguracaoServidor configuracaoServidor)
        {
            // The result is cast with as, so a missing or differently typed sequence leaves this
            // null, and reading Contador on the next statement throws before any query is sent.
            var sequenciaUltimoNSUCTe = _sequenciaMovimentacaoRepositoryRead.ObterPorEmpresa<SequenciaUltimoNSUCTe>(empresa.Id) as SequenciaUltimoNSUCTe;

            // The query starts from the stored Contador, so that value decides which documents the
            // next call returns.
            var consultaDocumentoService = new ConsultaDocumentoStrategyService(
                new ConsultaDocumentoFacade(sequenciaUltimoNSUCTe.Contador),
                new DocumentoFiscalServiceFacade(SetarConfiguracaoEmitente(empresa, configuracaoServidor))
                );

            var logServico = new GerarLog();

            try
            {
                var retornoConsultaDocumentoCte = consultaDocumentoService.ConsultarDocumentosCte();

                // The counter moves only after a successful query. For example, with 100 stored
                // and a reply whose UltimoNsu is 150, 150 is saved and the next call starts from
                // there.
                sequenciaUltimoNSUCTe.SetarContador(retornoConsultaDocumentoCte.UltimoNsu);

                _sequenciaMovimentacaoRepositoryWrite.Update(sequenciaUltimoNSUCTe);

                logServico.GravarLog(string.Format("--MANIFESTAÇÃO: Salvou Sequência último NSU: {0}", retornoConsultaDocumentoCte.UltimoNsu));

                return retornoConsultaDocumentoCte;
            }
            catch (ExceptionConsumoIndevido exceptionConsultaDocumento)
            {
                // On ExceptionConsumoIndevido, the counter is saved only when the exception
                // carries a positive value, so a zero never overwrites the stored position. Other
                // exception types propagate without saving anything.
                if (exceptionConsultaDocumento.UltimoNsuNfe > 0)
                {
                    logServico.GravarLog(string.Format("--MANIFESTAÇÃO: Salvou Sequência último NSU Exception: {0}", exceptionConsultaDocumento.UltimoNsuNfe));

                    sequenciaUltimoNSUCTe.SetarContador(exceptionConsultaDocumento.UltimoNsuNfe);

                    _sequenciaMovimentacaoRepositoryWrite.Update(sequenciaUltimoNSUCTe);
                }

                // A bare throw rethrows the same exception with its stack trace, so the caller
                // still sees the failure after the counter is saved.
                throw;
            }
        }

        public IManifestacaoDestinatarioRetornoFacade EnviarManifestacaoDestinatarioDesacordo(Pessoa empresa, string chaveAcesso, HistoricoManifestacaoDestinatarioCte historico, ConfiguracaoServidor configuracaoServidor)
        {
            // Each call takes a fresh lot number from Proximo and passes it as a string. The event
            // code comes from historico.Situacao, and the observation and protocol number also
            // come from historico.
            var manifestacaoDestinatarioService = new ManifestacaoDestinatarioStrategyService(new ManifestacaoDestinatarioFacade(_sequenciaMovimentacaoRepositoryWrite.Proximo<SequenciaLoteManifestacaoDestinatario>(empresa.Id).ToString(), empresa.CpfCnpj, chaveAcesso, historico.Situacao.CodigoEvento, historico.Observacao, historico.NumeroProtocolo), new DocumentoFiscalServiceFacade(SetarConfiguracaoEmitente(empresa, configuracaoServidor)));

            return manifestacaoDestinatarioService.EnviarManifestacaoDestinatarioCteDesacordoRetorno();
        }

        public IManifestacaoDestinatarioRetornoFacade EnviarManifestacaoDestinatarioCancelamentoDesacordo(Pessoa empresa, string chaveAcesso, HistoricoManifestacaoDestinatarioCte historico, ConfiguracaoServidor configuracaoServidor)
        {
            // This is built the same way as the disagreement send. Only the strategy method called
            // differs, and it selects the cancellation of a disagreement.
            var manifestacaoDestinatarioService = new ManifestacaoDestinatarioStrategyService(new ManifestacaoDestinatarioFacade(_sequenciaMovimentacaoRepositoryWrite.Proximo<SequenciaLoteManifestacaoDestinatario>(empresa.Id).ToString(), empresa.CpfCnpj, chaveAcesso, historico.Situacao.CodigoEvento, historico.Observacao, historico.NumeroProtocolo), new DocumentoFiscalServiceFacade(SetarConfiguracaoEmitente(empresa, configuracaoServidor)));

            return manifestacaoDestinatarioService.EnviarManifestacaoDestinatarioCteCancelamentoDesacordoRetorno();
        }
    }
}
