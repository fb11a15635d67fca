/*
 * Write contract for MenuRapido with one parameterless call that resizes images.
 */
using MelriRa.Infrastructure.Data.Core.Interfaces;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.MenusRapido
{
    public interface IMenuRapidoRepositoryWrite : IRepositoryWrite<MenuRapido>
    {
        void RedimensionarImagensMenuRapido();
    }
}
