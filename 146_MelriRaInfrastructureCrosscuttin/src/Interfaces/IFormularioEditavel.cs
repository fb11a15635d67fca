/*
 * Form that can both convert to a DTO and restore its model.
 */
namespace MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces
{
    public interface IFormularioEditavel : IFormularioEntity, IFormulario
    {
        void RestoreModel();
    }
}
