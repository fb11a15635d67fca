/*
 * Bematech brand factory: CriarCheque hands ChequeFactory<T> a new BematechDefault driver on every
 * call.
 */
using MelriRa.Infrastructure.Crosscutting.ImpressoraCheque.Interfaces;

namespace MelriRa.Infrastructure.Crosscutting.ImpressoraCheque.Classes.Bematech
{
    public class Bematech : IChequeMarcaFactory
    {
        public ICheque CriarCheque()
        {
            return new BematechDefault();
        }
    }
}
