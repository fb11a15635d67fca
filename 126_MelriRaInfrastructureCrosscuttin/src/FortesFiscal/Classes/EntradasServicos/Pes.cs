namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Classes.EntradasServicos
{
    /// <summary>
    /// PES é o nó que ficará dentro da nota de entrada do Arquivo de Contabilidade e determina o código do processo
    /// e os valores não retidos em razão do processo administrativo ou judicial.
    /// </summary>
    public class Pes : Interfaces.IRegistro
    {
        #region Construtores
        /// <summary>
        /// Only Build calls this constructor, so it must list the fields in the same order as Build
        /// passes them. Two of the parameters are decimals, and swapping them would still compile.
        /// </summary>
        private Pes(string codigoprocesso, decimal valorprincipalnaoretidoprocessoadministrativojudicial, decimal valoradicionalnaoretidoprocessoadministrativojudicial)
        {
            CodigoProcesso = codigoprocesso;
            ValorPrincipalNaoRetidoProcessoAdministrativoJudicial = valorprincipalnaoretidoprocessoadministrativojudicial;
            ValorAdicionalNaoRetidoProcessoAdministrativoJudicial = valoradicionalnaoretidoprocessoadministrativojudicial;
        }
        /// <summary>
        /// Used by Criar. CodigoProcesso starts as null and both values start at 0 until they are
        /// set.
        /// </summary>
        private Pes() { }
        #endregion

        #region Variáveis

        public string Tipo { get { return "PES"; } }
        /// <summary>
        /// Numero do código do processo administrativo ou judicial.
        /// </summary>
        public string CodigoProcesso { get; protected set; }
        /// <summary>
        /// Valor principal não retido em razão do processo administrativo ou judicial.
        /// </summary>
        public decimal ValorPrincipalNaoRetidoProcessoAdministrativoJudicial { get; protected set; }
        /// <summary>
        /// Valor adicional não retido em razão do processo administrativo ou judicial.
        /// </summary>
        public decimal ValorAdicionalNaoRetidoProcessoAdministrativoJudicial { get; protected set; }
        #endregion

        #region Interface IRegistro
        /// <summary>
        /// Writes the PES line in layout order: the type tag, the process code in a 5-position
        /// alphanumeric field, then the principal value and the additional value, each with 2
        /// decimal places. A code longer than 5 positions is handled by
        /// Formatos.FormatarAlfanumerico, not here.
        /// </summary>
        public string ObterLinha()
        {
            return Tipo +
            Formatos.FormatarAlfanumerico(CodigoProcesso, 5) +
            Formatos.FormatarNumerico(ValorPrincipalNaoRetidoProcessoAdministrativoJudicial, 2) +
            Formatos.FormatarNumerico(ValorAdicionalNaoRetidoProcessoAdministrativoJudicial, 2);
        }

        #endregion

        #region Builder
        /// <summary>
        /// Snapshots all three fields into a new Pes. Adding a field means updating this call, the
        /// constructor and ObterLinha together, or the new value is lost on the next Com call.
        /// </summary>
        protected Pes Build()
        {
            return new Pes(CodigoProcesso, ValorPrincipalNaoRetidoProcessoAdministrativoJudicial, ValorAdicionalNaoRetidoProcessoAdministrativoJudicial);
        }
        public static Pes Criar()
        {
            return new Pes();
        }

        public Pes ComCodigoProcesso(string codigoprocesso)
        {
            CodigoProcesso = codigoprocesso;
            return Build();
        }
        /// <summary>
        /// Sets the value on this instance, then returns a copy, so the receiver keeps the new
        /// value as well.
        /// </summary>
        public Pes ComValorPrincipalNaoRetidoProcessoAdministrativoJudicial(decimal valorprincipalnaoretidoprocessoadministrativojudicial)
        {
            ValorPrincipalNaoRetidoProcessoAdministrativoJudicial = valorprincipalnaoretidoprocessoadministrativojudicial;
            return Build();
        }
        public Pes ComValorAdicionalNaoRetidoProcessoAdministrativoJudicial(decimal valoradicionalnaoretidoprocessoadministrativojudicial)
        {
            ValorAdicionalNaoRetidoProcessoAdministrativoJudicial = valoradicionalnaoretidoprocessoadministrativojudicial;
            return Build();
        }

        #endregion

    }
}
