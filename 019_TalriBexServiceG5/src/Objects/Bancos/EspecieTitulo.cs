/*
 * Data record holding only an integer Id and integer Codigo.
 */
namespace TalriBex.ServiceG5.Objects.Bancos
{
    public class EspecieTitulo
    {
        public int Id { get; set; }
        public int Codigo { get; set; }
    }
}
