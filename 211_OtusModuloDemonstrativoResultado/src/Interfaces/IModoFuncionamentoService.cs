/*
 * Maps Prism navigation parameters to an array of IViewModelDemonstrativoResultado view models.
 */
using Prism.Regions;

namespace Otus.Modulo.DemonstrativoResultado.Interfaces
{
    public interface IModoFuncionamentoService
    {
        IViewModelDemonstrativoResultado[] ObterViewModels(NavigationParameters parametros);
    }
}
