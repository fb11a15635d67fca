/*
 * Confirmation of a FarmaciaRecebimento: CodigoRetorno, MensagemRetorno, CupomVinculado,
 * CodigoAutorizacao and StatusRecebimento strings, and a nested FarmaciaEstorno.
 */
namespace TalriBex.ServiceG5.Objects.FarmaciaPopular
{
    public class FarmaciaConfirmacaoRecebimento
    {
        public int Id { get; set; }

        public string CodigoRetorno { get; set; }
        public string MensagemRetorno { get; set; }
        public string CupomVinculado { get; set; }
        public string CodigoAutorizacao { get; set; }
        public string StatusRecebimento { get; set; }
        public FarmaciaEstorno Estorno { get; set; }
        public int FarmaciaRecebimentoId { get; set; }
    }
}
