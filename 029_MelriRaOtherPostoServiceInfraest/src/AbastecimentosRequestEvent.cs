/*
 * Carries a sequence of abastecimentos as an event payload; the constructor stores the given
 * reference as is, with no copy or null check.
 */
using System.Collections.Generic;

using MelriRa.Infrastructure.Crosscutting.Concentrador.Interfaces;

namespace MelriRa.Other.PostoService.Infraestrutura
{
    public class AbastecimentosRequestEvent
    {
        public AbastecimentosRequestEvent(IEnumerable<IAbastecimento> abastecimentos)
        {
            Abastecimentos = abastecimentos;
        }

        public IEnumerable<IAbastecimento> Abastecimentos { get; }
    }
}
