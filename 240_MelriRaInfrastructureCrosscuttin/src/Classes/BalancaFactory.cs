/*
 * Wraps the reader chosen by a brand factory behind IBalancaFactory. The constructor creates the
 * brand factory T through its parameterless constructor and asks it once for the reader matching
 * the model. Every later property and method forwards to that single reader. PesoLido is the
 * exception: it is a separate value, refreshed only after LerPeso returns.
 */
using System.IO.Ports;
using System.Reactive.Concurrency;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using MelriRa.Infrastructure.Crosscutting.Balanca.Events;
using MelriRa.Infrastructure.Crosscutting.Balanca.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Balanca.Types;
using MelriRa.Infrastructure.Crosscutting.Function;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Service.Serial;

namespace MelriRa.Infrastructure.Crosscutting.Balanca.Classes
{
    public class BalancaFactory<T> : IBalancaFactory where T: IBalancaMarcaFactory, new()
    {
        /// <summary>
        /// Created once in the constructor and never replaced, so all settings and reads act on the
        /// same port.
        /// </summary>
        private readonly IBalanca _balanca;

        public byte[] Enq => _balanca.Enq;
        public string Porta
        {
            get => _balanca.Porta;
            set => _balanca.Porta = value;
        }

        public int BaudRate
        {
            get => _balanca.BaudRate;
            set => _balanca.BaudRate = value;
        }

        public int DataBits
        {
            get => _balanca.DataBits;
            set => _balanca.DataBits = value;
        }

        public Parity Parity
        {
            get => _balanca.Parity;
            set => _balanca.Parity = value;
        }

        public StopBits StopBits
        {
            get => _balanca.StopBits;
            set => _balanca.StopBits = value;
        }

        public int TimeOut
        {
            get => _balanca.TimeOut;
            set => _balanca.TimeOut = value;
        }

        public int CasasDecimais
        {
            get => _balanca.CasasDecimais;
            set => _balanca.CasasDecimais = value;
        }

        /// <summary>
        /// Example: BalancaFactory&lt;Urano&gt; with Modelos.Us gets an UranoUs reader; brands
        /// whose factory ignores the model get their single default reader.
        /// </summary>
        public BalancaFactory(BalancaTipo.Modelos modelo)
        {
            var balancaMarcaFactory = new T();
            _balanca = balancaMarcaFactory.CriarBalanca(modelo);
        }

        public void IniciarComunicacao(bool isAutoAtendimento = false)
        {
            _balanca.IniciarComunicacao(isAutoAtendimento);
        }

        public decimal LerPeso()
        {
            var peso = _balanca.LerPeso();
            // Copies the raw reply only when LerPeso returns; a TimeoutException skips this line
            // and leaves the previous value.
            PesoLido = _balanca.PesoLido;
            return peso;
        }
        
        /// <summary>
        /// Not forwarded to the reader, so setting it does not change the reader's PesoLido.
        /// </summary>
        public string PesoLido { get; set; }

        /// <summary>
        /// Unlike LerPeso, this does not refresh PesoLido here.
        /// </summary>
        public decimal ProcessarPeso(string retornoBalanca)
        {
            return _balanca.ProcessarPeso(retornoBalanca);
        }

        public void TerminarComunicacao()
        {
            _balanca.TerminarComunicacao();
        }
    }
}
