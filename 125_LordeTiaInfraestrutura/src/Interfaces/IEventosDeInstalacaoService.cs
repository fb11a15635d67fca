/*
 * Declares five status events, one for each delegate above, each with an On method that takes the
 * same arguments without the sender. They report task details with the affected system, a decimal
 * progress value, a progress bar Visibility, an indeterminate flag, and completion. Sistema and
 * TerminalDeConsulta call OnValorIndeterminadoEvent(false) during Instalar.
 */
using System.Windows;
using LordeTia.Infraestrutura.Models.Sistemas;

namespace LordeTia.Infraestrutura.Interfaces
{
    public delegate void DetalhesDaTarefaEvent(object sender, string informacao, SistemaBase sistema);
    public delegate void ReportarProgressoEvent(object sender, decimal valor);
    public delegate void MostrarProgressbarEvent(object sender, Visibility visibility);
    public delegate void ValorIndeterminadoEvent(object sender, bool mostrar);
    public delegate void ConcluiuTarefaEvent(object sender,bool concluiu);

    public interface IEventosDeInstalacaoService
    {
        event DetalhesDaTarefaEvent DetalhesDaTarefaEvent;
        event ReportarProgressoEvent ReportarProgressoEvent;
        event MostrarProgressbarEvent MostrarProgressbarEvent;
        event ValorIndeterminadoEvent ValorIndeterminadoEvent;
        event ConcluiuTarefaEvent ConcluiuTarefaEvent;

        void OnDetalhesDaTarefaEvent(string informacao, SistemaBase sistema);
        void OnReportarProgressoEvent(decimal valor);
        void OnMostrarProgressbarEvent(Visibility visibility);
        void OnValorIndeterminadoEvent(bool mostrar);
        void OnConcluiuTarefaEvent(bool concluiu);
    }
}
