/*
 * Data-less delivery-person role marker and its null object.
 */
namespace TalriBex.Framework.Models.Cadastros.Pessoas.Objects
{
    public class Entregador
    {
        public Entregador()
        {
        }
    }

    public class EntregadorNull : Entregador
    {
        public EntregadorNull()
        {
   
        }
    }
}
