/*
 * Write contract for GrupoMenu with one parameterless call that resizes GrupoMenu images.
 */
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.GruposMenu;
using MelriRa.Infrastructure.Data.Core.Interfaces;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.MenusRapido
{
    public interface IGrupoMenuRepositoryWrite : IRepositoryWrite<GrupoMenu>
    {
        void RedimensionarImagensGrupoMenu();
    }
}
