/*
 * Holds a PRG record that pairs a process code with two amounts, a principal value and an
 * additional value not retained, and writes them as a pipe-delimited line. Criar starts with no
 * code and both amounts at 0. Each Com method stores its value on the current instance and returns
 * a copy holding all three values.
 */
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Interfaces;

namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Classes.ConhecimentosTransporte
{
    public class Prg : IRegistro
    {
        private Prg()
        {
        }

        private Prg(string codigoprocesso, decimal valorprincipalnaoretidoprocessoadministrativojudicial, decimal valoradicionalnaoretidoprocessoadministrativojudicial)
        {
            CodigoProcesso = codigoprocesso;
            ValorPrincipalNaoRetidoProcessoAdministrativoJudicial = valorprincipalnaoretidoprocessoadministrativojudicial;
            ValorAdicionalNaoRetidoProcessoAdministrativoJudicial = valoradicionalnaoretidoprocessoadministrativojudicial;
        }

        public string Tipo => "PRG";

        public string CodigoProcesso { get; protected set; }

        public decimal ValorPrincipalNaoRetidoProcessoAdministrativoJudicial { get; protected set; }

        public decimal ValorAdicionalNaoRetidoProcessoAdministrativoJudicial { get; protected set; }

        public string ObterLinha()
        {
            // The process code is limited to 5 characters, so a longer code is cut, e.g. "1234567"
            // becomes "12345". Amounts that were never set are still written, from their default
            // of 0.
            return $""
                    + $"{Tipo}"
                    + $"{CodigoProcesso.FormatarAlfanumerico(5)}"
                    + $"{ValorPrincipalNaoRetidoProcessoAdministrativoJudicial.FormatarNumerico()}"
                    + $"{ValorAdicionalNaoRetidoProcessoAdministrativoJudicial.FormatarNumerico()}"
                ;
        }

        protected Prg Build()
        {
            // The argument order must match the constructor. Both amounts are decimals, so
            // swapping them would still compile and would silently exchange the two columns.
            return new Prg(CodigoProcesso, ValorPrincipalNaoRetidoProcessoAdministrativoJudicial, ValorAdicionalNaoRetidoProcessoAdministrativoJudicial);
        }

        public static Prg Criar()
        {
            return new Prg();
        }

        public Prg ComCodigoProcesso(string codigoprocesso)
        {
            CodigoProcesso = codigoprocesso;
            return Build();
        }

        public Prg ComValorPrincipalNaoRetidoProcessoAdministrativoJudicial(decimal valorprincipalnaoretidoprocessoadministrativojudicial)
        {
            ValorPrincipalNaoRetidoProcessoAdministrativoJudicial = valorprincipalnaoretidoprocessoadministrativojudicial;
            return Build();
        }

        public Prg ComValorAdicionalNaoRetidoProcessoAdministrativoJudicial(decimal valoradicionalnaoretidoprocessoadministrativojudicial)
        {
            ValorAdicionalNaoRetidoProcessoAdministrativoJudicial = valoradicionalnaoretidoprocessoadministrativojudicial;
            return Build();
        }
    }
}
