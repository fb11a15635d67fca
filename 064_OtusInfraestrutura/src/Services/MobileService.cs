/*
 * Creates and cancels transactions for a numbered terminal and amount through a remote transaction
 * module service, then polls the created transaction's status and reports it through events.
 * CriarAsync adds the transaction, raises the created event and starts polling on a new thread.
 * Each poll waits two seconds, queries the status, and schedules the next poll until a final code
 * arrives. Status events and the retry prompt run on the main thread via ThreadPrincipal.Executar.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Distributed.Wcf.Main.Contracts.SaidasModulo;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.ViewModel;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Models;

namespace Otus.Infraestrutura.Services
{
    public class MobileService : IMobileService
    {
        public event EventHandler<TransacaoDto> TransacaoCriadaEvent;
        public event EventHandler<TransacaoDto> TransacaoTransacionandoEvent;
        public event EventHandler<TransacaoDto> TransacaoConcluidaEvent;
        public event EventHandler<TransacaoDto> TransacaoCanceladaEvent;
        public event EventHandler<Exception> ErroEvent;

        public async Task CriarAsync(int numeroPdv, decimal valor)
        {
            var dto = new TransacaoDto
            {
                NumeroPdv = numeroPdv,
                Valor = valor
            };
            var doTransacao = DadosSistema.GetService().Canal<ITransacaoModuleService, Task<TransacaoDto>>(service => service.AdicionarAsync(dto));
            await doTransacao;
            // The awaited task has completed here, so Result returns the DTO without blocking. Its
            // Id is the reference that polling queries.
            OnTransacaoCriadaEvent(doTransacao.Result);
            MonitorarResposta(doTransacao.Result.Id);
        }

        public async Task CancelarAsync(string transacaoReferencia)
        {
            var doTransacao =
                DadosSistema.GetService()
                    .Canal<ITransacaoModuleService, Task<TransacaoDto>>(
                        service => service.CancelarAsync(transacaoReferencia));
            await doTransacao;
        }

        private void MonitorarResposta(string transacaoReferencia)
        {
            // A dedicated thread is used because Esperar blocks with Thread.Sleep, so the first
            // query happens two seconds after creation.
            new Thread(() => Esperar(ConsultarStatus, transacaoReferencia)).Start();
        }

        private async void ConsultarStatus(string transacaoReferencia)
        {
            try
            {
                var resultado = await DadosSistema.GetService().Canal<ITransacaoModuleService, Task<TransacaoDto>>(service => service.ConsultarSituacao(transacaoReferencia));
                // Codes 3 and 4 are final and end polling. Code 2 raises the in-progress event and
                // polls again. Any other code polls again without raising an event.
                switch (resultado.Situacao.Codigo)
                {
                    case 2:
                        ThreadPrincipal.Executar(() => OnTransacaoTransacionandoEvent(resultado));
                        Esperar(ConsultarStatus, transacaoReferencia);
                        break;
                    case 3:// Cancelada; Erro;
                        ThreadPrincipal.Executar(() => OnTransacaoCanceladaEvent(resultado));
                        break;
                    case 4:// Autorizado;
                        ThreadPrincipal.Executar(() => OnTransacaoConcluidaEvent(resultado));
                        break;
                    default:
                        Esperar(ConsultarStatus, transacaoReferencia);
                        break;
                }
            }
            catch (Exception e)
            {
                // On any failure the user is asked whether to retry. Declining ends polling for
                // this reference with no further event. Accepting calls Esperar inside the
                // main-thread callback, so the two-second sleep runs on that thread.
                ThreadPrincipal.Executar(() =>
                {
                    var mensagem = string.Format("{0}. Tentar novamente?",
                        HelperException.GetLastException(e).Message);
                    var resultado = DialogoFactory.MostrarDialogoSimNao(mensagem);
                    if (resultado != MessageBoxResult.Yes)
                        return;
                    Esperar(ConsultarStatus, transacaoReferencia);
                });
                
            }
        }

        /// <summary>
        /// Blocks the calling thread for two seconds, then invokes the action. Since
        /// ConsultarStatus calls back into this method, the two form the polling loop.
        /// </summary>
        private void Esperar(Action<string> action, string transacaoReferencia)
        {
            Thread.Sleep(TimeSpan.FromSeconds(2));
            action.Invoke(transacaoReferencia);
        }

        protected virtual void OnTransacaoCriadaEvent(TransacaoDto e)
        {
            // The null-conditional invoke makes raising the event a no-op when no handler is
            // attached; the other On* methods follow the same pattern.
            TransacaoCriadaEvent?.Invoke(this, e);
        }

        protected virtual void OnTransacaoTransacionandoEvent(TransacaoDto e)
        {
            TransacaoTransacionandoEvent?.Invoke(this, e);
        }

        protected virtual void OnTransacaoConcluidaEvent(TransacaoDto e)
        {
            TransacaoConcluidaEvent?.Invoke(this, e);
        }

        protected virtual void OnTransacaoCanceladaEvent(TransacaoDto e)
        {
            TransacaoCanceladaEvent?.Invoke(this, e);
        }

        protected virtual void OnErroEvent(Exception e)
        {
            ErroEvent?.Invoke(this, e);
        }
    }
}
