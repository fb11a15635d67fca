/*
 * View model for the screen that adds a department. The generic base, given the department DTO,
 * view model and service contract types, supplies the behaviour, and this class only forwards the
 * injected service.
 */
using MelriRa.Application.Main.Dto.Cadastros.Departamento;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.Departamentos.ViewModels
{
    public class DepartamentoFichaAdicionarViewModel : FichaAdicionarComConfirmacao<
        DepartamentoDto,
        DepartamentoViewModel,
        IDepartamentoModuleService>
    {
        public DepartamentoFichaAdicionarViewModel(IWService service)
            : base(service)
        {
        }
    }
}
