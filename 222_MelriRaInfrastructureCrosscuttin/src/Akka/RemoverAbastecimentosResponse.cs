/*
 * Response carrying IAbastecimento entries. The constructor keeps the given reference, so later
 * changes to a backing collection show through when it is enumerated.
 */
using MelriRa.Infrastructure.Crosscutting.Concentrador.Interfaces;
using System.Collections.Generic;

namespace MelriRa.Infrastructure.Crosscutting.Concentrador.Akka
{
    public class RemoverAbastecimentosResponse
    {
        public IEnumerable<IAbastecimento> Abastecimentos { get; }

        public RemoverAbastecimentosResponse(IEnumerable<IAbastecimento> abastecimentos)
        {
            Abastecimentos = abastecimentos;
        }
    }
}
