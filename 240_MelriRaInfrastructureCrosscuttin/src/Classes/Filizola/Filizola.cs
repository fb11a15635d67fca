/*
 * Selects the Filizola reader by model. Cs gets FilizolaCs with its own reply handler, and any
 * other model gets FilizolaDefault, which behaves exactly like BalancaDefault.
 */
using System;
using System.IO.Ports;
using System.Reactive.Concurrency;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Text;
using MelriRa.Infrastructure.Crosscutting.Balanca.Events;
using MelriRa.Infrastructure.Crosscutting.Balanca.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Balanca.Types;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Service.Serial;

namespace MelriRa.Infrastructure.Crosscutting.Balanca.Classes.Filizola
{
    public class Filizola : IBalancaMarcaFactory
    {
        public IBalanca CriarBalanca(BalancaTipo.Modelos modelo)
        {
            switch (modelo)
            {
                case BalancaTipo.Modelos.Cs:
                    return new FilizolaCs();
                default:
                    return new FilizolaDefault();
            }
        }
    }

    public class FilizolaCs : BalancaDefault
    {
        /// <summary>
        /// Frames the reply like the base class and removes spaces, then converts what
        /// CopiarTexto(Sentido.Direita, 5) returns. Unlike the Bematech and Elgin handlers, it has
        /// no empty-text branch. ProcessarPeso stays the base parser.
        /// </summary>
        public override void OnDepoisLerPeso(object sender, BalancaPesoEventArgs eventArgs)
        {
            var stx = Stx;
            var etx = Etx;

            if (!eventArgs.Peso.Contains(Encoding.ASCII.GetString(Etx)))
                etx = Cr;

            PesoLido = eventArgs.Peso;
            var peso = eventArgs.Peso.CopiarTexto(Encoding.ASCII.GetString(stx)
                ,Encoding.ASCII.GetString(etx)).LimparEspacos()
                .CopiarTexto(Sentido.Direita, 5)
                .FormatarParaDecimal(CasasDecimais);

            // Only a positive value ends LerPeso's polling.
            if (peso > 0)
                UltimoPeso = peso;
        } 
    }

    public class FilizolaDefault : BalancaDefault
    {
        
    }
}
