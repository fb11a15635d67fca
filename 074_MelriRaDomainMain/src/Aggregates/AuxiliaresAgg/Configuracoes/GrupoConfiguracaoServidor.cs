/*
 * Abstract base with no members; its protected constructor lets only derived classes create
 * instances.
 */
using MelriRa.Infrastructure.Crosscutting.Attributes;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes
{
    public abstract class GrupoConfiguracaoServidor
    {
        protected GrupoConfiguracaoServidor()
        {
        }
    }
}
