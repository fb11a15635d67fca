/*
 * Form whose data can be converted through ToDto into any reference-type DTO.
 */
namespace MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces
{
    public interface IFormularioEntity : IFormulario
    {
        T ToDto<T>() where T : class;
    }
}
