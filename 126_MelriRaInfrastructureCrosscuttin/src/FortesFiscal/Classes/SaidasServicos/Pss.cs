/*
 * Builds the PSS record of the service-outputs file, a line holding a process code and two amounts
 * not withheld under an administrative or judicial process. Callers start with Criar and chain the
 * Com methods. Each Com method stores its value on the current object, then Build copies all three
 * values into a new Pss, so every later call in the chain still sees the earlier values.
 * ObterLinha joins the type and the formatted fields into the line written to the file.
 */
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Interfaces;

namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Classes.SaidasServicos
{
    public class Pss : IRegistro
    {
        /// <summary>
        /// Tipo de registro: PSS
        /// </summary>
        public string Tipo { get { return "PSS"; } }

        /// <summary>
        /// Código do processo.
        /// </summary>
        public string CodigoProcesso { get; protected set; }

        /// <summary>
        /// Formato numérico com 2 decimais. Utilizar o ponto como separador das decimais.
        /// </summary>
        public decimal ValorPrincipalNaoRetidoProcessoAdministrativoJudicial { get; protected set; }

        /// <summary>
        /// Formato numérico com 2 decimais. Utilizar o ponto como separador das decimais.
        /// </summary>
        public decimal ValorAdicionalNaoRetidoProcessoAdministrativoJudicial { get; protected set; }

        /// <summary>
        /// Obtém a linha acompanhada do tipo para escrita do arquivo.
        /// </summary>
        public string ObterLinha()
        {
            // Field order is fixed: "PSS", then the code formatted with width 5, then the
            // principal and additional amounts formatted with 2; reordering shifts every following
            // field in the line.
            return
                Tipo +
                Formatos.FormatarAlfanumerico(CodigoProcesso, 5) +
                Formatos.FormatarNumerico(ValorPrincipalNaoRetidoProcessoAdministrativoJudicial, 2) +
                Formatos.FormatarNumerico(ValorAdicionalNaoRetidoProcessoAdministrativoJudicial, 2);
        }

        /// <summary>
        /// Copies the three current values into a new instance; Tipo needs no copy because it is
        /// constant.
        /// </summary>
        protected Pss Build()
        {
            return new Pss(
                CodigoProcesso,
                ValorPrincipalNaoRetidoProcessoAdministrativoJudicial,
                ValorAdicionalNaoRetidoProcessoAdministrativoJudicial
            );
        }

        private Pss(
            string codigoprocesso,
            decimal valorprincipalnaoretidoprocessoadministrativojudicial,
            decimal valoradicionalnaoretidoprocessoadministrativojudicial
        )
        {
            this.CodigoProcesso = codigoprocesso;
            this.ValorPrincipalNaoRetidoProcessoAdministrativoJudicial = valorprincipalnaoretidoprocessoadministrativojudicial;
            this.ValorAdicionalNaoRetidoProcessoAdministrativoJudicial = valoradicionalnaoretidoprocessoadministrativojudicial;
        }

        /// <summary>
        /// Private, so from outside the class an empty record comes only from Criar; unset fields
        /// stay null or zero until a Com method sets them.
        /// </summary>
        private Pss() { }

        public static Pss Criar()
        {
            return new Pss();
        }

        /// <summary>
        /// The value is set on this object before Build runs, so both this object and the returned
        /// copy hold it.
        /// </summary>
        public Pss ComCodigoProcesso(string codigoprocesso)
        {
            this.CodigoProcesso = codigoprocesso;
            return this.Build();
        }

        public Pss ComValorPrincipalNaoRetidoProcessoAdministrativoJudicial(decimal valorprincipalnaoretidoprocessoadministrativojudicial)
        {
            this.ValorPrincipalNaoRetidoProcessoAdministrativoJudicial = valorprincipalnaoretidoprocessoadministrativojudicial;
            return this.Build();
        }

        public Pss ComValorAdicionalNaoRetidoProcessoAdministrativoJudicial(decimal valoradicionalnaoretidoprocessoadministrativojudicial)
        {
            this.ValorAdicionalNaoRetidoProcessoAdministrativoJudicial = valoradicionalnaoretidoprocessoadministrativojudicial;
            return this.Build();
        }
    }
}
