/*
 * Contract for producing the view models that match given navigation parameters.
 */
using Prism.Regions;

namespace Otus.Modulo.GestaoEmpresarial.Interfaces
{
    public interface IModoFuncionamentoService
    {
        IViewModelGestaoEmpresarial[] ObterViewModels(NavigationParameters parametros);
    }
}
