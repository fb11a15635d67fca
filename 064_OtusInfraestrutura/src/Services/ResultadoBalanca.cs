/*
 * Result of a scale read: the raw text captured from the scale and the weight, both read-only to
 * outside callers.
 */
#region Usings

using System;

#endregion

namespace Otus.Infraestrutura.Services
{
    public class ResultadoBalanca
    {
        public ResultadoBalanca(string informacaoCapturada, decimal peso)
        {
            InformacaoCapturada = informacaoCapturada;
            Peso = peso;
        }

        public string InformacaoCapturada { get; protected set; }

        public decimal Peso { get; protected set; }

        /// <summary>
        /// Two lines: the captured text, then the weight.
        /// </summary>
        public override string ToString()
        {
            return $"Informação capturada: {InformacaoCapturada}{Environment.NewLine}Peso formatado: {Peso}";
        }
    }
}
