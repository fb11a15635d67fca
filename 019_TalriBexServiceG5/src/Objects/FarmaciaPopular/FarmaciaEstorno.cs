/*
 * Wraps a FarmaciaConfirmacaoEstorno, linked back by FarmConfirmacaoRecebimentoId; the last link
 * of the nested chain.
 */
namespace TalriBex.ServiceG5.Objects.FarmaciaPopular
{
    public class FarmaciaEstorno
    {
        public int Id { get; set; }
        public FarmaciaConfirmacaoEstorno ConfirmacaoEstorno { get; set; }
        public int FarmConfirmacaoRecebimentoId { get; set; }
    }
}
