/*
 * Builds the fixed-width type 28 line, which pairs an observation code with a value. Criar, the
 * Com methods and Build follow the same copy-on-each-step chain as the other registers, and
 * ObterLinha formats the two values into one string.
 */
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.PhSoftwares.Interfaces;

namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.PhSoftwares.Classes
{
    public class Registro28 : IRegistro
    {
        #region Construtores

        private Registro28() { }

        /// <summary>
        /// Used only by Build to carry both values into the returned copy.
        /// </summary>
        private Registro28(int codigo, decimal valor)
        {
            Codigo = codigo;
            Valor = valor;
        }

        #endregion

        #region Metodos do construtor

        protected Registro28 Build()
        {          
            return new Registro28(Codigo, Valor);
        }

        #endregion

        #region Propriedades

        public string Tipo { get { return "28"; } }

        /// <summary>
        /// Codigo da observação (deverá ser preenchido com o código conforme lay-out do PhD9000)
        /// </summary>
        public int Codigo { get; protected set; }

        /// <summary>
        /// Valor da observação
        /// </summary>
        public decimal Valor { get; protected set; }

        #endregion

        #region Métodos

        public static Registro28 Criar()
        {
            return new Registro28();
        }

        public Registro28 ComCodigo(int codigo)
        {
            this.Codigo = codigo;
            return this.Build();
        }

        public Registro28 ComValor(decimal valor)
        {
            this.Valor = valor;
            return this.Build();
        }
         
        public string ObterLinha()
        {
            // Codigo goes through the integer formatter with width 2 and space padding, and Valor
            // goes into a 12-wide numeric field. Then come 240 blanks, for 256 characters in all.
            return string.Empty +
                Tipo +
                Formatos.FormatarNumerico(Codigo, 2, true, ' ') +
                Formatos.FormatarNumerico(Valor, 2, 12) +
                Formatos.FormatarAlfanumerico("", 240, true, ' ');
        }

        #endregion
    }
}
