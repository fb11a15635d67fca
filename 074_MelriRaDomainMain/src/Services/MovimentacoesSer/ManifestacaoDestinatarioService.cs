/*
 * Runs the NF-e distribution and recipient-manifestation calls for one company. Each public method
 * builds a fresh NF-e configuration from the company and server settings, wraps a request facade
 * and a `DocumentoFiscalServiceFacade` in a strategy service, and returns that service's result.
 * The document query reads the company's stored last-NSU sequence and uses its counter as the
 * starting point. It then writes the returned last NSU back, also on the
 * `ExceptionConsumoIndevido` path. Both manifestation methods first draw the next lot number from
 * the lot sequence, while the download uses no sequence.
 */
namespace MelriRa.Domain.Main.Services.MovimentacoesSer
{
    using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.ConfiguracoesServidor;
    using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.SequenciaisMovimentacoes;
    using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
    using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Entradas.ManifestacoesDestinatario;
    using MelriRa.Domain.Main.Services.MovimentacoesSer.Interfaces;
    using MelriRa.Domain.Main.Strategy.DocumentosFiscaisEletronicos;
    using MelriRa.Infrastructure.Crosscutting.Attribute;
    using MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.Configuracoes;
    using MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.Eventos;
    using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.Configuracoes;
    using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.Eventos;
    using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.Retorno;
    using MelriRa.Infrastructure.Crosscutting.Function;

    [DoNotVirtualize]
    public class ManifestacaoDestinatarioService : IManifestacaoDestinatarioService
    {
        /// <summary>
        /// Used only to load the company's `SequenciaUltimoNSUNFe` in `ConsultarDocumentos`.
        /// </summary>
        private readonly ISequenciaMovimentacaoRepositoryRead _sequenciaMovimentacaoRepositoryRead;
        /// <summary>
        /// Used both to update the last-NSU sequence and to hand out lot numbers through `Proximo`.
        /// </summary>
        private readonly ISequenciaMovimentacaoRepositoryWrite _sequenciaMovimentacaoRepositoryWrite;

        public ManifestacaoDestinatarioService(
            ISequenciaMovimentacaoRepositoryRead sequenciaMovimentacaoRepositoryRead,
            ISequenciaMovimentacaoRepositoryWrite sequenciaMovimentacaoRepositoryWrite
            )
        {
            _sequenciaMovimentacaoRepositoryRead = sequenciaMovimentacaoRepositoryRead;
            _sequenciaMovimentacaoRepositoryWrite = sequenciaMovimentacaoRepositoryWrite;
        }

        /// <summary>
        /// Builds a new configuration on every call, so there is no shared state between calls. It
        /// requires a company with a main national address whose municipality has a UF. The
        /// certificate is looked up by the configured thumbprint together with the reference
        /// company as text.
        /// </summary>
        private IConfiguracaoFacade TratarConfiguracaoNfe(Pessoa empresa, ConfiguracaoServidor configuracaoServidor)
        {
            var configuracaoNfe = ConfiguracaoFacadeFactory.Init()
                    .SetarCodigoUfEmitente(empresa.Carteira.EnderecoPrincipalNacional.Municipio.Uf.CodigoIbge)
                    .SetarCnpjEmitente(empresa.CpfCnpj)
                    .SetarTipoAmbiente(configuracaoServidor.NFe.TipoAmbiente.Valor)
                    .SetarTipoEmissao(configuracaoServidor.NFe.TipoEmissaoNFCe.Valor)
                    .SetarTipoDocumento(Infrastructure.Crosscutting.Enum.TipoDocumento.NFE)
                    .SetarCSC(configuracaoServidor.NFe.CSCCodigoSegurancaContribuinteNFCe.Valor)
                    .SetarIdentificadoCSC(configuracaoServidor.NFe.IdentificadorCSCNFCe.Valor)
                    .SetarCertificadoDigital(CertificadoDigitalFacadeFactory.Criar(configuracaoServidor.NFe.CertificadoDigitalNFeThumbPrint, configuracaoServidor.EmpresaReferencia.ToString()))
                    .SetarProxy(configuracaoServidor.Geral.ObterProxy())
                    .SetarGerarNovosCodigosPagamentoNt2020006(configuracaoServidor.NFe.GerarNovosCodigosPagamentoNt2020006)
                    .Criar();
            return configuracaoNfe;
        }

