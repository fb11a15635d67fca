/*
 * Form for a composition that builds and projects two tabs over the same Dto at construction:
 * first the main composition tab, then the components tab.
 */
using MelriRa.Application.Main.Dto.Entradas.Composicoes;
using MelriRa.Infrastructure.Crosscutting.Mvvm;

namespace Otus.Modulo.Composicoes.ViewModels
{
    public class ComposicaoFormulario : FormularioEntity<ComposicaoMontagemDto>
    {
        public ComposicaoFormulario(ComposicaoMontagemDto dto) : base(dto)
        {
            AdicionarProjetarAbas(new ComposicaoAbaViewModel(new ComposicaoViewModel(Dto)), new ComponentesAbaViewModel(new ComponentesViewModel(Dto)));
        }
    }
}
