/*
 * Builds the "PRU" record line: a process code plus two amounts named as principal and additional
 * values not withheld under an administrative or judicial process. It follows the same fluent
 * pattern as the other records. Criar starts empty, each Com* sets a property on the current
 * instance, and Build returns a copy. ObterLinha joins the prefix with the formatted code and both
 * amounts.
 */
using System;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Interfaces;

namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Classes.NotasFiscaisVendaConsumidor
{
    public class Pru : IRegistro
    {
        private Pru(String codigoprocesso, decimal valorprincipalnaoretidoprocessoadministrativojudicial, decimal valoradicionalnaoretidoprocessoadministrativojudicial)
        {
            CodigoProcesso = codigoprocesso;
            ValorPrincipalNaoRetidoProcessoAdministrativoJudicial = valorprincipalnaoretidoprocessoadministrativojudicial;
            ValorAdicionalNaoRetidoProcessoAdministrativoJudicial = valoradicionalnaoretidoprocessoadministrativojudicial;
        }

        private Pru() { }

        public String Tipo
        {
            get { return "PRU"; }
        }

        public String CodigoProcesso { get; protected set; }

        public decimal ValorPrincipalNaoRetidoProcessoAdministrativoJudicial { get; protected set; }

        public decimal ValorAdicionalNaoRetidoProcessoAdministrativoJudicial { get; protected set; }

        /// <summary>
        /// The code goes through FormatarAlfanumerico with 5 and both amounts through
        /// FormatarNumerico with 2. A null CodigoProcesso is handed to the formatter as it is.
        /// </summary>
        public string ObterLinha()
        {
            return Tipo
                + Formatos.FormatarAlfanumerico(CodigoProcesso, 5)
                + Formatos.FormatarNumerico(ValorPrincipalNaoRetidoProcessoAdministrativoJudicial, 2)
                +  Formatos.FormatarNumerico(ValorAdicionalNaoRetidoProcessoAdministrativoJudicial, 2);
        }

        /// <summary>
        /// Protected here, unlike the private Build in Pnc; copies all three properties into a new
        /// instance.
        /// </summary>
        protected Pru Build()
        {
            return new Pru(CodigoProcesso, ValorPrincipalNaoRetidoProcessoAdministrativoJudicial, ValorAdicionalNaoRetidoProcessoAdministrativoJudicial);
        }

        public static Pru Criar()
        {
            return new Pru();
        }

        /// <summary>
        /// Changes this instance before copying it, so earlier references also see the new code.
        /// </summary>
        public Pru ComCodigoProcesso(String codigoprocesso)
        {
            CodigoProcesso = codigoprocesso;
            return Build();
        }

        public Pru ComValorPrincipalNaoRetidoProcessoAdministrativoJudicial(decimal valorprincipalnaoretidoprocessoadministrativojudicial)
        {
            ValorPrincipalNaoRetidoProcessoAdministrativoJudicial = valorprincipalnaoretidoprocessoadministrativojudicial;
            return Build();
        }

        public Pru ComValorAdicionalNaoRetidoProcessoAdministrativoJudicial(decimal valoradicionalnaoretidoprocessoadministrativojudicial)
        {
            ValorAdicionalNaoRetidoProcessoAdministrativoJudicial = valoradicionalnaoretidoprocessoadministrativojudicial;
            return Build();
        }
    }
}
