/*
 * Response listing BicoSemComunicacao entries, each pairing a BicoNoSoftware number with the
 * DateTime of its loss. Both values are fixed in the constructors, and the list goes through
 * HelperIEnumerable.ToListEmptyWhenNull instead of being stored as passed.
 */
using System;
using System.Collections.Generic;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Infrastructure.Crosscutting.Concentrador.Akka
{
    public class BicoSemComunicacao
    {
        public BicoSemComunicacao(int bicoNoSoftware, DateTime dataHoraPerda)
        {
            BicoNoSoftware = bicoNoSoftware;
            DataHoraPerda = dataHoraPerda;
        }

        public DateTime DataHoraPerda { get; }

        public int BicoNoSoftware { get; }
    }

    public class BicoSemComunicacaoResponse
    {
        public BicoSemComunicacaoResponse(IEnumerable<BicoSemComunicacao> bicos)
        {
            Bicos = HelperIEnumerable.ToListEmptyWhenNull(bicos);
        }

        public IEnumerable<BicoSemComunicacao> Bicos { get; }
    }
}
