/*
 * Maps a CFOP abbreviation, the movement direction and an NF-e purpose code to a numeric
 * operation-nature code. The private constants name the same numbers that the method returns as
 * literals.
 */
namespace TalriBex.ServiceAdmG4.Types
{
    public class NaturezaOperacao
    {
        private const int Venda = 1;

        private const int Transferencia = 2;

        private const int Devolucao = 3;

        private const int Remessa = 5;

        private const int Importacao = 6;

        private const int Exportacao = 7;

        private const int Suframa = 8;

        private const int ProdutorRural = 9;

        private const int Compra = 10;

        public static int ObterCodigoNaturezaOperacao(string cfopAbreviacao, TipoMovimento tipoMovimento, int nfeFinalidade = 0)
        {
            // The purpose code is checked before the abbreviation. Code 5 gives 6 for an entry or
            // 7 for an exit, 4 gives 8 and 7 gives 9, whatever the text says.
            if (tipoMovimento == TipoMovimento.Entrada && nfeFinalidade == 5)
            {
                return 6;
            }

            if (tipoMovimento == TipoMovimento.Saida && nfeFinalidade == 5)
            {
                return 7;
            }

            if (nfeFinalidade == 4)
            {
                return 8;
            }

            if (nfeFinalidade == 7)
            {
                return 9;
            }

            // The substring tests run in this order and are case-sensitive, so "Dev. Venda"
            // returns 1, not 3. A null abbreviation skips every test.
            if (cfopAbreviacao?.Contains("Venda") == true)
            {
                return 1;
            }

            if (cfopAbreviacao?.Contains("Compra") == true)
            {
                return 10;
            }

            if (cfopAbreviacao?.Contains("Transf") == true)
            {
                return 2;
            }

            if (cfopAbreviacao?.Contains("Dev") == true)
            {
                return 3;
            }

            if (cfopAbreviacao?.Contains("Rem") == true)
            {
                return 5;
            }

            // Fallback: anything that is not an entry counts as a sale (1), and an entry counts as
            // a purchase (10).
            if (tipoMovimento != TipoMovimento.Entrada)
            {
                return 1;
            }

            return 10;
        }
    }
}
