/*
 * Reply to a FarmaciaSolicitacao, by FarmaciaSolicitacaoId: solicitacao, autorizacao and retorno
 * codes, a message, NomeParticipante, and a nested FarmaciaConfirmacao.
 */
namespace TalriBex.ServiceG5.Objects.FarmaciaPopular
{
    public class FarmaciaAutorizacao
    {
        public int Id { get; set; }
        public string CodigoSolicitacao { get; set; }
        public string CodigoAutorizacao { get; set; }
        public string CodigoRetorno { get; set; }
        public string MensagemRetorno { get; set; }
        public string NomeParticipante { get; set; }
        public int FarmaciaSolicitacaoId { get; set; }
        public FarmaciaConfirmacao FarmaciaConfirmacao { get; set; }
    }
}
