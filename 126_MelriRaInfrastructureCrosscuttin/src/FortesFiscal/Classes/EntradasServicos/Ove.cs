namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Classes.EntradasServicos
{
    /// <summary>
    /// OVE é o registro de detalhamento, com código e valor, dentro da nota de entrada do Arquivo de Contabilidade.
    /// </summary>
    public class Ove : Interfaces.IRegistro
    {
        #region Construtores

        /// <summary>
        /// The parameterless constructor is reached only through Criar, so every record starts with
        /// Codigo null and Valor 0 until the Com methods set them.
        /// </summary>
        private Ove() { }
        private Ove(string codigo, decimal valor)
        {
            Codigo = codigo;
            Valor = valor;
        }

        #endregion

        #region Variáveis

        public string Tipo { get { return "OVE"; } }
        /// <summary>
        /// código do detalhamento dentro do sistema de origem.
        /// </summary>
        public string Codigo { get; protected set; }
        /// <summary>
        /// valor do detalhamento em questão.
        /// </summary>
        public decimal Valor { get; protected set; }

        #endregion

        #region Interface IRegistro

        /// <summary>
        /// Produces the whole OVE line: the fixed type tag, then the code in a 30-position
        /// alphanumeric field, then the value with 2 decimal places. The field order is fixed by
        /// the layout, so reordering the concatenation shifts every later column.
        /// </summary>
        public string ObterLinha()
        {
            return Tipo +
            Formatos.FormatarAlfanumerico(Codigo, 30) +
            Formatos.FormatarNumerico(Valor, 2);
        }

        #endregion

        #region Builder

        /// <summary>
        /// Copies the current field values into a new instance. Each Com method assigns to the
        /// receiver first and then returns this copy, so both the receiver and the returned object
        /// carry the new value.
        /// </summary>
        protected Ove Build()
        {
            return new Ove(Codigo, Valor);
        }

        public static Ove Criar()
        {
            return new Ove();
        }

        /// <summary>
        /// Changes this instance and returns a new one. A chain such as
        /// Criar().ComCodigo(x).ComValor(y) keeps every earlier value, because each step copies all
        /// fields forward.
        /// </summary>
        public Ove ComCodigo(string codigo)
        {
            Codigo = codigo;
            return Build();
        }
        public Ove ComValor(decimal valor)
        {
            Valor = valor;
            return Build();
        }

        #endregion
    }
}
