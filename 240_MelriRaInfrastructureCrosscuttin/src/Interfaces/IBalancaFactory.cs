/*
 * Declares the contract that BalancaFactory<T> exposes, which mirrors IBalanca without
 * CasasDecimais. Also declares the per-brand factory contract that turns a model into a reader.
 */
using System.IO.Ports;
using MelriRa.Infrastructure.Crosscutting.Balanca.Events;

namespace MelriRa.Infrastructure.Crosscutting.Balanca.Interfaces
{
    public interface IBalancaFactory
    {
        byte[] Enq { get; }
        string Porta { get; set; }
        int BaudRate { get; set; }
        int DataBits { get; set; }
        Parity Parity { get; set; }
        StopBits StopBits { get; set; }
        int TimeOut { get; set; }
        
        void IniciarComunicacao(bool isAutoAtendimento=false);
        void TerminarComunicacao();
        decimal LerPeso();
        string PesoLido { get; set; }
        decimal ProcessarPeso(string retornoBalanca);
    }
    
    /// <summary>
    /// Each brand class implements this; brands with a single reader ignore the model argument.
    /// </summary>
    public interface IBalancaMarcaFactory
    {
        IBalanca CriarBalanca(Types.BalancaTipo.Modelos modelo);
    }
}
