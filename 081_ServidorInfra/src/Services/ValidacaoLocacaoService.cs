/*
 * Keeps a signed local record of the last rental validation for a serial.
 * ProcessarArquivoLocacaoAsync posts the serial to the API, converts the reply to a date and saves
 * a signed XML with that date and serial, then validates the stored file. Monitorar starts a
 * background thread that re-validates the file every three minutes. On any exception the thread
 * publishes an event with the message and stops. ValidarArquivo loads the file and delegates the
 * check to its Validar method.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using MelriRa.Application.Main.Events;
using MelriRa.Infrastructure.Crosscutting.Event;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Locacoes;
using MelriRa.Infrastructure.Crosscutting.NetFramework.Wrapper;
using MelriRa.Infrastructure.Crosscutting.Service.ApiZenrizo;
using MelriRa.Infrastructure.Crosscutting.Service.ApiZenrizo.Classes;
using MelriRa.Infrastructure.Crosscutting.Wrapper;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.ConfiguracoesServidor;
using Servidor.Infra.Interfaces;

namespace Servidor.Infra.Services
{
    public class ValidacaoLocacaoService : IValidacaoLocacaoService
    {
        private readonly IEventPublisher _eventPublisher;

        private readonly IHashWrapper _hashWrapper;
        private readonly ApiZenrizoService _api;
        /// <summary>
        /// Overwritten with the freshly loaded file on every ValidarArquivo call.
        /// </summary>
        private XmlValidacaoLocacao _arquivo;

        /// <summary>
        /// Prevents Monitorar from starting a second loop; reset to false after a failure so
        /// monitoring can be started again.
        /// </summary>
        private bool _monitorando;

        public ValidacaoLocacaoService(IConfiguracaoServidorRepositoryRead configuracaoServidorRepositoryRead,
            IEventPublisher eventPublisher)
        {
            _eventPublisher = eventPublisher;
            _hashWrapper = new HashWrapper();
            _api = new ApiZenrizoService(configuracaoServidorRepositoryRead.GetProxyMatriz());
        }

        public void Monitorar(string serial)
        {
            if (_monitorando) return;
            var thread = new Thread(() =>
            {
                while (true)
                {
                    _monitorando = true;
                    // The first check happens only after the initial three-minute wait.
                    Thread.Sleep(TimeSpan.FromMinutes(3));
                    try
                    {
                        ValidarArquivo(serial);
                    }
                    catch (Exception x)
                    {
                        // Carries the message from Validar or from the missing-file exception,
                        // then the loop ends.
                        _eventPublisher.Publish(new MostrarErroEPararServicoEvent(x.Message));
                        _monitorando = false;
                        break;
                    }
                }
            });
            thread.Start();
        }

        public async Task ProcessarArquivoLocacaoAsync(string serial)
        {
            try
            {
                var stringContent = await _api.Post<string>(ValidacaoLocacao.Criar().ComSerial(serial));
                var dataUltimaValidacao = Convert.ToDateTime(stringContent);
                XmlValidacaoLocacao.Salvar(XmlValidacaoLocacao.Criar()
                    .ComDataUltimaValidacao(dataUltimaValidacao)
                    .ComSerial(serial)
                    .Assinar(_hashWrapper));
            }
            catch (Exception)
            {
                // ignored
            }
            finally
            {
                // Runs even when the post, date conversion or save failed and was ignored, so the
                // file saved earlier is checked and any exception reaches the caller.
                ValidarArquivo(serial);
            }
        }

        private void ValidarArquivo(string serial)
        {
            // A missing file leads to the exception below.
            _arquivo = XmlValidacaoLocacao.Carregar();
            if (_arquivo.IsNotNull())
                _arquivo.Validar(serial, _hashWrapper);
            else
                throw new Exception("SAAS - Falha na renovação da assinatura");
        }
    }
}
