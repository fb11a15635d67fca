/*
 * Same shape as the Mobile variant: a replaceable sequence of id strings, stored without copying.
 */
using System.Collections.Generic;

namespace MelriRa.Infrastructure.Crosscutting.Concentrador.Akka
{
    public class TornarAbastecimentosPendentesRequest
    {
        public TornarAbastecimentosPendentesRequest(IEnumerable<string> idsAbastecimentos)
        {
            IdsAbastecimentos = idsAbastecimentos;
        }

        public IEnumerable<string> IdsAbastecimentos { get; set; }
    }
}
