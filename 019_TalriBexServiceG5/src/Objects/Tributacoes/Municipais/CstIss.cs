/*
 * Holds a CstIss record: key Id and a separate numeric Codigo.
 */
namespace TalriBex.ServiceG5.Objects.Tributacoes.Municipais
{
    public class CstIss
    {
        public int Id { get; set; }
        public int Codigo { get; set; }
    }
}
