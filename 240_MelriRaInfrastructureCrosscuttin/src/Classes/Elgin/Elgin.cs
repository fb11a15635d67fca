/*
 * Registers the Elgin reader, returned for every model including Sa110. Its handler frames the
 * reply with STX and ETX or CR, removes spaces and converts it with CasasDecimais places.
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

namespace MelriRa.Infrastructure.Crosscutting.Balanca.Classes.Elgin
{
    public class Elgin : IBalancaMarcaFactory
    {
        public IBalanca CriarBalanca(BalancaTipo.Modelos modelo)
        {
            return new ElginDefault();
        }
    }

    public class ElginDefault : BalancaDefault
    {
        /// <summary>
        /// Replaces the base handler on the LerPeso path and skips ProcessarPeso's letter check and
        /// logs; only a positive result updates UltimoPeso.
        /// </summary>
        public override void OnDepoisLerPeso(object sender, BalancaPesoEventArgs eventArgs)
        {
            var stx = Stx;
            var etx = Etx;

            if (!eventArgs.Peso.Contains(Encoding.ASCII.GetString(Etx)))
                etx = Cr;

            PesoLido = eventArgs.Peso;
            var texto =
                eventArgs.Peso.CopiarTexto(Encoding.ASCII.GetString(stx)
                    , Encoding.ASCII.GetString(etx)).LimparEspacos();

            var peso = 0M;
            // Empty text after framing keeps the weight at 0.
            if (texto.Length > 0)
            {
                peso = texto.LimparEspacos().FormatarParaDecimal(CasasDecimais);
            }

            if (peso > 0)
                UltimoPeso = peso;
        }
    }
}
