/*
 * Holds product fields recorded for an item line: barcode, Descricao, NCM code, product id,
 * discount limit and commission percentage.
 */
namespace TalriBex.ServiceG5.Objects.Movimentacoes
{
    public class MovimentacaoItemHistorico
    {
        public int Id { get; set; }
        public string CodigoBarra { get; set; }
        public string Descricao { get; set; }
        public string CodigoNcm { get; set; }
        public int IdProdutoEServico { get; set; }
        public decimal LimiteDesconto { get; set; }
        public decimal PercentualComissao { get; set; }
    }
}
