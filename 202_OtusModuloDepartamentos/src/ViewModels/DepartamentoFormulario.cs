/*
 * Department form built from a DTO and showing one tab.
 */
using MelriRa.Application.Main.Dto.Cadastros.Departamento;
using MelriRa.Infrastructure.Crosscutting.Mvvm;

namespace Otus.Modulo.Departamentos.ViewModels
{
    public class DepartamentoFormulario : FormularioEntity<DepartamentoDto>
    {
        public DepartamentoFormulario(DepartamentoDto dto)
            : base(dto)
        {
            // The tab's view model is built over the same DTO object that is given to the base
            // form.
            AdicionarProjetarAbas(new DepartamentoAbaViewModel(new DepartamentoViewModel(dto)));
        }
    }
}
