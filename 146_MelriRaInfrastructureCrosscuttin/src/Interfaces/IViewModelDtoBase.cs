/*
 * Adds AtualizarDto, which takes a DTO of any type by reference.
 */
namespace MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces
{
    public interface IViewModelDtoBase : IViewModelBase
    {
        void AtualizarDto<T>(ref T dto);
    }
}
