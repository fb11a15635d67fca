/*
 * Checks the NF-e and NFC-e web service status for every active emitter company whenever a
 * ServicoNFeConsultaAppEvent is published. For each emitter it finds the server configuration
 * whose EmpresaReferencia matches, builds a fiscal document strategy from the company and
 * configuration data, and asks it for the service situation. The NF-e check runs on a new task,
 * and the NFC-e check runs as a continuation of that task. Progress, results and failures are all
 * reported back through the same event publisher as success or error events, so exceptions stay
 * inside each check.
 */
using System;
using System.Linq;
using System.Net;
using System.Threading;
using System.Threading.Tasks;
using MelriRa.Application.Core.Contracts.ConfiguracoesServidorModulo;
using MelriRa.Application.Main.CadastrosModulo.Services;
using MelriRa.Application.Main.Events;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.ConfiguracoesServidor;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Strategy.DocumentosFiscaisEletronicos;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.DFe.Util.Configuracoes;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Event;
using MelriRa.Infrastructure.Crosscutting.Model;

namespace MelriRa.Application.Main.AuxiliaresModulo.Services
{
    public class NFeServidorAppService : BaseAppService, INFeServidorAppService
    {
        private readonly IConfiguracaoServidorRepositoryRead _configuracaoServidorRepositoryRead;

        private readonly IEventPublisher _eventPublisher;

        private readonly IPessoaRepositoryRead _pessoaRepositoryRead;

        /// <summary>
        /// The delegate registered here makes every published ServicoNFeConsultaAppEvent trigger a
        /// full ConsultarServico pass over all emitters.
        /// </summary>
        public NFeServidorAppService(IEventPublisher eventPublisher, IConfiguracaoServidorRepositoryRead configuracaoServidorRepositoryRead, IPessoaRepositoryRead pessoaRepositoryRead)
        {
            _eventPublisher = eventPublisher;
            _configuracaoServidorRepositoryRead = configuracaoServidorRepositoryRead;
            _pessoaRepositoryRead = pessoaRepositoryRead;
            this.AdicionarEvento<ServicoNFeConsultaAppEvent>(eventPublisher, delegate
            {
                ConsultarServico();
            });
        }

        private void ConsultarServico()
        {
            // Loads every server configuration. A null result stops the pass. When an emitter has
            // no matching configuration, its configuracao below is null.
            var configuracoes = _configuracaoServidorRepositoryRead.Find(EntityBaseSpecification<ConfiguracaoServidor>.All());

            if (configuracoes == null)
            {
                return;
            }

            var emitentes = _pessoaRepositoryRead
                .Find(PessoaSpecifications.PorAtivo(PessoaSpecifications.PorEmitente()));

            foreach (var emitente in emitentes)
            {
                // With no match, configuracao is null. The NF-e and NFC-e checks then fail on
                // their first member access inside their try blocks, and each publishes an error
                // event.
                var configuracao = configuracoes.FirstOrDefault(x => x.EmpresaReferencia == emitente.Id);

                // Emitters are started without waiting, so checks for different companies can
                // overlap. For one emitter, the NFC-e check starts only after the NF-e task ends,
                // whether that task returned early, succeeded or hit an exception.
                // TaskScheduler.Current means the tasks run on the scheduler of the calling task,
                // if there is one.
                Task.Factory.StartNew(() => ConsultarServicoNFe(emitente, configuracao), CancellationToken.None, TaskCreationOptions.None, TaskScheduler.Current)
                    .ContinueWith(x => ConsultarServicoNFCe(emitente, configuracao), CancellationToken.None, TaskContinuationOptions.None, TaskScheduler.Current);
            }
        }

