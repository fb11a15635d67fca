/*
 * Holds a single PercentualCombatePobrezaUfDest value with its id.
 */
namespace TalriBex.ServiceG5.Objects.Movimentacoes
{
    public class MovimentacaoItemIcmsUfDest
    {
        public int Id { get; set; }
        public decimal PercentualCombatePobrezaUfDest { get; set; }
    }
}
