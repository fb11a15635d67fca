/*
 * Pairs a nota fiscal Modelo with a Serie, both kept as strings.
 */
namespace TalriBex.ServiceG5.Objects.Movimentacoes
{
    public class MovimentacaoNumeracaoNotaFiscal
    {
        public int Id { get; set; }
        public string Modelo { get; set; }
        public string Serie { get; set; }
    }
}
