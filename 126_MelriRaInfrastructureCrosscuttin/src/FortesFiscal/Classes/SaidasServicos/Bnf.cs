/*
 * Holds a beneficiary code and the amount paid to it, and renders them as one BNF line. Instances
 * start empty from Criar, and each Com step fills one field before ObterLinha concatenates the
 * fields in a fixed order.
 */
namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Classes.SaidasServicos
{
    /// <summary>
    /// BNF são informações sobre o beneficiário e o valor pago a ele.
    /// </summary>
    public class Bnf : Interfaces.IRegistro
    {
        #region Construtores

        private Bnf() { }
        private Bnf(string codigobeneficiario, decimal valorpago)
        {
            CodigoBeneficiario = codigobeneficiario;
            ValorPago = valorpago;
        }

        #endregion

        #region Variáveis

        public string Tipo { get { return "BNF"; } }
        /// <summary>
        /// Código do beneficiário no sistema de origem.
        /// </summary>
        public string CodigoBeneficiario { get; protected set; }
        /// <summary>
        /// Valor pago ao beneficiário.
        /// </summary>
        public decimal ValorPago { get; protected set; }
        #endregion

        #region Interface IRegistro
        public string ObterLinha()
        {
            // The tag "BNF" comes first, then the code formatted with width argument 9, then the
            // paid value with argument 2, with no separators between them.
            return Tipo +
            Formatos.FormatarAlfanumerico(CodigoBeneficiario, 9) +
            Formatos.FormatarNumerico(ValorPago, 2);
        }
        #endregion

        #region Builder
        protected Bnf Build()
        {
            return new Bnf(CodigoBeneficiario, ValorPago);
        }

        public static Bnf Criar()
        {
            return new Bnf();
        }
        public Bnf ComCodigoBeneficiario(string codigobeneficiario)
        {
            CodigoBeneficiario = codigobeneficiario;
            // The setter changes this instance and then returns a fresh copy from Build, so both
            // the original and the copy carry the new code.
            return Build();
        }
        public Bnf ComValorPago(decimal valorpago)
        {
            ValorPago = valorpago;
            return Build();
        }
        #endregion
    }
}
