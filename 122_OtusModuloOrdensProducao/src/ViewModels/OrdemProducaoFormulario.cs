/*
 * Wraps an OrdemProducaoDto as a form entity with one tab, an OrdemProducaoAbaViewModel whose view
 * model is built over the same Dto held by the base class.
 */
using MelriRa.Application.Main.Dto.Industrias.OrdensProducao;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.OrdensProducao.ViewModels
{
    public class OrdemProducaoFormulario : FormularioEntity<OrdemProducaoDto>
    {
        public OrdemProducaoFormulario(OrdemProducaoDto dto) : base(dto)
        {
            AdicionarProjetarAbas(new OrdemProducaoAbaViewModel(new OrdemProducaoViewModel(Dto)));
        }
    }
}
