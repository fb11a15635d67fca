/*
 * Builds the PRM record of a goods-invoice accounting file, holding a process code plus a
 * principal and an additional amount not withheld, and renders it as one text line through
 * ObterLinha. Instances start empty from Criar. Each Com method writes its value onto the current
 * instance and returns a fresh copy made by Build, so the last object of a chain carries every
 * value set so far.
 */
namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Classes.NotasFiscaisMercadoria
{
    public class Prm : Interfaces.IRegistro
    {
        /// <summary>
        /// Called only by Build; it copies the three values as given, with no checks.
        /// </summary>
        private Prm(string codigoprocesso, decimal valorprincipalnaoretidoprocessoadministrativojudicial, decimal valoradicionalnaoretidoprocessoadministrativojudicial)
        {
            CodigoProcesso = codigoprocesso;
            ValorPrincipalNaoRetidoProcessoAdministrativoJudicial = valorprincipalnaoretidoprocessoadministrativojudicial;
            ValorAdicionalNaoRetidoProcessoAdministrativoJudicial = valoradicionalnaoretidoprocessoadministrativojudicial;
        }

        private Prm() { }

        public string Tipo
        {
            get { return "PRM"; }
        }

        public string CodigoProcesso { get; protected set; }
        public decimal ValorPrincipalNaoRetidoProcessoAdministrativoJudicial { get; protected set; }
        public decimal ValorAdicionalNaoRetidoProcessoAdministrativoJudicial { get; protected set; }

        /// <summary>
        /// Concatenates the PRM tag and the three fields in a fixed order with no separator added
        /// here, so the field order is the line layout; any padding or decimal formatting comes
        /// from Formatos.
        /// </summary>
        public string ObterLinha()
        {
            string linhaMontado = Tipo +
                Formatos.FormatarAlfanumerico(CodigoProcesso, 5) +
                Formatos.FormatarNumerico(ValorPrincipalNaoRetidoProcessoAdministrativoJudicial, 2) +
                Formatos.FormatarNumerico(ValorAdicionalNaoRetidoProcessoAdministrativoJudicial, 2);

            return linhaMontado;
        }

        /// <summary>
        /// Any new property must be passed here too, or the copy returned by the next Com call
        /// drops it.
        /// </summary>
        protected Prm Build()
        {
            return new Prm(
                CodigoProcesso,
                ValorPrincipalNaoRetidoProcessoAdministrativoJudicial,
                ValorAdicionalNaoRetidoProcessoAdministrativoJudicial);
        }

        public static Prm Criar()
        {
            return new Prm();
        }

        /// <summary>
        /// The receiver itself is changed as well as copied, so earlier objects in a chain also see
        /// this value.
        /// </summary>
        public Prm ComCodigoProcesso(string codigoprocesso)
        {
            this.CodigoProcesso = codigoprocesso;

            return this.Build();
        }

        public Prm ComValorPrincipalNaoRetidoProcessoAdministrativoJudicial(decimal valorprincipalnaoretidoprocessoadministrativojudicial)
        {
            this.ValorPrincipalNaoRetidoProcessoAdministrativoJudicial = valorprincipalnaoretidoprocessoadministrativojudicial;

            return this.Build();
        }

        public Prm ComValorAdicionalNaoRetidoProcessoAdministrativoJudicial(decimal valoradicionalnaoretidoprocessoadministrativojudicial)
        {
            this.ValorAdicionalNaoRetidoProcessoAdministrativoJudicial = valoradicionalnaoretidoprocessoadministrativojudicial;

            return this.Build();
        }
    }
}
