/*
 * Registers the Bematech reader, returned for any model, whose handler parses each reply without
 * the base ProcessarPeso. It frames the text like the base class, removes spaces and passes the
 * result through CopiarTexto(7) before converting it to a decimal.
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
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Service.Serial;

namespace MelriRa.Infrastructure.Crosscutting.Balanca.Classes.Bematech
{
    public class Bematech : IBalancaMarcaFactory
    {
        public IBalanca CriarBalanca(BalancaTipo.Modelos modelo)
        {
            return new BematechDefault();
        }
    }

    public class BematechDefault : BalancaDefault
    {
        /// <summary>
        /// LerPeso uses this instead of ProcessarPeso, so this path has no logging and no letter
        /// check; calling ProcessarPeso directly still runs the base parser.
        /// </summary>
        public override void OnDepoisLerPeso(object sender, BalancaPesoEventArgs eventArgs)
        {
            var stx = Stx;
            var etx = Etx;

            if(!eventArgs.Peso.Contains(Encoding.ASCII.GetString(Etx)))
                etx = Cr;

            PesoLido = eventArgs.Peso;
            var texto =
                eventArgs.Peso.CopiarTexto(Encoding.ASCII.GetString(stx)
                    ,Encoding.ASCII.GetString(etx)).LimparEspacos();
            
            var peso = 0M;
            // Empty framed text leaves the weight at 0, so UltimoPeso stays unchanged.
            if (texto.Length > 0)
            {
                peso = texto.CopiarTexto(7).LimparEspacos()
                    .FormatarParaDecimal(CasasDecimais);
            }

            if(peso > 0)
                UltimoPeso = peso;
        }
    }
}