        private void ConsultarServicoNFe(Pessoa emitente, ConfiguracaoServidor configuracao)
        {
            try
            {
                // Without a certificate thumbprint the NF-e check is skipped silently, and no
                // event is published.
                if (string.IsNullOrEmpty(configuracao.NFe.CertificadoDigitalNFeThumbPrint.Valor))
                {
                    return;
                }

                var isProducao = configuracao.NFe.TipoAmbiente.Tipo == TipoAmbiente.Homologacao;

                // The start event is published before the strategy is built, so a later failure
                // shows up as a start event followed by an error event.
                _eventPublisher.Publish(new ServicoNFeConsultaSucessoAppEvent("Iniciando o serviço da NFe. Empresa: " + emitente.Nome, isProducao));

                // The strategy is configured with the company's CNPJ and state IBGE code, the
                // environment, the emission type, the certificate thumbprint and decrypted PIN,
                // the company reference, the proxy and the note flags. Criar builds the instance.
                var documentoFiscalStrategy = FluentFactory<DocumentoFiscalStrategyFactory>.Init()
                    .SetarCnpjEmpresa(emitente.CpfCnpj)
                    .SetarCodigoIbgeUfEmpresa(emitente.Carteira.EnderecoPrincipalNacional.Municipio.Uf.CodigoIbge)
                    .SetarTipoAmbiente(configuracao.NFe.TipoAmbiente.Valor)
                    .SetarTipoDocumento(TipoDocumento.NFE)
                    .SetarTipoEmissao((int)configuracao.NFe.ObterTipoEmissaoNFe())
                    .SetarTumbPrint(configuracao.NFe.CertificadoDigitalNFeThumbPrint.Valor)
                    .SetarPin(configuracao.NFe.Pin.ValorDescifrado)
                    .SetarEmpresaReferencia(configuracao.EmpresaReferencia.ToString())
                    .SetarProxy(configuracao.Geral.ObterProxy())
                    .SetarGerarNovosCodigosPagamentoNt2020006(configuracao.NFe.GerarNovosCodigosPagamentoNt2020006)
                    .SetarGerarQRVersao3Nt2025001(configuracao.NFe.GerarQRVersao3Nt2025001)
                    .SetarGerarCamposReferenteReformaTributariaConsumo(configuracao.NFe.GerarCamposReferenteReformaTributariaConsumo)
                    .Criar();

                var ambiente = isProducao ? "'Homologação'" : "'Produção'";

                // The situation text returned by ConsultarSituacaoServico goes on a new line after
                // the start message.
                _eventPublisher.Publish(new ServicoNFeConsultaSucessoAppEvent(
                    string.Format("Serviço da NF-e iniciado no ambiente de {0}!", ambiente) + Environment.NewLine + documentoFiscalStrategy.ConsultarSituacaoServico(),
                    isProducao));

            }
            catch (WebException webException)
            {
                // A send failure on Windows 7 or Server 2008 gets a dedicated TLS 1.2 message. Any
                // other web error reports the inner exception's message when there is one,
                // otherwise the exception's own message.
                if (webException.Status == WebExceptionStatus.SendFailure && VersaoSistemaOperacional.IsWindows7ou2008Server)
                {
                    _eventPublisher.Publish(new ServicoNFeConsultaErroAppEvent("Falha ao configurar NF-e! \nProtocolo de segurança TLS 1.2 não habilitado. Solução em:\nwww.fornecedor.example > Suporte > Pergunta Frequente 36"));
                }
                else
                {
                    var webExceptionMessage = webException.InnerException != null ? webException.InnerException.Message : webException.Message;

                    _eventPublisher.Publish(new ServicoNFeConsultaErroAppEvent("Falha ao configurar NF-e! Mensagem: " + webExceptionMessage));
                }
            }
            catch (Exception ex)
            {
                // The inner exception's message is preferred, because it usually holds the
                // underlying cause.
                var exMessage = ex.InnerException != null ? ex.InnerException.Message : ex.Message;

                _eventPublisher.Publish(new ServicoNFeConsultaErroAppEvent("Falha ao configurar NF-e! Mensagem: " + exMessage));
            }
        }

