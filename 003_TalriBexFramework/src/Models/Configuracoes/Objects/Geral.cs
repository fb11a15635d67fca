/*
 * Holds general numeric settings: the decimal places for unit values and for quantities, and a
 * fuel-movement book type stored as a plain int.
 */
namespace TalriBex.Framework.Models.Configuracoes.Objects
{
    public class Geral
    {
        public int CasasDecimaisValorUnitario { get; private set; }
        public int CasasDecimaisQuantidade { get; private set; }
        public int TipoLivroMovimentacaoCombustivel { get; private set; }

        public void SetarCasasDecimaisValorUnitario(int casasDecimaisValorUnitario)
        {
            // Values outside 2 to 4 are silently ignored. For example, 5 leaves the current value,
            // which stays at its initial 0 until an in-range value arrives.
            if (casasDecimaisValorUnitario < 2 || casasDecimaisValorUnitario > 4)
                return;

            CasasDecimaisValorUnitario = casasDecimaisValorUnitario;
        }

        public void SetarCasasDecimaisQuantidade(int casasDecimaisQuantidade)
        {
            if (casasDecimaisQuantidade < 2 || casasDecimaisQuantidade > 4)
                return;

            CasasDecimaisQuantidade = casasDecimaisQuantidade;
        }

        public void SetarTipoLivroMovimentacaoCombustivel(int tipoLivroMovimentacaoCombustivel)
        {
            // Stored without any range check, unlike the two decimal-place setters.
            TipoLivroMovimentacaoCombustivel = tipoLivroMovimentacaoCombustivel;
        }

    }
}
