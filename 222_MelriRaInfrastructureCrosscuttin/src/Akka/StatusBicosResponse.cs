/*
 * Snapshot response listing BicoStatus entries. Each entry holds an IdBico, a Combustivel name, a
 * BicoNoSoftware number, a StatusBico value and a Preco, all fixed at construction.
 * StatusBicosResponse keeps the given sequence reference, so a null argument leaves Bicos null.
 */
using MelriRa.Infrastructure.Crosscutting.Concentrador.Types;
using System.Collections.Generic;

namespace MelriRa.Infrastructure.Crosscutting.Concentrador.Akka
{
    public class BicoStatus
    {
        public BicoStatus(string idBico, string combustivel, int bicoNoSoftware, StatusBico status, decimal preco)
        {
            IdBico = idBico;
            Combustivel = combustivel;
            BicoNoSoftware = bicoNoSoftware;
            Status = status;
            Preco = preco;
        }

        public string IdBico { get; }

        public string Combustivel { get; }

        public int BicoNoSoftware { get; }

        public StatusBico Status { get; }

        public decimal Preco { get; }
    }

    public class StatusBicosResponse
    {
        public StatusBicosResponse(IEnumerable<BicoStatus> bicos)
        {
            Bicos = bicos;
        }

        public IEnumerable<BicoStatus> Bicos { get; }
    }
}
