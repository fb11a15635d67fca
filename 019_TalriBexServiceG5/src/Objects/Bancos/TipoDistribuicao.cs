/*
 * Integer Id and Codigo only, referenced from ContaAgencia by TipoDistribuicaoId.
 */
namespace TalriBex.ServiceG5.Objects.Bancos
{
    public class TipoDistribuicao
    {
        public int Id { get; set; }
        public int Codigo { get; set; }
    }
}
