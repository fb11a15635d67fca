/*
 * Plain data record pairing an integer Id with an integer Codigo.
 */
namespace TalriBex.ServiceG5.Objects.Bancos
{
    public class Banco
    {
        public int Id { get; set; }
        public int Codigo { get; set; }
    }
}
