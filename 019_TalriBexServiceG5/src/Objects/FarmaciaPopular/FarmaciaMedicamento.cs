/*
 * One FarmaciaMedicamento line of a FarmaciaSolicitacao: CodigoBarras, two authorization codes,
 * six decimal quantities and three decimal prices, linked by ProdutoEServicoId and
 * FarmaciaSolicitacaoId.
 */
namespace TalriBex.ServiceG5.Objects.FarmaciaPopular
{
    public class FarmaciaMedicamento
    {
        public int Id { get; set; }
        public string CodigoBarras { get; set; }
        public string CodigoAutorizacaoEstorno { get; set; }
        public string CodigoAutorizacaoMedicamento { get; set; }
        /// <summary>
        /// QuantidadeSolicitada, QuantidadeAutorizada and the other quantities are independent
        /// decimals; nothing here checks any relation between them.
        /// </summary>
        public decimal QuantidadeAutorizada { get; set; }
        public decimal QuantidadeDevolvida { get; set; }
        public decimal QuantidadeEstornada { get; set; }
        public decimal QuantidadeSolicitada { get; set; }
        public decimal QuantidadePrescrita { get; set; }
        public decimal QuantidadeUnidade { get; set; }
        public decimal PrecoVenda { get; set; }
        public decimal PrecoMinisterioSaude { get; set; }
        public decimal PrecoPaciente { get; set; }
        public int ProdutoEServicoId { get; set; }
        public int FarmaciaSolicitacaoId { get; set; }
    }
}
