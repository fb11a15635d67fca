/*
 * Chooses which Atendimento subtype to build from an integer code: 2 gives Externo, 3 gives
 * Remoto, and any other value gives Interno.
 */
using MelriRa.Infrastructure.Crosscutting.Model.Atendimentos;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Atendimentos
{
    public class AtendimentoFactory
    {
        public virtual Atendimento Criar(int codigo)
        {
            switch (codigo)
            {
                case 2:
                    return new Externo();
                case 3:
                    return new Remoto();
                default:
                    return new Interno();
            }
        }
    }
}
