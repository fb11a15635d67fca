/*
 * Builds the fixed-width type 27 line for ICMS tax substitution: base, rate, substituted ICMS
 * value and three one-letter codes for entry type, apuration and operation. Criar gives an empty
 * instance. Each Com method sets one value and returns a copy from Build. ObterLinha formats the
 * values into one string.
 */
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.PhSoftwares.Interfaces;

namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.PhSoftwares.Classes
{
    public class Registro27 : IRegistro
    {
        #region Construtores

        /// <summary>
        /// Only Criar reaches this constructor. The three code strings stay null until their Com
        /// methods are called.
        /// </summary>
        private Registro27() { }

        private Registro27(decimal basecalculo, decimal aliquota, decimal valoricmssubstituto, string tipolancamento, string apuracao, string operacao)
        {
            BaseCalculo = basecalculo;
            Aliquota = aliquota;
            ValorIcmsSubstituto = valoricmssubstituto;
            TipoLancamento = tipolancamento;
            Apuracao = apuracao;
            Operacao = operacao;
        }

        #endregion

        #region Metodos do construtor

        /// <summary>
        /// Copies all six values into a new instance, so values set earlier in a chain survive each
        /// Com call.
        /// </summary>
        protected Registro27 Build()
        {
            return new Registro27(BaseCalculo, Aliquota, ValorIcmsSubstituto, TipoLancamento, Apuracao, Operacao);
        }

        #endregion
        
        #region Propriedades

        /// <summary>
        /// Tipo do Registro
        /// </summary>
        public string Tipo { get { return "27"; } }

        /// <summary>
        /// Base de calculo
        /// </summary>
        public decimal BaseCalculo { get; protected set; }

        /// <summary>
        /// Aliquota
        /// </summary>
        public decimal Aliquota { get; protected set; }

        /// <summary>
        /// Valor do ICMS substituição tributaria
        /// </summary>
        public decimal ValorIcmsSubstituto { get; protected set; }

        /// <summary>
        /// Tipo de lançamento (S = Substituto, T = Substituido)
        /// </summary>
        public string TipoLancamento { get; protected set; }

        /// <summary>
        /// Tipo de lançamento (S = Subtotal, N = Normal)
        /// </summary>
        public string Apuracao { get; protected set; }

        /// <summary>
        /// Operação (S = Saída, E = Entrada)
        /// </summary>
        public string Operacao { get; protected set; }

        #endregion

        #region Métodos

        public static Registro27 Criar()
        {
            return new Registro27();
        }

        /// <summary>
        /// Changes this instance and returns a new copy holding the same values, as every Com
        /// method here does.
        /// </summary>
        public Registro27 ComBaseCalculo(decimal basecalculo)
        {
            this.BaseCalculo = basecalculo;
            return this.Build();
        }

        public Registro27 ComAliquota(decimal aliquota)
        {
            this.Aliquota = aliquota;
            return this.Build();
        }

        public Registro27 ComValorIcmsSubstituto(decimal valoricmssubstituto)
        {
            this.ValorIcmsSubstituto = valoricmssubstituto;
            return this.Build();
        }
        
        /// <summary>
        /// No check is made that the value is one of the documented letters. Whatever string is
        /// given goes to the 1-character field in ObterLinha, and the same holds for ComApuracao
        /// and ComOperacao.
        /// </summary>
        public Registro27 ComTipoLancamento(string tipolancamento)
        {
            this.TipoLancamento = tipolancamento;
            return this.Build();
        }

        public Registro27 ComApuracao(string apuracao)
        {
            this.Apuracao = apuracao;
            return this.Build();
        }

        public Registro27 ComOperacao(string operacao)
        {
            this.Operacao = operacao;
            return this.Build();
        }

        public string ObterLinha()
        {
            // Widths are 2 for the type, 12 for the base, 4 for the rate, 12 for the ICMS value, 1
            // for each code letter and 223 of blank filler, which makes 256 characters in all.
            return string.Empty +
                Tipo +
                Formatos.FormatarNumerico(BaseCalculo, 2, 12) +
                Formatos.FormatarNumerico(Aliquota, 2, 4) +
                Formatos.FormatarNumerico(ValorIcmsSubstituto, 2, 12) +
                Formatos.FormatarAlfanumerico(TipoLancamento, 1, true, ' ') +
                Formatos.FormatarAlfanumerico(Apuracao, 1, true, ' ') +
                Formatos.FormatarAlfanumerico(Operacao, 1, true, ' ') +
                Formatos.FormatarAlfanumerico("", 223, true, ' ');
        }

        #endregion
    }
}
