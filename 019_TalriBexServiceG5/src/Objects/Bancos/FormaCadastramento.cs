/*
 * Same shape as the other bank lookups: integer Id, integer Codigo.
 */
namespace TalriBex.ServiceG5.Objects.Bancos
{
    public class FormaCadastramento
    {
        public int Id { get; set; }
        public int Codigo { get; set; }
    }

}
