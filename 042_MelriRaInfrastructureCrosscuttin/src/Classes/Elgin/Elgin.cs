/*
 * Elgin brand factory: CriarCheque hands ChequeFactory<T> a new ElginDefault driver on every call.
 */
using MelriRa.Infrastructure.Crosscutting.ImpressoraCheque.Interfaces;

namespace MelriRa.Infrastructure.Crosscutting.ImpressoraCheque.Classes.Elgin
{
    public class Elgin : IChequeMarcaFactory
    {
        public ICheque CriarCheque()
        {
            return new ElginDefault();
        }
    }
}
