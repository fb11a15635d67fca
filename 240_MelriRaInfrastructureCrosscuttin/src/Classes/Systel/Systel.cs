/*
 * Registers the Systel reader, returned for every model. SystelDefault adds nothing, so it uses
 * the base ENQ request, STX/ETX framing and three decimal places.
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

namespace MelriRa.Infrastructure.Crosscutting.Balanca.Classes.Systel
{
    public sealed class SystelDefault : BalancaDefault
    {
    }
    
    public class Systel : IBalancaMarcaFactory
    {
        public IBalanca CriarBalanca(BalancaTipo.Modelos modelo)
        {
            return new SystelDefault();
        }
    }
}
