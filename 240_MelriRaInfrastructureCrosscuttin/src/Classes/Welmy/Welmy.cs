/*
 * Registers the Welmy reader, returned for every model; it keeps the base protocol but converts
 * replies with two decimal places.
 */
using System.IO.Ports;
using System.Reactive.Concurrency;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using MelriRa.Infrastructure.Crosscutting.Balanca.Events;
using MelriRa.Infrastructure.Crosscutting.Balanca.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Balanca.Types;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Service.Serial;

namespace MelriRa.Infrastructure.Crosscutting.Balanca.Classes.Welmy
{
    public class Welmy : IBalancaMarcaFactory
    {
        public IBalanca CriarBalanca(BalancaTipo.Modelos modelo)
        {
            return new WelmyDefault();
        }
    }

    public sealed class WelmyDefault : BalancaDefault
    {
        public WelmyDefault()
        {
            // Runs after the base constructor sets 3, so 2 is the effective default until a caller
            // sets CasasDecimais.
            CasasDecimais = 2;
        }
    }
}
