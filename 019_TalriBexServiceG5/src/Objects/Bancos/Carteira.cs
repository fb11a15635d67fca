/*
 * Data record with integer Id and Modalidade; Codigo is a string here, alongside Descricao and
 * Variacao.
 */
namespace TalriBex.ServiceG5.Objects.Bancos
{
    public class Carteira
    {
        public int Id { get; set; }
        public string Codigo { get; set; }
        public string Descricao { get; set; }
        public string Variacao { get; set; }
        public int Modalidade { get; set; }
    }
}
