/*
 * Holds a PRN record with one process code and two amounts, principal and additional, and turns it
 * into a single text line. Instances come only from Criar or from Build, since both constructors
 * are private. The Com methods chain: each one sets a value and hands back a copy.
 */
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Interfaces;


namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Classes.NotasFiscaisServicoTransporte
{
    public class Prn : IRegistro
    {
        private Prn() { }

        private Prn(
            string codigoprocesso,
            decimal valorprincipalnaoretidoprocessoadministrativojudicial,
            decimal valoradicionalnaoretidoprocessoadministrativojudicial)
        {
            this.CodigoProcesso = codigoprocesso;
            this.ValorPrincipalNaoRetidoProcessoAdministrativoJudicial = valorprincipalnaoretidoprocessoadministrativojudicial;
            this.ValorAdicionalNaoRetidoProcessoAdministrativoJudicial = valoradicionalnaoretidoprocessoadministrativojudicial;
        }


        public string Tipo
            => "PRN";

        public string CodigoProcesso { get; protected set; }

        public decimal ValorPrincipalNaoRetidoProcessoAdministrativoJudicial { get; protected set; }

        public decimal ValorAdicionalNaoRetidoProcessoAdministrativoJudicial { get; protected set; }


        /// <summary>
        /// The field order is fixed: the PRN tag, then the process code with 5 as its length
        /// argument, then the principal amount before the additional one. Each amount is passed to
        /// FormatarNumerico with 2 as the second argument, and swapping these calls changes the
        /// layout.
        /// </summary>
        public string ObterLinha()
            => this.Tipo +
                Formatos.FormatarAlfanumerico(this.CodigoProcesso, 5) +
                Formatos.FormatarNumerico(this.ValorPrincipalNaoRetidoProcessoAdministrativoJudicial, 2) +
                Formatos.FormatarNumerico(this.ValorAdicionalNaoRetidoProcessoAdministrativoJudicial, 2);


        /// <summary>
        /// The two decimal parameters are positional and share a type, so passing them in the other
        /// order would compile yet swap the principal and additional amounts.
        /// </summary>
        protected Prn Build()
            => new Prn(
                this.CodigoProcesso,
                this.ValorPrincipalNaoRetidoProcessoAdministrativoJudicial,
                this.ValorAdicionalNaoRetidoProcessoAdministrativoJudicial);

        public static Prn Criar()
            => new Prn();

        
        public Prn ComCodigoProcesso(string codigoprocesso)
        {
            this.CodigoProcesso = codigoprocesso;
            return this.Build();
        }

        public Prn ComValorPrincipalNaoRetidoProcessoAdministrativoJudicial(decimal valorprincipalnaoretidoprocessoadministrativojudicial)
        {
            this.ValorPrincipalNaoRetidoProcessoAdministrativoJudicial = valorprincipalnaoretidoprocessoadministrativojudicial;
            return this.Build();
        }

        public Prn ComValorAdicionalNaoRetidoProcessoAdministrativoJudicial(decimal valoradicionalnaoretidoprocessoadministrativojudicial)
        {
            this.ValorAdicionalNaoRetidoProcessoAdministrativoJudicial = valoradicionalnaoretidoprocessoadministrativojudicial;
            return this.Build();
        }



    }
}
