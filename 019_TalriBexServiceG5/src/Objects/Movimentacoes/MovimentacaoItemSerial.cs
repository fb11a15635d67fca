/*
 * One serial Codigo recorded against an item line.
 */
namespace TalriBex.ServiceG5.Objects.Movimentacoes
{
    public class MovimentacaoItemSerial
    {
        public int Id { get; set; }
        public string Codigo { get; set; }
        public int MovimentacaoItemId { get; set; }
    }
}