        private void ConsultarServicoNFCe(Pessoa emitente, ConfiguracaoServidor configuracao)
        {
            try
            {
                // The NFC-e check also needs a CSC identifier, so a company with a certificate but
                // no CSC gets only the NF-e check.
                if (string.IsNullOrEmpty(configuracao.NFe.CertificadoDigitalNFeThumbPrint.Valor) ||
                    string.IsNullOrEmpty(configuracao.NFe.IdentificadorCSCNFCe.Valor))
                {
                    return;
                }

                var isProducao = configuracao.NFe.TipoAmbiente.Tipo == TipoAmbiente.Homologacao;

                _eventPublisher.Publish(new ServicoNFeConsultaSucessoAppEvent("Iniciando o serviço da NFCe. Empresa: " + emitente.Nome, isProducao));

                // Same setup as the NF-e strategy, except for the NFCe document type and an
                // emission type read directly from TipoEmissaoNFCe.Valor.
                var documentoFiscalStrategy = FluentFactory<DocumentoFiscalStrategyFactory>.Init()
                   .SetarCnpjEmpresa(emitente.CpfCnpj)
                   .SetarCodigoIbgeUfEmpresa(emitente.Carteira.EnderecoPrincipalNacional.Municipio.Uf.CodigoIbge)
                   .SetarTipoAmbiente(configuracao.NFe.TipoAmbiente.Valor)
                   .SetarTipoDocumento(TipoDocumento.NFCe)
                   .SetarTipoEmissao(configuracao.NFe.TipoEmissaoNFCe.Valor)
                   .SetarTumbPrint(configuracao.NFe.CertificadoDigitalNFeThumbPrint.Valor)
                   .SetarPin(configuracao.NFe.Pin.ValorDescifrado)
                   .SetarEmpresaReferencia(configuracao.EmpresaReferencia.ToString())
                   .SetarProxy(configuracao.Geral.ObterProxy())
                   .SetarGerarNovosCodigosPagamentoNt2020006(configuracao.NFe.GerarNovosCodigosPagamentoNt2020006)
                   .SetarGerarQRVersao3Nt2025001(configuracao.NFe.GerarQRVersao3Nt2025001)
                   .SetarGerarCamposReferenteReformaTributariaConsumo(configuracao.NFe.GerarCamposReferenteReformaTributariaConsumo)
                   .Criar();

                var ambiente = isProducao ? "'Homologação'" : "'Produção'";
                // Unlike the NF-e message, the situation text follows on the same line after a
                // space.
                _eventPublisher.Publish(new ServicoNFeConsultaSucessoAppEvent(string.Format("Serviço da NFC-e iniciado em ambiente de {0}! ", ambiente) + documentoFiscalStrategy.ConsultarSituacaoServico(),
                    isProducao));
            }
            catch (WebException webException)
            {
                if (webException.Status == WebExceptionStatus.SendFailure && VersaoSistemaOperacional.IsWindows7ou2008Server)
                {
                    _eventPublisher.Publish(new ServicoNFeConsultaErroAppEvent("Falha ao configurar NF-e! \nProtocolo de seguraça TLS 1.2 não habilitado. Solução em:\nwww.fornecedor.example > Suporte > Pergunta Frequente 36"));
                }
                else
                {
                    // Only the outer exception's message is used here, unlike the NF-e handler,
                    // which checks InnerException first.
                    _eventPublisher.Publish(new ServicoNFeConsultaErroAppEvent("Falha ao configurar NF-e! Mensagem: " + webException.Message));
                }
            }
            catch (Exception ex)
            {
                // This generic error message names NFC-e, while both web-error messages above say
                // NF-e.
                _eventPublisher.Publish(new ServicoNFeConsultaErroAppEvent("Falha ao configurar NFC-e! Mensagem: " + ex.Message));
            }
        }
    }
}
