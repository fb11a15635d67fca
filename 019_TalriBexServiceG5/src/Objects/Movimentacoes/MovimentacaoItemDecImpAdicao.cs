/*
 * One addition row under a MovimentacaoItemDecImp: number, sequence, manufacturer code, decimal
 * Desconto and a NumeroDrawback string.
 */
namespace TalriBex.ServiceG5.Objects.Movimentacoes
{
    public class MovimentacaoItemDecImpAdicao
    {
        public int Id { get; set; }
        public string Numero { get; set; }
        public int Sequencial { get; set; }
        public string CodigoFabricante { get; set; }
        public decimal Desconto { get; set; }
        public string NumeroDrawback { get; set; }
        public int MovimentacaoItemDecImpId { get; set; }
    }
}
