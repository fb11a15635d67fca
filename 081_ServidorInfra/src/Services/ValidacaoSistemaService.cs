/*
 * Posts the license serial of the head office and of each branch to a remote API, and runs a
 * background check that each active issuer's system type matches the enablement data.
 * ValidarSistemaAsync posts only when the stored XML record is missing or reports that
 * revalidation is due. It saves today's date after every post succeeds and deletes the record on
 * failure, so the next call posts again. MonitorarIntegridadeSistema starts a thread that calls
 * Validar every minute until it throws, then publishes an event that shows the error and stops the
 * service.
 */
using MelriRa.Application.Main.Events;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.ConfiguracoesServidor;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Juridicas.Emitentes;
using MelriRa.Infrastructure.Crosscutting.Event;
using MelriRa.Infrastructure.Crosscutting.Habilitacao;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Logging;
using MelriRa.Infrastructure.Crosscutting.Model;
using MelriRa.Infrastructure.Crosscutting.Service.ApiZenrizo;
using MelriRa.Infrastructure.Crosscutting.Service.ApiZenrizo.Classes;
using MelriRa.Infrastructure.Crosscutting.ValidacoesSistema;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using Servidor.Infra.Interfaces;
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace Servidor.Infra.Services
{
    public class ValidacaoSistemaService : IValidacaoSistemaService
    {
        private readonly IEventPublisher _eventPublisher;
        private readonly IPessoaRepositoryRead _pessoaRepositoryRead;
        private readonly ApiZenrizoService _api;
        /// <summary>
        /// Guards against starting another monitor thread; it is set inside the thread loop and
        /// cleared only when that loop ends on an error.
        /// </summary>
        private bool _monitorando;

        public ValidacaoSistemaService(IConfiguracaoServidorRepositoryRead configuracaoServidorRepositoryRead,
            IPessoaRepositoryRead pessoaRepositoryRead,
            IEventPublisher eventPublisher)
        {
            _eventPublisher = eventPublisher;
            _pessoaRepositoryRead = pessoaRepositoryRead;
            // The API client is built once per instance, using the proxy read from server
            // configuration at construction time.
            _api = new ApiZenrizoService(configuracaoServidorRepositoryRead.GetProxyMatriz());
        }

        public async Task ValidarSistemaAsync(DadosArquivoHabilitacao dadosArquivoHabilitacao)
        {
            try
            {
                if (!DeveRevalidar()) return;

                // The head office serial goes first, then each branch; if any post throws, the
                // remaining serials are not sent and no date is saved.
                await PostAsync(dadosArquivoHabilitacao.Serial);

                foreach (var filialXml in dadosArquivoHabilitacao.Filiais)
                    await PostAsync(filialXml.Serial);

                // Recording today's date only after all posts succeeded is what lets DeveRevalidar
                // skip later calls.
                XmlValidacaoSistema.Salvar(XmlValidacaoSistema.Criar().ComUltimaRevalidacao(DateTime.Today));
            }
            catch (Exception ex)
            {
                // Removing the record makes the next DeveRevalidar call return true, because a
                // missing record counts as due.
                XmlValidacaoSistema.Excluir();

                LoggerFactory.CreateLog().LogError($"Serial {dadosArquivoHabilitacao.Serial}: não foi possível enviar revalidação.", ex);

                throw new Exception(ex.Message);
            }
        }

        public void MonitorarIntegridadeSistema(DadosArquivoHabilitacao dadosArquivoHabilitacao)
        {
            if (_monitorando) return;

            new Thread(() =>
            {
                while (true)
                {
                    _monitorando = true;

                    // The wait comes before each check, so the first check runs one minute after
                    // the thread starts.
                    Thread.Sleep(TimeSpan.FromMinutes(1));

                    try
                    {
                        Validar(dadosArquivoHabilitacao);
                    }
                    catch (Exception ex)
                    {
                        // Any failure ends the loop, including a license mismatch, and monitoring
                        // resumes only if MonitorarIntegridadeSistema is called again.
                        _eventPublisher.Publish(new MostrarErroEPararServicoEvent(ex.Message));

                        _monitorando = false;

                        break;
                    }
                }

            }).Start();
        }

        private void Validar(DadosArquivoHabilitacao dadosArquivoHabilitacao)
        {
            // Only active issuers are checked. Each issuer's CpfCnpj, passed through
            // RemoveCaracteresAlfanumerico like the enablement CNPJs, is compared with the head
            // office first and otherwise with the branches.
            foreach (var emitente in _pessoaRepositoryRead.Find(PessoaSpecifications.PorAtivo(
                PessoaSpecifications.PorEmitente())))
            {
                if (HelperString.RemoveCaracteresAlfanumerico(dadosArquivoHabilitacao.Matriz.Cnpj)
                    .Equals(HelperString.RemoveCaracteresAlfanumerico(emitente.CpfCnpj)))
                {
                    // For the head office, the enablement Sistema must equal the issuer's
                    // Sistema.Tipo, or the check fails.
                    if (!dadosArquivoHabilitacao.Sistema.Equals(HelperObject.To<Emitente>(emitente).Sistema.Tipo))
                    {
                        throw new Exception("O sistema identificou inconsistências relacionadas aos direitos de uso e da licença, conforme previsto na Cláusula Segunda, item “c”, e/ou Cláusula Quinta do contrato. Para regularizar, reinicie o Servidor e o Sistema através dos executáveis originais e autenticados. Caso a inconsistência persista, contate o suporte autorizado.");
                    }
                }
                else if (!dadosArquivoHabilitacao.Filiais
                    .FirstOrDefault(x => HelperString.RemoveCaracteresAlfanumerico(x.Empresa.Cnpj)
                    .Equals(HelperString.RemoveCaracteresAlfanumerico(emitente.CpfCnpj)))
                    .Sistema.Equals(HelperObject.To<Emitente>(emitente).Sistema.Tipo)) 
                {
                    // Thrown when the branch whose CNPJ matches this issuer has a Sistema
                    // different from the issuer's Sistema.Tipo.
                    throw new Exception("O sistema identificou inconsistências relacionadas aos direitos de uso e da licença, conforme previsto na Cláusula Segunda, item “c”, e/ou Cláusula Quinta do contrato. Para regularizar, reinicie o Servidor e o Sistema através dos executáveis originais e autenticados. Caso a inconsistência persista, contate o suporte autorizado.");
                }
            }
        }

        private bool DeveRevalidar()
        {
            var xmlStatusServidor = XmlValidacaoSistema.Carregar();

            // A missing record is treated as due for revalidation.
            return HelperObject.IsNull(xmlStatusServidor) || xmlStatusServidor.DeveRevalidar;
        }

        private async Task PostAsync(string serial)
        {
            // Each payload carries the running release and exactly one serial.
            var validacaoSistema = ValidacaoSistema.Criar()
                .Comrelease(InformacoesSistema.ObterReleaseSistema())
                .Comserial(serial);

            await _api.Post(validacaoSistema);
        }
    }
}
