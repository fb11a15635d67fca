/*
 * Represents a simple code-and-amount record tagged "OCF", built through the same Criar, Com and
 * Build chain as the other coupon records. ObterLinha emits the tag, then the code through
 * FormatarAlfanumerico with width 30, then the value through FormatarNumerico with 2.
 */
namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Classes.CuponsFiscaisEletronicos
{
    public class Ocf : Interfaces.IRegistro
    {
        #region [ Construtor ]

        private Ocf()
        { }

        private Ocf(
            string codigo,
            decimal valor)
        {
            this.Codigo = codigo;
            this.Valor = valor;
        }

        #endregion

        #region [ Propriedades ]

        /// <summary>
        /// <para>Identificador do registro</para>
        /// </summary>
        public string Tipo
        {
            get { return "OCF"; }
        }

        /// <summary>
        /// <para>Código da forma</para>
        /// </summary>
        public string Codigo { get; protected set; }

        /// <summary>
        /// <para>Valor </para>
        /// </summary>
        public decimal Valor { get; protected set; }

        #endregion

        #region [ Métodos Publicos ]

        public string ObterLinha()
        {
            return Tipo +
                   Formatos.FormatarAlfanumerico(Codigo, 30) +
                   Formatos.FormatarNumerico(Valor, 2);
        }

        #endregion

        #region [ Construtor ]

        /// <summary>
        /// Copies both values into a new instance; Build is the only caller of the two-argument
        /// constructor.
        /// </summary>
        protected Ocf Build()
        {
            return new Ocf
                            (
                                Codigo,
                                Valor
                            );
        }

        #endregion

        #region [ Builder]

        public static Ocf Criar()
        {
            return new Ocf();
        }

        /// <summary>
        /// Assigns on the current instance before returning the copy, so the receiver also holds
        /// the new code.
        /// </summary>
        public Ocf ComCodigo(string codigo)
        {
            Codigo = codigo;
            return Build();
        }

        public Ocf ComValor(decimal valor)
        {
            Valor = valor;
            return Build();
        }

        #endregion
    }
}
