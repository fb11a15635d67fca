/*
 * Holds record "4150", one text code and three decimal amounts, and turns them into a single
 * output line. Criar gives an instance with a null code and zero amounts. Each Com method sets one
 * value on the receiver and returns a new copy of the whole state from Build, so chained calls
 * accumulate every value set so far.
 */
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.PhSoftwares.Interfaces;

namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.Dominio.Classes {
    public class Registro4150 : IRegistro {
        private Registro4150() { }

        /// <summary>
        /// The parameter order must match the arguments passed by Build: the string first, then the
        /// three decimals.
        /// </summary>
        private Registro4150(string tipocreditoacumulado, decimal valorsaida, decimal basecalculo, decimal valoricms) {
            TipoCreditoAcumulado = tipocreditoacumulado;
            ValorSaida = valorsaida;
            BaseCalculo = basecalculo;
            ValorIcms = valoricms;
        }

        public string Tipo { get { return "4150"; } }

        public string TipoCreditoAcumulado { get; protected set; }
        public decimal ValorSaida { get; protected set; }
        public decimal BaseCalculo { get; protected set; }
        public decimal ValorIcms { get; protected set; }

        public static Registro4150 Criar() {
            return new Registro4150();
        }
        
        /// <summary>
        /// Copies the current values into a new instance; the receiver keeps the change that the
        /// calling Com method made.
        /// </summary>
        protected Registro4150 Build() {
            return new Registro4150(TipoCreditoAcumulado, ValorSaida, BaseCalculo, ValorIcms);
        }

        public Registro4150 ComTipoCreditoAcumulado(string tipocreditoacumulado) {
            TipoCreditoAcumulado = tipocreditoacumulado;
            return Build();
        }

        public Registro4150 ComValorSaida(decimal valorsaida) {
            ValorSaida = valorsaida;
            return Build();
        }

        public Registro4150 ComBaseCalculo(decimal basecalculo) {
            BaseCalculo = basecalculo;
            return Build();
        }

        public Registro4150 ComValorIcms(decimal valoricms) {
            ValorIcms = valoricms;
            return Build();
        }

        /// <summary>
        /// Writes the type, then the text code through FormatarAlfanumerico, then ValorSaida,
        /// BaseCalculo and ValorIcms with 2 passed to FormatarNumerico, then the delimiter. If
        /// ComTipoCreditoAcumulado was never called, the code reaches the formatter as null.
        /// </summary>
        public string ObterLinha() {
            return Formatos.FormatarAlfanumerico(Tipo, 0) + Formatos.FormatarAlfanumerico(TipoCreditoAcumulado, 0) +
                Formatos.FormatarNumerico(ValorSaida, 2) + Formatos.FormatarNumerico(BaseCalculo, 2) + 
                Formatos.FormatarNumerico(ValorIcms, 2) + Formatos.Delimitador;
        }
    }
}
