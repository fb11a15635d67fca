/*
 * Event type that carries no data; its constructor takes and sets nothing.
 */
namespace Otus.Modulo.ProdutosServicos.Events 
{
    public class GerouCodigoBarrasEvent
    {
        public GerouCodigoBarrasEvent()
        {

        }
    }
}
