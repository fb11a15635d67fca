/*
 * Selects the Urano reader by model. Udc and Us get parsers that search for text labels instead of
 * STX/ETX framing, and any other model gets UranoDefault with the base behaviour. Both label
 * parsers override ProcessarPeso, store the raw reply in PesoLido and store only a positive weight
 * in UltimoPeso. LerPeso and direct ProcessarPeso calls therefore parse the same way.
 */
using System;
using System.Dynamic;
using System.IO.Ports;
using System.Net.Mime;
using System.Reactive.Concurrency;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using MelriRa.Infrastructure.Crosscutting.Balanca.Events;
using MelriRa.Infrastructure.Crosscutting.Balanca.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Balanca.Types;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Service.Serial;

namespace MelriRa.Infrastructure.Crosscutting.Balanca.Classes.Urano
{
    public class Urano : IBalancaMarcaFactory
    {
        public IBalanca CriarBalanca(BalancaTipo.Modelos modelo)
        {
            switch (modelo)
            {
                case BalancaTipo.Modelos.Udc:
                    return new UranoUdc();
                case BalancaTipo.Modelos.Us:
                    return new UranoUs();
                default:
                    return new UranoDefault();
            }
        }
    }

    public class UranoDefault : BalancaDefault
    {
    }

    public class UranoUdc : BalancaDefault
    {
        /// <summary>
        /// Same as the base handler; the ProcessarPeso override below is what changes the parsing.
        /// </summary>
        public override void OnDepoisLerPeso(object sender, BalancaPesoEventArgs eventArgs)
        {
            ProcessarPeso(eventArgs.Peso);
        }

        public override decimal ProcessarPeso(string retornoBalanca)
        {
            PesoLido = retornoBalanca;
            
            var pesoSobra = HelperString.ApenasNumeros(HelperString.CopiarTexto(retornoBalanca, "PESO:", "g"));
            // Digit strings shorter than three characters go through PreencherComCaractere with
            // Direcao.Esquerda, 3 and '0' before conversion. Longer ones repeat the extraction
            // that produced pesoSobra and are converted directly.
            var peso = pesoSobra.Length < 3 ? HelperString.FormatarParaDecimal(
                HelperString.PreencherComCaractere(pesoSobra, Enum.Direcao.Esquerda, 3, '0'), CasasDecimais) 
                    : HelperString.FormatarParaDecimal(HelperString.ApenasNumeros(HelperString.CopiarTexto(retornoBalanca, "PESO:", "g")), CasasDecimais);

            // Zero is returned but not stored, so LerPeso keeps polling.
            if (peso > 0)
                UltimoPeso = peso;
            
            return peso;
        }
    }

    public class UranoUs : BalancaDefault
    {
        public override void OnDepoisLerPeso(object sender, BalancaPesoEventArgs eventArgs)
        {
            ProcessarPeso(eventArgs.Peso);
        }

        /// <summary>
        /// Tries the "PESO L:" to "kg" segment first without reducing it to digits. A result of 0
        /// falls back to the "N0" to "kg" segment passed through ApenasNumeros.
        /// </summary>
        public override decimal ProcessarPeso(string retornoBalanca)
        {
            PesoLido = retornoBalanca;
            
            var peso = HelperString.FormatarParaDecimal(HelperString.CopiarTexto(retornoBalanca, "PESO L:", "kg"), CasasDecimais);
            
            if(peso == 0)
                peso = HelperString.FormatarParaDecimal(HelperString.ApenasNumeros(HelperString.CopiarTexto(retornoBalanca, "N0", "kg")), CasasDecimais);
            
            if (peso > 0)
                UltimoPeso = peso;
            
            return peso;
        }
    }
}
