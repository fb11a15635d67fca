/*
 * Exposes an item's state-tax amounts as read-only decimals. Through this interface, only
 * SetarInterestadual can change the Interestadual flag. Three validation calls each take a state's
 * IBGE code as an int.
 */
namespace TalriBex.Framework.Models.Movimentacoes.Objects.Tributacoes.Estaduais.Interfaces
{
    public interface IPercentualItem
    {
        decimal ValorBaseCalculo { get; }
        decimal Valor { get; }

        decimal ValorBaseCalculoSt { get; }
        decimal ValorSt { get; }

        decimal ValorOperacao { get; }
        decimal ValorDiferido { get; }

        decimal PercentualReducaoBaseCalculo { get; }

        decimal ValorCreditoSimples { get; }

        bool Interestadual { get; }

        void SetarInterestadual();

        void ValidarPercentualIcms(int ufCodigoIbge);
        void ValidarPercentualInterno(int ufCodigoIbge);
        void ValidarCodigoOrigemMercadoria(int ufCodigoIbge);
    }
}
