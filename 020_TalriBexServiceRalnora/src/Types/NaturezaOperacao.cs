/*
 * Turns a free-text operation nature into a note purpose and a numeric operation code, using
 * upper-cased substring checks.
 */
namespace TalriBex.ServiceRalnora.Types
{
    public class NaturezaOperacao
    {
        private const int Venda = 1;
        private const int Transferencia = 2;
        private const int Devolucao = 3;
        private const int Remessa = 5;
        public const int Compra = 10;

        public static FinalidadeNota ObterFinalidadeNota(
            string natureza,
            bool possuiNfeReferenciada)
        {
            // Both a DEVO substring and a referenced note are needed. A null text returns Normal.
            if (natureza?.ToUpper().Contains("DEVO") == true
                && possuiNfeReferenciada)
            {
                return FinalidadeNota.DevolucaoRetorno;
            }

            return FinalidadeNota.Normal;
        }

        /// <summary>
        /// Checks run in priority order, so text containing both TRANSF and DEVO gives 2, not 3.
        /// DEVO without a referenced note falls through: "DEVOLUCAO" on an exit gives 1, and on an
        /// entry gives 10. A null text skips every text check and is decided by the movement alone.
        /// </summary>
        public static int ObterCodigoNaturezaOperacao(string natureza, TipoMovimento tipoMovimento, bool possuiNfeReferenciada)
        {
            if (natureza?.ToUpper().Contains("TRANSF") == true)
            {
                return Transferencia;
            }

            if (natureza?.ToUpper().Contains("DEVO") == true
                && possuiNfeReferenciada)
            {
                return Devolucao;
            }

            if (natureza?.ToUpper().Contains("REME") == true)
            {
                return Remessa;
            }

            if (tipoMovimento != TipoMovimento.Entrada)
            {
                return Venda;
            }

            return Compra;
        }
    }
}
