/*
 * Builds the fixed-layout "PRT" line, which holds a process code and two amounts not withheld. It
 * uses the same chain as the other records: Criar() returns an empty instance, and each Com* call
 * sets one value and returns a copy from Build. ObterLinha then joins the three fields after the
 * type.
 */
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Interfaces;

namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Classes.CuponsFiscaisEletronicos
{
    public class Prt : IRegistro
    {

        /// <summary>
        /// Used only by Build, so that each Com* call returns a full copy of the three values.
        /// </summary>
        private Prt(string codigoprocesso, decimal valorprincipalnaoretidoprocessoadministrativojudicial, decimal valoradicionalnaoretidoprocessoadministrativojudicial)
        {
            this.CodigoProcesso = codigoprocesso;
            this.ValorPrincipalNaoRetidoProcessoAdministrativoJudicial = valorprincipalnaoretidoprocessoadministrativojudicial;
            this.ValorAdicionalNaoRetidoProcessoAdministrativoJudicial = valoradicionalnaoretidoprocessoadministrativojudicial;
        }

        private Prt() { }

        //TAMANHO FIXO: 3 CARACTERES
        public string Tipo
        {
            get { return "PRT"; }
        }

        //TAMANHO VARIÁVEL ATÉ: 5 CARACTERES
        public string CodigoProcesso { get; protected set; }

        //DECIMAL: 10.2
        public decimal ValorPrincipalNaoRetidoProcessoAdministrativoJudicial { get; protected set; }

        //DECIMAL: 10.2
        public decimal ValorAdicionalNaoRetidoProcessoAdministrativoJudicial { get; protected set; }

        public string ObterLinha()
        {
            // The process code is passed with width 5, and both amounts with 2 decimals. They are
            // joined directly after "PRT" with no separator.
            return this.Tipo +
                   Formatos.FormatarAlfanumerico(this.CodigoProcesso, 5) +
                   Formatos.FormatarNumerico(this.ValorPrincipalNaoRetidoProcessoAdministrativoJudicial, 2) +
                   Formatos.FormatarNumerico(this.ValorAdicionalNaoRetidoProcessoAdministrativoJudicial, 2);
        }

        protected Prt Build()
        {
            // Copies all three properties. Any property added later must also be passed here, or
            // the Com* chain would drop it.
            return new Prt(
                            this.CodigoProcesso,
                            this.ValorPrincipalNaoRetidoProcessoAdministrativoJudicial,
                            this.ValorAdicionalNaoRetidoProcessoAdministrativoJudicial
                          );
        }

        /// <summary>
        /// Starts with a null CodigoProcesso and zero amounts.
        /// </summary>
        public static Prt Criar()
        {
            return new Prt();
        }

        public Prt ComCodigoProcesso(string codigoprocesso)
        {
            this.CodigoProcesso = codigoprocesso;
            return this.Build();
        }
        public Prt ComValorPrincipalNaoRetidoProcessoAdministrativoJudicial(decimal valorprincipalnaoretidoprocessoadministrativojudicial)
        {
            this.ValorPrincipalNaoRetidoProcessoAdministrativoJudicial = valorprincipalnaoretidoprocessoadministrativojudicial;
            return this.Build();
        }
        public Prt ComValorAdicionalNaoRetidoProcessoAdministrativoJudicial(decimal valoradicionalnaoretidoprocessoadministrativojudicial)
        {
            this.ValorAdicionalNaoRetidoProcessoAdministrativoJudicial = valoradicionalnaoretidoprocessoadministrativojudicial;
            return this.Build();
        }
    }
}
