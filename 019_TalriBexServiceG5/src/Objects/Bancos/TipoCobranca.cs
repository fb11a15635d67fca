/*
 * Integer Id and Codigo, both virtual, so a subclass may override them.
 */
namespace TalriBex.ServiceG5.Objects.Bancos
{
    public class TipoCobranca
    {
        public virtual int Id { get; set; }
        public virtual int Codigo { get; set; }
    }
}
