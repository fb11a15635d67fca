/*
 * Builds the fixed-width type 25 line of the accounting file, which carries IPI amounts: base,
 * rate, IPI value, exempt, other and total IPI. An instance starts empty from Criar. Each Com
 * method stores one value and returns a new copy made by Build. ObterLinha then joins the type
 * code and the formatted fields into one string.
 */
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.PhSoftwares.Interfaces;

namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.PhSoftwares.Classes
{
    public class Registro25 : IRegistro
    {
        #region Construtores

        /// <summary>
        /// Only Criar reaches this constructor. Every decimal starts at zero, so any field that is
        /// never set is formatted as zero in the line.
        /// </summary>
        private Registro25() { }
        
        /// <summary>
        /// Copy constructor used by Build. It takes every field so the returned instance carries
        /// all values set so far.
        /// </summary>
        private Registro25(decimal basecalculo, decimal aliquota, decimal valoripi, decimal isentas, decimal outras, decimal valortotalipi)
        {
            BaseCalculo = basecalculo;
            Aliquota = aliquota;
            ValorIpi = valoripi;
            Isentas = isentas;
            Outras = outras;
            ValorTotalIpi = valortotalipi;
        }

        #endregion

        #region Propriedades

        public string Tipo { get { return "25"; } }

        /// <summary>
        /// Base de calculo
        /// </summary>
        public decimal BaseCalculo { get; protected set; }

        /// <summary>
        /// Aliquota
        /// </summary>
        public decimal Aliquota { get; protected set; }

        /// <summary>
        /// Valor do IPI
        /// </summary>
        public decimal ValorIpi { get; protected set; }

        /// <summary>
        /// Isentas
        /// </summary>
        public decimal Isentas { get; protected set; }

        /// <summary>
        /// Outras
        /// </summary>
        public decimal Outras { get; protected set; }

        /// <summary>
        /// Valor total do IPI
        /// </summary>
        public decimal ValorTotalIpi { get; protected set; }

        #endregion

        #region Métodos

        public static Registro25 Criar()
        {
            return new Registro25();
        }

        /// <summary>
        /// Makes a new instance from the current property values. No value is checked or validated
        /// here.
        /// </summary>
        protected Registro25 Build()
        {
            return new Registro25(BaseCalculo, Aliquota, ValorIpi, Isentas, Outras, ValorTotalIpi);
        }
        
        /// <summary>
        /// Like every Com method here, this sets the value on the instance it is called on and then
        /// returns a fresh copy, so the caller's original object changes too. Chaining
        /// Criar().ComBaseCalculo(100m).ComAliquota(10m) leaves the final copy holding both values.
        /// </summary>
        public Registro25 ComBaseCalculo(decimal basecalculo)
        {
            this.BaseCalculo = basecalculo;
            return this.Build();
        }

        public Registro25 ComAliquota(decimal aliquota)
        {
            this.Aliquota = aliquota;
            return this.Build();
        }

        public Registro25 ComValorIpi(decimal valoripi)
        {
            this.ValorIpi = valoripi;
            return this.Build();
        }

        public Registro25 ComIsentas(decimal isentas)
        {
            this.Isentas = isentas;
            return this.Build();
        }

        public Registro25 ComOutras(decimal outras)
        {
            this.Outras = outras;
            return this.Build();
        }

        public Registro25 ComValorTotalIpi(decimal valortotalipi)
        {
            this.ValorTotalIpi = valortotalipi;
            return this.Build();
        }

        public string ObterLinha()
        {
            // Widths are 2 for the type code, 12 for BaseCalculo, 5 for Aliquota, 12 for each of
            // the four remaining amounts and 189 of blank filler, which makes 256 characters in
            // all. The leading string.Empty only starts the concatenation.
            return string.Empty +
                Tipo +
                Formatos.FormatarNumerico(BaseCalculo, 2, 12) +
                Formatos.FormatarNumerico(Aliquota, 2, 5) +
                Formatos.FormatarNumerico(ValorIpi, 2, 12) +
                Formatos.FormatarNumerico(Isentas, 2, 12) +
                Formatos.FormatarNumerico(Outras, 2, 12) +
                Formatos.FormatarNumerico(ValorTotalIpi, 2, 12) +
                Formatos.FormatarAlfanumerico("", 189, true, ' ');
        }

        #endregion
    }
}
