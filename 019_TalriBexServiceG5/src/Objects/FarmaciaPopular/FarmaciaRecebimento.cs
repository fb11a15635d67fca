/*
 * Wraps a FarmaciaConfirmacaoRecebimento, linked back by FarmConfirmacaoAutorizacaoId; one link of
 * the nested chain.
 */
namespace TalriBex.ServiceG5.Objects.FarmaciaPopular
{
    public class FarmaciaRecebimento
    {
        public int Id { get; set; }
        public FarmaciaConfirmacaoRecebimento ConfirmacaoRecebimento { get; set; }
        public int FarmConfirmacaoAutorizacaoId { get; set; }
    }
}
