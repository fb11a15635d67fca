/*
 * Request carrying abastecimento id strings. Unlike most messages here, IdsAbastecimentos has a
 * public setter, so senders can replace the sequence.
 */
using System.Collections.Generic;

namespace MelriRa.Infrastructure.Crosscutting.Concentrador.Akka
{
    public class TornarAbastecimentosPendentesMobileRequest
    {
        public TornarAbastecimentosPendentesMobileRequest(IEnumerable<string> idsAbastecimentos)
        {
            IdsAbastecimentos = idsAbastecimentos;
        }

        public IEnumerable<string> IdsAbastecimentos { get; set; }
    }
}
