/*
 * Callback contract that receives a DTO of any type together with an IWService.
 */
namespace MelriRa.Infrastructure.Crosscutting.Mvvm.Commands
{
    using Crosscutting.Interfaces;

    public interface ISelecaoNavigateParameterCallBack
    {
        void Executar<TDto>(TDto dto, IWService service);
    }
}
