/*
 * Brand factory; ChequeFactory<T> requires implementations with parameterless constructors.
 */
namespace MelriRa.Infrastructure.Crosscutting.ImpressoraCheque.Interfaces
{
    public interface IChequeMarcaFactory
    {
        ICheque CriarCheque();
    }
}
