/*
 * Integer Id and Codigo only; ContaAgencia stores both object and TipoEmissaoId.
 */
namespace TalriBex.ServiceG5.Objects.Bancos
{
    public class TipoEmissao
    {
        public int Id { get; set; }
        public int Codigo { get; set; }
    }
}
