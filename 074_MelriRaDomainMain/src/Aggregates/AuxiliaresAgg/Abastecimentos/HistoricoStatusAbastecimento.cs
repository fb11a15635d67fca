/*
 * Holds one status snapshot: the status value, the user's name and the local time it was created,
 * with Criar copying the first two from a RegistroAbastecimento.
 */
using System;
using MelriRa.Infrastructure.Crosscutting.RegistrosPafEcf.Types;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Abastecimentos
{
    public class HistoricoStatusAbastecimento
    {
        public virtual StatusDoAbastecimento StatusDoAbastecimento { get; protected set; }
        public virtual string NomeUsuario { get; protected set; }
        public virtual DateTime DataHora { get; protected set; }

        public HistoricoStatusAbastecimento()
        {
        }

        public HistoricoStatusAbastecimento(StatusDoAbastecimento statusDoAbastecimento, string nomeUsuario)
        {
            StatusDoAbastecimento = statusDoAbastecimento;
            NomeUsuario = nomeUsuario;
            // DataHora comes from the local clock when the object is constructed and is not passed
            // in, so it reflects when the entry was made.
            DataHora = DateTime.Now;
        }

        public static HistoricoStatusAbastecimento Criar(RegistroAbastecimento registroAbastecimento)
        {
            return new HistoricoStatusAbastecimento(registroAbastecimento.RegistroC2.StatusDoAbastecimento, registroAbastecimento.NomeUsuario);
        }
    }
}
