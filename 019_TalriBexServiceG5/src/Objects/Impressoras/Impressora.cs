/*
 * Describes one Impressora entry: id, Descricao, a Caminho string and an integer AvancoPapel
 * setting.
 */
namespace TalriBex.ServiceG5.Objects.Impressoras
{
    public class Impressora
    {
        public int Id { get; set; }
        public string Descricao { get; set; }
        public string Caminho { get; set; }
        public int AvancoPapel { get; set; }
    }
}
