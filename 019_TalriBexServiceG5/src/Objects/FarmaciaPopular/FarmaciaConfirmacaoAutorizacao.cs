/*
 * Confirmation details: codes, NomeParticipante, NumeroCupom and StatusConfirmacao strings, a
 * nested FarmaciaRecebimento, and FarmaciaConfirmacaoId.
 */
namespace TalriBex.ServiceG5.Objects.FarmaciaPopular
{
    public class FarmaciaConfirmacaoAutorizacao
    {
        public int Id { get; set; }
        public string CodigoSolicitacao { get; set; }
        public string CodigoAutorizacao { get; set; }
        public string NomeParticipante { get; set; }

        public string NumeroCupom { get; set; }

        public string StatusConfirmacao { get; set; }
        
        /// <summary>
        /// CodigoRetorno and MensagemRetorno start as empty strings, not null, unlike every other
        /// string here.
        /// </summary>
        public string CodigoRetorno { get; set; } = string.Empty;

        public string MensagemRetorno { get; set; } = string.Empty;

        public FarmaciaRecebimento Recebimento { get; set; }

        public int FarmaciaConfirmacaoId { get; set; }
    }
}