        public IConsultaDocumentoRetornoFacade ConsultarDocumentos(Pessoa empresa, ConfiguracaoServidor configuracaoServidor)
        {
            // Requires an existing `SequenciaUltimoNSUNFe` for the company, because the `as` cast
            // gives null for any other result and its counter is read right away.
            var sequenciaUltimoNsu = _sequenciaMovimentacaoRepositoryRead.ObterPorEmpresa<SequenciaUltimoNSUNFe>(empresa.Id) as SequenciaUltimoNSUNFe;

            // The stored counter is the query's starting NSU, so each call continues from where
            // the last saved one ended.
            var consultaDocumentoStrategyService = new ConsultaDocumentoStrategyService(new ConsultaDocumentoFacade(sequenciaUltimoNsu.Contador),
                new DocumentoFiscalServiceFacade(TratarConfiguracaoNfe(empresa, configuracaoServidor)));

            var gerarLog = new GerarLog();

            try
            {
                var result = (IConsultaDocumentoRetornoFacade)consultaDocumentoStrategyService.ConsultarDocumentos();

                // The counter is saved before returning, so the next call resumes from this
                // result's last NSU. The log line is written only after the update.
                sequenciaUltimoNsu.SetarContador(result.UltimoNsu);
                _sequenciaMovimentacaoRepositoryWrite.Update(sequenciaUltimoNsu);
                gerarLog.GravarLog(string.Format("--MANIFESTAÇÃO: Salvou Sequência último NSU: {0}", result.UltimoNsu));

                return result;
            }
            catch (Infrastructure.Crosscutting.Exceptions.ExceptionConsumoIndevido e)
            {
                // Only a positive NSU is saved. For example, an exception carrying 1500 stores
                // 1500, while one carrying 0 leaves the stored counter as it was.
                if (e.UltimoNsuNfe > 0)
                {
                    gerarLog.GravarLog(string.Format("--MANIFESTAÇÃO: Salvou Sequência último NSU Exception: {0}", e.UltimoNsuNfe));
                    sequenciaUltimoNsu.SetarContador(e.UltimoNsuNfe);
                    _sequenciaMovimentacaoRepositoryWrite.Update(sequenciaUltimoNsu);
                }
                // A bare rethrow keeps the original exception and stack for the caller, after any
                // counter update.
                throw;
            }
        }

        public IManifestacaoDestinatarioRetornoFacade EnviarManifestacaoDestinatario(Pessoa empresa, string chaveAcesso, HistoricoManifestacaoDestinatario historico, ConfiguracaoServidor configuracaoServidor)
        {
            // Takes the company's next lot number from the lot sequence and passes it to the
            // facade as text.
            var nsuLote = (_sequenciaMovimentacaoRepositoryWrite.Proximo<SequenciaLoteManifestacaoDestinatario>(empresa.Id)).ToString();
            // The event code, note and protocol number all come from the given history entry.
            var eventosMovimentos = new ManifestacaoDestinatarioStrategyService(
                new ManifestacaoDestinatarioFacade(nsuLote, empresa.CpfCnpj, chaveAcesso, historico.Situacao.CodigoEvento, historico.Observacao, historico.NumeroProtocolo), new DocumentoFiscalServiceFacade(TratarConfiguracaoNfe(empresa, configuracaoServidor)));

            return eventosMovimentos.EnviarManifestacaoDestinatarioRetorno();
        }

        public string EfetuarDownloadXmlNFe(Pessoa empresa, string chaveAcesso, ConfiguracaoServidor configuracaoServidor)
        {
            // Needs only the company's CPF/CNPJ and the access key, and returns the downloaded XML
            // as a string.
            var eventosMovimentos = new DownloadNFeStrategyService(
                new DownloadNfeFacade(empresa.CpfCnpj, chaveAcesso), new DocumentoFiscalServiceFacade(TratarConfiguracaoNfe(empresa, configuracaoServidor)));

            return eventosMovimentos.EfetuarDownloadXmlNFe();
        }

        public IManifestacaoDestinatarioRetornoFacade EnviarManifestacaoDestinatarioConfirmarOperacao(Pessoa empresa, string chaveAcesso, ConfiguracaoServidor configuracaoServidor)
        {
            // Draws a lot number the same way as `EnviarManifestacaoDestinatario`.
            var nsuLote = (_sequenciaMovimentacaoRepositoryWrite.Proximo<SequenciaLoteManifestacaoDestinatario>(empresa.Id)).ToString();

            // Sends the fixed operation-confirmation event code with an empty note and protocol
            // number, so no history entry is needed.
            var eventosMovimentos = new ManifestacaoDestinatarioStrategyService(
                                        new ManifestacaoDestinatarioFacade(nsuLote, empresa.CpfCnpj, chaveAcesso, (int)Infrastructure.Crosscutting.Enum.Manifestacao.ConfirmacaoOperacao, string.Empty, string.Empty), new DocumentoFiscalServiceFacade(TratarConfiguracaoNfe(empresa, configuracaoServidor)));

            return eventosMovimentos.EnviarManifestacaoDestinatarioRetorno();
        }
    }
}
