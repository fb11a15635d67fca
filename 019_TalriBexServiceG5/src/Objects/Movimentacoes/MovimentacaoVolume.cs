/*
 * One volume group of a movimentação: integer count, species, numbering and brand text, and gross
 * and net weights as decimals.
 */
namespace TalriBex.ServiceG5.Objects.Movimentacoes
{
    public class MovimentacaoVolume
    {
        public int Id { get; set; }
        public int Quantidade { get; set; }
        public string Especie { get; set; }
        public string Numeracao { get; set; }
        public string Marca { get; set; }
        public decimal PesoBruto { get; set; }
        public decimal PesoLiquido { get; set; }
        public int MovimentacaoId { get; set; }
    }
}
