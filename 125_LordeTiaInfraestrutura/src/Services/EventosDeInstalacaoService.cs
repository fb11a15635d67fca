/*
 * Relays installation progress to subscribers: each On method raises its matching event with this
 * service as the sender and does nothing when no handler is attached. Progress value, progress bar
 * visibility, indeterminate mode, task details and completion are reported separately.
 */
using System.Windows;
using LordeTia.Infraestrutura.Interfaces;
using LordeTia.Infraestrutura.Models.Sistemas;

namespace LordeTia.Infraestrutura.Services
{
    public class EventosDeInstalacaoService : IEventosDeInstalacaoService
    {
        public event DetalhesDaTarefaEvent DetalhesDaTarefaEvent;

        public event ReportarProgressoEvent ReportarProgressoEvent;

        public event MostrarProgressbarEvent MostrarProgressbarEvent;

        public event ValorIndeterminadoEvent ValorIndeterminadoEvent;

        public event ConcluiuTarefaEvent ConcluiuTarefaEvent;

        /// <summary>
        /// Passes the text together with the system it concerns, so a listener can tell which
        /// system the message belongs to.
        /// </summary>
        public void OnDetalhesDaTarefaEvent(string informacao, SistemaBase sistema)
        {
            DetalhesDaTarefaEvent?.Invoke(this, informacao, sistema);
        }

        public void OnReportarProgressoEvent(decimal valor)
        {
            ReportarProgressoEvent?.Invoke(this, valor);
        }

        public void OnMostrarProgressbarEvent(Visibility visibility)
        {
            MostrarProgressbarEvent?.Invoke(this, visibility);
        }

        public void OnValorIndeterminadoEvent(bool mostrar)
        {
            ValorIndeterminadoEvent?.Invoke(this, mostrar);
        }

        public void OnConcluiuTarefaEvent(bool concluiu)
        {
            ConcluiuTarefaEvent?.Invoke(this, concluiu);
        }
    }
}
