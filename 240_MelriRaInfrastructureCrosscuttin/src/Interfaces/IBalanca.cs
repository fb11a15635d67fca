/*
 * Defines what every scale reader offers: serial settings, the ENQ request bytes, the
 * start-read-stop lifecycle and parsing of a raw reply into a decimal weight. PesoLido holds the
 * last raw text.
 */
using System.IO.Ports;
using MelriRa.Infrastructure.Crosscutting.Balanca.Events;

namespace MelriRa.Infrastructure.Crosscutting.Balanca.Interfaces
{
    public interface IBalanca
    {
        byte[] Enq { get; }
        string Porta { get; set; }
        int BaudRate { get; set; }
        int DataBits { get; set; }
        Parity Parity { get; set; }
        StopBits StopBits { get; set; }
        int TimeOut { get; set; }
        int CasasDecimais { get; set; }

        void IniciarComunicacao(bool isAutoAtendimento=false);
        void TerminarComunicacao();
        decimal LerPeso();
        string PesoLido { get; set; }
        decimal ProcessarPeso(string retornoBalanca);
    }
}
