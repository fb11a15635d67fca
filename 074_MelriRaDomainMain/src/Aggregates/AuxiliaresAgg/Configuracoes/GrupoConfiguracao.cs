/*
 * Abstract base for the configuration groups that the factory setters accept and narrow.
 */
using MelriRa.Infrastructure.Crosscutting.Attributes;
namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes
{
    public abstract class GrupoConfiguracao
    {
        protected GrupoConfiguracao()
        {
        }
    }
}
