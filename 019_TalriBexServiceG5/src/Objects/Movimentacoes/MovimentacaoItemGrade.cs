/*
 * One grid cell of an item line, named by column and row descriptions, with its quantity and
 * Barras string.
 */
namespace TalriBex.ServiceG5.Objects.Movimentacoes
{
    public class MovimentacaoItemGrade
    {
        public int Id { get; set; }
        public string DescricaoColuna { get; set; }
        public string DescricaoLinha { get; set; }
        public decimal Quantidade { get; set; }
        public string Barras { get; set; }
        public int MovimentacaoItemId { get; set; }
    }
}
